/*
 * Creates credit invoices and links service, agreement and fee posts to them, and holds the admin
 * rights expansion and the numbering lookup these use. Each Create method first looks for a
 * matching active row and returns its ID as a string, and only inserts a new row, logs it and
 * returns the new identity when none is found. Every step opens the connection from
 * ConnectToDatabase(databaseConnection2) and closes it in a finally block, so one connection
 * object is opened and closed several times in a row. A SqlException is reported through
 * SqlExceptionError and turns the result into "", so callers treat "" as failure. CreateCreditBill
 * takes its next bill number from GetLatestValue.
 */
using System;
using System.Linq.Expressions;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.DirectoryServices;
using BarcodeLib;

namespace Ekonomi
{
    public partial class TicketSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies only when loggedInUser.Admin equals true. It then sets every read, save-new,
        /// save-changes and delete right for customers, templates, orders, bills, payments,
        /// verifications, companies, tickets, documents and offers to UserAccess.Full, and turns on
        /// all the feature flags. A user who is not an admin is left exactly as loaded.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool isUserAdmin = true;
            var user = loggedInUser;
            if (user.Admin == isUserAdmin)
            {
                user.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // short.MaxValue - 1 is 32767 - 1 = 32766. The same cap is used for every entity
                // here that has a search limit: customers, orders, bills, payments, documents and
                // offers.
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
                // These are plain booleans rather than UserAccess levels. Setting them to true
                // enables printing, settings, backup, print templates, mass update, export and
                // email for the admin.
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
        /// Returns the ID of an open credit invoice for this customer and currency, reusing one if
        /// it exists and creating it otherwise. finaliseCreditBill is written only into the Billed
        /// column of a newly created row. An existing open bill is returned as it is, even when
        /// finaliseCreditBill is true. The method returns "" when any SQL step fails or when no
        /// bill number can be obtained.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string creditBillID = "";
            SqlConnection conn = new SqlConnection();
            // The SqlConnection created on the previous line is replaced at once by the one from
            // ConnectToDatabase. The three queries below all reuse this conn.
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                var command3 = new SqlCommand();
                command3.Connection = conn;
                command3.CommandType = CommandType.Text;

                string ourQuery = "";

                // Matches only a draft bill: it must be active, not yet billed, accounted or
                // terminated, and have the same currency and customer. A bill created with
                // finaliseCreditBill true has Billed 'True', so a later call will not pick it up.
                // A null currency or customerID is sent as "".
                ourQuery = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The query text has no format placeholders, so String.Format returns it unchanged
                // and this.Name does not enter the SQL.
                command3.CommandText = String.Format(ourQuery, this.Name);
                command3.Parameters.AddWithValue("@Currency", currency ?? "");
                command3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                conn.Open();

                SqlDataReader reader3 = command3.ExecuteReader();
                // Only the first returned row is read. If several open bills match, the database's
                // row order decides which ID is reused.
                if (reader3.HasRows)
                {
                    reader3.Read();
                    creditBillID = reader3["CreditBillID"].ToString();
                }
            }
            catch (SqlException error3)
            {
                // The error is reported and "" is returned. The finally block still closes the
                // connection before the method exits.
                SqlExceptionError(error3);
                return "";
            }
            finally
            {
                conn.Close();
            }
            


