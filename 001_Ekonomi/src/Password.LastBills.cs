/*
 * Finds unbilled bills that should be the final bill of their order agreement and sets
 * Bill.LastBill to true, in two variants that differ in how candidates and agreements are chosen.
 * Both follow the same steps: count the candidates, size a string array, load the bill IDs, blank
 * out each ID that a live agreement or its dates still keep billing, then update and log each ID
 * left over. A blanked entry means "not a last bill", and every later loop skips it. One
 * SqlConnection is opened and closed around each query. Any SqlException is passed to
 * SqlExceptionError and ends the method with false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Password : Form
	{
		/// <summary>
		/// Candidates are active, unbilled bills posted to an active, non-terminated agreement that
		/// is cancelled or not renewing and does not keep billing. Returns false when there are no
		/// candidates, when a query throws, or when a bill has no customer row. Otherwise it
		/// returns true, even if nothing ends up marked.
		/// </summary>
		private bool OLD_UpdateLastBills()
		{
			bool result = true;
			SqlConnection sqlConnection = new SqlConnection();
			// Every query in the method reuses this connection. Each block opens it and its
			// finally closes it, because calling Open on a connection that is already open throws.
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string[] array = null;
			int num;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string value = "";
				// Uses the same joins and filters as the ID query further down, so the count
				// matches the number of IDs read and can size the array.
				value = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				// The query text has no format placeholders, so Format returns it unchanged.
				sqlCommand.CommandText = string.Format(value, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
				else
				{
					num = 0;
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
				return result;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// With no candidates the method stops here and reports false rather than true.
			if (num == 0)
			{
				result = false;
				return result;
			}
			// Each slot starts as an empty string so that a slot never filled reads the same as a
			// cleared one.
			array = new string[num];
			int num2 = 0;
			int num3 = array.Length - 1;
			for (int i = num2; i <= num3; i++)
			{
				array[i] = "";
			}

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string value2 = "";
				value2 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				sqlCommand.CommandText = string.Format(value2, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
				// num is reused as the write index into the array. If fewer rows come back than
				// were counted, the trailing slots stay empty and are skipped later.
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
			catch (SqlException e2)
			{
				this.SqlExceptionError(e2);
				result = false;
				return result;
			}
			finally
			{
				sqlConnection2.Close();
			}
			int num4 = 0;
			int num5 = array.Length - 1;
			// Drops any bill that is still linked to an agreement that is active, renewing, not cancelled
			// and not terminated. Such a bill will be billed again, so it is not a last bill.
			for (int i = num4; i <= num5; i++)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string value3 = "";
					value3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					sqlCommand.CommandText = string.Format(value3, this.Name);
					sqlCommand.Parameters.AddWithValue("@BillID", array[i] ?? "");
					sqlConnection2.Open();
					SqlDataReader sqlDataReader3 = sqlCommand.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							sqlDataReader3["OrderAgreementID"].ToString();
							// A single matching agreement is enough to clear the slot. Further
							// rows only clear it again.
							array[i] = "";
						}
					}
				}
				catch (SqlException e3)
				{
					this.SqlExceptionError(e3);
					result = false;
					return result;
				}
				finally
				{
					sqlConnection2.Close();
				}
			}
			DateTime now = DateTime.Now;
			DateTime now2 = DateTime.Now;
			string text = "";
			int num6 = 0;
			int num7 = array.Length - 1;
			for (int i = num6; i <= num7; i++)
			{
				// Only IDs that survived the renewal check reach the customer and date checks.
				if (!string.IsNullOrEmpty(array[i]))
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection2;
						sqlCommand.CommandType = CommandType.Text;
						string value4 = "";
						// The customer is needed because the next query looks at all of that
						// customer's agreements, not only the one posted to this bill.
						value4 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
						sqlCommand.CommandText = string.Format(value4, this.Name);
						sqlCommand.Parameters.AddWithValue("@BillID", array[i]);
						sqlConnection2.Open();
						SqlDataReader sqlDataReader4 = sqlCommand.ExecuteReader();
						if (sqlDataReader4.HasRows)
						{
							sqlDataReader4.Read();
							text = sqlDataReader4["CustomerID"].ToString();
						}
						else
						{
							// Returning inside the try still runs the finally, so the connection
							// is closed before the method leaves.
							MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							result = false;
							return result;
						}
					}
					catch (SqlException e4)
					{
						this.SqlExceptionError(e4);
						result = false;
						return result;
					}
					finally
					{
						sqlConnection2.Close();
					}
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection2;
						sqlCommand.CommandType = CommandType.Text;
						string value5 = "";
						// Every active, non-terminated agreement of the customer is read. Any one
						// of them can clear the bill.
						value5 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
						sqlCommand.CommandText = string.Format(value5, this.Name);
						sqlCommand.Parameters.AddWithValue("@CustomerID", text ?? "");
						sqlConnection2.Open();
						SqlDataReader sqlDataReader5 = sqlCommand.ExecuteReader();
						if (sqlDataReader5.HasRows)
						{
							while (sqlDataReader5.Read())
							{
								now = Convert.ToDateTime(sqlDataReader5["StartDate"].ToString());
								// The contract end is StartDate plus Length months. For example,
								// StartDate 1 March with Length 12 gives 1 March of the next year.
								DateTime dateTime = now.AddMonths((int)Convert.ToInt16(sqlDataReader5["Length"].ToString()));
								// A BillDate before the contract end means billing continues, so
								// the slot is cleared. result is still true at this point, so the
								// second test clears the slot whenever KeepBilling is true.
								if (Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()) < dateTime || Convert.ToBoolean(sqlDataReader5["KeepBilling"].ToString()) == result)
								{
									array[i] = "";
								}
							}
						}
					}
					catch (SqlException e5)
					{
						this.SqlExceptionError(e5);
						result = false;
						return result;
					}
					finally
					{
						sqlConnection2.Close();
					}
				}
			}
			// One timestamp, taken before the loop, is written to every bill updated in this pass.
			DateTime now3 = DateTime.Now;
			int num8 = 0;
			int num9 = array.Length - 1;
			for (int i = num8; i <= num9; i++)
			{
				if (!string.IsNullOrEmpty(array[i]))
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection2;
						sqlCommand.CommandType = CommandType.Text;
						string value6 = "";
						// Only the surviving IDs reach this statement, and each update touches the
						// one bill with that BillID.
						value6 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
						sqlCommand.CommandText = string.Format(value6, this.Name);
						sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now3) ?? "");
						sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
						sqlCommand.Parameters.AddWithValue("@BillID", array[i]);
						sqlConnection2.Open();
						int num10 = sqlCommand.ExecuteNonQuery();
					}
					catch (SqlException e6)
					{
						this.SqlExceptionError(e6);
						result = false;
						return result;
					}
					finally
					{
						sqlConnection2.Close();
					}
					// The log entry is written only after an update that did not throw, because a
					// thrown SqlException returns before this line.
					this.InsertLogEntry(Password.SqlTransactionType.Update, "Bill", array[i]);
				}
			}
			return true;
		}

		/// <summary>
		/// Candidates come from Bill alone: active, unbilled, not terminated and not marked for
		/// collection. Agreements are matched through the bill's CustomerID instead of
		/// AgreementPost. A bill is cleared when its customer has any active, uncancelled,
		/// non-terminated agreement, or when a cancelled agreement's dates show billing is not
		/// over. Returns false on no candidates or any SqlException, and true otherwise.
		/// </summary>
		private bool NewUpdateLastBills()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string[] array = null;
			int num;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string value = "";
				value = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlCommand.CommandText = string.Format(value, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
				else
				{
					num = 0;
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// As in the older method, an empty candidate set is reported as false.
			if (num == 0)
			{
				return false;
			}
			array = new string[num];
			int num2 = 0;
			int num3 = array.Length - 1;
			for (int i = num2; i <= num3; i++)
			{
				array[i] = "";
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string value2 = "";
				value2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlCommand.CommandText = string.Format(value2, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
				// num becomes the write index. Slots past the last row read stay empty.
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
			catch (SqlException e2)
			{
				this.SqlExceptionError(e2);
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			int num4 = 0;
			int num5 = array.Length - 1;
			for (int i = num4; i <= num5; i++)
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection2;
					sqlCommand.CommandType = CommandType.Text;
					string value3 = "";
					// Renew is not tested here. Any live, uncancelled agreement of the same
					// customer keeps the bill from being a last bill.
					value3 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					sqlCommand.CommandText = string.Format(value3, this.Name);
					// The parameter is bound for every slot, including empty ones. An empty ID
					// selects no agreement, so the slot simply stays empty.
					sqlCommand.Parameters.AddWithValue("@BillID", array[i] ?? "");
					sqlConnection2.Open();
					SqlDataReader sqlDataReader3 = sqlCommand.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							sqlDataReader3["OrderAgreementID"].ToString();
							array[i] = "";
						}
					}
				}
				catch (SqlException e3)
				{
					this.SqlExceptionError(e3);
					return false;
				}
				finally
				{
					sqlConnection2.Close();
				}
			}
			DateTime now = DateTime.Now;
			DateTime now2 = DateTime.Now;
			DateTime now3 = DateTime.Now;
			int num6 = 0;
			int num7 = array.Length - 1;
			for (int i = num6; i <= num7; i++)
			{
				if (!string.IsNullOrEmpty(array[i]))
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection2;
						sqlCommand.CommandType = CommandType.Text;
						string value4 = "";
						// Cancelled agreements are included on purpose, so that their cancellation
						// dates can be weighed below.
						value4 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
						sqlCommand.CommandText = string.Format(value4, this.Name);
						sqlCommand.Parameters.AddWithValue("@BillID", array[i]);
						sqlConnection2.Open();
						SqlDataReader sqlDataReader4 = sqlCommand.ExecuteReader();
						if (sqlDataReader4.HasRows)
						{
							// Reading stops as soon as one agreement has cleared the slot. Later
							// agreements of the same customer are not examined.
							while (sqlDataReader4.Read() && !(array[i] == ""))
							{
								now = Convert.ToDateTime(sqlDataReader4["StartDate"].ToString());
								// Contract end: StartDate plus Length months.
								DateTime dateTime = now.AddMonths((int)Convert.ToInt16(sqlDataReader4["Length"].ToString()));
								now3 = Convert.ToDateTime(sqlDataReader4["CancelDate"].ToString());
								// Notice end: CancelDate plus CancelTime months.
								DateTime dateTime2 = now3.AddMonths((int)Convert.ToInt16(sqlDataReader4["CancelTime"].ToString()));
								// Example: a StartDate at month 0 with Length 12 gives a contract
								// end at month 12, and a CancelDate at month 11 with CancelTime 3
								// gives a notice end at month 14. A BillDate before month 12
								// clears the slot here.
								if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) < dateTime)
								{
									array[i] = "";
								}
								// If the bill date has reached the contract end but the notice
								// period runs past the bill date, billing continues. In the example
								// above, the notice end in month 14 is after a bill in month 13,
								// so the bill is cleared.
								if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) >= dateTime && dateTime2 > Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()))
								{
									array[i] = "";
								}
							}
						}
					}
					catch (SqlException e4)
					{
						this.SqlExceptionError(e4);
						return false;
					}
					finally
					{
						sqlConnection2.Close();
					}
				}
			}
			// All updates in this pass share this one modification time.
			DateTime now4 = DateTime.Now;
			int num8 = 0;
			int num9 = array.Length - 1;
			for (int i = num8; i <= num9; i++)
			{
				if (!string.IsNullOrEmpty(array[i]))
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection2;
						sqlCommand.CommandType = CommandType.Text;
						string value5 = "";
						// The LastBill = 'False' filter leaves bills that are already marked
						// untouched, so their DateModified and UserModified keep their earlier
						// values.
						value5 = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
						sqlCommand.CommandText = string.Format(value5, this.Name);
						sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now4) ?? "");
						sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
						sqlCommand.Parameters.AddWithValue("@BillID", array[i]);
						sqlConnection2.Open();
						int num10 = sqlCommand.ExecuteNonQuery();
					}
					catch (SqlException e5)
					{
						this.SqlExceptionError(e5);
						return false;
					}
					finally
					{
						sqlConnection2.Close();
					}
					// The entry is logged after any update that did not throw, including one whose
					// filter matched no row.
					this.InsertLogEntry(Password.SqlTransactionType.Update, "Bill", array[i]);
				}
			}
			return true;
		}

		/// <summary>
		/// type is passed to GetBillAmountArray and then used as an index into the array it
		/// returns, so it must fall inside that array's bounds.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return this.GetBillAmountArray(billID, type)[(int)type];
		}
	}
}
