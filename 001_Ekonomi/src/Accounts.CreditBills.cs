/*
 * Creates credit bills and links posts to them, and gives the logged-in user every right when that
 * user is an admin. CreateCreditBill first looks for an open credit bill for the customer and
 * currency and reuses it. Only when none exists does it number a new bill through GetLatestValue,
 * copy the customer's billing address onto it and insert it. The three Create...Post methods
 * attach a service, agreement or fee post to a credit bill by ID, and also reuse any link that
 * already exists. Each method opens one connection, runs a single command and closes it in a
 * finally block, and repeats this for every step; a SqlException goes to SqlExceptionError and
 * makes the method return an empty string.
 */
namespace Ekonomi
{
	using System;
	using System.Data;
	using System.IO.Compression;
	using System.Net.Mail;
	using System.Windows.Forms;
	using System.Data.SqlClient;
	using System.Management;
	using System.Web.UI.DataVisualization.Charting;
	using BarcodeLib;

public partial class Accounts : Form
{
        /// <summary>
        /// Sets every listed permission of loggedInUser to UserAccess.Full, sets the search-result
        /// limits to 32766 and turns on every boolean feature flag. This happens only when Admin is
        /// true. The user object is changed in place, so only code that reads these rights after
        /// this call sees the new values.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
        	bool admin = true;
              // A non-admin user keeps the rights already loaded; nothing is lowered here.
              if (this.loggedInUser.Admin == admin)
                  {
                    //Give admin full access to all functions
                    this.loggedInUser.CustomerRead = UserAccess.Full;
                    this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                    this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                    this.loggedInUser.CustomerDelete = UserAccess.Full;
                    // Customer, order, bill, payment, document and offer searches get a 32766
                    // result cap; template, verification, company and ticket rights get no cap
                    // here.
                    this.loggedInUser.CustomerMaxSearchResults = 32766;

                    this.loggedInUser.TemplateRead = UserAccess.Full;
                    this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                    this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                    this.loggedInUser.TemplateDelete = UserAccess.Full;

                    this.loggedInUser.OrderRead = UserAccess.Full;
                    this.loggedInUser.OrderSaveNew = UserAccess.Full;
                    this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                    this.loggedInUser.OrderDelete = UserAccess.Full;
                    this.loggedInUser.OrderMaxSearchResults = 32766;

                    this.loggedInUser.BillRead = UserAccess.Full;
                    this.loggedInUser.BillSaveNew = UserAccess.Full;
                    this.loggedInUser.BillSaveChanges = UserAccess.Full;
                    this.loggedInUser.BillDelete = UserAccess.Full;
                    this.loggedInUser.BillMaxSearchResults = 32766;

                    this.loggedInUser.PaymentRead = UserAccess.Full;
                    this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                    this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                    this.loggedInUser.PaymentDelete = UserAccess.Full;
                    this.loggedInUser.PaymentMaxSearchResults = 32766;

                    this.loggedInUser.VerificationRead = UserAccess.Full;
                    this.loggedInUser.VerificationSaveNew = UserAccess.Full;
                    this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
                    this.loggedInUser.VerificationDelete = UserAccess.Full;

                    this.loggedInUser.CompanyRead = UserAccess.Full;
                    this.loggedInUser.CompanySaveNew = UserAccess.Full;
                    this.loggedInUser.CompanySaveChanges = UserAccess.Full;
                    this.loggedInUser.CompanyDelete = UserAccess.Full;

                    this.loggedInUser.TicketRead = UserAccess.Full;
                    this.loggedInUser.TicketSaveNew = UserAccess.Full;
                    this.loggedInUser.TicketSaveChanges = UserAccess.Full;
                    this.loggedInUser.TicketDelete = UserAccess.Full;

                    this.loggedInUser.DocumentRead = UserAccess.Full;
                    this.loggedInUser.DocumentSaveNew = UserAccess.Full;
                    this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
                    this.loggedInUser.DocumentDelete = UserAccess.Full;
                    this.loggedInUser.DocumentMaxSearchResults = 32766;

                    this.loggedInUser.OfferRead = UserAccess.Full;
                    this.loggedInUser.OfferSaveNew = UserAccess.Full;
                    this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                    this.loggedInUser.OfferDelete = UserAccess.Full;
                    this.loggedInUser.OfferMaxSearchResults = 32766;

                    // These feature flags are plain booleans, not UserAccess levels, so setting
                    // true grants them outright.
                    this.loggedInUser.Print = true;
                    this.loggedInUser.Settings = true;
                    this.loggedInUser.Backup = true;
                    this.loggedInUser.PrintTemplate = true;
                    this.loggedInUser.MassUpdate = true;
                    this.loggedInUser.Export = true;
                    this.loggedInUser.Email = true;
                  }
        }

