/*
 * Marks unbilled bills as the last bill of their order agreement, with two variants that use
 * different selection rules. Both follow one pipeline: count the candidate bills, size a string
 * array by that count and fill it with BillIDs, blank out entries that later per-bill queries
 * disqualify, then set LastBill on each entry still non-empty and write a log entry for it. Each
 * query opens and closes the shared SqlConnection around itself, so the steps run strictly in
 * sequence. GetBillAmount returns one element, chosen by type, from an amount array.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Security.Principal;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using Ekonomi;

namespace Ekonomi
{
	public partial class CustomerGroupAdd : System.Windows.Forms.Form
	{
		/// <summary>
		/// Selects bills linked through AgreementPost to an agreement that is cancelled or not
		/// renewing and has KeepBilling off. It returns false when there are no candidates, on any
		/// SqlException, or when a bill's customer cannot be found, and true otherwise, even if no
		/// bill ends up updated.
		/// </summary>
		private bool OLD_UpdateLastBills()
		{
			bool result;
			bool bool2 = false;
			new SqlConnection();
			SqlConnection sqlcon = ConnectToDatabase(databaseConnection2);
			int num = 0;
			try
			{
				SqlCommand sqlcom = new SqlCommand();
				sqlcom.Connection = sqlcon;
				sqlcom.CommandType = CommandType.Text;
				string query = "";
				// The join goes through AgreementPost, so a bill reached through two posts is
				// counted twice and later appears twice in the array.
				query = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				sqlcom.CommandText = string.Format(query, Name);
				sqlcon.Open();
				SqlDataReader sqlread = sqlcom.ExecuteReader();
				if (sqlread.HasRows)
				{
					sqlread.Read();
					num = Convert.ToInt32(sqlread["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				bool2 = false;
				result = bool2;
				return result;
			}
			finally
			{
				sqlcon.Close();
			}
			// With no candidates the method stops here and reports false, the same result as a SQL
			// error.
			if (num == 0)
			{
				result = false;
				return result;
			}
			// Each slot starts as an empty string because later steps treat an empty slot as a
			// dropped bill, and IsNullOrEmpty skips it.
			string[] array = new string[num];
			int num2 = 0;
			int num3 = array.Length - 1;
			for (int num4 = num2; num4 <= num3; ++num4)
			{
				array[num4] = "";
			}
			try
			{
				SqlCommand sqlcom2 = new SqlCommand();
				sqlcom2.Connection = sqlcon;
				sqlcom2.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				sqlcom2.CommandText = string.Format(query, Name);
				sqlcon.Open();
				SqlDataReader sqlread2 = sqlcom2.ExecuteReader();
				// num is reused as the write index, which relies on this query returning no more
				// rows than the count query just returned.
				num = 0;
				if (sqlread2.HasRows)
				{
					while (sqlread2.Read())
					{
						array[num] = sqlread2["BillID"].ToString();
						++num;
					}
				}
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
				bool2 = false;
				result = bool2;
				return result;
			}
			finally
			{
				sqlcon.Close();
			}
			// A bill that still has any active, renewing, uncancelled, unterminated agreement through
			// AgreementPost is dropped, because another agreement keeps it billing.
			int num5 = 0;
			int num6 = array.Length - 1;
			for (int num4 = num5; num4 <= num6; ++num4)
			{
				try
				{
					SqlCommand sqlcom3 = new SqlCommand();
					sqlcom3.Connection = sqlcon;
					sqlcom3.CommandType = CommandType.Text;
					string query = "";
					query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					sqlcom3.CommandText = string.Format(query, Name);
					sqlcom3.Parameters.AddWithValue("@BillID", array[num4]);
					sqlcon.Open();
					SqlDataReader sqlread3 = sqlcom3.ExecuteReader();
					if (sqlread3.HasRows)
					{
						while (sqlread3.Read())
						{
							// Any row at all is enough to blank the entry; the ID that is read is
							// not kept.
							sqlread3["OrderAgreementID"].ToString();
							array[num4] = "";
						}
					}
				}
				catch (SqlException ex3)
				{
					SqlExceptionError(ex3);
					bool2 = false;
					result = bool2;
					return result;
				}
				finally
				{
					sqlcon.Close();
				}
			}
			DateTime startDate = DateTime.Now;
			string custID = "";
			int num7 = 0;
			int num8 = array.Length - 1;
			for (int num4 = num7; num4 <= num8; ++num4)
			{
				// Only bills that survived the renewal check get the customer lookup and date
				// check.
				if (!string.IsNullOrEmpty(array[num4]))
				{
					try
					{
						SqlCommand sqlcom4 = new SqlCommand();
						sqlcom4.Connection = sqlcon;
						sqlcom4.CommandType = CommandType.Text;
						string query = "";
						query = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
						sqlcom4.CommandText = string.Format(query, Name);
						sqlcom4.Parameters.AddWithValue("@BillID", array[num4]);
						sqlcon.Open();
						SqlDataReader sqlread4 = sqlcom4.ExecuteReader();
						if (sqlread4.HasRows)
						{
							sqlread4.Read();
							custID = sqlread4["CustomerID"].ToString();
						}
						else
						{
							// A missing customer aborts the whole pass with false. No bill has
							// been updated at this point, because all updates come in the last
							// loop.
							MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							result = false;
							return result;
						}
					}
					catch (SqlException ex4)
					{
						SqlExceptionError(ex4);
						bool2 = false;
						result = bool2;
						return result;
					}
					finally
					{
						sqlcon.Close();
					}
					try
					{
						SqlCommand sqlcom5 = new SqlCommand();
						sqlcom5.Connection = sqlcon;
						sqlcom5.CommandType = CommandType.Text;
						string query = "";
						query = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
						sqlcom5.CommandText = string.Format(query, Name);
						sqlcom5.Parameters.AddWithValue("@CustomerID", custID);
						sqlcon.Open();
						SqlDataReader sqlread5 = sqlcom5.ExecuteReader();
						if (sqlread5.HasRows)
						{
							// Every active, unterminated agreement of the customer is checked, and
							// any single one can drop the bill. For example, StartDate 2020-01-10
							// with Length 12 gives 2021-01-10, so a BillDate of 2020-12-10 is
							// earlier and drops it. KeepBilling true also drops it.
							while (sqlread5.Read())
							{
								startDate = Convert.ToDateTime(sqlread5["StartDate"].ToString());
								DateTime dateTime2 = startDate.AddMonths((int)Convert.ToInt16(sqlread5["Length"].ToString()));
								if (Convert.ToDateTime(sqlread5["BillDate"].ToString()) < dateTime2 || Convert.ToBoolean(sqlread5["KeepBilling"].ToString()) == true)
								{
									array[num4] = "";
								}
							}
						}
					}
					catch (SqlException ex5)
					{
						SqlExceptionError(ex5);
						bool2 = false;
						result = bool2;
						return result;
					}
					finally
					{
						sqlcon.Close();
					}
				}
			}
			// One timestamp is taken before the loop, so every bill updated in this pass gets the
			// same DateModified.
			DateTime now = DateTime.Now;
			int num9 = 0;
			int num10 = array.Length - 1;
			for (int num4 = num9; num4 <= num10; ++num4)
			{
				if (!string.IsNullOrEmpty(array[num4]))
				{
					try
					{
						SqlCommand sqlcom6 = new SqlCommand();
						sqlcom6.Connection = sqlcon;
						sqlcom6.CommandType = CommandType.Text;
						string query = "";
						// The update has no LastBill condition, so a bill that is already marked,
						// or is listed twice, is written again.
						query = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
						sqlcom6.CommandText = string.Format(query, Name);
						sqlcom6.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
						sqlcom6.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						sqlcom6.Parameters.AddWithValue("@BillID", array[num4]);
						sqlcon.Open();
						int num11 = sqlcom6.ExecuteNonQuery();
					}
					catch (SqlException ex6)
					{
						SqlExceptionError(ex6);
						bool2 = false;
						result = bool2;
						return result;
					}
					finally
					{
						sqlcon.Close();
					}
					// The log entry is written after each update attempt, so a duplicated BillID
					// produces a second log entry.
					InsertLogEntry(SqlTransactionType.Update, "Bill", array[num4]);
				}
			}
			result = true;
			return result;
		}

		/// <summary>
		/// Starts from every bill that is active, not billed, not terminated and not in collection.
		/// Like the older variant, it returns false when there are no candidates or on any
		/// SqlException, and true once all steps finish.
		/// </summary>
		private bool NewUpdateLastBills()
		{
			bool result;
			new SqlConnection();
			SqlConnection sqlcon = ConnectToDatabase(databaseConnection2);
			int num = 0;
			try
			{
				SqlCommand sqlcom = new SqlCommand();
				sqlcom.Connection = sqlcon;
				sqlcom.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlcom.CommandText = string.Format(query, Name);
				sqlcon.Open();
				SqlDataReader sqlread = sqlcom.ExecuteReader();
				if (sqlread.HasRows)
				{
					sqlread.Read();
					num = Convert.ToInt32(sqlread["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				bool bool4 = false;
				result = bool4;
				return result;
			}
			finally
			{
				sqlcon.Close();
			}
			// No candidate bills gives false, the same value a SQL error returns.
			if (num == 0)
			{
				result = false;
				return result;
			}
			string[] array = new string[num];
			int num2 = 0;
			int num3 = array.Length - 1;
			for (int num4 = num2; num4 <= num3; ++num4)
			{
				array[num4] = "";
			}
			try
			{
				SqlCommand sqlcom2 = new SqlCommand();
				sqlcom2.Connection = sqlcon;
				sqlcom2.CommandType = CommandType.Text;
				string query = "";
				query = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlcom2.CommandText = string.Format(query, Name);
				sqlcon.Open();
				SqlDataReader sqlread2 = sqlcom2.ExecuteReader();
				// num is reset and reused as the write index into the array sized by the count
				// query.
				num = 0;
				if (sqlread2.HasRows)
				{
					while (sqlread2.Read())
					{
						array[num] = sqlread2["BillID"].ToString();
						++num;
					}
				}
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
				bool bool4 = false;
				result = bool4;
				return result;
			}
			finally
			{
				sqlcon.Close();
			}
			int num5 = 0;
			int num6 = array.Length - 1;
			for (int num4 = num5; num4 <= num6; ++num4)
			{
				try
				{
					SqlCommand sqlcom3 = new SqlCommand();
					sqlcom3.Connection = sqlcon;
					sqlcom3.CommandType = CommandType.Text;
					string query = "";
					// Agreements are matched by customer, not through AgreementPost, so any
					// active, uncancelled, unterminated agreement of the customer drops the bill,
					// whatever its Renew flag.
					query = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					sqlcom3.CommandText = string.Format(query, Name);
					sqlcom3.Parameters.AddWithValue("@BillID", array[num4]);
					sqlcon.Open();
					SqlDataReader sqlread3 = sqlcom3.ExecuteReader();
					if (sqlread3.HasRows)
					{
						while (sqlread3.Read())
						{
							sqlread3["OrderAgreementID"].ToString();
							array[num4] = "";
						}
					}
				}
				catch (SqlException ex3)
				{
					SqlExceptionError(ex3);
					bool bool4 = false;
					result = bool4;
					return result;
				}
				finally
				{
					sqlcon.Close();
				}
			}
			DateTime startDate = DateTime.Now;
			int num7 = 0;
			int num9 = array.Length - 1;
			for (int num4 = num7; num4 <= num9; ++num4)
			{
				// After the previous loop, a surviving bill's customer has no active, uncancelled,
				// unterminated agreement. The agreements read below are therefore cancelled ones,
				// and each needs a CancelDate and CancelTime.
				if (!string.IsNullOrEmpty(array[num4]))
				{
					try
					{
						SqlCommand sqlcom4 = new SqlCommand();
						sqlcom4.Connection = sqlcon;
						sqlcom4.CommandType = CommandType.Text;
						string query = "";
						query = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
						sqlcom4.CommandText = string.Format(query, Name);
						sqlcom4.Parameters.AddWithValue("@BillID", array[num4]);
						sqlcon.Open();
						SqlDataReader sqlread4 = sqlcom4.ExecuteReader();
						if (sqlread4.HasRows)
						{
							// The loop stops at the first agreement that blanks the entry, so
							// later agreements of the same customer are not read.
							while (sqlread4.Read() && !(array[num4] == ""))
							{
								startDate = Convert.ToDateTime(sqlread4["StartDate"].ToString());
								// Length and CancelTime are read as Int16 month counts, so their
								// values must fit in a short.
								DateTime dateTime = startDate.AddMonths((int)Convert.ToInt16(sqlread4["Length"].ToString()));
								DateTime dateTime3 = Convert.ToDateTime(sqlread4["CancelDate"].ToString());
								DateTime dateTime4 = dateTime3.AddMonths((int)Convert.ToInt16(sqlread4["CancelTime"].ToString()));
								// The bill is kept only if BillDate has reached the end of the
								// agreement term and the cancel period does not run past BillDate.
								// For example, a term ending 2021-01-15 with CancelDate 2020-12-01
								// and CancelTime 3 gives 2021-03-01, which is later than a BillDate
								// of 2021-02-01, so the bill is dropped.
								if (Convert.ToDateTime(sqlread4["BillDate"].ToString()) < dateTime)
								{
									array[num4] = "";
								}
								if (Convert.ToDateTime(sqlread4["BillDate"].ToString()) >= dateTime && dateTime4 > Convert.ToDateTime(sqlread4["BillDate"].ToString()))
								{
									array[num4] = "";
								}
							}
						}
					}
					catch (SqlException ex4)
					{
						SqlExceptionError(ex4);
						bool bool4 = false;
						result = bool4;
						return result;
					}
					finally
					{
						sqlcon.Close();
					}
				}
			}
			// All updates in this pass share this single timestamp.
			DateTime now = DateTime.Now;
			int num10 = 0;
			int num11 = array.Length - 1;
			for (int num4 = num10; num4 <= num11; ++num4)
			{
				if (!string.IsNullOrEmpty(array[num4]))
				{
					try
					{
						SqlCommand sqlcom5 = new SqlCommand();
						sqlcom5.Connection = sqlcon;
						sqlcom5.CommandType = CommandType.Text;
						string query = "";
						// The LastBill = 'False' condition leaves already-marked bills unchanged,
						// but the log entry below is still written because the affected row count
						// is not checked.
						query = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
						sqlcom5.CommandText = string.Format(query, Name);
						sqlcom5.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
						sqlcom5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						sqlcom5.Parameters.AddWithValue("@BillID", array[num4]);
						sqlcon.Open();
						int num8 = sqlcom5.ExecuteNonQuery();
					}
					catch (SqlException ex5)
					{
						SqlExceptionError(ex5);
						bool bool4 = false;
						result = bool4;
						return result;
					}
					finally
					{
						sqlcon.Close();
					}
					InsertLogEntry(SqlTransactionType.Update, "Bill", array[num4]);
				}
			}
			// True only means that every step ran without a SqlException; it does not mean any
			// bill was marked.
			result = true;
			return result;
		}

		/// <summary>
		/// type serves as the index into the array that GetBillAmountArray returns for the bill, so
		/// it must be a valid index of that array.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return GetBillAmountArray(billID, type)[(int)type];
		}
	}
}
