/*
 * Creates and reuses credit bills and links service, agreement and fee posts to them, for the
 * customer-label form. CreateCreditBill finds the open credit bill for a customer and currency, or
 * numbers and inserts a new one from the highest existing BillNumber via GetLatestValue. Each
 * post-linking method takes a credit bill ID, such as the one CreateCreditBill returns, and reuses
 * an existing link or inserts one. All of these methods share loggedInUser (its UserName is
 * stamped on new rows) and the connection built from databaseConnection2. Each returns an empty
 * string after reporting a SqlException, so callers treat "" as failure.
 */
namespace Ekonomi
{
	using System;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.SqlClient;
	using Microsoft.Win32;
	using System.Windows.Forms.DataVisualization.Charting;
	
	public partial class PrintCustomerLabels : System.Windows.Forms.Form
	{
		/// <summary>
		/// Gives an admin every right the user object holds, so later permission checks never block
		/// an admin; a non-admin user is left exactly as loaded.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			if (this.loggedInUser.Admin == true)
			{
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				// The search caps are set only for customers, orders, bills, payments, documents
				// and offers; template, verification, company and ticket rights have no cap here.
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
				// The remaining feature switches are plain booleans rather than UserAccess levels,
				// so they are set to true.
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
		/// Returns the ID of the customer's open credit bill in this currency, creating one only
		/// when none exists; billDate and finaliseCreditBill apply only to a newly created bill,
		/// never to one that is found. Returns "" if any query fails or no bill number can be
		/// obtained.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
		{
			string creditBillID = "";
			SqlConnection myConnection = new SqlConnection();
			// One connection object serves every step below; each step opens it and its finally
			// block closes it, because opening a SqlConnection that is already open throws.
			myConnection = ConnectToDatabase(databaseConnection2);

			//Search for active credit bill
			try
			{
				SqlCommand mySelectCommand = new SqlCommand();
				mySelectCommand.Connection = myConnection;
				mySelectCommand.CommandType = CommandType.Text;
				string mySelectStoreString = "";
				// A bill counts as open only while it is active and not yet billed, accounted or
				// terminated; once any of these flags changes, the next call creates a fresh
				// credit bill.
				mySelectStoreString = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
				// Null arguments are sent as empty strings, which match no real customer or
				// currency, so the search finds nothing and a new bill is created.
				mySelectCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				mySelectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				// The query has no format placeholders, so String.Format returns it unchanged; a
				// literal brace added to the text would be read as a format item.
				mySelectCommand.CommandText = String.Format(mySelectStoreString, this.Name);
				myConnection.Open();
				SqlDataReader myReader = mySelectCommand.ExecuteReader();
					
				// If several open bills match, only the first row the reader returns is used.
				if (myReader.HasRows)
				{
					myReader.Read();
					creditBillID = myReader["CreditBillID"].ToString();
				}
			}
			catch (SqlException ex)
			{
				// SqlExceptionError reports the error; the empty result tells the caller nothing
				// was found or created.
				SqlExceptionError(ex);
				return "";
			}
			finally
			{	
				// Closing here, even after an exception, lets the insert steps below open the same
				// connection again.
				myConnection.Close();
			}
			

			//if credit bill does not exist, add new credit bill
			if (creditBillID == "")
			{
				// One timestamp is taken so DateCreated and DateModified on the new row are
				// identical.
				System.DateTime dateTimeNow = new System.DateTime(); 
				dateTimeNow = DateTime.Now;
				// The highest BillNumber is taken over all credit bills, inactive ones included,
				// so numbers keep rising even after bills are deactivated.
				string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
				// GetLatestValue turns an empty result into "0", so this branch is taken only when
				// its query failed.
				if (string.IsNullOrEmpty(latestBillNumber))
				{
					return "";
				}
				// New number is the latest plus the increment; for example, a latest of 1041 with
				// an increment of 1 gives 1042. Convert.ToInt32 expects the stored value to be an
				// integer.
				string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
				// The number is raised to the configured minimum when it falls below it; with a
				// minimum of 5000, the 1042 above would become 5000, and an empty table (latest
				// "0") also starts at the minimum.
				if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
				{	
					billNumber = minimumCreditBillNumber.ToString();
				}
				// These stay empty when the customer row is not found, so the bill is still
				// created but without an address.
				string customerBillName = ""; 
				string customerBillAddress1 = ""; 
				string customerBillAddress2 = ""; 
				string customerBillZipCode = ""; 
				string customerBillCity = ""; 
				string customerBillCountry = ""; 
					

					

				try
				{
					SqlCommand mySelectCommand = new SqlCommand();
					mySelectCommand.Connection = myConnection;
					mySelectCommand.CommandType = CommandType.Text;
					string mySelectStoreString = "";
					// The bill address is copied onto the credit bill, so later changes to the
					// customer do not alter an existing bill.
					mySelectStoreString = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
					mySelectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					mySelectCommand.CommandText = String.Format(mySelectStoreString, this.Name);
					myConnection.Open();
					SqlDataReader myReader = mySelectCommand.ExecuteReader();
					
					if (myReader.HasRows)
					{
						// Only the first matching customer row is read.
						myReader.Read();
						customerBillName = myReader["BillName"].ToString();
						customerBillAddress1 = myReader["BillAddress1"].ToString();
						customerBillAddress2 = myReader["BillAddress2"].ToString();
						customerBillZipCode = myReader["BillZipCode"].ToString();
						customerBillCity = myReader["BillCity"].ToString();
						customerBillCountry = myReader["BillCountry"].ToString();
					}
				}
					
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{	
					myConnection.Close();
				}
					
				
				try
				{
					SqlCommand mySqlCommand = new SqlCommand();
					mySqlCommand.Connection = myConnection;
					mySqlCommand.CommandType = CommandType.Text;
					string mySqlCommandText = "";
					// Active is written as 'True', and Accounted, SuspectedLoss, ActualLoss and
					// Terminated as 'False', with an empty Comment; the trailing select returns
					// the new row's identity in the same round trip.
					mySqlCommandText = "INSERT INTO [CreditBill] " +
						"([Active],[BillNumber],[CustomerID],[BillDate],[Billed]," +
						"[Currency],[Accounted],[Comment],[BillName],[BillAddress1]," +
						"[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss]," +
						"[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated]," +
						"[UserModified])" +
						"VALUES('" + 
						"True" + "', " + 
						"@BillNumber, " + 
						"@CustomerID, " + 
						"@BillDate, " + 
						"@Billed, " +
						"@Currency, '" + 
						"False" + "', '" + 
						"" + "', " + 
						"@BillName, " + 
						"@BillAddress1, " + 
						"@BillAddress2, " + 
						"@BillZipCode, " + 
						"@BillCity, " + 
						"@BillCountry, '" + 
						"False" + "', '" + 
						"False" + "', '" + 
						"False" + "', " + 
						"@DateCreated, " + 
						"@DateModified, " + 
						"@UserCreated, " + 
						"@UserModified" + 
						"); select @@identity as IdentityNo1";
					mySqlCommand.Parameters.AddWithValue("@BillNumber", billNumber);
					mySqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					mySqlCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
					// bool.ToString gives "True" or "False", the same text form the flag columns
					// use, so a finalised credit bill is stored as already billed and will not
					// match the open-bill search above.
					mySqlCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
					mySqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
					mySqlCommand.Parameters.AddWithValue("@BillName", customerBillName);
					mySqlCommand.Parameters.AddWithValue("@BillAddress1", customerBillAddress1);
					mySqlCommand.Parameters.AddWithValue("@BillAddress2", customerBillAddress2);
					mySqlCommand.Parameters.AddWithValue("@BillZipCode", customerBillZipCode);
					mySqlCommand.Parameters.AddWithValue("@BillCity", customerBillCity);
					mySqlCommand.Parameters.AddWithValue("@BillCountry", customerBillCountry);
					mySqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow) ?? "");
					mySqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow) ?? "");
					// The current user's name is stored as both creator and last modifier of the
					// new row.
					mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
	
