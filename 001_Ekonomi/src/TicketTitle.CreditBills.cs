/*
 * Finds or creates credit bills and the rows that link service, agreement and fee posts to a
 * credit bill, and gives admin users full rights. Each Create method runs a lookup first, closes
 * the connection, and inserts only when the lookup returned no ID. Each insert reads back the new
 * identity in the same batch and writes a log entry. A new bill's number comes from
 * GetLatestValue: the highest BillNumber plus an increment, raised to a floor. In the Create
 * methods and GetLatestValue, a SqlException is passed to SqlExceptionError and the method returns
 * "", so callers must treat "" as failure.
 */
namespace Ekonomi
{
    using System;
    using System.Data.SqlClient;
    using System.Data;
    using System.DirectoryServices;
    using System.Security.Cryptography;
    using System.Xml.Serialization;

    public partial class TicketTitle : System.Windows.Forms.Form
    {
        /// <summary>
        /// When loggedInUser.Admin is true, sets every read, save-new, save-changes and delete
        /// right on the user object to Full, and sets every feature flag to true. When Admin is
        /// false, nothing is touched. It only raises rights and never lowers them, so calling it
        /// twice has the same effect as calling it once.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool adminTrue = true;
            if (this.loggedInUser.Admin == adminTrue)
            {
                this.loggedInUser.CustomerRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.CustomerDelete = TicketTitle.UserAccess.Full;
                // Customer, order, bill, payment, document and offer searches get the cap 32766.
                // Template, verification, company and ticket searches have no cap assigned here
                // and keep whatever value they already had.
                this.loggedInUser.CustomerMaxSearchResults = 32766;

                this.loggedInUser.TemplateRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.TemplateDelete = TicketTitle.UserAccess.Full;

                this.loggedInUser.OrderRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.OrderSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.OrderDelete = TicketTitle.UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 32766;

                this.loggedInUser.BillRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.BillSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.BillSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.BillDelete = TicketTitle.UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 32766;

                this.loggedInUser.PaymentRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.PaymentDelete = TicketTitle.UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 32766;

                this.loggedInUser.VerificationRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.VerificationSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.VerificationSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.VerificationDelete = TicketTitle.UserAccess.Full;

                this.loggedInUser.CompanyRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.CompanySaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.CompanySaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.CompanyDelete = TicketTitle.UserAccess.Full;

                this.loggedInUser.TicketRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.TicketSaveNew = TicketTitle.UserAccess.Full; 
                this.loggedInUser.TicketSaveChanges = TicketTitle.UserAccess.Full; 
                this.loggedInUser.TicketDelete = TicketTitle.UserAccess.Full;
                
                this.loggedInUser.DocumentRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.DocumentSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.DocumentSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.DocumentDelete = TicketTitle.UserAccess.Full;
                this.loggedInUser.DocumentMaxSearchResults = 32766;

                this.loggedInUser.OfferRead = TicketTitle.UserAccess.Full;
                this.loggedInUser.OfferSaveNew = TicketTitle.UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = TicketTitle.UserAccess.Full;
                this.loggedInUser.OfferDelete = TicketTitle.UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 32766;

                // These feature switches are plain booleans, not UserAccess levels, so they are
                // set to true rather than Full.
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
        /// none exists. An open bill is one that is Active, not Billed, not Accounted and not
        /// Terminated. It returns "" on any SqlException. Reuse means billDate and
        /// finaliseCreditBill only affect newly created bills, and only they get an Insert log entry.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, Boolean finaliseCreditBill)
        {
            // "" stands for both "no open bill found" and "a query failed". The early returns in
            // the catch blocks keep the two cases apart.
            string creditBillID = "";
            SqlConnection myConnection = new SqlConnection();
            // The same connection object serves all three commands in this method. Each try opens
            // it and its finally closes it, so a command must never start while the connection is
            // still open from an earlier step.
            myConnection = ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = myConnection;
                sqlCommand.CommandType = CommandType.Text;

                string statement = "";
                // Only a bill that is Active, not Billed, not Accounted and not Terminated, for
                // this exact customer and currency, can be reused. The query has no ORDER BY, so
                // if several rows match, the first one the server returns is used.
                statement = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                sqlCommand.CommandText = String.Format(statement, this.Name);
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                
                myConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // When there are no rows, creditBillID stays "" and the creation branch below
                // runs.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    creditBillID = sqlReader["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // Returning here stops the method before the creation branch, so a failed lookup
                // never leads to a new bill. The finally block still closes the connection.
                return "";
            }
            finally { myConnection.Close(); }

            if (creditBillID == "" | creditBillID == null)
            {
                DateTime nowDate;
                nowDate = DateTime.Now;

                // searchOnlyActive is false, so the maximum is taken over every CreditBill row,
                // including inactive and terminated ones. Their numbers are therefore never handed
                // out again. GetLatestValue returns "0" for an empty table and "" only on a
                // SqlException, so this check fires only on a database error.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Worked example: latest number 1005 and increment 1 give 1006. If the minimum is
                // 2000, the next line raises 1006 to 2000. An empty table gives "0" + 1 = 1, which
                // is then lifted to the minimum. A maximum that is not integer text makes
                // Convert.ToInt32 throw FormatException, and that exception is not caught here.
                String billID = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                if (Convert.ToInt32(billID) < this.minimumCreditBillNumber)
                {
                    billID = this.minimumCreditBillNumber.ToString();
                }

                // The fields start empty so that a customer ID with no Customer row still produces
                // a bill with a blank name and address rather than failing.
                String customerBillName = "";
                String customerBillAddress1 = "";
                String customerBillAddress2 = "";
                String customerBillZipCode = "";
                String customerBillCity = "";
                String customerBillCountry = "";

                // Hämtar uppgifter för att fylla creditBill tabellen
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = myConnection;
                    sqlCommand2.CommandType = CommandType.Text;

                    string statement2 = "";
                    statement2 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    sqlCommand2.CommandText = String.Format(statement2, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    myConnection.Open();
                    SqlDataReader sqlReader2 = sqlCommand2.ExecuteReader();
                    // The bill's name and address are copied from the customer's current billing
                    // fields into the bill row. Later edits to the customer do not change bills
                    // that already exist.
                    if (sqlReader2.HasRows == true)
                    {
                        sqlReader2.Read();
                        customerBillName = sqlReader2["BillName"].ToString();
                        customerBillAddress1 = sqlReader2["BillAddress1"].ToString();
                        customerBillAddress2 = sqlReader2["BillAddress2"].ToString();
                        customerBillZipCode = sqlReader2["BillZipCode"].ToString();
                        customerBillCity = sqlReader2["BillCity"].ToString();
                        customerBillCountry = sqlReader2["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally { myConnection.Close(); }

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = myConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string statement = "";
                    // The new row is Active, and Accounted, SuspectedLoss, ActualLoss and
                    // Terminated are all false, with an empty Comment. It matches the open-bill
                    // lookup above only when Billed is false. So a bill created with
                    // finaliseCreditBill true is not reused, and the next call for the same
                    // customer and currency creates another bill.
                    statement = "INSERT INTO [CreditBill] " +
                        "([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry]," +
                        "[SuspectedLoss],[ActualLoss],[Terminated],"+
                        "[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES('" + "True" + "', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry," +
                        "'" + "False" + "', '" + "False" + "', '" + "False" + "'," +
                        "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    // The trailing SELECT @@identity in the same batch returns the new
                    // CreditBillID. That is why ExecuteReader is used instead of a non-query call.
                    sqlCommand.CommandText = String.Format(statement, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillNumber", billID ?? "");
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // BillDate goes through ConvertToSqlDate. DateCreated and DateModified both go
                    // through ConvertToSqlDateTime with the same nowDate, so the two audit stamps
                    // of a new row are always equal.
                    sqlCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString() gives "True" or "False", the same text the SQL uses for its
                    // literal flags.
                    sqlCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCommand.Parameters.AddWithValue("@BillName", customerBillName);
                    sqlCommand.Parameters.AddWithValue("@BillAddress1", customerBillAddress1);
                    sqlCommand.Parameters.AddWithValue("@BillAddress2", customerBillAddress2);
                    sqlCommand.Parameters.AddWithValue("@BillZipCode", customerBillZipCode);
                    sqlCommand.Parameters.AddWithValue("@BillCity", customerBillCity);
                    sqlCommand.Parameters.AddWithValue("@BillCountry", customerBillCountry);
                    sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows == true)
                    {
                        sqlReader.Read();
                        // The identity comes back as a number and is converted to text, so callers
                        // receive the ID as a string just as on the reuse path.
                        creditBillID = sqlReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally { myConnection.Close(); }

                // Only a newly created bill is logged as an Insert. Reusing an existing bill
                // writes no log entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // Returns the reused ID or the newly inserted one. "" is returned only through the
            // error paths above.
            return creditBillID;
        }

        /// <summary>
        /// Passes the given bill date through and leaves the bill unbilled (finaliseCreditBill
        /// false), so the result can be reused by later calls.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            Boolean finaliseCreditBill = false;

            return CreateCreditBill(customerID, currency, billDate, finaliseCreditBill);
        }

        /// <summary>
        /// Uses the current local date and time as the bill date and leaves the bill unbilled. This
        /// is the same as calling the three-argument overload with DateTime.Now.
        /// </summary>
        private string CreateCreditBill(string customerID,string currency)
        {
            DateTime billDate = DateTime.Now;
            Boolean finaliseCreditBill = false;

            return CreateCreditBill(customerID, currency, billDate, finaliseCreditBill);
        }

        /// <summary>
        /// Returns the ID of the link row that puts a service post on a credit bill, inserting one
        /// if none exists. The lookup does not filter on creditBillID. If the service post is
        /// already linked to any Active, non-Terminated credit bill, even a billed or accounted
        /// one, that existing link ID is returned and no row is added for creditBillID.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = myConnection;
                sqlCommand.CommandType = CommandType.Text;

                string statement = "";
                // A link row counts if it is Active and its parent bill is Active and not
                // Terminated. The link row's own Terminated column is not checked. The comma join
                // with the CreditBillID equality acts as an inner join.
                statement = "SELECT CreditServicePost.CreditServicePostID "  +
                            "FROM CreditServicePost, CreditBill " +
                            "WHERE CreditServicePost.Active = 'True' " +
                            "AND CreditServicePost.ServicePostID = @ServicePostID " +
                            "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                            "AND CreditBill.Active = 'True' " +
                            "AND CreditBill.Terminated = 'False'";

                sqlCommand.CommandText = String.Format(statement, this.Name);
                sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                
                myConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    creditServicePostID = sqlReader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // On a failed lookup the method returns before inserting, so an error never
                // creates a second link for the same service post.
                return "";
            }
            finally { myConnection.Close(); }

            if (creditServicePostID == "" | creditServicePostID == null)
            {
                DateTime nowDate;
                nowDate = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = myConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string statement = "";
                    // The new link starts Active and not Terminated, so the lookup above finds it
                    // on the next call for the same service post while its bill stays live.
                    statement = "INSERT INTO [CreditServicePost] " +
                        "([Active],[CreditBillID],[ServicePostID],[Terminated],"+
                        "[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES('" + "True" + "', @CreditBillID, @ServicePostID, '" + "False" + "'," +
                        "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    sqlCommand.CommandText = String.Format(statement, this.Name);
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows == true)
                    {
                        sqlReader.Read();
                        // IdentityNo2 is the alias given in this batch's trailing SELECT. Each
                        // Create method uses its own alias, so the column name read back must
                        // match its own statement.
                        creditServicePostID = sqlReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally { myConnection.Close(); }
                // The log entry is an Update on the parent CreditBill, keyed by creditBillID,
                // rather than an Insert on CreditServicePost. Adding a line is recorded in the
                // bill's history, and only when a row was actually inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditServicePostID;
        }

        /// <summary>
        /// Works like CreateCreditServicePost, but for agreement posts. An agreement post already
        /// linked to any live credit bill returns that existing link ID, whatever creditBillID is
        /// passed.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = myConnection;
                sqlCommand.CommandType = CommandType.Text;

                string statement = "";
                // The same liveness rule applies: the link row must be Active and its bill Active
                // and not Terminated. The link's own Terminated flag is ignored.
                statement = "SELECT CreditAgreementPost.CreditAgreementPostID " +
                            "FROM CreditAgreementPost, CreditBill " +
                            "WHERE CreditAgreementPost.Active = 'True' " +
                            "AND CreditAgreementPost.AgreementPostID = @AgreementPostID " +
                            "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                            "AND CreditBill.Active = 'True' " +
                            "AND CreditBill.Terminated = 'False'";

                sqlCommand.CommandText = String.Format(statement, this.Name);
                sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                
                myConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    creditAgreementPostID = sqlReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally { myConnection.Close(); }

            if (creditAgreementPostID == "" | creditAgreementPostID == null)
            {
                DateTime nowDate;
                nowDate = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = myConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string statement = "";
                    // The inserted link is Active and not Terminated. IdentityNo3 carries its new
                    // ID back through the reader.
                    statement = "INSERT INTO [CreditAgreementPost] " +
                        "([Active],[CreditBillID],[AgreementPostID],[Terminated]," +
                        "[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES('" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "'," +
                        "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    sqlCommand.CommandText = String.Format(statement, this.Name);
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows == true)
                    {
                        sqlReader.Read();
                        creditAgreementPostID = sqlReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally { myConnection.Close(); }
                // As with service posts, the new line is logged as an Update of its parent credit
                // bill.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        /// <summary>
        /// Works like the other two link methods, but for fee posts. The existing-link check is
        /// global per fee post, not limited to creditBillID.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = myConnection;
                sqlCommand.CommandType = CommandType.Text;

                string statement = "";
                // A fee post counts as already credited when an Active link row points to an
                // Active, non-Terminated credit bill.
                statement = "SELECT CreditFeePost.CreditFeePostID " +
                            "FROM CreditFeePost, CreditBill " +
                            "WHERE CreditFeePost.Active = 'True' " +
                            "AND CreditFeePost.FeePostID = @FeePostID " +
                            "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                            "AND CreditBill.Active = 'True' " +
                            "AND CreditBill.Terminated = 'False'";

                sqlCommand.CommandText = String.Format(statement, this.Name);
                sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                
                myConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    creditFeePostID = sqlReader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally { myConnection.Close(); }

            if (creditFeePostID == "" | creditFeePostID == null)
            {
                DateTime nowDate;
                nowDate = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = myConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string statement = "";
                    // The new fee link starts Active and not Terminated, and IdentityNo4 returns
                    // its identity.
                    statement = "INSERT INTO [CreditFeePost] " +
                        "([Active],[CreditBillID],[FeePostID],[Terminated]," +
                        "[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES('" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "'," +
                        "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    sqlCommand.CommandText = String.Format(statement, this.Name);
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(nowDate) ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");

                    myConnection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows == true)
                    {
                        sqlReader.Read();
                        creditFeePostID = sqlReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally { myConnection.Close(); }
                // A successful insert is recorded as an Update on the credit bill, matching the
                // other link methods.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;
        }

        /// <summary>
        /// Returns the highest value of a column as text, optionally only over rows with Active =
        /// 'True'. The table and column names are placed directly into the SQL text, not passed as
        /// parameters. The ID argument plays no part in the query.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            Boolean ourTrue = true;
            String onlyActiveSeacrh = "";
            // The filter is the only WHERE clause, so it starts with WHERE.
            if (searchOnlyActive == ourTrue) { onlyActiveSeacrh = " WHERE Active = 'True'"; }

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);
            String tableLatestValue;
            tableLatestValue = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = myConnection;
                sqlCommand.CommandType = CommandType.Text;
                String tableSelect = "";

                // MAX over an empty table, or over rows that are all NULL, still returns one row
                // whose value is NULL. HasRows is then true, and ToString gives "", which the
                // finally block turns into "0".
                tableSelect = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + onlyActiveSeacrh;

                sqlCommand.CommandText = String.Format(tableSelect, this.Name);
                myConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    tableLatestValue = sqlReader["MaxValue"].ToString();
                }
                else
                {
                    tableLatestValue = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // The value "" is captured for return before the finally block runs. Setting
                // tableLatestValue to "0" there does not change this result, so callers still see
                // "" on a SqlException.
                return "";
            }
            finally
            {
                myConnection.Close();

                // This maps an empty result to "0". Callers such as CreateCreditBill can then add
                // an increment without a special case for the first row in the table.
                if (String.IsNullOrEmpty(tableLatestValue))
                {
                    tableLatestValue = "0";
                }
            }
            return tableLatestValue;
        }

        /// <summary>
        /// Reads the column from the row whose ID column equals IDENT_CURRENT(table), which is the
        /// last identity value generated for that table. If that row has been deleted, or fails the
        /// Active filter, no rows come back and the result is "0".
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            Boolean ourTrue = true;
            String onlyActiveSeacrh = "";
            // Here the Active condition follows an existing WHERE, so it is appended with AND.
            if (searchOnlyActive == ourTrue) { onlyActiveSeacrh = " AND Active = 'True'"; }

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);
            String tableLatestValue;
            tableLatestValue = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = myConnection;
                sqlCommand.CommandType = CommandType.Text;
                String tableSelect = "";

                tableSelect = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + onlyActiveSeacrh;

                sqlCommand.CommandText = String.Format(tableSelect, this.Name);
                myConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    // The loop keeps the value from the last row read, so if several rows share
                    // that ID, the final one wins.
                    while (sqlReader.Read())
                    {
                        tableLatestValue = sqlReader[column].ToString();
                    }
                }
                else
                {
                    tableLatestValue = "0";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // As in GetLatestValue, the "" returned here is not affected by the finally block,
                // so a SqlException yields "" rather than "0".
                return "";
            }
            finally
            {
                myConnection.Close();

                if (string.IsNullOrEmpty(tableLatestValue))
                {
                    tableLatestValue = "0";
                }
            }
            return tableLatestValue;
        }
        
        private Boolean UpdateLastBills()
        {
            return true;
        }

    }
}
