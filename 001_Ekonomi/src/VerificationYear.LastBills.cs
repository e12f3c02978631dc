/*
 * Flags bills as the last bill of their agreement period. Each update method counts candidate
 * bills and loads their IDs into a string array sized by that count. It then narrows the array
 * with per-bill queries that overwrite excluded IDs with empty strings, and finally sets LastBill
 * on the IDs that remain and logs each one. Every query runs on the one connection returned by
 * ConnectToDatabase, which each step opens and then closes in its finally block before the next
 * step opens it again. GetBillAmount picks one amount out of GetBillAmountArray.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class VerificationYear : Form
	{
		/// <summary>
		/// Selects active, unbilled bills linked through AgreementPost to an agreement that is
		/// cancelled or not renewing and not kept billing. It then drops bills still tied to a
		/// renewing agreement, and bills whose customer has an agreement inside its term or keeping
		/// billing. Returns false when there are no candidates, when a bill has no customer row, or
		/// after a SqlException is reported through SqlExceptionError; otherwise true. U1 marshals
		/// the bool as a single byte across unmanaged calls.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool OLD_UpdateLastBills()
		{
			bool result = true;
			new SqlConnection();
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			// num first holds the candidate count and is later reused as the write index into the
			// array.
			int num = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string countQuery = "";
				countQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				sqlCommand.CommandText = string.Format(countQuery, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				// Closing in finally frees the shared connection for the next Open, since opening
				// a SqlConnection that is already open throws.
				sqlConnection.Close();
			}
			int num3;
			// With no candidates the method returns before allocating the array, so nothing is
			// updated or logged.
			if (num == 0)
			{
				return false;
			}
			// Each slot starts empty, and an empty slot means no bill or an excluded bill to every
			// later loop, which skips it through IsNullOrEmpty.
			string[] array = new string[num];
			int num2 = 0;
			if (num2 < array.Length)
			{
				do
				{
					array[num2] = "";
					num2++;
				}
				while (num2 < array.Length);
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string billQuery = "";
				billQuery = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				sqlCommand2.CommandText = string.Format(billQuery, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				// The index is reset so the IDs fill the array from slot 0 in reader order.
				num = 0;
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						array[num] = sqlDataReader2["BillID"].ToString();
						num++;
					}
				}
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Pass one checks every candidate, and reading a single matching row is enough to
			// blank it.
			int num4 = 0;
			while (num4 < array.Length)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					string text = "";
					// The bill is still linked to a renewing agreement that is neither cancelled nor
					// terminated, so it keeps billing and is dropped.
					text = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					sqlCommand3.CommandText = string.Format(text, this.Name);
					sqlCommand3.Parameters.AddWithValue("@BillID", array[num4] ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							sqlDataReader3["OrderAgreementID"].ToString();
							array[num4] = "";
						}
					}
				}
				catch (SqlException ex3)
				{
					SqlExceptionError(ex3);
					return false;
				}
				finally
				{
					sqlConnection.Close();
				}
				num4++;
			}
			DateTime now = DateTime.Now;
			string text2 = "";
			// Pass two runs only on IDs that survived pass one, and it looks up the bill's
			// customer first.
			for (num3 = 0; num3 < array.Length; num3++)
			{
				if (!string.IsNullOrEmpty(array[num3]))
				{
					try
					{
						SqlCommand sqlCommand4 = new SqlCommand();
						sqlCommand4.Connection = sqlConnection;
						sqlCommand4.CommandType = CommandType.Text;
						string text3 = "";
						text3 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
						sqlCommand4.CommandText = string.Format(text3, this.Name);
						sqlCommand4.Parameters.AddWithValue("@BillID", array[num3]);
						sqlConnection.Open();
						SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
						if (sqlDataReader4.HasRows)
						{
							sqlDataReader4.Read();
							text2 = sqlDataReader4["CustomerID"].ToString();
						}
						else
						{
							// A bill without a customer row ends the whole run here, so later
							// bills in the array are left unflagged.
							MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return false;
						}
					}
					catch (SqlException ex4)
					{
						SqlExceptionError(ex4);
						return false;
					}
					finally
					{
						sqlConnection.Close();
					}
					try
					{
						SqlCommand sqlCommand5 = new SqlCommand();
						sqlCommand5.Connection = sqlConnection;
						sqlCommand5.CommandType = CommandType.Text;
						string text4 = "";
						// Every active, non-terminated agreement of that customer is checked, not
						// only the one linked to this bill.
						text4 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
						sqlCommand5.CommandText = string.Format(text4, this.Name);
						sqlCommand5.Parameters.AddWithValue("@CustomerID", text2 ?? "");
						sqlConnection.Open();
						SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
						if (sqlDataReader5.HasRows)
						{
							while (sqlDataReader5.Read())
							{
								now = Convert.ToDateTime(sqlDataReader5["StartDate"].ToString());
								// Length is read as an Int16 and counted in months from StartDate.
								DateTime dateTime = now.AddMonths((int)Convert.ToInt16(sqlDataReader5["Length"].ToString()));
								// result is still true here, so the second test blanks the bill
								// when any of the customer's agreements has KeepBilling true.
								// Example: StartDate 2020-01-15 with Length 12 gives a term end of
								// 2021-01-15. A BillDate of 2020-12-01 falls inside that term and
								// blanks the bill, while 2021-02-01 keeps it unless KeepBilling is
								// true.
								if (Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()) < dateTime || Convert.ToBoolean(sqlDataReader5["KeepBilling"].ToString()) == result)
								{
									array[num3] = "";
								}
							}
						}
					}
					catch (SqlException ex5)
					{
						SqlExceptionError(ex5);
						return false;
					}
					finally
					{
						sqlConnection.Close();
					}
				}
			}
			// One timestamp is taken for the whole update pass, so every flagged bill gets the
			// same DateModified.
			DateTime now3 = DateTime.Now;
			for (int num5 = 0; num5 < array.Length; num5++)
			{
				if (!string.IsNullOrEmpty(array[num5]))
				{
					try
					{
						SqlCommand sqlCommand6 = new SqlCommand();
						sqlCommand6.Connection = sqlConnection;
						sqlCommand6.CommandType = CommandType.Text;
						string text5 = "";
						text5 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
						sqlCommand6.CommandText = string.Format(text5, this.Name);
						sqlCommand6.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now3));
						sqlCommand6.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
						sqlCommand6.Parameters.AddWithValue("@BillID", array[num5]);
						sqlConnection.Open();
						num3 = sqlCommand6.ExecuteNonQuery();
					}
					catch (SqlException ex6)
					{
						SqlExceptionError(ex6);
						return false;
					}
					finally
					{
						sqlConnection.Close();
					}
					// The log entry is written after the connection is closed, once for each
					// updated bill ID.
					InsertLogEntry(VerificationYear.SqlTransactionType.Update, "Bill", array[num5]);
				}
			}
			return true;
		}

		/// <summary>
		/// Selects active, unbilled bills that are neither terminated nor marked Collect, without
		/// joining any agreement. It drops each bill whose customer has an active agreement that is
		/// neither cancelled nor terminated, then drops bills still inside an agreement term or
		/// inside a cancellation notice. Its return values follow OLD_UpdateLastBills, except that
		/// there is no exit for a missing customer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool NewUpdateLastBills()
		{
			new SqlConnection();
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			int num4 = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string countQuery = "";
				countQuery = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlCommand.CommandText = string.Format(countQuery, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					num4 = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			if (num4 == 0)
			{
				return false;
			}
			string[] array = new string[num4];
			int num = 0;
			if (num < array.Length)
			{
				do
				{
					array[num] = "";
					num++;
				}
				while (num < array.Length);
			}
			int num2;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string billQuery = "";
				billQuery = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlCommand2.CommandText = string.Format(billQuery, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				// The index is reset so the IDs fill the array from slot 0 in reader order.
				num4 = 0;
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						array[num4] = sqlDataReader2["BillID"].ToString();
						num4++;
					}
				}
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			int num5 = 0;
			DateTime dateTime;
			DateTime now;
			DateTime dateTime2;
			// Any live agreement of the bill's customer blanks the bill, so only bills whose
			// customer has no such agreement reach the date checks.
			while (num5 < array.Length)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					sqlCommand3.CommandText = string.Format(text, this.Name);
					sqlCommand3.Parameters.AddWithValue("@BillID", array[num5] ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							sqlDataReader3["OrderAgreementID"].ToString();
							array[num5] = "";
						}
					}
				}
				catch (SqlException ex3)
				{
					SqlExceptionError(ex3);
					return false;
				}
				finally
				{
					sqlConnection.Close();
				}
				num5++;
			}
			DateTime now2 = DateTime.Now;
			num2 = 0;
			string text2;
			while (num2 < array.Length)
			{
				if (!string.IsNullOrEmpty(array[num2]))
				{
					try
					{
						SqlCommand sqlCommand4 = new SqlCommand();
						sqlCommand4.Connection = sqlConnection;
						sqlCommand4.CommandType = CommandType.Text;
						text2 = "";
						// Cancelled agreements are included here because pass one already removed
						// bills with a live one. A bill whose customer has no active,
						// non-terminated agreement returns no rows and stays flagged.
						text2 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
						sqlCommand4.CommandText = string.Format(text2, this.Name);
						sqlCommand4.Parameters.AddWithValue("@BillID", array[num2]);
						sqlConnection.Open();
						SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
						if (sqlDataReader4.HasRows)
						{
							// The loop stops at the first agreement that blanks the bill, so one
							// agreement is enough to exclude it.
							while (sqlDataReader4.Read() && !(array[num2] == ""))
							{
								now2 = Convert.ToDateTime(sqlDataReader4["StartDate"].ToString());
								// dateTime is the term end, and now becomes the date the
								// cancellation takes effect, which is CancelDate plus CancelTime
								// months.
								dateTime = now2.AddMonths((int)Convert.ToInt16(sqlDataReader4["Length"].ToString()));
								dateTime2 = Convert.ToDateTime(sqlDataReader4["CancelDate"].ToString());
								now = dateTime2.AddMonths((int)Convert.ToInt16(sqlDataReader4["CancelTime"].ToString()));
								// Example: StartDate 2020-01-01 with Length 12 gives a term end of
								// 2021-01-01, and CancelDate 2020-11-01 with CancelTime 3 gives
								// 2021-02-01. A BillDate of 2020-12-15 is inside the term and is
								// blanked here. A BillDate of 2021-01-15 is past the term but
								// before 2021-02-01, so the next test blanks it. A BillDate of
								// 2021-03-01 passes both tests and stays.
								if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) < dateTime)
								{
									array[num2] = "";
								}
								// Past the term end, the bill is kept only if the cancellation
								// takes effect on or before its bill date. When the notice reaches
								// beyond the bill date, billing continues.
								if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) >= dateTime && now > Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()))
								{
									array[num2] = "";
								}
							}
						}
					}
					catch (SqlException ex4)
					{
						SqlExceptionError(ex4);
						return false;
					}
					finally
					{
						sqlConnection.Close();
					}
				}
				num2++;
			}
			// One timestamp is shared by every update in this pass.
			DateTime now3 = DateTime.Now;
			for (int num7 = 0; num7 < array.Length; num7++)
			{
				if (!string.IsNullOrEmpty(array[num7]))
				{
					try
					{
						SqlCommand sqlCommand5 = new SqlCommand();
						sqlCommand5.Connection = sqlConnection;
						sqlCommand5.CommandType = CommandType.Text;
						text2 = "";
						// The LastBill = 'False' condition leaves bills that are already flagged
						// untouched, and in that case ExecuteNonQuery returns 0.
						text2 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
						sqlCommand5.CommandText = string.Format(text2, this.Name);
						sqlCommand5.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now3));
						sqlCommand5.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
						sqlCommand5.Parameters.AddWithValue("@BillID", array[num7]);
						sqlConnection.Open();
						num2 = sqlCommand5.ExecuteNonQuery();
					}
					catch (SqlException ex5)
					{
						SqlExceptionError(ex5);
						return false;
					}
					finally
					{
						sqlConnection.Close();
					}
					// The log entry is written for every surviving ID, whether or not the update
					// changed a row.
					InsertLogEntry(VerificationYear.SqlTransactionType.Update, "Bill", array[num7]);
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the entry at index type from the array that GetBillAmountArray builds for the
		/// same bill and type, so type serves both as an argument and as the index.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return GetBillAmountArray(billID, type)[type];
		}
	}
}
