/*
 * Shows and saves order and payment data for a Windows Forms screen, talking to SQL Server through
 * connections from ConnectToDatabase. Two refresh methods re-read one ListView row per order
 * number and rewrite its date, customer, template, amount and price columns. The agreement search
 * handler turns checked filters into a SQL fragment and passes it to OrderAgreementListUpdate.
 * Saving a payment inserts a row, reads back its identity into currentPayment, adds it to
 * listViewPayment, logs the insert and may refresh the open bill. The suggest feature splits the
 * payment reference into tokens and lists bills whose number, OCR, customer number, organisation
 * number or name contains any token.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Refreshes rows of an agreement order list from the database, matching each row by the
        /// order number in its first column. With strCheck empty every row is re-read; otherwise
        /// only rows whose text equals strCheck are re-read. Each row must already have at least
        /// nine subitems, because columns 0 to 8 are overwritten by index.
        /// </summary>
        private void OrderAgreementListUpdateCurrentList(string strCheck, ListView listView)
        {
            // The guard reads the intUpdateCurrentListMax field: it passes when a single order is
            // named, when the field is zero or less, or when the field is at least the current row
            // count. When strCheck is empty and the field lies strictly between zero and the row
            // count, nothing is refreshed.
            if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
            {
                {
                    // This local shares its name with the field tested above and hides it inside
                    // this block, so the loop always runs over every current row.
                    int intUpdateCurrentListMax = listView.Items.Count;

                    SqlConnection MyConnection = new SqlConnection();
                    // One connection object is reused for every row; it is opened inside the try
                    // block and closed in finally, so each row opens and closes it again.
                    MyConnection = ConnectToDatabase(databaseConnection2);
                    for (int intCounter = 0; intCounter < intUpdateCurrentListMax; intCounter++)
                    {
                        // A blank strCheck matches every row, so the loop then issues one query
                        // per row.
                        if (strCheck == listView.Items[intCounter].Text || strCheck == "")
                        {
                            try
                            {
                                SqlCommand myCommand = new SqlCommand();
                                myCommand.Connection = MyConnection;
                                myCommand.CommandType = CommandType.Text;
                                string commandText = "";

                                commandText =
                                    "SELECT OrderAgreement.OrderNumber,OrderAgreement.Amount,OrderAgreement.Price,OrderAgreement.Discount,OrderAgreement.OrderDate,Customer.CustomerNumber,Customer.Name AS 'CustomerName',TemplateAgreement.Number,TemplateAgreement.Name AS 'TemplateAgreementName' FROM OrderAgreement, Customer, TemplateAgreement WHERE Customer.CustomerID = OrderAgreement.CustomerID AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.OrderNumber = @OrderNumber";
                                // The order number goes in as a parameter, so the row text is
                                // never spliced into the SQL string.
                                myCommand.Parameters.AddWithValue("@OrderNumber", listView.Items[intCounter].Text);

                                // The command text has no format placeholders, so string.Format
                                // leaves it unchanged.
                                myCommand.CommandText = string.Format(commandText, Name);
                                {
                                    MyConnection.Open();
                                }

                                SqlDataReader myReader = myCommand.ExecuteReader();
                                // If no active order with this number is found, the row keeps its
                                // old values and the loop moves on.
                                if (myReader.HasRows == true)
                                {
                                    myReader.Read();

                                    // Discount is read as a percentage and turned into a
                                    // multiplier: a discount of 25 gives (100 - 25) / 100 = 0.75.
                                    double currDiscount = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100;

                                    string strPrice = myReader["Price"].ToString();
                                    // Total price is amount times price times that multiplier; for
                                    // amount 4, price 100 and discount 25 this is 4 * 100 * 0.75 =
                                    // 300.
                                    string strTotalPrice = Convert.ToString(Convert.ToDouble(myReader["Amount"].ToString()) * Convert.ToDouble(myReader["Price"].ToString()) * currDiscount);

                                    listView.Items[intCounter].SubItems[0].Text = myReader["OrderNumber"].ToString();
                                    // The stored order date is parsed and shown in the short date
                                    // format of the current culture.
                                    DateTime dt = Convert.ToDateTime(myReader["OrderDate"].ToString());
                                    listView.Items[intCounter].SubItems[1].Text = dt.ToShortDateString();
                                    listView.Items[intCounter].SubItems[2].Text = myReader["CustomerNumber"].ToString();
                                    listView.Items[intCounter].SubItems[3].Text = myReader["CustomerName"].ToString();
                                    listView.Items[intCounter].SubItems[4].Text = myReader["Number"].ToString();
                                    listView.Items[intCounter].SubItems[5].Text = myReader["TemplateAgreementName"].ToString();
                                    listView.Items[intCounter].SubItems[6].Text = myReader["Amount"].ToString();
                                    // Unit price and total are formatted with the currency text
                                    // from textBoxOrderAgreementCurrency before they are shown.
                                    listView.Items[intCounter].SubItems[7].Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, strPrice, false, false);
                                    listView.Items[intCounter].SubItems[8].Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, strTotalPrice, false, false);
                                }
                            }
                            catch (SqlException sqlExceptionError)
                            {
                                SqlExceptionError(sqlExceptionError);
                                // A SQL error is reported once and then ends the loop, so rows
                                // after the failing one are not refreshed; finally still closes
                                // the connection.
                                break;
                            }

                            finally
                            {
                                MyConnection.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes rows of a service order list in the same way as the agreement version, but
        /// joins OrderService with TemplateService and reads the customer name from the Name
        /// column.
        /// </summary>
        private void OrderServiceListUpdateCurrentList(string strCheck, ListView listView)
        {
            // Same guard as the agreement refresh: it passes for a named order, a non-positive
            // field value, or a field value at or above the row count.
            if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
            {
                {
                    // Hides the field of the same name, so every current row is visited.
                    int intUpdateCurrentListMax = listView.Items.Count;

                    SqlConnection MyConnection = new SqlConnection();
                    MyConnection = ConnectToDatabase(databaseConnection2);
                    for (int intCounter = 0; intCounter < intUpdateCurrentListMax; intCounter++)
                    {
                        if (strCheck == listView.Items[intCounter].Text || strCheck == "")
                        {
                            try
                            {
                                SqlCommand myCommand = new SqlCommand();
                                myCommand.Connection = MyConnection;
                                myCommand.CommandType = CommandType.Text;
                                string commandText = "";

                                commandText =
                                    "SELECT OrderService.OrderNumber,OrderService.Amount,OrderService.Price,OrderService.Discount,OrderService.OrderDate,Customer.CustomerNumber,Customer.Name,TemplateService.Number,TemplateService.Name AS 'TemplateServiceName' FROM OrderService, Customer, TemplateService WHERE Customer.CustomerID = OrderService.CustomerID AND TemplateService.TemplateServiceID = OrderService.TemplateServiceID AND OrderService.Active = 'True' AND OrderService.OrderNumber = @OrderNumber";
                                // The row's order number is bound as the @OrderNumber parameter.
                                myCommand.Parameters.AddWithValue("@OrderNumber", listView.Items[intCounter].Text);

                                myCommand.CommandText = string.Format(commandText, Name);
                                {
                                    MyConnection.Open();
                                }

                                SqlDataReader myReader = myCommand.ExecuteReader();
                                if (myReader.HasRows == true)
                                {
                                    myReader.Read();

                                    // Discount percentage becomes a price multiplier, e.g. 10
                                    // gives 0.9.
                                    double currDiscount = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100;

                                    string strPrice = myReader["Price"].ToString();
                                    // For amount 2, price 50 and discount 10 the total is 2 * 50 *
                                    // 0.9 = 90.
                                    string strTotalPrice = Convert.ToString(Convert.ToDouble(myReader["Amount"].ToString()) * Convert.ToDouble(myReader["Price"].ToString()) * currDiscount);

                                    listView.Items[intCounter].SubItems[0].Text = myReader["OrderNumber"].ToString();
                                    DateTime dt = Convert.ToDateTime(myReader["OrderDate"].ToString());
                                    listView.Items[intCounter].SubItems[1].Text = dt.ToShortDateString();
                                    listView.Items[intCounter].SubItems[2].Text = myReader["CustomerNumber"].ToString();
                                    listView.Items[intCounter].SubItems[3].Text = myReader["Name"].ToString();
                                    listView.Items[intCounter].SubItems[4].Text = myReader["Number"].ToString();
                                    listView.Items[intCounter].SubItems[5].Text = myReader["TemplateServiceName"].ToString();
                                    listView.Items[intCounter].SubItems[6].Text = myReader["Amount"].ToString();
                                    // Service prices are also formatted with the currency from
                                    // textBoxOrderAgreementCurrency.
                                    listView.Items[intCounter].SubItems[7].Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, strPrice, false, false);
                                    listView.Items[intCounter].SubItems[8].Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, strTotalPrice, false, false);
                                }
                            }
                            catch (SqlException sqlExceptionError)
                            {
                                SqlExceptionError(sqlExceptionError);
                                // On a SQL error the remaining rows are skipped after the error is
                                // shown.
                                break;
                            }

                            finally
                            {
                                MyConnection.Close();
                            }
                        }
                    }
                }
            }
        }

        // Update OrderAgreementList according to search requirements.
        private void buttonOrderAgreementSearch_Click(object sender, EventArgs e)
        {
            // Each filter check compares the checkbox to this true value, so a filter is used only
            // while its box is checked.
            bool blSearchCriteria = true;
            DateTime dtFrom1 = dateTimePickerOrderAgreementDateFrom.Value;
            DateTime dtFrom = dtFrom1;
            DateTime dtTo1 = dateTimePickerOrderAgreementDateTo.Value;

            // Add to search parameters
            string strCommandText = "";

            // Every filter piece starts with " AND ", so any mix of checked filters joins into one
            // fragment; with no box checked the fragment is empty. Both dates are inclusive bounds
            // on OrderDate.
            if (checkBoxOrderAgreementSearchDate.Checked == blSearchCriteria)
                strCommandText = strCommandText + " AND OrderDate >= '" + ConvertToSqlDate(dtFrom) + "' AND OrderDate <= '" + ConvertToSqlDate(dtTo1) + "'";

            // Add Product to search
            if (checkBoxOrderAgreementSearchProduct.Checked == blSearchCriteria)
            {
                // Single quotes in the typed template number are doubled before being placed
                // inside quotes in the SQL text, so a value like O'Brien becomes O''Brien.
                if (!string.IsNullOrEmpty(comboBoxOrderAgreementNumber.Text))
                    strCommandText = strCommandText + " AND TemplateAgreement.Number = '" + comboBoxOrderAgreementNumber.Text.Replace("'", "''") + "'";
                else
                {
                    string strText;

                    // The message follows selectedLanguage; any code other than the four tested
                    // falls through to the last text.
                    if (selectedLanguage == "en")
                        strText = "An agreement template must be selected.";
                    else if (selectedLanguage == "no")
                        strText = "En avtalemal må velges.";
                    else if (selectedLanguage == "de")
                        strText = "En aftaleskabelon skal vælges.";
                    else if (selectedLanguage == "fi")
                        strText = "Sopimusmalli on valittava.";
                    else
                        strText = "En avtalsmall måste vara vald.";

                    // Informs the user that a checked filter needs a value and stops the search.
                    MessageBox.Show(strText, GetMessageTitle(strText), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Returning here leaves the current list untouched, so a half-built filter is
                    // never run.
                    return;
                }
            }

            // Add Customer to search
            if (checkBoxOrderAgreementSearchCustomer.Checked == blSearchCriteria)
            {
                // Customer numbers get the same quote doubling as the template number.
                if (!string.IsNullOrEmpty(comboBoxOrderAgreementCustomerNumber.Text))
                    strCommandText = strCommandText + " AND Customer.CustomerNumber = '" + comboBoxOrderAgreementCustomerNumber.Text.Replace("'", "''") + "'";
                else
                {
                    string strText;

                    if (selectedLanguage == "en")
                        strText = "A Customer must be selected.";
                    else if (selectedLanguage == "no")
                        strText = "En Kunde må velges.";
                    else if (selectedLanguage == "de")
                        strText = "En Kunde skal vælges.";
                    else if (selectedLanguage == "fi")
                        strText = "Asiakas on valittava.";
                    else
                        strText = "En Kund måste vara vald.";

                    // Shown in the selected language when the customer filter is checked but
                    // empty.
                    MessageBox.Show(strText, GetMessageTitle(strText), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;
                }
            }

            // Update and show result
            OrderAgreementListUpdate(strCommandText);
        }

        //////////////////////////////////////////////////////////
        //
        // Add new and update buttons
        //
        //////////////////////////////////////////////////////////
        private void buttonPaymentSaveNew_Click(object sender, EventArgs e)
        {
            // Each payment button delegates to a method of the same action, so the work can also
            // be started without a click.
            PaymentSaveNew();
        }
        private void buttonPaymentSaveChanges_Click(object sender, EventArgs e)
        {
            PaymentSaveChanges();
        }
        private void buttonPaymentDelete_Click(object sender, EventArgs e)
        {
            PaymentDelete();
        }
        private void buttonPaymentClear_Click(object sender, EventArgs e)
        {
            PaymentClear();
        }
        //////////////////////////////////////////////////////////
        //
        // Add new and update buttons functions
        //
        //////////////////////////////////////////////////////////
        // Save new
        private void PaymentSaveNew()
        {
            // A payment is saved only when the amount parses to a non-zero value and a currency is
            // chosen; otherwise a localized message is shown and nothing is written.
            if (ConvertPriceFromStringToDouble(textBoxPaymentAmount.Text) != 0 && comboBoxPaymentCurrency.Text != "")
            {
                SqlConnection MyConnection = new SqlConnection();
                MyConnection = ConnectToDatabase(databaseConnection2);
                // ProcessStart is paired with ProcessStop at the end of the successful path.
                ProcessStart();

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = MyConnection;
                    myCommand.CommandType = CommandType.Text;
                    // Both timestamps come from separate reads of the clock, and are used for the
                    // created and modified dates.
                    DateTime today = DateTime.Now;
                    DateTime now = DateTime.Now;
                    string commandText = "";

                    // The trailing select @@identity returns the id of the inserted payment as
                    // IdentityNo, which the reader below picks up. Columns not filled from the
                    // form are given fixed literal values in the VALUES list.
                    commandText = "INSERT INTO [Payment] ([Active],[BillID],[OCRfileID],[Reference],[Amount],[Currency],[PaymentDate],[FromAccount],[ToAccount],[LB],[OCR],[ToBGAccount],[PaymentCode],[BGC],[Avi],[Avdragskod],[Text],[Name1],[Name2],[Address],[ZipCode],[City],[Country],[OrganisationNumber],[Finalised],[DoNotAccount],[Imported],[Accounted],[Comment],[Terminated],[FamilyCode],[SubFamilyCode],[ProprietaryCode],[Issuer],[BIC],[FromBIC],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @Reference, @Amount, @Currency, @PaymentDate, @FromAccount, @ToAccount, 'False', @OCR, @ToBGAccount, '0', '', '0', '99', @Text, @Name1, @Name2, @Address, @ZipCode, @City, @Country, @OrganisationNumber, @Finalised, @DoNotAccount, @Imported, 'False', '', 'False', '', '', '', '', '', '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                    // A null bill id is stored as an empty string, and a null user name is treated
                    // the same way further down.
                    myCommand.Parameters.AddWithValue("@BillID", currentPaymentBill ?? "");
                    myCommand.Parameters.AddWithValue("@Reference", textBoxPaymentReference.Text);
                    // Commas become periods before the amount is sent, so "1234,50" is passed as
                    // "1234.50".
                    myCommand.Parameters.AddWithValue("@Amount", textBoxPaymentAmount.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@Currency", comboBoxPaymentCurrency.Text);
                    myCommand.Parameters.AddWithValue("@PaymentDate", ConvertToSqlDate(dateTimePickerPaymentDate.Value));
                    myCommand.Parameters.AddWithValue("@FromAccount", textBoxPaymentFromAccount.Text);
                    myCommand.Parameters.AddWithValue("@ToAccount", textBoxPaymentToAccount.Text);
                    myCommand.Parameters.AddWithValue("@OCR", textBoxPaymentOcr2.Text);
                    myCommand.Parameters.AddWithValue("@ToBGAccount", PaymentInfoForm.textBoxToBGAccount.Text);
                    myCommand.Parameters.AddWithValue("@Text", PaymentInfoForm.textBoxText.Text);
                    myCommand.Parameters.AddWithValue("@Name1", PaymentInfoForm.textBoxName1.Text);
                    myCommand.Parameters.AddWithValue("@Name2", PaymentInfoForm.textBoxName2.Text);
                    myCommand.Parameters.AddWithValue("@Address", PaymentInfoForm.textBoxAddress.Text);
                    myCommand.Parameters.AddWithValue("@ZipCode", PaymentInfoForm.textBoxZipCode.Text);
                    myCommand.Parameters.AddWithValue("@City", PaymentInfoForm.textBoxCity.Text);
                    myCommand.Parameters.AddWithValue("@Country", PaymentInfoForm.textBoxCountry.Text);
                    myCommand.Parameters.AddWithValue("@OrganisationNumber", PaymentInfoForm.textBoxOrganisationNumber.Text);
                    // The three checkbox states are sent as the strings "True" or "False".
                    myCommand.Parameters.AddWithValue("@Finalised", checkBoxPaymentFinalised.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@DoNotAccount", checkBoxPaymentDoNotAccount.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@Imported", checkBoxPaymentImported.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(today));
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    // The text has no format placeholders, so string.Format returns it unchanged.
                    myCommand.CommandText = string.Format(commandText, Name);
                    {
                        MyConnection.Open();
                    }

                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows == true)
                    {
                        myReader.Read();

                        // The new payment id is kept in currentPayment; if no row comes back, the
                        // previous value stays.
                        currentPayment = myReader["IdentityNo"].ToString();
                    }
                    MyConnection.Close();

                    // PaymentSaved runs only after the insert succeeded and the connection was
                    // closed.
                    PaymentSaved();
                }
                catch (SqlException sqlExceptionError)
                {
                    SqlExceptionError(sqlExceptionError);
                    // On a SQL error the method returns after finally closes the connection, so no
                    // list row, log entry or bill refresh is made for this payment.
                    return;
                }

                finally
                {
                    MyConnection.Close();
                }

                // Adds the saved payment to listViewPayment with the amount formatted for the
                // chosen currency; the date picker value is turned into text here and parsed back
                // inside PaymentAddItem.
                PaymentAddItem(currentPayment, dateTimePickerPaymentDate.Value.ToString(), textBoxPaymentBillNumber.Text, textBoxPaymentOcr.Text, textBoxPaymentReference.Text, ConvertToPrice(comboBoxPaymentCurrency.Text, textBoxPaymentAmount.Text, false, false), checkBoxPaymentFinalised.Checked);
                // The insert is logged against the new id read from @@identity.
                InsertLogEntry(SqlTransactionType.Insert, "Payment", currentPayment);

                // The open bill is refreshed only when this payment belongs to it and a bill is
                // actually open.
                if (currentPaymentBill == currentBill)
                {
                    if (currentBill != "")
                        UpdateCurrentBill();
                }

                // Ends the process started before the insert on the success path.
                ProcessStop();
            }
            else
            {
                string strText;

                // The message language follows selectedLanguage, with the last text as the default
                // for any other code.
                if (selectedLanguage == "en")
                    strText = "Amount and currency must be filled in.";
                else if (selectedLanguage == "no")
                    strText = "Beløp og valuta må fylles ut.";
                else if (selectedLanguage == "de")
                    strText = "Beløb og valuta skal udfyldes.";
                else if (selectedLanguage == "fi")
                    strText = "Määrä ja valuutta on täytettävä.";
                else
                    strText = "Belopp och valuta måste vara ifyllt.";

                MessageBox.Show(strText, GetMessageTitle(strText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        //////////////////////////////////////////////////////////
        //
        //  PAYMENT
        //
        //////////////////////////////////////////////////////////
        private void PaymentAddItem(string paymentId, string date, string billNumber, string ocr, string reference, string amount, bool finalised)
        {
            // Appends one payment row to listViewPayment with columns id, date, bill number, OCR,
            // reference, amount and a yes/no finalised marker.
            bool blStatus = true;

            try
            {
                // A date string that Convert.ToDateTime cannot parse is replaced by "Wrong format"
                // rather than stopping the row from being added.
                DateTime dt = Convert.ToDateTime(date);
                date = Convert.ToString(dt.ToShortDateString());
            }
            catch (System.Exception)
            {
                date = "Wrong format";
            }

            string strFinal;

            // Finalised is shown with the shared yes and no texts in strStandard_Yes and
            // strStandard_No.
            if (finalised == blStatus)
                strFinal = strStandard_Yes;
            else
                strFinal = strStandard_No;

            ListViewItem item = new ListViewItem();
            item.Text = paymentId;
            item.SubItems.Add(date);
            item.SubItems.Add(billNumber);
            item.SubItems.Add(ocr);
            item.SubItems.Add(reference);
            item.SubItems.Add(amount);
            item.SubItems.Add(strFinal);

            listViewPayment.Items.Add(item);
        }
        //////////////////////////////////////////////////////////
        //
        //  PAYMENT CHECK
        //-----------------------------------------------
        //  Check
        //      textBoxPaymentAmount
        //-----------------------------------------------
        private void textBoxPaymentAmount_Leave(object sender, EventArgs e)
        {
            // When focus leaves the amount box, its text is reformatted as a price in the
            // currently selected currency.
            textBoxPaymentAmount.Text = ConvertToPrice(comboBoxPaymentCurrency.Text, textBoxPaymentAmount.Text, false, false);
        }
        //////////////////////////////////////////////////////////
        //
        //  SUGGEST BILL
        //
        //////////////////////////////////////////////////////////
        private void buttonPaymentSuggest_Click(object sender, EventArgs e)
        {
            PaymentSuggest();
        }
        /// <summary>
        /// Suggests bills for a payment by searching with words from its reference text; nothing
        /// happens when the reference is empty.
        /// </summary>
        private void PaymentSuggest()
        {
            if (!string.IsNullOrEmpty(textBoxPaymentReference.Text))
            {
                // boolChangeText is false while the bill list is rebuilt and set back to true
                // after the query finishes without a SQL error.
                boolChangeText = false;

                // Split string on ' ' - space
                string[] table;
                string[] table2;
                string[] table3;
                string[] table4;
                char[] delim = { ' ' };
                char[] delim2 = { ',' };
                char[] delim3 = { ';' };
                char[] delim4 = { '.' };
                string[] strArray;
                // newStr collects distinct search tokens, with no duplicates, in the order they
                // are first met.
                List<string> newStr = new List<string>();
                string strBuilder = "";
                string strCheck = "";

                // The reference is split on spaces, then commas, then semicolons, then periods.
                // For "INV 12345,ab.678901" this yields the tokens INV, 12345, ab and 678901.
                strArray = textBoxPaymentReference.Text.Split(delim);

                int intIndex;
                int intIndex2;
                int intIndex3;
                int intIndex4;

                for (intIndex = 0; intIndex < strArray.Length; intIndex++)
                {
                    table = strArray[intIndex].Split(delim2);

                    for (intIndex2 = 0; intIndex2 < table.Length; intIndex2++)
                    {
                        table2 = table[intIndex2].Split(delim3);

                        for (intIndex3 = 0; intIndex3 < table2.Length; intIndex3++)
                        {
                            table3 = table2[intIndex3].Split(delim4);

                            for (intIndex4 = 0; intIndex4 < table3.Length; intIndex4++)
                            {
                                strCheck = table3[intIndex4];

                                // Empty tokens from adjacent separators are also kept here, but
                                // they are skipped when the query is built.
                                if (!newStr.Contains(strCheck))
                                    newStr.Add(strCheck);

                                // Keep the digits of the string when there are at least five
                                string strCheck2 = GetIntFromString(strCheck, false, 0, 0);

                                // A digit-only form of a token is added as an extra token only
                                // when it has five or more characters and is not already in the
                                // list.
                                if (strCheck2.Length >= 5)
                                {
                                    if (!newStr.Contains(strCheck2))
                                        newStr.Add(strCheck2);
                                }
                            }
                        }
                    }
                }

                // Convert to array
                table4 = newStr.ToArray();

                // Bills must be active, belong to their customer row and match the payment's
                // currency before any token is tested.
                string strTable = "Bill.Active = 'True' AND Bill.CustomerID = Customer.CustomerID AND Bill.Currency = @Currency";

                {
                    ProcessStart();

                    // Token positions give the parameter names, so the first token is @Search0,
                    // the second @Search1 and so on.
                    short int2 = 0;

                    // Each non-empty token adds five LIKE tests joined by OR; tokens are also
                    // joined by OR, so a bill matches if any column contains any token.
                    while (int2 < table4.Length)
                    {
                        if (!string.IsNullOrEmpty(table4[int2]))
                        {
                            if (!string.IsNullOrEmpty(strBuilder))
                                strBuilder = strBuilder + " OR ";

                            strBuilder = strBuilder + " Bill.BillNumber LIKE @Search" + int2 + " OR Bill.OCR LIKE @Search" + int2 + " OR Customer.CustomerNumber LIKE @Search" + int2 + " OR Customer.OrganisationNumber LIKE @Search" + int2 + " OR Customer.Name LIKE @Search" + int2;
                        }

                        int2++;
                    }

                    // The token tests are wrapped in parentheses so the OR chain does not override
                    // the AND conditions before it.
                    strTable = strTable + " AND ( " + strBuilder + ")";

                    // Show results in ListView
                    listViewPaymentBill.Items.Clear();

                    // Get Bills, with all required information
                    SqlConnection MyConnection = new SqlConnection();
                    // The bill list is cleared above before the query runs, so a failed query
                    // leaves it empty.
                    MyConnection = ConnectToDatabase(databaseConnection2);
                    try
                    {
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = MyConnection;
                        myCommand.CommandType = CommandType.Text;
                        string commandText = "";
                        string strLastRow;

                        // The currency is bound as a parameter rather than pasted into the SQL
                        // text.
                        myCommand.Parameters.AddWithValue("@Currency", comboBoxPaymentCurrency.Text);
                        // This loop skips the same empty tokens as the text builder, so every
                        // @SearchN in the WHERE clause has a matching parameter. Each value is
                        // wrapped in % signs, so "12345" matches any value containing 12345.
                        for (int intParam = 0; intParam < table4.Length; intParam++)
                        {
                            if (!string.IsNullOrEmpty(table4[intParam]))
                                myCommand.Parameters.AddWithValue("@Search" + intParam, "%" + table4[intParam] + "%");
                        }

                        // The two tables are joined in the WHERE clause built above, one result
                        // row per matching bill.
                        commandText = "SELECT Bill.BillID,Bill.BillNumber,Bill.BillDate,Bill.OCR,Bill.Billed,Bill.Paid,Bill.TotalAmount,Bill.Currency,Bill.Terminated,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM Bill, Customer WHERE " + strTable;

                        myCommand.CommandText = string.Format(commandText, Name);
                        {
                            MyConnection.Open();
                        }

                        SqlDataReader myReader = myCommand.ExecuteReader();
                        if (myReader.HasRows == true)
                        {
                            while (myReader.Read())
                            {
                                strLastRow = "";
                                strLastRow = myReader["TotalAmount"].ToString();

                                if (Convert.ToDouble(strLastRow) == 0)
                                    strLastRow = "?";
                                else
                                    strLastRow = ConvertToPrice(myReader["Currency"].ToString(), strLastRow, true, false);

                                // The amount shown for each bill comes from GetBillAmount with the
                                // bill id, formatted in the bill's own currency.
                                double dblTemp = GetBillAmount(myReader["BillID"].ToString(), 11);

                                // Billed, Paid and Terminated are read as text and converted to
                                // booleans; the Billed value is passed in as the finalised
                                // argument.
                                PaymentBillAddItem(myReader["BillNumber"].ToString(), myReader["BillDate"].ToString(), myReader["CustomerNumber"].ToString(), myReader["Name"].ToString(), myReader["OCR"].ToString(), Convert.ToBoolean(myReader["Billed"].ToString()), Convert.ToBoolean(myReader["Paid"].ToString()), Convert.ToBoolean(myReader["Terminated"].ToString()), ConvertToPrice(myReader["Currency"].ToString(), dblTemp.ToString(), true, false));
                            }
                        }
                    }
                    catch (SqlException sqlExceptionError)
                    {
                        SqlExceptionError(sqlExceptionError);
                        return;
                    }

                    finally
                    {
                        MyConnection.Close();
                    }

                    // Reached only when the query ran without a SQL error; the return in the catch
                    // skips this and ProcessStop.
                    boolChangeText = true;

                    ProcessStop();
                }
            }
        }

        //
        //  Add items in the ListViewBill
        //
        //////////////////////////////////////////////////////////
        private void PaymentBillAddItem(string billNumber, string date, string customerNumber, string customerName, string OCR, bool finalised, bool Paid, bool terminated, string amount)
        {
            // Appends one bill row to listViewPaymentBill; a date that cannot be parsed is shown
            // as "Wrong format".
            try
            {
                DateTime dt = Convert.ToDateTime(date);
                date = Convert.ToString(dt.ToShortDateString());
            }
            catch (Exception)
            {
                date = "Wrong format";
            }

            string strFinal;
            string strPaid;
            string strTerminated;

            // Each flag becomes the shared yes or no text, so the three columns use the same
            // wording as the payment list.
            if (finalised == false)
                strFinal = strStandard_No;
            else
                strFinal = strStandard_Yes;

            if (Paid == false)
                strPaid = strStandard_No;
            else
                strPaid = strStandard_Yes;

            if (terminated == false)
                strTerminated = strStandard_No;
            else
                strTerminated = strStandard_Yes;

            // Column order is bill number, date, customer number, customer name, OCR, billed,
            // paid, terminated and amount.
            ListViewItem item = new ListViewItem();
            item.Text = billNumber;
            item.SubItems.Add(date);
            item.SubItems.Add(customerNumber);
            item.SubItems.Add(customerName);
            item.SubItems.Add(OCR);
            item.SubItems.Add(strFinal);
            item.SubItems.Add(strPaid);
            item.SubItems.Add(strTerminated);
            item.SubItems.Add(amount);

            listViewPaymentBill.Items.Add(item);
        }
    }
}
