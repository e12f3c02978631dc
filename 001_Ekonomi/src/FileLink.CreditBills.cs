/*
 * Creates credit bills and links service, agreement and fee posts to them in SQL Server, and gives
 * an administrator full rights on every module. Each Create method first looks for a live record
 * and returns its ID if one exists, so calling it again does not add a duplicate. Only when
 * nothing is found does it insert a row, read the new identity back and write a log entry. Every
 * database step opens the same connection and closes it in a finally block. A SqlException is
 * passed to SqlExceptionError and the method returns an empty string, which callers take as
 * failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class FileLink : Form
	{
	    /// <summary>
	    /// User whose Admin flag controls EnsureFullRightsForAdmin and whose UserName is stamped
	    /// into UserCreated and UserModified on every insert here.
	    /// </summary>
	    private Users2 loggedInUser;
	    public Currencies[] currency;
	    /// <summary>
	    /// Connection settings passed to ConnectToDatabase for every query in this file.
	    /// </summary>
	    private DatabaseConnections databaseConnection2;
	    /// <summary>
	    /// Lowest bill number a new credit bill may get. A computed number below it is raised to
	    /// this value.
	    /// </summary>
	    private long minimumCreditBillNumber;
	    /// <summary>
	    /// Step added to the highest existing BillNumber to get the next credit bill number.
	    /// </summary>
	    private int increamentCreditBillNumber;

        /// <summary>
        /// Does nothing unless Admin is true. For an administrator, every module gets Read,
        /// SaveNew, SaveChanges and Delete set to UserAccess.Full, every module that has a search
        /// limit gets 32766, and the Print, Settings, Backup, PrintTemplate, MassUpdate, Export and
        /// Email flags are switched on. A non-administrator's rights are left exactly as they were
        /// loaded. The changes are made only to the in-memory user object; nothing is written back
        /// to the database here.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                loggedInUser.CustomerMaxSearchResults = 32766;
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        /// <summary>
        /// Returns the ID of the customer's open credit bill in the given currency, creating one if
        /// needed. A bill counts as open when it is active and not billed, accounted or terminated.
        /// If such a bill exists, its ID is returned unchanged, and billDate and finaliseCreditBill
        /// are ignored. Otherwise a bill number is computed, the customer's billing address is
        /// copied in, the row is inserted and its identity is returned. An empty string means a
        /// database error, or that no bill number could be obtained.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            var newIdentity = "";
            // One SqlConnection object is reused by every block below. Each block opens it and
            // closes it in its finally, so the next block can Open it again.
            var connectionCreditBill = new SqlConnection();

            connectionCreditBill = ConnectToDatabase(databaseConnection2);

            try
            {
                var cmdSearch = new SqlCommand();
                cmdSearch.Connection = connectionCreditBill;
                cmdSearch.CommandType = CommandType.Text;

                var sqlinfo = "";

                // When several open bills match, only the first row the reader returns is used.
                sqlinfo = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @currency AND CustomerID = @customerID";
                // Name is the form's Name. The query text has no {0} placeholder, so string.Format
                // returns it unchanged. The same pattern recurs in every query in this file.
                cmdSearch.CommandText = string.Format(sqlinfo, Name);
                // A null currency or customerID is sent as an empty string, which matches no row,
                // so a new bill is created in that case.
                cmdSearch.Parameters.AddWithValue("@currency", currency ?? "");
                cmdSearch.Parameters.AddWithValue("@customerID", customerID ?? "");
                connectionCreditBill.Open();

                var sqlDataReaderCreditBill = cmdSearch.ExecuteReader();
                if (sqlDataReaderCreditBill.HasRows)
                {
                    sqlDataReaderCreditBill.Read();
                    newIdentity = sqlDataReaderCreditBill["CreditBillID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connectionCreditBill.Close();
            }

            // An empty identity here means no open bill matched, so a new one is built.
            if (string.IsNullOrEmpty(newIdentity))
            {
                // One timestamp is taken so that DateCreated and DateModified are identical on the
                // new row.
                var timeStamp = DateTime.Now;
                // GetLatestValue returns the highest BillNumber across all credit bills, or "0"
                // for an empty table. It returns "" only after a SqlException, and then no bill is
                // created.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Example: highest number 1005 and increment 1 give 1006. Convert.ToInt32 throws
                // FormatException for non-numeric text and OverflowException past the Int32 range;
                // neither is caught in this method.
                var billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // The int is compared to the long minimum after widening. Example: with no bills,
                // 0 + 1 = 1, and with a minimum of 10000 the new bill gets 10000.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    billNumber = minimumCreditBillNumber.ToString();
                }

                // These default to empty strings, so a customer ID with no Customer row still
                // gives a bill, just with a blank address.
                var customerName = "";
                var customerAddress1 = "";
                var customerAddress2 = "";
                var customerPostCode = "";
                var customerCity = "";
                var customerCountry = "";
                // Copies the customer's billing address onto the bill, so later edits to the
                // customer do not change bills already issued.
                try
                {
                    var cmdData = new SqlCommand();
                    cmdData.Connection = connectionCreditBill;
                    cmdData.CommandType = CommandType.Text;

                    var writeQuery = "";
                    writeQuery = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @customerID";

                    cmdData.CommandText = string.Format(writeQuery, Name);
                    cmdData.Parameters.AddWithValue("@customerID", customerID ?? "");

                    connectionCreditBill.Open();
                    var sqlDataReader = cmdData.ExecuteReader();

                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();

                        customerName = sqlDataReader["BillName"].ToString();
                        customerAddress1 = sqlDataReader["BillAddress1"].ToString();
                        customerAddress2 = sqlDataReader["BillAddress2"].ToString();
                        customerPostCode = sqlDataReader["BillZipCode"].ToString();
                        customerCity = sqlDataReader["BillCity"].ToString();
                        customerCountry = sqlDataReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connectionCreditBill.Close();
                }

                // Inserts the bill with Active 'True', and with Accounted, SuspectedLoss,
                // ActualLoss and Terminated all 'False' and an empty Comment. Billed depends on
                // the caller's finaliseCreditBill.
                try
                {
                    var cmdModify = new SqlCommand();
                    cmdModify.Connection = connectionCreditBill;
                    cmdModify.CommandType = CommandType.Text;

                    var insertQuery = "";
                    insertQuery = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],";
                    insertQuery = insertQuery + "[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],";
                    insertQuery = insertQuery + "[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    insertQuery = insertQuery + "'True', @billNumber, @customerID, ";
                    insertQuery = insertQuery + "@billDate, @billed, @currency, 'False', '', ";
                    insertQuery = insertQuery + "@billName, @billAddress1, @billAddress2, @billZipCode, @billCity, @billCountry, ";
                    insertQuery = insertQuery + "'False', 'False', 'False', ";
                    // The trailing select returns @@identity, the last identity value generated in
                    // this session, under the alias IdentityNo1. It is read from the first result
                    // row below.
                    insertQuery = insertQuery + "@dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo1";

                    // Cleared so that a result with no rows leaves it empty, rather than keeping
                    // the earlier value.
                    newIdentity = "";
                    cmdModify.CommandText = string.Format(insertQuery, Name);
                    cmdModify.Parameters.AddWithValue("@billNumber", billNumber ?? "");
                    cmdModify.Parameters.AddWithValue("@customerID", customerID ?? "");
                    // If ConvertToSqlDate returns null, an empty string is sent in its place; the
                    // same applies to the timestamp conversions.
                    cmdModify.Parameters.AddWithValue("@billDate", ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString gives "True" or "False", the same text form the queries use in
                    // their quoted flag literals.
                    cmdModify.Parameters.AddWithValue("@billed", finaliseCreditBill.ToString());
                    cmdModify.Parameters.AddWithValue("@currency", currency ?? "");
                    cmdModify.Parameters.AddWithValue("@billName", customerName);
                    cmdModify.Parameters.AddWithValue("@billAddress1", customerAddress1);
                    cmdModify.Parameters.AddWithValue("@billAddress2", customerAddress2);
                    cmdModify.Parameters.AddWithValue("@billZipCode", customerPostCode);
                    cmdModify.Parameters.AddWithValue("@billCity", customerCity);
                    cmdModify.Parameters.AddWithValue("@billCountry", customerCountry);
                    cmdModify.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    cmdModify.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connectionCreditBill.Open();
                    var sqlDataReader = cmdModify.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        newIdentity = sqlDataReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connectionCreditBill.Close();
                }

                // Logged as an Insert on CreditBill with the new ID. An existing bill returned
                // above produces no log entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", newIdentity);
            }

            return newIdentity;
        }

        /// <summary>
        /// Same as the full overload, but a newly created bill always has Billed = 'False'.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Uses the current local date and time as the bill date. This matters only if a new bill
        /// is created.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link's ID. The lookup does not
        /// filter on creditBillID. If the service post is already linked to any active,
        /// non-terminated credit bill, that link's ID is returned, even if it belongs to a
        /// different bill, and no insert happens. So a service post can sit on only one live credit
        /// bill at a time.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            var newIdentity = "";
            var connectionCreditBill = new SqlConnection();

            connectionCreditBill = ConnectToDatabase(databaseConnection2);

            try
            {
                var cmdSearch = new SqlCommand();
                cmdSearch.Connection = connectionCreditBill;
                cmdSearch.CommandType = CommandType.Text;

                var sqlinfo = "";
                // The join to CreditBill ignores links whose bill has been deactivated or
                // terminated, so such a post can be linked again.
                sqlinfo = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdSearch.CommandText = string.Format(sqlinfo, Name);
                cmdSearch.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                connectionCreditBill.Open();

                var sqlDataReaderCreditBill = cmdSearch.ExecuteReader();
                if (sqlDataReaderCreditBill.HasRows)
                {
                    sqlDataReaderCreditBill.Read();
                    newIdentity = sqlDataReaderCreditBill["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connectionCreditBill.Close();
            }

            // Runs only when no live link was found.
            if (string.IsNullOrEmpty(newIdentity))
            {
                var timeStamp = DateTime.Now;

                try
                {
                    var cmdModify = new SqlCommand();
                    cmdModify.Connection = connectionCreditBill;
                    cmdModify.CommandType = CommandType.Text;

                    var insertQuery = "";
                    insertQuery = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],";
                    insertQuery = insertQuery + "[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    insertQuery = insertQuery + "'True', @creditBillID, @servicePostID, ";
                    insertQuery = insertQuery + "'False', ";
                    // The alias IdentityNo2 must match the column name read back below.
                    insertQuery = insertQuery + "@dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo2";

                    newIdentity = "";
                    cmdModify.CommandText = string.Format(insertQuery, Name);
                    cmdModify.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    cmdModify.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                    cmdModify.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    cmdModify.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connectionCreditBill.Open();
                    var sqlDataReader = cmdModify.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        newIdentity = sqlDataReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connectionCreditBill.Close();
                }
                // The change is logged as an Update of the parent credit bill, not as an Insert
                // into CreditServicePost. Nothing is logged when an existing link was returned.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return newIdentity;
        }

        /// <summary>
        /// Same find-or-insert pattern as CreateCreditServicePost, applied to agreement posts. An
        /// agreement post already linked to any live credit bill returns that existing link's ID
        /// whatever creditBillID is, so each agreement post is on at most one active,
        /// non-terminated bill.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            var newIdentity = "";
            var connectionCreditBill = new SqlConnection();

            connectionCreditBill = ConnectToDatabase(databaseConnection2);

            try
            {
                var cmdSearch = new SqlCommand();
                cmdSearch.Connection = connectionCreditBill;
                cmdSearch.CommandType = CommandType.Text;

                var sqlinfo = "";
                // The join to CreditBill ignores links whose bill has been deactivated or
                // terminated, so such a post can be linked again.
                sqlinfo = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdSearch.CommandText = string.Format(sqlinfo, Name);
                cmdSearch.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                connectionCreditBill.Open();

                var sqlDataReaderCreditBill = cmdSearch.ExecuteReader();
                if (sqlDataReaderCreditBill.HasRows)
                {
                    sqlDataReaderCreditBill.Read();
                    newIdentity = sqlDataReaderCreditBill["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connectionCreditBill.Close();
            }

            // Runs only when no live link was found.
            if (string.IsNullOrEmpty(newIdentity))
            {
                var timeStamp = DateTime.Now;

                try
                {
                    var cmdModify = new SqlCommand();
                    cmdModify.Connection = connectionCreditBill;
                    cmdModify.CommandType = CommandType.Text;

                    var insertQuery = "";
                    insertQuery = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],";
                    insertQuery = insertQuery + "[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    insertQuery = insertQuery + "'True', @creditBillID, @agreementPostID, ";
                    insertQuery = insertQuery + "'False', ";
                    // The alias IdentityNo3 must match the column name read back below.
                    insertQuery = insertQuery + "@dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo3";

                    newIdentity = "";
                    cmdModify.CommandText = string.Format(insertQuery, Name);
                    cmdModify.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    cmdModify.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    cmdModify.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    cmdModify.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connectionCreditBill.Open();
                    var sqlDataReader = cmdModify.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        newIdentity = sqlDataReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connectionCreditBill.Close();
                }
                // Logged as an Update of the parent credit bill, and only when a new link was
                // inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return newIdentity;
        }

        /// <summary>
        /// Same find-or-insert pattern for fee posts. A fee post found on any active,
        /// non-terminated credit bill returns that existing link's ID, and creditBillID is then not
        /// used. Otherwise a new CreditFeePost row is inserted and its identity is returned.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            var newIdentity = "";
            var connectionCreditBill = new SqlConnection();

            connectionCreditBill = ConnectToDatabase(databaseConnection2);

            try
            {
                var cmdSearch = new SqlCommand();
                cmdSearch.Connection = connectionCreditBill;
                cmdSearch.CommandType = CommandType.Text;

                var sqlinfo = "";
                // The join to CreditBill ignores links whose bill has been deactivated or
                // terminated, so such a post can be linked again.
                sqlinfo = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdSearch.CommandText = string.Format(sqlinfo, Name);
                cmdSearch.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                connectionCreditBill.Open();

                var sqlDataReaderCreditBill = cmdSearch.ExecuteReader();
                if (sqlDataReaderCreditBill.HasRows)
                {
                    sqlDataReaderCreditBill.Read();
                    newIdentity = sqlDataReaderCreditBill["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connectionCreditBill.Close();
            }

            // Runs only when no live link was found.
            if (string.IsNullOrEmpty(newIdentity))
            {
                var timeStamp = DateTime.Now;

                try
                {
                    var cmdModify = new SqlCommand();
                    cmdModify.Connection = connectionCreditBill;
                    cmdModify.CommandType = CommandType.Text;

                    var insertQuery = "";
                    insertQuery = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],";
                    insertQuery = insertQuery + "[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    insertQuery = insertQuery + "'True', @creditBillID, @feePostID, ";
                    insertQuery = insertQuery + "'False', ";
                    // The alias IdentityNo4 must match the column name read back below.
                    insertQuery = insertQuery + "@dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo4";

                    newIdentity = "";
                    cmdModify.CommandText = string.Format(insertQuery, Name);
                    cmdModify.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    cmdModify.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    cmdModify.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeStamp) ?? "");
                    cmdModify.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    cmdModify.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connectionCreditBill.Open();
                    var sqlDataReader = cmdModify.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        newIdentity = sqlDataReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connectionCreditBill.Close();
                }
                // Logged as an Update of the parent credit bill, and only when a new link was
                // inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return newIdentity;
        }

        /// <summary>
        /// Reads the value of column from the row whose ID column equals IDENT_CURRENT(table), the
        /// last identity value SQL Server issued for that table. It returns "0" when no row matches
        /// or the value is null, and "" only after a SqlException. Because table, column and ID are
        /// concatenated into the SQL text, they must be plain identifiers.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string sqlinfo;

            var searchOnlyActiveString = "";
            if (searchOnlyActive == true)
            {
                // The filter is appended with AND because the query already has a WHERE clause.
                searchOnlyActiveString = " AND Active = 'True'";
            }

            var connectionBills = new SqlConnection();
            connectionBills = ConnectToDatabase(databaseConnection2);

            var databaseInfo = "";

            try
            {
                var cmdSearch = new SqlCommand();
                cmdSearch.Connection = connectionBills;
                cmdSearch.CommandType = CommandType.Text;

                sqlinfo = "";
                // Example: table "CreditBill", column "BillNumber" and ID "CreditBillID" give
                // SELECT BillNumber FROM CreditBill WHERE CreditBillID =
                // IDENT_CURRENT('CreditBill').
                sqlinfo = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchOnlyActiveString;
                cmdSearch.CommandText = string.Format(sqlinfo, Name);
                connectionBills.Open();

                var sqlDataReader = cmdSearch.ExecuteReader();
                // If several rows match, the loop keeps the value from the last row read.
                if (sqlDataReader.HasRows)
                    while (sqlDataReader.Read())
                        databaseInfo = sqlDataReader[column].ToString();
                else
                    databaseInfo = "0";
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connectionBills.Close();
            }
            // A database NULL becomes "" through ToString, and is turned into "0" here.
            if (string.IsNullOrEmpty(databaseInfo))
                databaseInfo = "0";

            return databaseInfo;
        }

        /// <summary>
        /// Returns the highest value of column in table as a string, optionally only over rows with
        /// Active = 'True'. CreateCreditBill builds the next bill number from it. "0" means the
        /// table, or the filtered set, has no value; "" means a SqlException occurred.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string sqlinfo;

            var searchOnlyActiveString = "";
            if (searchOnlyActive == true)
                searchOnlyActiveString = " WHERE Active = 'True'";

            var connectionBills = new SqlConnection();
            connectionBills = ConnectToDatabase(databaseConnection2);

            var databaseInfo = "";

            try
            {
                var cmdSearch = new SqlCommand();
                cmdSearch.Connection = connectionBills;
                cmdSearch.CommandType = CommandType.Text;

                sqlinfo = "";
                // Table and column names are concatenated into the text, not passed as parameters.
                // Example: ("CreditBill", "BillNumber", ..., false) gives SELECT MAX (BillNumber)
                // as MaxValue FROM CreditBill.
                sqlinfo = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchOnlyActiveString;
                cmdSearch.CommandText = string.Format(sqlinfo, Name);
                connectionBills.Open();

                var sqlDataReader = cmdSearch.ExecuteReader();
                // An aggregate without GROUP BY returns one row even for an empty table, with
                // MaxValue NULL. That NULL reads as "" and is turned into "0" below.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    databaseInfo = sqlDataReader["MaxValue"].ToString();
                }
                else
                    databaseInfo = "";
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connectionBills.Close();
            }
            // Mapping "" to "0" means the caller sees "" only on the exception path, so it can
            // tell a failure apart from an empty table.
            if (string.IsNullOrEmpty(databaseInfo))
                databaseInfo = "0";

            return databaseInfo;
        }

        /// <summary>
        /// Returns true without reading or writing any data.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }

	}
}
