/*
 * Links service and agreement orders to offers and unlinks them, marks an offer accepted, keeps
 * offer buttons off for users without the matching right, and fills the ticket reference form with
 * the type and number of the record a ticket points at. Each database step builds its own
 * SqlCommand on the connection returned by ConnectToDatabase, opens it, reads or writes, and
 * closes it in a finally, so the steps of one handler run one after another with no transaction
 * around them. Form-wide state (currentOffer, currentOrderAgreement, currentOrderService,
 * currentMainTicket, loggedInUser) picks the rows. Linking an offer runs buttonOrderOffer_Click,
 * then PopulateOrderAddOfferForm, then OrderAddOfferForm_buttonOK_Click when the dialog's OK is
 * pressed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1
    {
        #region Offer

        /// <summary>
        /// Detaches the order behind row index of listViewOfferPosts from currentOffer. The row is
        /// matched on order number (subitem 0), order date (subitem 1) and description (subitem 5),
        /// together with currentOffer and the Active, not Terminated and Offer flags. Subitem 4
        /// chooses the table: non-empty means OrderAgreement, empty means OrderService. Each branch
        /// first looks up the order's ID and then, in a second step, updates that ID. When nothing
        /// matches, an error box is shown and no update runs, because orderID is still empty.
        /// </summary>
        private void OfferPostDelete(int index)
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand databaseCommand;
            SqlCommand databaseCommand2;
            SqlCommand databaseCommand3;
            SqlDataReader databaseReader;
            SqlDataReader databaseReader2;
            string sql;
            string sql2;
            string sql3;
            string orderID = "";

            if (listViewOfferPosts.Items[index].SubItems[4].Text != "") // If not service
            {
                try
                {
                    databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;
                    sql = "";

                    // The order date is parsed from the list text with Convert.ToDateTime,
                    // reformatted by ConvertToSqlDate and spliced into the text as a literal,
                    // while the other values go in as parameters. List text that
                    // Convert.ToDateTime cannot parse raises a FormatException, and the
                    // SqlException catch below does not handle it.
                    sql = "SELECT OrderAgreement.OrderAgreementID FROM OrderAgreement WHERE OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND OrderAgreement.Offer = 'True' AND " +
                          "OrderAgreement.OfferID = @offerID AND OrderAgreement.OrderNumber = @orderNumber AND OrderAgreement.Description = @description AND " +
                          "OrderAgreement.OrderDate = '" + ConvertToSqlDate(Convert.ToDateTime(listViewOfferPosts.Items[index].SubItems[1].Text)) + "'";

                    databaseCommand.CommandText = string.Format(sql, Name);
                    databaseCommand.Parameters.AddWithValue("@offerID", currentOffer);
                    databaseCommand.Parameters.AddWithValue("@orderNumber", listViewOfferPosts.Items[index].SubItems[0].Text);
                    databaseCommand.Parameters.AddWithValue("@description", listViewOfferPosts.Items[index].SubItems[5].Text);
                    databaseConnection.Open();
                    databaseReader = databaseCommand.ExecuteReader();

                    // Only the first row is read. Several orders with the same number, date and
                    // description under one offer resolve to whichever row the server returns
                    // first.
                    if (databaseReader.HasRows)
                    {
                        databaseReader.Read();
                        orderID = databaseReader["OrderAgreementID"].ToString();
                    }
                    else
                    {
                        MessageBox.Show("Could not find the OrderID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (SqlException dbException)
                {
                    SqlExceptionError(dbException);
                }
                finally
                {
                    // Closing here lets the update below open the same connection object again.
                    databaseConnection.Close();
                }

                // orderID stays empty both when no row matched and when the select threw a
                // SqlException, so in either case no update is attempted.
                if (orderID != "")
                {
                    try
                    {
                        databaseCommand2 = new SqlCommand();
                        databaseCommand2.Connection = databaseConnection;
                        databaseCommand2.CommandType = CommandType.Text;
                        DateTime now = DateTime.Now;
                        sql2 = "";

                        // OfferID '-1' is the marker for "no offer". It matches the "-1" default
                        // in OrderAddOfferForm_buttonOK_Click and the result >= 0 test in
                        // PopulateOrderAddOfferForm. The modification time is written as a
                        // formatted literal, not as a parameter.
                        sql2 = "UPDATE OrderAgreement SET Offer = 'False', OfferID = '-1', DateModified = '" + ConvertToSqlDateTime(now) + "', UserModified = " +
                               "@userModified WHERE OrderAgreementID = @orderID";

                        databaseCommand2.CommandText = string.Format(sql2, Name);
                        databaseCommand2.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                        databaseCommand2.Parameters.AddWithValue("@orderID", orderID);
                        databaseConnection.Open();
                        int retVal = databaseCommand2.ExecuteNonQuery();
                    }
                    catch (SqlException dbException)
                    {
                        SqlExceptionError(dbException);
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
            }
            else // If service
            {
                // Service branch: the same lookup and update, run against OrderService and its
                // OrderServiceID column.
                try
                {
                    databaseCommand3 = new SqlCommand();
                    databaseCommand3.Connection = databaseConnection;
                    databaseCommand3.CommandType = CommandType.Text;
                    sql3 = "";

                    sql3 = "SELECT OrderServiceID FROM OrderService WHERE OrderService.Active = 'True' AND OrderService.Terminated = 'False' AND OrderService.Offer = 'True' AND " +
                           "OrderService.OfferID = @offerID AND OrderService.OrderNumber = @orderNumber" +
                           " AND OrderService.Description = @description AND " +
                           "OrderService.OrderDate = '" + ConvertToSqlDate(Convert.ToDateTime(listViewOfferPosts.Items[index].SubItems[1].Text)) + "'";

                    databaseCommand3.CommandText = string.Format(sql3, Name);
                    databaseCommand3.Parameters.AddWithValue("@offerID", currentOffer);
                    databaseCommand3.Parameters.AddWithValue("@orderNumber", listViewOfferPosts.Items[index].SubItems[0].Text);
                    databaseCommand3.Parameters.AddWithValue("@description", listViewOfferPosts.Items[index].SubItems[5].Text);
                    databaseConnection.Open();
                    databaseReader2 = databaseCommand3.ExecuteReader();

                    if (databaseReader2.HasRows)
                    {
                        databaseReader2.Read();
                        orderID = databaseReader2["OrderServiceID"].ToString();
                    }
                    else
                    {
                        MessageBox.Show("Could not find the OrderID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (SqlException dbException)
                {
                    SqlExceptionError(dbException);
                }
                finally
                {
                    databaseConnection.Close();
                }

                if (orderID != "")
                {
                    try
                    {
                        SqlCommand databaseCommand4 = new SqlCommand();
                        databaseCommand4.Connection = databaseConnection;
                        databaseCommand4.CommandType = CommandType.Text;
                        DateTime now2 = DateTime.Now;
                        string sql4 = "";

                        // Clears the link in the same way as the agreement branch: Offer 'False',
                        // OfferID '-1', plus the modifier and the time.
                        sql4 = "UPDATE OrderService SET Offer = 'False', OfferID = '-1', DateModified = '" + ConvertToSqlDateTime(now2) + "', UserModified = " +
                               "@userModified WHERE OrderServiceID = @orderID";

                        databaseCommand4.CommandText = string.Format(sql4, Name);
                        databaseCommand4.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                        databaseCommand4.Parameters.AddWithValue("@orderID", orderID);
                        databaseConnection.Open();
                        int retVal = databaseCommand4.ExecuteNonQuery();
                    }
                    catch (SqlException dbException)
                    {
                        SqlExceptionError(dbException);
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// OK handler of OrderAddOfferForm. It links the order on the current tab to the offer
        /// named in the dialog's number, date and title boxes, or unlinks it when the number box is
        /// empty. nameOrder is both the table name and the prefix of its ID column, so
        /// "OrderService" addresses OrderService.OrderServiceID. Any other tab, or no current
        /// order, returns before ProcessStart.
        /// </summary>
        private void OrderAddOfferForm_buttonOK_Click(object sender, EventArgs e)
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            SqlCommand databaseCommand;
            SqlCommand databaseCommand2;
            TabPage currentTab;
            string nameOrder;
            string currentOrderID;
            // These defaults are what gets written when the number box is empty. They are also
            // written after the "Could not find the OfferID" message, because the update below
            // still runs. In both cases the order ends up with no offer.
            bool offerStatus = false;
            string offerID = "-1";

            currentTab = GetCurrentTab();

            if (currentTab == TabPage.OrderAgreement)
            {
                nameOrder = "OrderAgreement";
                currentOrderID = currentOrderAgreement;
            }
            else if (currentTab == TabPage.OrderService)
            {
                nameOrder = "OrderService";
                currentOrderID = currentOrderService;
            }
            else
                return;

            if (currentOrderID == "")
                return;

            ProcessStart();

            if (OrderAddOfferForm.textBoxNumber.Text != "")
            {
                try
                {
                    SqlDataReader databaseReader;
                    databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;
                    string sql = "";

                    // An offer qualifies only if it is active, not terminated, not finalised,
                    // belongs to the same customer as the order (the join on CustomerID), and
                    // matches the dialog's number, date and title. For nameOrder "OrderService"
                    // the text reads "... Offer.CustomerID = OrderService.CustomerID AND
                    // OrderService.OrderServiceID = @orderID ...".
                    sql = "SELECT Offer.OfferID FROM Offer, " + nameOrder + " WHERE Offer.Active = 'True' AND Offer.Terminated = 'False' AND Offer.Finalised = 'False' AND Offer.CustomerID = " +
                          nameOrder + ".CustomerID AND " + nameOrder + "." + nameOrder + "ID = @orderID AND Offer.Number = @number" +
                          " AND Offer.Date = '" + ConvertToSqlDate(Convert.ToDateTime(OrderAddOfferForm.textBoxDate.Text)) + "' AND Offer.Title = @title";

                    databaseCommand.CommandText = string.Format(sql, Name);
                    databaseCommand.Parameters.AddWithValue("@orderID", currentOrderID);
                    databaseCommand.Parameters.AddWithValue("@number", OrderAddOfferForm.textBoxNumber.Text);
                    databaseCommand.Parameters.AddWithValue("@title", OrderAddOfferForm.textBoxTitle.Text);

                    databaseConnection.Open();
                    databaseReader = databaseCommand.ExecuteReader();

                    if (databaseReader.HasRows)
                    {
                        databaseReader.Read();
                        offerID = databaseReader["OfferID"].ToString();
                        offerStatus = true;
                    }
                    else
                    {
                        MessageBox.Show("Could not find the OfferID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (SqlException dbException)
                {
                    SqlExceptionError(dbException);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }
            }

            try
            {
                databaseCommand2 = new SqlCommand();
                databaseCommand2.Connection = databaseConnection;
                databaseCommand2.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                string sql2 = "";

                // offerStatus is a bool put into the text, and bool.ToString yields "True" or
                // "False". That gives the same 'True'/'False' strings the selects in this file
                // compare against.
                sql2 = "UPDATE " + nameOrder + " SET Offer = '" + offerStatus +
                       "', OfferID = @offerID, DateModified = '" + ConvertToSqlDateTime(now) + "', UserModified = " +
                       "@userModified WHERE " + nameOrder + "ID = @orderID";

                databaseCommand2.CommandText = string.Format(sql2, Name);
                databaseCommand2.Parameters.AddWithValue("@offerID", offerID);
                databaseCommand2.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                databaseCommand2.Parameters.AddWithValue("@orderID", currentOrderID);
                databaseConnection.Open();
                int retVal = databaseCommand2.ExecuteNonQuery();
            }
            catch (SqlException dbException)
            {
                SqlExceptionError(dbException);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            // The offer's post list is reloaded only when the order now points at the offer on
            // screen. Unlinking writes offerID "-1", so no reload happens even if the order had
            // belonged to currentOffer.
            if (offerID == currentOffer)
                LoadOfferPost(currentOffer);

            // The button caption of the tab that started the dialog is updated to show whether its
            // order now has an offer.
            if (currentTab == TabPage.OrderAgreement)
            {
                UpdateButtonOfferText(buttonOrderAgreementOffer, offerStatus);
            }
            else if (currentTab == TabPage.OrderService)
            {
                UpdateButtonOfferText(buttonOrderServiceOffer, offerStatus);
            }

            ProcessStop();
            // The dialog is closed only on this path. The returns after a SqlException above leave
            // it open.
            OrderAddOfferForm.CloseForm();
        }

        /// <summary>
        /// The offer buttons of the service and agreement order tabs: OrderAddOfferForm lists the
        /// order's customer's open offers, with the order's own offer in its boxes, and its OK
        /// links the order on the current tab (OrderAddOfferForm_buttonOK_Click).
        /// </summary>
        private void buttonOrderOffer_Click(object sender, EventArgs e)
        {
            // Any sender other than buttonOrderAgreementOffer is treated as the service button, so
            // both values fall to the service side.
            string nameOrder = sender == buttonOrderAgreementOffer ? "OrderAgreement" : "OrderService";
            string currentOrderID = sender == buttonOrderAgreementOffer ? currentOrderAgreement : currentOrderService;
            // If the order row is not found, customerID stays empty and offerID stays "-1".
            // PopulateOrderAddOfferForm then adds nothing, and the dialog is still shown.
            string customerID = "", offerID = "-1";
            if (currentOrderID == "")
                return;
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand databaseCommand = new SqlCommand("SELECT CustomerID, OfferID FROM " + nameOrder + " WHERE " + nameOrder + "ID = @orderID", databaseConnection);
                databaseCommand.Parameters.AddWithValue("@orderID", currentOrderID);
                databaseConnection.Open();
                SqlDataReader databaseReader = databaseCommand.ExecuteReader();
                if (databaseReader.Read())
                {
                    customerID = databaseReader["CustomerID"].ToString();
                    offerID = databaseReader["OfferID"].ToString();
                }
            }
            catch (SqlException dbException)
            {
                SqlExceptionError(dbException);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }
            PopulateOrderAddOfferForm(customerID, offerID);
            MakeFormVisible(OrderAddOfferForm);
        }

        /// <summary>
        /// Fills OrderAddOfferForm for a customer. The list gets every active, not terminated, not
        /// finalised and not accepted offer of customerID. If offerID names an offer, that offer's
        /// number, date and title go into the text boxes, which OrderAddOfferForm_buttonOK_Click
        /// later uses to find it again. An empty customerID skips everything and leaves the form as
        /// it was.
        /// </summary>
        private void PopulateOrderAddOfferForm(string customerID, string offerID)
        {
            if (customerID != "")
            {
                SqlConnection databaseConnection = new SqlConnection();
                databaseConnection = ConnectToDatabase(databaseConnection2);
                SqlDataReader databaseReader;
                SqlCommand databaseCommand;

                try
                {
                    databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;
                    string sql = "";

                    sql = "SELECT Offer.Number,Offer.Date,Offer.Title FROM Offer WHERE Offer.Active = 'True' AND Offer.Terminated = 'False' AND Offer.Finalised = 'False' AND Offer.Accepted = 'False' AND Offer.CustomerID = @customerID";

                    databaseCommand.CommandText = string.Format(sql, Name);
                    databaseCommand.Parameters.AddWithValue("@customerID", customerID);

                    databaseConnection.Open();
                    databaseReader = databaseCommand.ExecuteReader();

                    if (databaseReader.HasRows)
                    {
                        while (databaseReader.Read())
                        {
                            // The date is shown with ToShortDateString, which uses the current
                            // culture. The OK handler parses textBoxDate back with
                            // Convert.ToDateTime, so that round trip relies on the same culture.
                            DateTime date = Convert.ToDateTime(databaseReader["Date"].ToString());
                            OrderAddOfferItem(OrderAddOfferForm.listView, databaseReader["Number"].ToString(), date, databaseReader["Title"].ToString());
                        }
                    }
                }
                catch (SqlException dbException)
                {
                    SqlExceptionError(dbException);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                // -1 means "no linked offer". It stays -1 when offerID is "-1", empty or not
                // numeric.
                long result = -1;

                try
                {
                    // Convert.ToInt64 throws on empty or non-numeric text and on values beyond the
                    // long range. The empty catch keeps -1 in those cases. For example, "42"
                    // becomes 42 and the lookup runs, while "" and "-1" both leave result at -1
                    // and the lookup is skipped.
                    result = Convert.ToInt64(offerID);
                }
                catch (Exception) { }

                if (result >= 0)
                {
                    try
                    {
                        SqlCommand databaseCommand2;
                        SqlDataReader databaseReader2;
                        databaseCommand2 = new SqlCommand();
                        databaseCommand2.Connection = databaseConnection;
                        databaseCommand2.CommandType = CommandType.Text;
                        string sql2 = "";

                        // Unlike the list query, this one has no Accepted filter. An already
                        // accepted offer that the order still points at fills the boxes even
                        // though it is not in the list.
                        sql2 = "SELECT Offer.Number,Offer.Date,Offer.Title FROM Offer WHERE Offer.Active = 'True' AND Offer.Terminated = 'False' AND Offer.Finalised = 'False' AND Offer.CustomerID = @customerID AND Offer.OfferID = @offerID";

                        databaseCommand2.CommandText = string.Format(sql2, Name);
                        databaseCommand2.Parameters.AddWithValue("@customerID", customerID);
                        databaseCommand2.Parameters.AddWithValue("@offerID", offerID);

                        databaseConnection.Open();
                        databaseReader2 = databaseCommand2.ExecuteReader();

                        if (databaseReader2.HasRows)
                        {
                            databaseReader2.Read();
                            OrderAddOfferForm.textBoxNumber.Text = databaseReader2["Number"].ToString();
                            DateTime date = Convert.ToDateTime(databaseReader2["Date"].ToString());
                            OrderAddOfferForm.textBoxDate.Text = date.ToShortDateString();
                            OrderAddOfferForm.textBoxTitle.Text = databaseReader2["Title"].ToString();
                        }
                    }
                    catch (SqlException dbException)
                    {
                        SqlExceptionError(dbException);
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Adds one row to the dialog's list, with columns number, short date and title in that
        /// order.
        /// </summary>
        private void OrderAddOfferItem(ListView listView, string number, DateTime date, string title)
        {
            ListViewItem listItem = new ListViewItem();
            listItem.Text = number;
            listItem.SubItems.Add(date.ToShortDateString());
            listItem.SubItems.Add(title);
            listView.Items.Add(listItem);
            IDisposable disposable = listItem as IDisposable;

            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// A trailing ellipsis on the caption means the order has an offer; the bare word means it
        /// has none.
        /// </summary>
        private void UpdateButtonOfferText(Button button, bool offer)
        {
            if (offer == false)
                button.Text = "Offert";
            else
                button.Text = "Offert...";
        }

        /// <summary>
        /// Accepts the current offer. With no posts it only shows an information message.
        /// Otherwise, after OK, it sets Offer.Accepted on currentOffer, then sets Offer = 'False'
        /// on every agreement order and every service order that carries this OfferID, and finally
        /// disables the bill and order buttons. The message language follows selectedLanguage; any
        /// value other than en, no, de or fi gets the Swedish text.
        /// </summary>
        private void buttonOfferBill_Click(object sender, EventArgs e)
        {
            SqlConnection databaseConnection;
            string title;
            string text;
            SqlCommand databaseCommand;
            SqlCommand databaseCommand2;
            SqlCommand databaseCommand3;
            string sql;
            string sql2;
            string sql3;
            DateTime now;
            DateTime now2;
            DateTime now3;

            if (listViewOfferPosts.Items.Count == 0)
            {
                if (selectedLanguage == "en")
                    text = "Order / quotation must contain item orders to be accepted.";
                else if (selectedLanguage == "no")
                    text = "Ordre / tilbud må inneholde artikkelordre for å aksepteres.";
                else if (selectedLanguage == "de")
                    text = "Ordre / tilbud må indeholde artikelordre.";
                else if (selectedLanguage == "fi")
                    text = "Tilauksen / noteerauksen on sisällettävä hyväksyttäviä tilauksia.";
                else // Swedish
                    text = "Ordern / offerten måste innehålla artikelordrar för att kunna accepteras.";

                title = GetMessageTitle(text);
                MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (selectedLanguage == "en")
                    text = "All item orders will be billed at the next billing session if the order / quotation is accepted.";
                else if (selectedLanguage == "no")
                    text = "Alle artikkelordrer faktureres ved neste faktureringsøkt hvis ordren / tilbudet aksepteres.";
                else if (selectedLanguage == "de")
                    text = "Alle artikelordrer faktureres ved næste faktureringssession, hvis ordren / tilbudet accepteres.";
                else if (selectedLanguage == "fi")
                    text = "Kaikki alkutilaukset laskutetaan seuraavalle laskutusistunnolle, jos tilaus / noteeraus hyväksytään.";
                else // Swedish
                    text = "Alla artikelordrar kommer att faktureras vid nästa faktureringstillfälle om ordern / offerten accepteras.";

                title = GetMessageTitle(text);

                DialogResult result = MessageBox.Show(this, text, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

                // With OKCancel the box returns OK or Cancel, and closing it counts as Cancel, so
                // only OK goes on.
                if (result != DialogResult.Cancel)
                {
                    ProcessStart();

                    databaseConnection = new SqlConnection();
                    databaseConnection = ConnectToDatabase(databaseConnection2);

                    try
                    {
                        databaseCommand3 = new SqlCommand();
                        databaseCommand3.Connection = databaseConnection;
                        databaseCommand3.CommandType = CommandType.Text;
                        now = DateTime.Now;
                        sql = "";

                        // The offer is marked first. If this step throws, the method returns
                        // before any order is touched.
                        sql = "UPDATE Offer SET Accepted = 'True', DateModified = '" + ConvertToSqlDateTime(now) + "', UserModified = @userModified" +
                     " WHERE OfferID = @offerID";

                        databaseCommand3.CommandText = string.Format(sql, Name);
                        databaseCommand3.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                        databaseCommand3.Parameters.AddWithValue("@offerID", currentOffer);
                        databaseConnection.Open();
                        int retVal = databaseCommand3.ExecuteNonQuery();
                    }
                    catch (SqlException dbException)
                    {
                        SqlExceptionError(dbException);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    try
                    {
                        databaseCommand = new SqlCommand();
                        databaseCommand.Connection = databaseConnection;
                        databaseCommand.CommandType = CommandType.Text;
                        now2 = DateTime.Now;
                        sql2 = "";

                        // Only the Offer flag is cleared; OfferID is kept. The orders therefore
                        // still carry the accepted offer's ID, unlike OfferPostDelete, which also
                        // writes '-1'.
                        sql2 = "UPDATE OrderAgreement SET Offer = 'False', DateModified = '" + ConvertToSqlDateTime(now2) + "', UserModified = @userModified" +
                               " WHERE OfferID = @offerID";

                        databaseCommand.CommandText = string.Format(sql2, Name);
                        databaseCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                        databaseCommand.Parameters.AddWithValue("@offerID", currentOffer);
                        databaseConnection.Open();
                        int retVal = databaseCommand.ExecuteNonQuery();
                    }
                    catch (SqlException dbException)
                    {
                        SqlExceptionError(dbException);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    try
                    {
                        databaseCommand2 = new SqlCommand();
                        databaseCommand2.Connection = databaseConnection;
                        databaseCommand2.CommandType = CommandType.Text;
                        now3 = DateTime.Now;
                        sql3 = "";

                        // Same step for service orders. If the agreement step above threw, this
                        // one does not run.
                        sql3 = "UPDATE OrderService SET Offer = 'False', DateModified = '" + ConvertToSqlDateTime(now3) + "', UserModified = @userModified" +
                               " WHERE OfferID = @offerID";

                        databaseCommand2.CommandText = string.Format(sql3, Name);
                        databaseCommand2.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                        databaseCommand2.Parameters.AddWithValue("@offerID", currentOffer);
                        databaseConnection.Open();
                        int retVal = databaseCommand2.ExecuteNonQuery();
                    }
                    catch (SqlException dbException)
                    {
                        SqlExceptionError(dbException);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // Both buttons are disabled only after all three updates have succeeded.
                    buttonOfferBill.Enabled = false;
                    buttonOfferOrder.Enabled = false;

                    ProcessStop();
                }
            }
        }

        /// <summary>
        /// Acts only while the picker has focus, so value changes made from code while it lacks
        /// focus do not mark the offer label as changed. isFocused is always true, so this is a
        /// plain focus test.
        /// </summary>
        private void dateTimePickerOfferDueDate_ValueChanged(object sender, EventArgs e)
        {
            bool isFocused = true;

            if (dateTimePickerOfferDueDate.Focused == isFocused)
            {
                ValidateLabelChange(labelOfferDueDate);
                OfferTextBoxChanged();
            }
        }

        /// <summary>
        /// Every time something changes the button's Enabled state, a user whose OfferSaveNew right
        /// is 0 gets it turned off again. Setting Enabled to false raises this event once more, but
        /// then nothing changes, so it stops there. Any nonzero right leaves the state as it was
        /// set.
        /// </summary>
        private void buttonOfferSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if ((Int16)loggedInUser.OfferSaveNew == 0)
                buttonOfferSaveNew.Enabled = false;
        }

        /// <summary>
        /// Same rule for saving changes, using the OfferSaveChanges right.
        /// </summary>
        private void buttonOfferSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if ((Int16)loggedInUser.OfferSaveChanges == 0)
                buttonOfferSaveChanges.Enabled = false;
        }

        /// <summary>
        /// Same rule for deleting, using the OfferDelete right.
        /// </summary>
        private void buttonOfferDelete_EnabledChanged(object sender, EventArgs e)
        {
            if ((Int16)loggedInUser.OfferDelete == 0)
                buttonOfferDelete.Enabled = false;
        }

        /// <summary>
        /// The order button is governed by the OfferSaveChanges right; it has no right of its own
        /// here.
        /// </summary>
        private void buttonOfferOrder_EnabledChanged(object sender, EventArgs e)
        {
            if ((Int16)loggedInUser.OfferSaveChanges == 0)
                buttonOfferOrder.Enabled = false;
        }
        #endregion

        #region TicketReference

        /// <summary>
        /// With a current main ticket, this copies the ticket's CustomerID into
        /// TicketReferenceForm.customerID, resets the form, fills its type and number boxes from
        /// the ticket's reference, sets currentAction to Action.TicketReference and shows the form.
        /// With no current ticket nothing happens.
        /// </summary>
        private void buttonTicketReferenceChange_Click(object sender, EventArgs e)
        {
            if (currentMainTicket != "")
            {
                ProcessStart();

                SqlConnection databaseConnection = new SqlConnection();
                databaseConnection = ConnectToDatabase(databaseConnection2);

                try
                {
                    SqlDataReader databaseReader;
                    SqlCommand databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;
                    string sql = "";

                    sql = "SELECT CustomerID FROM Ticket WHERE TicketID = @ticketID";
                    databaseCommand.CommandText = string.Format(sql, Name);
                    databaseCommand.Parameters.AddWithValue("@ticketID", currentMainTicket);
                    databaseConnection.Open();
                    databaseReader = databaseCommand.ExecuteReader();

                    if (databaseReader.HasRows)
                    {
                        databaseReader.Read();
                        // If the ticket row is missing, customerID keeps whatever value the form
                        // already had.
                        TicketReferenceForm.customerID = databaseReader["CustomerID"].ToString();
                    }
                }
                catch (SqlException dbException)
                {
                    SqlExceptionError(dbException);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                TicketReference ticketReferenceForm = TicketReferenceForm;
                ticketReferenceForm.ResetValues();
                GetTicketReferenceInfo(ticketReferenceForm.textBoxType, ticketReferenceForm.textBoxNumber);
                ProcessStop();
                currentAction = Action.TicketReference;
                MakeFormVisible(TicketReferenceForm);
            }
        }

        /// <summary>
        /// Shows what a ticket refers to. It reads the ticket's TableName and TableID, picks the
        /// column that holds that table's visible number, reads it from the row whose TableName +
        /// "ID" equals TableID, and writes the table's display name and that number into the two
        /// boxes. An empty table name or a TableID of "-1" clears both boxes. A table name not in
        /// the list below returns and leaves the boxes unchanged.
        /// </summary>
        private void GetTicketReferenceInfo(TextBox textBoxType, TextBox textBoxNumber)
        {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string tableName;
            string retValString1;
            string retValString2;
            string retValString3;

            try
            {
                SqlDataReader databaseReader;
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                string sql = "";

                sql = "SELECT TableName,TableID FROM Ticket WHERE TicketID = @ticketID";
                databaseCommand.CommandText = string.Format(sql, Name);
                databaseCommand.Parameters.AddWithValue("@ticketID", currentMainTicket);
                databaseConnection.Open();
                databaseReader = databaseCommand.ExecuteReader();

                if (databaseReader.HasRows)
                {
                    databaseReader.Read();
                    tableName = databaseReader["TableName"].ToString();
                    retValString2 = databaseReader["TableID"].ToString();
                }
                else
                {
                    tableName = "";
                    retValString2 = "";
                }
            }
            catch (SqlException dbException)
            {
                SqlExceptionError(dbException);
                // On a database error the boxes are left as they were.
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            // retValString1 is used below as the empty value to compare the table name against.
            // retValString3 starts out empty, so when the referenced row is missing the number box
            // is cleared while the type box still gets the table's name.
            retValString1 = "";
            retValString3 = retValString1;

            if (tableName != retValString1 && retValString2 != "-1")
            {
                string colName;
                // Maps each known table to its number column. For example, "Bill" gives "SELECT
                // BillNumber FROM Bill WHERE BillID = @tableID", and "Payment" gives "SELECT
                // PaymentID FROM Payment WHERE PaymentID = @tableID".
                if (tableName == "Bill" || tableName == "CreditBill")
                    colName = "BillNumber";
                else if (tableName == "OrderFee" || tableName == "OrderAgreement" || tableName == "OrderService")
                    colName = "OrderNumber";
                else if (tableName == "BillRemind" || tableName == "Offer" || tableName == "DocumentCustomer" ||
                         tableName == "DocumentCancel" || tableName == "DocumentAgreement" || tableName == "Ticket")
                    colName = "Number";
                else if (tableName == "Payment")
                    colName = "PaymentID";
                else
                    return;

                try
                {
                    SqlDataReader databaseReader2;
                    SqlCommand databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;
                    string sql = "";

                    // Table and column names cannot be SQL parameters, so they are concatenated
                    // into the text. They can only be the names listed above, because any other
                    // name has already returned.
                    sql = "SELECT " + colName + " FROM " + tableName + " WHERE " + tableName
                          + "ID = @tableID";

                    databaseCommand.CommandText = string.Format(sql, Name);
                    databaseCommand.Parameters.AddWithValue("@tableID", retValString2);

                    databaseConnection.Open();
                    databaseReader2 = databaseCommand.ExecuteReader();

                    if (databaseReader2.HasRows)
                    {
                        databaseReader2.Read();
                        retValString3 = databaseReader2[colName].ToString();
                    }
                }
                catch (SqlException dbException)
                {
                    SqlExceptionError(dbException);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                // The type box shows the name that GetNameForDatabaseTable returns for the table,
                // not the raw table name.
                textBoxType.Text = GetNameForDatabaseTable(tableName);
                textBoxNumber.Text = retValString3;
            }
            else
            {
                textBoxType.Text = "";
                textBoxNumber.Text = "";
            }
        }
        #endregion
    }
}
