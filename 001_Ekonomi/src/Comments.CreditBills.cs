/*
 * Manages credit bills for the form: it grants admins full rights, finds or creates an open credit
 * bill for a customer and currency, and links service, agreement and fee posts to a credit bill.
 * Each database method gets a connection from ConnectToDatabase, runs a parameterised lookup, and
 * closes the connection in a finally block before any insert reopens it. On a SqlException a
 * method reports it through SqlExceptionError and returns an empty string, so callers treat "" as
 * failure. New credit bill numbers come from GetLatestValue, which reads the current maximum bill
 * number. The bill ID that CreateCreditBill returns is the kind of value the link methods take as
 * creditBillID.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Drawing.Printing;
using System.DirectoryServices;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class Comments : Form
	{
		/// <summary>
		/// Raises every permission on loggedInUser to the highest level when the user is an admin,
		/// so later rights checks pass for all data groups without per-group admin tests.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			// An admin will always have full rights to data in the system
			bool X = true;
			// Users who are not admins leave this method with their rights unchanged; nothing here
			// lowers a right.
			if (loggedInUser.Admin == X)
			{
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				// Only Customer, Order, Bill, Payment, Document and Offer get a search result cap
				// here (32766 each); the Template, Verification, Company and Ticket groups keep
				// whatever cap they already had.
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

				// The seven feature flags below are plain booleans rather than UserAccess levels,
				// so they are switched on with true.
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
		/// Returns the ID of an open credit bill for the customer and currency, creating one if
		/// none exists, or "" if a database step fails. When an existing bill is found it is
		/// returned as it is, so billDate and finaliseCreditBill only take effect on a newly
		/// created bill.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
			string output = "";
			
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnection = sqlConnection1;
			// One connection object serves all three steps below; each step opens it and its
			// finally block closes it again.
			myConnection = ConnectToDatabase(databaseConnection2);

			// Test for non billed credit bill, for specific customer and currency. If such one exists, use it
			string response = "";
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = myConnection;
				sqlCommand2.CommandType = CommandType.Text;

				string commandText = "";
				// A bill is reused only while it is active, not billed, not accounted and not
				// terminated; the flags are stored and compared as the strings 'True' and 'False'.
				commandText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @currency AND CustomerID = @customerID";
				sqlCommand2.CommandText = string.Format(commandText, Name);
				sqlCommand2.Parameters.AddWithValue("@currency", currency ?? "");
				sqlCommand2.Parameters.AddWithValue("@customerID", customerID ?? "");

				myConnection.Open();
				SqlDataReader sqlReader = sqlCommand2.ExecuteReader();
		
				// Only the first returned row is read, and the query has no ORDER BY, so if
				// several open bills match, the one the server returns first is used.
				if (sqlReader.HasRows)
				{
					sqlReader.Read();

					output = sqlReader["CreditBillID"].ToString();
				}
			}
			// Catch and nottify about any SQL interaction error
			catch (SqlException error)
			{
				// After reporting the error, returning "" stops the method before any new bill is
				// created.
				SqlExceptionError(error);
				response = "";
				return response;
			}
			finally
			{
				// Closing here matters because SqlConnection.Open throws if the connection is
				// already open, and the next step calls Open on this same object.
				myConnection.Close();
			}
			
			// If no such credit bill existed, create one. Otherwise, use existing one
			if(string.IsNullOrEmpty(output))
			{
				DateTime timeNow = DateTime.Now;

				// Get the Credit Bill Number
				string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
				// GetLatestValue returns "" only when its query raised a SqlException; an empty
				// table gives "0", so creation stops only on a database error.
				if (string.IsNullOrEmpty(latestBillNumber))
				{
					return "";
				}
				// The new number is the current maximum plus the increment field. For example,
				// with a maximum of 1041 and an increment of 1 the new number is 1042.
				// Convert.ToInt32 requires the stored maximum to parse as an Int32.
				string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
				
				// The number is raised to the minimum field when it falls below it. For example,
				// with an empty table (maximum "0"), an increment of 1 and a minimum of 5000, the
				// number becomes 5000 rather than 1.
				if(Convert.ToInt32(billNumber) < minimumCreditBillNumber)
				{
					long myMinimumCreditBillNumber = minimumCreditBillNumber;
					billNumber = (myMinimumCreditBillNumber).ToString();
				}

				// Perform the Insertion (eg. Create a credit bill)
				string billName = "";
				string billAddress1 = "";
				string billAddress2 = "";
				string billZipCode = "";
				string billCity = "";
				string billCountry = "";
				
				// Grab customer data
				try
				{
					SqlCommand sqlCommand1 = new SqlCommand();
					sqlCommand1.Connection = myConnection;
					sqlCommand1.CommandType = CommandType.Text;

					string commandText = "";
					// The customer's billing name and address are copied onto the credit bill when
					// it is created, so later changes to the customer do not alter this bill.
					commandText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @customerID";
					sqlCommand1.CommandText = string.Format(commandText, Name);
					sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");

					myConnection.Open();
					SqlDataReader sqlReader = sqlCommand1.ExecuteReader();
			
					// If no customer row matches, the six fields stay empty and the bill is still
					// inserted with a blank name and address.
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
				// Catch and nottify about any SQL interaction error
				catch (SqlException error)
				{
					SqlExceptionError(error);
					response = "";
					return response;
				}
				finally
				{
					myConnection.Close();
				}

				// Create Bill in database
				try
				{
					SqlCommand sqlCommand1 = new SqlCommand();
					sqlCommand1.Connection = myConnection;
					sqlCommand1.CommandType = CommandType.Text;

					string commandText = "";
					// The batch inserts the bill with Accounted, SuspectedLoss, ActualLoss and
					// Terminated set to 'False' and an empty Comment, then selects @@identity so
					// that the new row's ID comes back through the same reader.
					commandText = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
					"'True', " +
					"@billNumber, " +
					"@customerID, " +
					"@billDate, " +
					"@billed, " +
					"@currency, " +
					"'False', " +
					"'', " +
					"@billName, " +
					"@billAddress1, " +
					"@billAddress2, " +
					"@billZipCode, " +
					"@billCity, " +
					"@billCountry, " +
					"'False', " +
					"'False', " +
					"'False', " +
					"@dateCreated, " +
					"@dateModified, " +
					"@userCreated, " +
					"@userModified); select @@identity as IdentityNo1";
					sqlCommand1.CommandText = string.Format(commandText, Name);
					sqlCommand1.Parameters.AddWithValue("@billNumber", billNumber);
					sqlCommand1.Parameters.AddWithValue("@customerID", customerID ?? "");
					sqlCommand1.Parameters.AddWithValue("@billDate", ConvertToSqlDate(billDate));
					// bool.ToString gives "True" or "False", which matches the string flags the
					// lookup query compares against. A bill created with true is therefore already
					// billed and will not be reused by later calls.
					sqlCommand1.Parameters.AddWithValue("@billed", finaliseCreditBill.ToString());
					sqlCommand1.Parameters.AddWithValue("@currency", currency ?? "");
					sqlCommand1.Parameters.AddWithValue("@billName", billName);
					sqlCommand1.Parameters.AddWithValue("@billAddress1", billAddress1);
					sqlCommand1.Parameters.AddWithValue("@billAddress2", billAddress2);
					sqlCommand1.Parameters.AddWithValue("@billZipCode", billZipCode);
					sqlCommand1.Parameters.AddWithValue("@billCity", billCity);
					sqlCommand1.Parameters.AddWithValue("@billCountry", billCountry);
					sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
					sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

					myConnection.Open();
					SqlDataReader sqlReader = sqlCommand1.ExecuteReader();
					// The INSERT produces no result set, so the reader's first result set is the
					// identity SELECT; if no row came back, output stays "" and that value is
					// logged and returned.
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						output = sqlReader["IdentityNo1"].ToString();
					}
				}
				// Catch and nottify about any SQL interaction error
				catch (SqlException error)
				{
					SqlExceptionError(error);
					response = "";
					return response;
				}
				finally
				{
					myConnection.Close();
				}

				// The insert is logged only when a new bill was created, not when an existing open
				// bill was reused.
				InsertLogEntry(SqlTransactionType.Insert, "CreditBill", output);
			}

			return output;
        }

		/// <summary>
		/// Same as the full overload, but the new bill is left unbilled so later calls can reuse
		/// it.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate)
		{
			return CreateCreditBill(customerID, currency, billDate, false);
		}

		/// <summary>
		/// Uses the current local time as the bill date and leaves the bill unbilled.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency)
		{
			return CreateCreditBill(customerID, currency, DateTime.Now, false);
		}

		/// <summary>
		/// Returns the ID of the link between a service post and a credit bill, creating the link
		/// if none exists, or "" on a database error. The existence check does not use
		/// creditBillID. If the service post is already linked to any active, non-terminated credit
		/// bill, that link's ID is returned and no link to creditBillID is made.
		/// </summary>
		private string CreateCreditServicePost(string creditBillID, string servicePostID)
		{
			string response = "";

			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnection = sqlConnection1;

			myConnection = ConnectToDatabase(databaseConnection2);

			// Test for already existing bill service post link, and only allow for one such link in non-terminated and non-deleted and non-read-only
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = myConnection;
				sqlCommand2.CommandType = CommandType.Text;

				string commandText = "";
				// The join to CreditBill ignores links whose bill is inactive or terminated, so a
				// service post whose bill was terminated can be linked again.
				commandText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				sqlCommand2.CommandText = string.Format(commandText, Name);
				sqlCommand2.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");

				myConnection.Open();
				SqlDataReader sqlReader = sqlCommand2.ExecuteReader();
		
				if (sqlReader.HasRows)
				{
					sqlReader.Read();

					response = sqlReader["CreditServicePostID"].ToString();
				}
			}
			// Catch and nottify about any SQL interaction error
			catch (SqlException error)
			{
				SqlExceptionError(error);
				// Returning here skips both the insert and the log entry.
				return "";
			}
			finally
			{
				myConnection.Close();
			}

			// If no such link existed, create one. Otherwise, use existing one
			if(string.IsNullOrEmpty(response))
			{
				// New Credit Bill Service Post
				DateTime timeNow = DateTime.Now;

				try
				{
					SqlCommand sqlCommand1 = new SqlCommand();
					sqlCommand1.Connection = myConnection;
					sqlCommand1.CommandType = CommandType.Text;

					string commandText = "";
					// The link is stored as active and not terminated, and the trailing @@identity
					// select returns its new ID.
					commandText = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
					"'True', " +
					"@creditBillID, " +
					"@servicePostID, " +
					"'False', " +
					"@dateCreated, " +
					"@dateModified, " +
					"@userCreated, " +
					"@userModified); select @@identity as IdentityNo2";
					sqlCommand1.CommandText = string.Format(commandText, Name);
					sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
					sqlCommand1.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
					sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
					sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

					myConnection.Open();
					SqlDataReader sqlReader = sqlCommand1.ExecuteReader();
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						response = sqlReader["IdentityNo2"].ToString();
					}
				}
				// Catch and nottify about any SQL interaction error
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return "";
				}
				finally
				{
					myConnection.Close();
				}

				// The new link is logged as an update of the parent credit bill, keyed by
				// creditBillID, rather than as an insert into CreditServicePost.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}

			return response;

		}
		
		/// <summary>
		/// Works like CreateCreditServicePost but for agreement posts: it returns the existing
		/// link's ID if the agreement post is already linked to any active, non-terminated credit
		/// bill, otherwise it inserts a link to creditBillID. It returns "" on a database error.
		/// </summary>
		private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
		{
			string response = "";

			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnection = sqlConnection1;

			myConnection = ConnectToDatabase(databaseConnection2);

			// Test for already existing bill agreement post link, and only allow for one such link in non-terminated and non-deleted and non-read-only
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = myConnection;
				sqlCommand2.CommandType = CommandType.Text;

				string commandText = "";
				// As with service posts, the check matches the agreement post against any live
				// credit bill, not only creditBillID.
				commandText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				sqlCommand2.CommandText = string.Format(commandText, Name);
				sqlCommand2.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");

				myConnection.Open();
				SqlDataReader sqlReader = sqlCommand2.ExecuteReader();
		
				if (sqlReader.HasRows)
				{
					sqlReader.Read();

					response = sqlReader["CreditAgreementPostID"].ToString();
				}
			}
			// Catch and nottify about any SQL interaction error
			catch (SqlException error)
			{
				SqlExceptionError(error);
				return "";
			}
			finally
			{
				myConnection.Close();
			}

			// If no such link existed, create one. Otherwise, use existing one
			if(string.IsNullOrEmpty(response))
			{
				// New Credit Bill Agreement Post
				DateTime timeNow = DateTime.Now;

				try
				{
					SqlCommand sqlCommand1 = new SqlCommand();
					sqlCommand1.Connection = myConnection;
					sqlCommand1.CommandType = CommandType.Text;

					string commandText = "";
					commandText = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
					"'True', " +
					"@creditBillID, " +
					"@agreementPostID, " +
					"'False', " +
					"@dateCreated, " +
					"@dateModified, " +
					"@userCreated, " +
					"@userModified); select @@identity as IdentityNo3";
					sqlCommand1.CommandText = string.Format(commandText, Name);
					sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
					sqlCommand1.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
					sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
					sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

					myConnection.Open();
					SqlDataReader sqlReader = sqlCommand1.ExecuteReader();
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						response = sqlReader["IdentityNo3"].ToString();
					}
				}
				// Catch and nottify about any SQL interaction error
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return "";
				}
				finally
				{
					myConnection.Close();
				}

				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}

			return response;

		}
		
		/// <summary>
		/// Works like CreateCreditServicePost but for fee posts: it reuses any live link of the fee
		/// post, otherwise it inserts one to creditBillID and logs an update of that credit bill.
		/// It returns "" on a database error.
		/// </summary>
		private string CreateCreditFeePost(string creditBillID, string feePostID)
		{
			string response = "";

			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnection = sqlConnection1;

			myConnection = ConnectToDatabase(databaseConnection2);

			// Test for already existing bill fee post link, and only allow for one such link in non-terminated and non-deleted and non-read-only
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = myConnection;
				sqlCommand2.CommandType = CommandType.Text;

				string commandText = "";
				// A fee post counts as already linked only through an active link whose credit
				// bill is active and not terminated.
				commandText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				sqlCommand2.CommandText = string.Format(commandText, Name);
				sqlCommand2.Parameters.AddWithValue("@feePostID", feePostID ?? "");

				myConnection.Open();
				SqlDataReader sqlReader = sqlCommand2.ExecuteReader();
		
				if (sqlReader.HasRows)
				{
					sqlReader.Read();

					response = sqlReader["CreditFeePostID"].ToString();
				}
			}
			// Catch and nottify about any SQL interaction error
			catch (SqlException error)
			{
				SqlExceptionError(error);
				return "";
			}
			finally
			{
				myConnection.Close();
			}

			// If no such link existed, create one. Otherwise, use existing one
			if(string.IsNullOrEmpty(response))
			{
				// New Credit Bill Fee Post
				DateTime timeNow = DateTime.Now;

				try
				{
					SqlCommand sqlCommand1 = new SqlCommand();
					sqlCommand1.Connection = myConnection;
					sqlCommand1.CommandType = CommandType.Text;

					string commandText = "";
					commandText = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
					"'True', " +
					"@creditBillID, " +
					"@feePostID, " +
					"'False', " +
					"@dateCreated, " +
					"@dateModified, " +
					"@userCreated, " +
					"@userModified); select @@identity as IdentityNo4";
					sqlCommand1.CommandText = string.Format(commandText, Name);
					sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
					sqlCommand1.Parameters.AddWithValue("@feePostID", feePostID ?? "");
					sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(timeNow));
					sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
					sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

					myConnection.Open();
					SqlDataReader sqlReader = sqlCommand1.ExecuteReader();
					if (sqlReader.HasRows)
					{
						sqlReader.Read();
						response = sqlReader["IdentityNo4"].ToString();
					}
				}
				// Catch and nottify about any SQL interaction error
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return "";
				}
				finally
				{
					myConnection.Close();
				}

				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}

			return response;

		}

		/// <summary>
		/// Reads the column value from the row whose ID column equals IDENT_CURRENT(table), that is
		/// the last identity value generated for the table. It returns "0" when that row is missing
		/// or filtered out, and "" on a database error.
		/// </summary>
		private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			string searchActive = "";
			
			if(searchOnlyActive == true)
			{
				// The leading space keeps the filter separate from the statement text it is
				// appended to.
				searchActive = " AND Active = 'True'";
			}
			
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnection = sqlConnection1;
			myConnection = ConnectToDatabase(databaseConnection2);

			string response = "";

			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = myConnection;
				sqlCommand2.CommandType = CommandType.Text;

				string commandText = "";
				// Table, column and ID are written into the statement text as identifiers, so
				// callers pass names, not values.
				commandText = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + searchActive;
				sqlCommand2.CommandText = string.Format(commandText, Name);

				myConnection.Open();
				SqlDataReader sqlReader = sqlCommand2.ExecuteReader();
		
				if (sqlReader.HasRows)
				{
					// Each row read overwrites response, so if several rows matched, the last one
					// read wins.
					while (sqlReader.Read())
					{
						response = sqlReader[""+column+""].ToString();
					}
				}
				else
				{
					// No row can mean the identity row was deleted, or that it is inactive when
					// only active rows are searched; either way the caller gets "0".
					response = "0";
				}
			}
			// Catch and nottify about any SQL interaction error
			catch (SqlException error)
			{
				SqlExceptionError(error);
				return "";
			}
			finally
			{
				myConnection.Close();
			}
		
			if(string.IsNullOrEmpty(response))
			{
				response = "0";
			}

			return response;
		}

		/// <summary>
		/// Returns the largest value of the column in the table as a string, optionally only over
		/// active rows. It returns "0" for an empty table or a null maximum, and "" only after a
		/// SqlException.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			string searchActive = "";
			
			if(searchOnlyActive == true)
			{
				// The leading space is needed because the table name is concatenated directly in
				// front of this clause.
				searchActive = " WHERE Active = 'True'";
			}
			
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnection = sqlConnection1;
			myConnection = ConnectToDatabase(databaseConnection2);

			string response = "";

			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = myConnection;
				sqlCommand2.CommandType = CommandType.Text;

				string commandText = "";
				// An aggregate without GROUP BY always returns one row, so on an empty table MAX
				// yields NULL, which reads back as DBNull and converts to "".
				commandText = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + searchActive;
				sqlCommand2.CommandText = string.Format(commandText, Name);

				myConnection.Open();
				SqlDataReader sqlReader = sqlCommand2.ExecuteReader();
		
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					response = sqlReader["MaxValue"].ToString();
				}
				else
				{
					response = "";
				}
			}
			// Catch and nottify about any SQL interaction error
			catch (SqlException error)
			{
				SqlExceptionError(error);
				return "";
			}
			finally
			{
				myConnection.Close();
			}
		
			// This turns the NULL maximum of an empty table into "0", so callers such as
			// CreateCreditBill can add the increment to it. For example, "" becomes "0", which
			// plus an increment of 1 gives 1.
			if(string.IsNullOrEmpty(response))
			{
				response = "0";
			}

			return response;
		}

		private bool UpdateLastBills()
        {
			return true;
        }
	}
}
