/*
 * Creates credit bills and links service, agreement and fee posts to them. It also has a helper
 * that raises an administrator's rights to full access. CreateCreditBill reuses any open credit
 * bill for the same customer and currency. Only when none exists does it number a new bill through
 * GetLatestValue, copy the customer's billing address onto it, insert it and log the insert. The
 * three Create...Post methods share one find-or-insert pattern: look for a live link for the post,
 * and insert one on the given credit bill only if none is found. Every query opens and closes its
 * own connection, SQL errors go through SqlExceptionError, and an empty string signals failure to
 * callers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextDocument : Form
    {
        /// <summary>
        /// When the logged-in user is flagged Admin, sets every area's read, save-new, save-changes
        /// and delete level to Full. It also gives each searchable area the same result limit and
        /// turns on every feature switch. Non-admin users keep the rights they were loaded with. It
        /// reads Admin from loggedInUser, so it has an effect only once that object holds the
        /// signed-in user.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {

            bool flag2 = true;
            TextDocument.Users2 user = loggedInUser;
            if (user.Admin == flag2)
            {
                user.CustomerRead = TextDocument.UserAccess.Full;
                loggedInUser.CustomerSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.CustomerSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.CustomerDelete = TextDocument.UserAccess.Full;
                loggedInUser.CustomerMaxSearchResults = 32766;
                loggedInUser.TemplateRead = TextDocument.UserAccess.Full;
                loggedInUser.TemplateSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.TemplateSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.TemplateDelete = TextDocument.UserAccess.Full;
                loggedInUser.OrderRead = TextDocument.UserAccess.Full;
                loggedInUser.OrderSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.OrderSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.OrderDelete = TextDocument.UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;
                loggedInUser.BillRead = TextDocument.UserAccess.Full;
                loggedInUser.BillSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.BillSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.BillDelete = TextDocument.UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;
                loggedInUser.PaymentRead = TextDocument.UserAccess.Full;
                loggedInUser.PaymentSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.PaymentSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.PaymentDelete = TextDocument.UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;
                loggedInUser.VerificationRead = TextDocument.UserAccess.Full;
                loggedInUser.VerificationSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.VerificationSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.VerificationDelete = TextDocument.UserAccess.Full;
                loggedInUser.CompanyRead = TextDocument.UserAccess.Full;
                loggedInUser.CompanySaveNew = TextDocument.UserAccess.Full;
                loggedInUser.CompanySaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.CompanyDelete = TextDocument.UserAccess.Full;
                loggedInUser.TicketRead = TextDocument.UserAccess.Full;
                loggedInUser.TicketSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.TicketSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.TicketDelete = TextDocument.UserAccess.Full;
                loggedInUser.DocumentRead = TextDocument.UserAccess.Full;
                loggedInUser.DocumentSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.DocumentSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.DocumentDelete = TextDocument.UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;
                loggedInUser.OfferRead = TextDocument.UserAccess.Full;
                loggedInUser.OfferSaveNew = TextDocument.UserAccess.Full;
                loggedInUser.OfferSaveChanges = TextDocument.UserAccess.Full;
                loggedInUser.OfferDelete = TextDocument.UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;
                // Feature switches are plain booleans rather than access levels, so they are
                // simply enabled.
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
        /// Returns the ID of the customer's open credit bill in the given currency, creating one
        /// only when none exists. An open bill is Active and not Billed, Accounted or Terminated. A
        /// reused bill is returned unchanged, so billDate and finaliseCreditBill apply only to a
        /// newly created bill. On an SqlException, or when no bill number can be obtained, it
        /// returns an empty string.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            // The connection object created here is replaced by the one ConnectToDatabase returns.
            // That one object is then opened and closed once per query below. Each Open must come
            // after the previous finally block's Close, because opening an already open
            // SqlConnection throws.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            DateTime now;
            SqlDataReader sqlDataReader;
            string str1;
            SqlCommand sqlCommand1;
            SqlDataReader sqlDataReader1;
            string CommandText2;
            SqlDataReader reader;
            string str2;
            string str3;
            string str4;
            string str5;
            string str6;
            string str9;
            // Holds the result: the reused bill's ID or the identity of the newly inserted row. It
            // stays empty if nothing was found or returned.
            string str13 = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The query text has no format placeholders, so string.Format returns it unchanged
                // and Name is never inserted. The values travel as parameters instead, and the
                // later queries in this file follow the same pattern.
                sqlCommand.CommandText = string.Format(commandText, Name);
                // A null currency or customer is sent as an empty string rather than as a null
                // parameter value.
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection.Open();
                reader = sqlCommand.ExecuteReader();
                // Only the first matching row is read; if several open bills exist for this
                // customer and currency, the server's row order decides which ID is returned.
                if (reader.HasRows)
                {
                    reader.Read();
                    str13 = reader["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // Closing the connection also closes the reader left open above, which frees the
                // connection for the next Open.
                sqlConnection.Close();
            }
            // An empty ID means no open bill was found, so a new one is numbered and inserted.
            if (string.IsNullOrEmpty(str13))
            {
                // One timestamp is used for both DateCreated and DateModified of the new row.
                now = DateTime.Now;
                // Highest BillNumber over all credit bills, active or not, since searchOnlyActive
                // is false. GetLatestValue maps an empty table to "0" and returns "" only after an
                // SQL error, so this check stops the method only on failure.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Next number = highest + increment, raised to the minimum if it falls below it.
                // Example: highest 1005 and increment 1 give 1006; with a minimum of 2000 the bill
                // gets 2000 instead. With no earlier bills, "0" yields just the increment.
                // Convert.ToInt32 throws FormatException if the maximum is not a whole number, and
                // that exception leaves the method.
                string str15 = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                if (Convert.ToInt32(str15) < minimumCreditBillNumber)
                    str15 = minimumCreditBillNumber.ToString();
                // All six address values start empty, so a customer without a Customer row still
                // gets a bill, with blank billing fields.
                str1 = "";
                string str16 = str1;
                str2 = str1;
                str3 = str1;
                str4 = str1;
                str5 = str1;
                str6 = str1;
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    str9 = "";
                    str9 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    sqlCommand2.CommandText = string.Format(str9, Name);
                    sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand2.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        // The billing address is copied onto the bill when it is created, so the
                        // bill keeps the values read at this moment.
                        str16 = sqlDataReader["BillName"].ToString();
                        str2 = sqlDataReader["BillAddress1"].ToString();
                        str3 = sqlDataReader["BillAddress2"].ToString();
                        str4 = sqlDataReader["BillZipCode"].ToString();
                        str5 = sqlDataReader["BillCity"].ToString();
                        str6 = sqlDataReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                try
                {
                    sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection;
                    sqlCommand1.CommandType = CommandType.Text;
                    CommandText2 = "";
                    // Active is 'True' and Accounted, SuspectedLoss, ActualLoss and Terminated are
                    // 'False', so the new row matches the open-bill lookup above unless Billed is
                    // set to True. The trailing select @@identity returns the new ID in the same
                    // batch. In SQL Server it reports the last identity created in the session,
                    // including one made by a trigger.
                    CommandText2 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified"
                        + "); select @@identity as IdentityNo1";
                    sqlCommand1.CommandText = string.Format(CommandText2, Name);
                    bool flag = finaliseCreditBill;
                    sqlCommand1.Parameters.AddWithValue("@BillNumber", str15 ?? "");
                    sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString gives "True" or "False", the same text these queries compare
                    // status columns with.
                    sqlCommand1.Parameters.AddWithValue("@Billed", flag.ToString());
                    sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCommand1.Parameters.AddWithValue("@BillName", str16);
                    sqlCommand1.Parameters.AddWithValue("@BillAddress1", str2);
                    sqlCommand1.Parameters.AddWithValue("@BillAddress2", str3);
                    sqlCommand1.Parameters.AddWithValue("@BillZipCode", str4);
                    sqlCommand1.Parameters.AddWithValue("@BillCity", str5);
                    sqlCommand1.Parameters.AddWithValue("@BillCountry", str6);
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                    sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                    // The current user is recorded both as creator and as last modifier.
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    sqlDataReader1 = sqlCommand1.ExecuteReader();
                    // If no identity row comes back, str13 stays empty and that empty value is
                    // logged and returned.
                    if (sqlDataReader1.HasRows)
                    {
                        sqlDataReader1.Read();
                        str13 = sqlDataReader1["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                // Logged as an Insert on CreditBill with the new bill's ID; no entry is written
                // when an open bill was reused.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", str13);
            }
            return str13;
        }
        /// <summary>
        /// Same as the full overload with finaliseCreditBill false, so a newly created bill stays
        /// unbilled and can be reused by later calls.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local time as the bill date for a new bill; a reused open bill keeps
        /// its own date.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime now= DateTime.Now;
            return CreateCreditBill(customerID, currency, now, false);
        }
        /// <summary>
        /// Returns the ID of the credit link for a service post, inserting a link to creditBillID
        /// only when the post has no live one. The lookup does not filter on creditBillID. If the
        /// post is already linked to any active, non-terminated credit bill, that link's ID is
        /// returned and this method adds no second link. An SQL error returns an empty string.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string str1 = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";
                // The join keeps only links whose credit bill is still active and not terminated.
                // A post whose only links sit on terminated or inactive bills gets a new link
                // here.
                commandText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                sqlConnection.Open();
                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str1 = reader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex); return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(str1))
            {
                DateTime now = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    string commandText2 = "";
                    // The link is created active and not terminated; select @@identity in the same
                    // batch returns its new ID.
                    commandText2 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified"
                        + "); select @@identity as IdentityNo2";
                    sqlCommand2.CommandText = string.Format(commandText2, Name);
                    sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                    sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                    sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    SqlDataReader reader2 = sqlCommand2.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        str1 = reader2["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex); return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                // Logged as an Update of the parent credit bill, keyed by creditBillID rather than
                // by the new link's ID, and only when a link was inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return str1;
        }
        /// <summary>
        /// Same find-or-insert steps as CreateCreditServicePost, for agreement posts in
        /// CreditAgreementPost. A link already on any live credit bill is returned as it is,
        /// whichever bill it belongs to.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string str1 = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";
                // Only links whose credit bill is active and not terminated count as existing.
                commandText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                sqlConnection.Open();
                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str1 = reader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex); return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(str1))
            {
                DateTime now = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    string commandText2 = "";
                    commandText2 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified"
                        + "); select @@identity as IdentityNo3";
                    sqlCommand2.CommandText = string.Format(commandText2, Name);
                    sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                    sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                    sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    SqlDataReader reader2 = sqlCommand2.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        str1 = reader2["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex); return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                // Logged as an Update of the credit bill that received the new agreement link.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return str1;
        }
        /// <summary>
        /// Same find-or-insert steps as CreateCreditServicePost, for fee posts in CreditFeePost. A
        /// fee post with a link on any live credit bill gets no new link.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string str1 = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "";
                // Only links whose credit bill is active and not terminated count as existing.
                commandText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                sqlConnection.Open();
                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str1 = reader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex); return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(str1))
            {
                DateTime now = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    string commandText2 = "";
                    commandText2 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified"
                        + "); select @@identity as IdentityNo4";
                    sqlCommand2.CommandText = string.Format(commandText2, Name);
                    sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                    sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                    sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    SqlDataReader reader2 = sqlCommand2.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        str1 = reader2["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex); return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                // Logged as an Update of the credit bill that received the new fee link.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return str1;
        }
        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value SQL Server generated for that table in any session. Table, column and ID are
        /// joined into the SQL text as identifiers, since parameters cannot name tables or columns.
        /// A missing row, or an inactive one when searchOnlyActive is set, gives "0"; an SQL error
        /// gives "".
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            bool flag = true;
            string whereActive = "";
            if (searchOnlyActive == flag)
            {
                // Appended after the existing WHERE condition, hence it starts with AND.
                whereActive = " AND Active = 'True'";
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string str1 = "";
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                string commandText = "";
                commandText = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + whereActive;
                sqlCommand1.CommandText = string.Format(commandText, Name);
                sqlConnection1.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    // Every matching row is read, and the value from the last one is kept.
                    while (sqlDataReader1.Read())
                    {
                        str1 = sqlDataReader1[column].ToString();
                    }
                }
                else
                {
                    str1 = "0";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            // A NULL column value reads as an empty string and is reported as "0" as well.
            if (string.IsNullOrEmpty(str1))
            {
                str1 = "0";
            }
            return str1;
        }
        /// <summary>
        /// Returns MAX(column) from table as a string, over all rows or only those with Active =
        /// 'True'. An empty table, or one where every value is NULL, gives "0", so callers can add
        /// to the result directly. Only an SqlException returns "".
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            bool flag = true;
            string whereActive = "";
            if (searchOnlyActive == flag)
            {
                // Here the filter is the only condition, so it begins with WHERE.
                whereActive = " WHERE Active = 'True'";
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string str1 = "";
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                string commandText = "";
                // Example: table CreditBill, column BillNumber and searchOnlyActive false give
                // SELECT MAX (BillNumber) as MaxValue FROM CreditBill.
                commandText = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + whereActive;
                sqlCommand1.CommandText = string.Format(commandText, Name);
                sqlConnection1.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                // An aggregate without GROUP BY returns one row even for an empty table, so the
                // result arrives as a NULL MaxValue that ToString turns into "".
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    str1 = sqlDataReader1["MaxValue"].ToString();
                }
                else
                {
                    str1 = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            // The empty text from a NULL maximum becomes "0", which CreateCreditBill reads as "no
            // earlier bills".
            if (string.IsNullOrEmpty(str1))
            {
                str1 = "0";
            }
            return str1;
        }
        /// <summary>
        /// Always returns true and does no database work. The U1 attribute only controls how the
        /// bool is marshalled as one byte if it crosses into unmanaged code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
