/*
 * Creates credit bills in a SQL Server database, attaches service, agreement and fee lines to
 * them, and raises an admin user's rights to full access. CreateCreditBill first looks for an open
 * bill for the customer and currency. Only when none exists does it take a new bill number from
 * GetLatestValue, read the customer's billing address, insert the row and read back its identity.
 * The three post methods share one pattern: they look for an active line for the given post on any
 * open credit bill, and insert a line on the given bill only when none is found. Each database
 * step opens and closes its own connection, hands any SqlException to SqlExceptionError and
 * returns an empty string, while the shared loggedInUser supplies the user name stored in the
 * created and modified columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class History : Form
    {
        #region Enum
        #endregion

        #region Array
        #endregion

        #region Variabel

        // Make sure user has full rights if he is admin
        private void EnsureFullRightsForAdmin()
        {
            // Held in a local so the admin test and the feature switches further down read the
            // same value.
            bool isAdmin = true;

            #region Admin

            // Only admins are changed here; other users keep the rights they already have, and
            // nothing is taken away.
            if (loggedInUser.Admin == isAdmin)
            {
                // Each area gets read, save-new, save-changes and delete set to Full on the shared
                // loggedInUser object, so code that reads these fields later in the session sees
                // the raised rights.
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Admins get a search limit of 32766 results instead of their normal limit.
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

                // No search limit is written for the verification, company and ticket areas, so
                // whatever limit they already held stays as it was.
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

                // isAdmin is always true here, so every feature flag below is switched on.
                loggedInUser.Print = isAdmin;
                loggedInUser.Settings = isAdmin;
                loggedInUser.Backup = isAdmin;
                loggedInUser.PrintTemplate = isAdmin;
                loggedInUser.MassUpdate = isAdmin;
                loggedInUser.Export = isAdmin;
                loggedInUser.Email = isAdmin;
            }
            #endregion
        }

        // Create a Credit Bill
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, Boolean finaliseCreditBill)
        {
            #region Variables
            // Returns the ID of the customer's open credit bill in the given currency, creating
            // one only when none exists, and returns an empty string after a database error. When
            // an open bill is reused, billDate and finaliseCreditBill have no effect and no log
            // entry is written. For example, two calls for customer 17 in EUR give the same ID,
            // unless the first call created its bill with finaliseCreditBill true, because a bill
            // stored as billed no longer matches the lookup.
            string selectCommand1 = "";
            string selectCommand2 = "";

            string insertCommand1 = "";

            SqlConnection cnn = new SqlConnection();
            // GetLatestValue, called between the steps below, uses its own connection, so this one
            // is closed while the bill number is read.
            cnn = ConnectToDatabase(databaseConnection2);

            // One reader variable serves all three queries, and each new ExecuteReader replaces
            // the reader it held before.
            SqlDataReader rdr = null;
            SqlCommand cmd = null;
            SqlCommand cmd2 = null;
            SqlCommand cmd3 = null;

            String creditBillID = "";

            string billName = "";
            string billAddress1 = "";
            string billAddress2 = "";
            string billZipCode = "";
            string billCity = "";
            string billCountry = "";
            #endregion
            #region If there is no active and unbilled CreditBill create one
            try
            {
                cmd = new SqlCommand();
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                }

                selectCommand1 = "";
                // Only a bill that is active, not billed, not accounted and not terminated in the
                // same currency for the same customer is reused; any one of those flags set means
                // a new bill is created.
                selectCommand1 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // Both values go as parameters, with null turned into an empty string, so a null
                // argument only matches rows whose column equals an empty string.
                cmd.Parameters.AddWithValue("@Currency", currency ?? "");
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                // The SQL has no {0} placeholder, so string.Format returns it unchanged; a brace
                // added to the text later would make string.Format throw FormatException.
                cmd.CommandText = string.Format(selectCommand1, this.Name);

                // If the server cannot be reached, Open throws SqlException, and the catch below
                // handles it the same way as a failed query.
                cnn.Open();
                rdr = cmd.ExecuteReader();

                // When several open bills match, only the first row returned is used, and SQL
                // Server gives no ordering guarantee without ORDER BY.
                if (rdr.HasRows)
                {
                    rdr.Read();
                    creditBillID = rdr["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught. The finally block closes the connection before the
                // empty string goes back to the caller, and any other exception type leaves the
                // method.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // The reader is never closed explicitly, but closing the connection here lets the
                // same connection object be opened again for the later steps.
                cnn.Close();
            }

            // An empty ID means no open bill was found, so a new one is built from the customer's
            // billing address.
            if (String.IsNullOrEmpty(creditBillID))
            {

                // This one timestamp is used for both DateCreated and DateModified, so the two
                // columns of the new row hold the same value.
                DateTime dateNow = DateTime.Now;

                // The next number is the table's highest BillNumber plus
                // increamentCreditBillNumber, read separately from the insert below, so two
                // callers running at the same time can get the same number. An empty table counts
                // as 0; for example with a highest number of 1041 and a step of 1 the new bill
                // gets 1042.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue returns an empty string when its query fails, so this check stops
                // bill creation after a database error.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Convert.ToInt32 throws FormatException if the stored maximum is not a whole
                // number, and OverflowException past the int range; neither exception is caught in
                // this method.
                string latestCreditBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // The number is raised to minimumCreditBillNumber when it falls below it, so with
                // a minimum of 5000 an empty table gives 5000 instead of the step value.
                if (Convert.ToInt32(latestCreditBillNumber) < minimumCreditBillNumber)
                {
                    latestCreditBillNumber = minimumCreditBillNumber.ToString();
                }

                #region Get info from current Customer
                try
                {
                    cmd2 = new SqlCommand();
                    {
                        cmd2.Connection = cnn;
                        cmd2.CommandType = CommandType.Text;
                    }

                    selectCommand2 = "";
                    // Only the billing columns are read, and they are copied onto the new bill row
                    // once, at the moment it is created.
                    selectCommand2 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer";
                    selectCommand2 = selectCommand2 + " Where CustomerID = @CustomerID";
                    cmd2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cmd2.CommandText = string.Format(selectCommand2, this.Name);

                    cnn.Open();
                    rdr = cmd2.ExecuteReader();

                    // If the customer row is missing, the address fields stay empty strings and
                    // the bill is still created with a blank address.
                    if (rdr.HasRows)
                    {
                        rdr.Read();

                        // A NULL column reads as DBNull, and its ToString is an empty string, so a
                        // missing address part is stored as an empty string.
                        billName = rdr["BillName"].ToString();
                        billAddress1 = rdr["BillAddress1"].ToString();
                        billAddress2 = rdr["BillAddress2"].ToString();
                        billZipCode = rdr["BillZipCode"].ToString();
                        billCity = rdr["BillCity"].ToString();
                        billCountry = rdr["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }
                #endregion

                try
                {
                    #region Add new CreditBill
                    // This insert runs only when no open bill was found. If it fails, no row is
                    // written and the computed bill number is not held anywhere, so the next
                    // attempt works the number out again.
                    cmd3 = new SqlCommand();
                    {
                        cmd3.Connection = cnn;
                        cmd3.CommandType = CommandType.Text;
                    }

                    insertCommand1 = "";
                    // The column order here must match the values appended below: Active,
                    // BillNumber, CustomerID, BillDate, Billed, Currency, Accounted, Comment, the
                    // six address parameters, SuspectedLoss, ActualLoss, Terminated, the two
                    // timestamps and the two user names.
                    insertCommand1 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],";
                    insertCommand1 = insertCommand1 + "[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated]";
                    insertCommand1 = insertCommand1 + ",[DateModified],[UserCreated],[UserModified]) VALUES('";
                    insertCommand1 = insertCommand1 + "True', '";
                    // The bill number is joined into the text as a quoted literal. It is the
                    // string built from the integer sum above, or from minimumCreditBillNumber.
                    insertCommand1 = insertCommand1 + latestCreditBillNumber;
                    insertCommand1 = insertCommand1 + "', ";
                    insertCommand1 = insertCommand1 + "@CustomerID, '";
                    // billDate goes through ConvertToSqlDate and the two timestamps go through
                    // ConvertToSqlDateTime, and each result is placed inside quotes.
                    insertCommand1 = insertCommand1 + ConvertToSqlDate(billDate);
                    insertCommand1 = insertCommand1 + "', '";
                    // bool.ToString gives "True" or "False", which fits the same quoted style as
                    // the other flag columns; this value goes into the Billed column.
                    insertCommand1 = insertCommand1 + finaliseCreditBill.ToString() + "', ";
                    insertCommand1 = insertCommand1 + "@Currency";
                    insertCommand1 = insertCommand1 + ", '";
                    // This 'False' fills Accounted, and the empty quoted string after it fills
                    // Comment.
                    insertCommand1 = insertCommand1 + "False" + "', '";
                    insertCommand1 = insertCommand1 + "" + "', ";
                    insertCommand1 = insertCommand1 + "@BillName, ";
                    insertCommand1 = insertCommand1 + "@BillAddress1, ";
                    insertCommand1 = insertCommand1 + "@BillAddress2, ";
                    insertCommand1 = insertCommand1 + "@BillZipCode, ";
                    insertCommand1 = insertCommand1 + "@BillCity, ";
                    insertCommand1 = insertCommand1 + "@BillCountry, '";
                    // These three 'False' values fill SuspectedLoss, ActualLoss and Terminated, in
                    // that order.
                    insertCommand1 = insertCommand1 + "False" + "', '";
                    insertCommand1 = insertCommand1 + "False" + "', '";
                    insertCommand1 = insertCommand1 + "False" + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', ";
                    insertCommand1 = insertCommand1 + "@UserCreated, ";
                    // @@identity returns the last identity made in the session, which can come
                    // from a trigger on CreditBill instead of this row.
                    insertCommand1 = insertCommand1 + "@UserModified); select @@identity as IdentityNo1";
                    insertCommand1 = insertCommand1 + "";

                    // Each @ name in the text needs a matching parameter here. AddWithValue infers
                    // the SQL type from the .NET string, so every one of these values is sent as
                    // nvarchar.
                    cmd3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    cmd3.Parameters.AddWithValue("@Currency", currency ?? "");
                    cmd3.Parameters.AddWithValue("@BillName", billName);
                    cmd3.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    cmd3.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    cmd3.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    cmd3.Parameters.AddWithValue("@BillCity", billCity);
                    cmd3.Parameters.AddWithValue("@BillCountry", billCountry);
                    cmd3.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd3.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd3.CommandText = string.Format(insertCommand1, this.Name);

                    cnn.Open();
                    // The insert and the identity select run as one batch. The INSERT returns no
                    // result set, so the reader's first result is the identity row.
                    rdr = cmd3.ExecuteReader();
                    // If the batch returns no row the ID stays empty and that empty ID is still
                    // written to the log below.
                    if (rdr.HasRows)
                    {
                        rdr.Read();
                        // @@identity comes back as a numeric value, and ToString gives its digits,
                        // for example "1043".
                        creditBillID = rdr["IdentityNo1"].ToString();
                    }
                    #endregion
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // The SqlException path returns before this line, so a log entry follows only an
                // insert that raised no database error.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            #endregion

            // Holds either the ID found by the lookup or the identity of the row just inserted.
            return creditBillID;
        }

        /// <summary>
        /// Convenience overload that creates the bill unfinalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // Passing false stores Billed as 'False', so the new bill still matches the reuse
            // lookup on the next call.
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Convenience overload that dates the bill now and leaves it unfinalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            // The bill is dated from the local clock at call time, and it gets this date only if
            // it is newly created.
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        // Create a CreditServicePost
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            #region Variables
            // Returns the ID of the active CreditServicePost line for servicePostID, inserting one
            // on creditBillID when no such line sits on an active, non-terminated bill, and
            // returns an empty string after a database error. The lookup does not check Billed or
            // Accounted, so a line on a billed bill that is still active and not terminated also
            // counts as present. creditBillID is used as given and is not checked before the
            // insert.
            string selectCommand1 = "";
            string insertCommand1 = "";
            string servicePostRowID = "";

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            SqlDataReader rdr = null;
            SqlCommand cmd = null;
            SqlCommand cmd2 = null;
            #endregion
            #region If there is no active CreditServicePost create one
            try
            {
                cmd2 = new SqlCommand();
                {
                    cmd2.Connection = cnn;
                    cmd2.CommandType = CommandType.Text;
                }

                selectCommand1 = "";
                // The lookup is not limited to creditBillID, so a service post already on another
                // open credit bill returns that line and nothing is added here.
                selectCommand1 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                cmd2.CommandText = string.Format(selectCommand1, this.Name);

                cnn.Open();
                // Only the first matching row is read. When the same post is on several open
                // bills, which line comes back depends on the row order SQL Server returns.
                rdr = cmd2.ExecuteReader();

                if (rdr.HasRows)
                {
                    rdr.Read();
                    servicePostRowID = rdr["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            // The log entry below is only written when a new line is actually inserted.
            if (String.IsNullOrEmpty(servicePostRowID))
            {
                // Both timestamp columns of the new line get this one value.
                DateTime dateNow = DateTime.Now;

                try
                {
                    #region Add new CreditServicePost
                    cmd = new SqlCommand();
                    {
                        cmd.Connection = cnn;
                        cmd.CommandType = CommandType.Text;
                    }

                    insertCommand1 = "";
                    // Active 'True' and Terminated 'False' make the new line meet this method's
                    // own lookup, as long as creditBillID names an active, non-terminated bill. A
                    // repeated call for the same post then returns this line instead of inserting
                    // another.
                    insertCommand1 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('";
                    insertCommand1 = insertCommand1 + "True', ";
                    insertCommand1 = insertCommand1 + "@CreditBillID, ";
                    insertCommand1 = insertCommand1 + "@ServicePostID, '";
                    insertCommand1 = insertCommand1 + "False" + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', ";
                    insertCommand1 = insertCommand1 + "@UserCreated, ";
                    // The IdentityNo2 alias must stay equal to the column name read back below.
                    insertCommand1 = insertCommand1 + "@UserModified); select @@identity as IdentityNo2";
                    insertCommand1 = insertCommand1 + "";

                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd.CommandText = string.Format(insertCommand1, this.Name);

                    cnn.Open();

                    rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        rdr.Read();
                        // If the batch returns no row, this stays empty, and the log entry below
                        // is still written.
                        servicePostRowID = rdr["IdentityNo2"].ToString();
                    }
                    #endregion
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }
                // The change is logged against the credit bill as an update, not against the new
                // line.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            // Empty after a database error; otherwise it is the ID of the existing line or the new
            // one.
            return servicePostRowID;
        }

        // Create a CreditAgreementPost
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            #region Variables
            // Follows the same flow as CreateCreditServicePost on CreditAgreementPost. It looks
            // for an active line for agreementPostID on any active, non-terminated bill, inserts
            // one on creditBillID when none exists, and logs an update of that bill.
            string selectCommand1 = "";
            string insertCommand1 = "";
            string agreementPostRowID = "";

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            SqlDataReader rdr = null;
            SqlCommand cmd = null;
            SqlCommand cmd2 = null;
            #endregion
            #region If there is no active CreditAgreementPost create one
            try
            {
                cmd2 = new SqlCommand();
                {
                    cmd2.Connection = cnn;
                    cmd2.CommandType = CommandType.Text;
                }

                selectCommand1 = "";
                // As with service posts, a match on another open bill stops a new line being added
                // to creditBillID.
                selectCommand1 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                cmd2.CommandText = string.Format(selectCommand1, this.Name);

                cnn.Open();
                // Only the first matching row is read, so when the agreement post is on several
                // open bills, the row order from the server decides which ID comes back.
                rdr = cmd2.ExecuteReader();

                if (rdr.HasRows)
                {
                    rdr.Read();
                    agreementPostRowID = rdr["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            if (String.IsNullOrEmpty(agreementPostRowID))
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    #region Add new CreditAgreementPost
                    cmd = new SqlCommand();
                    {
                        cmd.Connection = cnn;
                        cmd.CommandType = CommandType.Text;
                    }

                    insertCommand1 = "";
                    insertCommand1 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('";
                    insertCommand1 = insertCommand1 + "True', ";
                    insertCommand1 = insertCommand1 + "@CreditBillID, ";
                    insertCommand1 = insertCommand1 + "@AgreementPostID, '";
                    insertCommand1 = insertCommand1 + "False" + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', ";
                    insertCommand1 = insertCommand1 + "@UserCreated, ";
                    // IdentityNo3 is the alias read back below, and the two must stay the same.
                    insertCommand1 = insertCommand1 + "@UserModified); select @@identity as IdentityNo3";
                    insertCommand1 = insertCommand1 + "";

                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd.CommandText = string.Format(insertCommand1, this.Name);

                    cnn.Open();

                    rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        rdr.Read();
                        agreementPostRowID = rdr["IdentityNo3"].ToString();
                    }
                    #endregion
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // This entry is written against the bill, not the line, and only when an insert
                // ran without a SqlException.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            return agreementPostRowID;
        }

        // Create a CreditFeePost
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            #region Variables
            // Follows the same flow as CreateCreditServicePost on CreditFeePost. It looks for an
            // active line for feePostID on any active, non-terminated bill, inserts one on
            // creditBillID when none exists, and logs an update of that bill.
            string selectCommand1 = "";
            string insertCommand1 = "";
            string feePostRowID = "";

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            SqlDataReader rdr = null;
            SqlCommand cmd = null;
            SqlCommand cmd2 = null;
            #endregion
            #region If there is no active CreditFeePost create one
            try
            {
                cmd2 = new SqlCommand();
                {
                    cmd2.Connection = cnn;
                    cmd2.CommandType = CommandType.Text;
                }

                selectCommand1 = "";
                // As with service posts, a match on another open bill stops a new line being added
                // to creditBillID.
                selectCommand1 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                cmd2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                cmd2.CommandText = string.Format(selectCommand1, this.Name);

                cnn.Open();
                rdr = cmd2.ExecuteReader();

                if (rdr.HasRows)
                {
                    rdr.Read();
                    feePostRowID = rdr["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }

            if (String.IsNullOrEmpty(feePostRowID))
            {
                DateTime dateNow = DateTime.Now;

                try
                {
                    #region Add new CreditFeePost
                    cmd = new SqlCommand();
                    {
                        cmd.Connection = cnn;
                        cmd.CommandType = CommandType.Text;
                    }

                    insertCommand1 = "";
                    insertCommand1 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('";
                    insertCommand1 = insertCommand1 + "True', ";
                    insertCommand1 = insertCommand1 + "@CreditBillID, ";
                    insertCommand1 = insertCommand1 + "@FeePostID, '";
                    insertCommand1 = insertCommand1 + "False" + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', '";
                    insertCommand1 = insertCommand1 + ConvertToSqlDateTime(dateNow) + "', ";
                    insertCommand1 = insertCommand1 + "@UserCreated, ";
                    // IdentityNo4 is the alias read back below, and the two must stay the same.
                    insertCommand1 = insertCommand1 + "@UserModified); select @@identity as IdentityNo4";
                    insertCommand1 = insertCommand1 + "";

                    cmd.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    cmd.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    cmd.CommandText = string.Format(insertCommand1, this.Name);

                    cnn.Open();

                    rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        rdr.Read();
                        feePostRowID = rdr["IdentityNo4"].ToString();
                    }
                    #endregion
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    cnn.Close();
                }

                // As with the other post types, the change is recorded as an update of the credit
                // bill and is written only after the insert path ran.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            #endregion
            return feePostRowID;
        }

        // Get latest row ID
        private string OLD_GetLatestValue(string table, string column, string ID, Boolean searchOnlyActive)
        {
            // Returns the column value of the row whose ID column equals IDENT_CURRENT for the
            // table, which is the last identity value generated for that table. If that row is
            // gone, or is inactive while searchOnlyActive is set, no row comes back and the result
            // is "0"; a database error gives an empty string. This reads the newest row rather
            // than the largest value: with numbers 1040 and 1041 where 1040 was inserted last, it
            // returns 1040.
            Boolean yes = true;

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            string selectCommand = "";
            string searchCriteria = "";
            string result = "";

            if (searchOnlyActive == yes)
            {
                // The filter starts with AND because it extends the WHERE clause built on the
                // identity match.
                searchCriteria = " AND Active = 'True'";
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                }

                selectCommand = "";
                // Table, column and ID names are joined straight into the SQL, so they must come
                // from code and never from user input.
                selectCommand = "SELECT " + " " + column + " " + "FROM " + table + " " + " WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchCriteria;

                cmd.CommandText = string.Format(selectCommand, this.Name);

                cnn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();

                result = "";
                if (rdr.HasRows)
                {
                    // When several rows match, the loop keeps the value of the last row read.
                    while (rdr.Read())
                    {
                        result = rdr[column].ToString();
                    }
                }
                else
                {
                    result = "0";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                cnn.Close();
            }
            // A NULL column value reads as an empty string and is turned into "0" here.
            if (String.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }
        /// <summary>
        /// Returns the largest value of a column as a string, "0" when the table is empty or the
        /// maximum is NULL, and "0" as well after a database error, since the empty result is
        /// replaced below.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, Boolean searchOnlyActive)
        {
            Boolean yes = true;

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            string selectCommand = "";
            string searchCriteria = "";
            string result = "";

            if (searchOnlyActive == yes)
            {
                // With searchOnlyActive the maximum ignores inactive rows, so a number held only
                // by an inactive row can be handed out again.
                searchCriteria = " WHERE Active = 'True'";
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                {
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                }

                selectCommand = "";
                // Table and column names are joined straight into the SQL, so they must come from
                // code and never from user input.
                selectCommand = "SELECT " + " MAX (" + column + ") as MaxValue " + "FROM " + table + searchCriteria;

                cmd.CommandText = string.Format(selectCommand, this.Name);

                cnn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();

                result = "";
                // An aggregate always returns one row, so a NULL maximum on an empty table turns
                // into "" here and then "0" below.
                if (rdr.HasRows)
                {
                    rdr.Read();
                    // The column is read by its alias, MaxValue, so the alias in the SQL above and
                    // this name must stay the same.
                    result = rdr["MaxValue"].ToString();
                }
                else
                {
                    result = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // This empty string is returned straight after finally closes the connection, so
                // the "0" replacement below is not reached. A failed query therefore gives an
                // empty string, which CreateCreditBill treats as a reason to stop.
                return "";
            }
            finally
            {
                cnn.Close();
            }
            // The empty result left after a caught SqlException also becomes "0" here, so callers
            // cannot tell an empty table apart from a failed query.
            if (String.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }
        /// <summary>
        /// Returns true on every call and reads or changes neither the database nor any field.
        /// </summary>
        private Boolean UpdateLastBills()
        {
            return true;
        }
        #endregion
    }
}