					mySqlCommand.CommandText = String.Format(mySqlCommandText, this.Name);
					myConnection.Open();
					SqlDataReader myReader1 = mySqlCommand.ExecuteReader();
	
					// The identity alias is read by name; if no row comes back, creditBillID stays
					// "" and that is returned.
					if (myReader1.HasRows)
					{
						myReader1.Read();
						creditBillID = myReader1["IdentityNo1"].ToString();
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{	
					myConnection.Close();
				}

				// Only a newly inserted bill is logged; reusing an existing bill writes no log
				// entry.
				InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
			}
			return creditBillID;
		}
		/// <summary>
		/// Same as the full overload with finaliseCreditBill false, so the new bill stays open for
		/// later posts.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate)
		{
			return CreateCreditBill(customerID, currency, billDate, false);
		}
		/// <summary>
		/// Uses the current date and time as the bill date and leaves the bill open.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency)
		{
			System.DateTime billDate = DateTime.Now;
			return CreateCreditBill(customerID, currency, billDate, false);
		}
		/// <summary>
		/// Links a service post to a credit bill and returns the link's ID, or "" on a database
		/// error.
		/// </summary>
		private string CreateCreditServicePost(string creditBillID, string servicePostID)
		{
			string creditServicePostID = "";
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);

			//Search for active service posts
			try
			{
				SqlCommand mySelectCommand = new SqlCommand();
				mySelectCommand.Connection = myConnection;
				mySelectCommand.CommandType = CommandType.Text;
				string mySelectStoreString = "";
				// The lookup checks for an active link from this service post to any credit bill
				// that is active and not terminated, not only to creditBillID; if one exists its
				// ID is returned and no new link is made.
				mySelectStoreString = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				mySelectCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
				mySelectCommand.CommandText = String.Format(mySelectStoreString, this.Name);
				myConnection.Open();
				SqlDataReader myReader = mySelectCommand.ExecuteReader();
					
				if (myReader.HasRows)
				{
					myReader.Read();
					creditServicePostID = myReader["CreditServicePostID"].ToString();
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{	
				myConnection.Close();
			}
			

			// Only when no such link exists is a new row inserted pointing at creditBillID.
			if (creditServicePostID == "")
			{
				System.DateTime dateTimeNow = new System.DateTime(); 
				dateTimeNow = DateTime.Now;
					
				try
				{
					SqlCommand mySqlCommand = new SqlCommand();
					mySqlCommand.Connection = myConnection;
					mySqlCommand.CommandType = CommandType.Text;
					

					string mySqlCommandText = "";
					// New links are written active and not terminated, with the identity selected
					// back under the alias read below.
					mySqlCommandText = "INSERT INTO [CreditServicePost] " +
						"([Active],[CreditBillID],[ServicePostID],[Terminated]," +
						"[DateCreated],[DateModified],[UserCreated]," +
						"[UserModified])" +
						"VALUES('" + 
						"True" + "', " + 
						"@CreditBillID, " + 
						"@ServicePostID, '" + 
						"False" + "', " +  
						"@DateCreated, " + 
						"@DateModified, " + 
						"@UserCreated, " + 
						"@UserModified" + 
						"); select @@identity as IdentityNo2";
					mySqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					mySqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
					mySqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow) ?? "");
					mySqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow) ?? "");
					mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					
					mySqlCommand.CommandText = String.Format(mySqlCommandText, this.Name);
					myConnection.Open();
					SqlDataReader myReader1 = mySqlCommand.ExecuteReader();
	
