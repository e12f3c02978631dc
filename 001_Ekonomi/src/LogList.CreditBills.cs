/*
 * Finds or creates credit bills and the credit rows that link service, agreement and fee posts to
 * a credit bill, and grants an admin user full rights on the form. CreateCreditBill reuses an open
 * credit bill for a customer and currency, or numbers a new one from GetLatestValue and copies the
 * customer's billing address into it. The three post creators take a credit bill id as
 * creditBillID and write it into each new post row. Every method gets its connection from
 * ConnectToDatabase and opens and closes it around one command at a time, so the same connection
 * object is reopened for each later step. A SqlException is passed to SqlExceptionError and the
 * method returns an empty string, which callers have to read as failure.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.SqlClient;
using BarcodeLib;


namespace Ekonomi
{
    public partial class LogList : Form
    {
        /// <summary>
        /// Acts only when loggedInUser.Admin is true and leaves other users untouched. It
        /// overwrites each permission listed below, so any narrower rights already set on an admin
        /// account are lost. The new values only take effect in checks that read these flags after
        /// this method has run.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Customers, orders, bills, payments, documents and offers get a search-result cap
                // of 32766; templates, verifications, companies and tickets are not given a cap
                // here.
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

                // Feature switches that sit outside the per-entity read, save and delete rights
                // are all turned on for admins.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        #region -- CreateCreditBill --

        /*****************************************************************
                 * Name:        CreateCreditBill
                 * Arguments:   customerID, currency, billDate, finaliseCreditBill
                 * Returns:     string
        **********************************************************************/
        private string CreateCreditBill(string customerID, string currency,
            DateTime billDate, bool finaliseCreditBill)
        {
            // Stays empty until the lookup or the insert yields an id. An empty string is also
            // what each SqlException path returns.
            string id = "";
            SqlConnection sqlConnection = new SqlConnection();
            // This connection is reused by the lookup, the customer query and the insert. Each
            // step reopens it because the finally block before it closed it.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                //Check if there is an active credit bill
                SqlCommand queryCreditBill = new SqlCommand();
                queryCreditBill.Connection = sqlConnection;
                queryCreditBill.CommandType = CommandType.Text;
                string sqlCommandCreditBill = "";
                // An open credit bill is one that is active and not yet billed, accounted or
                // terminated, for the same currency and customer. If one exists it is reused, so a
                // customer has at most one open bill per currency through this method.
                sqlCommandCreditBill = "SELECT CreditBillID FROM CreditBill " +
                    "WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False' " +
                    " AND Currency = @Currency AND CustomerID = @CustomerID";
                // Null arguments are sent as empty strings, so they match only rows whose column
                // holds an empty string.
                queryCreditBill.Parameters.AddWithValue("@Currency", currency ?? "");
                queryCreditBill.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                // The SQL text has no format placeholders, so string.Format returns it unchanged
                // and this.Name is not inserted anywhere.
                queryCreditBill.CommandText = string.Format(sqlCommandCreditBill, this.Name);
                sqlConnection.Open();
                SqlDataReader QCreditBill = queryCreditBill.ExecuteReader();

                // Only the first matching row is read. If several open bills exist, whichever row
                // the server returns first is used.
                if (QCreditBill.HasRows)
                {
                    //If we found it, we
                    QCreditBill.Read();
                    id = QCreditBill["CreditBillID"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                // The error is reported and an empty id returned, so no new bill is created when
                // the lookup itself fails.
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                // Runs on both the found and not-found paths, so the connection is closed before
                // the creation steps reopen it.
                sqlConnection.Close();
            }

            //If we did not find an active credit bill, create a new one
            if (string.IsNullOrEmpty(id))
            {
                //BillNumber
                DateTime billCreated = DateTime.Now;

                //A new credit bill number algorithm to avoid 'Primary Key Violation' errors
                string billNumber = Convert.ToString(Convert.ToInt32(GetLatestValue(
                    "CreditBill", "BillNumber", "CreditBillID", false)) + increamentCreditBillNumber);
                // The new number is the highest BillNumber over all credit bills, active or not,
                // plus increamentCreditBillNumber, raised to minimumCreditBillNumber when lower.
                // With an increment of 1, a highest number of 1041 gives 1042. On an empty table
                // GetLatestValue returns "0", so the first number is the increment itself, or the
                // minimum if that is larger.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                    billNumber = minimumCreditBillNumber.ToString();



                // Customer Information

                string customerBillName = ""; ;
                string customerBillAddress1 = ""; ;
                string customerBillAddress2 = ""; ;
                string customerBillZipCode = ""; ;
                string customerBillCity = ""; ;
                string customerBillCountry = "";

                // Billing name and address are copied from the Customer row into the new credit
                // bill row. If no customer matches, the six fields stay empty strings and the bill
                // is still created.
                try
                {
                    SqlCommand queryCustomerInfo = new SqlCommand();
                    queryCustomerInfo.Connection = sqlConnection;
                    queryCustomerInfo.CommandType = CommandType.Text;
                    string sqlCommandCustomerInfo = "";
                    sqlCommandCustomerInfo = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer " +
                                               "Where CustomerID = @CustomerID";
                    queryCustomerInfo.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    queryCustomerInfo.CommandText = string.Format(sqlCommandCustomerInfo, this.Name);
                    // Reopening is needed because the finally block of the lookup closed this same
                    // connection.
                    sqlConnection.Open();
                    SqlDataReader QCustomerInfo = queryCustomerInfo.ExecuteReader();

                    if (QCustomerInfo.HasRows)
                    {
                        //If we found it, we
                        QCustomerInfo.Read();
                        // ToString turns a NULL column into an empty string, so missing address
                        // parts are stored as empty text rather than NULL.
                        customerBillName = QCustomerInfo["BillName"].ToString();
                        customerBillAddress1 = QCustomerInfo["BillAddress1"].ToString();
                        customerBillAddress2 = QCustomerInfo["BillAddress2"].ToString();
                        customerBillZipCode = QCustomerInfo["BillZipCode"].ToString();
                        customerBillCity = QCustomerInfo["BillCity"].ToString();
                        customerBillCountry = QCustomerInfo["BillCountry"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    // Returns before any insert, so a failed customer query creates no credit bill
                    // and writes no log entry.
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                try
                {
                    //Query: Create new credit bill + retrieve id
                    SqlCommand queryCreateCreditBill = new SqlCommand();
                    queryCreateCreditBill.Connection = sqlConnection;
                    queryCreateCreditBill.CommandType = CommandType.Text;
                    string sqlCommandCreateCreditBill = "";
                    // Active is fixed to 'True', and Accounted, SuspectedLoss, ActualLoss and
                    // Terminated to 'False'. Unless Billed is set, the new row therefore matches
                    // the open-bill lookup on the next call for this customer and currency. The
                    // trailing select @@identity reads back the last identity value generated in
                    // this session as IdentityNo1.
                    sqlCommandCreateCreditBill =
                        "INSERT INTO [CreditBill] " +
                        "([Active],[BillNumber],[CustomerID],[BillDate],[Billed]," +
                        "[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2]," +
                        "[BillZipCode],[BillCity],[BillCountry]," +
                        "[SuspectedLoss],[ActualLoss],[Terminated]," +
                        "[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                        " VALUES(" +
                        "'True', @BillNumber, @CustomerID, @BillDate, " +
                        "@Billed, " +
                        "@Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, " +
                        "@BillZipCode, @BillCity, @BillCountry, " +
                        "'False', 'False', 'False', " +
                        "@DateCreated, @DateModified, " +
                        "@UserCreated, @UserModified); select @@identity as IdentityNo1";
                    // billNumber is the string computed above, already raised to the minimum when
                    // needed.
                    queryCreateCreditBill.Parameters.AddWithValue("@BillNumber", billNumber);
                    queryCreateCreditBill.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // BillDate goes through ConvertToSqlDate, while both audit stamps go through
                    // ConvertToSqlDateTime of the single billCreated value. DateCreated and
                    // DateModified therefore start equal.
                    queryCreateCreditBill.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString gives "True" or "False", the same text the queries compare
                    // their flags against. A finalised bill is created already billed, so the
                    // open-bill lookup will not return it afterwards.
                    queryCreateCreditBill.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    queryCreateCreditBill.Parameters.AddWithValue("@Currency", currency ?? "");
                    queryCreateCreditBill.Parameters.AddWithValue("@BillName", customerBillName);
                    queryCreateCreditBill.Parameters.AddWithValue("@BillAddress1", customerBillAddress1);
                    queryCreateCreditBill.Parameters.AddWithValue("@BillAddress2", customerBillAddress2);
                    queryCreateCreditBill.Parameters.AddWithValue("@BillZipCode", customerBillZipCode);
                    queryCreateCreditBill.Parameters.AddWithValue("@BillCity", customerBillCity);
                    queryCreateCreditBill.Parameters.AddWithValue("@BillCountry", customerBillCountry);
                    queryCreateCreditBill.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(billCreated));
                    queryCreateCreditBill.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(billCreated));
                    // A null user name is stored as an empty string in both the created and
                    // modified columns.
                    queryCreateCreditBill.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    queryCreateCreditBill.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");


                    queryCreateCreditBill.CommandText = string.Format(sqlCommandCreateCreditBill, this.Name);
                    sqlConnection.Open();
                    // The INSERT produces no result set, so the reader's first result is the
                    // identity SELECT.
                    SqlDataReader CreateCreditBillQuery = queryCreateCreditBill.ExecuteReader();
                    if (CreateCreditBillQuery.HasRows)
                    {
                        CreateCreditBillQuery.Read();
                        id = CreateCreditBillQuery["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    // On failure the id is dropped and the method returns before the log entry is
                    // written.
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                //Logfiles
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", id);
            }

            // Returns the existing open bill's id, the new bill's identity, or an empty string
            // after an SQL error. The Insert log entry above is written only on the creation path.
            return id;
        }

        /*****************************************************************
                 * Name:        CreateCreditBill
                 * Arguments:   customerID, currency, billDate
                 * Returns:     string
        **********************************************************************/
        private string CreateCreditBill(string customerID, string currency,
            DateTime billDate)
        {
            // This overload never finalises, so the bill is created unbilled and stays findable as
            // an open bill.
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /*****************************************************************
                 * Name:        CreateCreditBill
                 * Arguments:   customerID, currency
                 * Returns:     string
        **********************************************************************/
        private string CreateCreditBill(string customerID, string currency)
        {
            // DateTime.Now, time of day included, becomes the bill date passed to the
            // four-argument overload.
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        #endregion

        #region -- CreateCreditServicePost --


        /// <summary>
        /// Returns the id of an active CreditServicePost for servicePostID, creating one under
        /// creditBillID when none exists. The lookup matches a post on any active, non-terminated
        /// credit bill, not only on creditBillID. A service post already on another open credit
        /// bill therefore returns that existing post's id, and nothing new is added to
        /// creditBillID. Returns an empty string after an SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string id = "";
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                //Check if there is an active credit service post for this service post
                SqlCommand queryPost = new SqlCommand();
                queryPost.Connection = sqlConnection;
                queryPost.CommandType = CommandType.Text;
                string sqlCommandPost = "";
                // The join through CreditBill skips posts whose credit bill is inactive or
                // terminated, so such a post does not stop a new one being created. Billed and
                // Accounted are not checked, so a post on a billed but still active, unterminated
                // bill is found and reused.
                sqlCommandPost = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill " +
                    "WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID " +
                    "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' " +
                    "AND CreditBill.Terminated = 'False'";
                // A null servicePostID is sent as an empty string.
                queryPost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                queryPost.CommandText = string.Format(sqlCommandPost, this.Name);
                sqlConnection.Open();
                SqlDataReader QPost = queryPost.ExecuteReader();

                // Only the first matching post is read when more than one exists.
                if (QPost.HasRows)
                {
                    //If we found it, we
                    QPost.Read();
                    id = QPost["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // A failed lookup returns before the insert, so an error never leads to a second
                // post.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            //If we did not find an active credit service post, create a new one
            if (string.IsNullOrEmpty(id))
            {
                DateTime created = DateTime.Now;
                try
                {
                    //Query: Create new credit service post + retrieve id
                    SqlCommand queryCreatePost = new SqlCommand();
                    queryCreatePost.Connection = sqlConnection;
                    queryCreatePost.CommandType = CommandType.Text;
                    string sqlCommandCreatePost = "";
                    // The new post is active and not terminated, so the lookup above finds it on
                    // the next call for the same service post. The select @@identity after the
                    // insert reads back its id as IdentityNo2.
                    sqlCommandCreatePost =
                        "INSERT INTO [CreditServicePost] " +
                        "([Active],[CreditBillID],[ServicePostID],[Terminated]," +
                        "[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                        " VALUES(" +
                        "'True', @CreditBillID, @ServicePostID, 'False', " +
                        "@DateCreated, @DateModified, " +
                        "@UserCreated, @UserModified); select @@identity as IdentityNo2";
                    // creditBillID is written as given; nothing here confirms that this credit
                    // bill exists or is open.
                    queryCreatePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    queryCreatePost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    queryCreatePost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(created));
                    queryCreatePost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(created));
                    queryCreatePost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    queryCreatePost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");


                    queryCreatePost.CommandText = string.Format(sqlCommandCreatePost, this.Name);
                    sqlConnection.Open();
                    // As in CreateCreditBill, the INSERT yields no result set, so the reader
                    // starts on the identity SELECT.
                    SqlDataReader CreateCreditServicePostQuery = queryCreatePost.ExecuteReader();
                    if (CreateCreditServicePostQuery.HasRows)
                    {
                        CreateCreditServicePostQuery.Read();
                        id = CreateCreditServicePostQuery["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                //Logfiles
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Returns the existing or new post id, or an empty string after an SQL error. When a
            // post was added, the log entry above records an Update on the parent CreditBill under
            // creditBillID rather than an insert on CreditServicePost.
            return id;
        }


        #endregion

        #region -- CreateCreditAgreementPost --


        /// <summary>
        /// Follows the same find-or-create steps as CreateCreditServicePost, keyed on
        /// agreementPostID and the CreditAgreementPost table. An agreement post already on any
        /// open, non-terminated credit bill returns that existing id, even when it belongs to a
        /// different credit bill than creditBillID. Returns an empty string after an SQL error.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string id = "";
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                //Check if there is an active credit agreement post for this agreement post
                SqlCommand queryAgreementPost = new SqlCommand();
                queryAgreementPost.Connection = sqlConnection;
                queryAgreementPost.CommandType = CommandType.Text;
                string sqlCommandAgreementPost = "";
                // Matches only active agreement posts whose credit bill is active and not
                // terminated; the bill's Billed and Accounted flags are not checked.
                sqlCommandAgreementPost = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill " +
                    "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID " +
                    "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' " +
                    "AND CreditBill.Terminated = 'False'";
                // A null agreementPostID is sent as an empty string.
                queryAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                queryAgreementPost.CommandText = string.Format(sqlCommandAgreementPost, this.Name);
                sqlConnection.Open();
                SqlDataReader QAgreementPost = queryAgreementPost.ExecuteReader();

                if (QAgreementPost.HasRows)
                {
                    //If we found it, we
                    QAgreementPost.Read();
                    id = QAgreementPost["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // Returns before the insert, so a failed lookup adds no post.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            //If we did not find an active credit agreement post, create a new one
            if (string.IsNullOrEmpty(id))
            {
                DateTime created = DateTime.Now;
                try
                {
                    //Query: Create new credit agreement post + retrieve id
                    SqlCommand queryCreateAgreementPost = new SqlCommand();
                    queryCreateAgreementPost.Connection = sqlConnection;
                    queryCreateAgreementPost.CommandType = CommandType.Text;
                    string sqlCommandCreateAgreementPost = "";
                    // Inserts an active, non-terminated post, so later lookups for this agreement
                    // post find it, and reads its identity back as IdentityNo3.
                    sqlCommandCreateAgreementPost =
                        "INSERT INTO [CreditAgreementPost] " +
                        "([Active],[CreditBillID],[AgreementPostID],[Terminated]," +
                        "[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                        " VALUES(" +
                        "'True', @CreditBillID, @AgreementPostID, 'False', " +
                        "@DateCreated, @DateModified, " +
                        "@UserCreated, @UserModified); select @@identity as IdentityNo3";
                    // creditBillID and agreementPostID are stored as given, with nulls sent as
                    // empty strings.
                    queryCreateAgreementPost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    queryCreateAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    queryCreateAgreementPost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(created));
                    queryCreateAgreementPost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(created));
                    queryCreateAgreementPost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    queryCreateAgreementPost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");


                    queryCreateAgreementPost.CommandText = string.Format(sqlCommandCreateAgreementPost, this.Name);
                    sqlConnection.Open();
                    // The identity SELECT is the reader's first result because the INSERT returns
                    // no rows.
                    SqlDataReader CreateCreditAgreementPostQuery = queryCreateAgreementPost.ExecuteReader();
                    if (CreateCreditAgreementPostQuery.HasRows)
                    {
                        CreateCreditAgreementPostQuery.Read();
                        id = CreateCreditAgreementPostQuery["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                //Logfiles
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Returns the found or new post id. A new post is logged as an Update on the parent
            // CreditBill, not as an insert on CreditAgreementPost.
            return id;
        }


        #endregion

        #region -- CreateCreditFeePost --


        /// <summary>
        /// Follows the same find-or-create steps as the other post creators, keyed on feePostID and
        /// the CreditFeePost table. A fee post already on any open, non-terminated credit bill
        /// returns that existing id, whichever credit bill it belongs to. Returns an empty string
        /// after an SQL error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string id = "";
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                //Check if there is an active credit fee post for this fee post
                SqlCommand queryFeePost = new SqlCommand();
                queryFeePost.Connection = sqlConnection;
                queryFeePost.CommandType = CommandType.Text;
                string sqlCommandFeePost = "";
                // Matches only active fee posts whose credit bill is active and not terminated;
                // Billed and Accounted are not part of the condition.
                sqlCommandFeePost = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill " +
                    "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID " +
                    "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' " +
                    "AND CreditBill.Terminated = 'False'";
                // A null feePostID is sent as an empty string.
                queryFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                queryFeePost.CommandText = string.Format(sqlCommandFeePost, this.Name);
                sqlConnection.Open();
                SqlDataReader QFeePost = queryFeePost.ExecuteReader();

                if (QFeePost.HasRows)
                {
                    //If we found it, we
                    QFeePost.Read();
                    id = QFeePost["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // Returns before the insert, so a failed lookup adds no post.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            //If we did not find an active credit fee post, create a new one
            if (string.IsNullOrEmpty(id))
            {
                DateTime created = DateTime.Now;
                try
                {
                    //Query: Create new credit fee post + retrieve id
                    SqlCommand queryCreateFeePost = new SqlCommand();
                    queryCreateFeePost.Connection = sqlConnection;
                    queryCreateFeePost.CommandType = CommandType.Text;
                    string sqlCommandCreateFeePost = "";
                    // Inserts an active, non-terminated post, so later lookups for this fee post
                    // find it, and reads its identity back as IdentityNo4.
                    sqlCommandCreateFeePost =
                        "INSERT INTO [CreditFeePost] " +
                        "([Active],[CreditBillID],[FeePostID],[Terminated]," +
                        "[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                        " VALUES(" +
                        "'True', @CreditBillID, @FeePostID, 'False', " +
                        "@DateCreated, @DateModified, " +
                        "@UserCreated, @UserModified); select @@identity as IdentityNo4";
                    // creditBillID and feePostID are stored as given, with nulls sent as empty
                    // strings.
                    queryCreateFeePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    queryCreateFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    queryCreateFeePost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(created));
                    queryCreateFeePost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(created));
                    queryCreateFeePost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    queryCreateFeePost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");


                    queryCreateFeePost.CommandText = string.Format(sqlCommandCreateFeePost, this.Name);
                    sqlConnection.Open();
                    // The identity SELECT is the reader's first result because the INSERT returns
                    // no rows.
                    SqlDataReader CreateCreditFeePostQuery = queryCreateFeePost.ExecuteReader();
                    if (CreateCreditFeePostQuery.HasRows)
                    {
                        CreateCreditFeePostQuery.Read();
                        id = CreateCreditFeePostQuery["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                //Logfiles
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Returns the found or new post id. A new post is logged as an Update on the parent
            // CreditBill, not as an insert on CreditFeePost.
            return id;
        }


        #endregion

        #region -- GetLatestValue --

        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table. When searchOnlyActive is set, that row must also be
        /// active. It returns "0" when no such row exists, for example when the latest row was
        /// deleted or is inactive, and also when the value is NULL. It returns an empty string
        /// after an SQL error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column,
            string ID, bool searchOnlyActive)
        {
            string usedToBePreviousIdentityValue = "";
            string sqlWhere = "";
            if (searchOnlyActive == true)
            {
                // Begins with AND because it extends the IDENT_CURRENT condition.
                sqlWhere = " AND Active = 'True'";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand queryCommand = new SqlCommand();
                queryCommand.Connection = sqlConnection;
                queryCommand.CommandType = CommandType.Text;
                string sqlCommand = "";
                // table, column and ID are table and column names placed straight into the SQL
                // text, since identifiers cannot be sent as SQL parameters.
                sqlCommand = "SELECT  " + column + " FROM " + table + "  WHERE " +
                    ID + " = IDENT_CURRENT('" + table + "') " + sqlWhere;
                queryCommand.CommandText = string.Format(sqlCommand, this.Name);
                sqlConnection.Open();
                SqlDataReader query = queryCommand.ExecuteReader();
                if (query.HasRows)
                {
                    // The loop keeps the value of the last row read if several rows share the
                    // identity value.
                    while (query.Read())
                    {
                        usedToBePreviousIdentityValue = query[column].ToString();
                    }
                }
                else
                {
                    // No matching row yields "0" directly.
                    usedToBePreviousIdentityValue = "0";
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // A NULL column reads as an empty string through ToString and is also turned into "0".
            if (string.IsNullOrEmpty(usedToBePreviousIdentityValue))
                usedToBePreviousIdentityValue = "0";

            return usedToBePreviousIdentityValue;
        }

        /// <summary>
        /// Returns the largest value of column in table as a string, over active rows only when
        /// searchOnlyActive is set. CreateCreditBill uses this to find the highest credit bill
        /// number so far.
        /// </summary>
        private string GetLatestValue(string table, string column,
            string ID, bool searchOnlyActive)
        {
            string usedToBePreviousIdentityValue = "";
            string sqlWhere = "";
            if (searchOnlyActive == true)
            {
                // Begins with WHERE because it is the only condition in this query.
                sqlWhere = " WHERE Active = 'True'";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand queryCommand = new SqlCommand();
                queryCommand.Connection = sqlConnection;
                queryCommand.CommandType = CommandType.Text;
                string sqlCommand = "";
                // MAX over an empty table, or over rows that are all NULL, still returns one row
                // holding NULL. HasRows is then true, and the value read is empty.
                sqlCommand = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + sqlWhere;
                queryCommand.CommandText = string.Format(sqlCommand, this.Name);
                sqlConnection.Open();
                SqlDataReader query = queryCommand.ExecuteReader();
                if (query.HasRows)
                {
                    query.Read();
                    // With stored values 1001 and 1005 this reads "1005". A NULL MaxValue becomes
                    // an empty string through DBNull.ToString and is replaced by "0" below.
                    usedToBePreviousIdentityValue = query["MaxValue"].ToString();
                }
                else
                {
                    usedToBePreviousIdentityValue = "";
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // An SQL error returns an empty string rather than "0", so the fallback below is
                // skipped on this path.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // Gives CreateCreditBill "0" for an empty table, so its Convert.ToInt32 gets a number
            // to add the increment to.
            if (string.IsNullOrEmpty(usedToBePreviousIdentityValue))
                usedToBePreviousIdentityValue = "0";

            return usedToBePreviousIdentityValue;
        }

        #endregion

        /*****************************************************************
         * Name:        UpdateLastBills
         * Arguments:   None
         * Returns:     bool 
         **********************************************************************/
        private bool UpdateLastBills()
        {
            // Does no work and always reports success by returning true.
            return true;
        }
    }
}
