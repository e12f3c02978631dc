/*
 * Finds or creates an open credit bill for a customer and currency in the SQL Server database,
 * attaches service, agreement and fee posts to it, and gives an admin user full rights.
 * CreateCreditBill first looks for an open credit bill. It inserts a new one only when none
 * exists, numbering it from GetLatestValue and copying the customer's billing address onto it. The
 * Create...Post methods take a credit bill ID, such as the one CreateCreditBill returns. Each
 * links one post to that bill unless the post is already on an active credit bill. Every database
 * method reports SqlException through SqlExceptionError and returns an empty string. New rows
 * record loggedInUser.UserName, so loggedInUser must be set before any of them runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class PrintBillAdd : Form
    {
        /// <summary>
        /// Overwrites every right on loggedInUser with the highest level, but only when Admin is
        /// true. Rights loaded for a non-admin are left exactly as they are. The method changes the
        /// in-memory user object only and writes nothing to the database.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            const bool isUserAdmin = true;
            if (loggedInUser.Admin == isUserAdmin)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Every search-result cap set in this method gets the same value, 32766. Customer,
                // order, bill, payment, document and offer have caps; template, verification,
                // company and ticket have none.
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

                // These feature switches are plain booleans rather than UserAccess levels, so they
                // are simply switched on.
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
        /// Returns the ID of the credit bill to use for this customer and currency, or an empty
        /// string if any SQL step fails. It reuses an open bill when one exists; otherwise it
        /// inserts a new one. When an existing bill is reused, billDate and finaliseCreditBill are
        /// not applied to it. The same connection object serves all three database steps. Each step
        /// opens it and closes it in finally, so the next Open starts from a closed connection.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string creditBillID = "";
            SqlConnection sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);

            //CHECK IF CREDIT BILL EXISTS AND THEN GET BILL DATA IF NOT
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;

                string sqlStatement = "";
                // A credit bill counts as open only if it is active, not billed, not accounted and
                // not terminated. A bill saved with Billed = 'True' is therefore never picked up
                // again by this lookup.
                sqlStatement = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The statement has no format placeholders, so string.Format returns it unchanged
                // and Name is not inserted. The same holds for every string.Format call in this
                // file.
                command.CommandText = string.Format(sqlStatement, Name);
                // A null argument is sent as an empty string, so a null customer or currency
                // matches no row rather than failing.
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                sqlConnection.Open();
                SqlDataReader sqlReader = command.ExecuteReader();
                // Only the first row is read. If several open bills exist for the same customer
                // and currency, whichever row the server returns first is used.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    creditBillID = sqlReader["CreditBillID"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                // An empty return value is how every caller can tell that the lookup failed, since
                // a real ID is never empty.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            //IF NO UNBILLED CREDIT BILL EXISTS THEN INSERT TO DATABASE
            if (string.IsNullOrEmpty(creditBillID))
            {
                //GET TODAYS DATE
                DateTime todaysDate = DateTime.Now;

                //GET MAX BILLNUMBER
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue returns "0" for an empty table and an empty string only after a
                // SQL error, so this aborts only when that query failed.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is the current maximum plus increamentCreditBillNumber. For
                // example, a stored maximum of 1041 with an increment of 1 gives 1042.
                // Convert.ToInt32 throws if the maximum is not an integer within Int32 range, and
                // nothing here catches that exception.
                string maxBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                //VALIDATE AGAINST MINIMAMLBILL NUMBER
                if (Convert.ToInt32(maxBillNumber) < minimumCreditBillNumber)
                {
                    // The minimum acts as a floor, which also covers an empty table. With
                    // minimumCreditBillNumber at 5000 and a computed 1042, the bill gets 5000.
                    // From then on the maximum is 5000 and numbering continues at 5001.
                    maxBillNumber = minimumCreditBillNumber.ToString();
                }

                //GET CUSTOMER BILLING DATA
                string billName = "";
                // The address fields start as empty strings. If the customer row is missing, the
                // bill is still created, with a blank name and address.
                string billAddress1 = "";
                string billAddress2 = "";
                string billZip = "";
                string billCity = "";
                string billCountry = "";
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlConnection;
                    command.CommandType = CommandType.Text;

                    string sqlStatement = "";
                    sqlStatement = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    command.CommandText = string.Format(sqlStatement, Name);
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    sqlConnection.Open();
                    SqlDataReader sqlReader = command.ExecuteReader();
                    // CustomerID is expected to identify a single customer; only the first row
                    // returned is copied onto the bill.
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        billName = sqlReader["BillName"].ToString();
                        billAddress1 = sqlReader["BillAddress1"].ToString();
                        billAddress2 = sqlReader["BillAddress2"].ToString();
                        billZip = sqlReader["BillZipCode"].ToString();
                        billCity = sqlReader["BillCity"].ToString();
                        billCountry = sqlReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                //CREATE BILL
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlConnection;
                    command.CommandType = CommandType.Text;

                    string sqlStatement = "";
                    // Active is 'True', Accounted, SuspectedLoss, ActualLoss and Terminated are
                    // 'False', and Comment is empty. The trailing select @@identity returns the ID
                    // just generated on this connection as column IdentityNo1.
                    sqlStatement = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    command.CommandText = string.Format(sqlStatement, Name);
                    command.Parameters.AddWithValue("@BillNumber", maxBillNumber ?? "");
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // The cast to object lets ?? compare the converted date with a string
                    // fallback, since both operands of ?? must share a type.
                    command.Parameters.AddWithValue("@BillDate", (object)ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString gives "True" or "False", matching the string literals the
                    // lookup query compares against.
                    command.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    command.Parameters.AddWithValue("@Currency", currency ?? "");
                    command.Parameters.AddWithValue("@BillName", billName ?? "");
                    command.Parameters.AddWithValue("@BillAddress1", billAddress1 ?? "");
                    command.Parameters.AddWithValue("@BillAddress2", billAddress2 ?? "");
                    command.Parameters.AddWithValue("@BillZipCode", billZip ?? "");
                    command.Parameters.AddWithValue("@BillCity", billCity ?? "");
                    command.Parameters.AddWithValue("@BillCountry", billCountry ?? "");
                    // DateCreated and DateModified come from the same DateTime.Now value, so a new
                    // row starts with identical timestamps.
                    command.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    sqlConnection.Open();
                    SqlDataReader sqlReader = command.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        // The identity comes back as text, and this string becomes the method's
                        // return value.
                        creditBillID = sqlReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                // The log records an Insert only when a new bill was written; reusing an existing
                // bill logs nothing.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }

            // Holds either the reused bill's ID or the newly inserted one.
            return creditBillID;
        }

        /// <summary>
        /// Same as the full overload with finaliseCreditBill false, so a newly created bill stays
        /// open and can be found and reused by later calls.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            bool finaliseCreditBill = false;
            return CreateCreditBill(customerID, currency, billDate, finaliseCreditBill);
        }

        /// <summary>
        /// Uses the current local date and time as the bill date and leaves the bill open.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            bool finaliseCreditBill = false;
            DateTime todaysDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, todaysDate, finaliseCreditBill);
        }

        /// <summary>
        /// Links a service post to the credit bill and returns the link row's ID. If the service
        /// post is already linked, the existing link ID is returned and nothing is inserted. An
        /// empty string means a SQL error.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID = "";
            SqlConnection sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;

                string sqlStatement = "";
                // The duplicate check matches the service post on any active, non-terminated
                // credit bill, not only on creditBillID. A post already on another open credit
                // bill is therefore not added again, and that other link's ID is returned instead.
                sqlStatement = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(sqlStatement, Name);
                command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                sqlConnection.Open();
                SqlDataReader sqlReader = command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    creditServicePostID = sqlReader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            //IF NOT ALREADY ADDED TO CREDIT BILL
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                //GET TODAYS DATE
                DateTime todaysDate = DateTime.Now;

                // Runs only when no active link was found. It reuses the same connection, which
                // the finally block above has already closed.
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlConnection;
                    command.CommandType = CommandType.Text;

                    string sqlStatement = "";
                    // The new link is active and not terminated. select @@identity returns its
                    // generated ID as IdentityNo2.
                    sqlStatement = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    command.CommandText = string.Format(sqlStatement, Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    sqlConnection.Open();
                    SqlDataReader sqlReader = command.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        creditServicePostID = sqlReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                // A new link is logged as an Update of the parent credit bill, keyed by
                // creditBillID, rather than as an insert into CreditServicePost.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditServicePostID;
        }

        /// <summary>
        /// Follows the same pattern as CreateCreditServicePost for agreement posts. It returns an
        /// existing active link if there is one, otherwise inserts a new one, and returns an empty
        /// string on a SQL error.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID = "";
            SqlConnection sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;

                // An agreement post already on any active, non-terminated credit bill is treated
                // as already added, whichever bill that is.
                string sqlStatement = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(sqlStatement, Name);
                command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    creditAgreementPostID = sqlReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            //IF NOT ALREADY ADDED TO CREDIT BILL
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                //GET TODAYS DATE
                DateTime todaysDate = DateTime.Now;

                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlConnection;
                    command.CommandType = CommandType.Text;

                    string sqlStatement = "";
                    // Inserts an active, non-terminated link and returns its identity as
                    // IdentityNo3.
                    sqlStatement = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    command.CommandText = string.Format(sqlStatement, Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    sqlConnection.Open();
                    SqlDataReader sqlReader = command.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        creditAgreementPostID = sqlReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                // As with service posts, the change is logged against the credit bill, not the
                // link table.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        /// <summary>
        /// Follows the same pattern again for fee posts: it looks up an existing active link first
        /// and inserts only when none exists.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID = "";
            SqlConnection sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;

                string sqlStatement = "";
                // The fee post counts as already added when it sits on any active, non-terminated
                // credit bill, including a bill other than creditBillID.
                sqlStatement = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(sqlStatement, Name);
                command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    creditFeePostID = sqlReader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            //IF NOT ALREADY ADDED TO CREDIT BILL
            if (string.IsNullOrEmpty(creditFeePostID))
            {
                //GET TODAYS DATE
                DateTime todaysDate = DateTime.Now;

                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlConnection;
                    command.CommandType = CommandType.Text;

                    string sqlStatement = "";
                    // Inserts an active, non-terminated link and returns its identity as
                    // IdentityNo4.
                    sqlStatement = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    command.CommandText = string.Format(sqlStatement, Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(todaysDate) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    sqlConnection.Open();
                    SqlDataReader sqlReader = command.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        creditFeePostID = sqlReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                // Logged as an Update of the credit bill, matching the other post types.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;
        }

        /// <summary>
        /// Reads one column from the row whose key equals the last identity value generated for the
        /// table. It returns "0" when that row is not found and an empty string on a SQL error.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            const bool searchActive = true;

            string sqlString;
            string result;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection;
            string searchActiveString = "";

            if (searchOnlyActive == searchActive)
            {
                // Here the active filter is appended with AND, because the query already has a
                // WHERE clause.
                searchActiveString = " AND Active = 'True'";
            }

            sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);
            result = "";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlString = "";
                // IDENT_CURRENT gives the last identity generated for the table in any session. If
                // that row has since been deleted, or is inactive while searchOnlyActive is true,
                // no row matches and the result is "0". The table, column and ID names are
                // inserted as raw SQL text, so they must be plain names.
                sqlString = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchActiveString;
                sqlCommand.CommandText = string.Format(sqlString, Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // With several matching rows, the loop keeps the value of the last one read.
                    while (sqlDataReader.Read())
                    {
                        result = sqlDataReader[column].ToString();
                    }
                }
                else
                {
                    // No matching row yields "0" rather than an empty string, so callers can still
                    // do arithmetic with it.
                    result = "0";
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            if (string.IsNullOrEmpty(result))
            {
                // A NULL value in the column reads back as an empty string through ToString and is
                // turned into "0" here.
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// Returns the largest value of column in table as a string. It returns "0" when there are
        /// no rows or only NULLs, and an empty string on a SQL error. When searchOnlyActive is
        /// true, only rows with Active = 'True' are counted. CreateCreditBill relies on this to
        /// number new credit bills.
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            const bool searchActive = true;

            string sqlString;
            string result;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection;
            string searchActiveString = "";

            if (searchOnlyActive == searchActive)
            {
                // Starts the clause with WHERE because the MAX query has no other condition. With
                // searchOnlyActive false the string stays empty and every row is considered.
                searchActiveString = " WHERE Active = 'True'";
            }

            sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);
            result = "";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlString = "";
                // The table and column are inserted as raw SQL text rather than parameters, so
                // they have to be plain table and column names. MAX compares by the column's SQL
                // type, so the column needs to be numeric for the result to be the highest number.
                sqlString = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchActiveString;
                sqlCommand.CommandText = string.Format(sqlString, Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                // An aggregate query without GROUP BY always returns exactly one row, so in
                // practice this branch is the one that runs.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    result = sqlDataReader["MaxValue"].ToString();
                }
                else
                {
                    result = "";
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // On an empty table MAX returns NULL, which reads back as an empty string and becomes
            // "0" here. CreateCreditBill then computes 0 plus the increment, which the minimum
            // bill number normally raises.
            if (string.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// Returns true without querying or changing anything.
        /// </summary>
        bool UpdateLastBills()
        {
            return true;
        }
    }
}
