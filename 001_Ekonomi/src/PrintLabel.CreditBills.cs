/*
 * Finds or creates credit bills and links service, agreement and fee posts to them through
 * ADO.NET, and also raises an admin user's rights to full. CreateCreditBill first looks for an
 * open credit bill for the customer and currency and reuses it. Only when none exists does it
 * derive the next bill number through GetLatestValue, copy the customer's billing address and
 * insert a new row. The three post methods use the same find-then-insert pattern and return the
 * identity of the link row. The four-argument CreateCreditBill, the three post methods,
 * OLD_GetLatestValue and GetLatestValue each open and close one SqlConnection from
 * ConnectToDatabase around every command, pass a SqlException to SqlExceptionError and return an
 * empty string when one occurs.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class PrintLabel : Form
    {
        /// <summary>
        /// Changes the loggedInUser object in place, so any rights check made afterwards sees the
        /// raised values. A user whose Admin flag is false is left exactly as loaded.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool flag = true;
            // Comparing with a local true is the same as testing Admin directly.
            if (this.loggedInUser.Admin == flag)
            {
                // Each of the ten record areas (customer, template, order, bill, payment,
                // verification, company, ticket, document, offer) gets Full for read, save new,
                // save changes and delete. Only six of them carry a search-result cap, so the cap
                // lines appear only for those six.
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // Every cap set in this block uses the same value, 0x7ffe, so admins share one
                // search limit across all capped areas.
                this.loggedInUser.CustomerMaxSearchResults = 0x7ffe;
                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;
                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 0x7ffe;
                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 0x7ffe;
                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 0x7ffe;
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
                this.loggedInUser.DocumentMaxSearchResults = 0x7ffe;
                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 0x7ffe;
                // These seven feature switches are plain booleans rather than UserAccess levels,
                // so they are simply turned on.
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
        /// Returns the CreditBillID of an open credit bill for the customer and currency, creating
        /// one if needed, or "" on any SQL failure. An existing bill is reused as it is, so
        /// finaliseCreditBill and billDate only affect a newly inserted bill.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            SqlDataReader reader;
            string result = "";
            // The same connection object is reused for all three commands below. Each command
            // needs the earlier finally block to have closed it first, because Open on an already
            // open SqlConnection throws.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    // "Open" here means Active is True while Billed, Accounted and Terminated are
                    // all False. The flags are compared as the strings 'True' and 'False', which
                    // matches how the insert below writes them.
                    string sQLQuery = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = string.Format(sQLQuery, this.Name);
                    // A null currency or customer ID is sent as "" rather than DBNull, so a null
                    // argument matches rows holding an empty string instead of failing.
                    cmd.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    connection.Open();
                    reader = cmd.ExecuteReader();
                    // If several open bills match, only the first row the server returns is used.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        result = reader["CreditBillID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                // Closing the connection also ends the reader left open on it, so the next Open
                // can succeed.
                connection.Close();
            }
            // An empty result means no open bill was found, and a new one must be created.
            if (string.IsNullOrEmpty(result))
            {
                // This single timestamp is used for both DateCreated and DateModified, so the two
                // are equal on a new row.
                DateTime now = DateTime.Now;
                // GetLatestValue returns "0" for an empty table and "" only after an SQL error, so
                // this early return fires only when the lookup itself failed.
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next bill number is the highest existing BillNumber plus the configured
                // step. For example, with a maximum of 1040 and a step of 1 the result is 1041.
                // Existing BillNumber values must parse as Int32.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                // The minimum acts as a floor. With a candidate of 1041 and a minimum of 2000, the
                // bill gets 2000. This also covers the empty-table case, where the candidate
                // equals the step.
                if (Convert.ToInt32(billNumber) < this.minimumCreditBillNumber)
                {
                    billNumber = this.minimumCreditBillNumber.ToString();
                }
                string billName, billAddress1, billAddress2, billZipCode, billCity, billCountry;
                // The address fields default to "" so that the insert still runs with blank
                // address columns when the customer row is missing.
                billName = billAddress1 = billAddress2 = billZipCode = billCity = billCountry = "";
                try
                {
                    try
                    {
                        SqlCommand command3 = new SqlCommand();
                        command3.Connection = connection;
                        command3.CommandType = CommandType.Text;
                        // The billing address is copied onto the credit bill at creation time.
                        // Later changes to the customer row do not reach this bill.
                        string customerQuery = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                        command3.CommandText = string.Format(customerQuery, this.Name);
                        command3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        connection.Open();
                        reader = command3.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            billName = reader["BillName"].ToString();
                            billAddress1 = reader["BillAddress1"].ToString();
                            billAddress2 = reader["BillAddress2"].ToString();
                            billZipCode = reader["BillZipCode"].ToString();
                            billCity = reader["BillCity"].ToString();
                            billCountry = reader["BillCountry"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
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
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        // The batch ends with a SELECT of @@identity, so ExecuteReader's result
                        // set carries the new CreditBillID under the alias IdentityNo1. That alias
                        // must match the column name read below.
                        string insertQuery = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                        command2.CommandText = string.Format(insertQuery, this.Name);
                        command2.Parameters.AddWithValue("@BillNumber", billNumber);
                        command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        // ConvertToSqlDate turns the bill date into the form the BillDate column
                        // is written with, and a null result falls back to "".
                        command2.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate) ?? "");
                        // bool.ToString gives "True" or "False", the same string form the search
                        // above compares against. A bill created with finaliseCreditBill set is
                        // marked Billed and will not be found again as open.
                        command2.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                        command2.Parameters.AddWithValue("@Currency", currency ?? "");
                        command2.Parameters.AddWithValue("@BillName", billName);
                        command2.Parameters.AddWithValue("@BillAddress1", billAddress1);
                        command2.Parameters.AddWithValue("@BillAddress2", billAddress2);
                        command2.Parameters.AddWithValue("@BillZipCode", billZipCode);
                        command2.Parameters.AddWithValue("@BillCity", billCity);
                        command2.Parameters.AddWithValue("@BillCountry", billCountry);
                        command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        reader = command2.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            result = reader["IdentityNo1"].ToString();
                        }
                    }
                    catch (SqlException exception3)
                    {
                        this.SqlExceptionError(exception3);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }

                // Logged as an Insert on CreditBill with the new ID. This happens only after a
                // successful insert, because every SQL error path has already returned.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", result);
            }
            return result;
        }

        /// <summary>
        /// Convenience overload that creates the bill without marking it Billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate) => 
            this.CreateCreditBill(customerID, currency, billDate, false);

        /// <summary>
        /// Convenience overload that dates a new bill to the current local time and leaves it
        /// unbilled.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the ID of the CreditServicePost row.
        /// If the service post is already linked to any active, non-terminated credit bill, that
        /// existing link's ID is returned and creditBillID is not used.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string sQLQuery;
            string result = "";
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    // The join to CreditBill makes links on terminated or inactive bills not
                    // count, so such a service post can be linked again to a new credit bill.
                    sQLQuery = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = string.Format(sQLQuery, this.Name);
                    command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    connection.Open();
                    SqlDataReader reader2 = command.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        result = reader2["CreditServicePostID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            // An empty result means there is no live link yet, so a new one is inserted against
            // the given credit bill.
            if (string.IsNullOrEmpty(result))
            {
                DateTime now = DateTime.Now;
                try
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        // The batch's final SELECT returns the new link ID under the alias
                        // IdentityNo2, which is the name read back below.
                        sQLQuery = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                        command2.CommandText = string.Format(sQLQuery, this.Name);
                        command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                        command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader reader = command2.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            result = reader["IdentityNo2"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }
                // Adding a post is recorded as an Update on the parent credit bill, keyed by
                // creditBillID rather than by the new link row.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return result;
        }

        /// <summary>
        /// Works the same way as CreateCreditServicePost but for agreement posts. It returns an
        /// existing live CreditAgreementPostID if the agreement post is already on an active,
        /// non-terminated credit bill, otherwise it inserts a new link to creditBillID.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string sQLQuery;
            string result = "";
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    // Only links whose credit bill is Active and not Terminated block a new link.
                    sQLQuery = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = string.Format(sQLQuery, this.Name);
                    command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    connection.Open();
                    SqlDataReader reader2 = command.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        result = reader2["CreditAgreementPostID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(result))
            {
                DateTime now = DateTime.Now;
                try
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        // The new link ID comes back under the alias IdentityNo3, which must match
                        // the column name read below.
                        sQLQuery = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                        command2.CommandText = string.Format(sQLQuery, this.Name);
                        command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                        command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader reader = command2.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            result = reader["IdentityNo3"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }
                // As with service posts, the change is logged as an Update on the parent
                // CreditBill.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return result;
        }

        /// <summary>
        /// Works the same way as the other post methods but for fee posts. A fee post already
        /// attached to a live credit bill returns that link's ID, otherwise a new CreditFeePost row
        /// pointing at creditBillID is inserted.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string sQLQuery;
            string result = "";
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    // The lookup matches on FeePostID alone across all live credit bills, not just
                    // the bill passed in.
                    sQLQuery = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = string.Format(sQLQuery, this.Name);
                    command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    connection.Open();
                    SqlDataReader reader2 = command.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        result = reader2["CreditFeePostID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(result))
            {
                DateTime now = DateTime.Now;
                try
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        // The new link ID comes back under the alias IdentityNo4, which is the
                        // name read back below.
                        sQLQuery = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                        command2.CommandText = string.Format(sQLQuery, this.Name);
                        command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                        command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                        command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader reader = command2.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            result = reader["IdentityNo4"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }
                // Recorded as an Update on the parent CreditBill, like the other post links.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return result;
        }

        /// <summary>
        /// Reads the given column from the row whose ID column equals IDENT_CURRENT for the table,
        /// which is the last identity value generated for it. It returns "0" when no such row
        /// exists and "" on an SQL error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool flag = true;
            string activeFilter = "";
            if (searchOnlyActive == flag)
            {
                // This filter is appended after the identity condition, so it begins with AND.
                activeFilter = " AND Active = 'True'";
            }
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string latestValue = "";
            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string sQLQuery = "";
                    // Table and column names cannot be sent as SqlParameters, so they are joined
                    // into the text. Callers must therefore pass real identifiers.
                    string[] textArray1 = new string[10] { "SELECT  ", column, " FROM ", table, "  WHERE ", ID, " = IDENT_CURRENT('", table, "') ", activeFilter };
                    sQLQuery = string.Concat(textArray1);
                    command.CommandText = string.Format(sQLQuery, this.Name);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        // If several rows match, the loop keeps the value from the last row read.
                        while (true)
                        {
                            if (!reader.Read())
                            {
                                break;
                            }
                            latestValue = reader[column].ToString();
                        }
                    }
                    else
                    {
                        latestValue = "0";
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Returns the largest value in the column, as text, optionally limited to active rows. It
        /// returns "0" when there are no values and "" when an SQL error occurs. CreateCreditBill
        /// relies on that difference to tell an empty table from a failure.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool flag = true;
            string activeFilter = "";
            if (searchOnlyActive == flag)
            {
                // Here the filter is the whole WHERE clause, because the query has no other
                // condition.
                activeFilter = " WHERE Active = 'True'";
            }
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string latestValue = "";
            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string sQLQuery = "";
                    // For example, with BillNumber values 1001 and 1005, table CreditBill and no
                    // filter, this builds "SELECT  MAX (BillNumber) as MaxValue FROM CreditBill"
                    // and returns "1005".
                    string[] textArray1 = new string[5] { "SELECT  MAX (", column, ") as MaxValue FROM ", table, activeFilter };
                    sQLQuery = string.Concat(textArray1);
                    command.CommandText = string.Format(sQLQuery, this.Name);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    // An aggregate with no GROUP BY always yields one row. On an empty table
                    // MaxValue is DBNull, whose ToString is "", and the check after the finally
                    // block turns that into "0".
                    if (reader.HasRows)
                    {
                        reader.Read();
                        latestValue = reader["MaxValue"].ToString();
                    }
                    else
                    {
                        latestValue = "";
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Reports success without touching the database, so callers always receive true.
        /// </summary>
        private bool UpdateLastBills() => 
            true;
    }
}
