/*
 * Marks unpaid, active bills as last bills by setting LastBill = 'True' in the Bill table, with
 * two variants that judge in different ways whether a bill's agreements have run out. Each variant
 * counts the candidate bills and reads their IDs into an array sized from that count. It then
 * blanks, with an empty string, every entry that still has a live agreement or whose agreement
 * dates show that billing continues. The IDs that remain non-empty are updated and logged. The one
 * connection is opened and closed around every single query, and any SqlException is reported
 * through SqlExceptionError and ends the method with false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Note : Form
	{
		/// <summary>
		/// Candidates are active, unbilled bills linked through AgreementPost to an active,
		/// unterminated agreement that is cancelled or not renewing and has KeepBilling false.
		/// Returns false when there are no candidates or a query fails, and true once the update
		/// pass has finished.
		/// </summary>
		private bool OLD_UpdateLastBills()
		{
			// Compared with each agreement's KeepBilling in the date check, so any agreement of
			// the customer with KeepBilling true keeps the bill from being marked.
			bool keepBillingFlag = true;
			SqlConnection connection = ConnectToDatabase(databaseConnection2);
			int count = 0;
			string cmdText = "";
			try
			{
				SqlCommand countCommand = new SqlCommand();
				countCommand.Connection = connection;
				countCommand.CommandType = CommandType.Text;
				cmdText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				countCommand.CommandText = string.Format(cmdText, Name);
				connection.Open();
				SqlDataReader countReader = countCommand.ExecuteReader();
				if (countReader.HasRows)
				{
					countReader.Read();
					// This count sizes the ID array, so the next query must yield no more rows
					// than it reports.
					count = Convert.ToInt32(countReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				connection.Close();
			}

			// No candidates gives false, the same value a SQL error gives.
			if (count == 0)
			{
				return false;
			}

			// An empty string marks a bill as excluded, and every later loop skips such entries
			// through IsNullOrEmpty.
			string[] billIds = new string[count];
			for (int index = 0; index < billIds.Length; index++)
			{
				billIds[index] = "";
			}

			try
			{
				SqlCommand billCommand = new SqlCommand();
				billCommand.Connection = connection;
				billCommand.CommandType = CommandType.Text;
				cmdText = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				billCommand.CommandText = string.Format(cmdText, Name);
				connection.Open();
				SqlDataReader billReader = billCommand.ExecuteReader();
				// count is reused here as the write index into billIds.
				count = 0;
				if (billReader.HasRows)
				{
					while (billReader.Read())
					{
						billIds[count] = billReader["BillID"].ToString();
						count++;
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
				connection.Close();
			}

			// A bill is dropped if any of its posts links to an active, renewing agreement that is neither
			// cancelled nor terminated.
			for (int index = 0; index < billIds.Length; index++)
			{
				try
				{
					SqlCommand agreementCommand = new SqlCommand();
					agreementCommand.Connection = connection;
					agreementCommand.CommandType = CommandType.Text;
					cmdText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					agreementCommand.CommandText = string.Format(cmdText, Name);
					agreementCommand.Parameters.AddWithValue("@BillID", billIds[index]);
					connection.Open();
					SqlDataReader agreementReader = agreementCommand.ExecuteReader();
					if (agreementReader.HasRows)
					{
						while (agreementReader.Read())
						{
							// A single matching row is enough to exclude the bill; the loop only
							// drains the reader.
							billIds[index] = "";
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
					connection.Close();
				}
			}

			// Overwritten for each remaining bill and then used by the date query that follows.
			string customerId = "";
			for (int index = 0; index < billIds.Length; index++)
			{
				if (string.IsNullOrEmpty(billIds[index]))
				{
					continue;
				}

				try
				{
					SqlCommand customerCommand = new SqlCommand();
					customerCommand.Connection = connection;
					customerCommand.CommandType = CommandType.Text;
					cmdText = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
					customerCommand.CommandText = string.Format(cmdText, Name);
					customerCommand.Parameters.AddWithValue("@BillID", billIds[index]);
					connection.Open();
					SqlDataReader customerReader = customerCommand.ExecuteReader();
					if (!customerReader.HasRows)
					{
						MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
					customerReader.Read();
					// Only the first row is read, so the bill is taken to belong to one customer.
					customerId = customerReader["CustomerID"].ToString();
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return false;
				}
				finally
				{
					connection.Close();
				}

				try
				{
					SqlCommand dateCommand = new SqlCommand();
					dateCommand.Connection = connection;
					dateCommand.CommandType = CommandType.Text;
					// Scans every active, unterminated agreement of the customer, not only the
					// agreements posted to this bill.
					cmdText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
					dateCommand.CommandText = string.Format(cmdText, Name);
					dateCommand.Parameters.AddWithValue("@CustomerID", customerId);
					connection.Open();
					SqlDataReader dateReader = dateCommand.ExecuteReader();
					if (dateReader.HasRows)
					{
						while (dateReader.Read())
						{
							DateTime startDate = Convert.ToDateTime(dateReader["StartDate"].ToString());
							// The term ends Length months after StartDate, so a start on the 15th
							// with Length 12 ends on the 15th of the same month a year later.
							DateTime endDate = startDate.AddMonths(Convert.ToInt16(dateReader["Length"].ToString()));
							// Any one agreement whose BillDate falls before its term end, or that
							// keeps billing, clears the bill, and a later row cannot restore it.
							if (Convert.ToDateTime(dateReader["BillDate"].ToString()) < endDate || Convert.ToBoolean(dateReader["KeepBilling"].ToString()) == keepBillingFlag)
							{
								billIds[index] = "";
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
					connection.Close();
				}
			}

			// Taken once, so every bill updated in this run carries the same DateModified.
			DateTime modifiedDate = DateTime.Now;
			for (int index = 0; index < billIds.Length; index++)
			{
				if (string.IsNullOrEmpty(billIds[index]))
				{
					continue;
				}

				try
				{
					SqlCommand updateCommand = new SqlCommand();
					updateCommand.Connection = connection;
					updateCommand.CommandType = CommandType.Text;
					cmdText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
					updateCommand.CommandText = string.Format(cmdText, Name);
					updateCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(modifiedDate));
					// A null user name is stored as DBNull.
					updateCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
					updateCommand.Parameters.AddWithValue("@BillID", billIds[index]);
					connection.Open();
					updateCommand.ExecuteNonQuery();
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return false;
				}
				finally
				{
					connection.Close();
				}
				// Logged after the connection is closed, and only when the update did not throw.
				InsertLogEntry(SqlTransactionType.Update, "Bill", billIds[index]);
			}
			return true;
		}

		/// <summary>
		/// Candidates are active bills that are unbilled, not terminated and not in collection.
		/// Agreements are matched through the bill's CustomerID rather than through AgreementPost,
		/// and cancellation notice periods are taken into account. Returns false on no candidates
		/// or on error, and true otherwise.
		/// </summary>
		private bool NewUpdateLastBills()
		{
			SqlConnection connection = ConnectToDatabase(databaseConnection2);
			int count = 0;
			string cmdText = "";
			try
			{
				SqlCommand countCommand = new SqlCommand();
				countCommand.Connection = connection;
				countCommand.CommandType = CommandType.Text;
				cmdText = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				countCommand.CommandText = string.Format(cmdText, Name);
				connection.Open();
				SqlDataReader countReader = countCommand.ExecuteReader();
				if (countReader.HasRows)
				{
					countReader.Read();
					count = Convert.ToInt32(countReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				connection.Close();
			}

			if (count == 0)
			{
				return false;
			}

			// Empty entries mean excluded, as in the older variant, and later loops skip them.
			string[] billIds = new string[count];
			for (int index = 0; index < billIds.Length; index++)
			{
				billIds[index] = "";
			}

			try
			{
				SqlCommand billCommand = new SqlCommand();
				billCommand.Connection = connection;
				billCommand.CommandType = CommandType.Text;
				cmdText = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				billCommand.CommandText = string.Format(cmdText, Name);
				connection.Open();
				SqlDataReader billReader = billCommand.ExecuteReader();
				// Reset so that it serves as the write index while the IDs are read.
				count = 0;
				if (billReader.HasRows)
				{
					while (billReader.Read())
					{
						billIds[count] = billReader["BillID"].ToString();
						count++;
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
				connection.Close();
			}

			for (int index = 0; index < billIds.Length; index++)
			{
				try
				{
					SqlCommand agreementCommand = new SqlCommand();
					agreementCommand.Connection = connection;
					agreementCommand.CommandType = CommandType.Text;
					// Any active, uncancelled, unterminated agreement of the customer clears the
					// bill, whether it renews or not, so the date step only sees customers whose
					// active agreements are all cancelled.
					cmdText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					agreementCommand.CommandText = string.Format(cmdText, Name);
					agreementCommand.Parameters.AddWithValue("@BillID", billIds[index]);
					connection.Open();
					SqlDataReader agreementReader = agreementCommand.ExecuteReader();
					if (agreementReader.HasRows)
					{
						while (agreementReader.Read())
						{
							// One row is enough; the loop only drains the reader.
							billIds[index] = "";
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
					connection.Close();
				}
			}

			for (int index = 0; index < billIds.Length; index++)
			{
				if (string.IsNullOrEmpty(billIds[index]))
				{
					continue;
				}

				try
				{
					SqlCommand dateCommand = new SqlCommand();
					dateCommand.Connection = connection;
					dateCommand.CommandType = CommandType.Text;
					// Reads the term and the cancellation fields of every active, unterminated
					// agreement of the bill's customer.
					cmdText = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
					dateCommand.CommandText = string.Format(cmdText, Name);
					dateCommand.Parameters.AddWithValue("@BillID", billIds[index]);
					connection.Open();
					SqlDataReader dateReader = dateCommand.ExecuteReader();
					if (dateReader.HasRows)
					{
						// Stops reading as soon as an earlier agreement row has already cleared
						// the bill.
						while (dateReader.Read() && billIds[index] != "")
						{
							DateTime startDate = Convert.ToDateTime(dateReader["StartDate"].ToString());
							DateTime endDate = startDate.AddMonths(Convert.ToInt16(dateReader["Length"].ToString()));
							DateTime cancelDate = Convert.ToDateTime(dateReader["CancelDate"].ToString());
							// The notice period ends CancelTime months after CancelDate.
							DateTime cancelEndDate = cancelDate.AddMonths(Convert.ToInt16(dateReader["CancelTime"].ToString()));
							// A BillDate still inside the contract term means this is not the last
							// bill.
							if (Convert.ToDateTime(dateReader["BillDate"].ToString()) < endDate)
							{
								billIds[index] = "";
							}
							// The contract term is over, but the notice period runs past the bill
							// date, so billing continues.
							if (Convert.ToDateTime(dateReader["BillDate"].ToString()) >= endDate && cancelEndDate > Convert.ToDateTime(dateReader["BillDate"].ToString()))
							{
								// With a term ending before BillDate and a notice end after it,
								// the bill is cleared; if both end on or before BillDate, no row
								// clears it and the bill is marked.
								billIds[index] = "";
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
					connection.Close();
				}
			}

			DateTime modifiedDate = DateTime.Now;
			for (int index = 0; index < billIds.Length; index++)
			{
				if (string.IsNullOrEmpty(billIds[index]))
				{
					continue;
				}

				try
				{
					SqlCommand updateCommand = new SqlCommand();
					updateCommand.Connection = connection;
					updateCommand.CommandType = CommandType.Text;
					// The LastBill = 'False' condition leaves bills that are already flagged
					// untouched, though the log entry below is still written for them.
					cmdText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
					updateCommand.CommandText = string.Format(cmdText, Name);
					updateCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(modifiedDate));
					updateCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
					updateCommand.Parameters.AddWithValue("@BillID", billIds[index]);
					connection.Open();
					updateCommand.ExecuteNonQuery();
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return false;
				}
				finally
				{
					connection.Close();
				}
				// Written whether or not the UPDATE changed a row.
				InsertLogEntry(SqlTransactionType.Update, "Bill", billIds[index]);
			}
			return true;
		}

		/// <summary>
		/// Returns the amount of the given type by indexing GetBillAmountArray's result with the
		/// type value, so type must be a valid index into that array.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return GetBillAmountArray(billID, type)[(int)type];
		}
	}
}
