/*
 * Loads, creates, edits and soft-deletes ticket records for the form's ticket tab, moving values
 * between SQL Server rows and the tab's controls. Each database step gets a connection from
 * ConnectToDatabase, opens it for one command and closes it in a finally block; a SqlException
 * goes to SqlExceptionError and ends the method. Shared form state ties the methods together:
 * currentMainTicket holds the loaded ticket's ID and is empty when no ticket is loaded. When a
 * field is edited, its control's ForeColor becomes colorChangedText. MainTicketSaveChanges reads
 * those colours to decide which history rows to add, and MainTicketSaved sets them back to
 * colorSavedText and re-derives the button states. Deleting sets Active to 'False' on the ticket
 * and its notes, and the ticket and reference queries filter on Active = 'True'.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Schema;
using BarcodeLib;
using ZXing;
using ZXing.Aztec;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.OneD;
using ZXing.PDF417;
using ZXing.QrCode;
using ZXing.Rendering;


namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the ticket tab from the first active ticket that matches the caller's condition,
        /// joined to its customer row. sqlString is appended after a trailing AND, so it must be a
        /// complete condition on Ticket or Customer columns, for example "Ticket.TicketID = '12'".
        /// When the user's TicketRead access is None, the method does nothing and shows no message.
        /// </summary>
        private void LoadSelectedMainTicket(string sqlString)
        {
            System.Boolean boolTrue;
            boolTrue = true;

            if (loggedInUser.TicketRead != UserAccess.None)
            {
                // Clears the note editor and disables both save buttons before loading;
                // MainTicketSaved disables them again once loading is done.
                NoteClear();
                buttonMainTicketSaveNew.Enabled = false;
                buttonMainTicketSaveChanges.Enabled = false;

                System.Data.SqlClient.SqlConnection sqlConnection1;
                System.Data.SqlClient.SqlDataReader sqlDataReader1;
                sqlConnection1 = new System.Data.SqlClient.SqlConnection();
                sqlConnection1 = ConnectToDatabase(databaseConnection2);

                // boolChangeText is held false while the controls are filled and is set back to
                // true near the end. An SQL error returns before that point and leaves it false.
                boolChangeText = false;

                System.String ourReferenceID;
                // "-1" means no OurReference. It stays "-1" when no ticket row is found, which
                // skips the OurReference name lookup below.
                ourReferenceID = "-1";

                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1;
                    String sql;
                    sql = "";

                    sql = "SELECT Ticket.TicketID" +
                                ",Ticket.CustomerID" +
                                ",Ticket.OurReferenceID" +
                                ",Ticket.Number" +
                                ",Ticket.Date" +
                                ",Ticket.Title" +
                                ",Ticket.YourReference" +
                                ",Ticket.Finalised" +
                                ",Ticket.FinalisedDate" +
                                ",Ticket.FollowUp" +
                                ",Ticket.FollowUpDate" +
                                ",Customer.CustomerNumber" +
                                ",Customer.OrganisationNumber" +
                                ",Customer.Name " +
                          "FROM Ticket, Customer WHERE Ticket.Active = 'True' AND Ticket.CustomerID = Customer.CustomerID AND ";
                    // The caller's condition completes the WHERE clause; the Ticket.CustomerID =
                    // Customer.CustomerID join is always applied before it.
                    sql = sql + sqlString;
                    sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = String.Format(sql, Name);

                    sqlConnection1.Open();
                    sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                        // Only the first row is read, so a condition that matches several tickets
                        // loads whichever one the server returns first.
                        sqlDataReader1.Read();
                        currentMainTicket = sqlDataReader1["TicketID"].ToString();
                        ourReferenceID = sqlDataReader1["OurReferenceID"].ToString();
                        textBoxMainTicketNumber.Text = sqlDataReader1["Number"].ToString();
                        comboBoxMainTicketTitle.Text = sqlDataReader1["Title"].ToString();
                        comboBoxMainTicketYourReference.Text = sqlDataReader1["YourReference"].ToString();
                        // Finalised and FollowUp are read as their text form and parsed with
                        // Convert.ToBoolean, so they must come back as "True" or "False".
                        checkBoxMainTicketFinalised.Checked = System.Convert.ToBoolean(sqlDataReader1["Finalised"].ToString());
                        checkBoxMainTicketFollowUp.Checked = System.Convert.ToBoolean(sqlDataReader1["FollowUp"].ToString());

                        System.DateTime tempDateTime;

                        // FinalisedDate is read only for a finalised ticket. Otherwise the picker
                        // is set to the current time, so ticking the box later starts from today.
                        if(checkBoxMainTicketFinalised.Checked == boolTrue)
                        {
                            tempDateTime = System.Convert.ToDateTime(sqlDataReader1["FinalisedDate"].ToString());
                            dateTimePickerMainTicketFinalised.Value = tempDateTime;
                        }
                        else
                        {
                            tempDateTime = System.DateTime.Now;
                            dateTimePickerMainTicketFinalised.Value = tempDateTime;
                        }

                        // FollowUpDate is handled the same way: it is read only when FollowUp is
                        // set.
                        if(checkBoxMainTicketFollowUp.Checked == boolTrue)
                        {
                            tempDateTime = System.Convert.ToDateTime(sqlDataReader1["FollowUpDate"].ToString());
                            dateTimePickerMainTicketFollowUp.Value = tempDateTime;
                        }
                        else
                        {
                            tempDateTime = System.DateTime.Now;
                            dateTimePickerMainTicketFollowUp.Value = tempDateTime;
                        }

                        tempDateTime = System.Convert.ToDateTime(sqlDataReader1["Date"].ToString());
                        dateTimePickerMainTicketDate.Value = tempDateTime;

                        // The customer fields come from the joined Customer row, not from the
                        // Ticket row.
                        comboBoxTicketCustomerNumber.Text = sqlDataReader1["CustomerNumber"].ToString();
                        comboBoxTicketOrganisationNumber.Text = sqlDataReader1["OrganisationNumber"].ToString();
                        comboBoxTicketCustomerName.Text = sqlDataReader1["Name"].ToString();
                    }
                    else
                    {
                        // On the not-found path, currentMainTicket and the fields keep whatever
                        // they held before, and the method continues to the combo-box refreshes
                        // below.
                        System.Windows.Forms.MessageBox.Show("Could not find the selected YourReference", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (System.Data.SqlClient.SqlException SE)
                {
                    // Returning here skips the reference lookups, the note list, MainTicketSaved
                    // and the log entry.
                    SqlExceptionError(SE);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Refills the YourReference choices for the customer number now shown. Single
                // quotes are doubled because the value is placed inside a quoted literal.
                UpdateYourReferenceIntoComboBox(" Customer.CustomerNumber = '" + EscapeSqlStringLiteral(comboBoxTicketCustomerNumber.Text) + "'", comboBoxMainTicketYourReference);
                UpdateOurReferencesIntoComboBox(TabPage.Ticket);

                // The name query runs only for a real ID. LoadSelectedMainTicket and the save
                // methods use "-1" for "no reference", and an empty string is also skipped.
                if (ourReferenceID != "-1" && ourReferenceID != "")
                {
                    try
                    {
                        System.Data.SqlClient.SqlCommand sqlCommand1;
                        String sql;
                        sql = "";

                        sql = "SELECT Name FROM OurReference WHERE Active = 'True' AND OurReferenceID = @OurReferenceID";
                        sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                        // This reuses the same connection object. The first finally block closed
                        // it, so it is opened again below.
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = System.Data.CommandType.Text;
                        sqlCommand1.CommandText = String.Format(sql, Name);
                        sqlCommand1.Parameters.AddWithValue("@OurReferenceID", ourReferenceID);
                        sqlConnection1.Open();
                        sqlDataReader1 = sqlCommand1.ExecuteReader();
                        if (sqlDataReader1.HasRows)
                        {
                            sqlDataReader1.Read();
                            comboBoxMainTicketOurReference.Text = sqlDataReader1["Name"].ToString();
                        }
                    }
                    catch (System.Data.SqlClient.SqlException SE)
                    {
                        SqlExceptionError(SE);
                        return;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                }

                // Fills the reference type and number boxes. It must run before MainTicketSaved,
                // which enables the go-to button from textBoxTicketReferenceNumber's text.
                GetTicketReferenceInfo(textBoxTicketReferenceType, textBoxTicketReferenceNumber);

                NoteListUpdate();

                boolChangeText = true;
                // Runs after all controls are filled, so any colour changes caused by setting them
                // (the Finalised checkbox handler fires on programmatic changes) are reset to the
                // saved colour.
                MainTicketSaved();
                InsertLogEntry(Form1.SqlTransactionType.Select, "Ticket", currentMainTicket);
            }
        }

        /// <summary>
        /// Soft-deletes the loaded ticket and all of its notes by setting Active to 'False', after
        /// an optional confirmation. It then logs the delete and clears the tab. It does nothing
        /// when no ticket is loaded.
        /// </summary>
        private void MainTicketDelete()
        {
            System.Boolean boolTrue;
            boolTrue = true;

            if (!System.String.IsNullOrEmpty(currentMainTicket))
            {
                System.DateTime timeStampMainTicket;
                timeStampMainTicket = System.DateTime.Now;
                System.DateTime timeStampNote;
                // Both updates share one timestamp, so the ticket and its notes get the same
                // DateModified.
                timeStampNote = timeStampMainTicket;

                // The confirmation is shown only when boolMessageDelete is set; otherwise the
                // delete goes ahead without asking.
                if (boolMessageDelete == boolTrue)
                {
                    String s;

                    // The prompt language follows selectedLanguage. Any code other than the four
                    // listed falls back to the last text.
                    if (selectedLanguage == "en")
                        s = "Do you want to delete this ticket?";
                    else if (selectedLanguage == "no")
                        s = "Vil du slette denne saken?";
                    else if (selectedLanguage == "de")
                        s = "Vil du slette denne sag?";
                    else if (selectedLanguage == "fi")
                        s = "Haluatko poistaa tämän lipun?";
                    else
                        s = "Vill du ta bort detta ärende?";

                    // Answering No returns before anything is removed from the list or the
                    // database.
                    if (MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }

                int i;
                i = 0;

                // The count check is needed because a do-while runs its body once even for an
                // empty list. Only the first row whose Text equals the ticket number is removed,
                // and it is removed before the database is updated.
                if (0 < listViewMainTicket.Items.Count)
                {
                    do
                    {
                        if (listViewMainTicket.Items[i].Text == textBoxMainTicketNumber.Text)
                        {
                            listViewMainTicket.Items.RemoveAt(i);
                            break;
                        }
                        i = i + 1;
                    } while (i < listViewMainTicket.Items.Count);
                }

                System.Data.SqlClient.SqlConnection sqlConnection1;
                sqlConnection1 = new System.Data.SqlClient.SqlConnection();
                sqlConnection1 = ConnectToDatabase(databaseConnection2);

                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1;

                    String sql;
                    sql = "";

                    // The row is kept and marked inactive. The load query's Active = 'True' filter
                    // then hides it.
                    sql = "UPDATE Ticket SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(timeStampMainTicket) + "', UserModified = @UserModified " +
                          " WHERE TicketID = @TicketID";

                    sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = String.Format(sql, Name);
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@TicketID", currentMainTicket);

                    sqlConnection1.Open();
                    System.Int32 rowsAffected = sqlCommand1.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException SE)
                {
                    SqlExceptionError(SE);
                    // A failure here returns before the notes are updated and before the tab is
                    // cleared, so the ticket stays loaded.
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand2;

                    String sql;
                    sql = "";
                    // Deactivates every note attached to this TicketID, using the same user name
                    // and timestamp as the ticket update.
                    sql = "UPDATE Note SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(timeStampNote) + "', UserModified = @UserModified " +
                          " WHERE TicketID = @TicketID";

                    sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand2.Connection = sqlConnection1;
                    sqlCommand2.CommandType = System.Data.CommandType.Text;
                    sqlCommand2.CommandText = String.Format(sql, Name);
                    sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlCommand2.Parameters.AddWithValue("@TicketID", currentMainTicket);

                    sqlConnection1.Open();
                    System.Int32 rowsAffected = sqlCommand2.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException SE)
                {
                    SqlExceptionError(SE);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                InsertLogEntry(Form1.SqlTransactionType.Delete, "Ticket", currentMainTicket);
                // Clearing comes last because it empties currentMainTicket, which the log entry
                // above still needs.
                MainTicketClear();
            }
        }

        /// <summary>
        /// Resets the ticket tab to an empty state with no ticket loaded. MainTicketDelete calls it
        /// after a delete.
        /// </summary>
        private void MainTicketClear()
        {
            // This is cleared first so that MainTicketSaved, called below, sees no ticket and
            // disables the delete and reference-change buttons.
            currentMainTicket = "";

            comboBoxTicketOrganisationNumber.Text = "";
            comboBoxTicketCustomerNumber.Text = "";
            comboBoxTicketCustomerName.Text = "";
            // Emptying the number fires textBoxMainTicketNumber_TextChanged, which disables the
            // note group and clears the note list.
            textBoxMainTicketNumber.Text = "";
            comboBoxMainTicketTitle.Text = "";
            // The reference number must be empty before MainTicketSaved runs, so that the go-to
            // button ends up disabled.
            textBoxTicketReferenceType.Text = "";
            textBoxTicketReferenceNumber.Text = "";
            comboBoxMainTicketYourReference.Text = "";
            // Both the items and the text of the reference combo boxes are cleared;
            // LoadSelectedMainTicket refills the items from the database.
            comboBoxMainTicketYourReference.Items.Clear();
            comboBoxMainTicketOurReference.Text = "";
            comboBoxMainTicketOurReference.Items.Clear();

            checkBoxMainTicketFinalised.Checked = false;
            checkBoxMainTicketFollowUp.Checked = false;

            System.DateTime timeStamp;
            timeStamp = System.DateTime.Now;
            dateTimePickerMainTicketFollowUp.Value = timeStamp;

            timeStamp = System.DateTime.Now;
            dateTimePickerMainTicketDate.Value = timeStamp;

            timeStamp = System.DateTime.Now;
            dateTimePickerMainTicketFinalised.Value = timeStamp;

            // The follow-up and finalised pickers are disabled to match their now unchecked boxes.
            // Checking the Finalised box enables its picker again.
            dateTimePickerMainTicketFollowUp.Enabled = false;
            dateTimePickerMainTicketFinalised.Enabled = false;

            buttonMainTicketDelete.Enabled = false;

            buttonMainTicketSaveNew.Enabled = false;
            buttonMainTicketSaveChanges.Enabled = false;

            // Resets every field's colour to the saved colour, so nothing counts as changed after
            // a clear.
            MainTicketSaved();

            listViewTicketNote.Items.Clear();

            groupBoxTicketNote.Enabled = false;

            buttonTicketReferenceChange.Enabled = false;
            buttonTicketReferenceGoTo.Enabled = false;

            NoteClear();
        }

        /// <summary>
        /// Inserts a new ticket for the customer whose number is typed in, with the next ticket
        /// number. It stores the new identity in currentMainTicket and adds a row for it to the
        /// ticket list.
        /// </summary>
        private void MainTicketSaveNew()
        {
            System.Boolean boolTrue;
            boolTrue = true;
            string customerID;
            // The number is trimmed and its quotes are doubled before it is placed in
            // GetCustomerID's condition. An empty result means no customer was found, and nothing
            // is inserted.
            customerID = GetCustomerID("CustomerNumber = '" + EscapeSqlStringLiteral(comboBoxTicketCustomerNumber.Text.Trim()) + "'");

            if (customerID == "")
            {
                String s;
                if (selectedLanguage == "en")
                    s = "The customer number specified is incorrect.";
                else if (selectedLanguage == "no")
                    s = "Det oppgitte kundenummeret er feil.";
                else if (selectedLanguage == "de")
                    s = "Det angivne kundenummer er forkert.";
                else if (selectedLanguage == "fi")
                    s = "Määritetty asiakasnumero on virheellinen.";
                else
                    s = "Kundnumret som angetts är inte korrekt.";

                System.Windows.Forms.MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Both a title and a customer number are required. If either is empty, the method
            // returns without a message.
            if (!(System.String.IsNullOrEmpty(comboBoxMainTicketTitle.Text) || System.String.IsNullOrEmpty(comboBoxTicketCustomerNumber.Text)))
            {
                System.String number;
                // Takes the latest stored Number and parses it as a 32-bit integer, so a
                // non-numeric value throws here.
                number = System.Convert.ToString(System.Convert.ToInt32(GetLatestValue("Ticket", "Number", "TicketID", false)));

                long numberInt;
                numberInt = System.Convert.ToInt32(number);

                // The latest number is raised to minimumTicketNumber before the increment is
                // added. With a latest number of 5, a minimum of 1000 and an increment of 1, the
                // new number is 1001. With a latest number of 1040, it is 1041.
                if (numberInt < minimumTicketNumber)
                {

                    long min = minimumTicketNumber;
                    number = min.ToString();
                }

                number = System.Convert.ToString(System.Convert.ToInt32(number) + increamentTicketNumber);

                System.Data.SqlClient.SqlConnection sqlConnection1;
                sqlConnection1 = new System.Data.SqlClient.SqlConnection();
                sqlConnection1 = ConnectToDatabase(databaseConnection2);

                ProcessStart();

                System.String referenceID;
                referenceID = "-1";
                // "-1" is stored as OurReferenceID when no reference name is chosen, or when
                // GetOurReferenceIDFromName finds no match.
                if (comboBoxMainTicketOurReference.Text != "")
                {
                    referenceID = GetOurReferenceIDFromName(comboBoxMainTicketOurReference.Text);
                }

                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1;
                    String sql;
                    sql = "";

                    System.DateTime timeStampDateCreated;
                    timeStampDateCreated = System.DateTime.Now;
                    System.DateTime timeStamp;
                    timeStamp = timeStampDateCreated;

                    // The checkbox values are concatenated as "True"/"False" text, and the dates
                    // go through ConvertToSqlDate and ConvertToSqlDateTime. DateCreated and
                    // DateModified get the same moment. The trailing select returns the new row's
                    // identity as IdentityNo.
                    sql = "INSERT INTO [Ticket] ([Active],[CustomerID],[OurReferenceID],[Date],[Number],[Title],[YourReference],[Finalised],[FinalisedDate],[FollowUp],[FollowUpDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                          "True', @CustomerID, @OurReferenceID, '" + ConvertToSqlDate(dateTimePickerMainTicketDate.Value) + "', @Number, " +
                          "@Title, @YourReference, '" + checkBoxMainTicketFinalised.Checked + "', '" + ConvertToSqlDate(dateTimePickerMainTicketFinalised.Value) + "', '" +
                          checkBoxMainTicketFollowUp.Checked + "', '" + ConvertToSqlDate(dateTimePickerMainTicketFollowUp.Value) + "', '" + ConvertToSqlDateTime(timeStamp) + "', '" + ConvertToSqlDateTime(timeStampDateCreated) + "', " +
                          "@UserCreated, @UserModified); select @@identity as IdentityNo";

                    sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = String.Format(sql, Name);
                    sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@OurReferenceID", referenceID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@Number", number);
                    sqlCommand1.Parameters.AddWithValue("@Title", comboBoxMainTicketTitle.Text);
                    sqlCommand1.Parameters.AddWithValue("@YourReference", comboBoxMainTicketYourReference.Text);
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader1;
                    // ExecuteReader is used instead of ExecuteNonQuery because the batch ends with
                    // the select that returns the identity.
                    sqlDataReader1 = sqlCommand1.ExecuteReader();

                    if (sqlDataReader1.HasRows)
                    {
                        sqlDataReader1.Read();
                        // From here on the form treats the new row as the loaded ticket, so later
                        // saves update it.
                        currentMainTicket = sqlDataReader1["IdentityNo"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException SE)
                {
                    SqlExceptionError(SE);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // The customer's own ticket list is refreshed only when the ticket belongs to the
                // customer currently selected elsewhere on the form.
                if (customerID == currentCustomer)
                    TicketListUpdate();
                listViewTicketNote.Items.Clear();
                NoteClear();
                // The note group is enabled because the new ticket now has an ID that notes can
                // attach to.
                groupBoxTicketNote.Enabled = true;
                MainTicketSaved();

                // The number is shown only after a successful insert, so the note group's
                // TextChanged handler sees a saved ticket.
                textBoxMainTicketNumber.Text = number;

                // The status column shows the finalised date when the box is checked, and the
                // follow-up column shows the follow-up date when its box is checked. Otherwise
                // both are empty strings.
                String followUpDate, status;
                followUpDate = "";
                status = followUpDate;

                if (checkBoxMainTicketFinalised.Checked == boolTrue)
                    status = dateTimePickerMainTicketFinalised.Value.ToShortDateString();
                if (checkBoxMainTicketFollowUp.Checked == boolTrue)
                    followUpDate = dateTimePickerMainTicketFollowUp.Value.ToShortDateString();

                MainTicketAddItem(textBoxMainTicketNumber.Text, dateTimePickerMainTicketDate.Value.ToShortDateString(),
                                  followUpDate, status,
                                  comboBoxTicketCustomerNumber.Text, comboBoxTicketCustomerName.Text,
                                  comboBoxTicketOrganisationNumber.Text, comboBoxMainTicketTitle.Text);

                InsertLogEntry(Form1.SqlTransactionType.Insert, "Ticket", currentMainTicket);
                ProcessStop();
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted T-SQL literal; null
        /// becomes an empty string. For example, ab'c becomes ab''c.
        /// </summary>
        private static string EscapeSqlStringLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Returns the ID of the first active OurReference row with this exact name. It returns
        /// "-1" for a blank name, for no match or after an SQL error. name must not be null,
        /// because Trim is called on it.
        /// </summary>
        private string GetOurReferenceIDFromName(string name)
        {
            // A blank or whitespace-only name returns "-1" without querying the database.
            if (name.Trim() == "")
                return "-1";

            System.Data.SqlClient.SqlConnection sqlConnection1;
            sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            System.String ID;
            ID = "-1";
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1;
                String sql;
                sql = "";

                sql = "SELECT OurReferenceID FROM OurReference WHERE  Active = 'True' AND Name = @Name";
                sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = String.Format(sql, Name);
                sqlCommand1.Parameters.AddWithValue("@Name", name);

                sqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    ID = sqlDataReader1["OurReferenceID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SE)
            {
                SqlExceptionError(SE);
                return ID;
            }
            finally
            {
                sqlConnection1.Close();
            }

            return ID;
        }

        /// <summary>
        /// Looks up the active OurReference row linked to the logged-in user's name. It returns
        /// "-2" when no row matches or when the query fails.
        /// </summary>
        private string GetOurReferenceIDFromCurrentUserName()
        {
            System.Data.SqlClient.SqlConnection sqlConnection1;
            sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            System.String ID;
            // The default is "-2" rather than the "-1" used elsewhere, so a caller can tell "no
            // reference for this user" apart from "no reference chosen".
            ID = "-2";
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1;
                String sql;
                sql = "";

                sql = "SELECT OurReferenceID FROM OurReference WHERE  Active = 'True' AND UserName = @UserName";
                sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = String.Format(sql, Name);
                sqlCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                sqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    ID = sqlDataReader1["OurReferenceID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SE)
            {
                SqlExceptionError(SE);
                return ID;
            }
            finally
            {
                sqlConnection1.Close();
            }

            return ID;
        }

        /// <summary>
        /// Returns the UserName stored on the active OurReference with this name. There are three
        /// outcomes: an empty string for a blank name or an SQL error, "-1" when no row matches,
        /// and otherwise the stored value.
        /// </summary>
        private string GetUserNameFromOurReferenceName(string name)
        {
            if (name.Trim() == "")
                return "";

            System.Data.SqlClient.SqlConnection sqlConnection1;
            sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            System.String userName;
            userName = "-1";
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1;
                String sql;
                sql = "";

                sql = "SELECT UserName FROM OurReference WHERE  Active = 'True' AND Name = @Name";
                sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = String.Format(sql, Name);
                sqlCommand1.Parameters.AddWithValue("@Name", name);

                sqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    userName = sqlDataReader1["UserName"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SE)
            {
                SqlExceptionError(SE);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            return userName;
        }

        /// <summary>
        /// Returns the display name for an OurReference ID, or an empty string for "-1", an empty
        /// ID, no match or an SQL error.
        /// </summary>
        private string GetNameFromOurReferenceID(string id)
        {
            if (id == "-1" || id == "")
            {
                return "";
            }

            System.Data.SqlClient.SqlConnection sqlConnection1;
            sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            System.String name;
            name = "";
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1;
                String sql;
                sql = "";

                // Unlike the other lookups, this query has no Active filter, so a deactivated
                // reference still resolves to its name.
                sql = "SELECT Name FROM OurReference WHERE  OurReferenceID = @OurReferenceID";
                sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = String.Format(sql, Name);
                sqlCommand1.Parameters.AddWithValue("@OurReferenceID", id ?? "");

                sqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader1;
                sqlDataReader1 = sqlCommand1.ExecuteReader();

                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    name = sqlDataReader1["Name"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SE)
            {
                SqlExceptionError(SE);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            return name;
        }

        /// <summary>
        /// Writes the edited fields of the loaded ticket back to its row. First it records history
        /// rows for the fields whose colour marks them as changed, then it refreshes the ticket
        /// lists and logs the update.
        /// </summary>
        private void MainTicketSaveChanges()
        {
            // The button is disabled at once. It stays disabled if the method returns early;
            // MainTicketSaved disables it again after a successful update.
            buttonMainTicketSaveChanges.Enabled = false;

            // The ticket number is required instead of currentMainTicket; only a loaded or newly
            // saved ticket shows a number.
            if (!(System.String.IsNullOrEmpty(comboBoxMainTicketTitle.Text) ||
                  System.String.IsNullOrEmpty(textBoxMainTicketNumber.Text)))
            {
                ProcessStart();

                System.String customerID;
                customerID = "";
                // customerID stays "" when the customer number is blank or not found, and the
                // method then stops before anything is written.
                if (comboBoxTicketCustomerNumber.Text.Trim() != customerID)
                {
                    customerID = GetCustomerID("CustomerNumber = '" + EscapeSqlStringLiteral(comboBoxTicketCustomerNumber.Text.Trim()) + "'");
                }

                if (customerID == "")
                {
                    String s;
                    if (selectedLanguage == "en")
                        s = "The customer number specified is incorrect.";
                    else if (selectedLanguage == "no")
                        s = "Det oppgitte kundenummeret er feil.";
                    else if (selectedLanguage == "de")
                        s = "Det angivne kundenummer er forkert.";
                    else if (selectedLanguage == "fi")
                        s = "Määritetty asiakasnumero on virheellinen.";
                    else
                        s = "Kundnumret som angetts är inte korrekt.";

                    ProcessStop();
                    System.Windows.Forms.MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                System.Data.SqlClient.SqlConnection sqlConnection1;
                sqlConnection1 = new System.Data.SqlClient.SqlConnection();
                sqlConnection1 = ConnectToDatabase(databaseConnection2);

                System.String referenceID;
                referenceID = "-1";
                // As in MainTicketSaveNew, a blank or unknown reference name is stored as "-1".
                if (comboBoxMainTicketOurReference.Text != "")
                {
                    referenceID = GetOurReferenceIDFromName(comboBoxMainTicketOurReference.Text);
                }

                System.DateTime timeStampModified = System.DateTime.Now;
                System.String historyID = "";
                // HistoryAdd returns the ID that groups the per-field history rows below under one
                // change at timeStampModified.
                historyID = HistoryAdd(timeStampModified, "Ticket", currentMainTicket);

                // Only fields shown in colorChangedText get history rows. The date change is
                // detected on its label, and the finalised and follow-up dates on their
                // checkboxes, because the focus-guarded handlers below mark those controls.
                if (comboBoxMainTicketTitle.ForeColor == colorChangedText)
                    HistoryAddNvarchar(historyID, timeStampModified, "Ticket", currentMainTicket, "Title", comboBoxMainTicketTitle.Text);

                if (comboBoxMainTicketYourReference.ForeColor == colorChangedText)
                    HistoryAddNvarchar(historyID, timeStampModified, "Ticket", currentMainTicket, "YourReference", comboBoxMainTicketYourReference.Text);

                if (labelMainTicketDate.ForeColor == colorChangedText)
                    HistoryAddDate(historyID, timeStampModified, "Ticket", currentMainTicket, "Date", dateTimePickerMainTicketDate.Value);

                if (checkBoxMainTicketFinalised.ForeColor == colorChangedText)
                    HistoryAddBoolean(historyID, timeStampModified, "Ticket", currentMainTicket, "Finalised", checkBoxMainTicketFinalised.Checked);

                if (checkBoxMainTicketFollowUp.ForeColor == colorChangedText)
                    HistoryAddBoolean(historyID, timeStampModified, "Ticket", currentMainTicket, "FollowUp", checkBoxMainTicketFollowUp.Checked);

                // FinalisedDate and FollowUpDate are recorded whenever their checkbox is marked
                // changed, even if only the box itself was toggled.
                if (checkBoxMainTicketFinalised.ForeColor == colorChangedText)
                    HistoryAddDate(historyID, timeStampModified, "Ticket", currentMainTicket, "FinalisedDate", dateTimePickerMainTicketFinalised.Value);

                if (checkBoxMainTicketFollowUp.ForeColor == colorChangedText)
                    HistoryAddDate(historyID, timeStampModified, "Ticket", currentMainTicket, "FollowUpDate", dateTimePickerMainTicketFollowUp.Value);

                // The history calls above run before this update, so a failed update still leaves
                // them recorded. HistoryInsertSqlQuery, however, runs only after success.
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1;
                    String sql;
                    sql = "";

                    System.DateTime timeStamp;
                    timeStamp = System.DateTime.Now;

                    // Every editable field is rewritten whether or not it changed. The booleans
                    // are concatenated as "True"/"False" text, and dates are formatted by
                    // ConvertToSqlDate.
                    sql = "UPDATE Ticket SET CustomerID = @CustomerID, OurReferenceID = @OurReferenceID" +
                                             ", Date = '" + ConvertToSqlDate(dateTimePickerMainTicketDate.Value) +
                                            "', Title = @Title" +
                                            ", YourReference = @YourReference" +
                                            ", Finalised = '" + checkBoxMainTicketFinalised.Checked +
                                            "', FinalisedDate = '" + ConvertToSqlDate(dateTimePickerMainTicketFinalised.Value) +
                                            "', FollowUp = '" + checkBoxMainTicketFollowUp.Checked +
                                            "', FollowUpDate = '" + ConvertToSqlDate(dateTimePickerMainTicketFollowUp.Value) +
                                            "', DateModified = '" + ConvertToSqlDateTime(timeStamp) +
                                            "', UserModified = @UserModified" +
                                            " WHERE TicketID = @TicketID";

                    sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = String.Format(sql, Name);
                    sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@OurReferenceID", referenceID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@Title", comboBoxMainTicketTitle.Text);
                    sqlCommand1.Parameters.AddWithValue("@YourReference", comboBoxMainTicketYourReference.Text);
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@TicketID", currentMainTicket ?? "");

                    sqlConnection1.Open();
                    System.Int32 rowsAffected = sqlCommand1.ExecuteNonQuery();

                    // The colours are reset only after ExecuteNonQuery succeeds, so a failed save
                    // keeps the changed marks for a retry.
                    MainTicketSaved();
                }
                catch (System.Data.SqlClient.SqlException SE)
                {
                    SqlExceptionError(SE);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Updates the row in listViewMainTicket that shows this ticket number.
                MainTicketListUpdateCurrentList(textBoxMainTicketNumber.Text, listViewMainTicket);

                if (customerID == currentCustomer)
                    TicketListUpdate();

                HistoryInsertSqlQuery();
                InsertLogEntry(Form1.SqlTransactionType.Update, "Ticket", currentMainTicket);
                ProcessStop();
            }
        }

        /// <summary>
        /// Marks the ticket tab as matching the database: it resets all tracked colours to
        /// colorSavedText, disables both save buttons and enables the other buttons from the loaded
        /// state.
        /// </summary>
        private void MainTicketSaved()
        {
            comboBoxMainTicketTitle.ForeColor = colorSavedText;
            dateTimePickerMainTicketDate.ForeColor = colorSavedText;
            checkBoxMainTicketFinalised.ForeColor = colorSavedText;
            dateTimePickerMainTicketFinalised.ForeColor = colorSavedText;
            comboBoxMainTicketYourReference.ForeColor = colorSavedText;
            labelMainTicketDate.ForeColor = colorSavedText;
            checkBoxMainTicketFollowUp.ForeColor = colorSavedText;
            dateTimePickerMainTicketFollowUp.ForeColor = colorSavedText;
            labelMainTicketOurReference.ForeColor = colorSavedText;

            buttonMainTicketSaveNew.Enabled = false;
            buttonMainTicketSaveChanges.Enabled = false;

            // The delete and reference-change buttons need a loaded ticket. Here the go-to button
            // is also given a first value.
            if (currentMainTicket != "")
            {
                buttonTicketReferenceChange.Enabled = true;
                buttonTicketReferenceGoTo.Enabled = true;

                buttonMainTicketDelete.Enabled = true;
            }
            else
            {
                buttonTicketReferenceChange.Enabled = false;
                buttonTicketReferenceGoTo.Enabled = false;

                buttonMainTicketDelete.Enabled = false;
            }

            // This runs after the block above and overrides the go-to button from the reference
            // number alone. A non-empty reference number enables it even when no ticket is loaded.
            if (textBoxTicketReferenceNumber.Text == "")
            {
                buttonTicketReferenceGoTo.Enabled = false;
            }
            else
            {
                buttonTicketReferenceGoTo.Enabled = true;
            }
        }

        /// <summary>
        /// Runs SelectMainTicket on the activated row between ProcessStart and ProcessStop.
        /// </summary>
        private void listViewMainTicket_ItemActivate(Object sender, System.EventArgs e)
        {
            ProcessStart();
            SelectMainTicket(listViewMainTicket);
            ProcessStop();

        }

        private void dateTimePickerMainTicketDate_ValueChanged(Object sender, System.EventArgs e)
        {
            System.Boolean boolHasFocus;
            boolHasFocus = true;

            // Only a user edit, with the picker focused, marks the date as changed. Values set in
            // code, as in LoadSelectedMainTicket and MainTicketClear, are ignored.
            if (dateTimePickerMainTicketDate.Focused == boolHasFocus)
            {
                // The label, not the picker, carries the changed colour. MainTicketSaveChanges
                // checks labelMainTicketDate to decide on the Date history row.
                ValidateLabelChange(labelMainTicketDate);
                MainTicketTextBoxChanged();
            }
        }

        private void dateTimePickerMainTicketFinalised_ValueChanged(Object sender, System.EventArgs e)
        {
            System.Boolean boolHasFocus;
            boolHasFocus = true;

            if (dateTimePickerMainTicketFinalised.Focused == boolHasFocus)
            {
                // A change to the finalised date marks the Finalised checkbox.
                // MainTicketSaveChanges uses that checkbox's colour to decide whether to record
                // FinalisedDate.
                ValidateCheckBoxChange(checkBoxMainTicketFinalised);
                MainTicketTextBoxChanged();
            }
        }

        /// <summary>
        /// Has no focus guard, so it also fires when the box is set in code. LoadSelectedMainTicket
        /// and MainTicketClear call MainTicketSaved afterwards to reset the colour.
        /// </summary>
        private void checkBoxMainTicketFinalised_CheckedChanged(Object sender, System.EventArgs e)
        {
            System.Boolean boolCheck;
            boolCheck = true;

            ValidateCheckBoxChange(checkBoxMainTicketFinalised);
            MainTicketTextBoxChanged();

            // Finalising a ticket unchecks follow-up; unchecking Finalised only disables its date
            // picker.
            if (checkBoxMainTicketFinalised.Checked == boolCheck)
            {
                dateTimePickerMainTicketFinalised.Enabled = true;
                checkBoxMainTicketFollowUp.Checked = false;
            }
            else
            {
                dateTimePickerMainTicketFinalised.Enabled = false;
            }
        }

        /// <summary>
        /// The note group depends on a ticket number being shown. An empty number, as set by
        /// MainTicketClear, also empties the note list and the note editor.
        /// </summary>
        private void textBoxMainTicketNumber_TextChanged(Object sender, System.EventArgs e)
        {
            if (System.String.IsNullOrEmpty(textBoxMainTicketNumber.Text))
            {
                groupBoxTicketNote.Enabled = false;
                listViewTicketNote.Items.Clear();
                NoteClear();
            }
            else
            {
                groupBoxTicketNote.Enabled = true;
            }
        }

        /// <summary>
        /// Runs SelectNote for the activated note between ProcessStart and ProcessStop.
        /// </summary>
        private void listViewTicketNote_ItemActivate(Object sender, System.EventArgs e)
        {
            ProcessStart();
            SelectNote();
            ProcessStop();
        }

        private void dateTimePickerTicketNoteDate_ValueChanged(Object sender, System.EventArgs e)
        {
            System.Boolean boolHasFocus;
            boolHasFocus = true;

            // Like the ticket date picker, only focused edits mark the note date label as changed.
            if (dateTimePickerTicketNoteDate.Focused == boolHasFocus)
            {
                ValidateLabelChange(labelTicketNoteDate);
                NoteTextBoxChanged();
            }
        }

        /// <summary>
        /// Resets the note editor's colours and save buttons after a note is loaded or saved, then
        /// re-evaluates the files list.
        /// </summary>
        private void NoteSaved()
        {
            comboBoxTicketNoteTitle.ForeColor = colorSavedText;
            dateTimePickerTicketNoteDate.ForeColor = colorSavedText;
            textBoxTicketNoteText.ForeColor = colorSavedText;

            buttonTicketNoteSaveNew.Enabled = false;
            buttonTicketNoteSaveChanges.Enabled = false;
            labelTicketNoteDate.ForeColor = colorSavedText;

            NoteValidate();
        }

        private void NoteValidate()
        {
            // The files list is enabled only when a note is selected and noteFileOption is
            // non-zero.
            if (currentNote != "" && noteFileOption != 0)
            {
                listViewTicketFiles.Enabled = true;
            }
            else
            {
                listViewTicketFiles.Enabled = false;
            }
        }

    }
}
