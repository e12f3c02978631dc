/*
 * Gives an administrator every access right and manages credit bills in the database: it finds or
 * creates an open credit bill for a customer and currency, and links service, agreement and fee
 * posts to a bill. Each database method follows the same pattern. It gets a connection from
 * ConnectToDatabase and runs a parameterized lookup, then closes the connection. If nothing was
 * found, it opens the connection again to insert a row and reads the new id back with select
 * @@identity. SQL errors go to SqlExceptionError and make the method return an empty string, and
 * GetLatestValue supplies the highest existing bill number that CreateCreditBill builds the next
 * number from.
 */
namespace Ekonomi
{
    #region

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Windows.Forms;

    #endregion

    public partial class Note : Form
    {
        #region Ενέργειες  #################################################################################

        #region Ενεργείες λόγω ανώτερου ρόλου πρόσβασης

        /// <summary>
        /// this method gives adminstrator full access to everything.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            // Rights are only ever raised here: a user whose Admin is not true keeps whatever
            // rights were already loaded, because the block below is the only work this method
            // does.
            var admin = true;

            // if Admin, allow everything
            if (this.loggedInUser.Admin == admin)
            {
                // Each entity gets all four rights (read, save new, save changes, delete) set to
                // UserAccess.Full, in turn for customers, templates, orders, bills, payments,
                // verifications, companies, tickets, documents and offers.
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // Entities with a search-result cap all get the same value, here and for orders,
                // bills, payments, documents and offers; templates, verifications, companies and
                // tickets have no cap set in this method.
                this.loggedInUser.CustomerMaxSearchResults = 32766;

                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;

                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 32766;

                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 32766;

                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 32766;

                this.loggedInUser.VerificationRead = UserAccess.Full;
                this.loggedInUser.VerificationSaveNew = UserAccess.Full;
                this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
                this.loggedInUser.VerificationDelete = UserAccess.Full;

                this.loggedInUser.CompanyRead = UserAccess.Full;
                this.loggedInUser.CompanySaveNew = UserAccess.Full;
                this.loggedInUser.CompanySaveChanges = UserAccess.Full;
                this.loggedInUser.CompanyDelete = UserAccess.Full;

                this.loggedInUser.TicketRead = UserAccess.Full;
                this.loggedInUser.TicketSaveNew = UserAccess.Full;
                this.loggedInUser.TicketSaveChanges = UserAccess.Full;
                this.loggedInUser.TicketDelete = UserAccess.Full;

                this.loggedInUser.DocumentRead = UserAccess.Full;
                this.loggedInUser.DocumentSaveNew = UserAccess.Full;
                this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
                this.loggedInUser.DocumentDelete = UserAccess.Full;
                this.loggedInUser.DocumentMaxSearchResults = 32766;

                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 32766;

                // The feature switches are plain booleans rather than UserAccess values, and all
                // seven are turned on.
                this.loggedInUser.Print = true;
                this.loggedInUser.Settings = true;
                this.loggedInUser.Backup = true;
                this.loggedInUser.PrintTemplate = true;
                this.loggedInUser.MassUpdate = true;
                this.loggedInUser.Export = true;
                this.loggedInUser.Email = true;
            }
        }

        #endregion

        #region Credit billing

        /// <summary>
        /// This function opens a new or existing credit bill for a customer. 
        /// </summary>
        /// <param name="customerID">This is to identify who is to have the creditbill</param>
        /// <param name="currency">informs the appopriate currency in the creditbill</param>
        /// <param name="billDate">sets the billing date</param>
        /// <param name="finaliseCreditBill">False means don't finalyse just yet.
        /// True indicates that when the bill is created it shall be marked as billed.
        /// </param>
        /// <returns>The CreditBillID, or empty on a database error</returns>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // The connection object made here is replaced by the one ConnectToDatabase returns,
            // and that one is reused by every query in this method.
            SqlConnection myConnection2 = new SqlConnection();

            myConnection2 = ConnectToDatabase(this.databaseConnection2);

            // Stays empty until an open bill is found or a new one is inserted; empty is also what
            // callers get back after any SqlException.
            string creditBillId = string.Empty;
            SqlCommand cmd = new SqlCommand();

