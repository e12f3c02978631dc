/*
 * Creates credit bills and links service, agreement and fee posts to them in SQL Server, returning
 * an existing open record instead of inserting a duplicate when one is found. Each Create method
 * follows the same path: look up an existing row, and only when none is found insert a new one,
 * read its identity back with select @@identity and write a log entry through InsertLogEntry. Each
 * query opens and closes a connection from ConnectToDatabase(databaseConnection2). A SqlException
 * in any of these steps is passed to SqlExceptionError and turned into an empty string, which
 * callers get as the failure result. New credit bill numbers come from GetLatestValue, which reads
 * the highest BillNumber so far. A separate method raises the logged-in user's rights to full
 * access when that user is an admin.
 */
using System;
using System.Windows.Forms;
using System.IO.Compression;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel.Design;
using System.Windows.Forms.DataVisualization;
using System.Management;
using System.Management.Instrumentation;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq.Expressions;
using System.Net.Mail;
using System.DirectoryServices;
using System.Security.Principal;

namespace Ekonomi
{
    public partial class VerificationList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets the access flags below on loggedInUser to UserAccess.Full, sets the search-result
        /// caps to 32766 and turns on the print, settings, backup, print-template, mass-update,
        /// export and email switches, but only for an admin; for anyone else the object is left as
        /// it was. The change is made in place on the shared loggedInUser object, so later
        /// permission checks that read it see the raised values.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool adminOnly = true;