        /// <summary>
        /// Returns the ID of the customer's open credit bill in the given currency and creates one
        /// when none exists. An open bill is Active and not Billed, Accounted or Terminated. When
        /// one is found, its ID is returned and billDate and finaliseCreditBill are ignored. A new
        /// bill stores finaliseCreditBill as Billed, so passing true creates a bill that this
        /// lookup will not find again. Returns an empty string when any query fails or no bill
        /// number can be read.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            SqlConnection mssqlDatabaseConnection;
            mssqlDatabaseConnection = new SqlConnection();
            // This replaces the SqlConnection created on the line above; the one connection is
            // opened and closed again for each of the three queries below.
            mssqlDatabaseConnection = ConnectToDatabase(databaseConnection2);
            string creditBillID = "";

            try
            {
                SqlCommand CreditBillExistsCommand = new SqlCommand();
                CreditBillExistsCommand.Connection = mssqlDatabaseConnection;
                CreditBillExistsCommand.CommandType = CommandType.Text;
                string strCreditBillExistsSQL = "";
                // Both filters are parameters, so a null customer or currency is sent as an empty
                // string and matches no rows.
                strCreditBillExistsSQL = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The SQL has no format placeholders, so string.Format returns it unchanged; every
                // command below uses the same pattern.
                CreditBillExistsCommand.CommandText = string.Format(strCreditBillExistsSQL, this.Name);
                CreditBillExistsCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                CreditBillExistsCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                mssqlDatabaseConnection.Open();
                SqlDataReader CreditBillExistsReader = CreditBillExistsCommand.ExecuteReader();
                // If several open bills match, only the first row read is used.
                if (CreditBillExistsReader.HasRows)
                {
                    CreditBillExistsReader.Read();
                    creditBillID = CreditBillExistsReader["CreditBillID"].ToString();
                }
            }
            catch (SqlException SqlDbbEx)
            {
                // SqlExceptionError reports the failure, the empty return tells the caller that no
                // bill ID is available, and the finally block still closes the connection.
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                mssqlDatabaseConnection.Close();
            }

            // Reached only when no open bill was found; everything inside builds and inserts a new
            // one.
            if (string.IsNullOrEmpty(creditBillID))
            {
                DateTime dateTimeNow = DateTime.Now;
                // With searchOnlyActive false, the maximum BillNumber is taken over all credit
                // bills, inactive and terminated ones included. GetLatestValue returns '0' for an
                // empty table and an empty string only on a SqlException.
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // Stops before inserting when the number lookup failed, so no bill is created
                // without a number.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is the highest existing one plus increamentCreditBillNumber; for
                // example, a highest BillNumber of 1005 and an increment of 1 give '1006'.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // Numbers below minimumCreditBillNumber are raised to it. On an empty table the
                // latest value is 0, so with an increment of 1 and a minimum of 5000, the first
                // bill gets '5000' instead of '1'.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    long generic = minimumCreditBillNumber;
                    billNumber = generic.ToString();

                }
                // The customer's billing address is copied into the bill's own columns, so later
                // edits to the customer do not change the bill. If the customer row is not found,
                // these stay empty and the bill is still created with blank address fields.
                string credNameFetch = "";
                string credAddress1Fetch = "";
                string credAddress2Fetch = "";
                string credZipCodeFetch = "";
                string credCityFetch = "";
                string credCountryFetch = "";

