/*
 * Holds part of the password form's logic: granting an administrator every access right, and
 * finding or creating credit bills and linking service, agreement and fee posts to them. Each
 * database routine gets a connection from ConnectToDatabase(databaseConnection2), opens it for one
 * command at a time and closes it in a finally block. A SqlException goes to SqlExceptionError,
 * and the routine then returns an empty string, which callers must treat as failure.
 * CreateCreditBill produces the credit bill ID that the three post routines take, and it numbers
 * new bills from the column maximum that GetLatestValue reports. The shared loggedInUser object
 * supplies both the rights being raised and the user name written into the audit columns of every
 * inserted row.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.IO.Compression;
using System.Management;
using System.Security.Cryptography;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Printing;

namespace Ekonomi
{
    public partial class Password : Form
    {
        /// <summary>
        /// Raises every access setting on loggedInUser to its widest value, but only when the Admin
        /// flag is set. A non-admin user keeps whatever values were already loaded, because nothing
        /// here resets or lowers them.
        /// </summary>
        void EnsureFullRightsForAdmin()
        {
            bool trueValue = true;
            if (loggedInUser.Admin == trueValue)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Customer, Order, Bill, Payment, Document and Offer each get a search-result
                // limit of 32766. Template, Verification, Company and Ticket have no limit
                // property set in this method.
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

                // The feature switches are plain booleans rather than UserAccess levels, so they
                // are simply turned on.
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
        /// Every value in the SQL commands below passes through this helper as text. Dates, bools
        /// and IDs are converted to strings by the callers before they get here.
        /// </summary>
        void AddTextParameter(SqlCommand command, string parameterName, string value)
        {
            // A null argument is sent as an empty string, so every placeholder in the command text
            // always receives a value.
            command.Parameters.AddWithValue(parameterName, value ?? "");
        }

        // Returns the customer's open credit bill in the given currency, or creates one
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // The empty string doubles as the failure result. When an open bill already exists,
            // billDate and finaliseCreditBill are ignored, because they only shape a newly
            // inserted bill.
            string theCreditBillID = "";

            SqlConnection objConnection = new SqlConnection();
            // This one connection object serves all three commands in the method. Each try block
            // opens it and its finally closes it, because calling Open on a connection that is
            // already open throws.
            objConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.Text;

                    // Check if customer has any open credit bills in target currency
                    string sqlCheckOpenCreditInvoices = "";
                    // Only a bill that is active, not billed, not accounted and not terminated can
                    // be reused. A bill created with finaliseCreditBill true is stored with Billed
                    // 'True', so later calls never find it and create a fresh bill instead.
                    sqlCheckOpenCreditInvoices = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                    AddTextParameter(objCommand, "@Currency", currency);
                    AddTextParameter(objCommand, "@CustomerID", customerID);
                    // The SQL text contains no {0} placeholder, so string.Format returns it
                    // unchanged.
                    objCommand.CommandText = string.Format(sqlCheckOpenCreditInvoices, Name);
                    objConnection.Open();
                    SqlDataReader objReader = objCommand.ExecuteReader();

                    // If the customer has several matching open bills, only the first row the
                    // server returns is used.
                    if (objReader.HasRows)
                    {
                        objReader.Read();
                        theCreditBillID = objReader["CreditBillID"].ToString();
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                // Returning from the catch still runs the finally, so the connection is closed
                // before the caller sees the empty result.
                return "";
            }
            finally
            {
                objConnection.Close();
            }

            // Numbering, address lookup, insert and log entry all happen only when no reusable
            // bill was found.
            if (string.IsNullOrEmpty(theCreditBillID))
            {
                DateTime dateNow = DateTime.Now;

                // Get invoice number from database
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue turns a missing maximum into "0", so an empty string here comes
                // only from a failed query. In that case nothing is inserted.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The next number is the highest BillNumber across all credit bills plus
                // increamentCreditBillNumber. For example, with a maximum of 1041 and an increment
                // of 1, the new number is 1042.
                string CreditBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // Numbering never starts below minimumCreditBillNumber. If the table is empty, the
                // maximum reads as "0", so with a minimum of 5000 and an increment of 1 the result
                // is 1, and it is raised to 5000.
                if (Convert.ToInt32(CreditBillNumber) < minimumCreditBillNumber)
                {
                    long hej = minimumCreditBillNumber;
                    CreditBillNumber = hej.ToString();
                }
                
                // The address fields default to empty strings. If the customer row is missing, the
                // bill is still inserted, just with blank billing name and address.
                string Name="", BillAddress1="", BillAddress2="", BillZipCode="", BillCity="", BillCountry="";
                try
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConnection;
                        objCommand.CommandType = CommandType.Text;
                        string sqlCommand = "";

                        sqlCommand = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                        AddTextParameter(objCommand, "@CustomerID", customerID);

                        // The explicit this.Name is needed here because the local variable Name,
                        // declared above, now holds the customer's billing name.
                        objCommand.CommandText = string.Format(sqlCommand, this.Name);
                        objConnection.Open();
                        SqlDataReader objReader = objCommand.ExecuteReader();

                        if (objReader.HasRows)
                        {
                            objReader.Read();
                            Name = objReader["BillName"].ToString();
                            BillAddress1 = objReader["BillAddress1"].ToString(); ;
                            BillAddress2 = objReader["BillAddress2"].ToString(); ;
                            BillZipCode = objReader["BillZipCode"].ToString(); ;
                            BillCity = objReader["BillCity"].ToString(); ;
                            BillCountry = objReader["BillCountry"].ToString(); ;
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
                    objConnection.Close();
                }
            
                try
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConnection;
                        objCommand.CommandType = CommandType.Text;
                        string sqlCommand = "";

                        // Active is fixed to 'True', and Accounted, SuspectedLoss, ActualLoss and
                        // Terminated to 'False', with an empty Comment. The trailing select
                        // returns the new row's identity in the same round trip.
                        sqlCommand = "INSERT INTO " +
                            "[CreditBill] " +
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
                            "[BillAddress2],[" +
                            "BillZipCode]," +
                            "[BillCity]," +
                            "[BillCountry]," +
                            "[SuspectedLoss]," +
                            "[ActualLoss]," +
                            "[Terminated]," +
                            "[DateCreated]," +
                            "[DateModified]," +
                            "[UserCreated]," +
                            "[UserModified]) " +
                            "VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                        AddTextParameter(objCommand, "@BillNumber", CreditBillNumber);
                        AddTextParameter(objCommand, "@CustomerID", customerID);
                        // BillDate comes from the caller, or from the current time through the
                        // shorter overloads. The audit columns use dateNow, captured once, so
                        // DateCreated and DateModified are identical.
                        AddTextParameter(objCommand, "@BillDate", ConvertToSqlDate(billDate));
                        // bool.ToString yields "True" or "False", which matches the 'True'/'False'
                        // text that the lookup query compares Billed against.
                        AddTextParameter(objCommand, "@Billed", finaliseCreditBill.ToString());
                        AddTextParameter(objCommand, "@Currency", currency);
                        AddTextParameter(objCommand, "@BillName", Name);
                        AddTextParameter(objCommand, "@BillAddress1", BillAddress1);
                        AddTextParameter(objCommand, "@BillAddress2", BillAddress2);
                        AddTextParameter(objCommand, "@BillZipCode", BillZipCode);
                        AddTextParameter(objCommand, "@BillCity", BillCity);
                        AddTextParameter(objCommand, "@BillCountry", BillCountry);
                        AddTextParameter(objCommand, "@DateCreated", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@DateModified", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@UserCreated", loggedInUser.UserName);
                        AddTextParameter(objCommand, "@UserModified", loggedInUser.UserName);

                        objCommand.CommandText = string.Format(sqlCommand, this.Name);
                        objConnection.Open();
                        SqlDataReader objReader = objCommand.ExecuteReader();

                        // The INSERT itself yields no result set, so the reader is positioned on
                        // the select, and IdentityNo1 holds the new CreditBillID.
                        if (objReader.HasRows)
                        {
                            objReader.Read();
                            theCreditBillID = objReader["IdentityNo1"].ToString();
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
                    objConnection.Close();
                }

                // The insert is logged only after the connection is closed, and only on this
                // creation path. Returning an existing bill writes no log entry.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", theCreditBillID);
            }

            return theCreditBillID;
        }
        /// <summary>
        /// Defaults to a bill that is not finalised, so it stays open for reuse by later calls.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate) { return CreateCreditBill(customerID, currency, billDate, false); }
        /// <summary>
        /// Also dates the bill with the current local time.
        /// </summary>
        string CreateCreditBill(string customerID, string currency) { DateTime billDate = DateTime.Now; return CreateCreditBill(customerID, currency, billDate, false); }

        /// <summary>
        /// Links a service post to a credit bill unless that post is already on some live credit
        /// bill. Returns the linking row's ID, or an empty string on a database error.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string theCreditServicePostID = "";

            SqlConnection objConnection = new SqlConnection();
            objConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.Text;

                    // Check if the service post already is on an active credit bill
                    string sqlCheckOpenCreditInvoices = "";
                    // The search covers every active, non-terminated credit bill, not only
                    // creditBillID. Billed and Accounted are not checked, so a post already on a
                    // billed but still active bill counts as present.
                    sqlCheckOpenCreditInvoices = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    AddTextParameter(objCommand, "@ServicePostID", servicePostID);
                    objCommand.CommandText = string.Format(sqlCheckOpenCreditInvoices, Name);
                    objConnection.Open();
                    SqlDataReader objReader = objCommand.ExecuteReader();

                    if (objReader.HasRows)
                    {
                        objReader.Read();
                        // The ID returned in this case may belong to a different credit bill than
                        // the one passed in, and nothing is inserted or logged.
                        theCreditServicePostID = objReader["CreditServicePostID"].ToString();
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
                objConnection.Close();
            }

            // Only a service post found on no live credit bill gets a new link row.
            if (string.IsNullOrEmpty(theCreditServicePostID))
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConnection;
                        objCommand.CommandType = CommandType.Text;
                        string sqlCommand = "";

                        // The link is stored as active and not terminated, with the same audit
                        // columns as the credit bill itself. The trailing select returns the new
                        // CreditServicePostID.
                        sqlCommand = "INSERT INTO " +
                            "[CreditServicePost] " +
                            "([Active]," +
                            "[CreditBillID]," +
                            "[ServicePostID]," +
                            "[Terminated]," +
                            "[DateCreated]," +
                            "[DateModified]," +
                            "[UserCreated]," +
                            "[UserModified]) " +
                            "VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                        AddTextParameter(objCommand, "@CreditBillID", creditBillID);
                        AddTextParameter(objCommand, "@ServicePostID", servicePostID);
                        AddTextParameter(objCommand, "@DateCreated", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@DateModified", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@UserCreated", loggedInUser.UserName);
                        AddTextParameter(objCommand, "@UserModified", loggedInUser.UserName);

                        objCommand.CommandText = string.Format(sqlCommand, Name);
                        objConnection.Open();
                        SqlDataReader objReader = objCommand.ExecuteReader();

                        if (objReader.HasRows)
                        {
                            objReader.Read();
                            theCreditServicePostID = objReader["IdentityNo2"].ToString();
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
                    objConnection.Close();
                }
                // Adding a post is recorded as an update of the parent credit bill, keyed by
                // creditBillID, rather than as an insert into the link table.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return theCreditServicePostID;
        }
        /// <summary>
        /// Same find-or-insert flow as CreateCreditServicePost, applied to agreement posts and the
        /// CreditAgreementPost table.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string theCreditAgreementPostID = "";

            SqlConnection objConnection = new SqlConnection();
            objConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.Text;

                    // Check if the agreement post already is on an active credit bill
                    string sqlCheckOpenCreditInvoices = "";
                    // As for service posts, a match on any active, non-terminated credit bill
                    // prevents a second link, whatever bill ID was passed in.
                    sqlCheckOpenCreditInvoices = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    AddTextParameter(objCommand, "@AgreementPostID", agreementPostID);
                    objCommand.CommandText = string.Format(sqlCheckOpenCreditInvoices, Name);
                    objConnection.Open();
                    SqlDataReader objReader = objCommand.ExecuteReader();

                    if (objReader.HasRows)
                    {
                        objReader.Read();
                        theCreditAgreementPostID = objReader["CreditAgreementPostID"].ToString();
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
                objConnection.Close();
            }

            if (string.IsNullOrEmpty(theCreditAgreementPostID))
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConnection;
                        objCommand.CommandType = CommandType.Text;
                        string sqlCommand = "";

                        sqlCommand = "INSERT INTO " +
                            "[CreditAgreementPost] " +
                            "([Active]," +
                            "[CreditBillID]," +
                            "[AgreementPostID]," +
                            "[Terminated]," +
                            "[DateCreated]," +
                            "[DateModified]," +
                            "[UserCreated]," +
                            "[UserModified]) " +
                            "VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                        AddTextParameter(objCommand, "@CreditBillID", creditBillID);
                        AddTextParameter(objCommand, "@AgreementPostID", agreementPostID);
                        AddTextParameter(objCommand, "@DateCreated", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@DateModified", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@UserCreated", loggedInUser.UserName);
                        AddTextParameter(objCommand, "@UserModified", loggedInUser.UserName);

                        objCommand.CommandText = string.Format(sqlCommand, Name);
                        objConnection.Open();
                        SqlDataReader objReader = objCommand.ExecuteReader();

                        if (objReader.HasRows)
                        {
                            objReader.Read();
                            // IdentityNo3 is the alias given in the insert batch above for the new
                            // CreditAgreementPostID.
                            theCreditAgreementPostID = objReader["IdentityNo3"].ToString();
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
                    objConnection.Close();
                }
                // Logged as an update of the parent credit bill, matching the service and fee post
                // routines.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return theCreditAgreementPostID;
        }
        /// <summary>
        /// Same find-or-insert flow as CreateCreditServicePost, applied to fee posts and the
        /// CreditFeePost table.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string theCreditFeePostID = "";

            SqlConnection objConnection = new SqlConnection();
            objConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.Text;

                    // Check if the fee post already is on an active credit bill
                    string sqlCheckOpenCreditInvoices = "";
                    // A fee post already linked to any active, non-terminated credit bill is
                    // returned as is and not linked again.
                    sqlCheckOpenCreditInvoices = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    AddTextParameter(objCommand, "@FeePostID", feePostID);
                    objCommand.CommandText = string.Format(sqlCheckOpenCreditInvoices, Name);
                    objConnection.Open();
                    SqlDataReader objReader = objCommand.ExecuteReader();

                    if (objReader.HasRows)
                    {
                        objReader.Read();
                        theCreditFeePostID = objReader["CreditFeePostID"].ToString();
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
                objConnection.Close();
            }

            if (string.IsNullOrEmpty(theCreditFeePostID))
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConnection;
                        objCommand.CommandType = CommandType.Text;
                        string sqlCommand = "";

                        sqlCommand = "INSERT INTO " +
                            "[CreditFeePost] " +
                            "([Active]," +
                            "[CreditBillID]," +
                            "[FeePostID]," +
                            "[Terminated]," +
                            "[DateCreated]," +
                            "[DateModified]," +
                            "[UserCreated]," +
                            "[UserModified]) " +
                            "VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                        AddTextParameter(objCommand, "@CreditBillID", creditBillID);
                        AddTextParameter(objCommand, "@FeePostID", feePostID);
                        AddTextParameter(objCommand, "@DateCreated", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@DateModified", ConvertToSqlDateTime(dateNow));
                        AddTextParameter(objCommand, "@UserCreated", loggedInUser.UserName);
                        AddTextParameter(objCommand, "@UserModified", loggedInUser.UserName);

                        objCommand.CommandText = string.Format(sqlCommand, Name);
                        objConnection.Open();
                        SqlDataReader objReader = objCommand.ExecuteReader();

                        if (objReader.HasRows)
                        {
                            objReader.Read();
                            theCreditFeePostID = objReader["IdentityNo4"].ToString();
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
                    objConnection.Close();
                }
                // Only a newly created link is logged; finding an existing one leaves the log
                // untouched.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return theCreditFeePostID;
        }

        /// <summary>
        /// Reads a column from the row whose ID column equals the table's current identity value.
        /// Returns "0" when no such row exists, and an empty string when the query fails.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool trueValue = true;
            string sqlOnlyActive = "";
            if (searchOnlyActive == trueValue)
            {
                // Appended after the existing WHERE clause, which is why it starts with AND.
                sqlOnlyActive = " AND Active = 'True'";
            }

            SqlConnection objConnection = new SqlConnection();
            objConnection = ConnectToDatabase(databaseConnection2);

            string result="";

            try
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.Text;
                    string sqlCommand = "";

                    // The table, column and ID names are placed directly into the SQL text,
                    // because parameters cannot stand for identifiers. They must therefore be
                    // plain table and column names. IDENT_CURRENT gives the last identity value
                    // generated for that table.
                    sqlCommand = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + sqlOnlyActive;

                    objCommand.CommandText = string.Format(sqlCommand, Name);
                    objConnection.Open();
                    SqlDataReader objReader = objCommand.ExecuteReader();

                    if (objReader.HasRows)
                    {
                        // Every returned row is read, and the value from the last one wins.
                        while (objReader.Read())
                        {
                            result = objReader[column].ToString();
                        }
                    }
                    else
                    {
                        // With no matching row, for example when that row is inactive and
                        // searchOnlyActive is set, the result is "0".
                        result = "0";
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
                objConnection.Close();
            }

            // A NULL column value reads as an empty string and is also turned into "0". This
            // leaves the empty string to mean a failed query only.
            if (string.IsNullOrEmpty(result))
            {
                result = "0";
            }

            return result;
        }

        /// <summary>
        /// Returns the largest value of the column in the table as a string, optionally only over
        /// active rows. A missing maximum is reported as "0" and a failed query as an empty string,
        /// the distinction CreateCreditBill relies on.
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool trueValue = true;
            string sqlOnlyActive = "";
            if (searchOnlyActive == trueValue)
            {
                // Unlike the filter in OLD_GetLatestValue, this one begins with WHERE, because the
                // query it is appended to has no WHERE clause of its own.
                sqlOnlyActive = " WHERE Active = 'True'";
            }

            SqlConnection objConnection = new SqlConnection();
            objConnection = ConnectToDatabase(databaseConnection2);

            string result = "";

            try
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.Text;
                    string sqlCommand = "";

                    // The table and column names are concatenated into the text as identifiers,
                    // not passed as parameters. An aggregate without GROUP BY always yields
                    // exactly one row.
                    sqlCommand = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + sqlOnlyActive;

                    objCommand.CommandText = string.Format(sqlCommand, Name);
                    objConnection.Open();
                    SqlDataReader objReader = objCommand.ExecuteReader();

                    // HasRows is therefore true even for an empty table. MAX over no rows returns
                    // NULL, and its DBNull reads as an empty string.
                    if (objReader.HasRows)
                    {
                        objReader.Read();
                        result = objReader["MaxValue"].ToString();
                    }
                    else
                    {
                        result = "";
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
                objConnection.Close();
            }

            if (string.IsNullOrEmpty(result))
            {
                // For example, an empty CreditBill table gives NULL, then an empty string, then
                // "0". CreateCreditBill then adds its increment to 0 before applying the minimum.
                result = "0";
            }

            return result;
        }


        /// <summary>
        /// Returns true with no other effect, so any caller checking its result always sees
        /// success.
        /// </summary>
        bool UpdateLastBills()
        {
            return true;
        }

    }
}
