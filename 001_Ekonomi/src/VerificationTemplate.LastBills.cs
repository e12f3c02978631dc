/*
 * Reads the newest value of a table column, and flags unbilled bills as last bills once the
 * agreements behind them no longer call for further billing, as part of the VerificationTemplate
 * form. Every query opens the connection that ConnectToDatabase returns for databaseConnection2,
 * runs one command and closes it in a finally block, so the same connection object is reopened
 * step after step. The last-bill methods work in stages over a string array of bill IDs: count the
 * candidates, load their IDs, blank out each ID a later check rules out, then update and log the
 * IDs still left. In the query methods, a SqlException goes to SqlExceptionError and ends the
 * method at once with an empty string or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Management;
using Microsoft.Win32;

namespace Ekonomi {
	public partial class VerificationTemplate : Form {
		/// <summary>
		/// Returns the column value from the row whose ID column equals IDENT_CURRENT for the
		/// table, which is the last identity value SQL Server generated for that table. Returns "0"
		/// when no row matches or the value is empty, and "" when the query raises a SqlException.
		/// </summary>
		string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
			bool ignoreCase = true;
			string appendTable = "";
			// ignoreCase is always true, so this only tests searchOnlyActive; the filter starts
			// with AND because it is appended after the existing WHERE clause.
			if ( searchOnlyActive == ignoreCase) {
				appendTable = " AND Active = 'True'";
			}
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase( databaseConnection2);
			string retrieveResult = "";
			try {
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlQuery = "";

				// table, column and ID go into the SQL text as given, so they must be valid
				// identifiers; the text holds no {0} placeholder, so the Format call below leaves
				// it unchanged as long as the names contain no braces.
				sqlQuery = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('"+ table + "') "  + appendTable;
				myCommand.CommandText = string.Format(sqlQuery, Name);
				myConnection.Open();
				SqlDataReader retrieveReader = myCommand.ExecuteReader();

				if ( retrieveReader.HasRows) {
					// If several rows match, the loop keeps the value of the last row read.
					while ( retrieveReader.Read()) {
						retrieveResult = retrieveReader[column].ToString();
					}
				} else {
					retrieveResult = "0";
				}
			} catch ( SqlException error) {
				SqlExceptionError( error);
				return "";
			} finally {
				myConnection.Close();
			}
			// A NULL column reads back as an empty string and becomes "0" here; the catch block's
			// "" return skips this step, so callers can tell a failed query from a missing value.
			if ( string.IsNullOrEmpty(retrieveResult)) {
				retrieveResult = "0";
			}

			return retrieveResult;
		}
		/// <summary>
		/// Returns the largest value of column in table as a string, optionally over active rows
		/// only. MAX always yields one row, holding NULL for an empty or fully filtered table, and
		/// that NULL ends as "0" below; for stored values 3, 7 and 5 the result is "7". A
		/// SqlException gives "".
		/// </summary>
		string GetLatestValue(string table, string column, string ID, bool searchOnlyActive) {
			bool ignoreCase = true;
			string appendTable = "";
			// Here the filter forms the whole WHERE clause, since the query has no other
			// condition.
			if (searchOnlyActive == ignoreCase) {
				appendTable = " WHERE Active = 'True'";
			}
			SqlConnection myConnection = new SqlConnection(); 	
			myConnection = ConnectToDatabase( databaseConnection2);
			string retrieveResult = "";
			try {
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
	      
				sqlQuery = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + appendTable;
				myCommand.CommandText = string.Format(sqlQuery, Name);
				myConnection.Open();
				SqlDataReader retrieveReader = myCommand.ExecuteReader();
	
				if ( retrieveReader.HasRows) {
					retrieveReader.Read();
					// Only the first row is read; the aggregate query returns exactly one.
					retrieveResult = retrieveReader["MaxValue"].ToString();
				} else {
					retrieveResult = "";
				}
			} catch ( SqlException error) {
				SqlExceptionError( error);
				return "";
			} finally {
				myConnection.Close();
			}
			if ( string.IsNullOrEmpty(retrieveResult)) {
				retrieveResult = "0";
			}

			return retrieveResult;
		}
		/// <summary>
		/// Returns true without querying or changing any bill.
		/// </summary>
		bool UpdateLastBills() {
			return true;
		}
		/// <summary>
		/// Marks as LastBill each active, unbilled bill tied through AgreementPost to a
		/// non-terminated agreement that is canceled or not renewed and not kept billing, unless a
		/// later check finds a reason to keep billing. Returns false when no candidate exists, when
		/// a customer lookup fails or on a SqlException, and true after the updates.
		/// </summary>
		bool OLD_UpdateLastBills() {
			bool ignoreCase = true;
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase( databaseConnection2);

			int stringCount = 0;
			try {
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				// The candidates are counted first so the ID array can be sized; the ID query
				// below repeats the same conditions. A bill joined to several matching agreement
				// posts is counted once per join row.
				sqlQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost " +
					"WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID " +
					"AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
					"AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' " +
					"OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				myCommand.CommandText = string.Format(sqlQuery, Name);
				myConnection.Open();
				SqlDataReader returnReader;
				returnReader = myCommand.ExecuteReader();
				if (returnReader.HasRows) {
					returnReader.Read();
					stringCount = Convert.ToInt32(returnReader["COUNT"].ToString());
				}
			} catch (SqlException error) {
				SqlExceptionError(error);
				return false;
			} finally {
				myConnection.Close();
			}
			// With no candidates there is nothing to update, so false is returned before any
			// further query.
			if ( stringCount == 0) {
				return false;
			}
			// A blank entry means the bill is not a last bill; each later stage skips or leaves
			// blank entries.
			string[] billArray = new string[stringCount];
			for ( int i = 0; i < billArray.Length; i++) {
				billArray[i] = "";
			}
			try {
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost " +
					"WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID " +
					"AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
					"AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' " +
					"OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				myCommand.CommandText = string.Format(sqlQuery, Name);
				myConnection.Open();
				SqlDataReader retrieveReader = myCommand.ExecuteReader();
				// stringCount is reused as the write index, so it is reset to 0 before the array
				// is filled.
				stringCount = 0;
				if (retrieveReader.HasRows) {
					while ( retrieveReader.Read()) {
						billArray[stringCount] = retrieveReader["BillID"].ToString();
						stringCount++;
					}
				}
			} catch (SqlException error) {
				SqlExceptionError(error);
				return false;
			} finally {
				myConnection.Close();
			}

			// A bill still tied through its agreement post to an active, renewing agreement that is not
			// cancelled and not terminated is dropped.
			for ( int i = 0; i < billArray.Length; i++) {
				try {
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;
					string sqlQuery = "";
					sqlQuery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost " +
						"WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID " +
						"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
						"AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					myCommand.CommandText = string.Format(sqlQuery, Name);
					myCommand.Parameters.AddWithValue("@BillID", billArray[i]);
					myConnection.Open();
					SqlDataReader retrieveReader = myCommand.ExecuteReader();
					string tempString = "";
					if (retrieveReader.HasRows) {
						while ( retrieveReader.Read()) {
							tempString = retrieveReader["OrderAgreementID"].ToString();
							// One matching row is enough to clear the entry and keep the bill
							// billing.
							billArray[i] = "";
						}
					}
				} catch (SqlException error) {
					SqlExceptionError(error);
					return false;
				} finally {
					myConnection.Close();
				}
			}

			// startDate and endDate are only working values for the agreement check below.
			System.DateTime startDate = System.DateTime.Now;
			System.DateTime endDate = System.DateTime.Now;
			string customerID = "";
			// Second filter: the bill's customer is looked up, then each active, non-terminated
			// agreement of that customer is checked.
			for ( int i = 0; i < billArray.Length; i++) {
				if ( !string.IsNullOrEmpty( billArray[i])) {
					try {
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string sqlQuery = "";
						sqlQuery = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
						myCommand.CommandText = string.Format(sqlQuery, Name);
						myCommand.Parameters.AddWithValue("@BillID", billArray[i]);
						myConnection.Open();
						SqlDataReader retrieveReader = myCommand.ExecuteReader();
						if (retrieveReader.HasRows) {
							retrieveReader.Read();
							customerID = retrieveReader["CustomerID"].ToString();
						} else {
							// A bill with no customer row ends the whole run with false after the
							// message box, before any bill is updated.
							MessageBox.Show("Could not find the selected CustomerID","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
							return false;
						}
					} catch (SqlException error) {
						SqlExceptionError(error);
						return false;
					} finally {
						myConnection.Close();
					}				
					try {
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string sqlQuery = "";
						// These are all of the customer's agreements, not only the one linked to
						// the bill, so any one of them can keep the bill billing.
						sqlQuery = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
						myCommand.CommandText = string.Format(sqlQuery, Name);
						myCommand.Parameters.AddWithValue("@CustomerID", customerID);
						myConnection.Open();
						SqlDataReader retrieveReader = myCommand.ExecuteReader();
						if (retrieveReader.HasRows) {
							while ( retrieveReader.Read()) {
								startDate = Convert.ToDateTime(retrieveReader["StartDate"].ToString());
								// The end of term is StartDate plus Length months; a Length of 12
								// puts the end twelve months after StartDate.
								endDate  = startDate.AddMonths(Convert.ToInt16(retrieveReader["Length"].ToString()));
								// The entry is cleared when BillDate is still before that end or
								// KeepBilling is true; with Length 12, a BillDate one month before
								// the end clears it. Convert.ToBoolean reads the "True" or "False"
								// text of the column.
								if (( Convert.ToDateTime(retrieveReader["BillDate"].ToString()) < endDate) ||
									Convert.ToBoolean(retrieveReader["KeepBilling"].ToString()) == ignoreCase) {
									billArray[i] = "";
								}
							}
						}
					} catch (SqlException error) {
						SqlExceptionError(error);
						return false;
					} finally {
						myConnection.Close();
					}				
				}
			}
			// endDate now holds the current time and is written as DateModified on each updated
			// bill.
			endDate = System.DateTime.Now;
			for ( int i = 0; i < billArray.Length; i++) {
				if ( !string.IsNullOrEmpty( billArray[i])) {
					try {
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string sqlQuery = "";
						
						// Each update runs as its own command, so bills updated before a later
						// SqlException stay updated when false is returned.
						sqlQuery = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime( endDate) + "', UserModified = @UserModified WHERE BillID = @BillID" ;
						myCommand.CommandText = string.Format(sqlQuery, Name);
						myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						myCommand.Parameters.AddWithValue("@BillID", billArray[i]);
						myConnection.Open();
						int i1 = myCommand.ExecuteNonQuery();
	
					} catch (SqlException error) {
						SqlExceptionError(error);
						
						return false;
					} finally {
						myConnection.Close();
					}
					// The log entry is written after the connection is closed, once for each
					// updated bill.
					InsertLogEntry( SqlTransactionType.Update, "Bill",billArray[i]);
				}
			}
			return true;
		}
		/// <summary>
		/// Follows the same stages as OLD_UpdateLastBills, but candidates are active, unbilled,
		/// non-terminated bills with Collect false, and agreements are reached through the bill's
		/// CustomerID instead of AgreementPost. Returns false when no candidate exists or on a
		/// SqlException, otherwise true.
		/// </summary>
		bool NewUpdateLastBills() {
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase( databaseConnection2);

			int stringCount = 0;
			try {
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill " +
					"WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				myCommand.CommandText = string.Format(sqlQuery, Name);
				myConnection.Open();
				SqlDataReader returnReader;
				returnReader = myCommand.ExecuteReader();
				if (returnReader.HasRows) {
					returnReader.Read();
					stringCount = Convert.ToInt32(returnReader["COUNT"].ToString());
				}
			} catch (SqlException error) {
				SqlExceptionError(error);
				return false;
			} finally {
				myConnection.Close();
			}
			if ( stringCount == 0) {
				return false;
			}
			string[] billArray = new string[stringCount];
			for ( int i = 0; i < billArray.Length; i++) {
				billArray[i] = "";
			}
			try {
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT Bill.BillID FROM Bill " +
					"WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				myCommand.CommandText = string.Format(sqlQuery, Name);
				myConnection.Open();
				SqlDataReader retrieveReader = myCommand.ExecuteReader();
				stringCount = 0;
				if (retrieveReader.HasRows) {
					while ( retrieveReader.Read()) {
						billArray[stringCount] = retrieveReader["BillID"].ToString();
						stringCount++;
					}
				}
			} catch ( SqlException error) {
				SqlExceptionError( error);
				return false;
			} finally {
				myConnection.Close();
			}

			for ( int i = 0; i < billArray.Length; i++) {
				try {
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;
					string sqlQuery = "";
					// A bill is dropped as soon as its customer has any active agreement that is
					// neither canceled nor terminated.
					sqlQuery = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement " +
						"WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID " +
						"AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					myCommand.CommandText = string.Format(sqlQuery, Name);
					myCommand.Parameters.AddWithValue("@BillID", billArray[i]);
					myConnection.Open();
					SqlDataReader retrieveReader = myCommand.ExecuteReader();
					string tempString = "";
					if (retrieveReader.HasRows) {
						while ( retrieveReader.Read()) {
							tempString = retrieveReader["OrderAgreementID"].ToString();
							billArray[i] = "";
						}
					}
				} catch ( SqlException error) {
					SqlExceptionError( error);
					return false;
				} finally {
					myConnection.Close();
				}
			}
			
			System.DateTime startDate = System.DateTime.Now;
			System.DateTime endDate = System.DateTime.Now;
			System.DateTime endCancelDate = System.DateTime.Now;
			for ( int i = 0; i < billArray.Length; i++) {
				if ( !string.IsNullOrEmpty( billArray[i])) {
					try {
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string sqlQuery = "";
						// Bills left here only have active, non-terminated agreements that the
						// previous query did not match, or none at all; with no rows returned, the
						// bill stays a candidate and is flagged below.
						sqlQuery = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement " +
							"WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID " +
							"AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
						myCommand.CommandText = string.Format(sqlQuery, Name);
						myCommand.Parameters.AddWithValue("@BillID", billArray[i]);
						myConnection.Open();
						SqlDataReader retrieveReader = myCommand.ExecuteReader();
						if (retrieveReader.HasRows) {
							while ( retrieveReader.Read()) {
								// Once an earlier row has cleared the entry, the remaining
								// agreements are skipped.
								if ( billArray[i] == "") {
									break;
								}
								startDate = Convert.ToDateTime(retrieveReader["StartDate"].ToString());
								endDate = startDate.AddMonths(Convert.ToInt16(retrieveReader["Length"].ToString()));
								// The notice end is CancelDate plus CancelTime months; a
								// CancelTime of 3 puts it three months after CancelDate.
								endCancelDate = Convert.ToDateTime(retrieveReader["CancelDate"].ToString());
								endCancelDate = endCancelDate.AddMonths(Convert.ToInt16(retrieveReader["CancelTime"].ToString()));
								// A BillDate before StartDate plus Length months means the term is
								// still running, so the bill keeps billing.
								if ( Convert.ToDateTime(retrieveReader["BillDate"].ToString()) < endDate) {
									billArray[i] = "";
								}
								// An agreement billed past its end still keeps billing while its
								// notice period runs beyond the bill date.
								if (( Convert.ToDateTime(retrieveReader["BillDate"].ToString()) >= endDate) && (endCancelDate > Convert.ToDateTime(retrieveReader["BillDate"].ToString()))) {
									billArray[i] = "";
								}
							}
						}
					} catch (SqlException error) {
						SqlExceptionError(error);
						return false;
					} finally {
						myConnection.Close();
					}				
				}
			}
			// The current time is taken once and used as DateModified for every update below.
			endDate = System.DateTime.Now;
			for ( int i = 0; i < billArray.Length; i++) {
				if ( !string.IsNullOrEmpty( billArray[i])) {
					try {
						SqlCommand myCommand = new SqlCommand();
						myCommand.Connection = myConnection;
						myCommand.CommandType = CommandType.Text;
						string sqlQuery = "";
						
						// The LastBill = 'False' condition leaves bills already flagged untouched;
						// such an update affects no row, yet the log entry below is still written.
						sqlQuery = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime( endDate) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'" ;
						myCommand.CommandText = string.Format(sqlQuery, Name);
						myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						myCommand.Parameters.AddWithValue("@BillID", billArray[i]);
						myConnection.Open();
						int i1 = myCommand.ExecuteNonQuery();
	
					} catch (SqlException error) {
						SqlExceptionError(error);
						
						return false;
					} finally {
						myConnection.Close();
					}
					InsertLogEntry( SqlTransactionType.Update, "Bill",billArray[i]);
				}
			}
			return true;
		}
		/// <summary>
		/// Gets the amount array for the bill and returns its element at index type, so type is
		/// both passed to GetBillAmountArray and used as the index.
		/// </summary>
		double GetBillAmount( string billID, short type) {
			double[] values = GetBillAmountArray( billID, type);
			return values[type] ;
		}
	}
}
