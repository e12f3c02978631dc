/*
 * Creates or reuses credit bills in SQL Server and links service, agreement and fee posts to them.
 * It also widens an administrator's in-memory permissions. CreateCreditBill reuses an open credit
 * bill for the same customer and currency when one exists. Otherwise it derives the next bill
 * number through GetLatestValue, copies the customer's billing address and inserts a new row,
 * returning its identity. The three post-linking methods share one pattern: return the existing
 * link if the post already sits on a live credit bill, else insert a link row and log an update of
 * that credit bill. The database methods open and close one connection around each statement and
 * signal SQL errors with an empty-string result after SqlExceptionError.
 */
using System;
using System.Drawing.Imaging;
using System.Data;
using System.Management;
using System.Windows.Forms;
using System.Web;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Web.Configuration;
using System.Management.Instrumentation;
using System.IO.Compression;
using System.Security.Cryptography;
using ZXing;



namespace Ekonomi
{
    public partial class DocumentTemplate : Form
    {

        /// <summary>
        /// Current user; the admin check reads it, and every insert here stamps its UserName into
        /// UserCreated and UserModified (an empty string when UserName is null). It must be set
        /// before any of these methods run.
        /// </summary>
        Users2 loggedInUser;
        public Currencies[] currency;
        /// <summary>
        /// Connection settings handed to ConnectToDatabase by each database method in this file.
        /// </summary>
        DatabaseConnections databaseConnection2;

