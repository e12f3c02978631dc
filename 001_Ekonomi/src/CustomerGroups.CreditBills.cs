/*
 * Opens or reuses credit bills and links individual posts to them through SQL Server commands, and
 * also raises an admin's rights in memory. CreateCreditBill first looks for an open credit bill
 * for the customer and currency. It inserts a new one, numbered from the highest BillNumber that
 * GetLatestValue finds, only when none exists. The three Create...Post methods take that bill ID
 * and add a service, agreement or fee post link unless the post is already linked to a live credit
 * bill. Each database method reuses one connection object, opening it before every command and
 * closing it in a finally block, and on an SqlException it reports through SqlExceptionError and
 * returns "", so callers treat an empty string as failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{   
  public partial class CustomerGroups : Form
    {
        /// <summary>
        /// Grants every read, save, change and delete right to a user whose Admin flag is true, by
        /// overwriting the fields of the shared loggedInUser object. It writes nothing to the
        /// database, and for a non-admin it changes nothing. Call it before any check of those
        /// fields, since code that reads them earlier sees the rights as loaded, which may be
        /// narrower.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            // Only an explicit true passes; any other value leaves every right as it was loaded.
            if (loggedInUser.Admin == true)
            {
                //Customers
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The same cap is set for each area that has a MaxSearchResults field; Templates,
                // Verifications, Own Company and Ticket System are given no cap here.
                loggedInUser.CustomerMaxSearchResults = 32766;

                //Templates
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;

                //Orders
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;

                //Bills
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;

                //Payments
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;

                //Verifications
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;

                //Own Company
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;

                //Ticket System
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;

                //Documents
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;

                //Offers
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full; 
               loggedInUser.OfferMaxSearchResults = 32766;

                // Feature switches outside the per-area rights are plain booleans rather than
                // UserAccess levels.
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
        /// Returns the ID of the customer's open credit bill in the given currency, creating one
        /// when none exists. An existing bill is returned as it is, so billDate and
        /// finaliseCreditBill only take effect for a new bill. On a new bill the billing name and
        /// address are copied from the Customer row at that moment, so later edits to the customer
        /// do not reach it. Returns "" when a query fails or when no bill number can be computed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {

            // Stays empty unless the lookup or the insert yields an ID; its emptiness is what
            // decides whether a new bill is created.
            string creditBillID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery1 = "";
                // An open bill is one that is active and not yet billed, accounted or terminated.
                // A bill matching all four conditions is reused for further posts instead of
                // starting a second bill for the same customer and currency.
                sqlQuery1 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @currency AND CustomerID = @customerID";
                sqlCommand1.CommandText = String.Format(sqlQuery1, Name);
                sqlCommand1.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");

                sqlConnection1.Open();
                SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();

                // Only the first row is read; with no ORDER BY, if several open bills match, the
                // server decides which one comes first.
                if (sqlReader1.HasRows)
                {
                    sqlReader1.Read();
                    creditBillID = sqlReader1["CreditBillID"].ToString();
                }
            }
            catch (SqlException e)
            {
                // Returning inside catch still runs the finally block, so the connection is closed
                // on the error path too.
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // A new bill is created only when the lookup found no open bill. Otherwise the
            // existing ID falls through to the return below.
            if (String.IsNullOrEmpty(creditBillID))
            {
                // Taken once so that DateCreated and DateModified of the new row get the same
                // timestamp.
                DateTime now = DateTime.Now;
                // Passing false makes the maximum cover every row, inactive ones included, so a
                // number used by a deactivated bill is not handed out again. This returns "0" for
                // an empty table and "" only after a query error.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // An empty value here means GetLatestValue hit an SqlException, so no bill is
                // created and the caller gets "".
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Example: with a latest number of "1041" and an increment of 1 this gives "1042".
                // Convert.ToInt32 throws a FormatException, which is not caught here, if the
                // stored maximum is not a whole number.
                string billNumber = System.Convert.ToString(System.Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);

                // Raises the number to the floor when the table is empty or its numbers are still
                // below it. For an empty table the latest value is "0", so with an increment of 1
                // and a floor of 5000 the result is "5000", not "1".
                if (System.Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    long temp = minimumCreditBillNumber;
                    billNumber = temp.ToString();
                }

                string sqlQuery = "";

                // These stay empty strings if the customer row is not found, so the bill is still
                // inserted, with a blank address.
                string billName = "", billAddress1 = "", billAddress2 = "", billZipCode = "", billCity = "", billCountry = "";

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection1;
                    sqlCommand.CommandType = CommandType.Text;

                    sqlQuery = ""; 
                    // Reopens the same connection object that the lookup above closed; each step
                    // builds its own SqlCommand.
                    sqlQuery = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @customerID";
                    sqlCommand.CommandText = String.Format(sqlQuery, Name);
                    sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                    sqlConnection1.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        billName = sqlReader["BillName"].ToString();
                        billAddress1 = sqlReader["BillAddress1"].ToString();
                        billAddress2 = sqlReader["BillAddress2"].ToString();
                        billZipCode = sqlReader["BillZipCode"].ToString();
                        billCity = sqlReader["BillCity"].ToString();
                        billCountry = sqlReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }


                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection1;
                    sqlCommand.CommandType = CommandType.Text;

                    sqlQuery = "";
                    // Inserts the row and reads back its new key in one batch; the trailing select
                    // returns @@identity under the alias read below. Comment starts empty, and
                    // SuspectedLoss, ActualLoss, Accounted and Terminated all start as 'False'.
                    sqlQuery = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES('True', @billNumber, @customerID, @billDate, @billed, @currency, 'False', '', @billName, @billAddress1, @billAddress2, @billZipCode, @billCity, @billCountry, 'False', 'False', 'False', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo1";
                    sqlCommand.CommandText = String.Format(sqlQuery, Name);
                    sqlCommand.Parameters.AddWithValue("@billNumber", billNumber ?? "");
                    sqlCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                    sqlCommand.Parameters.AddWithValue("@billDate", ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString() gives "True" or "False", the same text form the queries
                    // compare against. A finalised bill is therefore stored as already billed and
                    // will not be found as open next time.
                    sqlCommand.Parameters.AddWithValue("@billed", finaliseCreditBill.ToString());
                    sqlCommand.Parameters.AddWithValue("@currency", currency ?? "");
                    sqlCommand.Parameters.AddWithValue("@billName", billName ?? "");
                    sqlCommand.Parameters.AddWithValue("@billAddress1", billAddress1 ?? "");
                    sqlCommand.Parameters.AddWithValue("@billAddress2", billAddress2 ?? "");
                    sqlCommand.Parameters.AddWithValue("@billZipCode", billZipCode ?? "");
                    sqlCommand.Parameters.AddWithValue("@billCity", billCity ?? "");
                    sqlCommand.Parameters.AddWithValue("@billCountry", billCountry ?? "");
                    sqlCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                    // If no row comes back, creditBillID stays empty, and that empty ID is logged
                    // and returned.
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        creditBillID = sqlReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Logged only on the creation path, after the connection is closed; reusing an
                // existing bill writes no log entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // Either the reused open bill's ID or the new identity, both as text.
            return creditBillID;
        }

        /// <summary>
        /// Convenience form that leaves a new bill open for further posts rather than marking it
        /// billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Uses the current date and time as the bill date for a new bill.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime date = DateTime.Now;
            return CreateCreditBill(customerID, currency, date, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link row's ID. If the service post
        /// already has an active link to any active, non-terminated credit bill, that link's ID is
        /// returned and nothing is written. Through this method, one service post therefore sits on
        /// at most one live credit bill. Returns "" on a query error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                // The match is on servicePostID alone, not on creditBillID, so an existing link to
                // a different live bill also counts and is the one returned.
                sqlQuery = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");

                sqlConnection1.Open();
                SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();

                if (sqlReader1.HasRows)
                {
                    sqlReader1.Read();
                    creditServicePostID = sqlReader1["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // The insert happens only when no live link was found; creditBillID is not checked and
            // is passed through as given.
            if (String.IsNullOrEmpty(creditServicePostID))
            {
                DateTime now = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;

                    string sqlQuery = "";
                    sqlQuery = "";
                    // The new link starts active and not terminated; @@identity, under the alias
                    // IdentityNo2, gives its key.
                    sqlQuery = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES('True', @creditBillID, @servicePostID, 'False', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo2";
                    sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                    sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    SqlDataReader sqlReader = sqlCommand1.ExecuteReader();

                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        creditServicePostID = sqlReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // The change is logged as an update of the parent CreditBill, keyed by
                // creditBillID, not as an insert into CreditServicePost.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Either the existing link ID, the new identity, or "" if the insert returned no row.
            return creditServicePostID;
        }

        /// <summary>
        /// Same lookup-then-insert pattern as CreateCreditServicePost, for agreement posts. An
        /// agreement post already linked to an active, non-terminated credit bill keeps that link,
        /// and its ID is returned. Otherwise a CreditAgreementPost row is inserted for creditBillID
        /// and its identity returned. Returns "" on a query error.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                // Filters on agreementPostID and the parent bill's state only; the creditBillID
                // argument plays no part in finding an existing link.
                sqlQuery = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");

                sqlConnection1.Open();
                SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();

                if (sqlReader1.HasRows)
                {
                    sqlReader1.Read();
                    creditAgreementPostID = sqlReader1["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            if (String.IsNullOrEmpty(creditAgreementPostID))
            {
                DateTime now = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;

                    string sqlQuery = "";
                    sqlQuery = "";
                    sqlQuery = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES('True', @creditBillID, @agreementPostID, 'False', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo3";
                    sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                    sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    SqlDataReader sqlReader = sqlCommand1.ExecuteReader();

                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        creditAgreementPostID = sqlReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Recorded against the parent credit bill as an update, and only when a new link
                // row was inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditAgreementPostID;
        }

        /// <summary>
        /// Same lookup-then-insert pattern for fee posts. Returns the ID of the fee post's existing
        /// link to a live credit bill, or inserts a CreditFeePost row for creditBillID and returns
        /// its identity. Returns "" on a query error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                // A fee post linked to any active, non-terminated credit bill is treated as
                // already credited, whichever bill that is.
                sqlQuery = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@feePostID", feePostID ?? "");

                sqlConnection1.Open();
                SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();

                if (sqlReader1.HasRows)
                {
                    sqlReader1.Read();
                    creditFeePostID = sqlReader1["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            if (String.IsNullOrEmpty(creditFeePostID))
            {
                DateTime now = DateTime.Now;

                try
                {                    
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;

                    string sqlQuery = "";
                    sqlQuery = "";

                    sqlQuery = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES('True', @creditBillID, @feePostID, 'False', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo4";
                    sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                    sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    SqlDataReader sqlReader = sqlCommand1.ExecuteReader();

                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        creditFeePostID = sqlReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Logged only on the insert path, as an update of the parent credit bill.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return creditFeePostID;
        }



        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table, and can also require that row to be active. The table,
        /// column and ID names are joined into the SQL text directly, since names cannot be passed
        /// as parameters. Returns "0" when no row matches or the value is empty, and "" after a
        /// query error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string resultValue = "";

            // Appended after the WHERE clause, so it narrows the single-row match instead of
            // starting its own WHERE.
            string active_AND = "";
            if (searchOnlyActive == true)
            {
                active_AND = " AND Active = 'True'";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                resultValue = "";
                // Example with table "CreditBill", column "BillNumber", ID "CreditBillID" and
                // searchOnlyActive true: SELECT BillNumber FROM CreditBill WHERE CreditBillID =
                // IDENT_CURRENT('CreditBill') AND Active = 'True'.
                string sqlQuery = "SELECT " +
                                  " " + column + "" +
                                  " FROM " +
                                  "" + table + "" +
                                  " " +
                                  " WHERE " +
                                  "" + ID + "" +
                                  " = IDENT_CURRENT('" + table + "') " +
                                   "" + active_AND;
                sqlCommand.CommandText = String.Format(sqlQuery, Name);

                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read())
                    {
                        resultValue = sqlReader[column].ToString();
                    }
                }
                else
                {
                    // When no row matches, for example because the newest identity row was deleted
                    // or is filtered out as inactive, the result reads as "0".
                    resultValue = "0";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            if (String.IsNullOrEmpty(resultValue))
            {
                resultValue = "0";
            }
            return resultValue;
        }

        
        /// <summary>
        /// Returns the largest value of column in table as text, taken over all rows or only active
        /// ones. The table and column names are joined into the SQL text directly. Returns "0" when
        /// the table has no rows or the maximum is NULL, and "" only when the query throws. That
        /// difference is how CreateCreditBill tells a failure from an empty table.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string resultValue = "";

            // A full WHERE clause here, since the query has no other condition to join.
            string active_where = "";
            if (searchOnlyActive == true)
            {
                active_where = " WHERE Active = 'True'";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                resultValue = "";
                // Example with table "CreditBill", column "BillNumber" and searchOnlyActive false:
                // SELECT MAX (BillNumber) as MaxValue FROM CreditBill.
                string sqlQuery = "SELECT " +
                                  " MAX (" + column + ") as MaxValue FROM " +
                                  "" + table + "" +
                                  "" + active_where;
                sqlCommand.CommandText = String.Format(sqlQuery, Name);

                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // An aggregate without GROUP BY always returns one row, so this branch is taken
                // even for an empty table. The value is then DBNull, whose ToString() is "", and
                // that case is handled below.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    resultValue = sqlReader["MaxValue"].ToString();
                }
                else
                {
                    resultValue = "";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // Turns the empty result of an empty table into "0", so a caller's Convert.ToInt32 has
            // a number to start from.
            if (String.IsNullOrEmpty(resultValue))
            {
                resultValue = "0";
            }

            return resultValue;
        }

        private bool UpdateLastBills()
        {
            return true;
        }

    }
}
