/*
 * Manages quotations stored as Offer rows. It creates them, saves edits with per-field history,
 * soft-deletes them and keeps the offer ListView in step with the database. OfferSaveNew checks
 * the customer, calls CreateOffer to insert the row and get its identity, reads back the generated
 * Number and adds a list row through OfferAddItem. OfferSaveChanges and OfferDelete work on the
 * offer whose ID is held in the shared currentOffer field. Both can call TerminateOrderFromOffer,
 * which detaches and terminates the order agreements, order services and stock rows linked to that
 * offer. User messages are chosen from selectedLanguage, and the last branch of each chain is the
 * text for any code other than en, no, de or fi.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
    {
    public partial class Form1 : Form
        {
        /*****************************************************************************
        * N a m e : OfferSaveNew
        * 
        * Purpose : This function is used for adding a Quotation
        * 
        * Note    : 
        * *******************************************************************************/
        void OfferSaveNew()
            {
            string message, strCustomerID;
            DateTime dateDelivery, dateDue, dateTransaction;

            // The customer number is put into a filter string rather than passed as a parameter,
            // so single quotes are doubled to keep the literal intact. An empty result is treated
            // as no match, and the method stops before ProcessStart or any database work.
            strCustomerID = GetCustomerID("CustomerNumber = '" + comboBoxOfferCustomerNumber.Text.Trim().Replace("'", "''") + "'");
            if (strCustomerID == "")
                {
                if (selectedLanguage == "en")
                    message = "The customer number specified is incorrect.";
                else if (selectedLanguage == "no")
                    message = "Det oppgitte kundenummeret er feil.";
                else if (selectedLanguage == "de")
                    message = "Det angivne kundenummer er forkert.";
                else if (selectedLanguage == "fi")
                    message = "Määritetty asiakasnumero on virheellinen.";
                else
                    message = "Kundnumret som angetts är inte korrekt.";
                // Returning here leaves the form unchanged so the user can correct the customer
                // number and save again.
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
                }
            using (SqlConnection sqlConnection1 = new SqlConnection())
                {
                // The Number read-back below uses this connection; it is opened just before the
                // query and closed in the finally block.
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);

                // ProcessStart is matched by ProcessStop on the creation-failure return and at the
                // normal end of the method. The bad-customer return above comes before it.
                ProcessStart();

                dateDelivery = dateTimePickerOfferDeliveryDate.Value;
                dateDue = dateTimePickerOfferDueDate.Value;
                dateTransaction = dateTimePickerOfferDate.Value;
                // CreateOffer returns the new OfferID as text. It returns an empty string when a
                // lookup or the INSERT fails or no identity row comes back. Empty term combos
                // reach it as empty strings, which makes it use the customer's own term IDs.
                currentOffer = CreateOffer(strCustomerID,comboBoxOfferYourReference.Text,dateTransaction, dateDue,dateDelivery, comboBoxOfferDelivery.Text, 
                    comboBoxOfferOurReference.Text, comboBoxOfferCurrency.Text, textBoxOfferTitle.Text, textBoxOfferText.Text, checkBoxOfferFinalised.Checked, checkBoxOfferTerminated.Checked, comboBoxOfferTerms.Text, comboBoxOfferDeliveryTerms.Text);
                // An empty ID means nothing usable was created, so the busy state is ended and
                // none of the follow-up steps run.
                if (string.IsNullOrEmpty(currentOffer))
                    {
                    ProcessStop();
                    return;
                    }
                // When the payment terms were left blank, CreateOffer stored the customer's
                // default TermID, so the combo is filled from the saved offer to show the term
                // actually used.
                if (comboBoxOfferTerms.Text == "")
                    comboBoxOfferTerms.Text = GetTermTextFromTable("Offer", currentOffer);

                // Same for delivery terms: a blank combo is filled with the text of the
                // TermDeliveryID that was stored.
                if (comboBoxOfferDeliveryTerms.Text == "")
                    comboBoxOfferDeliveryTerms.Text = GetTermDeliveryTextFromTable("Offer", currentOffer);

                OfferSaved();
                // Get ID
                try
                    {
                    SqlCommand sql_cmnd = new SqlCommand();
                    sql_cmnd.Connection = sqlConnection;
                    sql_cmnd.CommandType = CommandType.Text;
                    string strCommandText = "";
                    // CreateOffer computed the offer Number but returns only the OfferID, so the
                    // Number is read back by ID for the number box and the list row.
                    strCommandText = "SELECT Number FROM Offer WHERE OfferID = @OfferID";
                    sql_cmnd.Parameters.AddWithValue("@OfferID", currentOffer);
                    sql_cmnd.CommandText = String.Format(strCommandText, this.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sql_cmnd.ExecuteReader();
                    if (sqlDataReader.HasRows)
                        {
                        // If several rows came back, the text box keeps the value from the last
                        // row read.
                        while (sqlDataReader.Read())
                            {
                            textBoxOfferNumber.Text = sqlDataReader["Number"].ToString();
                            }
                        }
                    }
                catch (SqlException sqlException)
                    {
                    // On a database error the method returns here: the list row is not added and
                    // the bill and order buttons are not enabled, although the Offer row already
                    // exists.
                    SqlExceptionError(sqlException);
                    return;
                    }
                finally
                    {
                    sqlConnection.Close();
                    }
                dateTransaction = dateTimePickerOfferDate.Value;
                // The list row is keyed by the Number just read back, and
                // OfferListUpdateCurrentList and OfferDelete later find rows by comparing item
                // Text with this number. The date shown uses the current culture's short date
                // pattern.
                OfferAddItem(textBoxOfferNumber.Text, dateTransaction.ToShortDateString(), comboBoxOfferCustomerNumber.Text, comboBoxOfferCustomerName.Text, comboBoxOfferOrganisationNumber.Text, textBoxOfferTitle.Text);
                // Enabled only once the offer row exists and its Number has been read back.
                buttonOfferBill.Enabled = true;
                buttonOfferOrder.Enabled = true;
                ProcessStop();
                }
            }
        /*****************************************************************************
        * N a m e : CreateOffer
        * 
        * Purpose : A procedure to create an Offer
        * 
        * Note    : 
        *******************************************************************************/
        String CreateOffer(string customerID, string yourReference, DateTime date, DateTime dueDate, DateTime deliveryDate, string deliveryText, string ourReference, string currency, string title, string text, bool finalised, bool terminated, string termText, string termDeliveryText)
            {
            // The new Number is one more than the latest stored Number. If GetLatestValue throws
            // or its value cannot be converted, number stays 0 and becomes 1. Example: a latest
            // value of 41 gives 42, and a latest value of -5 gives -4, which the check below
            // raises to 1.
            Int64 number;

            string offerID;
            // Both IDs start as "1" and keep that value when the customer lookup below returns no
            // row.
            string termID = "1", termDeliveryID = "1";
            // Get next Number
            number = 0;
            try { number = Convert.ToInt64(GetLatestValue("Offer", "Number", "OfferID", false)); }
            catch (Exception) { }
            number++;
            if (number < 1) number = 1;
            // Add transaction
            using (SqlConnection sqlConnection1 = new SqlConnection())
                {
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                // Blank term text means none was chosen, so the customer's TermID is used.
                // Otherwise the text is mapped to an ID, and that result is stored as it comes
                // back.
                if (termText == "")
                    {
                    try
                        {
                        SqlCommand sql_cmnd = new SqlCommand();
                        sql_cmnd.Connection = sqlConnection;
                        sql_cmnd.CommandType = CommandType.Text;
                        string strCommandText = "";
                        strCommandText = "SELECT TermID FROM Customer WHERE CustomerID = @CustomerID";
                        sql_cmnd.Parameters.AddWithValue("@CustomerID", customerID);
                        sql_cmnd.CommandText = String.Format(strCommandText, this.Name);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sql_cmnd.ExecuteReader();
                        if (sqlDataReader.HasRows)
                            {
                            sqlDataReader.Read();
                            // A NULL TermID column becomes an empty string through ToString, and
                            // that empty string is what goes into the INSERT.
                            termID = sqlDataReader["TermID"].ToString();
                            }
                        }
                    catch (SqlException sqlException)
                        {
                        SqlExceptionError(sqlException);
                        // A SQL error in either lookup ends creation with an empty ID, which
                        // OfferSaveNew treats as failure. The finally block still closes the
                        // connection first.
                        return "";
                        }
                    finally
                        {
                        sqlConnection.Close();
                        }
                    }
                else
                    termID = GetTermIDFromTermText(termText);
                // Same rule for the delivery term, with TermDeliveryID taken from the customer row
                // when no delivery term text was given.
                if (termDeliveryText == "")
                    {
                    try
                        {
                        SqlCommand sql_cmnd = new SqlCommand();
                        sql_cmnd.Connection = sqlConnection;
                        sql_cmnd.CommandType = CommandType.Text;
                        string strCommandText = "";
                        strCommandText = "SELECT TermDeliveryID FROM Customer WHERE CustomerID = @CustomerID";
                        sql_cmnd.Parameters.AddWithValue("@CustomerID", customerID);
                        sql_cmnd.CommandText = String.Format(strCommandText, this.Name);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sql_cmnd.ExecuteReader();
                        if (sqlDataReader.HasRows)
                            {
                            sqlDataReader.Read();
                            termDeliveryID = sqlDataReader["TermDeliveryID"].ToString();
                            }
                        }
                    catch (SqlException sqlException)
                        {
                        SqlExceptionError(sqlException);
                        return "";
                        }
                    finally
                        {
                        sqlConnection.Close();
                        }
                    }
                else
                    termDeliveryID = GetTermDeliveryIDFromTermText(termDeliveryText);

                try
                    {
                    SqlCommand sql_cmnd = new SqlCommand();
                    sql_cmnd.Connection = sqlConnection;
                    sql_cmnd.CommandType = CommandType.Text;
                    // Created and modified stamps both come from the local clock at insert time,
                    // so a new offer starts with DateModified equal to DateCreated to within a few
                    // ticks.
                    DateTime dateCreated = System.DateTime.Now;
                    DateTime dateModified = System.DateTime.Now;
                    string strCommandText = "";
                    // Columns not taken from the form are fixed here: Active is 'True' until
                    // OfferDelete clears it, Comment is empty and Accepted is 'False'. The
                    // trailing SELECT @@identity in the same batch returns the identity value just
                    // generated, which is read as IdentityNo.
                    strCommandText = "INSERT INTO [Offer] ([Active],[CustomerID],[TermID],[TermDeliveryID],[Number],[YourReference],[Date],[DueDate],[DeliveryDate],[DeliveryText],[OurReference],[Currency],[Title],[Text],[Comment],[Finalised],[Accepted],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', " +
                        "@CustomerID, @TermID, @TermDeliveryID, @Number, @YourReference, @Date, " +
                        "@DueDate, @DeliveryDate, @DeliveryText, @OurReference, @Currency, @Title, @Text" +
                        ", '', @Finalised, 'False', @Terminated, @DateCreated, @DateModified, " +
                        "@UserCreated, @UserModified); select @@identity as IdentityNo";
                    sql_cmnd.Parameters.AddWithValue("@CustomerID", customerID);
                    sql_cmnd.Parameters.AddWithValue("@TermID", termID);
                    sql_cmnd.Parameters.AddWithValue("@TermDeliveryID", termDeliveryID);
                    // Number and the two flags are sent as strings. bool.ToString gives "True" or
                    // "False", matching the literals used for the other flag columns in this
                    // statement.
                    sql_cmnd.Parameters.AddWithValue("@Number", number.ToString());
                    sql_cmnd.Parameters.AddWithValue("@YourReference", yourReference);
                    sql_cmnd.Parameters.AddWithValue("@Date", ConvertToSqlDate(date));
                    sql_cmnd.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(dueDate));
                    sql_cmnd.Parameters.AddWithValue("@DeliveryDate", ConvertToSqlDate(deliveryDate));
                    sql_cmnd.Parameters.AddWithValue("@DeliveryText", deliveryText);
                    sql_cmnd.Parameters.AddWithValue("@OurReference", ourReference);
                    sql_cmnd.Parameters.AddWithValue("@Currency", currency);
                    sql_cmnd.Parameters.AddWithValue("@Title", title);
                    sql_cmnd.Parameters.AddWithValue("@Text", text);
                    sql_cmnd.Parameters.AddWithValue("@Finalised", finalised.ToString());
                    sql_cmnd.Parameters.AddWithValue("@Terminated", terminated.ToString());
                    sql_cmnd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                    sql_cmnd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    // The logged-in user's name goes into both audit columns, since creator and
                    // last modifier are the same at insert time.
                    sql_cmnd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                    sql_cmnd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    sql_cmnd.CommandText = String.Format(strCommandText, this.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sql_cmnd.ExecuteReader();
                    // A returned row carries the new identity. If none comes back, the method
                    // falls through to the final empty return.
                    if (sqlDataReader.HasRows)
                        {
                        sqlDataReader.Read();
                        offerID = sqlDataReader["IdentityNo"].ToString();
                        return offerID;
                        }
                    }
                catch (SqlException sqlException)
                    {
                    SqlExceptionError(sqlException);
                    // Any SQL error during the INSERT gives an empty ID; the finally block still
                    // closes the connection.
                    return "";
                    }
                finally
                    {
                    sqlConnection.Close();
                    }
                }
            // Reached only when the INSERT batch returned no row; callers read the empty string as
            // failure.
            return "";
            }
        /*****************************************************************************
        * N a m e : OfferAddItem
        * 
        * Purpose : Add an item to the ListView.
        * 
        * Note    : 
        * *******************************************************************************/
        void OfferAddItem(string id, string date, string customerNumber, string customerName, string organisationNumber, string title)
            {
            // Sub-items are added in the order number, date, customer number, customer name,
            // organisation number, title. These are SubItems indexes 0 to 5, which
            // OfferListUpdateCurrentList writes back into, so both methods must keep the same
            // order.
            ListViewItem itm = new ListViewItem();
            itm.Text = id;
            itm.SubItems.Add(date);
            itm.SubItems.Add(customerNumber);
            itm.SubItems.Add(customerName);
            itm.SubItems.Add(organisationNumber);
            itm.SubItems.Add(title);
            listViewOffer.Items.Add(itm);

            // Dispose managed and unmanaged resources
            var disposable = itm as IDisposable;
            if (disposable != null) { disposable.Dispose(); }
            }
        /*****************************************************************************
        * N a m e : OfferSaveChanges
        * 
        * Purpose : This function is used for saving changes to an Offer
        * 
        * Note    : 
        * *******************************************************************************/
        void OfferSaveChanges()
            {
            // Compared with the Terminated check box below, so the termination prompt can only run
            // when the box is checked.
            bool boolDeleteItemOrders = true;
            int i;
            string historyID;
            SqlConnection sqlConnection1 = new SqlConnection();
            // This connection serves only the termination check; the UPDATE further down opens a
            // separate one.
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string strTermID, strTermDeliveryID, strMessage, message;
            DateTime dateChanged;

            // Without a loaded offer the method does nothing and shows no message.
            if (!String.IsNullOrEmpty(currentOffer))
                {
                ProcessStart();
                dateChanged = DateTime.Now;
                if (checkBoxOfferTerminated.Checked == boolDeleteItemOrders)
                    {
                    // The question about linked item orders is asked only when item-order rows are
                    // listed for this offer.
                    if (listViewOfferPosts.Items.Count > 0)
                        {
                        try
                            {
                            SqlCommand sql_cmnd1 = new SqlCommand();
                            sql_cmnd1.Connection = sqlConnection;
                            sql_cmnd1.CommandType = CommandType.Text;
                            string commandText = "";
                            // The stored Terminated value is read so the question is asked only
                            // when the offer changes from not terminated to terminated. Example:
                            // stored False, box checked and two item rows listed gives the prompt;
                            // stored True gives no prompt when saving again.
                            commandText = "SELECT Terminated FROM Offer WHERE OfferID = @OfferID";
                            sql_cmnd1.Parameters.AddWithValue("@OfferID", currentOffer);
                            sql_cmnd1.CommandText = String.Format(commandText, this.Name);
                            sqlConnection.Open();
                            SqlDataReader sqlDataReader = sql_cmnd1.ExecuteReader();
                            if (sqlDataReader.HasRows)
                                {
                                sqlDataReader.Read();
                                if (System.Convert.ToBoolean(sqlDataReader["Terminated"].ToString()) == false)
                                    {
                                    strMessage = "";
                                    if (selectedLanguage == "en")
                                        strMessage = "Order / quotation has been terminated. Should all item orders associated with this order / quotation be terminated?";
                                    else if (selectedLanguage == "no")
                                        strMessage = "Ordre / tilbud har blitt avlyst. Skal alle artikkelordrer knyttet til denne ordre / tilbud avlyses?";
                                    else if (selectedLanguage == "de")
                                        strMessage = "Ordre / tilbud er blevet annulleret. Vil alle artikelordrer i forbindelse med denne ordre / tilbud blive annullert?";
                                    else if (selectedLanguage == "fi")
                                        strMessage = "Tilaus / lainaus on päättynyt. Pitäisikö kaikki tilaukseen / tarjoukseen liittyvät tilaukset irtisanoa?";
                                    else
                                        strMessage = "Ordern / offerten har makulerats. Ska alla artikelordrar som hör till denna order / offert makuleras?";

                                    DialogResult boolAnswer = DialogResult.None;
                                    // Cancel abandons the whole save before any history or UPDATE.
                                    // Yes terminates the linked orders at once, before the offer
                                    // row itself is saved. No saves the offer and leaves linked
                                    // orders alone.
                                    boolAnswer = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                    if (boolAnswer == DialogResult.Cancel)
                                        {
                                        ProcessStop();
                                        return;
                                        }

                                    if (boolAnswer == DialogResult.Yes)
                                        TerminateOrderFromOffer(currentOffer);
                                    }
                                }
                            }
                        catch (SqlException sqlException)
                            {
                            SqlExceptionError(sqlException);
                            // A failed check also stops the save; SqlExceptionError calls
                            // ProcessStop.
                            return;
                            }
                        finally
                            {
                            sqlConnection.Close();
                            }
                        }
                    }
                // Both term texts must resolve to an ID. An empty string or "-1" blocks the save
                // with a message. The payment term is checked first, so a delivery-term error only
                // shows once the payment term is valid.
                strTermID = GetTermIDFromTermText(comboBoxOfferTerms.Text);
                if (strTermID != "" && strTermID != "-1")
                    {
                    strTermDeliveryID = GetTermDeliveryIDFromTermText(comboBoxOfferDeliveryTerms.Text);
                    if (strTermDeliveryID != "" && strTermDeliveryID != "-1")
                        {
                        // One history header is created per save and shared by every field entry
                        // below, all stamped with the same dateChanged.
                        historyID = HistoryAdd(dateChanged, "Offer", currentOffer);
                        // A field gets a history entry only if its control, or the label for each
                        // date, is shown in colorChangedText. Currency and the two term combos are
                        // written by the UPDATE but have no history check here.
                        if (comboBoxOfferYourReference.ForeColor == colorChangedText)
                            HistoryAddNvarchar(historyID, dateChanged, "Offer", currentOffer, "YourReference", comboBoxOfferYourReference.Text);
                        if (labelOfferDate.ForeColor == colorChangedText)
                            {
                            DateTime dateTransaction;
                            dateTransaction = dateTimePickerOfferDate.Value;
                            HistoryAddDate(historyID, dateChanged, "Offer", currentOffer, "Date", dateTransaction);
                            }
                        if (labelOfferDueDate.ForeColor == colorChangedText)
                            {
                            DateTime dateDue;
                            dateDue = dateTimePickerOfferDueDate.Value;
                            HistoryAddDate(historyID, dateChanged, "Offer", currentOffer, "DueDate", dateDue);
                            }
                        if (labelOfferDeliveryDate.ForeColor == colorChangedText)
                            {
                            DateTime dateDelivery;
                            dateDelivery = dateTimePickerOfferDeliveryDate.Value;
                            HistoryAddDate(historyID, dateChanged, "Offer", currentOffer, "DeliveryDate", dateDelivery);
                            }
                        if (comboBoxOfferDelivery.ForeColor == colorChangedText)
                            HistoryAddNvarchar(historyID, dateChanged, "Offer", currentOffer, "DeliveryText", comboBoxOfferDelivery.Text);
                        if (comboBoxOfferOurReference.ForeColor == colorChangedText)
                            HistoryAddNvarchar(historyID, dateChanged, "Offer", currentOffer, "OurReference", comboBoxOfferOurReference.Text);
                        if (textBoxOfferTitle.ForeColor == colorChangedText)
                            HistoryAddNvarchar(historyID, dateChanged, "Offer", currentOffer, "Title", textBoxOfferTitle.Text);
                        if (textBoxOfferText.ForeColor == colorChangedText)
                            HistoryAddNvarchar(historyID, dateChanged, "Offer", currentOffer, "Text", textBoxOfferText.Text);
                        if (checkBoxOfferFinalised.ForeColor == colorChangedText)
                            HistoryAddBoolean(historyID, dateChanged, "Offer", currentOffer, "Finalised", checkBoxOfferFinalised.Checked);
                        if (checkBoxOfferTerminated.ForeColor == colorChangedText)
                            HistoryAddBoolean(historyID, dateChanged, "Offer", currentOffer, "Terminated", checkBoxOfferTerminated.Checked);
                        // The UPDATE runs on its own connection from ConnectToDatabase, opened and
                        // closed within the try and finally below.
                        using (sqlConnection1)
                            {
                            SqlCommand sql_cmnd1 = null;
                            SqlConnection SQLConnect1 = ConnectToDatabase(databaseConnection2);
                            try
                                {
                                sql_cmnd1 = new SqlCommand();
                                sql_cmnd1.Connection = SQLConnect1;
                                sql_cmnd1.CommandType = CommandType.Text;
                                string strCommandText = "";
                                // Every editable column is written from the form whatever changed.
                                // The colour checks above decide only which history entries are
                                // made, not what is saved.
                                strCommandText = "UPDATE Offer SET YourReference = @YourReference, TermID = @TermID, TermDeliveryID = @TermDeliveryID, Date = @Date" +
                                ", DueDate = @DueDate, DeliveryDate = @DeliveryDate, DeliveryText = @DeliveryText, OurReference = @OurReference, Currency = @Currency, Title = @Title" +
                                ", Text = @Text, Finalised = @Finalised, Terminated = @Terminated, DateModified = @DateModified" +
                                ", UserModified = @UserModified WHERE OfferID = @OfferID";
                                sql_cmnd1.Parameters.AddWithValue("@YourReference", comboBoxOfferYourReference.Text);
                                sql_cmnd1.Parameters.AddWithValue("@TermID", strTermID);
                                sql_cmnd1.Parameters.AddWithValue("@TermDeliveryID", strTermDeliveryID);
                                sql_cmnd1.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePickerOfferDate.Value));
                                sql_cmnd1.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(dateTimePickerOfferDueDate.Value));
                                sql_cmnd1.Parameters.AddWithValue("@DeliveryDate", ConvertToSqlDate(dateTimePickerOfferDeliveryDate.Value));
                                sql_cmnd1.Parameters.AddWithValue("@DeliveryText", comboBoxOfferDelivery.Text);
                                sql_cmnd1.Parameters.AddWithValue("@OurReference", comboBoxOfferOurReference.Text);
                                sql_cmnd1.Parameters.AddWithValue("@Currency", comboBoxOfferCurrency.Text);
                                sql_cmnd1.Parameters.AddWithValue("@Title", textBoxOfferTitle.Text);
                                sql_cmnd1.Parameters.AddWithValue("@Text", textBoxOfferText.Text);
                                sql_cmnd1.Parameters.AddWithValue("@Finalised", checkBoxOfferFinalised.Checked.ToString());
                                sql_cmnd1.Parameters.AddWithValue("@Terminated", checkBoxOfferTerminated.Checked.ToString());
                                // DateModified uses the same dateChanged as the history entries,
                                // so the row and its history carry one timestamp.
                                sql_cmnd1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateChanged));
                                sql_cmnd1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                                sql_cmnd1.Parameters.AddWithValue("@OfferID", currentOffer);
                                sql_cmnd1.CommandText = String.Format(strCommandText, this.Name);
                                SQLConnect1.Open();
                                i = sql_cmnd1.ExecuteNonQuery();
                                // OfferSaved runs only after ExecuteNonQuery has returned without
                                // an exception.
                                OfferSaved();
                                }
                            catch (SqlException sqlException)
                                {
                                SqlExceptionError(sqlException);
                                // On failure the method returns before HistoryInsertSqlQuery, the
                                // list refresh and the log entry. A Yes to the termination prompt
                                // has already taken effect by then.
                                return;
                                }
                            finally
                                {
                                SQLConnect1.Close();
                                }
                            // Reached only after the UPDATE succeeded.
                            HistoryInsertSqlQuery();
                            // Refreshes the list row whose number matches the number box. A
                            // non-empty number bypasses the list-size limit in
                            // OfferListUpdateCurrentList.
                            OfferListUpdateCurrentList(textBoxOfferNumber.Text, listViewOffer);
                            InsertLogEntry(SqlTransactionType.Update, "Offer", currentOffer);
                            sqlConnection1.Dispose();
                            ProcessStop();
                            }
                        }
                    else
                        {
                        // Reached when the delivery term resolved to "" or "-1". No history or
                        // offer update has been written, though a Yes to the termination prompt
                        // has already terminated the linked orders.
                        if (selectedLanguage == "en")
                            message = "A delivery condition must be selected.";
                        else if (selectedLanguage == "no")
                            message = "En leveringsbetingelse må velges.";
                        else if (selectedLanguage == "de")
                            message = "En leveringsbetingelse må vælges.";
                        else if (selectedLanguage == "fi")
                            message = "Toimitustila on valittava.";
                        else
                            message = "Ett leveransvillkor måste vara valt.";
                        ProcessStop();
                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                else
                    {
                    // The payment term failed to resolve; the delivery term is not looked up in
                    // this case.
                    if (selectedLanguage == "en")
                        strMessage = "A payment term must be selected.";
                    else if (selectedLanguage == "no")
                        strMessage = "Betalingsvilkår må velges.";
                    else if (selectedLanguage == "de")
                        strMessage = "Betalingsbetingelser må vælges.";
                    else if (selectedLanguage == "fi")
                        strMessage = "Maksuehto on valittava.";
                    else
                        strMessage = "Ett betalningsvillkor måste vara valt.";
                    ProcessStop();
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        /*****************************************************************************
        * N a m e : OfferListUpdateCurrentList
        * 
        * Purpose : This function updates the offers shown in a ListView from the database.
        * 
        * Note    : strCheck is the offer number to update; if empty, all offers in the
        *           listView are updated.
        * *******************************************************************************/
        void OfferListUpdateCurrentList(string strCheck, ListView listView)
            {
            // The refresh runs when a specific number is given, when intUpdateCurrentListMax is
            // zero or negative, or when the list holds no more items than that limit. Example: a
            // limit of 50 with 80 items and strCheck empty skips the refresh; the same list with
            // strCheck "1005" still refreshes the matching row.
            if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
                {
                int nCounter, intUpdateListMaxItems;
                using (SqlConnection sqlConnection1 = new SqlConnection())
                    {
                    SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                    // The item count is read once; the loop only edits existing items and never
                    // adds or removes any.
                    intUpdateListMaxItems = listView.Items.Count;
                    for (nCounter = 0; nCounter < intUpdateListMaxItems; nCounter++)
                        {
                        // Every item whose Text equals strCheck is refreshed, not just the first.
                        // An empty strCheck refreshes all items, with one query each.
                        if (strCheck == listView.Items[nCounter].Text || strCheck == "")
                            {
                            try
                                {
                                SqlCommand sql_cmnd1 = new SqlCommand();
                                sql_cmnd1.Connection = sqlConnection;
                                sql_cmnd1.CommandType = CommandType.Text;
                                string commandText = "";
                                // Offer is joined to Customer by CustomerID, so an offer whose
                                // customer row is missing returns nothing and its list row keeps
                                // its old text.
                                commandText = "SELECT Offer.Number,Offer.Date,Offer.Title,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM Offer,Customer WHERE Offer.CustomerID = Customer.CustomerID AND Offer.Number = @Number";
                                sql_cmnd1.Parameters.AddWithValue("@Number", listView.Items[nCounter].Text);
                                sql_cmnd1.CommandText = String.Format(commandText, this.Name);
                                sqlConnection.Open();
                                SqlDataReader sqlDataReader = sql_cmnd1.ExecuteReader();
                                if (sqlDataReader.HasRows)
                                    {
                                    sqlDataReader.Read();
                                    // Values go back into the same SubItems positions that
                                    // OfferAddItem created.
                                    listView.Items[nCounter].SubItems[0].Text = sqlDataReader["Number"].ToString();
                                    // The stored date goes through its string form and is shown as
                                    // the current culture's short date.
                                    DateTime dateTransaction = Convert.ToDateTime(sqlDataReader["Date"].ToString());
                                    listView.Items[nCounter].SubItems[1].Text = dateTransaction.ToShortDateString();
                                    listView.Items[nCounter].SubItems[2].Text = sqlDataReader["CustomerNumber"].ToString();
                                    listView.Items[nCounter].SubItems[3].Text = sqlDataReader["Name"].ToString();
                                    listView.Items[nCounter].SubItems[4].Text = sqlDataReader["OrganisationNumber"].ToString();
                                    listView.Items[nCounter].SubItems[5].Text = sqlDataReader["Title"].ToString();
                                    }
                                }
                            catch (SqlException sqlException)
                                {
                                SqlExceptionError(sqlException);
                                // A database error ends the whole loop, so the remaining items
                                // keep their old text.
                                break;
                                }
                            finally
                                {
                                sqlConnection.Close();
                                }
                            }
                        }
                    }
                }
            }

        /*****************************************************************************
        * N a m e : OfferDelete
        * 
        * Purpose : A procedure to delete an Offer
        * 
        * Note    : 
        *******************************************************************************/
        private void buttonOfferSaveNew_Click(object sender, EventArgs e) { OfferSaveNew(); }

        /// <summary>
        /// Each button handler only forwards to the method of the same purpose.
        /// </summary>
        private void buttonOfferSaveChanges_Click(object sender, EventArgs e) { OfferSaveChanges(); }

        private void buttonOfferDelete_Click(object sender, EventArgs e) { OfferDelete(); }

        private void buttonOfferClear_Click(object sender, EventArgs e) { OfferClear(); }

        void OfferDelete()
            {
            // Compared with boolMessageDelete, so the confirmation is shown only when that setting
            // is true.
            bool boolDeleteTransaction = true;

            // Deletion is refused while item-order rows are listed, before any confirmation or
            // database call.
            if (listViewOfferPosts.Items.Count > 0)
                {
                string message;
                if (selectedLanguage == "en")
                    message = "Order / quotation can not be deleted as long as it contains item orders.";
                else if (selectedLanguage == "no")
                    message = "Ordre / tilbud kan ikke slettes så lenge det inneholder artikkelordre.";
                else if (selectedLanguage == "de")
                    message = "Ordre / tilbud kan ikke slettes, så længe det indeholder artikelordre.";
                else if (selectedLanguage == "fi")
                    message = "Tilausta / noteerausta ei voi poistaa, kunhan se sisältää tilauksia.";
                else
                    message = "Ordern / offerten kan inte tas bort så länge denna innehåller artikelordrar.";
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
                }
            if (boolMessageDelete == boolDeleteTransaction)
                {
                string strTempMsg;
                if (selectedLanguage == "en")
                    strTempMsg = "All item orders associated with this order / quotation will be deleted. Do you want to delete order / quotation?";
                else if (selectedLanguage == "no")
                    strTempMsg = "Alle artikkelordrer knyttet til denne ordre / tilbud vil bli slettet. Vil du slette ordre / tilbud?";
                else if (selectedLanguage == "de")
                    strTempMsg = "Alle artikelordrer i forbindelse med denne ordre / tilbud vil blive slettet. Vil du slette ordre / tilbud?";
                else if (selectedLanguage == "fi")
                    strTempMsg = "Kaikki tämän tilauksen / tarjouksen yhteydessä olevat tilaukset poistetaan. Haluatko poistaa tilauksen / tarjouksen?";
                else
                    strTempMsg = "Alla artiklelordrar som hör till denna order / offert kommer att makuleras. Vill du ta bort order/offert?";
                // Answering No ends here with nothing changed.
                if (MessageBox.Show(this, strTempMsg, GetMessageTitle(strTempMsg), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                }
            // With no loaded offer the method ends silently after the confirmation.
            if (!String.IsNullOrEmpty(currentOffer))
                {
                SqlCommand sql_cmnd1;
                using (SqlConnection sqlConnection1 = new SqlConnection())
                    {
                    SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                    try
                        {
                        sql_cmnd1 = new SqlCommand();
                        sql_cmnd1.Connection = sqlConnection;
                        sql_cmnd1.CommandType = CommandType.Text;
                        string strCommandText;
                        DateTime dateModified = System.DateTime.Now;
                        int nRetValue;
                        // "Deletes" the Quotation by setting Offer Active to False
                        strCommandText = "";
                        strCommandText = "UPDATE Offer SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified WHERE OfferID = @OfferID";
                        sql_cmnd1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                        sql_cmnd1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        sql_cmnd1.Parameters.AddWithValue("@OfferID", currentOffer);
                        sql_cmnd1.CommandText = String.Format(strCommandText, this.Name);
                        sqlConnection.Open();
                        nRetValue = sql_cmnd1.ExecuteNonQuery();
                        }
                    catch (SqlException sqlException)
                        {
                        SqlExceptionError(sqlException);
                        // A failed update returns before linked orders are terminated, the list
                        // row is removed or anything is logged.
                        return;
                        }
                    finally
                        {
                        sqlConnection.Close();
                        }
                    // Linked order agreements, order services and stock rows are terminated after
                    // the offer is marked inactive. The list removal, log entry and clearing below
                    // run whatever this returns.
                    TerminateOrderFromOffer(currentOffer);


                    int nCounter;
                    // Removes the first list row whose number equals the number box. The break
                    // stops the scan, since RemoveAt shifts later items down one index.
                    for (nCounter = 0; nCounter < listViewOffer.Items.Count; nCounter++)
                        {
                        if (listViewOffer.Items[nCounter].Text == textBoxOfferNumber.Text)
                            {
                            listViewOffer.Items.RemoveAt(nCounter);
                            break;
                            }
                        }

                    // Log database transactions to LogTable
                    InsertLogEntry(SqlTransactionType.Delete, "Offer", currentOffer);

                    sqlConnection1.Dispose();

                    // Runs last, after the list and log steps that read textBoxOfferNumber and
                    // currentOffer.
                    OfferClear();
                    }
                }
            }
        /// <summary>
        /// Detaches everything linked to an offer in two steps on one connection. It returns false
        /// as soon as either step raises a SqlException and true when both complete.
        /// </summary>
        bool TerminateOrderFromOffer(string offerID)
            {
            SqlCommand sql_cmnd1;
            using (SqlConnection sqlConnection1 = new SqlConnection())
                {
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                try
                    {
                    DateTime dateModified = System.DateTime.Now;
                    int nRetValue;
                    sql_cmnd1 = new SqlCommand();
                    sql_cmnd1.Connection = sqlConnection;
                    sql_cmnd1.CommandType = CommandType.Text;
                    string strCommandText = "";
                    // Order agreements pointing at the offer get OfferID '-1', an Offer flag of
                    // 'False' and Terminated 'True', with the audit columns updated.
                    strCommandText = "UPDATE OrderAgreement SET OfferID = '-1', Offer = 'False', Terminated = 'True',DateModified = @DateModified, UserModified = @UserModified WHERE OfferID = @OfferID";
                    sql_cmnd1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    sql_cmnd1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    sql_cmnd1.Parameters.AddWithValue("@OfferID", offerID);
                    sql_cmnd1.CommandText = String.Format(strCommandText, this.Name);
                    sqlConnection.Open();
                    nRetValue = sql_cmnd1.ExecuteNonQuery();

                    }
                catch (SqlException sqlException)
                    {
                    SqlExceptionError(sqlException);
                    return (false);
                    }
                finally
                    {
                    sqlConnection.Close();
                    }

                sqlConnection.Close();
                try
                    {
                    DateTime dateModified = System.DateTime.Now;
                    int nRetValue;
                    sql_cmnd1 = new SqlCommand();
                    sql_cmnd1.Connection = sqlConnection;
                    sql_cmnd1.CommandType = CommandType.Text;
                    string strCommandText = "";
                    // The Stock update must come first in this batch. It finds its rows through
                    // OrderService.OfferID = @OfferID, and the second statement sets that column
                    // to '-1', after which the same join would match nothing. Both statements join
                    // OrderService to Stock, so an order service with no stock rows is changed by
                    // neither.
                    strCommandText = "UPDATE Stock SET Stock.Terminated = 'True'," +
                        "Stock.DateModified = @DateModified, Stock.UserModified = @UserModified " +
                        "FROM OrderService,Stock WHERE OrderService.OfferID = @OfferID AND Stock.OrderServiceID = OrderService.OrderServiceID; " +
                        "UPDATE OrderService SET OrderService.OfferID = '-1', " +
                        "OrderService.Offer = 'False', OrderService.Terminated = 'True'," +
                        "OrderService.DateModified = @DateModified, OrderService.UserModified = @UserModified " +
                        "FROM OrderService,Stock WHERE OrderService.OfferID = @OfferID AND Stock.OrderServiceID = OrderService.OrderServiceID";
                    sql_cmnd1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    sql_cmnd1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    sql_cmnd1.Parameters.AddWithValue("@OfferID", offerID);
                    sql_cmnd1.CommandText = String.Format(strCommandText, this.Name);
                    sqlConnection.Open();
                    nRetValue = sql_cmnd1.ExecuteNonQuery();

                    }
                catch (SqlException sqlException)
                    {
                    // If the first step failed, this step never runs. If this one fails, the order
                    // agreement changes from the first step are already saved.
                    SqlExceptionError(sqlException);
                    return (false);
                    }
                finally
                    {
                    sqlConnection.Close();
                    }
                return (true);
                }
            }
        /*****************************************************************************
      * N a m e : OfferTextBoxChanged
      * 
      * Purpose : This procedure is triggered when the user changes something in a textbox.
      * 
      * Note    : 
      * *******************************************************************************/
        void OfferTextBoxChanged()
            {
            // A loaded offer enables Save changes; otherwise Save new is enabled once a customer
            // number has been entered. Neither button is disabled here.
            if (!String.IsNullOrEmpty(currentOffer))
                buttonOfferSaveChanges.Enabled = true;
            else if (!String.IsNullOrEmpty(comboBoxOfferCustomerNumber.Text))
                buttonOfferSaveNew.Enabled = true;
            }
        }
    }