        /// <summary>
        /// Grants an administrator full access in every area checked here, lifts the search-result
        /// caps and turns on every feature flag. It changes only the in-memory user object, not
        /// stored data. A user whose Admin is false keeps their rights untouched. The comparison
        /// reads Admin, so loggedInUser must not be null.
        /// </summary>
        void EnsureFullRightsForAdmin()
        {
            bool isAdmin = true;
            if (loggedInUser.Admin == isAdmin)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Customer, order, bill, payment, document and offer searches each get a cap of
                // 32766. Template, verification, company and ticket areas have no cap set here.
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

                // Feature switches outside the per-area read/save/delete rights; all are set to
                // true for an administrator.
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
        /// Lowest bill number a new credit bill may get; a computed number below it is raised to
        /// this value.
        /// </summary>
        long minimumCreditBillNumber;
        /// <summary>
        /// Step added to the highest existing BillNumber to form the next credit bill number.
        /// </summary>
        int increamentCreditBillNumber;

        /// <summary>
        /// Returns the CreditBillID of an open credit bill for the customer and currency, creating
        /// one if none exists. "Open" means active, not billed, not accounted and not terminated. A
        /// new bill gets the next number, the customer's billing address and the given date, and
        /// finaliseCreditBill goes to the Billed column. Any SQL error, including one while
        /// computing the number, returns "". An existing bill is returned as found, and billDate
        /// and finaliseCreditBill are then ignored.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string returnValue = "";
            SqlConnection con = new SqlConnection();
            SqlDataReader dreader;
            // The same connection object serves all three statements below; each finally closes it
            // so the next step can open it again.
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand scmd = new SqlCommand();

                scmd.Connection = con;
                scmd.CommandType = CommandType.Text;
                string cmdText = "";
                // Matches only bills that can still receive posts, so a finalised or terminated
                // credit bill is never reused for new credits.
                cmdText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                scmd.CommandText = string.Format(cmdText, this.Name);
                scmd.Parameters.AddWithValue("@Currency", currency ?? "");
                scmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                con.Open();
                dreader = scmd.ExecuteReader();
                // Only the first matching row is read. The query has no ORDER BY, so if several
                // open bills match, which one comes back is up to the server.
                if (dreader.HasRows == true)
                {
                    dreader.Read();
                    returnValue = dreader["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                // An error on the lookup stops the method before anything is inserted, so no
                // duplicate bill can be created from a failed check.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }

            // An empty result here means no open bill was found, since the error path already
            // returned.
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDate = DateTime.Now;
                // Reads MAX(BillNumber) over all credit bills, active or not, so numbers keep
                // rising past deactivated bills. An empty table yields "0".
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue returns "" only when its query failed; creation stops rather than
                // guess a number.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // For example, a latest BillNumber of 1005 and an increment of 1 give 1006. With
                // an empty table, "0" plus 1 gives 1.
                string bn = Convert.ToString((Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber));
                long checkMinimumValue = Convert.ToInt32(bn);
                // Continuing the example, a minimum of 2000 turns 1006 (or 1) into 2000. Once
                // bills pass the minimum, the incremented value is kept.
                if (checkMinimumValue < minimumCreditBillNumber)
                {
                    long temp = minimumCreditBillNumber;
                    bn = temp.ToString();
                }
                // These defaults stay empty if the customer row is missing, and the insert still
                // goes ahead with a blank billing address.
                string name = "";
                string address1 = "";
                string address2 = "";
                string zipCode = "";
                string city = "";
                string country = "";
                try
                {
                    SqlCommand scmd = new SqlCommand();
                    string cmdText = "";

                    scmd.Connection = con;
                    scmd.CommandType = CommandType.Text;
                    cmdText = ""; // To start empty everytime
                    // The billing address is copied onto the credit bill at creation, so later
                    // customer edits do not change an existing bill.
                    cmdText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    scmd.CommandText = string.Format(cmdText, this.Name);
                    scmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    con.Open();
                    dreader = scmd.ExecuteReader();
                    if (dreader.HasRows == true)
                    {
                        dreader.Read();
                        name = dreader["BillName"].ToString();
                        address1 = dreader["BillAddress1"].ToString();
                        address2 = dreader["BillAddress2"].ToString();
                        zipCode = dreader["BillZipCode"].ToString();
                        city = dreader["BillCity"].ToString();
                        country = dreader["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                try
                {
                    SqlCommand scmd = new SqlCommand();

                    scmd.Connection = con;
                    scmd.CommandType = CommandType.Text;
                    string cmdText = "";
                    // Column values are fixed for a fresh bill: Active true, Accounted false,
                    // Comment empty, SuspectedLoss, ActualLoss and Terminated false, and created
                    // and modified times both set to now. Billed takes finaliseCreditBill, which
                    // renders as "True" or "False". The trailing select @@identity returns the new
                    // CreditBillID in the same batch.
                    cmdText = "" +
                        "INSERT INTO [CreditBill] " +
                        "([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES" +
                        "('" + "True" + "', " +
                        "'" + bn + "', " +
                        "@CustomerID, " +
                        "'" + ConvertToSqlDate(billDate) + "', " +
                        "'" + finaliseCreditBill + "', " +
                        "@Currency, " +
                        "'" + "False" + "', " +
                        "'" + "" + "', " +
                        "@BillName, " +
                        "@BillAddress1, " +
                        "@BillAddress2, " +
                        "@BillZipCode, " +
                        "@BillCity, " +
                        "@BillCountry, " +
                        "'" + "False" + "', " +
                        "'" + "False" + "', " +
                        "'" + "False" + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "@UserName, " +
                        "@UserName); " +
                        "select @@identity as IdentityNo1";

                    scmd.CommandText = string.Format(cmdText, this.Name);
                    scmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    scmd.Parameters.AddWithValue("@Currency", currency ?? "");
                    scmd.Parameters.AddWithValue("@BillName", name);
                    scmd.Parameters.AddWithValue("@BillAddress1", address1);
                    scmd.Parameters.AddWithValue("@BillAddress2", address2);
                    scmd.Parameters.AddWithValue("@BillZipCode", zipCode);
                    scmd.Parameters.AddWithValue("@BillCity", city);
                    scmd.Parameters.AddWithValue("@BillCountry", country);
                    scmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    con.Open();
                    // The identity row is read through the same reader, and its value becomes the
                    // method's result.
                    dreader = scmd.ExecuteReader();
                    if (dreader.HasRows == true)
                    {
                        dreader.Read();
                        returnValue = dreader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Logged only when a new bill was inserted; reusing an existing bill writes no log
                // entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", returnValue);
            }

            // Either the reused bill's ID or the new identity.
            return returnValue;
        }
        /// <summary>
        /// Creates, or finds, an open credit bill that is not finalised, for the given date.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Same as above, with the bill date set to the current date and time.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Links a service post to a credit bill and returns the link's CreditServicePostID. If the
        /// service post is already linked to any active, non-terminated credit bill, that link's ID
        /// is returned and nothing is inserted, even when it is a different bill than creditBillID.
        /// SQL errors return "".
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string returnValue = "";
            SqlConnection con = new SqlConnection();
            SqlDataReader dreader;
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand scmd = new SqlCommand();
                scmd.Connection = con;
                scmd.CommandType = CommandType.Text;
                string cmdText = "";
                // The join to CreditBill stops links on terminated or inactive credit bills from
                // blocking a new link, so a post can be credited again after its credit bill is
                // terminated.
                cmdText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                scmd.CommandText = string.Format(cmdText, this.Name);
                scmd.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                con.Open();
                dreader = scmd.ExecuteReader();
                if (dreader.HasRows == true)
                {
                    dreader.Read();
                    returnValue = dreader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }

            // No live link exists, so a new one is inserted for creditBillID.
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDate = DateTime.Now;

                try
                {
                    SqlCommand scmd = new SqlCommand();

                    scmd.Connection = con;
                    scmd.CommandType = CommandType.Text;
                    string cmdText = "";
                    // Inserts an active, non-terminated link row and reads the new identity back
                    // in the same batch.
                    cmdText = "" +
                        "INSERT INTO [CreditServicePost] " +
                        "([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES" +
                        "('" + "True" + "', " +
                        "@CreditBillID, " +
                        "@ServicePostID, " +
                        "'" + "False" + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "@UserName, " +
                        "@UserName); " +
                        "select @@identity as IdentityNo2";
                    scmd.CommandText = string.Format(cmdText, this.Name);
                    scmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    scmd.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    scmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    con.Open();
                    dreader = scmd.ExecuteReader();
                    if (dreader.HasRows == true)
                    {
                        dreader.Read();
                        returnValue = dreader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // A new link counts as an update of the parent credit bill, so the log entry names
                // CreditBill and creditBillID rather than the link table.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }
        /// <summary>
        /// Same pattern as CreateCreditServicePost, applied to agreement posts and the
        /// CreditAgreementPost table. It returns the existing live link's ID or a new one, and ""
        /// on SQL error.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string returnValue = "";
            SqlConnection con = new SqlConnection();
            SqlDataReader dreader;
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand scmd = new SqlCommand();
                scmd.Connection = con;
                scmd.CommandType = CommandType.Text;
                string cmdText = "";
                // An agreement post already on a live credit bill is reported rather than linked a
                // second time.
                cmdText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                scmd.CommandText = string.Format(cmdText, this.Name);
                scmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                con.Open();
                dreader = scmd.ExecuteReader();
                if (dreader.HasRows == true)
                {
                    dreader.Read();
                    returnValue = dreader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }

            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDate = DateTime.Now;

                try
                {
                    SqlCommand scmd = new SqlCommand();

                    scmd.Connection = con;
                    scmd.CommandType = CommandType.Text;
                    string cmdText = "";
                    cmdText = "" +
                        "INSERT INTO [CreditAgreementPost] " +
                        "([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES" +
                        "('" + "True" + "', " +
                        "@CreditBillID, " +
                        "@AgreementPostID, " +
                        "'" + "False" + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "@UserName, " +
                        "@UserName); " +
                        "select @@identity as IdentityNo3";
                    scmd.CommandText = string.Format(cmdText, this.Name);
                    scmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    scmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    scmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    con.Open();
                    dreader = scmd.ExecuteReader();
                    if (dreader.HasRows == true)
                    {
                        dreader.Read();
                        returnValue = dreader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Logged only after a new link is inserted, as an update of the parent credit
                // bill.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }
        /// <summary>
        /// Same pattern as CreateCreditServicePost, applied to fee posts and the CreditFeePost
        /// table. It returns the existing live link's ID or a new one, and "" on SQL error.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string returnValue = "";
            SqlConnection con = new SqlConnection();
            SqlDataReader dreader;
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand scmd = new SqlCommand();
                scmd.Connection = con;
                scmd.CommandType = CommandType.Text;
                string cmdText = "";
                // A fee post already on a live credit bill is reported rather than linked a second
                // time.
                cmdText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                scmd.CommandText = string.Format(cmdText, this.Name);
                scmd.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                con.Open();
                dreader = scmd.ExecuteReader();
                if (dreader.HasRows == true)
                {
                    dreader.Read();
                    returnValue = dreader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }

            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDate = DateTime.Now;

                try
                {
                    SqlCommand scmd = new SqlCommand();

                    scmd.Connection = con;
                    scmd.CommandType = CommandType.Text;
                    string cmdText = "";
                    cmdText = "" +
                        "INSERT INTO [CreditFeePost] " +
                        "([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES" +
                        "('" + "True" + "', " +
                        "@CreditBillID, " +
                        "@FeePostID, " +
                        "'" + "False" + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "'" + ConvertToSqlDateTime(currentDate) + "', " +
                        "@UserName, " +
                        "@UserName); " +
                        "select @@identity as IdentityNo4";
                    scmd.CommandText = string.Format(cmdText, this.Name);
                    scmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    scmd.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    scmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    con.Open();
                    dreader = scmd.ExecuteReader();
                    if (dreader.HasRows == true)
                    {
                        dreader.Read();
                        returnValue = dreader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Logged only after a new link is inserted, as an update of the parent credit
                // bill.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }
 

        /// <summary>
        /// Returns a column from the row whose key equals IDENT_CURRENT(table), the last identity
        /// value generated for that table. It returns "0" if that row does not exist or fails the
        /// active filter, and "" on SQL error.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string returnValue = "";
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand scmd = new SqlCommand();
                SqlDataReader dreader;
                scmd.Connection = con;
                scmd.CommandType = CommandType.Text;
                string cmdText = "";
                string searchActive = "";
                bool isActive = true;
                if (searchOnlyActive == isActive)
                {
                    // Appended to the existing WHERE, so it starts with AND.
                    searchActive = " AND Active = 'True'";
                }
                // Table, column and key names are built into the SQL text, so they must be valid
                // identifiers supplied by the caller.
                cmdText = "" +
                    "SELECT  "
                    + column +
                    " FROM " + table +
                    "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchActive;
                scmd.CommandText = string.Format(cmdText, this.Name);
                con.Open();
                dreader = scmd.ExecuteReader();
                if (dreader.HasRows == true)
                {
                    // Every returned row is read and the last one wins.
                    while (dreader.Read())
                    {
                        returnValue = dreader[column].ToString();
                    }
                }
                else
                {
                    // No matching row, for example when the last inserted row is inactive and only
                    // active rows were asked for, gives "0".
                    returnValue = "0";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }

            // A NULL column value reads as an empty string and is also turned into "0".
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }
            return returnValue;
        }
        /// <summary>
        /// Returns MAX(column) over the table as a string, optionally over active rows only. An
        /// empty table or all-NULL column gives "0", and a SQL error gives "". For example, bill
        /// numbers 1001 and 1002 give "1002".
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string returnValue = "";
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand scmd = new SqlCommand();
                SqlDataReader dreader;
                scmd.Connection = con;
                scmd.CommandType = CommandType.Text;
                string cmdText = "";
                string searchActive = "";
                bool isActive = true;
                if (searchOnlyActive == isActive)
                {
                    // The query has no other filter, so the active condition starts its own WHERE
                    // clause.
                    searchActive = " WHERE Active = 'True'";
                }
                // Table and column are inserted as raw SQL text; CreateCreditBill passes fixed
                // names.
                cmdText = "" +
                    "SELECT  MAX (" + column + ") as MaxValue" +
                    " FROM " + table + searchActive;
                scmd.CommandText = string.Format(cmdText, this.Name);
                con.Open();
                dreader = scmd.ExecuteReader();
                if (dreader.HasRows == true)
                {
                    dreader.Read();
                    // MAX over an empty set returns one row holding NULL, which reads as "" here
                    // and becomes "0" below.
                    returnValue = dreader["MaxValue"].ToString();
                }
                else
                {
                    returnValue = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }

            // Separates "no value" ("0") from a failed query (""), the case CreateCreditBill
            // checks for.
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }
            return returnValue;
        }
        /// <summary>
        /// Reports success without reading or writing anything.
        /// </summary>
        bool UpdateLastBills()
        {
            return true;
        }
    }
}
