/*
 * Finds or creates credit bills and links service, agreement and fee posts to them, and raises an
 * administrator's in-memory rights to full access. Each create method first runs a lookup and
 * inserts only when the lookup finds nothing. It returns the found or new identity as a string, or
 * an empty string after a SQL error has been reported through SqlExceptionError. New credit bills
 * take their number from GetLatestValue and copy billing address fields from the customer row,
 * while the post methods expect the credit bill ID that CreateCreditBill returns. Each database
 * method opens and closes its connection around every command, and each insert that raises no SQL
 * error is followed by an InsertLogEntry call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class NoteFollowUp : Form
    {
		/// <summary>
		/// Acts only when the user's Admin flag is true. It then overwrites every read, save,
		/// change and delete right on loggedInUser with UserAccess.Full, and every search limit
		/// with Int16.MaxValue-1, which is 32766. Non-admin users keep the rights they already
		/// have, and this method writes nothing to the database.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			if (loggedInUser.Admin == true)
			{
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				loggedInUser.CustomerMaxSearchResults = Int16.MaxValue-1;

				loggedInUser.TemplateRead = UserAccess.Full;
				loggedInUser.TemplateSaveNew = UserAccess.Full;
				loggedInUser.TemplateSaveChanges = UserAccess.Full;
				loggedInUser.TemplateDelete = UserAccess.Full;

				loggedInUser.OrderRead = UserAccess.Full;
				loggedInUser.OrderSaveNew = UserAccess.Full;
				loggedInUser.OrderSaveChanges = UserAccess.Full;
				loggedInUser.OrderDelete = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults = Int16.MaxValue-1;

				loggedInUser.BillRead = UserAccess.Full;
				loggedInUser.BillSaveNew = UserAccess.Full;
				loggedInUser.BillSaveChanges = UserAccess.Full;
				loggedInUser.BillDelete = UserAccess.Full;
				loggedInUser.BillMaxSearchResults = Int16.MaxValue-1;

				loggedInUser.PaymentRead = UserAccess.Full;
				loggedInUser.PaymentSaveNew = UserAccess.Full;
				loggedInUser.PaymentSaveChanges = UserAccess.Full;
				loggedInUser.PaymentDelete = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults = Int16.MaxValue-1;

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
				loggedInUser.DocumentMaxSearchResults = Int16.MaxValue-1;

				loggedInUser.OfferRead = UserAccess.Full;
				loggedInUser.OfferSaveNew = UserAccess.Full;
				loggedInUser.OfferSaveChanges = UserAccess.Full;
				loggedInUser.OfferDelete = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults = Int16.MaxValue-1;

				// Feature flags beyond the per-record rights are switched on as well.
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
        /// Returns the ID of the customer's open credit bill in the given currency, creating one
        /// when none exists. finaliseCreditBill only affects a newly inserted bill, where it sets
        /// Billed. An existing open bill is returned unchanged. An empty string means a SQL error
        /// or a failed bill number lookup.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, Boolean finaliseCreditBill)
		{
			string retvalue = "";

			// This one connection object serves all three commands below. It is opened before each
			// command and closed in each finally block, which also ends the reader left open on
			// it.
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			SqlDataReader sqlDataReader;

			try
			{
				SqlCommand LookUpCreditBillSqlCommand = new SqlCommand();
				LookUpCreditBillSqlCommand.Connection = sqlConnection;
				LookUpCreditBillSqlCommand.CommandType = System.Data.CommandType.Text;

				string LookUpCreditBillSqlCommandText = "";

				// Open means active and not billed, accounted or terminated. The currency filter
				// keeps bills in different currencies apart, so this lookup reuses at most one
				// open bill per customer and currency.
				LookUpCreditBillSqlCommandText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
				// The command text holds no format placeholders, so string.Format leaves it as
				// written; customer and currency reach the server only as parameters.
				LookUpCreditBillSqlCommand.CommandText = string.Format(LookUpCreditBillSqlCommandText, this.Name);
				LookUpCreditBillSqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				LookUpCreditBillSqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				sqlConnection.Open();

				sqlDataReader = LookUpCreditBillSqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// Only the first matching row is read, so if several open bills match,
					// whichever the server returns first is used.
					sqlDataReader.Read();
					retvalue = sqlDataReader["CreditBillID"].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException returned)
			{
				// The error is shown through SqlExceptionError and the caller gets an empty
				// string, with no bill created.
				SqlExceptionError(returned);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			// Empty here means no open bill was found, so a new one is built; a found ID skips
			// straight to the return.
			if (string.IsNullOrEmpty(retvalue))
			{
				// Taken once so that DateCreated and DateModified of the new bill get the same
				// value.
				DateTime CreateCreditBillDateTime = System.DateTime.Now;

				// Searches MAX(BillNumber) over all credit bills, inactive ones included, because
				// searchOnlyActive is false. GetLatestValue gives "0" for an empty table and ""
				// only after a SQL error, so this early return follows an error that has already
				// been reported.
				string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
				if (string.IsNullOrEmpty(latestBillNumber))
				{
					return "";
				}
				// Example: with a latest number of 1005 and an increment of 1, the new number is
				// 1006. With an empty table the latest is 0, giving 1, and if the minimum were
				// 1000 the check below would raise it to 1000. A value that is not an integer
				// makes Convert.ToInt32 throw FormatException, which no catch here handles.
				string BillNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
				if (Convert.ToInt32(BillNumber) < minimumCreditBillNumber)
				{
					BillNumber = minimumCreditBillNumber.ToString();
				}

				// These stay empty if no customer row matches, and the insert still goes ahead
				// with blank address fields.
				string BillName = "";
				string BillAddress1 = "";
				string BillAddress2 = "";
				string BillZipCode = "";
				string BillCity = "";
				string BillCountry = "";

				try
				{
					SqlCommand GetCustomerSqlCommand = new SqlCommand();
					GetCustomerSqlCommand.Connection = sqlConnection;
					GetCustomerSqlCommand.CommandType = System.Data.CommandType.Text;

					string GetCustomerSqlCommandText = "";

					// Copies the customer's billing address at creation time, so the bill stores
					// its own copy of the address.
					GetCustomerSqlCommandText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
					GetCustomerSqlCommand.CommandText = string.Format(GetCustomerSqlCommandText, this.Name);
					GetCustomerSqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

					sqlConnection.Open();

					sqlDataReader = GetCustomerSqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						BillName = sqlDataReader["BillName"].ToString();
						BillAddress1 = sqlDataReader["BillAddress1"].ToString();
						BillAddress2 = sqlDataReader["BillAddress2"].ToString();
						BillZipCode = sqlDataReader["BillZipCode"].ToString();
						BillCity = sqlDataReader["BillCity"].ToString();
						BillCountry = sqlDataReader["BillCountry"].ToString();
					}
				}
				catch (System.Data.SqlClient.SqlException returned)
				{
					SqlExceptionError(returned);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}



				try
				{
					SqlCommand InsertCreditBillSqlCommand = new SqlCommand();
					InsertCreditBillSqlCommand.Connection = sqlConnection;
					InsertCreditBillSqlCommand.CommandType = System.Data.CommandType.Text;

					string InsertCreditBillSqlCommandText = "";

					// The bill starts active, not accounted and not terminated, with both loss
					// flags off and an empty comment. The trailing SELECT @@identity returns the
					// identity produced by this insert in the same batch, read back under the
					// alias IdentityNo1.
					InsertCreditBillSqlCommandText = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
					InsertCreditBillSqlCommand.CommandText = string.Format(InsertCreditBillSqlCommandText, this.Name);
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillNumber", BillNumber ?? "");
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
					// bool.ToString gives "True" or "False", matching the text literals used for
					// the other flag columns.
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillName", BillName);
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillAddress1", BillAddress1);
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillAddress2", BillAddress2);
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillZipCode", BillZipCode);
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillCity", BillCity);
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@BillCountry", BillCountry);
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(CreateCreditBillDateTime) ?? "");
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(CreateCreditBillDateTime) ?? "");
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					InsertCreditBillSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					sqlConnection.Open();

					// ExecuteReader is used because the batch ends with a result set that carries
					// the new ID.
					sqlDataReader = InsertCreditBillSqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						retvalue = sqlDataReader["IdentityNo1"].ToString();
					}
				}
				catch (System.Data.SqlClient.SqlException returned)
				{
					SqlExceptionError(returned);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}

				// Logs the insert against the new bill ID. The method reaches this point only when
				// neither the customer query nor the insert raised a SQL error.
				InsertLogEntry(SqlTransactionType.Insert, "CreditBill", retvalue);
			}

			return retvalue;
		}

        /// <summary>
        /// Overload that never finalises: a newly created bill gets Billed set to False.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
		{
			return CreateCreditBill(customerID, currency, billDate, false);
		}

        private string CreateCreditBill(string customerID, string currency)
		{
			// The current date and time become the bill date, which only matters when a new bill
			// is inserted.
			DateTime billDate = System.DateTime.Now;
			return CreateCreditBill(customerID, currency, billDate, false);
		}

		/// <summary>
		/// Links a service post to a credit bill and returns the link's ID. The lookup matches the
		/// service post on any active, non-terminated credit bill, not only on creditBillID, so a
		/// post already linked to a live bill returns that existing link and nothing is inserted.
		/// Links on terminated or inactive bills are ignored, so such a post can be linked again.
		/// An empty string means a SQL error.
		/// </summary>
		private string CreateCreditServicePost(string creditBillID, string servicePostID)
		{
			string retvalue = "";

			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			SqlDataReader sqlDataReader;

			try
			{
				SqlCommand LookUpCreditServicePostSqlCommand = new SqlCommand();
				LookUpCreditServicePostSqlCommand.Connection = sqlConnection;
				LookUpCreditServicePostSqlCommand.CommandType = System.Data.CommandType.Text;

				string LookUpCreditServicePostSqlCommandText = "";

				// The join through CreditBill is what applies the parent bill's state; the link
				// row's own Active flag alone would also match links on terminated bills.
				LookUpCreditServicePostSqlCommandText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				LookUpCreditServicePostSqlCommand.CommandText = string.Format(LookUpCreditServicePostSqlCommandText, this.Name);
				LookUpCreditServicePostSqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");

				sqlConnection.Open();

				sqlDataReader = LookUpCreditServicePostSqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					retvalue = sqlDataReader["CreditServicePostID"].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException returned)
			{
				SqlExceptionError(returned);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			// A new link is inserted only when no live link exists; the timestamp below feeds both
			// date columns.
			if (string.IsNullOrEmpty(retvalue))
			{
				DateTime CreateCreditServicePostDateTime = System.DateTime.Now;

				try
				{
					SqlCommand InsertCreditServicePostSqlCommand = new SqlCommand();
					InsertCreditServicePostSqlCommand.Connection = sqlConnection;
					InsertCreditServicePostSqlCommand.CommandType = System.Data.CommandType.Text;

					string InsertCreditServicePostSqlCommandText = "";

					// The new link starts active and not terminated, and @@identity is read back
					// as IdentityNo2, following the same pattern as the credit bill insert.
					InsertCreditServicePostSqlCommandText = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
					InsertCreditServicePostSqlCommand.CommandText = string.Format(InsertCreditServicePostSqlCommandText, this.Name);
					InsertCreditServicePostSqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					InsertCreditServicePostSqlCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
					InsertCreditServicePostSqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(CreateCreditServicePostDateTime) ?? "");
					InsertCreditServicePostSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(CreateCreditServicePostDateTime) ?? "");
					InsertCreditServicePostSqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					InsertCreditServicePostSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					sqlConnection.Open();

					sqlDataReader = InsertCreditServicePostSqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						retvalue = sqlDataReader["IdentityNo2"].ToString();
					}
				}
				catch (System.Data.SqlClient.SqlException returned)
				{
					SqlExceptionError(returned);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}

				// Recorded as an update of the parent credit bill rather than an insert of the
				// link row, using the caller's creditBillID.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}

			return retvalue;
		}

		/// <summary>
		/// Agreement-post counterpart of CreateCreditServicePost. A post already linked to any
		/// active, non-terminated credit bill returns that link's ID instead of a new one, and an
		/// empty string means a SQL error.
		/// </summary>
		private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
		{
			string retvalue = "";

			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			SqlDataReader sqlDataReader;

			try
			{
				SqlCommand LookUpCreditAgreementPostSqlCommand = new SqlCommand();
				LookUpCreditAgreementPostSqlCommand.Connection = sqlConnection;
				LookUpCreditAgreementPostSqlCommand.CommandType = System.Data.CommandType.Text;

				string LookUpCreditAgreementPostSqlCommandText = "";

				LookUpCreditAgreementPostSqlCommandText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				LookUpCreditAgreementPostSqlCommand.CommandText = string.Format(LookUpCreditAgreementPostSqlCommandText, this.Name);
				LookUpCreditAgreementPostSqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");

				sqlConnection.Open();

				sqlDataReader = LookUpCreditAgreementPostSqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					retvalue = sqlDataReader["CreditAgreementPostID"].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException returned)
			{
				SqlExceptionError(returned);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			if (string.IsNullOrEmpty(retvalue))
			{
				DateTime CreateCreditAgreementPostDateTime = System.DateTime.Now;

				try
				{
					SqlCommand InsertCreditAgreementPostSqlCommand = new SqlCommand();
					InsertCreditAgreementPostSqlCommand.Connection = sqlConnection;
					InsertCreditAgreementPostSqlCommand.CommandType = System.Data.CommandType.Text;

					string InsertCreditAgreementPostSqlCommandText = "";

					InsertCreditAgreementPostSqlCommandText = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
					InsertCreditAgreementPostSqlCommand.CommandText = string.Format(InsertCreditAgreementPostSqlCommandText, this.Name);
					InsertCreditAgreementPostSqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					InsertCreditAgreementPostSqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
					InsertCreditAgreementPostSqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(CreateCreditAgreementPostDateTime) ?? "");
					InsertCreditAgreementPostSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(CreateCreditAgreementPostDateTime) ?? "");
					InsertCreditAgreementPostSqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					InsertCreditAgreementPostSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					sqlConnection.Open();

					sqlDataReader = InsertCreditAgreementPostSqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						retvalue = sqlDataReader["IdentityNo3"].ToString();
					}
				}
				catch (System.Data.SqlClient.SqlException returned)
				{
					SqlExceptionError(returned);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}

				// As for service posts, the log entry names the credit bill, not the new link row.
				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}

			return retvalue;
		}

		/// <summary>
		/// Fee-post counterpart of the two methods above. Lookup, insert and logging follow the
		/// same steps, and the method returns the existing or new CreditFeePostID, or an empty
		/// string after a SQL error.
		/// </summary>
		private string CreateCreditFeePost(string creditBillID, string feePostID)
		{
			string retvalue = "";

			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			SqlDataReader sqlDataReader;

			try
			{
				SqlCommand LookUpCreditFeePostSqlCommand = new SqlCommand();
				LookUpCreditFeePostSqlCommand.Connection = sqlConnection;
				LookUpCreditFeePostSqlCommand.CommandType = System.Data.CommandType.Text;

				string LookUpCreditFeePostSqlCommandText = "";

				// A fee post counts as already credited only through a bill that is active and not
				// terminated.
				LookUpCreditFeePostSqlCommandText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
				LookUpCreditFeePostSqlCommand.CommandText = string.Format(LookUpCreditFeePostSqlCommandText, this.Name);
				LookUpCreditFeePostSqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");

				sqlConnection.Open();

				sqlDataReader = LookUpCreditFeePostSqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					retvalue = sqlDataReader["CreditFeePostID"].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException returned)
			{
				SqlExceptionError(returned);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			if (string.IsNullOrEmpty(retvalue))
			{
				DateTime CreateCreditFeePostDateTime = System.DateTime.Now;

				try
				{
					SqlCommand InsertCreditFeePostSqlCommand = new SqlCommand();
					InsertCreditFeePostSqlCommand.Connection = sqlConnection;
					InsertCreditFeePostSqlCommand.CommandType = System.Data.CommandType.Text;

					string InsertCreditFeePostSqlCommandText = "";

					InsertCreditFeePostSqlCommandText = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
					InsertCreditFeePostSqlCommand.CommandText = string.Format(InsertCreditFeePostSqlCommandText, this.Name);
					InsertCreditFeePostSqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
					InsertCreditFeePostSqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
					InsertCreditFeePostSqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(CreateCreditFeePostDateTime) ?? "");
					InsertCreditFeePostSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(CreateCreditFeePostDateTime) ?? "");
					InsertCreditFeePostSqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					InsertCreditFeePostSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					sqlConnection.Open();

					sqlDataReader = InsertCreditFeePostSqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						retvalue = sqlDataReader["IdentityNo4"].ToString();
					}
				}
				catch (System.Data.SqlClient.SqlException returned)
				{
					SqlExceptionError(returned);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}

				InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
			}

			return retvalue;
		}

		/// <summary>
		/// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
		/// value generated for that table. An Active filter is added when searchOnlyActive is true.
		/// If that row is gone or filtered out the result is "0", and a SQL error gives an empty
		/// string. The table, column and ID names are joined straight into the SQL text, so they
		/// must be plain identifiers chosen in code.
		/// </summary>
		private string OLD_GetLatestValue(string table, string column, string ID, Boolean searchOnlyActive)
		{
			Boolean yes = true;

			var GetLatestValueSqlCommand = new SqlCommand();
			var GetLatestValueSqlCommandText = "";
			var ActiveString = "";
			SqlDataReader sqlDataReader;
			var retvalue = "";

			// The filter begins with AND because this query already has a WHERE clause.
			if (searchOnlyActive == yes)
			{
				ActiveString = " AND Active = 'True'";
			}

			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			retvalue = "";

			try
			{
				GetLatestValueSqlCommand = new SqlCommand();
				GetLatestValueSqlCommand.Connection = sqlConnection;
				GetLatestValueSqlCommand.CommandType = System.Data.CommandType.Text;

				GetLatestValueSqlCommandText = "";

				GetLatestValueSqlCommandText = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + ActiveString;
				GetLatestValueSqlCommand.CommandText = string.Format(GetLatestValueSqlCommandText, this.Name);

				sqlConnection.Open();

				sqlDataReader = GetLatestValueSqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// If more than one row matches, the loop keeps the value from the last row
					// read.
					while (sqlDataReader.Read())
					{
						retvalue = sqlDataReader[column].ToString();
					}
				}
				else
				{
					retvalue = "0";
				}
			}
			catch (System.Data.SqlClient.SqlException returned)
			{
				SqlExceptionError(returned);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			if (string.IsNullOrEmpty(retvalue))
			{
				retvalue = "0";
			}

			return retvalue;
		}

		/// <summary>
		/// Returns the largest value of column in table as a string, optionally only among active
		/// rows; CreateCreditBill uses it to derive the next bill number. An empty table or an
		/// all-null column yields "0", while a SQL error yields an empty string, so callers can
		/// tell the two apart.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, Boolean searchOnlyActive)
		{
			Boolean yes = true;

			var GetLatestValueSqlCommand = new SqlCommand();
			var GetLatestValueSqlCommandText = "";
			var ActiveString = "";
			SqlDataReader sqlDataReader;
			var retvalue = "";

			if (searchOnlyActive == yes)
			{
				// This query has no other condition, so the filter opens its own WHERE clause
				// instead of adding an AND.
				ActiveString = " WHERE Active = 'True'";
			}

			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			retvalue = "";

			try
			{
				GetLatestValueSqlCommand = new SqlCommand();
				GetLatestValueSqlCommand.Connection = sqlConnection;
				GetLatestValueSqlCommand.CommandType = System.Data.CommandType.Text;

				GetLatestValueSqlCommandText = "";

				// Example: for table CreditBill, column BillNumber and searchOnlyActive false, the
				// text becomes SELECT MAX (BillNumber) as MaxValue FROM CreditBill.
				GetLatestValueSqlCommandText = "SELECT  MAX (" + column + ") as MaxValue" + " FROM " + table + ActiveString;
				GetLatestValueSqlCommand.CommandText = string.Format(GetLatestValueSqlCommandText, this.Name);

				sqlConnection.Open();

				sqlDataReader = GetLatestValueSqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// An aggregate without GROUP BY returns one row even on an empty table. MAX is
					// then NULL, whose ToString is an empty string, so the check below turns it
					// into "0".
					sqlDataReader.Read();
					retvalue = sqlDataReader["MaxValue"].ToString();
				}
				else
				{
					retvalue = "";
				}
			}
			catch (System.Data.SqlClient.SqlException returned)
			{
				SqlExceptionError(returned);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}

			if (string.IsNullOrEmpty(retvalue))
			{
				retvalue = "0";
			}

			return retvalue;
		}

		private Boolean UpdateLastBills()
		{
			return true;
		}
    }
}
