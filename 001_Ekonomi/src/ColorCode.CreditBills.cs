/*
 * Creates or reuses credit bills and the rows that link service, agreement and fee posts to them,
 * and can raise an admin user to every right. CreateCreditBill first looks for an open credit bill
 * for the customer and currency and returns its ID. Only when none exists does it take the highest
 * bill number from GetLatestValue, add the increment, raise the result to the minimum, copy the
 * customer's billing address and insert the row. The three post creators use the same
 * check-then-insert shape and return the existing or new identity as a string. Each query opens
 * the shared connection, reads its result and closes it in finally; any SqlException goes to
 * SqlExceptionError and the method returns "", so callers must treat an empty string as failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ColorCode : Form
    {
        // Ensures that an administrator user has full access rights
        private void EnsureFullRightsForAdmin()
        {
            // Non-admin users are left exactly as they are. For an admin, every access flag on the
            // in-memory loggedInUser object is overwritten with Full or true, whatever was loaded
            // for that user before.
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Only the customer, order, bill, payment, document and offer areas have a
                // search-result cap here, and each is set to the same 32766. Template,
                // verification, company and ticket get access flags only.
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

                // These are plain booleans rather than UserAccess levels, so true is the full
                // grant for each of these features.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        // Creates a credit Bill and returns the credit Bill ID
        private string CreateCreditBill(string customerID, string currency, DateTime billDate,
            bool finaliseCreditBill)
        {
            // Stays empty until a lookup or an insert yields an ID. Its emptiness after the lookup
            // is what decides whether a new credit bill is inserted.
            string creditBillID = "";

            // ConnectToDatabase supplies the connection that is used, so the freshly constructed
            // SqlConnection is replaced at once. The one connection is then opened and closed
            // again for each of the three queries below.
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            // Check if exists
            /* FindCreditBill - PROCEDURE 1*/
            try
            {
                SqlCommand cmdFindCreditBill = new SqlCommand();
                cmdFindCreditBill.Connection = con;
                cmdFindCreditBill.CommandType = CommandType.Text;

                string searchSqlCreditBill = "";
                // A credit bill counts as open only when it is Active and not Billed, Accounted or
                // Terminated. Flags are compared with the strings 'True' and 'False', so inserts
                // in this file store booleans the same way.
                searchSqlCreditBill = "SELECT CreditBillID FROM CreditBill WHERE " +
                    "Active = 'True' AND Billed = 'False' AND " +
                    "Accounted = 'False' AND Terminated = 'False' " +
                    " AND Currency = @Currency" +
                    " AND CustomerID = @CustomerID";
                // The SQL text contains no {0} placeholder, so string.Format returns it unchanged
                // and Name does not enter the query.
                cmdFindCreditBill.CommandText = string.Format(searchSqlCreditBill, Name);
                cmdFindCreditBill.Parameters.AddWithValue("@Currency", currency ?? "");
                cmdFindCreditBill.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                // Opening an SqlConnection that is already open throws InvalidOperationException.
                // Each block therefore relies on the finally Close of the previous block before it
                // calls Open.
                con.Open();

                SqlDataReader drCreditBill = cmdFindCreditBill.ExecuteReader();
                // Check if the bill exists
                if (drCreditBill.HasRows == true)
                {
                    // If several open credit bills match, only the first row returned is used. Its
                    // ID is returned unchanged: billDate and finaliseCreditBill apply only when a
                    // new bill is inserted.
                    drCreditBill.Read();
                    creditBillID = drCreditBill["CreditBillID"].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                // There is a problem with the SQL server, log it, try and recover,
                // or notify the user
                SqlExceptionError(exSQL);

                // The finally block still closes the connection before this value is returned. An
                // empty string tells the caller that no credit bill ID could be obtained.
                return "";
            }
            finally
            {
                // Closing here is what allows the address lookup and the insert below to reopen
                // the same connection object.
                con.Close();
            }

            // Insert if entry does not exist
            if (string.IsNullOrEmpty(creditBillID))
            {
                int billNumberI = 0;
                string billNumber = "";
                DateTime creationDate = DateTime.Now;
                creationDate = DateTime.Now;

                // GetLatestValue returns "0" for an empty table and "" only after an SqlException.
                // So this early return fires on a database error, not when no credit bill exists
                // yet.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // For example, a latest number of 1005 with an increment of 1 gives "1006".
                // Because the empty-table result is "0", the first bill becomes 0 plus the
                // increment. A maximum that is not an integer string makes Convert.ToInt32 throw
                // FormatException, which the SqlException handlers do not catch.
                billNumber = Convert.ToString(
                    Convert.ToInt32(latestBillNumber) +
                    increamentCreditBillNumber);

                billNumberI = Convert.ToInt32(billNumber);
                // Raises a low number to the floor. For example, with a minimum of 2000, a
                // computed 6 is replaced by "2000", while 2001 is kept.
                if (billNumberI < minimumCreditBillNumber) { billNumber = minimumCreditBillNumber.ToString(); }

                // These stay empty when the customer row is not found. The credit bill is then
                // inserted with a blank billing address rather than failing.
                string billName = "";
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";

                // GetAddresses - INTERNAL PROCEDURE 2 
                try
                {
                    SqlCommand cmdAdr = new SqlCommand();
                    cmdAdr.Connection = con;
                    cmdAdr.CommandType = CommandType.Text;

                    string searchSqlAdr = "";
                    searchSqlAdr =
                    "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";

                    // Like the other queries, the text has no placeholder, so Name is not used.
                    // The customer ID is bound as a parameter, with null sent as an empty string.
                    cmdAdr.CommandText = string.Format(searchSqlAdr, Name);
                    cmdAdr.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    con.Open();

                    SqlDataReader drAdr = cmdAdr.ExecuteReader();
                    // Only the first matching customer row is copied. Each column value is turned
                    // into text with ToString, so a database NULL becomes an empty string.
                    if (drAdr.HasRows == true)
                    {
                        drAdr.Read();
                        billName = drAdr["BillName"].ToString();
                        billAddress1 = drAdr["BillAddress1"].ToString();
                        billAddress2 = drAdr["BillAddress2"].ToString();
                        billZipCode = drAdr["BillZipCode"].ToString();
                        billCity = drAdr["BillCity"].ToString();
                        billCountry = drAdr["BillCountry"].ToString();
                    }
                }
                catch (SqlException exSQL)
                {
                    // There is a problem with the SQL server, log it, try and recover,
                    // or notify the user
                    SqlExceptionError(exSQL);

                    return "";
                }
                finally
                {
                    // Closing is required before the insert below opens the connection again. A
                    // return from the catch block above also passes through here first.
                    con.Close();
                }

                //INSERT PROCEDURE 1
                try
                {
                    SqlCommand cmdInsert = new SqlCommand();
                    cmdInsert.Connection = con;
                    cmdInsert.CommandType = CommandType.Text;

                    string insertSql = "";
                    // Active is fixed to 'True' and Accounted, SuspectedLoss, ActualLoss and
                    // Terminated to 'False', with an empty Comment. The trailing select runs in
                    // the same batch and returns the identity created by this insert as
                    // IdentityNo1.
                    insertSql =
                    "INSERT INTO [CreditBill] " +
                     "([Active]," +
                     "[BillNumber]," +
                     "[CustomerID]," +
                     "[BillDate]," +
                     "[Billed]," +
                     "[Currency]," +
                     "[Accounted]," +
                     "[Comment]," +
                     "[BillName]," +
                     "[BillAddress1]," +
                     "[BillAddress2]," +
                     "[BillZipCode]," +
                     "[BillCity]," +
                     "[BillCountry]," +
                     "[SuspectedLoss]," +
                     "[ActualLoss]," +
                     "[Terminated]," +
                     "[DateCreated]," +
                     "[DateModified]," +
                     "[UserCreated]," +
                     "[UserModified]) " +
                     "VALUES" + "(" +
                     "'True', " +
                     "@BillNumber, " +
                     "@CustomerID, " +
                     "@BillDate, " +
                     "@Billed, " +
                     "@Currency, " +
                     "'False', " +
                     "'', " +
                     "@BillName, " +
                     "@BillAddress1, " +
                     "@BillAddress2, " +
                     "@BillZipCode, " +
                     "@BillCity, " +
                     "@BillCountry, " +
                     "'False', " +
                     "'False', " +
                     "'False', " +
                     "@DateCreated, " +
                     "@DateModified, " +
                     "@UserCreated, " +
                     "@UserModified" +
                     "); select @@identity as IdentityNo1";
                    cmdInsert.CommandText = string.Format(insertSql, Name);
                    // billNumber is the string form worked out above, either the incremented
                    // latest number or the minimum.
                    cmdInsert.Parameters.AddWithValue("@BillNumber", billNumber);
                    cmdInsert.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cmdInsert.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString yields "True" or "False", which matches the string convention
                    // the lookup query filters on. A bill inserted with true is therefore Billed
                    // and is not found as open by later calls.
                    cmdInsert.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    cmdInsert.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmdInsert.Parameters.AddWithValue("@BillName", billName);
                    cmdInsert.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    cmdInsert.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    cmdInsert.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    cmdInsert.Parameters.AddWithValue("@BillCity", billCity);
                    cmdInsert.Parameters.AddWithValue("@BillCountry", billCountry);
                    // Both timestamps come from the single creationDate captured before the
                    // insert, so a new row always starts with equal created and modified times.
                    cmdInsert.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    con.Open();

                    // ExecuteReader is used instead of ExecuteNonQuery so that the identity
                    // produced by the trailing select can be read back.
                    SqlDataReader drIns1 = cmdInsert.ExecuteReader();
                    if (drIns1.HasRows == true)
                    {
                        drIns1.Read();
                        creditBillID = drIns1["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException exSQL)
                {
                    // There is a problem with the SQL server, log it, try and recover,
                    // or notify the user
                    SqlExceptionError(exSQL);

                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Insert log entry
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }

            // This is the ID of the existing open bill, the new identity, or "" when a query
            // failed or the insert returned no row.
            return creditBillID;
        }

        // Creates a credit Bill and returns the credit Bill ID
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // Passing false means a newly inserted bill starts with Billed 'False' and so remains
            // open for later posts.
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        // Creates a credit Bill and returns the credit Bill ID
        // If there is no bill it creates a new one with the current date
        private string CreateCreditBill(string customerID, string currency)
        {
            // The current time is used only if no open credit bill exists for the customer and
            // currency. An existing bill keeps its own date.
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        // Creates a credit service post and returns the credit service post ID
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            // Ends up as the existing link ID, the new identity, or "" when a query fails.
            string creditServicePostID = "";

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            //PROCEDURE 2
            // Check if exists
            try
            {
                SqlCommand cmdCsp = new SqlCommand();
                cmdCsp.Connection = con;
                cmdCsp.CommandType = CommandType.Text;

                string searchSqlCsp = "";
                // The lookup is not limited to creditBillID. A service post already linked to any
                // active, non-terminated credit bill returns that link's ID, so each service post
                // is credited on at most one live credit bill.
                searchSqlCsp = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE " +
                    "CreditServicePost.Active = 'True' AND " +
                    "CreditServicePost.ServicePostID = @ServicePostID AND " +
                    "CreditServicePost.CreditBillID = CreditBill.CreditBillID AND " +
                    "CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdCsp.CommandText = string.Format(searchSqlCsp, Name);
                cmdCsp.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                con.Open();

                // When a link is found its ID is returned directly: no insert is done and nothing
                // is logged.
                SqlDataReader drCsp = cmdCsp.ExecuteReader();
                // Check if the creditServicePost exists
                if (drCsp.HasRows == true)
                {
                    drCsp.Read();
                    creditServicePostID = drCsp["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                // There is a problem with the SQL server, log it, try and recover,
                // or notify the user
                SqlExceptionError(exSQL);

                return "";
            }
            finally
            {
                // The insert block below opens the same connection again, so it has to be closed
                // here first.
                con.Close();
            }

            // Insert if entry does not exist
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                // One timestamp is taken and then used for both DateCreated and DateModified.
                DateTime creationDate = DateTime.Now;
                creationDate = DateTime.Now;

                //INSERT PROCEDURE 2
                try
                {
                    SqlCommand cmdInsert = new SqlCommand();
                    cmdInsert.Connection = con;
                    cmdInsert.CommandType = CommandType.Text;

                    string insertSql = "";
                    // The new link is stored as Active 'True' and Terminated 'False', so the
                    // lookup above will find it on later calls while its credit bill stays active.
                    insertSql =
                    "INSERT INTO [CreditServicePost] " +
                     "([Active]," +
                     "[CreditBillID]," +
                     "[ServicePostID]," +
                     "[Terminated]," +
                     "[DateCreated]," +
                     "[DateModified]," +
                     "[UserCreated]," +
                     "[UserModified]) " +
                     "VALUES" + "(" +
                     "'True', " +
                     "@CreditBillID, " +
                     "@ServicePostID, " +
                     "'False', " +
                     "@DateCreated, " +
                     "@DateModified, " +
                     "@UserCreated, " +
                     "@UserModified" +
                     "); select @@identity as IdentityNo2";
                    cmdInsert.CommandText = string.Format(insertSql, Name);
                    // creditBillID is not checked here. Null is sent as an empty string and the
                    // database decides whether that value is accepted.
                    cmdInsert.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsert.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    cmdInsert.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    con.Open();

                    // The trailing select returns the new identity as IdentityNo2, which becomes
                    // the return value.
                    SqlDataReader drIns2 = cmdInsert.ExecuteReader();
                    if (drIns2.HasRows == true)
                    {
                        drIns2.Read();
                        creditServicePostID = drIns2["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException exSQL)
                {
                    // There is a problem with the SQL server, log it, try and recover,
                    // or notify the user
                    SqlExceptionError(exSQL);

                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Log the update of the credit bill
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // The log entry above is written against the credit bill, as an Update, rather than
            // against the new post row.
            return creditServicePostID;
        }

        // Creates a credit agreement post and returns the credit agreement post ID
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            // Returned as the existing link ID, the new identity, or "" after an SqlException.
            string creditAgreementPostID = "";

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            //PROCEDURE 3
            // Check if exists
            try
            {
                SqlCommand cmdCap = new SqlCommand();
                cmdCap.Connection = con;
                cmdCap.CommandType = CommandType.Text;

                string searchSqlCap = "";
                // Matching ignores creditBillID. An agreement post linked to any active,
                // non-terminated credit bill is reported as existing, and its link ID is returned
                // without inserting anything.
                searchSqlCap = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE " +
                    "CreditAgreementPost.Active = 'True' AND " +
                    "CreditAgreementPost.AgreementPostID = @AgreementPostID AND " +
                    "CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND " +
                    "CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdCap.CommandText = string.Format(searchSqlCap, Name);
                cmdCap.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                con.Open();

                SqlDataReader drCap = cmdCap.ExecuteReader();
                // Check if the creditAgreementPost exists
                if (drCap.HasRows == true)
                {
                    drCap.Read();
                    creditAgreementPostID = drCap["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                // There is a problem with the SQL server, log it, try and recover,
                // or notify the user
                SqlExceptionError(exSQL);

                // An empty return also stops the insert, because the method exits before the
                // existence check that follows.
                return "";
            }
            finally
            {
                con.Close();
            }

            // Insert if entry does not exist
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                DateTime creationDate = DateTime.Now;
                creationDate = DateTime.Now;

                //INSERT PROCEDURE 3
                try
                {
                    SqlCommand cmdInsert = new SqlCommand();
                    cmdInsert.Connection = con;
                    cmdInsert.CommandType = CommandType.Text;

                    string insertSql = "";
                    insertSql =
                    "INSERT INTO [CreditAgreementPost] " +
                     "([Active]," +
                     "[CreditBillID]," +
                     "[AgreementPostID]," +
                     "[Terminated]," +
                     "[DateCreated]," +
                     "[DateModified]," +
                     "[UserCreated]," +
                     "[UserModified]) " +
                     "VALUES" + "(" +
                     "'True', " +
                     "@CreditBillID, " +
                     "@AgreementPostID, " +
                     "'False', " +
                     "@DateCreated, " +
                     "@DateModified, " +
                     "@UserCreated, " +
                     "@UserModified" +
                     "); select @@identity as IdentityNo3";
                    cmdInsert.CommandText = string.Format(insertSql, Name);
                    cmdInsert.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsert.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    cmdInsert.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    con.Open();

                    SqlDataReader drIns3 = cmdInsert.ExecuteReader();
                    if (drIns3.HasRows == true)
                    {
                        drIns3.Read();
                        creditAgreementPostID = drIns3["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException exSQL)
                {
                    // There is a problem with the SQL server, log it, try and recover,
                    // or notify the user
                    SqlExceptionError(exSQL);

                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Log the update of the credit bill
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Only a newly inserted link leads to the Update log entry above; reusing an existing
            // link writes no log.
            return creditAgreementPostID;
        }

        // Creates a credit fee post and returns the credit fee post ID
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            // Follows the same check-then-insert flow as the service and agreement post methods,
            // but for the CreditFeePost table.
            string creditFeePostID = "";

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            //PROCEDURE 3
            // Check if exists
            try
            {
                SqlCommand cmdCap = new SqlCommand();
                cmdCap.Connection = con;
                cmdCap.CommandType = CommandType.Text;

                string searchSqlCap = "";
                // A fee post already linked to any live credit bill returns that existing link,
                // whichever bill the caller passed in.
                searchSqlCap = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE " +
                    "CreditFeePost.Active = 'True' AND " +
                    "CreditFeePost.FeePostID = @FeePostID AND " +
                    "CreditFeePost.CreditBillID = CreditBill.CreditBillID AND " +
                    "CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdCap.CommandText = string.Format(searchSqlCap, Name);
                cmdCap.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                con.Open();

                SqlDataReader drCap = cmdCap.ExecuteReader();
                // Check if the creditFeePost exists
                if (drCap.HasRows == true)
                {
                    drCap.Read();
                    creditFeePostID = drCap["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                // There is a problem with the SQL server, log it, try and recover,
                // or notify the user
                SqlExceptionError(exSQL);

                return "";
            }
            finally
            {
                con.Close();
            }

            // Insert if entry does not exist
            if (string.IsNullOrEmpty(creditFeePostID))
            {
                // The same creationDate is used for both DateCreated and DateModified.
                DateTime creationDate = DateTime.Now;
                creationDate = DateTime.Now;

                //INSERT PROCEDURE 3
                try
                {
                    SqlCommand cmdInsert = new SqlCommand();
                    cmdInsert.Connection = con;
                    cmdInsert.CommandType = CommandType.Text;

                    string insertSql = "";
                    insertSql =
                    "INSERT INTO [CreditFeePost] " +
                     "([Active]," +
                     "[CreditBillID]," +
                     "[FeePostID]," +
                     "[Terminated]," +
                     "[DateCreated]," +
                     "[DateModified]," +
                     "[UserCreated]," +
                     "[UserModified]) " +
                     "VALUES" + "(" +
                     "'True', " +
                     "@CreditBillID, " +
                     "@FeePostID, " +
                     "'False', " +
                     "@DateCreated, " +
                     "@DateModified, " +
                     "@UserCreated, " +
                     "@UserModified" +
                     "); select @@identity as IdentityNo4";
                    cmdInsert.CommandText = string.Format(insertSql, Name);
                    cmdInsert.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsert.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    cmdInsert.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(creationDate));
                    cmdInsert.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    con.Open();

                    SqlDataReader drIns4 = cmdInsert.ExecuteReader();
                    if (drIns4.HasRows == true)
                    {
                        drIns4.Read();
                        creditFeePostID = drIns4["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException exSQL)
                {
                    // There is a problem with the SQL server, log it, try and recover,
                    // or notify the user
                    SqlExceptionError(exSQL);

                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Log the update of the credit bill
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // This is the existing link ID, the IdentityNo4 value from the insert, or "" when a
            // query failed.
            return creditFeePostID;
        }

        // Gets the latest/maximum ID, date or number
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // Starts empty. It ends as the column value of the newest row, "0" when that row is
            // missing or the column is empty, or "" after an SqlException.
            string newID = "";

            string searchOnlyActiveSql = "";
            // The filter is appended after the ID condition, so with searchOnlyActive the newest
            // row is used only if it is still Active. Otherwise nothing matches and the result is
            // "0".
            if (searchOnlyActive == true) { searchOnlyActiveSql = " AND Active = 'True'"; }

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            //PROCEDURE 4
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                string result = "";
                // IDENT_CURRENT returns the last identity value generated for the table in any
                // session. The query reads the column of that single row, not the largest value in
                // the column.
                result = "SELECT  " + column + " FROM " + table + "  WHERE " +
                         ID + " = IDENT_CURRENT('" + table + "') " + searchOnlyActiveSql;

                cmd.CommandText = string.Format(result, Name);

                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // The loop keeps overwriting newID, so if more than one row matched, the last one
                // read wins.
                if (dr.HasRows == true)
                {
                    while (dr.Read())
                    {
                        newID = dr[column].ToString();
                    }
                }
                else
                {
                    // No row means the newest identity row is gone or filtered out by Active. That
                    // case reports "0" rather than an error.
                    newID = "0";
                }
            }
            catch (SqlException exSQL)
            {
                // There is a problem with the SQL server, log it, try and recover,
                // or notify the user
                SqlExceptionError(exSQL);

                // This is the only path that returns an empty string; every other outcome yields
                // at least "0".
                return "";
            }
            finally
            {
                con.Close();
            }
            // Turns an empty or NULL column value into "0" as well, so callers can always parse a
            // success result as a number.
            if (string.IsNullOrEmpty(newID)) { newID = "0"; }

            return newID;
        }

        // Gets the latest/maximum ID, date or number
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // Ends as the column maximum as text, "0" when there is none, or "" after an
            // SqlException. CreateCreditBill relies on this difference to tell an empty table from
            // a failure.
            string theValue = "";

            string searchOnlyActiveSql = "";
            // Unlike OLD_GetLatestValue, this filter is a full WHERE clause, because the query
            // below has no other condition to attach it to.
            if (searchOnlyActive == true) { searchOnlyActiveSql = " WHERE Active = 'True'"; }

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                string result = "";
                // table and column are joined into the SQL text itself, while an aggregate without
                // GROUP BY always returns exactly one row. For example, an empty CreditBill table
                // yields one row whose MaxValue is NULL.
                result = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchOnlyActiveSql;

                cmd.CommandText = string.Format(result, Name);

                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // Because of the aggregate, this branch is taken for any successful query, and the
                // else branch only repeats the initial empty value.
                if (dr.HasRows == true)
                {
                    dr.Read();
                    theValue = dr["MaxValue"].ToString();
                }
                else
                {
                    theValue = "";
                }
            }
            catch (SqlException exSQL)
            {
                // There is a problem with the SQL server, log it, try and recover,
                // or notify the user
                SqlExceptionError(exSQL);

                // Returns "" instead of "0" so that a caller such as CreateCreditBill can stop
                // instead of numbering from zero.
                return "";
            }
            finally
            {
                con.Close();
            }
            // A NULL maximum, from an empty table or from no Active rows, becomes "0" here. The
            // next credit bill number is then computed from zero before the minimum is applied.
            if (string.IsNullOrEmpty(theValue)) { theValue = "0"; }

            return theValue;
        }

        /// <summary>
        /// Performs no database work and reads or changes no state.
        /// </summary>
        private bool UpdateLastBills()
        {
            // Always reports true, whatever the state of the bills.
            return true;
        }
    }
}