					if (myReader1.HasRows)
					{
						myReader1.Read();
						creditServicePostID = myReader1["IdentityNo2"].ToString();
					}				
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{	
					myConnection.Close();
				}
					
				// The new link is logged as an update to its credit bill rather than as an insert
				// into CreditServicePost.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}
			// Either the existing link's ID, the new one, or "" if the insert returned no
			// identity.
			return creditServicePostID;
		}
		/// <summary>
		/// Follows the same lookup-then-insert steps as the service post method, for agreement
		/// posts; an active link to any open, non-terminated credit bill is reused.
		/// </summary>
		private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
		{
			string creditAgreementPostID = "";
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);

			//Search for active agreement posts
			try
			{
				SqlCommand mySelectCommand = new SqlCommand();
				mySelectCommand.Connection = myConnection;
				mySelectCommand.CommandType = CommandType.Text;
				string mySelectStoreString = "";
				// As with service posts, the search is not limited to creditBillID.
				mySelectStoreString = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				mySelectCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
				mySelectCommand.CommandText = String.Format(mySelectStoreString, this.Name);
				myConnection.Open();
				SqlDataReader myReader = mySelectCommand.ExecuteReader();
					
				if (myReader.HasRows)
				{
					myReader.Read();
					creditAgreementPostID = myReader["CreditAgreementPostID"].ToString();
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{	
				myConnection.Close();
			}
			

			if (creditAgreementPostID == "")
			{
				System.DateTime dateTimeNow = new System.DateTime(); 
				dateTimeNow = DateTime.Now;
					
				try
				{
					SqlCommand mySqlCommand = new SqlCommand();
					mySqlCommand.Connection = myConnection;
					mySqlCommand.CommandType = CommandType.Text;
					string mySqlCommandText = "";
					mySqlCommandText = "INSERT INTO [CreditAgreementPost] " +
						"([Active],[CreditBillID],[AgreementPostID],[Terminated]," +
						"[DateCreated],[DateModified],[UserCreated]," +
						"[UserModified])" +
						"VALUES('" + 
						"True" + "', " + 
						"@CreditBillID, " + 
						"@AgreementPostID, '" + 
						"False" + "', " +  
						"@DateCreated, " + 
						"@DateModified, " + 
						"@UserCreated, " + 
						"@UserModified" + 
						"); select @@identity as IdentityNo3";
					mySqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					mySqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
					mySqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow) ?? "");
					mySqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow) ?? "");
					mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					
					mySqlCommand.CommandText = String.Format(mySqlCommandText, this.Name);
					myConnection.Open();
					SqlDataReader myReader1 = mySqlCommand.ExecuteReader();
	
					if (myReader1.HasRows)
					{
						myReader1.Read();
						creditAgreementPostID = myReader1["IdentityNo3"].ToString();
					}				
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{	
					myConnection.Close();
				}
					
				// Logged as an update to the credit bill, like the other post links.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}
			return creditAgreementPostID;
		}
		/// <summary>
		/// Follows the same lookup-then-insert steps for fee posts, returning an existing or new
		/// CreditFeePost ID, or "" on failure.
		/// </summary>
		private string CreateCreditFeePost(string creditBillID, string feePostID)
		{
			string creditFeePostID = "";
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);

			//Search for active fee posts
			try
			{
				SqlCommand mySelectCommand = new SqlCommand();
				mySelectCommand.Connection = myConnection;
				mySelectCommand.CommandType = CommandType.Text;
				string mySelectStoreString = "";
				// A fee post already linked to any open, non-terminated credit bill is not linked
				// again.
				mySelectStoreString = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				mySelectCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
				mySelectCommand.CommandText = String.Format(mySelectStoreString, this.Name);
				myConnection.Open();
				SqlDataReader myReader = mySelectCommand.ExecuteReader();
					
				if (myReader.HasRows)
				{
					myReader.Read();
					creditFeePostID = myReader["CreditFeePostID"].ToString();
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{	
				myConnection.Close();
			}
			

			if (creditFeePostID == "")
			{
				System.DateTime dateTimeNow = new System.DateTime(); 
				dateTimeNow = DateTime.Now;
					
				try
				{
					SqlCommand mySqlCommand = new SqlCommand();
					mySqlCommand.Connection = myConnection;
					mySqlCommand.CommandType = CommandType.Text;
					string mySqlCommandText = "";
					mySqlCommandText = "INSERT INTO [CreditFeePost] " +
						"([Active],[CreditBillID],[FeePostID],[Terminated]," +
						"[DateCreated],[DateModified],[UserCreated]," +
						"[UserModified])" +
						"VALUES('" + 
						"True" + "', " + 
						"@CreditBillID, " + 
						"@FeePostID, '" + 
						"False" + "', " +  
						"@DateCreated, " + 
						"@DateModified, " + 
						"@UserCreated, " + 
						"@UserModified" + 
						"); select @@identity as IdentityNo4";
					mySqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					mySqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
					mySqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow) ?? "");
					mySqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow) ?? "");
					mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					
					mySqlCommand.CommandText = String.Format(mySqlCommandText, this.Name);
					myConnection.Open();
					SqlDataReader myReader1 = mySqlCommand.ExecuteReader();
	
					if (myReader1.HasRows)
					{
						myReader1.Read();
						creditFeePostID = myReader1["IdentityNo4"].ToString();
					}				
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return "";
				}
				finally
				{	
					myConnection.Close();
				}
					
				// Logged against the credit bill as an update.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}
			return creditFeePostID;
		}
		/// <summary>
		/// Reads column from the row whose ID column equals the table's current identity value,
		/// meaning the most recently generated identity, optionally only when that row is active.
		/// Returns "0" when no such row exists or the value is empty, and "" on a database error.
		/// </summary>
		private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			SqlCommand MyCommand;
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			
			string myString = "";

			try
			{
				MyCommand = new SqlCommand();
				MyCommand.Connection = myConnection;
				MyCommand.CommandType = CommandType.Text;
				string mystring1 = "";
				
				string activeCondition = "";
				if (searchOnlyActive == true) 
				{ 
					activeCondition = " AND Active = 'True'"; 
				}
				
				

				// Table and column names cannot be passed as SQL parameters, so they are
				// concatenated into the command text.
				mystring1 = "SELECT  " +
					column + 
					" FROM " + 
					table + 
					"  WHERE " + 
					ID + 
					" = IDENT_CURRENT('" + table + "') " + 
					activeCondition;

				MyCommand.CommandText = String.Format(mystring1, this.Name);
				myConnection.Open();
				SqlDataReader myReader = MyCommand.ExecuteReader();
					
				if (myReader.HasRows)
				{
					// If several rows matched, the loop keeps the value from the last one read.
					while (myReader.Read())
					{
						myString = myReader[column].ToString();
					}
				}
				else
				{
					// A deleted latest row, or an inactive one when searchOnlyActive is set,
					// yields "0" here.
					myString = "0";
				}
			}
				
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{	
				myConnection.Close();
			}
			if (String.IsNullOrEmpty(myString))
			{
				myString = "0";
			}
			return myString;
		}
		/// <summary>
		/// Returns the largest value of column in table as text, optionally over active rows only.
		/// An empty table yields "0", and only a SqlException yields "", which is the distinction
		/// CreateCreditBill relies on.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			SqlCommand MyCommand;
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			
			string myString = "";

			try
			{
				MyCommand = new SqlCommand();
				MyCommand.Connection = myConnection;
				MyCommand.CommandType = CommandType.Text;
				string mystring1 = "";
				
				string activeCondition = "";
				if (searchOnlyActive == true) 
				{ 
					// This is the whole WHERE clause, because the query below has no other
					// condition.
					activeCondition = " WHERE Active = 'True'"; 
				}
				
				

				// For example, BillNumber values 1001, 1002 and 1040 give a MaxValue of 1040; the
				// table and column names are concatenated into the text.
				mystring1 = "SELECT  MAX (" +
					column + 
					") as MaxValue FROM " + 
					table + 
					activeCondition;

				MyCommand.CommandText = String.Format(mystring1, this.Name);
				myConnection.Open();
				SqlDataReader myReader = MyCommand.ExecuteReader();
					
				// An aggregate without GROUP BY always returns one row, so this branch is the
				// normal path; MAX over no rows gives NULL, which becomes "" from ToString.
				if (myReader.HasRows)
				{
					myReader.Read();
					myString = myReader["MaxValue"].ToString();
				}
				else
				{
					myString = "";
				}
			}
				
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{	
				myConnection.Close();
			}
			// Both NULL and empty values end up as "0" here, so callers can add an increment to
			// the result.
			if (String.IsNullOrEmpty(myString))
			{
				myString = "0";
			}
			return myString;
		}
		/// <summary>
		/// Returns true without reading or changing anything.
		/// </summary>
		private bool UpdateLastBills()
		{
			return true;
		}
	}
}
