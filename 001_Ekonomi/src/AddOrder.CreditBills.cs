/*
 * Finds or creates the open credit bill for a customer and currency, and links service, agreement
 * and fee posts to a credit bill, each link being one row in its own table. Each database step
 * opens the connection from ConnectToDatabase(databaseConnection2), runs one command and closes it
 * in a finally, so one SqlConnection object is reopened for each later step in the same method.
 * SQL errors go to SqlExceptionError and make the method return an empty string, the same value it
 * starts from when nothing is found. New bill numbers come from GetLatestValue, and each insert is
 * recorded through InsertLogEntry. EnsureFullRightsForAdmin separately raises every access setting
 * of an admin user to full.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AddOrder : Form
    {
        /// <summary>
        /// Acts only when Admin is true; for other users nothing changes. It writes on current, the
        /// Users2 value taken from loggedInUser, setting every Read, SaveNew, SaveChanges and
        /// Delete right to UserAccess.Full and turning on all the feature flags at the end.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool yes = true;
            Users2 current = loggedInUser;
            if (current.Admin == yes)
            {
                current.CustomerRead = UserAccess.Full;
                current.CustomerSaveNew = UserAccess.Full;
                current.CustomerSaveChanges = UserAccess.Full;
                current.CustomerDelete = UserAccess.Full;
                // Int16.MaxValue - 1 is 32766. The order, bill, payment, document and offer
                // searches get the same cap, while template, verification, company and ticket get
                // no limit here.
                current.CustomerMaxSearchResults = Int16.MaxValue - 1;

                current.TemplateRead = UserAccess.Full;
                current.TemplateSaveNew = UserAccess.Full;
                current.TemplateSaveChanges = UserAccess.Full;
                current.TemplateDelete = UserAccess.Full;

                current.OrderRead = UserAccess.Full;
                current.OrderSaveNew = UserAccess.Full;
                current.OrderSaveChanges = UserAccess.Full;
                current.OrderDelete = UserAccess.Full;
                current.OrderMaxSearchResults = Int16.MaxValue - 1;

                current.BillRead = UserAccess.Full;
                current.BillSaveNew = UserAccess.Full;
                current.BillSaveChanges = UserAccess.Full;
                current.BillDelete = UserAccess.Full;
                current.BillMaxSearchResults = Int16.MaxValue - 1;

                current.PaymentRead = UserAccess.Full;
                current.PaymentSaveNew = UserAccess.Full;
                current.PaymentSaveChanges = UserAccess.Full;
                current.PaymentDelete = UserAccess.Full;
                current.PaymentMaxSearchResults = Int16.MaxValue - 1;

                current.VerificationRead = UserAccess.Full;
                current.VerificationSaveNew = UserAccess.Full;
                current.VerificationSaveChanges = UserAccess.Full;
                current.VerificationDelete = UserAccess.Full;

                current.CompanyRead = UserAccess.Full;
                current.CompanySaveNew = UserAccess.Full;
                current.CompanySaveChanges = UserAccess.Full;
                current.CompanyDelete = UserAccess.Full;

                current.TicketRead = UserAccess.Full;
                current.TicketSaveNew = UserAccess.Full;
                current.TicketSaveChanges = UserAccess.Full;
                current.TicketDelete = UserAccess.Full;

                current.DocumentRead = UserAccess.Full;
                current.DocumentSaveNew = UserAccess.Full;
                current.DocumentSaveChanges = UserAccess.Full;
                current.DocumentDelete = UserAccess.Full;
                current.DocumentMaxSearchResults = Int16.MaxValue - 1;

                current.OfferRead = UserAccess.Full;
                current.OfferSaveNew = UserAccess.Full;
                current.OfferSaveChanges = UserAccess.Full;
                current.OfferDelete = UserAccess.Full;
                current.OfferMaxSearchResults = Int16.MaxValue - 1;

                // Plain feature switches, all set to true for the admin.
                current.Print = true;
                current.Settings = true;
                current.Backup = true;
                current.PrintTemplate = true;
                current.MassUpdate = true;
                current.Export = true;
                current.Email = true;
            }
        }

        /// <summary>
        /// Returns the ID of the customer's open credit bill in the given currency, creating one
        /// when none exists; open means Active, not Billed, not Accounted and not Terminated.
        /// finaliseCreditBill only matters for a new bill, where it becomes its Billed value; an
        /// existing bill is returned as found. The result is "" when any SQL step fails or the new
        /// row's identity can't be read.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // q stays empty and is what every SQL error path returns.
            string latestCreditBillID = "";
            string q = "";

            #region Get Latest Credit Bill ID
            // The same connection object serves all four steps below; each step's finally closes
            // it so the next Open call succeeds.
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase (databaseConnection2);

            SqlDataReader sqlReader1;

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string query95 = "";

                // There is no ORDER BY, so when several open credit bills match, the one the
                // server returns first is used. Null arguments are sent as empty strings.
                query95 = @"SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @currency AND CustomerID = @customerID";

                // query95 has no {0} placeholder, so string.Format returns the text unchanged and
                // this.Name has no effect.
                sqlCommand1.CommandText = string.Format(query95, this.Name);
                sqlCommand1.Parameters.AddWithValue("@currency", currency ?? "");
                sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");

                sqlConnection1.Open();
                sqlReader1 = sqlCommand1.ExecuteReader();
                if (sqlReader1.HasRows) //if value found in database then view it
                {
                    // Only the first row is read.
                    sqlReader1.Read();
                    latestCreditBillID = sqlReader1["CreditBillID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexception)
            {
                // Nothing has been written yet, so returning "" here leaves the database
                // unchanged.
                SqlExceptionError(SQLexception);
                return q;
            }
            finally
            {
                sqlConnection1.Close();
            }
            #endregion


            // An empty ID means no open credit bill was found, so one is created.
            if (String.IsNullOrEmpty(latestCreditBillID)) //if does not exist then create a new one
            {
                // Taken once so DateCreated and DateModified of the new row are the same.
                DateTime creationTime = DateTime.Now;

                #region Get latest bill number
                // The next number is the highest BillNumber over all CreditBill rows (inactive
                // ones too, since searchOnlyActive is false) plus increamentCreditBillNumber. An
                // empty table gives "0" from GetLatestValue (a failed lookup ""), so with an
                // increment of 1 the first candidate is 1. Convert.ToInt32 throws FormatException
                // if BillNumber holds a non-numeric value, and the sum must fit in an int.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // GetLatestValue maps an empty table to "0", so "" here only follows an SQL error
                // it has already reported, and the method stops before inserting anything.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Worked example: a latest BillNumber of 41 with increamentCreditBillNumber 1
                // gives "42"; if minimumCreditBillNumber is 1000, the check below lifts it to
                // "1000".
                string billNo = Convert.ToString(Convert.ToInt32 (latestBillNumber) + increamentCreditBillNumber);
                long billMinNumber = Convert.ToInt32(billNo);
                // The floor only applies when the computed number is below
                // minimumCreditBillNumber; a larger number is kept as computed.
                if (Convert.ToInt32(billNo) < minimumCreditBillNumber)
                {
                    billMinNumber = minimumCreditBillNumber;
                    billNo = Convert.ToString(billMinNumber);
                }
                #endregion

                // These stay empty if no Customer row matches, and the credit bill is then
                // inserted with blank billing fields.
                string billName = "", billAddress1 = "", billAddress2 = "", billZipCode = "", billCity = "", billCountry = "";

                #region Get CreditBillBilling Details

                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection1;
                    sqlCommand2.CommandType = CommandType.Text;

                    string query87 = "";
                    // The billing name and address are read from the Customer row and copied into
                    // the new credit bill's own columns.
                    query87 = @"SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @customerID";

                    sqlCommand2.CommandText = string.Format(query87, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");

                    sqlConnection1.Open();
                    sqlReader1 = sqlCommand2.ExecuteReader();
                    if (sqlReader1.HasRows) //if value found in database then view it
                    {
                        sqlReader1.Read();
                        billName = sqlReader1["BillName"].ToString();
                        billAddress1 = sqlReader1["BillAddress1"].ToString();
                        billAddress2 = sqlReader1["BillAddress2"].ToString();
                        billZipCode = sqlReader1["BillZipCode"].ToString();
                        billCity = sqlReader1["BillCity"].ToString();
                        billCountry = sqlReader1["BillCountry"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    // No row has been inserted yet, so this failure leaves no partial credit bill.
                    return q;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                #endregion

                try
                {
                    SqlCommand sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = sqlConnection1;
                    sqlCommand3.CommandType = CommandType.Text;

                    string query12 = "";
                    // Billed takes finaliseCreditBill as "True" or "False"; Accounted,
                    // SuspectedLoss, ActualLoss and Terminated start as 'False' and Comment as an
                    // empty string. billNo and the dates are written into the text, the other
                    // values go in as parameters. The trailing select @@identity returns the
                    // identity value the insert produced, read back as IdentityNo1.
                    query12 = @"INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                                       " VALUES('" + "True'" + ", '" + billNo + "', @customerID, '" + ConvertToSqlDate(billDate) + "', '" + finaliseCreditBill.ToString() + "', @currency, '" + "False" + "', '" + "" + "', @billName, @billAddress1, @billAddress2, @billZipCode, @billCity, @billCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + ConvertToSqlDateTime(creationTime) + "', '" + ConvertToSqlDateTime(creationTime) + "', @userName, @userName" + "); select @@identity as IdentityNo1";

                    sqlCommand3.CommandText = string.Format(query12, this.Name);
                    sqlCommand3.Parameters.AddWithValue("@customerID", customerID ?? "");
                    sqlCommand3.Parameters.AddWithValue("@currency", currency ?? "");
                    sqlCommand3.Parameters.AddWithValue("@billName", billName);
                    sqlCommand3.Parameters.AddWithValue("@billAddress1", billAddress1);
                    sqlCommand3.Parameters.AddWithValue("@billAddress2", billAddress2);
                    sqlCommand3.Parameters.AddWithValue("@billZipCode", billZipCode);
                    sqlCommand3.Parameters.AddWithValue("@billCity", billCity);
                    sqlCommand3.Parameters.AddWithValue("@billCountry", billCountry);
                    // UserCreated and UserModified both take this one @userName parameter.
                    sqlCommand3.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    sqlReader1 = sqlCommand3.ExecuteReader();
                    if (sqlReader1.HasRows) //if value found in database then view it
                    {
                        sqlReader1.Read();
                        // The new identity becomes the returned credit bill ID.
                        latestCreditBillID = sqlReader1["IdentityNo1"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    // If the insert fails, no log entry is written and "" is returned.
                    return q;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Logged as an Insert on CreditBill with the new ID; this runs only on the
                // creation path, not when an existing open bill is returned.
                InsertLogEntry (SqlTransactionType.Insert, "CreditBill", latestCreditBillID);
            }
            return latestCreditBillID;
        }
        /// <summary>
        /// Same as the four-argument form with finaliseCreditBill false, so a new credit bill
        /// starts with Billed = 'False'.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        private string CreateCreditBill(string customerID, string currency)
        {
            // The bill date defaults to the current local date and time.
            DateTime thisDay = DateTime.Now;
            return CreateCreditBill(customerID, currency, thisDay, false);
        }
        /// <summary>
        /// Links a service post to a credit bill and returns the CreditServicePost ID, or "" on an
        /// SQL error. The check looks for an active link of servicePostID on any active,
        /// non-terminated credit bill, not only on creditBillID. Example: if the service post is
        /// already linked to credit bill 7 and this is called with credit bill 9, the ID of the
        /// link to bill 7 is returned and no row is added.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string latestCreditServicePostID = ""; string q = "";
            #region check if ServicePost already exists in CreditBill
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase (databaseConnection2);

            SqlDataReader sqlReader1;

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string query92 = "";

                // The join on CreditBill skips links whose credit bill is inactive or terminated,
                // so such a service post can be linked again.
                query92 = @"SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                sqlCommand1.CommandText = string.Format(query92, this.Name);
                sqlCommand1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");

                sqlConnection1.Open();
                sqlReader1 = sqlCommand1.ExecuteReader();
                if (sqlReader1.HasRows) //if value found in database then view it
                {
                    sqlReader1.Read();
                    latestCreditServicePostID = sqlReader1["CreditServicePostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
                return q;
            }
            finally
            {
                sqlConnection1.Close();
            }
            #endregion

            // Only a missing link leads to an insert, so repeated calls for the same service post
            // add no second active link.
            if (String.IsNullOrEmpty(latestCreditServicePostID)) //if does not exist then create a new one
            {
                DateTime creationTime = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection1;
                    sqlCommand2.CommandType = CommandType.Text;

                    string query94 = "";
                    // A new link row is Active and not Terminated, with matching created and
                    // modified dates and users; select @@identity returns its ID as IdentityNo2.
                    query94 = @"INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                                       " VALUES('" + "True'" + ", @creditBillID, @servicePostID, '" + "False" + "', '" + ConvertToSqlDateTime(creationTime) + "', '" + ConvertToSqlDateTime(creationTime) + "', @userName, @userName" + "); select @@identity as IdentityNo2";

                    sqlCommand2.CommandText = string.Format(query94, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    sqlReader1 = sqlCommand2.ExecuteReader();
                    if (sqlReader1.HasRows) //if value found in database then view it
                    {
                        sqlReader1.Read();
                        latestCreditServicePostID = sqlReader1["IdentityNo2"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return q;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // The change is logged as an Update on the parent CreditBill, not as an Insert on
                // CreditServicePost, and only when a row was added.
                InsertLogEntry (SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return latestCreditServicePostID;
        }
        /// <summary>
        /// Same find-or-link pattern as CreateCreditServicePost for agreement posts: an agreement
        /// post already linked to any active, non-terminated credit bill returns that link's ID,
        /// otherwise a CreditAgreementPost row is added for creditBillID.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string latestCreditAgreementPostID = ""; string q = "";
            #region check if AgreementPost already exists in CreditBill
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase (databaseConnection2);

            SqlDataReader sqlReader1;

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string query97 = "";

                // As with service posts, links on inactive or terminated credit bills are not
                // counted.
                query97 = @"SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                sqlCommand1.CommandText = string.Format(query97, this.Name);
                sqlCommand1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");

                sqlConnection1.Open();
                sqlReader1 = sqlCommand1.ExecuteReader();
                if (sqlReader1.HasRows) //if value found in database then view it
                {
                    sqlReader1.Read();
                    latestCreditAgreementPostID = sqlReader1["CreditAgreementPostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
                return q;
            }
            finally
            {
                sqlConnection1.Close();
            }
            #endregion

            if (String.IsNullOrEmpty(latestCreditAgreementPostID)) //if does not exist then create a new one
            {
                DateTime creationTime = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection1;
                    sqlCommand2.CommandType = CommandType.Text;

                    string query14 = "";
                    // IdentityNo3 carries the new CreditAgreementPost ID back to the caller.
                    query14 = @"INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                                       " VALUES('" + "True'" + ", @creditBillID, @agreementPostID, '" + "False" + "', '" + ConvertToSqlDateTime(creationTime) + "', '" + ConvertToSqlDateTime(creationTime) + "', @userName, @userName" + "); select @@identity as IdentityNo3";

                    sqlCommand2.CommandText = string.Format(query14, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    sqlReader1 = sqlCommand2.ExecuteReader();
                    if (sqlReader1.HasRows) //if value found in database then view it
                    {
                        sqlReader1.Read();
                        latestCreditAgreementPostID = sqlReader1["IdentityNo3"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return q;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // Logged as an Update of the credit bill, only when a link row was added.
                InsertLogEntry (SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return latestCreditAgreementPostID;
        }
        /// <summary>
        /// Fee-post version of the same find-or-link pattern; the existing-link check also spans
        /// all active, non-terminated credit bills, so a fee post already linked to one of them is
        /// not added to another.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string latestCreditFeePostID = ""; string q = "";
            #region check if FeePost already exists in CreditBill
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase (databaseConnection2);

            SqlDataReader sqlReader1;

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string query14th = "";

                query14th = @"SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";

                sqlCommand1.CommandText = string.Format(query14th, this.Name);
                sqlCommand1.Parameters.AddWithValue("@feePostID", feePostID ?? "");

                sqlConnection1.Open();
                sqlReader1 = sqlCommand1.ExecuteReader();
                if (sqlReader1.HasRows) //if value found in database then view it
                {
                    sqlReader1.Read();
                    latestCreditFeePostID = sqlReader1["CreditFeePostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
                return q;
            }
            finally
            {
                sqlConnection1.Close();
            }
            #endregion

            if (String.IsNullOrEmpty(latestCreditFeePostID)) //if does not exist then create a new one
            {
                DateTime creationTime = DateTime.Now;

                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = sqlConnection1;
                    sqlCommand2.CommandType = CommandType.Text;

                    string query13 = "";
                    // IdentityNo4 carries the new CreditFeePost ID back to the caller.
                    query13 = @"INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                                       " VALUES('" + "True'" + ", @creditBillID, @feePostID, '" + "False" + "', '" + ConvertToSqlDateTime(creationTime) + "', '" + ConvertToSqlDateTime(creationTime) + "', @userName, @userName" + "); select @@identity as IdentityNo4";

                    sqlCommand2.CommandText = string.Format(query13, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");

                    sqlConnection1.Open();
                    sqlReader1 = sqlCommand2.ExecuteReader();
                    if (sqlReader1.HasRows) //if value found in database then view it
                    {
                        sqlReader1.Read();
                        latestCreditFeePostID = sqlReader1["IdentityNo4"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return q;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // Logged against the credit bill as an Update, as for the other post types.
                InsertLogEntry (SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return latestCreditFeePostID;
        }

        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table, rather than the maximum value. If that row was deleted,
        /// or searchOnlyActive filters it out, no row matches and "0" is returned; an SQL error
        /// gives "".
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool yes = true;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase (databaseConnection2);

            SqlDataReader sqlReader1;
            string latestValue = "";

            string onlyActive = "";
            if (searchOnlyActive == yes)
            {
                // Starts with AND because it extends the WHERE clause already in the query, unlike
                // the GetLatestValue version, which starts with WHERE.
                onlyActive = " AND Active = 'True'";
            }

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string query1 = "";
                // table, column and ID are written straight into the SQL text, so they have to be
                // valid identifiers.
                query1 = @"SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + onlyActive;

                sqlCommand1.CommandText = string.Format(query1, this.Name);

                sqlConnection1.Open();

                sqlReader1 = sqlCommand1.ExecuteReader();
                if (sqlReader1.HasRows) //if value found in database then view it
                {
                    // If several rows match, the loop keeps the value from the last row read.
                    while (sqlReader1.Read()) //incr till last record
                    {
                        latestValue = sqlReader1[column].ToString(); //get value from row
                    }
                }
                else{latestValue = "0";}
            }
            catch (System.Data.SqlClient.SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            // A NULL column value reads as "" and is also turned into "0".
            if (String.IsNullOrEmpty(latestValue)) { latestValue = "0"; }
            return latestValue;
        }
        /// <summary>
        /// Returns MAX(column) over the table as a string, limited to active rows when
        /// searchOnlyActive is true. It gives "0" when the table or the filtered set is empty and
        /// "" only on an SQL error, which is how CreateCreditBill tells a failed lookup from an
        /// empty table.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool yes = true;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase (databaseConnection2);

            SqlDataReader sqlReader1;
            string latestValue = "";

            string onlyActive = "";
            if (searchOnlyActive == yes)
            {
                onlyActive = " WHERE Active = 'True'";
            }

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                string query1 = "";
                // Example: with searchOnlyActive false on CreditBill this becomes SELECT
                // MAX(BillNumber) as MaxValue FROM CreditBill. table and column go into the text
                // unquoted.
                query1 = @"SELECT  MAX (" + column + ") as MaxValue FROM " + table + onlyActive;

                sqlCommand1.CommandText = string.Format(query1, this.Name);

                sqlConnection1.Open();

                sqlReader1 = sqlCommand1.ExecuteReader();
                // An aggregate without GROUP BY always returns one row, so this branch is taken
                // even for an empty table, where MAX yields NULL.
                if (sqlReader1.HasRows) //if value found in database then view it
                {
                    sqlReader1.Read();
                    // A NULL MaxValue comes back as DBNull, whose ToString is "", and that is
                    // mapped to "0" below.
                    latestValue = sqlReader1["MaxValue"].ToString(); //get value from row
                }
                else {latestValue = "";}
            }
            catch (System.Data.SqlClient.SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            if (String.IsNullOrEmpty(latestValue)) { latestValue = "0"; }
            return latestValue;
        }

        /// <summary>
        /// Returns true without reading or changing any data.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
