/*
 * Manages credit bills in the database for the DatabaseEdit form, and also gives an admin user
 * full rights. CreateCreditBill reuses the open credit bill for a customer and currency, or
 * inserts a new one. A new bill's number is the highest stored BillNumber plus a step, and the
 * customer's billing address is copied onto it. The CreateCredit*Post methods link a service,
 * agreement or fee post to a credit bill only once, so they need the credit bill ID that
 * CreateCreditBill returns. Each query opens and closes a connection from
 * ConnectToDatabase(databaseConnection2), and any SqlException goes to SqlExceptionError and is
 * returned as an empty string.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing.Printing;
using System.Net.Mail;
using ZXing;
using ZXing.QrCode;
using System.Drawing.Imaging;

namespace Ekonomi
{
	public partial class DatabaseEdit : System.Windows.Forms.Form
	{
        /// <summary>
        /// When the logged-in user is an admin, every read, save-new, save-changes and delete right
        /// on loggedInUser is set to Full and every feature flag is set to true. A non-admin user's
        /// rights are left as they are, so calling this more than once changes nothing further.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool TRUE2 = true;
            if (loggedInUser.Admin == TRUE2)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Only Customer, Order, Bill, Payment, Document and Offer have a search-result
                // limit, and each one is raised to 32766. Template, Verification, Company and
                // Ticket get no limit here.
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
                // These are plain booleans rather than UserAccess levels, so they are set to true
                // instead of Full.
                loggedInUser.Print = TRUE2;
                loggedInUser.Settings = TRUE2;
                loggedInUser.Backup = TRUE2;
                loggedInUser.PrintTemplate = TRUE2;
                loggedInUser.MassUpdate = TRUE2;
                loggedInUser.Export = TRUE2;
                loggedInUser.Email = TRUE2;
            }
        }

        #region Bill

        /// <summary>
        /// Returns the ID of a credit bill for the customer and currency as a string, or "" after
        /// any SQL error. An open bill that is still active and not billed, accounted or terminated
        /// is reused. Only if none exists is a new bill inserted, and billDate and
        /// finaliseCreditBill are used only in that case.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string returnValue = "";
            // The connection object from ConnectToDatabase is used for all three queries below,
            // and it is opened and closed around each one.
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            SqlCommand myCommand2;
            SqlDataReader data, data2;
            string SQLQuery, SQLQuery2;
            DateTime currentDateTime;

            try
            {
                myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                SQLQuery2 = "";
                // If several open bills match, only the first row the reader returns is used.
                SQLQuery2 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The query text has no format placeholders, so String.Format returns it unchanged
                // and this.Name is not inserted.
                myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                myCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
                myCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myConnection2.Open();
                data2 = myCommand2.ExecuteReader();
                if (data2.HasRows == true)
                {
                    data2.Read();
                    returnValue = data2["CreditBillID"].ToString();
                }
            }
            catch (SqlException se)
            {
                // The method returns "" at once, so the caller cannot tell an SQL error apart from
                // a failed create except through the message from SqlExceptionError.
                SqlExceptionError(se);
                return "";
            }
            finally
            {
                // The connection is closed even on the early return, and closing it here lets the
                // same object be opened again for the next query.
                myConnection2.Close();
            }

            // When an open bill was found, this block is skipped and its ID is returned at the end
            // of the method.
            if (String.IsNullOrEmpty(returnValue) == true)
            {
                currentDateTime = DateTime.Now;
                string TEMPValue;
                // GetLatestValue returns "0" for an empty table and "" only after an SQL error, so
                // this early return happens only when that error occurs.
                TEMPValue = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (String.IsNullOrEmpty(TEMPValue) == true)
                {
                    return "";
                }
                // increamentCreditBillNumber is the step added to the highest stored number.
                int TEMPValue2 = increamentCreditBillNumber;
                // Example: a stored maximum of 5040 and a step of 1 give 5041.
                string BillNumber = Convert.ToString(Convert.ToInt32(TEMPValue) + TEMPValue2);

                // The number is raised to at least minimumCreditBillNumber. For example, with an
                // empty table the maximum is "0", a step of 1 gives 1, and a minimum of 1000 turns
                // that into "1000".
                if (Convert.ToInt32(BillNumber) < minimumCreditBillNumber)
                {
                    Int64 TEMPValue3 = minimumCreditBillNumber;
                    BillNumber = Convert.ToString(TEMPValue3);
                }

                // The address fields start empty, so a CustomerID with no Customer row still gives
                // an insert, with blank address columns.
                string customerBillName, customerBillAddress1, customerBillAddress2, customerBillZipCode, customerBillCity, customerBillCountry;
                customerBillName = customerBillAddress1 = customerBillAddress2 = customerBillZipCode = customerBillCity = customerBillCountry = "";

                try
                {
                    myCommand2 = new SqlCommand();
                    myCommand2.Connection = myConnection2;
                    myCommand2.CommandType = CommandType.Text;
                    SQLQuery = "";
                    // The billing address is copied onto the bill, so later changes to the
                    // customer do not change bills that already exist.
                    SQLQuery = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    myCommand2.CommandText = String.Format(SQLQuery, this.Name);
                    myCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myConnection2.Open();
                    data = myCommand2.ExecuteReader();
                    if (data.HasRows == true)
                    {
                        data.Read();
                        customerBillName = data["BillName"].ToString();
                        customerBillAddress1 = data["BillAddress1"].ToString();
                        customerBillAddress2 = data["BillAddress2"].ToString();
                        customerBillZipCode = data["BillZipCode"].ToString();
                        customerBillCity = data["BillCity"].ToString();
                        customerBillCountry = data["BillCountry"].ToString();
                    }
                }
                catch (SqlException se)
                {
                    SqlExceptionError(se);
                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }

                try
                {
                    myCommand2 = new SqlCommand();
                    myCommand2.Connection = myConnection2;
                    myCommand2.CommandType = CommandType.Text;
                    SQLQuery2 = "";
                    // A new bill starts with Accounted, SuspectedLoss, ActualLoss and Terminated
                    // set to 'False' and an empty Comment. The select @@identity in the same batch
                    // returns the identity just created on this connection, and the reader reads
                    // it as IdentityNo1.
                    SQLQuery2 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @CurrentDateTime, @CurrentDateTime, @UserName, @UserName); select @@identity as IdentityNo1";
                    myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                    myCommand2.Parameters.AddWithValue("@BillNumber", BillNumber);
                    myCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myCommand2.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
                    // bool.ToString gives "True" or "False", which match the 'True'/'False'
                    // literals used in the queries. A bill created with true is already Billed, so
                    // the lookup above will not reuse it later.
                    myCommand2.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    myCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
                    myCommand2.Parameters.AddWithValue("@BillName", customerBillName);
                    myCommand2.Parameters.AddWithValue("@BillAddress1", customerBillAddress1);
                    myCommand2.Parameters.AddWithValue("@BillAddress2", customerBillAddress2);
                    myCommand2.Parameters.AddWithValue("@BillZipCode", customerBillZipCode);
                    myCommand2.Parameters.AddWithValue("@BillCity", customerBillCity);
                    myCommand2.Parameters.AddWithValue("@BillCountry", customerBillCountry);
                    // The same timestamp and user name fill both the created and the modified
                    // columns.
                    myCommand2.Parameters.AddWithValue("@CurrentDateTime", ConvertToSqlDateTime(currentDateTime));
                    myCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection2.Open();
                    data2 = myCommand2.ExecuteReader();
                    if (data2.HasRows == true)
                    {
                        data2.Read();
                        returnValue = (data2["IdentityNo1"].ToString());
                    }

                    // The change is logged as an Insert with the new ID. If the identity row is
                    // missing, the ID logged and returned is "".
                    InsertLogEntry(SqlTransactionType.Insert, "CreditBill", returnValue);

                    return returnValue;

                }
                catch (SqlException se)
                {
                    SqlExceptionError(se);
                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }
            }

            // This is reached only when an open bill already existed, and it returns that bill's
            // ID.
            return returnValue;
        }

        /// <summary>
        /// Creates or reuses an open bill with the given date, leaving it not yet billed.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Same as above, but the bill date is the current local time.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link ID, or "" after an SQL error.
        /// If the service post is already linked, the existing link ID is returned and nothing is
        /// inserted.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string returnValue = "";
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            SqlCommand myCommand2;
            SqlDataReader data, data2;
            string SQLQuery2;

            try
            {
                myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                SQLQuery2 = "";
                // The service post counts as already linked if an active link row points to any
                // active, non-terminated credit bill. This check does not compare against
                // creditBillID, so the ID returned may belong to a different bill than the one
                // passed in.
                SQLQuery2 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                myCommand2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                myConnection2.Open();
                data2 = myCommand2.ExecuteReader();
                if (data2.HasRows == true)
                {
                    data2.Read();
                    returnValue = data2["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException se)
            {
                SqlExceptionError(se);
                return "";
            }
            finally
            {
                myConnection2.Close();
            }

            // The link is inserted only when no existing link was found above.
            if (String.IsNullOrEmpty(returnValue) == true)
            {
                DateTime currentDateTime = DateTime.Now;

                try
                {
                    myCommand2 = new SqlCommand();
                    myCommand2.Connection = myConnection2;
                    myCommand2.CommandType = CommandType.Text;
                    SQLQuery2 = "";
                    // The new link row is active and not terminated. Its identity comes back in
                    // the same batch as IdentityNo2.
                    SQLQuery2 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @CurrentDateTime, @CurrentDateTime, @UserName, @UserName); select @@identity as IdentityNo2";
                    myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                    myCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    myCommand2.Parameters.AddWithValue("@CurrentDateTime", ConvertToSqlDateTime(currentDateTime));
                    myCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection2.Open();
                    data = myCommand2.ExecuteReader();
                    if (data.HasRows == true)
                    {
                        data.Read();
                        returnValue = (data["IdentityNo2"].ToString());
                    }
                }
                catch (SqlException se)
                {
                    SqlExceptionError(se);
                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }

                // The change is logged as an Update of the credit bill, using creditBillID and not
                // the new link ID. It runs only after an insert that raised no SqlException.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }

        /// <summary>
        /// Works the same way as CreateCreditServicePost, but for agreement posts and the
        /// CreditAgreementPost table.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string returnValue = "";
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            SqlCommand myCommand2;
            SqlDataReader data, data2;
            string SQLQuery2;

            try
            {
                myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                SQLQuery2 = "";
                // An agreement post linked to any active, non-terminated credit bill is treated as
                // already linked, whichever bill was passed in.
                SQLQuery2 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                myCommand2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                myConnection2.Open();
                data2 = myCommand2.ExecuteReader();
                if (data2.HasRows == true)
                {
                    data2.Read();
                    returnValue = data2["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException se)
            {
                SqlExceptionError(se);
                return "";
            }
            finally
            {
                myConnection2.Close();
            }

            if (String.IsNullOrEmpty(returnValue) == true)
            {
                DateTime currentDateTime = DateTime.Now;

                try
                {
                    myCommand2 = new SqlCommand();
                    myCommand2.Connection = myConnection2;
                    myCommand2.CommandType = CommandType.Text;
                    SQLQuery2 = "";
                    // The new link row is active and not terminated, and its identity is read back
                    // as IdentityNo3.
                    SQLQuery2 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @CurrentDateTime, @CurrentDateTime, @UserName, @UserName); select @@identity as IdentityNo3";
                    myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                    myCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    myCommand2.Parameters.AddWithValue("@CurrentDateTime", ConvertToSqlDateTime(currentDateTime));
                    myCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection2.Open();
                    data = myCommand2.ExecuteReader();
                    if (data.HasRows == true)
                    {
                        data.Read();
                        returnValue = (data["IdentityNo3"].ToString());
                    }
                }
                catch (SqlException se)
                {
                    SqlExceptionError(se);
                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }

                // The new link is logged as an Update of the credit bill it was added to.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }

        /// <summary>
        /// Works the same way as CreateCreditServicePost, but for fee posts and the CreditFeePost
        /// table.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string returnValue = "";
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            SqlCommand myCommand2;
            SqlDataReader data, data2;
            string SQLQuery2;

            try
            {
                myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                SQLQuery2 = "";
                // A fee post already linked to any active, non-terminated credit bill is not
                // linked again.
                SQLQuery2 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                myCommand2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                myConnection2.Open();
                data2 = myCommand2.ExecuteReader();
                if (data2.HasRows == true)
                {
                    data2.Read();
                    returnValue = data2["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException se)
            {
                SqlExceptionError(se);
                return "";
            }
            finally
            {
                myConnection2.Close();
            }

            if (String.IsNullOrEmpty(returnValue) == true)
            {
                DateTime currentDateTime = DateTime.Now;

                try
                {
                    myCommand2 = new SqlCommand();
                    myCommand2.Connection = myConnection2;
                    myCommand2.CommandType = CommandType.Text;
                    SQLQuery2 = "";
                    // The new link row is active and not terminated, and its identity is read back
                    // as IdentityNo4.
                    SQLQuery2 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @CurrentDateTime, @CurrentDateTime, @UserName, @UserName); select @@identity as IdentityNo4";
                    myCommand2.CommandText = String.Format(SQLQuery2, this.Name);
                    myCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    myCommand2.Parameters.AddWithValue("@CurrentDateTime", ConvertToSqlDateTime(currentDateTime));
                    myCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myConnection2.Open();
                    data = myCommand2.ExecuteReader();
                    if (data.HasRows == true)
                    {
                        data.Read();
                        returnValue = (data["IdentityNo4"].ToString());
                    }
                }
                catch (SqlException se)
                {
                    SqlExceptionError(se);
                    return "";
                }
                finally
                {
                    myConnection2.Close();
                }

                // The new link is logged as an Update of the credit bill it was added to.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return returnValue;
        }

        #endregion

        /// <summary>
        /// Reads the column value from the row whose ID equals IDENT_CURRENT(table), the last
        /// identity value generated for that table. It returns "0" when no such row exists or the
        /// value is null, and "" after an SQL error.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			bool TRUE3 = true;
			string SQLQuery;
			string returnValue;
			SqlCommand myCommand3;
			SqlDataReader data;
			SqlConnection myConnection3 = new SqlConnection();
			myConnection3 = ConnectToDatabase(databaseConnection2);
			returnValue = "";
			string searchCondition;
			searchCondition = "";
			// AND is used here because this query already has a WHERE clause on the ID.
			if (searchOnlyActive == TRUE3)
			{
				searchCondition = " AND Active = 'True'";
			}
			try
			{
				myCommand3 = new SqlCommand();
				myCommand3.Connection = myConnection3;
				myCommand3.CommandType = CommandType.Text;
				SQLQuery = "";
				// The table, column and ID names are joined straight into the SQL text, because
				// SQL parameters cannot stand in for identifiers.
				SQLQuery = "SELECT " + " " + column + " " + " FROM " + " " + table + "  WHERE " + " " + ID + " " + " = IDENT_CURRENT('" + table + "') " + searchCondition;
				myCommand3.CommandText = String.Format(SQLQuery, this.Name);
				myConnection3.Open();
				data = myCommand3.ExecuteReader();
				if (data.HasRows == true)
				{
					// If several rows match, the value from the last row read is the one kept.
					while (data.Read())
					{
						returnValue = data[column].ToString();
					}
				}
				else
				{
					// No row matches when the last-inserted row has been deleted, or when the
					// active filter excludes it, and both cases give "0".
					returnValue = "0";
				}
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return "";
			}
			finally
			{
				myConnection3.Close();
			}
			// A NULL column value reads as "" through ToString, and it is also turned into "0"
			// here.
			if (String.IsNullOrEmpty(returnValue) == true)
			{
				returnValue = "0";
			}
			return returnValue;
		}

		/// <summary>
		/// Returns the highest value of column in table, optionally counting only active rows, as a
		/// string. An empty table or all-null values give "0", and an SQL error gives "".
		/// CreateCreditBill uses this to number new credit bills.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			bool TRUE3 = true;
			string searchCondition;
			string SQLQuery;
			string returnValue;
			SqlCommand myCommand3;
			SqlDataReader data;
			SqlConnection myConnection3 = new SqlConnection();
			myConnection3 = ConnectToDatabase(databaseConnection2);
			returnValue = "";
			searchCondition = "";
			if (searchOnlyActive == TRUE3)
			{
				// WHERE is used here because the MAX query has no other condition.
				searchCondition = " WHERE Active = 'True'";
			}
			try
			{
				myCommand3 = new SqlCommand();
				myCommand3.Connection = myConnection3;
				myCommand3.CommandType = CommandType.Text;
				SQLQuery = "";
				// An aggregate without GROUP BY always returns exactly one row, so for an empty
				// table MaxValue is NULL rather than there being no row.
				SQLQuery = "SELECT " + " MAX (" + column + ") as MaxValue FROM " + " " + table + searchCondition;
				myCommand3.CommandText = String.Format(SQLQuery, this.Name);
				myConnection3.Open();
				data = myCommand3.ExecuteReader();
				if (data.HasRows == true)
				{
					data.Read();
					// A NULL maximum becomes "" through DBNull.ToString, and the check below turns
					// it into "0".
					returnValue = data["MaxValue"].ToString();
				}
				else
				{
					returnValue = "";
				}
			}
			catch (SqlException se)
			{
				SqlExceptionError(se);
				return "";
			}
			finally
			{
				myConnection3.Close();
			}
			// Only the SQL-error path above returns "", so callers can use "" to spot failure and
			// "0" to mean there is no data yet.
			if (String.IsNullOrEmpty(returnValue) == true)
			{
				returnValue = "0";
			}
			return returnValue;
		}

        /// <summary>
        /// Always returns true and does not touch the database.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
    }
}
