/*
 * Creates credit bills and attaches service, agreement and fee posts to them in SQL Server, and
 * gives admin users full rights. Each of the four create methods first looks for an existing open
 * row and returns its ID if one is found. Only when none is found does it insert a new row, read
 * the new ID back with @@identity, and write a log entry through InsertLogEntry. Every query opens
 * the connection returned by ConnectToDatabase(databaseConnection2), runs, and closes it in a
 * finally block, so the same connection object is reopened for each step. A SqlException goes to
 * SqlExceptionError and the method returns an empty string, which callers can test with
 * IsNullOrEmpty.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.Mail;
using Microsoft.Win32;
using System.IO.Compression;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Data.SqlTypes;
using System.Management;

using System.Web.UI.DataVisualization.Charting;

using BarcodeLib;

using ZXing;
using ZXing.Common;
using ZXing.Aztec;





namespace Ekonomi
{
	public partial class Company : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raises the rights of loggedInUser in place. For an admin, each access level listed below
		/// is set to UserAccess.Full, the search caps are set and the feature flags are switched
		/// on. For any other user the method changes nothing.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			bool yesBool = true;
			if(loggedInUser.Admin == yesBool)
			{
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				// Only Customer, Order, Bill, Payment, Document and Offer get a search-result cap
				// here. The Template, Verification, Company and Ticket areas have no cap set by
				// this method.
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
				
				// These features are plain booleans rather than UserAccess levels, so they are
				// switched on with true.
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
		/// Returns the ID of an open credit bill for this customer and currency, creating one if
		/// none exists. Open means Active, not Billed, not Accounted and not Terminated. billDate
		/// and finaliseCreditBill only affect a newly created bill; when an existing bill is reused
		/// they are ignored. Returns an empty string after any SqlException.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
		{
			string returnCreditBillID = "";
			SqlConnection myConnection = new SqlConnection();     	 
			myConnection = ConnectToDatabase(databaseConnection2);
	
			SqlDataReader sqlReader;
			string str;
      
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				str = string.Empty;
        			
				//Check if there is a bill that we can add to, if not create a new one, if there is use the existing one
				str = "SELECT CreditBillID " +
					  "FROM CreditBill " +
					  "WHERE Active = 'True' " +
					  "AND Billed = 'False' " +
					  "AND Accounted = 'False' " +
					  "AND Terminated = 'False'  " +
					  "AND Currency = @Currency " +
					  "AND CustomerID = @CustomerID";
				
				// The query text has no {0} placeholder, so String.Format returns it unchanged and
				// the values travel in the parameters. The same holds for every String.Format call
				// in this file.
				myCommand.CommandText = String.Format(str, Name);
				// A null argument is sent as an empty string so AddWithValue always gets a value;
				// it then matches only rows whose column is empty.
				myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				myConnection.Open();
				sqlReader = myCommand.ExecuteReader();
					
				// If several open bills match, only the first row the server returns is reused;
				// there is no ORDER BY, so the order does not fix which one.
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					returnCreditBillID = sqlReader["CreditBillID"].ToString();
				}
					
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				// On a database error no new bill is created, so a failed lookup cannot lead to a
				// duplicate open bill.
				return "";	
			}
			finally 
			{
				myConnection.Close();
			}
           		
			//NEW BILL
			if (String.IsNullOrEmpty(returnCreditBillID))
			{
				// One timestamp is used for both DateCreated and DateModified of the new row.
				DateTime now = DateTime.Now;
				
				//Find latest Bill NUMBER in CreditBill return it as BillNumber
				string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
				// GetLatestValue returns an empty string only after a SqlException and returns "0"
				// for an empty table. An empty result therefore means the lookup failed, and no
				// bill is created.
				if (string.IsNullOrEmpty(latestBillNumber))
				{
					return "";
				}
				// Example: if the highest BillNumber is 1041 and increamentCreditBillNumber is 1,
				// billNumber becomes "1042". Convert.ToInt32 throws if the stored maximum is not a
				// valid int, and this method catches only SqlException.
				string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber)+ increamentCreditBillNumber);
				
				//Keep the bill numbering at or above the configured minimum
				if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
				{
					// Example: with minimumCreditBillNumber at 50000, a computed 1042 is replaced
					// by "50000", while 50001 is kept. The value is turned into text because
					// BillNumber is passed as a string parameter.
					long L50000 = minimumCreditBillNumber;
					billNumber = L50000.ToString();
				}

				//Set string variables related to the Permanent Customer			
				string str2 = "";
				// All six address fields start as an empty string, so the insert has values even
				// when no customer row is found.
				string billAddress1, billAddress2, billZipCode, billCity, billCountry;
				string billName =
				billAddress1 =
				billAddress2 =
				billZipCode =
				billCity =
				billCountry = str2;

				//From the Permanent Customer get the relevant values and store them into memory
				try
				{
					SqlCommand myCommand2 = new SqlCommand();
					myCommand2.Connection = myConnection;
					myCommand2.CommandType = CommandType.Text;           
					string str3 = "";
					
					str3 = 
					"SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry " +
  					"FROM Customer " +
  					"Where CustomerID = @CustomerID";
					
					myCommand2.CommandText = String.Format(str3, Name);
					myCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					// The same connection object is opened again; this works because the finally
					// block above has already closed it.
					myConnection.Open();
					sqlReader = myCommand2.ExecuteReader();
					
					// With no matching customer the fields keep their empty values, and the bill
					// is created without an address.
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
				catch (SqlException SQLexc)
				{
					SqlExceptionError(SQLexc);
					// If the customer cannot be read, creation stops and no half-filled bill is
					// inserted.
					return "";	
				}
				finally
				{
					myConnection.Close();
				}
				
				//CREATE A NEW BILL
				try
				{				
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;           

					//Create the bill itself
					string str0 =
					"INSERT INTO [CreditBill] (" +
					"[Active]," +
					"[BillNumber]," +
					"[CustomerID]," +
					"[BillDate]," +
					"[Billed]," +
					"[Currency]," +
					"[Accounted]," +
					"[Comment]," +
					"[BillName]," +
					"[BillAddress1]," +
					"[BillAddress2]," +
					"[BillZipCode]," +
					"[BillCity]," +
					"[BillCountry]," +
					"[SuspectedLoss]," +
					"[ActualLoss]," +
					"[Terminated]," +
					"[DateCreated]," +
					"[DateModified]," +
					"[UserCreated]," +
					"[UserModified]" +
					") " +
					"VALUES(" +
					"'" + "True" + "', " +
					"@BillNumber, " +
					"@CustomerID, " +
					"@BillDate, " +
					"@Billed, " +
					"@Currency, " +
					"'" + "False" + "', " +
					"'" + "" + "', " +
					"@BillName, " +
					"@BillAddress1, " +
					"@BillAddress2, " +
					"@BillZipCode, " +
					"@BillCity, " +
					"@BillCountry, " +
					"'" + "False" + "', " +
					"'" + "False" + "', " +
					"'" + "False" + "', " +
					"@DateCreated, " +
					"@DateModified, " +
					"@UserCreated, " +
					"@UserModified" +
					"); select @@identity as IdentityNo1";
					
					// Active is the literal 'True'. Accounted, SuspectedLoss, ActualLoss and
					// Terminated are the literal 'False', and Comment is empty. The trailing
					// select returns @@identity, the last identity value generated in the session,
					// as IdentityNo1.
					myCommand.CommandText = String.Format(str0, Name);
					myCommand.Parameters.AddWithValue("@BillNumber", billNumber);
					myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					// The bill date goes through ConvertToSqlDate, while the audit timestamps
					// below go through ConvertToSqlDateTime.
					myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate));
					// Billed is stored as the text "True" or "False", matching the string
					// comparisons in the lookup above. A bill created with finaliseCreditBill set
					// to true is therefore never found again as an open bill.
					myCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
					myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
					myCommand.Parameters.AddWithValue("@BillName", billName);
					myCommand.Parameters.AddWithValue("@BillAddress1", billAddress1);
					myCommand.Parameters.AddWithValue("@BillAddress2", billAddress2);
					myCommand.Parameters.AddWithValue("@BillZipCode", billZipCode);
					myCommand.Parameters.AddWithValue("@BillCity", billCity);
					myCommand.Parameters.AddWithValue("@BillCountry", billCountry);
					myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					myConnection.Open();
					sqlReader = myCommand.ExecuteReader();
					// If the batch returns no row, the ID stays empty, yet the log entry below is
					// still written with that empty ID.
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						returnCreditBillID = sqlReader["IdentityNo1"].ToString();
					}
				}
				catch (SqlException SQLexc)
				{
					SqlExceptionError(SQLexc);
					return "";			
				}
				finally
				{
					myConnection.Close();
				}

				// Only a newly created bill is logged, as an Insert; reusing an existing bill
				// writes no log entry.
				InsertLogEntry(SqlTransactionType.Insert, "CreditBill", returnCreditBillID);
			}
			return returnCreditBillID;
		}
		
		
		/// <summary>
		/// Same as the full overload, with finaliseCreditBill set to false so the bill stays open
		/// for more posts.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate)
		{
			return CreateCreditBill(customerID, currency, billDate, false);
		}
		
		
		/// <summary>
		/// Uses DateTime.Now, including the time of day, as the bill date; how much of it is stored
		/// depends on ConvertToSqlDate.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency)
		{
			DateTime today = DateTime.Now;
			// Get the system date as default value.
			return CreateCreditBill(customerID, currency, today, false);
		}
		
		
		/// <summary>
		/// Links a service post to a credit bill and returns the ID of the link row. If a link for
		/// this service post already exists, its ID is returned and nothing is inserted. Returns an
		/// empty string after any SqlException.
		/// </summary>
		private string CreateCreditServicePost(string creditBillID, string servicePostID)
		{
			//Create a creditServicePost from a servicePostID on a creditBillID
			string returnCreditServicePostID = "";
			SqlConnection myConnection = new SqlConnection();     				
			myConnection = ConnectToDatabase(databaseConnection2);
			SqlDataReader sqlReader;
			
			//See if we already have an exact match in CreditServicePost
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;          
				string str = "";

				// The lookup is not limited to creditBillID. A live CreditServicePost for this
				// ServicePostID on any active, non-terminated credit bill counts as a match. This
				// method therefore never adds the same service post to a second open credit bill;
				// it returns the existing link instead.
				str = 
		"SELECT CreditServicePost.CreditServicePostID " +
  		"FROM CreditServicePost, CreditBill " +
  		"WHERE CreditServicePost.Active = 'True' " +
  		"AND CreditServicePost.ServicePostID = @ServicePostID " +
		"AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
  		"AND CreditBill.Active = 'True' " +
  		"AND CreditBill.Terminated = 'False'";      

				myCommand.CommandText = String.Format(str, Name);
				myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
				myConnection.Open();
				sqlReader = myCommand.ExecuteReader();
					
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					returnCreditServicePostID = sqlReader["CreditServicePostID"].ToString();
				}
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return "";	
			}
			finally
			{
				myConnection.Close();
			}
			// The insert runs only when no live link was found above.
			if (String.IsNullOrEmpty(returnCreditServicePostID))
			{
				DateTime now = DateTime.Now;				
				
				try
				{								
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;           
					string str = "";
					
					str = 
					"INSERT INTO [CreditServicePost] (" +
					"[Active]," +
					"[CreditBillID]," +
					"[ServicePostID]," +
					"[Terminated]," +
					"[DateCreated]," +
					"[DateModified]," +
					"[UserCreated]," +
					"[UserModified]" +
					") " +
					"VALUES(" +
					"'" + "True" + "', " +
					"@CreditBillID, " +
					"@ServicePostID, " +
					"'" + "False" + "', " +
					"@DateCreated, " +
					"@DateModified, " +
					"@UserCreated, " +
					"@UserModified" +
					"); select @@identity as IdentityNo2";
					
					myCommand.CommandText = String.Format(str, Name);
					myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
					myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					myConnection.Open();
					// The batch returns the new CreditServicePostID as IdentityNo2 through
					// @@identity.
					sqlReader = myCommand.ExecuteReader();
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						returnCreditServicePostID = sqlReader["IdentityNo2"].ToString();
					}
				}
				catch (SqlException SQLexc)
				{
					SqlExceptionError(SQLexc);
					return "";			
				}
				finally 
				{
					myConnection.Close();
				}
				// The log records an Update on the parent CreditBill under creditBillID, not an
				// Insert on CreditServicePost.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);			
			}
			return returnCreditServicePostID;
		}


		/// <summary>
		/// Works like CreateCreditServicePost but for agreement posts. It returns an existing link
		/// for agreementPostID, or else inserts a CreditAgreementPost and returns its new ID, with
		/// an empty string after a SqlException.
		/// </summary>
		private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
		{
			string returnCreditAgreementPostID = "";
			SqlConnection myConnection = new SqlConnection();     				
			myConnection = ConnectToDatabase(databaseConnection2);
			SqlDataReader sqlReader;
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;          
				string str = "";

				// As with service posts, a match on any active, non-terminated credit bill is
				// returned, not only a match on creditBillID.
				str = 
		"SELECT CreditAgreementPost.CreditAgreementPostID " +
  		"FROM CreditAgreementPost, CreditBill " +
  		"WHERE CreditAgreementPost.Active = 'True' " +
  		"AND CreditAgreementPost.AgreementPostID = @AgreementPostID " +
		"AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
  		"AND CreditBill.Active = 'True' " +
  		"AND CreditBill.Terminated = 'False'";      

				myCommand.CommandText = String.Format(str, Name);
				myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
				myConnection.Open();
				sqlReader = myCommand.ExecuteReader();
					
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					returnCreditAgreementPostID = sqlReader["CreditAgreementPostID"].ToString();
				}
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return "";	
			}
			finally 
			{
				myConnection.Close();
			}
			if (String.IsNullOrEmpty(returnCreditAgreementPostID))
			{
				DateTime now = DateTime.Now;				
				
				try
				{								
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;           
					string str = "";
					
					str = 
					"INSERT INTO [CreditAgreementPost] (" +
					"[Active]," +
					"[CreditBillID]," +
					"[AgreementPostID]," +
					"[Terminated]," +
					"[DateCreated]," +
					"[DateModified]," +
					"[UserCreated]," +
					"[UserModified]" +
					") " +
					"VALUES(" +
					"'" + "True" + "', " +
					"@CreditBillID, " +
					"@AgreementPostID, " +
					"'" + "False" + "', " +
					"@DateCreated, " +
					"@DateModified, " +
					"@UserCreated, " +
					"@UserModified" +
					"); select @@identity as IdentityNo3";
					
					myCommand.CommandText = String.Format(str, Name);
					myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
					myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					myConnection.Open();
					sqlReader = myCommand.ExecuteReader();
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						// The new ID comes back under the alias IdentityNo3.
						returnCreditAgreementPostID = sqlReader["IdentityNo3"].ToString();
					}
				}
				catch (SqlException SQLexc)
				{
					SqlExceptionError(SQLexc);
					return "";			
				}
				finally 
				{
					myConnection.Close();
				}
				// As for service posts, the change is logged as an Update of the parent
				// CreditBill.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);					
			}
			return returnCreditAgreementPostID;
		}	
		
		
		/// <summary>
		/// Works like CreateCreditServicePost but for fee posts. It returns an existing
		/// CreditFeePost for feePostID, or else inserts one on creditBillID and returns its new ID.
		/// </summary>
		private string CreateCreditFeePost(string creditBillID, string feePostID)
		{
			string returnCreditFeePostID = "";
			SqlConnection myConnection = new SqlConnection();     				
			myConnection = ConnectToDatabase(databaseConnection2);
			SqlDataReader sqlReader;
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;          
				string str = "";

				// The match is on FeePostID across all active, non-terminated credit bills, so an
				// existing link to another open bill is returned unchanged.
				str = "SELECT CreditFeePost.CreditFeePostID " +
  					"FROM CreditFeePost, CreditBill " +
  					"WHERE CreditFeePost.Active = 'True' " +
  					"AND CreditFeePost.FeePostID = @FeePostID " +
					"AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
  					"AND CreditBill.Active = 'True' " +
  					"AND CreditBill.Terminated = 'False'";      

				myCommand.CommandText = String.Format(str, Name);
				myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
				myConnection.Open();
				sqlReader = myCommand.ExecuteReader();
					
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					returnCreditFeePostID = sqlReader["CreditFeePostID"].ToString();
				}
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return "";	
			}
			finally 
			{
				myConnection.Close();
			}
			if (String.IsNullOrEmpty(returnCreditFeePostID))
			{
				DateTime now = DateTime.Now;				
				
				try
				{								
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;           
					string str = "";
					
					str = 
					"INSERT INTO [CreditFeePost] (" +
					"[Active]," +
					"[CreditBillID]," +
					"[FeePostID]," +
					"[Terminated]," +
					"[DateCreated]," +
					"[DateModified]," +
					"[UserCreated]," +
					"[UserModified]" +
					") " +
					"VALUES(" +
					"'" + "True" + "', " +
					"@CreditBillID, " +
					"@FeePostID, " +
					"'" + "False" + "', " +
					"@DateCreated, " +
					"@DateModified, " +
					"@UserCreated, " +
					"@UserModified" +
					"); select @@identity as IdentityNo4";
					
					myCommand.CommandText = String.Format(str, Name);
					myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
					myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
					myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					myConnection.Open();
					sqlReader = myCommand.ExecuteReader();
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						returnCreditFeePostID = sqlReader["IdentityNo4"].ToString();
					}
				}
				catch (SqlException SQLexc)
				{
					SqlExceptionError(SQLexc);
					return "";			
				}
				finally 
				{
					myConnection.Close();
				}
				// The change is logged as an Update of the parent CreditBill, as in the other post
				// methods.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);					
			}
			return returnCreditFeePostID;
		}
		
		/// <summary>
		/// Reads the column from the row whose ID column equals IDENT_CURRENT(table), the last
		/// identity value generated for that table. table, column and ID are pasted into the SQL
		/// text, so they must be plain identifiers. It returns "0" when no row matches or the value
		/// is empty, and an empty string after a SqlException.
		/// </summary>
		private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			const bool yesBool = true;
			string wstyka = "";

			if (searchOnlyActive == yesBool)
			{
				// wstyka is appended after the identity test, so it starts with AND.
				wstyka = " AND Active = 'True'";
			}
			
			SqlConnection myConnection = new SqlConnection();     				
			myConnection = ConnectToDatabase(databaseConnection2);
			String result = "";
			SqlDataReader sqlReader;
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;           
				string sql = "";

				sql = 
				"SELECT  " +
				column +
				" " +
				"FROM " +  
				table +
				"  WHERE " +
  				ID +
				" = IDENT_CURRENT('" +
  				table +
				"') " + 
				wstyka;                  
          
				myCommand.CommandText = String.Format(sql, Name);
				myConnection.Open();
				
				sqlReader = myCommand.ExecuteReader();
				if (sqlReader.HasRows)
				{
					// If several rows match, the loop keeps the value of the last one read.
					while (sqlReader.Read())
					{ 
						result = sqlReader[column].ToString();
					}
				}
				else
				{
					// No row happens when the most recent row has been deleted, or when it is
					// inactive and searchOnlyActive is true.
					result = "0";
				}								
				
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				return "";							
			}
			finally 
			{
				myConnection.Close();
			}
			if(String.IsNullOrEmpty(result))
			{
				result = "0";
			}
			return result;
		}

		
		/// <summary>
		/// Returns the largest value of column in table as text, counting only Active rows when
		/// searchOnlyActive is true. Example: BillNumber values 1040 and 1041 give "1041". An empty
		/// table gives "0", and a SqlException gives an empty string, so callers can tell the two
		/// apart. ID is not used in the query.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			const bool yesBool = true;
			string wstyka = "";

			if (searchOnlyActive == yesBool)
			{
				// Here wstyka is the only filter, so it begins with WHERE.
				wstyka = " WHERE Active = 'True'";
			}
			
			SqlConnection myConnection = new SqlConnection();     				
			myConnection = ConnectToDatabase(databaseConnection2);
			String result = "";
			SqlDataReader sqlReader;
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;           
				string sql = "";

				sql = 
				"SELECT  MAX (" +
				 column +
				 ") as MaxValue " +
				 "FROM " +
				 table +
				 wstyka;          
          
				myCommand.CommandText = String.Format(sql, Name);
				myConnection.Open();
				sqlReader = myCommand.ExecuteReader();
				// An aggregate without GROUP BY always returns one row. On an empty table MAX is
				// NULL, whose ToString is empty, and the check further down turns that into "0".
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					result = sqlReader["MaxValue"].ToString();
				}
				else
				{
					result = "";
				}
			}
			catch (SqlException SQLexc)
			{
				SqlExceptionError(SQLexc);
				// The empty string here differs from the "0" returned for an empty table;
				// CreateCreditBill relies on that difference.
				return "";							
			}
			finally 
			{
				myConnection.Close();
			}
			if(String.IsNullOrEmpty(result))
			{
				result = "0";
			}
			return result;
		}
		
		
		/// <summary>
		/// Returns true and does no database work.
		/// </summary>
		private bool UpdateLastBills()
		{
			return true;
		}		
	}
}
