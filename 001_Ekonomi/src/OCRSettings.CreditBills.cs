/*
 * Grants an administrator every access right, and creates credit bills together with their
 * credited service, agreement and fee lines in SQL Server. Each create method first queries for a
 * live matching row and returns its id when one exists. Only when none exists does it insert a new
 * row, read back the row's identity value and write a log entry, so repeated calls add no
 * duplicates. A new credit bill's number is derived from the highest stored number through
 * GetLatestValue, and the bill copies the customer's billing address at that moment. Every
 * database step opens its own connection from databaseConnection2, and any SqlException goes to
 * SqlExceptionError and ends the method with an empty string.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BarcodeLib;
using System.Data.SqlClient;
using System.Reflection.Emit;
using System.Net.Mail;
using ZXing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Management;
using System.Net.NetworkInformation;
using System.Data.Sql;
using System.IO.Compression;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class OCRSettings: System.Windows.Forms.Form
    {
        /// <summary>
        /// When the Admin flag is set, this overwrites every right and limit held in loggedInUser,
        /// so checks of individual rights pass for an administrator. There is no else branch, so a
        /// non-admin keeps whatever rights were already loaded. Values written into loggedInUser
        /// after this call would replace the ones set here.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The search result limit is set to 32766 for customers, orders, bills, payments,
                // documents and offers. Verifications, companies and tickets get no limit set
                // here.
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
                // The remaining rights are plain booleans rather than UserAccess levels, so they
                // are switched on with true.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        #region Old

        /// <summary>
        /// Returns the id of the customer's open credit bill in the given currency and creates one
        /// when none exists. It returns an empty string when a query fails or no bill number can be
        /// read. An open bill is active and not billed, accounted or terminated. billDate and
        /// finaliseCreditBill only shape a new bill; an existing open bill is returned unchanged,
        /// even when a finalised one was asked for.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string id = "";
            SqlConnection scx = new SqlConnection();
            using (scx = ConnectToDatabase(databaseConnection2))
            {
                SqlCommand command;
                SqlDataReader reader;

                try
                {
                    command = new SqlCommand();
                    command.Connection = scx;
                    command.CommandType = CommandType.Text;
                    string cmd = "";
                    // Only the first matching row is read. If several open bills exist for the
                    // same customer and currency, which one is used depends on the order in which
                    // SQL Server returns them.
                    cmd = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                    // The SQL text has no {0} placeholder, so String.Format returns it unchanged
                    // and this.Name is not used. A literal brace added to the text would make
                    // Format throw a FormatException; the same holds for every query in this file.
                    command.CommandText = String.Format(cmd, this.Name);
                    command.Parameters.AddWithValue("@Currency", currency ?? "");
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // The using block disposes the connection on every exit, including the early
                    // return inside the catch.
                    scx.Open();

                    reader = command.ExecuteReader();
                    {
                        // With no row, id stays empty and the block below creates a new bill.
                        if (reader.HasRows)
                        {
                            // Read must be called before any column is indexed; HasRows only
                            // reports that a row exists.
                            reader.Read();
                            id = reader["CreditBillID"].ToString();
                        }

                    }

                }
                catch (SqlException e)
                {
                    // Returning here skips creation, so a failed lookup never goes on to insert a
                    // second open bill.
                    this.SqlExceptionError(e);
                    return ("");
                }

            }

            // A new credit bill is created only when the customer has no open one in this
            // currency. Otherwise the existing id is returned, so repeated calls gather lines on
            // one bill. The Insert log entry is written only for a new bill.
            if (String.IsNullOrEmpty(id))
            {
                // This one timestamp fills both DateCreated and DateModified of the new row, so
                // the two start out equal.
                DateTime earlierBillDate = DateTime.Now;
                // searchOnlyActive is false, so the maximum is taken over all credit bills,
                // inactive ones included. GetLatestValue yields "0" for an empty table and an
                // empty string only after a SqlException, which stops creation here.
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Example: a stored maximum of 1005 and an increment of 1 give 1006, and if
                // minimumCreditBillNumber were 2000 the check below would raise it to 2000. A
                // non-numeric stored value makes Convert.ToInt32 throw a FormatException, which is
                // not caught here because only SqlException is.
                string newBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // This clamp also covers an empty table: whenever 0 plus the increment is below
                // the minimum, the first bill gets minimumCreditBillNumber.
                if (Convert.ToInt32(newBillNumber) < minimumCreditBillNumber)
                {
                    newBillNumber = minimumCreditBillNumber.ToString();
                }

                // The address fields default to empty strings. A customerID with no Customer row
                // still yields a bill, just without a name or address.
                string currentBillName = "";
                string currentBillAddress1 = "";
                string currentBillAddress2 = "";
                string currentBillZipCode = "";
                string currentBillCity = "";
                string currentBillCountry = "";

                using (scx = ConnectToDatabase(databaseConnection2))
                {
                    SqlCommand command;
                    SqlDataReader reader;

                    try
                    {
                        command = new SqlCommand();
                        command.Connection = scx;
                        command.CommandType = CommandType.Text;
                        string cmd = "";
                        // The bill stores its own copy of the billing address, so its columns keep
                        // the values read at this moment.
                        cmd = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                        command.CommandText = String.Format(cmd, this.Name);
                        command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        scx.Open();

                        reader = command.ExecuteReader();
                        {
                            if (reader.HasRows)
                            {
                                reader.Read();
                                currentBillName = reader["BillName"].ToString();
                                currentBillAddress1 = reader["BillAddress1"].ToString();
                                currentBillAddress2 = reader["BillAddress2"].ToString();
                                currentBillZipCode = reader["BillZipCode"].ToString();
                                currentBillCity = reader["BillCity"].ToString();
                                currentBillCountry = reader["BillCountry"].ToString();
                            }

                        }
                    }
                    catch (SqlException e)
                    {
                        this.SqlExceptionError(e);
                        return ("");
                    }

                }

                using (scx = ConnectToDatabase(databaseConnection2))
                {
                    SqlCommand command;
                    SqlDataReader reader;

                    try
                    {
                        command = new SqlCommand();
                        command.Connection = scx;
                        command.CommandType = CommandType.Text;
                        string cmd = "";
                        // Active, Accounted, Comment, SuspectedLoss, ActualLoss and Terminated are
                        // fixed literals in the text. Billed comes from finaliseCreditBill as
                        // "True" or "False", matching that same text form. The trailing select
                        // @@identity returns the identity value just generated on this connection
                        // as IdentityNo1, which becomes the returned id.
                        cmd = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                        command.CommandText = String.Format(cmd, this.Name);
                        command.Parameters.AddWithValue("@BillNumber", newBillNumber);
                        command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        // The bill date is the caller's billDate, while the audit columns below
                        // use the time this method started creating the bill.
                        command.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate));
                        // A finalised bill is stored with Billed true, so the lookup above will
                        // not find it. The next call for this customer and currency therefore
                        // creates another bill.
                        command.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                        command.Parameters.AddWithValue("@Currency", currency ?? "");
                        command.Parameters.AddWithValue("@BillName", currentBillName);
                        command.Parameters.AddWithValue("@BillAddress1", currentBillAddress1);
                        command.Parameters.AddWithValue("@BillAddress2", currentBillAddress2);
                        command.Parameters.AddWithValue("@BillZipCode", currentBillZipCode);
                        command.Parameters.AddWithValue("@BillCity", currentBillCity);
                        command.Parameters.AddWithValue("@BillCountry", currentBillCountry);
                        command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        scx.Open();

                        reader = command.ExecuteReader();
                        {
                            if (reader.HasRows)
                            {
                                reader.Read();
                                id = reader["IdentityNo1"].ToString();
                            }

                        }
                    }
                    catch (SqlException e)
                    {
                        this.SqlExceptionError(e);
                        return ("");
                    }

                }

                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", id);
            }

            return id;
        }

        /// <summary>
        /// Finds or creates an open credit bill with the given bill date; a new bill is never
        /// finalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return this.CreateCreditBill(customerID,currency,billDate, false);
        }

        /// <summary>
        /// Uses the current time as the bill date and leaves a new bill unfinalised. An existing
        /// open bill keeps its own date.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime earlierBillDate = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, earlierBillDate, false);
        }

        /// <summary>
        /// Credits one service post on a credit bill and returns the credit line's id, or an empty
        /// string on a SqlException. If the service post already has an active credit line on any
        /// active, not terminated credit bill, that line's id is returned and nothing is added,
        /// even when it sits on a bill other than creditBillID. So this method adds no second line
        /// for a service post while the first is on a live bill.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string id = "";

            SqlConnection scx = new SqlConnection();
            using (scx = ConnectToDatabase(databaseConnection2))
            {
                SqlCommand command;
                SqlDataReader reader;

                try
                {
                    command = new SqlCommand();
                    command.Connection = scx;
                    command.CommandType = CommandType.Text;
                    string cmd = "";
                    // The join to CreditBill limits the check to live bills. A credit line on an
                    // inactive or terminated bill is ignored, so the same service post can then be
                    // credited again.
                    cmd = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = String.Format(cmd, this.Name);
                    command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    scx.Open();

                    reader = command.ExecuteReader();
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            id = reader["CreditServicePostID"].ToString();
                        }

                    }

                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    return ("");
                }

            }

            if (String.IsNullOrEmpty(id))
            {
                DateTime earlierBillDate = DateTime.Now;

                using (scx = ConnectToDatabase(databaseConnection2))
                {
                    SqlCommand command;
                    SqlDataReader reader;

                    try
                    {
                        command = new SqlCommand();
                        command.Connection = scx;
                        command.CommandType = CommandType.Text;
                        string cmd = "";
                        // The new line starts active and not terminated, and its identity is read
                        // back under the alias IdentityNo2.
                        cmd = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @ServicePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                        command.CommandText = String.Format(cmd, this.Name);
                        command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                        command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        scx.Open();

                        reader = command.ExecuteReader();
                        {
                            if (reader.HasRows)
                            {
                                reader.Read();
                                id = reader["IdentityNo2"].ToString();
                            }

                        }
                    }
                    catch (SqlException e)
                    {
                        this.SqlExceptionError(e);
                        return ("");
                    }

                }

                // The change is logged as an Update of the parent credit bill, not as an Insert of
                // the line, and only when a line was added.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return (id);
        }

        /// <summary>
        /// Same find-or-insert as CreateCreditServicePost, applied to an agreement post. An
        /// agreement post already credited on any active, not terminated bill returns that line's
        /// id. Otherwise a line is added to creditBillID and that bill is logged as updated.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string id = "";

            SqlConnection scx = new SqlConnection();
            using (scx = ConnectToDatabase(databaseConnection2))
            {
                SqlCommand command;
                SqlDataReader reader;

                try
                {
                    command = new SqlCommand();
                    command.Connection = scx;
                    command.CommandType = CommandType.Text;
                    string cmd = "";
                    cmd = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = String.Format(cmd, this.Name);
                    command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    scx.Open();

                    reader = command.ExecuteReader();
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            id = reader["CreditAgreementPostID"].ToString();
                        }

                    }

                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    return ("");
                }

            }

            if (String.IsNullOrEmpty(id))
            {
                DateTime earlierBillDate = DateTime.Now;

                using (scx = ConnectToDatabase(databaseConnection2))
                {
                    SqlCommand command;
                    SqlDataReader reader;

                    try
                    {
                        command = new SqlCommand();
                        command.Connection = scx;
                        command.CommandType = CommandType.Text;
                        string cmd = "";
                        // The identity of the new line is read back under the alias IdentityNo3.
                        cmd = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                        command.CommandText = String.Format(cmd, this.Name);
                        command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                        command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        scx.Open();

                        reader = command.ExecuteReader();
                        {
                            if (reader.HasRows)
                            {
                                reader.Read();
                                id = reader["IdentityNo3"].ToString();
                            }

                        }
                    }
                    catch (SqlException e)
                    {
                        this.SqlExceptionError(e);
                        return ("");
                    }

                }

                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return (id);
        }

        /// <summary>
        /// Fee-post version of the two methods above, with the same lookup across all live credit
        /// bills. It performs the same insert, writes the same Update log entry on the parent bill
        /// and returns the same empty string on a SqlException.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string id = "";

            SqlConnection scx = new SqlConnection();
            using (scx = ConnectToDatabase(databaseConnection2))
            {
                SqlCommand command;
                SqlDataReader reader;

                try
                {
                    command = new SqlCommand();
                    command.Connection = scx;
                    command.CommandType = CommandType.Text;
                    string cmd = "";
                    cmd = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = String.Format(cmd, this.Name);
                    command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    scx.Open();

                    reader = command.ExecuteReader();
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            id = reader["CreditFeePostID"].ToString();
                        }

                    }

                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    return ("");
                }

            }

            if (String.IsNullOrEmpty(id))
            {
                DateTime earlierBillDate = DateTime.Now;

                using (scx = ConnectToDatabase(databaseConnection2))
                {
                    SqlCommand command;
                    SqlDataReader reader;

                    try
                    {
                        command = new SqlCommand();
                        command.Connection = scx;
                        command.CommandType = CommandType.Text;
                        string cmd = "";
                        // The identity of the new line is read back under the alias IdentityNo4.
                        cmd = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                        command.CommandText = String.Format(cmd, this.Name);
                        command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                        command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(earlierBillDate));
                        command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        scx.Open();

                        reader = command.ExecuteReader();
                        {
                            if (reader.HasRows)
                            {
                                reader.Read();
                                id = reader["IdentityNo4"].ToString();
                            }

                        }
                    }
                    catch (SqlException e)
                    {
                        this.SqlExceptionError(e);
                        return ("");
                    }

                }

                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return (id);
        }

        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table, optionally limited to active rows. The table, column and
        /// ID names are joined into the SQL text, so they must be valid identifiers. A missing row,
        /// an inactive row when only active rows are wanted, or a NULL value all give "0"; a
        /// SqlException gives an empty string.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string cmd = "";
            bool onlyActive = true;
            string whereClause = "";
            if (searchOnlyActive == onlyActive)
            {
                // This clause starts with AND because it extends the IDENT_CURRENT condition. In
                // GetLatestValue the clause opens the WHERE instead.
                whereClause = " AND Active = 'True'";
            }

            string errorMessage = "";

            SqlConnection scx = new SqlConnection();
            using (scx = ConnectToDatabase(databaseConnection2))
            {
                SqlCommand command;
                SqlDataReader reader;

                try
                {
                    command = new SqlCommand();
                    command.Connection = scx;
                    command.CommandType = CommandType.Text;
                    cmd = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + whereClause;
                    command.CommandText = String.Format(cmd, this.Name);
                    scx.Open();

                    reader = command.ExecuteReader();
                    {
                        // Every returned row is read, so if several rows match, the value from the
                        // last one read is kept.
                        while (reader.Read())
                        {
                            errorMessage = reader[column].ToString();
                        }
                    }
                    

                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    return ("");
                }
            }

            if (String.IsNullOrEmpty(errorMessage))
            {
                errorMessage = "0";
            }

            return (errorMessage);
        }

        /// <summary>
        /// Returns the largest value of column in table as text, taken over all rows or only active
        /// ones; CreateCreditBill uses it to derive the next credit bill number. An empty table
        /// gives "0" and a SqlException gives an empty string, so callers can tell the two apart.
        /// The ID argument is not used in this query.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string cmd = "";
            bool onlyActive = true;
            string whereClause = "";
            if (searchOnlyActive == onlyActive)
            {
                whereClause = " WHERE Active = 'True'";
            }

            string errorMessage = "";

            SqlConnection scx = new SqlConnection();
            using (scx = ConnectToDatabase(databaseConnection2))
            {
                SqlCommand command;
                SqlDataReader reader;

                try
                {
                    command = new SqlCommand();
                    command.Connection = scx;
                    command.CommandType = CommandType.Text;
                    // MAX returns exactly one row, holding NULL when no row qualifies. NULL reads
                    // back as an empty string and is turned into "0" below, so an empty CreditBill
                    // table yields "0".
                    cmd = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + whereClause;
                    command.CommandText = String.Format(cmd, this.Name);
                    scx.Open();

                    reader = command.ExecuteReader();
                    {
                        // The single aggregate row makes HasRows true, so the else branch only
                        // keeps the value empty.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            errorMessage = reader["MaxValue"].ToString();
                        }
                        else
                        {
                            errorMessage = "";
                        }
                    }


                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    return ("");
                }
            }

            if (String.IsNullOrEmpty(errorMessage))
            {
                errorMessage = "0";
            }

            return (errorMessage);
        }

        #endregion

        /// <summary>
        /// Returns true without reading or changing any data.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
