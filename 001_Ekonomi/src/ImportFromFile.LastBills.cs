/*
 * Flags unbilled bills in the Bill table as last bills (LastBill = 'True') when none of the
 * customer's or bill's agreements still keeps billing going. Both update methods use the same
 * pipeline: count the candidate bills, size a string array to that count, fill it with their
 * BillIDs, then run filter passes that blank out excluded entries, and finally update and log each
 * remaining bill. The empty string is the only exclusion marker shared between passes. One
 * SqlConnection is reused and opened and closed around every command. A SqlException, or a count
 * of zero, makes the method return false; GetBillAmount picks one value from GetBillAmountArray.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ImportFromFile : Form
	{
		/// <summary>
		/// Candidates are bills reached through AgreementPost from an agreement that is cancelled
		/// or not renewing and has KeepBilling false. Later passes clear bills that still have a
		/// renewing agreement, and bills whose customer has an agreement with its bill date before
		/// its end or with KeepBilling true.
		/// </summary>
		private bool OLD_UpdateLastBills()
		{
			// Compared against KeepBilling in the customer pass, so a true KeepBilling on any of
			// the customer's agreements clears the bill.
			bool flag = true;
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			// Holds the candidate count first, then is reused as the write index while BillIDs are
			// read.
			int num = 0;
			string str = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				str = "";
				// This WHERE clause must stay identical to the BillID query below, because the
				// count sizes the array those IDs are written into.
				str = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				// The query has no format placeholders, so Format returns it unchanged; a literal
				// brace added to the SQL would have to be doubled.
				sqlCommand.CommandText = string.Format(str, this.Name);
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
				sqlConnection.Close();
			}

			// Zero candidates returns false, the same value as a database error, so a caller
			// cannot tell the two apart.
			if (num == 0)
			{
				return false;
			}
			// Every slot starts as an empty string so that any slot left unfilled counts as
			// excluded in the later passes. The do-while is safe here because num is at least one.
			string[] array = new string[num];
			int num2 = 0;
			do
			{
				array[num2] = "";
				num2++;
			}
			while (num2 < array.Length);

			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				str = "";
				str = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				sqlCommand2.CommandText = string.Format(str, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				// Reset so BillIDs are stored from index zero in the order the reader returns
				// them.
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
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}

			// Clears any bill still linked through its agreement posts to an active, renewing, uncancelled,
			// unterminated agreement, because that agreement keeps it from being a last bill.
			int num3 = 0;
			// Runs one query per bill, each on its own open and close of the shared connection.
			while (num3 < array.Length)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					str = "";
					str = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					sqlCommand3.CommandText = string.Format(str, this.Name);
					sqlCommand3.Parameters.AddWithValue("@BillID", array[num3]);
					sqlConnection.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							// Any single matching row is enough to exclude the bill; further rows
							// only repeat the same assignment.
							array[num3] = "";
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
					sqlConnection.Close();
				}
				num3++;
			}

			DateTime now = DateTime.Now;
			DateTime dateTime = DateTime.Now;
			string text2 = "";
			string text = "";
			int num5 = 0;
			while (num5 < array.Length)
			{
				if (!string.IsNullOrEmpty(array[num5]))
				{
					try
					{
						SqlCommand sqlCommand5 = new SqlCommand();
						sqlCommand5.Connection = sqlConnection;
						sqlCommand5.CommandType = CommandType.Text;
						text = "";
						// Finds the bill's customer so the next query can check every active
						// agreement of that customer, not only the ones linked to this bill.
						text = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
						sqlCommand5.CommandText = string.Format(text, this.Name);
						sqlCommand5.Parameters.AddWithValue("@BillID", array[num5]);
						sqlConnection.Open();
						SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
						if (!sqlDataReader5.HasRows)
						{
							MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							// Returns before any UPDATE has run, so an unknown customer aborts the
							// whole run without marking anything.
							return false;
						}
						sqlDataReader5.Read();
						text2 = sqlDataReader5["CustomerID"].ToString();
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

					try
					{
						SqlCommand sqlCommand6 = new SqlCommand();
						sqlCommand6.Connection = sqlConnection;
						sqlCommand6.CommandType = CommandType.Text;
						text = "";
						// Only SqlException is caught, so a value that Convert cannot parse in the
						// loop below propagates out of this method.
						text = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
						sqlCommand6.CommandText = string.Format(text, this.Name);
						sqlCommand6.Parameters.AddWithValue("@CustomerID", text2);
						sqlConnection.Open();
						SqlDataReader sqlDataReader6 = sqlCommand6.ExecuteReader();
						if (sqlDataReader6.HasRows)
						{
							while (sqlDataReader6.Read())
							{
								now = Convert.ToDateTime(sqlDataReader6["StartDate"].ToString());
								// Agreement end is StartDate plus Length months; with Length 12, a
								// BillDate one month before that point is earlier than the end and
								// clears the bill.
								dateTime = now.AddMonths((int)Convert.ToInt16(sqlDataReader6["Length"].ToString()));
								if (Convert.ToDateTime(sqlDataReader6["BillDate"].ToString()) < dateTime || Convert.ToBoolean(sqlDataReader6["KeepBilling"].ToString()) == flag)
								{
									array[num5] = "";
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
						sqlConnection.Close();
					}
				}
				num5++;
			}

			// Taken once so every bill updated in this run gets the same DateModified.
			DateTime now2 = DateTime.Now;
			int num6 = 0;
			while (num6 < array.Length)
			{
				if (!string.IsNullOrEmpty(array[num6]))
				{
					try
					{
						SqlCommand sqlCommand7 = new SqlCommand();
						sqlCommand7.Connection = sqlConnection;
						sqlCommand7.CommandType = CommandType.Text;
						str = "";
						// The timestamp is concatenated into the SQL via ConvertToSqlDateTime,
						// while user name and BillID go in as parameters.
						str = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(now2) + "', UserModified = @UserModified WHERE BillID = @BillID";
						sqlCommand7.CommandText = string.Format(str, this.Name);
						sqlCommand7.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
						sqlCommand7.Parameters.AddWithValue("@BillID", array[num6]);
						sqlConnection.Open();
						sqlCommand7.ExecuteNonQuery();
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
					// The log entry is written only after the update succeeded. There is no
					// transaction, so a failure partway through leaves earlier bills already
					// marked and logged.
					InsertLogEntry(SqlTransactionType.Update, "Bill", array[num6]);
				}
				num6++;
			}
			return true;
		}

		/// <summary>
		/// Candidates come from Bill alone: active, unbilled, not terminated and not marked
		/// Collect. A bill is dropped if its customer has any active, uncancelled, unterminated
		/// agreement, or if the dates of the customer's remaining agreements show billing should
		/// continue.
		/// </summary>
		private bool NewUpdateLastBills()
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			int num = 0;
			string str = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				str = "";
				// Must match the WHERE clause of the BillID query below, since this count sizes
				// the array.
				str = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlCommand.CommandText = string.Format(str, this.Name);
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
				sqlConnection.Close();
			}

			// Zero candidates returns false, the same as a database error.
			if (num == 0)
			{
				return false;
			}
			string[] array = new string[num];
			int num2 = 0;
			do
			{
				array[num2] = "";
				num2++;
			}
			while (num2 < array.Length);

			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				str = "";
				str = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				sqlCommand2.CommandText = string.Format(str, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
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
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}

			int num3 = 0;
			while (num3 < array.Length)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					str = "";
					// Links bill and agreement through CustomerID rather than AgreementPost, so
					// any such agreement of the customer excludes the bill.
					str = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					sqlCommand3.CommandText = string.Format(str, this.Name);
					sqlCommand3.Parameters.AddWithValue("@BillID", array[num3]);
					sqlConnection.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							array[num3] = "";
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
					sqlConnection.Close();
				}
				num3++;
			}

			DateTime now = DateTime.Now;
			string text = "";
			int num4 = 0;
			while (num4 < array.Length)
			{
				if (!string.IsNullOrEmpty(array[num4]))
				{
					try
					{
						SqlCommand sqlCommand5 = new SqlCommand();
						sqlCommand5.Connection = sqlConnection;
						sqlCommand5.CommandType = CommandType.Text;
						text = "";
						// Bills still present here have no active uncancelled unterminated
						// agreement, so the rows read are the customer's active, unterminated
						// agreements whose Canceled flag is not 'False'.
						text = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
						sqlCommand5.CommandText = string.Format(text, this.Name);
						sqlCommand5.Parameters.AddWithValue("@BillID", array[num4]);
						sqlConnection.Open();
						SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
						if (sqlDataReader5.HasRows)
						{
							// Stops reading as soon as an earlier row has cleared the entry, since
							// one reason to keep billing is enough.
							while (sqlDataReader5.Read() && !(array[num4] == ""))
							{
								now = Convert.ToDateTime(sqlDataReader5["StartDate"].ToString());
								DateTime value = now.AddMonths((int)Convert.ToInt16(sqlDataReader5["Length"].ToString()));
								DateTime cancelDate = Convert.ToDateTime(sqlDataReader5["CancelDate"].ToString());
								// Cancellation takes effect CancelTime months after CancelDate;
								// with CancelTime 3, the effective point is three months after the
								// cancel date.
								DateTime dateTime3 = cancelDate.AddMonths((int)Convert.ToInt16(sqlDataReader5["CancelTime"].ToString()));
								// BillDate before StartDate plus Length months means the agreement
								// term has not ended, so this is not the last bill.
								if (Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()) < value)
								{
									array[num4] = "";
								}
								// Bill date at or past the end, but the cancellation takes effect
								// after the bill date: billing goes on until then, so the bill is
								// cleared as well.
								if (Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()) >= value && dateTime3 > Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()))
								{
									array[num4] = "";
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
						sqlConnection.Close();
					}
				}
				num4++;
			}

			// One timestamp shared by all updates in this run.
			DateTime now2 = DateTime.Now;
			int num6 = 0;
			while (num6 < array.Length)
			{
				if (!string.IsNullOrEmpty(array[num6]))
				{
					try
					{
						SqlCommand sqlCommand7 = new SqlCommand();
						sqlCommand7.Connection = sqlConnection;
						sqlCommand7.CommandType = CommandType.Text;
						str = "";
						// The LastBill = 'False' condition leaves bills already flagged unchanged,
						// but the log entry below is still written for them because the affected
						// row count is not checked.
						str = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(now2) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
						sqlCommand7.CommandText = string.Format(str, this.Name);
						sqlCommand7.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
						sqlCommand7.Parameters.AddWithValue("@BillID", array[num6]);
						sqlConnection.Open();
						sqlCommand7.ExecuteNonQuery();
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
					InsertLogEntry(SqlTransactionType.Update, "Bill", array[num6]);
				}
				num6++;
			}
			return true;
		}

		/// <summary>
		/// Uses type both as the amount type passed on and as the index into the returned array, so
		/// type must be a valid index into that array.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return GetBillAmountArray(billID, type)[(int)type];
		}
	}
}