                try
                {
                    SqlCommand fetActingBillRecords = new SqlCommand();
                    fetActingBillRecords.Connection = mssqlDatabaseConnection;
                    fetActingBillRecords.CommandType = CommandType.Text;
                    string fetchInfo = "";
                    fetchInfo = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    fetActingBillRecords.CommandText = string.Format(fetchInfo, this.Name);
                    fetActingBillRecords.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // Reopened because the previous finally closed it; a SqlConnection can be
                    // opened again after Close.
                    mssqlDatabaseConnection.Open();
                    SqlDataReader fetBillRecordsReader = fetActingBillRecords.ExecuteReader();
                    if (fetBillRecordsReader.HasRows)
                    {
                        fetBillRecordsReader.Read();
                        credNameFetch = fetBillRecordsReader["BillName"].ToString();
                        credAddress1Fetch = fetBillRecordsReader["BillAddress1"].ToString();
                        credAddress2Fetch = fetBillRecordsReader["BillAddress2"].ToString();
                        credZipCodeFetch = fetBillRecordsReader["BillZipCode"].ToString();
                        credCityFetch = fetBillRecordsReader["BillCity"].ToString();
                        credCountryFetch = fetBillRecordsReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                try
                {
                    SqlCommand creditBillCommand = new SqlCommand();
                    creditBillCommand.Connection = mssqlDatabaseConnection;
                    creditBillCommand.CommandType = CommandType.Text;
                    string strCreditBillSQL = "";
                    // Fixed flags are written as literals: Active is 'True', while Accounted,
                    // SuspectedLoss, ActualLoss and Terminated are 'False', and Comment is empty.
                    // Billed comes from finaliseCreditBill, whose text is 'True' or 'False' like
                    // the other flags. DateCreated and DateModified share one timestamp, and
                    // UserCreated and UserModified both take @UserName. The trailing select
                    // @@identity returns the new row's identity as IdentityNo1 in the same round
                    // trip.
                    strCreditBillSQL = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', '" + billNumber + "', @CustomerID, '" + ConvertToSqlDate(billDate) + "', '" + finaliseCreditBill + "', @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', @UserName, @UserName); select @@identity as IdentityNo1";
                    creditBillCommand.CommandText = string.Format(strCreditBillSQL, this.Name);
                    creditBillCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    creditBillCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillName", credNameFetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillAddress1", credAddress1Fetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillAddress2", credAddress2Fetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillZipCode", credZipCodeFetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillCity", credCityFetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillCountry", credCountryFetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                    mssqlDatabaseConnection.Open();

                    // ExecuteReader runs the INSERT and then returns the result set of the
                    // trailing SELECT, so the new identity can be read from it.
                    SqlDataReader CreditBillReader = creditBillCommand.ExecuteReader();

                    if (CreditBillReader.HasRows)
                    {
                        CreditBillReader.Read();
                        creditBillID = CreditBillReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                // Logged as an Insert only when a new bill was made; reusing an existing open bill
                // writes no log entry.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // Holds either the reused open bill's ID or the newly inserted one.
            return creditBillID;
        }


        /// <summary>
        /// Overload that never finalises the bill, so Billed is stored as 'False'.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Overload that dates the bill with the current local time and does not finalise it.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime dateTimeNow = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, dateTimeNow, false);
        }

           /// <summary>
           /// Links a service post to a credit bill and returns the link's ID, or an empty string
           /// when a query fails. A link counts as existing when the service post already has an
           /// active link to any active, non-terminated credit bill, not only to creditBillID. In
           /// that case that link's ID is returned and nothing is inserted, so a second call for
           /// the same service post returns the first link instead of adding another.
           /// </summary>
           private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection mssqlDatabaseConnection;
            mssqlDatabaseConnection = new SqlConnection();
            mssqlDatabaseConnection = ConnectToDatabase(databaseConnection2);
            string creditServicePostID = "";

            try
            {
                SqlCommand CreditServicePostExistsCommand = new SqlCommand();
                CreditServicePostExistsCommand.Connection = mssqlDatabaseConnection;
                CreditServicePostExistsCommand.CommandType = CommandType.Text;
                string strCreditServicePostExistsSQL = "";
                // The comma join, matched on CreditBillID in the WHERE clause, acts as an inner
                // join. Links whose credit bill is inactive or terminated are ignored, so the post
                // can be linked again.
                strCreditServicePostExistsSQL = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                CreditServicePostExistsCommand.CommandText = string.Format(strCreditServicePostExistsSQL, this.Name);
                CreditServicePostExistsCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                mssqlDatabaseConnection.Open();
                SqlDataReader CreditServicePostExistsReader = CreditServicePostExistsCommand.ExecuteReader();
                if (CreditServicePostExistsReader.HasRows)
                {
                    CreditServicePostExistsReader.Read();
                    creditServicePostID = CreditServicePostExistsReader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                mssqlDatabaseConnection.Close();
            }

            // A new link is created only when the lookup found none.
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                DateTime dateTimeNow = DateTime.Now;

                try
                {
                    SqlCommand creditServicePostCommand = new SqlCommand();
                    creditServicePostCommand.Connection = mssqlDatabaseConnection;
                    creditServicePostCommand.CommandType = CommandType.Text;
                    string strCreditServicePostSQL = "";
                    // The link row starts Active and not Terminated, with one timestamp and the
                    // logged-in user in both the created and modified fields; the new identity
                    // comes back as IdentityNo2.
                    strCreditServicePostSQL = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @ServicePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', @UserName, @UserName); select @@identity as IdentityNo2";
                    creditServicePostCommand.CommandText = string.Format(strCreditServicePostSQL, this.Name);
                    creditServicePostCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    creditServicePostCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    creditServicePostCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                    mssqlDatabaseConnection.Open();

                    SqlDataReader CreditServicePostReader = creditServicePostCommand.ExecuteReader();

                    if (CreditServicePostReader.HasRows)
                    {
                        CreditServicePostReader.Read();
                        creditServicePostID = CreditServicePostReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                // Recorded against the CreditBill table and creditBillID as an Update, not against
                // CreditServicePost, and only when a new link was inserted.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Empty only if a query failed or the insert returned no identity row.
            return creditServicePostID;
        }

        /// <summary>
        /// Follows the same lookup-then-insert steps as CreateCreditServicePost, for agreement
        /// posts and the CreditAgreementPost table. An agreement post that already has an active
        /// link to any active, non-terminated credit bill returns that link's ID. Otherwise a new
        /// link to creditBillID is inserted and its identity, read as IdentityNo3, is returned; a
        /// failed query gives an empty string.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection mssqlDatabaseConnection;
            mssqlDatabaseConnection = new SqlConnection();
            mssqlDatabaseConnection = ConnectToDatabase(databaseConnection2);
            string creditAgreementPostID = "";

            try
            {
                SqlCommand CreditAgreementPostExistsCommand = new SqlCommand();
                CreditAgreementPostExistsCommand.Connection = mssqlDatabaseConnection;
                CreditAgreementPostExistsCommand.CommandType = CommandType.Text;
                string strCreditAgreementPostExistsSQL = "";
                // A matching link under a different credit bill also counts, so creditBillID plays
                // no part in the lookup.
                strCreditAgreementPostExistsSQL = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                CreditAgreementPostExistsCommand.CommandText = string.Format(strCreditAgreementPostExistsSQL, this.Name);
                CreditAgreementPostExistsCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                mssqlDatabaseConnection.Open();
                SqlDataReader CreditAgreementPostExistsReader = CreditAgreementPostExistsCommand.ExecuteReader();
                if (CreditAgreementPostExistsReader.HasRows)
                {
                    CreditAgreementPostExistsReader.Read();
                    creditAgreementPostID = CreditAgreementPostExistsReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                mssqlDatabaseConnection.Close();
            }

            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                DateTime dateTimeNow = DateTime.Now;

                try
                {
                    SqlCommand creditAgreementPostCommand = new SqlCommand();
                    creditAgreementPostCommand.Connection = mssqlDatabaseConnection;
                    creditAgreementPostCommand.CommandType = CommandType.Text;
                    string strCreditAgreementPostSQL = "";
                    // Same column values as the service-post link; only the post column and the
                    // identity alias differ.
                    strCreditAgreementPostSQL = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', @UserName, @UserName); select @@identity as IdentityNo3";
                    creditAgreementPostCommand.CommandText = string.Format(strCreditAgreementPostSQL, this.Name);
                    creditAgreementPostCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    creditAgreementPostCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    creditAgreementPostCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                    mssqlDatabaseConnection.Open();

                    SqlDataReader CreditAgreementPostReader = creditAgreementPostCommand.ExecuteReader();

                    if (CreditAgreementPostReader.HasRows)
                    {
                        CreditAgreementPostReader.Read();
                        creditAgreementPostID = CreditAgreementPostReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                // Like the other post links, this is logged as an Update of the parent credit
                // bill, and only when a new link was inserted.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        /// <summary>
        /// Attaches a fee post to a credit bill with the same reuse rule: an active link from this
        /// fee post to any active, non-terminated credit bill is returned as it is. Otherwise a
        /// CreditFeePost row pointing at creditBillID is inserted and its identity is returned. Any
        /// SqlException gives an empty string.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection mssqlDatabaseConnection;
            mssqlDatabaseConnection = new SqlConnection();
            mssqlDatabaseConnection = ConnectToDatabase(databaseConnection2);
            string creditFeePostID = "";

            try
            {
                SqlCommand CreditFeePostExistsCommand = new SqlCommand();
                CreditFeePostExistsCommand.Connection = mssqlDatabaseConnection;
                CreditFeePostExistsCommand.CommandType = CommandType.Text;
                string strCreditFeePostExistsSQL = "";
                // Terminated is checked on the credit bill but not on the CreditFeePost row; only
                // the link's Active flag filters links, as in the other two post lookups.
                strCreditFeePostExistsSQL = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                CreditFeePostExistsCommand.CommandText = string.Format(strCreditFeePostExistsSQL, this.Name);
                CreditFeePostExistsCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                mssqlDatabaseConnection.Open();
                SqlDataReader CreditFeePostExistsReader = CreditFeePostExistsCommand.ExecuteReader();
                if (CreditFeePostExistsReader.HasRows)
                {
                    CreditFeePostExistsReader.Read();
                    creditFeePostID = CreditFeePostExistsReader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                mssqlDatabaseConnection.Close();
            }

            if (string.IsNullOrEmpty(creditFeePostID))
            {
                DateTime dateTimeNow = DateTime.Now;

                try
                {
                    SqlCommand creditFeePostCommand = new SqlCommand();
                    creditFeePostCommand.Connection = mssqlDatabaseConnection;
                    creditFeePostCommand.CommandType = CommandType.Text;
                    string strCreditFeePostSQL = "";
                    strCreditFeePostSQL = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', @UserName, @UserName); select @@identity as IdentityNo4";
                    creditFeePostCommand.CommandText = string.Format(strCreditFeePostSQL, this.Name);
                    creditFeePostCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    creditFeePostCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    creditFeePostCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                    mssqlDatabaseConnection.Open();

                    SqlDataReader CreditFeePostReader = creditFeePostCommand.ExecuteReader();

                    if (CreditFeePostReader.HasRows)
                    {
                        CreditFeePostReader.Read();
                        // IdentityNo4 is the alias given to the new link's identity in the INSERT
                        // batch above.
                        creditFeePostID = CreditFeePostReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                // The fee-post link is logged as an Update of creditBillID in CreditBill.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;
        }

        /// <summary>
        /// Returns the given column from the row whose ID column equals IDENT_CURRENT(table), the
        /// last identity value generated for that table, and can also require Active = 'True'.
        /// Returns '0' when that row no longer exists, is filtered out or holds NULL, and an empty
        /// string on a SqlException.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool statementOnlyActive = true;
            string wherePhrase = "";

            if (searchOnlyActive == statementOnlyActive)
            {
                // Begins with AND because this query already has a WHERE clause for the identity
                // match.
                wherePhrase = " AND Active = 'True'";
            }

            SqlConnection databaseConnection;
            databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string latestValue = "";

            try
            {
                SqlCommand SelectLatestValueCommand = new SqlCommand();
                SelectLatestValueCommand.Connection = databaseConnection;
                SelectLatestValueCommand.CommandType = CommandType.Text;
                String strSelectLatestValueSQL = "";
                // Table, column and ID are identifiers, which cannot be SQL parameters, so they
                // are joined into the text. For example, ('CreditBill', 'BillNumber',
                // 'CreditBillID', true) gives SELECT BillNumber FROM CreditBill WHERE CreditBillID
                // = IDENT_CURRENT('CreditBill') AND Active = 'True'.
                strSelectLatestValueSQL = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + wherePhrase;
                SelectLatestValueCommand.CommandText = string.Format(strSelectLatestValueSQL, this.Name);
                databaseConnection.Open();
                SqlDataReader latestValueReader = SelectLatestValueCommand.ExecuteReader();
                if (latestValueReader.HasRows)
                {
                    // Data is accessible through the DataReader object here.
                    while (latestValueReader.Read())
                    {
                        latestValue = latestValueReader[column].ToString();
                    }
                }
                else
                {
                    // No matching row gives '0'; this happens when the newest row was deleted, or
                    // is inactive while searchOnlyActive is true.
                    latestValue = "0";
                }
            }

            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }
            // A NULL in the column reads as an empty string, so it also becomes '0'.
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Returns the maximum of column over table as a string, counting all rows or only Active
        /// ones. CreateCreditBill uses it to number new credit bills. Returns '0' when no rows
        /// match and an empty string only on a SqlException.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool statementOnlyActive = true;
            string wherePhrase = "";

            if (searchOnlyActive == statementOnlyActive)
            {
                // Begins with WHERE because the MAX query has no other condition.
                wherePhrase = " WHERE Active = 'True'";
            }

            SqlConnection databaseConnection;
            databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string latestValue = "";

            try
            {
                SqlCommand SelectLatestValueCommand = new SqlCommand();
                SelectLatestValueCommand.Connection = databaseConnection;
                SelectLatestValueCommand.CommandType = CommandType.Text;
                String strSelectLatestValueSQL = "";
                // For example, ('CreditBill', 'BillNumber', ..., false) gives SELECT MAX
                // (BillNumber) as MaxValue FROM CreditBill; table and column are joined into the
                // text as identifiers, not passed as parameters.
                strSelectLatestValueSQL = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + wherePhrase;
                SelectLatestValueCommand.CommandText = string.Format(strSelectLatestValueSQL, this.Name);
                databaseConnection.Open();
                SqlDataReader latestValueReader = SelectLatestValueCommand.ExecuteReader();
                // An aggregate without GROUP BY always returns one row, so a successful query
                // always takes this branch; on an empty or fully filtered table that row holds
                // NULL.
                if (latestValueReader.HasRows)
                {
                    // Data is accessible through the DataReader object here.
                    latestValueReader.Read();
                    // DBNull converts to an empty string, which the check below turns into '0'.
                    latestValue = latestValueReader["MaxValue"].ToString();
                }
                else
                {
                    latestValue = "";
                }
            }

            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }
            // Turns the empty result into '0' so callers can parse it. The SqlException path has
            // already returned an empty string, so an empty return always means the query failed.
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
