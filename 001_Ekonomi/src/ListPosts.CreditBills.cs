/*
 * Creates or reuses credit bills and the link rows that tie service, agreement and fee posts to
 * them, and widens the logged-in user's rights when that user is an admin. CreateCreditBill first
 * looks for an open credit bill for a customer and currency and returns its ID. Only when none
 * exists does it take the highest bill number through GetLatestValue, copy the customer's billing
 * address and insert a new bill. The three Create...Post methods follow the same look-then-insert
 * pattern, each on one connection from ConnectToDatabase that is closed after every command so it
 * can be reopened for the next. Each lookup-and-insert method passes a SqlException to
 * SqlExceptionError and returns an empty string, and each successful insert is followed by a call
 * to InsertLogEntry.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Net.Mail;

using System.Data.SqlClient;
using Microsoft.Win32;


namespace Ekonomi
{
    public partial class ListPosts : Form
    {
        /// <summary>
        /// Gives an admin full access on every record type, the same large search limit on each
        /// type that has a limit field, and every feature flag, by overwriting the in-memory
        /// loggedInUser object. Users whose Admin flag is not true keep the rights they were loaded
        /// with. Rights checks that read loggedInUser before this call see the unwidened values.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            //This copy *should* not effect users without Admin=Yes as it is not written to database
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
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

                // Feature switches outside the per-type rights are plain booleans, and admins get
                // all of them.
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
        /// Returns the ID of an open credit bill for the customer and currency, and creates one
        /// only if none exists. An existing bill is returned as it is, so billDate and
        /// finaliseCreditBill take effect only for a new bill. Returns an empty string when any
        /// query fails, when no bill number can be read, or when the insert returns no identity
        /// row.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {

            // Stays empty until a bill is found or inserted; an empty value is what selects the
            // create path below.
            string creditBillID = "";
            string emptyString = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            // The same connection object is opened and closed around each of up to three commands
            // below. The finally blocks must close it, because opening a connection that is
            // already open throws.
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand advCommand = new SqlCommand();
                SqlDataReader advCommandReader;
                advCommand.Connection = sqlConnection1;
                advCommand.CommandType = CommandType.Text;

                string collectSigns = "";
                // An open bill is active and not billed, accounted or terminated. A bill that has
                // been billed or accounted is never reused, so credits added later go onto a fresh
                // bill.
                collectSigns = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'"
                    + " AND Currency = @Currency"
                    + " AND CustomerID = @CustomerID";
                // Null arguments are sent as empty strings, since a parameter whose value is null
                // counts as not supplied and makes the command fail.
                advCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                advCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                // The query text holds no format placeholders, so string.Format returns it
                // unchanged and Name is not inserted; the same holds for every query in this file.
                advCommand.CommandText = string.Format(collectSigns, Name);
                sqlConnection1.Open();
                advCommandReader = advCommand.ExecuteReader();
                if (advCommandReader.HasRows)
                {
                    // The query has no ORDER BY, so if several open bills match, the database
                    // decides which row comes first, and only that one is used.
                    advCommandReader.Read();
                    creditBillID = advCommandReader["CreditBillID"].ToString();
                }

            }
            catch (SqlException sqlException)
            {
                // The finally block still closes the connection after this early return.
                SqlExceptionError(sqlException);
                return emptyString;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Reached with an empty ID only when the lookup ran without error and found no open
            // bill.
            if (creditBillID.ToString() == "")
            {
                DateTime dateNow = DateTime.Now;

                // GetLatestValue returns "0" for an empty table and "" only after a database
                // error, so an empty result here stops creation instead of starting the numbering
                // over.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is the highest existing number plus the increment, raised to the
                // minimum if it is lower. For example, with a highest number of 1005 and an
                // increment of 1 the result is 1006; if the minimum were 2000, 2000 would be used
                // instead. A non-numeric latest value makes Convert.ToInt32 throw a
                // FormatException, which the SqlException handlers in this method do not catch.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                if ((Convert.ToInt32(billNumber)) < minimumCreditBillNumber) { billNumber = minimumCreditBillNumber.ToString(); }
                // The billing address fields stay empty when no customer row is found, and the
                // bill is still created with those blanks.
                string billName = "";
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";

                try
                {
                    SqlCommand cmd8 = new SqlCommand();
                    SqlDataReader cmd8Reader;
                    cmd8.Connection = sqlConnection1;
                    cmd8.CommandType = CommandType.Text;
                    string getCustomerInformation = "";

                    // The customer's current billing address is copied into the bill's own columns
                    // as a snapshot taken when the bill is created.
                    getCustomerInformation = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    cmd8.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cmd8.CommandText = string.Format(getCustomerInformation, Name);
                    sqlConnection1.Open();
                    cmd8Reader = cmd8.ExecuteReader();
                    if (cmd8Reader.HasRows)
                    {
                        cmd8Reader.Read();
                        billName = cmd8Reader["BillName"].ToString();
                        billAddress1 = cmd8Reader["BillAddress1"].ToString();
                        billAddress2 = cmd8Reader["BillAddress2"].ToString();
                        billZipCode = cmd8Reader["BillZipCode"].ToString();
                        billCity = cmd8Reader["BillCity"].ToString();
                        billCountry = cmd8Reader["BillCountry"].ToString();
                    }

                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return emptyString;
                }
                finally
                {
                    sqlConnection1.Close();
                }


                try
                {
                    SqlCommand cmd2 = new SqlCommand();
                    SqlDataReader cmd2Reader;
                    cmd2.Connection = sqlConnection1;
                    cmd2.CommandType = CommandType.Text;
                    string insertValues = "";

                    // Active is written as true, and Accounted, SuspectedLoss, ActualLoss and
                    // Terminated as false. The new bill therefore matches the open-bill lookup
                    // above unless finaliseCreditBill marks it as billed. The trailing select
                    // returns @@identity, the last identity value created in this connection's
                    // session, as the new CreditBillID.
                    insertValues = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],"
                        + "[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],"
                        + "[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', "
                        + "'', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, "
                        + "'False', 'False', 'False', "
                        + "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    cmd2.Parameters.AddWithValue("@BillNumber", billNumber);
                    cmd2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cmd2.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
                    // Stored as the text True or False from bool.ToString.
                    cmd2.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    cmd2.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmd2.Parameters.AddWithValue("@BillName", billName);
                    cmd2.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    cmd2.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    cmd2.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    cmd2.Parameters.AddWithValue("@BillCity", billCity);
                    cmd2.Parameters.AddWithValue("@BillCountry", billCountry);
                    // The created and modified stamps share one timestamp, taken before the
                    // customer lookup.
                    cmd2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd2.CommandText = string.Format(insertValues, Name);
                    sqlConnection1.Open();
                    cmd2Reader = cmd2.ExecuteReader();
                    if (cmd2Reader.HasRows)
                    {
                        cmd2Reader.Read();
                        // If the batch returns no row, creditBillID stays empty, and it is logged
                        // and returned as an empty string.
                        creditBillID = cmd2Reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return emptyString;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Logged as an insert on CreditBill only when a new bill was created; reusing an
                // existing bill writes no log entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }

            return creditBillID;
        }

        /// <summary>
        /// Creates or reuses an open credit bill for the given date, without marking a new bill as
        /// billed.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            bool finaliseCreditBill = false;
            string creditBillID = CreateCreditBill(customerID, currency, billDate, finaliseCreditBill);
            return creditBillID;
        }

        /// <summary>
        /// Same as the overload above, but dates a new bill with the current local time.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            bool finaliseCreditBill = false;
            string creditBillID = CreateCreditBill(customerID, currency, billDate, finaliseCreditBill);
            return creditBillID;
        }

        /// <summary>
        /// Returns the ID of the CreditServicePost row that links the service post to a credit
        /// bill. A new link on creditBillID is inserted only if the service post is not linked yet.
        /// The existence check covers every active, non-terminated credit bill and not only
        /// creditBillID. So a service post already credited on another such bill returns that
        /// link's ID, and nothing is added to creditBillID. Returns an empty string on a database
        /// error.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID = "";
            string emptyString = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd1 = new SqlCommand();
                SqlDataReader cmdReader1;
                cmd1.Connection = sqlConnection1;
                cmd1.CommandType = CommandType.Text;
                string checkIfCreditServicePostExists = "";

                // The join on CreditBillID skips links on inactive or terminated bills, so a
                // service post whose earlier credit bill was terminated can be linked again.
                checkIfCreditServicePostExists = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, "
                + "CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID"
                + " AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd1.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                cmd1.CommandText = string.Format(checkIfCreditServicePostExists, Name);
                sqlConnection1.Open();
                cmdReader1 = cmd1.ExecuteReader();
                if (cmdReader1.HasRows)
                {
                    cmdReader1.Read();
                    creditServicePostID = cmdReader1["CreditServicePostID"].ToString();
                }


            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return emptyString;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Only a missing link leads to an insert; an existing link is returned without a log
            // entry.
            if (creditServicePostID.ToString() == "")
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    SqlCommand cmd10 = new SqlCommand();
                    SqlDataReader cmdReader10;
                    cmd10.Connection = sqlConnection1;
                    cmd10.CommandType = CommandType.Text;
                    string insertValues10 = "";

                    // The link is written as active and not terminated, so later calls for the
                    // same service post find it and do not insert a duplicate.
                    insertValues10 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],"
                        + "[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @CreditBillID, @ServicePostID, 'False', "
                        + "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    cmd10.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd10.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    cmd10.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd10.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd10.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd10.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd10.CommandText = string.Format(insertValues10, Name);
                    sqlConnection1.Open();
                    cmdReader10 = cmd10.ExecuteReader();
                    if (cmdReader10.HasRows)
                    {
                        cmdReader10.Read();
                        // IdentityNo2 is only the column alias of the returned identity; each
                        // insert in this file reads its own alias.
                        creditServicePostID = cmdReader10["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return emptyString;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Adding a link is logged as an update of the credit bill, under the credit bill's
                // ID, not as an insert on the link table.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }

            return creditServicePostID;
        }

        /// <summary>
        /// Uses the same look-then-insert pattern as CreateCreditServicePost, for agreement posts
        /// in CreditAgreementPost. An agreement post already linked to any active, non-terminated
        /// credit bill returns the existing link's ID. Otherwise a new link on creditBillID is
        /// inserted and its identity returned, or an empty string on a database error.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID = "";
            string emptyString = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd1 = new SqlCommand();
                SqlDataReader cmdReader1;
                cmd1.Connection = sqlConnection1;
                cmd1.CommandType = CommandType.Text;
                string checkIfCreditAgreementPostExists = "";

                // Links on inactive or terminated credit bills are ignored, so such an agreement
                // post can be credited again.
                checkIfCreditAgreementPostExists = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, "
                + "CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID"
                + " AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd1.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                cmd1.CommandText = string.Format(checkIfCreditAgreementPostExists, Name);
                sqlConnection1.Open();
                cmdReader1 = cmd1.ExecuteReader();
                if (cmdReader1.HasRows)
                {
                    cmdReader1.Read();
                    creditAgreementPostID = cmdReader1["CreditAgreementPostID"].ToString();
                }


            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return emptyString;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // An insert happens only when the lookup succeeded and found no link.
            if (creditAgreementPostID.ToString() == "")
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    SqlCommand cmd10 = new SqlCommand();
                    SqlDataReader cmdReader10;
                    cmd10.Connection = sqlConnection1;
                    cmd10.CommandType = CommandType.Text;
                    string insertValues10 = "";

                    insertValues10 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],"
                        + "[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @CreditBillID, @AgreementPostID, 'False', "
                        + "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    cmd10.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd10.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    cmd10.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd10.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd10.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd10.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd10.CommandText = string.Format(insertValues10, Name);
                    sqlConnection1.Open();
                    cmdReader10 = cmd10.ExecuteReader();
                    if (cmdReader10.HasRows)
                    {
                        cmdReader10.Read();
                        creditAgreementPostID = cmdReader10["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return emptyString;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Logged as an update of the credit bill, like the service-post link.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }

            return creditAgreementPostID;
        }

        /// <summary>
        /// Uses the same look-then-insert pattern for fee posts in CreditFeePost. A fee post
        /// already linked to any active, non-terminated credit bill returns that link's ID.
        /// Otherwise a link on creditBillID is inserted and its identity returned, or an empty
        /// string on a database error.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID = "";
            string emptyString = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd1 = new SqlCommand();
                SqlDataReader cmdReader1;
                cmd1.Connection = sqlConnection1;
                cmd1.CommandType = CommandType.Text;
                string checkIfCreditFeePostExists = "";

                // Links on inactive or terminated credit bills do not count, so such a fee post
                // can be credited again.
                checkIfCreditFeePostExists = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, "
                + "CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID"
                + " AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd1.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                cmd1.CommandText = string.Format(checkIfCreditFeePostExists, Name);
                sqlConnection1.Open();
                cmdReader1 = cmd1.ExecuteReader();
                if (cmdReader1.HasRows)
                {
                    cmdReader1.Read();
                    creditFeePostID = cmdReader1["CreditFeePostID"].ToString();
                }


            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return emptyString;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // An insert happens only when the lookup succeeded and found no existing link.
            if (creditFeePostID.ToString() == "")
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    SqlCommand cmd10 = new SqlCommand();
                    SqlDataReader cmdReader10;
                    cmd10.Connection = sqlConnection1;
                    cmd10.CommandType = CommandType.Text;
                    string insertValues10 = "";

                    insertValues10 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],"
                        + "[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @CreditBillID, @FeePostID, 'False', "
                        + "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    cmd10.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd10.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    cmd10.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd10.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow) ?? "");
                    cmd10.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd10.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd10.CommandText = string.Format(insertValues10, Name);
                    sqlConnection1.Open();
                    cmdReader10 = cmd10.ExecuteReader();
                    if (cmdReader10.HasRows)
                    {
                        cmdReader10.Read();
                        creditFeePostID = cmdReader10["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return emptyString;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Logged as an update of the credit bill, under creditBillID.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }

            return creditFeePostID;
        }



        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT for the table, which is
        /// the last identity value generated for that table in any session. When searchOnlyActive
        /// is true, that row must also be active. Returns "0" when no row matches or the value is
        /// empty, and an empty string on a database error. The table, column and ID names are
        /// joined straight into the SQL text, so they must be valid column and table names.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {

            string filterSearch = "";
            if (searchOnlyActive == true)
            {
                // Starts with AND because it extends the WHERE clause built below.
                filterSearch = " AND Active = 'True'";
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            string latestValue = "";

            try
            {
                SqlCommand advCommand = new SqlCommand();
                SqlDataReader advCommandReader;
                advCommand.Connection = sqlConnection1;
                advCommand.CommandType = CommandType.Text;

                string collectSigns = "";
                collectSigns = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + filterSearch + "";

                advCommand.CommandText = string.Format(collectSigns, Name);
                sqlConnection1.Open();
                advCommandReader = advCommand.ExecuteReader();
                if (advCommandReader.HasRows)
                {
                    // Loops over all matching rows, so the value kept is the one read last.
                    while (advCommandReader.Read())
                    {
                        latestValue = advCommandReader[column].ToString();
                    }
                }
                else { latestValue = "0"; }


            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // A NULL column reads as an empty string and is turned into "0" here.
            if (string.IsNullOrEmpty(latestValue)) { latestValue = "0"; }

            return latestValue;
        }

        /// <summary>
        /// Returns the largest value of column in table as a string, optionally counting active
        /// rows only. For example, with values 7, 12 and 9 the result is "12". With no rows, MAX
        /// yields NULL, which reads as an empty string and becomes "0". An empty string is returned
        /// only after a database error, which lets callers tell a failure from an empty table.
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string filterSearch = "";
            if (searchOnlyActive == true)
            {
                // Starts with WHERE because the query below has no other condition.
                filterSearch = " WHERE Active = 'True'";
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            string latestValue = "";

            try
            {
                SqlCommand advCommand = new SqlCommand();
                SqlDataReader advCommandReader;
                advCommand.Connection = sqlConnection1;
                advCommand.CommandType = CommandType.Text;

                string collectSigns = "";
                // MAX without GROUP BY returns exactly one row, even for an empty table or when
                // the filter matches nothing. The table and column names are joined straight into
                // the SQL text.
                collectSigns = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + filterSearch;

                advCommand.CommandText = string.Format(collectSigns, Name);
                sqlConnection1.Open();
                advCommandReader = advCommand.ExecuteReader();
                if (advCommandReader.HasRows)
                {
                    advCommandReader.Read();
                    latestValue = advCommandReader["MaxValue"].ToString();
                }
                else { latestValue = ""; }


            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // An empty string here, unlike "0", tells callers that the query failed.
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Turns the NULL from an empty table into "0". CreateCreditBill then numbers its first
            // bill as zero plus the increment, raised to the minimum if lower.
            if (string.IsNullOrEmpty(latestValue)) { latestValue = "0"; }

            return latestValue;
        }






        bool UpdateLastBills()
        {
            return true;
        }

    }





}