            //Om det inte redan finns en fakturakreditcrediting, så skapas en ny.
            if (string.IsNullOrEmpty(creditBillID))
            {
                string billNumber;
                string billName;
                string billAddress1;
                string billAddress2;
                string billZipCode;
                string billCity;
                string billCountry;
                // This one timestamp is used below for both DateCreated and DateModified, so a new
                // bill starts with identical values in the two columns.
                var dateCreated = DateTime.Now;
                // The next number is the highest BillNumber over all credit invoices, including
                // inactive ones, plus increamentCreditBillNumber. Example: a maximum of 1041 with
                // an increment of 1 gives 1042. If the lookup fails it returns "", and so does
                // this method.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue returns "" only when its own SQL call failed. An empty CreditBill
                // table gives "0" instead, so numbering can still start from scratch.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Convert.ToInt32 is outside any try block. A maximum that does not parse as an
                // Int32 therefore throws FormatException or OverflowException from this method,
                // instead of producing the "" result used for SQL errors.
                billNumber = System.Convert.ToString(System.Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                //Validerar minimumnumret i databasen jämfört med minimumvärdet i programmet.
                if (System.Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    // Raises too small a number to the configured minimum. For example, with an
                    // empty table and an increment of 1, the candidate is "1". If
                    // minimumCreditBillNumber is 1000, that candidate is replaced by "1000". A
                    // candidate already at or above the minimum is kept.
                    long value = minimumCreditBillNumber;
                    billNumber = value.ToString();
                }
                //Hämtar aktuella uppgifter om kunden från databasen för inläggning i fakturan.
                billName = "";
                billAddress1 = "";
                billAddress2 = "";
                billZipCode = "";
                billCity = "";
                billCountry = "";

                // Copies the customer's current billing name and address onto the new bill. If no
                // Customer row matches, every field stays "" and the insert below still runs with
                // a blank address.
                try
                {
                    var command2 = new SqlCommand();
                    // The same conn object was closed by the previous finally block, so it is
                    // opened again for this query.
                    command2.Connection = conn;
                    command2.CommandType = CommandType.Text;

                    string query = "";

                    query = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    command2.CommandText = String.Format(query, this.Name);
                    command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    conn.Open();
                    SqlDataReader reader2 = command2.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        billName = reader2["BillName"].ToString();
                        billAddress1 = reader2["BillAddress1"].ToString();
                        billAddress2 = reader2["BillAddress2"].ToString();
                        billZipCode = reader2["BillZipCode"].ToString();
                        billCity = reader2["BillCity"].ToString();
                        billCountry = reader2["BillCountry"].ToString();
                    }
                }
                catch (SqlException error2)
                {
                    SqlExceptionError(error2);
                    return "";
                }
                finally
                {
                    conn.Close();
                }

                //Skapar kreditfakturan 
                try
                {

                    var command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandType = CommandType.Text;

                    string query = "";

                    // Active, Accounted, SuspectedLoss, ActualLoss and Terminated are fixed at
                    // creation, and Comment starts empty. The trailing select @@identity returns
                    // the identity value the insert generated, under the column name IdentityNo1
                    // that is read below.
                    query = "INSERT INTO [CreditBill] " +
                        "([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES" +
                        "('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', " +
                        "@BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateCreated, @UserName, @UserName); select @@identity as IdentityNo1";

                    command.CommandText = String.Format(query, this.Name);
                    command.Parameters.AddWithValue("@BillNumber", billNumber);
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    command.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString() produces "True" or "False". This matches the string literals
                    // the lookup query compares Billed against.
                    command.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    command.Parameters.AddWithValue("@Currency", currency ?? "");
                    command.Parameters.AddWithValue("@BillName", billName);
                    command.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    command.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    command.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    command.Parameters.AddWithValue("@BillCity", billCity);
                    command.Parameters.AddWithValue("@BillCountry", billCountry);
                    // DateCreated and DateModified get the same converted value. UserCreated and
                    // UserModified both get the logged-in user name, or "" when it is null.
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated) ?? "");
                    command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    // The reader returns the result of the trailing select. Its single value
                    // becomes creditBillID. If no row comes back, creditBillID stays "".
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        creditBillID = reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    conn.Close();
                }

                // A log entry is written only when a bill was created. A reused bill returns
                // without logging. Because SqlException paths return early, this line is reached
                // only after a successful insert.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // Holds either the reused open bill's ID or the newly inserted identity.
            return creditBillID;
        }
        /// <summary>
        /// Same as the four-argument form with finaliseCreditBill false, so the new bill is left
        /// unbilled and stays reusable.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local time as the bill date and leaves the bill unfinalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            var billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        //Denna rutin kopplar en tjänstepost till en kreditfakturakreditcreditering
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            // Links a service post to a credit invoice and returns the link row's ID, or "" after
            // a SQL error. Only one active link per service post is kept across all live credit
            // bills.
            string creditServicePostID = "";
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                var command2 = new SqlCommand();
                command2.Connection = conn;
                command2.CommandType = CommandType.Text;
                string ourQuery = "";
                // The lookup does not filter on creditBillID. If the service post is already
                // linked to any active, non-terminated credit bill, that existing link ID is
                // returned and no link to the given bill is made. Links whose bill is inactive or
                // terminated are ignored, so the post can be linked again.
                ourQuery = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' "
                    + "AND CreditServicePost.ServicePostID = @ServicePostID "
                    + "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID "
                    + "AND CreditBill.Active = 'True' "
                    + "AND CreditBill.Terminated = 'False'";
                command2.CommandText = String.Format(ourQuery, this.Name);
                command2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                conn.Open();

                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    creditServicePostID = reader2["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException error2)
            {
                SqlExceptionError(error2);
                return "";
            }
            finally
            {
                conn.Close();
            }

            //Om det inte redan finns tjänstepost eller kopplingspost med samma fakturaID ska det upprättas en ny kopplingspost
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                // Runs only when no live link exists. The same timestamp fills both DateCreated
                // and DateModified.
                var dateCreated = DateTime.Now;
                try
                {

                    var command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandType = CommandType.Text;

                    string query = "";

                    query = "INSERT INTO [CreditServicePost] " +
                        "([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES" +
                        "('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateCreated, @UserName, @UserName); select @@identity as IdentityNo2";

                    command.CommandText = String.Format(query, this.Name);
                    // A null creditBillID or servicePostID is sent as "".
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated) ?? "");
                    command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        creditServicePostID = reader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                // The new link counts as a change to the credit bill, so it is logged as an Update
                // on the CreditBill table under creditBillID, not as an insert into
                // CreditServicePost.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Returns the existing or new link ID. It is "" if the insert produced no identity
            // row.
            return creditServicePostID;
        }

        //Denna rutin kopplar en avtalspost till en kreditfakturakreditcreditering
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            // Follows the same find-or-create steps as CreateCreditServicePost, applied to
            // agreement posts and the CreditAgreementPost table. "" signals a SQL error.
            string creditAgreementPostID = "";
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                var command2 = new SqlCommand();
                command2.Connection = conn;
                command2.CommandType = CommandType.Text;
                string query = "";
                // As with service posts, an agreement post already linked to any live credit bill
                // returns that link, whatever creditBillID was passed.
                query = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' "
                    + "AND CreditAgreementPost.AgreementPostID = @AgreementPostID "
                    + "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID "
                    + "AND CreditBill.Active = 'True' "
                    + "AND CreditBill.Terminated = 'False'";
                command2.CommandText = String.Format(query, this.Name);
                command2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                conn.Open();

                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    creditAgreementPostID = reader2["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException error2)
            {
                SqlExceptionError(error2);
                return "";
            }
            finally
            {
                conn.Close();
            }

            //Om det inte redan finns avtalspost eller kopplingspost med samma fakturaID ska det upprättas en ny kopplingspost
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                var dateCreated = DateTime.Now;
                try
                {

                    var command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandType = CommandType.Text;

                    string query = "";

                    // The identity is read back under the alias IdentityNo3 in the same batch as
                    // the insert.
                    query = "INSERT INTO [CreditAgreementPost] " +
                        "([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES" +
                        "('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateCreated, @UserName, @UserName); select @@identity as IdentityNo3";

                    command.CommandText = String.Format(query, this.Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated) ?? "");
                    command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        creditAgreementPostID = reader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                // Logged as an Update of the credit bill only when a new link row was created.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        //Denna rutin kopplar en taxa till en kreditfakturakreditcreditering
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            // Follows the same find-or-create steps as CreateCreditServicePost, applied to fee
            // posts and the CreditFeePost table. The result is the link ID, or "" on SQL error.
            string creditFeePostID = "";
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                var command2 = new SqlCommand();
                command2.Connection = conn;
                command2.CommandType = CommandType.Text;
                string query = "";
                // The match is on FeePostID together with a live credit bill. An existing link to
                // a different credit bill is returned rather than a new one being made.
                query = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' "
                    + "AND CreditFeePost.FeePostID = @FeePostID "
                    + "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID "
                    + "AND CreditBill.Active = 'True' "
                    + "AND CreditBill.Terminated = 'False'";
                command2.CommandText = String.Format(query, this.Name);
                command2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                conn.Open();

                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    creditFeePostID = reader2["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException error2)
            {
                SqlExceptionError(error2);
                return "";
            }
            finally
            {
                conn.Close();
            }

            //Om det inte redan finns taxapost eller kopplingspost med samma fakturaID ska det upprättas en ny kopplingspost
            if (string.IsNullOrEmpty(creditFeePostID))
            {
                var dateCreated = DateTime.Now;
                try
                {

                    var command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandType = CommandType.Text;

                    string query = "";

                    // The identity is read back under the alias IdentityNo4.
                    query = "INSERT INTO [CreditFeePost] " +
                        "([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES" +
                        "('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateCreated, @UserName, @UserName); select @@identity as IdentityNo4";

                    command.CommandText = String.Format(query, this.Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated) ?? "");
                    command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        creditFeePostID = reader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                // As with the other link types, creating the link is recorded as an Update on the
                // owning credit bill.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;    
        }

        /// <summary>
        /// Returns the value of column from the row whose ID column equals IDENT_CURRENT(table),
        /// the last identity value SQL Server generated for that table. This is not the maximum of
        /// the column. The result is "0" when no row matches and "" on a SQL error.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool boSearchOnlyActive = true;
            string ourQuery = "";
            // When searchOnlyActive is true, the filter is appended with AND to the existing WHERE
            // clause.
            if (searchOnlyActive == boSearchOnlyActive)
            {
                ourQuery = " AND Active = 'True'";
            }
            string latestValue = "";

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                var command = new SqlCommand();
                command.Connection = conn;
                command.CommandType = CommandType.Text;
                string query = "";
                // Table, column and ID names go straight into the text, because SQL parameters can
                // carry only values. For example, ("CreditBill", "BillNumber", "CreditBillID",
                // false) reads BillNumber from the row whose CreditBillID is the table's current
                // identity.
                query = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + ourQuery;

                command.CommandText = String.Format(query, this.Name);
                conn.Open();

                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    // Reads every row and keeps the last value, so with several matches the final
                    // row read wins.
                    while (reader.Read())
                    {
                        latestValue = reader[column].ToString();
                    }
                }
                else
                {
                    // When no row matches, for example when the last identity row has been deleted
                    // or fails the Active filter, "0" is used.
                    latestValue = "0";
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return "";
            }
            finally
            {
                conn.Close();
            }
            // A NULL column value reads back as "", and that is normalised to "0" here as well.
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }
        /// <summary>
        /// Returns the largest value of column in table, as a string. Only active rows count when
        /// searchOnlyActive is true. The result is "0" when there is no value and "" only on a SQL
        /// error. CreateCreditBill relies on this split to tell an empty table apart from a
        /// failure.
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool boSearchOnlyActive = true;
            string ourQuery = "";
            if (searchOnlyActive == boSearchOnlyActive)
            {
                // Here the Active filter starts its own WHERE clause, because the MAX query has no
                // other condition.
                ourQuery = " WHERE Active = 'True'";
            }
            string latestValue = "";

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                var command = new SqlCommand();
                command.Connection = conn;
                command.CommandType = CommandType.Text;
                string query = "";
                // For example, ("CreditBill", "BillNumber", _, false) runs SELECT MAX(BillNumber)
                // as MaxValue FROM CreditBill. The ID argument does not appear in this query.
                query = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + ourQuery; 

                command.CommandText = String.Format(query, this.Name);
                conn.Open();

                SqlDataReader reader = command.ExecuteReader();

                // An aggregate without GROUP BY returns one row even for an empty table. That row
                // holds NULL, which reads back as "".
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
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return "";
            }
            finally
            {
                conn.Close();
            }
            // Turns the NULL maximum of an empty or fully filtered table into "0". With an
            // increment of 1, CreateCreditBill then starts from 1 before applying its minimum.
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Returns true and does nothing else.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
