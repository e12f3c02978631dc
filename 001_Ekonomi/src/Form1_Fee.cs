/*
 * Keeps fee templates and customer fee orders in step between this form and a SQL Server database.
 * Active templates are loaded into a list view and into the Add Order form's fee combo box. New
 * fee orders are inserted under a computed order number, and edits are saved with history rows and
 * optional removal from an unbilled invoice. List rows are then refreshed from the database. Each
 * database step opens the connection from ConnectToDatabase(databaseConnection2), runs one command
 * and closes it in a finally block, while currentOrderFee carries the identity of the fee order
 * being edited between methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region Fee

        /// <summary>
        /// When focus leaves the template price box, its text is rewritten by ConvertToPrice using
        /// the currency currently chosen in the template fee currency combo box, so the stored text
        /// always follows that currency's format.
        /// </summary>
        private void textBoxTemplateFeePrice_Leave(object sender, EventArgs e)
        {
            textBoxTemplateFeePrice.Text = ConvertToPrice(comboBoxTemplateFeeCurrency.Text, textBoxTemplateFeePrice.Text, false, false);
        }

        /// <summary>
        /// Rebuilds the template list view and the Add Order form's fee combo box from active
        /// TemplateFee rows ordered by Number. Both are cleared before the query, so a failed query
        /// or an empty table leaves them empty, and the button states are then left as they were.
        /// </summary>
        private void TemplateFeeListUpdate()
        {
            listViewTemplateFee.Items.Clear();
            AddOrderForm.comboBoxFee.Items.Clear();
            SqlConnection mySqlConnection = new SqlConnection();
            SqlDataReader myDataReader;
            SqlCommand myCommand;
            // The SqlConnection created above is replaced here by the one ConnectToDatabase
            // returns; only this returned connection is opened and closed below.
            mySqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;

                string strSql = "";

                strSql = "SELECT TemplateFeeID,Number,Name,Description FROM TemplateFee WHERE Active = 'True' ORDER BY Number ASC";

                myCommand.CommandText = String.Format(strSql, Name);
                mySqlConnection.Open();
                myDataReader = myCommand.ExecuteReader();

                // Button states and the saved state are changed only when at least one active
                // template exists.
                if (myDataReader.HasRows)
                {
                    listViewTemplateFee.Items.Clear();
                    // boolChangeText is held false while rows are added and set back to true once
                    // the loop ends.
                    boolChangeText = false;
                    while (myDataReader.Read())
                    {
                        TemplateFeeAddItem(myDataReader["Number"].ToString(), myDataReader["Name"].ToString(), myDataReader["Description"].ToString());
                        // Combo entries are the template number followed by its name in
                        // parentheses, for example number 10 and name Reminder give "10
                        // (Reminder)".
                        AddOrderForm.comboBoxFee.Items.Add(myDataReader["Number"] + " (" + myDataReader["Name"] + ")");
                    }
                    boolChangeText = true;
                    // After a successful load the template editor is marked saved: Delete is
                    // enabled while Save New and Save Changes are disabled until something is
                    // edited.
                    TemplateFeeSaved();
                    buttonTemplateFeeDelete.Enabled = true;
                    buttonTemplateFeeSaveNew.Enabled = false;
                    buttonTemplateFeeSaveChanges.Enabled = false;
                }
            }
            catch (SqlException myException)
            {
                // Only SqlException is caught and reported through SqlExceptionError; any other
                // exception type leaves the method, with the finally block still closing the
                // connection.
                SqlExceptionError(myException);
            }
            finally
            {
                mySqlConnection.Close();
            }
        }

        /// <summary>
        /// Clicking the column already sorted on flips the direction; clicking any other column
        /// starts ascending. Example: column 2 clicked twice sorts ascending, then descending; a
        /// later click on column 3 sorts ascending again.
        /// </summary>
        private void listViewTemplateFee_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == currentColumnTemplateFee)
            {
                switch (currentSortAscendingTemplateFee)
                {
                    case true:
                        currentSortAscendingTemplateFee = false;
                        break;
                    case false:
                        currentSortAscendingTemplateFee = true;
                        break;
                }
            }
            else
            {
                currentSortAscendingTemplateFee = true;
            }

            // The clicked column is stored before sorting so the next click can tell whether the
            // same column was chosen again.
            currentColumnTemplateFee = (short)e.Column;
            SortListView(listViewTemplateFee, (short)e.Column, currentSortAscendingTemplateFee);
        }

        /// <summary>
        /// Resolves the customer from the typed customer number and the template from the chosen
        /// fee number, then hands both IDs to OrderFeeInsert. Single quotes are doubled because the
        /// filter is passed to GetCustomerID as a SQL text literal, so O'Neil becomes 'O''Neil'. An
        /// empty ID means no customer matched and only a message is shown.
        /// </summary>
        private void OrderFeeSaveNew()
        {
            string strMessageBox;
            string strCustomerID = GetCustomerID("CustomerNumber = '" + comboBoxOrderFeeCustomerNumber.Text.Trim().Replace("'", "''") + "'");
            if (strCustomerID == "")
            {
                // The message text is chosen by selectedLanguage; any code other than the four
                // tested ones gets the text in the final else branch.
                if (selectedLanguage == "en")
                {
                    strMessageBox = "The customer number specified is incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessageBox = "Det oppgitte kundenummeret er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessageBox = "Det angivne kundenummer er forkert.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessageBox = "Määritetty asiakasnumero on virheellinen.";
                }
                else
                {
                    strMessageBox = "Kundnumret som angetts är inte korrekt.";
                }
                // The title passed to MessageBox.Show is derived from the message itself through
                // GetMessageTitle.
                MessageBox.Show(strMessageBox, GetMessageTitle(strMessageBox), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                SqlConnection mySqlConnection = new SqlConnection();
                mySqlConnection = ConnectToDatabase(databaseConnection2);
                SqlCommand myCommand;
                SqlDataReader myDataReader;

                // ProcessStart runs before the template lookup; ProcessStop is reached only after
                // OrderFeeInsert returns.
                ProcessStart();

                string strTemplateFeeID = "";

                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = mySqlConnection;
                    myCommand.CommandType = CommandType.Text;
                    string strSql = "";
                    // The template is found by its Number; if several rows share it, the loop
                    // keeps the ID from the last row read, and if none match strTemplateFeeID
                    // stays empty and is still passed on.
                    strSql = "SELECT TemplateFeeID FROM TemplateFee WHERE Number = @Number";

                    myCommand.CommandText = String.Format(strSql, Name);
                    myCommand.Parameters.AddWithValue("@Number", comboBoxOrderFeeNumber.Text);
                    mySqlConnection.Open();
                    myDataReader = myCommand.ExecuteReader();
                    if (myDataReader.HasRows)
                    {
                        while (myDataReader.Read())
                        {
                            strTemplateFeeID = myDataReader["TemplateFeeID"].ToString();
                        }
                    }
                }
                catch (SqlException myException)
                {
                    SqlExceptionError(myException);
                    // On a SqlException the method returns before any insert; the finally block
                    // still closes the connection on the way out.
                    return;
                }
                finally
                {
                    mySqlConnection.Close();
                }

                OrderFeeInsert(strCustomerID, strTemplateFeeID);

                ProcessStop();
            }
        }

        /// <summary>
        /// Computes the next order number, inserts the OrderFee row, keeps its new identity in
        /// currentOrderFee, appends a list row built from the form values and writes an insert log
        /// entry.
        /// </summary>
        private void OrderFeeInsert(string customerID, string templateID)
        {
            long intOrderNumber = 1;
            long intTempOrderNumberAgreement;
            long intTempOrderNumberService;
            long intTempOrderNumberFee;

            // With shared numbering the next number follows the highest latest order number across
            // agreements, services and fees, plus increamentOrderNumber, raised to
            // minimumOrderNumber when lower. Example: latest 120, 135 and 128 with increment 1
            // give 136; with a minimum of 1000 the result becomes 1000.
            if (!separateOrderNumber)
            {
                intTempOrderNumberAgreement = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false));
                intTempOrderNumberService = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false));
                intTempOrderNumberFee = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));

                intOrderNumber = intTempOrderNumberAgreement;
                if (intTempOrderNumberAgreement < intTempOrderNumberService)
                {
                    intOrderNumber = intTempOrderNumberService;
                }
                if (intOrderNumber < intTempOrderNumberFee)
                {
                    intOrderNumber = intTempOrderNumberFee;
                }
                intOrderNumber = intOrderNumber + increamentOrderNumber;
                long intConfigureNumber = minimumOrderNumber;
                if (intOrderNumber < intConfigureNumber)
                {
                    intOrderNumber = intConfigureNumber;
                }
            }
            else
            {
                // With separate numbering only the latest OrderFee number is used, plus the
                // increment; minimumOrderNumber is not applied in this branch.
                long intTempOrderNumber = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));
                intOrderNumber = intTempOrderNumber + increamentOrderNumber;
            }

            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;
                DateTime myDateTime = System.DateTime.Now;
                DateTime dt = System.DateTime.Now;
                string strSql = "";
                // The INSERT and select @@identity run in one batch, so the reader's single row
                // holds the new OrderFeeID as IdentityNo; Active is written as the literal 'True'
                // while every other column is parameterized.
                strSql = "INSERT INTO [OrderFee] ([Active],[CustomerID],[OrderNumber],[TemplateFeeID],[Price],[OrderDate],[BillDate],[Billed],[Terminated],[Description],[BillFee],[Interest],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                         "VALUES('" + "True" + "', @CustomerID, @OrderNumber, @TemplateFeeID, @Price, @OrderDate, @BillDate, @Billed, @Terminated, @Description, @BillFee, @Interest, @Other, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";

                myCommand.CommandText = String.Format(strSql, Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID);
                // The order number is sent as text, for example 136 becomes "136".
                myCommand.Parameters.AddWithValue("@OrderNumber", intOrderNumber.ToString());
                myCommand.Parameters.AddWithValue("@TemplateFeeID", templateID);
                // Commas in the price are replaced with dots, so "12,50" is sent as "12.50".
                myCommand.Parameters.AddWithValue("@Price", textBoxOrderFeePrice.Text.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(dateTimePickerOrderFeeOrderDate.Value));
                myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerOrderFeeBillDate.Value));
                // Check box states are sent as the strings "True" or "False" produced by
                // bool.ToString, matching the 'True' text used in the queries' Active filters.
                myCommand.Parameters.AddWithValue("@Billed", checkBoxOrderFeeBilled.Checked.ToString());
                myCommand.Parameters.AddWithValue("@Terminated", checkBoxOrderFeeTerminated.Checked.ToString());
                myCommand.Parameters.AddWithValue("@Description", textBoxOrderFeeDescription.Text);
                myCommand.Parameters.AddWithValue("@BillFee", checkBoxOrderFeeBill.Checked.ToString());
                myCommand.Parameters.AddWithValue("@Interest", checkBoxOrderFeeInterest.Checked.ToString());
                myCommand.Parameters.AddWithValue("@Other", textBoxOrderFeeOther.Text);
                // DateCreated and DateModified come from two separate DateTime.Now reads taken
                // just before the SQL text is built.
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                mySqlConnection.Open();
                SqlDataReader myDataReader = myCommand.ExecuteReader();
                if (myDataReader.HasRows)
                {
                    myDataReader.Read();
                    // currentOrderFee is overwritten only when the batch returns a row; later
                    // edits and the log entry use this value.
                    currentOrderFee = myDataReader["IdentityNo"].ToString();
                }
                mySqlConnection.Close();
                // OrderFeeSaved runs only after the insert and identity read have completed
                // without a SqlException.
                OrderFeeSaved();
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                // Returning here skips the list update and the log entry; the finally block still
                // closes the connection.
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // Update list
            textBoxOrderFeeOrderNumber.Text = intOrderNumber.ToString();
            // The new list row is built from the form's current values, not reread from the
            // database.
            DateTime myDateTime2 = dateTimePickerOrderFeeOrderDate.Value;
            OrderFeeAddItem(intOrderNumber.ToString(), myDateTime2.ToString(), comboBoxOrderFeeCustomerNumber.Text, comboBoxOrderFeeCustomerName.Text, comboBoxOrderFeeNumber.Text, comboBoxOrderFeeName.Text, textBoxOrderFeePrice.Text);
            
            // The insert is logged under the identity kept in currentOrderFee.
            InsertLogEntry(SqlTransactionType.Insert, "OrderFee", currentOrderFee);
        }

        /// <summary>
        /// Appends one row to the fee order list with order number, date, customer number, customer
        /// name, fee number, fee name and price, in that column order;
        /// OrderFeeListUpdateCurrentList writes to the same subitem indexes 0 to 6.
        /// </summary>
        private void OrderFeeAddItem(string orderNumber, string date, string customerNumber, string customerName, string number, string name, string price)
        {
            try
            {
                // The date text is parsed and shown in short date form; if parsing throws, a fixed
                // placeholder text replaces the date instead.
                DateTime newDate = System.Convert.ToDateTime(date);
                date = System.Convert.ToString(newDate.ToShortDateString());
            }
            catch (Exception)
            {
                date = "Fel format";
            }

            ListViewItem item1 = new ListViewItem();
            item1.Text = orderNumber;
            item1.SubItems.Add(date);
            item1.SubItems.Add(customerNumber);
            item1.SubItems.Add(customerName);
            item1.SubItems.Add(number);
            item1.SubItems.Add(name);
            // The price is formatted with the currency shown in the order fee currency box before
            // it is shown.
            item1.SubItems.Add(ConvertToPrice(textBoxOrderFeeCurrency.Text, price, false, false));
            listViewOrderFee.Items.Add(item1);
            if (item1 is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Saves edits to the fee order in currentOrderFee, but only when both a customer number
        /// and a fee number are entered; otherwise nothing happens. Steps run in order: billed
        /// warning, invoice removal on termination, ID lookups, history, update, customer update,
        /// list refresh, log.
        /// </summary>
        private void OrderFeeSaveChanges()
        {
            if (!String.IsNullOrEmpty(comboBoxOrderFeeCustomerNumber.Text) && !String.IsNullOrEmpty(comboBoxOrderFeeNumber.Text))
            {
                // The warning appears only when boolMessageHelp is on and the fee is marked
                // billed; answering No stops the save before any database work.
                if (boolMessageHelp == true && checkBoxOrderFeeBilled.Checked == true)
                {
                    string strMessageBox;
                    if (selectedLanguage == "en")
                    {
                        strMessageBox = "This fee has already been billed. Any changes will not automatically be made to the corresponding invoice item. Do you want to continue saving?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessageBox = "Denne avgiften er allerede fakturert. Eventuelle endringer vil ikke automatisk bli gjort til den tilsvarende fakturaoppføringen. Vil du fortsette å lagre?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessageBox = "Dette gebyr er allerede faktureret. Eventuelle ændringer vil ikke automatisk blive foretaget til den tilsvarende fakturaelement. Vil du fortsætte med at gemme?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessageBox = "Tämä maksu on jo laskutettu. Muutoksia ei automaattisesti tehdä vastaavaan laskuerään. Haluatko jatkaa tallentamista?";
                    }
                    else
                    {
                        strMessageBox = "Denna avgift har redan fakturerats. Eventuella ändringar kommer inte automatiskt att göras på motsvarande fakturapost. Vill du fortsätta spara?";
                    }
                    DialogResult result = MessageBox.Show(this, strMessageBox, GetMessageTitle(strMessageBox), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.No)
                    {
                        return;
                    }
                }

                SqlConnection mySqlConnection = new SqlConnection();
                mySqlConnection = ConnectToDatabase(databaseConnection2);
                SqlCommand myCommand;
                SqlDataReader myDataReader;

                // When Terminated is checked, the stored row is read first to see whether this
                // save is what terminates the fee.
                if (checkBoxOrderFeeTerminated.Checked == true)
                {
                    bool boolInUse = false;
                    try
                    {
                        myCommand = new SqlCommand();
                        myCommand.Connection = mySqlConnection;
                        myCommand.CommandType = CommandType.Text;
                        string strSql = "";
                        strSql = "SELECT Terminated FROM OrderFee WHERE OrderFeeID = @OrderFeeID";

                        myCommand.CommandText = String.Format(strSql, Name);
                        myCommand.Parameters.AddWithValue("@OrderFeeID", currentOrderFee);
                        mySqlConnection.Open();
                        myDataReader = myCommand.ExecuteReader();
                        if (myDataReader.HasRows)
                        {
                            while (myDataReader.Read())
                            {
                                // Terminated is read as text and parsed with Convert.ToBoolean, so
                                // the column must hold "True" or "False"; a stored false sets
                                // boolInUse, meaning the fee was still active.
                                if (!Convert.ToBoolean(myDataReader["Terminated"].ToString()))
                                {
                                    boolInUse = true;
                                }
                            }
                        }
                    }
                    catch (SqlException myException)
                    {
                        SqlExceptionError(myException);
                        return;
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }

                    // For a fee being newly terminated, the invoice it is posted to is found
                    // through active FeePost rows; with several rows, the last bill number and
                    // billed flag read are kept.
                    if (boolInUse == true)
                    {
                        string strBillNumber = "";
                        bool boolBilled = false;
                        try
                        {
                            myCommand = new SqlCommand();
                            myCommand.Connection = mySqlConnection;
                            myCommand.CommandType = CommandType.Text;
                            string strSql2 = "";
                            strSql2 = "SELECT Bill.BillNumber,Bill.Billed FROM Bill,FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = Bill.BillID AND FeePost.OrderFeeID = @OrderFeeID";

                            myCommand.CommandText = String.Format(strSql2, Name);
                            myCommand.Parameters.AddWithValue("@OrderFeeID", currentOrderFee);
                            mySqlConnection.Open();
                            myDataReader = myCommand.ExecuteReader();
                            if (myDataReader.HasRows)
                            {
                                while (myDataReader.Read())
                                {
                                    strBillNumber = myDataReader["BillNumber"].ToString();
                                    boolBilled = Convert.ToBoolean(myDataReader["Billed"].ToString());
                                }
                            }
                        }
                        catch (SqlException myException)
                        {
                            SqlExceptionError(myException);
                            return;
                        }
                        finally
                        {
                            mySqlConnection.Close();
                        }

                        // Only an invoice that exists and is not yet billed prompts the user; if
                        // no invoice was found or it is already billed, the save continues and
                        // FeePost is left unchanged.
                        if (!String.IsNullOrEmpty(strBillNumber) && boolBilled != true)
                        {
                            string strMessageBox;
                            if (selectedLanguage == "en")
                            {
                                strMessageBox = "The fee will be removed from invoice no. " + strBillNumber + ". Do you want to delete this fee?";
                            }
                            else if (selectedLanguage == "no")
                            {
                                strMessageBox = "Avgiften vil bli fjernet fra faktura nr. " + strBillNumber + ". Vil du slette denne avgiften?";
                            }
                            else if (selectedLanguage == "de")
                            {
                                strMessageBox = "Gebyret bliver fjernet fra faktura nr. " + strBillNumber + ". Vil du slette denne gebyr?";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                strMessageBox = "Maksu poistetaan laskun numerosta " + strBillNumber + ". Haluatko poistaa tämän maksun?";
                            }
                            else
                            {
                                strMessageBox = "Avgiften kommer att tas bort från faktura nr " + strBillNumber + ". Vill du ta bort denna avgift?";
                            }
                            DialogResult result = MessageBox.Show(this, strMessageBox, GetMessageTitle(strMessageBox), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            if (result == DialogResult.No)
                            {
                                // Answering No cancels the whole save, so the fee row is not
                                // updated.
                                return;
                            }
                            else if (result == DialogResult.Yes)
                            {
                                try
                                {
                                    myCommand = new SqlCommand();
                                    myCommand.Connection = mySqlConnection;
                                    myCommand.CommandType = CommandType.Text;
                                    string strSqlUpdate = "";
                                    // Every FeePost row with this OrderFeeID is set inactive,
                                    // recording the current user as UserModified.
                                    strSqlUpdate = "UPDATE FeePost SET Active = 'False',UserModified = @UserModified WHERE OrderFeeID = @OrderFeeID";

                                    myCommand.CommandText = String.Format(strSqlUpdate, Name);
                                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                                    myCommand.Parameters.AddWithValue("@OrderFeeID", currentOrderFee);
                                    mySqlConnection.Open();
                                    int recordsAffected = myCommand.ExecuteNonQuery();
                                }
                                catch (SqlException myException)
                                {
                                    SqlExceptionError(myException);
                                    return;
                                }
                                finally
                                {
                                    mySqlConnection.Close();
                                }
                            }
                        }
                    }
                }

                // ProcessStart is called only once the confirmations above have been passed.
                ProcessStart();

                string strCustomerID = "";
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = mySqlConnection;
                    myCommand.CommandType = CommandType.Text;
                    string strSql = "";
                    // The customer ID is resolved again from the customer number in the combo box;
                    // when nothing matches it stays empty and the customer update below is
                    // skipped.
                    strSql = "SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber";

                    myCommand.CommandText = String.Format(strSql, Name);
                    myCommand.Parameters.AddWithValue("@CustomerNumber", comboBoxOrderFeeCustomerNumber.Text);
                    mySqlConnection.Open();
                    myDataReader = myCommand.ExecuteReader();
                    if (myDataReader.HasRows)
                    {
                        myDataReader.Read();
                        strCustomerID = myDataReader["CustomerID"].ToString();
                    }
                }
                catch (SqlException myException)
                {
                    SqlExceptionError(myException);
                    return;
                }
                finally
                {
                    mySqlConnection.Close();
                }

                string strTemplateFeeID = "";
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = mySqlConnection;
                    myCommand.CommandType = CommandType.Text;
                    string strSql = "";
                    // The template ID is resolved from the fee number as in OrderFeeSaveNew; with
                    // several matches the last row read wins, and with none an empty value is
                    // written.
                    strSql = "SELECT TemplateFeeID FROM TemplateFee WHERE Number = @Number";

                    myCommand.CommandText = String.Format(strSql, Name);
                    myCommand.Parameters.AddWithValue("@Number", comboBoxOrderFeeNumber.Text);
                    mySqlConnection.Open();
                    myDataReader = myCommand.ExecuteReader();
                    if (myDataReader.HasRows)
                    {
                        while (myDataReader.Read())
                        {
                            strTemplateFeeID = myDataReader["TemplateFeeID"].ToString();
                        }
                    }
                }
                catch (SqlException myException)
                {
                    SqlExceptionError(myException);
                    return;
                }
                finally
                {
                    mySqlConnection.Close();
                }

                // One timestamp serves the history header, each history row and DateModified, so
                // they all carry the same time.
                DateTime myDateTime = System.DateTime.Now;
                // Add rows to history
                string historyID = HistoryAdd(myDateTime, "OrderFee", currentOrderFee);

                // Text
                if (textBoxOrderFeePrice.ForeColor == colorChangedText)
                {
                    // Only fields whose control ForeColor equals colorChangedText get a history
                    // row, each tied to the historyID from HistoryAdd; price, both dates,
                    // description and other text are tracked, while check boxes and the template
                    // are not.
                    HistoryAddFloat(historyID, myDateTime, "OrderFee", currentOrderFee, "Price", textBoxOrderFeePrice.Text);
                }
                // Date 1
                if (dateTimePickerOrderFeeOrderDate.ForeColor == colorChangedText)
                {
                    DateTime dtValueOrderDate = dateTimePickerOrderFeeOrderDate.Value;
                    HistoryAddDate(historyID, myDateTime, "OrderFee", currentOrderFee, "OrderDate", dtValueOrderDate);
                }
                // Date 2
                if (dateTimePickerOrderFeeBillDate.ForeColor == colorChangedText)
                {
                    DateTime dtValueBillDate = dateTimePickerOrderFeeBillDate.Value;
                    HistoryAddDate(historyID, myDateTime, "OrderFee", currentOrderFee, "BillDate", dtValueBillDate);
                }
                // Textbox 1
                if (textBoxOrderFeeDescription.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyID, myDateTime, "OrderFee", currentOrderFee, "Description", textBoxOrderFeeDescription.Text);
                }
                // Textbox 2
                if (textBoxOrderFeeOther.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyID, myDateTime, "OrderFee", currentOrderFee, "Other", textBoxOrderFeeOther.Text);
                }

                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = mySqlConnection;
                    myCommand.CommandType = CommandType.Text;
                    string strSql = "";
                    // All editable columns are written in one UPDATE keyed by currentOrderFee; the
                    // customer is handled by a separate statement afterwards.
                    strSql = "UPDATE OrderFee SET TemplateFeeID = @TemplateFeeID, Price = @Price, OrderDate = @OrderDate, BillDate = @BillDate, Billed = @Billed, Terminated = @Terminated, Description = @Description, BillFee = @BillFee, Interest = @Interest, Other = @Other, DateModified = @DateModified, UserModified = @UserModified WHERE OrderFeeID = @OrderFeeID";

                    myCommand.CommandText = String.Format(strSql, Name);
                    myCommand.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
                    myCommand.Parameters.AddWithValue("@Price", textBoxOrderFeePrice.Text.Replace(",", "."));
                    myCommand.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(dateTimePickerOrderFeeOrderDate.Value));
                    myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerOrderFeeBillDate.Value));
                    myCommand.Parameters.AddWithValue("@Billed", checkBoxOrderFeeBilled.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@Terminated", checkBoxOrderFeeTerminated.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@Description", textBoxOrderFeeDescription.Text);
                    myCommand.Parameters.AddWithValue("@BillFee", checkBoxOrderFeeBill.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@Interest", checkBoxOrderFeeInterest.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@Other", textBoxOrderFeeOther.Text);
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateTime));
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    myCommand.Parameters.AddWithValue("@OrderFeeID", currentOrderFee);
                    mySqlConnection.Open();
                    int recordsAffected = myCommand.ExecuteNonQuery();
                }
                catch (SqlException myException)
                {
                    SqlExceptionError(myException);
                    return;
                }
                finally
                {
                    mySqlConnection.Close();
                }

                // Uppdatera kund
                if (strCustomerID != "")
                {
                    try
                    {
                        myCommand = new SqlCommand();
                        myCommand.Connection = mySqlConnection;
                        myCommand.CommandType = CommandType.Text;
                        string strSql = "";
                        // The customer is reassigned only when the lookup above found an ID, so an
                        // unknown customer number keeps the stored customer.
                        strSql = "UPDATE OrderFee SET  CustomerID = @CustomerID WHERE OrderFeeID = @OrderFeeID";

                        myCommand.CommandText = String.Format(strSql, Name);
                        myCommand.Parameters.AddWithValue("@CustomerID", strCustomerID);
                        myCommand.Parameters.AddWithValue("@OrderFeeID", currentOrderFee);
                        mySqlConnection.Open();
                        int recordsAffected = myCommand.ExecuteNonQuery();
                    }
                    catch (SqlException myException)
                    {
                        SqlExceptionError(myException);
                        return;
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }
                }

                // After saving, the form is marked saved, queued history is written by
                // HistoryInsertSqlQuery, only the list row with this order number is refreshed,
                // and the update is logged.
                OrderFeeSaved();
                HistoryInsertSqlQuery();
                OrderFeeListUpdateCurrentList(textBoxOrderFeeOrderNumber.Text, listViewOrderFee);
                InsertLogEntry(SqlTransactionType.Update, "OrderFee", currentOrderFee);

                ProcessStop();
            }
        }

        /// <summary>
        /// Refreshes list rows from the database. A non-empty strCheck refreshes only rows whose
        /// first column equals it; an empty one refreshes every row, but only when
        /// intUpdateCurrentListMax is zero or less or at least the row count. Example: with a limit
        /// of 200 and 500 rows, an empty strCheck does nothing, while "136" still refreshes row
        /// 136.
        /// </summary>
        private void OrderFeeListUpdateCurrentList(string strCheck, ListView listView)
        {
            if (strCheck != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= listView.Items.Count)
            {
                // Update selected listView items
                SqlConnection mySqlConnection = new SqlConnection();
                mySqlConnection = ConnectToDatabase(databaseConnection2);
                // The row count is read once before the loop; the loop changes only subitem text,
                // never the number of rows.
                int intListViewCount = listView.Items.Count;
                for (int i = 0; i < intListViewCount; i++)
                {
                    // Each matching row runs its own query, keyed by the order number in that
                    // row's first column.
                    if (strCheck == listView.Items[i].Text || strCheck == "")
                    {
                        try
                        {
                            SqlCommand myCommand = new SqlCommand();
                            myCommand.Connection = mySqlConnection;
                            myCommand.CommandType = CommandType.Text;
                            string strSql = "";
                            // The joins require an active fee with a matching customer and
                            // template; when none matches the row keeps its current text.
                            strSql = "SELECT OrderFee.CustomerID,OrderFee.OrderNumber,OrderFee.TemplateFeeID,OrderFee.Price,OrderFee.OrderDate,Customer.CustomerNumber,Customer.Name,TemplateFee.Number,TemplateFee.Name AS 'TemplateFeeName' FROM OrderFee, Customer, TemplateFee WHERE Customer.CustomerID = OrderFee.CustomerID AND TemplateFee.TemplateFeeID = OrderFee.TemplateFeeID AND OrderFee.Active = 'True' AND OrderFee.OrderNumber = @OrderNumber";

                            myCommand.CommandText = String.Format(strSql, Name);
                            myCommand.Parameters.AddWithValue("@OrderNumber", listView.Items[i].Text);
                            mySqlConnection.Open();
                            SqlDataReader myDataReader = myCommand.ExecuteReader();
                            if (myDataReader.HasRows)
                            {
                                myDataReader.Read();
                                string price = myDataReader["Price"].ToString();
                                listView.Items[i].SubItems[0].Text = myDataReader["OrderNumber"].ToString();
                                // The order date is parsed from its text form and shown as a short
                                // date, as in OrderFeeAddItem.
                                DateTime dateTime1 = Convert.ToDateTime(myDataReader["OrderDate"].ToString());
                                listView.Items[i].SubItems[1].Text = dateTime1.ToShortDateString();
                                listView.Items[i].SubItems[2].Text = myDataReader["CustomerNumber"].ToString();
                                listView.Items[i].SubItems[3].Text = myDataReader["Name"].ToString();
                                listView.Items[i].SubItems[4].Text = myDataReader["Number"].ToString();
                                listView.Items[i].SubItems[5].Text = myDataReader["TemplateFeeName"].ToString();
                                // The price is formatted with the currency shown in
                                // textBoxOrderAgreementCurrency.
                                listView.Items[i].SubItems[6].Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, price, false, false);
                            }
                        }
                        catch (SqlException myException)
                        {
                            SqlExceptionError(myException);
                            // A SqlException ends the loop, so later rows are not refreshed; the
                            // finally block closes the connection before leaving.
                            break;
                        }
                        finally
                        {
                            mySqlConnection.Close();
                        }
                    }
                }
            }
        }

        #endregion Fee
    }
}
