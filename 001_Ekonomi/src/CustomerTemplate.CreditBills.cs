/*
 * Finds or creates credit bills and the rows that tie service, agreement and fee posts to them,
 * and grants an admin user full rights in memory. Each Create method first queries for an existing
 * active, non-terminated record and returns its ID. Only when none is found does it insert a row,
 * read back the new identity value and write a log entry through InsertLogEntry. New credit bill
 * numbers start from GetLatestValue, which reads the highest stored bill number; the increment and
 * minimum are applied after that. Every database step takes a connection from ConnectToDatabase
 * and closes it in a finally block, so the same connection object can be opened again for the next
 * step. On a SqlException the error goes to SqlExceptionError and the method returns an empty
 * string in place of an ID.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class CustomerTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gives an admin user full access to every area by setting properties on loggedInUser. For
        /// a user whose Admin flag is not true, nothing is changed. Per the comment inside, these
        /// values are not saved, so they live only on the in-memory user object.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                // Set rights for NON SAVED attributes and variables
                // Customer
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Search limits of 32766 are set for customers, orders, bills, payments, documents
                // and offers. Templates, verifications, companies and tickets get access levels
                // here but no search limit.
                loggedInUser.CustomerMaxSearchResults = 32766;

                // Template
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;

                // Order
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;

                // Bill
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full; 
                loggedInUser.BillMaxSearchResults = 32766;

                // Payment
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;

                // Verification
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;

                // Company
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;

                // Ticket
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;

                // Document
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;

                // Offer
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;

                // Other
                loggedInUser.Print = true;
                // The remaining feature rights are plain booleans rather than UserAccess levels.
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }


        /// <summary>
        /// Returns the ID of the open credit bill for this customer and currency, creating one if
        /// none exists. Open means Active is true and Billed, Accounted and Terminated are all
        /// false. An existing bill is returned unchanged, so billDate and finaliseCreditBill only
        /// take effect when a new bill is inserted. Returns an empty string after any SQL error or
        /// when the bill number lookup fails.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // Check for active credit bill that have not been billed for the current customer, in the requested currency
            string creditBillID = "";

            SqlConnection connection2 = new SqlConnection();
            // The connection from ConnectToDatabase replaces the freshly made one. The same object
            // is then used for up to three commands below, each opened and closed in turn.
            connection2 = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand selectCommand = new SqlCommand();

                selectCommand.Connection = connection2;
                selectCommand.CommandType = CommandType.Text;

                String selectCommandText = "";
                selectCommandText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The query text holds no placeholder, so string.Format returns it unchanged. The
                // values travel as SQL parameters instead.
                selectCommand.CommandText = string.Format(selectCommandText, this.Name);
                // Null arguments are sent as empty strings rather than as DBNull.
                selectCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                selectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                connection2.Open();

                SqlDataReader selectReader = selectCommand.ExecuteReader();

                // Only the first row is read. The query has no ORDER BY, so if several open bills
                // match, the database decides which ID comes back.
                if (selectReader.HasRows == true)
                {
                    selectReader.Read();

                    creditBillID = selectReader["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // Closing in finally lets connection2 be opened again for the next step. Calling
                // Open on a SqlConnection that is already open throws InvalidOperationException.
                connection2.Close();
            }
            // The insert path runs only when no open bill was found. Otherwise the existing ID is
            // returned with no insert and no log entry.
            if (String.IsNullOrEmpty(creditBillID) == true)
            {
                // One timestamp serves as both DateCreated and DateModified of the new row.
                DateTime dateModified = DateTime.Now;

                string creditBillNumber = "";
                // GetLatestValue turns an empty table into "0" and gives an empty string only
                // after a SQL error, so this early return is the error case.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // For example, a latest bill number of 1042 with an increment of 1 gives 1043.
                // Convert.ToInt32 throws FormatException for non-numeric text and
                // OverflowException for values beyond the Int32 range.
                Int64 maxBillNumber = Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber;
                creditBillNumber = Convert.ToString(maxBillNumber);

                // Check that the max bill number isn't less than minimum
                if (Convert.ToInt32(creditBillNumber) < minimumCreditBillNumber)
                {
                    creditBillNumber = (minimumCreditBillNumber).ToString();
                }


                // Get CUSTOMER BILL DATA
                string billName = "", billAddress1 = "", billAddress2 = "", billZipCode = "", billCity = "", billCountry = "";

                try
                {
                    // This step reuses connection2, which the finally block above closed.
                    SqlCommand selectCommand = new SqlCommand();

                    selectCommand.Connection = connection2;
                    selectCommand.CommandType = CommandType.Text;

                    String selectCommandText = "";
                    selectCommandText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    selectCommand.CommandText = string.Format(selectCommandText, this.Name);
                    selectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    connection2.Open();

                    SqlDataReader selectReader = selectCommand.ExecuteReader();

                    // The customer's billing name and address are copied into the credit bill's
                    // own columns. The bill therefore keeps the values read at creation time.
                    if (selectReader.HasRows == true)
                    {
                        selectReader.Read();

                        billName = selectReader["BillName"].ToString();
                        billAddress1 = selectReader["BillAddress1"].ToString();
                        billAddress2 = selectReader["BillAddress2"].ToString();
                        billZipCode = selectReader["BillZipCode"].ToString();
                        billCity = selectReader["BillCity"].ToString();
                        billCountry = selectReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    connection2.Close();
                }

                try
                {
                    SqlCommand insertCommand = new SqlCommand();

                    insertCommand.Connection = connection2;
                    insertCommand.CommandType = CommandType.Text;

                    String insertCommandText = "";
                    // A new bill is inserted as active, with Accounted, SuspectedLoss, ActualLoss
                    // and Terminated set to false and an empty Comment. Billed comes from
                    // finaliseCreditBill. The trailing SELECT in the same batch returns the new
                    // identity as IdentityNo1.
                    insertCommandText = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                        "VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', " +
                                        "@BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', " +
                                        "@DateModified, @DateModified, @UserName, @UserName" +
                                        "); select @@identity as IdentityNo1"; // Get ID of created record in database
                    insertCommand.CommandText = string.Format(insertCommandText, this.Name);
                    insertCommand.Parameters.AddWithValue("@BillNumber", creditBillNumber);
                    insertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    insertCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString yields "True" or "False", the same text the queries compare
                    // against.
                    insertCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    insertCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    insertCommand.Parameters.AddWithValue("@BillName", billName);
                    insertCommand.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    insertCommand.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    insertCommand.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    insertCommand.Parameters.AddWithValue("@BillCity", billCity);
                    insertCommand.Parameters.AddWithValue("@BillCountry", billCountry);
                    insertCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    insertCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    connection2.Open();

                    // ExecuteReader is used rather than ExecuteNonQuery because the batch ends
                    // with a SELECT that returns the new ID.
                    SqlDataReader insertReader = insertCommand.ExecuteReader();

                    if (insertReader.HasRows == true)
                    {
                        insertReader.Read();
                        creditBillID = insertReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    connection2.Close();
                }

                // The Insert log entry is written only on the creation path, with the ID read back
                // above.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }

            return creditBillID;
        }



        /// <summary>
        /// Same as the full overload, but the credit bill is never marked as billed on creation.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }



        /// <summary>
        /// Uses the current date and time as the bill date and leaves the bill not billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }



        /// <summary>
        /// Returns the ID of the row that ties a service post to a credit bill, inserting one under
        /// creditBillID when none exists. The existence check looks for the service post on any
        /// active, non-terminated credit bill, not only on creditBillID. So a service post already
        /// credited elsewhere returns that existing row, and nothing is added to creditBillID.
        /// Returns an empty string after a SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID = "";

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand selectCommand3 = new SqlCommand();

                selectCommand3.Connection = connection;
                selectCommand3.CommandType = CommandType.Text;

                String selectCommandText = "";
                // The tables are joined through the WHERE clause. CreditBill.Billed is not tested,
                // so a link on a billed but non-terminated credit bill still counts as existing.
                selectCommandText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCommand3.CommandText = string.Format(selectCommandText, this.Name);
                selectCommand3.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                connection.Open();

                SqlDataReader selectReader = selectCommand3.ExecuteReader();

                if (selectReader.HasRows == true)
                {
                    selectReader.Read();

                    creditServicePostID = selectReader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // Closed here so that the same connection can be opened again for the insert
                // below.
                connection.Close();
            }

            // A link row is inserted only when the lookup above found none.
            if (String.IsNullOrEmpty(creditServicePostID) == true)
            { 
                DateTime dateModified = DateTime.Now;

                try
                {

                    SqlCommand insertCommand3 = new SqlCommand();

                    insertCommand3.Connection = connection;
                    insertCommand3.CommandType = CommandType.Text;

                    String insertCommandText = "";

                    // The new link is active and not terminated. The batch returns its identity
                    // under the alias IdentityNo2, which is read below.
                    insertCommandText = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                        "VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateModified, @DateModified, @UserName, @UserName" +
                                        "); select @@identity as IdentityNo2"; // Get ID of created record in database
                    insertCommand3.CommandText = string.Format(insertCommandText, this.Name);
                    insertCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    insertCommand3.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    insertCommand3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    insertCommand3.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    connection.Open();

                    SqlDataReader insertReader = insertCommand3.ExecuteReader();

                    if (insertReader.HasRows == true)
                    {
                        insertReader.Read();
                        creditServicePostID = insertReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                // The change is logged as an Update of the parent CreditBill, not as an Insert on
                // CreditServicePost. No log entry is written when an existing link was returned.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditServicePostID;
        
        }

        /// <summary>
        /// Same find-or-insert pattern as CreateCreditServicePost, for agreement posts. It returns
        /// an existing link from any active, non-terminated credit bill, a new link ID under
        /// creditBillID, or an empty string after a SQL error.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID = "";

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand selectCommand = new SqlCommand();

                selectCommand.Connection = connection;
                selectCommand.CommandType = CommandType.Text;

                String selectCommandText = "";
                // The lookup is scoped by agreement post only, not by creditBillID.
                selectCommandText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCommand.CommandText = string.Format(selectCommandText, this.Name);
                selectCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                connection.Open();

                SqlDataReader selectReader = selectCommand.ExecuteReader();

                if (selectReader.HasRows == true)
                {
                    selectReader.Read();

                    creditAgreementPostID = selectReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // Closed here so that the same connection can be opened again for the insert
                // below.
                connection.Close();
            }

            if (String.IsNullOrEmpty(creditAgreementPostID) == true)
            {
                DateTime dateModified = DateTime.Now;

                try
                {

                    SqlCommand insertCommand3 = new SqlCommand();

                    insertCommand3.Connection = connection;
                    insertCommand3.CommandType = CommandType.Text;

                    String insertCommandText = "";

                    // The new link is inserted as active and not terminated, and its identity is
                    // returned as IdentityNo3.
                    insertCommandText = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                        "VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateModified, @DateModified, @UserName, @UserName" +
                                        "); select @@identity as IdentityNo3"; // Get ID of created record in database
                    insertCommand3.CommandText = string.Format(insertCommandText, this.Name);
                    insertCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    insertCommand3.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    insertCommand3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    insertCommand3.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    connection.Open();

                    SqlDataReader insertReader = insertCommand3.ExecuteReader();

                    if (insertReader.HasRows == true)
                    {
                        insertReader.Read();
                        creditAgreementPostID = insertReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                // Logged as an Update of the parent credit bill, only when a new link was
                // inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditAgreementPostID;
        }


        /// <summary>
        /// Same find-or-insert pattern for fee posts. An existing active link on any active,
        /// non-terminated credit bill is returned as-is; otherwise a link under creditBillID is
        /// inserted. Returns an empty string after a SQL error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID = "";

            SqlConnection connection4 = new SqlConnection();
            connection4 = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand selectCommand3 = new SqlCommand();

                selectCommand3.Connection = connection4;
                selectCommand3.CommandType = CommandType.Text;

                String selectCommandText = "";
                // The lookup is scoped by fee post only, so a fee post already linked to another
                // open credit bill is not linked again.
                selectCommandText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCommand3.CommandText = string.Format(selectCommandText, this.Name);
                selectCommand3.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                connection4.Open();

                SqlDataReader selectReader = selectCommand3.ExecuteReader();

                if (selectReader.HasRows == true)
                {
                    selectReader.Read();

                    creditFeePostID = selectReader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // Closed here so that the same connection can be opened again for the insert
                // below.
                connection4.Close();
            }

            if (String.IsNullOrEmpty(creditFeePostID) == true)
            {
                DateTime dateModified = DateTime.Now;

                try
                {

                    SqlCommand insertCommand3 = new SqlCommand();

                    insertCommand3.Connection = connection4;
                    insertCommand3.CommandType = CommandType.Text;

                    String insertCommandText = "";

                    // The new link is inserted as active and not terminated, and its identity is
                    // returned as IdentityNo4.
                    insertCommandText = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                        "VALUES('True', @CreditBillID, @FeePostID, 'False', @DateModified, @DateModified, @UserName, @UserName" +
                                        "); select @@identity as IdentityNo4"; // Get ID of created record in database
                    insertCommand3.CommandText = string.Format(insertCommandText, this.Name);
                    insertCommand3.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    insertCommand3.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    insertCommand3.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    insertCommand3.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    connection4.Open();

                    SqlDataReader insertReader = insertCommand3.ExecuteReader();

                    if (insertReader.HasRows == true)
                    {
                        insertReader.Read();
                        creditFeePostID = insertReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    connection4.Close();
                }

                // Logged as an Update of the parent credit bill, only on the insert path.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditFeePostID;
        }



        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table. The table, column and ID arguments are concatenated into
        /// the SQL text, not passed as parameters, so they must be identifier names supplied by
        /// code. Returns "0" when no row matches or the value is empty, and an empty string after a
        /// SQL error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // Search only for active records
            string searchOnlyActiveString = "";
            if (searchOnlyActive == true)
            {
                // AND is used here because the query built below already has a WHERE clause.
                searchOnlyActiveString = " AND Active = 'True'";
            }

            SqlConnection connection2 = new SqlConnection();
            connection2 = ConnectToDatabase(this.databaseConnection2);

            string latestValue = "";

            try
            {
                SqlCommand selectCommand = new SqlCommand();

                selectCommand.Connection = connection2;
                selectCommand.CommandType = CommandType.Text;

                String selectCommandText = "";
                // For table "CreditBill", column "BillNumber", ID "CreditBillID" and
                // searchOnlyActive set, this builds "SELECT  BillNumber FROM CreditBill  WHERE
                // CreditBillID = IDENT_CURRENT('CreditBill')  AND Active = 'True'". If that last
                // row is inactive, no row comes back and the result is "0".
                selectCommandText = "SELECT " + " " + column + " " +
                                    "FROM " + table + " " +
                                    " WHERE " + ID +
                                                   " =" + " IDENT_CURRENT('" + table + "') " +
                                                          searchOnlyActiveString;
                selectCommand.CommandText = string.Format(selectCommandText, this.Name);

                connection2.Open();

                SqlDataReader selectReader = selectCommand.ExecuteReader();

                if (selectReader.HasRows == true)
                {
                    // Every row is read and the last one wins. An identity match normally gives at
                    // most one row.
                    while (selectReader.Read() == true)
                    {
                        latestValue = selectReader[column].ToString();
                    }
                }
                else
                {
                    // No latest record found
                    latestValue = "0";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                connection2.Close();
            }

            if (String.IsNullOrEmpty(latestValue) == true)
            {
                latestValue = "0";
            }
            return latestValue;
        }



        /// <summary>
        /// Returns the highest value of column in table as text, optionally over active rows only.
        /// Returns "0" for an empty table or a NULL maximum, and an empty string only after a SQL
        /// error, which callers use to detect failure. The table and column arguments are
        /// concatenated into the SQL text, not passed as parameters.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // Search only for active records
            string searchOnlyActiveString = "";
            if (searchOnlyActive == true)
            {
                // WHERE is used here because the query has no other condition.
                searchOnlyActiveString = " WHERE Active = 'True'";
            }

            SqlConnection connection2 = new SqlConnection();
            connection2 = ConnectToDatabase(this.databaseConnection2);

            string latestValue = "";

            try
            {
                SqlCommand selectCommand = new SqlCommand();

                selectCommand.Connection = connection2;
                selectCommand.CommandType = CommandType.Text;

                String selectCommandText = "";
                // For table "CreditBill" and column "BillNumber" with searchOnlyActive set, this
                // builds "SELECT  MAX (BillNumber) as MaxValue FROM CreditBill WHERE Active =
                // 'True'". An aggregate without GROUP BY returns exactly one row, even when the
                // table is empty.
                selectCommandText = "SELECT " + " MAX (" + column + ") as MaxValue " +
                                    "FROM " + table +
                                          searchOnlyActiveString;
                selectCommand.CommandText = string.Format(selectCommandText, this.Name);

                connection2.Open();

                SqlDataReader selectReader = selectCommand.ExecuteReader();

                if (selectReader.HasRows == true)
                {
                    selectReader.Read();

                    // A NULL maximum comes back as DBNull, whose ToString is an empty string. The
                    // check below turns that into "0".
                    latestValue = selectReader["MaxValue"].ToString();
                }
                else
                {
                    // No latest record found
                    latestValue = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                connection2.Close();
            }

            // Maps an empty result to "0", so a caller that adds an increment starts counting from
            // zero.
            if (String.IsNullOrEmpty(latestValue) == true)
            {
                latestValue = "0";
            }
            return latestValue;
        }
        

        private bool UpdateLastBills()
        {
            bool functionReturnValue = true;

            return functionReturnValue;
        }

    }
}
