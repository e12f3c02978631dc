/*
 * Reads a column maximum and flags unbilled bills as last bills by querying the Bill,
 * OrderAgreement and AgreementPost tables through the connection returned by
 * ConnectToDatabase(databaseConnection2). Every query opens that connection, runs one command and
 * closes it in a finally block, so the same SqlConnection object is reopened for each step.
 * Marking runs in phases: count the candidate bills, load their IDs into an array sized by that
 * count, blank out entries that still have a qualifying agreement or an uncovered billing period,
 * then update the remaining bills and log each one through InsertLogEntry. UpdateLastBills itself
 * does no database work, while OLD_UpdateLastBills and NewUpdateLastBills hold two different rule
 * sets. A SqlException is passed to SqlExceptionError and ends the method at once.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Timers;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Net.Mail;
using System.DirectoryServices;
using BarcodeLib;
using ZXing;
using ZXing.Common;
using ZXing.OneD;
using ZXing.QrCode;
using ZXing.Rendering;
using ZXing.Datamatrix;

namespace Ekonomi
{
	public partial class EmailAddress : Form
	{
		/// <summary>
		/// Builds "SELECT MAX(column) FROM table", adding the Active filter on request, and returns
		/// the maximum as text. For example, table Bill, column BillID and searchOnlyActive true
		/// give "SELECT  MAX (BillID) as MaxValue FROM Bill WHERE Active = 'True'". The table and
		/// column names are joined straight into the SQL text.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			bool useOnlyActive = true;
			string searchActive = "";
			// useOnlyActive is the constant true, so the Active filter is added only when the
			// caller passes true.
			if(searchOnlyActive == useOnlyActive)
			{
				searchActive = " WHERE Active = 'True'";
			}
			
			SqlConnection ecGetLatestValue = new SqlConnection();
			ecGetLatestValue = ConnectToDatabase(databaseConnection2);
			
			string maxValue = "";
			try
			{
				SqlCommand ccGetLatestValue = new SqlCommand();
				ccGetLatestValue.Connection = ecGetLatestValue;
				ccGetLatestValue.CommandType = CommandType.Text;
				string sqlCommandELV = "";
				sqlCommandELV = "SELECT"+
				                "  MAX ("+column+") as MaxValue "+
				                "FROM "+
				                table+searchActive;
				
				ccGetLatestValue.CommandText = string.Format(sqlCommandELV, this.Name);
				
				ecGetLatestValue.Open();
				SqlDataReader drGetLatestValue = ccGetLatestValue.ExecuteReader();
				// An aggregate MAX always yields one row, so this branch is the one taken whenever
				// the query runs.
				if (drGetLatestValue.HasRows) {
					drGetLatestValue.Read();
					// When no rows match, MAX returns NULL; DBNull converts to an empty string
					// here, and the check below turns it into "0".
					maxValue = drGetLatestValue["MaxValue"].ToString();
				}
				else {
					
					maxValue = "";
				}
			}
			catch (SqlException oSqlException) {
				SqlExceptionError(oSqlException);
				// A database error returns an empty string, while an empty or all-NULL column
				// returns "0", so callers can tell the two cases apart.
				return "";
			}
			finally {
				ecGetLatestValue.Close();
			}
			if (String.IsNullOrEmpty(maxValue)) {
				maxValue = "0";
			}
			return maxValue;
		}
		
		/// <summary>
		/// Always reports success without reading or changing any bill.
		/// </summary>
		private bool UpdateLastBills()
		{
			return true;
		}
		/// <summary>
		/// Finds the most recent bill of all customers
		/// </summary>
		private bool OLD_UpdateLastBills()
		{
			// Serves as the constant true that the KeepBilling value is compared with in the
			// customer-agreement phase.
			bool useOnlyActive = true;
			SqlConnection ecUpdateLastBills = new SqlConnection();
			ecUpdateLastBills = ConnectToDatabase(databaseConnection2);
			string[] toAnalyse;
			
			int amount = 0;
			try
			{
				SqlCommand ccUpdateLastBills = new SqlCommand();
				ccUpdateLastBills.Connection = ecUpdateLastBills;
				ccUpdateLastBills.CommandType = CommandType.Text;
				string sqlCommand = "";
				
				// Candidates are active, unbilled bills joined through an active AgreementPost to
				// an active, unterminated agreement that is cancelled or not renewing and has
				// KeepBilling false. The count sizes the ID array, so this WHERE clause must stay
				// identical to the one in the ID query below.
				sqlCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' "+
				             "FROM Bill, OrderAgreement, AgreementPost "+
				             "WHERE Bill.Active = 'True' "+
				             "AND Bill.Billed = 'False' "+
				             "AND Bill.BillID = AgreementPost.BillID "+
				             "AND AgreementPost.Active = 'True' "+
				             "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "+
				             "AND OrderAgreement.Active = 'True' "+
				             "AND OrderAgreement.Terminated = 'False' "+
				             "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) "+
				             "AND OrderAgreement.KeepBilling = 'False'";
				
				ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
				
				ecUpdateLastBills.Open();
				SqlDataReader drUpdateLastBills0 = ccUpdateLastBills.ExecuteReader();
				if (drUpdateLastBills0.HasRows) {
					drUpdateLastBills0.Read();
					amount = Convert.ToInt32(drUpdateLastBills0["COUNT"].ToString());
				}
			}
			catch (SqlException oSqlException) {
				SqlExceptionError(oSqlException);
				return false;
			}
			finally {
				ecUpdateLastBills.Close();
			}
			// No candidates and a failed query both return false, so the caller cannot distinguish
			// "nothing to mark" from an error.
			if (amount == 0) {
				return false;
			}
			// An empty string marks a slot as removed; every later phase skips or overwrites slots
			// on that basis.
			toAnalyse = new string[amount];
			for (int i=0;i<toAnalyse.Length;i++)
			{
				toAnalyse[i] = "";
			}
			
			try
			{
				SqlCommand ccUpdateLastBills = new SqlCommand();
				ccUpdateLastBills.Connection = ecUpdateLastBills;
				ccUpdateLastBills.CommandType = CommandType.Text;
				
				string sqlCommand = "";
				
				// A bill linked by several matching AgreementPost rows appears once per row, both
				// here and in the count, so it can fill several slots and later be updated and
				// logged more than once.
				sqlCommand = "SELECT Bill.BillID "+
				             "FROM Bill, OrderAgreement, AgreementPost "+
				             "WHERE Bill.Active = 'True' "+
				             "AND Bill.Billed = 'False' "+
				             "AND Bill.BillID = AgreementPost.BillID "+
				             "AND AgreementPost.Active = 'True' "+
				             "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "+
				             "AND OrderAgreement.Active = 'True' "+
				             "AND OrderAgreement.Terminated = 'False' "+
				             "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) "+
				             "AND OrderAgreement.KeepBilling = 'False'";
				
				ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
				
				ecUpdateLastBills.Open();
				SqlDataReader drUpdateLastBills1 = ccUpdateLastBills.ExecuteReader();
				int count1 = 0;
				if (drUpdateLastBills1.HasRows) {
					while (drUpdateLastBills1.Read()) {
						toAnalyse[count1] = drUpdateLastBills1["BillID"].ToString();
						count1 ++;
					}
				}
			}
			catch (SqlException oSqlException) {
				SqlExceptionError(oSqlException);
				return false;
			}
			finally {
				ecUpdateLastBills.Close();
			}
			
			// Bills linked through AgreementPost to an active, renewing, uncancelled, unterminated agreement
			// are removed from the candidates.
			for (int i=0; i < toAnalyse.Length; i++)
			{
				// Each check runs with its own command object and its own open and close. A single
				// returned row is enough to drop the bill, because it still belongs to an
				// agreement that will renew.
				try
				{
					SqlCommand ccUpdateLastBills = new SqlCommand();
					ccUpdateLastBills.Connection = ecUpdateLastBills;
					ccUpdateLastBills.CommandType = CommandType.Text;
					
					string sqlCommand = "";
					
					sqlCommand = "SELECT OrderAgreement.OrderAgreementID "+
					             "FROM Bill, OrderAgreement, AgreementPost "+
					             "WHERE Bill.BillID = @BillID "+
					             "AND Bill.BillID = AgreementPost.BillID "+
					             "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID "+
					             "AND OrderAgreement.Active = 'True' "+
					             "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' "+
					             "AND OrderAgreement.Terminated = 'False'";
					
					ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
					ccUpdateLastBills.Parameters.AddWithValue("@BillID", toAnalyse[i]);
					
					ecUpdateLastBills.Open();
					SqlDataReader drUpdateLastBills2 = ccUpdateLastBills.ExecuteReader();
					string active = "";
					// The agreement ID is read, but only the presence of a row matters for the
					// decision.
					if (drUpdateLastBills2.HasRows) {
						while (drUpdateLastBills2.Read()) {
							active = drUpdateLastBills2["OrderAgreementID"].ToString();
							toAnalyse[i] = "";
						}
					}
				}
				catch (SqlException oSqlException) {
					SqlExceptionError(oSqlException);
					return false;
				}
				finally {
					ecUpdateLastBills.Close();
				}
			}
			
			
			
			// These are placeholders; both dates are recomputed for every agreement row read
			// below.
			DateTime startDate = DateTime.Now;
			DateTime stopDate = DateTime.Now;
			
			
			// Shared across iterations and reassigned before use, so each bill is checked against
			// its own customer.
			string customerID = "";
			
			for (int i=0; i<toAnalyse.Length; i++)
			{
				if (!string.IsNullOrEmpty(toAnalyse[i]))
				{
					try
					{
						SqlCommand ccUpdateLastBills = new SqlCommand();
						ccUpdateLastBills.Connection = ecUpdateLastBills;
						ccUpdateLastBills.CommandType = CommandType.Text;
						
						string sqlCommand = "";
						
						// Finds the customer who owns the bill, so that all of that customer's
						// agreements can be examined in the next step.
						sqlCommand = "SELECT CustomerID "+
						             "FROM Bill "+
						             "WHERE Bill.BillID = @BillID";
						
						ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
						ccUpdateLastBills.Parameters.AddWithValue("@BillID", toAnalyse[i]);
						
						ecUpdateLastBills.Open();
						SqlDataReader drUpdateLastBills3 = ccUpdateLastBills.ExecuteReader();
						
						if (drUpdateLastBills3.HasRows) {
							drUpdateLastBills3.Read();
							customerID = drUpdateLastBills3["CustomerID"].ToString();
						}
						else
						{
							// A missing bill aborts the whole pass. Because updates happen only in
							// the final loop, stopping here leaves every bill unchanged.
							MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return false;
						}
					}
					catch (SqlException oSqlException) {
						SqlExceptionError(oSqlException);
						return false;
					}
					finally {
						ecUpdateLastBills.Close();
					}
					
					
					try
					{
						SqlCommand ccUpdateLastBills = new SqlCommand();
						ccUpdateLastBills.Connection = ecUpdateLastBills;
						ccUpdateLastBills.CommandType = CommandType.Text;
						
						string sqlCommand = "";
						
						// Reads every active, unterminated agreement of the customer, not only the
						// agreement linked to this bill.
						sqlCommand = "SELECT StartDate,Length,BillDate,KeepBilling "+
						             "FROM OrderAgreement "+
						             "WHERE CustomerID = @CustomerID "+
						             "AND Active = 'True' "+
						             "AND Terminated = 'False'";
						
						ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
						ccUpdateLastBills.Parameters.AddWithValue("@CustomerID", customerID);
						
						ecUpdateLastBills.Open();
						SqlDataReader drUpdateLastBills4 = ccUpdateLastBills.ExecuteReader();
						
						if (drUpdateLastBills4.HasRows) {
							while (drUpdateLastBills4.Read()) {
								startDate = Convert.ToDateTime(drUpdateLastBills4["StartDate"].ToString());
								// The agreement ends Length months after StartDate. For example,
								// Length 12 gives a stopDate one year after the start.
								stopDate = startDate.AddMonths(Convert.ToInt16(drUpdateLastBills4["Length"].ToString()));
								// The bill is dropped if any of the customer's agreements has a
								// BillDate before its own end, or has KeepBilling true. With
								// Length 12 and a BillDate ten months after the start, the
								// agreement still has periods to bill, so this bill is not the
								// last one.
								if((Convert.ToDateTime(drUpdateLastBills4["BillDate"].ToString()) < stopDate) || (Convert.ToBoolean(drUpdateLastBills4["KeepBilling"].ToString()) == useOnlyActive))
								{
									toAnalyse[i] = "";
								}
							}
						}
					}
					catch (SqlException oSqlException) {
						SqlExceptionError(oSqlException);
						return false;
					}
					finally {
						ecUpdateLastBills.Close();
					}
				}
			}
			
			
			
			// Taken once, so every bill flagged in this pass gets the same DateModified value.
			DateTime now = DateTime.Now;
			
			for (int i=0; i < toAnalyse.Length; i++)
			{
				if (!string.IsNullOrEmpty(toAnalyse[i]))
				{
					
					try
					{
						SqlCommand ccUpdateLastBills = new SqlCommand();
						ccUpdateLastBills.Connection = ecUpdateLastBills;
						ccUpdateLastBills.CommandType = CommandType.Text;
						
						string sqlCommand = "";
						
						// There is no LastBill filter here, so a bill that is already flagged is
						// rewritten and logged again.
						sqlCommand = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified "+
						             "WHERE BillID = @BillID";
						
						ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
						ccUpdateLastBills.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
						ccUpdateLastBills.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						ccUpdateLastBills.Parameters.AddWithValue("@BillID", toAnalyse[i]);
						
						ecUpdateLastBills.Open();
						int update = ccUpdateLastBills.ExecuteNonQuery();
					}
					catch (SqlException oSqlException) {
						SqlExceptionError(oSqlException);
						return false;
					}
					finally {
						ecUpdateLastBills.Close();
					}
					
					// The log call sits after the try block and runs only when the update did not
					// fail, because a SqlException returns before reaching it.
					InsertLogEntry(SqlTransactionType.Update, "Bill", toAnalyse[i]);
				}
			}
			// Returns true even when every candidate was filtered out and nothing was updated.
			return true;
		}
		
		
		
		/// <summary>
		/// Finds the most recent bill of all customers
		/// </summary>
		private bool NewUpdateLastBills()
		{
			// Follows the same phases as OLD_UpdateLastBills, but candidates are chosen from the
			// Bill flags alone, and agreements are matched by the bill's CustomerID instead of
			// through AgreementPost.
			SqlConnection ecUpdateLastBills = new SqlConnection();
			ecUpdateLastBills = ConnectToDatabase(databaseConnection2);
			string[] toAnalyse;
			
			int amount = 0;
			try
			{
				SqlCommand ccUpdateLastBills = new SqlCommand();
				ccUpdateLastBills.Connection = ecUpdateLastBills;
				ccUpdateLastBills.CommandType = CommandType.Text;
				string sqlCommand = "";
				
				// Candidates are active bills that are not billed, not terminated and not marked
				// for collection. The ID query below must keep the same conditions so that the
				// rows fit the array.
				sqlCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' "+
				             "FROM Bill "+
				             "WHERE Bill.Active = 'True' "+
				             "AND Bill.Billed = 'False' "+
				             "AND Bill.Terminated = 'False' "+
				             "AND Bill.Collect = 'False'";
				
				ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
				
				ecUpdateLastBills.Open();
				SqlDataReader drUpdateLastBills0 = ccUpdateLastBills.ExecuteReader();
				
				if (drUpdateLastBills0.HasRows) {
					drUpdateLastBills0.Read();
					amount = Convert.ToInt32(drUpdateLastBills0["COUNT"].ToString());
				}
			}
			catch (SqlException oSqlException) {
				SqlExceptionError(oSqlException);
				return false;
			}
			finally {
				ecUpdateLastBills.Close();
			}
			
			// A count of zero stops the method before any array is built or any update is made.
			if (amount == 0) {
				return false;
			}
			
			toAnalyse = new string[amount];
			for (int i=0;i<toAnalyse.Length;i++)
			{
				toAnalyse[i] = "";
			}
			
			try
			{
				SqlCommand ccUpdateLastBills = new SqlCommand();
				ccUpdateLastBills.Connection = ecUpdateLastBills;
				ccUpdateLastBills.CommandType = CommandType.Text;
				
				string sqlCommand = "";
				
				sqlCommand = "SELECT Bill.BillID "+
				             "FROM Bill "+
				             "WHERE Bill.Active = 'True' "+
				             "AND Bill.Billed = 'False' "+
				             "AND Bill.Terminated = 'False' "+
				             "AND Bill.Collect = 'False'";
				
				ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
				
				ecUpdateLastBills.Open();
				SqlDataReader drUpdateLastBills1 = ccUpdateLastBills.ExecuteReader();
				int count1 = 0;
				if (drUpdateLastBills1.HasRows) {
					while (drUpdateLastBills1.Read()) {
						toAnalyse[count1] = drUpdateLastBills1["BillID"].ToString();
						count1 ++;
					}
				}
			}
			catch (SqlException oSqlException) {
				SqlExceptionError(oSqlException);
				return false;
			}
			finally {
				ecUpdateLastBills.Close();
			}
			
			// A bill is dropped when its customer has any active, uncancelled, unterminated
			// agreement; unlike the old rules, Renew plays no part here.
			for (int i=0; i < toAnalyse.Length; i++)
			{
				try
				{
					SqlCommand ccUpdateLastBills = new SqlCommand();
					ccUpdateLastBills.Connection = ecUpdateLastBills;
					ccUpdateLastBills.CommandType = CommandType.Text;
					
					string sqlCommand = "";
					
					sqlCommand = "SELECT OrderAgreement.OrderAgreementID "+
					             "FROM Bill, OrderAgreement "+
					             "WHERE Bill.BillID = @BillID "+
					             "AND Bill.CustomerID = OrderAgreement.CustomerID "+
					             "AND OrderAgreement.Active = 'True' "+
					             "AND OrderAgreement.Canceled = 'False' "+
					             "AND OrderAgreement.Terminated = 'False'";
					
					ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
					ccUpdateLastBills.Parameters.AddWithValue("@BillID", toAnalyse[i]);
					
					ecUpdateLastBills.Open();
					SqlDataReader drUpdateLastBills2 = ccUpdateLastBills.ExecuteReader();
					string active = "";
					if (drUpdateLastBills2.HasRows) {
						while (drUpdateLastBills2.Read()) {
							active = drUpdateLastBills2["OrderAgreementID"].ToString();
							toAnalyse[i] = "";
						}
					}
				}
				catch (SqlException oSqlException) {
					SqlExceptionError(oSqlException);
					return false;
				}
				finally {
					ecUpdateLastBills.Close();
				}
			}
			
			// Placeholders that are recomputed for each agreement row; cancelTime is the point
			// until which a cancelled agreement still runs.
			DateTime startDate = DateTime.Now;
			DateTime stopDate = DateTime.Now;
			DateTime cancelTime = DateTime.Now;
			
			for (int i=0; i<toAnalyse.Length; i++)
			{
				if (!string.IsNullOrEmpty(toAnalyse[i]))
				{
					try
					{
						SqlCommand ccUpdateLastBills = new SqlCommand();
						ccUpdateLastBills.Connection = ecUpdateLastBills;
						ccUpdateLastBills.CommandType = CommandType.Text;
						
						string sqlCommand = "";
						
						// One row is returned for each active, unterminated agreement of the
						// bill's customer. The only customers left at this stage have no active,
						// uncancelled agreement, so these rows are cancelled agreements.
						sqlCommand = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate "+
						             "FROM Bill, OrderAgreement "+
						             "WHERE Bill.BillID = @BillID "+
						             "AND Bill.CustomerID = OrderAgreement.CustomerID "+
						             "AND OrderAgreement.Active = 'True' "+
						             "AND OrderAgreement.Terminated = 'False'";
						
						ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
						ccUpdateLastBills.Parameters.AddWithValue("@BillID", toAnalyse[i]);
						
						ecUpdateLastBills.Open();
						SqlDataReader drUpdateLastBills4 = ccUpdateLastBills.ExecuteReader();
						
						if (drUpdateLastBills4.HasRows) {
							// The loop ends as soon as the slot is blanked, so the remaining
							// agreement rows for that bill are not read.
							while (drUpdateLastBills4.Read() && toAnalyse[i] != "") {
								startDate = Convert.ToDateTime(drUpdateLastBills4["StartDate"].ToString());
								stopDate = startDate.AddMonths(Convert.ToInt16(drUpdateLastBills4["Length"].ToString()));
								
								// The notice period ends CancelTime months after CancelDate. For
								// example, a CancelTime of 3 gives a point three months after the
								// cancellation date.
								cancelTime = Convert.ToDateTime(drUpdateLastBills4["CancelDate"].ToString()).AddMonths(Convert.ToInt16(drUpdateLastBills4["CancelTime"].ToString()));
								// A BillDate before the agreement's end (StartDate plus Length
								// months) means more periods remain, so the bill is not the last
								// one.
								if((Convert.ToDateTime(drUpdateLastBills4["BillDate"].ToString()) < stopDate))
								{
									toAnalyse[i] = "";
								}
								// Calculate if end date for the bill is after the cancellation, in such case it should be billed as well
								if((Convert.ToDateTime(drUpdateLastBills4["BillDate"].ToString()) >= stopDate && cancelTime > Convert.ToDateTime(drUpdateLastBills4["BillDate"].ToString())))
								{
									// A bill survives only if, for every row read, BillDate is on
									// or after stopDate and no later than cancelTime. With Length
									// 12, a BillDate twelve months after the start and a notice
									// period ending fourteen months after the start, cancelTime is
									// later than BillDate, so the bill is dropped.
									toAnalyse[i] = "";
								}
							}
						}
					}
					catch (SqlException oSqlException) {
						SqlExceptionError(oSqlException);
						return false;
					}
					finally {
						ecUpdateLastBills.Close();
					}
				}
			}
			
			DateTime now = DateTime.Now;
			
			for (int i=0; i < toAnalyse.Length; i++)
			{
				if (!string.IsNullOrEmpty(toAnalyse[i]))
				{
					
					try
					{
						SqlCommand ccUpdateLastBills = new SqlCommand();
						ccUpdateLastBills.Connection = ecUpdateLastBills;
						ccUpdateLastBills.CommandType = CommandType.Text;
						
						string sqlCommand = "";
						
						// The LastBill = 'False' condition leaves bills that are already flagged
						// untouched, so the update then affects no rows.
						sqlCommand = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified "+
						             "WHERE BillID = @BillID AND LastBill = 'False'";
						
						ccUpdateLastBills.CommandText = string.Format(sqlCommand, this.Name);
						ccUpdateLastBills.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
						ccUpdateLastBills.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						ccUpdateLastBills.Parameters.AddWithValue("@BillID", toAnalyse[i]);
						
						ecUpdateLastBills.Open();
						// The affected-row count is not checked, so the log entry below is written
						// even when the bill was already flagged.
						int update = ccUpdateLastBills.ExecuteNonQuery();
					}
					catch (SqlException oSqlException) {
						SqlExceptionError(oSqlException);
						return false;
					}
					finally {
						ecUpdateLastBills.Close();
					}
					
					// The log entry is written only after an update that did not throw, because a
					// SqlException returns before this call.
					InsertLogEntry(SqlTransactionType.Update, "Bill", toAnalyse[i]);
				}
			}
			return true;
		}
		
		
		
		/// <summary>
		/// The same type value is passed to GetBillAmountArray and is also used as the index into
		/// the array it returns. A value outside that array's bounds throws
		/// IndexOutOfRangeException.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return GetBillAmountArray(billID, type)[type];
		}
	}
	
}
