/*
 * Finds or creates credit bills and links service, agreement and fee posts to them, and raises an
 * admin user's in-memory rights to full. Each database step uses the connection returned by
 * ConnectToDatabase, opens it, runs one command, and closes it in a finally block, so one
 * SqlConnection object is reopened several times per method. CreateCreditBill first looks for an
 * open credit bill for the customer and currency. Only when none exists does it take the next bill
 * number from GetLatestValue, copy the customer's billing address and insert a new row, reading
 * back its identity. The three post methods follow the same look-up-then-insert shape for link
 * rows and log the change against the credit bill; IDs pass between methods as strings, and an
 * SqlException is reported through SqlExceptionError and turned into an empty-string return.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class DocumentSearch : Form
    {
        //# METHODS #
        private void EnsureFullRightsForAdmin()
        {
            // Changes only the in-memory loggedInUser object and writes nothing to the database
            // here. For an admin, every read, save-new, save-changes and delete right across the
            // listed areas becomes Full, and every feature flag becomes true. A non-admin passes
            // through with no field touched. Any rights check that reads these fields after this
            // call sees full access for an admin.
            bool trueValue = true;

            if (loggedInUser.Admin == trueValue)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Only Customer, Order, Bill, Payment, Document and Offer get a search-result cap
                // here, each set to 32766. Template, Verification, Company and Ticket have no cap
                // field set in this method.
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

                // These are plain booleans rather than UserAccess values, so they are set to true
                // instead of Full.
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
        /// Returns the ID of an open credit bill for this customer and currency, creating one when
        /// none exists. A reused bill is returned as is, so billDate and finaliseCreditBill only
        /// take effect when a new row is inserted. The method returns an empty string when any of
        /// its queries throws an SqlException, or when no bill number can be obtained.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string retVal = "";

            SqlConnection conn = new SqlConnection();
            // The same connection object is opened and closed again for each of the three steps
            // below, and each finally block closes it before the next Open.
            conn = ConnectToDatabase(databaseConnection2);

            //# SEE IF CREDITBILL ALREADY EXIST #
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = conn;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";

                // An open credit bill here is one that is active and not yet billed, accounted or
                // terminated. A bill created with finaliseCreditBill set to true has Billed true,
                // so it never matches this query, and the next call for that customer and currency
                // creates another bill.
                query2 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False' " +
                                " AND Currency = @Currency AND CustomerID = @CustomerID";
                // The query text holds no braces, so string.Format returns it unchanged; any
                // literal brace later added to the SQL would have to be doubled.
                myCommand2.CommandText = string.Format(query2, Name);
                myCommand2.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                myCommand2.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);

                conn.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();

                // Without an ORDER BY the database may return matches in any order, so when
                // several open bills match, whichever row comes first is reused.
                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    retVal = myReader2["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // Returning at this point skips both the insert and the log entry.
                return "";
            }
            finally
            {
                conn.Close();
            }

            //# NEW CREDITBILL #
            if (String.IsNullOrEmpty(retVal))
            {
                //# DATES #
                DateTime todayDateTime = DateTime.Now;

                //# BILLNUMBER #
                string billNumber = "";
                // searchOnlyActive is false, so inactive and terminated bills still count toward
                // the highest bill number and their numbers are not reused.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue returns "0" for an empty table and an empty string only after an
                // SqlException, so this check stops creation only when the number lookup itself
                // failed.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // For example, if the highest stored number is "1005" and the increment is 1,
                // billNumber becomes "1006". An empty table gives "0", so the first bill gets the
                // increment itself before the minimum check below. Text that is not an integer
                // makes Convert.ToInt32 throw a FormatException, which the SqlException handlers
                // do not catch.
                billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);

                // A number below the minimum is raised to the minimum. For example, with a minimum
                // of 5000 and a computed "1006", the bill gets number 5000; with a computed 5001
                // the computed value stands.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    billNumber = (minimumCreditBillNumber).ToString();
                }

                //# CREDITBILL #
                string BillName = "";
                // The address fields start empty so that, if the customer row is missing, the bill
                // is still inserted with blank address parameters instead of failing.
                string BillAddress1 = "";
                string BillAddress2 = "";
                string BillZipCode = "";
                string BillCity = "";
                string BillCountry = "";

                #region CUSTOMER
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = conn;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";

                    query = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer " +
                                        "Where CustomerID = @CustomerID";
                    myCommand.CommandText = string.Format(query, Name);
                    myCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);

                    conn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();

                    // Only the first matching customer row is read; the address is copied onto the
                    // bill, so later changes to the customer do not change this bill.
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        BillName = myReader["BillName"].ToString();
                        BillAddress1 = myReader["BillAddress1"].ToString();
                        BillAddress2 = myReader["BillAddress2"].ToString();
                        BillZipCode = myReader["BillZipCode"].ToString();
                        BillCity = myReader["BillCity"].ToString();
                        BillCountry = myReader["BillCountry"].ToString();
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
                #endregion

                #region CREDITBILL
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = conn;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";

                    // The booleans are sent as the strings 'True' and 'False'. finaliseCreditBill
                    // goes into the Billed column, Accounted, SuspectedLoss, ActualLoss and
                    // Terminated start false, and the comment starts empty. DateCreated and
                    // DateModified both come from the same todayDateTime value, so they are equal
                    // on a new row. The trailing select returns the new identity in the same
                    // batch, under the alias IdentityNo1.
                    query = "INSERT INTO [CreditBill] "
                                    + " ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2]"
                                    + ",[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated]"
                                    + ",[DateCreated],[DateModified],[UserCreated],[UserModified])"
                                    + " VALUES("
                                     + "'" + "True" + "', "
                                    + "'" + billNumber + "', "
                                    + "@CustomerID, "
                                    + "'" + ConvertToSqlDate(billDate) + "', "
                                    + "'" + finaliseCreditBill + "', "
                                    + "@Currency, "
                                    + "'" + "False" + "', "
                                    + "'" + "" + "', "
                                    + "@BillName, "
                                    + "@BillAddress1, "
                                    + "@BillAddress2, "
                                    + "@BillZipCode, "
                                    + "@BillCity, "
                                    + "@BillCountry, "
                                    + "'" + "False" + "', "
                                    + "'" + "False" + "', "
                                    + "'" + "False" + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "@UserName, "
                                    + "@UserName); select @@identity as IdentityNo1";
                    myCommand.CommandText = string.Format(query, Name);
                    myCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@BillName", BillName);
                    myCommand.Parameters.AddWithValue("@BillAddress1", BillAddress1);
                    myCommand.Parameters.AddWithValue("@BillAddress2", BillAddress2);
                    myCommand.Parameters.AddWithValue("@BillZipCode", BillZipCode);
                    myCommand.Parameters.AddWithValue("@BillCity", BillCity);
                    myCommand.Parameters.AddWithValue("@BillCountry", BillCountry);
                    // The same @UserName parameter fills both UserCreated and UserModified.
                    myCommand.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);

                    conn.Open();
                    // The reader column read below must match the IdentityNo1 alias in the query
                    // text; if no row comes back, retVal stays empty.
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retVal = myReader["IdentityNo1"].ToString();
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
                #endregion

                // The new bill is logged as an Insert under its own ID. A reused bill produces no
                // log entry, because this call sits inside the branch that creates one.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Creates or reuses an open credit bill with the given date; a new bill is never created
        /// as billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            bool finaliseCreditBill = false;

            return CreateCreditBill(customerID, currency, billDate, finaliseCreditBill);
        }

        /// <summary>
        /// Creates or reuses an open credit bill dated with the current local time, not finalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            bool finaliseCreditBill = false;

            return CreateCreditBill(customerID, currency, billDate, finaliseCreditBill);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the ID of the link row. If the service
        /// post is already linked to any active, non-terminated credit bill, that link's ID is
        /// returned and nothing is inserted. Returns an empty string when either query throws an
        /// SqlException.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string ret = "";

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            #region SERVICEPOST
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = conn;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";

                // The lookup does not filter on creditBillID, so a service post already linked to
                // a different open credit bill is not linked again to the one passed in. Links on
                // inactive or terminated credit bills are ignored, so such a post can be linked
                // anew.
                query2 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill "
                            + "WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID "
                            + "AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.CommandText = string.Format(query2, Name);
                myCommand2.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? DBNull.Value);

                conn.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();

                // When several links match, only the first row returned is used.
                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    ret = myReader2["CreditServicePostID"].ToString();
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

            //# NEW SERVICEPOST #
            if (String.IsNullOrEmpty(ret))
            {
                //# DATES #
                DateTime todayDateTime = DateTime.Now;

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = conn;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";

                    // A new link starts active and not terminated, with both timestamps taken from
                    // the same todayDateTime and the current user as creator and modifier.
                    query = "INSERT INTO [CreditServicePost] "
                                    + " ([Active],[CreditBillID],[ServicePostID],[Terminated]"
                                    + ",[DateCreated],[DateModified],[UserCreated],[UserModified])"
                                    + " VALUES("
                                    + "'" + "True" + "', "
                                    + "@CreditBillID, "
                                    + "@ServicePostID, "
                                    + "'" + "False" + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "@UserName, "
                                    + "@UserName); select @@identity as IdentityNo2";
                    myCommand.CommandText = string.Format(query, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@ServicePostID", (object)servicePostID ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);

                    conn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        // The alias read here must match IdentityNo2 in the query text above.
                        ret = myReader["IdentityNo2"].ToString();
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
                // The new link is logged as an Update of the credit bill, under creditBillID, and
                // not as an insert into the link table.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            return ret;
        }

        /// <summary>
        /// Links an agreement post to a credit bill in the same way as CreateCreditServicePost. It
        /// returns the existing link's ID when the agreement post is already linked to any active,
        /// non-terminated credit bill, and an empty string after an SqlException.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string ret = "";

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            #region AGREEMENTPOST
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = conn;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";

                // As with service posts, the match ignores creditBillID, so an agreement post is
                // linked to at most one open credit bill at a time through this method.
                query2 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill "
                            + "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID "
                            + "AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.CommandText = string.Format(query2, Name);
                myCommand2.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? DBNull.Value);

                conn.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();

                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    ret = myReader2["CreditAgreementPostID"].ToString();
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

            //# NEW AGREEMENTPOST #
            if (String.IsNullOrEmpty(ret))
            {
                //# DATES #
                DateTime todayDateTime = DateTime.Now;

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = conn;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";

                    query = "INSERT INTO [CreditAgreementPost] "
                                    + " ([Active],[CreditBillID],[AgreementPostID],[Terminated]"
                                    + ",[DateCreated],[DateModified],[UserCreated],[UserModified])"
                                    + " VALUES("
                                    + "'" + "True" + "', "
                                    + "@CreditBillID, "
                                    + "@AgreementPostID, "
                                    + "'" + "False" + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "@UserName, "
                                    + "@UserName); select @@identity as IdentityNo3";
                    myCommand.CommandText = string.Format(query, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@AgreementPostID", (object)agreementPostID ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);

                    conn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        // The alias read here must match IdentityNo3 in the query text above.
                        ret = myReader["IdentityNo3"].ToString();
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
                // Logged as an Update of the credit bill, under creditBillID.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            return ret;
        }

        /// <summary>
        /// Links a fee post to a credit bill with the same look-up-then-insert steps as the other
        /// post methods. It returns the existing or new CreditFeePost ID, or an empty string after
        /// an SqlException.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string ret = "";

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            #region FEEPOST
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = conn;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";

                // The match ignores creditBillID, so a fee post already linked to another active,
                // non-terminated credit bill is returned as is.
                query2 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill "
                            + "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID "
                            + "AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.CommandText = string.Format(query2, Name);
                myCommand2.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? DBNull.Value);

                conn.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();

                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    ret = myReader2["CreditFeePostID"].ToString();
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

            //# NEW FEEPOST #
            if (String.IsNullOrEmpty(ret))
            {
                //# DATES #
                DateTime todayDateTime = DateTime.Now;

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = conn;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";

                    query = "INSERT INTO [CreditFeePost] "
                                    + " ([Active],[CreditBillID],[FeePostID],[Terminated]"
                                    + ",[DateCreated],[DateModified],[UserCreated],[UserModified])"
                                    + " VALUES("
                                    + "'" + "True" + "', "
                                    + "@CreditBillID, "
                                    + "@FeePostID, "
                                    + "'" + "False" + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "'" + ConvertToSqlDateTime(todayDateTime) + "', "
                                    + "@UserName, "
                                    + "@UserName); select @@identity as IdentityNo4";
                    myCommand.CommandText = string.Format(query, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@FeePostID", (object)feePostID ?? DBNull.Value);
                    myCommand.Parameters.AddWithValue("@UserName", (object)loggedInUser.UserName ?? DBNull.Value);

                    conn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        // The alias read here must match IdentityNo4 in the query text above.
                        ret = myReader["IdentityNo4"].ToString();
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
                // Logged as an Update of the credit bill, under creditBillID.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            return ret;
        }

        /// <summary>
        /// Reads the given column from the row whose ID column equals the last identity value
        /// issued for the table, optionally only when that row is active. table, column and ID are
        /// placed straight into the SQL text, so they must be plain table and column names. It
        /// returns "0" when no row matches or the value is empty, and an empty string after an
        /// SqlException.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool trueValue = true;

            string activeQuery = "";
            if (searchOnlyActive == trueValue)
            {
                activeQuery = " AND Active = 'True'";
            }

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string ret = "";

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                string query = "";

                // IDENT_CURRENT gives the last identity value generated for the table. If that row
                // has been deleted, or is inactive while searchOnlyActive is true, no row matches
                // and the result is "0".
                query = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + activeQuery + "";
                myCommand.CommandText = string.Format(query, Name);

                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    // If several rows match, the loop keeps the value of the last one read.
                    while (myReader.Read())
                    {
                        ret = myReader[column].ToString();
                    }
                }
                else
                {
                    ret = "0";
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
            // A NULL in the column reads as an empty string and is turned into "0" here, the same
            // as having no row at all.
            if (String.IsNullOrEmpty(ret))
            {
                ret = "0";
            }
            return ret;
        }

        /// <summary>
        /// Returns the largest value of a column in a table as text, counting only rows with Active
        /// 'True' when searchOnlyActive is true. table and column go straight into the SQL text, so
        /// they must be plain names. It returns "0" when the table, or its active subset, has no
        /// value, and an empty string only after an SqlException. CreateCreditBill relies on that
        /// difference to tell failure apart from an empty table.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool trueValue = true;

            string activeQuery = "";
            if (searchOnlyActive == trueValue)
            {
                // A WHERE clause is used here because the query has no other condition to join it
                // to.
                activeQuery = " WHERE Active = 'True'";
            }

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string ret = "";

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                string query = "";

                // MAX follows the column's own type, so the result is only a numeric maximum when
                // the column holds numbers.
                query = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + "" + activeQuery + "";
                myCommand.CommandText = string.Format(query, Name);

                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                // An aggregate without GROUP BY returns one row even for an empty table, with a
                // NULL MaxValue; that NULL reads as an empty string and becomes "0" below.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    ret = myReader["MaxValue"].ToString();
                }
                else
                {
                    ret = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // This empty return is distinct from the "0" given for an empty table, and callers
                // use it as the failure signal.
                return "";
            }
            finally
            {
                conn.Close();
            }
            // For example, an empty CreditBill table yields NULL, then "", then "0", so the first
            // new bill number is computed from zero.
            if (String.IsNullOrEmpty(ret))
            {
                ret = "0";
            }
            return ret;
        }

        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
