/*
 * Creates credit bills and the rows that link service, agreement and fee posts to them in a SQL
 * Server database, and can raise an admin user's in-memory rights to full access. CreateCreditBill
 * and the three post methods share one find-or-insert shape. A parameterised SELECT looks for a
 * live matching row, and only when none is found does a parameterised INSERT add one, read back
 * @@identity and write an audit entry through InsertLogEntry. Each statement opens and then closes
 * the single connection obtained from ConnectToDatabase. Any SqlException is handed to
 * SqlExceptionError and makes the method return an empty string, so callers must treat "" as
 * failure. New credit bill numbers come from GetLatestValue, which reads the current maximum
 * BillNumber.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {
        /// <summary>
        /// When the logged-in user's Admin flag is true, sets every Read, SaveNew, SaveChanges and
        /// Delete right on that user object to UserAccess.Full. It also sets each MaxSearchResults
        /// limit to 32766 and turns on all the boolean feature flags. Nothing is written to the
        /// database, so the change lasts only as long as the in-memory user object. A non-admin
        /// user is left exactly as loaded.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool isAdmin = true;
            Users2 user = this.loggedInUser;
            // Only the Admin flag is checked. Nothing is reduced for other users, so this can only
            // widen rights and never narrow them.
            if (user.Admin == isAdmin)
            {
                user.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // Customer, Order, Bill, Payment, Document and Offer get a search-result limit
                // here. Template, Verification, Company and Ticket get access levels only, so
                // their limits keep whatever value they were loaded with.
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
                // These feature switches are plain booleans rather than UserAccess levels, so true
                // is the widest setting.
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
        /// Returns the ID of the customer's open credit bill in the given currency, creating one if
        /// none exists. "Open" means Active, not Billed, not Accounted and not Terminated. When an
        /// open bill is found, its ID is returned as is, and billDate and finaliseCreditBill are
        /// ignored. Otherwise a new number is derived and the customer's billing address is copied
        /// onto the new row. Returns "" if any SQL step fails or if GetLatestValue yields no value.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string query;
            string creditBillID = "";
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    query = "";
                    // All four status conditions must hold, so a bill that has been billed,
                    // accounted or terminated is never reused. Such a customer gets a fresh bill
                    // on the next call.
                    query = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    // Null arguments become empty strings so that AddWithValue always receives a
                    // non-null value. A null customer or currency then matches only rows that
                    // store an empty string.
                    sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    connection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    // Only the first row is read. If several open bills exist for the same
                    // customer and currency, whichever one the server returns first is used.
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        creditBillID = sqlDataReader["CreditBillID"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return "";
                }
            }
            finally
            {
                // The connection is closed here whether the lookup succeeded or failed, because
                // the later SELECT and INSERT reopen the same connection object.
                connection.Close();
            }
            // An empty ID means no open bill was found, so a new one is built. This path is also
            // reached only after a successful lookup, since a SqlException above has already
            // returned.
            if (string.IsNullOrEmpty(creditBillID))
            {
                DateTime now = DateTime.Now;
                // Passing false makes GetLatestValue take the maximum BillNumber over all
                // CreditBill rows, including inactive ones. A number that was ever used therefore
                // stays below the next one issued.
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue turns an empty table into "0", so an empty string here comes from
                // its SqlException path. No bill is created in that case.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is the current maximum plus increamentCreditBillNumber. For
                // example, a maximum of "1005" with an increment of 1 gives "1006". The stored
                // BillNumber values must parse as Int32, or Convert.ToInt32 throws.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                // The number is raised to minimumCreditBillNumber when it falls below it. With a
                // maximum of "0" from an empty table, an increment of 1 and a minimum of 2000, the
                // first bill is numbered "2000".
                if (Convert.ToInt32(billNumber) < this.minimumCreditBillNumber)
                {
                    billNumber = this.minimumCreditBillNumber.ToString();
                }
                // All six address fields start empty and keep that value if the customer row is
                // missing. The insert below therefore still runs and stores blank address fields.
                string billCountry = "";
                string billName = billCountry;
                string billAddress1 = billCountry;
                string billAddress2 = billCountry;
                string billZipCode = billCountry;
                string billCity = billCountry;
                try
                {
                    try
                    {
                        SqlCommand command = new SqlCommand()
                        {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        query = "";
                        // The billing address is copied onto the credit bill at creation time.
                        // Later edits to the Customer row do not change bills that already exist.
                        query = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                        command.CommandText = string.Format(query, this.Name);
                        command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        connection.Open();
                        SqlDataReader sqlDataReader1 = command.ExecuteReader();
                        // If no Customer row has this ID, the read is skipped and the empty
                        // defaults above are used. No error is raised.
                        if (sqlDataReader1.HasRows)
                        {
                            sqlDataReader1.Read();
                            billName = sqlDataReader1["BillName"].ToString();
                            billAddress1 = sqlDataReader1["BillAddress1"].ToString();
                            billAddress2 = sqlDataReader1["BillAddress2"].ToString();
                            billZipCode = sqlDataReader1["BillZipCode"].ToString();
                            billCity = sqlDataReader1["BillCity"].ToString();
                            billCountry = sqlDataReader1["BillCountry"].ToString();
                        }
                    }
                    catch (SqlException sqlException2)
                    {
                        this.SqlExceptionError(sqlException2);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }
                try
                {
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand()
                        {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        query = "";
                        // Active is written as 'True', and Accounted, SuspectedLoss, ActualLoss
                        // and Terminated as 'False', with an empty Comment. The trailing SELECT
                        // @@identity returns the identity value generated by this insert on this
                        // connection, which becomes the new CreditBillID.
                        query = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                        sqlCommand1.CommandText = string.Format(query, this.Name);
                        // When finaliseCreditBill is true, the row is stored with Billed = 'True'.
                        // The open-bill lookup above then never matches it, so the next call for
                        // this customer and currency creates another bill.
                        bool flag = finaliseCreditBill;
                        sqlCommand1.Parameters.AddWithValue("@BillNumber", billNumber ?? "");
                        sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@Billed", flag.ToString());
                        sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                        sqlCommand1.Parameters.AddWithValue("@BillName", billName ?? "");
                        sqlCommand1.Parameters.AddWithValue("@BillAddress1", billAddress1 ?? "");
                        sqlCommand1.Parameters.AddWithValue("@BillAddress2", billAddress2 ?? "");
                        sqlCommand1.Parameters.AddWithValue("@BillZipCode", billZipCode ?? "");
                        sqlCommand1.Parameters.AddWithValue("@BillCity", billCity ?? "");
                        sqlCommand1.Parameters.AddWithValue("@BillCountry", billCountry ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        // The INSERT produces no result set, so the reader's first result set is
                        // the @@identity row. That row is the one HasRows and Read see.
                        SqlDataReader sqlDataReader2 = sqlCommand1.ExecuteReader();
                        if (sqlDataReader2.HasRows)
                        {
                            sqlDataReader2.Read();
                            creditBillID = sqlDataReader2["IdentityNo1"].ToString();
                        }
                    }
                    catch (SqlException sqlException1)
                    {
                        this.SqlExceptionError(sqlException1);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }

                // The audit entry is recorded as an Insert on CreditBill under the new ID. It is
                // written only when a bill was actually created, not when an existing open bill
                // was returned.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // This is either the ID of an existing open bill or of the newly inserted one, as
            // text.
            return creditBillID;
        }
        
        /// <summary>
        /// Convenience overload that always creates the bill with Billed = 'False', so it stays
        /// open for later reuse.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }
        
        /// <summary>
        /// Convenience overload that uses the current local time as the bill date for a new bill
        /// and leaves the bill open.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime now = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, now, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link's ID, or "" on SQL failure.
        /// If the service post is already linked to any active, non-terminated credit bill, that
        /// existing link ID is returned and nothing is inserted, even when it belongs to a
        /// different bill than creditBillID. A post can therefore be credited only once across all
        /// live credit bills.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string query;
            string creditServicePostID = "";
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    query = "";
                    // The join to CreditBill excludes links whose bill is inactive or terminated.
                    // A service post credited on a terminated bill can therefore be linked again.
                    query = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    connection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        creditServicePostID = sqlDataReader["CreditServicePostID"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            // An empty ID means no live link exists, so a new link row is inserted for
            // creditBillID.
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                DateTime now = DateTime.Now;
                try
                {
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand()
                        {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        query = "";
                        // The new link is written with Active = 'True' and Terminated = 'False',
                        // which makes it visible to the lookup above on the next call.
                        query = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                        sqlCommand1.CommandText = string.Format(query, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                        if (sqlDataReader1.HasRows)
                        {
                            sqlDataReader1.Read();
                            creditServicePostID = sqlDataReader1["IdentityNo2"].ToString();
                        }
                    }
                    catch (SqlException sqlException1)
                    {
                        this.SqlExceptionError(sqlException1);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }
                // The audit entry is logged as an Update on the parent CreditBill rather than as
                // an Insert on the link table. It is written only when a link was created.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditServicePostID;
        }

        /// <summary>
        /// Same find-or-insert flow as CreateCreditServicePost, applied to agreement posts and the
        /// CreditAgreementPost table. An agreement post already linked to any live credit bill
        /// returns that existing link ID instead of a new one.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string query;
            string creditAgreementPostID = "";
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    query = "";
                    // A link counts only while both it and its CreditBill are active, and the bill
                    // is not terminated.
                    query = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    connection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        creditAgreementPostID = sqlDataReader["CreditAgreementPostID"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                DateTime now = DateTime.Now;
                try
                {
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand()
                        {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        query = "";
                        query = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                        sqlCommand1.CommandText = string.Format(query, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                        if (sqlDataReader1.HasRows)
                        {
                            sqlDataReader1.Read();
                            creditAgreementPostID = sqlDataReader1["IdentityNo3"].ToString();
                        }
                    }
                    catch (SqlException sqlException1)
                    {
                        this.SqlExceptionError(sqlException1);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }
                // As with service posts, creating the link is logged as an Update on the owning
                // CreditBill.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        /// <summary>
        /// Same find-or-insert flow as the other post methods, for fee posts and the CreditFeePost
        /// table. It returns the existing or new link ID, or "" when a SqlException occurs.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string query;
            string creditFeePostID = "";
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    query = "";
                    // The lookup is keyed only on FeePostID and the live state of the bill.
                    // Whether creditBillID matches is not checked, so an earlier live link on
                    // another bill wins.
                    query = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    connection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        creditFeePostID = sqlDataReader["CreditFeePostID"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(creditFeePostID))
            {
                DateTime now = DateTime.Now;
                try
                {
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand()
                        {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        query = "";
                        query = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                        sqlCommand1.CommandText = string.Format(query, this.Name);
                        sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                        if (sqlDataReader1.HasRows)
                        {
                            sqlDataReader1.Read();
                            creditFeePostID = sqlDataReader1["IdentityNo4"].ToString();
                        }
                    }
                    catch (SqlException sqlException1)
                    {
                        this.SqlExceptionError(sqlException1);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }
                // Logged against the parent CreditBill as an Update, matching the service and
                // agreement post methods.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;
        }

        /// <summary>
        /// Reads the given column from the row whose ID column equals IDENT_CURRENT(table), which
        /// is the last identity value generated for that table. The table, column and ID names are
        /// concatenated directly into the SQL text. Returns "0" when no row matches, including when
        /// that row is inactive and searchOnlyActive is true, and returns "" on a SqlException.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool isTrue = true;
            string query;
            string value;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection;
            string activeFilter = "";
            // The filter starts with AND because it is appended after the WHERE clause that
            // matches the identity.
            if (searchOnlyActive == isTrue)
            {
                activeFilter = " AND Active = 'True'";
            }
            new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            value = "";
            try
            {
                try
                {
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    query = "";
                    // IDENT_CURRENT reports the last identity issued even when that row was later
                    // deleted. In that case the query returns no rows and the result falls back to
                    // "0".
                    query = string.Concat(new string[] { "SELECT  ", column, " FROM ", table, "  WHERE ", ID, " = IDENT_CURRENT('", table, "') ", activeFilter });
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        // At most one row is expected when the ID column is unique. The loop would
                        // keep the last value read if several rows matched.
                        while (sqlDataReader.Read())
                        {
                            value = sqlDataReader[column].ToString();
                        }
                    }
                    else
                    {
                        // No matching row is reported as "0" rather than "", so a caller doing
                        // arithmetic on the result still gets a number.
                        value = "0";
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return "";
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // A NULL column value reads as an empty string through ToString and is also turned
            // into "0" here.
            if (string.IsNullOrEmpty(value))
            {
                value = "0";
            }
            return value;
        }

        /// <summary>
        /// Returns MAX(column) over the table as text, optionally restricted to rows with Active =
        /// 'True'. The table and column names are concatenated into the SQL, so they must be valid
        /// identifiers supplied by the code. Returns "0" when the table, or its active subset, is
        /// empty, and returns "" only when a SqlException occurs. CreateCreditBill relies on that
        /// distinction to tell an empty table from a failure.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool isTrue = true;
            string query;
            string value;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection;
            string activeFilter = "";
            // Here the filter begins with WHERE because it is the only condition after the table
            // name.
            if (searchOnlyActive == isTrue)
            {
                activeFilter = " WHERE Active = 'True'";
            }
            new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            value = "";
            try
            {
                try
                {
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    query = "";
                    // MAX is computed by the server according to the column's type. A text column
                    // would yield the alphabetically largest value rather than the numerically
                    // largest one.
                    query = string.Concat(new string[] { "SELECT  MAX (", column, ") as MaxValue FROM ", table, activeFilter });
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    // An aggregate without GROUP BY always returns exactly one row, even on an
                    // empty table, so this branch is normally taken. MaxValue is NULL in the empty
                    // case.
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        value = sqlDataReader["MaxValue"].ToString();
                    }
                    else
                    {
                        value = "";
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return "";
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // A NULL maximum reads as an empty string and becomes "0" here. For example, an empty
            // CreditBill table yields "0", and CreateCreditBill then adds the increment and
            // applies the minimum.
            if (string.IsNullOrEmpty(value))
            {
                value = "0";
            }
            return value;
        }

        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
