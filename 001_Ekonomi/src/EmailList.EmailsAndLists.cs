/*
 * Stores composed e-mails and e-mail templates in SQL Server and keeps four list views (outgoing,
 * sent, deleted and templates) in step with the Email and EmailTemplate tables. The insert and
 * update methods read every field from the EmailViewForm controls and store the RTF body as Base64
 * text cast to varbinary. The insert methods then add a list row for the new record and write a
 * log entry, while the update methods only write the row and the log entry. Each query method gets
 * its own connection from ConnectToDatabase, opens it just before executing, and closes it in a
 * finally block; most of them also wrap their work in ProcessStart and ProcessStop. The Activated
 * handler runs the settings, connection and list loading once per opening, guarded by formOpen,
 * which EmailListClose resets when the form is hidden.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class EmailList : Form
    {
        /// <summary>
        /// Inserts a new Email row from the EmailViewForm fields, reads back the generated identity
        /// and appends a matching row to listViewOut. The row is stored as Active, not Sent and not
        /// Deleted, which is the same filter UpdateOutLists uses, so a later full reload keeps it
        /// in the out list. On a SqlException the catch reports the error and returns, so neither
        /// the log entry nor ProcessStop runs on that path.
        /// </summary>
        private void NewEmail()
        {
            string id = "";

            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            // ConnectToDatabase supplies the connection that is actually used, replacing the empty
            // one created above; it stays closed until the command is fully built.
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            //Get current line information
            id = "";

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                DateTime timeNow = DateTime.Now;
                // Date and time come from two separate pickers: year, month and day are taken from
                // the date picker and hour, minute and second from the time picker. With the time
                // picker at 14:30:00, the result is the chosen day at 14:30:00, whatever time of
                // day the date picker itself holds.
                DateTime timeScheduled = new DateTime(EmailViewForm.dateTimePickerDate.Value.Year, EmailViewForm.dateTimePickerDate.Value.Month, EmailViewForm.dateTimePickerDate.Value.Day, EmailViewForm.dateTimePickerTime.Value.Hour,
                    EmailViewForm.dateTimePickerTime.Value.Minute, EmailViewForm.dateTimePickerTime.Value.Second);

                // The RTF markup is encoded as UTF-8 and then as Base64. For example, the
                // 7-character text {\rtf1} becomes 7 bytes, and Base64 turns them into 4 ×
                // ceil(7/3) = 12 ASCII characters.
                String body = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(EmailViewForm.richTextBox.Rtf));

                String sqlQuery1 = "";
                // Two statements run in one batch. The INSERT returns no result set, so the first
                // result set the reader sees is the SELECT of @@identity, which returns the
                // identity value last generated in this session. ErrorOnSend and ErrorMessage
                // start as empty strings.
                sqlQuery1 = "INSERT INTO [Email] "
                    + "([Active],[Sent],[Deleted],[Scheduled],[DateScheduled],[DateSent],[AddressFrom],[AddressTo],[AddressCc],[AddressBcc],[Subject],[Text],[Attachments],[Priority],[ErrorOnSend],[ErrorMessage],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                    + "'True', 'False', 'False', @Scheduled, @DateScheduled, @DateSent, @AddressFrom, @AddressTo, @AddressCc, @AddressBcc, @Subject, CAST(@Text AS varbinary(MAX)), "
                    + "@Attachments, @Priority, '', '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                // The query text contains no {0} placeholder, so string.Format returns it
                // unchanged; any literal brace added to the SQL would make Format throw.
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                sqlCommand1.Parameters.AddWithValue("@Scheduled", EmailViewForm.checkBoxScheduled.Checked);
                sqlCommand1.Parameters.AddWithValue("@DateScheduled", ConvertToSqlDateTime(timeScheduled));
                // DateSent is filled with the creation time even though Sent is stored as False.
                // Only UpdateSentLists shows DateSent for every listed row, and it lists only rows
                // with Sent = 'True'.
                sqlCommand1.Parameters.AddWithValue("@DateSent", ConvertToSqlDateTime(timeNow));
                sqlCommand1.Parameters.AddWithValue("@AddressFrom", EmailViewForm.textBoxFrom.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressTo", EmailViewForm.textBoxTo.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressCc", EmailViewForm.textBoxCc.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressBcc", EmailViewForm.textBoxBcc.Text);
                sqlCommand1.Parameters.AddWithValue("@Subject", EmailViewForm.textBoxSubject.Text);
                // A size of -1 declares the parameter as varchar(max), so a long Base64 body is
                // not truncated. The SQL CAST then stores the bytes of that ASCII text in the
                // varbinary column, so anything reading Text back must decode Base64 text, not raw
                // RTF.
                sqlCommand1.Parameters.Add("@Text", SqlDbType.VarChar, -1).Value = body;
                // When no attachments have been chosen (null), an empty string is stored instead
                // of NULL.
                sqlCommand1.Parameters.AddWithValue("@Attachments", EmailViewForm.attachments ?? "");
                sqlCommand1.Parameters.AddWithValue("@Priority", EmailViewForm.checkBoxPriority.Checked);
                sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timeNow));
                sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                // A user without a name is recorded as an empty string in both user columns.
                sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection1.Open();

                // The reader is left open until the connection is closed in the finally block
                // below.
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();

                // A row is expected whenever the INSERT succeeded, because the SELECT always
                // returns one row. If no row is read, id stays empty and no list row is added.
                if (sqlDataReader1.HasRows == true)
                {
                    //Get reader information
                    sqlDataReader1.Read();

                    string sceduled = "";

                    // The Scheduled label comes from the picked time when scheduling is on.
                    // Otherwise it depends on selectedLanguage: en, no, de and fi each get their
                    // own text, and any other value, including an empty one, falls to the last
                    // branch.
                    if (EmailViewForm.checkBoxScheduled.Checked == true)
                    {
                        sceduled = timeScheduled.ToString();
                    }
                    else if(selectedLanguage == "en")
                    {
                        sceduled = "ASAP";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sceduled = "Nå";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sceduled = "ASAP";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sceduled = "Mahdollisimman pian";
                    }
                    else
                    {
                        sceduled = "Snarast";
                    }

                    // IdentityNo is read back as text because the list views key their rows on the
                    // ID's text form.
                    id = sqlDataReader1["IdentityNo"].ToString();

                    // The list row is built from the form's text boxes rather than from the stored
                    // row. This matches the stored data only because the same values were just
                    // inserted.
                    AddItemOut(id, sceduled, EmailViewForm.textBoxFrom.Text, EmailViewForm.textBoxTo.Text, EmailViewForm.textBoxSubject.Text);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            // Runs only when the try block finished without a SqlException. If no identity row was
            // read, the entry is logged with an empty id.
            InsertLogEntry(SqlTransactionType.Insert, "Email", id);

            ProcessStop();
        }

        /// <summary>
        /// Inserts a new EmailTemplate row from the same EmailViewForm fields as NewEmail, minus
        /// the scheduling, sent and error columns. It then reads the new identity and appends the
        /// template to listViewTemplate. On a SqlException it reports the error and returns, so
        /// neither the log entry nor ProcessStop runs.
        /// </summary>
        private void NewTemplate()
        {
            string id = "";

            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            //Get current line information
            id = "";

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                DateTime timeNow = DateTime.Now;

                // The body is stored in the same form as for e-mails: UTF-8 bytes of the RTF,
                // Base64-encoded, then cast to varbinary by the SQL.
                String body = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(EmailViewForm.richTextBox.Rtf));

                String sqlQuery1 = "";
                // Each insert is followed by a SELECT of @@identity in the same batch, so the new
                // EmailTemplateID can be read back on this connection.
                sqlQuery1 = "INSERT INTO [EmailTemplate] "
                    + "([Active],[Name],[AddressFrom],[AddressTo],[AddressCc],[AddressBcc],[Subject],[Text],[Attachments],[Priority],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                    + "'True', @Name, @AddressFrom, @AddressTo, @AddressCc, @AddressBcc, @Subject, CAST(@Text AS varbinary(MAX)), "
                    + "@Attachments, @Priority, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                // Only the template name is trimmed before storing. Leading or trailing spaces
                // typed in the name box never reach the Name column, while addresses and subject
                // go in as typed.
                sqlCommand1.Parameters.AddWithValue("@Name", EmailViewForm.textBoxName.Text.Trim());
                sqlCommand1.Parameters.AddWithValue("@AddressFrom", EmailViewForm.textBoxFrom.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressTo", EmailViewForm.textBoxTo.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressCc", EmailViewForm.textBoxCc.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressBcc", EmailViewForm.textBoxBcc.Text);
                sqlCommand1.Parameters.AddWithValue("@Subject", EmailViewForm.textBoxSubject.Text);
                sqlCommand1.Parameters.Add("@Text", SqlDbType.VarChar, -1).Value = body;
                sqlCommand1.Parameters.AddWithValue("@Attachments", EmailViewForm.attachments ?? "");
                sqlCommand1.Parameters.AddWithValue("@Priority", EmailViewForm.checkBoxPriority.Checked);
                sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timeNow));
                sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();

                if (sqlDataReader1.HasRows == true)
                {
                    //Get reader information
                    sqlDataReader1.Read();

                    // The identity is turned into text so it matches the ID text used in the first
                    // column of listViewTemplate.
                    id = sqlDataReader1["IdentityNo"].ToString();

                    AddItemTemplate(id, EmailViewForm.textBoxName.Text);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            // Logged only after a successful insert. If no row was read back, id stays an empty
            // string.
            InsertLogEntry(SqlTransactionType.Insert, "EmailTemplate", id);

            ProcessStop();
        }

        /// <summary>
        /// Overwrites the editable columns of the Email row selected by currentEmail with the
        /// current EmailViewForm values. Active, Sent, Deleted, DateSent and the creation columns
        /// are left unchanged. The list views are not touched here; UpdateCurrentLists is the
        /// method that re-reads a stored row into them.
        /// </summary>
        private void ChangeEmail()
        {
            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                // Built the same way as in NewEmail: the day comes from the date picker and the
                // time of day from the time picker.
                DateTime timeScheduled = new DateTime(EmailViewForm.dateTimePickerDate.Value.Year, EmailViewForm.dateTimePickerDate.Value.Month, EmailViewForm.dateTimePickerDate.Value.Day, EmailViewForm.dateTimePickerTime.Value.Hour,
                    EmailViewForm.dateTimePickerTime.Value.Minute, EmailViewForm.dateTimePickerTime.Value.Second);


                String currentBody = "";
                currentBody = EmailViewForm.richTextBox.Rtf;

                // The body goes through the same UTF-8 and Base64 encoding as in NewEmail, so rows
                // written by either method can be read back the same way.
                String body = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(EmailViewForm.richTextBox.Rtf));

                String sqlQuery1 = "";
                // DateModified and UserModified are refreshed, while DateCreated and UserCreated
                // keep the values written at insert.
                sqlQuery1 = "UPDATE Email SET Scheduled = @Scheduled"
                    + ",  DateScheduled = @DateScheduled"
                    + ",  AddressFrom = @AddressFrom"
                    + ",  AddressTo = @AddressTo"
                    + ",  AddressCc = @AddressCc"
                    + ",  AddressBcc = @AddressBcc"
                    + ",  Subject = @Subject"
                    + ",  Text = CAST(@Text AS varbinary(MAX))"
                    + ",  Attachments = @Attachments"
                    + ",  Priority = @Priority"
                    + ",  DateModified = @DateModified"
                    + ",  UserModified = @UserModified"
                    + "  WHERE EmailID = @EmailID";
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                sqlCommand1.Parameters.AddWithValue("@Scheduled", EmailViewForm.checkBoxScheduled.Checked);
                sqlCommand1.Parameters.AddWithValue("@DateScheduled", ConvertToSqlDateTime(timeScheduled));
                sqlCommand1.Parameters.AddWithValue("@AddressFrom", EmailViewForm.textBoxFrom.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressTo", EmailViewForm.textBoxTo.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressCc", EmailViewForm.textBoxCc.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressBcc", EmailViewForm.textBoxBcc.Text);
                sqlCommand1.Parameters.AddWithValue("@Subject", EmailViewForm.textBoxSubject.Text);
                sqlCommand1.Parameters.Add("@Text", SqlDbType.VarChar, -1).Value = body;
                sqlCommand1.Parameters.AddWithValue("@Attachments", EmailViewForm.attachments ?? "");
                sqlCommand1.Parameters.AddWithValue("@Priority", EmailViewForm.checkBoxPriority.Checked);
                sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // currentEmail selects the row to overwrite; a null value is sent as an empty
                // string.
                sqlCommand1.Parameters.AddWithValue("@EmailID", currentEmail ?? "");

                sqlConnection1.Open();

                // The update is not checked against a row count; once the statement runs without a
                // SqlException, the method goes on to write the log entry.
                int rowsModified = sqlCommand1.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            // The log entry is keyed by currentEmail, the same value that chose the updated row.
            InsertLogEntry(SqlTransactionType.Update, "Email", currentEmail);

            ProcessStop();
        }

        /// <summary>
        /// Overwrites the Name, address, subject, body, attachment, priority and modification
        /// columns of the EmailTemplate row selected by currentTemplate. The body uses the same
        /// Base64-then-varbinary storage as the other writers. On a SqlException it reports and
        /// returns before logging.
        /// </summary>
        private void ChangeTemplate()
        {
            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                String currentBody = "";
                currentBody = EmailViewForm.richTextBox.Rtf;

                String body = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(EmailViewForm.richTextBox.Rtf));

                String sqlQuery1 = "";
                // Active and the creation columns are not in the SET list, so they keep their
                // insert-time values.
                sqlQuery1 = "UPDATE EmailTemplate SET Name = @Name"
                    + ",  AddressFrom = @AddressFrom"
                    + ",  AddressTo = @AddressTo"
                    + ",  AddressCc = @AddressCc"
                    + ",  AddressBcc = @AddressBcc"
                    + ",  Subject = @Subject"
                    + ",  Text = CAST(@Text AS varbinary(MAX))"
                    + ",  Attachments = @Attachments"
                    + ",  Priority = @Priority"
                    + ",  DateModified = @DateModified"
                    + ",  UserModified = @UserModified"
                    + "  WHERE EmailTemplateID = @EmailTemplateID";
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                sqlCommand1.Parameters.AddWithValue("@Name", EmailViewForm.textBoxName.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressFrom", EmailViewForm.textBoxFrom.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressTo", EmailViewForm.textBoxTo.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressCc", EmailViewForm.textBoxCc.Text);
                sqlCommand1.Parameters.AddWithValue("@AddressBcc", EmailViewForm.textBoxBcc.Text);
                sqlCommand1.Parameters.AddWithValue("@Subject", EmailViewForm.textBoxSubject.Text);
                sqlCommand1.Parameters.Add("@Text", SqlDbType.VarChar, -1).Value = body;
                sqlCommand1.Parameters.AddWithValue("@Attachments", EmailViewForm.attachments ?? "");
                sqlCommand1.Parameters.AddWithValue("@Priority", EmailViewForm.checkBoxPriority.Checked);
                sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // currentTemplate selects the row; a null value is sent as an empty string.
                sqlCommand1.Parameters.AddWithValue("@EmailTemplateID", currentTemplate ?? "");

                sqlConnection1.Open();

                int rowsModified = sqlCommand1.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            // Logged with currentTemplate, the key used in the WHERE clause above.
            InsertLogEntry(SqlTransactionType.Update, "EmailTemplate", currentTemplate);

            ProcessStop();
        }

        /// <summary>
        /// Re-reads stored e-mails into rows that already exist in the out, sent and deleted list
        /// views, without adding or removing rows. A non-empty id refreshes only rows whose first
        /// column equals that id; an empty id refreshes every row in all three lists. The lists are
        /// processed in that order, one query per matching row.
        /// </summary>
        private void UpdateCurrentLists(string id)
        {
            //Connect to database
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            int e = 0;

            for (e = 0; e < listViewOut.Items.Count; e++)
            {
                // An empty id matches every row, so the whole list is refreshed; otherwise only
                // exact text matches on the ID column are queried.
                if (id == listViewOut.Items[e].Text || id == "")
                {
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = CommandType.Text;

                        String sqlQuery1 = "";
                        sqlQuery1 = "SELECT EmailID,Scheduled,DateScheduled,AddressFrom,AddressTo,Subject FROM Email WHERE EmailID = @EmailID";
                        sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@EmailID", listViewOut.Items[e].Text);

                        // The same connection object is reopened for each matching row. This works
                        // only because the finally block closes it after every row, since opening
                        // an already open SqlConnection throws InvalidOperationException.
                        sqlConnection1.Open();

                        SqlDataReader sqlDataReader1;
                        sqlDataReader1 = sqlCommand1.ExecuteReader();

                        //Check for lines
                        if (sqlDataReader1.HasRows == true)
                        {
                            //Get reader information
                            sqlDataReader1.Read();

                            string item_excel_url = "";

                            // The column value is turned into text and parsed, so it must read as
                            // True or False. A NULL becomes an empty string, which
                            // Convert.ToBoolean rejects with a FormatException, not the
                            // SqlException caught below.
                            if (Convert.ToBoolean(sqlDataReader1["Scheduled"].ToString()) == true)
                            {
                                DateTime date = Convert.ToDateTime(sqlDataReader1["DateScheduled"].ToString());
                                item_excel_url = date.ToString();
                            }
                            else
                            {
                                // Unscheduled rows get this fixed label here, whatever
                                // selectedLanguage is.
                                item_excel_url = "Snarast";
                            }

                            // SubItems[0] is the item's own Text, and indices 1 to 4 are the four
                            // subitems added by AddItemOut. Every row therefore needs those five
                            // entries in the column order scheduled, from, to, subject.
                            listViewOut.Items[e].SubItems[0].Text = sqlDataReader1["EmailID"].ToString();
                            listViewOut.Items[e].SubItems[1].Text = item_excel_url;
                            listViewOut.Items[e].SubItems[2].Text = sqlDataReader1["AddressFrom"].ToString();
                            listViewOut.Items[e].SubItems[3].Text = sqlDataReader1["AddressTo"].ToString();
                            listViewOut.Items[e].SubItems[4].Text = sqlDataReader1["Subject"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);

                        // Returning here leaves the remaining rows and lists unrefreshed and skips
                        // ProcessStop.
                        return;
                    }
                    finally
                    {
                        //Close data reader and database
                        sqlConnection1.Close();
                    }
                }
            }

            int r = 0;

            // In the sent list, the second column always shows DateSent. The date is parsed from
            // its text form and formatted again with the current culture.
            for (r = 0; r < listViewSent.Items.Count; r++)
            {
                if (id == listViewSent.Items[r].Text || id == "")
                {
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = CommandType.Text;

                        String sqlQuery1 = "";
                        // Sent is not selected here, because every row in listViewSent came from a
                        // query that required Sent = 'True'.
                        sqlQuery1 = "SELECT EmailID,DateSent,AddressFrom,AddressTo,Subject FROM Email WHERE EmailID = @EmailID";
                        sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@EmailID", listViewSent.Items[r].Text);

                        sqlConnection1.Open();

                        SqlDataReader sqlDataReader1;
                        sqlDataReader1 = sqlCommand1.ExecuteReader();

                        //Check for lines
                        if (sqlDataReader1.HasRows == true)
                        {
                            //Get reader information
                            sqlDataReader1.Read();

                            listViewSent.Items[r].SubItems[0].Text = sqlDataReader1["EmailID"].ToString();
                            DateTime date = Convert.ToDateTime(sqlDataReader1["DateSent"].ToString());
                            listViewSent.Items[r].SubItems[1].Text = date.ToString();
                            listViewSent.Items[r].SubItems[2].Text = sqlDataReader1["AddressFrom"].ToString();
                            listViewSent.Items[r].SubItems[3].Text = sqlDataReader1["AddressTo"].ToString();
                            listViewSent.Items[r].SubItems[4].Text = sqlDataReader1["Subject"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);

                        return;
                    }
                    finally
                    {
                        //Close data reader and database
                        sqlConnection1.Close();
                    }
                }
            }

            int t = 0;

            // In the deleted list, the date column is filled only for rows that were actually
            // sent.
            for (t = 0; t < listViewDeleted.Items.Count; t++)
            {
                if (id == listViewDeleted.Items[t].Text || id == "")
                {
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = CommandType.Text;

                        String sqlQuery1 = "";
                        sqlQuery1 = "SELECT EmailID,Sent,DateSent,AddressFrom,AddressTo,Subject FROM Email WHERE EmailID = @EmailID";
                        sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@EmailID", listViewDeleted.Items[t].Text);

                        sqlConnection1.Open();

                        SqlDataReader sqlDataReader1;
                        sqlDataReader1 = sqlCommand1.ExecuteReader();

                        //Check for lines
                        if (sqlDataReader1.HasRows == true)
                        {
                            //Get reader information
                            sqlDataReader1.Read();

                            string item_excel_url = "";

                            // When Sent is False, item_excel_url stays empty, so the date column
                            // is blanked, which matches what UpdateDeletedLists shows.
                            if (Convert.ToBoolean(sqlDataReader1["Sent"].ToString()) == true)
                            {
                                DateTime date = Convert.ToDateTime(sqlDataReader1["DateSent"].ToString());
                                item_excel_url = date.ToString();
                            }

                            listViewDeleted.Items[t].SubItems[0].Text = sqlDataReader1["EmailID"].ToString();
                            listViewDeleted.Items[t].SubItems[1].Text = item_excel_url;
                            listViewDeleted.Items[t].SubItems[2].Text = sqlDataReader1["AddressFrom"].ToString();
                            listViewDeleted.Items[t].SubItems[3].Text = sqlDataReader1["AddressTo"].ToString();
                            listViewDeleted.Items[t].SubItems[4].Text = sqlDataReader1["Subject"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);

                        return;
                    }
                    finally
                    {
                        //Close data reader and database
                        sqlConnection1.Close();
                    }
                }
            }

            ProcessStop();
        }

        bool CheckIfTemplateExists(string name, string excludeID)
        {
            //Connect to database
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                String excludeIDQuery = "";
                // The exclusion clause and its parameter are added together, so the parameter
                // exists only when the SQL refers to it. A null excludeID also passes this test
                // and is sent as an empty string.
                if (excludeID != "")
                {
                    excludeIDQuery = " AND EmailTemplateID != @ExcludeID";
                    sqlCommand1.Parameters.AddWithValue("@ExcludeID", excludeID ?? "");
                }

                String sqlQuery1 = "";
                // Example: for name "Invoice" and excludeID "7", the text becomes SELECT
                // EmailTemplateID FROM EmailTemplate WHERE Name = @Name AND EmailTemplateID !=
                // @ExcludeID.
                sqlQuery1 = "SELECT EmailTemplateID FROM EmailTemplate WHERE Name = @Name" + excludeIDQuery;
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@Name", name ?? "");

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                // One matching row is enough to answer true; the ID read into id is not used in
                // the result.
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();

                    String id = sqlDataReader1["EmailTemplateID"].ToString();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A database error gives the same answer as a found duplicate, so code that
                // refuses clashing names also stops when the check itself failed.
                return true;
            }
            finally
            {
                // The finally block runs after either return value has been computed, so the
                // connection is closed on every path.
                sqlConnection1.Close();
            }
        }

        /// <summary>
        /// Checks every template, with no ID excluded, by passing an empty excludeID to the
        /// two-argument version.
        /// </summary>
        bool CheckIfTemplateExists(string name)
        {
            return CheckIfTemplateExists(name, "");
        }

        /// <summary>
        /// Whenever the view form is activated, any visible address, company address or attachments
        /// dialog is focused again, so those dialogs stay in front of it. When several are visible,
        /// the last one checked ends up with focus.
        /// </summary>
        private void EmailViewForm_Activated(object sender, EventArgs e)
        {
            if (EmailAddressForm.Visible == true)
            {
                EmailAddressForm.Focus();
            }

            if (EmailCompanyAddressForm.Visible == true)
            {
                EmailCompanyAddressForm.Focus();
            }

            if (EmailViewForm.EmailAttachmentsForm.Visible == true)
            {
                EmailViewForm.EmailAttachmentsForm.Focus();
            }
        }

        /// <summary>
        /// Focuses the view form if it is open. Then, on the first activation after the form was
        /// opened, it loads settings, connects and fills all four lists. formOpen makes this setup
        /// run once per opening; EmailListClose resets the flag so the next opening reloads
        /// everything.
        /// </summary>
        private void EmailList_Activated(object sender, EventArgs e)
        {
            if (EmailViewForm.Visible == true)
            {
                EmailViewForm.Focus();
            }

            if (formOpen != true)
			{
				formOpen = true;

                //Load settings
                LoadFileSettings();
                // The five loaders run in sequence before any connection attempt, and later ones
                // may rely on values set by earlier ones, such as the current connection and user.
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
            
                //Try to connect to server
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    // Reached when no database is found for currentConnectionName. Because of the
                    // else-if chain, user settings are only loaded after the database lookup
                    // succeeds, and the lists are only filled when both succeed.
                    NoConnectionToServerMessage();
                }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                }
                else
				{
                    // Each list loader clears its list view before refilling it, so repeated loads
                    // do not duplicate rows.
                    UpdateOutLists();
                    UpdateSentLists();
                    UpdateDeletedLists();
                    UpdateTemplateLists();

                    // An empty currentEmail means no e-mail is selected, so nothing is loaded into
                    // the editor.
                    if (currentEmail != "")
                    {
                        //Load data from database
                        LoadSelectedEmail(" EmailID = '" + currentEmail + "'");
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the contents of listViewOut with all active, unsent, undeleted e-mails in
        /// ascending ID order. On a SqlException the error is reported and the list is left with
        /// the rows read so far.
        /// </summary>
        private void UpdateOutLists()
        {
            //Clear listview
            listViewOut.Items.Clear();

            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                String sqlQuery1 = "";
                // These three conditions match the flags NewEmail writes, so a newly inserted
                // e-mail belongs in this list.
                sqlQuery1 = "SELECT EmailID,Scheduled,DateScheduled,AddressFrom,AddressTo,Subject FROM Email WHERE Active = 'True' AND Sent = 'False' AND Deleted = 'False' ORDER BY EmailID ASC";
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                //Check for lines
                if (sqlDataReader1.HasRows == true)
                {
                    //Get reader information
                    String sceduled = "";

                    // sceduled is reused across rows, but each branch assigns it, so no label
                    // carries over from the previous row.
                    while (sqlDataReader1.Read())
                    {
                        // A NULL Scheduled value becomes an empty string here and makes
                        // Convert.ToBoolean throw a FormatException, which the SqlException
                        // handler does not catch.
                        if (Convert.ToBoolean(sqlDataReader1["Scheduled"].ToString()) == true)
                        {
                            DateTime date = Convert.ToDateTime(sqlDataReader1["DateScheduled"].ToString());
                            sceduled = date.ToString();
                        }
                        else if(selectedLanguage == "en")
                        {
                            sceduled = "ASAP";
                        }
                        else if (selectedLanguage == "no")
                        {
                            // The Norwegian label here differs from the one NewEmail uses for a
                            // freshly added row, so a full reload can change the text shown for
                            // the same unscheduled e-mail.
                            sceduled = "Så fort som mulig";
                        }
                        else if (selectedLanguage == "de")
                        {
                            sceduled = "ASAP";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            sceduled = "Mahdollisimman pian";
                        }
                        else
                        {
                            sceduled = "Snarast";
                        }

                        AddItemOut(sqlDataReader1["EmailID"].ToString(), sceduled, sqlDataReader1["AddressFrom"].ToString(), sqlDataReader1["AddressTo"].ToString(), sqlDataReader1["Subject"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Replaces the contents of listViewTemplate with all active templates, showing ID and name
        /// in ascending ID order.
        /// </summary>
        private void UpdateTemplateLists()
        {
            //Clear listview
            listViewTemplate.Items.Clear();

            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                String sqlQuery1 = "";
                sqlQuery1 = "SELECT EmailTemplateID,Name FROM EmailTemplate WHERE Active = 'True' ORDER BY EmailTemplateID ASC";
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                //Check for lines
                if (sqlDataReader1.HasRows == true)
                {
                    //Get reader information
                    String sceduled = "";

                    while (sqlDataReader1.Read())
                    {
                        AddItemTemplate(sqlDataReader1["EmailTemplateID"].ToString(), sqlDataReader1["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Adds one row to listViewOut with the ID as the item text and four subitems in the order
        /// scheduled label, from, to, subject. UpdateCurrentLists writes back into SubItems 0 to 4
        /// and depends on this layout.
        /// </summary>
        private void AddItemOut(string id, string sceduled, string from, string to, string subject)
        {
            // Create item for listview.
            var item = new ListViewItem();

            // Add information to item.
            item.Text = id;
            // This becomes SubItems[1]; the ID set as Text is SubItems[0].
            item.SubItems.Add(sceduled);
            item.SubItems.Add(from);
            item.SubItems.Add(to);
            item.SubItems.Add(subject);

            // Add item to listview
            listViewOut.Items.Add(item);

            // Dispose temporary item.
            var disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Adds one row to listViewTemplate with the ID as the item text and the template name as
        /// its only subitem.
        /// </summary>
        private void AddItemTemplate(string id, string name)
        {
            // Create item for listview.
            var item = new ListViewItem();

            // Add information to item.
            item.Text = id;
            item.SubItems.Add(name);

            // Add item to listview
            listViewTemplate.Items.Add(item);

            // Dispose temporary item.
            var disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Replaces the contents of listViewSent with all active, sent, undeleted e-mails, newest
        /// DateSent first.
        /// </summary>
        private void UpdateSentLists()
        {
            //Clear listview
            listViewSent.Items.Clear();

            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                String sqlQuery1 = "";
                // DESC on DateSent puts the most recently sent e-mail at the top, unlike the out
                // list, which sorts by ascending ID.
                sqlQuery1 = "SELECT EmailID,DateSent,AddressFrom,AddressTo,Subject FROM Email WHERE Active = 'True' AND Sent = 'True' AND Deleted = 'False' ORDER BY DateSent DESC";
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                //Check for lines
                if (sqlDataReader1.HasRows == true)
                {
                    //Get reader information
                    while (sqlDataReader1.Read())
                    {
                        // The value is converted through its text form, so a NULL DateSent gives
                        // an empty string and makes Convert.ToDateTime throw a FormatException.
                        DateTime date = Convert.ToDateTime(sqlDataReader1["DateSent"].ToString());

                        AddItemSent(sqlDataReader1["EmailID"].ToString(), date, sqlDataReader1["AddressFrom"].ToString(), sqlDataReader1["AddressTo"].ToString(), sqlDataReader1["Subject"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Adds one row to listViewSent in the same five-column layout as the out list, with the
        /// send time formatted by DateTime.ToString using the current culture.
        /// </summary>
        private void AddItemSent(string id, DateTime dateTime, string from, string to, string subject)
        {
            // Create item for listview.
            var item = new ListViewItem();

            // Add information to item.
            item.Text = id;
            item.SubItems.Add(dateTime.ToString());
            item.SubItems.Add(from);
            item.SubItems.Add(to);
            item.SubItems.Add(subject);

            // Add item to listview
            listViewSent.Items.Add(item);

            // Dispose temporary item.
            var disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Replaces the contents of listViewDeleted with every active e-mail marked deleted,
        /// whether or not it was sent, highest ID first.
        /// </summary>
        private void UpdateDeletedLists()
        {
            //Clear listview
            listViewDeleted.Items.Clear();

            //Make connection
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                String sqlQuery1 = "";
                // Sent is not filtered here, so deleted drafts and deleted sent mails share one
                // list; Sent is selected only to decide whether to show a date.
                sqlQuery1 = "SELECT EmailID,Sent,DateSent,AddressFrom,AddressTo,Subject FROM Email WHERE Active = 'True' AND Deleted = 'True' ORDER BY EmailID DESC";
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                //Check for lines
                if (sqlDataReader1.HasRows == true)
                {
                    //Get reader information
                    string dateString;
                    while (sqlDataReader1.Read())
                    {
                        // Only rows with Sent True show a date; others get an empty date column,
                        // because DateSent on an unsent row holds its creation time.
                        if (Convert.ToBoolean(sqlDataReader1["Sent"].ToString()) == true)
                        {
                            DateTime date = Convert.ToDateTime(sqlDataReader1["DateSent"].ToString());
                            dateString = date.ToString();
                        }
                        else
                        {
                            dateString = "";
                        }

                        AddItemDeleted(sqlDataReader1["EmailID"].ToString(), dateString, sqlDataReader1["AddressFrom"].ToString(), sqlDataReader1["AddressTo"].ToString(), sqlDataReader1["Subject"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return;
            }
            finally
            {
                //Close data reader and database
                sqlConnection1.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Adds one row to listViewDeleted in the five-column layout. The date arrives already
        /// formatted, and may be empty for unsent e-mails.
        /// </summary>
        private void AddItemDeleted(string id, string dateTime, string from, string to, string subject)
        {
            // Create item for listview.
            var item = new ListViewItem();

            // Add information to item.
            item.Text = id;
            item.SubItems.Add(dateTime);
            item.SubItems.Add(from);
            item.SubItems.Add(to);
            item.SubItems.Add(subject);

            // Add item to listview
            listViewDeleted.Items.Add(item);

            // Dispose temporary item.
            var disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Closing by the user is turned into hiding: the close is cancelled and the form is
        /// hidden, so its state and the formOpen logic survive for the next opening.
        /// </summary>
        private void EmailList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel is true only for CloseReason.UserClosing. For other reasons, such as Windows
            // shutting down or the application exiting, the close goes ahead after EmailListClose
            // has saved the form.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            EmailListClose();
        }

        /// <summary>
        /// All layout work on resize is passed to EmailListResizeForm.
        /// </summary>
        private void EmailList_Resize(object sender, EventArgs e)
        {
            EmailListResizeForm();
        }

        /// <summary>
        /// Saves the form's state, clears formOpen and hides the window. Clearing formOpen makes
        /// the next EmailList_Activated reload settings and lists from the database.
        /// </summary>
        private void EmailListClose()
        {
            // Saving happens before the form is hidden, while its current values are still in
            // place.
            SaveEmailListForm();
            formOpen = false;
            this.Visible = false;
        }
    }
}
