/*
 * Loads the logged-in user's rights, raises every listed right to full for administrators, and
 * creates credit bills in SQL Server along with the credit posts that attach service, agreement
 * and fee posts to them. Each create method first looks for a matching open record and returns its
 * ID if one exists; otherwise it inserts a row and reads back the new identity value. New credit
 * bill numbers come from GetLatestValue as the highest stored number plus an increment, never
 * lower than a minimum. Every insert takes its audit user from loggedInUser, so
 * GetLoggedInUserDetails must have run first. Any SqlException goes to SqlExceptionError and the
 * method returns an empty string.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class Campaign : System.Windows.Forms.Form
    {


        // **********************************************************************
        // *****           SETTING MANDATORY INVOICE FIELDS                 *****
        // **********************************************************************
        private void ResetControlColours(){

        }


        // **********************************************************************
        // *****               GETTING THE LOGGED IN USER'S DETAILS          ****
        // **********************************************************************
        private void GetLoggedInUserDetails()
        {
            // Replaces loggedInUser as a whole with the result of GetUserDetails for
            // currentUserName. Any rights granted to it earlier, for example by
            // EnsureFullRightsForAdmin, are lost, so that method has to run after this one.
            loggedInUser = GetUserDetails(currentUserName);
        }



        // ***********************************************************************
        private void EnsureFullRightsForAdmin()
        {
            // Only administrators are changed. A user whose Admin flag is false keeps exactly the
            // rights that GetUserDetails loaded, and nothing here lowers any right.
            if(loggedInUser.Admin==true)
            {
                // Each area gets the same four rights (read, save new, save changes, delete) set
                // to UserAccess.Full, which overrides whatever level the stored user record held.
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The search result limit is set only for Customer, Order, Bill, Payment, Document
                // and Offer. Template, Verification, Company and Ticket have no limit set here and
                // keep their loaded value.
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
                

                // These feature flags are plain booleans rather than UserAccess levels, so an
                // administrator gets all of them switched on.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }


        // ********************************************************************
        // ********************************************************************
        // **********       CREDIT BILL FUNCTIONS            ******************
        // ********************************************************************
        // ********************************************************************

        private string CreateCreditBill(string customerID, string currency,DateTime billDate,bool finaliseCreditBill)
        {
            // Holds the ID of the open credit bill that is found or created. It stays empty when
            // no open bill exists, which is the signal for the creation branch further down.
            string creditBillID="";
            SqlConnection conn = new SqlConnection();
            // The same connection object is reused for all three database steps. Each step opens
            // it and closes it in its finally block, because calling Open on a connection that is
            // already open throws.
            conn  = ConnectToDatabase(databaseConnection2);
            try
            {
             SqlCommand loadBillProperties;
             loadBillProperties = new SqlCommand();
             loadBillProperties.Connection = conn;
             loadBillProperties.CommandType = CommandType.Text;
             string query2;
             query2 = "";
             // Finds an open credit bill for this customer and currency. If several rows match,
             // only the first row the reader returns is used. A bill created with
             // finaliseCreditBill true is stored as Billed, so later calls will not find it and
             // will create a new one.
             query2 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
             loadBillProperties.CommandText = string.Format(query2, this.Name);
             // A null currency or customer ID is sent as an empty string, which matches no real
             // customer, so the creation branch runs for that input.
             loadBillProperties.Parameters.AddWithValue("@Currency", currency ?? "");
             loadBillProperties.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                conn.Open();
                SqlDataReader result;
                result = loadBillProperties.ExecuteReader();
                if (result.HasRows)
                {
                    // Only the first row is read. The reader is not closed on its own; closing the
                    // connection in the finally block closes it too.
                    result.Read();
                    creditBillID = result["CreditBillID"].ToString();
                }
                
            }
            catch (SqlException ex)
            {
                // A database error ends the method with an empty ID, and no bill is created.
                // Callers have to treat an empty string as failure.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            // A new credit bill is created only when the customer has no open credit bill in this
            // currency. Open means active, not billed, not accounted and not terminated. If there
            // is one, its ID is reused.
            if (string.IsNullOrEmpty(creditBillID) == true)
            {
                DateTime datecreated;
                datecreated = System.DateTime.Now;
                string billNumber;
                // Passing false means the highest BillNumber is taken over all credit bills,
                // including inactive ones, so a number that was ever used is not handed out again.
                // GetLatestValue returns "0" for an empty table and "" only after a SqlException.
                string latestBillNumber = GetLatestValue("CreditBill","BillNumber","CreditBillID",false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    // An empty value here only comes from a database error inside GetLatestValue,
                    // so creation stops rather than numbering the bill from zero.
                    return "";
                }
                // The next number is the current highest plus increamentCreditBillNumber. If the
                // highest is "1041" and the increment is 1, the new bill gets 1042. A value that
                // is not an integer throws a FormatException, and the SqlException handlers do not
                // catch it.
                billNumber = System.Convert.ToString(System.Convert.ToInt32(latestBillNumber) +increamentCreditBillNumber);
                // This keeps the numbering at or above minimumCreditBillNumber. For an empty table
                // the latest value is "0", so with an increment of 1 and a minimum of 1000 the
                // first bill gets 1000 instead of 1.
                if (System.Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    billNumber = minimumCreditBillNumber.ToString();
                }
                string billName;
                string billAddress1;
                string billAddress2;
                string billZipCode;
                string billCity;
                string billCountry;
                // The address fields start empty, so a customer ID with no Customer row still gets
                // a credit bill, just with blank billing name and address.
                billName = "";
                billAddress1 = "";
                billAddress2 = "";
                billZipCode = "";
                billCity = "";
                billCountry = "";

                try
                {
                    SqlCommand loadBillProperties;
                    loadBillProperties = new SqlCommand();
                    loadBillProperties.Connection = conn;
                    loadBillProperties.CommandType = CommandType.Text;
                    string query;
                    query = "";
                    // The billing name and address are copied from the customer at creation time.
                    // The credit bill keeps its own copy, and later changes to the customer do not
                    // reach it.
                    query = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    loadBillProperties.CommandText = string.Format(query, this.Name);
                    loadBillProperties.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    conn.Open();
                    SqlDataReader result;
                    result = loadBillProperties.ExecuteReader();
                    if (result.HasRows)
                    {
                        result.Read();
                        billName = result["BillName"].ToString();
                        billAddress1 = result["BillAddress1"].ToString();
                        billAddress2 = result["BillAddress2"].ToString();
                        billZipCode = result["BillZipCode"].ToString();
                        billCity = result["BillCity"].ToString();
                        billCountry = result["BillCountry"].ToString();  
                    }
                }
                catch (SqlException ex)
                {
                    // A failure to read the customer stops creation before any insert. The bill
                    // number worked out above is not stored.
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    conn.Close();
                }

                
                try
                {
                    SqlCommand saveCreditBill;
                    saveCreditBill = new SqlCommand();
                    saveCreditBill.Connection = conn;
                    saveCreditBill.CommandType = CommandType.Text;
                    string insert;
                    insert = "";
                    // Active is set to True, while Accounted, SuspectedLoss, ActualLoss and
                    // Terminated are set to False. Billed takes finaliseCreditBill converted to
                    // "True" or "False". The bill date goes through ConvertToSqlDate, while the
                    // created and modified stamps share a single ConvertToSqlDateTime value, so
                    // they are equal on insert. The trailing select returns @@identity so that the
                    // new key can be read in the same round trip.
                    insert = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', '" + billNumber + "', @CustomerID, '" + ConvertToSqlDate(billDate) + "', '" + finaliseCreditBill + "', @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" +"', '" + ConvertToSqlDateTime(datecreated) + "', '" + ConvertToSqlDateTime(datecreated) + "', @UserName, @UserName); select @@identity as IdentityNo1";
                    saveCreditBill.CommandText = string.Format(insert, this.Name);
                    saveCreditBill.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    saveCreditBill.Parameters.AddWithValue("@Currency", currency ?? "");
                    saveCreditBill.Parameters.AddWithValue("@BillName", billName);
                    saveCreditBill.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    saveCreditBill.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    saveCreditBill.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    saveCreditBill.Parameters.AddWithValue("@BillCity", billCity);
                    saveCreditBill.Parameters.AddWithValue("@BillCountry", billCountry);
                    // UserName is the audit value for both UserCreated and UserModified. If
                    // loggedInUser is null this line throws, which is why the user details must be
                    // loaded first.
                    saveCreditBill.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    SqlDataReader result1;
                    // ExecuteReader is used instead of ExecuteNonQuery because the batch ends in a
                    // select. Its single row holds the identity value of the new row.
                    result1 = saveCreditBill.ExecuteReader();
                    if (result1.HasRows)
                    {
                        result1.Read();
                        // The identity value becomes the returned credit bill ID as a string. If
                        // the select returned no row, creditBillID stays empty.
                        creditBillID = result1["IdentityNo1"].ToString();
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

                // The audit log records an Insert on CreditBill only when a new bill was made.
                // Reusing an existing open bill writes no log entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
                // This returns the reused or new ID, or an empty string if a database step failed.
                return creditBillID;
        }

        /// <summary>
        /// The credit bill is created as not billed, so it stays open for further posts.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID,  currency,  billDate
                                    ,false);
        }

        /// <summary>
        /// The current date and time are used as the bill date. As in the three-argument overload,
        /// the bill is created as not billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate;
            // System.DateTime.Now is local time. The bill date is later passed through
            // ConvertToSqlDate.
            billDate = System.DateTime.Now;
            return CreateCreditBill(customerID,  currency,  billDate
                                    ,false);
        }



        /// <summary>
        /// This links a service post to a credit bill once. It returns the ID of an existing link
        /// if there is one, the new link's ID after an insert, or an empty string after a database
        /// error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID;
            creditServicePostID = "";
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand loadCreditServicePost;
                loadCreditServicePost = new SqlCommand();
                loadCreditServicePost.Connection = conn;
                loadCreditServicePost.CommandType = CommandType.Text;
                string query2;
                query2 = "";
                // The lookup matches the service post on any active, not terminated credit bill,
                // not only the creditBillID passed in, and it ignores the Billed flag. So if the
                // post is already on another open credit bill, that link's ID is returned and
                // nothing is inserted for this bill.
                query2 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                loadCreditServicePost.CommandText = string.Format(query2, this.Name);
                // A null servicePostID is sent as an empty string. That matches no active link, so
                // an insert with an empty ServicePostID follows.
                loadCreditServicePost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                conn.Open();
                SqlDataReader result;
                result = loadCreditServicePost.ExecuteReader();
                if (result.HasRows)
                {
                    result.Read();
                    creditServicePostID = result["CreditServicePostID"].ToString();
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
            // Only when no active link exists is a new CreditServicePost row inserted. This keeps
            // a service post from being credited twice while its credit bill is live.
            if (string.IsNullOrEmpty(creditServicePostID) == true)
            {
            DateTime datecreated;
            datecreated = System.DateTime.Now;
                try
                {
                    SqlCommand saveCreditServicePost;
                    saveCreditServicePost = new SqlCommand();
                    saveCreditServicePost.Connection = conn;
                    saveCreditServicePost.CommandType = CommandType.Text;
                    string insert;
                    insert = "";
                    // The new link is Active and not Terminated, with equal created and modified
                    // stamps. The trailing select returns the new identity under its own column
                    // alias, which the next lines read.
                    insert = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @ServicePostID, '" + "False" + "', '" + ConvertToSqlDateTime(datecreated) + "', '" + ConvertToSqlDateTime(datecreated) + "', @UserName, @UserName); select @@identity as IdentityNo2";
                    saveCreditServicePost.CommandText = string.Format(insert, this.Name);
                    saveCreditServicePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    saveCreditServicePost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    saveCreditServicePost.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    SqlDataReader result1;
                    result1 = saveCreditServicePost.ExecuteReader();
                    if (result1.HasRows)
                    {
                        result1.Read();
                        creditServicePostID = result1["IdentityNo2"].ToString();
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
                // Adding a post counts as an Update of the parent credit bill in the audit log,
                // keyed by creditBillID and not by the new post ID. It is written only when a link
                // was inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditServicePostID;
        }


        /// <summary>
        /// This does the same as CreateCreditServicePost for agreement posts. It reuses an active
        /// link on any active, non-terminated credit bill, or inserts a new CreditAgreementPost row
        /// and returns its identity.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID;
            creditAgreementPostID = "";
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand loadCreditAgreementPost;
                loadCreditAgreementPost = new SqlCommand();
                loadCreditAgreementPost.Connection = conn;
                loadCreditAgreementPost.CommandType = CommandType.Text;
                string query2;
                query2 = "";
                // As with service posts, a match on any live credit bill counts, so an agreement
                // post that is already credited elsewhere is not linked to creditBillID.
                query2 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                loadCreditAgreementPost.CommandText = string.Format(query2, this.Name);
                loadCreditAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                conn.Open();
                SqlDataReader result;
                result = loadCreditAgreementPost.ExecuteReader();
                if (result.HasRows)
                {
                    result.Read();
                    creditAgreementPostID = result["CreditAgreementPostID"].ToString();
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
            // The branch is reached only when no live link was found. A SqlException in the lookup
            // returns "" before this point, so no insert happens after a failed check.
            if (string.IsNullOrEmpty(creditAgreementPostID) == true)
            {
                DateTime datecreated;
                datecreated = System.DateTime.Now;
                try
                {
                    SqlCommand saveCreditAgreementPost;
                    saveCreditAgreementPost = new SqlCommand();
                    saveCreditAgreementPost.Connection = conn;
                    saveCreditAgreementPost.CommandType = CommandType.Text;
                    string insert;
                    insert = "";
                    insert = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "', '" + ConvertToSqlDateTime(datecreated) + "', '" + ConvertToSqlDateTime(datecreated) + "', @UserName, @UserName); select @@identity as IdentityNo3";
                    saveCreditAgreementPost.CommandText = string.Format(insert, this.Name);
                    saveCreditAgreementPost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    saveCreditAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    saveCreditAgreementPost.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    SqlDataReader result1;
                    result1 = saveCreditAgreementPost.ExecuteReader();
                    if (result1.HasRows)
                    {
                        result1.Read();
                        creditAgreementPostID = result1["IdentityNo3"].ToString();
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
                // The parent credit bill is logged as updated, in the same way as for service
                // posts.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        /// <summary>
        /// This handles fee posts in the same way as service and agreement posts: it reuses an
        /// existing live link, or inserts a CreditFeePost row and returns its new identity.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID;
            creditFeePostID = "";
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand loadCreditFeePost;
                loadCreditFeePost = new SqlCommand();
                loadCreditFeePost.Connection = conn;
                loadCreditFeePost.CommandType = CommandType.Text;
                string query2;
                query2 = "";
                // Links on inactive or terminated credit bills are ignored, so a fee post whose
                // earlier credit bill was terminated can be linked again.
                query2 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                loadCreditFeePost.CommandText = string.Format(query2, this.Name);
                loadCreditFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                conn.Open();
                SqlDataReader result;
                result = loadCreditFeePost.ExecuteReader();
                if (result.HasRows)
                {
                    result.Read();
                    creditFeePostID = result["CreditFeePostID"].ToString();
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
            // An empty ID after the lookup means no live link exists, so a new link row is
            // created.
            if (string.IsNullOrEmpty(creditFeePostID) == true)
            {
                DateTime datecreated;
                datecreated = System.DateTime.Now;
                try
                {
                    SqlCommand saveCreditFeePost;
                    saveCreditFeePost = new SqlCommand();
                    saveCreditFeePost.Connection = conn;
                    saveCreditFeePost.CommandType = CommandType.Text;
                    string insert;
                    insert = "";
                    insert = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "', '" + ConvertToSqlDateTime(datecreated) + "', '" + ConvertToSqlDateTime(datecreated) + "', @UserName, @UserName); select @@identity as IdentityNo4";
                    saveCreditFeePost.CommandText = string.Format(insert, this.Name);
                    saveCreditFeePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    saveCreditFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    saveCreditFeePost.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    conn.Open();
                    SqlDataReader result1;
                    result1 = saveCreditFeePost.ExecuteReader();
                    if (result1.HasRows)
                    {
                        result1.Read();
                        creditFeePostID = result1["IdentityNo4"].ToString();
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
                // The log entry names the parent credit bill, not the fee post link.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // This returns the existing or new link ID, or "" if either query failed.
            return creditFeePostID;
        }
        


        // ********************************************************************
        // ********************************************************************
        // **********   END OF     CREDIT BILL FUNCTIONS            ***********
        // ********************************************************************
        // ********************************************************************


        // ********************************************************************
        // ********************************************************************
        // **********       UNIVERSAL SQL/DATA FUNCTIONS            ***********
        // ********************************************************************
        // ********************************************************************
        private string OLD_GetLatestValue(string table, string column, string ID,bool searchOnlyActive)
        {
            // Compared with searchOnlyActive, this constant makes true add the Active filter and
            // false leave the query unfiltered.
            const bool useSearchCriteria = true;
            string latestValue;
            latestValue = "";
            string activeSearchText = "";
            if(searchOnlyActive==useSearchCriteria){
                activeSearchText = " AND Active = 'True'";
            }
            string query2;
            System.Data.SqlClient.SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            latestValue = "";
            try
            {
                SqlCommand getLatest;
                getLatest = new SqlCommand();
                getLatest.Connection = conn;
                getLatest.CommandType = CommandType.Text;
                query2 = "";
                // Reads the column from the row whose key equals IDENT_CURRENT for the table,
                // which is the last identity value generated for it. With the Active filter, a
                // last row that is inactive yields no rows.
                query2 = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + activeSearchText;
                getLatest.CommandText = string.Format(query2, this.Name);

                conn.Open();
                SqlDataReader result;
                result = getLatest.ExecuteReader();
                if (result.HasRows)
                {
                // The loop keeps the value from the last row read, though a match on a single key
                // value normally gives one row.
                while(result.Read()){
                    latestValue = result[column].ToString();
                }
            }
            else
            {
                // With no matching row, such as an empty table or a last row excluded by the
                // Active filter, the result is "0".
                latestValue = "0";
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
        // A NULL column value turns into an empty string through ToString and is reported as "0"
        // here. An empty string returned earlier, from the catch block, still means a database
        // error.
        if(string.IsNullOrEmpty(latestValue))
        {
            latestValue = "0";
        }
        return latestValue;
    }

        /// <summary>
        /// Returns the highest value of a column as a string, optionally over active rows only. It
        /// returns "0" when there is none, and "" after a SqlException, which CreateCreditBill
        /// treats as failure. The ID argument is not used in the query.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
{
            const bool useSearchCriteria = true;
            string latestValue;
    latestValue = "";
            string activeSearchText = "";
    // With true, the WHERE clause limits MAX to rows with Active = 'True'. With false, every row
    // in the table counts.
    if(searchOnlyActive==useSearchCriteria){
        activeSearchText = " WHERE Active = 'True'";
    }
    string query2;
    System.Data.SqlClient.SqlConnection conn = new SqlConnection();
    conn = ConnectToDatabase(databaseConnection2);
    latestValue = "";
    try
    {
        SqlCommand getLatest;
        getLatest = new SqlCommand();
        getLatest.Connection = conn;
        getLatest.CommandType = CommandType.Text;
        query2 = "";
        // The table and column names are joined straight into the SQL text, so only names chosen
        // in code should be passed. MAX over no rows still returns one row holding NULL.
        query2 = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + activeSearchText;
        getLatest.CommandText = string.Format(query2, this.Name);
        conn.Open();
        SqlDataReader result;
        result = getLatest.ExecuteReader();
        if (result.HasRows)
            {
            result.Read();
                // A NULL maximum from an empty or fully filtered table becomes an empty string
                // here. The check below then turns it into "0".
                latestValue = result["MaxValue"].ToString();
            }
            else
            {
            latestValue = "";
            }
        }
    catch (SqlException ex)
    {
        // A database error returns an empty string, not "0", so callers can tell it apart from an
        // empty table.
        SqlExceptionError(ex);
        return "";
        }
    finally
    {
        conn.Close();
        }
    // This maps the empty or all-NULL case to "0", so the next number derived from it starts from
    // zero plus the caller's increment.
    if(string.IsNullOrEmpty(latestValue))
        {
        latestValue = "0";
        }
    return latestValue;
        }

        private bool UpdateLastBills(){
            return true;
        }




        // ********************************************************************
        // ********************************************************************
        // **********   END OF     UNIVERSAL SQL/DATA FUNCTIONS     ***********
        // ********************************************************************
        // ********************************************************************
    }
}
