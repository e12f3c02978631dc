/*
 * Creates credit bills and the credit posts that attach service, agreement and fee posts to them,
 * and raises an admin user's rights to full. CreateCreditBill first looks for an open credit bill
 * for the same customer and currency. It inserts a new bill only when none is found, numbering it
 * from the highest BillNumber that GetLatestValue reads and copying the customer's billing address
 * onto it. The three post methods follow the same look-up-then-insert pattern and log each insert
 * as an Update of the parent CreditBill. Each method reopens one connection from ConnectToDatabase
 * for each query and reports a SqlException through SqlExceptionError. Callers must therefore read
 * an empty string as "nothing created".
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using BarcodeLib;
using System.Drawing.Imaging;
using System.Configuration.Assemblies;
using System.IO.Compression;


namespace Ekonomi
{
	public partial class CustomerSearch: System.Windows.Forms.Form
	{
		/// <summary>
		/// Sets every permission of loggedInUser to Full, every search cap set here to 32766 and
		/// every feature flag to true, but only when Admin is true. For other users it changes
		/// nothing, so it never lowers rights. It overwrites whatever was loaded, so it has to run
		/// after the user's rights are read and before anything checks them.
		/// </summary>
		void EnsureFullRightsForAdmin()
		{
			if (loggedInUser.Admin == true)
			{
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
                // Only Customer, Order, Bill, Payment, Document and Offer get the 32766 cap in
                // this block; Template, Verification, Company and Ticket keep the cap they were
                // loaded with.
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

				// These features are plain flags rather than UserAccess levels, so an admin simply
				// gets each of them switched on.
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
        /// Returns the ID of the credit bill to use for a customer and currency: an open one if it
        /// exists, otherwise a newly inserted one. A reused bill keeps its own date and Billed
        /// state, so billDate and finaliseCreditBill only shape a new bill. Returns "" after a
        /// reported SqlException or when no bill number could be read. Other exceptions, such as a
        /// FormatException while parsing the number, are not caught here.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
		{
            string creditBillID = "";
            // The SqlConnection created here is replaced at once by the one ConnectToDatabase
            // returns. That same object is opened and closed around each of the method's three
            // queries, which a SqlConnection allows after Close.
            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);
			try
			{
                SqlCommand sqlcom1 = new SqlCommand();
                sqlcom1.Connection = databaseCon;
                sqlcom1.CommandType = CommandType.Text;

                string strlistUpd1 = "";
                // "Open" means Active, not Billed, not Accounted and not Terminated. Once a credit
                // bill is marked Billed or Accounted, the next call for the same customer and
                // currency starts a new bill.
                strlistUpd1 = "SELECT CreditBillID FROM CreditBill " +
                              "WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False' " +
                              " AND Currency = @currency AND CustomerID = @customerID";
                // The query text has no {0} placeholder, so formatting it with Name leaves it
                // unchanged; a brace added to this SQL would have to be doubled or string.Format
                // would throw.
                sqlcom1.CommandText = string.Format(strlistUpd1, Name);
                // A null customerID or currency is sent as DBNull, and under the default ANSI null
                // handling an equality test with NULL matches no row, so such a call goes on to
                // create a new bill.
                sqlcom1.Parameters.AddWithValue("@currency", (object)currency ?? DBNull.Value);
                sqlcom1.Parameters.AddWithValue("@customerID", (object)customerID ?? DBNull.Value);
                databaseCon.Open();
                SqlDataReader sqldr1 = sqlcom1.ExecuteReader();
                
                // Only the first row is read; the query has no ORDER BY, so if several open bills
                // match, which one is reused is left to the server.
                if (sqldr1.HasRows)
                {
                    sqldr1.Read();
                    creditBillID = sqldr1["CreditBillID"].ToString();
                }
            }
            catch (SqlException ex9)
            {
                // The finally block still closes the connection; returning "" tells the caller
                // that no bill is available.
                SqlExceptionError(ex9);
                return "";
            }
			finally
			{
				databaseCon.Close();
			}
			// An empty ID means no open bill was found, so a new one is built; a found ID goes to
			// the else branch and is returned without any write or log entry.
			if (string.IsNullOrEmpty(creditBillID))
			{
                DateTime currentDate = DateTime.Now;
                // Passing false makes GetLatestValue take the highest BillNumber over all credit
                // bills, active or not. It returns "0" for an empty table and "" only after a SQL
                // error.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    // The SQL error has already been reported inside GetLatestValue, and nothing
                    // has been written yet.
                    return "";
                }
                // Example: with a highest number of 120, an increment of 1 and a minimum of 1000,
                // 121 is below the minimum and the bill gets 1000. With a highest number of 1500
                // it gets 1501. Convert.ToInt32 throws unless the stored maximum is an integer
                // that fits in an int.
                string CBillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                if (Convert.ToInt32(CBillNumber) < minimumCreditBillNumber) CBillNumber = minimumCreditBillNumber.ToString();

                // The address parts default to empty, so a customer with no matching row still
                // gets a bill, just with blank billing columns.
                string BName = "";
                string BAddress1 = "";
                string BAddress2 = "";
                string BZipCode = "";
                string BCity = "";
                string BCountry = "";

				try
				{
                    SqlCommand sqlcom11 = new SqlCommand();
                    sqlcom11.Connection = databaseCon;
                    sqlcom11.CommandType = CommandType.Text;

                    string strlistCus = "";
                    // The billing name and address are copied onto the credit bill when it is
                    // created, so the bill holds its own copy rather than a reference to the
                    // customer's current address.
                    strlistCus = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry " +
                                         "FROM Customer " +
                                         "Where CustomerID = @customerID";
                    sqlcom11.CommandText = string.Format(strlistCus, Name);
                    sqlcom11.Parameters.AddWithValue("@customerID", (object)customerID ?? DBNull.Value);
                    // The connection closed after the first query is reopened here; closing it
                    // also closed the first reader.
                    databaseCon.Open();
                    SqlDataReader sqldrCus = sqlcom11.ExecuteReader();

                    if (sqldrCus.HasRows)
                    {
                        sqldrCus.Read();

                        // ToString on a DBNull column gives "", so a NULL address part is stored
                        // on the bill as an empty string.
                        BName = sqldrCus["BillName"].ToString();
                        BAddress1 = sqldrCus["BillAddress1"].ToString();
                        BAddress2 = sqldrCus["BillAddress2"].ToString();
                        BZipCode = sqldrCus["BillZipCode"].ToString();
                        BCity = sqldrCus["BillCity"].ToString();
                        BCountry = sqldrCus["BillCountry"].ToString();
                    }
                }
                catch (SqlException ex19)
                {
                    SqlExceptionError(ex19);
                    // Nothing has been inserted yet, so leaving here leaves the database
                    // unchanged.
                    return "";
                }
				finally
				{
					databaseCon.Close();
				}
				
                try
                {
                    SqlCommand sqlcom12 = new SqlCommand();
                    sqlcom12.Connection = databaseCon;
                    sqlcom12.CommandType = CommandType.Text;

                    string strlist1 = "";
                    // Active, Accounted, Comment, SuspectedLoss, ActualLoss and Terminated are
                    // literals, so a new credit bill starts active, unaccounted, without comment
                    // or losses and not terminated; only Billed comes from the caller. The select
                    // @@identity in the same batch returns the new row's identity as IdentityNo1.
                    strlist1 = "INSERT INTO [CreditBill] " +
                                                        "([Active]" +
                                                        ",[BillNumber]" +
                                                        ",[CustomerID]" +
                                                        ",[BillDate]" +
                                                        ",[Billed]" +
                                                        ",[Currency]" +
                                                        ",[Accounted]" +
                                                        ",[Comment]" +
                                                        ",[BillName]" +
                                                        ",[BillAddress1]" +
                                                        ",[BillAddress2]" +
                                                        ",[BillZipCode]" +
                                                        ",[BillCity]" +
                                                        ",[BillCountry]" +
                                                        ",[SuspectedLoss]" +
                                                        ",[ActualLoss]" +
                                                        ",[Terminated]" +
                                                        ",[DateCreated]" +
                                                        ",[DateModified]" +
                                                        ",[UserCreated]" +
                                                        ",[UserModified]) " +
                                                 "VALUES" +
                                                       "('" + "True" + "', " +
                                                        "@billNumber, " +
                                                        "@customerID, " +
                                                        "@billDate, " +
                                                        "@billed, " +
                                                        "@currency, '" +
                                                        "False" + "', '" +
                                                        "" + "', " +
                                                        "@billName, " +
                                                        "@billAddress1, " +
                                                        "@billAddress2, " +
                                                        "@billZipCode, " +
                                                        "@billCity, " +
                                                        "@billCountry, '" +
                                                        "False" + "', '" +
                                                        "False" + "', '" +
                                                        "False" + "', " +
                                                        "@dateCreated, " +
                                                        "@dateModified, " +
                                                        "@userCreated, " +
                                                        "@userModified); select @@identity as IdentityNo1";
                    sqlcom12.CommandText = string.Format(strlist1, Name);
                    sqlcom12.Parameters.AddWithValue("@billNumber", (object)CBillNumber ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@customerID", (object)customerID ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@billDate", (object)ConvertToSqlDate(billDate) ?? DBNull.Value);
                    // bool.ToString yields "True" or "False", the same text the lookup compares
                    // Billed against. A bill created with finaliseCreditBill true is therefore
                    // never found again as open.
                    sqlcom12.Parameters.AddWithValue("@billed", finaliseCreditBill.ToString());
                    sqlcom12.Parameters.AddWithValue("@currency", (object)currency ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@billName", (object)BName ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@billAddress1", (object)BAddress1 ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@billAddress2", (object)BAddress2 ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@billZipCode", (object)BZipCode ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@billCity", (object)BCity ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@billCountry", (object)BCountry ?? DBNull.Value);
                    // Created and modified times both come from the one currentDate taken before
                    // the address lookup, so they are equal on a new row.
                    sqlcom12.Parameters.AddWithValue("@dateCreated", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@dateModified", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@userCreated", (object)loggedInUser.UserName ?? DBNull.Value);
                    sqlcom12.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? DBNull.Value);
                    databaseCon.Open();
                    // ExecuteReader runs the INSERT and then exposes the identity select as its
                    // result set, which is why a reader is used instead of ExecuteNonQuery.
                    SqlDataReader sqldr2 = sqlcom12.ExecuteReader();
                    
                    // If no row comes back, creditBillID stays "", the log entry below is written
                    // with that empty ID and "" is returned.
                    if (sqldr2.HasRows)
                    {
                        sqldr2.Read();
                        creditBillID = sqldr2["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException ex9)
                {
                    SqlExceptionError(ex9);
                    return "";
                }
				finally
				{
					databaseCon.Close();
				}

				// Only a newly inserted bill is logged, as an Insert on CreditBill under its new
				// ID.
				InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
				return creditBillID;
			}
			else
			{
				return creditBillID;
			}
		}

        /// <summary>
        /// Same as the full overload with finaliseCreditBill false, so a new bill is left open for
        /// further posts.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Uses the current local date and time as the bill date; how much of the time part
        /// survives depends on ConvertToSqlDate.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            DateTime currentDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, currentDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link's ID. If the service post
        /// already has a link on any active, non-terminated credit bill, that link's ID is returned
        /// and nothing is inserted. This holds even when that bill is not creditBillID, so repeated
        /// calls never add the same service post twice. Returns "" after a reported SqlException.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditPostID = "";
            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlcom1 = new SqlCommand();
                sqlcom1.Connection = databaseCon;
                sqlcom1.CommandType = CommandType.Text;

                string strlistUpd1 = "";
                // The comma join on CreditBillID acts as an inner join, so links on inactive or
                // terminated bills are ignored and the service post can be credited again on
                // another bill.
                strlistUpd1 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill " +
                              "WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID " +
                              "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlcom1.CommandText = string.Format(strlistUpd1, Name);
                sqlcom1.Parameters.AddWithValue("@servicePostID", (object)servicePostID ?? DBNull.Value);
                databaseCon.Open();
                SqlDataReader sqldr1 = sqlcom1.ExecuteReader();

                if (sqldr1.HasRows)
                {
                    sqldr1.Read();
                    creditPostID = sqldr1["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException ex9)
            {
                SqlExceptionError(ex9);
                return "";
            }
            finally
            {
                databaseCon.Close();
            }
            // A new link is inserted only when the lookup found no live one.
            if (string.IsNullOrEmpty(creditPostID))
            {
                DateTime currentDate = DateTime.Now;
                try
                {
                    SqlCommand sqlcom2 = new SqlCommand();
                    sqlcom2.Connection = databaseCon;
                    sqlcom2.CommandType = CommandType.Text;
                    string strlist2 = "";
                    // The link starts active and not terminated; select @@identity in the same
                    // batch returns its new ID as IdentityNo2.
                    strlist2 = "INSERT INTO [CreditServicePost] " +
                                                        "([Active]" +
                                                        ",[CreditBillID]" +
                                                        ",[ServicePostID]" +
                                                        ",[Terminated]" +
                                                        ",[DateCreated]" +
                                                        ",[DateModified]" +
                                                        ",[UserCreated]" +
                                                        ",[UserModified]) " +
                                                 "VALUES" +
                                                       "('" + "True" + "', " +
                                                        "@creditBillID, " +
                                                        "@servicePostID, '" +
                                                        "False" + "', " +
                                                        "@dateCreated, " +
                                                        "@dateModified, " +
                                                        "@userCreated, " +
                                                        "@userModified); select @@identity as IdentityNo2";
                    sqlcom2.CommandText = string.Format(strlist2, Name);
                    // creditBillID is passed through as given, so the caller has to supply the ID
                    // of an existing bill, such as the one returned by CreateCreditBill.
                    sqlcom2.Parameters.AddWithValue("@creditBillID", (object)creditBillID ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@servicePostID", (object)servicePostID ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@dateCreated", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@dateModified", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@userCreated", (object)loggedInUser.UserName ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? DBNull.Value);
                    databaseCon.Open();
                    SqlDataReader cardr2 = sqlcom2.ExecuteReader();

                    if (cardr2.HasRows)
                    {
                        cardr2.Read();
                        creditPostID = cardr2["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException ex9)
                {
                    SqlExceptionError(ex9);
                    return "";
                }
                finally
                {
                    databaseCon.Close();
                }
                // The change is logged as an Update of the parent credit bill, not of the new
                // link, and only when a link was inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditPostID;
        }

        /// <summary>
        /// Does for agreement posts what CreateCreditServicePost does for service posts, with the
        /// same reuse rule. An agreement post already linked to any live credit bill returns that
        /// link's ID and inserts nothing; otherwise a link to creditBillID is inserted. Returns ""
        /// after a reported SqlException.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditPostID = "";
            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlcom1 = new SqlCommand();
                sqlcom1.Connection = databaseCon;
                sqlcom1.CommandType = CommandType.Text;

                string strlistUpd1 = "";
                // The search spans every active, non-terminated credit bill, not only
                // creditBillID.
                strlistUpd1 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill " +
                              "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID " +
                              "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlcom1.CommandText = string.Format(strlistUpd1, Name);
                sqlcom1.Parameters.AddWithValue("@agreementPostID", (object)agreementPostID ?? DBNull.Value);
                databaseCon.Open();
                SqlDataReader sqldr1 = sqlcom1.ExecuteReader();

                if (sqldr1.HasRows)
                {
                    sqldr1.Read();
                    creditPostID = sqldr1["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex9)
            {
                SqlExceptionError(ex9);
                return "";
            }
            finally
            {
                databaseCon.Close();
            }
            if (string.IsNullOrEmpty(creditPostID))
            {
                DateTime currentDate = DateTime.Now;
                try
                {
                    SqlCommand sqlcom2 = new SqlCommand();
                    sqlcom2.Connection = databaseCon;
                    sqlcom2.CommandType = CommandType.Text;
                    string strlist2 = "";
                    // Active and Terminated are fixed literals; the new link's ID comes back as
                    // IdentityNo3 from the identity select in the same batch.
                    strlist2 = "INSERT INTO [CreditAgreementPost] " +
                                                        "([Active]" +
                                                        ",[CreditBillID]" +
                                                        ",[AgreementPostID]" +
                                                        ",[Terminated]" +
                                                        ",[DateCreated]" +
                                                        ",[DateModified]" +
                                                        ",[UserCreated]" +
                                                        ",[UserModified]) " +
                                                 "VALUES" +
                                                       "('" + "True" + "', " +
                                                        "@creditBillID, " +
                                                        "@agreementPostID, '" +
                                                        "False" + "', " +
                                                        "@dateCreated, " +
                                                        "@dateModified, " +
                                                        "@userCreated, " +
                                                        "@userModified); select @@identity as IdentityNo3";
                    sqlcom2.CommandText = string.Format(strlist2, Name);
                    sqlcom2.Parameters.AddWithValue("@creditBillID", (object)creditBillID ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@agreementPostID", (object)agreementPostID ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@dateCreated", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@dateModified", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@userCreated", (object)loggedInUser.UserName ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? DBNull.Value);
                    databaseCon.Open();
                    SqlDataReader cardr2 = sqlcom2.ExecuteReader();

                    if (cardr2.HasRows)
                    {
                        cardr2.Read();
                        creditPostID = cardr2["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException ex9)
                {
                    SqlExceptionError(ex9);
                    return "";
                }
                finally
                {
                    databaseCon.Close();
                }
                // Logged against the parent CreditBill as an Update, and only after an insert.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditPostID;
        }


        /// <summary>
        /// Does for fee posts what the two methods above do: it returns an existing live
        /// CreditFeePost ID for feePostID if any active, non-terminated bill holds one. Otherwise
        /// it inserts a link to creditBillID and returns the new ID. Returns "" after a reported
        /// SqlException.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditPostID = "";
            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlcom1 = new SqlCommand();
                sqlcom1.Connection = databaseCon;
                sqlcom1.CommandType = CommandType.Text;

                string strlistUpd1 = "";
                // Same inner join as the other post lookups: links on inactive or terminated bills
                // do not count.
                strlistUpd1 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill " +
                              "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID " +
                              "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlcom1.CommandText = string.Format(strlistUpd1, Name);
                sqlcom1.Parameters.AddWithValue("@feePostID", (object)feePostID ?? DBNull.Value);
                databaseCon.Open();
                SqlDataReader sqldr1 = sqlcom1.ExecuteReader();

                if (sqldr1.HasRows)
                {
                    sqldr1.Read();
                    creditPostID = sqldr1["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex9)
            {
                SqlExceptionError(ex9);
                return "";
            }
            finally
            {
                databaseCon.Close();
            }
            if (string.IsNullOrEmpty(creditPostID))
            {
                DateTime currentDate = DateTime.Now;
                try
                {
                    SqlCommand sqlcom2 = new SqlCommand();
                    sqlcom2.Connection = databaseCon;
                    sqlcom2.CommandType = CommandType.Text;
                    string strlist2 = "";
                    // The new link starts active and not terminated; its ID is returned as
                    // IdentityNo4.
                    strlist2 = "INSERT INTO [CreditFeePost] " +
                                                        "([Active]" +
                                                        ",[CreditBillID]" +
                                                        ",[FeePostID]" +
                                                        ",[Terminated]" +
                                                        ",[DateCreated]" +
                                                        ",[DateModified]" +
                                                        ",[UserCreated]" +
                                                        ",[UserModified]) " +
                                                 "VALUES" +
                                                       "('" + "True" + "', " +
                                                        "@creditBillID, " +
                                                        "@feePostID, '" +
                                                        "False" + "', " +
                                                        "@dateCreated, " +
                                                        "@dateModified, " +
                                                        "@userCreated, " +
                                                        "@userModified); select @@identity as IdentityNo4";
                    sqlcom2.CommandText = string.Format(strlist2, Name);
                    sqlcom2.Parameters.AddWithValue("@creditBillID", (object)creditBillID ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@feePostID", (object)feePostID ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@dateCreated", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@dateModified", (object)ConvertToSqlDateTime(currentDate) ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@userCreated", (object)loggedInUser.UserName ?? DBNull.Value);
                    sqlcom2.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? DBNull.Value);
                    databaseCon.Open();
                    SqlDataReader cardr2 = sqlcom2.ExecuteReader();

                    if (cardr2.HasRows)
                    {
                        cardr2.Read();
                        creditPostID = cardr2["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex9)
                {
                    SqlExceptionError(ex9);
                    return "";
                }
                finally
                {
                    databaseCon.Close();
                }
                // Logged as an Update of the parent credit bill, not of the fee link.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditPostID;
        }

        /// <summary>
        /// Reads column from the row whose ID equals IDENT_CURRENT for the table, that is, the row
        /// holding the last identity value generated for that table. With searchOnlyActive true,
        /// that row must also be active. If no such row is returned, the result is "0". It returns
        /// "" only after a reported SqlException.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string latestValue = "";
            bool active = true;
            string serchOnlyActive = "";
            // The filter is appended with AND because the query already has a WHERE clause.
            if (searchOnlyActive == active) serchOnlyActive = " AND Active = 'True'";
            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);
            latestValue = "";
            try
            {
                SqlCommand sqlcom1 = new SqlCommand();
                sqlcom1.Connection = databaseCon;
                sqlcom1.CommandType = CommandType.Text;
                string strlist1 = "";
                // Identifiers cannot be passed as SQL parameters, so table, column and ID are
                // written into the text and must be valid names in this database.
                strlist1 = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + serchOnlyActive;
                sqlcom1.CommandText = string.Format(strlist1, Name);
                databaseCon.Open();
                SqlDataReader sqldr1 = sqlcom1.ExecuteReader();
                
                if (sqldr1.HasRows)
                {
                    // The loop keeps the last row read; if ID is the table's identity column there
                    // is at most one row.
                    while (sqldr1.Read())
                    {
                        latestValue = sqldr1[column].ToString();
                    }
                }
                else
                {
                    latestValue = "0";
                }
            }
            catch (SqlException ex3)
            {
                SqlExceptionError(ex3);
                return "";
            }
            finally
            {
                databaseCon.Close();
            }
            // A NULL column value reads as "" and is also turned into "0", so the caller cannot
            // tell a missing row from a NULL value.
            if (String.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Returns the largest value of column in table as a string, either over all rows or over
        /// active rows only. An empty or fully inactive table yields "0", which the caller can
        /// parse. "" is returned only after a reported SqlException.
        /// </summary>
        string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string latestValue = "";
            bool active = true;
            string serchOnlyActive = "";
            // Here the filter starts its own WHERE because the query has none.
            if (searchOnlyActive == active) serchOnlyActive = " WHERE Active = 'True'";
            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);
            latestValue = "";
            try
            {
                SqlCommand sqlcom1 = new SqlCommand();
                sqlcom1.Connection = databaseCon;
                sqlcom1.CommandType = CommandType.Text;
                string strlist1 = "";
                // Example: for CreditBill and BillNumber with false, the query is SELECT MAX
                // (BillNumber) as MaxValue FROM CreditBill, and with rows numbered 1002 and 1017
                // it returns "1017".
                strlist1 = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + " " + serchOnlyActive;
                sqlcom1.CommandText = string.Format(strlist1, Name);
                databaseCon.Open();
                SqlDataReader sqldr1 = sqlcom1.ExecuteReader();
                
                // An aggregate without GROUP BY returns one row even over no rows, so HasRows is
                // true whenever the query ran and the else branch only keeps the value empty.
                if (sqldr1.HasRows)
                {
                    sqldr1.Read();
                    latestValue = sqldr1["MaxValue"].ToString();
                }
                else
                {
                    latestValue = "";
                }
            }
            catch (SqlException ex3)
            {
                SqlExceptionError(ex3);
                return "";
            }
            finally
            {
                databaseCon.Close();
            }

            // MaxValue is DBNull when no row qualifies, and its ToString is "", which is turned
            // into "0" here.
            if (String.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }

        bool UpdateLastBills()
		{
			return true;
		}
	}
}
