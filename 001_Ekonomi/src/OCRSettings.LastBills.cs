/*
 * Finds active, unbilled bills that no continuing order agreement keeps open and sets
 * Bill.LastBill to True on each. There are two variants of the same pipeline. Each one counts the
 * candidate bills and reads their BillIDs into an array sized by that count. It then blanks
 * entries in successive filtering passes against OrderAgreement, and finally updates and logs
 * every entry that is still non-empty. All database steps share one SqlConnection from
 * ConnectToDatabase, opening it before each command and closing it in finally, so the steps run
 * strictly one after another. A SqlException goes to SqlExceptionError and ends the method with
 * false.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Management;
using System.Net.Sockets;
using System.Drawing.Imaging;
using BarcodeLib;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Ekonomi
{
	public partial class OCRSettings : Form
	{
		/// <summary>
		/// Candidates are bills linked through AgreementPost to an agreement that is cancelled or
		/// not renewing and does not keep billing. The method returns false when there are no
		/// candidates, on a SqlException, or when a bill's customer row is missing. Otherwise it
		/// returns true, even if every candidate was filtered out.
		/// </summary>
		bool OLD_UpdateLastBills()
		{
			bool bReturn = true;
			int count = 0;
			string[] orderAgreementArray;
			int i;
			SqlConnection dataConnection = new SqlConnection();
			int j;

			// The connection created above is replaced here, and every later step reuses this one
			// object.
			dataConnection = ConnectToDatabase(this.databaseConnection2);

			try
			{
				SqlCommand dataCommand = new SqlCommand();
				dataCommand.Connection = dataConnection;
				dataCommand.CommandType = CommandType.Text;

				string queryString = "";

				// The C# booleans concatenate as 'True' and 'False', which SQL Server converts to
				// bit values. COUNT counts joined rows, so a bill with two matching AgreementPost
				// rows counts twice. The select below uses the same joins and filters, which gives
				// one array slot per returned row.
				queryString = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
							"FROM Bill, OrderAgreement, AgreementPost " +
							"WHERE Bill.Active = '" + true + "' " +
							"AND Bill.Billed = '" + false + "' " +
							"AND Bill.BillID = AgreementPost.BillID " +
							"AND AgreementPost.Active = '" + true + "' " +
							"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
							"AND OrderAgreement.Active = '" + true + "' " +
							"AND OrderAgreement.Terminated = '" + false + "' " +
							"AND ( OrderAgreement.Canceled = '" + true + "' " +
							"OR OrderAgreement.Renew = '" + false + "' ) " +
							"AND OrderAgreement.KeepBilling = '" + false + "' ";

				dataCommand.CommandText = string.Format(queryString, this.Name);
				dataConnection.Open();
				SqlDataReader dataReader = dataCommand.ExecuteReader();

				if (dataReader.HasRows)
				{
					dataReader.Read();
					count = Convert.ToInt32(dataReader["COUNT"].ToString());
				}
			}
			catch (SqlException sex)
			{
				SqlExceptionError(sex);
				bReturn = false;
				return bReturn;
			}
			finally
			{
				dataConnection.Close();
			}

			// No candidates returns false, the same value a database error gives.
			if (count == 0)
				return false;

			orderAgreementArray = new string[count];

			// An empty string is the "dropped" marker; every later pass skips slots that
			// IsNullOrEmpty reports as empty.
			for (i = 0; i < orderAgreementArray.Length; i++)
				orderAgreementArray[i] = "";

			try
			{
				SqlCommand dataCommand = new SqlCommand();
				dataCommand.Connection = dataConnection;
				dataCommand.CommandType = CommandType.Text;

				string queryString = "";

				queryString = "SELECT Bill.BillID " +
							"FROM Bill, OrderAgreement, AgreementPost " +
							"WHERE Bill.Active = '" + true + "' " +
							"AND Bill.Billed = '" + false + "' " +
							"AND Bill.BillID = AgreementPost.BillID " +
							"AND AgreementPost.Active = '" + true + "' " +
							"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
							"AND OrderAgreement.Active = '" + true + "' " +
							"AND OrderAgreement.Terminated = '" + false + "' " +
							"AND ( OrderAgreement.Canceled = '" + true + "' " +
							"OR OrderAgreement.Renew = '" + false + "' ) " +
							"AND OrderAgreement.KeepBilling = '" + false + "' ";

				dataCommand.CommandText = string.Format(queryString, this.Name);
				dataConnection.Open();
				SqlDataReader dataReader = dataCommand.ExecuteReader();
				j = 0;

				if (dataReader.HasRows)
				{
					while (dataReader.Read())
					{
						// The same BillID can land in several slots, and each copy goes through
						// the later filters and the update separately.
						orderAgreementArray[j] = dataReader["BillID"].ToString();
						j++;
					}
				}
			}
			catch (SqlException sex)
			{
				SqlExceptionError(sex);
				bReturn = false;
				return bReturn;
			}
			finally
			{
				dataConnection.Close();
			}

			// A bill that still has any active, renewing, non-cancelled, non-terminated agreement through
			// its AgreementPost links is dropped, because that customer is still being billed.
			for (int x = 0; x < orderAgreementArray.Length; x++)
			{
				try
				{
					SqlCommand dataCommand = new SqlCommand();
					dataCommand.Connection = dataConnection;
					dataCommand.CommandType = CommandType.Text;
					string queryString = "";

					queryString = "SELECT OrderAgreement.OrderAgreementID " +
								"FROM Bill, OrderAgreement, AgreementPost " +
								"WHERE Bill.BillID = @billID " +
								"AND Bill.BillID = AgreementPost.BillID " +
								"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
								"AND OrderAgreement.Active = '" + true + "' " +
								"AND OrderAgreement.Canceled = '" + false + "' " +
								"AND OrderAgreement.Renew = '" + true + "' " +
								"AND OrderAgreement.Terminated = '" + false + "' ";

					dataCommand.CommandText = string.Format(queryString, this.Name);
					dataCommand.Parameters.AddWithValue("@billID", orderAgreementArray[x]);

					dataConnection.Open();
					SqlDataReader dataReader = dataCommand.ExecuteReader();

					String orderAgreementID = "";

					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							orderAgreementID = dataReader["OrderAgreementID"].ToString();
							// One returned row is enough to drop the bill; further rows only blank
							// the same slot again.
							orderAgreementArray[x] = "";
						}
					}
				}
				catch (SqlException sex)
				{
					SqlExceptionError(sex);
					bReturn = false;
					return bReturn;
				}
				finally
				{
					dataConnection.Close();
				}
			}

			DateTime lastDate = DateTime.Now;
			DateTime cancelDate = DateTime.Now;
			String customerID = "";

			for (j = 0; j < orderAgreementArray.Length; j++)
			{
				if (!String.IsNullOrEmpty(orderAgreementArray[j]))
				{
					try
					{
						SqlCommand dataCommand = new SqlCommand();
						dataCommand.Connection = dataConnection;
						dataCommand.CommandType = CommandType.Text;
						string queryString = "";

						queryString = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @billID";
						dataCommand.CommandText = string.Format(queryString, this.Name);
						dataCommand.Parameters.AddWithValue("@billID", orderAgreementArray[j]);
						dataConnection.Open();
						SqlDataReader dataReader = dataCommand.ExecuteReader();
						if (dataReader.HasRows)
						{
							dataReader.Read();
							// customerID is shared across iterations and is overwritten by each
							// successful read.
							customerID = dataReader["CustomerID"].ToString();
						}
						else
						{
							// This ends the whole run. Because updates happen only in the final
							// pass, no bill, earlier or later in the array, has been marked at
							// this point.
							System.Windows.Forms.MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

					}
					catch (SqlException sex)
					{
						SqlExceptionError(sex);
						bReturn = false;
						return bReturn;
					}
					finally
					{
						dataConnection.Close();
					}

					try
					{
						SqlCommand dataCommand1 = new SqlCommand();
						dataCommand1.Connection = dataConnection;
						dataCommand1.CommandType = CommandType.Text;
						string queryString = "";

						// This checks all of the customer's active, non-terminated agreements, not
						// only those linked to this bill through AgreementPost.
						queryString = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @customerID AND Active = '" + true + "' AND Terminated = '" + false + "'";
						dataCommand1.CommandText = string.Format(queryString, this.Name);
						dataCommand1.Parameters.AddWithValue("@customerID", customerID);
						dataConnection.Open();
						SqlDataReader dataReader = dataCommand1.ExecuteReader();
						if (dataReader.HasRows)
						{
							while (dataReader.Read())
							{
								lastDate = Convert.ToDateTime(dataReader["StartDate"].ToString());
								// Example: StartDate 2020-03-01 with Length 12 gives cancelDate
								// 2021-03-01, and a BillDate of 2021-02-01 is earlier, so the bill
								// is dropped. A True KeepBilling on any of these rows also drops
								// it; Convert.ToBoolean parses the "True"/"False" text of the bit
								// value.
								cancelDate = lastDate.AddMonths(Convert.ToInt16(dataReader["Length"].ToString()));

								if (Convert.ToDateTime(dataReader["BillDate"].ToString()) < cancelDate || Convert.ToBoolean(dataReader["KeepBilling"].ToString()) == true)
								{
									orderAgreementArray[j] = "";
								}
							}
						}

					}
					catch (SqlException sex)
					{
						SqlExceptionError(sex);
						bReturn = false;
						return bReturn;
					}
					finally
					{
						dataConnection.Close();
					}
				}
			}

			// One timestamp is taken for the whole pass, so every bill updated in this run gets
			// the same DateModified.
			DateTime updateDate = DateTime.Now;

			for (i = 0; i < orderAgreementArray.Length; i++)
			{
				if (!String.IsNullOrEmpty(orderAgreementArray[i]))
				{
					try
					{
						SqlCommand dataCommand = new SqlCommand();
						dataCommand.Connection = dataConnection;
						dataCommand.CommandType = CommandType.Text;
						string queryString = "";

						// There is no LastBill condition, so a bill that is already marked is
						// written and logged again.
						queryString = "UPDATE Bill SET LastBill = '" + "True" + "', DateModified = '" + ConvertToSqlDateTime(updateDate) + "', UserModified = @userName " +
							"WHERE BillID = @billID";

						dataCommand.CommandText = string.Format(queryString, this.Name);
						// A null user name is stored as an empty string.
						dataCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
						dataCommand.Parameters.AddWithValue("@billID", orderAgreementArray[i]);
						dataConnection.Open();
						int rowsAffected = dataCommand.ExecuteNonQuery();
					}
					catch (SqlException sex)
					{
						SqlExceptionError(sex);
						bReturn = false;
						return bReturn;
					}
					finally
					{
						dataConnection.Close();
					}

					// This runs only after the UPDATE returned without a SqlException, since the
					// catch returns first. It does not depend on rowsAffected.
					InsertLogEntry(OCRSettings.SqlTransactionType.Update, "Bill", orderAgreementArray[i]);
				}
			}

			return true;
		}
		
		/// <summary>
		/// Candidates come from Bill alone, so each bill fills exactly one slot and there are no
		/// duplicates. The return values match the older method's, except that there is no customer
		/// lookup that can fail.
		/// </summary>
		bool NewUpdateLastBills()
		{
			bool bReturn = true;
			int count = 0;
			string[] orderAgreementArray;
			int i;
			SqlConnection dataConnection = new SqlConnection();
			int j;

			dataConnection = ConnectToDatabase(this.databaseConnection2);

			try
			{
				SqlCommand dataCommand = new SqlCommand();
				dataCommand.Connection = dataConnection;
				dataCommand.CommandType = CommandType.Text;

				string queryString = "";

				// The count and the select below share the same filters on Bill. Terminated and
				// Collect bills are excluded here, unlike in the older method.
				queryString = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
					"FROM Bill " +
					"WHERE Bill.Active = '" + true + "' " +
					"AND Bill.Billed = '" + false + "' " +
					"AND Bill.Terminated = '" + false + "' " +
					"AND Bill.Collect = '" + false + "' ";

				dataCommand.CommandText = string.Format(queryString, this.Name);
				dataConnection.Open();
				SqlDataReader dataReader = dataCommand.ExecuteReader();

				if (dataReader.HasRows)
				{
					dataReader.Read();
					count = Convert.ToInt32(dataReader["COUNT"].ToString());
				}
			}
			catch (SqlException sex)
			{
				SqlExceptionError(sex);
				bReturn = false;
				return bReturn;
			}
			finally
			{
				dataConnection.Close();
			}

			if (count == 0)
				return false;

			orderAgreementArray = new string[count];

			for (i = 0; i < orderAgreementArray.Length; i++)
				orderAgreementArray[i] = "";

			try
			{
				SqlCommand dataCommand = new SqlCommand();
				dataCommand.Connection = dataConnection;
				dataCommand.CommandType = CommandType.Text;

				string queryString = "";

				queryString = "SELECT Bill.BillID " +
							"FROM Bill " +
							"WHERE Bill.Active = '" + true + "' " +
							"AND Bill.Billed = '" + false + "' " +
							"AND Bill.Terminated = '" + false + "' " +
							"AND Bill.Collect = '" + false + "' ";

				dataCommand.CommandText = string.Format(queryString, this.Name);
				dataConnection.Open();
				SqlDataReader dataReader = dataCommand.ExecuteReader();
				j = 0;

				if (dataReader.HasRows)
				{
					while (dataReader.Read())
					{
						orderAgreementArray[j] = dataReader["BillID"].ToString();
						j++;
					}
				}
			}
			catch (SqlException sex)
			{
				SqlExceptionError(sex);
				bReturn = false;
				return bReturn;
			}
			finally
			{
				dataConnection.Close();
			}

			for (int x = 0; x < orderAgreementArray.Length; x++)
			{
				try
				{
					SqlCommand dataCommand = new SqlCommand();
					dataCommand.Connection = dataConnection;
					dataCommand.CommandType = CommandType.Text;
					string queryString = "";

					// Agreements are reached through the bill's CustomerID rather than
					// AgreementPost. Any active, non-cancelled, non-terminated agreement of that
					// customer drops the bill.
					queryString = "SELECT OrderAgreement.OrderAgreementID " +
								"FROM Bill, OrderAgreement " +
								"WHERE Bill.BillID = @billID " +
								"AND Bill.CustomerID = OrderAgreement.CustomerID " +
								"AND OrderAgreement.Active = '" + true + "' " +
								"AND OrderAgreement.Canceled = '" + false + "' " +
								"AND OrderAgreement.Terminated = '" + false + "' ";

					dataCommand.CommandText = string.Format(queryString, this.Name);
					dataCommand.Parameters.AddWithValue("@billID", orderAgreementArray[x]);

					dataConnection.Open();
					SqlDataReader dataReader = dataCommand.ExecuteReader();

					String orderAgreementID = "";

					if (dataReader.HasRows)
					{
						while (dataReader.Read())
						{
							orderAgreementID = dataReader["OrderAgreementID"].ToString();
							orderAgreementArray[x] = "";
						}
					}
				}
				catch (SqlException sex)
				{
					SqlExceptionError(sex);
					bReturn = false;
					return bReturn;
				}
				finally
				{
					dataConnection.Close();
				}
			}

			DateTime lastDate = DateTime.Now;
			DateTime cancelDate = DateTime.Now;
			DateTime updateDate = DateTime.Now;

			for (j = 0; j < orderAgreementArray.Length; j++)
			{
				if (!String.IsNullOrEmpty(orderAgreementArray[j]))
				{
					try
					{
						SqlCommand dataCommand1 = new SqlCommand();
						dataCommand1.Connection = dataConnection;
						dataCommand1.CommandType = CommandType.Text;
						string queryString = "";

						// After the previous pass, every row returned here for a surviving bill is
						// a cancelled agreement of its customer, so CancelDate and CancelTime come
						// from cancelled orders.
						queryString = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
							"FROM Bill, OrderAgreement " +
							"WHERE Bill.BillID = @billID " +
							"AND Bill.CustomerID = OrderAgreement.CustomerID " +
							"AND OrderAgreement.Active = '" + true + "' " +
							"AND OrderAgreement.Terminated = '" + false + "' ";

						dataCommand1.CommandText = string.Format(queryString, this.Name);
						dataCommand1.Parameters.AddWithValue("@billID", orderAgreementArray[j]);
						dataConnection.Open();
						SqlDataReader dataReader = dataCommand1.ExecuteReader();
						if (dataReader.HasRows)
						{
							// Read runs before the slot test, and the loop stops as soon as the
							// slot is blanked, so the bill's remaining agreement rows are not
							// examined.
							while (dataReader.Read() && orderAgreementArray[j] != "")
							{
								lastDate = Convert.ToDateTime(dataReader["StartDate"].ToString());
								cancelDate = lastDate.AddMonths(Convert.ToInt16(dataReader["Length"].ToString()));

								// Example: a CancelDate of 2021-01-10 plus a CancelTime of 3 gives
								// an orderCancelDate of 2021-04-10.
								DateTime orderCancelDate = Convert.ToDateTime(dataReader["CancelDate"].ToString()).AddMonths(Convert.ToInt16(dataReader["CancelTime"].ToString()));

								// Example: StartDate 2020-01-15 with Length 12 gives cancelDate
								// 2021-01-15. A BillDate of 2020-12-01 is dropped by this test. A
								// BillDate of 2021-02-01 is past cancelDate but before an
								// orderCancelDate of 2021-04-10, so the next test drops it. A
								// BillDate of 2021-05-01 passes both tests and is kept unless
								// another row drops it.
								if (Convert.ToDateTime(dataReader["BillDate"].ToString()) < cancelDate)
								{
									// mark the order for removal as it is still within its minimum required time
									orderAgreementArray[j] = "";
								}

								// The bill is kept only when BillDate has reached the end of the
								// period and the cancellation takes effect by the bill date, e.g. a
								// period ending 2021-01-15 with a cancellation on 2021-01-01.
								if(Convert.ToDateTime(dataReader["BillDate"].ToString()) >= cancelDate && orderCancelDate > Convert.ToDateTime(dataReader["BillDate"].ToString()))
                                {
									// mark the order for removal as the order has gone over its required time and
									// the cancel date is past the original start + lenght of period
									orderAgreementArray[j] = "";
								}
							}
						}
					}
					catch (SqlException sex)
					{
						SqlExceptionError(sex);
						bReturn = false;
						return bReturn;
					}
					finally
					{
						dataConnection.Close();
					}
				}
			}

			// The timestamp is refreshed after filtering, and all bills updated in this pass share
			// it as DateModified.
			updateDate = DateTime.Now;

			for (i = 0; i < orderAgreementArray.Length; i++)
			{
				if (!String.IsNullOrEmpty(orderAgreementArray[i]))
				{
					try
					{
						SqlCommand dataCommand = new SqlCommand();
						dataCommand.Connection = dataConnection;
						dataCommand.CommandType = CommandType.Text;
						string queryString = "";

						// The LastBill = 'False' condition leaves bills that are already marked
						// untouched; for those, rowsAffected is 0.
						queryString = "UPDATE Bill SET LastBill = '" + "True" + "', DateModified = '" + ConvertToSqlDateTime(updateDate) + "', UserModified = @userName " +
							"WHERE BillID = @billID AND LastBill = '" + false + "'";

						dataCommand.CommandText = string.Format(queryString, this.Name);
						dataCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
						dataCommand.Parameters.AddWithValue("@billID", orderAgreementArray[i]);
						dataConnection.Open();
						int rowsAffected = dataCommand.ExecuteNonQuery();
					}
					catch (SqlException sex)
					{
						SqlExceptionError(sex);
						bReturn = false;
						return bReturn;
					}
					finally
					{
						dataConnection.Close();
					}

					// A log entry is written for each surviving bill, even when the UPDATE changed
					// no row.
					InsertLogEntry(OCRSettings.SqlTransactionType.Update, "Bill", orderAgreementArray[i]);
				}
			}

			return true;
		}
		
		/// <summary>
		/// type is used both as the argument to GetBillAmountArray and as the index into its
		/// result, so it must lie within that array's bounds.
		/// </summary>
		double GetBillAmount(string billID, Int16 type)
		{
			return GetBillAmountArray(billID, type)[type];
		}
	}
}
