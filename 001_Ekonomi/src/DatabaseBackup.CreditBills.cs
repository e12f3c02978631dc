/*
 * Creates credit bill rows in SQL Server, plus the rows that link service, agreement and fee posts
 * to a credit bill, and gives the logged-in user full rights when that user is an admin. Each
 * create method first looks for a matching existing row and returns its ID; it inserts a new row
 * only when none is found, so repeated calls with the same input give back the same ID. A new
 * credit bill number is the current maximum from GetLatestValue plus an increment, raised to a
 * minimum if needed. Every database step opens the connection from ConnectToDatabase and closes it
 * in a finally block. On a SqlException it reports through SqlExceptionError and returns an empty
 * string instead of an ID, and each insert path ends with an InsertLogEntry call.
 */
using System;
using System.IO.Compression;
using System.Management;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web;
using BarcodeLib;

namespace Ekonomi
{
    public partial class DatabaseBackup : Form
    {
        #region Verify logged on user
        /// <summary>
        /// Only when Admin is true, this sets every read, save-new, save-changes and delete right
        /// below to UserAccess.Full, sets the customer, order, bill, payment, document and offer
        /// search caps to 32766, and turns on each feature switch listed. A non-admin user is left
        /// exactly as loaded. Only the loggedInUser fields in memory change, and nothing here
        /// writes the rights to the database.
        /// </summary>
        void EnsureFullRightsForAdmin()
        {
            bool adminTrue = true;
            if (loggedInUser.Admin == adminTrue)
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

                // These feature switches are plain booleans rather than UserAccess levels, so they
                // are simply set to true.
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
        #region Create database rows for credit bills and their posts
        //creditbill
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // Returns the ID of the customer's open credit bill in the given currency, creating
            // one if needed. Open means Active is true and Billed, Accounted and Terminated are
            // all false. An existing match is reused as is, so billDate and finaliseCreditBill
            // only matter when a new bill is inserted. An empty string means a database error or
            // that no bill number could be derived.
            string billNumber;
            string retval = "";
            SqlConnection myConnection = new SqlConnection();
            // The same connection object is opened and closed once per query below. Each finally
            // must close it, because calling Open on a SqlConnection that is already open throws
            // InvalidOperationException.
            myConnection = ConnectToDatabase(databaseConnection2);
            
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    cmdText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                    // The query text has no {0} placeholder, so formatting it with the form's Name
                    // leaves it unchanged; the values travel only as parameters.
                    myCommand.CommandText = string.Format(cmdText, Name);
                    // Null arguments are sent as empty strings rather than DBNull, so AddWithValue
                    // always gets a string value.
                    myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myConnection.Open();
                    SqlDataReader myReader;
                    myReader = myCommand.ExecuteReader();
                    // Only the first row is read, so if several open bills exist for this customer
                    // and currency, whichever one the server returns first is used.
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retval = myReader["CreditBillID"].ToString();
                    }

                }
                catch (SqlException exSQL)
                {
                    // The error is reported and turned into an empty ID; the finally block still
                    // closes the connection before the method returns.
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
            // Reached with an empty retval only when no open bill was found, because a query error
            // has already returned.
            if (string.IsNullOrEmpty(retval))
            {
                
                SqlCommand myCommand;
                SqlDataReader myReader;
                // Takes MAX(BillNumber) over all credit bills, active or not, so the number of a
                // deactivated bill still counts. GetLatestValue returns "0" for an empty table and
                // "" only on a SqlException, which is the case stopped here.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Example: with a stored maximum of 1041, an increment of 1 and a minimum of 5000,
                // 1042 is below the minimum, so the new number becomes 5000; a maximum of 5000
                // gives 5001. Convert.ToInt32 requires the stored maximum to be an integer string.
                billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber) billNumber = minimumCreditBillNumber.ToString();
                DateTime dateCreated = DateTime.Now;
                // Billing name and address default to empty strings so the insert still runs when
                // the customer row is missing. They are copied from the customer into the credit
                // bill row itself.
                string cBill, cAdress1, cAdress2, cZipCode, cCity, cCountry;
                cBill = "";
                cAdress1 = cBill;
                cAdress2 = cBill; 
                cZipCode = cBill; 
                cCity = cBill; 
                cCountry = cBill; 
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    cmdText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myConnection.Open();
                    myReader = myCommand.ExecuteReader();
                    // If no customer matches, the empty defaults are kept.
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        cBill = myReader["BillName"].ToString(); ;
                        cAdress1 = myReader["BillAddress1"].ToString(); ;
                        cAdress2 = myReader["BillAddress2"].ToString(); 
                        cZipCode = myReader["BillZipCode"].ToString(); ;
                        cCity = myReader["BillCity"].ToString(); ;
                        cCountry = myReader["BillCountry"].ToString(); ;
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    // A failed address lookup returns before the insert, so no bill is created.
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";

                    // Flags are written as the literals 'True' and 'False', matching how the
                    // lookup above compares them. finaliseCreditBill.ToString() yields "True" or
                    // "False" in the same form and fills Billed, so a finalised bill is not found
                    // again by that lookup. DateCreated and DateModified share one timestamp, and
                    // the trailing select @@identity returns the new CreditBillID in the same
                    // batch.
                    cmdText = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', '" + billNumber + "', @CustomerID, '" + ConvertToSqlDate(billDate) + "', '" + finaliseCreditBill.ToString() + "', @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserName, @UserName); select @@identity as IdentityNo1";
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    myCommand.Parameters.AddWithValue("@BillName", cBill);
                    myCommand.Parameters.AddWithValue("@BillAddress1", cAdress1);
                    myCommand.Parameters.AddWithValue("@BillAddress2", cAdress2);
                    myCommand.Parameters.AddWithValue("@BillZipCode", cZipCode);
                    myCommand.Parameters.AddWithValue("@BillCity", cCity);
                    myCommand.Parameters.AddWithValue("@BillCountry", cCountry);
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    myReader = myCommand.ExecuteReader();
                    // If the identity read yields no row, retval stays empty, and that empty ID is
                    // still logged and returned.
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retval = myReader["IdentityNo1"].ToString();
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                // Logged as an Insert on CreditBill, keyed by the new ID.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", retval);
            }
            return retval;
        }
        /// <summary>
        /// Defaults to a bill that is not finalised.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local time as the bill date and leaves the bill not finalised.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Links a service post to a credit bill and returns the ID of the link row. If the service
        /// post already has an active link to any active, non-terminated credit bill, that link's
        /// ID is returned and creditBillID is ignored. Calling again with the same service post
        /// therefore does not add a second link. An empty string means a database error.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string retval = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
                SqlCommand myCommand;
                SqlDataReader myReader;
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    // Implicit join: the link row and its credit bill must both be active, and the
                    // bill must not be terminated. Links on terminated bills are not found, so the
                    // same post can then be linked again.
                    cmdText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    myConnection.Open();
                    myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retval = myReader["CreditServicePostID"].ToString();
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
            // Only reached when no existing link was found, because a query error has already
            // returned.
            if (string.IsNullOrEmpty(retval))
            {
                DateTime dateCreated = DateTime.Now;
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    // The new row is active and not terminated, and it carries the current user as
                    // creator and modifier. select @@identity returns the new CreditServicePostID
                    // in the same batch.
                    cmdText = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @ServicePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserName, @UserName); select @@identity as IdentityNo2";
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retval = myReader["IdentityNo2"].ToString();
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                // Recorded as an Update of the credit bill keyed by creditBillID, not as an insert
                // of the link row; the existing-link path logs nothing.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return retval;
        }
        /// <summary>
        /// Same find-or-insert flow as CreateCreditServicePost, applied to agreement posts. An
        /// active link from this agreement post to any live credit bill is returned as is;
        /// otherwise a new CreditAgreementPost row is inserted for creditBillID.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string retval = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand myCommand;
            SqlDataReader myReader;
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand.CommandText = string.Format(cmdText, Name);
                myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    retval = myReader["CreditAgreementPostID"].ToString();
                }

            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return "";
            }
            finally
            {
                myConnection.Close();
            }
            if (string.IsNullOrEmpty(retval))
            {
                DateTime dateCreated = DateTime.Now;
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    // The alias IdentityNo3 is the name the reader uses below to get the new link
                    // ID.
                    cmdText = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserName, @UserName); select @@identity as IdentityNo3";
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retval = myReader["IdentityNo3"].ToString();
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                // As for service posts, the change is recorded against the credit bill.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return retval;
        }
        /// <summary>
        /// Same find-or-insert flow for fee posts: the ID of an existing active CreditFeePost on a
        /// live credit bill is returned in place of inserting a new link for creditBillID.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string retval = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand myCommand;
            SqlDataReader myReader;
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand.CommandText = string.Format(cmdText, Name);
                myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    retval = myReader["CreditFeePostID"].ToString();
                }

            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return "";
            }
            finally
            {
                myConnection.Close();
            }
            if (string.IsNullOrEmpty(retval))
            {
                DateTime dateCreated = DateTime.Now;
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    cmdText = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateCreated) + "', '" + ConvertToSqlDateTime(dateCreated) + "', @UserName, @UserName); select @@identity as IdentityNo4";
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retval = myReader["IdentityNo4"].ToString();
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                // Logged against the credit bill, and only when a new link row was attempted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return retval;
        }
        #endregion
        #region Miscellaneous
        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table. When searchOnlyActive is set, that row must also be
        /// active. Returns "0" when no such row exists or the value is null, and "" on a
        /// SqlException.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool activeTrue = true;
            string activeCond = "";
            // Starts with AND because the query already has a WHERE clause on the identity value.
            if (searchOnlyActive == activeTrue) activeCond = " AND Active = 'True'";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            
            string retval = "";
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    // table, column and ID are concatenated into the SQL text as identifiers
                    // rather than passed as parameters.
                    cmdText = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + activeCond;
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myConnection.Open();
                    SqlDataReader myReader;
                    myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        // If more than one row matches, the value from the last row read is kept.
                        while (myReader.Read())
                        {
                            retval = myReader[column].ToString();
                        }
                    }
                    else
                    {
                        retval = "0";
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
                if (string.IsNullOrEmpty(retval))
			    {
                    retval = "0";
			    }
                return retval;
        }
        /// <summary>
        /// Returns MAX(column) as a string, taken over the whole table, or only over rows with
        /// Active true when searchOnlyActive is set. An aggregate without GROUP BY always yields
        /// one row, so HasRows is true even for an empty table. MAX is then NULL, which reads as an
        /// empty string, and the check below turns it into "0". Only a SqlException produces "".
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool activeTrue = true;
            string activeCond = "";
            // Here the condition opens the WHERE clause itself, since the MAX query has no other
            // filter.
            if (searchOnlyActive == activeTrue) activeCond = " WHERE Active = 'True'";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            
                string retval = "";
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string cmdText = "";
                    // table and column are concatenated into the text as identifiers. The result
                    // is aliased MaxValue, so the reader does not depend on the column name.
                    cmdText = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + activeCond;
                    myCommand.CommandText = string.Format(cmdText, Name);
                    myConnection.Open();
                    SqlDataReader myReader;
                    myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        retval = myReader["MaxValue"].ToString();
                    }
                    else
                    {
                        retval = "";
                    }

                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }
                // Example: an empty CreditBill table gives NULL, read as "" and returned as "0",
                // so CreateCreditBill counts up from 0 plus its increment before applying the
                // minimum.
                if (string.IsNullOrEmpty(retval))
			    {
                    retval = "0";
			    }
                return retval;
        }
        /// <summary>
        /// Always returns true and reads or writes no data.
        /// </summary>
        bool UpdateLastBills()
        {
            return true;
        }
        #endregion
    }
}
