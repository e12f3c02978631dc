/*
 * Loads, lists and searches offers for the offer tab of Form1, and links a customer's open
 * agreement and service orders to the loaded offer. LoadSelectedOffer fills the detail controls
 * from one offer row and stores its key in currentOffer. The note, comment, order, OK and delete
 * handlers read currentOffer afterwards, and OfferClear empties it again. LoadOfferPost fills
 * listViewOfferPosts with agreement rows, which carry a period column, and service rows, whose
 * period is empty. buttonOfferOrder_Click fills OfferAddOrderForm with the customer's unlinked
 * orders, and its OK handler writes the offer key onto the selected ones and then reloads the post
 * list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
        // Load Offer ////////////////////////////////////
        private void LoadSelectedOffer(string sqlString)
        {
            // Constants
            bool boolBoolean = true;

            // Check user access to database table
            if(loggedInUser.OfferRead == 0)
            {
                // Without read access the method returns before touching any control or
                // currentOffer, so the form keeps showing whatever was loaded before.
                goto EndOfMethod;
            }

            // Connect to database
            SqlConnection sqlConnection = new SqlConnection();
            // The SqlConnection created on the line above is replaced by the one ConnectToDatabase
            // returns. Every method here opens and closes such a connection around each single
            // command instead of keeping it open.
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // SQL Query
            SqlCommand sqlCommandSelect = new SqlCommand();
            sqlCommandSelect.Connection = sqlConnection;
            sqlCommandSelect.CommandType = CommandType.Text;

            string strSqlSelect = "";

            // The caller's fragment follows the final AND, so it must be one complete condition
            // with no leading AND, unlike the fragments OfferListUpdate takes. The comma joins
            // require a matching Customer, Term and TermDelivery row, so an offer that lacks any
            // of them returns no row at all.
            strSqlSelect = "SELECT Offer.OfferID,Offer.Number,Offer.YourReference,Offer.Date,Offer.DueDate,Offer.DeliveryDate,Offer.DeliveryText,Offer.OurReference,Offer.Currency,Offer.Title,Offer.Text,Offer.Comment,Offer.Finalised,Offer.Accepted,Offer.Terminated,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Term.Text AS TermText,TermDelivery.Text AS TermDeliveryText FROM Offer, Customer, Term, TermDelivery WHERE Customer.CustomerID = Offer.CustomerID AND Offer.TermID = Term.TermID AND Offer.TermDeliveryID = TermDelivery.TermDeliveryID AND " + sqlString;

            // The query text has no {0} placeholder, so String.Format returns it unchanged; a
            // brace inside the passed fragment would make String.Format throw FormatException
            // instead.
            sqlCommandSelect.CommandText = String.Format(strSqlSelect, this.Name);

            try
            {
                // Open connection
                sqlConnection.Open();

                // Execute reader
                SqlDataReader sqlDataReader = sqlCommandSelect.ExecuteReader();

                // When several rows match, only the first is read and the rest are ignored.
                if(sqlDataReader.HasRows)
                {
                    // Read the first line from SQL
                    // Even though only one record should be found
                    sqlDataReader.Read();

                    // currentOffer is set before any other column is read. Every later step in
                    // this method, and the other handlers in this class, key on it.
                    currentOffer = sqlDataReader["OfferID"].ToString();

                    // Convert sql date to datetime
                    // In Sweden DateTimePicker cannot show 1864
                    dateTimePickerOfferDeliveryDate.MinDate = System.DateTime.Now.AddYears(-30);
                    // DateTimePicker throws ArgumentOutOfRangeException when Value is set below
                    // MinDate, so the delivery picker's lower bound is moved to thirty years
                    // before now before its value is assigned. The other two pickers keep their
                    // existing MinDate.
                    dateTimePickerOfferDeliveryDate.MinDate = System.DateTime.Now.AddYears(-30);

                    System.DateTime sqlDate;
                    System.DateTime sqlDueDate;
                    System.DateTime sqlDeliveryDate;

                    try
                    {
                        // Each date is turned into a string and parsed back with
                        // Convert.ToDateTime in the current culture. Any exception in this block,
                        // whether from parsing or from a value outside a picker's range, ends the
                        // block at that point. The failing picker and the ones after it keep their
                        // previous values, while the earlier ones are already updated.
                        sqlDate = Convert.ToDateTime(sqlDataReader["Date"].ToString());
                        dateTimePickerOfferDate.Value = sqlDate;
                        sqlDueDate = Convert.ToDateTime(sqlDataReader["DueDate"].ToString());
                        dateTimePickerOfferDueDate.Value = sqlDueDate;
                        sqlDeliveryDate = Convert.ToDateTime(sqlDataReader["DeliveryDate"].ToString());
                        dateTimePickerOfferDeliveryDate.Value = sqlDeliveryDate;
                    }
                    catch (Exception)
                    {

                    }

                    // The customer fields come from the joined Customer row, not from the Offer
                    // table.
                    comboBoxOfferCustomerNumber.Text  = sqlDataReader["CustomerNumber"].ToString();
                    comboBoxOfferOrganisationNumber.Text = sqlDataReader["OrganisationNumber"].ToString();
                    comboBoxOfferCustomerName.Text = sqlDataReader["Name"].ToString();
                    
                    comboBoxOfferYourReference.Text = sqlDataReader["YourReference"].ToString();
                    comboBoxOfferDelivery.Text = sqlDataReader["DeliveryText"].ToString();
                    textBoxOfferNumber.Text = sqlDataReader["Number"].ToString();
                    comboBoxOfferYourReference.Text = sqlDataReader["YourReference"].ToString();
                    comboBoxOfferOurReference.Text = sqlDataReader["OurReference"].ToString();
                    comboBoxOfferCurrency.Text = sqlDataReader["Currency"].ToString();
                    textBoxOfferTitle.Text = sqlDataReader["Title"].ToString();
                    textBoxOfferText.Text = sqlDataReader["Text"].ToString();
                    // Bit columns come back as the strings True or False, which Convert.ToBoolean
                    // accepts. A NULL column gives an empty string, which raises FormatException.
                    // That exception is not a SqlException, so it leaves the method after the
                    // finally block closes the connection.
                    checkBoxOfferFinalised.Checked = Convert.ToBoolean(sqlDataReader["Finalised"].ToString());
                    checkBoxOfferTerminated.Checked = Convert.ToBoolean(sqlDataReader["Terminated"].ToString());
                    comboBoxOfferTerms.Text = sqlDataReader["TermText"].ToString();
                    comboBoxOfferDeliveryTerms.Text = sqlDataReader["TermDeliveryText"].ToString();

                    // Only the button caption reflects the comment. The comment text itself is not
                    // copied into any control here.
                    if (string.IsNullOrEmpty(sqlDataReader["Comment"].ToString()))
                    {
                        buttonOfferComment.Text = strCommentTextEmpty;
                    }
                    else
                    {
                        buttonOfferComment.Text = strCommentTextText;
                    }

                    // An accepted offer disables both the bill button and the order button.
                    // listViewOfferPost_KeyDown checks buttonOfferOrder.Enabled, so this also
                    // blocks deleting posts from an accepted offer. OfferClear turns both buttons
                    // off until the next offer loads.
                    if (Convert.ToBoolean(sqlDataReader["Accepted"].ToString()) == boolBoolean)
                    {
                        buttonOfferBill.Enabled = false;
                        buttonOfferOrder.Enabled = false;
                    }
                    else
                    {
                        buttonOfferBill.Enabled = true;
                        buttonOfferOrder.Enabled = true;
                    }
                }
                else
                {
                    // No control is cleared here, and currentOffer keeps the value it had before
                    // the call. The steps after the try block therefore run against that earlier
                    // offer, or against an empty key if none was loaded.
                    MessageBox.Show("Could not find the selected Offer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                // The goto leaves through the finally block, so the connection is still closed.
                // Every step after it, including the audit entry, is skipped.
                SqlExceptionError(sqlException);
                goto EndOfMethod;
            }

            // Close connection
            finally
            {
                sqlConnection.Close();
            }

            // De-select bill button if for for the offer exists.
            string tempBillID = GetBillIDForOffer(currentOffer);
            
           // GetBillIDForOffer returns an empty string both when no active bill exists and when
           // the lookup fails, and -1 is treated the same way. Only a real bill ID enables
           // buttonOfferBill2.
           if (!tempBillID.Equals("") && !tempBillID.Equals("-1"))
            {
                // Existing bill for the offer 
                buttonOfferBill2.Enabled = true;
            }
            else
            {
                // No bill has been created for the offer yet
                buttonOfferBill2.Enabled = false;
            }

            // Hide save/cancel buttons
            OfferSaved();

            // Get order post for choosen offer (bill post) from offer append
            LoadOfferPost(currentOffer);

            // Get all our references from db and update combobox our reference
            UpdateOurReferencesIntoComboBox(TabPage.Offer);

            // Get all your reference from db and update comboox your re
            UpdateYourReferenceIntoComboBox(" Customer.CustomerNumber = '" + comboBoxOfferCustomerNumber.Text.Replace("'", "''") + "'", comboBoxOfferYourReference);

            // Update note button
            UpdateNoteButton("Offer", currentOffer, buttonOfferNote);

            // Update AuditLog
            InsertLogEntry(SqlTransactionType.Select, "Offer", currentOffer);


            EndOfMethod:;
        }
        //////////////////////////////////////////////////






        // Get Bill for Offer ////////////////////////////
        private string GetBillIDForOffer(string offerID)
        {
            // An empty or whitespace key returns at once without a query. This happens when no
            // offer has been loaded and currentOffer is still empty.
            if(offerID.Trim().Equals(""))
            {
                return "";
            }

            // Connect to database
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // Prepare SQL Query
            SqlCommand sqlCommandSelect = new SqlCommand();
            sqlCommandSelect.Connection = sqlConnection;
            sqlCommandSelect.CommandType = CommandType.Text;

            // Get bill for the offer
            string sqlString = "";
            // Only active bills count. If several are active for the offer, the first row the
            // server returns decides the result.
            sqlString = "SELECT BillID FROM Bill WHERE Active = 'True' AND OfferID = @OfferID";
            
            sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
            sqlCommandSelect.Parameters.AddWithValue("@OfferID", offerID);

            string result = "";

            try
            {

                // Open connection
                sqlConnection.Open();

                // Execute reade
                SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderSelect.HasRows)
                {
                    sqlDataReaderSelect.Read();
                    // BillID is returned as its string form. The caller compares it only against
                    // the empty string and -1.
                    result = sqlDataReaderSelect["BillID"].ToString();

                }
                else
                {
                    result = "";
                }
            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // After SqlExceptionError reports the error, the method returns an empty string,
                // the same value as no bill, so the caller cannot tell the two apart. The finally
                // block still closes the connection before the return completes.
                return "";
            }


            // Close connection
            finally
            {
                sqlConnection.Close();
            }
            return result;



        }
        //////////////////////////////////////////////////







        // Load Order Posts //////////////////////////////
        private void LoadOfferPost(string offerID)
        {
            // Delete old result
            listViewOfferPosts.Items.Clear();

            // Connect to database
            SqlConnection sqlConnection = new SqlConnection();
            // The list is cleared before any query runs. If a query below fails, the view shows at
            // most the rows read before the failure and never rows from a previously loaded offer.
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // Prepare SQL Query
            SqlCommand sqlCommandSelect = new SqlCommand();
            sqlCommandSelect.Connection = sqlConnection;
            sqlCommandSelect.CommandType = CommandType.Text;

            // Get current Offer Post
            string sqlString = "";
            // Agreement orders are tied to an offer through OrderAgreement.OfferID. The order and
            // the offer must both be active, and the join through Offer exists only to enforce
            // that the offer itself is active.
            sqlString = "SELECT OrderAgreement.OrderNumber,OrderAgreement.Description,OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.OrderDate,TemplateAgreement.Number,TemplateAgreement.Name FROM OrderAgreement, TemplateAgreement, Offer  WHERE OrderAgreement.Active = 'True' AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND Offer.Active = 'True' AND Offer.OfferID = @OfferID AND OrderAgreement.OfferID = Offer.OfferID";
            sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
            sqlCommandSelect.Parameters.AddWithValue("@OfferID", offerID);

            try
            {

                // Open connection
                sqlConnection.Open();

                // Execute reader
                SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderSelect.HasRows)
                {
                    while (sqlDataReaderSelect.Read())
                    {
                        System.DateTime sqlOrderDate;
                        System.DateTime sqlPeriodEnd;
                        string strOrderPeriod;

                        System.DateTime sqlOrderPeriodStart = Convert.ToDateTime(sqlDataReaderSelect["StartDate"].ToString());
                        // The period end is the start plus Length whole months. With Length 12 and
                        // a start on the 15th, the end is the 15th twelve months later. From a
                        // 31st, one month into a 30-day month gives the 30th. Convert.ToInt16
                        // throws OverflowException for a Length above 32767.
                        sqlPeriodEnd = sqlOrderPeriodStart.AddMonths(Convert.ToInt16(sqlDataReaderSelect["Length"].ToString()));
                        // StartDate is parsed a second time for display. The period text reads
                        // start - end, both in the current culture's short date pattern.
                        strOrderPeriod = Convert.ToDateTime(sqlDataReaderSelect["StartDate"].ToString()).ToShortDateString() + " - " + sqlPeriodEnd.ToShortDateString();
                        sqlOrderDate = Convert.ToDateTime(sqlDataReaderSelect["OrderDate"].ToString());

                        // Agreement rows get a non-empty period in column 4.
                        // OfferAddOrderForm_buttonOK_Click relies on that column to tell
                        // agreements from services.
                        OfferPostAddItem(listViewOfferPosts, sqlDataReaderSelect["OrderNumber"].ToString(), sqlOrderDate, sqlDataReaderSelect["Number"].ToString(), sqlDataReaderSelect["Name"].ToString(), strOrderPeriod, sqlDataReaderSelect["Description"].ToString());
                    }
                }

            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // A failure in the agreement query returns before the service query runs, so no
                // services are listed either.
                return;
            }


            // Close connection
            finally
            {
                sqlConnection.Close();
            }
            

            // OrderService

            // Prepare SQL Query
            sqlCommandSelect = new SqlCommand();
            // The command reuses the connection that the finally block above closed. A closed
            // SqlConnection can be opened again.
            sqlCommandSelect.Connection = sqlConnection;
            sqlCommandSelect.CommandType = CommandType.Text;

            // Get current Offer Post
            sqlString = "";
            // Services have no start date or length, so no period is computed for them.
            sqlString = "SELECT OrderService.OrderNumber,OrderService.Description,OrderService.OrderDate,TemplateService.Number,TemplateService.Name FROM OrderService, TemplateService, Offer  WHERE OrderService.Active = 'True' AND TemplateService.TemplateServiceID = OrderService.TemplateServiceID AND Offer.Active = 'True' AND Offer.OfferID = @OfferID AND OrderService.OfferID = Offer.OfferID";
            sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
            sqlCommandSelect.Parameters.AddWithValue("@OfferID", offerID);

            try
            {

                // Open connection
                sqlConnection.Open();

                // Execute reader
                SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderSelect.HasRows)
                {
                    while (sqlDataReaderSelect.Read())
                    {
                        System.DateTime sqlOrderDate;

                        sqlOrderDate = Convert.ToDateTime(sqlDataReaderSelect["OrderDate"].ToString());

                        // The empty period string is what marks this row as a service rather than
                        // an agreement.
                        OfferPostAddItem(listViewOfferPosts, sqlDataReaderSelect["OrderNumber"].ToString(), sqlOrderDate, sqlDataReaderSelect["Number"].ToString(), sqlDataReaderSelect["Name"].ToString(), "", sqlDataReaderSelect["Description"].ToString());
                    }
                }
            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                // Unlike the agreement query, a failure here only reports the error. The agreement
                // rows already added stay in the list.
                SqlExceptionError(sqlException);
            }


            // Close connection
            finally
            {
                sqlConnection.Close();
            }

        }
        //////////////////////////////////////////////////







        // Offer Post Add Item ///////////////////////////
        private void OfferPostAddItem(ListView listView, string orderNumber, DateTime date, string number, string name, string period, string description)
		{
			// Builds one row with the order number as its main text, followed by sub-items for
			// date, template number, template name, period and description, in that order. The OK
			// handler reads them back by index: 0 order number, 1 date, 4 period, 5 description. A
			// change in this order must be matched there.
			ListViewItem listViewItem = new ListViewItem();
			listViewItem.Text = orderNumber;
			// Only the short date is stored, so any time part of the order date is dropped. Later
			// lookups must match the order from the date alone.
			listViewItem.SubItems.Add(date.ToShortDateString());
            listViewItem.SubItems.Add(number);
            listViewItem.SubItems.Add(name);
            listViewItem.SubItems.Add(period);
            listViewItem.SubItems.Add(description);

            listView.Items.Add(listViewItem);

            // Dispose object after use
            IDisposable disposable = listViewItem as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
		//////////////////////////////////////////////////







		// Clear Selected Offer //////////////////////////
		private void OfferClear()
		{
            // Emptying currentOffer is the signal the note, comment, order and bill lookups use to
            // treat the tab as having no offer loaded.
            currentOffer = "";

            // Delete result from created post order
            // Reset save button
            listViewOfferPosts.Items.Clear();


            // Post save buttons
            buttonOfferSaveNew.Enabled = false;
            buttonOfferSaveChanges.Enabled = false;
            buttonOfferDelete.Enabled = false;

            // To note and comment buttons
            buttonOfferComment.Enabled = false;
            buttonOfferNote.Enabled = false;

            // Customer box
            comboBoxOfferCustomerNumber.Text = "";
            comboBoxOfferOrganisationNumber.Text = "";
            comboBoxOfferCustomerName.Text = "";

            // Details box
            comboBoxOfferYourReference.Text = "";
            // Both the text and the items of the your-reference combo are emptied.
            // LoadSelectedOffer refills the items for each offer's customer.
            comboBoxOfferYourReference.Items.Clear();
            comboBoxOfferTerms.Text = "";
            comboBoxOfferDeliveryTerms.Text = "";
            comboBoxOfferDelivery.Text = "";
            textBoxOfferNumber.Text = "";

            dateTimePickerOfferDate.Value = DateTime.Now;
            // The due date defaults to one day after the offer date, which defaults to now.
            dateTimePickerOfferDueDate.Value = DateTime.Now.AddDays(1);
            dateTimePickerOfferDeliveryDate.Value = DateTime.Now;
            
            comboBoxOfferOurReference.Text = "";
            textBoxOfferTitle.Text = "";
            textBoxOfferText.Text = "";
            checkBoxOfferFinalised.Checked = false;
            checkBoxOfferTerminated.Checked = false;
            comboBoxOfferCurrency.Text = "";

            // This runs after currentOffer is cleared, so UpdateNoteButton receives the empty key.
            UpdateNoteButton("Offer", currentOffer, buttonOfferNote);

            buttonOfferBill.Enabled = false;
            // With both buttons off, the Delete key handler on the post list does nothing. It
            // stays that way until LoadSelectedOffer enables buttonOfferOrder for an offer that is
            // not accepted.
            buttonOfferOrder.Enabled = false;

            // Set save button to default for new offer
            // Changes or cancel are shown when user doing changes in an existing offer
            OfferSaved();
        }
        //////////////////////////////////////////////////

        // Note and comment of the offer /////////////////
        private void buttonOfferNote_Click(object sender, EventArgs e)
        {
            // The note form receives the table name and key through its fields, so they are set
            // before it is shown. With no offer loaded, the click does nothing.
            if (currentOffer != "")
            {
                NoteForm.tableName = "Offer";
                NoteForm.tableID = currentOffer;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonOfferComment_Click(object sender, EventArgs e)
        {
            // With no offer loaded, the click does nothing. Convert.ToInt64 requires currentOffer
            // to hold a numeric key and throws FormatException for any other text.
            if (!string.IsNullOrEmpty(currentOffer))
            {
                // 8 tells the comments dialog that the key is an offer's.
                Module1.g_int = Convert.ToInt64(currentOffer);
                Module1.g_int2 = 8L;
                currentAction = Action.Comments;
                MakeFormVisible(CommentsForm);
            }
        }
        //////////////////////////////////////////////////

        // Advanced search of offers /////////////////////
        private void buttonOfferSearchAdvanced_Click(object sender, EventArgs e)
        {
            // The document search dialog searches offers while the offer tab is shown; the
            // accepted and due date filters, which the document searches turn off, are the offer's.
            Module1.g_int = -1L;
            DocumentSearchForm.checkBoxAcceptedYes.Enabled = true;
            DocumentSearchForm.checkBoxAcceptedNo.Enabled = true;
            DocumentSearchForm.checkBoxDueDate.Enabled = true;
            MakeFormVisible(DocumentSearchForm);
        }
        //////////////////////////////////////////////////







        // Search Offer //////////////////////////////////
        private void buttonOfferSearch_Click(object sender, EventArgs e)
		{

            // Constants
            bool boolBoolean = true;

            // Search form
            string sqlString = "";

            // When the box is unchecked, the fragment stays empty and the list shows every active
            // offer.
            if (checkBoxOfferSearchDate.Checked == boolBoolean)
			{
                System.DateTime dateFrom = dateTimePickerOfferSearchDateFrom.Value;
				System.DateTime dateTo = dateTimePickerOfferSearchDateTo.Value;
                // Both bounds are inclusive, and a from date later than the to date yields no
                // rows. The fragment starts with AND because OfferListUpdate appends it directly
                // after its own WHERE conditions.
                sqlString += " AND Offer.Date >= '" + ConvertToSqlDate(dateFrom) + "' AND Offer.Date <= '" + ConvertToSqlDate(dateTo) + "'";
			}

			// The one-argument overload runs the search without any customer group filter.
			OfferListUpdate(sqlString);
		}
        //////////////////////////////////////////////////






        // Offer List Update /////////////////////////////
        private void OfferListUpdate(string sqlString, string customerGroup)
        {
            // ProcessStart is paired with the ProcessStop after the query. A SqlException jumps to
            // the label and passes both that ProcessStop and the audit entry.
            ProcessStart();

			// Delete old result
			listViewOffer.Items.Clear();
			
			

            // SQL Query
            SqlCommand sqlCommandSelect = new SqlCommand();
            sqlCommandSelect.CommandType = CommandType.Text;

            string strSqlSelect = "";

            // Order by Customer group
            string tempCustomCustomerGroup = "";
            string tempCustomCustomerGroupWhere = "";

            // A non-empty group name adds CustomerGroup and CustomerGroupPost to the FROM list. It
            // then restricts customers to active members of the group with that name, and the name
            // is bound as a parameter. An empty name adds nothing.
            if (customerGroup != "")
            {
                tempCustomCustomerGroup = ",CustomerGroup, CustomerGroupPost";
                tempCustomCustomerGroupWhere = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
                sqlCommandSelect.Parameters.AddWithValue("@CustomerGroup", customerGroup);
            }

            string tempOrderResults = "";
            // When sqlOrderResults is empty, no ORDER BY is emitted and the server decides the row
            // order. Otherwise its text follows ORDER BY Offer.Number.
            if(sqlOrderResults != "")
            {
                tempOrderResults = " ORDER BY Offer.Number " + sqlOrderResults;
            }



            // Connect to database
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                
                // Prepare SQL Query
                sqlCommandSelect.Connection = sqlConnection;

                strSqlSelect = "";
                // strSqlRowMaxOffer is inserted between SELECT and the first column, so whatever
                // it holds must read as valid text in that position. The passed fragment goes
                // after the customer group conditions and before the ORDER BY.
                strSqlSelect = "SELECT " + strSqlRowMaxOffer + "Offer.Number,Offer.Date,Offer.Title,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM Offer, Customer" + tempCustomCustomerGroup + " WHERE  Offer.Active = 'True' AND Offer.CustomerID = Customer.CustomerID" + tempCustomCustomerGroupWhere + sqlString + tempOrderResults;

                sqlCommandSelect.CommandText = String.Format(strSqlSelect, this.Name);

                // Open connection
                sqlConnection.Open();

                // Execute reader
                SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderSelect.HasRows)
                {
                    while (sqlDataReaderSelect.Read())
                    {
                        // Convert sql date to datetime
                        DateTime sqlDate = Convert.ToDateTime(sqlDataReaderSelect["Date"].ToString());

                        // Each row is handed to OfferAddItem with its date already formatted in
                        // the current culture's short date pattern.
                        OfferAddItem(sqlDataReaderSelect["Number"].ToString(), sqlDate.ToShortDateString(), sqlDataReaderSelect["CustomerNumber"].ToString(), sqlDataReaderSelect["Name"].ToString(), sqlDataReaderSelect["OrganisationNumber"].ToString(), sqlDataReaderSelect["Title"].ToString());
                    }
                }


            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                goto EndOfMethod;
            }

            // Close connection
            finally
            {
                sqlConnection.Close();
            }

            // The list fetch is logged as a multi-row select, with -1 in place of an offer ID.
            InsertLogEntry(SqlTransactionType.MultiSelect, "Offer", "-1");
            ProcessStop();

            // End Of Method
            EndOfMethod:;
		}

        // Offer List Update /////////////////////////////
        private void OfferListUpdate(string sqlString)
		{
            // An empty customer group means no group filter.
            OfferListUpdate(sqlString, "");
        }
        //////////////////////////////////////////////////








        // Bill Offer ////////////////////////////////////
        private void buttonOfferOrder_Click(object sender, EventArgs e)
        {
            // Nothing happens until an offer is loaded.
            if (currentOffer.Equals(""))
            {
                return;
            }


            // ResetValues runs before the queries below add rows to the dialog's list.
            OfferAddOrderForm.ResetValues();

            // Connect to database
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // The not-found branch and the normal end both call ProcessStop. The SqlException
            // branches leave through the label without calling it.
            ProcessStart();


            string customerID = "";
            

            // SQL Query
            SqlCommand sqlCommandSelect = new SqlCommand();
            sqlCommandSelect.Connection = sqlConnection;
            sqlCommandSelect.CommandType = CommandType.Text;

            string sqlString = "";
            // The customer is read from the stored offer, not from the customer combo boxes.
            // Unsaved edits on the tab therefore do not change whose orders are listed.
            sqlString = "SELECT CustomerID FROM Offer WHERE OfferID = @OfferID";

            sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
            sqlCommandSelect.Parameters.AddWithValue("@OfferID", currentOffer);

            try
            {
                // Open connection
                sqlConnection.Open();

                // Execute reader
                SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderSelect.HasRows)
                {
                    sqlDataReaderSelect.Read();
                    customerID = sqlDataReaderSelect["CustomerID"].ToString();
                }
                else
                {
                    ProcessStop();
                    MessageBox.Show("Could not find the CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The connection is closed by the finally block before control reaches the
                    // label.
                    goto EndOfMethod;
                }
            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                goto EndOfMethod;
            }
 
            // Close connection
            finally
            {
                sqlConnection.Close();
            }


            // Get order agreement

            // SQL Query
            sqlCommandSelect = new SqlCommand();
            sqlCommandSelect.Connection = sqlConnection;
            sqlCommandSelect.CommandType = CommandType.Text;

            sqlString = "";
            // Candidates are the customer's active, not terminated agreements that are not tied to
            // any offer, meaning Offer is False and OfferID is negative. The OK handler sets both
            // columns when linking, which removes the order from later lists.
            sqlString = "SELECT OrderAgreement.OrderAgreementID,OrderAgreement.OrderNumber,OrderAgreement.Description,OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.OrderDate,TemplateAgreement.Number,TemplateAgreement.Name FROM OrderAgreement, TemplateAgreement WHERE OrderAgreement.Active = 'True' AND OrderAgreement.Offer = 'False' AND OrderAgreement.OfferID < 0 AND OrderAgreement.Terminated = 'False' AND OrderAgreement.CustomerID = @CustomerID AND OrderAgreement.TemplateAgreementID = TemplateAgreement.TemplateAgreementID";

            sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
            sqlCommandSelect.Parameters.AddWithValue("@CustomerID", customerID);

            try
            {
                // Open connection
                sqlConnection.Open();

                // Execute reader
                SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderSelect.HasRows)
                {
                    // Billed agreements are filtered out row by row through
                    // OrderAgreementHasBeenBilled while the reader is still open. Services, by
                    // contrast, are filtered by their Billed column inside the query.
                    while (sqlDataReaderSelect.Read())
                    {
                        System.DateTime sqlOrderDate;
                        System.DateTime sqlPeriodEnd;

                        string strOrderPeriod;
                        

                        // Only add agreement post when it has not been lilled
                        if (!OrderAgreementHasBeenBilled(sqlDataReaderSelect["OrderAgreementID"].ToString()))
                        {
                            System.DateTime sqlOrderPeriodStart = Convert.ToDateTime(sqlDataReaderSelect["StartDate"].ToString());
                            // The period follows the same rule as in LoadOfferPost: the start date
                            // plus Length whole months.
                            sqlPeriodEnd = sqlOrderPeriodStart.AddMonths(Convert.ToInt16(sqlDataReaderSelect["Length"].ToString()));
                            strOrderPeriod = Convert.ToDateTime(sqlDataReaderSelect["StartDate"].ToString()).ToShortDateString() + " - " + sqlPeriodEnd.ToShortDateString();

                            sqlOrderDate = Convert.ToDateTime(sqlDataReaderSelect["OrderDate"].ToString());
                            // Rows go into the dialog's list with the same column layout as the
                            // offer post list, so the OK handler can read them back by index.
                            OfferPostAddItem(OfferAddOrderForm.listView, sqlDataReaderSelect["OrderNumber"].ToString(), sqlOrderDate, sqlDataReaderSelect["Number"].ToString(), sqlDataReaderSelect["Name"].ToString(), strOrderPeriod, sqlDataReaderSelect["Description"].ToString());
                        }
                    }
                }

            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                goto EndOfMethod;
            }

            // Close connection
            finally
            {
                sqlConnection.Close();
            }

            // Get order serivce

            // SQL Query
            sqlCommandSelect = new SqlCommand();
            sqlCommandSelect.Connection = sqlConnection;
            sqlCommandSelect.CommandType = CommandType.Text;

            sqlString = "";
            // Apart from Billed = False, the service filter matches the agreement filter: active,
            // not terminated, not tied to an offer, and owned by this customer.
            sqlString = "SELECT OrderService.OrderNumber,OrderService.Description,OrderService.OrderDate,TemplateService.Number,TemplateService.Name FROM OrderService, TemplateService WHERE OrderService.Active = 'True' AND OrderService.Offer = 'False' AND OrderService.OfferID < 0 AND OrderService.Terminated = 'False' AND OrderService.Billed = 'False' AND OrderService.CustomerID = @CustomerID AND OrderService.TemplateServiceID = TemplateService.TemplateServiceID";

            sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
            sqlCommandSelect.Parameters.AddWithValue("@CustomerID", customerID);

            try
            {
                // Open connection
                sqlConnection.Open();

                // Execute reader
                SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderSelect.HasRows)
                {
                    while (sqlDataReaderSelect.Read())
                    {
                        System.DateTime sqlOrderDate;

                        sqlOrderDate = Convert.ToDateTime(sqlDataReaderSelect["OrderDate"].ToString());
                        // The empty period marks the row as a service for the OK handler.
                        OfferPostAddItem(OfferAddOrderForm.listView, sqlDataReaderSelect["OrderNumber"].ToString(), sqlOrderDate, sqlDataReaderSelect["Number"].ToString(), sqlDataReaderSelect["Name"].ToString(), "", sqlDataReaderSelect["Description"].ToString());

                    }
                }

            }

            // Catch SQL exception
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                goto EndOfMethod;
            }

            // Close connection
            finally
            {
                sqlConnection.Close();
            }

            ProcessStop();

            // Show the form or error message
            if (OfferAddOrderForm.listView.Items.Count > 0)
            {
                // The customer key is handed to the dialog so the OK handler can repeat the lookup
                // for the same customer.
                OfferAddOrderForm.customerID = customerID;
                MakeFormVisible(OfferAddOrderForm);
            }
            else
            {
                string messageText = "";
                // Any value of selectedLanguage other than the four listed falls through to the
                // Swedish text.
                if (selectedLanguage == "en")
                {
                    messageText = "There are no non-billed orders for the selected customer.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Det er ingen ufakturerte ordrer for den valgte kunden.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Der er ingen ufaktureret ordrer for den valgte kunde.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Valitulle asiakkaalle ei ole laskuttamattomia tilauksia.";
                }
                else
                {
                    messageText = "Det finns inga ofakturerade ordrar för vald kund.";
                }

                // GetMessageTitle is passed the message text to produce the caption.
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // End Of Method
            EndOfMethod:;
        }

        private void OfferAddOrderForm_buttonOK_Click(object sender, EventArgs e)
        {
            // Constants
            bool boolBoolean = true;


            // Connect to database
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // No transaction spans the loop, because each lookup and update opens and closes the
            // connection on its own. Rows updated before a SqlException stay linked, and the goto
            // then skips the remaining rows, LoadOfferPost, ProcessStop and CloseForm.
            ProcessStart();

            // Repeat for all posts
            for (int i = 0; i < OfferAddOrderForm.listView.Items.Count; i++)
            {
                // Only add post whcih was checked/selected
                if (OfferAddOrderForm.listView.Items[i].Selected == boolBoolean)
                {

                    // Rows are linked if they are selected, whatever their check state. sqlID is
                    // declared inside the loop, so it starts empty for every row.
                    string sqlString;
                    string sqlID = "";

                    // A non-empty period column marks an agreement row, because service rows are
                    // added with an empty period.
                    if (OfferAddOrderForm.listView.Items[i].SubItems[4].Text != "")
                    {
                        // OrderAgreementID
                        // Get post id 
                        SqlCommand sqlCommandSelect = new SqlCommand();
                        sqlCommandSelect.Connection = sqlConnection;
                        sqlCommandSelect.CommandType = CommandType.Text;;

                        sqlString = "";
                        // The order is found again by customer, order number, description and
                        // order date, under the same open-order conditions as the list query. If
                        // two orders share all four values, only the first one returned is linked.
                        sqlString = "SELECT OrderAgreement.OrderAgreementID FROM OrderAgreement WHERE OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND OrderAgreement.Offer = 'False' AND OrderAgreement.OfferID < 0 AND OrderAgreement.CustomerID = @CustomerID AND OrderAgreement.OrderNumber = @OrderNumber AND OrderAgreement.Description = @Description AND OrderAgreement.OrderDate = @OrderDate";
                        sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
                        sqlCommandSelect.Parameters.AddWithValue("@CustomerID", OfferAddOrderForm.customerID);
                        sqlCommandSelect.Parameters.AddWithValue("@OrderNumber", OfferAddOrderForm.listView.Items[i].SubItems[0].Text);
                        sqlCommandSelect.Parameters.AddWithValue("@Description", OfferAddOrderForm.listView.Items[i].SubItems[5].Text);
                        // The date text is parsed back with Convert.ToDateTime in the current
                        // culture, the same culture that formatted it. Its time part was already
                        // dropped when the row was built.
                        sqlCommandSelect.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(Convert.ToDateTime(OfferAddOrderForm.listView.Items[i].SubItems[1].Text)));

                        try
                        {
                            // Open connection
                            sqlConnection.Open();

                            // Execute reader
                            SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                            if (sqlDataReaderSelect.HasRows)
                            {
                                sqlDataReaderSelect.Read();
                                sqlID = sqlDataReaderSelect["OrderAgreementID"].ToString();
                            }
                            else
                            {
                                // A row that cannot be found is reported and skipped. sqlID stays
                                // empty, so no update runs and the loop moves on to the next row.
                                MessageBox.Show("Could not find the OrderID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        // Catch SQL exception
                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);
                            goto EndOfMethod;
                        }

                        // Close connection
                        finally
                        {
                            sqlConnection.Close();
                        }

                        if (sqlID != "")
                        {
                            // SQL Query
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;

                            System.DateTime dateTime = DateTime.Now;
                            sqlString = "";
                            // Setting Offer to True and OfferID to the loaded offer links the
                            // order. The list and lookup queries require Offer = False and OfferID
                            // < 0, so the linked order is no longer offered afterwards.
                            sqlString = "UPDATE OrderAgreement SET Offer = 'True', OfferID = @OfferID, DateModified = @DateModified, UserModified = @UserModified WHERE OrderAgreementID = @OrderAgreementID";
                            sqlCommand.CommandText = String.Format(sqlString, this.Name);
                            // currentOffer is read when OK is pressed, so the orders are tied to
                            // whichever offer is loaded at that moment.
                            sqlCommand.Parameters.AddWithValue("@OfferID", currentOffer);
                            sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                            sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                            sqlCommand.Parameters.AddWithValue("@OrderAgreementID", sqlID);

                            try
                            {
                                // Open connection
                                sqlConnection.Open();

                                // Execute non-query
                                int rowsAffected = sqlCommand.ExecuteNonQuery();
                            }

                            // Catch SQL exception
                            catch (SqlException sqlException)
                            {
                                SqlExceptionError(sqlException);
                                goto EndOfMethod;
                            }

                            // Close connection
                            finally
                            {
                                sqlConnection.Close();
                            }
                        }
                    }
                    else
                    {
                        // OrderServiceID
                        // Get post id 
                        SqlCommand sqlCommandSelect = new SqlCommand();
                        sqlCommandSelect.Connection = sqlConnection;
                        sqlCommandSelect.CommandType = CommandType.Text; ;

                        sqlString = "";
                        // This is the same lookup for services, with Billed = False added to match
                        // the service list query.
                        sqlString = "SELECT OrderServiceID FROM OrderService WHERE OrderService.Active = 'True' AND OrderService.Terminated = 'False' AND OrderService.Billed = 'False' AND OrderService.Offer = 'False' AND OrderService.OfferID < 0 AND OrderService.CustomerID = @CustomerID AND OrderService.OrderNumber = @OrderNumber AND OrderService.Description = @Description AND OrderService.OrderDate = @OrderDate";
                        sqlCommandSelect.CommandText = String.Format(sqlString, this.Name);
                        sqlCommandSelect.Parameters.AddWithValue("@CustomerID", OfferAddOrderForm.customerID);
                        sqlCommandSelect.Parameters.AddWithValue("@OrderNumber", OfferAddOrderForm.listView.Items[i].SubItems[0].Text);
                        sqlCommandSelect.Parameters.AddWithValue("@Description", OfferAddOrderForm.listView.Items[i].SubItems[5].Text);
                        sqlCommandSelect.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(Convert.ToDateTime(OfferAddOrderForm.listView.Items[i].SubItems[1].Text)));

                        try
                        {
                            // Open connection
                            sqlConnection.Open();

                            // Execute reader
                            SqlDataReader sqlDataReaderSelect = sqlCommandSelect.ExecuteReader();

                            if (sqlDataReaderSelect.HasRows)
                            {
                                sqlDataReaderSelect.Read();
                                sqlID = sqlDataReaderSelect["OrderServiceID"].ToString();
                            }
                            else
                            {
                                MessageBox.Show("Could not find the OrderID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        // Catch SQL exception
                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);
                            goto EndOfMethod;
                        }

                        // Close connection
                        finally
                        {
                            sqlConnection.Close();
                        }

                        if (sqlID != "")
                        {
                            // SQL Query
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;

                            System.DateTime dateTime = DateTime.Now;
                            sqlString = "";
                            // This is the same linking update, applied to a service order by its
                            // key.
                            sqlString = "UPDATE OrderService SET Offer = 'True', OfferID = @OfferID, DateModified = @DateModified, UserModified = @UserModified WHERE OrderServiceID = @OrderServiceID";
                            sqlCommand.CommandText = String.Format(sqlString, this.Name);
                            sqlCommand.Parameters.AddWithValue("@OfferID", currentOffer);
                            sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                            sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                            sqlCommand.Parameters.AddWithValue("@OrderServiceID", sqlID);

                            try
                            {
                                // Open connection
                                sqlConnection.Open();

                                // Execute non-query
                                int rowsAffected = sqlCommand.ExecuteNonQuery();
                            }

                            // Catch SQL exception
                            catch (SqlException sqlException)
                            {
                                SqlExceptionError(sqlException);
                                goto EndOfMethod;
                            }

                            // Close connection
                            finally
                            {
                                sqlConnection.Close();
                            }
                        }
                    }
                }





            }

            // Update Offer Post
            LoadOfferPost(currentOffer);

            // LoadOfferPost has already refreshed the offer post list, so the new links show
            // before the dialog closes.
            ProcessStop();

            // Call CloseForm method from OfferAddOrderForm
            OfferAddOrderForm.CloseForm();

            // End Of Method
            EndOfMethod:;

        }

        //////////////////////////////////////////////////




        private void listViewOfferPost_KeyDown(object sender, KeyEventArgs e)
        {
            // Constants
            bool boolBoolean = true;

            // Variables
            string sqlString = "";
            int i;

            // buttonOfferOrder is enabled only after LoadSelectedOffer finds an offer that is not
            // accepted. Delete therefore does nothing for accepted offers or when no offer is
            // loaded.
            if((buttonOfferOrder.Enabled == boolBoolean) && (e.KeyCode == Keys.Delete))
            {
                // boolMessageDelete decides whether to ask first. When it is false, the selected
                // rows are deleted without confirmation.
                if(boolMessageDelete == boolBoolean)
                {
                    // Here sqlString holds the question text, not SQL. Languages other than the
                    // four listed get the Swedish text.
                    if (selectedLanguage == "en")
                    {
                        sqlString = "Do you want to delete selected item orders from the combined order / quotation?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlString = "Vil du slette valgte artikkelordrer fra den kombinerte ordren / tilbudet?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlString = "Vil du slette udvalgte artikelordrer fra den kombinerte ordren / tilbudet?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlString = "Haluatko poistaa valitut kohteen tilaukset yhdistetystä tilauksesta / noteerauksesta?";
                    }
                    else
                    {
                        sqlString = "Vill du ta bort markerade artikelordrar från den samlade ordern / offerten?";
                    }

                    if (MessageBox.Show(this, sqlString, GetMessageTitle(sqlString), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        goto EndOfMethod;
                    }
                }

                // Counting down from the last index means that if OfferPostDelete removes the row
                // at i, the rows still to visit, all at lower indexes, keep their positions.
                for (i = listViewOfferPosts.Items.Count - 1; i > -1; i -= 1)
                {
                    if (listViewOfferPosts.Items[i].Selected == boolBoolean)
                    {
                        // Call OrderPostDelete
                        OfferPostDelete(i);
                    }
                }

                // Update Offer Post
                LoadOfferPost(currentOffer);
            }

        // End Of Method
        EndOfMethod:;
        }
    }
}
