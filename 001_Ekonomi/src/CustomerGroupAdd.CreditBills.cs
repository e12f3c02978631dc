/*
 * Creates credit bills and attaches credited service, agreement and fee posts to them in the SQL
 * Server database, reusing existing rows where possible so repeated calls don't create duplicates.
 * CreateCreditBill first looks for an open credit bill for the customer and currency. Only if none
 * exists does it derive a new bill number via GetLatestValue, copy the customer's billing address
 * and insert the row. The three Create*Post methods follow one pattern: a lookup, an insert only
 * if nothing was found, then a log entry. Every method opens and closes its own connection per
 * step, reports SQL errors through SqlExceptionError, and returns "" on such an error.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Management.Instrumentation;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class CustomerGroupAdd : System.Windows.Forms.Form
    {
        /// <summary>
        /// Grants the logged-in user full access in every area when the user is an admin, changing
        /// only the in-memory user object; the method itself writes nothing to the database.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            // Non-admin users are left exactly as they were, so their stored access levels apply
            // unchanged.
            if (loggedInUser.Admin == true)
            {
                Users2 editedUser = this.loggedInUser;

                editedUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Sets the search-result cap to 32766. Only the customer, order, bill, payment,
                // document and offer areas get a cap here; template, verification, company and
                // ticket have none set.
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

                // Feature flags are plain booleans rather than UserAccess levels, so they are
                // simply switched on.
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
        /// Returns the ID of an open credit bill for the customer and currency, creating one if
        /// none exists; returns "" when any SQL step fails or the latest bill number can't be read.
        /// When an existing bill is found, finaliseCreditBill and billDate are ignored and nothing
        /// is logged.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string sqlTempCreditBillID = "";

            SqlConnection SqlDatabaseConnection2 = new SqlConnection();
            // The same connection object is used for all three steps below; each step reopens it
            // and its finally block closes it again, which SqlConnection allows because the
            // connection string is kept.
            SqlDatabaseConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = SqlDatabaseConnection2;
                sqlComm.CommandType = CommandType.Text;

                string sqlQuery = "";

                // An open bill is one that is active, not yet billed, not accounted and not
                // terminated. A bill created with finaliseCreditBill true is stored with Billed
                // 'True' and so is never reused by a later call.
                sqlQuery = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False' "
                 + " AND Currency = @Currency AND CustomerID = @CustomerID";
                // Null arguments are sent as empty strings, so the query still runs and simply
                // matches no row.
                sqlComm.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlComm.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                // The query text has no {0} placeholder, so String.Format returns it unchanged and
                // this.Name is not used.
                sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                SqlDatabaseConnection2.Open();

                SqlDataReader sqlReader = sqlComm.ExecuteReader();

                // If several open bills match, only the first row returned is used; with no ORDER
                // BY, which row that is depends on the server.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    sqlTempCreditBillID = sqlReader["CreditBillID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // The error is reported first and the empty return then tells callers that no bill
                // ID is available; the finally block still closes the connection.
                return "";
            }
            finally
            {
                SqlDatabaseConnection2.Close();
            }


            // Empty here means no open bill was found, so a new one must be created.
            if (String.IsNullOrEmpty(sqlTempCreditBillID))
            {
                DateTime tempDate = DateTime.Now;
                // Passing false takes the maximum bill number over all credit bills, inactive ones
                // included, so numbers of deactivated bills are not handed out again.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue turns an empty table into "0", so an empty string here can only
                // come from an SQL error it has already reported.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is the latest plus the configured increment, e.g. latest "1042"
                // with an increment of 1 gives "1043". The stored value must parse as Int32, or
                // Convert.ToInt32 throws.
                string tempBillNo = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);

                // Applies the lower bound, e.g. "1043" with a minimum of 5000 becomes "5000", so
                // numbering starts at the minimum on a fresh or low-numbered table.
                if (Convert.ToInt32(tempBillNo) < this.minimumCreditBillNumber)
                {
                    tempBillNo = this.minimumCreditBillNumber.ToString();
                }

                // These stay empty if the customer row is not found, and the bill is then still
                // created with a blank address.
                string billName = "";
                String billAddress1 = "";
                String billAddress2 = "";
                String billZipCode = "";
                String billCity = "";
                String billCountry = "";


                try
                {
                    SqlCommand sqlComm = new SqlCommand();
                    sqlComm.Connection = SqlDatabaseConnection2;
                    sqlComm.CommandType = CommandType.Text;

                    string sqlQuery = "";
                    // Copies the customer's billing address at creation time, so later address
                    // changes on the customer do not alter this bill.
                    sqlQuery = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    sqlComm.Parameters.AddWithValue("@CustomerID", customerID ?? "");

                    sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                    SqlDatabaseConnection2.Open();

                    SqlDataReader sqlReader = sqlComm.ExecuteReader();

                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        billName = sqlReader["BillName"].ToString();
                        billAddress1 = sqlReader["BillAddress1"].ToString();
                        billAddress2 = sqlReader["BillAddress2"].ToString();
                        billZipCode = sqlReader["BillZipCode"].ToString();
                        billCity = sqlReader["BillCity"].ToString();
                        billCountry = sqlReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    SqlDatabaseConnection2.Close();
                }


                try
                {
                    SqlCommand sqlComm = new SqlCommand();
                    sqlComm.Connection = SqlDatabaseConnection2;
                    sqlComm.CommandType = CommandType.Text;

                    string sqlQuery = "";

                    // Active is fixed to True, while Accounted, SuspectedLoss, ActualLoss and
                    // Terminated are fixed to False and Comment to empty. Billed takes
                    // finaliseCreditBill as "True" or "False", and DateCreated and DateModified
                    // both get the same timestamp.
                    sqlQuery = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True" + "', @BillNumber, @CustomerID, '" + ConvertToSqlDate(billDate) + "', '"
                        + finaliseCreditBill.ToString() + "', @Currency, '" + "False" + "', '" + ""
                        + "', @BillName, @BillAddress1, @BillAddress2"
                        + ", @BillZipCode, @BillCity, @BillCountry"
                        + ", '" + "False" + "', '" + "False" + "', '" + "False"
                        + "', '" + ConvertToSqlDateTime(tempDate) + "', '" + ConvertToSqlDateTime(tempDate) + "', @UserName, @UserName); select @@identity as IdentityNo1";
                    // The bill number is sent as a string parameter, and the server converts it to
                    // the column's type.
                    sqlComm.Parameters.AddWithValue("@BillNumber", tempBillNo ?? "");
                    sqlComm.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlComm.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlComm.Parameters.AddWithValue("@BillName", billName ?? "");
                    sqlComm.Parameters.AddWithValue("@BillAddress1", billAddress1 ?? "");
                    sqlComm.Parameters.AddWithValue("@BillAddress2", billAddress2 ?? "");
                    sqlComm.Parameters.AddWithValue("@BillZipCode", billZipCode ?? "");
                    sqlComm.Parameters.AddWithValue("@BillCity", billCity ?? "");
                    sqlComm.Parameters.AddWithValue("@BillCountry", billCountry ?? "");
                    sqlComm.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                    SqlDatabaseConnection2.Open();
                    // The INSERT produces no result set, so the reader's first result is the
                    // trailing SELECT that returns the new identity.
                    SqlDataReader reader = sqlComm.ExecuteReader();

                    if (reader.HasRows)
                    {
                        reader.Read();
                        // @@identity gives the last identity value created in this session, which
                        // here is the new CreditBill row's ID, returned as text.
                        sqlTempCreditBillID = reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    SqlDatabaseConnection2.Close();
                }

                // A newly inserted bill is logged as an Insert on CreditBill; if the insert
                // failed, the method has already returned and nothing is logged.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", sqlTempCreditBillID);
            }
            // Holds either the ID of the reused open bill or the ID of the newly inserted one.
            return sqlTempCreditBillID;
        }

        /// <summary>
        /// Creates or reuses an open credit bill on the given date without finalising it.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Same as above, using the current local time as the bill date.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link's ID. If the service post is
        /// already credited on any active, non-terminated credit bill, that existing link's ID is
        /// returned instead and nothing is inserted. Returns "" on an SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string sqlTempPostID = "";

            SqlConnection SqlDatabaseConnection2 = new SqlConnection();
            SqlDatabaseConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = SqlDatabaseConnection2;
                sqlComm.CommandType = CommandType.Text;

                string sqlQuery = "";
                // The match is not limited to creditBillID, so the returned ID may belong to a
                // different credit bill. This keeps a service post from being credited on two live
                // credit bills at once.
                sqlQuery = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID"
                             + " AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlComm.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

                sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                SqlDatabaseConnection2.Open();

                SqlDataReader reader2 = sqlComm.ExecuteReader();

                if (reader2.HasRows)
                {
                    reader2.Read();
                    sqlTempPostID = reader2["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                SqlDatabaseConnection2.Close();
            }


            // Inserts only when no live link exists, so repeated calls with the same service post
            // return the same ID.
            if (String.IsNullOrEmpty(sqlTempPostID))
            {
                DateTime tempDate = DateTime.Now;

                try
                {
                    SqlCommand sqlComm = new SqlCommand();
                    sqlComm.Connection = SqlDatabaseConnection2;
                    sqlComm.CommandType = CommandType.Text;

                    string sqlQuery = "";

                    // The link row is active, not terminated, and stamped with the current time
                    // and user for both creation and modification.
                    sqlQuery = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True" + "', @CreditBillID, @ServicePostID, '"
                        + "False" + "', '" + ConvertToSqlDateTime(tempDate) + "', '" + ConvertToSqlDateTime(tempDate)
                        + "', @UserName, @UserName); select @@identity as IdentityNo2";
                    sqlComm.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlComm.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    sqlComm.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                    SqlDatabaseConnection2.Open();
                    SqlDataReader reader = sqlComm.ExecuteReader();


                    if (reader.HasRows)
                    {
                        reader.Read();
                        sqlTempPostID = reader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    SqlDatabaseConnection2.Close();
                }
                // Adding a post is logged as an Update of the parent credit bill rather than as an
                // insert into CreditServicePost.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return sqlTempPostID;
        }

        /// <summary>
        /// Same lookup-then-insert pattern as CreateCreditServicePost, applied to agreement posts
        /// and the CreditAgreementPost table. An agreement post already on any live credit bill
        /// returns that existing link's ID.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string sqlTempPostID = "";

            SqlConnection SqlDatabaseConnection2 = new SqlConnection();
            SqlDatabaseConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = SqlDatabaseConnection2;
                sqlComm.CommandType = CommandType.Text;

                string sqlQuery = "";
                // Matches across all active, non-terminated credit bills, not only the one passed
                // in.
                sqlQuery = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID"
                             + " AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlComm.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

                sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                SqlDatabaseConnection2.Open();

                SqlDataReader reader2 = sqlComm.ExecuteReader();

                if (reader2.HasRows)
                {
                    reader2.Read();
                    sqlTempPostID = reader2["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                SqlDatabaseConnection2.Close();
            }
            
            
            if (String.IsNullOrEmpty(sqlTempPostID))
            {
                DateTime tempDate = DateTime.Now;

                try
                {
                    SqlCommand sqlComm = new SqlCommand();
                    sqlComm.Connection = SqlDatabaseConnection2;
                    sqlComm.CommandType = CommandType.Text;

                    string sqlQuery = "";

                    sqlQuery = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True" + "', @CreditBillID, @AgreementPostID, '"
                        + "False" + "', '" + ConvertToSqlDateTime(tempDate) + "', '" + ConvertToSqlDateTime(tempDate)
                        + "', @UserName, @UserName); select @@identity as IdentityNo3";
                    sqlComm.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlComm.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    sqlComm.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                    SqlDatabaseConnection2.Open();
                    SqlDataReader reader = sqlComm.ExecuteReader();


                    if (reader.HasRows)
                    {
                        reader.Read();
                        sqlTempPostID = reader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    SqlDatabaseConnection2.Close();
                }
                // Logged as an Update of the parent credit bill, and only when a new link row was
                // inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return sqlTempPostID;
        }

        /// <summary>
        /// Same lookup-then-insert pattern as CreateCreditServicePost, applied to fee posts and the
        /// CreditFeePost table. A fee post already on any live credit bill returns that existing
        /// link's ID.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string sqlTempPostID = "";

            SqlConnection SqlDatabaseConnection2 = new SqlConnection();
            SqlDatabaseConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = SqlDatabaseConnection2;
                sqlComm.CommandType = CommandType.Text;

                string sqlQuery = "";
                // Matches across all active, non-terminated credit bills, not only the one passed
                // in.
                sqlQuery = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID"
                             + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlComm.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

                sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                SqlDatabaseConnection2.Open();

                SqlDataReader reader2 = sqlComm.ExecuteReader();

                if (reader2.HasRows)
                {
                    reader2.Read();
                    sqlTempPostID = reader2["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                SqlDatabaseConnection2.Close();
            }


            if (String.IsNullOrEmpty(sqlTempPostID))
            {
                DateTime tempDate = DateTime.Now;

                try
                {
                    SqlCommand sqlComm = new SqlCommand();
                    sqlComm.Connection = SqlDatabaseConnection2;
                    sqlComm.CommandType = CommandType.Text;

                    string sqlQuery = "";

                    sqlQuery = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True" + "', @CreditBillID, @FeePostID, '"
                        + "False" + "', '" + ConvertToSqlDateTime(tempDate) + "', '" + ConvertToSqlDateTime(tempDate)
                        + "', @UserName, @UserName); select @@identity as IdentityNo4";
                    sqlComm.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlComm.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    sqlComm.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    sqlComm.CommandText = String.Format(sqlQuery, this.Name);
                    SqlDatabaseConnection2.Open();
                    SqlDataReader reader = sqlComm.ExecuteReader();


                    if (reader.HasRows)
                    {
                        reader.Read();
                        sqlTempPostID = reader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    SqlDatabaseConnection2.Close();
                }
                // Logged as an Update of the parent credit bill, and only when a new link row was
                // inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return sqlTempPostID;
        }

        /// <summary>
        /// Returns the given column from the row whose key equals IDENT_CURRENT for the table, the
        /// last identity generated for it. This is the newest row's value rather than the largest
        /// value. Returns "0" when no row matches, "" on an SQL error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            
            string tempActive = "";
            // AND is used because this filter is appended after the existing WHERE clause.
            if (searchOnlyActive == true)
            {
                tempActive = " AND Active = 'True'";
            }

            

            SqlConnection SqlDatabaseConnection2 = new SqlConnection();
            SqlDatabaseConnection2 = ConnectToDatabase(databaseConnection2);



            string record = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = SqlDatabaseConnection2;
                command.CommandType = CommandType.Text;
                string sqlCommand = "";
                // table, column and ID are spliced into the SQL text as identifiers, so they must
                // be valid names in this database; they cannot be passed as parameters.
                sqlCommand = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + tempActive;

                command.CommandText = String.Format(sqlCommand, this.Name);
                SqlDatabaseConnection2.Open();
                SqlDataReader reader = command.ExecuteReader();


                if (reader.HasRows)
                {
                    // If several rows share the identity key, the loop keeps the value from the
                    // last row read.
                    while (reader.Read())
                    {
                        record = reader[column].ToString();
                    }
                }
                else
                {
                    // No matching row, e.g. when the newest row is inactive and only active rows
                    // are searched, is reported as "0".
                    record = "0";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                SqlDatabaseConnection2.Close();
            }
            // A NULL column value reads as an empty string and is also mapped to "0".
            if (String.IsNullOrEmpty(record))
            {
                record = "0";
            }
            return record;
        }

        /// <summary>
        /// Returns the largest value of the column as a string. An empty table, or one with no
        /// active rows when searchOnlyActive is set, gives "0", and an SQL error gives "".
        /// CreateCreditBill relies on this to tell "no bills yet" apart from a failure.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string tempActive = "";
            if (searchOnlyActive == true)
            {
                // WHERE is used here because the built query has no other condition.
                tempActive = " WHERE Active = 'True'";
            }

            SqlConnection SqlDatabaseConnection2 = new SqlConnection();
            SqlDatabaseConnection2 = ConnectToDatabase(databaseConnection2);

            string record = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = SqlDatabaseConnection2;
                command.CommandType = CommandType.Text;
                string sqlCommand = "";
                // The table and column are spliced into the text as identifiers, so they must be
                // valid names; only the optional Active filter restricts the rows.
                sqlCommand = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + tempActive;

                command.CommandText = String.Format(sqlCommand, this.Name);
                SqlDatabaseConnection2.Open();
                SqlDataReader reader = command.ExecuteReader();

                // An aggregate without GROUP BY always returns exactly one row, so this branch is
                // always taken when the query succeeds.
                if (reader.HasRows)
                {
                    reader.Read();
                    record = reader["MaxValue"].ToString();
                }
                else
                {
                    record = "";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                SqlDatabaseConnection2.Close();
            }
            // MAX over no rows is NULL, which reads as an empty string and becomes "0" here, e.g.
            // the first credit bill number is then the increment or the minimum.
            if (String.IsNullOrEmpty(record))
            {
                record = "0";
            }
            return record;
        }

        /// <summary>
        /// Always returns true and does no other work.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