            try
            {
                cmd.Connection = myConnection2;
                cmd.CommandType = CommandType.Text;
                string SQLSELECTCommands = "";

                // A bill counts as open only when it is active and not billed, accounted or
                // terminated, and it must match both currency and customer; the flags are compared
                // as the text 'True' or 'False'.
                SQLSELECTCommands = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";

                // The SQL has no {0} placeholder, so string.Format returns it unchanged and
                // this.Name does not enter the query.
                cmd.CommandText = string.Format(SQLSELECTCommands, this.Name);
                // A null currency or customer is searched as an empty string rather than as SQL
                // NULL, and the insert below stores it the same way.
                cmd.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                // Each later Open on this connection needs it closed first, since
                // SqlConnection.Open on an already open connection throws
                // InvalidOperationException; the finally blocks take care of that.
                myConnection2.Open();
                {
                    // Do I have open bill???

                    SqlDataReader creditbillReader3 = cmd.ExecuteReader();
                    // If several open bills match, only the first row the reader returns is used;
                    // the query has no ORDER BY, so which row comes first is up to the database.
                    if (creditbillReader3.HasRows)
                    {
                        creditbillReader3.Read();

                        // ToString gives the id in the string form this method returns.
                        creditBillId = (creditbillReader3["CreditBillID"]).ToString();
                    }
                }
            }
            catch (SqlException ex)
            {
                // Reports the error through the form's shared handler; the finally block still
                // closes the connection before the empty string is returned.
                this.SqlExceptionError(ex); 

                return string.Empty;
            }
            finally
            { 
                // Closing the connection also closes the reader still open on it, freeing the
                // connection for the next Open.
                myConnection2.Close();
            }

            //No creditbill was found, create new

