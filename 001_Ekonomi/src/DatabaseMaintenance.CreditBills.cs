/*
 * Creates credit bills and the rows that tie service, agreement and fee posts to them in a SQL
 * Server database, reusing an open credit bill or an existing link instead of adding a second one.
 * Each create method first runs a lookup, and only when that finds nothing does it insert a row
 * and read the new identity back with @@identity. For a new credit bill it also takes the next
 * bill number from GetLatestValue and copies the customer's billing address. Every database step
 * opens the connection from ConnectToDatabase(databaseConnection2), closes it in a finally block,
 * and on a SqlException calls SqlExceptionError and returns "", so callers treat an empty string
 * as failure. EnsureFullRightsForAdmin separately raises every listed right of the logged-in user
 * when that user is an admin.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseMaintenance : System.Windows.Forms.Form
    {
        /// <summary>
        /// Acts only when loggedInUser.Admin is true; a non-admin keeps the rights already loaded.
        /// For an admin, each listed area's read, save-new, save-changes and delete rights become
        /// UserAccess.Full, the search-result caps that exist become 32766, and the seven feature
        /// flags are switched on. Nothing in this method touches the database.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool Admin = true;

            if (loggedInUser.Admin == Admin)
            {
                // The assignments below all go through this local, which is initialised from the
                // form's loggedInUser field.
                Users2 loggedInUser = this.loggedInUser;

                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Only Customer, Order, Bill, Payment, Document and Offer have a search-result
                // cap; Template, Verification, Company and Ticket get just the four access rights.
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

                // Feature flags are plain booleans rather than UserAccess levels, so true grants
                // the feature outright.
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
        /// Returns the ID of a credit bill the customer can use in the given currency, or "" after
        /// any SQL error. An open credit bill (active, not billed, not accounted, not terminated)
        /// is returned as it is, so billDate and finaliseCreditBill only shape a newly inserted
        /// one. Otherwise a row is inserted with the next bill number and the customer's billing
        /// address, and its identity is returned. Non-SQL exceptions, such as a non-numeric stored
        /// bill number, propagate after the finally block has closed the connection.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string newCreditBillID = "";

            SqlConnection SqlConnect = new SqlConnection();
            // This one connection object is opened and closed again for each of the up to three
            // queries below, so each query has to finish before its finally block closes it.
            SqlConnect = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnect;
                SqlCommand.CommandType = CommandType.Text;

                string SqlCommandSourceText = "";
                // Matching is on customer and currency only; if several open credit bills match,
                // the first row the reader returns is used, and no ORDER BY fixes which one that
                // is.
                SqlCommandSourceText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";

                // The SQL text has no {0} placeholder, so string.Format returns it unchanged; a
                // literal brace added to the SQL would have to be doubled or Format throws a
                // FormatException.
                SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                // A null argument is sent as "" rather than as SQL NULL, so the query compares
                // against an empty string.
                SqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                SqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                SqlConnect.Open();

                SqlDataReader rdr = SqlCommand.ExecuteReader();

                // No matching row leaves newCreditBillID empty, which is what sends control into
                // the creation branch below.
                if (rdr.HasRows)
                {
                    rdr.Read();

                    newCreditBillID = rdr["CreditBillID"].ToString();
                }
            }
            catch (SqlException SE)
            {
                SqlExceptionError(SE);

                // Returning here means a failed lookup does not fall through to an insert.
                return "";
            }
            finally
            {
                SqlConnect.Close();
            }

            // Reached with an empty ID only when the lookup succeeded and found no open credit
            // bill.
            if (String.IsNullOrEmpty(newCreditBillID))
            {
                // One timestamp feeds both DateCreated and DateModified, so the two columns are
                // equal on a new row.
                DateTime DateNow = DateTime.Now;

                // The new number is the highest BillNumber over all credit notes, active or not,
                // plus increamentCreditBillNumber. Example: highest 1041 and increment 1 gives
                // 1042. Convert.ToInt32 throws if the stored maximum is not an integer.
                // GetLatestValue returns "" after a SQL error, and so does this method.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                string newBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);

                // Raises the number to the configured floor. Example: if
                // increamentCreditBillNumber were 1 and minimumCreditBillNumber 5000, an empty
                // table gives a maximum of "0", 0 + 1 = 1, and 1 < 5000 makes the number 5000; the
                // next call then finds 5000 and produces 5001.
                if (Convert.ToInt32(newBillNumber) < minimumCreditBillNumber)
                {
                    newBillNumber = Convert.ToString(minimumCreditBillNumber);
                }

                string emptyString = "";

                // The address fields default to empty strings, so a customer ID with no Customer
                // row still yields a credit bill, just with a blank address.
                string BillName = emptyString;
                string BillAddress1 = emptyString;
                string BillAddress2 = emptyString;
                string BillZipCode = emptyString;
                string BillCity = emptyString;
                string BillCountry = emptyString;

                try
                {
                    SqlCommand SqlCommand = new SqlCommand();
                    SqlCommand.Connection = SqlConnect;
                    SqlCommand.CommandType = CommandType.Text;

                    string SqlCommandSourceText = "";
                    // The billing address is copied into the new credit bill row as it stands at
                    // this moment.
                    SqlCommandSourceText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";

                    SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                    SqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    SqlConnect.Open();

                    SqlDataReader rdr = SqlCommand.ExecuteReader();

                    if (rdr.HasRows)
                    {
                        rdr.Read();

                        BillName = rdr["BillName"].ToString();
                        BillAddress1 = rdr["BillAddress1"].ToString();
                        BillAddress2 = rdr["BillAddress2"].ToString();
                        BillZipCode = rdr["BillZipCode"].ToString();
                        BillCity = rdr["BillCity"].ToString();
                        BillCountry = rdr["BillCountry"].ToString();
                    }
                }
                catch (SqlException SE)
                {
                    SqlExceptionError(SE);

                    // A failure here returns before the insert, so no credit bill row has been
                    // written.
                    return "";
                }
                finally
                {
                    SqlConnect.Close();
                }

                try
                {
                    SqlCommand SqlCommand = new SqlCommand();
                    SqlCommand.Connection = SqlConnect;
                    SqlCommand.CommandType = CommandType.Text;

                    string SqlCommandSourceText = "";
                    // Active is the literal 'True'; Accounted, SuspectedLoss, ActualLoss and
                    // Terminated are 'False' and Comment is empty. The batch ends with select
                    // @@identity, which gives the last identity value generated in this session,
                    // so the reader receives the new CreditBillID under the alias IdentityNo1.
                    SqlCommandSourceText = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";

                    SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                    SqlCommand.Parameters.AddWithValue("@BillNumber", newBillNumber);
                    SqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    SqlCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString gives "True" or "False", the same text the other flag columns
                    // use; passing true stores the credit bill as already billed, so the open-bill
                    // lookup above will not pick it up later.
                    SqlCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    SqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    SqlCommand.Parameters.AddWithValue("@BillName", BillName);
                    SqlCommand.Parameters.AddWithValue("@BillAddress1", BillAddress1);
                    SqlCommand.Parameters.AddWithValue("@BillAddress2", BillAddress2);
                    SqlCommand.Parameters.AddWithValue("@BillZipCode", BillZipCode);
                    SqlCommand.Parameters.AddWithValue("@BillCity", BillCity);
                    SqlCommand.Parameters.AddWithValue("@BillCountry", BillCountry);
                    SqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    SqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    SqlConnect.Open();

                    // ExecuteReader is used rather than ExecuteNonQuery because the trailing
                    // SELECT in the batch returns the new ID.
                    SqlDataReader rdr = SqlCommand.ExecuteReader();

                    if (rdr.HasRows)
                    {
                        rdr.Read();

                        newCreditBillID = rdr["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException SE)
                {
                    SqlExceptionError(SE);

                    return "";
                }
                finally
                {
                    SqlConnect.Close();
                }

                // Logged as an Insert on CreditBill with the ID read back above, after the
                // connection has been closed.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", newCreditBillID);
            }

            return newCreditBillID;
        }

        /// <summary>
        /// Same as the full overload with finaliseCreditBill false, so a newly created credit bill
        /// stays open for later calls to reuse.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Uses the current local date and time as the bill date; as with the three-argument
        /// overload, the credit bill is not finalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link's ID, or "" after a SQL
        /// error. If the service post already has an active link on any active, non-terminated
        /// credit bill, that link's ID is returned and nothing is inserted, even when it belongs to
        /// a credit bill other than creditBillID. Through this method a service post is therefore
        /// linked at most once while its credit bill stays live.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string newCreditServicePostID = "";

            SqlConnection SqlConnect = new SqlConnection();
            SqlConnect = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnect;
                SqlCommand.CommandType = CommandType.Text;

                string SqlCommandSourceText = "";
                // The comma join with CreditBillID equality in the WHERE clause acts as an inner
                // join; links whose credit bill is inactive or terminated are filtered out, so the
                // post can then be linked again.
                SqlCommandSourceText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                SqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                SqlConnect.Open();

                SqlDataReader rdr = SqlCommand.ExecuteReader();

                if (rdr.HasRows)
                {
                    rdr.Read();

                    newCreditServicePostID = rdr["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException SE)
            {
                SqlExceptionError(SE);

                return "";
            }
            finally
            {
                SqlConnect.Close();
            }

            if (String.IsNullOrEmpty(newCreditServicePostID))
            {
                DateTime DateNow = DateTime.Now;

                try
                {
                    SqlCommand SqlCommand = new SqlCommand();
                    SqlCommand.Connection = SqlConnect;
                    SqlCommand.CommandType = CommandType.Text;

                    string SqlCommandSourceText = "";
                    // Each link insert aliases @@identity differently (IdentityNo2 here,
                    // IdentityNo3 and IdentityNo4 in the agreement and fee methods), and the
                    // column name read from the reader must match that alias.
                    SqlCommandSourceText = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";

                    SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                    SqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    SqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    SqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    SqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    SqlConnect.Open();

                    SqlDataReader rdr = SqlCommand.ExecuteReader();

                    if (rdr.HasRows)
                    {
                        rdr.Read();

                        newCreditServicePostID = rdr["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException SE)
                {
                    SqlExceptionError(SE);

                    return "";
                }
                finally
                {
                    SqlConnect.Close();
                }

                // Adding a post is logged as an Update of the credit bill, not as an insert into
                // CreditServicePost; the agreement and fee methods log the same way.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return newCreditServicePostID;
        }

        /// <summary>
        /// Same lookup-then-insert pattern as CreateCreditServicePost, for agreement posts: an
        /// existing active link on a live credit bill is returned unchanged, otherwise a
        /// CreditAgreementPost row is inserted for creditBillID and its identity returned. Returns
        /// "" after a SQL error.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string newCreditAgreementPostID = "";

            SqlConnection SqlConnect = new SqlConnection();
            SqlConnect = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnect;
                SqlCommand.CommandType = CommandType.Text;

                string SqlCommandSourceText = "";
                SqlCommandSourceText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                SqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                SqlConnect.Open();

                SqlDataReader rdr = SqlCommand.ExecuteReader();

                if (rdr.HasRows)
                {
                    rdr.Read();

                    newCreditAgreementPostID = rdr["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException SE)
            {
                SqlExceptionError(SE);

                return "";
            }
            finally
            {
                SqlConnect.Close();
            }

            if (String.IsNullOrEmpty(newCreditAgreementPostID))
            {
                DateTime DateNow = DateTime.Now;

                try
                {
                    SqlCommand SqlCommand = new SqlCommand();
                    SqlCommand.Connection = SqlConnect;
                    SqlCommand.CommandType = CommandType.Text;

                    string SqlCommandSourceText = "";
                    SqlCommandSourceText = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";

                    SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                    SqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    SqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    SqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    SqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    SqlConnect.Open();

                    SqlDataReader rdr = SqlCommand.ExecuteReader();

                    if (rdr.HasRows)
                    {
                        rdr.Read();

                        newCreditAgreementPostID = rdr["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException SE)
                {
                    SqlExceptionError(SE);

                    return "";
                }
                finally
                {
                    SqlConnect.Close();
                }

                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return newCreditAgreementPostID;
        }

        /// <summary>
        /// Fee posts follow the same rule: an active link on an active, non-terminated credit bill
        /// is reused if present, and a CreditFeePost row for creditBillID is inserted otherwise.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string newCreditFeePostID = "";

            SqlConnection SqlConnect = new SqlConnection();
            SqlConnect = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnect;
                SqlCommand.CommandType = CommandType.Text;

                string SqlCommandSourceText = "";
                SqlCommandSourceText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                SqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                SqlConnect.Open();

                SqlDataReader rdr = SqlCommand.ExecuteReader();

                if (rdr.HasRows)
                {
                    rdr.Read();

                    newCreditFeePostID = rdr["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException SE)
            {
                SqlExceptionError(SE);

                return "";
            }
            finally
            {
                SqlConnect.Close();
            }

            if (String.IsNullOrEmpty(newCreditFeePostID))
            {
                DateTime DateNow = DateTime.Now;

                try
                {
                    SqlCommand SqlCommand = new SqlCommand();
                    SqlCommand.Connection = SqlConnect;
                    SqlCommand.CommandType = CommandType.Text;

                    string SqlCommandSourceText = "";
                    SqlCommandSourceText = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";

                    SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);
                    SqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    SqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    SqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateNow));
                    SqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    SqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    SqlConnect.Open();

                    SqlDataReader rdr = SqlCommand.ExecuteReader();

                    if (rdr.HasRows)
                    {
                        rdr.Read();

                        newCreditFeePostID = rdr["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException SE)
                {
                    SqlExceptionError(SE);

                    return "";
                }
                finally
                {
                    SqlConnect.Close();
                }

                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return newCreditFeePostID;
        }

        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table, optionally also requiring Active = 'True'. If that row
        /// is missing or filtered out, or the value is null, the result is "0"; a SQL error gives
        /// "". table, column and ID are concatenated into the SQL text as written, so they must be
        /// plain identifiers.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool searchActive = true;

            string searchActiveClause = "";

            // The clause is appended after an existing WHERE condition, so it starts with AND;
            // GetLatestValue has no other condition and starts its clause with WHERE instead.
            if (searchOnlyActive == searchActive)
            {
                searchActiveClause = " AND Active = 'True'";
            }

            string latestValue = "";

            SqlConnection SqlConnect = new SqlConnection();
            SqlConnect = ConnectToDatabase(databaseConnection2);

            latestValue = "";

            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnect;
                SqlCommand.CommandType = CommandType.Text;

                string SqlCommandSourceText = "";
                SqlCommandSourceText = "SELECT " + " " + column + " FROM " + table + " " + " WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchActiveClause;

                SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);

                SqlConnect.Open();

                SqlDataReader rdr = SqlCommand.ExecuteReader();

                if (rdr.HasRows)
                {
                    // If several rows matched, the loop keeps the value of the last one read.
                    while (rdr.Read())
                    {
                        latestValue = rdr[column].ToString();
                    }
                }
                else
                {
                    latestValue = "0";
                }
            }
            catch (SqlException SE)
            {
                SqlExceptionError(SE);

                return "";
            }
            finally
            {
                SqlConnect.Close();
            }

            if (String.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }

            return latestValue;
        }

        /// <summary>
        /// Returns the largest value of column in table as text, over all rows or only active ones,
        /// with "0" for an empty result and "" after a SQL error. CreateCreditBill depends on that
        /// difference: "" stops creation, while "0" starts numbering from the increment or the
        /// minimum.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool searchActive = true;

            string searchActiveClause = "";

            if (searchOnlyActive == searchActive)
            {
                searchActiveClause = " WHERE Active = 'True'";
            }

            string latestValue = "";

            SqlConnection SqlConnect = new SqlConnection();
            SqlConnect = ConnectToDatabase(databaseConnection2);

            latestValue = "";

            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnect;
                SqlCommand.CommandType = CommandType.Text;

                string SqlCommandSourceText = "";
                // Example: table "CreditBill", column "BillNumber" and searchOnlyActive false give
                // SELECT  MAX (BillNumber) as MaxValue FROM CreditBill; with true, WHERE Active =
                // 'True' is appended. Both names are concatenated unescaped, so they must be valid
                // identifiers.
                SqlCommandSourceText = "SELECT " + " MAX (" + column + ") as MaxValue FROM " + table + searchActiveClause;

                SqlCommand.CommandText = string.Format(SqlCommandSourceText, this.Name);

                SqlConnect.Open();

                SqlDataReader rdr = SqlCommand.ExecuteReader();

                // An aggregate without GROUP BY always returns one row, so this branch runs even
                // for an empty table; MAX is then NULL, DBNull reads as "", and the check below
                // turns it into "0".
                if (rdr.HasRows)
                {
                    rdr.Read();

                    latestValue = rdr["MaxValue"].ToString();
                }
                else
                {
                    latestValue = "";
                }
            }
            catch (SqlException SE)
            {
                SqlExceptionError(SE);

                return "";
            }
            finally
            {
                SqlConnect.Close();
            }

            if (String.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }

            return latestValue;
        }

        /// <summary>
        /// Has no side effects and returns true on every call.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
