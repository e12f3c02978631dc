/*
 * Loads a cancellation-confirmation document and its linked order agreements from SQL Server into
 * the CancelConfirm tab, keeps that tab's save buttons in step with user edits, and routes the
 * note buttons and the note follow-up window. LoadSelectedCancelConfirm reads one header row and
 * sets currentCancelConfirm. It then calls LoadCancelConfirmPost to fill the agreement list and
 * UpdateNoteButton to show how many notes the record has. Every note button shares NoteForm: it
 * sets tableName and tableID, then calls MakeFormVisible. NoteFollowUpAction maps the type label
 * of the selected follow-up row to a table and a number column, then either opens that record or
 * changes the matching TableNote row. Each database step opens the connection from
 * ConnectToDatabase and closes it again in a finally block.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Text;
using BarcodeLib;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// sqlString is appended after "AND" as a raw SQL condition, so callers must quote and
        /// escape its values themselves, as SelectCancelConfirm does by doubling single quotes.
        /// Only the first matching row is read. Nothing happens at all unless
        /// loggedInUser.DocumentRead is non-zero.
        /// </summary>
        private void LoadSelectedCancelConfirm(string sqlString)
        {
            if (loggedInUser.DocumentRead != 0)
            {
                SqlConnection connection = new SqlConnection();
                SqlDataReader reader;
                SqlCommand command;
                // The connection comes from ConnectToDatabase(databaseConnection2). It is opened
                // just before the reader runs and is closed in the finally block whatever the
                // outcome.
                SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

                try
                {
                    command = new SqlCommand();
                    command.Connection = databaseConnection;
                    command.CommandType = System.Data.CommandType.Text;

                    string sql = "";
                    sql = "SELECT " +
                    "DocumentCancel.DocumentCancelID,DocumentCancel.Number,DocumentCancel.YourReference,DocumentCancel.Date,DocumentCancel.OurReference," +
                    "DocumentCancel.Currency,DocumentCancel.Title,DocumentCancel.text,DocumentCancel.Comment,DocumentCancel.Finalised,DocumentCancel.Terminated," +
                    "Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name " +
                    "FROM DocumentCancel, Customer " +
                    "WHERE Customer.CustomerID = DocumentCancel.CustomerID AND " +
                    sqlString;
                    command.CommandText = string.Format(sql, this.Name);
                    databaseConnection.Open();
                    reader = command.ExecuteReader();

                    // When no row matches, the error box is shown, but the follow-up calls after
                    // the finally block still run with whatever currentCancelConfirm held before.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // currentCancelConfirm keeps the document ID as a string. The agreement
                        // loader, the note count, the log entry and the note button all use it
                        // later to know which document is open.
                        currentCancelConfirm = reader["DocumentCancelID"].ToString();

                        // If the stored date cannot be parsed, the exception is swallowed and the
                        // picker keeps its previous value.
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(reader["Date"].ToString());
                            dateTimePickerCancelConfirm.Value = dateTime;
                        }
                        catch (Exception)
                        {
                        }

                        comboBoxCancelConfirmCustomerNumber.Text = reader["CustomerNumber"].ToString();
                        comboBoxCancelConfirmOrganisationNumber.Text = reader["OrganisationNumber"].ToString();
                        comboBoxCancelConfirmCustomerName.Text = reader["Name"].ToString();
                        comboBoxCancelConfirmYourReference.Text = reader["YourReference"].ToString();
                        textBoxCancelConfirmNumber.Text = reader["Number"].ToString();
                        comboBoxCancelConfirmYourReference.Text = reader["YourReference"].ToString();
                        comboBoxCancelConfirmOurReference.Text = reader["OurReference"].ToString();
                        comboBoxCancelConfirmCurrency.Text = reader["Currency"].ToString();
                        textBoxCancelConfirmTitle.Text = reader["Title"].ToString();
                        textBoxCancelConfirmDescription.Text = reader["Text"].ToString();
                        // Both flags are read through their string form, so a bit column arrives
                        // as "True" or "False" before Convert.ToBoolean turns it back into a bool.
                        checkBoxCancelConfirm.Checked = Convert.ToBoolean(reader["Finalised"].ToString());
                        checkBoxCancelConfirmTerminated.Checked = Convert.ToBoolean(reader["Terminated"].ToString());

                        // Only the button caption shows whether a comment exists:
                        // strCommentTextEmpty when the column is empty, strCommentTextText
                        // otherwise. The comment text itself is not placed in any control here.
                        if (string.IsNullOrEmpty(reader["Comment"].ToString()))
                        {
                            buttonCancelConfirmComment.Text = strCommentTextEmpty;
                        }
                        else
                        {
                            buttonCancelConfirmComment.Text = strCommentTextText;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Could not find the selected DocumentCancel", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    
                }
                catch (SqlException sqlException)
                {
                    // On a SQL error, return skips the agreement list, reference combos, note
                    // count and log entry; the finally block still closes the connection first.
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                // These calls run only after the reader's connection is closed, because each one
                // opens its own. UpdateYourReferenceIntoComboBox filters on the customer number
                // just written into the combo, so it must come after the read.
                CancelConfirmSaved();
                LoadCancelConfirmPost(currentCancelConfirm);
                UpdateOurReferencesIntoComboBox(Form1.TabPage.CancelConfirm);
                // Single quotes in the customer number are doubled for the SQL literal, so O'Neil
                // becomes 'O''Neil'.
                UpdateYourReferenceIntoComboBox(" Customer.CustomerNumber = '" + comboBoxCancelConfirmCustomerNumber.Text.Replace("'", "''") + "'", comboBoxCancelConfirmYourReference);
                UpdateNoteButton("DocumentCancel", currentCancelConfirm, buttonCancelConfirmNote);

                InsertLogEntry(SqlTransactionType.Select, "DocumentCancel", currentCancelConfirm);
            }
        }
        /// <summary>
        /// Rebuilds the agreement list for one cancellation document. It joins OrderAgreement,
        /// TemplateAgreement and DocumentCancelPost, keeps only active agreements and active posts,
        /// and links each post to its agreement and template. Afterwards it locks or unlocks the
        /// currency combo according to how many rows were added.
        /// </summary>
        private void LoadCancelConfirmPost(string cancelConfirmID)
        {
            bool value = true;
            // The list is cleared before the query. If the query then fails, the list is left
            // empty.
            listViewCancelConfirmAgreement.Items.Clear();

            SqlConnection connection = new SqlConnection();
            SqlDataReader reader;
            SqlCommand command;
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sql = "";
                sql = "SELECT " +
                "OrderAgreement.OrderNumber,OrderAgreement.Description," +
                "OrderAgreement.CanceledDate,OrderAgreement.Canceled,OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.CancelTime," +
                "TemplateAgreement.Number,TemplateAgreement.Name " +
                "FROM OrderAgreement, TemplateAgreement, DocumentCancelPost " +
                "WHERE OrderAgreement.Active = 'True' AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID " +
                "AND DocumentCancelPost.Active = 'True' AND DocumentCancelPost.DocumentCancelID = @cancelConfirmID " +
                "AND DocumentCancelPost.OrderAgreementID = OrderAgreement.OrderAgreementID";
                command.CommandText = string.Format(sql, this.Name);
                // The ?? "" gives the parameter a non-null value when no document ID is set.
                command.Parameters.AddWithValue("@cancelConfirmID", cancelConfirmID ?? "");
                databaseConnection.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    string date;
                    while (reader.Read())
                    {                        
                        date = "";
                        // Only canceled agreements get an end date, computed by
                        // GetLastOrderAgreementEndDate from the start date, length, canceled flag,
                        // canceled date and cancel time. For all other agreements the date column
                        // stays empty.
                        if (Convert.ToBoolean(reader["Canceled"].ToString()) == value)
                        {
                            DateTime canceledDate = Convert.ToDateTime(reader["CanceledDate"].ToString());
                            DateTime startDate = Convert.ToDateTime(reader["StartDate"].ToString());
                            DateTime endDate = GetLastOrderAgreementEndDate(startDate,
                                                                            Convert.ToInt32(reader["Length"].ToString()),
                                                                            Convert.ToBoolean(reader["Canceled"].ToString()),
                                                                            canceledDate,
                                                                            Convert.ToInt32(reader["CancelTime"].ToString()));
                            date = endDate.ToShortDateString();
                        }

                        // The columns are filled in this order: order number, template number,
                        // template name, end date and description. CancelConfirmAgreementAddItem
                        // depends on this argument order.
                        CancelConfirmAgreementAddItem(listViewCancelConfirmAgreement, reader["OrderNumber"].ToString(), reader["Number"].ToString(), reader["Name"].ToString(), date, reader["Description"].ToString());
                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally 
            {
                databaseConnection.Close(); 
            }

            // The currency combo is disabled while any agreement is listed and enabled when the
            // list is empty. A SQL error returns before this point, so the combo keeps its earlier
            // state.
            if (listViewCancelConfirmAgreement.Items.Count > 0)
            {
                comboBoxCancelConfirmCurrency.Enabled = false;
            }
            else
            {
                comboBoxCancelConfirmCurrency.Enabled = true;
            }
        }

        /// <summary>
        /// Builds one row. The order number goes in the first column, and template number, template
        /// name, end date and description follow as sub-items in that order.
        /// </summary>
        private void CancelConfirmAgreementAddItem(ListView listView, string orderNumber, string number, string name, string date, string description)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = orderNumber;
            listViewItem.SubItems.Add(number);
            listViewItem.SubItems.Add(name);
            listViewItem.SubItems.Add(date);
            listViewItem.SubItems.Add(description);
            listView.Items.Add(listViewItem);
            var disposable = listViewItem as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        /// <summary>
        /// Finds the first selected row and loads the document whose Number equals that row's text.
        /// For example, with three rows and the second one selected, the loop stops at i = 1. With
        /// nothing selected, i ends equal to the item count and nothing is loaded.
        /// </summary>
        private void SelectCancelConfirm(ListView listView)
        {
            bool value = true;

            int i = 0;
            if (0 < listView.Items.Count)
            {
                do
                {
                    if (listView.Items[i].Selected == value)
                    {
                        break;
                    }
                    i++;
                }
                while (i < listView.Items.Count);
                
                if (i < listView.Items.Count)
                {
                    // The row text is used as a quoted literal with its single quotes doubled,
                    // which meets the escaping rule of LoadSelectedCancelConfirm.
                    LoadSelectedCancelConfirm("DocumentCancel.Number = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                }
            }
        }

        /// <summary>
        /// With a loaded document, an edit enables Save changes. With no document loaded, an edit
        /// enables Save new only if a customer number has been entered. Neither button is ever
        /// disabled here.
        /// </summary>
        private void CancelConfirmTextBoxChanged()
        {
            if (!string.IsNullOrEmpty(currentCancelConfirm))
            {
                buttonCancelConfirmSaveChanges.Enabled = true;
            }
            else if (!string.IsNullOrEmpty(comboBoxCancelConfirmCustomerNumber.Text))
            {
                buttonCancelConfirmSaveNew.Enabled = true;
            }
        }

        /// <summary>
        /// The Focused check lets only a customer chosen by the user reset the form. Changes made
        /// in code while loading a document skip the reset.
        /// </summary>
        private void comboBoxCancelConfirmCustomer_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool value = true;
            if (comboBoxCancelConfirmCustomerNumber.Focused == value || comboBoxCancelConfirmOrganisationNumber.Focused == value || comboBoxCancelConfirmCustomerName.Focused == value)
            {
                UpdateCustomerComboBoxes("");

                // Clearing currentCancelConfirm turns the tab into a new, unsaved document for the
                // chosen customer. As a result, the CancelConfirmTextBoxChanged call at the end
                // enables Save new rather than Save changes.
                currentCancelConfirm = "";
                textBoxCancelConfirmNumber.Text = "";
                comboBoxCancelConfirmOurReference.Text = "";
                textBoxCancelConfirmDescription.Text = "";
                textBoxCancelConfirmTitle.Text = "";
                checkBoxCancelConfirm.Checked = false;
                checkBoxCancelConfirmTerminated.Checked = false;
                DateTime now = DateTime.Now;
                dateTimePickerCancelConfirm.Value = now;
                // The agreement, comment and note buttons are disabled because there is no saved
                // document ID for them to act on yet.
                buttonCancelConfirmAgreement.Enabled = false;
                buttonCancelConfirmComment.Enabled = false;
                buttonCancelConfirmNote.Enabled = false;

                CancelConfirmSaved();

                CancelConfirmTextBoxChanged();
            }
        }

        private void splitContainer11_Panel1_SizeChanged(object sender, EventArgs e)
        {
            ResizeDocumentSplitContainer();
        }

        /// <summary>
        /// Like the other handlers guarded by Focused, this reacts only to typing by the user, not
        /// to text set in code.
        /// </summary>
        private void comboBoxCustomerCampaign_TextChanged(object sender, EventArgs e)
        {
            bool value = true;
            if (comboBoxCustomerCampaign.Focused == value)
            {
                ValidateComboBoxChange(comboBoxCustomerCampaign);
                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// A payment marked as accounted locks its delete button, amount, currency, date and
        /// do-not-account box, and unchecking unlocks them. There is no Focused guard, so this also
        /// runs when the box is set in code while loading.
        /// </summary>
        private void checkBoxPaymentAccounted_CheckedChanged(object sender, EventArgs e)
        {
            bool value = true;//If checked value is true
            if (checkBoxPaymentAccounted.Checked == value)//If checked
            {
                buttonPaymentDelete.Enabled = false;
                textBoxPaymentAmount.ReadOnly = true;
                comboBoxPaymentCurrency.Enabled = false;
                dateTimePickerPaymentDate.Enabled = false;
                checkBoxPaymentDoNotAccount.Enabled = false;
            }
            else //If not
            {
                buttonPaymentDelete.Enabled = true;
                textBoxPaymentAmount.ReadOnly = false;
                comboBoxPaymentCurrency.Enabled = true;
                dateTimePickerPaymentDate.Enabled = true;
                checkBoxPaymentDoNotAccount.Enabled = true;
            }
        }

        /// <summary>
        /// User-driven changes only: the change is validated, then the customer save buttons are
        /// updated.
        /// </summary>
        private void checkBoxCustomerIgnore_CheckedChanged_1(object sender, EventArgs e)
        {
            bool value = true;
            if (checkBoxCustomerIgnore.Focused == value)
            {
                ValidateCheckBoxChange(checkBoxCustomerIgnore);
                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// The current order agreement ID is handed to the info form before the form is shown, so
        /// the form knows which agreement to display.
        /// </summary>
        private void buttonOrderAgreementInfo_Click(object sender, EventArgs e)
        {
            OrderAgreementInfoForm.orderAgreementID = currentOrderAgreement;
            currentAction = Action.OrderAgreementInfo;
            MakeFormVisible(OrderAgreementInfoForm);
        }

        /// <summary>
        /// Every note button follows the same pattern. If a record is open, it points the shared
        /// NoteForm at the record's table name and ID, records the Note action and shows the form.
        /// With an empty ID, nothing happens.
        /// </summary>
        private void buttonOrderAgreementNote_Click(object sender, EventArgs e)
        {
            if (currentOrderAgreement != "")
            {
                NoteForm.tableName = "OrderAgreement";
                NoteForm.tableID = currentOrderAgreement;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonOrderServiceNote_Click(object sender, EventArgs e)
        {
            if (currentOrderService != "")
            {
                NoteForm.tableName = "OrderService";
                NoteForm.tableID = currentOrderService;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonOrderFeeNote_Click(object sender, EventArgs e)
        {
            if (currentOrderFee != "")
            {
                NoteForm.tableName = "OrderFee";
                NoteForm.tableID = currentOrderFee;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonBillNote_Click(object sender, EventArgs e)
        {
            if (currentBill != "")
            {
                NoteForm.tableName = "Bill";
                NoteForm.tableID = currentBill;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonBillRemindNote_Click(object sender, EventArgs e)
        {
            if (currentBillRemind != "")
            {
                NoteForm.tableName = "BillRemind";
                NoteForm.tableID = currentBillRemind;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonCreditBillNote_Click(object sender, EventArgs e)
        {
            if (currentCreditBill != "")
            {
                NoteForm.tableName = "CreditBill";
                NoteForm.tableID = currentCreditBill;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonCustomerNote_Click(object sender, EventArgs e)
        {
            if (currentCustomer != "")
            {
                NoteForm.tableName = "Customer";
                NoteForm.tableID = currentCustomer;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonDocumentNote_Click(object sender, EventArgs e)
        {
            if (currentDocument != "")
            {
                // The general document tab stores its notes under the table name
                // "DocumentCustomer".
                NoteForm.tableName = "DocumentCustomer";
                NoteForm.tableID = currentDocument;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonAgreementNote_Click(object sender, EventArgs e)
        {
            if (currentAgreement != "")
            {
                NoteForm.tableName = "DocumentAgreement";
                NoteForm.tableID = currentAgreement;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonCancelConfirmNote_Click(object sender, EventArgs e)
        {
            if (currentCancelConfirm != "")
            {
                // The table name and ID here match those passed to UpdateNoteButton in
                // LoadSelectedCancelConfirm, so the count on the button reflects the notes this
                // form edits.
                NoteForm.tableName = "DocumentCancel";
                NoteForm.tableID = currentCancelConfirm;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        private void buttonPaymentNote_Click(object sender, EventArgs e)
        {
            if (currentPayment != "")
            {
                NoteForm.tableName = "Payment";
                NoteForm.tableID = currentPayment;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        /// <summary>
        /// Sets the note button caption from the number of active TableNote rows for the given
        /// table and ID. For example, a count of 3 gives strStandard_TableNote + " (3)", while zero
        /// gives the plain label. An empty table or ID sets the plain label without querying. On a
        /// SQL error the method returns and the caption is left as it was.
        /// </summary>
        private void UpdateNoteButton(string table, string id, Button button)
        {
            if (!string.IsNullOrEmpty(table) && !string.IsNullOrEmpty(id))
            {
                SqlConnection connection = new SqlConnection();
                SqlDataReader reader;
                SqlCommand command;
                SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
                int count = 0;

                try 
                {
                    command = new SqlCommand();
                    command.Connection = databaseConnection;
                    command.CommandType = System.Data.CommandType.Text;

                    string sql = "";
                    sql = "SELECT COUNT (TableNoteID) AS 'COUNT' FROM TableNote " +
                    "WHERE Active = 'True' AND TableName = @table AND TableID = @id";
                    command.CommandText = string.Format(sql, this.Name);
                    command.Parameters.AddWithValue("@table", table);
                    command.Parameters.AddWithValue("@id", id);
                    databaseConnection.Open();
                    reader = command.ExecuteReader();

                    // A COUNT query returns one row even when there are no notes, so count ends at
                    // 0 in that case.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        count = Convert.ToInt32(reader["COUNT"].ToString());
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                if (count > 0)
                {
                    button.Text = strStandard_TableNote + " (" + count + ")";
                }
                else
                {
                    button.Text = strStandard_TableNote;
                }
            }
            else
            {
                button.Text = strStandard_TableNote;
            }
        }

        /// <summary>
        /// Shows and focuses the follow-up window and records NoteFollowUp as the current action.
        /// </summary>
        private void ToolStripMenuItemTableNoteFollowUp_Click(object sender, EventArgs e)
        {
            MakeFormVisible(NoteFollowUpForm);
            NoteFollowUpForm.Focus();
            currentAction = Action.NoteFollowUp;
        }

        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeFormVisible(LogListForm);
            currentAction = Action.LogList;
        }

        /// <summary>
        /// Activating a row opens its record, which is action 0 of NoteFollowUpAction.
        /// </summary>
        private void NoteFollowUp_listViewNote_ItemActivate(object sender, EventArgs e)
        {
            NoteFollowUpAction(0);
        }

        /// <summary>
        /// Changing the follow-up date saves that new date for the selected note, which is action
        /// 1.
        /// </summary>
        private void NoteFollowUp_DateTimePickerFollowUp_ValueChanged(object sender, EventArgs e)
        {
            NoteFollowUpAction(1);
        }

        /// <summary>
        /// This button clears the follow-up flag of the selected note, which is action 2.
        /// </summary>
        private void NoteFollowUp_buttonDontFollowUp_Click(object sender, EventArgs e)
        {
            NoteFollowUpAction(2);
        }

        /// <summary>
        /// Works on the first selected follow-up row. Its sub-items hold the note date [0], the
        /// follow-up date [1], the type label [2] and the record number [3]. With no row selected,
        /// type stays empty and no table is mapped, so action 0 does nothing and actions 1 and 2
        /// return early.
        /// </summary>
        private void NoteFollowUpAction(int action)//0 Select, 1 New date, 2 Close
        {
            bool value = true;
            string type = "";
            string selectedType = "";
            int selectedPosition = 0;
            if (0 < NoteFollowUpForm.listViewNote.Items.Count)
            {
                int i = 0;
                do
                {
                    if (NoteFollowUpForm.listViewNote.Items[i].Selected == value)
                    {
                        break;
                    }
                    i++;
                }
                while (i < NoteFollowUpForm.listViewNote.Items.Count);

                if (i < NoteFollowUpForm.listViewNote.Items.Count)
                {
                    type = NoteFollowUpForm.listViewNote.Items[i].SubItems[2].Text;
                    selectedType = NoteFollowUpForm.listViewNote.Items[i].SubItems[3].Text;
                    selectedPosition = i;
                }
            }
            string table = "";
            string tableID = "";
            string column = "";
            // The localized type label is compared with the strStandard_* strings to find the
            // table and the column that holds the number shown in the list. Payment rows show the
            // PaymentID itself, so that column is the key.
            if (type == strStandard_OrderAgreement)
            {
                table = "OrderAgreement";
                column = "OrderNumber";
            }
            else if (type == strStandard_OrderService)
            {
                table = "OrderService";
                column = "OrderNumber";
            }
            else if (type == strStandard_OrderFee)
            {
                table = "OrderFee";
                column = "OrderNumber";
            }
            else if (type == strStandard_Bill)
            {
                table = "Bill";
                column = "BillNumber";
            }
            else if (type == strStandard_BillRemind)
            {
                table = "BillRemind";
                column = "Number";
            }
            else if (type == strStandard_CreditBill)
            {
                table = "CreditBill";
                column = "BillNumber";
            }
            else if (type == strStandard_Payment)
            {
                table = "Payment";
                column = "PaymentID";
            }
            else if (type == strStandard_Customer)
            {
                table = "Customer";
                column = "CustomerNumber";
            }

            if (action == 0)
            {
                if (table != "" && column != "")
                {
                    // Builds a condition such as Bill.BillNumber = '1001', with single quotes in
                    // the number doubled, for the LoadSelected* methods.
                    string sqlString = table + "." + column + " = '" + selectedType.Replace("'", "''") + "'"; ;

                    // Each branch loads the record through its own LoadSelected method, then
                    // switches both the inner tab control and the main tab control to the tab
                    // showing that record.
                    if (type == strStandard_OrderAgreement)
                    {
                        LoadSelectedOrderAgreement(sqlString);
                        tabControlOrder.SelectedTab = tabPageOrderAgreement;
                        tabControlMain.SelectedTab = tabPageOrder;
                    }
                    else if (type == strStandard_OrderService)
                    {
                        LoadSelectedOrderService(sqlString);
                        tabControlOrder.SelectedTab = tabPageOrderService;
                        tabControlMain.SelectedTab = tabPageOrder;
                    }
                    else if (type == strStandard_OrderFee)
                    {
                        LoadSelectedOrderFee(sqlString);
                        tabControlOrder.SelectedTab = tabPageOrderFee;
                        tabControlMain.SelectedTab = tabPageOrder;
                    }
                    else if (type == strStandard_Bill)
                    {
                        LoadSelectedBill(sqlString);
                        tabControlBill.SelectedTab = tabPageBill;
                        tabControlMain.SelectedTab = tabPageMainBill;
                    }
                    else if (type == strStandard_BillRemind)
                    {
                        LoadSelectedBillRemind(sqlString);
                        tabControlBill.SelectedTab = tabPageBillRemind;
                        tabControlMain.SelectedTab = tabPageMainBill;
                    }
                    else if (type == strStandard_CreditBill)
                    {
                        LoadSelectedCreditBill(sqlString);
                        tabControlBill.SelectedTab = tabPageCreditBill;
                        tabControlMain.SelectedTab = tabPageMainBill;
                    }
                    else if (type == strStandard_Payment)
                    {
                        LoadSelectedPayment(sqlString);
                        tabControlMain.SelectedTab = tabPagePayment;
                        tabControlPayment.SelectedTab = tabPagePaymentIn;
                    }
                    else if (type == strStandard_Customer)
                    {
                        // Customers are additionally limited to active rows.
                        LoadSelectedCustomer(sqlString + " AND Customer.Active = 'True'");
                        tabControlMain.SelectedTab = tabPageMainCustomer;
                        tabControlCustomer.SelectedTab = tabPageCustomer;
                    }
                    else
                    {
                        string message;
                        // The text is chosen by the selectedLanguage code, and the last branch
                        // covers any code not listed.
                        if (selectedLanguage == "en")
                        {
                            message = "Could not find type or number.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            message = "Kunne ikke finne type eller nummer.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            message = "Kunne ikke finde type eller nummer.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            message = "Tyyppiä tai numeroa ei löytynyt.";
                        }
                        else
                        {
                            message = "Kunde inte hitta typ eller nummer.";
                        }
                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Focus returns to the main form so the loaded record comes to the front of
                    // the follow-up window.
                    this.Focus();
                }
            }
            else if (action == 1 || action == 2) // 1 New date, 2 Close
            {
                // Without a mapped table there is no ID to resolve, so no update is attempted.
                if (table == "" || column == "")
                {
                    return;
                }
                SqlConnection connection = new SqlConnection();
                SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

                string id = "";

                try 
                {
                    // Get table id from table and number
                    SqlCommand command2;
                    SqlDataReader reader2;

                    command2 = new SqlCommand();
                    command2.Connection = databaseConnection;
                    command2.CommandType = System.Data.CommandType.Text;

                    string sql2 = "";
                    // The table and column names come only from the fixed strings above, and the
                    // number is passed as a parameter. For a bill this gives SELECT BillID FROM
                    // Bill WHERE Active = 'True' AND BillNumber = @number. If no active row
                    // matches, id stays empty.
                    sql2 = "SELECT " +
                    table + "ID FROM " + table + " " +
                    "WHERE Active = 'True' AND " + column + " = @number";
                    command2.CommandText = string.Format(sql2, this.Name);
                    // SubItems[3] of the selected row is the same number that was read into
                    // selectedType above.
                    command2.Parameters.AddWithValue("@number", NoteFollowUpForm.listViewNote.Items[selectedPosition].SubItems[3].Text);
                    databaseConnection.Open();
                    reader2 = command2.ExecuteReader();

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        id = reader2[table + "ID"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                // The TableNote row is identified by table name, resolved record ID, note date and
                // current follow-up date, and only while FollowUp is still true. The dates are
                // parsed from the list text, so they must be in the current culture's short date
                // format, which is the format written back below.
                if (action == 1)
                {
                    try
                    {
                        SqlCommand command;
                        command = new SqlCommand();
                        // The same connection object is reused. It was closed in the previous
                        // finally block and is opened again here.
                        command.Connection = databaseConnection;
                        command.CommandType = System.Data.CommandType.Text;
                        int response;
                        DateTime time = DateTime.Now;
                        string sql = "";
                        sql = "UPDATE TableNote SET FollowUpDate = @newFollowUpDate" +
                            " FROM TableNote WHERE Active = 'True' AND TableName = @table" +
                            " AND TableID = @tableID" +
                            " AND Date = @date" +
                            " AND FollowUp = 'true' AND FollowUpDate = @followUpDate";
                        command.CommandText = string.Format(sql, this.Name);
                        command.Parameters.AddWithValue("@newFollowUpDate", ConvertToSqlDate(NoteFollowUpForm.dateTimePickerFollowUp.Value));
                        command.Parameters.AddWithValue("@table", table);
                        command.Parameters.AddWithValue("@tableID", id);
                        command.Parameters.AddWithValue("@date", ConvertToSqlDate(Convert.ToDateTime(NoteFollowUpForm.listViewNote.Items[selectedPosition].SubItems[0].Text)));
                        command.Parameters.AddWithValue("@followUpDate", ConvertToSqlDate(Convert.ToDateTime(NoteFollowUpForm.listViewNote.Items[selectedPosition].SubItems[1].Text)));
                        databaseConnection.Open();
                        response = command.ExecuteNonQuery();
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    DateTime date = default(DateTime);
                    try
                    {
                        date = Convert.ToDateTime(NoteFollowUpForm.listViewNote.Items[selectedPosition].SubItems[0].Text);
                    }
                    catch (Exception)
                    {
                    }
                    // The form's dateTimePicker sets the cutoff for which follow-ups stay listed.
                    // A new follow-up date two days after the cutoff removes the row and clears
                    // the detail view. A date on or before the cutoff keeps the row and only
                    // rewrites its follow-up date column.
                    DateTime today = NoteFollowUpForm.dateTimePicker.Value;
                    
                    if (NoteFollowUpForm.dateTimePickerFollowUp.Value > today)
                    {
                        NoteFollowUpForm.listViewNote.Items.RemoveAt(selectedPosition);
                        NoteFollowUpForm.ClearItem();
                    }
                    else
                    {
                        NoteFollowUpForm.listViewNote.Items[selectedPosition].SubItems[1].Text = NoteFollowUpForm.dateTimePickerFollowUp.Value.ToShortDateString();
                    }
                }
                else if (action == 2)
                {
                    // Closing sets FollowUp to False on the same TableNote row. Once cleared, the
                    // row no longer meets the FollowUp = 'true' condition, so later updates for
                    // that note change nothing.
                    try
                    {
                        SqlCommand command;
                        command = new SqlCommand();
                        command.Connection = databaseConnection;
                        command.CommandType = System.Data.CommandType.Text;
                        int response;
                        DateTime time = DateTime.Now;
                        string sql = "";
                        sql = "UPDATE TableNote SET FollowUp = 'False' FROM TableNote WHERE Active = 'True' AND TableName = @table" +
                            " AND TableID = @tableID" +
                            " AND Date = @date" +
                            " AND FollowUp = 'true' AND FollowUpDate = @followUpDate";
                        command.CommandText = string.Format(sql, this.Name);
                        command.Parameters.AddWithValue("@table", table);
                        command.Parameters.AddWithValue("@tableID", id);
                        command.Parameters.AddWithValue("@date", ConvertToSqlDate(Convert.ToDateTime(NoteFollowUpForm.listViewNote.Items[selectedPosition].SubItems[0].Text)));
                        command.Parameters.AddWithValue("@followUpDate", ConvertToSqlDate(Convert.ToDateTime(NoteFollowUpForm.listViewNote.Items[selectedPosition].SubItems[1].Text)));
                        databaseConnection.Open();
                        response = command.ExecuteNonQuery();
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // The row is removed from the list after the update, whether or not the update
                    // matched a note.
                    NoteFollowUpForm.listViewNote.Items.RemoveAt(selectedPosition);
                    NoteFollowUpForm.ClearItem();
                }
            }
        }

        private void buttonCancelConfirmSearchCustomer_Click(object sender, EventArgs e)
        {
            // The action is recorded before the search form is shown.
            currentAction = Action.CustomerSearch;
            MakeFormVisible(CustomerSearchForm);
        }

        /// <summary>
        /// User edits of our reference are validated, then the save buttons are updated.
        /// </summary>
        private void comboBoxCancelConfirmOurReference_TextChanged(object sender, EventArgs e)
        {
            bool value = true;
            if (comboBoxCancelConfirmOurReference.Focused == value)
            {
                ValidateComboBoxChange(comboBoxCancelConfirmOurReference);
                CancelConfirmTextBoxChanged();
            }
        }

        /// <summary>
        /// Only a toggle made by the user counts as an edit and updates the save buttons.
        /// </summary>
        private void checkBoxCancelConfirmTerminated_CheckedChanged(object sender, EventArgs e)
        {
            bool value = true;
            if (checkBoxCancelConfirmTerminated.Focused == value)
            {
                ValidateCheckBoxChange(checkBoxCancelConfirmTerminated);
                CancelConfirmTextBoxChanged();
            }
        }

        private void comboBoxCancelConfirmCustomerNumber_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// currentListView is set on every mouse button, so later shared menu and key handling know
        /// that this list is active. A right click converts the list-relative point to screen
        /// coordinates for the context menu.
        /// </summary>
        private void listViewCancelConfirm_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.CancelConfirm;

            if (e.Button == MouseButtons.Right)
            {
                Point point = e.Location;
                Point screen = listViewCancelConfirm.PointToScreen(point);
                ShowContextMenu(listViewCancelConfirm, screen, true);
            }
        }

        /// <summary>
        /// The Delete key removes the selected agreement posts from the open document. A
        /// confirmation is asked only when boolMessageDelete is true, and answering No cancels the
        /// whole operation.
        /// </summary>
        private void listViewCancelConfirmAgreement_KeyDown(object sender, KeyEventArgs e)
        {
            bool value = true;
            if (e.KeyCode == Keys.Delete)
            {
                if (boolMessageDelete == value)
                {
                    string message;
                    if (selectedLanguage == "en")
                    {
                        message = "Do you want to delete selected contracts from the document?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Vil du slette valgte avtaler fra dokumentet?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Vil du slette udvalgte aftaler fra dokumentet?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Haluatko poistaa valitut sopimukset asiakirjasta?";
                    }
                    else
                    {
                        message = "Vill du ta bort markerade avtal från dokumentet?";
                    }

                    if (DialogResult.No == MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return;
                    }
                }

                // Rows are visited from the last to the first. This keeps the lower indexes still
                // to be checked valid if a delete removes its row from the list.
                int row = listViewCancelConfirmAgreement.Items.Count - 1;

                if (row > -1)
                {
                    do
                    {
                        if (listViewCancelConfirmAgreement.Items[row].Selected == value)
                        {
                            CancelConfirmPostDelete(row);
                        }

                        row--;
                    }
                    while (row > -1);
                }
                // The list is always rebuilt from the database afterwards. This also re-applies
                // the currency lock once no agreements remain.
                LoadCancelConfirmPost(currentCancelConfirm);
            }
        }
    }
}
