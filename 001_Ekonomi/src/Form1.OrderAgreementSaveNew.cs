/*
 * Saves a new order agreement built from the agreement tab's controls. First it resolves the
 * customer number to an ID, optionally warns when no billing month is ticked, and computes the
 * next order number. It then looks up the template ID and offers to link an open offer before
 * inserting the row. The new identity goes into currentOrderAgreement, which the list row, log
 * entry and optional agreement-document link that follow all use. One connection is reused: each
 * step opens it and closes it in its finally block. The rest of the partial class refreshes the
 * list, computing each row's total as Amount × Price × (100 − Discount) / 100, and loads the
 * selected row through LoadSelectedOrderAgreement.
 */
using BarcodeLib;
using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region OrderAgreementSaveNew()

        /// <summary>
        /// Every value comes from the controls. The typed customer number must match an existing
        /// customer, or only a message is shown and nothing is written.
        /// </summary>
        void OrderAgreementSaveNew()
        {
            bool continueSave = true;
            // The typed number is trimmed and single quotes are doubled before it goes into the
            // condition. An empty result is treated as no matching customer.
            string number = GetCustomerID("CustomerNumber = '" + comboBoxOrderAgreementCustomerNumber.Text.Trim().Replace("'", "''") + "'");

            if (number == "")
            {
                string strMessage;

                // The message text is chosen by selectedLanguage. The final else is the text used
                // for every code other than en, no, de and fi.
                if (selectedLanguage == "en")
                {
                    strMessage = "The customer number specified is incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Det oppgitte kundenummeret er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Det angivne kundenummer er forkert.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritetty asiakasnumero on virheellinen.";
                }
                else
                {
                    strMessage = "Kundnumret som angetts är inte korrekt.";
                }

                MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The prompt appears only when help messages are on, no month is ticked, and the
                // agreement is not marked terminated. A terminated agreement with no months is
                // saved without asking.
                if(boolMessageHelp == true && CheckBillMonths() == false && checkBoxOrderAgreementTerminated.Checked == false)
                {
                    string strMessage;

                    if (selectedLanguage == "en")
                    {
                        strMessage = "At least one billing month must be entered for this agreement to be billed. Do you want to enter all months?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Minst en faktureringsmåned må oppgis for at denne avtalen skal faktureres. Vil du gå inn i alle månedene?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Mindst en fakturerings måned skal indtastes for at denne aftale skal faktureres. Vil du indtaste alle måneder?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Tähän sopimukseen on merkittävä ainakin yksi laskutusaika laskutettavaksi. Haluatko kirjoittaa kaikki kuukaudet?";
                    }
                    else
                    {
                        strMessage = "Minst en faktureringsmånad måste anges för att detta avtal ska kunna faktureras. Vill du ange alla månader?";
                    }

                    DialogResult result = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    // Cancel stops the save before anything is read or written. No saves with no
                    // billing months.
                    if (result == DialogResult.Cancel)
                    {
                        continueSave = false;
                    }
                    else if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Yes ticks the all-months box and the save continues.
                        checkBoxOrderAgreementAllMonths.Checked = true;
                    }
                }

                if (continueSave == true)
                {
                    long orderNumber;
                    
                    /* Check if the OrderNumers should be separated or joined */
                    if (separateOrderNumber == false)
                    {
                        // Get the latest OrderNumber
                        long orderMaxNumber = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false));
                        // Each call's result is converted with Convert.ToInt64, so it must be
                        // numeric text.
                        long offerMaxNumber = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false));
                        long feeMaxNumber = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));

                        // Initialise orderNumber with the highest value
                        orderNumber = orderMaxNumber;
                        // The next number is based on the largest of the three series. For
                        // example, agreements 1040, services 1052 and fees 1047 give 1052.
                        if (orderMaxNumber < offerMaxNumber)
                        {
                            orderNumber = offerMaxNumber;
                        }
                        if(orderNumber < feeMaxNumber)
                        {
                            orderNumber = feeMaxNumber;
                        }

                        /* Add -1 / 1 / number */
                        orderNumber = orderNumber + increamentOrderNumber;

                        /* Set a minimum OrderNumber | 0 = Off */
                        long minNumber = minimumOrderNumber;
                        // A minimum of 0 never applies once the number is positive. A minimum of
                        // 2000 would lift 1053 to 2000.
                        if (orderNumber < minNumber)
                        {
                            orderNumber = minNumber;
                        }
                    }
                    else
                    {
                        // Get the latest OrderNumber
                        orderNumber = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false));

                        // Add the increament
                        orderNumber = orderNumber + increamentAgreementNumber;

                        /* Set a minimum OrderNumber | 0 = Off */
                        long minNumber = minimumAgreementNumber;
                        if (orderNumber < minNumber)
                        {
                            orderNumber = minNumber;
                        }
                    }
                    
                    SqlConnection sqlConnection1 = new SqlConnection();
                    // This conn is reused for every query below. Each block opens it and closes it
                    // in its finally block, so the blocks must not overlap.
                    SqlConnection conn = ConnectToDatabase(databaseConnection2);

                    /* Get the TemplateAgreementID */
                    string templateAgreementID = "";

                    // Marks the form busy until the ProcessStop at the end of the save.
                    ProcessStart();

                    try
                    {
                        // Establish SQL Connection
                        SqlCommand cmd2 = new SqlCommand();
                        cmd2.Connection = conn;
                        cmd2.CommandType = CommandType.Text;

                        string selectCommandText2 = "";
                        // The template is found by the number in the combo box. With several
                        // matches the last one read wins; with none, templateAgreementID stays
                        // empty and is still inserted.
                        selectCommandText2 = "SELECT TemplateAgreementID FROM TemplateAgreement WHERE Number = @Number";
                        cmd2.CommandText = String.Format(selectCommandText2, this.Name);
                        cmd2.Parameters.AddWithValue("@Number", comboBoxOrderAgreementNumber.Text);

                        conn.Open();

                        SqlDataReader reader = cmd2.ExecuteReader();

                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                templateAgreementID = reader["TemplateAgreementID"].ToString();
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
                        conn.Close();
                    }

                    // "-1" is the no-offer value that LoadSelectedOrderAgreement checks for.
                    // updateOrderNumber becomes the Offer column.
                    string offerNumber = "-1";
                    bool updateOrderNumber = false;

                    try
                    {
                        SqlCommand cmd3 = new SqlCommand();
                        cmd3.Connection = conn;
                        cmd3.CommandType = CommandType.Text;

                        string selectCommandText3 = "";
                        // Only offers that are active, not finalised, not terminated and not yet
                        // accepted for this customer are considered. Only the first returned row
                        // is offered to the user.
                        selectCommandText3 = "SELECT OfferID,Number FROM Offer WHERE Active = 'True' AND Finalised = 'False' AND Terminated = 'False' AND Accepted = 'False' AND CustomerID = @CustomerID";
                        cmd3.CommandText = String.Format(selectCommandText3, this.Name);
                        cmd3.Parameters.AddWithValue("@CustomerID", number);

                        conn.Open();

                        SqlDataReader reader = cmd3.ExecuteReader();

                        if (reader.HasRows)
                        {
                            DialogResult result = new DialogResult();

                            reader.Read();

                            string strMessage = "";

                            // The busy state is switched off while the question is open and
                            // switched back on after the answer.
                            ProcessStop();

                            if (selectedLanguage == "en")
                            {
                                strMessage = "Add order / quotation number " + reader["Number"] + "?";
                            }
                            else if (selectedLanguage == "no")
                            {
                                strMessage = "Legg til ordre / tilbudsnummer " + reader["Number"] + "?";
                            }
                            else if (selectedLanguage == "de")
                            {
                                strMessage = "Tilføj ordre / tilbudsnummer " + reader["Number"] + "?";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                strMessage = "Lisää järjestys / tarjousnumero " + reader["Number"] + "?";
                            }
                            else
                            {
                                strMessage = "Lägg till order / offert nummer " + reader["Number"] + "?";
                            }

                            result = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                            // Cancel abandons the whole save and nothing is inserted. Yes links
                            // the offer, and No saves without a link.
                            if (result == DialogResult.Cancel)
                            {
                                UpdateButtonOfferText(buttonOrderAgreementOffer, false);
                                return;
                            }
                            else if (result == DialogResult.Yes)
                            {
                                updateOrderNumber = true;
                                offerNumber = reader["OfferID"].ToString();
                                UpdateButtonOfferText(buttonOrderAgreementOffer, true);
                            }
                            else
                            {
                                UpdateButtonOfferText(buttonOrderAgreementOffer, false);
                            }

                            ProcessStart();
                        }
                        else
                        {
                            UpdateButtonOfferText(buttonOrderAgreementOffer, false);
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    try
                    {
                        // Establish SQL Connection
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;

                        // Both timestamps come from DateTime.Now, read moments apart, so the
                        // created and modified values start almost equal.
                        string processTime = ConvertToSqlDateTime(DateTime.Now);
                        string dateTimeNow = ConvertToSqlDateTime(DateTime.Now);

                        string selectCommandText = "";
                        // Active and Billed are written as fixed literals. The batch ends with
                        // select @@identity, so the reader returns the new row's ID.
                        selectCommandText = "INSERT INTO [OrderAgreement] ([Active],"
                        + "[CustomerID],"
                        + "[Offer],"
                        + "[OfferID],"
                        + "[YourReference],"
                        + "[OrderNumber],"
                        + "[TemplateAgreementID],"
                        + "[Amount],"
                        + "[OurReference],"
                        + "[Price],"
                        + "[Discount],"
                        + "[Length],"
                        + "[BillIntervall],"
                        + "[CancelTime],"
                        + "[Renew],"
                        + "[UpdatePrice],"
                        + "[Description],"
                        + "[Campaign],"
                        + "[Supplier],"
                        + "[AgreementReference],"
                        + "[Other],"
                        + "[OrderDate],"
                        + "[FirstStartDate],"
                        + "[StartDate],"
                        + "[BillDate],"
                        + "[Billed],"
                        + "[BillJan],"
                        + "[BillFeb],"
                        + "[BillMar],"
                        + "[BillApr],"
                        + "[BillMay],"
                        + "[BillJun],"
                        + "[BillJul],"
                        + "[BillAug],"
                        + "[BillSep],"
                        + "[BillOct],"
                        + "[BillNov],"
                        + "[BillDec],"
                        + "[Canceled],"
                        + "[CanceledDate],"
                        + "[KeepBilling],"
                        + "[Terminated],"
                        + "[DaysBeforeBill],"
                        + "[DateCreated],"
                        + "[DateModified],"
                        + "[UserCreated],"
                        + "[UserModified]) "
                        + "VALUES("
                        + "'True', "
                        + "@CustomerID, "
                        + "@Offer, "
                        + "@OfferID, "
                        + "@YourReference, "
                        + "@OrderNumber, "
                        + "@TemplateAgreementID, "
                        + "@Amount, "
                        + "@OurReference, "
                        + "@Price, "
                        + "@Discount, "
                        + "@Length, "
                        + "@BillIntervall, "
                        + "@CancelTime, "
                        + "@Renew, "
                        + "@UpdatePrice, "
                        + "@Description, "
                        + "@Campaign, "
                        + "@Supplier, "
                        + "@AgreementReference, "
                        + "@Other, "
                        + "@OrderDate, "
                        + "@FirstStartDate, "
                        + "@StartDate, "
                        + "@BillDate, "
                        + "'" + "False" + "', "
                        + "@BillJan, "
                        + "@BillFeb, "
                        + "@BillMar, "
                        + "@BillApr, "
                        + "@BillMay, "
                        + "@BillJun, "
                        + "@BillJul, "
                        + "@BillAug, "
                        + "@BillSep, "
                        + "@BillOct, "
                        + "@BillNov, "
                        + "@BillDec, "
                        + "@Canceled, "
                        + "@CanceledDate, "
                        + "@KeepBilling, "
                        + "@Terminated, "
                        + "@DaysBeforeBill, "
                        + "@DateCreated, "
                        + "@DateModified, "
                        + "@UserCreated, "
                        + "@UserModified); "
                        + "select @@identity as IdentityNo";

                        cmd.CommandText = String.Format(selectCommandText, this.Name);

                        // number is the customer ID resolved at the start, not the typed customer
                        // number.
                        cmd.Parameters.AddWithValue("@CustomerID", number);
                        cmd.Parameters.AddWithValue("@Offer", updateOrderNumber.ToString());
                        cmd.Parameters.AddWithValue("@OfferID", offerNumber);
                        cmd.Parameters.AddWithValue("@YourReference", comboBoxOrderAgreementYourReference.Text);
                        cmd.Parameters.AddWithValue("@OrderNumber", orderNumber.ToString());
                        cmd.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                        // A decimal comma is replaced with a point, so "12,5" is sent as "12.5".
                        // Length, interval and cancel time are sent as typed.
                        cmd.Parameters.AddWithValue("@Amount", comboBoxOrderAgreementAmount.Text.Replace(",", "."));
                        cmd.Parameters.AddWithValue("@OurReference", comboBoxOrderAgreementOurReference.Text);
                        cmd.Parameters.AddWithValue("@Price", textBoxOrderAgreementPrice.Text.Replace(",", "."));
                        cmd.Parameters.AddWithValue("@Discount", comboBoxOrderAgreementDiscount.Text.Replace(",", "."));
                        cmd.Parameters.AddWithValue("@Length", comboBoxOrderAgreementLength.Text);
                        cmd.Parameters.AddWithValue("@BillIntervall", comboBoxOrderAgreementBillIntervall.Text);
                        cmd.Parameters.AddWithValue("@CancelTime", comboBoxOrderAgreementCancelTime.Text);
                        // Checkbox states are sent as "True" or "False" strings, the same form
                        // that LoadSelectedOrderAgreement reads back with Convert.ToBoolean.
                        cmd.Parameters.AddWithValue("@Renew", checkBoxOrderAgreementRenew.Checked.ToString());
                        cmd.Parameters.AddWithValue("@UpdatePrice", checkBoxOrderAgreementUpdatePrice.Checked.ToString());
                        cmd.Parameters.AddWithValue("@Description", textBoxOrderAgreementDescription.Text);
                        cmd.Parameters.AddWithValue("@Campaign", comboBoxOrderAgreementCampaign.Text);
                        cmd.Parameters.AddWithValue("@Supplier", comboBoxOrderAgreementSupplier.Text);
                        cmd.Parameters.AddWithValue("@AgreementReference", textBoxOrderAgreementReference.Text);
                        cmd.Parameters.AddWithValue("@Other", textBoxOrderAgreementOther.Text);
                        cmd.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(dateTimePickerOrderAgreementOrderDate.Value));
                        cmd.Parameters.AddWithValue("@FirstStartDate", ConvertToSqlDate(dateTimePickerOrderAgreementStartDate.Value));
                        // FirstStartDate and StartDate come from the same picker on creation,
                        // which is what keeps the start picker editable when the agreement is
                        // loaded later.
                        cmd.Parameters.AddWithValue("@StartDate", ConvertToSqlDate(dateTimePickerOrderAgreementStartDate.Value));
                        // The bill date is parsed from the bill-start text box, not from the
                        // bill-start picker, so the text box must hold a valid date.
                        cmd.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(Convert.ToDateTime(textBoxOrderAgreementBillStart.Text)));
                        cmd.Parameters.AddWithValue("@BillJan", checkBoxOrderAgreementJan.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillFeb", checkBoxOrderAgreementFeb.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillMar", checkBoxOrderAgreementMar.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillApr", checkBoxOrderAgreementApr.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillMay", checkBoxOrderAgreementMay.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillJun", checkBoxOrderAgreementJun.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillJul", checkBoxOrderAgreementJul.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillAug", checkBoxOrderAgreementAug.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillSep", checkBoxOrderAgreementSep.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillOct", checkBoxOrderAgreementOct.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillNov", checkBoxOrderAgreementNov.Checked.ToString());
                        cmd.Parameters.AddWithValue("@BillDec", checkBoxOrderAgreementDec.Checked.ToString());
                        cmd.Parameters.AddWithValue("@Canceled", checkBoxOrderAgreementCanceled.Checked.ToString());
                        cmd.Parameters.AddWithValue("@CanceledDate", ConvertToSqlDate(dateTimePickerOrderAgreementCanceledDate.Value));
                        cmd.Parameters.AddWithValue("@KeepBilling", checkBoxOrderAgreementKeepBilling.Checked.ToString());
                        cmd.Parameters.AddWithValue("@Terminated", checkBoxOrderAgreementTerminated.Checked.ToString());
                        cmd.Parameters.AddWithValue("@DaysBeforeBill", textBoxOrderAgreementDaysBeforeBill.Text);
                        cmd.Parameters.AddWithValue("@DateCreated", processTime);
                        cmd.Parameters.AddWithValue("@DateModified", dateTimeNow);
                        cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                        cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);

                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();

                        if (reader.HasRows)
                        {
                            reader.Read();
                            // The new identity becomes the current agreement. The log entry and
                            // the document link below both depend on it.
                            currentOrderAgreement = reader["IdentityNo"].ToString();
                        }

                        // The connection is closed before OrderAgreementSaved runs. The finally
                        // block then closes it again.
                        conn.Close();

                        OrderAgreementSaved();
                    }

                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }

                    finally
                    {
                        conn.Close();
                    }

                    long tempNumber = orderNumber;
                    // Shows the order number that was just used.
                    textBoxOrderAgreementOrderNumber.Text = tempNumber.ToString();

                    DateTime tempDate = dateTimePickerOrderAgreementOrderDate.Value;
                    long tempOrderNumber = orderNumber;

                    /* Add the row into the list */
                    OrderAgreementAddItem(tempOrderNumber.ToString(),
                        tempDate.ToString(),
                        comboBoxOrderAgreementCustomerNumber.Text,
                        comboBoxOrderAgreementCustomerName.Text,
                        comboBoxOrderAgreementNumber.Text,
                        comboBoxOrderAgreementName.Text,
                        comboBoxOrderAgreementAmount.Text,
                        textBoxOrderAgreementPrice.Text,
                        textBoxOrderAgreementTotalPrice.Text);

                    // Inserts a log entry for the current operation.
                    InsertLogEntry(SqlTransactionType.Insert, "OrderAgreement", currentOrderAgreement);

                    // If the linked offer is the one currently open, its posts are reloaded so
                    // that the offer view reflects the link.
                    if (offerNumber == currentOffer)
                    {
                        LoadOfferPost(currentOffer);
                    }

                    // Add order to document
                    if (boolInsertDocumentAgreement == true || boolInsertDocumentAgreementAsk == true)
                    {
                        DialogResult messageY = DialogResult.Yes;

                        if (boolInsertDocumentAgreementAsk == true)
                        {
                            string strMessage;

                            if (selectedLanguage == "en")
                            {
                                strMessage = "Do you want to add The contract to an agreement document?";
                            }
                            else if (selectedLanguage == "no")
                            {
                                strMessage = "Vil du legge til avtalen til et avtaledokument?";
                            }
                            else if (selectedLanguage == "de")
                            {
                                strMessage = "Vil du tilføje aftalen til et aftaledokument?";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                strMessage = "Haluatko lisätä sopimuksen sopimusasiakirjaan?";
                            }
                            else
                            {
                                strMessage = "Vill du lägga till avtalet till ett avtalsdokument?";
                            }

                            messageY = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }

                        if (messageY == DialogResult.Yes)
                        {
                            string agreementDocument = "";

                            try
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = conn;
                                cmd.CommandType = CommandType.Text;

                                string selectCommandText = "";
                                // Only an open agreement document for the same customer is reused.
                                // If several exist, the first returned row is used.
                                selectCommandText = "SELECT DocumentAgreementID FROM DocumentAgreement WHERE Active = 'True' AND Finalised = 'False' AND Terminated = 'False' AND CustomerID = @CustomerID";
                                cmd.CommandText = String.Format(selectCommandText, this.Name);
                                cmd.Parameters.AddWithValue("@CustomerID", number);

                                conn.Open();

                                SqlDataReader reader = cmd.ExecuteReader();

                                if (reader.HasRows)
                                {
                                    reader.Read();

                                    // This document is used
                                    agreementDocument = reader["DocumentAgreementID"].ToString();
                                }
                            }
                            catch (SqlException ex)
                            {
                                SqlExceptionError(ex);
                                return;
                            }
                            finally
                            {
                                conn.Close();
                            }

                            // If there is no open document, a new one is created with the current
                            // time, empty title, intro and due dates, and the agreement's
                            // currency. An empty return is treated as failure on the next check.
                            if (agreementDocument == "")
                            {
                                // Insert a document and use it
                                DateTime timeDate = DateTime.Now;
                                string dueDate = "";
                                string title = "";
                                string intro = "";
                                agreementDocument = CreateAgreement(number, title, timeDate, intro, textBoxOrderAgreementCurrency.Text, dueDate, dueDate, false, false);
                            }

                            if (agreementDocument != "")
                            {
                                try
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = conn;
                                    cmd.CommandType = CommandType.Text;

                                    string selectCommandText = "";
                                    // Links the new agreement to the document through a
                                    // DocumentAgreementPost row.
                                    selectCommandText = "INSERT INTO [DocumentAgreementPost] ([Active],[DocumentAgreementID],[OrderAgreementID]) VALUES('"
                                    + "True', @DocumentAgreementID, @OrderAgreementID); "
                                    + "select @@identity as IdentityNo";

                                    cmd.CommandText = String.Format(selectCommandText, this.Name);
                                    cmd.Parameters.AddWithValue("@DocumentAgreementID", agreementDocument);
                                    cmd.Parameters.AddWithValue("@OrderAgreementID", currentOrderAgreement);

                                    conn.Open();

                                    SqlDataReader reader = cmd.ExecuteReader();
                                }
                                catch (SqlException ex)
                                {
                                    SqlExceptionError(ex);
                                    return;
                                }
                                finally
                                {
                                    conn.Close();
                                }
                            }
                            else
                            {
                                // Shown only when neither an existing nor a new document ID was
                                // obtained.
                                MessageBox.Show("Could not create a new DocumentAgreement.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }

                    // Reached only when every step above completed without an early return.
                    ProcessStop();
                }
            }
        }

        #endregion

        #region OrderAgreementAddItem()

        /// <summary>
        /// Adds one list row. The date is reduced to its short form, and text that cannot be parsed
        /// is shown as "Wrong format".
        /// </summary>
        void OrderAgreementAddItem(string orderNumber, string date, string customerNumber, string customerName, string number, string name, string amount, string price, string totalPrice)
        {
            try
            {
                DateTime dt = Convert.ToDateTime(date);
                date = Convert.ToString(dt.ToShortDateString());
            }
            catch (Exception)
            {
                date = "Wrong format";
            }

            ListViewItem lvi = new ListViewItem();
            lvi.Text = orderNumber;
            lvi.SubItems.Add(date);
            lvi.SubItems.Add(customerNumber);
            lvi.SubItems.Add(customerName);
            lvi.SubItems.Add(number);
            lvi.SubItems.Add(name);
            lvi.SubItems.Add(amount);
            // Price and total are formatted with the currency currently shown in the agreement's
            // currency box, for every row added.
            lvi.SubItems.Add(ConvertToPrice(textBoxOrderAgreementCurrency.Text, price, false, false));
            lvi.SubItems.Add(ConvertToPrice(textBoxOrderAgreementCurrency.Text, totalPrice, false, false));
            // The order of the sub-items must match the order of the list view's columns.
            listViewOrderAgreement.Items.Add(lvi);
        }

        #endregion

        #region OrderAgreementListUpdate()

        /// <summary>
        /// Lists agreements without a customer-group filter.
        /// </summary>
        void OrderAgreementListUpdate(string sqlString)
        {
            OrderAgreementListUpdate(sqlString, "");
        }

        void OrderAgreementListUpdate(string sqlString, string customerGroup)
        {
            ProcessStart();

            listViewOrderAgreement.Items.Clear();

            // A group filter adds two tables and join conditions. The group name is bound as
            // @CustomerGroup, and only active group memberships count.
            string isGroupTables = "";
            string isGroupRules = "";
            if (customerGroup != "")
            {
                isGroupTables = ",CustomerGroup, CustomerGroupPost";
                isGroupRules = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID " + " AND CustomerGroupPost.Active = 'True' ";
            }

            string sqlOrderBy = "";
            // sqlOrderResults supplies the sort direction, for example "DESC", after the order
            // number. When it is empty, no ORDER BY is added.
            if (sqlOrderResults != "")
            {
                sqlOrderBy = " ORDER BY OrderAgreement.OrderNumber " + sqlOrderResults;
            }
            
            SqlDataReader reader;

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            try
            {
                // Establish SQL Connection
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string selectCommandText = "";
                // strSqlRowMaxOrder is placed right after SELECT, so it must end with a separator.
                // sqlString is appended after the fixed conditions, so it must be empty or start
                // with " AND".
                selectCommandText = "SELECT "
                + strSqlRowMaxOrder
                + "OrderAgreement.Active,OrderAgreement.CustomerID,OrderAgreement.OrderNumber,OrderAgreement.Amount,OrderAgreement.Price,OrderAgreement.Discount,OrderAgreement.OrderDate,Customer.CustomerNumber,Customer.Name AS 'CustomerName',TemplateAgreement.Number,TemplateAgreement.Name AS 'TemplateAgreementName' "
                + "FROM OrderAgreement, Customer, TemplateAgreement" + isGroupTables
                + " WHERE Customer.CustomerID = OrderAgreement.CustomerID "
                + "AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID "
                + "AND OrderAgreement.Active = 'True' "
                + isGroupRules
                + sqlString
                + sqlOrderBy;

                // Only active agreements are listed, whatever sqlString adds.
                cmd.CommandText = String.Format(selectCommandText, this.Name);

                if (customerGroup != "")
                {
                    cmd.Parameters.AddWithValue("@CustomerGroup", customerGroup);
                }

                conn.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // The row total is Amount × Price × factor, where factor = (100 −
                        // Discount) / 100. For example, Amount 3, Price 200 and Discount 10 give a
                        // factor of 0.9 and a total of 540.
                        double factor = (100 - Convert.ToDouble(reader["Discount"].ToString())) / 100;
                        // Price is read as a float, so the total's precision follows
                        // single-precision arithmetic.
                        float priceSingle = Convert.ToSingle(reader["Price"].ToString());

                        // Insert OrderAgreementsr in list
                        OrderAgreementAddItem(reader["OrderNumber"].ToString(), reader["OrderDate"].ToString(), reader["CustomerNumber"].ToString(), reader["CustomerName"].ToString(), reader["Number"].ToString(), reader["TemplateAgreementName"].ToString(), reader["Amount"].ToString(), reader["Price"].ToString(), Convert.ToString(Convert.ToDouble(reader["Amount"].ToString()) * priceSingle * factor));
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
                conn.Close();
            }

            // A list query is logged with "-1" in place of one agreement ID.
            InsertLogEntry(SqlTransactionType.MultiSelect, "OrderAgreement", "-1");
            ProcessStop();

            // Runs after the busy state ends, on the freshly filled list.
            UpdateResultsInListView(listViewOrderAgreement);
        }

        #endregion

        #region SelectOrderAgreement()

        /// <summary>
        /// Disables Add and then loads the first selected item by its text, which is the order
        /// number. When nothing is selected, no agreement is loaded but Add stays disabled.
        /// </summary>
        void SelectOrderAgreement(ListView listView)
        {
            bool boolTrue = true;

            buttonOrderAgreementAdd.Enabled = false;

            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i].Selected == boolTrue)
                {
                    // Single quotes in the order number are doubled before it becomes part of the
                    // condition.
                    LoadSelectedOrderAgreement("OrderAgreement.OrderNumber = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                    break;
                }
            }
        }

        #endregion
    }
}
