/*
 * Handles credit bills for the BackupFiles form: it gives an admin user full rights, finds or
 * creates an open credit bill for a customer and currency, links service, agreement and fee posts
 * to a credit bill, and works out the next bill number from the largest stored one. Each database
 * method gets a connection from ConnectToDatabase(databaseConnection2) and opens and closes it
 * once for each query, closing it in a finally block. An SqlException is passed to
 * SqlExceptionError, and the method then returns "", so an empty string is the failure signal for
 * every caller. A credit bill ID from CreateCreditBill is the input the three post methods need.
 * Each insert stamps loggedInUser.UserName and the current time and is recorded through
 * InsertLogEntry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Management;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Web.UI.DataVisualization.Charting;
using System.Net.Mail;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BackupFiles : Form
    {
        /// <summary>
        /// Raises the shared loggedInUser to unrestricted rights, but only when its Admin flag is
        /// true. A non-admin user keeps the rights it already has, because this method changes
        /// nothing for it.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {

            // Admin must be exactly true here. Any other value skips the whole block and leaves
            // every permission as loaded.
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The search-result limit is set to 32766 only for customers, orders, bills,
                // payments, documents and offers. The other areas get no limit assignment here.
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
                // Besides the per-area Full access levels, the admin also gets every boolean
                // feature flag listed here set to true: print, settings, backup, print template,
                // mass update, export and email.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        //------------------------- CREDITBILL --------------------------------
        // Create buffer creditbill
        string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            DateTime now;
            // Returns the ID of an open credit bill for this customer and currency, and creates
            // one only if none exists. When an existing bill is reused, billDate and
            // finaliseCreditBill are ignored. They only shape a newly inserted row.
            SqlConnection con = ConnectToDatabase(databaseConnection2);
            string creditBillID = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = con;
                cmd1.CommandType = CommandType.Text;
                string str = "";
                // A credit bill counts as open when it is Active, not Billed, not Accounted and
                // not Terminated, and its currency and customer match. Two open bills in different
                // currencies can therefore exist side by side for the same customer.
                str = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @currency"
                    + " AND CustomerID = @customerID";
                // The query text holds no {0} placeholder, so string.Format returns it as written.
                // The values reach the server only through the parameters below.
                cmd1.CommandText = string.Format(str, this.Name);
                cmd1.Parameters.AddWithValue("@currency", currency ?? "");
                cmd1.Parameters.AddWithValue("@customerID", customerID ?? "");
                con.Open();
                SqlDataReader rd1 = cmd1.ExecuteReader();
                // If several open bills match, only the first row the server returns is used.
                if (rd1.HasRows)
                {
                    rd1.Read();
                    creditBillID = rd1["CreditBillID"].ToString();
                }
                rd1.Close();
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return "";
            }
            finally
            {
                con.Close();
            }
            // An empty ID here means the lookup found nothing. A lookup that failed has already
            // returned "", so from this point only the create path runs.
            if (string.IsNullOrEmpty(creditBillID))
            {
                now = System.DateTime.Now;
                long tmp;
                // The next number is the highest existing BillNumber over all credit bills, active
                // or not, plus increamentCreditBillNumber. GetLatestValue returns "0" for an empty
                // table or a null MAX, so with an increment of 1 the first bill would get 1 and is
                // then raised below. If GetLatestValue hits a SqlException it returns "", and so
                // does this method.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // For example, with a stored maximum of 1045 and an increment of 1 the new number
                // is 1046. The number goes through int and back to string so that the minimum
                // check below can compare it.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // For example, if the computed number is 1 and minimumCreditBillNumber is 5000,
                // the bill gets 5000. A computed number at or above the minimum is kept as it is.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    tmp = minimumCreditBillNumber;
                    billNumber = tmp.ToString();
                }
                // Get customer to insert values into the credit bill
                string billName = "";
                // These address fields start empty. If the customer row is missing, the credit
                // bill is still inserted, with blank billing address values.
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";
                try
                {
                    SqlCommand sqlCmd2 = new SqlCommand();
                    sqlCmd2.Connection = con;
                    sqlCmd2.CommandType = CommandType.Text;
                    string sqlCmdString2 = "";
                    sqlCmdString2 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry "
                    + "FROM Customer Where CustomerID = @customerID";
                    sqlCmd2.CommandText = string.Format(sqlCmdString2, this.Name);
                    sqlCmd2.Parameters.AddWithValue("@customerID", customerID ?? "");
                    // The same connection object is opened again here. This works because the
                    // finally block of the previous query closed it.
                    con.Open();
                    SqlDataReader sqlRd2 = sqlCmd2.ExecuteReader();
                    if (sqlRd2.HasRows)
                    {
                        sqlRd2.Read();
                        billName = sqlRd2["BillName"].ToString();
                        billAddress1 = sqlRd2["BillAddress1"].ToString();
                        billAddress2 = sqlRd2["BillAddress2"].ToString();
                        billZipCode = sqlRd2["BillZipCode"].ToString();
                        billCity = sqlRd2["BillCity"].ToString();
                        billCountry = sqlRd2["BillCountry"].ToString();
                    }
                    sqlRd2.Close();
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // Insert CreditBill
                try
                {
                    SqlCommand sqlCmd1 = new SqlCommand();
                    sqlCmd1.Connection = con;
                    sqlCmd1.CommandType = CommandType.Text;
                    string sqlCmdString1 = "";
                    // The new bill starts Active and not Accounted, with no loss flags, not
                    // Terminated and an empty comment. Billed comes from the caller, and the
                    // billing address is copied from the customer at this moment, so later
                    // customer edits do not change it.
                    sqlCmdString1 = "INSERT INTO [CreditBill] "
                    + "([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],"
                                    + "[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],"
                                    + "[SuspectedLoss],[ActualLoss],[Terminated],"
                                    + "[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                                    + "VALUES"
                                    + "('True', @billNumber, @customerID, @billDate, @billed, @currency, 'False', '', "
                                    + "@billName, @billAddress1, @billAddress2, @billZipCode, @billCity, @billCountry, "
                                    + "'False', 'False', 'False', "
                                    + "@dateCreated, @dateModified, @userCreated, @userModified"
                                    + "); select @@identity as IdentityNo1";

                    sqlCmd1.CommandText = string.Format(sqlCmdString1, this.Name);
                    sqlCmd1.Parameters.AddWithValue("@billNumber", billNumber);
                    sqlCmd1.Parameters.AddWithValue("@customerID", customerID.ToString());
                    sqlCmd1.Parameters.AddWithValue("@billDate", ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString gives "True" or "False", which match the string literals these
                    // queries use for flag columns.
                    sqlCmd1.Parameters.AddWithValue("@billed", finaliseCreditBill.ToString());
                    sqlCmd1.Parameters.AddWithValue("@currency", currency ?? "");
                    sqlCmd1.Parameters.AddWithValue("@billName", billName);
                    sqlCmd1.Parameters.AddWithValue("@billAddress1", billAddress1);
                    sqlCmd1.Parameters.AddWithValue("@billAddress2", billAddress2);
                    sqlCmd1.Parameters.AddWithValue("@billZipCode", billZipCode);
                    sqlCmd1.Parameters.AddWithValue("@billCity", billCity);
                    sqlCmd1.Parameters.AddWithValue("@billCountry", billCountry);
                    // The same captured now value fills both the created and the modified time, so
                    // a fresh row shows equal timestamps.
                    sqlCmd1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    con.Open();
                    // The INSERT yields no result set, so the first result the reader sees is the
                    // trailing select. Its IdentityNo1 column becomes the new credit bill ID.
                    SqlDataReader sqlRd1 = sqlCmd1.ExecuteReader();
                    if (sqlRd1.HasRows)
                    {
                        sqlRd1.Read();
                        creditBillID = sqlRd1["IdentityNo1"].ToString();
                    }
                    sqlRd1.Close();
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // The log entry is written only after a successful insert. A bill that was reused
                // instead of created gets no log entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }

            // The result is the reused ID, the new ID, or "" if any query failed. It can also be
            // "" if the identity select returned no row.
            return creditBillID;

        }

        // Create buffer creditbill
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // Same as the full overload, with the bill left unbilled. A bill found by the lookup
            // is returned unchanged.
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        // Create buffer creditbill
        string CreateCreditBill(string customerID, string currency)
        {
            // Uses the current local time as the bill date for a bill that gets created.
            var billDate = System.DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            DateTime now;
            // Links a service post to a credit bill, unless the service post already has an active
            // credit post on any active, non-terminated credit bill. In that case the existing
            // link's ID is returned and creditBillID is not checked against it.
            SqlConnection con = ConnectToDatabase(databaseConnection2);
            string creditServicePostID = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = con;
                cmd1.CommandType = CommandType.Text;
                string str = "";
                // The join checks the service post across all live credit bills, not only the
                // given one. For example, if service post 17 is already credited on bill 3,
                // calling this with bill 8 returns the bill 3 link and inserts nothing.
                str = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill"
                    + " WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID"
                    + " AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True'"
                    + " AND CreditBill.Terminated = 'False'";
                cmd1.CommandText = string.Format(str, this.Name);
                cmd1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                con.Open();
                SqlDataReader rd1 = cmd1.ExecuteReader();
                if (rd1.HasRows)
                {
                    rd1.Read();
                    creditServicePostID = rd1["CreditServicePostID"].ToString();
                }
                rd1.Close();
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return "";
            }
            finally
            {
                con.Close();
            }
            // Only a clean lookup with no match leads to the insert. A lookup error has already
            // returned "".
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                now = System.DateTime.Now;
                try
                {
                    SqlCommand sqlCmd1 = new SqlCommand();
                    sqlCmd1.Connection = con;
                    sqlCmd1.CommandType = CommandType.Text;
                    string sqlCmdString1 = "";
                    sqlCmdString1 = "INSERT INTO [CreditServicePost] "
                    + "([Active],[CreditBillID],[ServicePostID],[Terminated],"
                                    + "[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                                    + "VALUES"
                                    + "('True', @creditBillID, @servicePostID, 'False', "
                                    + "@dateCreated, @dateModified, @userCreated, @userModified"
                                    + "); select @@identity as IdentityNo2";

                    // The insert does not check that creditBillID refers to an existing or open
                    // credit bill. Whatever ID the caller passes is stored as given.
                    sqlCmd1.CommandText = string.Format(sqlCmdString1, this.Name);
                    sqlCmd1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCmd1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                    sqlCmd1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    con.Open();
                    // The INSERT yields no result set, so the reader's first result is the
                    // trailing select, read under the alias IdentityNo2.
                    SqlDataReader sqlRd1 = sqlCmd1.ExecuteReader();
                    if (sqlRd1.HasRows)
                    {
                        sqlRd1.Read();
                        creditServicePostID = sqlRd1["IdentityNo2"].ToString();
                    }
                    sqlRd1.Close();
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // Adding a credit post is logged as an Update of the parent credit bill, not as an
                // insert into CreditServicePost.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Returns the existing link ID, the new link ID, or "" on failure.
            return creditServicePostID;
        }

        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            DateTime now;
            // Works the same way as CreateCreditServicePost, but for agreement posts. An agreement
            // post already credited on any active, non-terminated credit bill gets its existing
            // link ID back, and no second row is inserted.
            SqlConnection con = ConnectToDatabase(databaseConnection2);
            string creditAgreementPostID = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = con;
                cmd1.CommandType = CommandType.Text;
                string str = "";

                // The duplicate check goes through the parent CreditBill row. A link whose bill is
                // inactive or terminated does not count, so the same agreement post can then be
                // credited again.
                str = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill"
                + " WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID"
                + " AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True'"
                + " AND CreditBill.Terminated = 'False'";
                cmd1.CommandText = string.Format(str, this.Name);
                cmd1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                con.Open();
                SqlDataReader rd1 = cmd1.ExecuteReader();
                if (rd1.HasRows)
                {
                    rd1.Read();
                    creditAgreementPostID = rd1["CreditAgreementPostID"].ToString();
                }
                rd1.Close();
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return "";
            }
            finally
            {
                con.Close();
            }
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                now = System.DateTime.Now;
                try
                {
                    SqlCommand sqlCmd1 = new SqlCommand();
                    sqlCmd1.Connection = con;
                    sqlCmd1.CommandType = CommandType.Text;
                    string sqlCmdString1 = "";
                    sqlCmdString1 = "INSERT INTO [CreditAgreementPost] "
                    + "([Active],[CreditBillID],[AgreementPostID],[Terminated],"
                                    + "[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                                    + "VALUES"
                                    + "('True', @creditBillID, @agreementPostID, 'False', "
                                    + "@dateCreated, @dateModified, @userCreated, @userModified"
                                    + "); select @@identity as IdentityNo3";

                    sqlCmd1.CommandText = string.Format(sqlCmdString1, this.Name);
                    sqlCmd1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCmd1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    sqlCmd1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    con.Open();
                    // The INSERT yields no result set, so the reader's first result is the
                    // trailing select, read under the alias IdentityNo3.
                    SqlDataReader sqlRd1 = sqlCmd1.ExecuteReader();
                    if (sqlRd1.HasRows)
                    {
                        sqlRd1.Read();
                        creditAgreementPostID = sqlRd1["IdentityNo3"].ToString();
                    }
                    sqlRd1.Close();
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // As with the other post kinds, the new link is logged as an Update of the credit
                // bill whose ID the caller passed.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }

        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            DateTime now;
            // Works the same way as the other two post methods, but for fee posts. It returns an
            // existing active link on a live credit bill if there is one, and otherwise inserts a
            // new link and returns its identity.
            SqlConnection con = ConnectToDatabase(databaseConnection2);
            string creditFeePostID = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = con;
                cmd1.CommandType = CommandType.Text;
                string str = "";

                // A fee post counts as credited only while both the CreditFeePost row and its
                // CreditBill are active, and the bill is not terminated.
                str = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill"
                + " WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID"
                + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True'"
                + " AND CreditBill.Terminated = 'False'";
                cmd1.CommandText = string.Format(str, this.Name);
                cmd1.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                con.Open();
                SqlDataReader rd1 = cmd1.ExecuteReader();
                if (rd1.HasRows)
                {
                    rd1.Read();
                    creditFeePostID = rd1["CreditFeePostID"].ToString();
                }
                rd1.Close();
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return "";
            }
            finally
            {
                con.Close();
            }
            if (string.IsNullOrEmpty(creditFeePostID))
            {
                now = System.DateTime.Now;
                try
                {
                    SqlCommand sqlCmd1 = new SqlCommand();
                    sqlCmd1.Connection = con;
                    sqlCmd1.CommandType = CommandType.Text;
                    string sqlCmdString1 = "";
                    sqlCmdString1 = "INSERT INTO [CreditFeePost] "
                    + "([Active],[CreditBillID],[FeePostID],[Terminated],"
                                    + "[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                                    + "VALUES"
                                    + "('True', @creditBillID, @feePostID, 'False', "
                                    + "@dateCreated, @dateModified, @userCreated, @userModified"
                                    + "); select @@identity as IdentityNo4";

                    sqlCmd1.CommandText = string.Format(sqlCmdString1, this.Name);
                    sqlCmd1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCmd1.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    sqlCmd1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now) ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    con.Open();
                    // The INSERT yields no result set, so the reader's first result is the
                    // trailing select, read under the alias IdentityNo4.
                    SqlDataReader sqlRd1 = sqlCmd1.ExecuteReader();
                    if (sqlRd1.HasRows)
                    {
                        sqlRd1.Read();
                        creditFeePostID = sqlRd1["IdentityNo4"].ToString();
                    }
                    sqlRd1.Close();
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // The fee post link is logged against the parent credit bill as an Update, the
                // same as service and agreement links.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;
        }
        private string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            // Reads the column of the row whose ID equals IDENT_CURRENT(table), the last identity
            // value generated for that table. It does not take the largest value in the column.
            String activeString = "";
            if (searchOnlyActive == true)
            {
                activeString = " AND Active = 'True'";
            }

            SqlConnection con = ConnectToDatabase(databaseConnection2);
            string retVal = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = con;
                cmd1.CommandType = CommandType.Text;
                string str = "";

                // The table, column and ID names are joined straight into the SQL text, so they
                // must be valid identifiers. When searchOnlyActive is set, the row must also be
                // Active, otherwise no row matches.
                str = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') "
                        + activeString;
                cmd1.CommandText = string.Format(str, this.Name);
                con.Open();
                SqlDataReader rd1 = cmd1.ExecuteReader();
                if (rd1.HasRows)
                {
                    // If several rows match, the loop keeps the value of the last row read.
                    while (rd1.Read())
                    {
                        retVal = rd1[column].ToString();
                    }
                }
                else
                {
                    // No matching row gives "0", the same result as a table that is empty or has
                    // no current identity.
                    retVal = "0";
                }
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return "";
            }
            finally
            {
                con.Close();
            }
            // A NULL column value reads back as "", and it is turned into "0" here. Only an
            // SqlException produces "".
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = "0";
            }
            return retVal;
        }
        private string GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            // Returns the largest value of the column as a string. The table can be limited to
            // Active rows, and the result is "0" when there is no value and "" when the query
            // fails. CreateCreditBill uses it to number new credit bills.
            String activeString = "";
            if (searchOnlyActive == true)
            {
                activeString = " WHERE Active = 'True'";
            }

            SqlConnection con = ConnectToDatabase(databaseConnection2);
            string retVal = "";
            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = con;
                cmd1.CommandType = CommandType.Text;
                string str = "";

                // Unlike the other queries, this one has no WHERE clause unless searchOnlyActive
                // is set. The column and table names are concatenated into the text, so they must
                // be valid identifiers.
                str = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + activeString;

                cmd1.CommandText = string.Format(str, this.Name);
                con.Open();
                SqlDataReader rd1 = cmd1.ExecuteReader();
                // An aggregate without GROUP BY returns exactly one row, even for an empty table.
                // That row holds DBNull when no value exists, and its ToString is "".
                if (rd1.HasRows)
                {
                    rd1.Read();
                    retVal = rd1["MaxValue"].ToString();
                }
                else
                {
                    retVal = "";
                }
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return "";
            }
            finally
            {
                con.Close();
            }
            // For example, an empty CreditBill table gives MAX = NULL, which reads as "" and
            // becomes "0". Stored numbers 7 and 12 give "12".
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = "0";
            }
            return retVal;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
