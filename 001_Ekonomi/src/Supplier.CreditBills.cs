/*
 * Keeps the credit bills for the Supplier form in the database. CreateCreditBill finds a
 * customer's open draft credit bill in a given currency, or inserts a new one numbered from the
 * highest existing bill number and filled with the customer's billing address.
 * CreateCreditServicePost, CreateCreditAgreementPost and CreateCreditFeePost then link a service,
 * agreement or fee post to a credit bill, or reuse the link that post already has on a live credit
 * bill. Each database method gets a connection from ConnectToDatabase(databaseConnection2) and
 * opens and closes it around every command. On a SqlException it reports through SqlExceptionError
 * and returns an empty string, so callers read "" as nothing found or created, and each insert is
 * followed by an InsertLogEntry call. EnsureFullRightsForAdmin raises the rights held on the
 * shared loggedInUser object, whose UserName the inserts also store as creator and modifier.
 */
using System;
using System.Drawing.Printing;
using ZXing;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using BarcodeLib;
using System.Net.Mail;

namespace Ekonomi
{
    public partial class Supplier : Form
    {
        /// <summary>
        /// When loggedInUser.Admin is true, this sets each permission listed below on the shared
        /// loggedInUser object to UserAccess.Full or true, and sets the search-result caps to
        /// 32766. For any other user it changes nothing. The object is changed in place, so code
        /// that reads loggedInUser after this call sees the raised values, and nothing here puts
        /// the earlier values back.
        /// </summary>
        private void EnsureFullRightsForAdmin() 
        {
            if (loggedInUser.Admin == true)
            {

                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Only the Customer, Order, Bill, Payment, Document and Offer groups get the 32766
                // cap. The Template, Verification, Company and Ticket groups get access levels
                // only, so any cap those groups have is left as it was.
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

                // These rights are plain booleans rather than UserAccess levels.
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
        /// Returns the CreditBillID of the customer's open draft credit bill in the given currency,
        /// and creates one when none exists. An existing draft is returned unchanged, so billDate
        /// and finaliseCreditBill matter only when a new bill is inserted. With finaliseCreditBill
        /// true the new row is stored with Billed 'True', which the lookup below excludes, so the
        /// next call for the same customer and currency creates another bill. A SqlException at any
        /// step gives "".
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {            
            // One connection object serves up to three commands in turn. Each try block opens it
            // and each finally closes it, so it is closed again before the next cn.Open() call.
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            string value = "";

            //finding and fetching draft credit bill for actual customer and currency
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string select = "";
                // A bill counts as an open draft only when it is Active and not Billed, not
                // Accounted and not Terminated. The flags are compared as the strings 'True' and
                // 'False'.
                select = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'"
                                                 + "  AND Currency = @Currency"
                                                 + " AND CustomerID = @CustomerID";
                // The SQL text has no {0} placeholder, so string.Format returns it unchanged. A
                // literal brace added to the query would make Format throw FormatException, and
                // the same holds for every string.Format(select, this.Name) in this class.
                cmd.CommandText = string.Format(select, this.Name);
                // Values are passed as parameters, and a null currency or customerID is sent as
                // DBNull.Value.
                cmd.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);

                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // When several drafts match, only the first row the server returns is used. The
                // query has no ORDER BY, so SQL does not fix which row that is.
                if (dr.HasRows)
                {
                    dr.Read();
                    value = dr["CreditBillID"].ToString();
                }                
            }
            catch (SqlException ex)
            {
                // The error is reported and "" is returned. The finally block still closes the
                // connection before the method exits.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cn.Close();
            }

            //if none found creating a new one
            if (string.IsNullOrEmpty(value) == true)
            {

                // This one timestamp fills both DateCreated and DateModified of the new row.
                DateTime timeCreated = DateTime.Now;

                // The next bill number is the highest BillNumber across all CreditBill rows,
                // inactive ones included, plus increamentCreditBillNumber. If the table is empty
                // GetLatestValue returns "0", so with an increment of 1 the first number is 1,
                // which is then raised to minimumCreditBillNumber if that is higher.
                // Convert.ToInt32 throws when the stored maximum is not an integer string. A
                // failed lookup returns "", and so does this method.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);

                // Example with an increment of 1: a stored maximum of 57 gives 58. If
                // minimumCreditBillNumber is 1000, the bill gets 1000 instead, and because
                // GetLatestValue then sees 1000, the next new bill becomes 1001.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                    billNumber = minimumCreditBillNumber.ToString();
                                
                //finding and fetching customer info
                string defaultBillName = "";
                string defaultBillAddress1 = "";
                string defaultBillAddress2 = "";
                string defaultBillZipCode = "";
                string defaultBillCity = "";
                string defaultBillCountry = "";
                
                // Copies the customer's billing name and address as the defaults for the new
                // credit bill. A DBNull column becomes "" through ToString(). A missing customer
                // row leaves all six fields empty, and the bill is still inserted with a blank
                // name and address.
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.Text;

                    string select = "";
                    select = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    cmd.CommandText = string.Format(select, this.Name);
                    cmd.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                    cn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();

                    if (dr.HasRows)
                    {
                        dr.Read();

                        defaultBillName = dr["BillName"].ToString();
                        defaultBillAddress1 = dr["BillAddress1"].ToString();
                        defaultBillAddress2 = dr["BillAddress2"].ToString();
                        defaultBillZipCode = dr["BillZipCode"].ToString();
                        defaultBillCity = dr["BillCity"].ToString();
                        defaultBillCountry = dr["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    // Returning here means no CreditBill row has been written yet, even though a
                    // bill number has already been worked out.
                    return "";
                }
                finally
                {
                    cn.Close();
                }
                //end fetching customer info

                                
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.Text;

                    string select = "";
                    // The new row starts Active, with Accounted, SuspectedLoss, ActualLoss and
                    // Terminated set to 'False' and an empty Comment. Only the number, dates,
                    // Billed flag, currency, customer, address and user names come from
                    // parameters. The trailing select @@identity returns the identity value just
                    // generated in this session as IdentityNo1, and that value becomes the
                    // returned CreditBillID.
                    select = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment]"
                                + ",[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified]"
                                + ",[UserCreated],[UserModified]) VALUES("
                                + "'True', "
                                + "@BillNumber, "
                                + "@CustomerID, "
                                + "@BillDate, "
                                + "@Billed, "
                                + "@Currency, "
                                + "'False', "
                                + "'', "
                                + "@BillName, "
                                + "@BillAddress1, "
                                + "@BillAddress2, "
                                + "@BillZipCode, "
                                + "@BillCity, "
                                + "@BillCountry, "
                                + "'False', "
                                + "'False', "
                                + "'False', "
                                + "@TimeCreated, "
                                + "@TimeCreated, "
                                + "@UserName, "
                                + "@UserName); select @@identity as IdentityNo1";

                    cmd.CommandText = string.Format(select, this.Name);
                    cmd.Parameters.AddWithValue("@BillNumber", (object)billNumber ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@BillDate", (object)ConvertToSqlDate(billDate) ?? DBNull.Value);
                    // bool.ToString() gives "True" or "False", the same spelling as the flag
                    // literals in the lookup above. A bill created with false therefore matches
                    // that lookup on the next call.
                    cmd.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    cmd.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@BillName", (object)defaultBillName ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@BillAddress1", (object)defaultBillAddress1 ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@BillAddress2", (object)defaultBillAddress2 ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@BillZipCode", (object)defaultBillZipCode ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@BillCity", (object)defaultBillCity ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@BillCountry", (object)defaultBillCountry ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@TimeCreated", (object)ConvertToSqlDateTime(timeCreated) ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);
                    cn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();

                    // If the reader returns no row, value stays empty. The log entry that follows
                    // is then written with an empty ID, and "" is returned.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        value = dr["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cn.Close();
                }

                //credit bill created
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", value);
            }

            // This is either the existing draft's ID or the new identity value, as text.
            return value;
        }