            // Compares against true, so this branch runs only for admins; the assignments
            // overwrite whatever rights were loaded for the user before.
            if (loggedInUser.Admin == adminOnly)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Each area that has a search cap here (customer, order, bill, payment, document
                // and offer) gets the same value of 32766; template, verification, company and
                // ticket get no cap set.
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
        /// Returns the ID of the open credit bill for this customer and currency, creating one if
        /// none exists. An open bill is active and not billed, accounted or terminated; if one is
        /// found its ID is returned as is, and billDate and finaliseCreditBill are not applied to
        /// it. Otherwise it picks the next bill number, copies the customer's billing address and
        /// inserts the bill. An empty result means a SQL error or that no bill number could be
        /// read.
        /// </summary>
        private string CreateCreditBill(string customerID, String currency, System.DateTime billDate, bool finaliseCreditBill)
        {
            {
                // The same connection object is opened and closed for each of the three queries
                // below; each finally block closes it so that the next Open call starts from a
                // closed connection.
                SqlConnection sqlCon = new SqlConnection();
                sqlCon = ConnectToDatabase(databaseConnection2);

                string strCreatedID = "";

                //Generate transaction SQL command
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlCon;
                    sqlCommand.CommandType = CommandType.Text;

                    string strCommand = "";

                    //Check if there already exists a open credit bill
                    strCommand = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";

                    // The command text has no format placeholders, so Format returns it unchanged
                    // and the values travel only as parameters. A null customer ID or currency is
                    // sent as an empty string.
                    sqlCommand.CommandText = string.Format(strCommand, Name);
                    sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    //Open 
                    sqlCon.Open();
                    SqlDataReader insertReader = sqlCommand.ExecuteReader();

                    // If several open bills match, only the first row the server returns is used;
                    // the query sets no order, so which one that is isn't fixed.
                    if (insertReader.HasRows)
                    {
                        insertReader.Read();

                        //If result returns a row, then use the creditBillID of the row
                        strCreatedID = insertReader["CreditBillID"].ToString();
                    }
                }

                catch (SqlException sqlError)
                {
                    // Any SQL failure in the lookup is reported through SqlExceptionError and ends
                    // the method with an empty string, so nothing is inserted.
                    SqlExceptionError(sqlError);
                    return "";
                }

                finally
                {
                    sqlCon.Close();
                }

                //If result returns NO row, then create a new credit bill
                if (string.IsNullOrEmpty(strCreatedID))
                {
                    // Reached only when no open bill was found. The same timestamp is used for
                    // both DateCreated and DateModified of the new bill.
                    System.DateTime now = DateTime.Now;

                    // Passing false reads the highest BillNumber over all rows, active or not, so
                    // numbers of inactive bills are not handed out again. GetLatestValue turns an
                    // empty table into "0" and returns an empty string only after a SQL error,
                    // which is why an empty value aborts here.
                    string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                    if (string.IsNullOrEmpty(latestBillNumber))
                    {
                        return "";
                    }
                    // The next number is the current highest plus increamentCreditBillNumber: for
                    // example a highest of 1041 and an increment of 1 give 1042, and an empty
                    // table ("0") gives the increment itself. A value that doesn't parse as an
                    // Int32 throws FormatException or OverflowException, which the SqlException
                    // handlers in this method don't catch.
                    string strCreditBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);

                    // A number below minimumCreditBillNumber is replaced by the minimum, so with a
                    // minimum of 5000 and a computed 1042 the bill gets 5000; once numbers have
                    // passed the minimum this branch no longer applies.
                    if (Convert.ToInt32(strCreditBillNumber) < minimumCreditBillNumber)
                    {
                        long fixMinimumCreditBillNumber = minimumCreditBillNumber;

                        strCreditBillNumber = fixMinimumCreditBillNumber.ToString();
                    }
                    
                    // The address fields default to empty strings, so a customer ID with no
                    // Customer row still produces a bill, just with blank address columns.
                    string customerBillName = "";
                    string customerBillAddress1 = "";
                    string customerBillAddress2 = "";
                    string customerBillZipCode = "";
                    string customerBillCity = "";
                    string customerBillCountry = "";

                    try
                    {
                        
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlCon;
                        sqlCommand.CommandType = CommandType.Text;

                        string strCommand = "";

                        //Get the billing address of the customer
                        strCommand = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";

                        sqlCommand.CommandText = string.Format(strCommand, Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                        //Open 
                        sqlCon.Open();
                        SqlDataReader insertReader = sqlCommand.ExecuteReader();

                        // Only the first matching Customer row is read; its address is copied onto
                        // the bill row, so the bill keeps the address as it was at creation.
                        if (insertReader.HasRows)
                        {
                            insertReader.Read();

                            customerBillName = insertReader["BillName"].ToString();
                            customerBillAddress1 = insertReader["BillAddress1"].ToString();
                            customerBillAddress2 = insertReader["BillAddress2"].ToString();
                            customerBillZipCode = insertReader["BillZipCode"].ToString();
                            customerBillCity = insertReader["BillCity"].ToString();
                            customerBillCountry = insertReader["BillCountry"].ToString();
                        }


                    }

                    catch (SqlException sqlError)
                    {
                        // A failure while reading the address returns an empty string before any
                        // insert is tried.
                        SqlExceptionError(sqlError);
                        return "";
                    }

                    finally
                    {
                        sqlCon.Close();
                    }
                    

                    // Inserts the bill with Active true, Accounted, SuspectedLoss, ActualLoss and
                    // Terminated false and an empty Comment written straight into the SQL text,
                    // and the rest as parameters. The trailing select @@identity returns the new
                    // CreditBillID in the IdentityNo1 column read below.
                    try
                    {
		                
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlCon;
                        sqlCommand.CommandType = CommandType.Text;

                        string strCommand = "";

                        strCommand = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                        "True" + "', " +
                        "@BillNumber, " +
                            "@CustomerID, @BillDate, " +
                            "@Billed, " +
                            "@Currency, '" +
                            "False" + "', '" +
                            "" + "', " +
                            "@BillName, " +
                            "@BillAddress1, " +
                            "@BillAddress2, " +
                            "@BillZipCode, " +
                            "@BillCity, " +
                            "@BillCountry, '" +
                            "False" + "', '" +
                            "False" + "', '" +
                            "False" + "', " +
                            "@DateCreated, " +
                            "@DateModified, " +
                            "@UserCreated, " +
                            "@UserModified" +
                            "); select @@identity as IdentityNo1";

                        //Stringformat SQL command
                        sqlCommand.CommandText = string.Format(strCommand, Name);
                        sqlCommand.Parameters.AddWithValue("@BillNumber", strCreditBillNumber);
                        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        sqlCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                        // bool.ToString gives "True" or "False", the same text the lookup compares
                        // against, so a bill created with finaliseCreditBill true is already
                        // Billed and will not be found as open by a later call.
                        sqlCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                        sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                        sqlCommand.Parameters.AddWithValue("@BillName", customerBillName);
                        sqlCommand.Parameters.AddWithValue("@BillAddress1", customerBillAddress1);
                        sqlCommand.Parameters.AddWithValue("@BillAddress2", customerBillAddress2);
                        sqlCommand.Parameters.AddWithValue("@BillZipCode", customerBillZipCode);
                        sqlCommand.Parameters.AddWithValue("@BillCity", customerBillCity);
                        sqlCommand.Parameters.AddWithValue("@BillCountry", customerBillCountry);
                        sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                        // A null user name is stored as an empty string in both audit columns.
                        sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        //Execute reader that validates SQL command
                        sqlCon.Open();
                        SqlDataReader insertReader = sqlCommand.ExecuteReader();
                        

                        // If no identity row comes back, strCreatedID stays empty, and that empty
                        // value is what gets logged and returned.
                        if (insertReader.HasRows)
                        {
                            insertReader.Read();

                            strCreatedID = insertReader["IdentityNo1"].ToString();
                        }

                    }

                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return "";
                    }

                    finally
                    {
                        sqlCon.Close();
                    }

                    // Runs only on the insert path, after the insert's SQL handler; returning an
                    // existing open bill writes no log entry.
                    InsertLogEntry(SqlTransactionType.Insert, "CreditBill", strCreatedID);
                }

                // Either the ID of the existing open bill or of the one just inserted.
                return strCreatedID;
            }
        }

        /// <summary>
        /// Same as the full overload with finaliseCreditBill false, so a newly created bill stays
        /// open and later calls for the same customer and currency return it.
        /// </summary>
        private string CreateCreditBill(string customerID, String currency, System.DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Uses the current local time as the bill date, which only takes effect when a new bill is
        /// inserted.
        /// </summary>
        private string CreateCreditBill(string customerID, String currency)
        {
            System.DateTime billDate = DateTime.Now;

            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link row's ID. The lookup checks
        /// whether the service post is already active on any active, non-terminated credit bill,
        /// not only on creditBillID; if so that existing CreditServicePostID is returned with no
        /// insert and no log, so calling this twice for the same post doesn't add a second link. An
        /// empty string means a SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            string strCreatedID = "";

            //Generate transaction SQL command
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlCon;
                sqlCommand.CommandType = CommandType.Text;

                string strCommand = "";

                //Check if the service post already exists on a credit bill
                strCommand = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                // The join also requires the link row itself to be active; the link's own
                // Terminated column is not part of the check.
                sqlCommand.CommandText = string.Format(strCommand, Name);
                sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                //Open 
                sqlCon.Open();
                SqlDataReader insertReader = sqlCommand.ExecuteReader();

                // If more than one link matches, the first row returned is used.
                if (insertReader.HasRows)
                {
                    insertReader.Read();

                    //If result returns a row, then use the creditServicePostID of the row
                    strCreatedID = insertReader["CreditServicePostID"].ToString();
                }
            }

            catch (SqlException sqlError)
            {
                // On a SQL error no insert is tried and the caller gets an empty string.
                SqlExceptionError(sqlError);
                return "";
            }

            finally
            {
                sqlCon.Close();
            }

            //If result returns NO row, then create a new credit service post
            if (string.IsNullOrEmpty(strCreatedID))
            {
                // The new link is stored active and not terminated, with one timestamp for both
                // audit dates; select @@identity returns its ID as IdentityNo2.
                System.DateTime now = DateTime.Now;
                
                try
                {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlCon;
                        sqlCommand.CommandType = CommandType.Text;

                        string strCommand = "";

                        strCommand = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                        "True" + "', " +
                        "@CreditBillID, " +
                        "@ServicePostID, '" +
                        "False" + "', " +
                        "@DateCreated, " +
                        "@DateModified, " +
                        "@UserCreated, " +
                        "@UserModified" +
                        "); select @@identity as IdentityNo2";

                        //Stringformat SQL command
                        sqlCommand.CommandText = string.Format(strCommand, Name);
                        // creditBillID is used as given; this method does not check that the bill
                        // exists or is still open.
                        sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                        sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        //Execute reader that validates SQL command
                        sqlCon.Open();
                        SqlDataReader insertReader = sqlCommand.ExecuteReader();
                        

                        if (insertReader.HasRows)
                        {
                            insertReader.Read();

                            strCreatedID = insertReader["IdentityNo2"].ToString();
                        }
                }

                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }

                finally
                {
                    sqlCon.Close();
                }

                // The log records an update of the parent credit bill, keyed by creditBillID,
                // rather than an insert of the link row.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }

            // The existing link ID, the new one, or empty if the identity row wasn't returned.
            return strCreatedID;
        }
        
        /// <summary>
        /// Same check-then-insert flow as CreateCreditServicePost, for agreement posts: an
        /// agreement post already active on any active, non-terminated credit bill returns that
        /// link's ID without inserting or logging.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            string strCreatedID = "";

            //Generate transaction SQL command
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlCon;
                sqlCommand.CommandType = CommandType.Text;

                string strCommand = "";

                //Check if the agreement post already exists on a credit bill
                strCommand = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                sqlCommand.CommandText = string.Format(strCommand, Name);
                sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                //Open 
                sqlCon.Open();
                SqlDataReader insertReader = sqlCommand.ExecuteReader();

                // With several matches only the first returned row is used.
                if (insertReader.HasRows)
                {
                    insertReader.Read();

                    //If result returns a row, then use the creditAgreementPostID of the row
                    strCreatedID = insertReader["CreditAgreementPostID"].ToString();
                }
            }

            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }

            finally
            {
                sqlCon.Close();
            }

            //If result returns NO row, then create a new credit agreement post
            if (string.IsNullOrEmpty(strCreatedID))
            {
                System.DateTime now = DateTime.Now;
                
                // The new link is stored active and not terminated, and its identity comes back in
                // the IdentityNo3 column.
                try
                {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlCon;
                        sqlCommand.CommandType = CommandType.Text;

                        string strCommand = "";

                        strCommand = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                        "True" + "', " +
                        "@CreditBillID, " +
                        "@AgreementPostID, '" +
                        "False" + "', " +
                        "@DateCreated, " +
                        "@DateModified, " +
                        "@UserCreated, " +
                        "@UserModified" +
                        "); select @@identity as IdentityNo3";

                        //Stringformat SQL command
                        sqlCommand.CommandText = string.Format(strCommand, Name);
                        sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                        sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        //Execute reader that validates SQL command
                        sqlCon.Open();
                        SqlDataReader insertReader = sqlCommand.ExecuteReader();
                        

                        if (insertReader.HasRows)
                        {
                            insertReader.Read();

                            strCreatedID = insertReader["IdentityNo3"].ToString();
                        }
                }

                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }

                finally
                {
                    sqlCon.Close();
                }

                // Logged as an update of the parent credit bill, like the service post link.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }

            return strCreatedID;
        }

        /// <summary>
        /// Same check-then-insert flow again, for fee posts, with the new identity read from
        /// IdentityNo4.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);

            string strCreatedID = "";

            //Generate transaction SQL command
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlCon;
                sqlCommand.CommandType = CommandType.Text;

                string strCommand = "";

                //Check if the fee post already exists on a credit bill
                strCommand = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                sqlCommand.CommandText = string.Format(strCommand, Name);
                sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                //Open 
                sqlCon.Open();
                SqlDataReader insertReader = sqlCommand.ExecuteReader();

                // An existing active link on a live credit bill is returned instead of adding a
                // second one for the same fee post.
                if (insertReader.HasRows)
                {
                    insertReader.Read();

                    //If result returns a row, then use the creditFeePostID of the row
                    strCreatedID = insertReader["CreditFeePostID"].ToString();
                }
            }

            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }

            finally
            {
                sqlCon.Close();
            }

            //If result returns NO row, then create a new credit fee post
            if (string.IsNullOrEmpty(strCreatedID))
            {
                System.DateTime now = DateTime.Now;
                
                try
                {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlCon;
                        sqlCommand.CommandType = CommandType.Text;

                        string strCommand = "";

                        strCommand = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                        "True" + "', " +
                        "@CreditBillID, " +
                        "@FeePostID, '" +
                        "False" + "', " +
                        "@DateCreated, " +
                        "@DateModified, " +
                        "@UserCreated, " +
                        "@UserModified" +
                        "); select @@identity as IdentityNo4";

                        //Stringformat SQL command
                        sqlCommand.CommandText = string.Format(strCommand, Name);
                        sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                        sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        //Execute reader that validates SQL command
                        sqlCon.Open();
                        SqlDataReader insertReader = sqlCommand.ExecuteReader();
                        

                        if (insertReader.HasRows)
                        {
                            insertReader.Read();

                            strCreatedID = insertReader["IdentityNo4"].ToString();
                        }
                }

                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }

                finally
                {
                    sqlCon.Close();
                }

                // Logged against creditBillID as an update, like the other post links.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }

            return strCreatedID;
        }

        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool compareValue = true;

            string searchActive = "";
            {
                if (searchOnlyActive == compareValue)
                {
                    searchActive = " AND Active = 'True'";
                }


                SqlConnection sqlConGetLatestRow = new SqlConnection();
                sqlConGetLatestRow = ConnectToDatabase(databaseConnection2);

                string strReturnLatestValue = "";

                //Generate transaction SQL command
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConGetLatestRow;
                    sqlCommand.CommandType = CommandType.Text;

                    string strCommand = "";


                    //Get the value of the latest inserted row
                    strCommand = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT(@Table) " + searchActive;

                    sqlCommand.CommandText = string.Format(strCommand, Name);
                    sqlCommand.Parameters.AddWithValue("@Table", table ?? "");

                    //Open 
                    sqlConGetLatestRow.Open();
                    SqlDataReader insertReader = sqlCommand.ExecuteReader();

                    if (insertReader.HasRows)
                    {
                        while (insertReader.Read())
                        {
                            strReturnLatestValue = insertReader[column].ToString();

                        }
                    }
                    else
                    {
                        strReturnLatestValue = "0";
                    }
                }

                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }

                finally
                {
                    sqlConGetLatestRow.Close();
                }

                if (string.IsNullOrEmpty(strReturnLatestValue))
                {
                    strReturnLatestValue = "0";
                }

                return strReturnLatestValue;
            }
        }

        /// <summary>
        /// Returns the highest value of column in table as a string, "0" when there is no value,
        /// and an empty string only after a SQL error. For example BillNumber values 7, 12 and 9
        /// give "12".
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool compareValue = true;

            string searchActive = "";
            {
                // true adds a filter on Active = 'True', so inactive rows are ignored; false takes
                // the maximum over all rows.
                if (searchOnlyActive == compareValue)
                {
                    searchActive = " WHERE Active = 'True'";
                }


                SqlConnection sqlConGetLatestRow = new SqlConnection();
                sqlConGetLatestRow = ConnectToDatabase(databaseConnection2);

                string strReturnLatestValue = "";

                //Generate transaction SQL command
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConGetLatestRow;
                    sqlCommand.CommandType = CommandType.Text;

                    string strCommand = "";


                    //Get the highest value of the column
                    strCommand = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchActive;

                    // table and column become part of the SQL text, so they have to name an
                    // existing table and column, or the query fails with a SqlException handled
                    // below.
                    sqlCommand.CommandText = string.Format(strCommand, Name);

                    //Open 
                    sqlConGetLatestRow.Open();
                    SqlDataReader insertReader = sqlCommand.ExecuteReader();

                    // MAX without GROUP BY returns one row, so this branch is taken even for an
                    // empty table; MaxValue is then DBNull, whose ToString gives an empty string.
                    if (insertReader.HasRows)
                    {
                        insertReader.Read();

                        strReturnLatestValue = insertReader["MaxValue"].ToString();

                    }
                    else
                    {
                        strReturnLatestValue = "";
                    }

                }

                catch (SqlException sqlError)
                {
                    // This is the only path that returns an empty string, which CreateCreditBill
                    // treats as failure.
                    SqlExceptionError(sqlError);
                    return "";
                }

                finally
                {
                    sqlConGetLatestRow.Close();
                }

                // Turns the empty-table case into "0", so the first bill number becomes 0 plus the
                // caller's increment.
                if (string.IsNullOrEmpty(strReturnLatestValue))
                {
                    strReturnLatestValue = "0";
                }

                return strReturnLatestValue;
            }
        }
        
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
