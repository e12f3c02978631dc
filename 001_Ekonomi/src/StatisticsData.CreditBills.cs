/*
 * Finds or creates credit bills and the rows that link service, agreement and fee posts to them,
 * and gives an admin user every right. Each Create method first runs a lookup on a connection from
 * ConnectToDatabase and returns any ID it finds. Only when that lookup comes back empty does it
 * insert a row, read the new identity back and write an audit entry through InsertLogEntry.
 * CreateCreditBill draws its next bill number from GetLatestValue and copies the customer's
 * billing address into the new bill. Each step closes the connection in a finally block before the
 * next step reopens it, and an empty string comes back after a SqlException has been shown through
 * SqlExceptionError.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net.Mime;
using System.Drawing.Printing;

// START // EEcf
// END // EEcf

namespace Ekonomi
{
    public partial class StatisticsData : Form
    {
        /// <summary>
        /// Runs only when the Admin flag is true; for any other user nothing changes, so rights
        /// loaded elsewhere stay as they were. For an admin every read, save-new, save-changes and
        /// delete right below becomes UserAccess.Full, each search limit set here becomes 32766,
        /// and every feature flag from Print to Email becomes true. The object is changed in place,
        /// so later checks against loggedInUser in this form see the raised rights.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Only six areas get a search limit here: Customer, Order, Bill, Payment, Document
                // and Offer are set to 32766, while Template, Verification, Company and Ticket get
                // no limit assignment.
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

                // Feature flags are plain booleans rather than UserAccess levels, so they are set
                // to true instead of Full.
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
        /// Returns the ID of an open credit bill for this customer and currency, creating one only
        /// when none exists. Open means Active is true and Billed, Accounted and Terminated are all
        /// false. When such a bill is found, its ID is returned as it is, and billDate,
        /// finaliseCreditBill and the customer's address are not applied to it. Returns an empty
        /// string when any query throws a SqlException or when no bill number can be obtained.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // The SqlConnection built on this line is replaced at once by the one from
            // ConnectToDatabase, and that one object is opened and closed again for every query in
            // the method.
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string returnID = "";
            try
            {
                using (SqlCommand comm1 = new SqlCommand())
                {

                    comm1.Connection = conn;
                    comm1.CommandType = CommandType.Text;
                    string query = "";
                    // Flags are compared as the text values 'True' and 'False', the same form the
                    // insert below writes them in. If several open bills match, only the first row
                    // the reader returns is used.
                    query = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                    // The query has no {0} placeholder, so string.Format returns it unchanged and
                    // this.Name never reaches the SQL text.
                    comm1.CommandText = string.Format(query, this.Name);
                    // A null currency or customer ID is sent as an empty string rather than
                    // DBNull, so it matches only rows whose column holds an empty string.
                    comm1.Parameters.AddWithValue("@Currency", (object)currency ?? "");
                    comm1.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");

                    conn.Open();
                    SqlDataReader dataReader1 = comm1.ExecuteReader();

                    if (dataReader1.HasRows)
                    {
                        dataReader1.Read();
                        returnID = dataReader1["CreditBillID"].ToString();
                    }
                }
            }

            catch (SqlException ex)
            {
                // SqlExceptionError reports the error and the method returns an empty string; the
                // finally block still closes the connection on the way out.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // Closing here lets the creation steps below call Open on the same object again,
                // because a closed SqlConnection can be reopened.
                conn.Close();
            }

            // Create a new CreditBill! -----------------------------------------------------------------------------
            if (string.IsNullOrEmpty(returnID))
            {
                // One timestamp is taken, so DateCreated and DateModified of the new bill are
                // identical.
                DateTime currentTime = DateTime.Now;
                // Reads MAX(BillNumber) over all credit bills, inactive ones included because
                // searchOnlyActive is false, so the new number is above every number already
                // stored. GetLatestValue yields "0" for an empty table and an empty string only
                // after a SqlException it has already reported.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    // Stops without inserting; the error was already shown inside GetLatestValue.
                    return "";
                }
                // The next number is the highest so far plus increamentCreditBillNumber; for
                // example, a highest number of 1005 with an increment of 1 gives 1006.
                // Convert.ToInt32 throws FormatException for a non-numeric value and
                // OverflowException past the Int32 range, and this method catches neither.
                string BillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);

                // Applies a floor: a computed number below minimumCreditBillNumber is replaced by
                // the minimum. For example, an empty table gives "0", so the computed number
                // equals the increment, and with a minimum of 1000 the first credit bill gets
                // number 1000.
                if (Convert.ToInt32(BillNumber) < minimumCreditBillNumber)
                {
                    Int64 blaBla = minimumCreditBillNumber;
                    BillNumber = blaBla.ToString();
                }

                // Address fields start as empty strings, so if no customer row matches, the bill
                // is still inserted with a blank billing address.
                string BillName = "";
                string BillAddress1 = "";
                string BillAddress2 = "";
                string BillZipcode = "";
                string BillCity = "";
                string BillCountry = "";

                try
                {
                    using (SqlCommand comm99 = new SqlCommand())
                    {
                        comm99.Connection = conn;
                        comm99.CommandType = CommandType.Text;
                        string query = "";
                        // The customer's billing address is copied into the credit bill's own
                        // columns when the bill is created.
                        query = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                        comm99.CommandText = string.Format(query, this.Name);
                        comm99.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");

                        conn.Open();
                        SqlDataReader dataReader99 = comm99.ExecuteReader();

                        if (dataReader99.HasRows)
                        {
                            dataReader99.Read();
                            BillName = dataReader99["BillName"].ToString();
                            BillAddress1 = dataReader99["BillAddress1"].ToString();
                            BillAddress2 = dataReader99["BillAddress2"].ToString();
                            BillZipcode = dataReader99["BillZipCode"].ToString();
                            BillCity = dataReader99["BillCity"].ToString();
                            BillCountry = dataReader99["BillCountry"].ToString();
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    // A failure here ends the method before the insert, so no bill row is written
                    // after a failed address lookup.
                    return "";
                }
                finally
                {
                    conn.Close();
                }


                try
                {
                    using (SqlCommand comm2 = new SqlCommand())
                    {
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;
                        string query = "";
                        // Fixed values are written as literals: Active is 'True', Accounted,
                        // SuspectedLoss, ActualLoss and Terminated are 'False', and Comment is an
                        // empty string; all other columns come from parameters. The trailing
                        // select @@identity returns the identity made by this insert on the
                        // connection's session, read below under the alias IdentityNo1.
                        query = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', "
                                                                                                                            + "@BillNumber, "
                                                                                                                            + "@CustomerID, "
                                                                                                                            + "@BillDate, "
                                                                                                                            + "@Billed, "
                                                                                                                            + "@Currency, '"
                                                                                                                            + "False" + "', '"
                                                                                                                            + "" + "', "
                                                                                                                            + "@BillName, "
                                                                                                                            + "@BillAddress1, "
                                                                                                                            + "@BillAddress2, "
                                                                                                                            + "@BillZipCode, "
                                                                                                                            + "@BillCity, "
                                                                                                                            + "@BillCountry, '"
                                                                                                                            + "False" + "', '"
                                                                                                                            + "False" + "', '"
                                                                                                                            + "False" + "', "
                                                                                                                            + "@DateCreated, "
                                                                                                                            + "@DateModified, "
                                                                                                                            + "@UserCreated, "
                                                                                                                            + "@UserModified); select @@identity as IdentityNo1";
                        comm2.CommandText = string.Format(query, this.Name);
                        comm2.Parameters.AddWithValue("@BillNumber", BillNumber);
                        comm2.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");
                        comm2.Parameters.AddWithValue("@BillDate", (object)ConvertToSqlDate(billDate) ?? "");
                        // bool.ToString gives "True" or "False", the same text the lookup above
                        // compares against, so a bill created with finaliseCreditBill set to true
                        // is Billed and later calls will not find it as open.
                        comm2.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                        comm2.Parameters.AddWithValue("@Currency", (object)currency ?? "");
                        comm2.Parameters.AddWithValue("@BillName", BillName);
                        comm2.Parameters.AddWithValue("@BillAddress1", BillAddress1);
                        comm2.Parameters.AddWithValue("@BillAddress2", BillAddress2);
                        comm2.Parameters.AddWithValue("@BillZipCode", BillZipcode);
                        comm2.Parameters.AddWithValue("@BillCity", BillCity);
                        comm2.Parameters.AddWithValue("@BillCountry", BillCountry);
                        comm2.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        comm2.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        // The logged-in user's name is stored as both creator and last modifier; a
                        // null name is stored as an empty string.
                        comm2.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? "");
                        comm2.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");

                        conn.Open();
                        // ExecuteReader is used because the batch ends with a SELECT whose single
                        // row carries the new ID.
                        SqlDataReader dataReader1 = comm2.ExecuteReader();

                        if (dataReader1.HasRows)
                        {
                            dataReader1.Read();
                            returnID = dataReader1["IdentityNo1"].ToString();
                        }
                    }
                }

                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }

                finally
                {
                    conn.Close();
                }

                // The audit entry is written after the connection is closed and is reached only
                // when the insert did not throw.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", returnID);
            }

            // Holds the ID of the open bill that was found, or of the one just inserted.
            return returnID;
        }
        /// <summary>
        /// Finds or creates a credit bill for the given date; a newly created bill is not marked as
        /// billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local date and time as the bill date; as with the other overload, a new
        /// bill is not marked as billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime currentTime = DateTime.Now;
            return CreateCreditBill(customerID, currency, currentTime, false);
        }
        /// <summary>
        /// Returns the ID of the row that links servicePostID to a credit bill, creating a link to
        /// creditBillID only when none exists. The lookup matches the service post against any
        /// active, non-terminated credit bill, not just creditBillID. If the post is already linked
        /// to another live bill, that link's ID is returned and no row is added. Returns an empty
        /// string after a SqlException.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string returnID = "";

            try
            {
                using (SqlCommand comm1 = new SqlCommand())
                {

                    comm1.Connection = conn;
                    comm1.CommandType = CommandType.Text;
                    string query = "";
                    // The join to CreditBill means a link whose bill is inactive or terminated
                    // does not count, so the post can be linked again to a new bill.
                    query = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    comm1.CommandText = string.Format(query, this.Name);
                    comm1.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? "");

                    conn.Open();
                    SqlDataReader dataReader1 = comm1.ExecuteReader();

                    if (dataReader1.HasRows)
                    {
                        dataReader1.Read();
                        returnID = dataReader1["CreditServicePostID"].ToString();
                    }
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            // Create a new CreditServicePost! -----------------------------------------------------------------------------
            if (string.IsNullOrEmpty(returnID))
            {
                DateTime currentTime = DateTime.Now;

                try
                {
                    using (SqlCommand comm2 = new SqlCommand())
                    {
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;
                        string query = "";
                        // Inserts the link as active and not terminated; @@identity is read back
                        // under the alias IdentityNo2, which must match the column name the reader
                        // uses below.
                        query = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', "
                                                                                            + "@CreditBillID, "
                                                                                            + "@ServicePostID, '"
                                                                                            + "False" + "', "
                                                                                            + "@DateCreated, "
                                                                                            + "@DateModified, "
                                                                                            + "@UserCreated, "
                                                                                            + "@UserModified); select @@identity as IdentityNo2";
                        comm2.CommandText = string.Format(query, this.Name);
                        comm2.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? "");
                        comm2.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? "");
                        comm2.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        comm2.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        comm2.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? "");
                        comm2.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");

                        conn.Open();
                        SqlDataReader dataReader1 = comm2.ExecuteReader();

                        if (dataReader1.HasRows)
                        {
                            dataReader1.Read();
                            returnID = dataReader1["IdentityNo2"].ToString();
                        }
                    }
                }

                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }

                finally
                {
                    conn.Close();
                }

                // Logged as an Update of the parent CreditBill, keyed by creditBillID, rather than
                // as an Insert of the link row, so the bill's audit trail shows that a post was
                // added.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnID;
        }
        /// <summary>
        /// Uses the same find-or-create steps as CreateCreditServicePost, for agreement posts. An
        /// existing active link to any active, non-terminated credit bill is returned as it is;
        /// otherwise a link to creditBillID is inserted and logged against that credit bill.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string returnID = "";

            try
            {
                using (SqlCommand comm1 = new SqlCommand())
                {

                    comm1.Connection = conn;
                    comm1.CommandType = CommandType.Text;
                    string query = "";
                    // Only the first matching link is read; with no match, returnID stays empty
                    // and the insert below runs.
                    query = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    comm1.CommandText = string.Format(query, this.Name);
                    comm1.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? "");

                    conn.Open();
                    SqlDataReader dataReader1 = comm1.ExecuteReader();

                    if (dataReader1.HasRows)
                    {
                        dataReader1.Read();
                        returnID = dataReader1["CreditAgreementPostID"].ToString();
                    }
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            // Create a new CreditAgreementPost! -----------------------------------------------------------------------------
            if (string.IsNullOrEmpty(returnID))
            {
                DateTime currentTime = DateTime.Now;

                try
                {
                    using (SqlCommand comm2 = new SqlCommand())
                    {
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;
                        string query = "";
                        // The identity alias here is IdentityNo3, and the reader below must use
                        // the same name.
                        query = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', "
                                                                                            + "@CreditBillID, "
                                                                                            + "@AgreementPostID, '"
                                                                                            + "False" + "', "
                                                                                            + "@DateCreated, "
                                                                                            + "@DateModified, "
                                                                                            + "@UserCreated, "
                                                                                            + "@UserModified); select @@identity as IdentityNo3";
                        comm2.CommandText = string.Format(query, this.Name);
                        comm2.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? "");
                        comm2.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? "");
                        comm2.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        comm2.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        comm2.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? "");
                        comm2.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");

                        conn.Open();
                        SqlDataReader dataReader1 = comm2.ExecuteReader();

                        if (dataReader1.HasRows)
                        {
                            dataReader1.Read();
                            returnID = dataReader1["IdentityNo3"].ToString();
                        }
                    }
                }

                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }

                finally
                {
                    conn.Close();
                }

                // The change is recorded on the credit bill, not on the link table.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnID;
        }
        /// <summary>
        /// Uses the same find-or-create steps for fee posts. An existing live link for feePostID is
        /// returned; otherwise a row linking it to creditBillID is inserted and its identity,
        /// aliased IdentityNo4, is returned. An empty string comes back after a SqlException.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string returnID = "";

            try
            {
                using (SqlCommand comm1 = new SqlCommand())
                {

                    comm1.Connection = conn;
                    comm1.CommandType = CommandType.Text;
                    string query = "";
                    // creditBillID is not part of this filter, so a fee post already linked to
                    // another open credit bill yields that other link's ID.
                    query = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    comm1.CommandText = string.Format(query, this.Name);
                    comm1.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? "");

                    conn.Open();
                    SqlDataReader dataReader1 = comm1.ExecuteReader();

                    if (dataReader1.HasRows)
                    {
                        dataReader1.Read();
                        returnID = dataReader1["CreditFeePostID"].ToString();
                    }
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            // Create a new CreditFeePost! -----------------------------------------------------------------------------
            if (string.IsNullOrEmpty(returnID))
            {
                DateTime currentTime = DateTime.Now;

                try
                {
                    using (SqlCommand comm2 = new SqlCommand())
                    {
                        comm2.Connection = conn;
                        comm2.CommandType = CommandType.Text;
                        string query = "";
                        query = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', "
                                                                                            + "@CreditBillID, "
                                                                                            + "@FeePostID, '"
                                                                                            + "False" + "', "
                                                                                            + "@DateCreated, "
                                                                                            + "@DateModified, "
                                                                                            + "@UserCreated, "
                                                                                            + "@UserModified); select @@identity as IdentityNo4";
                        comm2.CommandText = string.Format(query, this.Name);
                        comm2.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? "");
                        comm2.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? "");
                        comm2.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        comm2.Parameters.AddWithValue("@DateModified", (object)ConvertToSqlDateTime(currentTime) ?? "");
                        comm2.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? "");
                        comm2.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? "");

                        conn.Open();
                        SqlDataReader dataReader1 = comm2.ExecuteReader();

                        if (dataReader1.HasRows)
                        {
                            dataReader1.Read();
                            returnID = dataReader1["IdentityNo4"].ToString();
                        }
                    }
                }

                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }

                finally
                {
                    conn.Close();
                }

                // The audit entry uses SqlTransactionType.Update on CreditBill, the same as in the
                // service and agreement post methods.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnID;
        }
        // START // Generic Database Functions
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {

            // searchOnlyActive adds an AND condition to the WHERE clause built below. In
            // GetLatestValue the same flag adds a whole WHERE clause, because that query has none
            // of its own.
            string where = "";

            if (searchOnlyActive == true)
            {
                where = " AND Active = 'True'";
            }

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string returnValue = "";

            try
            {
                using (SqlCommand comm1 = new SqlCommand())
                {

                    comm1.Connection = conn;
                    comm1.CommandType = CommandType.Text;
                    string query = "";
                    // IDENT_CURRENT returns the last identity value issued for the table, so this
                    // reads column from the most recently created row. table, column and ID are
                    // placed into the SQL text as they are, not as parameters, so each must be a
                    // valid identifier. With searchOnlyActive true and that newest row inactive,
                    // no row matches.
                    query = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + where;
                    comm1.CommandText = string.Format(query, this.Name);
                    

                    conn.Open();
                    SqlDataReader dataReader1 = comm1.ExecuteReader();
                    if (dataReader1.HasRows)
                    {
                        // If more than one row matches, the loop keeps the value from the last row
                        // read.
                        while (dataReader1.Read())
                        {
                            returnValue = dataReader1[column].ToString();
                        }
                    }
                    else {
                        // No matching row gives "0", and a NULL value, which becomes an empty
                        // string after ToString, is also turned into "0" below. Only a
                        // SqlException yields an empty string.
                        returnValue = "0";
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }

            return returnValue;
        }
        /// <summary>
        /// Returns the highest value of column in table as a string, over all rows or only active
        /// ones. Returns "0" when there are no rows or every value is NULL, and an empty string
        /// only after a SqlException has been reported; CreateCreditBill treats that empty string
        /// as failure. table and column are placed into the SQL text directly, so each must be a
        /// valid identifier.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {

            string where = "";

            if (searchOnlyActive == true)
            {
                where = " WHERE Active = 'True'";
            }

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string returnValue = "";

            try
            {
                using (SqlCommand comm1 = new SqlCommand())
                {

                    comm1.Connection = conn;
                    comm1.CommandType = CommandType.Text;
                    string query = "";
                    // MAX over no rows still returns one row holding NULL. ToString turns that
                    // DBNull into an empty string, and the check below turns it into "0", so an
                    // empty CreditBill table gives "0".
                    query = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + where;
                    comm1.CommandText = string.Format(query, this.Name);
                    

                    conn.Open();
                    SqlDataReader dataReader1 = comm1.ExecuteReader();

                    // An aggregate query always yields one row, so the else branch below is
                    // reached only if the reader reports no rows at all.
                    if (dataReader1.HasRows)
                    {
                        dataReader1.Read();
                        returnValue = dataReader1["MaxValue"].ToString();
                    }
                    else
                    {
                        returnValue = "";
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            // Callers can convert the result to a number directly, because a missing maximum
            // becomes "0" here while the SqlException path has already returned an empty string.
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }

            return returnValue;
        }
        // END // Generic Database Functions

        private bool UpdateLastBills()
        {
            return true;
        }

    }

}
