/*
 * Restores the bill window's saved position, size, column widths, options and dates from a binary
 * form file. It keeps the window alive between uses by hiding it on close, and on its first
 * activation after opening it loads settings and connects to the database. CreateIndividualBill
 * finds or makes the bill for one customer: it reuses an open bill with the same customer,
 * currency, date and offer, or else numbers a new one, copies the customer's billing address and
 * terms, inserts it, may advance the customer's billing schedule and may attach a bill fee as an
 * order fee plus a fee post. Every database step opens and closes the same connection object in
 * turn, and any SqlException ends that method with an empty string. Activation also picks up a
 * customer chosen in the search window through Module1.g_int.
 */
using BarcodeLib;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        /// <summary>
        /// Returns true once every field has been read and applied. A missing file gives false at
        /// once. Any other error, such as a locked file or a value that will not convert, waits
        /// timeBetweenSaveLoad and tries again, up to maxLoadAttempts times, then gives false.
        /// Controls set before the error in a failed attempt keep the values already applied.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadBillForm()
        {
            FileStream fileStream = null;
            for (int index = 0; index < this.maxLoadAttempts; ++index)
            {
                try
                {
                    fileStream = new FileStream(this.formDirectory + "Bill.frm", FileMode.Open, FileAccess.Read);
                    // The file is a flat sequence of length-prefixed strings, one per field, and
                    // every value is parsed from text. The reads below must follow the file's
                    // field order exactly, because inserting or moving one read shifts every later
                    // field.
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The first string is read only to move past it.
                    binaryReader.ReadString();
                    // Convert.ToInt16 throws on text that is not a number in the short range,
                    // which sends the attempt to the catch and so to a retry.
                    Point point = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    this.Location = point;
                    Point loc = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    // Size(Point) takes X as width and Y as height, so these two strings are the
                    // width and then the height.
                    Size size = new Size(loc);
                    this.Size = size;
                    this.columnHeader3.Width = Convert.ToInt16(binaryReader.ReadString());
                    this.columnHeader4.Width = Convert.ToInt16(binaryReader.ReadString());
                    this.checkBoxBillException.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxBillDueDays.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxBillDueDate.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    // Count fields go through GetIntFromString with 999 as its last argument
                    // instead of being converted directly.
                    this.comboBoxRemindDueDays.Text = this.GetIntFromString(binaryReader.ReadString(), false, 999L);
                    this.checkBoxRemindFee.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxBillDueDaysFinal.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxBillDueDateFinal.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.comboBoxFeeDueDays.Text = this.GetIntFromString(binaryReader.ReadString(), false, 999L);
                    // Convert.ToDateTime parses with the current culture. Setting
                    // DateTimePicker.Value outside the picker's MinDate to MaxDate range throws
                    // ArgumentOutOfRangeException, and either failure leads to a retry.
                    DateTime dateTime1 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerRemindDueDate.Value = dateTime1;
                    // Another string is consumed without use, keeping the remaining dates aligned
                    // with their pickers.
                    binaryReader.ReadString();
                    DateTime dateTime2 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerBillDate.Value = dateTime2;
                    DateTime dateTime3 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerRemind.Value = dateTime3;
                    DateTime dateTime4 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerFee.Value = dateTime4;
                    DateTime dateTime5 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerBillRemindDate.Value = dateTime5;
                    DateTime dateTime6 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerBillDueDate.Value = dateTime6;
                    DateTime dateTime7 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerCancelDateFinal.Value = dateTime7;
                    DateTime dateTime8 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerBillDueDateFinal.Value = dateTime8;
                    DateTime dateTime9 = Convert.ToDateTime(binaryReader.ReadString());
                    this.dateTimePickerBillDateFinal.Value = dateTime9;
                    this.checkBoxIgnoreDaysBeforeBill.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    // The stream is closed here only on success; the catch closes it on failure.
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // If the FileStream constructor threw, fileStream is null or still holds
                        // an earlier attempt's closed stream. The empty catch ignores whatever
                        // this Close does, so the retry logic still runs.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file ends loading at once without waiting or retrying.
                    if (ex is FileNotFoundException)
                        return false;
                    // Waits timeBetweenSaveLoad before the next attempt.
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
            }
            // Reached when every attempt failed with something other than a missing file. With a
            // maxLoadAttempts of zero or less the loop never runs, and this is the result.
            return false;
        }

        /// <summary>
        /// A user close is cancelled so the window is only hidden and can be shown again with its
        /// state. Closes for other reasons, such as application exit or shutdown, go ahead. In both
        /// cases CloseForm saves the settings first.
        /// </summary>
        private void Bill_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.CloseForm();
        }

        /// <summary>
        /// Saves the window state, then clears formOpen so that the next activation runs the full
        /// load sequence in Bill_Activated again.
        /// </summary>
        public void CloseForm()
        {
            this.SaveBillForm();
            this.formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Runs each time the window gains focus. While a helper window is visible, focus is handed
        /// to it instead. Only otherwise is a pending search result taken and, once per opening,
        /// the settings and database loaded.
        /// </summary>
        private void Bill_Activated(object sender, EventArgs e)
        {
            // The comparisons against this local true behave as plain boolean tests.
            bool flag = true;
            if (this.BillExceptionForm.Visible == flag)
            {
                this.BillExceptionForm.Focus();
            }
            else if (this.CustomerSearchForm.Visible == flag)
            {
                this.CustomerSearchForm.Focus();
            }
            else if (this.MonthsForm.Visible == flag)
            {
                this.MonthsForm.Focus();
            }
            else if (this.WaitForm.Visible == flag)
            {
                this.WaitForm.Focus();
            }
            else
            {
                // currentAction records which search was started. Module1.g_int carries the chosen
                // customer ID back, and a negative value means nothing was picked.
                switch (this.currentAction)
                {
                    case Bill.Action.CustomerSearch:
                        if (Module1.g_int >= 0L)
                        {
                            long num1 = Module1.g_int;
                            // The ordinary search and the final search both add to the same
                            // listViewBill.
                            this.AddFromSearchForm(this.listViewBill, num1.ToString());
                        }
                        // Reset after reading so the same selection is not added again on a later
                        // activation.
                        Module1.g_int = -1L;
                        break;
                    case Bill.Action.CustomerSearchFinal:
                        if (Module1.g_int >= 0L)
                        {
                            long num2 = Module1.g_int;
                            this.AddFromSearchForm(this.listViewBill, num2.ToString());
                        }
                        Module1.g_int = -1L;
                        break;
                }
                // Cleared so that later activations, such as switching back from another window,
                // do not repeat the add.
                this.currentAction = Bill.Action.None;
                // formOpen stays true until CloseForm, so the load below runs once per showing of
                // the window rather than on every focus change.
                if (this.formOpen == flag)
                    return;
                this.formOpen = true;
                this.countBillsCreated = 0;
                this.countBillsModified = 0;
                // The loads run in this order: file settings, general settings, then server,
                // connection and user. The database is then fetched for currentConnectionName
                // before the user's settings are loaded with that user's name and password.
                this.LoadFileSettings();
                this.LoadSettings();
                this.LoadCurrentServer();
                this.LoadCurrentConnection();
                this.LoadCurrentUser();
                // If either the database or the user settings cannot be loaded, only the message
                // is shown and the database settings and bill exceptions stay unloaded. formOpen
                // is already true at that point, so later activations do not retry until the
                // window is closed.
                if (!this.GetDatabaseFromServer(this.currentConnectionName))
                    this.NoConnectionToServerMessage();
                else if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
                {
                    this.NoConnectionToServerMessage();
                }
                else
                {
                    this.invoicesCreatedOrChanged = false;
                    this.LoadDatabaseSettings();
                    this.customerLoaded = false;
                    this.exceptionsLoaded = this.LoadBillException();
                    // The months button is usable only while the months checkbox is ticked.
                    this.buttonMonths.Enabled = this.checkBoxMonths.Checked;
                }
            }
        }

        /// <summary>
        /// AddWithValue with a string sends an NVarChar value, so every parameter here, numbers and
        /// dates included, reaches SQL Server as text and is converted to the column's type there.
        /// A null value becomes an empty string.
        /// </summary>
        private void AddTextParameter(SqlCommand command, string name, string value)
        {
            command.Parameters.AddWithValue(name, value ?? "");
        }

        /// <summary>
        /// Returns the ID of the bill the customer's items belong on, or an empty string after any
        /// SqlException, which SqlExceptionError has already reported. An open bill matching
        /// customer, currency, bill date and offer is reused and returned before anything is
        /// written. Otherwise a new bill is inserted. For scheduled customers without an offer, the
        /// customer's next bill date is then advanced, and a bill fee is added if the customer has
        /// one in the same currency. Each step opens and closes the connection on its own, and an
        /// error in a later step returns "" without undoing rows already written.
        /// </summary>
        private string CreateIndividualBill([MarshalAs(UnmanagedType.U1)] bool finalBill, string customerID, string offerID, string currency, string customerNumber, string organisationNumber, short termDays, [MarshalAs(UnmanagedType.U1)] bool customerSchedule, DateTime customerBillDate, short customerIntervall)
        {
            bool flag = true;
            SqlConnection SqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string offerFilter = "";
            // An empty offer ID drops the offer condition from the lookup and becomes "-1". That
            // value is stored in the bill's OfferID and is what the schedule step below tests for.
            if (offerID != "")
                offerFilter = " AND OfferID = @OfferID";
            else
                offerID = "-1";
            DateTime dateCreated = DateTime.Now;
            DateTime dateModified = DateTime.Now;
            string billID = "";
            bool BillFee = false;
            string billFeeID = "";
            DateTime billDate = new DateTime();
            DateTime dueDate = new DateTime();
            // finalBill selects the final-bill pickers instead of the ordinary ones. With the days
            // box ticked, the due date is the bill date plus termDays, so 30 term days put it 30
            // calendar days after the bill date. Otherwise the due-date picker's value is used as
            // it stands.
            if (!finalBill)
            {
                billDate = this.dateTimePickerBillDate.Value;
                if (this.checkBoxBillDueDays.Checked == flag)
                {
                    DateTime startDate = this.dateTimePickerBillDate.Value;
                    dueDate = startDate.AddDays(termDays);
                }
                else
                    dueDate = this.dateTimePickerBillDueDate.Value;
            }
            else if (finalBill == flag)
            {
                billDate = this.dateTimePickerBillDateFinal.Value;
                if (this.checkBoxBillDueDaysFinal.Checked == flag)
                {
                    DateTime startDate = this.dateTimePickerBillDateFinal.Value;
                    dueDate = startDate.AddDays(termDays);
                }
                else
                    dueDate = this.dateTimePickerBillDueDateFinal.Value;
            }
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = SqlConnection;
                sqlCommand1.CommandType = CommandType.Text;
                // Only an active, unbilled, non-terminated bill counts as open. When offerFilter
                // is empty, the @OfferID parameter is still added but the query does not use it.
                string query = "SELECT BillID FROM Bill WHERE Active = 'True' AND Billed = 'False' AND Terminated = 'False' AND CustomerID = @CustomerID AND Currency = @Currency AND BillDate = @BillDate" + offerFilter;
                // The query text has no format placeholders, so string.Format returns it
                // unchanged.
                sqlCommand1.CommandText = string.Format(query, this.Name);
                this.AddTextParameter(sqlCommand1, "@CustomerID", customerID);
                this.AddTextParameter(sqlCommand1, "@Currency", currency);
                this.AddTextParameter(sqlCommand1, "@BillDate", this.ConvertToSqlDate(billDate));
                this.AddTextParameter(sqlCommand1, "@OfferID", offerID);
                SqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                // Only the first matching row is read. If several open bills match, the one
                // returned depends on the row order the server gives.
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    billID = sqlDataReader1["BillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                SqlConnection.Close();
            }
            // Returning here means the caller's items join the existing bill, and no number, OCR
            // or fee is created.
            if (!string.IsNullOrEmpty(billID))
                return billID;
            // The new number is the latest stored BillNumber plus increamentBillNumber, raised to
            // minimumBillNumber if it is lower. For example, latest 1041, step 1 and minimum 5000
            // give 5000, while latest 6000 gives 6001.
            long billNumber = Convert.ToInt64(this.GetLatestValue("Bill", "BillNumber", "BillID", false)) + this.increamentBillNumber;
            long lowestBillNumber = this.minimumBillNumber;
            if (billNumber < lowestBillNumber)
                billNumber = lowestBillNumber;
            // XCreateOCR is tried up to three times, 300 ms apart, stopping at the first non-empty
            // result. If all three attempts return empty text, the bill is still inserted with an
            // empty OCR.
            string OCR;
            short attempt = 0;
            do
            {
                OCR = this.XCreateOCR(billNumber.ToString(), currency, customerID);
                if (OCR != "")
                    break;
                Thread.Sleep(300);
                attempt = (short)(attempt + 1);
            }
            while (attempt < 3);
            // These defaults are used when no customer row is found: empty address fields and "-1"
            // for both term IDs.
            string billName = "";
            string billAddress1 = billName;
            string billAddress2 = billName;
            string billZipCode = billName;
            string billCity = billName;
            string billCountry = billName;
            string termID = "-1";
            string termDeliveryID = termID;
            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnection;
                SqlCommand.CommandType = CommandType.Text;
                string query = "" + "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry,TermID,TermDeliveryID FROM Customer Where CustomerID = @CustomerID";
                SqlCommand.CommandText = string.Format(query, this.Name);
                this.AddTextParameter(SqlCommand, "@CustomerID", customerID);
                SqlConnection.Open();
                SqlDataReader SqlReader = SqlCommand.ExecuteReader();
                if (SqlReader.HasRows)
                {
                    SqlReader.Read();
                    billName = SqlReader["BillName"].ToString();
                    billAddress1 = SqlReader["BillAddress1"].ToString();
                    billAddress2 = SqlReader["BillAddress2"].ToString();
                    billZipCode = SqlReader["BillZipCode"].ToString();
                    billCity = SqlReader["BillCity"].ToString();
                    billCountry = SqlReader["BillCountry"].ToString();
                    termID = SqlReader["TermID"].ToString();
                    termDeliveryID = SqlReader["TermDeliveryID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                SqlConnection.Close();
            }
            // For an offer bill, the offer's payment and delivery terms replace the customer's,
            // while the address still comes from the customer. If no offer row is found, the
            // customer's terms stay.
            if (offerID != "-1")
            {
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = SqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    string query = "" + "SELECT TermID,TermDeliveryID FROM Offer Where OfferID = @OfferID";
                    sqlCommand2.CommandText = string.Format(query, this.Name);
                    this.AddTextParameter(sqlCommand2, "@OfferID", offerID);
                    SqlConnection.Open();
                    SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                    if (sqlDataReader2.HasRows)
                    {
                        sqlDataReader2.Read();
                        termID = sqlDataReader2["TermID"].ToString();
                        termDeliveryID = sqlDataReader2["TermDeliveryID"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    SqlConnection.Close();
                }
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = SqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // New bills start active, unbilled, unpaid, uncollected and unaccounted with a
                // total of 0, and PayDate is set to the bill date. The trailing select @@identity
                // returns the new BillID as IdentityNo in the same batch.
                string query = "INSERT INTO [Bill] ([Active],[BillNumber],[OCR],[CustomerID],[OfferID],[TermID],[TermDeliveryID],[BillDate],[Billed],[DueDate],[PayDate],[Paid],[TotalAmount],[Currency],[Collect],[LastBill],[Accounted],[LateFee],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                    + "'True', @BillNumber, @OCR, @CustomerID, @OfferID, @TermID, @TermDeliveryID, @BillDate, 'False', @DueDate, @PayDate, 'False', '0', @Currency, 'False', 'False', 'False', 'False', '', "
                    + "@BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                sqlCommand.CommandText = string.Format(query, this.Name);
                this.AddTextParameter(sqlCommand, "@BillNumber", billNumber.ToString());
                this.AddTextParameter(sqlCommand, "@OCR", OCR);
                this.AddTextParameter(sqlCommand, "@CustomerID", customerID);
                this.AddTextParameter(sqlCommand, "@OfferID", offerID);
                this.AddTextParameter(sqlCommand, "@TermID", termID);
                this.AddTextParameter(sqlCommand, "@TermDeliveryID", termDeliveryID);
                this.AddTextParameter(sqlCommand, "@BillDate", this.ConvertToSqlDate(billDate));
                this.AddTextParameter(sqlCommand, "@DueDate", this.ConvertToSqlDate(dueDate));
                this.AddTextParameter(sqlCommand, "@PayDate", this.ConvertToSqlDate(billDate));
                this.AddTextParameter(sqlCommand, "@Currency", currency);
                this.AddTextParameter(sqlCommand, "@BillName", billName);
                this.AddTextParameter(sqlCommand, "@BillAddress1", billAddress1);
                this.AddTextParameter(sqlCommand, "@BillAddress2", billAddress2);
                this.AddTextParameter(sqlCommand, "@BillZipCode", billZipCode);
                this.AddTextParameter(sqlCommand, "@BillCity", billCity);
                this.AddTextParameter(sqlCommand, "@BillCountry", billCountry);
                this.AddTextParameter(sqlCommand, "@DateCreated", this.ConvertToSqlDateTime(dateCreated));
                this.AddTextParameter(sqlCommand, "@DateModified", this.ConvertToSqlDateTime(dateModified));
                this.AddTextParameter(sqlCommand, "@UserCreated", this.loggedInUser.UserName);
                this.AddTextParameter(sqlCommand, "@UserModified", this.loggedInUser.UserName);
                SqlConnection.Open();
                // countBillsCreated is raised only when the identity row comes back.
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    billID = sqlDataReader["IdentityNo"].ToString();
                    ++this.countBillsCreated;
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                SqlConnection.Close();
            }
            // The schedule moves on only for scheduled bills not tied to an offer. The next date
            // is counted from customerBillDate, not from the bill date on screen. An interval of 3
            // moves it three months on; AddMonths keeps the day of month or clamps it to the last
            // day of a shorter month, so day 31 plus one month lands on 28, 29 or 30.
            if (customerSchedule == flag && offerID == "-1")
            {
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = SqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    string query = "" + "UPDATE Customer SET BillDate = @NextBillDate  WHERE CustomerID = @CustomerID";
                    sqlCommand2.CommandText = string.Format(query, this.Name);
                    this.AddTextParameter(sqlCommand2, "@NextBillDate", this.ConvertToSqlDate(customerBillDate.AddMonths(customerIntervall)));
                    this.AddTextParameter(sqlCommand2, "@CustomerID", customerID);
                    SqlConnection.Open();
                    sqlCommand2.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    SqlConnection.Close();
                }
            }
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = SqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                // If several rows come back, the last one read wins; with no row, BillFee stays
                // false and no fee is added. Convert.ToBoolean accepts only "True" or "False"
                // text, ignoring case, and otherwise throws FormatException, which this method
                // does not catch.
                string query = "" + "SELECT BillFee,BillFeeID FROM Customer WHERE  CustomerID = @CustomerID";
                sqlCommand2.CommandText = string.Format(query, this.Name);
                this.AddTextParameter(sqlCommand2, "@CustomerID", customerID);
                SqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        BillFee = Convert.ToBoolean(sqlDataReader["BillFee"].ToString());
                        billFeeID = sqlDataReader["BillFeeID"].ToString();
                    }
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                SqlConnection.Close();
            }
            if (BillFee == flag)
            {
                string feeCurrency = "";
                string feePrice = feeCurrency;
                string feeDescription = feeCurrency;
                string vatText = feeCurrency;
                string vatPercent = feeCurrency;
                string feeInterest = feeCurrency;
                string orderFeeID = feeCurrency;
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = SqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    // The fee template is joined to its VAT row, so a template whose VatID has no
                    // Vat row returns nothing and feePrice stays empty.
                    string query = "" + "SELECT TemplateFee.Number,TemplateFee.Name,TemplateFee.Currency,TemplateFee.Price,TemplateFee.Description,TemplateFee.Interest,Vat.Vat,Vat.Text FROM TemplateFee, Vat WHERE  TemplateFee.VatID = Vat.VatID AND TemplateFeeID = @TemplateFeeID";
                    sqlCommand2.CommandText = string.Format(query, this.Name);
                    this.AddTextParameter(sqlCommand2, "@TemplateFeeID", billFeeID);
                    SqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            feeCurrency = sqlDataReader["Currency"].ToString();
                            feePrice = sqlDataReader["Price"].ToString();
                            feeDescription = sqlDataReader["Description"].ToString();
                            vatText = sqlDataReader["Text"].ToString();
                            vatPercent = sqlDataReader["Vat"].ToString();
                            feeInterest = sqlDataReader["Interest"].ToString();
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    SqlConnection.Close();
                }
                // The fee is added only when the template was found with a price and its currency
                // equals the bill's currency. A fee in another currency is skipped without any
                // message.
                if (feePrice != "" && currency == feeCurrency)
                {
                    long orderNumber;
                    // Without separate numbering, order fees share one sequence with agreements
                    // and services: the highest of the three latest numbers plus
                    // increamentOrderNumber, raised to minimumOrderNumber if lower. With latest
                    // numbers 120, 135 and 98 and a step of 1, the fee gets 136.
                    if (!this.separateOrderNumber)
                    {
                        long agreementNumber = Convert.ToInt64(this.GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false));
                        long serviceNumber = Convert.ToInt64(this.GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false));
                        long feeNumber = Convert.ToInt64(this.GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));
                        long latestNumber = agreementNumber;
                        if (latestNumber < serviceNumber)
                            latestNumber = serviceNumber;
                        if (latestNumber < feeNumber)
                            latestNumber = feeNumber;
                        long nextNumber = latestNumber + this.increamentOrderNumber;
                        long lowestOrderNumber = this.minimumOrderNumber;
                        orderNumber = nextNumber >= lowestOrderNumber ? nextNumber : lowestOrderNumber;
                    }
                    else
                    {
                        // With separate numbering, only OrderFee numbers count; they are stepped
                        // by increamentFeeNumber and floored at minimumFeeNumber.
                        long feeNumber = Convert.ToInt64(this.GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));
                        long nextNumber = feeNumber + this.increamentFeeNumber;
                        long lowestFeeNumber = this.minimumFeeNumber;
                        orderNumber = nextNumber >= lowestFeeNumber ? nextNumber : lowestFeeNumber;
                    }
                    try
                    {
                        SqlCommand sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = SqlConnection;
                        sqlCommand2.CommandType = CommandType.Text;
                        // The order fee is stored already marked Billed and BillFee, with its
                        // order and bill dates set to today rather than to the bill's date.
                        string query = "INSERT INTO [OrderFee] ([Active],[CustomerID],[OrderNumber],[TemplateFeeID],[Price],[OrderDate],[BillDate],[Billed],[Terminated],[Description],[BillFee],[Interest],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                            + "'True', @CustomerID, @OrderNumber, @TemplateFeeID, @Price, @OrderDate, @BillDate, 'True', 'False', @Description, 'True', @Interest, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                        sqlCommand2.CommandText = string.Format(query, this.Name);
                        this.AddTextParameter(sqlCommand2, "@CustomerID", customerID);
                        this.AddTextParameter(sqlCommand2, "@OrderNumber", orderNumber.ToString());
                        this.AddTextParameter(sqlCommand2, "@TemplateFeeID", billFeeID);
                        // The price text may carry a decimal comma from the current culture.
                        // Swapping it for a dot turns "49,00" into "49.00" before the server
                        // converts it.
                        this.AddTextParameter(sqlCommand2, "@Price", feePrice.Replace(",", "."));
                        this.AddTextParameter(sqlCommand2, "@OrderDate", this.ConvertToSqlDate(DateTime.Now));
                        this.AddTextParameter(sqlCommand2, "@BillDate", this.ConvertToSqlDate(DateTime.Now));
                        this.AddTextParameter(sqlCommand2, "@Description", feeDescription);
                        this.AddTextParameter(sqlCommand2, "@Interest", feeInterest);
                        this.AddTextParameter(sqlCommand2, "@DateCreated", this.ConvertToSqlDate(dateCreated));
                        this.AddTextParameter(sqlCommand2, "@DateModified", this.ConvertToSqlDate(dateModified));
                        this.AddTextParameter(sqlCommand2, "@UserCreated", this.loggedInUser.UserName);
                        this.AddTextParameter(sqlCommand2, "@UserModified", this.loggedInUser.UserName);
                        SqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            orderFeeID = sqlDataReader["IdentityNo"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return "";
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                    try
                    {
                        SqlCommand sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = SqlConnection;
                        sqlCommand2.CommandType = CommandType.Text;
                        // The fee post ties the fee to this bill through BillID and to the new
                        // order fee through OrderFeeID. BillRemindID takes "-1", the same value
                        // used for an absent OfferID.
                        string query = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                            + "'True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'True', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                        sqlCommand2.CommandText = string.Format(query, this.Name);
                        this.AddTextParameter(sqlCommand2, "@BillID", billID);
                        this.AddTextParameter(sqlCommand2, "@OrderFeeID", orderFeeID);
                        this.AddTextParameter(sqlCommand2, "@TemplateFeeID", billFeeID);
                        // GetNewPostNumber supplies the post number.
                        this.AddTextParameter(sqlCommand2, "@Number", this.GetNewPostNumber());
                        this.AddTextParameter(sqlCommand2, "@Price", feePrice.Replace(",", "."));
                        this.AddTextParameter(sqlCommand2, "@VatText", vatText);
                        // The VAT percent gets the same comma-to-dot change as the price.
                        this.AddTextParameter(sqlCommand2, "@VatPercent", vatPercent.Replace(",", "."));
                        this.AddTextParameter(sqlCommand2, "@Description", feeDescription);
                        this.AddTextParameter(sqlCommand2, "@BillDate", this.ConvertToSqlDate(DateTime.Now));
                        this.AddTextParameter(sqlCommand2, "@DateCreated", this.ConvertToSqlDateTime(dateCreated));
                        this.AddTextParameter(sqlCommand2, "@DateModified", this.ConvertToSqlDateTime(dateModified));
                        this.AddTextParameter(sqlCommand2, "@UserCreated", this.loggedInUser.UserName);
                        this.AddTextParameter(sqlCommand2, "@UserModified", this.loggedInUser.UserName);
                        SqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand2.ExecuteReader();
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return "";
                    }
                    finally
                    {
                        SqlConnection.Close();
                    }
                    // Only the order fee is logged here; the fee post insert gets no log entry of
                    // its own.
                    this.InsertLogEntry(Bill.SqlTransactionType.Insert, "OrderFee", orderFeeID);
                }
            }
            // The bill insert is logged after the schedule and fee steps, so a failure in any of
            // those returns "" before this entry is written.
            this.InsertLogEntry(Bill.SqlTransactionType.Insert, "Bill", billID);
            return billID;
        }

        /// <summary>
        /// Puts the string in the first slot that equals "" and returns the array. With no free
        /// slot, the array is grown by 10 through IncreaseStringArray and scanned again. The second
        /// scan places the string only if the grown array has "" entries; otherwise the array is
        /// returned without it. Null slots are not treated as free. Callers must keep the returned
        /// reference, because after growing it is the array IncreaseStringArray returned.
        /// </summary>
        private string[] AddStringToArray(string @string, string[] arrayStrings)
        {
            for (int index1 = 0; index1 < arrayStrings.Length; ++index1)
            {
                if (arrayStrings[index1] == "")
                {
                    arrayStrings[index1] = @string;
                    return arrayStrings;
                }
            }
            arrayStrings = this.IncreaseStringArray(arrayStrings, 10);
            for (int index2 = 0; index2 < arrayStrings.Length; ++index2)
            {
                if (arrayStrings[index2] == "")
                {
                    arrayStrings[index2] = @string;
                    return arrayStrings;
                }
            }
            return arrayStrings;
        }
    }
}
