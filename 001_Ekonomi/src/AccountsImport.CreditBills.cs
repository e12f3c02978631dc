/*
 * Creates credit bills and attaches credit service, agreement and fee posts to them in the SQL
 * Server accounting database. It also raises the logged-in admin's rights to the full level. Every
 * create method first searches for a matching active row and inserts only when none is found,
 * returning the found or new ID as a string, or "" after reporting a SqlException through
 * SqlExceptionError. New bill numbers come from GetLatestValue, which returns the column's
 * maximum; the number is stepped by increamentCreditBillNumber and raised to at least
 * minimumCreditBillNumber. Each method gets one connection from
 * ConnectToDatabase(databaseConnection2) and opens and closes it around every query, and inserts
 * are recorded through InsertLogEntry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Schema;

namespace Ekonomi
{
    public partial class AccountsImport : Form
    {
        //
        // NOTE: This class must only be used to import accounting data to the accounting system....!
        //

        //
        // Private subs and functions
        //

        private void EnsureFullRightsForAdmin()
        {
            //
            // If logged in user is admin, ensure that user.rights are set to highest level
            //
            const bool True = true;
            // Rights are set only when Admin is true; a non-admin user's settings are left exactly
            // as they were.
            var user = loggedInUser;

            if (user.Admin == True)
            {
                // Every read, save-new, save-changes and delete right in each area is set to
                // UserAccess.Full.
                user.CustomerRead = UserAccess.Full;
                user.CustomerSaveNew = UserAccess.Full;
                user.CustomerSaveChanges = UserAccess.Full;
                user.CustomerDelete = UserAccess.Full;
                // The search-result limits for customers, orders, bills, payments, documents and
                // offers all receive the same value, 32766.
                user.CustomerMaxSearchResults = 32766;

                user.TemplateRead = UserAccess.Full;
                user.TemplateSaveNew = UserAccess.Full;
                user.TemplateSaveChanges = UserAccess.Full;
                user.TemplateDelete = UserAccess.Full;

                user.OrderRead = UserAccess.Full;
                user.OrderSaveNew = UserAccess.Full;
                user.OrderSaveChanges = UserAccess.Full;
                user.OrderDelete = UserAccess.Full;
                user.OrderMaxSearchResults = 32766;

                user.BillRead = UserAccess.Full;
                user.BillSaveNew = UserAccess.Full;
                user.BillSaveChanges = UserAccess.Full;
                user.BillDelete = UserAccess.Full;
                user.BillMaxSearchResults = 32766;

                user.PaymentRead = UserAccess.Full;
                user.PaymentSaveNew = UserAccess.Full;
                user.PaymentSaveChanges = UserAccess.Full;
                user.PaymentDelete = UserAccess.Full;
                user.PaymentMaxSearchResults = 32766;

                user.VerificationRead = UserAccess.Full;
                user.VerificationSaveNew = UserAccess.Full;
                user.VerificationSaveChanges = UserAccess.Full;
                user.VerificationDelete = UserAccess.Full;

                user.CompanyRead = UserAccess.Full;
                user.CompanySaveNew = UserAccess.Full;
                user.CompanySaveChanges = UserAccess.Full;
                user.CompanyDelete = UserAccess.Full;

                user.TicketRead = UserAccess.Full;
                user.TicketSaveNew = UserAccess.Full;
                user.TicketSaveChanges = UserAccess.Full;
                user.TicketDelete = UserAccess.Full;

                user.DocumentRead = UserAccess.Full;
                user.DocumentSaveNew = UserAccess.Full;
                user.DocumentSaveChanges = UserAccess.Full;
                user.DocumentDelete = UserAccess.Full;
                user.DocumentMaxSearchResults = 32766;

                user.OfferRead = UserAccess.Full;
                user.OfferSaveNew = UserAccess.Full;
                user.OfferSaveChanges = UserAccess.Full;
                user.OfferDelete = UserAccess.Full;
                user.OfferMaxSearchResults = 32766;

                // The feature flags that are plain booleans are switched on as well, so an admin
                // has every listed capability.
                user.Print = true;
                user.Settings = true;
                user.Backup = true;
                user.PrintTemplate = true;
                user.MassUpdate = true;
                user.Export = true;
                user.Email = true;
            };
        }

        /// <summary>
        /// Returns the ID of the customer's open credit bill in the given currency, creating one
        /// first if none exists; returns "" if any step fails.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {

            //
            // This function CREATES A NEW CreditBill
            //
            
            const bool True = true;
            // The bool constants are concatenated into SQL text as "True"/"False", the same text
            // as the Active and Inactive strings, because the flag columns are compared as text.
            const bool False = false;

            const string Inactive = "False";
            const string Active = "True";

            var billID = "";

            SqlConnection connection = new SqlConnection();
            // The connection returned here is reused for all three queries below, each opened and
            // closed in its own try block.
            connection = ConnectToDatabase(databaseConnection2);

            //
            // Check if there is an active CreditBill
            // I.e one that exists, that is not Billed, not in
            // the accouting statistics and not terminated
            //
            try
            {
                var sqlCommand5 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                var strSqlStatement5 = "";
                // An open bill is one with Active 'True' and Billed, Accounted and Terminated all
                // 'False', for the same currency and customer; Billed 'True' or any other flag set
                // makes the customer get a new bill.
                strSqlStatement5 = "SELECT CreditBillID FROM CreditBill WHERE Active = '" + Active + "' AND Billed = '" + Inactive + "' AND Accounted = '" + Inactive + "' AND Terminated = '" + Inactive + "'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The statement contains no {0} placeholder, so formatting it with Name leaves the
                // text as it is.
                sqlCommand5.CommandText = String.Format(strSqlStatement5, Name);
                // Null customer and currency arguments are sent as empty strings, which match no
                // customer rather than raising an error.
                sqlCommand5.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand5.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                // Closing the connection in the finally block also ends the reader, which is what
                // lets the next query reopen the same connection.
                connection.Open();
                var sqlReader5 = sqlCommand5.ExecuteReader();
                if (sqlReader5.HasRows)
                {
                    // Only the first matching row is read; there is no ORDER BY, so if several
                    // open bills match, the one the server returns first is reused.
                    sqlReader5.Read();
                    billID = sqlReader5["CreditBillID"].ToString();
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // An empty string is this method's failure result; the error has already been
                // shown by SqlExceptionError.
                return "";
              }
            finally
            {
                connection.Close();
            }

            // When an open bill was found, the branch is skipped and its ID is returned unchanged:
            // billDate and finaliseCreditBill are then ignored and nothing is logged.
            if (String.IsNullOrEmpty(billID))
            {

                //
                // There was no CreditBill found
                //
                // Create a new CreditBill
                //

                var dateCreated = DateTime.Now;
                // The maximum is taken over all credit bills, active or not, so bill numbers are
                // not reused after a bill is deactivated; an empty result means GetLatestValue hit
                // a SqlException.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", False);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // With a latest number of "1041" and an increment of 1 this gives "1042"; a
                // non-numeric value makes Convert.ToInt32 throw a FormatException, which none of
                // the SqlException handlers catch.
                var billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                
                //
                // Validate
                //
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    // Raises the number to the minimum; an empty table gives "0", so with an
                    // increment of 1 and a minimum of 5000 the first bill gets 5000 instead of 1.
                    billNumber = minimumCreditBillNumber.ToString();
                }


                //
                // Get Customer
                //
                var billName = "";
                var billAddress1 = "";
                var billAddress2 = "";
                var billZipCode = "";
                var billCity = "";
                var billCountry = "";

                // The billing address is copied from the customer row into the bill, so later
                // changes to the customer do not alter it; an unknown customer leaves all six
                // fields empty and the bill is still inserted.
                try
                {
                    var sqlCommand9 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                    var strSqlStatement9 = "";
                    strSqlStatement9 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    sqlCommand9.CommandText = String.Format(strSqlStatement9, Name);
                    sqlCommand9.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    connection.Open();
                    var sqlReader9 = sqlCommand9.ExecuteReader();
                    // Only the first customer row is used if the ID matches more than one.
                    if (sqlReader9.HasRows)
                    {
                        sqlReader9.Read();

                        billName = sqlReader9["BillName"].ToString();
                        billAddress1 = sqlReader9["BillAddress1"].ToString();
                        billAddress2 = sqlReader9["BillAddress2"].ToString();
                        billZipCode = sqlReader9["BillZipCode"].ToString();
                        billCity = sqlReader9["BillCity"].ToString();
                        billCountry = sqlReader9["BillCountry"].ToString();
                    }

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                
                
                
                //
                // Insert into CreditBill table
                //
                try
                {
   
                    var sqlCommand2 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                    var strSqlStatement2 = "";
                   
                    // Billed takes finaliseCreditBill as "True"/"False" text, Accounted,
                    // SuspectedLoss, ActualLoss and Terminated start as 'False', Comment is empty,
                    // and DateCreated equals DateModified; the trailing select returns the new
                    // identity in the same batch as IdentityNo1.
                    strSqlStatement2 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + Active + "', '" + billNumber + "', @CustomerID, '" + ConvertToSqlDate(billDate) + "', '" + finaliseCreditBill + "', @Currency, '" + Inactive + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + False + "', '" + False + "', '" + False + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    sqlCommand2.CommandText = String.Format(strSqlStatement2, Name);
                    sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCommand2.Parameters.AddWithValue("@BillName", billName);
                    sqlCommand2.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    sqlCommand2.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    sqlCommand2.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    sqlCommand2.Parameters.AddWithValue("@BillCity", billCity);
                    sqlCommand2.Parameters.AddWithValue("@BillCountry", billCountry);
                    // Both the creating and the modifying user are the logged-in user; a null user
                    // name is stored as an empty string.
                    sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    // ExecuteReader is used instead of ExecuteNonQuery so the identity selected
                    // after the insert can be read back.
                    var sqlReader2 = sqlCommand2.ExecuteReader();
                    if (sqlReader2.HasRows)
                    {
                        sqlReader2.Read();
                        billID = sqlReader2["IdentityNo1"].ToString();
                    }

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    // After this block the new bill is logged as an Insert on CreditBill with the
                    // ID just read.
                    connection.Close();
                }

                // Update SQL Log
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", billID);
            }

            // Holds the reused ID or the newly inserted one; every failure path has already
            // returned "".
            return billID;
        }

        /// <summary>
        /// Uses the given bill date and creates the bill as not billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        private string CreateCreditBill(string customerID, string currency)
        {
            // The current date and time serve as the bill date, and the bill is created as not
            // billed.
            var billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Adds a service post to the given credit bill unless the same service post is already
        /// credited on any open credit bill; returns the existing or new CreditServicePost ID, or
        /// "" on a SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            //
            // This function CREATES A NEW CreditServicePost
            //
            
            const bool True = true;
            const bool False = false;

            const string Inactive = "False";
            const string Active = "True";

            // Stays empty until the search or the insert yields an ID, so the insert below runs
            // only when the search found nothing.
            var billPostID = "";

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //
            // Search for existing entry
            //
            try
            {
                var sqlCommand3 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                var strSqlStatement3 = "";
                // The search joins on any active, non-terminated credit bill, not only
                // creditBillID, so a service post already on another such bill is not added again
                // and that post's ID is returned; the bill's Billed and Accounted flags are not
                // checked.
                strSqlStatement3 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = '" + Active + "' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = '" + Active + "' AND CreditBill.Terminated = '" + Inactive + "'";
                sqlCommand3.CommandText = String.Format(strSqlStatement3, Name);
                sqlCommand3.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                connection.Open();
                var sqlReader3 = sqlCommand3.ExecuteReader();
                // Only the first match is read when several posts refer to the same service post.
                if (sqlReader3.HasRows)
                {
                    sqlReader3.Read();
                    billPostID = sqlReader3["CreditServicePostID"].ToString();
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // On a SQL error the search result is unknown, so nothing is inserted and "" is
                // returned.
                return "";
              }
            finally
            {
                connection.Close();
            }


            // Add CreditServicePost
            if (String.IsNullOrEmpty(billPostID))
            {
                // One timestamp fills both DateCreated and DateModified.
                var dateCreated = DateTime.Now;

                //
                // Insert into CreditServicePost table
                //
                try
                {
                    // Add new CreditServicePost

                   
                    var sqlCommand5 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                    var strSqlStatement5 = "";
                   
                    // The new post starts as Active 'True' and Terminated 'False'; the identity is
                    // read back as IdentityNo2.
                    strSqlStatement5 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + Active + "', @CreditBillID, @ServicePostID, '" + Inactive + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    sqlCommand5.CommandText = String.Format(strSqlStatement5, Name);
                    // creditBillID is not checked here; it is expected to be an ID returned by
                    // CreateCreditBill.
                    sqlCommand5.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand5.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    sqlCommand5.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    var sqlReader5 = sqlCommand5.ExecuteReader();
                    if (sqlReader5.HasRows)
                    {
                        sqlReader5.Read();
                        billPostID = sqlReader5["IdentityNo2"].ToString();
                    }

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    // After the insert, the change is logged as an Update on the parent CreditBill
                    // rather than as an insert on CreditServicePost.
                    connection.Close();
                }

                // Update SQL Log for parent
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Returns the existing post's ID, the new one, or "" if the insert returned no row.
            return billPostID;
        }

        /// <summary>
        /// Works like CreateCreditServicePost for agreement posts: returns an existing
        /// CreditAgreementPost ID when this agreement post is already on any active, non-terminated
        /// credit bill, otherwise inserts one for creditBillID.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            //
            // This function CREATES A NEW CreditAgreementPost
            //
            
            const bool True = true;
            const bool False = false;

            const string Inactive = "False";
            const string Active = "True";

            var billPostID = "";

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //
            // Search for existing entry
            //
            try
            {
                var sqlCommand3 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                var strSqlStatement3 = "";
                // As with service posts, the match is not limited to creditBillID, so one
                // agreement post is credited on only one open bill at a time.
                strSqlStatement3 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = '" + Active + "' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = '" + Active + "' AND CreditBill.Terminated = '" + Inactive + "'";
                sqlCommand3.CommandText = String.Format(strSqlStatement3, Name);
                // A null agreementPostID is searched as "", so the search finds nothing matching
                // it and the insert below runs with "".
                sqlCommand3.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                connection.Open();
                var sqlReader3 = sqlCommand3.ExecuteReader();
                if (sqlReader3.HasRows)
                {
                    sqlReader3.Read();
                    billPostID = sqlReader3["CreditAgreementPostID"].ToString();
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
              }
            finally
            {
                connection.Close();
            }


            // Add CreditAgreementPost
            if (String.IsNullOrEmpty(billPostID))
            {
                var dateCreated = DateTime.Now;

                //
                // Insert into CreditAgreementPost table
                //
                try
                {
                    // Add new CreditAgreementPost

                   
                    var sqlCommand5 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                    var strSqlStatement5 = "";
                   
                    // The identity alias here is IdentityNo3, and the value read back below must
                    // use the same name.
                    strSqlStatement5 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + Active + "', @CreditBillID, @AgreementPostID, '" + Inactive + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    sqlCommand5.CommandText = String.Format(strSqlStatement5, Name);
                    sqlCommand5.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand5.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    sqlCommand5.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    var sqlReader5 = sqlCommand5.ExecuteReader();
                    if (sqlReader5.HasRows)
                    {
                        sqlReader5.Read();
                        // The new ID is taken from the alias selected in the same batch as the
                        // insert.
                        billPostID = sqlReader5["IdentityNo3"].ToString();
                    }

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                // Update SQL Log for parent
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // The parent bill was logged as updated only when a row was inserted; a reused post
            // logs nothing.
            return billPostID;
        }

        /// <summary>
        /// Works like the other post methods for fee posts: reuses a CreditFeePost for this fee
        /// post found on any active, non-terminated credit bill, otherwise inserts one linked to
        /// creditBillID.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            //
            // This function CREATES A NEW CreditFeePost
            //
            
            const bool True = true;
            const bool False = false;

            const string Inactive = "False";
            const string Active = "True";

            var billPostID = "";

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //
            // Search for existing entry
            //
            try
            {
                var sqlCommand3 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                var strSqlStatement3 = "";
                // The join limits matches to credit bills that are active and not terminated; a
                // post left on a terminated bill does not block a new one.
                strSqlStatement3 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = '" + Active + "' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = '" + Active + "' AND CreditBill.Terminated = '" + Inactive + "'";
                sqlCommand3.CommandText = String.Format(strSqlStatement3, Name);
                sqlCommand3.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                connection.Open();
                var sqlReader3 = sqlCommand3.ExecuteReader();
                if (sqlReader3.HasRows)
                {
                    sqlReader3.Read();
                    billPostID = sqlReader3["CreditFeePostID"].ToString();
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
              }
            finally
            {
                connection.Close();
            }


            // Add CreditFeePost
            if (String.IsNullOrEmpty(billPostID))
            {
                var dateCreated = DateTime.Now;

                //
                // Insert into CreditFeePost table
                //
                try
                {
                    // Add new CreditFeePost

                   
                    var sqlCommand5 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                    var strSqlStatement5 = "";
                   
                    // New fee posts are stored active and not terminated, stamped with the
                    // logged-in user and one timestamp, and their identity is returned as
                    // IdentityNo4.
                    strSqlStatement5 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + Active + "', @CreditBillID, @FeePostID, '" + Inactive + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    sqlCommand5.CommandText = String.Format(strSqlStatement5, Name);
                    sqlCommand5.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand5.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    sqlCommand5.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    var sqlReader5 = sqlCommand5.ExecuteReader();
                    if (sqlReader5.HasRows)
                    {
                        sqlReader5.Read();
                        // The column name read must match the alias in the insert batch.
                        billPostID = sqlReader5["IdentityNo4"].ToString();
                    }

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                // Update SQL Log for parent
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Returns the existing or new CreditFeePost ID; "" means a SQL error or no identity
            // row.
            return billPostID;
        }

        /// <summary>
        /// Reads the column value from the row whose ID column equals IDENT_CURRENT for the table,
        /// the last identity value generated there, instead of the largest value in the column.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            const bool True = true;
            
            const string Inactive = "False";
            const string Active = "True";

            string[] strSqlStatement1;

            var latestValue = "";
            SqlCommand sqlCommand1;
            SqlDataReader sqlReader1;
            SqlConnection connection;
            string strSqlStatement;

            var activeStatement = "";
            // With searchOnlyActive the condition is appended with AND, because this statement
            // already has a WHERE clause.
            if (searchOnlyActive == True)
            {
                activeStatement = " AND Active = 'True'";
            };

            new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            latestValue = "";
            try
            {
                sqlCommand1 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};

                strSqlStatement = "";

                // Table, column and ID names are concatenated into the SQL text directly, since
                // identifiers cannot be passed as parameters.
                strSqlStatement1 = new[] {"SELECT  ", column, " FROM ", table, "  WHERE ", ID, " = IDENT_CURRENT('", table, "') ", activeStatement};
                strSqlStatement = String.Concat(strSqlStatement1);

                sqlCommand1.CommandText = String.Format(strSqlStatement, Name);

                connection.Open();
                sqlReader1 = sqlCommand1.ExecuteReader();
                // No row, for example when the last-created row has since been deleted or is
                // inactive, gives "0".
                if (sqlReader1.HasRows)
                {
                    // If several rows match, the value from the last row read is kept.
                    while (sqlReader1.Read())
                    {
                        latestValue = sqlReader1[column].ToString();
                    }
                }
                else
                {
                    latestValue = "0";
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }

            // Make sure there is a valid value that can be validated or updated
            if (string.IsNullOrEmpty(latestValue))
            {
                // A NULL column value reads as an empty string and is also turned into "0", so the
                // result is "" only after a SQL error.
                latestValue = "0";
            }

            return latestValue;

        }

        /// <summary>
        /// Returns the largest value in the column as a string, optionally over active rows only;
        /// "0" for an empty table and "" only after a SqlException, which is the failure signal
        /// CreateCreditBill checks.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            const bool True = true;
            
            const string Inactive = "False";
            const string Active = "True";

            string[] strSqlStatement1;

            var latestValue = "";
            SqlCommand sqlCommand1;
            SqlDataReader sqlReader1;
            SqlConnection connection;
            string strSqlStatement;

            var activeStatement = "";
            // The filter is the statement's only clause, so it starts with WHERE.
            if (searchOnlyActive == True)
            {
                activeStatement = " WHERE Active = 'True'";
            };

            new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            latestValue = "";
            try
            {
                sqlCommand1 = new SqlCommand {Connection = connection, CommandType = CommandType.Text};


                strSqlStatement = "";

                // For example, table "CreditBill" and column "BillNumber" with searchOnlyActive
                // false give SELECT  MAX (BillNumber) as MaxValue FROM CreditBill.
                strSqlStatement1 = new[] {"SELECT  MAX (", column, ") as MaxValue FROM ", table, activeStatement};
                strSqlStatement = String.Concat(strSqlStatement1);
                
                sqlCommand1.CommandText = String.Format(strSqlStatement, Name);

                connection.Open();
                sqlReader1 = sqlCommand1.ExecuteReader();
                // MAX without GROUP BY returns exactly one row even for an empty table, with a
                // NULL value in that case.
                if (sqlReader1.HasRows)
                {
                    sqlReader1.Read();
                    // A NULL maximum becomes an empty string here, which is replaced by "0" below.
                    latestValue = sqlReader1["MaxValue"].ToString();

                }
                else
                {
                    latestValue = "";
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }

            // Make sure there is a valid value that can be validated or updated
            if (string.IsNullOrEmpty(latestValue))
            {
                // The "0" lets callers add the increment to it, so an empty table starts numbering
                // from the increment.
                latestValue = "0";
            }

            // Returned as text; callers convert it to a number themselves.
            return latestValue;

        }
        

        /// <summary>
        /// Returns true without running any query or changing any state.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
