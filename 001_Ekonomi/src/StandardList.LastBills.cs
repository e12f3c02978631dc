/*
 * Finds unbilled bills that should be flagged as a customer's last bill and sets their LastBill
 * flag, and also reads the newest or largest value of a column. Each bill routine first counts
 * candidate bills and sizes a string array from that count. It then fills the array with their IDs
 * and runs filter passes that blank out the slot of any bill ruled out. Finally it updates and
 * logs each ID still left. Every query opens the one SqlConnection returned by ConnectToDatabase
 * and closes it in a finally block, so the next step can open it again, and a SqlException ends
 * the routine with false or an empty string while updates already run stay in place.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Management;
using System.DirectoryServices;
using System.Security.Cryptography;

using Microsoft.Win32;

namespace Ekonomi
{
	public partial class StandardList : Form
	{
		/// GetLatestValue
		/// Gets latest record for the specified table and column for the lastly inserted record
		/// The parameter SearchOnlyActive TRUE means that the SQL command includes 'AND Active = 'True'
		private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			bool true1 = true;
			
			// The filter is appended after the IDENT_CURRENT condition, so it starts with AND.
			string sqlSelectCommand = "";
			
			if (searchOnlyActive == true1)
			{
				//Set search to only search active records
				sqlSelectCommand = " AND Active = 'True'";
			}
			
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			string latestValueString = "";
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string query = "";
				// IDENT_CURRENT gives the last identity value generated for the table, so this
				// picks the row whose ID column equals it; if that row is inactive and only active
				// rows are wanted, no row matches and the result becomes "0".
				query = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + sqlSelectCommand;
				myCommand.CommandText = string.Format(query, this.Name);
				myConnection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader();

				if (myReader.HasRows)
				{
					// If several rows match, the value from the last one read is kept.
					while (myReader.Read())
					{
						latestValueString = myReader[column].ToString();
					}
				}
				else
				{
					latestValueString = "0";
				}				
			}
			catch (SqlException ex)
			{
				// An empty string, not "0", tells the caller the query failed.
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				myConnection.Close();
			}

            if (string.IsNullOrEmpty(latestValueString))
            {
                latestValueString = "0";
            }
			return latestValueString;	
		}
		
		/// <summary>
		/// Returns the largest value of the column as text, optionally over active rows only; an
		/// empty table or no active rows gives "0" and a SQL error gives an empty string.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			bool true1 = true;
			
			// Here the filter is the whole WHERE clause, since the query has no other condition.
			string sqlSelectCommand = "";
			
			if (searchOnlyActive == true1)
			{
				//Set search to only search active records
				sqlSelectCommand = " WHERE Active = 'True'";
			}
			
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			string latestValueString = "";
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string query = "";
				// MAX over no rows still returns one row holding NULL, which ToString turns into
				// an empty string and the check below turns into "0"; for example an empty table
				// yields "0" and a column holding 3 and 7 yields "7".
				query = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + sqlSelectCommand;
				myCommand.CommandText = string.Format(query, this.Name);
				myConnection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader();

				if (myReader.HasRows)
				{
					myReader.Read();
					
					latestValueString = myReader["MaxValue"].ToString();
				}
				else
				{
					latestValueString = "";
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

            if (string.IsNullOrEmpty(latestValueString))
            {
                latestValueString = "0";
            }
			return latestValueString;	
		}
		
		/// <summary>
		/// Returns true without querying or changing any bill.
		/// </summary>
		private bool UpdateLastBills()
		{
			return true;
		}
		
		/// <summary>
		/// Marks a bill as last when it is active and unbilled, is linked through AgreementPost to
		/// an active agreement that is canceled or not renewing and not KeepBilling, and survives
		/// two filter passes; returns false when no bill qualifies or a step fails.
		/// </summary>
		private bool OLD_UpdateLastBills()
		{
			bool true1 = true;
			
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			int rowCount = 0;
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string query = "";
				// Counts the candidates so the ID array can be sized; the next query repeats the
				// same WHERE text to fetch their IDs.
				query = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				myCommand.CommandText = string.Format(query, this.Name);
				myConnection.Open();
				SqlDataReader myReader;

				myReader = myCommand.ExecuteReader();

				if (myReader.HasRows)
				{
					myReader.Read();
					// COUNT returns one row even when nothing matches, so rowCount is 0 in that
					// case.
					rowCount = Convert.ToInt32(myReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				myConnection.Close();
			}
			
			// No candidates means there is nothing to mark, and the routine reports false rather
			// than true.
			if (rowCount == 0)
			{
				return false;
			}

			string[] billID = new string[rowCount];
			
			for (int i = 0; i < billID.Length; i++)
			{
				// Slots start empty, so a slot the ID query does not fill is skipped by every
				// later pass.
				billID[i] = "";
			}
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				myCommand.CommandText = string.Format(query, this.Name);
				myConnection.Open();
				SqlDataReader myReader;

				myReader = myCommand.ExecuteReader();
				// rowCount is reused here as the write index into billID.
				rowCount = 0;

				if (myReader.HasRows)
				{
					while (myReader.Read())
					{
						billID[rowCount] = myReader["BillID"].ToString();
						rowCount++;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				myConnection.Close();
			}
			
			// Any active, renewing, uncancelled, unterminated agreement linked to the bill clears its slot,
			// which means the bill is not a last bill.
			for (int i = 0; i < billID.Length; i++)
			{
				try
				{
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;
					string query = "";
					query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					myCommand.CommandText = string.Format(query, this.Name);
					// Each iteration builds a new command, so only this bill's parameter is
					// attached.
					myCommand.Parameters.AddWithValue("@BillID", billID[i]);
					myConnection.Open();
					SqlDataReader myReader;

					myReader = myCommand.ExecuteReader();

					if (myReader.HasRows)
					{
						while (myReader.Read())
						{
							// Only the presence of a row matters; the ID read here is not used
							// further.
							string lastOrderAgreementID = myReader["OrderAgreementID"].ToString();
							billID[i] = "";
						}
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return false;
				}
				finally
				{
					myConnection.Close();
				}
			}
			
			DateTime tempStartDate;
			DateTime tempEndDate;
			
			// These start values are overwritten before they are compared.
			tempStartDate = System.DateTime.Now;
			tempEndDate = System.DateTime.Now;

			string customerID = "";
			
			// Second filter: each remaining bill's customer is looked up, and the bill is dropped
			// if any active, unterminated agreement of that customer is still within its term or
			// keeps billing.
			for (int i = 0; i < billID.Length; i++)
			{
				if (!String.IsNullOrEmpty(billID[i]))
				{
					try
					{
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string query = "";
						query = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
						myCommand.CommandText = string.Format(query, this.Name);
						myCommand.Parameters.AddWithValue("@BillID", billID[i]);
						myConnection.Open();
						SqlDataReader myReader;
						
						myReader = myCommand.ExecuteReader();

						if (myReader.HasRows)
						{
							myReader.Read();
							customerID = myReader["CustomerID"].ToString();
						}
						else
						{
							// A missing bill row ends the whole routine, so no bill in this run
							// gets marked.
							MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return false;
					}
					finally
					{
						myConnection.Close();
					}
					
					try
					{
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string query = "";
						// This reads every active, unterminated agreement of the customer, not
						// only the ones linked to the bill, so another agreement still running
						// keeps the bill from being marked.
						query = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
						myCommand.CommandText = string.Format(query, this.Name);
						myCommand.Parameters.AddWithValue("@CustomerID", customerID);
						myConnection.Open();
						SqlDataReader myReader;
						
						myReader = myCommand.ExecuteReader();

						if (myReader.HasRows)
						{
							while (myReader.Read())
							{
								tempStartDate = Convert.ToDateTime(myReader["StartDate"].ToString());
								// Length counts months; for example StartDate the 10th of January
								// with Length 12 ends on the 10th of January a year later, and a
								// BillDate before that clears the slot.
								tempEndDate = tempStartDate.AddMonths(Convert.ToInt16(myReader["Length"].ToString()));	
								if (Convert.ToDateTime(myReader["BillDate"].ToString()) < tempEndDate || Convert.ToBoolean(myReader["KeepBilling"].ToString()) == true1)
								{
									billID[i] = "";
								}
							}
						}
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return false;
					}
					finally
					{
						myConnection.Close();
					}
				}
			}
			
			// One timestamp is taken before the loop so every bill updated in this run gets the
			// same DateModified.
			DateTime dateModified = System.DateTime.Now;
			
			for (int i = 0; i < billID.Length; i++)
			{
				if (!String.IsNullOrEmpty(billID[i]))
				{
					try
					{
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string query = "";
						query = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
						myCommand.CommandText = string.Format(query, this.Name);
						myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
						myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
						myCommand.Parameters.AddWithValue("@BillID", billID[i]);
						myConnection.Open();
						int rowsAffected = myCommand.ExecuteNonQuery();
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return false;
					}
					finally
					{
						myConnection.Close();
					}
					
					// The log entry is written after the connection is closed, once per updated
					// bill.
					InsertLogEntry(SqlTransactionType.Update, "Bill", billID[i]);
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Chooses candidates by bill flags alone (active, unbilled, unterminated, Collect false)
		/// and matches them to agreements through the bill's CustomerID instead of AgreementPost.
		/// </summary>
		private bool NewUpdateLastBills()
		{
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			int rowCount = 0;
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				myCommand.CommandText = string.Format(query, this.Name);
				myConnection.Open();
				SqlDataReader myReader;

				myReader = myCommand.ExecuteReader();

				if (myReader.HasRows)
				{
					myReader.Read();
					rowCount = Convert.ToInt32(myReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				myConnection.Close();
			}
			
			if (rowCount == 0)
			{
				return false;
			}

			string[] billID = new string[rowCount];
			
			for (int i = 0; i < billID.Length; i++)
			{
				billID[i] = "";
			}
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				myCommand.CommandText = string.Format(query, this.Name);
				myConnection.Open();
				SqlDataReader myReader;

				myReader = myCommand.ExecuteReader();
				rowCount = 0;

				if (myReader.HasRows)
				{
					while (myReader.Read())
					{
						billID[rowCount] = myReader["BillID"].ToString();
						rowCount++;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				myConnection.Close();
			}
			
			// First filter: any active, uncanceled, unterminated agreement of the customer clears
			// the slot, so only customers whose remaining agreements are canceled, or who have
			// none, go on.
			for (int i = 0; i < billID.Length; i++)
			{
				try
				{
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;
					string query = "";
					query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					myCommand.CommandText = string.Format(query, this.Name);
					myCommand.Parameters.AddWithValue("@BillID", billID[i]);
					myConnection.Open();
					SqlDataReader myReader;

					myReader = myCommand.ExecuteReader();

					if (myReader.HasRows)
					{
						while (myReader.Read())
						{
							string lastOrderAgreementID = myReader["OrderAgreementID"].ToString();
							billID[i] = "";
						}
					}
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return false;
				}
				finally
				{
					myConnection.Close();
				}
			}
			
			DateTime tempStartDate;
			DateTime tempEndDate;
			
			tempEndDate = System.DateTime.Now;
			DateTime tempCancelDate;
			
			// Second filter: for the bills still left, the customer's canceled agreements decide;
			// a customer with no active, unterminated agreement leaves the bill to be marked.
			for (int i = 0; i < billID.Length; i++)
			{
				if (!String.IsNullOrEmpty(billID[i]))
				{
					try
					{
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string query = "";
						query = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
						myCommand.CommandText = string.Format(query, this.Name);
						myCommand.Parameters.AddWithValue("@BillID", billID[i]);
						myConnection.Open();
						SqlDataReader myReader;
						
						myReader = myCommand.ExecuteReader();

						if (myReader.HasRows)
						{
							// Reading stops as soon as the slot is cleared, so later agreements
							// are not examined for that bill.
							while (myReader.Read() && billID[i] != "")
							{
								//don't use any of the "expired" or "canceled" Order Agreements
								tempStartDate = Convert.ToDateTime(myReader["StartDate"].ToString());
								tempEndDate = tempStartDate.AddMonths(Convert.ToInt16(myReader["Length"].ToString()));
								// CancelDate must hold a date; a null reads as an empty string,
								// which Convert.ToDateTime rejects with a FormatException that the
								// SqlException handler does not catch.
								tempCancelDate = Convert.ToDateTime(myReader["CancelDate"].ToString());
								tempCancelDate = tempCancelDate.AddMonths(Convert.ToInt16(myReader["CancelTime"].ToString()));
								// Example: StartDate the 1st of March with Length 6 ends on the
								// 1st of September; a BillDate in August falls inside the term and
								// clears the slot.
								if (Convert.ToDateTime(myReader["BillDate"].ToString()) < tempEndDate)
								{
									billID[i] = "";
								}
								// Example: term end 2021-01-15 with CancelDate 2020-12-01 plus
								// CancelTime 3 gives 2021-03-01. The notice runs past a BillDate
								// of 2021-02-01, so that date on or after the end still does not
								// make this the last bill.
								if (Convert.ToDateTime(myReader["BillDate"].ToString()) >= tempEndDate && tempCancelDate > Convert.ToDateTime(myReader["BillDate"].ToString()))
								{
									billID[i] = "";
								}
							}
						}
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return false;
					}
					finally
					{
						myConnection.Close();
					}
				}
			}
			
			DateTime dateModified = System.DateTime.Now;
			
			for (int i = 0; i < billID.Length; i++)
			{
				if (!String.IsNullOrEmpty(billID[i]))
				{
					try
					{
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string query = "";
						// The LastBill = 'False' condition leaves bills already marked unchanged,
						// so rowsAffected is 0 for them, yet the log entry below is still written.
						query = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
						myCommand.CommandText = string.Format(query, this.Name);
						myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
						myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
						myCommand.Parameters.AddWithValue("@BillID", billID[i]);
						myConnection.Open();
						int rowsAffected = myCommand.ExecuteNonQuery();
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						return false;
					}
					finally
					{
						myConnection.Close();
					}
					
					InsertLogEntry(SqlTransactionType.Update, "Bill", billID[i]);
				}
			}
			
			return true;
		
		}
		
		/// <summary>
		/// type is passed along and also used as the index into the returned array, so it must be a
		/// valid index there.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return GetBillAmountArray(billID, type)[type];
		}
	}
}
