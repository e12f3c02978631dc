/*
 * Finds or creates credit bills for a customer and currency, links service, agreement and fee
 * posts to them, and works out the next credit bill number from the table's current maximum. Each
 * database method gets one SqlConnection from ConnectToDatabase(databaseConnection2) and opens and
 * closes it once per query, so one object serves a select followed by an insert. Every create
 * method first looks for a live matching row and returns its id, inserts only when none is found,
 * and then writes a log entry through InsertLogEntry. On a SqlException the error goes to
 * SqlExceptionError and the method returns "", so callers must treat an empty string as failure.
 * EnsureFullRightsForAdmin raises the permissions held in loggedInUser when that user is an admin.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class BillSearch : Form
	{
		/// <summary>
		/// When the logged-in user's Admin flag is true, sets every area's read, save-new,
		/// save-changes and delete right to Full, sets each search-result cap to 32766, and turns
		/// on every feature flag. A non-admin user is left exactly as loaded, so this method only
		/// ever widens rights.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			bool value = true;
			BillSearch.Users2 users = this.loggedInUser;
			if (users.Admin == value)
			{
				users.CustomerRead = BillSearch.UserAccess.Full;
				this.loggedInUser.CustomerSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.CustomerSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.CustomerDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.CustomerMaxSearchResults = 32766;
				this.loggedInUser.TemplateRead = BillSearch.UserAccess.Full;
				this.loggedInUser.TemplateSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.TemplateSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.TemplateDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.OrderRead = BillSearch.UserAccess.Full;
				this.loggedInUser.OrderSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.OrderSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.OrderDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.OrderMaxSearchResults = 32766;
				this.loggedInUser.BillRead = BillSearch.UserAccess.Full;
				this.loggedInUser.BillSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.BillSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.BillDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.BillMaxSearchResults = 32766;
				this.loggedInUser.PaymentRead = BillSearch.UserAccess.Full;
				this.loggedInUser.PaymentSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.PaymentSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.PaymentDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.PaymentMaxSearchResults = 32766;
				this.loggedInUser.VerificationRead = BillSearch.UserAccess.Full;
				this.loggedInUser.VerificationSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.VerificationSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.VerificationDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.CompanyRead = BillSearch.UserAccess.Full;
				this.loggedInUser.CompanySaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.CompanySaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.CompanyDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.TicketRead = BillSearch.UserAccess.Full;
				this.loggedInUser.TicketSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.TicketSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.TicketDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.DocumentRead = BillSearch.UserAccess.Full;
				this.loggedInUser.DocumentSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.DocumentSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.DocumentDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.DocumentMaxSearchResults = 32766;
				this.loggedInUser.OfferRead = BillSearch.UserAccess.Full;
				this.loggedInUser.OfferSaveNew = BillSearch.UserAccess.Full;
				this.loggedInUser.OfferSaveChanges = BillSearch.UserAccess.Full;
				this.loggedInUser.OfferDelete = BillSearch.UserAccess.Full;
				this.loggedInUser.OfferMaxSearchResults = 32766;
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
		/// Returns the id of the open credit bill for this customer and currency, creating one if
		/// none exists. Open means Active 'True' and Billed, Accounted and Terminated all 'False'.
		/// When an open bill already exists it is returned as it is, so billDate and
		/// finaliseCreditBill only affect newly inserted bills. Returns "" on any database error.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
		{
			string result = "";
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
				// The SQL has no {0} placeholder, so Format returns it unchanged; adding a literal
				// brace to the SQL text would make Format throw FormatException.
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				// A null currency or customer id is sent as an empty string.
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// If several open bills match, only the first row returned is used, and with no
				// ORDER BY the order is not fixed.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["CreditBillID"].ToString();
				}
			}
			catch (SqlException exp)
			{
				this.SqlExceptionError(exp);
				return "";
			}
			finally
			{
				// Closing in finally, even after the early return, lets the same connection object
				// be opened again by the queries below.
				connection.Close();
			}
			// Everything from here on runs only when no open credit bill was found.
			if (string.IsNullOrEmpty(result))
			{
				DateTime now = DateTime.Now;
				// Takes MAX(BillNumber) over all credit bills, inactive ones included.
				// GetLatestValue turns an empty table into "0" and returns "" only after a
				// SqlException, so this early return is reached only on a database error.
				string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
				if (string.IsNullOrEmpty(latestBillNumber))
				{
					return "";
				}
				// The stored maximum must parse as an Int32. Example: a maximum of 1005 and an
				// increment of 1 give "1006".
				string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
				// Example: if the minimum is 2000 and the computed number is 1006, the number
				// becomes "2000". A number at or above the minimum is kept.
				bool belowMinimum = Convert.ToInt32(billNumber) < this.minimumCreditBillNumber;
				if (belowMinimum)
				{
					long num = this.minimumCreditBillNumber;
					billNumber = num.ToString();
				}
				// The address fields default to empty strings, so a customer id with no Customer
				// row still produces a bill, just with a blank address.
				string emptyValue = "";
				string billName = emptyValue;
				string billAddress1 = emptyValue;
				string billAddress2 = emptyValue;
				string billZipCode = emptyValue;
				string billCity = emptyValue;
				string billCountry = emptyValue;
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = connection;
					sqlCommand2.CommandType = CommandType.Text;
					string cmdText2 = "";
					// Copies the customer's current billing name and address into the bill, so
					// later edits to the customer do not change this bill.
					cmdText2 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
					sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
					sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					connection.Open();
					SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						sqlDataReader2.Read();
						billName = sqlDataReader2["BillName"].ToString();
						billAddress1 = sqlDataReader2["BillAddress1"].ToString();
						billAddress2 = sqlDataReader2["BillAddress2"].ToString();
						billZipCode = sqlDataReader2["BillZipCode"].ToString();
						billCity = sqlDataReader2["BillCity"].ToString();
						billCountry = sqlDataReader2["BillCountry"].ToString();
					}
				}
				catch (SqlException exp2)
				{
					this.SqlExceptionError(exp2);
					return "";
				}
				finally
				{
					connection.Close();
				}
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = connection;
					sqlCommand3.CommandType = CommandType.Text;
					string cmdText3 = "";
					// Active is fixed to 'True', and Accounted, SuspectedLoss, ActualLoss and
					// Terminated to 'False', with an empty Comment. The trailing select @@identity
					// returns the new id in the same batch under the alias IdentityNo1, which the
					// reader below must match.
					cmdText3 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
					sqlCommand3.CommandText = string.Format(cmdText3, this.Name);
					sqlCommand3.Parameters.AddWithValue("@BillNumber", billNumber);
					sqlCommand3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					sqlCommand3.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate));
					// bool.ToString gives "True" or "False", the same text form the select at the
					// top filters Billed on, so a finalised bill will not be reused as the open
					// one.
					sqlCommand3.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
					sqlCommand3.Parameters.AddWithValue("@Currency", currency ?? "");
					sqlCommand3.Parameters.AddWithValue("@BillName", billName);
					sqlCommand3.Parameters.AddWithValue("@BillAddress1", billAddress1);
					sqlCommand3.Parameters.AddWithValue("@BillAddress2", billAddress2);
					sqlCommand3.Parameters.AddWithValue("@BillZipCode", billZipCode);
					sqlCommand3.Parameters.AddWithValue("@BillCity", billCity);
					sqlCommand3.Parameters.AddWithValue("@BillCountry", billCountry);
					// Created and modified times both use the single local timestamp taken when
					// creation began.
					sqlCommand3.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
					sqlCommand3.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
					sqlCommand3.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand3.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					connection.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						sqlDataReader3.Read();
						result = sqlDataReader3["IdentityNo1"].ToString();
					}
				}
				catch (SqlException exp3)
				{
					this.SqlExceptionError(exp3);
					return "";
				}
				finally
				{
					connection.Close();
				}

				// Logged only after the insert connection is closed. The key logged is the new
				// credit bill id.
				this.InsertLogEntry(BillSearch.SqlTransactionType.Insert, "CreditBill", result);
			}
			return result;
		}
		/// <summary>
		/// Creates an unfinalised bill dated billDate when no open one exists.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency, DateTime billDate)
		{
			return this.CreateCreditBill(customerID, currency, billDate, false);
		}
		/// <summary>
		/// Uses the current local date and time as the bill date and leaves the bill unfinalised.
		/// </summary>
		private string CreateCreditBill(string customerID, string currency)
		{
			DateTime now = DateTime.Now;
			return this.CreateCreditBill(customerID, currency, now, false);
		}
		/// <summary>
		/// Returns the id of the live link between this service post and a credit bill, inserting a
		/// link to creditBillID only if none exists. An active link to any active, non-terminated
		/// credit bill counts, even one other than creditBillID, so a service post ends up on at
		/// most one live credit bill through this method.
		/// </summary>
		private string CreateCreditServicePost(string creditBillID, string servicePostID)
		{
			string result = "";
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				// Implicit join: the link row must be Active and its credit bill Active and not
				// Terminated.
				cmdText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["CreditServicePostID"].ToString();
				}
			}
			catch (SqlException exp)
			{
				this.SqlExceptionError(exp);
				return "";
			}
			finally
			{
				connection.Close();
			}
			if (string.IsNullOrEmpty(result))
			{
				DateTime now = DateTime.Now;
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = connection;
					sqlCommand2.CommandType = CommandType.Text;
					string cmdText2 = "";
					// New links are Active 'True' and Terminated 'False'. The identity comes back
					// under the alias IdentityNo2, which the reader below reads by name.
					cmdText2 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
					sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
					sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					sqlCommand2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
					sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					connection.Open();
					SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						sqlDataReader2.Read();
						result = sqlDataReader2["IdentityNo2"].ToString();
					}
				}
				catch (SqlException exp2)
				{
					this.SqlExceptionError(exp2);
					return "";
				}
				finally
				{
					connection.Close();
				}
				// Logged as an update of the credit bill, keyed on creditBillID rather than on the
				// new link's id.
				this.InsertLogEntry(BillSearch.SqlTransactionType.Update, "CreditBill", creditBillID);
			}
			return result;
		}
		/// <summary>
		/// Same find-or-insert flow as CreateCreditServicePost, for agreement posts: an existing
		/// live link to any active, non-terminated credit bill is returned instead of adding a
		/// second one.
		/// </summary>
		private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
		{
			string result = "";
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["CreditAgreementPostID"].ToString();
				}
			}
			catch (SqlException exp)
			{
				this.SqlExceptionError(exp);
				return "";
			}
			finally
			{
				connection.Close();
			}
			if (string.IsNullOrEmpty(result))
			{
				DateTime now = DateTime.Now;
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = connection;
					sqlCommand2.CommandType = CommandType.Text;
					string cmdText2 = "";
					// Identity alias IdentityNo3 must match the column name read below.
					cmdText2 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
					sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
					sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					sqlCommand2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
					sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					connection.Open();
					SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						sqlDataReader2.Read();
						result = sqlDataReader2["IdentityNo3"].ToString();
					}
				}
				catch (SqlException exp2)
				{
					this.SqlExceptionError(exp2);
					return "";
				}
				finally
				{
					connection.Close();
				}
				// As for service posts, the change is logged against the credit bill id.
				this.InsertLogEntry(BillSearch.SqlTransactionType.Update, "CreditBill", creditBillID);
			}
			return result;
		}
		/// <summary>
		/// Same find-or-insert flow as the other post methods, for fee posts; returns the existing
		/// or new CreditFeePost id, or "" on a database error.
		/// </summary>
		private string CreateCreditFeePost(string creditBillID, string feePostID)
		{
			string result = "";
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["CreditFeePostID"].ToString();
				}
			}
			catch (SqlException exp)
			{
				this.SqlExceptionError(exp);
				return "";
			}
			finally
			{
				connection.Close();
			}
			if (string.IsNullOrEmpty(result))
			{
				DateTime now = DateTime.Now;
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = connection;
					sqlCommand2.CommandType = CommandType.Text;
					string cmdText2 = "";
					// Identity alias IdentityNo4 must match the column name read below.
					cmdText2 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
					sqlCommand2.CommandText = string.Format(cmdText2, this.Name);
					sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					sqlCommand2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
					sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					connection.Open();
					SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						sqlDataReader2.Read();
						result = sqlDataReader2["IdentityNo4"].ToString();
					}
				}
				catch (SqlException exp2)
				{
					this.SqlExceptionError(exp2);
					return "";
				}
				finally
				{
					connection.Close();
				}
				// Logged against the credit bill, like the service and agreement links.
				this.InsertLogEntry(BillSearch.SqlTransactionType.Update, "CreditBill", creditBillID);
			}
			return result;
		}
		/// <summary>
		/// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
		/// value generated for that table. With searchOnlyActive true, that row must also be
		/// Active. table, column and ID are concatenated into the SQL text, so they must be plain
		/// table and column names.
		/// </summary>
		private string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
		{
			bool activeOnly = true;
			string activeFilter = "";
			if (searchOnlyActive == activeOnly)
			{
				// Starts with AND because the query already has a WHERE clause for the identity
				// match.
				activeFilter = " AND Active = 'True'";
			}
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			string result = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = string.Concat(new string[]
				{
					"SELECT  ",
					column,
					" FROM ",
					table,
					"  WHERE ",
					ID,
					" = IDENT_CURRENT('",
					table,
					"') ",
					activeFilter
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// Loops over every returned row, so if several match, the last one read wins.
					while (sqlDataReader.Read())
					{
						result = sqlDataReader[column].ToString();
					}
				}
				else
				{
					// No matching row, for example when the newest row was deleted or is inactive,
					// gives "0".
					result = "0";
				}
			}
			catch (SqlException exp)
			{
				this.SqlExceptionError(exp);
				return "";
			}
			finally
			{
				connection.Close();
			}
			if (string.IsNullOrEmpty(result))
			{
				result = "0";
			}
			return result;
		}
		/// <summary>
		/// Returns MAX(column) from table as a string, optionally counting only active rows. Used
		/// by CreateCreditBill to derive the next bill number. table and column are concatenated
		/// into the SQL text, so they must be plain names. The ID argument is not used in this
		/// query.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
		{
			bool activeOnly = true;
			string activeFilter = "";
			if (searchOnlyActive == activeOnly)
			{
				// Starts with WHERE because this query has no other condition.
				activeFilter = " WHERE Active = 'True'";
			}
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			string result = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = string.Concat(new string[]
				{
					"SELECT  MAX (",
					column,
					") as MaxValue FROM ",
					table,
					activeFilter
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// An aggregate with no GROUP BY always returns one row, so this branch is normally
				// taken. An empty or fully filtered table yields NULL, which reads as an empty
				// string and becomes "0" further down.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["MaxValue"].ToString();
				}
				else
				{
					result = "";
				}
			}
			catch (SqlException exp)
			{
				this.SqlExceptionError(exp);
				// The only path that returns "", which callers such as CreateCreditBill treat as
				// failure.
				return "";
			}
			finally
			{
				connection.Close();
			}
			// Example: MAX over no rows gives NULL, read here as "", and the method returns "0"; a
			// first credit bill is then numbered from the increment, raised to the minimum if
			// needed.
			if (string.IsNullOrEmpty(result))
			{
				result = "0";
			}
			return result;
		}
		/// <summary>
		/// Returns true without reading or changing any data.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool UpdateLastBills()
		{
			return true;
		}
	}
}
