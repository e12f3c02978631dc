/*
 * Provides the credit-bill helpers of the CancelConfirmAgreement form: widening an admin user's
 * rights, and finding or creating credit bills plus the service, agreement and fee posts that hang
 * off them. Each create method first looks for a matching active row and inserts a new one only
 * when that lookup finds nothing, returning the row ID as a string, or an empty string after a
 * SqlException has been reported through SqlExceptionError. A credit bill ID from CreateCreditBill
 * is the value the three post methods take to attach a post to that bill. New bill numbers come
 * from GetLatestValue, adjusted by the form's increment and minimum settings. All of them share
 * the form's loggedInUser and databaseConnection2, and each one opens and closes a single
 * connection once per query inside its using block.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CancelConfirmAgreement : Form
	{
        /// <summary>
        /// Checks every right that the user has, and if they're an admin it gives them full rights.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            // Non-admin users are left exactly as they are; for admins the shared loggedInUser
            // object is changed in place, so any rights check made later in the form sees these
            // values rather than the stored ones.
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // short.MaxValue - 1 is 32766. It is used as the result cap for the areas that
                // have a max-search-results setting (customer, order, bill, payment, document and
                // offer). Verification, company and ticket only get their four access flags here.
                loggedInUser.CustomerMaxSearchResults = short.MaxValue - 1;
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = short.MaxValue - 1;
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = short.MaxValue - 1;
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = short.MaxValue - 1;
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
                loggedInUser.DocumentMaxSearchResults = short.MaxValue - 1;
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = short.MaxValue - 1;
                // The remaining rights are plain booleans rather than UserAccess levels, so they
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
        /// Tries to find an existing credit bill and creates a new one if none is found.
        /// </summary>
        /// <returns>The creditbillid of a non billed and non accounted creditbill.</returns>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, Boolean finaliseCreditBill)
        {
            // Stays empty until either the lookup finds an open credit bill or the insert returns
            // the new identity. Callers must treat an empty return as "no credit bill available".
            string creditBillID = "";
            // Declare input variables.
            SqlConnection sqlConnection1 = new SqlConnection();
            // The same connection object is opened and closed once per query: the lookup, the
            // customer address read and the insert. Each finally block closes it so that the next
            // Open does not fail on an already open connection.
            using (sqlConnection1 = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    String runSql1 = "";
                    // An existing credit bill is reused only if it is active, not yet billed, not
                    // accounted, not terminated, and has the same customer and currency. One open
                    // credit bill per customer and currency therefore collects every credit made
                    // through this method.
                    runSql1 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False' " +
                        " AND Currency = @currency AND CustomerID = @customerID";
                    sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@currency", currency ?? "");
                    sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                    // Only the first row is read. The query has no ORDER BY, so if several open
                    // credit bills match, the database decides which one is returned.
                    if (sqlReader1.HasRows)
                    {
                        sqlReader1.Read();
                        creditBillID = sqlReader1["CreditBillID"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    // A failed lookup is reported and returns an empty string at once, so no new
                    // credit bill is created after a database error.
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // The whole creation branch runs only when no open credit bill matched. Otherwise
                // the found ID is returned unchanged and no log entry is written.
                if (String.IsNullOrEmpty(creditBillID))
                {
                    // Declare input variables.
                    DateTime sqlDate1 = DateTime.Now;
                    // GetLatestValue turns an empty or NULL maximum into "0" and returns an empty
                    // string only after a SqlException. The early return below therefore only
                    // stops creation after a database error.
                    string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                    if (string.IsNullOrEmpty(latestBillNumber))
                    {
                        return "";
                    }
                    // The next bill number is the highest existing BillNumber plus
                    // increamentCreditBillNumber. For example, a latest value of 1005 with an
                    // increment of 1 gives 1006. If the latest value is not numeric,
                    // Convert.ToInt32 throws, and that exception is not caught here.
                    string sqlBillNumber1 = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                    // The number is raised to minimumCreditBillNumber when it falls below it. An
                    // empty table gives "0", so 0 plus the increment is used unless that is below
                    // the minimum, in which case the minimum becomes the first credit bill number.
                    if ((Convert.ToInt32(sqlBillNumber1) < minimumCreditBillNumber))
                    {
                        sqlBillNumber1 = minimumCreditBillNumber.ToString();
                    }
                    // These default to empty strings, so if the customer row is missing the credit
                    // bill is still inserted with blank billing name and address fields.
                    string customerBillName1 = "";
                    string customerBillAddress1 = "";
                    string customerBillAddress2 = "";
                    string customerBillZipCode1 = "";
                    string customerBillCity1 = "";
                    string customerBillCountry1 = "";

                    try
                    {
                        SqlCommand sqlCommand0 = new SqlCommand();
                        sqlCommand0.Connection = sqlConnection1;
                        sqlCommand0.CommandType = System.Data.CommandType.Text;
                        String runSql0 = "";
                        // The customer's current billing name and address are copied into the new
                        // credit bill. Later changes to the customer therefore do not alter a
                        // credit bill that already exists.
                        runSql0 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @customerID";
                        sqlCommand0.CommandText = string.Format(runSql0, this.Name);
                        sqlCommand0.Parameters.AddWithValue("@customerID", customerID ?? "");
                        sqlConnection1.Open();
                        SqlDataReader sqlReader0 = sqlCommand0.ExecuteReader();
                        // If no customer row matches, the address fields keep their empty defaults
                        // and creation continues.
                        if (sqlReader0.HasRows)
                        {
                            sqlReader0.Read();
                            customerBillName1 = sqlReader0["BillName"].ToString();
                            customerBillAddress1 = sqlReader0["BillAddress1"].ToString();
                            customerBillAddress2 = sqlReader0["BillAddress2"].ToString();
                            customerBillZipCode1 = sqlReader0["BillZipCode"].ToString();
                            customerBillCity1 = sqlReader0["BillCity"].ToString();
                            customerBillCountry1 = sqlReader0["BillCountry"].ToString();
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return "";
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = System.Data.CommandType.Text;
                        String runSql1 = "";
                        // Active is set to 'True' and Accounted, SuspectedLoss, ActualLoss and
                        // Terminated to 'False'. Billed receives finaliseCreditBill through
                        // Boolean.ToString, which gives 'True' or 'False'. DateCreated and
                        // DateModified share the same sqlDate1 timestamp. The trailing select
                        // @@identity returns the identity generated in this session, which is read
                        // back as IdentityNo1.
                        runSql1 =
                            "INSERT INTO [CreditBill] ( " +
                                    "[Active]" +
                                    ",[BillNumber]" +
                                    ",[CustomerID]" +
                                    ",[BillDate]" +
                                    ",[Billed]" +
                                    ",[Currency]" +
                                    ",[Accounted]" +
                                    ",[Comment]" +
                                    ",[BillName]" +
                                    ",[BillAddress1]" +
                                    ",[BillAddress2]" +
                                    ",[BillZipCode]" +
                                    ",[BillCity]" +
                                    ",[BillCountry]" +
                                    ",[SuspectedLoss]" +
                                    ",[ActualLoss]" +
                                    ",[Terminated]" +
                                    ",[DateCreated]" +
                                    ",[DateModified]" +
                                    ",[UserCreated]" +
                                    ",[UserModified]" +
                            ") VALUES(" +
                                     "'True'" +
                                " , '" + sqlBillNumber1 + "'" +
                                " , @customerID" +
                                " , '" + ConvertToSqlDate(billDate) + "'" +
                                " , '" + finaliseCreditBill + "'" + 
                                " , @currency" +
                                " , 'False'" +
                                " , ''" +
                                " , @billName" +
                                " , @billAddress1" +
                                " , @billAddress2" +
                                " , @billZipCode" +
                                " , @billCity" +
                                " , @billCountry" +
                                " , 'False'" +
                                " , 'False'" +
                                " , 'False'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , @userName" +
                                " , @userName" +
                                "); select @@identity as IdentityNo1";
                        sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@currency", currency ?? "");
                        sqlCommand1.Parameters.AddWithValue("@billName", customerBillName1);
                        sqlCommand1.Parameters.AddWithValue("@billAddress1", customerBillAddress1);
                        sqlCommand1.Parameters.AddWithValue("@billAddress2", customerBillAddress2);
                        sqlCommand1.Parameters.AddWithValue("@billZipCode", customerBillZipCode1);
                        sqlCommand1.Parameters.AddWithValue("@billCity", customerBillCity1);
                        sqlCommand1.Parameters.AddWithValue("@billCountry", customerBillCountry1);
                        // The logged-in user's name is stored as both creator and last modifier of
                        // the new row; a null name is stored as an empty string.
                        sqlCommand1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        sqlConnection1.Open();
                        SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                        // The identity select sits in the same batch as the insert, so its single
                        // row is what HasRows and Read see here. Its value becomes the returned
                        // credit bill ID.
                        if (sqlReader1.HasRows)
                        {
                            sqlReader1.Read();
                            creditBillID = sqlReader1["IdentityNo1"].ToString();
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return "";
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    // The insert is logged against the CreditBill table only on the creation path,
                    // using the ID just read back.
                    InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
                }

                // Returns the reused or newly created credit bill ID. The empty string is returned
                // only from the early failure exits above, or if the insert produced no identity
                // row.
                return creditBillID;
            }
        }
        /// <summary>
        /// Tries to find an existing credit bill and creates a new one if none is found.
        /// </summary>
        /// <returns>The creditbillid of a non billed and non accounted creditbill.</returns>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // Same as the full overload, with finaliseCreditBill false, so a newly created credit
            // bill starts with Billed = 'False'.
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Tries to find an existing credit bill and creates a new one if none is found.
        /// </summary>
        /// <returns>The creditbillid of a non billed and non accounted creditbill.</returns>
        private string CreateCreditBill(string customerID, string currency)
        {
            // The current moment is used as the bill date. That date only takes effect when a new
            // credit bill is inserted; a reused bill keeps its own date.
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Tries to find an existing credit service post and creates a new one if none is found.
        /// </summary>
        /// <returns>The creditservicepostid of the credited service.</returns>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            // Holds either the ID of an existing credit post for this service post or the identity
            // of the newly inserted one. It stays empty after a SqlException.
            string creditServicePostID = "";
            // Declare input variables.
            SqlConnection sqlConnection1 = new SqlConnection();
            using (sqlConnection1 = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    String runSql1 = "";
                    // The lookup is keyed on the service post alone, not on creditBillID. Any
                    // active credit post for this service post on any active, non-terminated
                    // credit bill is returned, even if it belongs to a different credit bill than
                    // the one passed in. This keeps a service post from being credited twice
                    // through this method.
                    runSql1 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                    if (sqlReader1.HasRows)
                    {
                        sqlReader1.Read();
                        creditServicePostID = sqlReader1["CreditServicePostID"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // A new credit post is created only when no existing one was found, and it is
                // linked to the credit bill passed in.
                if (String.IsNullOrEmpty(creditServicePostID))
                {
                    // Declare input variables.
                    DateTime sqlDate1 = DateTime.Now;

                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = System.Data.CommandType.Text;
                        String runSql1 = "";
                        runSql1 =
                            "INSERT INTO [CreditServicePost] ( " +
                                    "[Active]" +
                                    ",[CreditBillID]" +
                                    ",[ServicePostID]" +
                                    ",[Terminated]" +
                                    ",[DateCreated]" +
                                    ",[DateModified]" +
                                    ",[UserCreated]" +
                                    ",[UserModified]" +
                            ") VALUES(" +
                                     "'True'" +
                                " , @creditBillID" +
                                " , @servicePostID" +
                                " , 'False'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , @userName" +
                                " , @userName" +
                                "); select @@identity as IdentityNo2";
                        sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                        // creditBillID is sent as a parameter exactly as the caller gave it. An
                        // empty ID from a failed CreateCreditBill is passed on to the insert as an
                        // empty string.
                        sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        sqlConnection1.Open();
                        SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                        // The identity from select @@identity, read as IdentityNo2, becomes the
                        // new credit service post ID.
                        if (sqlReader1.HasRows)
                        {
                            sqlReader1.Read();
                            creditServicePostID = sqlReader1["IdentityNo2"].ToString();
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return "";
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    // Adding a post is logged as an Update of the parent CreditBill row rather
                    // than as an insert into CreditServicePost. This happens only when a post was
                    // actually created.
                    InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                }
                // Returns the found or created credit post ID, or an empty string if the insert
                // returned no identity row.
                return creditServicePostID;
            }
        }
        /// <summary>
        /// Tries to find an existing credit agreement post and creates a new one if none is found.
        /// </summary>
        /// <returns>The creditagreementpostid of the credited agreement.</returns>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            // Declare input variables.
            string creditAgreementPostID = "";
            // Declare input variables.
            SqlConnection sqlConnection1 = new SqlConnection();
            using (sqlConnection1 = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    String runSql1 = "";
                    // Works the same way as the service post lookup, but for agreement posts. The
                    // match is on AgreementPostID across all active, non-terminated credit bills,
                    // so an agreement post already credited on another credit bill is returned
                    // instead of being credited again.
                    runSql1 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                    if (sqlReader1.HasRows)
                    {
                        sqlReader1.Read();
                        creditAgreementPostID = sqlReader1["CreditAgreementPostID"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // The insert path mirrors CreateCreditServicePost: Active 'True', Terminated
                // 'False', the same timestamp for created and modified, and the identity read back
                // as IdentityNo3.
                if (String.IsNullOrEmpty(creditAgreementPostID))
                {
                    // Declare input variables.
                    DateTime sqlDate1 = DateTime.Now;

                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = System.Data.CommandType.Text;
                        String runSql1 = "";
                        runSql1 =
                            "INSERT INTO [CreditAgreementPost] ( " +
                                    "[Active]" +
                                    ",[CreditBillID]" +
                                    ",[AgreementPostID]" +
                                    ",[Terminated]" +
                                    ",[DateCreated]" +
                                    ",[DateModified]" +
                                    ",[UserCreated]" +
                                    ",[UserModified]" +
                            ") VALUES(" +
                                     "'True'" +
                                " , @creditBillID" +
                                " , @agreementPostID" +
                                " , 'False'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , @userName" +
                                " , @userName" +
                                "); select @@identity as IdentityNo3";
                        sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        sqlConnection1.Open();
                        SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                        if (sqlReader1.HasRows)
                        {
                            sqlReader1.Read();
                            creditAgreementPostID = sqlReader1["IdentityNo3"].ToString();
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return "";
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    // As with service posts, the new agreement post is recorded as an Update of
                    // its CreditBill, not as an insert of its own table.
                    InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                }
                return creditAgreementPostID;
            }
        }
        /// <summary>
        /// Tries to find an existing credit fee post and creates a new one if none is found.
        /// </summary>
        /// <returns>The creditfeepostid of the credited fee.</returns>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            // Declare input variables.
            string creditFeePostID = "";
            // Declare input variables.
            SqlConnection sqlConnection1 = new SqlConnection();
            using (sqlConnection1 = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    String runSql1 = "";
                    // Fee posts follow the same rule as the other post types: an active credit fee
                    // post on any active, non-terminated credit bill counts as already credited,
                    // whichever credit bill it belongs to.
                    runSql1 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                    if (sqlReader1.HasRows)
                    {
                        sqlReader1.Read();
                        creditFeePostID = sqlReader1["CreditFeePostID"].ToString();
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Only when no such fee post exists is a new one inserted under the given
                // creditBillID. Its identity is read back as IdentityNo4.
                if (String.IsNullOrEmpty(creditFeePostID))
                {
                    // Declare input variables.
                    DateTime sqlDate1 = DateTime.Now;

                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();
                        sqlCommand1.Connection = sqlConnection1;
                        sqlCommand1.CommandType = System.Data.CommandType.Text;
                        String runSql1 = "";
                        runSql1 =
                            "INSERT INTO [CreditFeePost] ( " +
                                    "[Active]" +
                                    ",[CreditBillID]" +
                                    ",[FeePostID]" +
                                    ",[Terminated]" +
                                    ",[DateCreated]" +
                                    ",[DateModified]" +
                                    ",[UserCreated]" +
                                    ",[UserModified]" +
                            ") VALUES(" +
                                     "'True'" +
                                " , @creditBillID" +
                                " , @feePostID" +
                                " , 'False'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , '" + ConvertToSqlDateTime(sqlDate1) + "'" +
                                " , @userName" +
                                " , @userName" +
                                "); select @@identity as IdentityNo4";
                        sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        sqlConnection1.Open();
                        SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                        if (sqlReader1.HasRows)
                        {
                            sqlReader1.Read();
                            creditFeePostID = sqlReader1["IdentityNo4"].ToString();
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return "";
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    // The creation is logged as an Update of the parent CreditBill, the same as
                    // for service and agreement posts.
                    InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                }
                return creditFeePostID;
            }
        }
        /// <summary>
        /// Tries to find the latest valeus in a column from a specific table.
        /// </summary>
        /// <returns>The latest values from a specific table and column.</returns>
        private string OLD_GetLatestValue(string table, string column, string ID, Boolean searchOnlyActive)
        {
            // Declare input variables.
            string returnValue = "";
            // When searchOnlyActive is set, the filter is appended to an existing WHERE clause, so
            // it starts with AND.
            string sqlSearchActive = "";
            if (searchOnlyActive == true)
            {
                sqlSearchActive = " AND Active = 'True'";
            }

            // Declare input variables.
            SqlConnection sqlConnection1 = new SqlConnection();
            using (sqlConnection1 = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    String runSql1 = "";
                    // Table, column and ID column names are concatenated directly into the SQL
                    // text. The query reads the column from the row whose ID equals
                    // IDENT_CURRENT(table), the last identity value generated for that table in
                    // any session.
                    runSql1 = 
                        "SELECT " + 
                            " " + column + 
                            " FROM " + 
                            " " + table + 
                            "  WHERE " + 
                            " " + ID + " = IDENT_CURRENT('" + table + "') " + 
                            sqlSearchActive + "";
                    sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                    sqlConnection1.Open();
                    SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                    // The while loop keeps the value of the last row read. For a unique ID column
                    // there is at most one row.
                    if (sqlReader1.HasRows == true)
                    {
                        while (sqlReader1.Read())
                        {
                            returnValue = sqlReader1[column].ToString();
                        }
                    }
                    else
                    { // If no values exists, return 0.
                        // No row is found when the last generated identity's row has been deleted,
                        // or when it is inactive and searchOnlyActive is set. In both cases "0" is
                        // returned instead of an older value.
                        returnValue = "0";
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // A NULL or empty column value is also reported as "0", so the only empty return
                // is the SqlException path.
                if (String.IsNullOrEmpty(returnValue))
                {
                    returnValue = "0";
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Tries to find the latest valeus in a column from a specific table.
        /// </summary>
        /// <returns>The latest values from a specific table and column.</returns>
        private string GetLatestValue(string table, string column, string ID, Boolean searchOnlyActive)
        {
            // Declare input variables.
            string returnValue = "";
            string sqlSearchActive = "";
            if (searchOnlyActive == true)
            {
                // Here the active filter is the only condition, so it opens the WHERE clause
                // itself.
                sqlSearchActive = " WHERE Active = 'True'";
            }

            // Declare input variables.
            SqlConnection sqlConnection1 = new SqlConnection();
            using (sqlConnection1 = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    String runSql1 = "";
                    // Returns the maximum of the given column over the whole table, or over active
                    // rows only. For example, MAX(BillNumber) FROM CreditBill is what
                    // CreateCreditBill uses to derive the next bill number.
                    runSql1 =
                        "SELECT " +
                            " MAX " +
                            "(" +
                            " " + column +
                            ")" +
                            " as MaxValue FROM " +
                            " " + table + "" +
                            "" + sqlSearchActive + "";
                    sqlCommand1.CommandText = string.Format(runSql1, this.Name);
                    sqlConnection1.Open();
                    SqlDataReader sqlReader1 = sqlCommand1.ExecuteReader();
                    // An aggregate without GROUP BY always yields exactly one row, even for an
                    // empty table. The single Read therefore always has a value to return, which
                    // is NULL when no rows qualify.
                    if (sqlReader1.HasRows == true)
                    {
                        sqlReader1.Read();
                        // A NULL maximum comes back as DBNull, whose ToString is an empty string.
                        // That empty string is turned into "0" below.
                        returnValue = sqlReader1["MaxValue"].ToString();
                    }
                    else
                    {
                        returnValue = "";
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Normalises the no-data case to "0", so callers such as CreateCreditBill can
                // reserve the empty string to mean a reported database error.
                if (String.IsNullOrEmpty(returnValue))
                {
                    returnValue = "0";
                }
                return returnValue;
            }
        }
        private Boolean UpdateLastBills()
        {
            return true;
        }
    }
}