            if (string.IsNullOrEmpty(creditBillId))
            {

                // Taken once so the new row's DateCreated and DateModified carry the same
                // timestamp.
                DateTime DateCreated = DateTime.Now;

                // The next number is the highest BillNumber over all CreditBill rows, active or
                // not, plus the configured increment, e.g. max 1041 with increment 1 gives 1042.
                // On an empty table GetLatestValue returns "0", so the first bill gets the
                // increment, which the minimum check below then raises. If GetLatestValue hit a
                // database error it returns empty, and so does this method.
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Convert.ToInt32 throws FormatException or OverflowException if the stored
                // maximum is not an integer in Int32 range, and the handlers in this method catch
                // only SqlException.
                var newBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                // Example with a minimum of 5000: a maximum of 1041 and increment 1 give 1042,
                // which is below 5000, so the bill gets 5000, and later bills continue 5001, 5002
                // from the new maximum.
                if (Convert.ToInt32(newBillNumber) < this.minimumCreditBillNumber)
                {
                    newBillNumber = this.minimumCreditBillNumber.ToString();
                }

                // These start empty so that a customer with no matching row still gets a bill,
                // only with a blank billing name and address.
                string BillName = string.Empty;
                string BillAddress1 = string.Empty;
                string BillAddress2 = string.Empty;
                string BillZipCode = string.Empty;
                string BillCity = string.Empty;
                string BillCountry = string.Empty;

                try
                {
                    // A separate command on the same connection, which the finally above closed
                    // and which is reopened below.
                    SqlCommand cmdInvoice = new SqlCommand();
                    cmdInvoice.Connection = myConnection2;
                    cmdInvoice.CommandType = CommandType.Text;
                    string SQLSELECTInvoice = "";
                    
                    //Get Invoice information for this particular customer
                    SQLSELECTInvoice = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";

                    cmdInvoice.CommandText = string.Format(SQLSELECTInvoice, this.Name);
                    // Same null-to-empty rule as the open-bill lookup, so both queries look for
                    // the same customer.
                    cmdInvoice.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                    myConnection2.Open();
                    SqlDataReader rdr2 = cmdInvoice.ExecuteReader();
                    // Only the first matching customer row is read.
                    if (rdr2.HasRows)
                    {
                        rdr2.Read();

                        // All six fields are copied as text, and a database NULL becomes an empty
                        // string through DBNull.ToString.
                        BillName = rdr2["BillName"].ToString();
                        BillAddress1 = rdr2["BillAddress1"].ToString();
                        BillAddress2 = rdr2["BillAddress2"].ToString();
                        BillZipCode = rdr2["BillZipCode"].ToString();
                        BillCity = rdr2["BillCity"].ToString();
                        BillCountry = rdr2["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    
                    // Failing to read the customer stops the whole bill; nothing has been inserted
                    // at this point.
                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }

                try
                {                    
                    //Create new Creditbill
                    SqlCommand cmd2a = new SqlCommand();
                    cmd2a.Connection = myConnection2;
                    cmd2a.CommandType = CommandType.Text;
                    string SQLINSERTCommands = "";
                    // The pieces are joined into one INSERT followed by a SELECT; the quoted
                    // literals set Active to 'True', Billed to finaliseCreditBill as 'True' or
                    // 'False', Accounted, SuspectedLoss, ActualLoss and Terminated to 'False', and
                    // Comment to an empty string, while the other columns come from parameters.
                    string[] SQLquery =
                    {
                        "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('",
                            "True", "', @BillNumber, @CustomerID, @BillDate, '", finaliseCreditBill.ToString(), "', @Currency, '",
                        "False", "', '", "" ,
                        "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '", "False" ,
                        "', '", "False" ,
                        "', '", "False" ,
                        "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1"
                    };
                    // Joining the array gives one SQL batch, so the insert and the identity query
                    // run on the same session, which @@identity needs.
                    SQLINSERTCommands = string.Concat(SQLquery);
                    cmd2a.CommandText = string.Format(SQLINSERTCommands, this.Name);
                    // The bill number goes in as the text form of the integer computed above.
                    cmd2a.Parameters.AddWithValue("@BillNumber", newBillNumber);
                    cmd2a.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                    // BillDate goes through ConvertToSqlDate, while the created and modified
                    // stamps go through ConvertToSqlDateTime.
                    cmd2a.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate));
                    cmd2a.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                    cmd2a.Parameters.AddWithValue("@BillName", BillName);
                    cmd2a.Parameters.AddWithValue("@BillAddress1", BillAddress1);
                    cmd2a.Parameters.AddWithValue("@BillAddress2", BillAddress2);
                    cmd2a.Parameters.AddWithValue("@BillZipCode", BillZipCode);
                    cmd2a.Parameters.AddWithValue("@BillCity", BillCity);
                    cmd2a.Parameters.AddWithValue("@BillCountry", BillCountry);
                    cmd2a.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(DateCreated));
                    cmd2a.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(DateCreated));
                    // A null user name is stored as an empty string for both the creating and the
                    // modifying user.
                    cmd2a.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? string.Empty);
                    cmd2a.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
                    myConnection2.Open();
                    // The INSERT returns no result set, so the reader's first result is the select
                    // of @@identity, the last identity value made in this session.
                    SqlDataReader creditbillReader = cmd2a.ExecuteReader();
                    if (creditbillReader.HasRows)
                    {
                        creditbillReader.Read();

                        // The identity comes back as text, e.g. 17 becomes "17", the same form the
                        // open-bill lookup returns.
                        creditBillId = creditbillReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);

                    // A failed insert returns empty and skips the log entry below.
                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }

                // Only a newly inserted bill is logged; when an open bill already existed this
                // whole block is skipped, including finaliseCreditBill, so that flag never changes
                // an existing bill.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillId);
            }

       
            // Holds the id of the existing open bill or of the newly inserted one.
            return creditBillId;
        }

        /// <summary>
        /// Short form of CreateCreditBill, the bill is not finalised
        /// </summary>
        /// <param name="customerID">Customer id</param>
        /// <param name="currency">currency</param>
        /// <param name="billDate">date of bill</param>
        /// <returns>string</returns>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate) => this.CreateCreditBill(customerID, currency, billDate, false);

        /// <summary>
        /// Short form of CreateCreditBill, sets default values
        /// </summary>
        /// <param name="customerID">Customer id</param>
        /// <param name="currency">currency</param>
        /// <returns>string</returns>
        private string CreateCreditBill(string customerID, string currency)
        {
            // Uses the current local date and time as the bill date, and like the three-argument
            // form never finalises the bill.
            DateTime billDate = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        #endregion

        #region post / spec

        /// <summary>
        /// This method registers the service post that is used on the bill
        /// </summary>
        /// <param name="creditBillID">creditbill id</param>
        /// <param name="servicePostID">service post id</param>
        /// <returns>string</returns>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection myConnection2 = new SqlConnection();

            myConnection2 = ConnectToDatabase(this.databaseConnection2);

            // Empty on entry; becomes either the id of an existing link row or of a newly inserted
            // one.
            string creditServicePostID = "";
            SqlCommand cmd = new SqlCommand();
            SqlDataReader rdr;

            try
            {
          
                cmd.Connection = myConnection2;
                cmd.CommandType = CommandType.Text;
                string SQLSELECTCommands = "";
                // The lookup matches the service post on any active, non-terminated bill, not only
                // on creditBillID, so a post already linked to another live bill returns that
                // link's id and nothing is inserted.
                SQLSELECTCommands = @"SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";


                cmd.CommandText = string.Format(SQLSELECTCommands, this.Name);
                // A null servicePostID is searched as an empty string here and stored that way by
                // the insert below.
                cmd.Parameters.AddWithValue("@ServicePostID", servicePostID ?? string.Empty);

                myConnection2.Open();

                rdr = cmd.ExecuteReader();
                // With several matching links, the first row returned is used.
                if (rdr.HasRows)
                {
                    rdr.Read();

                    creditServicePostID = (rdr["CreditServicePostID"]).ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                
                // The finally block closes the connection before this empty result reaches the
                // caller.
                return "";
            }
            finally
            { 
                myConnection2.Close();
            }

            // A link is inserted only when no live bill already holds this service post.
            if (string.IsNullOrEmpty(creditServicePostID))
                {
                    // One timestamp serves as both DateCreated and DateModified.
                    DateTime DateCreated = DateTime.Now;

                    try
                    {
                        // A new command replaces the lookup command, so its @ServicePostID
                        // parameter is not carried over into the insert; the connection closed by
                        // the finally above is reopened below.
                        cmd = new SqlCommand();
                        cmd.Connection = myConnection2;
                        cmd.CommandType = CommandType.Text;
                        string SQLINSERTCommands = "";
                        // The new row is written with Active 'True' and Terminated 'False', so
                        // later calls for the same service post find it through the lookup above
                        // while its bill stays active and not terminated.
                        string[] SQLquery =
                                  {
                                      "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('", "True", "', @CreditBillID, @ServicePostID, '",
                                      "False", "', @DateCreated, @DateModified, @UserCreated, @UserModified",
                                      "); select @@identity as IdentityNo2"
                                  };
                        SQLINSERTCommands = string.Concat(SQLquery);
                        cmd.CommandText = string.Format(SQLINSERTCommands, this.Name);
                        cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? string.Empty);
                        cmd.Parameters.AddWithValue("@ServicePostID", servicePostID ?? string.Empty);
                        cmd.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(DateCreated));
                        cmd.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(DateCreated));
                        cmd.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? string.Empty);
                        cmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
                        myConnection2.Open();
                        SqlDataReader servicePostIDReader = cmd.ExecuteReader();
                        if (servicePostIDReader.HasRows)
                        {
                            servicePostIDReader.Read();

                            // IdentityNo2 is only the column alias of the identity select; each
                            // post method reads back its own alias.
                            creditServicePostID = (servicePostIDReader["IdentityNo2"]).ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        
                        return "";
                    }
                    finally
                    {
                        myConnection2.Close();
                    }
                    // The change is logged as an update of the credit bill rather than as an
                    // insert into CreditServicePost, and only when a link row was inserted.
                    this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                }

            // An existing link's id, a new link's id, or empty after a SQL error.
            return creditServicePostID;
        }

        #endregion

        #region Post / spec - Services and fees

        /// <summary>
        /// This method registers the ags post that is used on the bill
        /// </summary>
        /// <param name="creditBillID">creditbill id</param>
        /// <param name="agreementPostID">ags post id</param>
        /// <returns>string</returns>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection myConnection2 = new SqlConnection();

            myConnection2 = ConnectToDatabase(this.databaseConnection2);

            // Holds the id of the CreditAgreementPost link, found or created, that this method
            // returns.
            string creditAgreementPostId = "";
            SqlCommand cmd = new SqlCommand();
            SqlDataReader rdr;
            try
            {
                cmd.Connection = myConnection2;
                cmd.CommandType = CommandType.Text;
                string SQLSELECTCommands = "";
                // As with service posts, any active, non-terminated bill that already carries this
                // agreement post counts, whatever creditBillID was passed.
                SQLSELECTCommands = @"SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";


                cmd.CommandText = string.Format(SQLSELECTCommands, this.Name);
                // A null agreementPostID becomes an empty string both in this lookup and in the
                // insert.
                cmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? string.Empty);

                myConnection2.Open();

                rdr = cmd.ExecuteReader();
                if (rdr.HasRows)
                {
                    rdr.Read();

                    creditAgreementPostId = (rdr["CreditAgreementPostID"]).ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);

                return "";
            }
            finally
            { 
                myConnection2.Close();
            }

            // No live bill holds this agreement post yet, so a link to creditBillID is created.
            if (string.IsNullOrEmpty(creditAgreementPostId))
            {
                DateTime DateCreated = DateTime.Now;

                try
                {
                    // A fresh command, so the lookup's parameters are not reused; the connection
                    // is reopened after the finally above closed it.
                    cmd = new SqlCommand();
                    cmd.Connection = myConnection2;
                    cmd.CommandType = CommandType.Text;
                    string SQLINSERTCommands = "";
                    // Active 'True' and Terminated 'False' make the new link visible to the lookup
                    // above on the next call.
                    string[] SQLquery =
                                  {
                                      "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('", "True", "', @CreditBillID, @AgreementPostID, '",
                                      "False", "', @DateCreated, @DateModified, @UserCreated, @UserModified",
                                      "); select @@identity as IdentityNo3"
                                  };
                    SQLINSERTCommands = string.Concat(SQLquery);
                    cmd.CommandText = string.Format(SQLINSERTCommands, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? string.Empty);
                    cmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? string.Empty);
                    cmd.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(DateCreated));
                    cmd.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(DateCreated));
                    cmd.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
                    myConnection2.Open();
                    SqlDataReader agreementPostIdReader = cmd.ExecuteReader();
                    if (agreementPostIdReader.HasRows)
                    {
                        agreementPostIdReader.Read();

                        // The identity of the new link, read under its own alias IdentityNo3.
                        creditAgreementPostId = (agreementPostIdReader["IdentityNo3"]).ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);

                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }
                // Logged against the credit bill as an update, and only when a new link was
                // inserted.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Empty only when a SqlException was caught or the insert's select gave no row.
            return creditAgreementPostId;
        }

        /// <summary>
        /// This method registers the fee post that is used on the bill
        /// </summary>
        /// <param name="creditBillID">creditbill id</param>
        /// <param name="feePostID">fee post id</param>
        /// <returns>string</returns>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection myConnection2 = new SqlConnection();

            myConnection2 = ConnectToDatabase(this.databaseConnection2);

            // Holds the id of the CreditFeePost link, found or created, that this method returns.
            string creditFeePostId = "";
            SqlCommand cmd = new SqlCommand();
            SqlDataReader rdr;
            try
            {
                cmd.Connection = myConnection2;
                cmd.CommandType = CommandType.Text;
                string SQLSELECTCommands = "";
                // A fee post already linked to any active, non-terminated bill returns that
                // existing link, even if it belongs to a different bill than creditBillID.
                SQLSELECTCommands = @"SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";


                cmd.CommandText = string.Format(SQLSELECTCommands, this.Name);
                // A null feePostID is searched and later stored as an empty string.
                cmd.Parameters.AddWithValue("@FeePostID", feePostID ?? string.Empty);

                myConnection2.Open();

                rdr = cmd.ExecuteReader();
                if (rdr.HasRows)
                {
                    rdr.Read();

                    creditFeePostId = (rdr["CreditFeePostID"]).ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);

                return "";
            }
            finally
            { 
                myConnection2.Close();
            }

            // Nothing found, so the fee post is linked to creditBillID now.
            if (string.IsNullOrEmpty(creditFeePostId))
            {
                DateTime DateCreated = DateTime.Now;

                try
                {
                    // A new command without the lookup's @FeePostID parameter, on the same
                    // connection reopened below.
                    cmd = new SqlCommand();
                    cmd.Connection = myConnection2;
                    cmd.CommandType = CommandType.Text;
                    string SQLINSERTCommands = "";
                    // Same column layout as the other post tables, with this table's FeePostID
                    // column and the alias IdentityNo4.
                    string[] SQLquery =
                                  {
                                      "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('", "True", "', @CreditBillID, @FeePostID, '",
                                      "False", "', @DateCreated, @DateModified, @UserCreated, @UserModified",
                                      "); select @@identity as IdentityNo4"
                                  };
                    SQLINSERTCommands = string.Concat(SQLquery);
                    cmd.CommandText = string.Format(SQLINSERTCommands, this.Name);
                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? string.Empty);
                    cmd.Parameters.AddWithValue("@FeePostID", feePostID ?? string.Empty);
                    cmd.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(DateCreated));
                    cmd.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(DateCreated));
                    cmd.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
                    myConnection2.Open();
                    SqlDataReader agreementPostIdReader = cmd.ExecuteReader();
                    if (agreementPostIdReader.HasRows)
                    {
                        agreementPostIdReader.Read();

                        // The new link's identity, returned as text.
                        creditFeePostId = (agreementPostIdReader["IdentityNo4"]).ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);

                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }
                // The insert is recorded as an update of the credit bill, matching the other post
                // methods.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // An existing link's id, a new link's id, or empty after a SQL error.
            return creditFeePostId;
        }

        #endregion

        #region get value

        /// <summary>
        /// This method finds information about what the last ID was in a table. Useful when identity no
        /// is generated and you what to find out which identity no that was generated last.
        /// </summary>
        /// <param name="table">the table</param>
        /// <param name="column">the column</param>
        /// <param name="ID">the ID column</param>
        /// <param name="searchOnlyActive">do you want to search only for active records or all</param>
        /// <returns>a string</returns>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // With searchOnlyActive the extra condition is appended with AND to the WHERE clause
            // built below.
            bool yes = true;
            string active = "";
            if (searchOnlyActive == yes)
            {
                active = " AND Active = 'True'";
            }
            string returnValue = "";
                SqlConnection myConnection2 = new SqlConnection();


                myConnection2 = ConnectToDatabase(this.databaseConnection2);
         
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = myConnection2;
                cmd.CommandType = CommandType.Text;
                string SQLSELECTCommands = "";
                // Reads column from the row whose ID column equals IDENT_CURRENT(table), the last
                // identity value generated for that table in any session; table, column and ID are
                // put into the SQL text as given.
                string[] SQLquery = { "SELECT  ", column, " FROM ", table, "  WHERE ", ID, " = IDENT_CURRENT('", table, "') ", active };
                SQLSELECTCommands = string.Concat(SQLquery);
                //query which holds the select statement
                cmd.CommandText = string.Format(SQLSELECTCommands, this.Name);
                myConnection2.Open();
               
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows)
                {
                    // If more than one row matches, the loop leaves the value of the last row
                    // read.
                    while (rdr.Read())
                    {
                        returnValue = rdr[column].ToString();
                    }
                }
                else
                {
                    // No matching row gives "0", e.g. when searchOnlyActive is true and the newest
                    // row is inactive.
                    returnValue = "0";
                }
               
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);

                return "";
            }
            finally
            { 
                myConnection2.Close();
            }
            // A matching row whose column is NULL also ends as "0".
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the largest value of column in table as text, over all rows or only active ones;
        /// CreateCreditBill calls it with searchOnlyActive false, so inactive and terminated bills
        /// still count toward the next bill number.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool yes = true;
            string active = "";
            if (searchOnlyActive == yes)
            {
                // Here this is the whole WHERE clause, since the query has no other condition.
                active = " WHERE Active = 'True'";
            }
            string returnValue = "";
                SqlConnection myConnection2 = new SqlConnection();
                

                myConnection2 = ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = myConnection2;
                cmd.CommandType = CommandType.Text;
                string SQLSELECTCommands = "";
                // table and column go into the SQL text as given, so they must be valid table and
                // column names.
                string[] SQLquery = { "SELECT  MAX (", column, ") as MaxValue FROM ", table, active };
                SQLSELECTCommands = string.Concat(SQLquery);
                //query which holds the select statement
                cmd.CommandText = string.Format(SQLSELECTCommands, this.Name);
                myConnection2.Open();
                
                SqlDataReader rdr = cmd.ExecuteReader();
                // An aggregate without GROUP BY returns exactly one row, so this branch reads it;
                // over an empty table, or with no active rows, MAX yields NULL.
                if (rdr.HasRows)
                {
                    rdr.Read();
                    // A NULL becomes an empty string here, which the check below turns into "0";
                    // e.g. a CreditBill table holding bill numbers 1001 and 1042 gives "1042".
                    returnValue = rdr["MaxValue"].ToString();
                }
                else
                {
                    returnValue = "";
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                
                // Empty rather than "0" is how callers such as CreateCreditBill tell a SQL error
                // from an empty table.
                return "";
            }
            finally
            { 
                myConnection2.Close();
            }
            // An empty table therefore reads as "0", letting callers add an increment without a
            // special case.
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }
            return returnValue;
        }

        #endregion

        #region update last created bills

        private bool UpdateLastBills()
        {
            return true;
        }
        #endregion
        #endregion
    }
}
