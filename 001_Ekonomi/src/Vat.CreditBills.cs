/*
 * Gives an administrator every permission, then finds or creates credit bills and the credit rows
 * that tie service, agreement and fee posts to them. Each Create method follows one pattern on a
 * connection from ConnectToDatabase. A parameterised SELECT first looks for an existing live row
 * and returns its ID. Only when none is found does an INSERT run, reading the new identity back
 * through @@identity, and an InsertLogEntry call follows. The connection is opened and closed
 * around every statement, so the steps run one after another and not inside one transaction; any
 * SqlException goes to SqlExceptionError and the caller gets an empty string. New credit bills are
 * numbered from the current maximum that GetLatestValue reads.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Vat : System.Windows.Forms.Form
    {
        /// <summary>
        /// When the Admin flag of loggedInUser is true, this sets every per-area right to
        /// UserAccess.Full and turns on every feature flag; a non-admin user is left as loaded.
        /// Only six areas get a search-result cap of 32766, and the areas without a cap field keep
        /// whatever they had. Because the method reads and writes loggedInUser, it has to run after
        /// that user is loaded and before any right is checked; a null loggedInUser throws
        /// NullReferenceException.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {// the admin user has always full rights.
            bool adm = true;

            // Comparing with adm, which is always true, has the same effect as testing Admin
            // directly.
            if (this.loggedInUser.Admin == adm)
            {

                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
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

                // The feature switches are plain booleans rather than UserAccess levels, so true
                // is what grants them.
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
        /// Every value, including IDs, flags, numbers and dates, is added through AddWithValue as a
        /// string. SQL Server therefore receives text and converts it to each column's type.
        /// </summary>
        private static void AddTextParameter(SqlCommand command, string name, string value)
        {
            // A null value is replaced by an empty string because SqlClient treats a parameter
            // whose Value is null as not supplied, and the command then fails.
            command.Parameters.AddWithValue(name, value ?? "");
        }

        // CreateCreditBill for 'one time users'
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // Returns the ID of the customer's open credit bill in the given currency, creating
            // one when none exists. An empty string means a SQL error or a failed bill-number
            // lookup. When an existing bill is returned, billDate and finaliseCreditBill are
            // ignored; they only shape a newly inserted row.
            string sql;
            SqlConnection objConn = new System.Data.SqlClient.SqlConnection();

            // One connection serves all three steps. Each finally closes it so that the next step
            // can call Open again, since opening a connection that is already open throws
            // InvalidOperationException.
            SqlConnection cnn = ConnectToDatabase(databaseConnection2);

            string result = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;

                // steg 1
                // plocka creditBillID for den CreditBill som uppfyller alla kraven

                sql = "";
                // Flags are stored as the text 'True' or 'False'. An open bill is active, not
                // billed, not accounted and not terminated. If several rows match, only the first
                // row read is used, and without ORDER BY which row comes first is not fixed.
                sql = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";

                // String.Format returns the text unchanged because it holds no {0} placeholder; a
                // brace in the SQL would make it throw FormatException. The same holds for every
                // command text below.
                command.CommandText = String.Format(sql, this.Name);
                AddTextParameter(command, "@Currency", currency);
                AddTextParameter(command, "@CustomerID", customerID);

                cnn.Open();

                SqlDataReader reader = command.ExecuteReader();
                // With no matching row, result stays empty, which sends control into the creation
                // branch below.
                if (reader.HasRows)
                {
                    reader.Read();
                    result = reader["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                // SqlExceptionError reports the failure and the call ends with an empty string.
                // Other exception types are not caught here, but finally still closes the
                // connection.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            // An empty result means no open credit bill was found, so a new number and row are
            // needed. A found ID is returned as it is.
            if (String.IsNullOrEmpty(result))
            {
                DateTime dateTime = DateTime.Now;

                // steg 2
                // ta reda på maximala billnumret och räkna upp det med ett
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // Because searchOnlyActive is false, GetLatestValue scans every CreditBill row,
                // active or not. It returns empty only after a SqlException, while an empty table
                // gives "0". So this return happens only when the maximum could not be read, and
                // in that case no row is inserted.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is the highest existing number plus the increment. With a
                // maximum of 1041 and an increment of 1, the result is "1042". Convert.ToInt32
                // throws FormatException if the maximum is not integer text, and this code is
                // outside any try block.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                // This floor applies only while the computed number is below
                // minimumCreditBillNumber. For example, an empty table, an increment of 1 and a
                // minimum of 5000 give 0 + 1 = 1, which is replaced by "5000"; once bills pass the
                // minimum, numbering continues from the maximum.
                if (Convert.ToInt32(billNumber) < this.minimumCreditBillNumber)
                {
                    long temp = minimumCreditBillNumber;
                    billNumber = temp.ToString();
                }

                // steg 2,5 plocka addressuppgifter från customer

                string billName, billAddress1, billAddress2, billZipCode, billCity, billCountry;
                // The address fields start empty, so a customer ID with no Customer row still
                // produces a bill, with blank billing-address columns.
                billName = billAddress1 = billAddress2 = billZipCode = billCity = billCountry = "";

                try
                {
                    SqlCommand command25 = new SqlCommand();
                    command25.Connection = cnn;
                    command25.CommandType = CommandType.Text;

                    sql = "";
                    // The billing address is copied into the credit bill row at creation rather
                    // than referenced by key.
                    sql = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";

                    command25.CommandText = String.Format(sql, this.Name);
                    AddTextParameter(command25, "@CustomerID", customerID);

                    // The same connection is reopened, which works because the finally of step 1
                    // has already closed it.
                    cnn.Open();

                    SqlDataReader reader = command25.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // ToString on a DBNull column yields an empty string, so NULL address
                        // fields are stored as empty text.
                        billName = reader["BillName"].ToString();
                        billAddress1 = reader["BillAddress1"].ToString();
                        billAddress2 = reader["BillAddress2"].ToString();
                        billZipCode = reader["BillZipCode"].ToString();
                        billCity = reader["BillCity"].ToString();
                        billCountry = reader["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // steg 3
                // skriv in en entry i SQLen med rätt uppgifter

                try
                {
                    SqlCommand command2 = new SqlCommand();
                    command2.Connection = cnn;
                    command2.CommandType = CommandType.Text;

                    sql = "";
                    // A new bill starts active, not accounted and not terminated, with no
                    // suspected or actual loss and an empty comment. Only Billed depends on the
                    // caller.
                    sql += "INSERT INTO [CreditBill] (";
                    sql += "[Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],";
                    sql += "[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],";
                    sql += "[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    sql += "'True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, '" + "False" + "', '" + "";
                    sql += "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, ";
                    // select @@identity returns the last identity value created in this session,
                    // which is the new CreditBillID, read back under the alias IdentityNo1.
                    sql += "'" + "False" + "', '" + "False" + "', '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";

                    command2.CommandText = String.Format(sql, this.Name);
                    AddTextParameter(command2, "@BillNumber", billNumber);
                    AddTextParameter(command2, "@CustomerID", customerID);
                    // The bill date goes through ConvertToSqlDate. Both audit stamps go through
                    // ConvertToSqlDateTime from the single DateTime.Now taken above, so created
                    // and modified are equal.
                    AddTextParameter(command2, "@BillDate", ConvertToSqlDate(billDate));
                    // finaliseCreditBill.ToString() gives "True" or "False", matching the text
                    // flags that step 1 filters on. A bill created with true is already billed, so
                    // the next call for the same customer and currency will not find it and will
                    // create another bill.
                    AddTextParameter(command2, "@Billed", finaliseCreditBill.ToString());
                    AddTextParameter(command2, "@Currency", currency);
                    AddTextParameter(command2, "@BillName", billName);
                    AddTextParameter(command2, "@BillAddress1", billAddress1);
                    AddTextParameter(command2, "@BillAddress2", billAddress2);
                    AddTextParameter(command2, "@BillZipCode", billZipCode);
                    AddTextParameter(command2, "@BillCity", billCity);
                    AddTextParameter(command2, "@BillCountry", billCountry);
                    AddTextParameter(command2, "@DateCreated", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command2, "@DateModified", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command2, "@UserCreated", loggedInUser.UserName);
                    AddTextParameter(command2, "@UserModified", loggedInUser.UserName);
                    cnn.Open();

                    SqlDataReader reader = command2.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // The identity arrives as a numeric value, and its text is what callers
                        // receive as the new bill ID.
                        result = reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // fixa tillbaka log listan
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", result);
            }

            // result is either the ID of the existing open bill or the new identity. The log entry
            // above is written only for a newly inserted bill.
            return result;
        }

        // CreateCreditBill for 'one time users'
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // false = this bill is not finalised
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        // this only works for missing customer accounts. the resulting credit bill to be sent via post. (or by email or by print or any other method of delivery).
        private string CreateCreditBill(string customerID, string currency)
        {
            // The current local date and time become the bill date. Like the three-argument
            // overload, this one always creates unfinalised bills.
            DateTime billDate = DateTime.Now;

            return CreateCreditBill(customerID, currency, billDate, false);
        }


        /// <summary>
        /// Links a service post to a credit bill and returns the CreditServicePost ID. The lookup
        /// does not filter on creditBillID: if the service post already has an active credit row on
        /// any active, non-terminated credit bill, that row's ID is returned and nothing is
        /// inserted. This holds even when that row belongs to a different bill. Rows on a
        /// terminated or inactive bill do not count, so the post gets a new credit row once its
        /// earlier bill is terminated.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string sql;
            SqlConnection objConn = new System.Data.SqlClient.SqlConnection();

            SqlConnection cnn = ConnectToDatabase(databaseConnection2);

            string result = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;

                sql = "";
                // The comma join with the CreditBillID equality acts as an inner join, so credit
                // rows whose bill row is absent are never matched.
                sql = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                command.CommandText = String.Format(sql, this.Name);
                AddTextParameter(command, "@ServicePostID", servicePostID);

                cnn.Open();

                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    result = reader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            // Reaching here with an empty result means no live credit row exists for this service
            // post, since a SqlException has already returned.
            if (String.IsNullOrEmpty(result))
            {
                DateTime dateTime = DateTime.Now;

                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = cnn;
                    command.CommandType = CommandType.Text;

                    sql = "";
                    sql += "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    // IdentityNo2 carries the new CreditServicePost identity. Each method reads
                    // its own alias by name, so the alias in the SQL and the one read below must
                    // match.
                    sql += "'True', @CreditBillID, @ServicePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";

                    command.CommandText = String.Format(sql, this.Name);
                    AddTextParameter(command, "@CreditBillID", creditBillID);
                    AddTextParameter(command, "@ServicePostID", servicePostID);
                    AddTextParameter(command, "@DateCreated", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command, "@DateModified", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command, "@UserCreated", loggedInUser.UserName);
                    AddTextParameter(command, "@UserModified", loggedInUser.UserName);
                    cnn.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        result = reader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // fixa tillbaka log listan
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // The log records an Update on the parent CreditBill, not an insert of the post row.
            // No log entry is written when an existing post was returned.
            return result;
        }

        /// <summary>
        /// Does for agreement posts what CreateCreditServicePost does for service posts. An active
        /// CreditAgreementPost for agreementPostID on any live credit bill is returned as it is.
        /// Otherwise a row is inserted on creditBillID, its identity is returned, and the parent
        /// bill is logged as updated.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string sql;
            SqlConnection objConn = new System.Data.SqlClient.SqlConnection();

            SqlConnection cnn = ConnectToDatabase(databaseConnection2);

            string result = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;

                sql = "";
                sql = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                command.CommandText = String.Format(sql, this.Name);
                AddTextParameter(command, "@AgreementPostID", agreementPostID);

                cnn.Open();

                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    result = reader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            // An empty result here means the agreement post has no live credit row yet, so one is
            // created on the bill passed in.
            if (String.IsNullOrEmpty(result))
            {
                DateTime dateTime = DateTime.Now;

                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = cnn;
                    command.CommandType = CommandType.Text;

                    sql = "";
                    sql += "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    // The new row is active and not terminated, and its created and modified
                    // stamps share one timestamp; the new identity comes back as IdentityNo3.
                    sql += "'True', @CreditBillID, @AgreementPostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";

                    command.CommandText = String.Format(sql, this.Name);
                    AddTextParameter(command, "@CreditBillID", creditBillID);
                    AddTextParameter(command, "@AgreementPostID", agreementPostID);
                    AddTextParameter(command, "@DateCreated", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command, "@DateModified", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command, "@UserCreated", loggedInUser.UserName);
                    AddTextParameter(command, "@UserModified", loggedInUser.UserName);
                    cnn.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        result = reader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // fixa tillbaka log listan
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return result;
        }

        /// <summary>
        /// Does the same for fee posts. An active CreditFeePost for feePostID on any active,
        /// non-terminated credit bill is reused. Otherwise a row is inserted on creditBillID, its
        /// identity is returned, and the parent bill gets an Update log entry.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string sql;
            SqlConnection objConn = new System.Data.SqlClient.SqlConnection();

            SqlConnection cnn = ConnectToDatabase(databaseConnection2);

            string result = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;

                sql = "";
                sql = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                command.CommandText = String.Format(sql, this.Name);
                AddTextParameter(command, "@FeePostID", feePostID);

                cnn.Open();

                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    result = reader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            // An empty result here means no live credit row exists for this fee post, so the
            // insert below runs.
            if (String.IsNullOrEmpty(result))
            {
                DateTime dateTime = DateTime.Now;

                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = cnn;
                    command.CommandType = CommandType.Text;

                    sql = "";
                    sql += "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                    sql += "'True', @CreditBillID, @FeePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";

                    command.CommandText = String.Format(sql, this.Name);
                    AddTextParameter(command, "@CreditBillID", creditBillID);
                    AddTextParameter(command, "@FeePostID", feePostID);
                    AddTextParameter(command, "@DateCreated", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command, "@DateModified", ConvertToSqlDateTime(dateTime));
                    AddTextParameter(command, "@UserCreated", loggedInUser.UserName);
                    AddTextParameter(command, "@UserModified", loggedInUser.UserName);
                    cnn.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        result = reader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // fixa tillbaka log listan
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // The result is the existing or new CreditFeePost ID, or an empty string after a
            // SqlException in either step.
            return result;
        }

        // denna fungerar men den är inte optimerad och kan ge fel ID i vissa fall.
        // hämta från med ident
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // Reads column from the row whose ID column equals IDENT_CURRENT(table), the last
            // identity value generated for that table, optionally only if that row is active.
            // Returns "0" when no row matches, for example when that newest row was deleted, or is
            // inactive while searchOnlyActive is true. Returns an empty string after a
            // SqlException.
            bool ActiveOnly = true;

            string sql;
            string result;
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection cnn;

            string searchActiveOnly = "";
            if (searchOnlyActive == ActiveOnly)
            {
                searchActiveOnly = " AND Active = 'True'";
            }

            SqlConnection objConn = new System.Data.SqlClient.SqlConnection();

            cnn = ConnectToDatabase(databaseConnection2);

            result = "";
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;

                sql = "";
                // table, column and ID are joined into the SQL text as identifiers, not
                // parameters, and the active filter joins with AND because WHERE is already
                // present. For example, CreditBill, BillNumber, CreditBillID and true give SELECT
                // BillNumber FROM CreditBill  WHERE CreditBillID = IDENT_CURRENT('CreditBill')
                // AND Active = 'True'.
                sql = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchActiveOnly + "";

                command.CommandText = String.Format(sql, this.Name);

                cnn.Open();

                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Reading in a loop keeps the value of the last row if several rows share the
                    // ID.
                    while (reader.Read())
                    {
                        result = reader[column].ToString();
                    }
                }
                else
                {
                    result = "0";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }
            // A NULL in column reads as an empty string, and that is also turned into "0".
            if (String.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }

        // denna fungerar också men har fört till landet för att dubbla IDn uppkommer
        // just nu används istället MAX(siffran)
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // Returns the largest value of column in table as text, taken across all rows or only
            // active ones. An empty table gives "0", because MAX yields NULL and its text is
            // empty. A SqlException gives an empty string, which CreateCreditBill treats as a
            // failure.
            bool ActiveOnly = true;

            string sql;
            string result;
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection cnn;

            string searchActiveOnly = "";
            if (searchOnlyActive == ActiveOnly)
            {
                // Here the active filter starts the WHERE clause because the query has none of its
                // own. For example, CreditBill, BillNumber and false give SELECT  MAX (BillNumber)
                // as MaxValue FROM CreditBill.
                searchActiveOnly = " WHERE Active = 'True'";
            }

            SqlConnection objConn = new System.Data.SqlClient.SqlConnection();

            cnn = ConnectToDatabase(databaseConnection2);

            result = "";
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;

                sql = "";
                sql = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchActiveOnly + "";

                command.CommandText = String.Format(sql, this.Name);

                cnn.Open();

                reader = command.ExecuteReader();
                // An aggregate without GROUP BY returns exactly one row, holding NULL when nothing
                // matches, so the value read here can be empty.
                if (reader.HasRows)
                {
                    reader.Read();
                    result = reader["MaxValue"].ToString();
                }
                else
                {
                    result = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            if (String.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// Returns true without reading or writing anything.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
