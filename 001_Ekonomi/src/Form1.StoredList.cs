/*
 * Saves the rows currently shown in one of the form's list views as a stored list row in the
 * database, shows the logged-in user's stored lists in StoredListForm, and reloads a chosen list
 * into its own tab. Saving builds an OR filter on the view's key column from each row's first
 * column, stores it UTF-8 and Base64 encoded as varbinary, and keeps the table name beside it.
 * Loading reverses the encoding and passes the filter to that table's list update method, while
 * renaming and deleting act on the row named by the list's ID column. Also counts the tickets and
 * files linked to the record open in the current tab for the menu, saves ticket files, clears the
 * temp folder, keeps ID columns hidden and filters drag-and-drop. Most database work is wrapped in
 * ProcessStart and ProcessStop and depends on shared state: currentListView, the current* record
 * IDs, loggedInUser and the StoredListForm controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Ekonomi
{
    public partial class Form1
    {
        // Lagra lista
        private void StoreCurrentListResults()
        {
            // Always true; it is only a constant to compare against StoredListForm.Visible further
            // down.
            bool returnResult = true;
            ListView listView;
            string listItem;

            // Marks the form busy until the ProcessStop call at the end of the method.
            ProcessStart();

            // Picks the list view on show and its table-qualified key column. The part before the
            // dot is stored as TableName and is matched again in StoredListAddItem and
            // LoadSelectedStoredList, so a new list type needs a case in all three places.
            switch (currentListView)
            {
                case SelectedListView.Customer:
                    listView = listViewCustomerList;
                    listItem = "Customer.CustomerNumber";
                    break;
                case SelectedListView.OrderAgreement:
                    listView = listViewOrderAgreement;
                    listItem = "OrderAgreement.OrderNumber";
                    break;
                case SelectedListView.OrderService:
                    listView = listViewOrderService;
                    listItem = "OrderService.OrderNumber";
                    break;
                case SelectedListView.OrderFee:
                    listView = listViewOrderFee;
                    listItem = "OrderFee.OrderNumber";
                    break;
                case SelectedListView.Bill:
                    listView = listViewBill;
                    listItem = "Bill.BillNumber";
                    break;
                case SelectedListView.BillRemind:
                    listView = listViewBillRemind;
                    listItem = "BillRemind.Number";
                    break;
                case SelectedListView.CreditBill:
                    listView = listViewCreditBill;
                    listItem = "CreditBill.BillNumber";
                    break;
                case SelectedListView.Offer:
                    listView = listViewOffer;
                    listItem = "Offer.Number";
                    break;
                case SelectedListView.MainTicket:
                    listView = listViewMainTicket;
                    listItem = "Ticket.Number";
                    break;
                case SelectedListView.Document:
                    listView = listViewDocument;
                    listItem = "DocumentCustomer.Number";
                    break;
                case SelectedListView.Agreement:
                    listView = listViewAgreementDocument;
                    listItem = "DocumentAgreement.Number";
                    break;
                case SelectedListView.CancelConfirm:
                    listView = listViewCancelConfirm;
                    listItem = "DocumentCancel.Number";
                    break;
                case SelectedListView.Payment:
                    listView = listViewPayment;
                    listItem = "Payment.PaymentID";
                    break;
                case SelectedListView.Ocr:
                    listView = listViewImport;
                    listItem = "OCRfile.OCRfileID";
                    break;
                default:
                    return;
            }

            // Stays empty when the view has no rows, so an empty list is stored with an empty
            // filter and a count of 0.
            string searchStr = "";

            if (listView.Items.Count > 0)
            {
                // Each row's first column is quoted with single quotes doubled. Rows "1001" and
                // "10'5" in the customer view give "Customer.CustomerNumber = '1001' OR
                // Customer.CustomerNumber = '10''5'".
                for (int i = 0; i < listView.Items.Count; i++)
                {
                    if (!string.IsNullOrEmpty(searchStr))
                        searchStr = searchStr + " OR ";

                    searchStr = searchStr + listItem + " = '" + listView.Items[i].SubItems[0].Text.Replace("'", "''") + "'";
                }
                // The parentheses keep the OR group together when the load side puts " AND " in
                // front of it and joins it to other conditions.
                searchStr = " ( " + searchStr + " )";
            }

            SqlConnection dbCon1 = new SqlConnection();
            // The connection comes from ConnectToDatabase, and the empty SqlConnection made on the
            // line above is replaced.
            dbCon1 = ConnectToDatabase(databaseConnection2);
            DateTime stopDate = DateTime.Now;
            // Both dates are the same instant, so a new stored list has equal DateCreated and
            // DateModified.
            DateTime startDate = stopDate;

            SqlCommand dbCmd;
            string identityNo = "";

            // The filter is turned into UTF-8 bytes and then into Base64 text. For "AB" that is
            // "QUI=", and this text is what gets cast to varbinary. LoadSelectedStoredList reads
            // the bytes, decodes them as UTF-8 to get the Base64 text back, and then decodes that.
            string sqlSearchStringInBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(searchStr));
            try
            {
                dbCmd = new SqlCommand();
                dbCmd.Connection = dbCon1;
                dbCmd.CommandType = CommandType.Text;
                string resultStr = "";
                // Text starts empty and is filled later when the user names the list in
                // StoredListForm. The trailing select returns the new row's identity in the
                // IdentityNo column.
                resultStr = "INSERT INTO [StoredList] ([Active],[TableName],[Text],[Count],[SearchString],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', " +
                    "@TableName, " +
                    "'', " +
                    "@Count, CAST(" +
                    "@SearchString AS varbinary(MAX)), " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified); select @@identity as IdentityNo";
                // The command text has no {0} placeholder, so string.Format returns it unchanged.
                dbCmd.CommandText = string.Format(resultStr, this.Name);
                // Stores only the table part, for example "OrderFee" from "OrderFee.OrderNumber".
                dbCmd.Parameters.AddWithValue("@TableName", listItem.Split('.')[0]);
                // The row count is sent as text, so a view with 3 rows stores "3".
                dbCmd.Parameters.AddWithValue("@Count", listView.Items.Count.ToString());
                // A size of -1 makes this a varchar(max) parameter, so long filters from large
                // views are not cut short.
                dbCmd.Parameters.Add("@SearchString", SqlDbType.VarChar, -1).Value = sqlSearchStringInBase64;
                dbCmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(startDate));
                dbCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(stopDate));
                // A null user name is stored as an empty string. StoredListUpdate matches on the
                // same value, so such lists still belong to that user.
                dbCmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                dbCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                dbCon1.Open();
                // Execute
                SqlDataReader customerReader = dbCmd.ExecuteReader();
                string str1 = "";
                // identityNo stays empty if the insert returns no row.
                if (customerReader.HasRows)
                {
                    customerReader.Read();
                    identityNo = customerReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                // The error is reported through SqlExceptionError and the list is not added to the
                // stored-list view.
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                dbCon1.Close();
            }

            // The new entry goes on top only while StoredListForm is open, which matches the
            // newest-first order StoredListUpdate uses. A closed form picks it up on its next
            // reload.
            if (StoredListForm.Visible == returnResult)
            {
                StoredListAddItem(true, identityNo, ConvertToSqlDateTime(startDate), listItem.Split('.')[0], listView.Items.Count.ToString(), "");
            }
            ProcessStop();
        }

        // StoredListUpdate
        private void StoredListUpdate()
        {
            // The view is cleared before the query, so it shows only what the database returns
            // now.
            ProcessStart();
            StoredListForm.listView.Items.Clear();
            // Hämta objekt
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlDataReader customerReader;
                SqlCommand dbCmd;
                dbCmd = new SqlCommand();
                dbCmd.Connection = dbCon;
                dbCmd.CommandType = CommandType.Text;
                string resultStr = "";

                // Returns only active lists created by the logged-in user, highest ID first. Lists
                // set inactive by DeleteStoredList drop out here.
                resultStr = "SELECT StoredList.StoredListID,StoredList.TableName,StoredList.Text,StoredList.DateCreated,StoredList.Count FROM StoredList " +
                    "WHERE " +
                    " StoredList.Active = 'True'" +
                    " AND StoredList.UserCreated = @UserCreated" +
                    " ORDER BY StoredList.StoredListID DESC";

                dbCmd.CommandText = string.Format(resultStr, this.Name);
                dbCmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                dbCon.Open();
                // Execute
                customerReader = dbCmd.ExecuteReader();

                if (customerReader.HasRows)
                {
                    while (customerReader.Read())
                    {
                        // Rows are appended in reader order, so the view keeps the query's
                        // newest-first order.
                        StoredListAddItem(false,
                            customerReader["StoredListID"].ToString(),
                            customerReader["DateCreated"].ToString(),
                            customerReader["TableName"].ToString(),
                            customerReader["Count"].ToString(),
                            customerReader["Text"].ToString());
                    }
                }

            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                dbCon.Close();
            }
            ProcessStop();
        }

        // StoredListAddItem
        private void StoredListAddItem(bool insertOnTop, string id, string date, string table, string count, string text)
        {
            // Always true; it serves only as the value insertOnTop is compared with.
            bool returnResult = true;
            string type;

            // Turns the stored table name into the localized label shown in the type column. Any
            // name not listed, including an empty one, is shown as "?Unknown?".
            if (table == "Customer")
                type = strStandard_Customer;
            else if (table == "Offer")
                type = strStandard_Offer;
            else if (table == "OrderAgreement")
                type = strStandard_OrderAgreement;
            else if (table == "OrderService")
                type = strStandard_OrderService;
            else if (table == "OrderFee")
                type = strStandard_OrderFee;
            else if (table == "Bill")
                type = strStandard_Bill;
            else if (table == "BillRemind")
                type = strStandard_BillRemind;
            else if (table == "CreditBill")
                type = strStandard_CreditBill;
            else if (table == "DocumentCustomer")
                type = strStandard_DocumentCustomer;
            else if (table == "DocumentAgreement")
                type = strStandard_DocumentAgreement;
            else if (table == "DocumentCancel")
                type = strStandard_DocumentCancel;
            else if (table == "Ticket")
                type = strStandard_Ticket;
            else if (table == "Payment")
                type = strStandard_Payment;
            else if (table == "OCRfile")
                type = strStandard_OCRfile;
            else
                type = "?Unknown?";

            // Column layout: 0 is the stored list ID, 1 the date, 2 the type label, 3 the row
            // count, 4 the user's text. SelectStoredList reads column 0 and the rename handler
            // writes column 4.
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = id;
            // Convert.ToDateTime parses the text with the current culture and throws
            // FormatException if it cannot be parsed, so the date strings passed in must be in a
            // form this culture reads.
            DateTime dateTime = Convert.ToDateTime(date);
            listViewItem.SubItems.Add(dateTime.ToString());
            listViewItem.SubItems.Add(type);
            listViewItem.SubItems.Add(count);
            listViewItem.SubItems.Add(text);
            // Insert at index 0 is used for a freshly saved list; rows from StoredListUpdate are
            // appended.
            if (insertOnTop == returnResult)
            {
                StoredListForm.listView.Items.Insert(0, listViewItem);
            }
            else
            {
                StoredListForm.listView.Items.Add(listViewItem);
            }
            IDisposable disposable = listViewItem as IDisposable;
            if (disposable != null) { disposable.Dispose(); }
        }

        private void StoredListForm_listView_ItemActivate(object sender, EventArgs e)
        {
            // Opening an entry by double-click or Enter reloads that stored list into its tab.
            SelectStoredList();
        }

        private void SelectStoredList()
        {
            bool selected = true;
            // Only the first selected row is loaded. Its ID from column 0 becomes a condition such
            // as "StoredList.StoredListID = '42'".
            for (int i = 0; i < StoredListForm.listView.Items.Count; i++)
            {
                if (StoredListForm.listView.Items[i].Selected == selected)
                {
                    LoadSelectedStoredList("StoredList.StoredListID = '" + StoredListForm.listView.Items[i].Text + "'");
                    break;
                }
            }
        }

        // LoadSelectedStoredList
        private void LoadSelectedStoredList(string sqlSearchString)
        {
            // Both the main form and StoredListForm show busy until the end of the method.
            ProcessStart();
            StoredListForm.PublicProcessStart();

            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);

            // tableName stays empty when no active row matches. The dispatch below then takes its
            // error branch.
            string tableName = "";
            string searchStr;
            searchStr = tableName;
            try
            {
                SqlDataReader customerReader;
                SqlCommand dbCmd;
                dbCmd = new SqlCommand();
                dbCmd.Connection = dbCon;
                dbCmd.CommandType = CommandType.Text;

                string resultStr = "";
                // The caller's condition is added after "Active = 'True' AND", so a deleted list
                // cannot be loaded.
                resultStr = "SELECT StoredList.TableName,StoredList.SearchString FROM StoredList" +
                    " WHERE " +
                    " StoredList.Active = 'True' AND " +
                    sqlSearchString;

                dbCmd.CommandText = string.Format(resultStr, this.Name);
                dbCon.Open();
                customerReader = dbCmd.ExecuteReader();
                if (customerReader.HasRows)
                {
                    customerReader.Read();
                    tableName = customerReader["TableName"].ToString();
                    string customerReader1 = "";
                    customerReader1 = string.Empty;
                    // SearchString was stored as varbinary, so it comes back as a byte array.
                    byte[] result = (byte[])customerReader["SearchString"];
                    Encoding encoding = Encoding.UTF8;
                    customerReader1 = encoding.GetString(result);
                    // Reverses the save-side encoding. The bytes decode to Base64 text such as
                    // "QUI=", that gives the bytes of "AB", and those decode back to the original
                    // filter.
                    byte[] customerReader2 = Convert.FromBase64String(customerReader1);
                    searchStr = encoding.GetString(customerReader2);
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                StoredListForm.PublicProcessStop();
                return;
            }
            finally
            {
                dbCon.Close();
            }

            // Sends the filter to the list update for the stored table and brings its tab to the
            // front. Customer gets the filter as it is, plus a false flag; every other table gets
            // it with " AND " in front, for example " AND  ( Bill.BillNumber = '5' )".
            if (tableName == "Customer")
            {
                CustomerListUpdate(string.Concat(searchStr), false);
                tabControlMain.SelectedTab = tabPageMainCustomer;
                tabControlCustomer.SelectedTab = tabPageCustomerList;
            }
            else if (tableName == "Offer")
            {
                OfferListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageOffer;
            }
            else if (tableName == "OrderAgreement")
            {
                OrderAgreementListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageOrder;
                tabControlOrder.SelectedTab = tabPageOrderAgreement;
            }
            else if (tableName == "OrderService")
            {
                OrderServiceListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageOrder;
                tabControlOrder.SelectedTab = tabPageOrderService;
            }
            else if (tableName == "OrderFee")
            {
                OrderFeeListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageOrder;
                tabControlOrder.SelectedTab = tabPageOrderFee;
            }
            else if (tableName == "Bill")
            {
                BillListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageMainBill;
                tabControlBill.SelectedTab = tabPageBill;
            }
            else if (tableName == "BillRemind")
            {
                BillRemindListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageMainBill;
                tabControlBill.SelectedTab = tabPageBillRemind;
            }
            else if (tableName == "CreditBill")
            {
                CreditBillListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageMainBill;
                tabControlBill.SelectedTab = tabPageCreditBill;
            }
            else if (tableName == "DocumentCustomer")
            {
                DocumentListUpdate(" AND " + searchStr);
                // The sub-tab is chosen before the main document tab, so the document page opens
                // already showing the right sub-tab.
                tabControlDocument.SelectedTab = tabPageCustomerDocument;
                tabControlMain.SelectedTab = tabPageDocument;
            }
            else if (tableName == "DocumentAgreement")
            {
                AgreementListUpdate(" AND " + searchStr);
                tabControlDocument.SelectedTab = tabPageAgreementDocument;
                tabControlMain.SelectedTab = tabPageDocument;
            }
            else if (tableName == "DocumentCancel")
            {
                CancelConfirmListUpdate(" AND " + searchStr);
                tabControlDocument.SelectedTab = tabPageCancelConfirm;
                tabControlMain.SelectedTab = tabPageDocument;
            }
            else if (tableName == "Ticket")
            {
                MainTicketListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPageMainTicket;
            }
            else if (tableName == "Payment")
            {
                PaymentListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPagePayment;
                tabControlPayment.SelectedTab = tabPagePaymentIn;
            }
            else if (tableName == "OCRfile")
            {
                ImportListUpdate(" AND " + searchStr);
                tabControlMain.SelectedTab = tabPagePayment;
                tabControlPayment.SelectedTab = tabPagePaymentImport;
            }
            else
            {
                ProcessStop();
                StoredListForm.PublicProcessStop();
                // Reached for an unknown table name, and also when the chosen ID matched no active
                // row.
                MessageBox.Show("#06384: No matching table was found.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            ProcessStop();
            StoredListForm.PublicProcessStop();
        }

        // StoredListForm_textBoxText_Leave
        private void StoredListForm_textBoxText_Leave(object sender, EventArgs e)
        {
            // The name is passed through ProperSqlString before it is saved and shown.
            StoredListForm.textBoxText.Text = ProperSqlString(StoredListForm.textBoxText.Text);

            ProcessStart();
            StoredListForm.PublicProcessStart();

            // Uppdatera namn i databas
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand dbCmd;
                dbCmd = new SqlCommand();
                dbCmd.Connection = dbCon;
                dbCmd.CommandType = CommandType.Text;

                string resultStr = "";
                // Changes only the name and DateModified. UserModified is left as it was.
                resultStr = "UPDATE StoredList" +
                    " SET Text = @Text," +
                    "DateModified = @DateModified" +
                    " WHERE StoredListID = @StoredListID";
                dbCmd.CommandText = string.Format(resultStr, this.Name);
                dbCmd.Parameters.AddWithValue("@Text", StoredListForm.textBoxText.Text ?? "");
                dbCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                // The row is the one StoredListForm.currentStoredList names. If that is null, an
                // empty ID is sent.
                dbCmd.Parameters.AddWithValue("@StoredListID", StoredListForm.currentStoredList ?? "");

                dbCon.Open();
                // The row count is not checked; the view below is updated either way.
                int count = dbCmd.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                dbCon.Close();
            }

            // Copies the new name into column 4 of each matching row, so the view matches the
            // database without a reload.
            for (int i = 0; i < StoredListForm.listView.Items.Count; i++)
            {
                if (StoredListForm.listView.Items[i].Text == StoredListForm.currentStoredList)
                {
                    StoredListForm.listView.Items[i].SubItems[4].Text = StoredListForm.textBoxText.Text;
                }
            }

            StoredListForm.PublicProcessStop();
            ProcessStop();
        }

        // StoredListForm_listView_KeyDown
        private void StoredListForm_listView_KeyDown(object sender, KeyEventArgs e)
        {
            // The database delete runs before the rows leave the view, because
            // DeleteSelectedStoredList finds its target through the current selection.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedStoredList();
                RemoveSelectedItems(StoredListForm.listView);
            }
        }

        private void DeleteSelectedStoredList()
        {
            bool selected = true;
            // Only the first selected entry is deleted in the database, and StoredListForm is
            // reset after it.
            for (int i = 0; i < StoredListForm.listView.Items.Count; i++)
            {
                if (StoredListForm.listView.Items[i].Selected == selected)
                {
                    DeleteStoredList(" StoredList.StoredListID = '" + StoredListForm.listView.Items[i].Text + "'");
                    StoredListForm.ResetForm();
                    break;
                }
            }
        }

        // DeleteStoredList
        private void DeleteStoredList(string sqlSearchString)
        {
            // Uppdatera uppgifter i databasen
            SqlConnection dbCon = new SqlConnection();
            dbCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand dbCmd;
                dbCmd = new SqlCommand();
                dbCmd.Connection = dbCon;
                dbCmd.CommandType = CommandType.Text;

                string resultStr = "";
                DateTime timestamp = DateTime.Now;
                DateTime customerUpdated = timestamp;

                // Deletion only sets Active to 'False' and stamps the date and user. Because the
                // reads here filter on Active = 'True', the row disappears from both the list and
                // reloads.
                resultStr = "UPDATE StoredList SET " +
                    "Active = 'False'," +
                    "DateModified = @DateModified," +
                    "UserModified = @UserModified" +
                    " WHERE " + sqlSearchString;

                dbCmd.CommandText = string.Format(resultStr, this.Name);
                dbCmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timestamp));
                dbCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                dbCon.Open();
                // The affected-row count is not used.
                int customerCount = dbCmd.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                // Errors are reported but not rethrown, so the caller still removes the rows from
                // the view.
                SqlExceptionError(sqlError);
            }
            finally
            {
                dbCon.Close();
            }
        }

        private void ToolStripMenuItemCurrentTicket_Click(object sender, EventArgs e)
        {
            // Works out the table and ID of the record open in the current tab. If no tab matches,
            // both stay empty and the ticket filter asks for an empty TableName and TableID.
            string tableID = "";
            string tableName = "";

            // Alla fält i kunder
            if (tabControlMain.SelectedTab == tabPageMainCustomer &&
                tabControlCustomer.SelectedTab == tabPageCustomer)
            {
                tableName = "Customer";
                tableID = currentCustomer;
            }

            // Alla fält i ordrar
            if (tabControlMain.SelectedTab == tabPageOrder)
            {
                if (tabControlOrder.SelectedTab == tabPageOrderService)
                {
                    tableName = "OrderService";
                    tableID = currentOrderService;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
                {
                    tableName = "OrderAgreement";
                    tableID = currentOrderAgreement;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderFee)
                {
                    tableName = "OrderFee";
                    tableID = currentOrderFee;
                }
            }

            // Alla fält i offert
            if (tabControlMain.SelectedTab == tabPageOffer)
            {
                tableName = "Offer";
                tableID = currentOffer;
            }
            else if (tabControlMain.SelectedTab == tabPageDocument)
            {
                if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                {
                    tableName = "DocumentCustomer";
                    tableID = currentDocument;
                }
                else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                {
                    tableName = "DocumentAgreement";
                    tableID = currentAgreement;
                }
                else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                {
                    tableName = "DocumentCancel";
                    tableID = currentCancelConfirm;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageMainBill)
            {
                if (tabControlBill.SelectedTab == tabPageBill)
                {
                    tableName = "Bill";
                    tableID = currentBill;
                }
                else if (tabControlBill.SelectedTab == tabPageBillRemind)
                {
                    tableName = "BillRemind";
                    tableID = currentBillRemind;
                }
                else if (tabControlBill.SelectedTab == tabPageCreditBill)
                {
                    tableName = "CreditBill";
                    tableID = currentCreditBill;
                }
            }
            else if (tabControlMain.SelectedTab == tabPagePayment &&
                tabControlPayment.SelectedTab == tabPagePaymentIn)
            {
                tableName = "Payment";
                tableID = currentPayment;
            }

            // Customer tickets are found through Ticket.CustomerID; tickets for every other record
            // through their TableName and TableID pair.
            if (tableName == "Customer")
                MainTicketListUpdate(" AND Ticket.CustomerID = '" + tableID + "'");
            else
                MainTicketListUpdate(" AND TableName = '" + tableName + "' AND TableID = '" + tableID + "'");

            // The ticket tab is shown whatever the filter found.
            tabControlMain.SelectedTab = tabPageMainTicket;
        }

        // ToolStripMenuItemTicketSaveFiles_Click
        private void ToolStripMenuItemTicketSaveFiles_Click(object sender, EventArgs e)
        {
            bool selected = true;

            // Saving ticket files needs full ticket read access; anything less shows the
            // access-denied message.
            if (loggedInUser.TicketRead != UserAccess.Full)
            {
                AccessDeniedMessage();
                return;
            }

            // The folder dialog opens once if at least one file is selected. SelectTicketFile then
            // gets the whole list view together with the chosen folder.
            for (int i = 0; i < listViewTicketFiles.Items.Count; i++)
            {
                if (listViewTicketFiles.Items[i].Selected == selected)
                {
                    // The dialog text follows selectedLanguage; any unlisted language gets the
                    // Swedish text.
                    if (selectedLanguage == "en")
                        folderBrowserDialog.Description = "Select folder";
                    else if (selectedLanguage == "no")
                        folderBrowserDialog.Description = "Velg mappe";
                    else if (selectedLanguage == "de")
                        folderBrowserDialog.Description = "Vælg mappe";
                    else if (selectedLanguage == "fi")
                        folderBrowserDialog.Description = "Valitse kansio";
                    else
                        folderBrowserDialog.Description = "Välj katalog";

                    // Cancelling the dialog or getting an empty path saves nothing.
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK &&
                        !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
                    {
                        SelectTicketFile(listViewTicketFiles, folderBrowserDialog.SelectedPath);
                    }

                    break;
                }
            }
        }

        // listViewTicketFiles_MouseUp
        private void listViewTicketFiles_MouseUp(object sender, MouseEventArgs e)
        {
            bool selected = true;
            // Acts only on a right click in an enabled list that has rows.
            if (e.Button == MouseButtons.Right && listViewTicketFiles.Items.Count > 0 && listViewTicketFiles.Enabled == selected)
            {
                // A list with a single file selects it automatically, so the menu opens without
                // the user selecting first.
                if (listViewTicketFiles.Items.Count == 1)
                {
                    listViewTicketFiles.Items[0].Selected = true;
                    listViewTicketFiles.Items[0].Focused = true;
                }

                for (int i = 0; i < listViewTicketFiles.Items.Count; i++)
                {
                    if (listViewTicketFiles.Items[i].Selected == selected)
                    {
                        // e.Location is in list coordinates, and ContextMenuStrip.Show needs
                        // screen coordinates.
                        System.Drawing.Point clientPoint = e.Location;
                        System.Drawing.Point screenPoint = listViewTicketFiles.PointToScreen(clientPoint);
                        contextMenuStripTicketFile.Show(screenPoint);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only the files directly inside tempDirectory; subfolders are left alone.
        /// Directory.GetFiles runs outside any try, so its exceptions reach the caller.
        /// </summary>
        private void DeleteTemporaryFiles()
        {
            // Hämta alla filer i temp katalogen
            string[] tempFileNames = Directory.GetFiles(tempDirectory);

            // Iterate över lista med filnamn
            foreach (string tempFileName in tempFileNames)
            {
                try
                {
                    File.Delete(tempFileName);
                }
                catch (Exception error)
                {
                    // A file that cannot be deleted is logged with its path and the exception
                    // message, and the loop moves on to the next file.
                    DateTime timestamp = DateTime.Now;
                    SaveErrorLogEntry(timestamp, "Error when deleting file: " + tempFileName, error.Message);
                }
            }
        }

        // toolStripMenuItemCurrent_DropDownOpening
        private void toolStripMenuItemCurrent_DropDownOpening(object sender, EventArgs e)
        {
            // Same tab-to-record mapping as the ticket menu click. Here the order tab is part of
            // the else-if chain.
            string linkedID = "";
            string linkedTable = "";

            // Alla fält i kunder
            if (tabControlMain.SelectedTab == tabPageMainCustomer &&
                tabControlCustomer.SelectedTab == tabPageCustomer)
            {
                linkedTable = "Customer";
                linkedID = currentCustomer;
            }

            // Alla fält i ordrar
            if (tabControlMain.SelectedTab == tabPageOrder)
            {
                if (tabControlOrder.SelectedTab == tabPageOrderService)
                {
                    linkedTable = "OrderService";
                    linkedID = currentOrderService;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
                {
                    linkedTable = "OrderAgreement";
                    linkedID = currentOrderAgreement;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderFee)
                {
                    linkedTable = "OrderFee";
                    linkedID = currentOrderFee;
                }
            }
            // Alla fält i offert
            else if (tabControlMain.SelectedTab == tabPageOffer)
            {
                linkedTable = "Offer";
                linkedID = currentOffer;
            }
            // Alla fält i dokument
            else if (tabControlMain.SelectedTab == tabPageDocument)
            {
                if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                {
                    linkedTable = "DocumentCustomer";
                    linkedID = currentDocument;
                }
                else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                {
                    linkedTable = "DocumentAgreement";
                    linkedID = currentAgreement;
                }
                else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                {
                    linkedTable = "DocumentCancel";
                    linkedID = currentCancelConfirm;
                }
            }

            // Alla fält i fakturor
            else if (tabControlMain.SelectedTab == tabPageMainBill)
            {
                if (tabControlBill.SelectedTab == tabPageBill)
                {
                    linkedTable = "Bill";
                    linkedID = currentBill;
                }
                else if (tabControlBill.SelectedTab == tabPageBillRemind)
                {
                    linkedTable = "BillRemind";
                    linkedID = currentBillRemind;
                }
                else if (tabControlBill.SelectedTab == tabPageCreditBill)
                {
                    linkedTable = "CreditBill";
                    linkedID = currentCreditBill;
                }
            }
            // Alla fält i betalningar
            else if (tabControlMain.SelectedTab == tabPagePayment &&
                tabControlPayment.SelectedTab == tabPagePaymentIn)
            {
                linkedTable = "Payment";
                linkedID = currentPayment;
            }

            // Both counts stay 0 when no record is open, so the menu items read "(0)" and are
            // disabled.
            int countTicket = 0;
            int countFiles = 0;

            // The database is queried only when both a table and an ID were found.
            if (linkedTable != "" && linkedID != "")
            {

                // SQL för uppgift om aktuell tabell har något kundärende tillkopplat
                SqlConnection dbCon = new SqlConnection();
                dbCon = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand dbCmd;
                    dbCmd = new SqlCommand();
                    dbCmd.Connection = dbCon;
                    dbCmd.CommandType = CommandType.Text;
                    string resultStr = "";

                    if (linkedTable == "Customer")
                    {
                        // COUNT always returns one row. Customer tickets are counted by
                        // CustomerID; other records by TableName and TableID.
                        resultStr = "SELECT COUNT (TicketID) AS 'COUNT' FROM Ticket" +
                            " WHERE " +
                            " Active = 'True' AND" +
                            " CustomerID = @LinkedID";
                    }
                    else
                    {
                        resultStr = "SELECT COUNT (TicketID) AS 'COUNT' FROM Ticket" +
                        " WHERE " +
                        " Active = 'True' AND" +
                        " TableName = @LinkedTable AND " +
                        " TableID = @LinkedID";
                    }

                    dbCmd.CommandText = string.Format(resultStr, this.Name);
                    dbCmd.Parameters.AddWithValue("@LinkedTable", linkedTable);
                    dbCmd.Parameters.AddWithValue("@LinkedID", linkedID ?? "");

                    dbCon.Open();
                    SqlDataReader customerReader = dbCmd.ExecuteReader();

                    if (customerReader.HasRows)
                    {
                        customerReader.Read();
                        countTicket = Convert.ToInt32(customerReader["COUNT"].ToString());
                    }
                }
                catch (SqlException sqlError)
                {
                    // On error the handler returns early, so the menu text and enabled state keep
                    // their previous values.
                    SqlExceptionError(sqlError, false);
                    return;
                }
                finally
                {
                    dbCon.Close();
                }

                // SQL för uppgift om aktuell tabell har några dokument tillkopplade
                try
                {
                    // Uses the same connection object again; it was closed in the finally above
                    // and is opened once more before this query.
                    SqlCommand dbCmd;
                    dbCmd = new SqlCommand();
                    dbCmd.Connection = dbCon;
                    dbCmd.CommandType = CommandType.Text;
                    string resultStr = "";

                    if (linkedTable == "Customer")
                    {
                        // Counts the active FileLink rows using the same customer-or-table rule as
                        // the ticket count.
                        resultStr = "SELECT COUNT (FileLinkID) AS 'COUNT' FROM FileLink" +
                            " WHERE " +
                            " Active = 'True' AND" +
                            " CustomerID = @LinkedID";
                    }
                    else
                    {
                        resultStr = "SELECT COUNT (FileLinkID) AS 'COUNT' FROM FileLink" +
                            " WHERE " +
                            " Active = 'True' AND" +
                            " TableName = @LinkedTable AND " +
                            " TableID = @LinkedID";
                    }

                    dbCmd.CommandText = string.Format(resultStr, this.Name);
                    dbCmd.Parameters.AddWithValue("@LinkedTable", linkedTable);
                    dbCmd.Parameters.AddWithValue("@LinkedID", linkedID ?? "");
                    dbCon.Open();
                    SqlDataReader customerReader = dbCmd.ExecuteReader();

                    if (customerReader.HasRows)
                    {
                        customerReader.Read();
                        countFiles = Convert.ToInt32(customerReader["COUNT"].ToString());
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError, false);
                    return;
                }
                finally
                {
                    dbCon.Close();
                }
            }

            // The menu captions show the counts, for example a caption ending in "(3)" for three
            // linked tickets.
            toolStripMenuItemCurrentTicket.Text = strStandard_Tickets + " (" + countTicket.ToString() + ")";
            ToolStripMenuItemCurrentFiles.Text = strStandard_CreatedFiles + " (" + countFiles.ToString() + ")";

            // Each item can be clicked only when there is something to show.
            if (countTicket > 0) toolStripMenuItemCurrentTicket.Enabled = true;
            else toolStripMenuItemCurrentTicket.Enabled = false;

            if (countFiles > 0) ToolStripMenuItemCurrentFiles.Enabled = true;
            else ToolStripMenuItemCurrentFiles.Enabled = false;
        }

        // listViewWithID_ColumnWidthChanging
        private void listViewWithID_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Column 0 holds the hidden row ID. A drag on it is cancelled while it has any width.
            ListView listView = (ListView)sender;
            if (e.ColumnIndex == 0 && listView.Columns[0].Width > 0)
            {
                e.Cancel = true;
            }
        }

        // listViewWithID_ColumnWidthChanged
        private void listViewWithID_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            ListView listView = (ListView)sender;
            // Any width on column 0 is set back to 0. Setting Width raises this event again, but
            // the width is then 0, so the handler stops there.
            if (listView.Columns[0].Width > 0)
            {
                try
                {
                    // An exception from resetting the width is ignored.
                    listView.Columns[0].Width = 0;
                }
                catch (Exception)
                {
                }
            }
        }

        // listViewCustomerFile_DragEnter
        private void listViewCustomerFile_DragEnter(object sender, DragEventArgs e)
        {
            // Drops are judged only when customerFileOption is not 0. File-drop data is accepted
            // with every effect and anything else is refused.
            if (customerFileOption != 0)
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
    }
}
