/*
 * Gives an admin user full rights, and creates credit bills plus the rows that link service,
 * agreement and fee posts to them in a SQL Server database. Each create method first looks for a
 * matching active row and returns its ID if one exists; otherwise it inserts a row, reads the new
 * identity back through @@identity and writes a log entry. New bill numbers come from
 * GetLatestValue, which returns a column's MAX as a string, or "0" when there is none. Every
 * command closes the shared connection in a finally block, and a SqlException is passed to
 * SqlExceptionError and turned into an empty-string result.
 */
using System;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.XPath;
namespace Ekonomi
{
	public partial class AdvancedSearchAgreement : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only acts when Admin is true, so rights loaded for other users are left as they are; for
		/// an admin it overwrites every listed right, whatever was stored before.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			// A false or any other value skips the whole block; nothing here lowers rights.
			if(loggedInUser.Admin == true)
			{
                //customer
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				// The same cap is set only for customer, order, bill, payment, document and offer;
				// template, verification, company and ticket get no search cap from this method.
				loggedInUser.CustomerMaxSearchResults = 32766;
                //template
				loggedInUser.TemplateRead = UserAccess.Full;
				loggedInUser.TemplateSaveNew = UserAccess.Full;
				loggedInUser.TemplateSaveChanges = UserAccess.Full;
				loggedInUser.TemplateDelete = UserAccess.Full;
                //order
				loggedInUser.OrderRead = UserAccess.Full;
				loggedInUser.OrderSaveNew = UserAccess.Full;
				loggedInUser.OrderSaveChanges = UserAccess.Full;
				loggedInUser.OrderDelete = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults = 32766;
                //bill
				loggedInUser.BillRead = UserAccess.Full;
				loggedInUser.BillSaveNew = UserAccess.Full;
				loggedInUser.BillSaveChanges = UserAccess.Full;
				loggedInUser.BillDelete = UserAccess.Full;
				loggedInUser.BillMaxSearchResults = 32766;
                //payment
				loggedInUser.PaymentRead = UserAccess.Full;
				loggedInUser.PaymentSaveNew = UserAccess.Full;
				loggedInUser.PaymentSaveChanges = UserAccess.Full;
				loggedInUser.PaymentDelete = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults = 32766;
                //verification
				loggedInUser.VerificationRead = UserAccess.Full;
				loggedInUser.VerificationSaveNew = UserAccess.Full;
				loggedInUser.VerificationSaveChanges = UserAccess.Full;
				loggedInUser.VerificationDelete = UserAccess.Full;
                //company
				loggedInUser.CompanyRead = UserAccess.Full;
				loggedInUser.CompanySaveNew = UserAccess.Full;
				loggedInUser.CompanySaveChanges = UserAccess.Full;
				loggedInUser.CompanyDelete = UserAccess.Full;
                //ticket
				loggedInUser.TicketRead = UserAccess.Full;
				loggedInUser.TicketSaveNew = UserAccess.Full;
				loggedInUser.TicketSaveChanges = UserAccess.Full;
				loggedInUser.TicketDelete = UserAccess.Full;
                //document
				loggedInUser.DocumentRead = UserAccess.Full;
				loggedInUser.DocumentSaveNew = UserAccess.Full;
				loggedInUser.DocumentSaveChanges = UserAccess.Full;
				loggedInUser.DocumentDelete = UserAccess.Full;
				loggedInUser.DocumentMaxSearchResults = 32766;
                //offer
				loggedInUser.OfferRead = UserAccess.Full;
				loggedInUser.OfferSaveNew = UserAccess.Full;
				loggedInUser.OfferSaveChanges = UserAccess.Full;
				loggedInUser.OfferDelete = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults = 32766;
                //Print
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
		/// CREDIT BILL
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
		{
            //add rows to tables
            var result = "";
			// The new SqlConnection is replaced at once by the one from ConnectToDatabase; that
			// one object is opened and closed again for each of the three commands below.
			var queryCreditBillID  = new SqlConnection();
			queryCreditBillID = ConnectToDatabase(databaseConnection2);
			//RETRIEVE CURRENT ID -BEGIN
			try
			{
				using(var cmdCreditBillID = new SqlCommand())
				{
				    cmdCreditBillID.Connection = queryCreditBillID;
				    cmdCreditBillID.CommandType = System.Data.CommandType.Text;
				    var queryCommand0 = "";
				    // An open credit bill is one that is active, not billed, not accounted and not
				    // terminated, for the same customer and currency; if one exists it is reused
				    // instead of creating another.
				    queryCommand0 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
				    // The query text holds no {0} placeholder, so string.Format returns it
				    // unchanged and Name has no effect.
				    cmdCreditBillID.CommandText = string.Format(queryCommand0, Name);
				    cmdCreditBillID.Parameters.AddWithValue("@Currency", currency ?? "");
				    cmdCreditBillID.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				    queryCreditBillID.Open();
				    var dataRead = cmdCreditBillID.ExecuteReader();
				    // Only the first matching row is read; if several open bills match, the one
				    // the server returns first is used.
				    if(dataRead.HasRows == true)
				    {
					    dataRead.Read();
					    result = dataRead["CreditBillID"].ToString();
				    }
				}
			}
			catch(SqlException objError)
			{
				SqlExceptionError(objError);
				// On a database error the caller gets "", the same value it gets when no bill
				// could be created, so callers can't tell the two apart.
				return "";
			}
            finally
            {
                // Closing the connection also ends the reader opened on it, which lets the next
                // command reopen the same connection.
                queryCreditBillID.Close();
            }
            //RETRIEVE CURRENT ID -END
            if(string.IsNullOrEmpty(result))
			{
                //retrieve a bill number number for the user
				string latestBillNumber = GetLatestValue("CreditBill","BillNumber","CreditBillID",false);
				// GetLatestValue gives "0" for an empty table and "" only after a SqlException, so
				// this return is the error path.
				if (string.IsNullOrEmpty(latestBillNumber))
				{
					return "";
				}
				// Next number = highest stored BillNumber plus the step; for example "1004" with a
				// step of 1 gives "1005". Only SqlException is caught in this method, so a
				// non-numeric stored value makes Convert.ToInt32 throw out to the caller.
				var selectedBillNo = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // Keeps numbers at or above the floor: with no bills the maximum is "0", so 0 + 1
                // = 1, and if the minimum is 2000 the bill becomes "2000".
                if(Convert.ToInt32(selectedBillNo) < minimumCreditBillNumber)
				{
					selectedBillNo = minimumCreditBillNumber.ToString();
				}
				DateTime queryDate;
				// One timestamp is used for both DateCreated and DateModified so the new row shows
				// no gap between them.
				queryDate = DateTime.Now;
                //retrieve values of customer
				string billName, billAddress1, billAddress2, billZipCode, billCity, billCountry;
                // If the customer row is missing, the bill is still created with these empty
                // address fields.
                billName = "";
				billAddress1 = "";
				billAddress2 = "";
				billZipCode = "";
				billCity = "";
				billCountry = "";
                try
				{
					using(var cmdBillInfo = new SqlCommand())
					{
					    cmdBillInfo.Connection = queryCreditBillID;
					    cmdBillInfo.CommandType = System.Data.CommandType.Text;
					    var queryCommand0 = "";
					    // The customer's billing name and address are copied into the credit bill
					    // row, so later changes to the customer do not alter this bill.
					    queryCommand0 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
					    cmdBillInfo.CommandText = string.Format(queryCommand0, Name);
					    cmdBillInfo.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					    queryCreditBillID.Open();
					    var dataRead = cmdBillInfo.ExecuteReader();
					    if(dataRead.HasRows == true)
					    {
						    dataRead.Read();
						    billName = dataRead["BillName"].ToString();
						    billAddress1 = dataRead["BillAddress1"].ToString();
						    billAddress2 = dataRead["BillAddress2"].ToString();
						    billZipCode = dataRead["BillZipCode"].ToString();
						    billCity = dataRead["BillCity"].ToString();
						    billCountry = dataRead["BillCountry"].ToString();
					    }
					}
				}
				catch(SqlException objError)
				{
					SqlExceptionError(objError);
					return "";
				}
				finally
				{
					queryCreditBillID.Close();
				}
				try
				{
					using(var cmdNewBill = new SqlCommand())
					{
					    cmdNewBill.Connection = queryCreditBillID;
					    cmdNewBill.CommandType = System.Data.CommandType.Text;
					    var queryCommand0 = "";
					    // Active is written as 'True' and the Accounted, SuspectedLoss, ActualLoss
					    // and Terminated flags as 'False', as text values like the ones the lookup
					    // query filters on; the trailing select returns the new identity as
					    // IdentityNo1 in the same batch.
					    queryCommand0 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" + "'" + "True" + "', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
					    cmdNewBill.CommandText = string.Format(queryCommand0, Name);
					    cmdNewBill.Parameters.AddWithValue("@BillNumber", selectedBillNo);
					    cmdNewBill.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					    cmdNewBill.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
					    // bool.ToString() gives "True" or "False", matching the text form of the
					    // other flags; a bill created finalised won't match the open-bill lookup
					    // above, so the next call makes a new one.
					    cmdNewBill.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
					    cmdNewBill.Parameters.AddWithValue("@Currency", currency ?? "");
					    cmdNewBill.Parameters.AddWithValue("@BillName", billName);
					    cmdNewBill.Parameters.AddWithValue("@BillAddress1", billAddress1);
					    cmdNewBill.Parameters.AddWithValue("@BillAddress2", billAddress2);
					    cmdNewBill.Parameters.AddWithValue("@BillZipCode", billZipCode);
					    cmdNewBill.Parameters.AddWithValue("@BillCity", billCity);
					    cmdNewBill.Parameters.AddWithValue("@BillCountry", billCountry);
					    cmdNewBill.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(queryDate));
					    cmdNewBill.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(queryDate));
					    cmdNewBill.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					    cmdNewBill.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					    queryCreditBillID.Open();
					    // The reader's first result belongs to the INSERT and carries no rows, so
					    // the reader moves on to the SELECT that returns IdentityNo1.
					    var dataRead = cmdNewBill.ExecuteReader();
					    if(dataRead.HasRows == true)
					    {
						    dataRead.Read();
						    result = dataRead["IdentityNo1"].ToString();
					    }
					}
				}
				catch(SqlException objError)
				{
					SqlExceptionError(objError);
					return "";
				}
				finally
				{
					queryCreditBillID.Close();
				}

				// The log entry is written only when a new bill was inserted, not when an existing
				// open bill was reused.
				InsertLogEntry(SqlTransactionType.Insert,"CreditBill", result);
			}
			// Returns either the reused open bill's ID or the new identity, both as strings.
			return result;
		}
		//override for method above ^
		private string CreateCreditBill(string customerID, string currency, DateTime billDate)
		{
			// Same as the full version, with the bill left unfinalised.
			return CreateCreditBill(customerID, currency, billDate, false);
		}
        //override for method above ^^
        private string CreateCreditBill(string customerID, string currency)
		{
			// Uses the current date and time as the bill date; an existing open bill is still
			// returned unchanged.
			var queryDate = DateTime.Now;
			return CreateCreditBill(customerID,currency,queryDate,false);
		}
        //create a new service post
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
		{
			//add rows to tables
			var result="";
			// Same shape as CreateCreditBill: look up an existing link, insert only if none is
			// found.
			var queryCreditServicePost = new SqlConnection();
			queryCreditServicePost = ConnectToDatabase(databaseConnection2);
            //RETRIEVE CURRENT ID -BEGIN
            try
			{
				using(var cmdCreditServicePost = new SqlCommand())
				{
				    cmdCreditServicePost.Connection = queryCreditServicePost;
				    cmdCreditServicePost.CommandType = System.Data.CommandType.Text;
				    var queryCommand0 = "";
				    // The lookup is not limited to creditBillID: if this service post is already
				    // linked to any active, non-terminated credit bill, that link's ID is returned
				    // and no new row is added for this bill.
				    queryCommand0 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				    cmdCreditServicePost.CommandText = string.Format(queryCommand0, Name);
				    cmdCreditServicePost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
				    queryCreditServicePost.Open();
				    var dataRead= cmdCreditServicePost.ExecuteReader();
				    // A found link is returned as is, even when it points to a different credit
				    // bill than the one passed in.
				    if(dataRead.HasRows == true)
				    {
					    dataRead.Read();
					    result = dataRead["CreditServicePostID"].ToString();
				    }
				}
			}
			catch(SqlException objError)
			{
				SqlExceptionError(objError);
				return "";
			}
			finally
			{
				queryCreditServicePost.Close();
			}
			//RETRIEVE CURRENT ID -END
			if(string.IsNullOrEmpty(result))
			{
				var queryDate = DateTime.Now;
				try
				{
					using(var cmdCreditServicePost = new SqlCommand())
					{
					    cmdCreditServicePost.Connection = queryCreditServicePost;
					    cmdCreditServicePost.CommandType = System.Data.CommandType.Text;
					    var queryCommand0 = "";
					    // The new link is active and not terminated; its identity comes back as
					    // IdentityNo2 from the same batch.
					    queryCommand0 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" + "'" + "True" + "', @CreditBillID, @ServicePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
					    cmdCreditServicePost.CommandText = string.Format(queryCommand0, Name);
					    cmdCreditServicePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					    cmdCreditServicePost.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
					    cmdCreditServicePost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(queryDate));
					    cmdCreditServicePost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(queryDate));
					    cmdCreditServicePost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					    cmdCreditServicePost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					    queryCreditServicePost.Open();
					    var dataRead= cmdCreditServicePost.ExecuteReader();
					    if(dataRead.HasRows == true)
					    {
						    dataRead.Read();
						    result = dataRead["IdentityNo2"].ToString();
					    }
					}
				}
				catch(SqlException objError)
				{
					SqlExceptionError(objError);
					return "";
				}
				finally
				{
					queryCreditServicePost.Close();
				}
				// The change is logged as an update of the parent credit bill, keyed by
				// creditBillID, not as an insert of the link row.
				InsertLogEntry(SqlTransactionType.Update,"CreditBill", creditBillID);
			}
			return result;
		}
        //create a new credit post
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
		{
			//add rows to tables
			var result="";
			var queryCreditAgreementPost  = new SqlConnection();
			queryCreditAgreementPost = ConnectToDatabase(databaseConnection2);
            //RETRIEVE CURRENT ID -BEGIN
            try
			{
				using(var cmdCreditAgreementPost = new SqlCommand())
				{
				    cmdCreditAgreementPost.Connection = queryCreditAgreementPost;
				    cmdCreditAgreementPost.CommandType = System.Data.CommandType.Text;
				    var queryCommand0 = "";
				    // Same rule as for service posts: an agreement post linked to any active,
				    // non-terminated credit bill is not linked a second time.
				    queryCommand0 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				    cmdCreditAgreementPost.CommandText = string.Format(queryCommand0, Name);
				    cmdCreditAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
				    queryCreditAgreementPost.Open();
				    var dataRead = cmdCreditAgreementPost.ExecuteReader();
				    if(dataRead.HasRows == true)
				    {
					    dataRead.Read();
					    result = dataRead["CreditAgreementPostID"].ToString();
				    }
				}
			}
			catch(SqlException objError)
			{
				SqlExceptionError(objError);
				return "";
			}
			finally
			{
				queryCreditAgreementPost.Close();
			}
            //RETRIEVE CURRENT ID -END
            if(string.IsNullOrEmpty(result))
			{
				var queryDate = DateTime.Now;
				try
				{
					using(var cmdCreditAgreementPost = new SqlCommand())
					{
					    cmdCreditAgreementPost.Connection = queryCreditAgreementPost;
					    cmdCreditAgreementPost.CommandType = System.Data.CommandType.Text;
					    var queryCommand0 = "";
					    queryCommand0 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" + "'" + "True" + "', @CreditBillID, @AgreementPostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
					    cmdCreditAgreementPost.CommandText = string.Format(queryCommand0, Name);
					    cmdCreditAgreementPost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					    cmdCreditAgreementPost.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
					    cmdCreditAgreementPost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(queryDate));
					    cmdCreditAgreementPost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(queryDate));
					    cmdCreditAgreementPost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					    cmdCreditAgreementPost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					    queryCreditAgreementPost.Open();
					    var dataRead = cmdCreditAgreementPost.ExecuteReader();
					    if(dataRead.HasRows == true)
					    {
						    dataRead.Read();
						    result = dataRead["IdentityNo3"].ToString();
					    }
					}
				}
				catch(SqlException objError)
				{
					SqlExceptionError(objError);
					return "";
				}
				finally
				{
					queryCreditAgreementPost.Close();
				}
				// Logged against the parent credit bill, as for service posts.
				InsertLogEntry(SqlTransactionType.Update,"CreditBill" , creditBillID);
			}
			return result;
		}
        //create a new fee post
        private string CreateCreditFeePost(string creditBillID, string feePostID)
		{
			//add rows to tables
			var result="";
			var queryCreditFeePost = new SqlConnection();
			queryCreditFeePost = ConnectToDatabase(databaseConnection2);
            //RETRIEVE CURRENT ID -BEGIN
            try
			{
				using(var cmdCreditFeePost = new SqlCommand())
				{
				    cmdCreditFeePost.Connection = queryCreditFeePost;
				    cmdCreditFeePost.CommandType = System.Data.CommandType.Text;
				    var queryCommand0 = "";
				    // Same rule for fee posts: an existing active link on any live credit bill is
				    // returned instead of inserting.
				    queryCommand0 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				    cmdCreditFeePost.CommandText = string.Format(queryCommand0, Name);
				    cmdCreditFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
				    queryCreditFeePost.Open();
				    SqlDataReader dataRead = cmdCreditFeePost.ExecuteReader();
				    if(dataRead.HasRows == true)
				    {
					    dataRead.Read();
					    result = dataRead["CreditFeePostID"].ToString();
				    }
				}
			}
			catch(SqlException objError)
			{
				SqlExceptionError(objError);
				return "";
			}
			finally
			{
				queryCreditFeePost.Close();
			}
            //RETRIEVE CURRENT ID -END
            if(string.IsNullOrEmpty(result))
			{
				var queryDate = DateTime.Now;
				try
				{
					using(var cmdCreditFeePost = new SqlCommand())
					{
					    cmdCreditFeePost.Connection = queryCreditFeePost;
					    cmdCreditFeePost.CommandType = System.Data.CommandType.Text;
					    var queryCommand0 = "";
					    queryCommand0 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" + "'" + "True" + "', @CreditBillID, @FeePostID, '" + "False" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
					    cmdCreditFeePost.CommandText = string.Format(queryCommand0, Name);
					    cmdCreditFeePost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					    cmdCreditFeePost.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
					    cmdCreditFeePost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(queryDate));
					    cmdCreditFeePost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(queryDate));
					    cmdCreditFeePost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					    cmdCreditFeePost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					    queryCreditFeePost.Open();
					    var dataRead = cmdCreditFeePost.ExecuteReader();
					    if(dataRead.HasRows == true)
					    {
						    dataRead.Read();
						    result = dataRead["IdentityNo4"].ToString();
					    }
					}
				}
				catch(SqlException objError)
				{
					SqlExceptionError(objError);
					return "";
				}
				finally
				{
					queryCreditFeePost.Close();
				}
				// Logged as an update of the credit bill, only when a new fee link was inserted.
				InsertLogEntry(SqlTransactionType.Update,"CreditBill", creditBillID);
			}
			return result;
        }
		/// <summary>
		/// Reads the column from the row whose ID equals IDENT_CURRENT(table), the last identity
		/// value generated for that table, rather than the largest stored value.
		/// </summary>
		private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			string result="";
			var queryLatest = "";
			// The filter starts with AND because the query already has a WHERE clause, unlike
			// GetLatestValue.
			if(searchOnlyActive == true)
			{
				queryLatest = " AND Active = 'True'";
			}
			var queryExecute = new SqlConnection();
			queryExecute = ConnectToDatabase(databaseConnection2);
			result = "";
			//EXECUTE QUERY - BEGIN
			try
			{
				using(var cmdExecuteBrowse = new SqlCommand())
				{
				    cmdExecuteBrowse.Connection = queryExecute;
				    cmdExecuteBrowse.CommandType = System.Data.CommandType.Text;
				    var queryCommand0 = "";
				    // Table and column names can't be passed as SQL parameters, so they are joined
				    // directly into the query text.
				    queryCommand0 = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " +  queryLatest;
				    cmdExecuteBrowse.CommandText = string.Format(queryCommand0, Name);
				    queryExecute.Open();
				    SqlDataReader dataRead = cmdExecuteBrowse.ExecuteReader();
				    if(dataRead.HasRows == true)
				    {
					    // The loop keeps the last row read, though an identity match normally
					    // yields at most one.
					    while(dataRead.Read())
						{
							result = dataRead[column].ToString();
						}
				    }
				    else
				    {
					   // No row means the latest identity row is missing, or inactive when
					   // filtered, and gives "0".
					   result = "0";
				    }
				}
			}
			catch(SqlException objError)
			{
				SqlExceptionError(objError);
				return "";
			}
            finally
            {
                queryExecute.Close();
            }
            // EXECUTE QUERY - END
            if(string.IsNullOrEmpty(result))
			{
				// A NULL column value becomes "" through ToString and is normalised to "0" here.
				result = "0";
			}
			return result;
		}
		/// <summary>
		/// Returns MAX of the given column as a string, optionally only over active rows; the ID
		/// argument is not used in the query.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			string  result="" ;
			string queryLatest="";
			if(searchOnlyActive == true)
			{
				// Here the filter brings its own WHERE, since the base query has none.
				queryLatest = " WHERE Active = 'True'";
			}
			var queryExecute = new SqlConnection();
			queryExecute = ConnectToDatabase(databaseConnection2);
            result = "";
            //EXECUTE QUERY - BEGIN
            try
			{
				using(var cmdExecuteBrowse = new SqlCommand())
				{
				    cmdExecuteBrowse.Connection = queryExecute;
				    cmdExecuteBrowse.CommandType = System.Data.CommandType.Text;
				    var queryCommand0 = "";
				    // For example, BillNumber values 1001, 1003 and 1002 give "1003"; an empty
				    // table or no active rows gives NULL.
				    queryCommand0 = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + queryLatest;
				    cmdExecuteBrowse.CommandText = string.Format(queryCommand0, Name);
				    queryExecute.Open();
				    var dataRead= cmdExecuteBrowse.ExecuteReader();
				    // An aggregate without GROUP BY always returns one row, so this branch is
				    // taken even for an empty table, with a NULL MaxValue.
				    if(dataRead.HasRows == true)
				    {
					    dataRead.Read();
					    result = dataRead["MaxValue"].ToString();
				    }
				    else
				    {
					   result ="";
				    }
				}
			}
			catch(SqlException objError)
			{
				SqlExceptionError(objError);
				return "";
			}
            finally
            {
                queryExecute.Close();
            }
            // EXECUTE QUERY - END
            if(string.IsNullOrEmpty(result))
			{
				// NULL from MAX turns into "" through ToString and then into "0", so callers get
				// "0" for no data and "" only after a SqlException.
				result = "0";
			}
			return result;
		}
		//----------------------------------------------------------------UPDATE BILL AND REPORT IT TO USER
		private bool UpdateLastBills()
		{
			return true;
		}
	}
}
