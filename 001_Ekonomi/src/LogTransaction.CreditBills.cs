/*
 * Manages credit bills for this form: it grants an admin user every permission, finds or creates
 * one open credit bill per customer and currency, and links service, agreement and fee posts to
 * such a bill through link rows. Each database method gets a connection from ConnectToDatabase and
 * opens and closes it around one SQL command at a time in try/finally, so a method may reopen the
 * same connection several times. A SqlException is passed to SqlExceptionError and the method
 * returns an empty string, so "" stands for failure. New bill numbers come from GetLatestValue,
 * and each completed insert is recorded with InsertLogEntry.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class LogTransaction : Form
    {
        /// <summary>
        /// If the loggen user is admin ensure he has full rights.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool trueValue = true;
            // Rights are overwritten only when Admin is true; a non-admin user keeps exactly the
            // rights already loaded on loggedInUser, and nothing here is written back to the
            // database.
            if (this.loggedInUser.Admin == trueValue)
            {
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // 0x7ffe is 32766. The same cap is used for every MaxSearchResults field set in
                // this block.
                this.loggedInUser.CustomerMaxSearchResults = 0x7ffe;
                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;
                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 0x7ffe;
                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 0x7ffe;
                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 0x7ffe;
                // Verification, Company and Ticket get no MaxSearchResults assignment here, so any
                // such limits keep their loaded values even for an admin.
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
                this.loggedInUser.DocumentMaxSearchResults = 0x7ffe;
                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 0x7ffe;
                // These are plain boolean feature switches, unlike the UserAccess levels above,
                // and are all turned on for an admin.
                this.loggedInUser.Print = true;
                this.loggedInUser.Settings = true;
                this.loggedInUser.Backup = true;
                this.loggedInUser.PrintTemplate = true;
                this.loggedInUser.MassUpdate = true;
                this.loggedInUser.Export = true;
                this.loggedInUser.Email = true;
            }
        }

        /// <summary>
        /// Creates a new Credit Bill
        /// </summary>
        /// <param name="customerID">ID of Customer</param>
        /// <param name="currency">Currency of issued  by Company</param>
        /// <param name="billDate">DateTime of Bill</param>
        /// <param name="finaliseCreditBill">TRUE set Credit Bill done True</param>
        /// <returns>Database CreditBillID</returns>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            SqlCommand cmd;
            SqlCommand cmdInsert;
            SqlCommand cmdBillInformation;
            string str;
            SqlDataReader drBill;
            string creditBillID;
            SqlDataReader drqry;
            string str4;
            new SqlConnection();
            // The same connection object is used by all three steps below: the lookup, the
            // customer read and the insert. Each step opens it and closes it again in its finally
            // block.
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdInsert = new SqlCommand();
                cmdInsert.Connection = conn;
                cmdInsert.CommandType = CommandType.Text;
                str4 = "";
                // An open credit bill is one that is Active, not Billed, not Accounted and not
                // Terminated, with the given currency and customer. The flags are compared with
                // the strings 'True' and 'False', so inserts must store them in that form.
                str4 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // string.Format is given a query with no {0} placeholder, so the text comes back
                // unchanged. A curly brace added to this SQL would be read as a format item and
                // make Format throw.
                cmdInsert.CommandText = string.Format(str4, this.Name);
                // A null currency or customer is sent as an empty string, so it only matches rows
                // that store an empty value.
                cmdInsert.Parameters.AddWithValue("@Currency", currency ?? "");
                cmdInsert.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                conn.Open();
                drqry = cmdInsert.ExecuteReader();
                // If several open bills match, only the first row the server returns is used; the
                // query has no ORDER BY.
                if (drqry.HasRows)
                {
                    drqry.Read();
                    creditBillID = drqry["CreditBillID"].ToString();
                }
                else
                {
                    // An empty ID means no open bill exists, which sends control into the creation
                    // branch below.
                    creditBillID = "";
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                // A failed lookup ends the whole method with "", so no bill is created after a
                // database error.
                return "";
            }
            finally
            {
                conn.Close();
            }

            // If an open bill was found, its ID is returned as it is. billDate and
            // finaliseCreditBill are then ignored, and no log entry is written.
            if (string.IsNullOrEmpty(creditBillID))
            {
                DateTime dt = DateTime.Now;
                // searchOnlyActive is false, so the maximum BillNumber is taken over all
                // CreditBill rows, inactive and terminated ones included. That keeps numbers from
                // being reused.
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue returns "0" for an empty table and "" only after a SqlException,
                // so this early return fires on a database error, not on a first bill.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The new number is the stored maximum plus increamentCreditBillNumber. For
                // example, a maximum of 1041 with an increment of 1 gives "1042". Convert.ToInt32
                // needs the stored maximum to parse as an Int32.
                string billNumber = Convert.ToString((Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber));
                
                // This is a floor for the sequence. For example, with an empty table
                // GetLatestValue gives "0"; with an increment of 1 that is 1. If
                // minimumCreditBillNumber were 1000, the number would become "1000" instead.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    Int64 minimum = minimumCreditBillNumber;
                    billNumber = minimum.ToString();
                }

                // The billing fields default to empty strings, so the insert still runs, with a
                // blank address, when the customer row is missing.
                string billName = "";
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";
                try
                {
                    cmdBillInformation = new SqlCommand();
                    cmdBillInformation.Connection = conn;
                    cmdBillInformation.CommandType = CommandType.Text;
                    str = "";
                    // The bill copies the customer's billing name and address at creation time.
                    // Later edits to the customer do not change bills already written.
                    str = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    cmdBillInformation.CommandText = string.Format(str, this.Name);
                    cmdBillInformation.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    conn.Open();
                    drBill = cmdBillInformation.ExecuteReader();
                    // With no matching customer, the empty defaults above are kept and no error is
                    // raised.
                    if (drBill.HasRows)
                    {
                        drBill.Read();
                        billName = drBill["BillName"].ToString();
                        billAddress1 = drBill["BillAddress1"].ToString();
                        billAddress2 = drBill["BillAddress2"].ToString();
                        billZipCode = drBill["BillZipCode"].ToString();
                        billCity = drBill["BillCity"].ToString();
                        billCountry = drBill["BillCountry"].ToString();

                    }
                }
                catch (SqlException exception2)
                {
                    this.SqlExceptionError(exception2);
                    // A failed customer read returns "" before the insert, so no CreditBill row is
                    // created.
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    str = "";
                    // The insert fixes Active to 'True' and Accounted, SuspectedLoss, ActualLoss
                    // and Terminated to 'False', with an empty Comment. This makes the new row
                    // match the open-bill lookup above unless Billed is set. The trailing select
                    // returns the new identity value as IdentityNo1 in the same batch.
                    str = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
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
                    "@UserModified); select @@identity as IdentityNo1";
                    cmd.CommandText = string.Format(str, this.Name);
                    cmd.Parameters.AddWithValue("@BillNumber", billNumber);
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // BillDate goes through ConvertToSqlDate, while the audit columns below go
                    // through ConvertToSqlDateTime with the same dt.
                    cmd.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate));
                    // bool.ToString gives "True" or "False", the same strings the WHERE clauses
                    // compare against. A finalised bill (Billed True) is therefore never found
                    // again as an open bill.
                    cmd.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    cmd.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmd.Parameters.AddWithValue("@BillName", billName);
                    cmd.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    cmd.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    cmd.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    cmd.Parameters.AddWithValue("@BillCity", billCity);
                    cmd.Parameters.AddWithValue("@BillCountry", billCountry);
                    // DateCreated and DateModified both take the one DateTime.Now read taken
                    // before the customer query, so they are equal on a new row.
                    cmd.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((ValueType)dt));
                    cmd.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)dt));
                    // Both audit user columns get the logged-in user's name, or an empty string
                    // when the name is null.
                    cmd.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    conn.Open();
                    drBill = cmd.ExecuteReader();
                    // The ID comes from the result set of the select @@identity part of the batch,
                    // read through ExecuteReader; if no row is returned, creditBillID stays empty.
                    if (drBill.HasRows)
                    {
                        drBill.Read();
                        creditBillID = drBill["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException exception3)
                {
                    this.SqlExceptionError(exception3);
                    // An insert error returns "" and skips the log entry below.
                    return "";
                }
                finally
                {
                    conn.Close();
                }

                // Logging happens only after the insert batch finished without a SqlException. It
                // is recorded as an Insert on the CreditBill table.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // This returns either the existing open bill's ID or the ID of the newly inserted
            // bill.
            return creditBillID;
        }

        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // Defaults finaliseCreditBill to false, so a newly created bill starts with Billed
            // 'False' and stays open for later posts.
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        private string CreateCreditBill(string customerID, string currency)
        {
            // Uses the current local time as the bill date and leaves the bill unfinalised.
            DateTime billDate = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Creates a ServicePost link to a CreditBill
        /// </summary>
        /// <param name="creditBillID">CreditBillID</param>
        /// <param name="servicePostID">ServicePostID</param>
        /// <returns>The creditServicePostID</returns>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlCommand cmdHelper;
            SqlCommand cmdInsert;
            string str;
            SqlDataReader drHelper;
            string creditServicePostID = "";
            new SqlConnection();
            // The same lookup-then-insert pattern is repeated in the agreement and fee variants
            // below; only the table, column and identity alias change.
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdHelper = new SqlCommand();
                cmdHelper.Connection = conn;
                cmdHelper.CommandType = CommandType.Text;
                str = "";
                // The check looks for an active link of this service post to any active,
                // non-terminated credit bill, not only to creditBillID. A post already credited on
                // another open bill therefore returns that link's ID, and no second link is made.
                str = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdHelper.CommandText = string.Format(str, this.Name);
                cmdHelper.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                conn.Open();
                drHelper = cmdHelper.ExecuteReader();
                if (drHelper.HasRows)
                {
                    drHelper.Read();
                    creditServicePostID = drHelper["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                // A lookup error returns "" before any insert, so a failure cannot produce a
                // duplicate link.
                return "";
            }
            finally
            {
                conn.Close();
            }
            // An empty ID means the post is not yet linked, so a new CreditServicePost row is
            // inserted for creditBillID.
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                DateTime dt = DateTime.Now;
                try
                {
                    cmdInsert = new SqlCommand();
                    cmdInsert.Connection = conn;
                    cmdInsert.CommandType = CommandType.Text;
                    str = "";
                    // The link row is stored as Active 'True' and Terminated 'False', so it is
                    // found by the lookup above on later calls. The new identity comes back as
                    // IdentityNo2.
                    str = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', " +
                    "@CreditBillID, " +
                    "@ServicePostID, " +
                    "'False', " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified); select @@identity as IdentityNo2";
                    cmdInsert.CommandText = string.Format(str, this.Name);
                    cmdInsert.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsert.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    cmdInsert.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((ValueType)dt));
                    cmdInsert.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)dt));
                    cmdInsert.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    conn.Open();
                    drHelper = cmdInsert.ExecuteReader();
                    if (drHelper.HasRows)
                    {
                        drHelper.Read();
                        creditServicePostID = drHelper["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException exception2)
                {
                    this.SqlExceptionError(exception2);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                // The change is logged as an Update on the parent CreditBill under creditBillID,
                // not as an insert on CreditServicePost.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                return creditServicePostID;
            }
            // Here the existing link's ID is returned without writing to the database or the log.
            return creditServicePostID;
        }

        /// <summary>
        /// Creates a AgreementPost link to a CreditBill
        /// </summary>
        /// <param name="creditBillID">CreditBillID</param>
        /// <param name="agreementPostID">agreementPostID</param>
        /// <returns>The creditAgreementPostID</returns>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlCommand cmdHelper;
            SqlCommand cmdInsert;
            string str;
            SqlDataReader drHelper;
            string creditAgreementPostID = "";
            new SqlConnection();
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdHelper = new SqlCommand();
                cmdHelper.Connection = conn;
                cmdHelper.CommandType = CommandType.Text;
                str = "";
                // The duplicate check for agreement posts works like the service-post one: an
                // active link to any active, non-terminated credit bill blocks a new link, and
                // that existing link's ID is returned.
                str = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdHelper.CommandText = string.Format(str, this.Name);
                cmdHelper.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                conn.Open();
                drHelper = cmdHelper.ExecuteReader();
                if (drHelper.HasRows)
                {
                    drHelper.Read();
                    creditAgreementPostID = drHelper["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }
            // Only an unlinked agreement post gets a new CreditAgreementPost row; its identity
            // comes back as IdentityNo3.
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                DateTime dt = DateTime.Now;
                try
                {
                    cmdInsert = new SqlCommand();
                    cmdInsert.Connection = conn;
                    cmdInsert.CommandType = CommandType.Text;
                    str = "";
                    str = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', " +
                    "@CreditBillID, " +
                    "@AgreementPostID, " +
                    "'False', " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified); select @@identity as IdentityNo3";
                    cmdInsert.CommandText = string.Format(str, this.Name);
                    cmdInsert.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsert.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    cmdInsert.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((ValueType)dt));
                    cmdInsert.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)dt));
                    cmdInsert.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    conn.Open();
                    drHelper = cmdInsert.ExecuteReader();
                    if (drHelper.HasRows)
                    {
                        drHelper.Read();
                        creditAgreementPostID = drHelper["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException exception2)
                {
                    this.SqlExceptionError(exception2);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                // As with service posts, adding the link is logged as an Update on the parent
                // CreditBill.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                return creditAgreementPostID;
            }
            return creditAgreementPostID;
        }

        /// <summary>
        /// Creates a FeePost link to a CreditBill
        /// </summary>
        /// <param name="creditBillID">CreditBillID</param>
        /// <param name="feePostID">FeePostID</param>
        /// <returns>The CreditFeePostID</returns>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlCommand cmdHelper;
            SqlCommand cmdInsert;
            string str;
            SqlDataReader drHelper;
            string creditFeePostID = "";
            new SqlConnection();
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdHelper = new SqlCommand();
                cmdHelper.Connection = conn;
                cmdHelper.CommandType = CommandType.Text;
                str = "";
                // The fee-post duplicate check works the same way: an existing active link to any
                // live credit bill is reused instead of inserting another.
                str = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmdHelper.CommandText = string.Format(str, this.Name);
                cmdHelper.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                conn.Open();
                drHelper = cmdHelper.ExecuteReader();
                if (drHelper.HasRows)
                {
                    drHelper.Read();
                    creditFeePostID = drHelper["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }
            // An unlinked fee post gets a new CreditFeePost row, and its identity comes back as
            // IdentityNo4.
            if (string.IsNullOrEmpty(creditFeePostID))
            {
                DateTime dt = DateTime.Now;
                try
                {
                    cmdInsert = new SqlCommand();
                    cmdInsert.Connection = conn;
                    cmdInsert.CommandType = CommandType.Text;
                    str = "";
                    str = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', " +
                    "@CreditBillID, " +
                    "@FeePostID, " +
                    "'False', " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified); select @@identity as IdentityNo4";
                    cmdInsert.CommandText = string.Format(str, this.Name);
                    cmdInsert.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmdInsert.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    cmdInsert.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((ValueType)dt));
                    cmdInsert.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)dt));
                    cmdInsert.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    conn.Open();
                    drHelper = cmdInsert.ExecuteReader();
                    if (drHelper.HasRows)
                    {
                        drHelper.Read();
                        creditFeePostID = drHelper["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException exception2)
                {
                    this.SqlExceptionError(exception2);
                    return "";
                }
                finally
                {
                    conn.Close();
                }
                // Adding a fee link is logged as an Update on the parent CreditBill under
                // creditBillID.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
                return creditFeePostID;
            }
            return creditFeePostID;
        }

        /// <summary>
        /// Returns the latest Value of a column in a table of the database located at databaseServer
        /// </summary>
        /// <param name="table">Target table name</param>
        /// <param name="column">Database column name</param>
        /// <param name="ID">Name of the column that represents the unique identification number of the table.</param>
        /// <param name="searchOnlyActive">TRUE - search only against entry Active is set to TRUE</param>
        /// <returns>Database value</returns>
        private string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            // Reads one column from the row whose ID equals IDENT_CURRENT(table), the last
            // identity value generated for that table. This is not the same as the column's
            // maximum, which GetLatestValue uses.
            bool trueValue = true;
            new SqlConnection();
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            string databaseHelper = "";
            string searchActive = "";
            // With searchOnlyActive true the extra AND clause drops the row if it is inactive, and
            // the method then reports "0".
            if (searchOnlyActive == trueValue)
            {
                searchActive = " AND Active = 'True'";
            }

            try
            {
                SqlCommand cmdColumn = new SqlCommand();
                cmdColumn.Connection = conn;
                cmdColumn.CommandType = CommandType.Text;
                string str = "";
                // table, column and ID are placed into the SQL text as identifiers rather than
                // parameters, so each must be a valid name in the database.
                str = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchActive;
                cmdColumn.CommandText = string.Format(str, this.Name);
                conn.Open();
                SqlDataReader drColumn = cmdColumn.ExecuteReader();
                // No row, for example when the newest identity row was deleted or filtered out by
                // Active, yields "0" rather than an error.
                if (drColumn.HasRows)
                {
                    // If more than one row shares that ID, the value of the last row read wins.
                    while (drColumn.Read())
                    {
                        databaseHelper = drColumn[column].ToString();
                    }
                }
                else
                {
                    databaseHelper = "0";
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }

            // A NULL column value becomes "" through ToString and is turned into "0" here; "" is
            // returned only after a SqlException.
            if (string.IsNullOrEmpty(databaseHelper))
            {
                databaseHelper = "0";
            }
            return databaseHelper;
        }


        /// <summary>
        /// Returns the largest value of a column as a string: "0" when there is no value, and ""
        /// only after a SqlException. CreateCreditBill relies on this split to tell an empty table
        /// from a failure.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            bool trueValue = true;
            new SqlConnection();
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            string databaseHelper = "";
            string searchActive = "";
            if (searchOnlyActive == trueValue)
            {
                // This is a full WHERE clause, because the query below has no other condition to
                // join it to.
                searchActive = " WHERE Active = 'True'";
            }

            try
            {
                SqlCommand cmdColumn = new SqlCommand();
                cmdColumn.Connection = conn;
                cmdColumn.CommandType = CommandType.Text;
                string str = "";
                // For example, table "CreditBill" and column "BillNumber" with searchOnlyActive
                // false give "SELECT  MAX (BillNumber) as MaxValue FROM CreditBill". table and
                // column are inserted as identifiers, not parameters.
                str = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchActive;
                cmdColumn.CommandText = string.Format(str, this.Name);
                conn.Open();
                SqlDataReader drColumn = cmdColumn.ExecuteReader();
                // A MAX query without GROUP BY returns exactly one row, so this branch is taken
                // even for an empty table; MaxValue is then NULL and ToString gives "".
                if (drColumn.HasRows)
                {
                    drColumn.Read();
                    databaseHelper = drColumn["MaxValue"].ToString();
                }
                else
                {
                    databaseHelper = "";
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                conn.Close();
            }

            // An empty table or all-NULL column ends here as "0", which lets callers add an
            // increment to it.
            if (string.IsNullOrEmpty(databaseHelper))
            {
                databaseHelper = "0";
            }
            return databaseHelper;

        }

        /// <summary>
        /// Returns true and neither reads nor writes any data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
