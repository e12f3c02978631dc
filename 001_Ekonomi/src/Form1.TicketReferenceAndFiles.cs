/*
 * Lets the user link either the selected customer files or the current ticket to a business record
 * (bill, order, payment, offer, document or ticket) chosen in a reference dialog, and fills that
 * dialog with the current customer's records of a chosen type. The OK handler turns the typed
 * number into a row ID of the chosen table and writes table name and ID into FileLink, FileTable,
 * CustomerFile or Ticket, depending on the main tab. The main form's stored reference can later be
 * followed back to the record, which loads it and switches tabs. Files dropped on the ticket file
 * list are stored for the current note, by copying into a folder or through
 * InsertFileIntoDatabase, and are then recorded as NoteFile rows. Each database step opens the
 * connection from ConnectToDatabase around one command and closes it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Confirms the reference dialog: looks up the ID of the record whose number was typed,
        /// then writes the table name and that ID to the selected customer files or to the current
        /// ticket, refreshes the view and closes the dialog.
        /// </summary>
        private void TicketReferenceForm_buttonOK_Click(Object sender, EventArgs e)
        {
            bool IsSelected = true;
            string tableName = "";
            SqlConnection databaseConnection = new SqlConnection();
            string orderby = "";
            string tableID = "";

            orderby = "";
            tableID = "";

            ProcessStart();

            // The table name returned for the displayed type text drives every later branch; the
            // comparisons below match it against fixed table names.
            tableName = GetDatabaseTableFromName(TicketReferenceForm.textBoxType.Text);

            // For the TextDocument type nothing is written and the dialog stays open; only the
            // busy state started above is ended.
            if (tableName != "TextDocument")
            {
                // Both the number and the type must be filled in before a lookup column is chosen;
                // otherwise orderby stays empty and the lookup query is skipped.
                if (TicketReferenceForm.textBoxNumber.Text.Trim() != "" && TicketReferenceForm.textBoxType.Text.Trim() != "")
                {
                    // Picks the column that holds the user-visible number for each table, e.g.
                    // BillNumber for Bill and PaymentID for Payment; a table not listed here
                    // leaves orderby empty and so skips the lookup, and tableID stays an empty
                    // string.
                    if (tableName == "Bill")
                    {
                        orderby = "BillNumber";
                    }
                    else if (tableName == "OrderService")
                    {
                        orderby = "OrderNumber";
                    }
                    else if (tableName == "OrderAgreement")
                    {
                        orderby = "OrderNumber";
                    }
                    else if (tableName == "OrderFee")
                    {
                        orderby = "OrderNumber";
                    }
                    else if (tableName == "BillRemind")
                    {
                        orderby = "Number";
                    }
                    else if (tableName == "CreditBill")
                    {
                        orderby = "BillNumber";
                    }
                    else if (tableName == "Payment")
                    {
                        orderby = "PaymentID";
                    }
                    else if (tableName == "Offer")
                    {
                        orderby = "Number";
                    }
                    else if (tableName == "DocumentCustomer")
                    {
                        orderby = "Number";
                    }
                    else if (tableName == "DocumentAgreement")
                    {
                        orderby = "Number";
                    }
                    else if (tableName == "DocumentCancel")
                    {
                        orderby = "Number";
                    }
                    else if (tableName == "Ticket")
                    {
                        orderby = "Number";
                    }
                }
                else
                {
                    // A blank number or type stores -1 as the linked ID, so saving with empty
                    // fields writes -1 instead of a real record ID.
                    tableID = "-1";
                }
                
                // The same connection object is reused by the lookup and by every update below,
                // each of which opens and closes it around its own command.
                databaseConnection = ConnectToDatabase(databaseConnection2);

                if (tableName != "" && orderby != "")
                {
                    SqlCommand selectCommand = new SqlCommand();
                    SqlDataReader dataReader;
                    string queryStringSelect = "";

                    selectCommand.Connection = databaseConnection;
                    selectCommand.CommandType = CommandType.Text;
                    queryStringSelect = "";
                    // Example: for tableName Bill and orderby BillNumber the text becomes SELECT
                    // BillID FROM Bill WHERE Active = 'True' AND BillNumber = @number, so the ID
                    // column name is always the table name plus ID.
                    queryStringSelect = "SELECT " + tableName + "ID FROM " + tableName + " WHERE Active = 'True' AND " + orderby + " = @number";
                    selectCommand.CommandText = String.Format(queryStringSelect, this.Name);
                    selectCommand.Parameters.AddWithValue("@number", TicketReferenceForm.textBoxNumber.Text);
                    databaseConnection.Open();

                    try
                    {
                        dataReader = selectCommand.ExecuteReader();

                        // Only the first matching row is read; if no active row has that number,
                        // tableID keeps its earlier value (empty) and the link is still written
                        // with it.
                        if (dataReader.HasRows == true)
                        {
                            dataReader.Read();
                            tableID = dataReader[tableName + "ID"].ToString();
                        }
                    }
                    catch (SqlException error)
                    {
                        // A failed lookup ends the handler here, so no link is written and the
                        // dialog stays open.
                        SqlExceptionError(error);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                }


                // Which rows are updated depends on the main tab: the customer tab updates the
                // selected files, the ticket tab updates the current ticket, and any other tab
                // writes nothing but still closes the dialog below.
                if (tabControlMain.SelectedTab == tabPageMainCustomer)
                {
                    //SELECTED CUSTOMER

                    for (int j = 0; j < listViewCustomerFiles.Items.Count; j++)
                    {
                        // Only list rows the user has selected get the reference; each one is
                        // updated with its own command and connection open/close.
                        if (listViewCustomerFiles.Items[j].Selected == IsSelected)
                        {
                            // Sub-item 1 holds the storage kind of the file, and each kind lives
                            // in a different table: printed-file links in FileLink,
                            // database-stored files in FileTable, directory-stored files in
                            // CustomerFile.
                            if (listViewCustomerFiles.Items[j].SubItems[1].Text == strStandard_PrintedFile)
                            {
                                SqlCommand updateCommand = new SqlCommand();
                                int rowsAffected = 0;
                                string queryStringUpdate = "";

                                updateCommand.Connection = databaseConnection;
                                updateCommand.CommandType = CommandType.Text;
                                queryStringUpdate = "";
                                queryStringUpdate = "UPDATE FileLink SET TableName = @tableName, TableID = @tableID,DateModified = @dateModified,UserModified = @userModified " +
                                    " WHERE Active = 'True' AND CustomerID = @customerID AND Path = @path";
                                updateCommand.CommandText = String.Format(queryStringUpdate, this.Name);
                                updateCommand.Parameters.AddWithValue("@tableName", tableName);
                                updateCommand.Parameters.AddWithValue("@tableID", tableID);
                                updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateTime.Now));
                                updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                                updateCommand.Parameters.AddWithValue("@customerID", currentCustomer ?? "");
                                // FileLink rows are matched on the full path built from sub-item 5
                                // (folder) and sub-item 4 (file name), e.g. C:\Docs and a.pdf give
                                // C:\Docs\a.pdf.
                                updateCommand.Parameters.AddWithValue("@path", listViewCustomerFiles.Items[j].SubItems[5].Text + "\\" + listViewCustomerFiles.Items[j].SubItems[4].Text);
                                databaseConnection.Open();

                                try
                                {
                                    rowsAffected = updateCommand.ExecuteNonQuery();
                                }
                                catch (SqlException error)
                                {
                                    SqlExceptionError(error);
                                }
                                finally
                                {
                                    databaseConnection.Close();
                                }

                            }
                            else if (listViewCustomerFiles.Items[j].SubItems[1].Text == strStandard_StoredFileDatabase)
                            {
                                SqlCommand updateCommand = new SqlCommand();
                                int rowsAffected = 0;
                                string queryStringUpdate = "";

                                updateCommand.Connection = databaseConnection;
                                updateCommand.CommandType = CommandType.Text;
                                queryStringUpdate = "";
                                // Database-stored files are matched by the file name in sub-item 4
                                // within the current customer, not by a path.
                                queryStringUpdate = "UPDATE FileTable SET TableName = @tableName, TableID = @tableID,DateModified = @dateModified,UserModified = @userModified " +
                                    " WHERE Active = 'True' AND CustomerID = @customerID AND FileName = @fileName";
                                updateCommand.CommandText = String.Format(queryStringUpdate, this.Name);
                                updateCommand.Parameters.AddWithValue("@tableName", tableName);
                                updateCommand.Parameters.AddWithValue("@tableID", tableID);
                                updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateTime.Now));
                                updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                                updateCommand.Parameters.AddWithValue("@customerID", currentCustomer ?? "");
                                updateCommand.Parameters.AddWithValue("@fileName", listViewCustomerFiles.Items[j].SubItems[4].Text);
                                databaseConnection.Open();

                                try
                                {
                                    rowsAffected = updateCommand.ExecuteNonQuery();
                                }
                                catch (SqlException error)
                                {
                                    SqlExceptionError(error);
                                }
                                finally
                                {
                                    databaseConnection.Close();
                                }
                            }
                            else if (listViewCustomerFiles.Items[j].SubItems[1].Text == strStandard_StoredFileDirectory)
                            {
                                SqlCommand updateCommand = new SqlCommand();
                                int rowsAffected = 0;
                                string queryStringUpdate = "";

                                updateCommand.Connection = databaseConnection;
                                updateCommand.CommandType = CommandType.Text;
                                queryStringUpdate = "";
                                // Directory-stored files are matched the same way as
                                // database-stored ones, by customer and file name, but in the
                                // CustomerFile table.
                                queryStringUpdate = "UPDATE CustomerFile SET TableName = @tableName, TableID = @tableID,DateModified = @dateModified,UserModified = @userModified " +
                                    " WHERE Active = 'True' AND CustomerID = @customerID AND FileName = @fileName";
                                updateCommand.CommandText = String.Format(queryStringUpdate, this.Name);
                                updateCommand.Parameters.AddWithValue("@tableName", tableName);
                                updateCommand.Parameters.AddWithValue("@tableID", tableID);
                                updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateTime.Now));
                                updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                                updateCommand.Parameters.AddWithValue("@customerID", currentCustomer ?? "");
                                updateCommand.Parameters.AddWithValue("@fileName", listViewCustomerFiles.Items[j].SubItems[4].Text);
                                databaseConnection.Open();

                                try
                                {
                                    rowsAffected = updateCommand.ExecuteNonQuery();
                                }
                                catch (SqlException error)
                                {
                                    // An update error is reported and the loop goes on with the
                                    // next selected file instead of stopping.
                                    SqlExceptionError(error);
                                }
                                finally
                                {
                                    databaseConnection.Close();
                                }
                            }
                        }
                    }
                    // Reloads the customer file list so the new references show after all selected
                    // rows are written.
                    UpdateCurrentCustomerFiles();
                }
                else if (tabControlMain.SelectedTab == tabPageMainTicket)
                {
                    //SELECTED TICKET

                    SqlCommand updateCommand = new SqlCommand();
                    int rowsAffected = 0;
                    string queryStringUpdate = "";

                    updateCommand.Connection = databaseConnection;
                    updateCommand.CommandType = CommandType.Text;
                    queryStringUpdate = "";
                    // The ticket row is matched only by TicketID, without the Active check the
                    // file updates use; currentMainTicket identifies the ticket shown on the
                    // ticket tab.
                    queryStringUpdate = "UPDATE Ticket SET TableName = @tableName, TableID = @tableID,DateModified = @dateModified, UserModified = @userModified WHERE TicketID = @ticketID";
                    updateCommand.CommandText = String.Format(queryStringUpdate, this.Name);
                    updateCommand.Parameters.AddWithValue("@tableName", tableName);
                    updateCommand.Parameters.AddWithValue("@tableID", tableID);
                    updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateTime.Now));
                    updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    updateCommand.Parameters.AddWithValue("@ticketID", currentMainTicket ?? "");
                    databaseConnection.Open();

                    try
                    {
                        rowsAffected = updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // The main form's reference fields copy the dialog's type and number so the
                    // GoTo button below can find the record again.
                    textBoxTicketReferenceType.Text = TicketReferenceForm.textBoxType.Text;
                    textBoxTicketReferenceNumber.Text = TicketReferenceForm.textBoxNumber.Text;

                    // GoTo is enabled only when a number is stored; a blank number, which wrote -1
                    // above, leaves it disabled.
                    if (textBoxTicketReferenceNumber.Text == "")
                    {
                        buttonTicketReferenceGoTo.Enabled = false;
                    }
                    else
                    {
                        buttonTicketReferenceGoTo.Enabled = true;
                    }
                }

                ProcessStop();
                // The dialog closes for every table other than TextDocument once the writes are
                // done, whether or not any row was changed.
                TicketReferenceForm.CloseForm();
            }
            else
            {
                ProcessStop();
            }
        }

        /// <summary>
        /// Refills the dialog's list with the date and number of every active record of the chosen
        /// type that belongs to the dialog's customer, whenever the type text changes.
        /// </summary>
        private void TicketReferenceForm_comboBoxType_TextChanged(Object sender, EventArgs e)
        {
            // The list is cleared first, so a blank type leaves it empty.
            TicketReferenceForm.listView.Items.Clear();

            if (TicketReferenceForm.comboBoxType.Text.Trim() != "")
            {
                string tableName = "";
                SqlConnection databaseConnection = new SqlConnection();
                string queryStringSelectPre = "";
                string queryStringSelectDate = "";
                string queryStringSelectFrom = "";
                string queryStringSelectWhere = "";

                queryStringSelectPre = "";
                queryStringSelectDate = "";
                queryStringSelectFrom = "";
                queryStringSelectWhere = "";

                TicketReferenceForm.ProcessStart();

                ProcessStart();

                // For each known table the branches below set the number column, the date column,
                // any extra table to join and the customer filter.
                tableName = GetDatabaseTableFromName(TicketReferenceForm.comboBoxType.Text);

                // Tables that carry their own CustomerID are filtered on it directly, with no
                // extra FROM table.
                if (tableName == "Bill")
                {
                    queryStringSelectPre = "BillNumber";
                    queryStringSelectDate = "BillDate";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " Bill.CustomerID = @customerID";
                }
                else if (tableName == "OrderService")
                {
                    queryStringSelectPre = "OrderNumber";
                    queryStringSelectDate = "OrderDate";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " OrderService.CustomerID = @customerID";
                }
                else if (tableName == "OrderAgreement")
                {
                    queryStringSelectPre = "OrderNumber";
                    queryStringSelectDate = "OrderDate";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " OrderAgreement.CustomerID = @customerID";
                }
                else if (tableName == "OrderFee")
                {
                    queryStringSelectPre = "OrderNumber";
                    queryStringSelectDate = "OrderDate";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " OrderFee.CustomerID = @customerID";
                }
                else if (tableName == "BillRemind")
                {
                    queryStringSelectPre = "Number";
                    queryStringSelectDate = "BillDate";
                    // Reminders have no CustomerID of their own, so Bill is added to the FROM list
                    // and joined on BillID to filter by the bill's customer.
                    queryStringSelectFrom = ", Bill";
                    queryStringSelectWhere = " BillRemind.BillID = Bill.BillID AND Bill.CustomerID = @customerID";
                }
                else if (tableName == "CreditBill")
                {
                    queryStringSelectPre = "BillNumber";
                    queryStringSelectDate = "BillDate";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " CreditBill.CustomerID = @customerID";
                }
                else if (tableName == "Payment")
                {
                    queryStringSelectPre = "PaymentID";
                    queryStringSelectDate = "PaymentDate";
                    // Payments are joined to Bill the same way; their number is the PaymentID
                    // itself.
                    queryStringSelectFrom = ", Bill";
                    queryStringSelectWhere = " Payment.BillID = Bill.BillID AND Bill.CustomerID = @customerID";
                }
                else if (tableName == "Offer")
                {
                    queryStringSelectPre = "Number";
                    queryStringSelectDate = "Date";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " Offer.CustomerID = @customerID";
                }
                else if (tableName == "DocumentCustomer")
                {
                    queryStringSelectPre = "Number";
                    queryStringSelectDate = "Date";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " DocumentCustomer.CustomerID = @customerID";
                }
                else if (tableName == "DocumentAgreement")
                {
                    queryStringSelectPre = "Number";
                    queryStringSelectDate = "Date";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " DocumentAgreement.CustomerID = @customerID";
                }
                else if (tableName == "DocumentCancel")
                {
                    queryStringSelectPre = "Number";
                    queryStringSelectDate = "Date";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " DocumentCancel.CustomerID = @customerID";
                }
                else if (tableName == "Ticket")
                {
                    queryStringSelectPre = "Number";
                    queryStringSelectDate = "Date";
                    queryStringSelectFrom = "";
                    queryStringSelectWhere = " Ticket.CustomerID = @customerID";
                }

                // The connection is opened only for the single select below and closed in its
                // finally block.
                databaseConnection = ConnectToDatabase(databaseConnection2);

                if (tableName != "")
                {
                    SqlCommand selectCommand = new SqlCommand();
                    SqlDataReader dataReader;
                    string queryStringSelect = "";

                    selectCommand.Connection = databaseConnection;
                    selectCommand.CommandType = CommandType.Text;
                    queryStringSelect = "";
                    // Example for Payment: SELECT Payment.PaymentID,Payment.PaymentDate FROM
                    // Payment, Bill WHERE Payment.Active = 'True' AND  Payment.BillID =
                    // Bill.BillID AND Bill.CustomerID = @customerID; the Active check applies to
                    // the chosen table only.
                    queryStringSelect = "SELECT " + tableName + "." + queryStringSelectPre + "," + tableName + "." + queryStringSelectDate + 
                        " FROM " + tableName + queryStringSelectFrom + " WHERE " +tableName + ".Active = 'True' AND " + queryStringSelectWhere;
                    selectCommand.CommandText = String.Format(queryStringSelect, this.Name);
                    // Casting to object lets the empty-string fallback be used whatever type
                    // customerID has.
                    selectCommand.Parameters.AddWithValue("@customerID", (object)TicketReferenceForm.customerID ?? "");
                    databaseConnection.Open();

                    try
                    {
                        dataReader = selectCommand.ExecuteReader();

                        if (dataReader.HasRows == true)
                        {
                            while (dataReader.Read())
                            {
                                // Columns are read by their bare names, e.g. PaymentDate, since
                                // the select list qualifies them only with the table name; the
                                // date goes through its string form and is shown as a short date
                                // in the current culture.
                                DateTime myDate = Convert.ToDateTime(dataReader[queryStringSelectDate].ToString());
                                TicketReferenceAddItem(myDate.ToShortDateString(), dataReader[queryStringSelectPre].ToString());
                            }
                        }
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }

                TicketReferenceForm.ProcessStop();

                ProcessStop();
            }
        }

        /// <summary>
        /// Adds one row to the reference dialog's list, with the date as the item text and the
        /// number as the second column.
        /// </summary>
        private void TicketReferenceAddItem(string date, string number)
        {
            ListViewItem newItem = new ListViewItem();

            newItem.Text = date;
            newItem.SubItems.Add(number);

            TicketReferenceForm.listView.Items.Add(newItem);

            var disposable = newItem as IDisposable;

            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Opens the record named by the ticket's stored reference: loads it with a WHERE fragment
        /// built from the number and switches to the tab that shows that record type.
        /// </summary>
        private void buttonTicketReferenceGoTo_Click(Object sender, EventArgs e)
        {
            // Both stored fields must be non-empty; otherwise the click does nothing.
            if (textBoxTicketReferenceType.Text != "" && textBoxTicketReferenceNumber.Text != "")
            {
                string tableName = GetDatabaseTableFromName(textBoxTicketReferenceType.Text);
                // Single quotes are doubled because the number is placed inside a quoted SQL
                // literal, e.g. 12'3 becomes '12''3'.
                string number = textBoxTicketReferenceNumber.Text.Replace("'", "''");

                // Each branch qualifies the number column with the table name, matching the
                // columns used by the lookups in the OK handler.
                if (tableName == "Bill")
                {
                    LoadSelectedBill(" Bill.BillNumber = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageMainBill;
                    tabControlBill.SelectedTab = tabPageBill;
                }
                else if (tableName == "OrderService")
                {
                    LoadSelectedOrderService(" OrderService.OrderNumber = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageOrder;
                    tabControlOrder.SelectedTab = tabPageOrderService;
                }
                else if (tableName == "OrderAgreement")
                {
                    LoadSelectedOrderAgreement(" OrderAgreement.OrderNumber = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageOrder;
                    tabControlOrder.SelectedTab = tabPageOrderAgreement;
                }
                else if (tableName == "OrderFee")
                {
                    LoadSelectedOrderFee(" OrderFee.OrderNumber = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageOrder;
                    tabControlOrder.SelectedTab = tabPageOrderFee;
                }
                else if (tableName == "BillRemind")
                {
                    LoadSelectedBillRemind(" BillRemind.Number = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageMainBill;
                    tabControlBill.SelectedTab = tabPageBillRemind;
                }
                else if (tableName == "CreditBill")
                {
                    LoadSelectedCreditBill(" CreditBill.BillNumber = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageMainBill;
                    tabControlBill.SelectedTab = tabPageCreditBill;
                }
                else if (tableName == "Payment")
                {
                    // Payment references are stored and looked up by PaymentID, so the number
                    // compared here is the ID.
                    LoadSelectedPayment(" Payment.PaymentID = '" + number + "'");
                    tabControlMain.SelectedTab = tabPagePayment;
                    tabControlPayment.SelectedTab = tabPagePaymentIn;
                }
                else if (tableName == "Offer")
                {
                    LoadSelectedOffer(" Offer.Number = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageOffer;
                }
                else if (tableName == "DocumentCustomer")
                {
                    LoadSelectedDocument(" DocumentCustomer.Number = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageDocument;
                    tabControlDocument.SelectedTab = tabPageCustomerDocument;
                }
                else if (tableName == "DocumentAgreement")
                {
                    LoadSelectedAgreement(" DocumentAgreement.Number = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageDocument;
                    tabControlDocument.SelectedTab = tabPageAgreementDocument;
                }
                else if (tableName == "DocumentCancel")
                {
                    LoadSelectedCancelConfirm(" DocumentCancel.Number = '" + number + "'");
                    tabControlMain.SelectedTab = tabPageDocument;
                    tabControlDocument.SelectedTab = tabPageCancelConfirm;
                }
                else if (tableName == "Ticket")
                {
                    // A ticket reference is loaded without switching tabs.
                    LoadSelectedMainTicket(" Ticket.Number = '" + number + "'");
                }
                
            }
        }

        /// <summary>
        /// Accepts a file drag over the ticket file list only when note files are enabled
        /// (noteFileOption non-zero); with option 0 no effect is set.
        /// </summary>
        private void listViewTicketFile_DragEnter(Object sender, DragEventArgs e)
        {
            if (noteFileOption != 0)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.All;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Stores files dropped on the ticket file list for the current note of the current ticket,
        /// then records each stored file in NoteFile, adds it to the list and reports how many were
        /// skipped.
        /// </summary>
        private void listViewTicketFile_DragDrop(Object sender, DragEventArgs e)
        {
            bool IsAdded = true;
            bool IsInList;
            string[] sourcePath;
            short i;
            Int32 j;
            string[] tempCreateDirectoryArray;
            string CreateDirectory;
            string fileName;
            string newFileName;
            Int32 filesNotAdded;
            SqlConnection databaseConnection;
            string customerID = null;
            SqlCommand selectCommand = null;
            string queryStringSelect = null;
            SqlDataReader dataReader = null;
            string message;
            string messageTitle;
            SqlCommand insertCommand = null;
            string queryStringInsert = null;
            SqlDataReader dataReader2 = null;

            // Nothing happens unless a note is selected.
            if (currentNote != "")
            {
                switch (noteFileOption)
                {
                    case 0:
                        break;

                    default:
                        // Users whose TicketSaveChanges value converts to 0 get the access-denied
                        // message and nothing is stored.
                        if (Convert.ToInt16(loggedInUser.TicketSaveChanges) == 0)
                        {
                            AccessDeniedMessage();
                        }
                        else if (noteFileOption == 2 && noteFileFolder.Trim() == "")
                        {
                            // The message text follows the selected language code, and any code
                            // other than en, no, de or fi falls through to the last branch.
                            if (selectedLanguage == "en")
                            {
                                message = "A directory for storing files must be entered under database settings.";
                            }
                            else if (selectedLanguage == "no")
                            {
                                message = "En katalog for lagring av filer må oppgis under databasinnstillinger.";
                            }
                            else if (selectedLanguage == "de")
                            {
                                message = "En mappe til lagring af filer skal indtastes under databaseindstillinger.";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                message = "Tietokannan asetuksiin on syötettävä hakemisto tiedostojen tallentamiseksi.";
                            }
                            else
                            {
                                message = "En katalog för lagring av filer måste anges under databasinställningar.";
                            }

                            messageTitle = GetMessageTitle(message);
                            MessageBox.Show(message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            ProcessStart();

                            // Dropped paths are copied into a fixed array padded with empty
                            // strings; the processing loop below stops at the first empty slot.
                            sourcePath = new string[1000];

                            for (i = 0; i < sourcePath.Length; i++)
                            {
                                sourcePath[i] = "";
                            }

                            i = 0;

                            // The FileDrop data is the array of full paths of the dropped files
                            // and folders.
                            tempCreateDirectoryArray = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                            for (j = 0; j < tempCreateDirectoryArray.Length; j++)
                            {
                                CreateDirectory = tempCreateDirectoryArray[j];
                                sourcePath[i] = CreateDirectory;
                                i++;
                            }

                            databaseConnection = new SqlConnection();
                            databaseConnection = ConnectToDatabase(databaseConnection2);
                            // The ticket's customer ID is needed only by InsertFileIntoDatabase
                            // for option 1; if the ticket row is missing, the drop is cancelled.
                            customerID = "";

                            try
                            {
                                selectCommand = new SqlCommand();
                                selectCommand.Connection = databaseConnection;
                                selectCommand.CommandType = CommandType.Text;
                                queryStringSelect = "";
                                queryStringSelect = "SELECT CustomerID FROM Ticket WHERE TicketID = @ticketID";
                                selectCommand.CommandText = String.Format(queryStringSelect, this.Name);
                                selectCommand.Parameters.AddWithValue("@ticketID", currentMainTicket ?? "");
                                databaseConnection.Open();

                                dataReader = selectCommand.ExecuteReader();
                                if (dataReader.HasRows == true)
                                {
                                    dataReader.Read();
                                    customerID = dataReader["CustomerID"].ToString();
                                }
                                else
                                {
                                    MessageBox.Show("Could not find the currently selected Ticket.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            catch (SqlException error)
                            {
                                SqlExceptionError(error);
                                return;
                            }
                            finally
                            {
                                databaseConnection.Close();
                            }

                            // Counts files skipped because their resulting name is already in the
                            // list; this count and the number of paths processed go to
                            // FilesNotAddedMessage at the end.
                            filesNotAdded = 0;

                            for (i = 0; i < sourcePath.Length; i++)
                            {
                                // IsAdded is reset per file and set only after a successful copy,
                                // so for option 2 only copied files get a NoteFile row.
                                IsAdded = false;

                                if (sourcePath[i] == "")
                                {
                                    break;
                                }

                                fileName = Path.GetFileName(sourcePath[i]);
                                // The name used for storage and for the list may differ from the
                                // dropped file's name, as returned by GetNextFileNameInListView
                                // for the ticket file list.
                                newFileName = GetNextFileNameInListView(fileName, listViewTicketFiles, 0);

                                IsInList = false;
                                // If that name still matches an existing list item, the file is
                                // counted as not added and skipped.
                                for (j = 0; j < listViewTicketFiles.Items.Count; j++)
                                {
                                    if (listViewTicketFiles.Items[j].Text == newFileName)
                                    {
                                        IsInList = true;
                                        break;
                                    }
                                }

                                if (IsInList == true)
                                {
                                    filesNotAdded++;
                                    continue;
                                }

                                if (noteFileOption == 2)
                                {
                                    // Option 2 keeps files under folder\ticketID\noteID, e.g.
                                    // D:\Files\15\42, creating the directory on first use; failure
                                    // to create it ends the whole drop with an error message.
                                    CreateDirectory = noteFileFolder + "\\" + currentMainTicket + "\\" + currentNote;
                                    if (!Directory.Exists(CreateDirectory))
                                    {
                                        try
                                        {
                                            Directory.CreateDirectory(CreateDirectory);
                                        }
                                        catch (Exception)
                                        {
                                            ProcessStop();

                                            if (selectedLanguage == "en")
                                            {
                                                message = "Could not create a new directory.";
                                            }
                                            else if (selectedLanguage == "no")
                                            {
                                                message = "Kunne ikke opprette en ny katalog.";
                                            }
                                            else if (selectedLanguage == "de")
                                            {
                                                message = "Kunne ikke oprette en ny mappe.";
                                            }
                                            else if (selectedLanguage == "fi")
                                            {
                                                message = "Uutta hakemistoa ei voitu luoda.";
                                            }
                                            else
                                            {
                                                message = "Kunde inte skapa en ny katalog.";
                                            }

                                            MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            return;
                                        }
                                    }

                                    // A file that already exists at the target path is skipped
                                    // without a copy, a NoteFile row or a count in filesNotAdded.
                                    CreateDirectory = CreateDirectory + "\\" + newFileName;

                                    if (File.Exists(CreateDirectory))
                                    {
                                        continue;
                                    }

                                    try
                                    {
                                        // Copying with overwrite false never replaces a file; a
                                        // failed copy skips just this file.
                                        File.Copy(sourcePath[i], CreateDirectory, false);
                                        IsAdded = true;
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                }
                                else if (noteFileOption != 1)
                                {
                                    // Any option other than 1 or 2 ends the handler at the first
                                    // file.
                                    return;
                                }

                                // Option 1 needs no copy; the file goes into the database through
                                // InsertFileIntoDatabase, and an empty return from it skips the
                                // NoteFile row for this file.
                                if (IsAdded == true || noteFileOption == 1)
                                {
                                    if (noteFileOption == 1)
                                    {
                                        if (InsertFileIntoDatabase(customerID, "Note", currentNote, sourcePath[i], newFileName) == "")
                                        {
                                            continue;
                                        }
                                    }

                                    try
                                    {
                                        insertCommand = new SqlCommand();
                                        insertCommand.Connection = databaseConnection;
                                        insertCommand.CommandType = CommandType.Text;
                                        DateTime DateAdded = DateTime.Now;
                                        queryStringInsert = "";
                                        // Each stored file gets one active NoteFile row under the
                                        // current note, with created and modified stamps set to
                                        // the same moment and user.
                                        queryStringInsert = "INSERT INTO [NoteFile] ([Active],[NoteID],[FileName],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                                            "'True', @noteID, @fileName, @dateCreated, @dateModified, @userCreated, @userModified)";
                                        insertCommand.CommandText = String.Format(queryStringInsert, this.Name);
                                        insertCommand.Parameters.AddWithValue("@noteID", currentNote ?? "");
                                        insertCommand.Parameters.AddWithValue("@fileName", newFileName);
                                        insertCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(DateAdded));
                                        insertCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateAdded));
                                        insertCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                                        insertCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                                        databaseConnection.Open();
                                        dataReader2 = insertCommand.ExecuteReader();
                                    }
                                    catch (SqlException error)
                                    {
                                        SqlExceptionError(error);
                                        return;
                                    }
                                    finally
                                    {
                                        databaseConnection.Close();
                                    }

                                    // The list item is added only after its NoteFile row is
                                    // written, so a later drop sees the name as taken.
                                    NoteFileAddItem(newFileName);
                                }
                            }

                            // One Update log entry for the current ticket is written per drop,
                            // whatever number of files were stored.
                            InsertLogEntry(SqlTransactionType.Update, "Ticket", currentMainTicket);

                            ProcessStop();
                            // i is the number of paths processed, since the loop stops at the
                            // first empty slot; e.g. three dropped files give i = 3.
                            FilesNotAddedMessage(i, filesNotAdded);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a file name as a new item in the ticket file list.
        /// </summary>
        private void NoteFileAddItem(string name)
        {
            ListViewItem newItem = new ListViewItem();

            newItem.Text = name;
            listViewTicketFiles.Items.Add(newItem);

            var disposable = newItem as IDisposable;

            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// The Delete key removes the selected ticket files through DeleteSelectedTicketFiles.
        /// </summary>
        private void listViewTicketFile_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedTicketFiles();
            }
        }
    }
}
