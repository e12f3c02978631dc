/*
 * Finds or creates credit bills and the service, agreement and fee post rows that link to them in
 * SQL Server, and gives an admin user every access right in memory. Each database method gets a
 * connection from ConnectToDatabase and opens and closes it once per command, closing it in a
 * finally block before the next step starts. Results come back as ID strings, where "" means a
 * SqlException was reported through SqlExceptionError or no row came back. CreateCreditBill looks
 * for an open bill for the customer and currency first. Only if none exists does it number a new
 * bill from GetLatestValue, copy the customer's billing address and insert the row. The three post
 * methods follow the same find-then-insert pattern and log each insert against the parent credit
 * bill.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO.Ports;
using BarcodeLib;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        #region Accessrights
        /// <summary>
        /// When the logged-in user is an admin, sets every per-area right on loggedInUser to
        /// UserAccess.Full, sets every max-search-result limit to the same value, and switches on
        /// every feature flag. For a non-admin user nothing is changed. The shown code writes
        /// nothing to the database, so these values live only on the user object.
        /// </summary>
        void EnsureFullRightsForAdmin()
        {
            bool isAdmin = true;
            Users2 loggedInUser = this.loggedInUser;
            // Admin must equal true exactly; any other value skips the whole block.
            if (loggedInUser.Admin == isAdmin)
            {
                //Set all access
                //Customer
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Every MaxSearchResults limit set here uses the same value, 32766. Template,
                // Verification, Company and Ticket get no search limit.
                loggedInUser.CustomerMaxSearchResults = 32766;
                //Template
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                //Order
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;
                //Bill
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;
                //Payment
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;
                //Verification
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;
                //Company
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;
                //Ticket
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;
                //MyDocument
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;
                //Offer
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;
                //Others
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        #endregion

        #region CreateCreditBill
        /// <summary>
        /// Returns the CreditBillID of an open credit bill for this customer and currency, or
        /// inserts a new bill and returns its identity. It returns "" after any SqlException or if
        /// no bill number can be read. billDate and finaliseCreditBill only affect a newly inserted
        /// bill. When an existing open bill is found, it is returned untouched and these two
        /// arguments are ignored.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string returnValue = "";
            SqlConnection connection = new SqlConnection();
            // The same connection object serves the lookup, the customer read and the insert. Each
            // step opens it and its finally block closes it, so each step can open it again.
            connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                #region CheckIfCreditBillExists
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = connection;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";
                //Find if there is already a Credit Bill
                query2 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // A bill counts as open only if it is Active and not Billed, Accounted or
                // Terminated. A null customerID or currency is sent as "", so it matches only rows
                // that store an empty string.
                myCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
                myCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                // The query has no {0} placeholder, so string.Format returns the text unchanged
                // and this.Name is not inserted.
                myCommand2.CommandText = string.Format(query2, this.Name);
                connection.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();
                // Only the first row read is used. The query has no ORDER BY, so if several open
                // bills match, the query does not fix which one is returned.
                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    returnValue = myReader2["CreditBillID"].ToString();
                }
                #endregion closedconnection
            }
            catch (SqlException sqlex)
            {
                // Reports the error and returns "" at once. The finally block still closes the
                // connection, and no new bill is attempted.
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                connection.Close(); //from the previous try statement
            }
            //Create new Credit Bill
            if (string.IsNullOrEmpty(returnValue))
            {
                // This branch runs only when no open bill was found. dateModified is used for both
                // DateCreated and DateModified, so the two match on a new row.
                DateTime dateModified = DateTime.Now;
                // MAX(BillNumber) is taken over all credit bills, inactive ones included, because
                // searchOnlyActive is false. GetLatestValue turns an empty table into "0", so the
                // "" checked next occurs only after a SqlException.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Example: latest number 1041 with an increment of 1 gives 1042. With an empty
                // table, "0" plus 1 gives 1. Convert.ToInt32 throws a FormatException on a
                // non-numeric value, and the catch blocks here handle only SqlException.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                // Raises a low result to the configured floor. For example, 1 becomes 5000 if
                // minimumCreditBillNumber is 5000, while 5042 is kept as it is.
                if (Convert.ToInt32(billNumber) < this.minimumCreditBillNumber)
                {
                    billNumber = Convert.ToString(this.minimumCreditBillNumber);
                }
                #region Customer
                //Get Customer info
                //Save values in varible
                //Init
                string billName = "";
                // Initialised to "", so if the customer row is missing the bill is still inserted
                // with empty address fields.
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";
                #region Query
                try
                {
                    SqlCommand moreInfoSelectCommand = new SqlCommand();
                    moreInfoSelectCommand.Connection = connection;
                    moreInfoSelectCommand.CommandType = CommandType.Text;
                    string moreInfoQuery = "";
                    moreInfoQuery = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    moreInfoSelectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    moreInfoSelectCommand.CommandText = string.Format(moreInfoQuery, this.Name);
                    connection.Open();
                    SqlDataReader moreInfoReader = moreInfoSelectCommand.ExecuteReader();
                    // If no Customer row matches, HasRows is false and the empty defaults go into
                    // the insert.
                    if (moreInfoReader.HasRows)
                    {
                        moreInfoReader.Read();
                        // A NULL column comes back as DBNull, whose ToString gives "", so NULL
                        // addresses are stored as empty strings.
                        billName = moreInfoReader["BillName"].ToString();
                        billAddress1 = moreInfoReader["BillAddress1"].ToString();
                        billAddress2 = moreInfoReader["BillAddress2"].ToString();
                        billZipCode = moreInfoReader["BillZipCode"].ToString();
                        billCity = moreInfoReader["BillCity"].ToString();
                        billCountry = moreInfoReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException sqlexception)
                {
                    SqlExceptionError(sqlexception);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                #endregion
                #endregion
                #region Create
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = connection;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";
                    // The bill number, dates and Billed flag are built into the SQL text.
                    // Customer, currency, address and user values are passed as parameters.
                    // Convert.ToString(finaliseCreditBill) yields "True" or "False", matching the
                    // string flags used for the other columns. Comment is set to "", and
                    // Accounted, SuspectedLoss, ActualLoss and Terminated all start as 'False'.
                    // The trailing select @@identity returns the new CreditBillID in the
                    // IdentityNo1 column.
                    query = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', '" + billNumber + "', @CustomerID, '" + ConvertToSqlDate(billDate) + "', '" + Convert.ToString(finaliseCreditBill) + "', @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + ConvertToSqlDateTime(dateModified) + "', '" + ConvertToSqlDateTime(dateModified) + "', @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    myCommand.Parameters.AddWithValue("@BillName", billName);
                    myCommand.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    myCommand.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    myCommand.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    myCommand.Parameters.AddWithValue("@BillCity", billCity);
                    myCommand.Parameters.AddWithValue("@BillCountry", billCountry);
                    // A null UserName is stored as "". The same name fills both the creator and
                    // the modifier columns.
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.CommandText = string.Format(query, this.Name);
                    connection.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    // If the batch returns no row, returnValue stays "". The log entry that
                    // follows is then written with an empty ID.
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        returnValue = myReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException repex)
                {
                    SqlExceptionError(repex);
                    return "";
                }
                #endregion InsertCreditBill
                finally
                {
                    connection.Close(); //from the previous try statement
                }

                //Save to logfile
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", returnValue);
            }
            // Returns either the existing open bill's ID, which writes no log entry, or the new
            // bill's ID, which has an Insert log entry.
            return returnValue;
        }

        /// <summary>
        /// Same as the full overload with finaliseCreditBill false, so a new bill starts with
        /// Billed = 'False'.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local date and time as the bill date and leaves the bill unfinalised.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        #endregion

        #region CreatePost
        /// <summary>
        /// Returns the ID of an active CreditServicePost for servicePostID, or inserts one that
        /// links it to creditBillID. The lookup does not filter on creditBillID. If the service
        /// post already sits on any active, non-terminated credit bill, that row's ID comes back
        /// and creditBillID is not used.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string returnValue = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            #region CheckIfCreditServicePostExists
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = connection;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";
                // The comma join plus the CreditBillID equality restricts the match to posts whose
                // parent bill is still Active and not Terminated.
                query2 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                myCommand2.CommandText = string.Format(query2, this.Name);
                connection.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();
                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    returnValue = myReader2["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                connection.Close(); //from the previous try statement
            }
            #endregion

            #region CreateZeroCreditServicePost
            // Inserts only when the lookup found nothing. A lookup SqlException has already
            // returned "" before this point.
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime dateModified = DateTime.Now;
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = connection;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";
                    // The new row starts Active and not Terminated. select @@identity returns its
                    // CreditServicePostID as IdentityNo2.
                    query = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateModified) + "', '" + ConvertToSqlDateTime(dateModified) + "', @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.CommandText = string.Format(query, this.Name);
                    connection.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        returnValue = myReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException repex)
                {
                    SqlExceptionError(repex);
                    return "";
                }
                finally
                {
                    // After closing, an Update entry is logged against the parent CreditBill using
                    // creditBillID, not against the new post row.
                    connection.Close(); //from the previous try statement
                }
                //Save to logfile
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            return returnValue;
        }
        /// <summary>
        /// Works like CreateCreditServicePost for agreement posts: it returns an existing live
        /// CreditAgreementPost for agreementPostID, whichever credit bill it sits on, or inserts
        /// one linked to creditBillID.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string returnValue = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            #region CheckIfCreditAgreementPostExists
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = connection;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";
                // The match requires an active post whose parent bill is Active and not
                // Terminated. creditBillID plays no part in the lookup.
                query2 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                myCommand2.CommandText = string.Format(query2, this.Name);
                connection.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();
                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    returnValue = myReader2["CreditAgreementPostID"].ToString();
                }
                #endregion closedconnection
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                connection.Close(); //from the previous try statement
            }
            #region CreateZeroCreditAgreementPost
            // Insert branch. It is reached only when the lookup succeeded but found no row.
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime dateModified = DateTime.Now;
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = connection;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";
                    // select @@identity returns the new CreditAgreementPostID as IdentityNo3.
                    query = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateModified) + "', '" + ConvertToSqlDateTime(dateModified) + "', @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.CommandText = string.Format(query, this.Name);
                    connection.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        returnValue = myReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException repex)
                {
                    SqlExceptionError(repex);
                    return "";
                }
                finally
                {
                    connection.Close(); //from the previous try statement
                }
                //Save to logfile
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            // Returns the existing or new CreditAgreementPostID. It returns "" on any
            // SqlException, or when the insert gave back no row.
            return returnValue;
        }
        /// <summary>
        /// Works like CreateCreditServicePost for fee posts: it finds a live CreditFeePost for
        /// feePostID on any active, non-terminated bill, or inserts one linked to creditBillID.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string returnValue = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            #region CheckIfCreditFeePostExists
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = connection;
                myCommand2.CommandType = CommandType.Text;
                string query2 = "";
                // As in the other post lookups, the parent bill must be Active and not Terminated.
                // creditBillID is not part of the filter.
                query2 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                myCommand2.CommandText = string.Format(query2, this.Name);
                connection.Open();
                SqlDataReader myReader2 = myCommand2.ExecuteReader();
                if (myReader2.HasRows)
                {
                    myReader2.Read();
                    returnValue = myReader2["CreditFeePostID"].ToString();
                }
                #endregion closedconnection
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                connection.Close(); //from the previous try statement
            }
            #region CreateZeroCreditFeePost
            // Insert branch. It runs only when no live fee post exists.
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime dateModified = DateTime.Now;
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = connection;
                    myCommand.CommandType = CommandType.Text;
                    string query = "";
                    // select @@identity returns the new CreditFeePostID as IdentityNo4.
                    query = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateModified) + "', '" + ConvertToSqlDateTime(dateModified) + "', @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.CommandText = string.Format(query, this.Name);
                    connection.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        returnValue = myReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException repex)
                {
                    SqlExceptionError(repex);
                    return "";
                }
                finally
                {
                    connection.Close(); //from the previous try statement
                }
                //Save to logfile
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            // Returns the fee post ID, or "" on error or when no row came back. An Update log
            // entry is written only for a new row.
            return returnValue;
        }
        #endregion

        #region Last Year
        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table. It can optionally require Active = 'True'. It returns
        /// "0" when no row matches or the value is empty, and "" after a SqlException. table,
        /// column and ID are placed straight into the SQL text, so they must be valid table and
        /// column names.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool isTrue = true;
            string returnValue;
            SqlCommand myCommand;
            SqlDataReader myReader;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            string activityString = "";
            // activityString starts with AND because the query already has a WHERE clause. In
            // GetLatestValue the same switch starts with WHERE instead.
            if (searchOnlyActive == isTrue)
            {
                activityString = " AND Active = 'True'";
            }
            returnValue = "";
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = connection;
                myCommand.CommandType = CommandType.Text;
                string strSelect;
                strSelect = "";
                // Example: ("CreditBill", "BillNumber", "CreditBillID", false) builds SELECT
                // BillNumber FROM CreditBill WHERE CreditBillID = IDENT_CURRENT('CreditBill').
                strSelect = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + activityString;
                myCommand.CommandText = string.Format(strSelect, this.Name);
                connection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    // If several rows matched, the last one read is kept.
                    while (myReader.Read())
                    {
                        returnValue = myReader[column].ToString();
                    }
                }
                else
                {
                    // No matching row, for example when the newest row is inactive and only active
                    // rows were requested, gives "0" rather than "".
                    returnValue = "0";
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                connection.Close(); //from the previous try statement
            }
            // A NULL column read as "" is turned into "0" as well, so only the SqlException path
            // returns "".
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }
            return returnValue;
        }
        #endregion

        #region GetLatestValue
        /// <summary>
        /// Returns MAX(column) over the whole table, or over active rows only, as a string. An
        /// empty table or a NULL maximum gives "0", and a SqlException gives "". table and column
        /// are placed straight into the SQL text, so they must be valid names. ID is not used in
        /// this method.
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool isTrue = true;
            string returnValue;
            SqlCommand myCommand;
            SqlDataReader myReader;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            string activityString = "";
            if (searchOnlyActive == isTrue)
            {
                // There is no other filter, so the active switch supplies the WHERE keyword
                // itself.
                activityString = " WHERE Active = 'True'";
            }
            returnValue = "";
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = connection;
                myCommand.CommandType = CommandType.Text;
                string strSelect;
                strSelect = "";
                // Example: BillNumber values 3, 7 and 5 give MaxValue 7. On an empty table MAX
                // returns NULL.
                strSelect = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + activityString;
                myCommand.CommandText = string.Format(strSelect, this.Name);
                connection.Open();
                myReader = myCommand.ExecuteReader();
                // An aggregate without GROUP BY always returns one row, so this branch runs even
                // on an empty table. The value is then DBNull, read as "".
                if (myReader.HasRows)
                {
                    myReader.Read();
                    returnValue = myReader["MaxValue"].ToString();
                }
                else
                {
                    returnValue = "";
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                connection.Close(); //from the previous try statement
            }
            // Turns the NULL-maximum case into "0". Callers such as CreateCreditBill can then add
            // an increment without special handling.
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }
            return returnValue;
        }
        #endregion

        #region UpdateLastBills()
        /// <summary>
        /// Returns true unconditionally; it reads and changes nothing.
        /// </summary>
        bool UpdateLastBills()
        {
            return true;
        }
        #endregion

    }
}
