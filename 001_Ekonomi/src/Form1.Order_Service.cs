/*
 * Runs the order-service part of the form. It recalculates agreement prices from the agreement
 * inputs, fills the service number and name combo boxes from active TemplateService rows, and
 * looks up a chosen service to fill its unit, currency, VAT and five cached prices. It also saves
 * a new order service in a fixed order: check the customer, pick an order number, find the service
 * ID, ask about an open offer, insert the OrderService row, insert a matching negative Stock row,
 * then refresh the lists. Each database step opens and closes its own use of one connection. The
 * shared flag boolChangeText decides whether edited fields are coloured as changed or as saved.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

#endregion

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Recomputes the agreement totals from the price, amount, discount and billing-interval
        /// inputs and writes them as formatted prices into the total, monthly, period and
        /// monthly-price boxes. If any input fails to convert, the catch swallows the exception.
        /// Because every conversion happens before the first box is written, the output boxes then
        /// keep their previous values.
        /// </summary>
        private void UpdateAgreementPrice()
        {
            try
            {
                //Variablesdeclaration
                double discount;
                double agreementPrice;
                double agreementAmount;

                //Calculate and set variables
                try
                {
                    agreementPrice = Convert.ToDouble(textBoxOrderAgreementPrice.Text);
                    agreementAmount = Convert.ToDouble(comboBoxOrderAgreementAmount.Text);
                    discount = 0;

                    // An empty discount means no discount. A typed discount is clamped to 0–100 so
                    // the multiplier 100 - discount stays between 0 and 100 percent. For example,
                    // 120 becomes 100 and gives a total of zero.
                    if (string.IsNullOrEmpty(comboBoxOrderAgreementDiscount.Text))
                        discount = 0;
                    else
                    {
                        discount = Convert.ToDouble(comboBoxOrderAgreementDiscount.Text);
                        if (discount > 100) discount = 100;
                        else if (discount < 0) discount = 0;
                    }

                    // Negative price or amount are treated as zero, so no output can turn
                    // negative.
                    if (agreementPrice < 0) agreementPrice = 0;
                    if (agreementAmount < 0) agreementAmount = 0;

                    // billIntervall is used as a number of months: each period value is a yearly
                    // figure scaled by billIntervall / 12.
                    double billIntervall = Convert.ToDouble(comboBoxOrderAgreementBillIntervall.Text);
                    double discount2 = 100d - discount;

                    // Worked example: price 1200, amount 2, discount 10, interval 3. Then
                    // discount2 = 90 and totalPrice = 2 * 1200 * 90 * 0.01 = 2160, and the monthly
                    // total is 2160 / 12 = 180.
                    double totalPrice = agreementAmount * agreementPrice * discount2 * 0.01;
                    // The same example gives periodPrice = 3 * 1200 / 12 * 0.9 = 270, which is the
                    // price for one unit over one billing period.
                    double periodPrice = billIntervall * agreementPrice / 12d * discount2 * 0.01;
                    // The same example gives periodTotalPrice = 2160 * 3 / 12 = 540, the total for
                    // all units over one billing period.
                    double periodTotalPrice = totalPrice * billIntervall / 12d;

                    #region Set texboxes text   
                    textBoxOrderAgreementTotalPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, totalPrice.ToString(), false, false);
                    textBoxOrderAgreementMonthlyTotalPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, (totalPrice / 12d).ToString(), false, false);

                    textBoxOrderAgreementPeriodPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, periodPrice.ToString(), false, false);
                    textBoxOrderAgreementPeriodTotalPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, periodTotalPrice.ToString(), false, false);

                    // While the user is typing in the monthly price box it is left alone, so the
                    // recalculation does not overwrite the text being edited. Otherwise it shows
                    // the yearly price divided by 12, which is 100 in the example.
                    if (!textBoxOrderAgreementMonthlyPrice.Focused)
                        textBoxOrderAgreementMonthlyPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, (agreementPrice / 12d).ToString(), false, false);
                    #endregion
                }
                catch (System.Exception) { }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds both service combo boxes from active TemplateService rows while keeping
        /// whatever text the user had. On a SQL error it reports the error and returns with the
        /// lists left holding only the empty entry.
        /// </summary>
        private void LoadTemplateServiceIntoComboBox()
        {
            // The current texts are saved before Items.Clear, because clearing the items can also
            // reset the displayed text. They are restored at the end.
            string selectedNumber = comboBoxOrderServiceNumber.Text;
            string selectedName = comboBoxOrderServiceName.Text;

            comboBoxOrderServiceNumber.Items.Clear();
            comboBoxOrderServiceName.Items.Clear();

            // An empty first entry lets the user pick "no service". Sorting keeps it first, since
            // the empty string sorts before any other text.
            comboBoxOrderServiceNumber.Items.Add(""); // Add empty to list
            comboBoxOrderServiceName.Items.Add("");



            // Numbers and names are collected into lists first and added with AddRange after the
            // connection is closed, so the combo boxes are updated in one step per box.
            List<string> numberList = new List<string>();
            List<string> nameList = new List<string>();

            SqlDataReader rdr;
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                string query = "";
                query = @"SELECT Number,Name FROM TemplateService WHERE Active = 'True'";

                cmd.CommandText = string.Format(query, this.Name);
                con.Open();
                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        numberList.Add(rdr["Number"].ToString());
                        nameList.Add(rdr["Name"].ToString());
                    }
                }

            }
            catch (System.Data.SqlClient.SqlException sqlEx) { SqlExceptionError(sqlEx); return; }
            finally
            {
                // Closing in finally releases the connection whether the read succeeded or a
                // SqlException was caught.
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }

            comboBoxOrderServiceNumber.Items.AddRange(numberList.ToArray());
            comboBoxOrderServiceName.Items.AddRange(nameList.ToArray());

            // Each box is sorted on its own, so after sorting, the item at a given index in the
            // number box does not in general belong with the same index in the name box. Pairing
            // is done by lookup, not by index.
            comboBoxOrderServiceNumber.Sorted = true;
            comboBoxOrderServiceName.Sorted = true;

            comboBoxOrderServiceNumber.Text = selectedNumber;// Set back to previously selected
            comboBoxOrderServiceName.Text = selectedName;
        }

        /// <summary>
        /// Resets the service selection: both add/change buttons are disabled, both combo texts are
        /// emptied, the price is shown as a formatted zero with no currency, and the five cached
        /// template prices are cleared so no old price can be applied to the next service.
        /// </summary>
        private void ClearOrderServiceComboBoxes()
        {
            buttonOrderServiceAdd.Enabled = false;
            buttonOrderServiceChange.Enabled = false;
            comboBoxOrderServiceNumber.Text = "";
            comboBoxOrderServiceName.Text = "";
            textBoxOrderServicePrice.Text = ConvertToPrice("", "0", false, false);
            selectedOrderServicePrice1 = "";
            selectedOrderServicePrice2 = "";
            selectedOrderServicePrice3 = "";
            selectedOrderServicePrice4 = "";
            selectedOrderServicePrice5 = "";
            return;

        }

        /// <summary>
        /// Loads one TemplateService row into the order-service fields. With a non-empty id it
        /// looks up by TemplateServiceID. With an empty id it looks up by whichever combo box has
        /// focus: number if the number box is focused, otherwise name. An empty focused box clears
        /// the selection instead. If neither box has focus, an error box is shown and nothing is
        /// loaded.
        /// </summary>
        private void UpdateTemplateServiceComboBoxes(string id)
        {
            bool valueIsCorrect = true;
            string sqlWhereStatement;
            string sqlWhereValue;

            if (string.IsNullOrEmpty(id)) // Get by number or description
            {
                if (comboBoxOrderServiceNumber.Focused == valueIsCorrect)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderServiceNumber.Text))
                    {
                        ClearOrderServiceComboBoxes();
                        return;
                    }
                    // Only the column name is built into the SQL text; the value the user typed
                    // always travels as the @whereValue parameter.
                    sqlWhereStatement = "Number = @whereValue";
                    sqlWhereValue = comboBoxOrderServiceNumber.Text;
                }
                else if (comboBoxOrderServiceName.Focused == valueIsCorrect)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderServiceName.Text))
                    {
                        ClearOrderServiceComboBoxes();
                        return;
                    }
                    sqlWhereStatement = "Name = @whereValue";
                    sqlWhereValue = comboBoxOrderServiceName.Text;
                }

                else
                {
                    // Lookups with an empty id depend on focus. They work when called from a combo
                    // box's own event, but not when focus has already moved elsewhere.
                    MessageBox.Show(@"Can't continue since no comboBox is focused.", @"Error", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                    return;
                }
            }
            else // Get by ID
            {
                sqlWhereStatement = "TemplateServiceID = @whereValue";
                sqlWhereValue = id;
            }

            SqlDataReader rdr;
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                string query = "";
                // The WHERE clause is one of the three fixed strings chosen above, so the query
                // text has a fixed form. If several rows match, the loop applies each in turn and
                // the last row's values remain.
                query = @"SELECT Number,Name,Unit,Currency,VatText,Price1,Price2,Price3,Price4,Price5,Description,Supplier FROM TemplateService WHERE " + sqlWhereStatement + "";
                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@whereValue", sqlWhereValue);
                con.Open();
                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        // The focused box keeps the user's own text and only the other box is
                        // filled in. When neither is focused (lookup by id), both are set from the
                        // row.
                        if (comboBoxOrderServiceNumber.Focused == valueIsCorrect)
                            comboBoxOrderServiceName.Text = rdr["Name"].ToString();
                        else if (comboBoxOrderServiceName.Focused == valueIsCorrect)
                            comboBoxOrderServiceNumber.Text = rdr["Number"].ToString();
                        else
                        {
                            comboBoxOrderServiceName.Text = rdr["Name"].ToString();
                            comboBoxOrderServiceNumber.Text = rdr["Number"].ToString();
                        }

                        // boolChangeText is turned off while fields are filled from the template.
                        // ValidateTextBoxChange and ValidateComboBoxChange then colour them as
                        // saved, not changed. It is turned back on after UpdateTemplatePrice so
                        // that later user edits show as changed.
                        boolChangeText = false;
                        textBoxOrderServiceUnit.Text = rdr["Unit"].ToString();
                        textBoxOrderServiceCurrency.Text = rdr["Currency"].ToString();
                        textBoxOrderServiceVat.Text = rdr["VatText"].ToString();

                        // The five prices are cached as raw strings from the row.
                        // UpdateTemplatePrice runs below, after all five are set.
                        selectedOrderServicePrice1 = rdr["Price1"].ToString();
                        selectedOrderServicePrice2 = rdr["Price2"].ToString();
                        selectedOrderServicePrice3 = rdr["Price3"].ToString();
                        selectedOrderServicePrice4 = rdr["Price4"].ToString();
                        selectedOrderServicePrice5 = rdr["Price5"].ToString();

                        // Description and supplier are overwritten only when currentOrderService
                        // is empty or the field is blank, so text already entered for a current
                        // order service is kept.
                        if (currentOrderService == "" || textBoxOrderServiceDescription.Text.Trim() == "")
                            textBoxOrderServiceDescription.Text = rdr["Description"].ToString();
                        if (currentOrderService == "" || comboBoxOrderServiceSupplier.Text.Trim() == "")
                            comboBoxOrderServiceSupplier.Text = rdr["Supplier"].ToString();

                        UpdateTemplatePrice();

                        boolChangeText = true;
                    }
                }

            }
            catch (System.Data.SqlClient.SqlException sqlEx) { SqlExceptionError(sqlEx); return; }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
        }

        /// <summary>
        /// After a drop-down closes, the focused combo box still holds the chosen text. The lookup
        /// therefore runs with an empty id, which selects by focus. OrderServiceComboBoxesChanged
        /// runs after the fields have been filled.
        /// </summary>
        private void UpdateTemplateServiceComboBoxes_DropDownClosed(object sender, EventArgs e)
        {
            UpdateTemplateServiceComboBoxes("");
            OrderServiceComboBoxesChanged();
        }

        /// <summary>
        /// Saves the form's order service as a new OrderService row plus a negative Stock row. Any
        /// step that hits a SqlException reports it and returns, so later steps do not run. A
        /// cancelled offer prompt also returns before anything is inserted.
        /// </summary>
        private void OrderServiceSaveNew()
        {
            // The customer number is trimmed and single quotes are doubled before being placed
            // inside the quoted WHERE value, so a quote in the number cannot end the string
            // literal.
            string customerID = GetCustomerID("CustomerNumber = '" + comboBoxOrderServiceCustomerNumber.Text.Trim().Replace("'", "''") + "'");
            // An empty customer ID means no customer matched. The message is chosen by
            // selectedLanguage, with Swedish used for any other code, and the save stops before
            // any order number is reserved.
            if (customerID == "")
            {
                string boxText = "";
                if (selectedLanguage == "en")
                    boxText = @"The customer number specified is incorrect.";
                else if (selectedLanguage == "no")
                    boxText = @"Det oppgitte kundenummeret er feil.";
                else if (selectedLanguage == "de")
                    boxText = @"Det angivne kundenummer er forkert.";
                else if (selectedLanguage == "fi")
                    boxText = @"Määritetty asiakasnumero on virheellinen.";
                else
                    boxText = @"Kundnumret som angetts är inte korrekt.";

                MessageBox.Show(boxText, GetMessageTitle(boxText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Auto generate order number (if more than one thread is communicating the same time there is a risk that two order numbers may be set the same)
            long orderNumber;
            // With shared numbering, the new number continues from the highest order number across
            // agreements, services and fees. Example: highest values 1005, 1010 and 998 with
            // increment 1 give 1011. If that is below minimumOrderNumber, the minimum is used
            // instead, for example 1 becomes the minimum when all tables are empty.
            if (!separateOrderNumber)
            {
                long highestAgreementOrderNumber = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false));
                long highestServiceOrderNumber = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false));
                long highestFeeOrderNumber = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));

                orderNumber = highestAgreementOrderNumber;
                if (orderNumber < highestServiceOrderNumber) orderNumber = highestServiceOrderNumber;
                if (orderNumber < highestFeeOrderNumber) orderNumber = highestFeeOrderNumber;

                orderNumber += increamentOrderNumber;
                if (orderNumber < minimumOrderNumber) orderNumber = minimumOrderNumber;
            }
            else // Increase order number by 'increament' only in relation to previous orders of the same type.
            {
                // With separate numbering only OrderService numbers count. For example, latest 40
                // plus increment 1 gives 41, still raised to minimumOrderNumber if lower.
                orderNumber = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false));
                orderNumber += increamentOrderNumber;
                if (orderNumber < minimumOrderNumber) orderNumber = minimumOrderNumber;
            }

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            string serviceID = "";

            #region Get service id
            // ProcessStart is paired with ProcessStop. The offer prompt below stops it while the
            // dialog is open and starts it again afterwards, and the end of the method stops it.
            ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                string query2 = "";
                // The service ID is looked up by the number in the combo box. If nothing matches,
                // serviceID stays empty and that empty value is what gets inserted. If several
                // rows match, the last one read wins.
                query2 = @"SELECT TemplateServiceID FROM TemplateService WHERE Number = @number";

                cmd.CommandText = string.Format(query2, this.Name);
                cmd.Parameters.AddWithValue("@number", comboBoxOrderServiceNumber.Text);
                con.Open();
                SqlDataReader rdr2 = cmd.ExecuteReader();

                if (rdr2.HasRows)
                    while (rdr2.Read())
                        serviceID = rdr2["TemplateServiceID"].ToString();
            }
            catch (System.Data.SqlClient.SqlException sqlEx) { SqlExceptionError(sqlEx); return; }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            #endregion
            #region Check if offer is to be sent
            // "-1" and false are the values stored when no offer applies, including when the user
            // answers No.
            string offerID = "-1";
            bool isOffer = false;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                string query3 = "";
                // Only the first open offer returned for the customer is offered. Open means
                // active, not finalised, not terminated and not accepted.
                query3 = @"SELECT OfferID,Number FROM Offer WHERE Active = 'True' AND Finalised = 'False' AND Terminated = 'False' AND Accepted = 'False' AND CustomerID = @customerID";

                cmd.CommandText = string.Format(query3, this.Name);
                cmd.Parameters.AddWithValue("@customerID", customerID);
                con.Open();
                SqlDataReader rdr3 = cmd.ExecuteReader();

                if (rdr3.HasRows)
                {
                    rdr3.Read();

                    // The busy state is stopped before the modal dialog so the user can answer it,
                    // and started again once an answer is given.
                    ProcessStop();
                    string boxText2 = "";
                    if (selectedLanguage == "en")
                        boxText2 = @"Add order / quotation number " + rdr3["Number"].ToString() + @"?";
                    else if (selectedLanguage == "no")
                        boxText2 = @"Legg til ordre- / tilbudsnummer " + rdr3["Number"].ToString() + @"?";
                    else if (selectedLanguage == "de")
                        boxText2 = @"Tilføj ordre- / tilbudsnummer " + rdr3["Number"].ToString() + @"?";
                    else if (selectedLanguage == "fi")
                        boxText2 = @"Lisää järjestys- / noteerausnumero " + rdr3["Number"].ToString() + @"?";
                    else
                        boxText2 = @"Lägg till order- / offertnummer " + rdr3["Number"].ToString() + @"?";

                    DialogResult result = DialogResult.None;
                    result = MessageBox.Show(this, boxText2, GetMessageTitle(boxText2), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    // Cancel aborts the whole save and nothing has been inserted yet. Yes links
                    // the new order to the offer. No saves it without an offer. Each choice
                    // updates the offer button text to match.
                    if (result == DialogResult.Cancel)
                    {
                        UpdateButtonOfferText(buttonOrderServiceOffer, false);
                        return;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        isOffer = true;
                        offerID = rdr3["OfferID"].ToString();
                        UpdateButtonOfferText(buttonOrderServiceOffer, true);
                    }
                    else
                        UpdateButtonOfferText(buttonOrderServiceOffer, false);

                    ProcessStart();
                }
                else
                    UpdateButtonOfferText(buttonOrderServiceOffer, false);
            }
            catch (System.Data.SqlClient.SqlException sqlEx) { SqlExceptionError(sqlEx); return; }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            #endregion

            #region Add to database
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                string query = "";
                DateTime dateTimeNow = DateTime.Now;
                DateTime dateModified = DateTime.Now;
                // All twelve BillJan–BillDec flags start as 'True' for a new order service. The
                // trailing select @@identity returns the new row's ID in the same batch, and that
                // ID becomes currentOrderService.
                query = @"INSERT INTO [OrderService] ([Active],[CustomerID],[Offer],[OfferID],[YourReference],[OrderNumber],[TemplateServiceID],[Amount],[OurReference],[Price],[Discount],[OrderDate],[BillDate],[Billed],[BillJan],[BillFeb],[BillMar],[BillApr],[BillMay],[BillJun],[BillJul],[BillAug],[BillSep],[BillOct],[BillNov],[BillDec],[Terminated],[Description],[Campaign],[Supplier],[AgreementReference],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @customerID, @offer, @offerID, @yourReference, @orderNumber, @templateServiceID, @amount, @ourReference, @price, @discount, @orderDate, @billDate, @billed, 'True', 'True', 'True', 'True', 'True', 'True', 'True', 'True', 'True', 'True', 'True', 'True', @terminated, @description, @campaign, @supplier, @agreementReference, @other, @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo";

                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@customerID", customerID);
                cmd.Parameters.AddWithValue("@offer", isOffer.ToString());
                cmd.Parameters.AddWithValue("@offerID", offerID);
                cmd.Parameters.AddWithValue("@yourReference", comboBoxOrderServiceYourReference.Text);
                cmd.Parameters.AddWithValue("@orderNumber", orderNumber.ToString());
                cmd.Parameters.AddWithValue("@templateServiceID", serviceID);
                // Commas in amount, price and discount are turned into dots, so a value typed with
                // a decimal comma, like "2,5", is sent as "2.5".
                cmd.Parameters.AddWithValue("@amount", comboBoxOrderServiceAmount.Text.Replace(',', '.'));
                cmd.Parameters.AddWithValue("@ourReference", comboBoxOrderServiceOurReference.Text);
                cmd.Parameters.AddWithValue("@price", textBoxOrderServicePrice.Text.Replace(',', '.'));
                cmd.Parameters.AddWithValue("@discount", comboBoxOrderServiceDiscount.Text.Replace(',', '.'));
                cmd.Parameters.AddWithValue("@orderDate", ConvertToSqlDate(dateTimePickerOrderServiceOrderDate.Value));
                cmd.Parameters.AddWithValue("@billDate", ConvertToSqlDate(dateTimePickerOrderServiceBillDate.Value));
                cmd.Parameters.AddWithValue("@billed", checkBoxOrderServiceBilled.Checked.ToString());
                cmd.Parameters.AddWithValue("@terminated", checkBoxOrderServiceTerminated.Checked.ToString());
                cmd.Parameters.AddWithValue("@description", textBoxOrderServiceDescription.Text);
                cmd.Parameters.AddWithValue("@campaign", comboBoxOrderServiceCampaign.Text);
                cmd.Parameters.AddWithValue("@supplier", comboBoxOrderServiceSupplier.Text);
                cmd.Parameters.AddWithValue("@agreementReference", textBoxOrderServiceReference.Text);
                cmd.Parameters.AddWithValue("@other", textBoxOrderServiceOther.Text);
                cmd.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTimeNow));
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateModified));
                cmd.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                cmd.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                con.Open();
                SqlDataReader rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    rdr.Read();
                    currentOrderService = rdr["IdentityNo"].ToString();
                }
                // The connection is closed inside try so the next region can reopen it. The
                // finally close only acts if an exception left it open.
                con.Close();
            }
            catch (System.Data.SqlClient.SqlException sqlEx) { SqlExceptionError(sqlEx); return; }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }
            #endregion

            #region Add Stock

            string stockID;
            try
            {
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = con;
                cmd2.CommandType = CommandType.Text;

                DateTime dateTimeNow = DateTime.Now;
                DateTime dateModified = DateTime.Now;
                string query2 = "";
                // Stock quantity is the ordered amount negated, so ordering 3 records -3, a
                // withdrawal from stock. It is linked to the new order through
                // currentOrderService.
                double quantity = -ConvertPriceFromStringToDouble(comboBoxOrderServiceAmount.Text);

                query2 = @"INSERT INTO [Stock] ([Active],[TemplateServiceID],[OrderServiceID],[Date],[Quantity],[Supplier],[Description],[Terminated],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @templateServiceID, @orderServiceID, @date, @quantity, @supplier, @description, @terminated, '', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo";

                cmd2.CommandText = string.Format(query2, this.Name);
                cmd2.Parameters.AddWithValue("@templateServiceID", serviceID);
                cmd2.Parameters.AddWithValue("@orderServiceID", currentOrderService);
                cmd2.Parameters.AddWithValue("@date", ConvertToSqlDate(dateTimePickerOrderServiceOrderDate.Value));
                cmd2.Parameters.AddWithValue("@quantity", quantity.ToString().Replace(',', '.'));
                cmd2.Parameters.AddWithValue("@supplier", comboBoxOrderServiceSupplier.Text);
                cmd2.Parameters.AddWithValue("@description", textBoxOrderServiceDescription.Text);
                cmd2.Parameters.AddWithValue("@terminated", checkBoxOrderServiceTerminated.Checked.ToString());
                cmd2.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTimeNow));
                cmd2.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateModified));
                cmd2.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                cmd2.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                con.Open();
                SqlDataReader rdr2 = cmd2.ExecuteReader();

                stockID = "";
                if (rdr2.HasRows)
                {
                    rdr2.Read();
                    stockID = rdr2["IdentityNo"].ToString();
                }

                // The new stock row is added to the visible stock list only when the ordered
                // service is the one currently shown there. Its comment marks it as an order or an
                // offer, in upper case.
                if (serviceID == currentStockTemplateService)
                {
                    string comment = "";
                    if (!isOffer)
                        comment = strStandard_Order;
                    else
                        comment = strStandard_Offer;

                    StockAddItem(true, stockID, dateTimePickerOrderServiceOrderDate.Value.ToShortDateString(), ConvertToPrice("#Q", quantity.ToString(), false, false), comment.ToUpper(), comboBoxOrderServiceSupplier.Text, textBoxOrderServiceDescription.Text);
                }

            }
            catch (System.Data.SqlClient.SqlException sqlEx) { SqlExceptionError(sqlEx); return; }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }

            // If the stock template on screen is the ordered service, it is refreshed so its
            // totals include the new withdrawal. The template list entry for this service is
            // refreshed in any case.
            if (textBoxStockTemplateNumber.Text == comboBoxOrderServiceNumber.Text) // If stock service
                UpdateCurrentStockTemplate(false);
            TemplateServiceListUpdateCurrentList(comboBoxOrderServiceNumber.Text, listViewStockTemplate);

            #endregion

            // These UI updates run only after both inserts succeeded: show the generated number,
            // recompute the total, and append the row to the order-service list.
            textBoxOrderServiceOrderNumber.Text = orderNumber.ToString();
            UpdateTotalPrice(textBoxOrderServiceCurrency.Text, textBoxOrderServicePrice.Text, comboBoxOrderServiceAmount.Text, comboBoxOrderServiceDiscount.Text, textBoxOrderServiceTotalPrice);
            DateTime date = dateTimePickerOrderServiceOrderDate.Value;

            long longOrderNumber = orderNumber;
            OrderServiceAddItem(longOrderNumber.ToString(), date.ToString(), comboBoxOrderServiceCustomerNumber.Text, comboBoxOrderServiceCustomerName.Text, comboBoxOrderServiceNumber.Text, comboBoxOrderServiceName.Text, comboBoxOrderServiceAmount.Text, textBoxOrderServicePrice.Text, textBoxOrderServiceTotalPrice.Text);

            // The log entry uses currentOrderService, which by now holds the identity returned by
            // the insert.
            InsertLogEntry(SqlTransactionType.Insert, "OrderService", currentOrderService);

            // If the order was linked to the offer currently open on the form, that offer is
            // reloaded so it shows the new post.
            if (offerID == currentOffer) LoadOfferPost(currentOffer);

            OrderServiceSaved();

            ProcessStop();
        }

        private void buttonOrderServiceAdd_Click(object sender, EventArgs e)
        {
            OrderServiceSaveNew();
        }

        /// <summary>
        /// A text box is coloured as changed when forceChange is set, or when boolChangeText is on
        /// and the box has focus. Otherwise it is coloured as saved, which is what happens while
        /// template values are being filled in.
        /// </summary>
        private void ValidateTextBoxChange(TextBox textBoxName, bool forceChange)
        {
            if (boolChangeText == true && textBoxName.Focused == true || forceChange == true)
                textBoxName.ForeColor = colorChangedText;
            else
                textBoxName.ForeColor = colorSavedText;
            SetControlToolTip(textBoxName);
        }
        private void ValidateTextBoxChange(TextBox textBoxName)
        {
            ValidateTextBoxChange(textBoxName, false);
        }

        /// <summary>
        /// Unlike the text-box version, focus is not checked here: only boolChangeText decides
        /// between the changed and saved colours.
        /// </summary>
        private void ValidateComboBoxChange(ComboBox comboBoxName)
        {
            SetControlToolTip(comboBoxName);

            if (boolChangeText != true)
                comboBoxName.ForeColor = colorSavedText;
            else if (boolChangeText == true)
                comboBoxName.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Appends one row to the order-service list. The date is re-rendered as a short date. Text
        /// that Convert.ToDateTime cannot parse is shown as "Wrong format" instead of failing.
        /// Price and total are formatted with the currency currently shown in the service currency
        /// box.
        /// </summary>
        private void OrderServiceAddItem(string orderNumber, string date, string customerNumber, string customerName, string number, string name, string amount, string price, string totalPrice)
        {
            try
            {
                DateTime selectedDate = Convert.ToDateTime(date);
                date = Convert.ToString(selectedDate.ToShortDateString());
            }
            catch (Exception)
            {
                date = @"Wrong format";
            }

            ListViewItem item = new System.Windows.Forms.ListViewItem();
            item.Text = orderNumber;
            item.SubItems.Add(date);
            item.SubItems.Add(customerNumber);
            item.SubItems.Add(customerName);
            item.SubItems.Add(number);
            item.SubItems.Add(name);
            item.SubItems.Add(amount);
            item.SubItems.Add(ConvertToPrice(textBoxOrderServiceCurrency.Text, price, false, false));
            item.SubItems.Add(ConvertToPrice(textBoxOrderServiceCurrency.Text, totalPrice, false, false));
            listViewOrderService.Items.Add(item);

            using (IDisposable disposableListViewItem = item as IDisposable)
            {
                if (disposableListViewItem != null)
                {
                    disposableListViewItem.Dispose();
                }
            }
        }

        /// <summary>
        /// Refills the order-service list from active order services joined to their customer and
        /// template service. sqlString is appended directly after the fixed conditions, so it must
        /// be empty or begin with a space and a connector such as " AND ...".
        /// </summary>
        private void OrderServiceListUpdate(string sqlString, string customerGroup)
        {
            ProcessStart();
            listViewOrderService.Items.Clear();

            string CustomerGroupName = "";
            string CustomerGroupSearchString = "";
            // A non-empty customerGroup adds the group tables to the FROM list and limits rows to
            // customers with an active post in that group. The group name itself is passed as the
            // @customerGroup parameter.
            if (customerGroup != "")
            {
                CustomerGroupName = ",CustomerGroup, CustomerGroupPost ";
                CustomerGroupSearchString = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @customerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
            }

            string strOrderResult = "";
            // With sqlOrderResults empty, no ORDER BY is added and rows come back in whatever
            // order the server returns them.
            if (sqlOrderResults != "")
                strOrderResult = " ORDER BY OrderService.OrderNumber " + sqlOrderResults;

            #region Update
            SqlDataReader rdr;
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                string query = "";
                // strSqlRowMaxOrder is inserted straight after SELECT, in front of the column
                // list.
                query = @"SELECT " + strSqlRowMaxOrder + "OrderService.Active,OrderService.CustomerID,OrderService.OrderNumber,OrderService.TemplateServiceID,OrderService.Amount,OrderService.Price,OrderService.Discount,OrderService.OrderDate,Customer.CustomerNumber,Customer.Name,TemplateService.Number,TemplateService.Name AS 'TemplateServiceName' FROM OrderService, Customer, TemplateService " + CustomerGroupName + "WHERE Customer.CustomerID = OrderService.CustomerID AND TemplateService.TemplateServiceID = OrderService.TemplateServiceID AND OrderService.Active = 'True'" + CustomerGroupSearchString + sqlString + strOrderResult;

                cmd.CommandText = string.Format(query, this.Name);
                if (customerGroup != "")
                    cmd.Parameters.AddWithValue("@customerGroup", customerGroup);
                con.Open();
                rdr = cmd.ExecuteReader();

                if (rdr.HasRows)
                {
                    while (rdr.Read())
                    {
                        // The row total is amount * price * (100 - discount) / 100. For example,
                        // amount 4, price 50 and discount 25 give 4 * 50 * 0.75 = 150, and that is
                        // passed to OrderServiceAddItem as the total.
                        double discountValue = (100d - Convert.ToDouble(rdr["Discount"].ToString())) / 100d;
                        double sum = Convert.ToSingle(rdr["Price"].ToString());

                        OrderServiceAddItem(rdr["OrderNumber"].ToString(), rdr["OrderDate"].ToString(), rdr["CustomerNumber"].ToString(), rdr["Name"].ToString(), rdr["Number"].ToString(), rdr["TemplateServiceName"].ToString(), rdr["Amount"].ToString(), rdr["Price"].ToString(), Convert.ToString((Convert.ToDouble(rdr["Amount"].ToString()) * sum) * discountValue));
                    }
                }


            }
            catch (System.Data.SqlClient.SqlException sqlEx) { SqlExceptionError(sqlEx); return; }
            finally
            {
                if (con.State != ConnectionState.Closed)
                    con.Close();
            }

            // The multi-row read is logged with "-1" as the ID, since no single row applies. Then
            // the busy state ends and the results display is refreshed.
            InsertLogEntry(SqlTransactionType.MultiSelect, "OrderService", "-1");
            ProcessStop();
            UpdateResultsInListView(listViewOrderService);
            #endregion
        }
        private void OrderServiceListUpdate(string sqlString) { OrderServiceListUpdate(sqlString, ""); }

        /// <summary>
        /// Activating an item loads the first selected order service, with the busy state shown
        /// around the load.
        /// </summary>
        private void listViewOrderService_ItemActivate(object sender, System.EventArgs e)
        {
            ProcessStart();
            SelectOrderService(listViewOrderService);
            ProcessStop();
        }

        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, clear) act on it.
        private void listViewOrderService_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.OrderService;
            if (e.Button == MouseButtons.Right)
            {
                // The mouse position is relative to the list, so it is converted to screen
                // coordinates before the menu is shown.
                ShowContextMenu(listViewOrderService, listViewOrderService.PointToScreen(e.Location), true);
            }
        }

        /// <summary>
        /// The add button is disabled first, because a stored order service is being loaded and
        /// should not be saved again as new. Only the first selected item is loaded, matched by its
        /// order number, with single quotes doubled inside the quoted value.
        /// </summary>
        private void SelectOrderService(ListView listView)
        {
            bool valueIsCorrect = true;
            buttonOrderServiceAdd.Enabled = false;

            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i].Selected == valueIsCorrect)
                {
                    LoadSelectedOrderService("OrderService.OrderNumber = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                    return;
                }
            }
            return;
        }

    }
}