        /// <summary>
        /// This overload never finalises, so a newly created bill stays unbilled and open for later
        /// calls.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        private string CreateCreditBill(string customerID, string currency)
        {
            // The current local date and time become the bill date, and only a newly created bill
            // uses it.
            DateTime billDate = DateTime.Now;

            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Returns the CreditServicePostID that links servicePostID to a credit bill, and inserts a
        /// link to creditBillID only when none exists. The lookup ignores creditBillID. If the
        /// service post is already linked to any Active, non-terminated credit bill, that existing
        /// link's ID is returned and nothing is inserted, so two calls for one service post yield
        /// one link even with different creditBillID values. Returns "" on a SqlException.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            string value = "";

            //finding an existing credit service post for the service post
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string select = "";
                // This is a comma join: the CreditBillID equality in the WHERE clause acts as the
                // join condition. Both the link row and its credit bill must be Active, and the
                // bill must not be Terminated, for the link to count.
                select = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID"
                            + " AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(select, this.Name);
                cmd.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? DBNull.Value);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // Only the first matching link is read. The ID of any further match is not used.
                if (dr.HasRows)
                {
                    dr.Read();
                    value = dr["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cn.Close();
            }
            
            //if none found creating a new one
            if (string.IsNullOrEmpty(value) == true)
            {
                DateTime time = DateTime.Now;
                
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.Text;

                    string select = "";
                    // The new link starts Active and not Terminated, and its created and modified
                    // fields share one timestamp and one user name. select @@identity returns its
                    // new ID as IdentityNo2.
                    select = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                                + "'True', "
                                + "@CreditBillID, "
                                + "@ServicePostID, "
                                + "'False', "
                                + "@Time, "
                                + "@Time, "
                                + "@UserName, "
                                + "@UserName); select @@identity as IdentityNo2";

                    cmd.CommandText = string.Format(select, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@Time", (object)ConvertToSqlDateTime(time) ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);
                    cn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();

                    if (dr.HasRows)
                    {
                        dr.Read();
                        value = dr["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cn.Close();
                }

                // The change is logged as an Update of the parent credit bill, keyed by
                // creditBillID rather than by the new link's ID. It is logged only when a link was
                // actually inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            
            return value;
        }

        /// <summary>
        /// Uses the same find-or-create steps as CreateCreditServicePost, for agreement posts. An
        /// agreement post already linked to any Active, non-terminated credit bill returns that
        /// link's ID whatever creditBillID is passed. Otherwise a new CreditAgreementPost row is
        /// inserted and its identity is returned through IdentityNo3. Returns "" on a SqlException.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            string value = "";

            //finding an existing credit agreement post for the agreement post
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string select = "";
                // The link is matched on AgreementPostID alone. The joined CreditBill row only has
                // to be Active and not Terminated.
                select = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID"
                            + " AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(select, this.Name);
                cmd.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? DBNull.Value);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    value = dr["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cn.Close();
            }

            //if none found creating a new one
            if (string.IsNullOrEmpty(value) == true)
            {
                DateTime time = DateTime.Now;

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.Text;

                    string select = "";
                    // The new link starts Active and not Terminated, with one timestamp and one
                    // user name for both its created and modified fields.
                    select = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                                + "'True', "
                                + "@CreditBillID, "
                                + "@AgreementPostID, "
                                + "'False', "
                                + "@Time, "
                                + "@Time, "
                                + "@UserName, "
                                + "@UserName); select @@identity as IdentityNo3";

                    cmd.CommandText = string.Format(select, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@Time", (object)ConvertToSqlDateTime(time) ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);
                    cn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();

                    if (dr.HasRows)
                    {
                        dr.Read();
                        value = dr["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cn.Close();
                }

                // Like the service-post case, this is logged as an Update of the credit bill and
                // runs only after an insert.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return value;
        }

        /// <summary>
        /// Uses the same find-or-create steps for fee posts. An existing live link for feePostID is
        /// returned regardless of creditBillID. Otherwise a CreditFeePost row is inserted and its
        /// identity is returned through IdentityNo4. Returns "" on a SqlException.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            string value = "";

            //finding an existing credit fee post for the fee post
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string select = "";
                // The link is matched on FeePostID alone. The joined credit bill must be Active
                // and not Terminated.
                select = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID"
                            + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd.CommandText = string.Format(select, this.Name);
                cmd.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? DBNull.Value);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    value = dr["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cn.Close();
            }

            //if none found creating a new one
            if (string.IsNullOrEmpty(value) == true)
            {
                DateTime time = DateTime.Now;

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;
                    cmd.CommandType = CommandType.Text;

                    string select = "";
                    // The new link starts Active and not Terminated, with one timestamp and one
                    // user name for both its created and modified fields.
                    select = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                                + "'True', "
                                + "@CreditBillID, "
                                + "@FeePostID, "
                                + "'False', "
                                + "@Time, "
                                + "@Time, "
                                + "@UserName, "
                                + "@UserName); select @@identity as IdentityNo4";

                    cmd.CommandText = string.Format(select, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@Time", (object)ConvertToSqlDateTime(time) ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);
                    cn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();

                    if (dr.HasRows)
                    {
                        dr.Read();
                        value = dr["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cn.Close();
                }

                // The insert is logged against the parent credit bill, not the new fee link.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return value;
        }


         /// <summary>
         /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last
         /// identity value generated for that table in any session. It reads that one row, not a
         /// maximum. Returns "0" when that row no longer exists, when it is inactive and
         /// searchOnlyActive is set, or when its value is NULL. Returns "" on a SqlException.
         /// </summary>
         private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            //create a database connection and open the connection
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            string value = "";

            string searchActive = "";

            if (searchOnlyActive == true)
            {
                // The filter starts with AND because the WHERE clause is already opened by the
                // identity match.
                searchActive = " AND Active = 'True'";
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string select = "";
                // table, column and ID are names rather than values, so they are concatenated into
                // the SQL text. They must be valid identifiers for the query to run.
                select = "SELECT  "
                            + column
                            + " FROM "
                            + table
                            + "  WHERE "
                            + ID
                            + " = IDENT_CURRENT('"
                            + table
                            + "') "
                            + searchActive;

                cmd.CommandText = string.Format(select, this.Name);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    // If several rows matched, the value of the last row read is the one kept.
                    while (dr.Read())
                    {
                        value = dr[column].ToString();
                    }
                }
                else
                {
                    value = "0";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cn.Close();
            }

            // A NULL column turns into "" through DBNull.ToString(), and that is mapped to "0"
            // here.
            if (string.IsNullOrEmpty(value) == true)
            {
                value = "0";
            }

            return value;
        }


        /// <summary>
        /// Returns MAX(column) over table as a string, counting only Active rows when
        /// searchOnlyActive is true. An empty table, or one with no active rows, yields "0", which
        /// CreateCreditBill uses as the base for its first bill number. A SqlException yields "",
        /// which CreateCreditBill treats as failure. With searchOnlyActive false, rows in any state
        /// count toward the maximum, as in the credit bill numbering.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            //create a database connection and open the connection
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            string value = "";

            string searchActive = "";

            if (searchOnlyActive == true)
            {
                // The filter starts with WHERE because the MAX query has no other condition. It is
                // appended right after the table name.
                searchActive = " WHERE Active = 'True'";
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string select = "";

                // Table and column names cannot be SQL parameters, so they are concatenated into
                // the text. The call in CreateCreditBill passes literal names.
                select = "SELECT  MAX ("
                            + column
                            + ") as MaxValue FROM "
                            + table
                            + searchActive;

                cmd.CommandText = string.Format(select, this.Name);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // An aggregate without GROUP BY always returns one row, so that row is read. When
                // no rows match, MAX is NULL, and ToString() on the DBNull gives "".
                if (dr.HasRows)
                {
                    dr.Read();                
                    value = dr["MaxValue"].ToString();
                }
                else
                {
                    value = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cn.Close();
            }

            // This maps the NULL maximum to "0". The "" from the catch block has already been
            // returned and never reaches this point, so callers can tell an empty table from a
            // failed query.
            if (string.IsNullOrEmpty(value) == true)
            {
                value = "0";
            }


            return value;
        }
        

        private bool UpdateLastBills()
        {
            bool result = true;
            
            return result;
        }
    }
}
