/*
 * Finds or creates credit bill rows, and the service, agreement and fee post rows that hang off
 * them, in SQL Server for the import form. It also holds a helper that raises an admin's in-memory
 * rights and a lookup of the highest value in a column. Each create method uses the same
 * connection from ConnectToDatabase in a fixed order. It runs a parameterised SELECT to see
 * whether a matching row already exists and closes the connection. If there is none, it reopens
 * the connection for an INSERT that returns the new identity, then writes a log entry. A caller
 * first gets a bill ID from CreateCreditBill and then passes it to the post methods, where an
 * empty string returned by any method means an SQL error was reported.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImportFromFile : System.Windows.Forms.Form
    {

        /// <summary>
        /// Sets every right on loggedInUser to UserAccess.Full and every feature flag to true when
        /// the user is an admin. The change is made to the in-memory object only, and nothing is
        /// written to the database here.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool admin = true;
            var user = loggedInUser;
            // Only admins are touched, and non-admin users keep whatever rights they already had.
            // For an admin, every listed right is overwritten, so a right that was set lower in
            // memory is raised.
            if (user.Admin == admin)
            {
                // customer rights
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // short.MaxValue - 1 is 32766, the search limit given to each entity that has one
                // here: customer, order, bill, payment, document and offer.
                loggedInUser.CustomerMaxSearchResults = short.MaxValue - 1;
                // template rights
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                // order rights
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = short.MaxValue - 1;
                // bill rights
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = short.MaxValue - 1;
                // payment rights
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = short.MaxValue - 1;
                // verification rights
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                // Verification, company and ticket rights get no search limit in this method, so
                // any value loggedInUser already holds for those stays as it was.
                loggedInUser.VerificationDelete = UserAccess.Full;
                // company rights
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;
                // ticket rights
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;
                // document rights
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = short.MaxValue - 1;
                // offer rights
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = short.MaxValue - 1;
                // other
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }
        #region Create

        /// <summary>
        /// Returns an open credit bill for the customer and currency, or creates
        /// a new one with the next bill number and the customer's billing address
        /// </summary>
        /// <param name="customerID"></param>
        /// <param name="currency"></param>
        /// <param name="billDate"></param>
        /// <param name="finaliseCreditBill"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // One connection object is reused for up to three commands in sequence. Each block
            // closes it in its finally before the next block calls Open, because Open on an
            // already open SqlConnection throws. Closing the connection also ends the reader that
            // was left on it.
            SqlConnection con = default(SqlConnection);
            SqlDataReader R_SQL = default(SqlDataReader);
            string strSQL1 = null;
            string result = "";

            con = new SqlConnection();

            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                // An open bill is one that is active, not billed, not accounted and not
                // terminated, for this exact customer and currency. Without ORDER BY, if several
                // rows match, only the first one the server returns is read.
                strSQL1 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                AddSqlTextParameter(cmd, "@Currency", currency);
                AddSqlTextParameter(cmd, "@CustomerID", customerID);
                // The query holds no {0} placeholder, so Format with Name returns the text
                // unchanged. A literal brace added to the SQL would make Format throw.
                cmd.CommandText = string.Format(strSQL1, Name);
                con.Open();
                // Execute query
                R_SQL = cmd.ExecuteReader();
                // Were we able to find any rows
                if (R_SQL.HasRows) {
                    // Get fresh data from reader
                    R_SQL.Read();
                    // A found bill ends the search, and the method skips creation.
                    result = R_SQL["CreditBillID"].ToString();
                }

            }
            catch (SqlException exc_err)
            {
                // On an SQL error the method reports it through SqlExceptionError and returns "".
                // Callers must treat "" as failure, because no bill ID is available.
                SqlExceptionError(exc_err);
                return "";
            }
            finally
            {
                // close connection before exit
                con.Close();
            }

            //-------------------------------------------------------------------------------
            // Nothing was found so a new row with default
            // values will created
            //-------------------------------------------------------------------------------
            if (string.IsNullOrEmpty(result))
            {
                // This single timestamp fills both DateCreated and DateModified, so a new bill
                // starts with equal values.
                DateTime dateCreated = DateTime.Now;
                // searchOnlyActive is false, so inactive and terminated bills also count toward
                // the maximum bill number.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    // GetLatestValue turns an empty table into "0", so "" here only comes from an
                    // SQL error it already reported. The method then gives up without inserting.
                    return "";
                }
                // For example, latest "1050" with an increment of 1 gives "1051", and on an empty
                // table "0" gives just the increment. A non-numeric BillNumber value makes
                // Convert.ToInt32 throw FormatException, and that is not caught here.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // Never go below the lowest allowed bill number
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    // For example, a computed number of 5 with a minimum of 1000 becomes "1000". A
                    // value at or above the minimum is kept as it is.
                    billNumber = minimumCreditBillNumber.ToString();
                }
                // These defaults stay empty if the customer row is missing, and the bill is still
                // inserted with a blank billing address.
                string billName = "";
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    // The billing address is copied from the customer at creation time. Later
                    // edits to the customer do not reach this bill.
                    strSQL1 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    AddSqlTextParameter(cmd, "@CustomerID", customerID);
                    cmd.CommandText = string.Format(strSQL1, Name);
                    con.Open();
                    // Execute query
                    R_SQL = cmd.ExecuteReader();
                    // Were we able to find any rows
                    if (R_SQL.HasRows) {
                        // Get fresh data from reader
                        R_SQL.Read();
                        billName = R_SQL["BillName"].ToString();
                        billAddress1 = R_SQL["BillAddress1"].ToString();
                        billAddress2 = R_SQL["BillAddress2"].ToString();
                        billZipCode = R_SQL["BillZipCode"].ToString();
                        billCity = R_SQL["BillCity"].ToString();
                        billCountry = R_SQL["BillCountry"].ToString();
                    }

                }
                catch (SqlException exc_err)
                {
                    SqlExceptionError(exc_err);
                    return "";
                }
                finally
                {
                    // close connection before exit
                    con.Close();
                }

                // The connection was closed by the previous finally, so reopening it below is
                // allowed.
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    // Active, Accounted, SuspectedLoss, ActualLoss and Terminated are fixed
                    // literals, and Comment starts empty. The trailing select @@identity returns
                    // the ID generated in this session, under the alias IdentityNo1 that is read
                    // below.
                    strSQL1 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    AddSqlTextParameter(cmd, "@BillNumber", billNumber);
                    AddSqlTextParameter(cmd, "@CustomerID", customerID);
                    AddSqlTextParameter(cmd, "@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString gives "True" or "False", matching the literal strings used in
                    // the other columns. A bill inserted with finaliseCreditBill true is not open,
                    // so the next call for the same customer and currency will create another bill
                    // instead of reusing it.
                    AddSqlTextParameter(cmd, "@Billed", finaliseCreditBill.ToString());
                    AddSqlTextParameter(cmd, "@Currency", currency);
                    AddSqlTextParameter(cmd, "@BillName", billName);
                    AddSqlTextParameter(cmd, "@BillAddress1", billAddress1);
                    AddSqlTextParameter(cmd, "@BillAddress2", billAddress2);
                    AddSqlTextParameter(cmd, "@BillZipCode", billZipCode);
                    AddSqlTextParameter(cmd, "@BillCity", billCity);
                    AddSqlTextParameter(cmd, "@BillCountry", billCountry);
                    AddSqlTextParameter(cmd, "@DateCreated", ConvertToSqlDateTime(dateCreated));
                    AddSqlTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(dateCreated));
                    // The audit user columns both take the current user's name from loggedInUser.
                    AddSqlTextParameter(cmd, "@UserCreated", loggedInUser.UserName);
                    AddSqlTextParameter(cmd, "@UserModified", loggedInUser.UserName);
                    cmd.CommandText = string.Format(strSQL1, Name);
                    con.Open();
                    // Execute query
                    R_SQL = cmd.ExecuteReader();
                    // Were we able to find any rows
                    if (R_SQL.HasRows) {
                        // Get fresh data from reader
                        R_SQL.Read();
                        // result now holds the new CreditBillID as a string, replacing the empty
                        // value that led into this branch.
                        result = R_SQL["IdentityNo1"].ToString();
                    }

                }
                catch (SqlException exc_err)
                {
                    SqlExceptionError(exc_err);
                    return "";
                }
                finally
                {
                    // close connection before exit
                    con.Close();
                }

                // 4/5-2012 Logging
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", result);
            }
            // This returns the ID of the existing open bill, the ID of the new bill, or "" after
            // an SQL error or a failed number lookup. For an existing bill, billDate and
            // finaliseCreditBill are ignored.
            return result;
        }

        /// <summary>
        /// Creates any new bill as not yet billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local time as the bill date and creates any new bill as not billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Adds a new servicepost on an existing credit bill if such a servicepost 
        /// not already exists on a credit bill
        /// </summary>
        /// <param name="creditBillID"></param>
        /// <param name="servicePostID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            //--------------------------------------------------------------
            // Checks if servicepost already exists, if so no need to create
            //--------------------------------------------------------------
            string result = "";
            // Same two-step pattern as CreateCreditBill: it looks for an existing row, then closes
            // the connection, reopens it and inserts.
            SqlConnection con = default(SqlConnection);
            SqlDataReader R_SQL = default(SqlDataReader);
            string strSQL1 = null;

            con = new SqlConnection();


            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                // The check looks across every active, non-terminated credit bill, not only
                // creditBillID. If the service post is already on another bill, that post's ID is
                // returned and nothing is added to creditBillID.
                strSQL1 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                AddSqlTextParameter(cmd, "@ServicePostID", servicePostID);
                cmd.CommandText = string.Format(strSQL1, Name);
                con.Open();
                // Execute query
                R_SQL = cmd.ExecuteReader();
                // Were we able to find any rows
                if (R_SQL.HasRows) {
                    // Get fresh data from reader
                    R_SQL.Read();
                    result = R_SQL["CreditServicePostID"].ToString();
                }

            }
            catch (SqlException exc_err)
            {
                SqlExceptionError(exc_err);
                return "";
            }
            finally
            {
                // close connection before exit
                con.Close();
            }

            //-------------------------------------------------------------------------------
            // Nothing was found so a new row with default
            // values will created
            //-------------------------------------------------------------------------------
            if (string.IsNullOrEmpty(result))
            {
                // The change is logged as an Update of the parent CreditBill row named by
                // creditBillID, not as an insert into CreditServicePost.
                DateTime model = DateTime.Now;
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    // creditBillID is passed through without checking that the bill exists or is
                    // open. The new row starts active and not terminated.
                    strSQL1 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    AddSqlTextParameter(cmd, "@CreditBillID", creditBillID);
                    AddSqlTextParameter(cmd, "@ServicePostID", servicePostID);
                    AddSqlTextParameter(cmd, "@DateCreated", ConvertToSqlDateTime(model));
                    AddSqlTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(model));
                    AddSqlTextParameter(cmd, "@UserCreated", loggedInUser.UserName);
                    AddSqlTextParameter(cmd, "@UserModified", loggedInUser.UserName);
                    cmd.CommandText = string.Format(strSQL1, Name);
                    con.Open();
                    // Execute query
                    R_SQL = cmd.ExecuteReader();
                    // Were we able to find any rows
                    if (R_SQL.HasRows) {
                        // Get fresh data from reader
                        R_SQL.Read();
                        // The new CreditServicePostID comes back through the IdentityNo2 alias.
                        result = R_SQL["IdentityNo2"].ToString();
                    }

                }
                catch (SqlException exc_err)
                {
                    SqlExceptionError(exc_err);
                    return "";
                }
                finally
                {
                    // close connection before exit
                    con.Close();
                }
                // 4/5-2012 Logging
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Returns the existing or new post ID, or "" after an SQL error.
            return result;
        }

        /// <summary>
        /// Adds a new agreementpost on an existing credit bill if such an agreeementpost 
        /// not already exists on a credit bill 
        /// </summary>
        /// <param name="creditBillID"></param>
        /// <param name="agreementPostID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            //--------------------------------------------------------------
            // Checks if agreementpost already exists, if so no need to create
            //--------------------------------------------------------------
            string result = "";
            // Mirrors CreateCreditServicePost, applied to CreditAgreementPost and keyed on
            // AgreementPostID.
            SqlConnection con = default(SqlConnection);
            SqlDataReader R_SQL = default(SqlDataReader);
            string strSQL1 = null;

            con = new SqlConnection();

            con = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                // As with service posts, a match on any active, non-terminated bill counts. An
                // agreement post already credited elsewhere returns that existing ID instead of
                // adding a new row to creditBillID.
                strSQL1 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                AddSqlTextParameter(cmd, "@AgreementPostID", agreementPostID);
                cmd.CommandText = string.Format(strSQL1, Name);
                con.Open();
                // Execute query
                R_SQL = cmd.ExecuteReader();
                // Were we able to find any rows
                if (R_SQL.HasRows) {
                    // Get fresh data from reader
                    R_SQL.Read();
                    result = R_SQL["CreditAgreementPostID"].ToString();
                }

            }
            catch (SqlException exc_err)
            {
                SqlExceptionError(exc_err);
                return "";
            }
            finally
            {
                // close connection before exit
                con.Close();
            }

            //-------------------------------------------------------------------------------
            // Nothing was found so a new row with default
            // values will created
            //-------------------------------------------------------------------------------
            if (string.IsNullOrEmpty(result))
            {
                // billDate here is only the creation time written to DateCreated and DateModified,
                // not a bill date.
                DateTime billDate = DateTime.Now;
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    strSQL1 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    AddSqlTextParameter(cmd, "@CreditBillID", creditBillID);
                    AddSqlTextParameter(cmd, "@AgreementPostID", agreementPostID);
                    AddSqlTextParameter(cmd, "@DateCreated", ConvertToSqlDateTime(billDate));
                    AddSqlTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(billDate));
                    AddSqlTextParameter(cmd, "@UserCreated", loggedInUser.UserName);
                    AddSqlTextParameter(cmd, "@UserModified", loggedInUser.UserName);
                    cmd.CommandText = string.Format(strSQL1, Name);
                    con.Open();
                    // Execute query
                    R_SQL = cmd.ExecuteReader();
                    // Were we able to find any rows
                    if (R_SQL.HasRows) {
                        // Get fresh data from reader
                        R_SQL.Read();
                        // The new CreditAgreementPostID is read through the IdentityNo3 alias, and
                        // the parent bill is then logged as updated.
                        result = R_SQL["IdentityNo3"].ToString();
                    }

                }
                catch (SqlException exc_err)
                {
                    SqlExceptionError(exc_err);
                    return "";
                }
                finally
                {
                    // close connection before exit
                    con.Close();
                }
                // 4/5-2012 Logging
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Returns the existing or new post ID, or "" after an SQL error.
            return result;
        }


        /// <summary>
        /// Adds a new feePost on an existing credit bill if such an feePost 
        /// not already exists on a credit bill
        /// </summary>
        /// <param name="creditBillID"></param>
        /// <param name="feePostID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            //--------------------------------------------------------------
            // Checks if feepost already exists, if so no need to create
            //--------------------------------------------------------------
            string result = "";
            // Mirrors CreateCreditServicePost, applied to CreditFeePost and keyed on FeePostID.
            SqlConnection con = default(SqlConnection);
            SqlDataReader R_SQL = default(SqlDataReader);
            string strSQL1 = null;

            con = new SqlConnection();

            con = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                // A fee post on any active, non-terminated credit bill blocks the insert. In that
                // case its existing CreditFeePostID is returned, even when it belongs to a
                // different bill than creditBillID.
                strSQL1 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                AddSqlTextParameter(cmd, "@FeePostID", feePostID);
                cmd.CommandText = string.Format(strSQL1, Name);
                con.Open();
                // Execute query
                R_SQL = cmd.ExecuteReader();
                // Were we able to find any rows
                if (R_SQL.HasRows) {
                    // Get fresh data from reader
                    R_SQL.Read();
                    result = R_SQL["CreditFeePostID"].ToString();
                }

            }
            catch (SqlException exc_err)
            {
                SqlExceptionError(exc_err);
                return "";
            }
            finally
            {
                // close connection before exit
                con.Close();
            }

            //-------------------------------------------------------------------------------
            // Nothing was found so a new row with default
            // values will created
            //-------------------------------------------------------------------------------
            if (string.IsNullOrEmpty(result))
            {
                // Creation timestamp for DateCreated and DateModified, and the parent bill is
                // logged as updated after the insert.
                DateTime billDate = DateTime.Now;
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    strSQL1 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    AddSqlTextParameter(cmd, "@CreditBillID", creditBillID);
                    AddSqlTextParameter(cmd, "@FeePostID", feePostID);
                    AddSqlTextParameter(cmd, "@DateCreated", ConvertToSqlDateTime(billDate));
                    AddSqlTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(billDate));
                    AddSqlTextParameter(cmd, "@UserCreated", loggedInUser.UserName);
                    AddSqlTextParameter(cmd, "@UserModified", loggedInUser.UserName);
                    cmd.CommandText = string.Format(strSQL1, Name);
                    con.Open();
                    // Execute query
                    R_SQL = cmd.ExecuteReader();
                    // Were we able to find any rows
                    if (R_SQL.HasRows) {
                        // Get fresh data from reader
                        R_SQL.Read();
                        // The new CreditFeePostID is read through the IdentityNo4 alias.
                        result = R_SQL["IdentityNo4"].ToString();
                    }

                }
                catch (SqlException exc_err)
                {
                    SqlExceptionError(exc_err);
                    return "";
                }
                finally
                {
                    // close connection before exit
                    con.Close();
                }
                // 4/5-2012 Logging
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return result;
        }

        /// <summary>
        /// Every parameter in this file goes through here as a string, including dates, IDs and
        /// bill numbers. AddWithValue infers a string parameter type, so SQL Server converts these
        /// values to the column types.
        /// </summary>
        private static void AddSqlTextParameter(SqlCommand cmd, string name, string value)
        {
            // A null value becomes "", not DBNull. A null customer ID therefore matches no
            // customer, and an empty string is inserted.
            cmd.Parameters.AddWithValue(name, value ?? "");
        }

        #endregion


        /// <summary>
        /// Gets the latest ID (the latest given ID)
        /// </summary>
        /// <param name="table"></param>
        /// <param name="column"></param>
        /// <param name="ID"></param>
        /// <param name="searchOnlyActive"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // Reads the column from the row whose key equals IDENT_CURRENT for the table, which is
            // the last identity value generated for that table.
            bool active = true;
            string[] strSQL = default(string[]);
            string result = "";
            SqlCommand cmd = default(SqlCommand);
            SqlDataReader R_SQL = default(SqlDataReader);
            SqlConnection con = default(SqlConnection);
            string strSQL1 = null;
            string sqlSelectOnlyActive = "";

            // Restrict to active rows
            if (searchOnlyActive == active)
            {
                // The filter starts with AND because it is appended after the WHERE on the
                // identity key.
                sqlSelectOnlyActive = " AND Active = 'True'";
            }


            con = new SqlConnection();

            con = ConnectToDatabase(databaseConnection2);

            result = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                strSQL1 = "";
                // For example, table "CreditBill", column "BillNumber" and ID "CreditBillID" build
                // "SELECT  BillNumber FROM CreditBill  WHERE CreditBillID =
                // IDENT_CURRENT('CreditBill') ". Table, column and ID are pasted in as text, not
                // parameters, so they must be plain identifiers supplied by the code.
                strSQL = new[] {
                    "SELECT  ",
                    column,
                    " FROM ",
                    table,
                    "  WHERE ",
                    ID,
                    " = IDENT_CURRENT('",
                    table,
                    "') ",
                    sqlSelectOnlyActive
                };
                strSQL1 = string.Concat(strSQL);
                cmd.CommandText = string.Format(strSQL1, Name);
                con.Open();
                // Execute query
                R_SQL = cmd.ExecuteReader();

                // Were we able to find any rows

                if (R_SQL.HasRows)
                {
                    // The loop keeps overwriting result, so if several rows came back, the last
                    // one read would win.
                    while (R_SQL.Read())
                    {
                        result = R_SQL[column].ToString();
                    }
                }
                else
                {
                    // No row is found when the newest identity row was deleted, or when it was
                    // filtered out as inactive. Both cases yield "0".
                    result = "0";
                }

            }
            catch (SqlException exc_err)
            {
                SqlExceptionError(exc_err);
                return "";
            }
            finally
            {
                // close connection before exit
                con.Close();
            }
            // To make sure we have default values
            if (string.IsNullOrEmpty(result))
            {
                // A NULL column value reads as "" through DBNull.ToString and is also turned into
                // "0".
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// Returns the highest value of column in table as a string. It returns "0" when there is
        /// no value, and "" only after an SQL error.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool active = true;
            string[] strSQL = default(string[]);
            string result = "";
            SqlCommand cmd = default(SqlCommand);
            SqlDataReader R_SQL = default(SqlDataReader);
            SqlConnection con = default(SqlConnection);
            string strSQL1 = null;
            string sqlSelectOnlyActive = "";

            // Restrict to active rows
            if (searchOnlyActive == active)
            {
                // The filter starts with WHERE because the MAX query has no other clause.
                sqlSelectOnlyActive = " WHERE Active = 'True'";
            }


            con = new SqlConnection();

            con = ConnectToDatabase(databaseConnection2);

            result = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                strSQL1 = "";
                // For example, ("CreditBill", "BillNumber", _, false) builds "SELECT  MAX
                // (BillNumber) as MaxValue FROM CreditBill". Table and column are pasted in as
                // text, so they must be plain identifiers.
                strSQL = new[] {
                    "SELECT  MAX (",
                    column,
                    ") as MaxValue FROM ",
                    table,
                    sqlSelectOnlyActive
                };
                strSQL1 = string.Concat(strSQL);
                cmd.CommandText = string.Format(strSQL1, Name);
                con.Open();
                // Execute query
                R_SQL = cmd.ExecuteReader();

                // Were we able to find any rows

                if (R_SQL.HasRows)
                {
                    // An aggregate without GROUP BY always returns one row. On an empty table MAX
                    // is NULL, which reads as "" here and becomes "0" below.
                    R_SQL.Read();
                    result = R_SQL["MaxValue"].ToString();
                }
                else
                {
                    result = "";
                }

            }
            catch (SqlException exc_err)
            {
                SqlExceptionError(exc_err);
                // Returning "" instead of "0" lets CreateCreditBill tell an SQL error apart from
                // an empty table.
                return "";
            }
            finally
            {
                // close connection before exit
                con.Close();
            }
            // To make sure we have default values
            if (string.IsNullOrEmpty(result))
            {
                // With this default, a first bill gets the increment or the minimum bill number
                // from CreateCreditBill.
                result = "0";
            }
            return result;
        }
        /// <summary>
        /// Returns true without reading or changing any state.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
