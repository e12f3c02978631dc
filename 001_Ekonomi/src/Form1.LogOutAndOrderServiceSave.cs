/*
 * Handles logout, the enabling of the main form's tabs and menus by login state, saving an edited
 * order line, exiting the application, and keeping two customer buttons disabled for users without
 * permission. Logout clears the shared Module1.g_loggedIn flag, and only then does UpdateForm run;
 * UpdateForm branches on that flag and, when logged out, on serverConnectionOK.
 * OrderServiceSaveChanges saves the order line held in currentOrderService through a chain of
 * short SQL steps, each opened and closed in its own try/finally. It first runs invoice and
 * termination checks with user prompts and handles credits, then updates OrderService, Stock and,
 * optionally, ServicePost. It then records history, refreshes the bill, credit bill, stock and
 * list views, and writes a log entry.
 */
namespace Ekonomi
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Management;
    using System.DirectoryServices;

    using System.Data;
    using System.Security.Cryptography;
    using System.Security.AccessControl;
    using System.Net.Security;
    using System.Security.Authentication;
    using System.Net.Sockets;

    using System.Media;

    using System.Windows.Forms.DataVisualization.Charting;
    using System.Data.SqlClient;
    using BarcodeLib;

    using System.IO.Compression;


    using ZXing;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Menu handler; all of the logout work is done in LogOut.
        /// </summary>
        private void toolStripMenuItemLogout_Click(object sender, EventArgs e)
        {
            LogOut();
        }

        private void LogOut()
        {
            // The flag is cleared before UpdateForm runs at the end, because UpdateForm picks its
            // logged-in or logged-out branch by reading it.
            Module1.g_loggedIn = false;
            // Passes the user name while loggedInUser still describes the user who is leaving.
            UserLoggedOut(loggedInUser.UserName);
            toolStripStatusLabelUserName.Text = "";
            // Stops automatic file import so it does not go on running after the session ends.
            ImportFromFileForm.StopAutomaticImport();
            // ClearForm runs before UpdateForm, so the controls are emptied first and then set to
            // the logged-out state.
            ClearForm();
            UpdateForm();
        }

        private void toolStripMenuItemPassword_Click(object sender, EventArgs e)
        {
            // Opens the password dialog and stores Action.Password in the form-wide currentAction
            // field.
            MakeDialogFormVisible(PasswordForm);
            currentAction = Action.Password;
        }

        /// <summary>
        /// Sets which tabs, menu items and buttons can be used, based on Module1.g_loggedIn and,
        /// when logged out, on serverConnectionOK. Both branches end in SelectedTabPageChanged, so
        /// the selected tab is handled again after the enabling changes.
        /// </summary>
        private void UpdateForm()
        {
            bool trueValue = true;

            // Logged-in branch: every main tab and the working menus are enabled. Server selection
            // is the one item turned off, so the database server cannot be switched during a
            // session.
            if (Module1.g_loggedIn == trueValue)
            {
                tabPageMainStart.Enabled = true;
                tabPageMainCustomer.Enabled = true;
                tabPageTemplate.Enabled = true;
                tabPageOffer.Enabled = true;
                tabPageOrder.Enabled = true;
                tabPageMainBill.Enabled = true;
                tabPageDocument.Enabled = true;
                tabPagePayment.Enabled = true;
                tabPageMainTicket.Enabled = true;

                tabPageStock.Enabled = true;
                toolStripMenuItemTools.Enabled = true;

                toolStripMenuItemLogout.Enabled = true;
                toolStripMenuItemLogin.Enabled = true;
                toolStripMenuItemAccounting.Enabled = true;
                toolStripMenuItemDatabase.Enabled = true;
                ToolStripMenuItemServerSelect.Enabled = false;
                ToolStripMenuItemMainEmail.Enabled = true;
                ToolStripMenuItemChangePassword.Enabled = true;
            }
            else
            {
                // Logged-out branch: the start tab is selected and focused before the other tabs
                // are disabled, so the visible tab is one that stays enabled.
                tabControlMain.SelectedTab = tabPageMainStart;
                tabPageMainStart.Focus();
                tabPageMainStart.Enabled = true;
                tabPageMainCustomer.Enabled = false;
                tabPageTemplate.Enabled = false;
                tabPageOffer.Enabled = false;
                tabPageOrder.Enabled = false;
                tabPageMainBill.Enabled = false;
                tabPageDocument.Enabled = false;
                tabPagePayment.Enabled = false;
                tabPageMainTicket.Enabled = false;
                tabPageStock.Enabled = false;
                toolStripMenuItemTools.Enabled = false;

                toolStripMenuItemLogout.Enabled = false;
                toolStripMenuItemAccounting.Enabled = false;
                toolStripMenuItemDatabase.Enabled = false;
                // Server selection is re-enabled here, so another server can be picked before
                // logging in.
                ToolStripMenuItemServerSelect.Enabled = true;
                ToolStripMenuItemMainEmail.Enabled = false;
                ToolStripMenuItemChangePassword.Enabled = false;

                //This must be checked to prevent login if the connection to the database server has failed
                if (serverConnectionOK == false)
                {
                    // Login and About follow serverConnectionOK together; a failed connection
                    // turns both off, and a working one turns both on.
                    toolStripMenuItemLogin.Enabled = false;
                    toolStripMenuItemAbout.Enabled = false;
                }
                else
                {
                    toolStripMenuItemLogin.Enabled = true;
                    toolStripMenuItemAbout.Enabled = true;
                }

                //Turn of the ability to select a payment ID and search for invoices.
                buttonSearch.Enabled = false;
                comboBoxSearch.Enabled = false;
                buttonBillPrint.Enabled = false;
                // The logged-in branch never touches these search, bill and payment buttons, so
                // after login they keep the state set here until other code changes them.
                buttonBill.Enabled = false;

                //Turn of payment verification button when not logged in
                buttonPaymentVerify.Enabled = false;
            }
            SelectedTabPageChanged();
        }

        /// <summary>
        /// Saves the order line whose ID is in currentOrderService from the values in the order
        /// controls. A control whose ForeColor equals colorChangedText counts as edited, and these
        /// marks decide which prompts appear and which fields get history entries. A SqlException
        /// is shown by SqlExceptionError and ends the save at that step, so writes made in earlier
        /// steps remain. A No or Cancel answer to a prompt returns before the OrderService update.
        /// </summary>
        private void OrderServiceSaveChanges()
        {
            bool trueValue = true;
            SqlConnection connection = new SqlConnection();
            // This connection is reused for nearly every step and is opened and closed around each
            // query; only the main OrderService update uses a second connection.
            connection = ConnectToDatabase(databaseConnection2);
            DateTime orderServiceUpdateDate;
            // These three are filled only by the invoice lookup below: this order's ServicePost,
            // its active Bill and that bill's number.
            string orderServicePostID = "";
            string tempBillID = "";
            string tempCreditBillID = "";
            // billChecked holds the Billed flag of an existing credit bill found during
            // un-termination.
            bool billChecked = false;
            bool tempBilled = false;
            // changeBillChecked is set when the user agrees to carry the edits over to the
            // unfinalised invoice line. changeCreditServicePostChecked is set when an order stored
            // as terminated is now unchecked.
            bool changeBillChecked = false;
            bool changeCreditServicePostChecked = false;

            string tempBillNumber = "";
            // Set when an order stored as not terminated is now checked as terminated; combined
            // with a finalised invoice, this leads to a credit.
            bool changedTransaction = false;

            //Check the state of the check box for whether the order has been billed.
            if (checkBoxOrderServiceBilled.Checked == trueValue)
            {
                //Only ask the user for confirmation if any of the information has been changed.
                if (comboBoxOrderServiceAmount.ForeColor == colorChangedText
                    || textBoxOrderServicePrice.ForeColor == colorChangedText
                    || comboBoxOrderServiceDiscount.ForeColor == colorChangedText
                    || textBoxOrderServiceDescription.ForeColor == colorChangedText
                    || checkBoxOrderServiceTerminated.ForeColor == colorChangedText
                    || labelOrderServiceBillDate.ForeColor == colorChangedText)
                {
                    //Check if the order has been billed. If so, ask if the corresponding invoice should be updated.
                    try
                    {
                        // Looks up the ServicePost of this order joined to its active Bill. Only
                        // the first row is read, so if there are several matching posts only one
                        // is used.
                        SqlCommand sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = connection;
                        sqlCommand2.CommandType = CommandType.Text;
                        string sqlQuery2 = "";
                        sqlQuery2 = "SELECT ServicePost.ServicePostID,Bill.BillID,Bill.BillNumber,Bill.Billed FROM ServicePost, Bill WHERE ServicePost.OrderServiceID = @OrderServiceID AND ServicePost.BillID = Bill.BillID AND Bill.Active = 'True'";
                        sqlCommand2.CommandText = string.Format(sqlQuery2, Name);
                        sqlCommand2.Parameters.AddWithValue("@OrderServiceID", currentOrderService);

                        connection.Open();

                        using (SqlDataReader sqlReader = sqlCommand2.ExecuteReader())
                        {
                            // With no row the order has no active invoice, so no prompt appears
                            // and the save goes on with the three values still empty.
                            if (sqlReader.HasRows)
                            {
                                sqlReader.Read();

                                tempBillID = sqlReader["BillID"].ToString();
                                // Billed is turned to text and parsed by Convert.ToBoolean, so the
                                // column must yield "True" or "False".
                                tempBilled = Convert.ToBoolean(sqlReader["Billed"].ToString());
                                tempBillNumber = sqlReader["BillNumber"].ToString();
                                orderServicePostID = sqlReader["ServicePostID"].ToString();

                                // Finalised invoice: the invoice itself is left as it is. Yes goes
                                // on to save the order alone, and No ends the save.
                                if (tempBilled == trueValue)
                                {
                                    //Ask user if an already billed invoice should be changed.
                                    string theMessage = "";
                                    // The message text is chosen by selectedLanguage; any code not
                                    // matched falls through to the final else.
                                    if (selectedLanguage=="en")
                                    {
                                        theMessage = "The invoice with this order has already been finalised and will not be changed. Do you want to save the changes anyway?";
                                    }
                                    else if (selectedLanguage=="no")
                                    {
                                        theMessage = "Fakturaen med denne order er allerede ferdig og vil ikke bli endret. Vil du lagre endringene uansett?";
                                    }
                                    else if (selectedLanguage == "de")
                                    {
                                        theMessage = "Fakturaen med denne ordre er allerede gennemført og vil ikke blive ændret. Vil du alligevel gemme ændringerne?";
                                    }
                                    else if (selectedLanguage == "fi")
                                    {
                                        theMessage = "Laskun tilaus on jo viimeistelty eikä sitä muuteta. Haluatko tallentaa muutokset joka tapauksessa?";
                                    }
                                    else
                                    {
                                        theMessage = "Fakturan med denna order har redan slutförts och kommer inte att ändras. Vill du spara ändringarna ändå?";
                                    }
                                    DialogResult dialogResult = DialogResult.None;
                                    dialogResult = MessageBox.Show(this, theMessage, GetMessageTitle(theMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                    if (dialogResult == DialogResult.No)
                                    {
                                        // Returns before ProcessStart and before anything has been
                                        // written.
                                        return;
                                    }
                                }
                                else
                                {
                                    //Ask the user if the corresponding invoice entry should be updated.
                                    string theMessage = "";
                                    if (selectedLanguage=="en")
                                    {
                                        theMessage = "The order has already been billed. Do you want to update the corresponding invoice entry?";
                                    }
                                    else if (selectedLanguage=="no")
                                    {
                                        theMessage = "Ordren er allerede fakturert. Vil du oppdatere tilsvarende fakturaoppføring?";
                                    }
                                    else if (selectedLanguage == "de")
                                    {
                                        theMessage = "Ordren er allerede faktureret. Vil du opdatere den tilsvarende fakturaelement?";
                                    }
                                    else if (selectedLanguage == "fi")
                                    {
                                        theMessage = "Tilaus on jo laskutettu. Haluatko päivittää vastaavan laskutuksen?";
                                    }
                                    else
                                    {
                                        theMessage = "Ordern har redan fakturerats. Vill du uppdatera motsvarande fakturapost?";
                                    }
                                    DialogResult dialogResult = DialogResult.None;
                                    // Three answers. Yes sets changeBillChecked so the ServicePost
                                    // is updated later, No saves the order without touching the
                                    // invoice line, and Cancel ends the save.
                                    dialogResult = MessageBox.Show(this, theMessage, GetMessageTitle(theMessage), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                    if (dialogResult == DialogResult.Yes)
                                    {
                                        changeBillChecked = true;
                                    }
                                    else if (dialogResult == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        // The save stops here, and the finally block still closes the connection.
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

                //Check the state of the check box for whether it should be terminated.
                try
                {
                    // Reads the stored Terminated value to compare it with the check box; the
                    // result decides between creating a credit and removing one.
                    SqlCommand sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = connection;
                    sqlCommand3.CommandType = CommandType.Text;
                    string sqlQuery3 = "";
                    sqlQuery3 = "SELECT Terminated FROM OrderService WHERE OrderServiceID = @OrderServiceID";
                    sqlCommand3.CommandText = string.Format(sqlQuery3, Name);
                    sqlCommand3.Parameters.AddWithValue("@OrderServiceID", currentOrderService);

                    connection.Open();

                    using (SqlDataReader sqlReader = sqlCommand3.ExecuteReader())
                    {
                        if (sqlReader.HasRows)
                        {
                            while (sqlReader.Read())
                            {
                                if (Convert.ToBoolean(sqlReader["Terminated"].ToString()) == false)
                                {
                                    // Operator precedence makes this (changedTransaction || box
                                    // checked) ? true : false. A stored false with the box checked
                                    // gives true, meaning the order is being terminated now.
                                    changedTransaction = changedTransaction || checkBoxOrderServiceTerminated.Checked == trueValue ? true : false;
                                }
                                if (Convert.ToBoolean(sqlReader["Terminated"].ToString()) == trueValue)
                                {
                                    // A stored true with the box unchecked gives true, meaning an
                                    // earlier termination is being undone. When the stored value
                                    // and the box agree, neither flag changes.
                                    changeCreditServicePostChecked = changeCreditServicePostChecked || checkBoxOrderServiceTerminated.Checked == false ? true : false;
                                }
                            }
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
                    connection.Close();
                }

                //Used to delete a credit post on a credit bill if the terminated box is unchecked. Also checks for the existance of a credit bill and a credit post
                if (changeCreditServicePostChecked == trueValue)
                {
                    // Set when an active credit post exists on an active, non-terminated credit
                    // bill for this order.
                    bool checkCreditExists = false;
                    //Check for the existance of a credit bill and a credit post
                    try
                    {
                        // Only the first matching row is read. Its CreditBillID is kept in
                        // tempCreditBillID, so the credit bill view can be refreshed at the end.
                        SqlCommand sqlCommandE = new SqlCommand();
                        sqlCommandE.Connection = connection;
                        sqlCommandE.CommandType = CommandType.Text;
                        string sqlQueryE = "";

                        sqlQueryE = "SELECT CreditServicePost.CreditServicePostID,CreditBill.CreditBillID,CreditBill.Billed FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ServicePost.OrderServiceID = @OrderServiceID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                        sqlCommandE.CommandText = string.Format(sqlQueryE, Name);
                        sqlCommandE.Parameters.AddWithValue("@OrderServiceID", currentOrderService);

                        connection.Open();

                        using (SqlDataReader sqlReader = sqlCommandE.ExecuteReader())
                        {
                            // With no row, checkCreditExists stays false and no credit post is
                            // deactivated.
                            if (sqlReader.HasRows)
                            {
                                sqlReader.Read();

                                tempCreditBillID = sqlReader["CreditBillID"].ToString();
                                billChecked = Convert.ToBoolean(sqlReader["Billed"].ToString());
                                //Checks if a credit bill and a credit post already exists
                                checkCreditExists = true;
                                //The credit bill has been billed but not terminated
                                if (string.IsNullOrEmpty(sqlReader["CreditServicePostID"].ToString()) == false && billChecked == trueValue)
                                {
                                    string theMessage = "";
                                    if (selectedLanguage=="en")
                                    {
                                        theMessage = "The credit invoice containing this item is already completed and the cancellation can not be deleted.";
                                    }
                                    else if (selectedLanguage=="no")
                                    {
                                        theMessage = "Kredittfakturaen som inneholder denne oppføring er allerede fullført, og kanselleringen kan ikke fjernes.";
                                    }
                                    else if (selectedLanguage == "de")
                                    {
                                        theMessage = "Kreditfakturaen indeholdende denne vare er allerede gennemført, og annulleringen kan ikke slettes.";
                                    }
                                    else if (selectedLanguage == "fi")
                                    {
                                        theMessage = "Tämän kohteen sisältävä lasku lasku on jo suoritettu ja peruutusta ei voi poistaa.";
                                    }
                                    else
                                    {
                                        theMessage = "Kreditfakturan som innehåller denna post är redan slutförd och makuleringen kan inte tas bort.";
                                    }
                                    MessageBox.Show(theMessage, GetMessageTitle(theMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    // Nothing has been written to the database at this point, so
                                    // restoring the check mark makes the form match the stored
                                    // terminated state again.
                                    checkBoxOrderServiceTerminated.Checked = true;
                                    connection.Close();
                                    return;
                                }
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
                        connection.Close();
                    }

                    //Check if the order has been given a credit post
                    if (checkCreditExists == trueValue)
                    {
                        //Ask the user if the corresponding credit entry should be updated.
                        string theMessage = "";
                        if (selectedLanguage == "en")
                        {
                            theMessage = "The item on the credit invoice will be deleted. Do you want to continue?";
                        }
                        else if (selectedLanguage == "no")
                        {
                            theMessage = "Oppføringen på kredittfakturaen blir slettet. Vil du fortsette?";
                        }
                        else if (selectedLanguage == "de")
                        {
                            theMessage = "Elementet på kreditfakturaen slettes. Vil du fortsætte?";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            theMessage = "Luottolaskun kohde poistetaan. Haluatko jatkaa?";
                        }
                        else
                        {
                            theMessage = "Posten på kreditfakturan kommer att tas bort. Vill du fortsätta?";
                        }
                        // No returns before any credit post is deactivated and before the order is
                        // saved.
                        if (MessageBox.Show(this, theMessage, GetMessageTitle(theMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }

                        //Sets the credit post to inactive
                        try
                        {
                            // Marks inactive all credit posts linked to ServicePosts of this order
                            // and stamps DateModified and UserModified with the current time and
                            // user.
                            SqlCommand sqlCommandE = new SqlCommand();
                            sqlCommandE.Connection = connection;
                            sqlCommandE.CommandType = CommandType.Text;
                            string sqlQueryE = "";

                            sqlQueryE = "UPDATE CreditServicePost SET CreditServicePost.Active = 'False', CreditServicePost.DateModified = @DateModified,  CreditServicePost.UserModified = @UserModified  FROM CreditServicePost, ServicePost WHERE CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ServicePost.OrderServiceID = @OrderServiceID";

                            sqlCommandE.CommandText = string.Format(sqlQueryE, Name);
                            sqlCommandE.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                            sqlCommandE.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                            sqlCommandE.Parameters.AddWithValue("@OrderServiceID", currentOrderService);

                            connection.Open();

                            Int32 rowsAffected = sqlCommandE.ExecuteNonQuery();
                        }
                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }

                //Used to create a credit post and a credit bill
                if (changedTransaction == trueValue && !(string.IsNullOrEmpty(tempBillNumber))
                    && !(string.IsNullOrEmpty(orderServicePostID)) && tempBilled == trueValue)
                {
                    //Ask the user if the credit entry should be created.
                    string theMessage = "";
                    // Credit step: it runs only when the order is newly terminated and the invoice
                    // lookup found a finalised bill. tempBillNumber and orderServicePostID stay
                    // empty unless a watched field was marked changed, and in that case no credit
                    // is made. The prompt shows the invoice number, for example 1042, in the text
                    // chosen by selectedLanguage.
                    if (selectedLanguage=="en")
                    {
                        theMessage = "The order is invoiced on invoice no " + tempBillNumber + ". If you continue, this will be credited. Do you want to continue?";
                    }
                    else if (selectedLanguage=="no")
                    {
                        theMessage = "Ordren faktureres på faktura nr. " + tempBillNumber + ". Hvis du fortsetter, vil dette bli kreditert. Vil du fortsette?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        theMessage = "Ordren faktureres på faktura nr. " + tempBillNumber + ". Hvis du fortsætter, krediteres dette. Vil du fortsætte?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        theMessage = "Tilaus laskutetaan laskulla nro " + tempBillNumber + ". Jos jatkat, se hyvitetään. Haluatko jatkaa?";
                    }
                    else
                    {
                        theMessage = "Ordern är fakturerad på faktura nr " + tempBillNumber + ". Om du fortsätter kommer denna att krediteras. Vill du fortsätta?";
                    }
                    // No ends the save before the credit bill and the order are written.
                    if (MessageBox.Show(this, theMessage, GetMessageTitle(theMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }

                    // CustomerID for the credit bill, found from the customer number on the form.
                    // With several matches the loop keeps the last row; with none it stays empty.
                    string customerBillID1 = "";
                    try
                    {
                        //Fetches the customerID to use in the credit bill
                        SqlCommand sqlCommand8 = new SqlCommand();
                        sqlCommand8.Connection = connection;
                        sqlCommand8.CommandType = CommandType.Text;
                        string sqlQuery8 = "";
                        sqlQuery8 = "SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber";
                        sqlCommand8.CommandText = string.Format(sqlQuery8, Name);
                        sqlCommand8.Parameters.AddWithValue("@CustomerNumber", comboBoxOrderServiceCustomerNumber.Text);

                        connection.Open();

                        using (SqlDataReader sqlReader = sqlCommand8.ExecuteReader())
                        {
                            if (sqlReader.HasRows)
                            {
                                while (sqlReader.Read())
                                {
                                    customerBillID1 = sqlReader["CustomerID"].ToString();
                                }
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
                        connection.Close();
                    }

                    // CreateCreditBill returns the new credit bill ID. That ID goes to
                    // CreateCreditServicePost together with this order's ServicePostID, so the
                    // credit line refers to the invoiced line; it is also compared with
                    // currentCreditBill at the end.
                    tempCreditBillID = CreateCreditBill(customerBillID1, textBoxOrderServiceCurrency.Text);
                    CreateCreditServicePost(tempCreditBillID, orderServicePostID);
                }
            }

            // Starts the save work that ProcessStop ends at the normal end of the method.
            ProcessStart();

            // Stays empty if no customer has this number, which skips the CustomerID update
            // further down.
            string customerOrderID = "";
            //Fetch the CustomerID of the selected Customer
            try
            {
                // Only the first row is read here, unlike the credit step above, which keeps the
                // last.
                SqlCommand sqlCommand5 = new SqlCommand();
                sqlCommand5.Connection = connection;
                sqlCommand5.CommandType = CommandType.Text;
                string sqlQuery5 = "";
                sqlQuery5 = "SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber";
                sqlCommand5.CommandText = string.Format(sqlQuery5, Name);
                sqlCommand5.Parameters.AddWithValue("@CustomerNumber", comboBoxOrderServiceCustomerNumber.Text);

                connection.Open();

                using (SqlDataReader sqlReader = sqlCommand5.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();

                        customerOrderID = sqlReader["CustomerID"].ToString();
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
                connection.Close();
            }

            // TemplateServiceID of the template number on the form. An unmatched number leaves it
            // empty, and that empty value is still written to OrderService and Stock.
            string templateServiceID = "";
            //Fetch the TemplateServiceID of the selected Template Service
            try
            {
                SqlCommand sqlCommand6 = new SqlCommand();
                sqlCommand6.Connection = connection;
                sqlCommand6.CommandType = CommandType.Text;
                string sqlQuery6 = "";
                sqlQuery6 = "SELECT TemplateServiceID FROM TemplateService WHERE Number = @Number";
                sqlCommand6.CommandText = string.Format(sqlQuery6, Name);
                sqlCommand6.Parameters.AddWithValue("@Number", comboBoxOrderServiceNumber.Text);

                connection.Open();

                using (SqlDataReader sqlReader = sqlCommand6.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        while (sqlReader.Read())
                        {
                            templateServiceID = sqlReader["TemplateServiceID"].ToString();
                        }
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
                connection.Close();
            }

            //Update the OrderService entry.
            orderServiceUpdateDate = DateTime.Now;
            // One timestamp is used for every history entry and every DateModified in this save,
            // so all records of one save carry the same time.
            DateTime orderServiceModificationDate = orderServiceUpdateDate;
            // HistoryAdd returns an ID that groups the per-field entries below. A field is
            // recorded only when its control shows colorChangedText: numbers go through
            // HistoryAddFloat, text through HistoryAddNvarchar, dates through HistoryAddDate and
            // the check box through HistoryAddBoolean.
            string historyID = HistoryAdd(orderServiceUpdateDate, "OrderService", currentOrderService);
            if (comboBoxOrderServiceYourReference.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "YourReference", comboBoxOrderServiceYourReference.Text);
            }
            if (comboBoxOrderServiceAmount.ForeColor == colorChangedText)
            {
                HistoryAddFloat(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Amount", comboBoxOrderServiceAmount.Text);
            }
            if (comboBoxOrderServiceOurReference.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "OurReference", comboBoxOrderServiceOurReference.Text);
            }
            if (textBoxOrderServicePrice.ForeColor == colorChangedText)
            {
                HistoryAddFloat(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Price", textBoxOrderServicePrice.Text);
            }
            if (comboBoxOrderServiceDiscount.ForeColor == colorChangedText)
            {
                HistoryAddFloat(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Discount", comboBoxOrderServiceDiscount.Text);
            }
            // For the dates, the change mark is read from the label, while the value recorded
            // comes from the date picker.
            if (labelOrderServiceOrderDate.ForeColor == colorChangedText)
            {
                DateTime historyOrderServiceOrderDate;
                historyOrderServiceOrderDate = dateTimePickerOrderServiceOrderDate.Value;
                HistoryAddDate(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "OrderDate", historyOrderServiceOrderDate);
            }
            if (labelOrderServiceBillDate.ForeColor == colorChangedText)
            {
                DateTime historyOrderServiceBillDate;
                historyOrderServiceBillDate = dateTimePickerOrderServiceBillDate.Value;
                HistoryAddDate(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "BillDate", historyOrderServiceBillDate);
            }
            if (textBoxOrderServiceDescription.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Description", textBoxOrderServiceDescription.Text);
            }
            if (comboBoxOrderServiceCampaign.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Campaign", comboBoxOrderServiceCampaign.Text);
            }
            if (comboBoxOrderServiceSupplier.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Supplier", comboBoxOrderServiceSupplier.Text);
            }
            if (textBoxOrderServiceReference.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "AgreementReference", textBoxOrderServiceReference.Text);
            }
            if (textBoxOrderServiceOther.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Other", textBoxOrderServiceOther.Text);
            }
            if (checkBoxOrderServiceTerminated.ForeColor == colorChangedText)
            {
                HistoryAddBoolean(historyID, orderServiceUpdateDate, "OrderService", currentOrderService, "Terminated", checkBoxOrderServiceTerminated.Checked);
            }

            // The full OrderService update runs only when both a customer number and a template
            // number are entered. If either is empty the stored fields stay as they are, yet the
            // CustomerID and Stock steps below still run.
            if (!(string.IsNullOrEmpty(comboBoxOrderServiceCustomerNumber.Text)) && !(string.IsNullOrEmpty(comboBoxOrderServiceNumber.Text)))
            {
                //Connection used to change information in the OrderService table
                SqlConnection connection2 = new SqlConnection();
                // The second connection is opened and closed here on its own, apart from
                // connection.
                connection2 = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection2;
                    sqlCommand.CommandType = CommandType.Text;
                    string sqlQuery = "";

                    sqlQuery = "UPDATE OrderService SET YourReference = @YourReference, TemplateServiceID = @TemplateServiceID, Amount = @Amount, OurReference = @OurReference, Price = @Price, Discount = @Discount, OrderDate = @OrderDate, BillDate = @BillDate, Billed = @Billed, Terminated = @Terminated, Description = @Description, Campaign = @Campaign, Supplier = @Supplier, AgreementReference = @AgreementReference, Other = @Other, DateModified = @DateModified, UserModified = @UserModified WHERE OrderServiceID = @OrderServiceID";

                    sqlCommand.CommandText = string.Format(sqlQuery, Name);
                    sqlCommand.Parameters.AddWithValue("@YourReference", comboBoxOrderServiceYourReference.Text);
                    sqlCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                    // Comma decimals are turned into dots before sending, for example "2,5"
                    // becomes "2.5"; the values are passed as strings.
                    sqlCommand.Parameters.AddWithValue("@Amount", comboBoxOrderServiceAmount.Text.Replace(",", "."));
                    sqlCommand.Parameters.AddWithValue("@OurReference", comboBoxOrderServiceOurReference.Text);
                    sqlCommand.Parameters.AddWithValue("@Price", textBoxOrderServicePrice.Text.Replace(",", "."));
                    sqlCommand.Parameters.AddWithValue("@Discount", comboBoxOrderServiceDiscount.Text.Replace(",", "."));
                    // Order and bill dates go through ConvertToSqlDate, while DateModified uses
                    // ConvertToSqlDateTime.
                    sqlCommand.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(dateTimePickerOrderServiceOrderDate.Value));
                    sqlCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerOrderServiceBillDate.Value));
                    // Billed and Terminated are taken directly from the check boxes.
                    sqlCommand.Parameters.AddWithValue("@Billed", checkBoxOrderServiceBilled.Checked);
                    sqlCommand.Parameters.AddWithValue("@Terminated", checkBoxOrderServiceTerminated.Checked);
                    sqlCommand.Parameters.AddWithValue("@Description", textBoxOrderServiceDescription.Text);
                    sqlCommand.Parameters.AddWithValue("@Campaign", comboBoxOrderServiceCampaign.Text);
                    sqlCommand.Parameters.AddWithValue("@Supplier", comboBoxOrderServiceSupplier.Text);
                    sqlCommand.Parameters.AddWithValue("@AgreementReference", textBoxOrderServiceReference.Text);
                    sqlCommand.Parameters.AddWithValue("@Other", textBoxOrderServiceOther.Text);
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(orderServiceUpdateDate));
                    sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    sqlCommand.Parameters.AddWithValue("@OrderServiceID", currentOrderService);

                    connection2.Open();

                    Int32 rowsAffected = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    connection2.Close();
                }
            }
            // Runs only when the customer lookup found a match, so an unknown customer number
            // leaves the stored CustomerID unchanged.
            if (customerOrderID != "")
            {
                //Update the CustomerID of OrderService
                try
                {
                    SqlCommand sqlCommand6 = new SqlCommand();
                    sqlCommand6.Connection = connection;
                    sqlCommand6.CommandType = CommandType.Text;
                    string sqlQuery6 = "";
                    sqlQuery6 = "UPDATE OrderService SET  CustomerID = @CustomerID WHERE OrderServiceID = @OrderServiceID";
                    sqlCommand6.CommandText = string.Format(sqlQuery6, Name);
                    sqlCommand6.Parameters.AddWithValue("@CustomerID", customerOrderID);
                    sqlCommand6.Parameters.AddWithValue("@OrderServiceID", currentOrderService);

                    connection.Open();

                    Int32 rowsAffected = sqlCommand6.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }

            //Update the Stock entry.
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = connection;
                sqlCommand2.CommandType = CommandType.Text;
                // Stock stores the order as a negative quantity: an amount of 3 becomes -3.
                Double quantityStockDouble = -ConvertPriceFromStringToDouble(comboBoxOrderServiceAmount.Text);
                string sqlQuery2 = "";

                // Only active Stock rows tied to this order are changed; if there are none,
                // nothing is inserted.
                sqlQuery2 = "UPDATE Stock SET TemplateServiceID = @TemplateServiceID, Date = @Date, Quantity = @Quantity, Supplier = @Supplier, Description = @Description, Terminated = @Terminated, DateModified = @DateModified, UserModified = @UserModified WHERE Active = 'True' AND OrderServiceID = @OrderServiceID";

                sqlCommand2.CommandText = string.Format(sqlQuery2, Name);
                sqlCommand2.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                sqlCommand2.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePickerOrderServiceOrderDate.Value));
                // The double is formatted with the current culture and any comma is swapped for a
                // dot, for example -2,5 becomes "-2.5".
                sqlCommand2.Parameters.AddWithValue("@Quantity", quantityStockDouble.ToString().Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Supplier", comboBoxOrderServiceSupplier.Text);
                sqlCommand2.Parameters.AddWithValue("@Description", textBoxOrderServiceDescription.Text);
                sqlCommand2.Parameters.AddWithValue("@Terminated", checkBoxOrderServiceTerminated.Checked);
                sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(orderServiceModificationDate));
                sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                sqlCommand2.Parameters.AddWithValue("@OrderServiceID", currentOrderService);

                connection.Open();

                Int32 rowsAffected = sqlCommand2.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                connection.Close();
            }

            //If the user wants to update the corresponding invoice entry it will change the Amount, Price, Discount and Description of ServicePost, and the Bill's Payment information
            if (changeBillChecked == trueValue)
            {
                // Even after a Yes, the ServicePost is updated only when an invoiced field
                // changed. The bill date label is not in this list, unlike the check before the
                // prompt.
                if (comboBoxOrderServiceAmount.ForeColor == colorChangedText
                    || textBoxOrderServicePrice.ForeColor == colorChangedText
                    || comboBoxOrderServiceDiscount.ForeColor == colorChangedText
                    || textBoxOrderServiceDescription.ForeColor == colorChangedText
                    || checkBoxOrderServiceTerminated.ForeColor == colorChangedText)
                {
                    bool checkTerminated = true;
                    // Active is the inverse of Terminated: a checked box gives Active false, so
                    // the invoice line of a terminated order is deactivated.
                    checkTerminated = checkBoxOrderServiceTerminated.Checked == trueValue ? false : checkTerminated;
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = connection;
                        sqlCommand1.CommandType = CommandType.Text;
                        string sqlQuery1 = "";

                        //An update query for the ServicePost table
                        sqlQuery1 = "UPDATE ServicePost SET Active = @Active, Amount = @Amount, Price = @Price, Discount = @Discount, Description = @Description, DateModified = @DateModified, UserModified = @UserModified WHERE ServicePostID = @ServicePostID";
                        sqlCommand1.CommandText = string.Format(sqlQuery1, Name);
                        sqlCommand1.Parameters.AddWithValue("@Active", checkTerminated);
                        sqlCommand1.Parameters.AddWithValue("@Amount", comboBoxOrderServiceAmount.Text.Replace(",", "."));
                        sqlCommand1.Parameters.AddWithValue("@Price", textBoxOrderServicePrice.Text.Replace(",", "."));
                        sqlCommand1.Parameters.AddWithValue("@Discount", comboBoxOrderServiceDiscount.Text.Replace(",", "."));
                        sqlCommand1.Parameters.AddWithValue("@Description", textBoxOrderServiceDescription.Text);
                        sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(orderServiceModificationDate));
                        sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                        // orderServicePostID comes from the invoice lookup and is the same
                        // ServicePost the user agreed to update.
                        sqlCommand1.Parameters.AddWithValue("@ServicePostID", orderServicePostID);

                        connection.Open();

                        Int32 rowsAffected1 = sqlCommand1.ExecuteNonQuery();
                    }
                    catch (SqlException sqlException)
                    {
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            //Update the StockTransaction transaction and the StockTemplate if necessary.
            if (textBoxStockTemplateNumber.Text == comboBoxOrderServiceNumber.Text)
            {
                // Stock views are refreshed only when the stock tab's template number equals this
                // order's template number. The transaction and template are updated first, then
                // the transaction list is reloaded for the Stock row found by this order's
                // OrderServiceID.
                UpdateCurrentStockTransaction();
                UpdateCurrentStockTemplate(false);
                StockListUpdateCurrentList(GetStockID($" OrderServiceID = '{currentOrderService}'"), listViewStockTransaction);
            }

            OrderServiceSaved();

            // The open bill and credit bill views are reloaded only when they show the bill this
            // save touched.
            if (currentBill == tempBillID)
            {
                UpdateCurrentBill();
            }

            if (currentCreditBill == tempCreditBillID)
            {
                UpdateCurrentCreditBill();
            }

            // Runs after all updates; then the order and template lists are reloaded and the
            // update is logged against currentOrderService.
            HistoryInsertSqlQuery();
            OrderServiceListUpdateCurrentList(textBoxOrderServiceOrderNumber.Text, listViewOrderService);
            TemplateServiceListUpdateCurrentList(comboBoxOrderServiceNumber.Text, listViewStockTemplate);
            InsertLogEntry(SqlTransactionType.Update, "OrderService", currentOrderService);
            // Ends the work begun by ProcessStart.
            ProcessStop();
        }

        /// <summary>
        /// Exit menu: when boolLocalServer is set, the local server is stopped first, and then the
        /// form is closed.
        /// </summary>
        private void avslutaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool trueValue = true;

            if (boolLocalServer == trueValue)
            {
                CloseServer();
            }

            Close();
        }

        private void buttonCustomerSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            // UserAccess.None is 0, so a user without this permission cannot have the button
            // enabled; any attempt to enable it is undone here.
            if(loggedInUser.CustomerSaveNew == UserAccess.None)
            {
                buttonCustomerSaveNew.Enabled = false;
            }
        }

        private void buttonCustomerSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            // Same rule for the save-changes button: a user whose CustomerSaveChanges is
            // UserAccess.None cannot keep it enabled.
            if (loggedInUser.CustomerSaveChanges == UserAccess.None)
            {
                // The nested EnabledChanged raised by this assignment sets false again without a
                // change, so no further event follows.
                buttonCustomerSaveChanges.Enabled = false;
            }
        }


    }


}
