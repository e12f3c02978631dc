/*
 * Sets Bill.LastBill to 'True' on unbilled bills whose agreements show no further billing, stamps
 * DateModified and UserModified, and writes one log entry per flagged bill. Both update methods
 * follow the same pipeline. They count the candidate bills, size a string array to that count and
 * fill it with the bill IDs, then blank out entries that later queries show are still being
 * billed, and finally update the entries left non-empty. One connection from ConnectToDatabase is
 * opened and closed around each single command, and any SqlException goes to SqlExceptionError and
 * ends the method with false. GetBillAmount picks one entry from what GetBillAmountArray returns.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.IO.Compression;

namespace Ekonomi
{
	public partial class StatisticsData:Form
	{
		/// <summary>
		/// Candidates come from a join with AgreementPost and OrderAgreement, so a bill is listed
		/// once per matching post. The method returns false both when there are no candidates and
		/// on a SQL error, and returns true once the update loop finishes.
		/// </summary>
		private bool OLD_UpdateLastBills()
		{
			SqlConnection EKONOMIconnection = new SqlConnection();
			// This one connection serves every command below. Each block opens it, reads and
			// closes it in finally, so no two readers are open on it at once.
			EKONOMIconnection = ConnectToDatabase(databaseConnection2);

			int BILLScount = 0;

			// Count all BILLS that are not billed and not orderagreements that are not canceled, terminated or will be renewed and that dont have keepbilling
			try
			{
				SqlCommand EKONOMIcommand2 = new SqlCommand();
				EKONOMIcommand2.Connection = EKONOMIconnection;
				EKONOMIcommand2.CommandType = CommandType.Text;
				
				string commandString2 = "";
				// The count uses the same WHERE clause as the ID query below, so the array sized
				// from it matches the number of rows that query returns.
				commandString2 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				// The text has no {0} placeholder, so String.Format returns it unchanged and
				// this.Name never reaches the query.
				EKONOMIcommand2.CommandText = String.Format(commandString2, this.Name);
				EKONOMIconnection.Open();
				SqlDataReader EKONOMIreader2 = EKONOMIcommand2.ExecuteReader();
				if (EKONOMIreader2.HasRows)
				{
					EKONOMIreader2.Read();
					// COUNT returns a row even when nothing matches, so a count of zero reaches
					// the check below rather than being skipped here.
					BILLScount = Convert.ToInt32(EKONOMIreader2["COUNT"].ToString());
				}
			}
			catch (System.Data.SqlClient.SqlException exp)
			{
				SqlExceptionError(exp);
				return false;
			}
			finally
			{
				EKONOMIconnection.Close();
			}
			// With no candidates, false is returned without touching any bill, which is the same
			// result as a SQL failure.
			if (BILLScount == 0)
			{
				return false;
			}
			// An empty string marks an entry as excluded, and the later loops test each entry with
			// string.IsNullOrEmpty before using it.
			string[] BILLS = new String[BILLScount];
			for (int i = 0; i < BILLS.Length; i++)
			{
				BILLS[i] = "";
			}
			try
			{

				SqlCommand EKONOMIcommand4 = new SqlCommand();
				EKONOMIcommand4.Connection = EKONOMIconnection;
				EKONOMIcommand4.CommandType = CommandType.Text;
				string commandString = "";
				commandString = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
				EKONOMIcommand4.CommandText = String.Format(commandString, this.Name);

				EKONOMIconnection.Open();
				SqlDataReader EKONOMIreader4 = EKONOMIcommand4.ExecuteReader();
				// BILLScount is reused as the write index, so it ends equal to the number of IDs
				// read.
				BILLScount = 0;
				if (EKONOMIreader4.HasRows)
				{
					while (EKONOMIreader4.Read())
					{
						BILLS[BILLScount] = EKONOMIreader4["BillID"].ToString();
						BILLScount = BILLScount + 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException exp)
			{
				SqlExceptionError(exp);
				return false;
			}
			finally
			{
				EKONOMIconnection.Close();
			}

			// This pass and the customer pass below only ever blank entries and never restore
			// them, so the final set is every bill that neither pass excluded.
			for (int i = 0; i < BILLS.Length; i++)
			{

				//----------
				// Search for later orderagreement
				//----------
				try
				{
					SqlCommand SQLcommand7 = new SqlCommand();
					SQLcommand7.Connection = EKONOMIconnection;
					SQLcommand7.CommandType = CommandType.Text;

					string commandString7 = "";
					// This only looks at agreements linked to this bill through AgreementPost. Any
					// active, renewing agreement that is not canceled or terminated drops the bill, however
					// many such rows there are.
					commandString7 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
					SQLcommand7.CommandText = String.Format(commandString7, this.Name);
					SQLcommand7.Parameters.AddWithValue("@BillID", BILLS[i]);

					EKONOMIconnection.Open();
					SqlDataReader SQLreader7 = SQLcommand7.ExecuteReader();
					string OrderAgreement = "";
					if (SQLreader7.HasRows)
					{
						while (SQLreader7.Read())
						{
							OrderAgreement = SQLreader7["OrderAgreementID"].ToString();
							// One returned row is enough to blank the entry, and further rows only
							// blank it again.
							BILLS[i] = "";
						}
					}
				}
				catch (System.Data.SqlClient.SqlException exp)
				{
					SqlExceptionError(exp);
					return false;
				}
				finally
				{
					EKONOMIconnection.Close();
				}
			}

			DateTime StartDate = DateTime.Now;
			DateTime TerminationDate = DateTime.Now;
			string CustomerID = "";

			// Determine if the bill is activly used
			for (int i = 0; i < BILLS.Length; i++)
			{
				// Only bills that survived the renewal check are looked up here, with one customer
				// query and one agreement query per bill.
				if (!string.IsNullOrEmpty(BILLS[i]))
				{
					// Get CustomerID from bill
					try
					{
						SqlCommand EKONOMIcommand3 = new SqlCommand();
						EKONOMIcommand3.Connection = EKONOMIconnection;
						EKONOMIcommand3.CommandType = CommandType.Text;
						string commandString3 = "";
						commandString3 = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
						EKONOMIcommand3.CommandText = String.Format(commandString3, this.Name);
						EKONOMIcommand3.Parameters.AddWithValue("@BillID", BILLS[i]);

						EKONOMIconnection.Open();
						SqlDataReader EKONOMIreader3 = EKONOMIcommand3.ExecuteReader();
						if (EKONOMIreader3.HasRows)
						{
							EKONOMIreader3.Read();
							// CustomerID is shared across iterations, but the else branch returns,
							// so it is always overwritten before the agreement query uses it.
							CustomerID = EKONOMIreader3["CustomerID"].ToString();
						}
						else
						{
							// A bill row missing here stops the whole run with false. No bill has
							// been updated yet, because updates happen only in the last loop.
							System.Windows.Forms.MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
					}
					catch (System.Data.SqlClient.SqlException exp)
					{
						SqlExceptionError(exp);
						return false;
					}
					finally
					{
						EKONOMIconnection.Close();
					}

					// Get OrderAgreement values
					try
					{
						SqlCommand EKONOMIcommand6 = new SqlCommand();
						EKONOMIcommand6.Connection = EKONOMIconnection;
						EKONOMIcommand6.CommandType = CommandType.Text;
						string commandString6 = "";
						// This reads every active, non-terminated agreement of the customer, not
						// only those linked to the bill, so one agreement elsewhere on the account
						// can keep the bill from being flagged.
						commandString6 = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
						EKONOMIcommand6.CommandText = String.Format(commandString6, this.Name);
						EKONOMIcommand6.Parameters.AddWithValue("@CustomerID", CustomerID);

						EKONOMIconnection.Open();
						SqlDataReader EKONOMIreader6 = EKONOMIcommand6.ExecuteReader();
						if (EKONOMIreader6.HasRows)
						{
							while (EKONOMIreader6.Read())
							{
								StartDate = Convert.ToDateTime(EKONOMIreader6["StartDate"].ToString());
								// Length is a month count. For example, a StartDate on the 15th
								// with Length 12 gives a TerminationDate on the 15th twelve months
								// later, and AddMonths clamps a 31st to the last day of a shorter
								// month.
								TerminationDate = StartDate.AddMonths(Convert.ToInt16(EKONOMIreader6["Length"].ToString()));
								// The bill stays a candidate only if, for every returned
								// agreement, BillDate is on or after TerminationDate and
								// KeepBilling is false. A BillDate equal to TerminationDate counts
								// as reached.
								if (Convert.ToDateTime(EKONOMIreader6["BillDate"].ToString()) < TerminationDate || Convert.ToBoolean(EKONOMIreader6["KeepBilling"].ToString()) == true)
								{
									BILLS[i] = "";
								}
							}
						}
					}
					catch (System.Data.SqlClient.SqlException exp)
					{
						SqlExceptionError(exp);
						return false;
					}
					finally
					{
						EKONOMIconnection.Close();
					}
				}
			}

			// Do update
			DateTime SQLDateModified = DateTime.Now;
			// Every update in this loop uses the single SQLDateModified taken before it, so all
			// bills flagged in one run carry the same timestamp.
			for (int i = 0; i < BILLS.Length; i++)
			{
				if (!string.IsNullOrEmpty(BILLS[i]))
				{
					try
					{
						SqlCommand EKONOMIcommand5 = new SqlCommand();
						EKONOMIcommand5.Connection = EKONOMIconnection;
						EKONOMIcommand5.CommandType = CommandType.Text;
						string commandString5 = "";
						// The timestamp goes into the SQL text as a quoted literal from
						// ConvertToSqlDateTime, while the user and the bill ID are passed as
						// parameters.
						commandString5 = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(SQLDateModified) + "', UserModified = @UserModified WHERE BillID = @BillID";
						EKONOMIcommand5.CommandText = String.Format(commandString5, this.Name);
						// The ?? substitutes an empty string when UserName is null.
						EKONOMIcommand5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						EKONOMIcommand5.Parameters.AddWithValue("@BillID", BILLS[i]);

						EKONOMIconnection.Open();
						int SQLreader5 = EKONOMIcommand5.ExecuteNonQuery();
					}
					catch (System.Data.SqlClient.SqlException exp)
					{
						// An error here returns false after earlier bills in this loop have
						// already been updated and logged. Each UPDATE runs on its own, with no
						// enclosing transaction.
						SqlExceptionError(exp);
						return false;
					}
					finally
					{
						EKONOMIconnection.Close();
					}

					// Log the update
					InsertLogEntry(SqlTransactionType.Update, "Bill", BILLS[i]);
				}
			}
			// True means the loop finished, even if every entry had been blanked and nothing was
			// updated.
			return true;
		}

		/// <summary>
		/// Candidates here come from Bill alone, excluding terminated bills and bills with Collect
		/// set. Agreements are then matched through the bill's CustomerID instead of AgreementPost.
		/// </summary>
		private bool NewUpdateLastBills()
		{
			SqlConnection EKONOMIconnection = new SqlConnection();
			EKONOMIconnection = ConnectToDatabase(databaseConnection2);

			int BILLScount = 0;

			// Count all bills that are active, not billed, not terminated and not sent to collection
			try
			{
				SqlCommand EKONOMIcommand2 = new SqlCommand();
				EKONOMIcommand2.Connection = EKONOMIconnection;
				EKONOMIcommand2.CommandType = CommandType.Text;

				string commandString2 = "";
				// The same WHERE clause is repeated in the ID query below, so the count and the
				// row list describe the same set.
				commandString2 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				EKONOMIcommand2.CommandText = String.Format(commandString2, this.Name);
				EKONOMIconnection.Open();
				SqlDataReader EKONOMIreader2 = EKONOMIcommand2.ExecuteReader();
				if (EKONOMIreader2.HasRows)
				{
					EKONOMIreader2.Read();
					BILLScount = Convert.ToInt32(EKONOMIreader2["COUNT"].ToString());
				}
			}
			catch (System.Data.SqlClient.SqlException exp)
			{
				SqlExceptionError(exp);
				return false;
			}
			finally
			{
				EKONOMIconnection.Close();
			}
			if (BILLScount == 0)
			{
				return false;
			}
			string[] BILLS = new String[BILLScount];
			for (int i = 0; i < BILLS.Length; i++)
			{
				BILLS[i] = "";
			}
			try
			{

				SqlCommand EKONOMIcommand4 = new SqlCommand();
				EKONOMIcommand4.Connection = EKONOMIconnection;
				EKONOMIcommand4.CommandType = CommandType.Text;
				string commandString = "";
				commandString = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
				EKONOMIcommand4.CommandText = String.Format(commandString, this.Name);

				EKONOMIconnection.Open();
				SqlDataReader EKONOMIreader4 = EKONOMIcommand4.ExecuteReader();
				BILLScount = 0;
				if (EKONOMIreader4.HasRows)
				{
					while (EKONOMIreader4.Read())
					{
						BILLS[BILLScount] = EKONOMIreader4["BillID"].ToString();
						BILLScount = BILLScount + 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException exp)
			{
				SqlExceptionError(exp);
				return false;
			}
			finally
			{
				EKONOMIconnection.Close();
			}
			for (int i = 0; i < BILLS.Length; i++)
			{

				//----------
				// Search for later orderagreement
				//----------
				try
				{
					SqlCommand SQLcommand7 = new SqlCommand();
					SQLcommand7.Connection = EKONOMIconnection;
					SQLcommand7.CommandType = CommandType.Text;

					string commandString7 = "";
					// Any active agreement of the customer that is neither canceled nor terminated
					// blanks the bill, whatever its Renew value.
					commandString7 = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
					SQLcommand7.CommandText = String.Format(commandString7, this.Name);
					SQLcommand7.Parameters.AddWithValue("@BillID", BILLS[i]);

					EKONOMIconnection.Open();
					SqlDataReader SQLreader7 = SQLcommand7.ExecuteReader();
					string OrderAgreement = "";
					if (SQLreader7.HasRows)
					{
						while (SQLreader7.Read())
						{
							OrderAgreement = SQLreader7["OrderAgreementID"].ToString();
							BILLS[i] = "";
						}
					}
				}
				catch (System.Data.SqlClient.SqlException exp)
				{
					SqlExceptionError(exp);
					return false;
				}
				finally
				{
					EKONOMIconnection.Close();
				}
			}

			DateTime StartDate = DateTime.Now;
			DateTime TerminationDate = DateTime.Now;
			DateTime CancelDate = DateTime.Now;

			// Determine if the bill is activly used
			for (int i = 0; i < BILLS.Length; i++)
			{
				if (!string.IsNullOrEmpty(BILLS[i]))
				{
					try
					{
						SqlCommand EKONOMIcommand6 = new SqlCommand();
						EKONOMIcommand6.Connection = EKONOMIconnection;
						EKONOMIcommand6.CommandType = CommandType.Text;
						string commandString6 = "";
						// The previous pass blanked every bill whose customer has an active
						// agreement with Canceled = 'False' and Terminated = 'False'. So the rows
						// returned here for a surviving bill have Canceled other than 'False'. A
						// customer with no such rows returns nothing, and the bill stays flagged.
						commandString6 = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
						EKONOMIcommand6.CommandText = String.Format(commandString6, this.Name);
						EKONOMIcommand6.Parameters.AddWithValue("@BillID", BILLS[i]);

						EKONOMIconnection.Open();
						SqlDataReader EKONOMIreader6 = EKONOMIcommand6.ExecuteReader();
						if (EKONOMIreader6.HasRows)
						{
							// BILLS[i] != "" is tested after Read() advances, so the loop stops at
							// the first agreement that blanks the bill and leaves the remaining
							// rows unread.
							while (EKONOMIreader6.Read() && BILLS[i] != "")
							{
								StartDate = Convert.ToDateTime(EKONOMIreader6["StartDate"].ToString());
								TerminationDate = StartDate.AddMonths(Convert.ToInt16(EKONOMIreader6["Length"].ToString()));
								// A NULL CancelDate reads as an empty string, and
								// Convert.ToDateTime then throws FormatException. That exception
								// leaves the method, because only SqlException is caught.
								CancelDate = Convert.ToDateTime(EKONOMIreader6["CancelDate"].ToString());
								// EndDate is CancelTime months after CancelDate. For example,
								// CancelTime 3 gives the same day of the month three months later.
								DateTime EndDate = CancelDate.AddMonths(Convert.ToInt16(EKONOMIreader6["CancelTime"].ToString()));
								// Taken together, the bill is dropped when BillDate is before the
								// term end or the notice runs past BillDate. With the values above,
								// a BillDate of 2021-01-20 lies before the notice end 2021-02-01,
								// so the bill is dropped. It is flagged only when the bill date has
								// reached both the term end and the notice end.
								if (Convert.ToDateTime(EKONOMIreader6["BillDate"].ToString()) < TerminationDate || (Convert.ToDateTime(EKONOMIreader6["BillDate"].ToString()) >= TerminationDate && EndDate > Convert.ToDateTime(EKONOMIreader6["BillDate"].ToString())))
								{
									// One agreement meeting the condition is enough to exclude the
									// bill, even if the customer's other agreements have fully
									// ended.
									BILLS[i] = "";
								}
							}
						}
					}
					catch (System.Data.SqlClient.SqlException exp)
					{
						SqlExceptionError(exp);
						return false;
					}
					finally
					{
						EKONOMIconnection.Close();
					}
				}
			}

			// Do update
			DateTime SQLDateModified = DateTime.Now;
			// This loop is reached only after every check above finished without a SQL error, so a
			// run that failed earlier flags no bill.
			for (int i = 0; i < BILLS.Length; i++)
			{
				if (!string.IsNullOrEmpty(BILLS[i]))
				{
					try
					{
						SqlCommand EKONOMIcommand5 = new SqlCommand();
						EKONOMIcommand5.Connection = EKONOMIconnection;
						EKONOMIcommand5.CommandType = CommandType.Text;
						string commandString5 = "";
						// The extra LastBill = 'False' condition leaves bills that are already
						// flagged untouched, so their DateModified and UserModified keep their
						// earlier values on a repeat run.
						commandString5 = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(SQLDateModified) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
						EKONOMIcommand5.CommandText = String.Format(commandString5, this.Name);
						EKONOMIcommand5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						EKONOMIcommand5.Parameters.AddWithValue("@BillID", BILLS[i]);

						EKONOMIconnection.Open();
						// The affected-row count is not checked, so InsertLogEntry below also logs
						// bills that were already flagged and matched no row.
						int SQLreader5 = EKONOMIcommand5.ExecuteNonQuery();
					}
					catch (System.Data.SqlClient.SqlException exp)
					{
						// As in the version above, an error here returns false after earlier bills
						// in this loop have already been updated and logged.
						SqlExceptionError(exp);
						return false;
					}
					finally
					{
						EKONOMIconnection.Close();
					}

					// Log the update
					InsertLogEntry(SqlTransactionType.Update, "Bill", BILLS[i]);
				}
			}

			return true;
		}

		private double GetBillAmount(string billID, Int16 type)
		{
			// The same type value is passed to GetBillAmountArray and also used to index its
			// result, so it must be a valid index into what that call returns.
			return GetBillAmountArray(billID, type)[type];
		}
	}
}
