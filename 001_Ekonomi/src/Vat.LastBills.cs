/*
 * Flags candidate bills as last bills by setting Bill.LastBill and logging each update. Both
 * variants follow the same pipeline: count the candidate bills, size a string array to that count,
 * fill it with BillIDs, then run filtering queries that blank out entries, and finally update and
 * log every entry still holding an ID. An empty string in the array means the bill is excluded,
 * and every later step skips such slots. All queries share one SqlConnection that is opened and
 * closed around each command. Any SqlException goes to SqlExceptionError and ends the method with
 * false; the updates run as separate commands with no transaction, so bills flagged before a
 * failure stay flagged. GetBillAmount returns one element of the array that GetBillAmountArray
 * produces.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
#pragma warning disable 1591
#pragma warning disable 1587

namespace Ekonomi
{
    public partial class Vat : Form
    {
        // ----------
        // MAIN LOGIC
        // ----------

        private bool OLD_UpdateLastBills()
			{
				SqlConnection sqlConnection1 = new SqlConnection();

				// The same connection object serves every query below. Each step opens it and its
				// finally closes it, so every step must close the connection before the next step
				// calls Open.
				sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
				// Init ChekBox count to zero
				int BillsFound=0;
				// Check part on FB's that are not AOA but BOA and is about to last Bill.
				try
				{
					// Create a sqlcommand
					System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
					acCommand1.Connection = sqlConnection1;
					acCommand1.CommandType = CommandType.Text;

					// Define mySqlString //
					string mySqlStrings;

					// Counts unbilled active bills that are linked through an active AgreementPost
					// to an active, unterminated agreement that is cancelled or not renewing and
					// does not keep billing. Because this is a join, a bill with several matching
					// posts is counted once per post. The select below repeats the same filter, so
					// its rows fill the array exactly.
					mySqlStrings="SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE " +
						"Bill.Active = 'True' AND Bill.Billed = 'False' " +
						"AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' " +
						"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

					// The query text has no format placeholders, so string.Format returns it
					// unchanged and this.Name plays no part.
					acCommand1.CommandText = string.Format(mySqlStrings, this.Name);

					sqlConnection1.Open();
					SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
					// An aggregate COUNT without GROUP BY always returns one row, so BillsFound
					// stays zero only when the count itself is zero.
					if (sqlDataReader1.HasRows == true)
					{
						sqlDataReader1.Read();
						BillsFound = Convert.ToInt32(sqlDataReader1["COUNT"].ToString());
					}
				}
				catch (System.Data.SqlClient.SqlException myException1)
				{
					this.SqlExceptionError(myException1);
					return false;
				}
				finally
				{
					sqlConnection1.Close();
				}
				// Zero candidates returns false, the same value a failed query returns, so the
				// return value alone does not tell the two apart.
				if (BillsFound == 0)
				{
					return false;
				}

				// Make a arrays
				string[] arrBillFBGId = new string[BillsFound];
				//Clear Values in Array
				for (int i=0; i < arrBillFBGId.Length; i++)
				{
					// Every slot starts as an empty string, the marker that every later step
					// treats as excluded.
					arrBillFBGId[i]="";
				}

				// Find all billsFBG idarbetare
				try
				{
					// Create a sqlcommand
					System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
					acCommand1.Connection = sqlConnection1;
					acCommand1.CommandType = CommandType.Text;

					// Define mySqlString //
					string mySqlStrings;

					mySqlStrings="SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE " +
						"Bill.Active = 'True' AND Bill.Billed = 'False' " +
						"AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' " +
						"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";

					acCommand1.CommandText = string.Format(mySqlStrings, this.Name);

					sqlConnection1.Open();
					SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
					// BillsFound is reset and reused as the write index, so after the loop it
					// again holds the number of IDs read.
					BillsFound=0;
					if (sqlDataReader1.HasRows == true)
					{
						while (sqlDataReader1.Read())
						{
							arrBillFBGId[BillsFound] = sqlDataReader1["BillID"].ToString();
							BillsFound++;
						}
					}
				}
				catch (System.Data.SqlClient.SqlException myException1)
				{
					this.SqlExceptionError(myException1);
					return false;
				}
				finally
				{
					sqlConnection1.Close();
				}

				// A bill is dropped if any of its posts also links to an active, uncancelled,
				// renewing, unterminated agreement. This filter has no Bill.Active or
				// AgreementPost.Active condition.
				for (int i=0; i < arrBillFBGId.Length; i++)
				{
					try
					{
						// Create a sqlcommand
						System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
						acCommand1.Connection = sqlConnection1;
						acCommand1.CommandType = CommandType.Text;

						// Define mySqlString //
						string mySqlStrings;

						mySqlStrings="SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE " +
							"Bill.BillID = @BillID " +
							"AND Bill.BillID = AgreementPost.BillID " +
							"AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

						acCommand1.CommandText = string.Format(mySqlStrings, this.Name);
						acCommand1.Parameters.AddWithValue("@BillID", arrBillFBGId[i]);

						sqlConnection1.Open();
						SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
						if (sqlDataReader1.HasRows == true)
						{
							// Any row here means the bill still has an active, renewing, uncancelled
							// agreement, so it is cleared and will not be marked as a last bill.
							while (sqlDataReader1.Read())
							{
								string FB = sqlDataReader1["OrderAgreementID"].ToString();
								arrBillFBGId[i]="";
							}
						}
					}
					catch (System.Data.SqlClient.SqlException myException1)
					{
						this.SqlExceptionError(myException1);
						return false;
					}
					finally
					{
						sqlConnection1.Close();
					}

				}

				// CurrentDate
				DateTime DateFBGStart = DateTime.Now;
				DateTime DatePlusOne = DateTime.Now;

				// Set last bill and date normal billing.

				// Hämta fakturadatum och återställ count
				BillsFound=0;
				// BillsFound is reset and used as the position of currentBillerID in the array. It
				// is incremented for every element, empty or not, so writes to
				// arrBillFBGId[BillsFound] hit the current slot.
				foreach (string currentBillerID in arrBillFBGId)
				{
					// Get CustomerID
					String corpID;

					if (currentBillerID != "")
					{
						try
						{
							// Create a sqlcommand
							System.Data.SqlClient.SqlCommand acCommand3 = new System.Data.SqlClient.SqlCommand();
							acCommand3.Connection = sqlConnection1;
							acCommand3.CommandType = CommandType.Text;

							// Define mySqlString //
							string mySqlStrings;

							mySqlStrings="SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

							acCommand3.CommandText = string.Format(mySqlStrings, this.Name);
							acCommand3.Parameters.AddWithValue("@BillID", currentBillerID);

							sqlConnection1.Open();
							SqlDataReader sqlDataReader3 = acCommand3.ExecuteReader();
							
							if (sqlDataReader3.HasRows == true) 
							{
								sqlDataReader3.Read();
								corpID = sqlDataReader3["CustomerID"].ToString();
							} 
							else 
							{
								// A bill with no Bill row stops the whole pass with false after a
								// message box. No bill has been updated yet at that point, because
								// updating happens in the later loop.
								MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
								return false;
							}
						}
						catch (System.Data.SqlClient.SqlException myException1)
						{
							this.SqlExceptionError(myException1);
							return false;
						}
						finally
						{
							sqlConnection1.Close();
						}

						// Collect info now
						try
						{
							// Create a sqlcommand
							System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
							acCommand1.Connection = sqlConnection1;
							acCommand1.CommandType = CommandType.Text;

							// Define mySqlString //
							string mySqlStrings;

							// Reads every active, unterminated agreement of the customer, not only
							// the agreements linked to this bill.
							mySqlStrings="SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

							acCommand1.CommandText = string.Format(mySqlStrings, this.Name);
							acCommand1.Parameters.AddWithValue("@CustomerID", corpID);

							sqlConnection1.Open();
							SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
							
							if (sqlDataReader1.HasRows == true) 
							{
								while (sqlDataReader1.Read())
								{
									DateFBGStart = Convert.ToDateTime(sqlDataReader1["StartDate"].ToString());
									// The end date is StartDate plus Length months, so Length 12
									// gives an end one year after the start. Length must convert
									// to a 16-bit integer.
									DateTime EndDate = DateFBGStart.AddMonths(Convert.ToInt16(sqlDataReader1["Length"].ToString()));
									
									// Any one agreement that is still running at its BillDate, or
									// that has KeepBilling set, clears the bill. For example, with
									// Length 12 and a BillDate eleven months after the start,
									// BillDate < EndDate, so the slot is cleared. Later rows
									// cannot refill the slot.
									if (Convert.ToDateTime(sqlDataReader1["BillDate"].ToString()) < EndDate || Convert.ToBoolean(sqlDataReader1["KeepBilling"].ToString()) == true)
									{
										arrBillFBGId[BillsFound] = "";
									}
								}
							}
						}
						catch (System.Data.SqlClient.SqlException myException1)
						{
							this.SqlExceptionError(myException1);
							return false;
						}
						finally
						{
							sqlConnection1.Close();
						}
					}
					BillsFound++;
				}

				// One timestamp is taken before the update loop, so every bill updated in this
				// pass gets the same DateModified.
				DatePlusOne = DateTime.Now;

				for (int i=0; i < arrBillFBGId.Length; i++)
				{
					// Update last Bill
					if (!string.IsNullOrEmpty(arrBillFBGId[i])) 
					{
						try
						{
							// Create a sqlcommand
							System.Data.SqlClient.SqlCommand insertCommand2 = new System.Data.SqlClient.SqlCommand();
							insertCommand2.Connection = sqlConnection1;
							insertCommand2.CommandType = CommandType.Text;

							string mySqlString;

							// This variant has no LastBill condition, so bills that are already
							// flagged are written again with a new DateModified and UserModified.
							mySqlString =
								"UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified" +
								" WHERE BillID = @BillID";

							insertCommand2.CommandText = string.Format(mySqlString, this.Name);
							insertCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DatePlusOne));
							// A null user name is stored as an empty string.
							insertCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
							insertCommand2.Parameters.AddWithValue("@BillID", arrBillFBGId[i]);

							sqlConnection1.Open();
							int NumberOfRowsAffected2 = insertCommand2.ExecuteNonQuery();
						}
						catch (System.Data.SqlClient.SqlException myException1)
						{
							this.SqlExceptionError(myException1);
							return false;
						}
						finally
						{
							sqlConnection1.Close();
						}

						//LOGG -> LogManager.cs -> transactionType, table, recordNumber, reason
						this.InsertLogEntry(SqlTransactionType.Update, "Bill", arrBillFBGId[i]);
					}
				}

				// Returns true even when every slot was cleared and nothing was updated.
				return true;
			}
		/// <summary>
		/// Uses the same pipeline as OLD_UpdateLastBills, but selects candidates from the Bill
		/// table alone and reaches agreements through the bill's CustomerID rather than through
		/// AgreementPost.
		/// </summary>
		private bool NewUpdateLastBills()
			{
				SqlConnection sqlConnection1 = new SqlConnection();

				sqlConnection1 = ConnectToDatabase(this.databaseConnection2);
				// Init ChekBox count to zero
				int BillsFound=0;
				// Check part on FB's that are not AOA but BOA and is about to last Bill.
				try
				{
					// Create a sqlcommand
					System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
					acCommand1.Connection = sqlConnection1;
					acCommand1.CommandType = CommandType.Text;

					// Define mySqlString //
					string mySqlStrings;

					// Candidates are active, unbilled bills that are neither terminated nor marked
					// Collect. No agreement condition applies at this stage.
					mySqlStrings="SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE " +
						"Bill.Active = 'True' AND Bill.Billed = 'False' " +
						"AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

					acCommand1.CommandText = string.Format(mySqlStrings, this.Name);

					sqlConnection1.Open();
					SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
					if (sqlDataReader1.HasRows == true)
					{
						sqlDataReader1.Read();
						BillsFound = Convert.ToInt32(sqlDataReader1["COUNT"].ToString());
					}
				}
				catch (System.Data.SqlClient.SqlException myException1)
				{
					this.SqlExceptionError(myException1);
					return false;
				}
				finally
				{
					sqlConnection1.Close();
				}
				if (BillsFound == 0)
				{
					return false;
				}

				// Make a arrays
				string[] arrBillFBGId = new string[BillsFound];
				//Clear Values in Array
				for (int i=0; i < arrBillFBGId.Length; i++)
				{
					arrBillFBGId[i]="";
				}

				// Find all billsFBG idarbetare
				try
				{
					// Create a sqlcommand
					System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
					acCommand1.Connection = sqlConnection1;
					acCommand1.CommandType = CommandType.Text;

					// Define mySqlString //
					string mySqlStrings;

					mySqlStrings="SELECT Bill.BillID FROM Bill WHERE " +
						"Bill.Active = 'True' AND Bill.Billed = 'False' " +
						"AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

					acCommand1.CommandText = string.Format(mySqlStrings, this.Name);

					sqlConnection1.Open();
					SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
					BillsFound=0;
					if (sqlDataReader1.HasRows == true)
					{
						while (sqlDataReader1.Read())
						{
							arrBillFBGId[BillsFound] = sqlDataReader1["BillID"].ToString();
							BillsFound++;
						}
					}
				}
				catch (System.Data.SqlClient.SqlException myException1)
				{
					this.SqlExceptionError(myException1);
					return false;
				}
				finally
				{
					sqlConnection1.Close();
				}

				for (int i=0; i < arrBillFBGId.Length; i++)
				{
					try
					{
						// Create a sqlcommand
						System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
						acCommand1.Connection = sqlConnection1;
						acCommand1.CommandType = CommandType.Text;

						// Define mySqlString //
						string mySqlStrings;

						// A bill is dropped as soon as its customer has any active, uncancelled,
						// unterminated agreement. Only customers whose active agreements are all
						// cancelled, or who have none, go on to the date checks.
						mySqlStrings="SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE " +
							"Bill.BillID = @BillID " +
							"AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

						acCommand1.CommandText = string.Format(mySqlStrings, this.Name);
						acCommand1.Parameters.AddWithValue("@BillID", arrBillFBGId[i]);

						sqlConnection1.Open();
						SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
						if (sqlDataReader1.HasRows == true)
						{
							while (sqlDataReader1.Read())
							{
								string FB = sqlDataReader1["OrderAgreementID"].ToString();
								arrBillFBGId[i]="";
							}
						}
					}
					catch (System.Data.SqlClient.SqlException myException1)
					{
						this.SqlExceptionError(myException1);
						return false;
					}
					finally
					{
						sqlConnection1.Close();
					}

				}

				// CurrentDate
				DateTime DateFBGStart = DateTime.Now;
				DateTime DateToday = DateTime.Now;
				DateTime DatePlusOne = DateTime.Now;

				for (int i=0; i < arrBillFBGId.Length; i++)
				{
					if (arrBillFBGId[i] != "")
					{

							// Cancelled agreements are included here, because the step above let
							// through only customers whose remaining active agreements are
							// cancelled.
							string mySqlStrings = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE " +
						"Bill.BillID = @BillID " +
						"AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

								try
								{

									// Create a sqlcommand
									System.Data.SqlClient.SqlCommand acCommand1 = new System.Data.SqlClient.SqlCommand();
									acCommand1.Connection = sqlConnection1;
									acCommand1.CommandType = CommandType.Text;

									acCommand1.CommandText = string.Format(mySqlStrings, this.Name);
									acCommand1.Parameters.AddWithValue("@BillID", arrBillFBGId[i]);

									sqlConnection1.Open();
									SqlDataReader sqlDataReader1 = acCommand1.ExecuteReader();
							
									// If the customer has no active, unterminated agreement, no
									// row comes back and the bill stays in the array to be
									// flagged.
									if (sqlDataReader1.HasRows == true) 
									{
										// Reading stops at the first agreement that clears the
										// slot. For the bill to stay, every agreement read must
										// pass both checks.
										while (sqlDataReader1.Read() && arrBillFBGId[i] != "")
										{
											DateFBGStart = Convert.ToDateTime(sqlDataReader1["StartDate"].ToString());
											DateTime EndDate = DateFBGStart.AddMonths(Convert.ToInt16(sqlDataReader1["Length"].ToString()));
											// The notice end is CancelDate plus CancelTime months,
											// so CancelTime 3 gives a date three months after
											// CancelDate. A CancelDate or CancelTime that does not
											// convert throws a non-SQL exception, which the catch
											// below does not handle; the finally still closes the
											// connection.
											DateTime CancelDate = Convert.ToDateTime(sqlDataReader1["CancelDate"].ToString()).AddMonths(Convert.ToInt16(sqlDataReader1["CancelTime"].ToString()));

											// For example, with Length 12 and a BillDate ten
											// months after the start, BillDate < EndDate, so the
											// agreement is still running and the bill is cleared.
											if (Convert.ToDateTime(sqlDataReader1["BillDate"].ToString()) < EndDate)
											{
												arrBillFBGId[i] = "";

											}

											// A bill dated on or after the agreement end is still
											// skipped when the notice period runs past its date,
											// so only agreements whose notice ends by the bill date
											// get a last bill.
											if (Convert.ToDateTime(sqlDataReader1["BillDate"].ToString()) >= EndDate && CancelDate > Convert.ToDateTime(sqlDataReader1["BillDate"].ToString()))
											{
												arrBillFBGId[i] = "";
											}

									}
									}
								}
								catch (System.Data.SqlClient.SqlException myException1)
								{
									this.SqlExceptionError(myException1);
									return false;
								}
								finally
								{
									sqlConnection1.Close();
								}
					}
				}

				// Set last bill and date normal billing.
				DatePlusOne = DateTime.Now;

				for (int i=0; i < arrBillFBGId.Length; i++)
				{
					// Update last Bill
					if (!string.IsNullOrEmpty(arrBillFBGId[i])) 
					{
						try
						{
							// Create a sqlcommand
							System.Data.SqlClient.SqlCommand insertCommand2 = new System.Data.SqlClient.SqlCommand();
							insertCommand2.Connection = sqlConnection1;
							insertCommand2.CommandType = CommandType.Text;

							string mySqlString;

							// The LastBill = 'False' guard leaves already-flagged bills untouched,
							// so running the pass again does not rewrite their DateModified or
							// UserModified.
							mySqlString =
								"UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified" +
								" WHERE BillID = @BillID AND LastBill = 'False'";

							insertCommand2.CommandText = string.Format(mySqlString, this.Name);
							insertCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DatePlusOne));
							insertCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
							insertCommand2.Parameters.AddWithValue("@BillID", arrBillFBGId[i]);

							sqlConnection1.Open();
							// The affected-row count is not read. The log entry below is written
							// for each remaining ID even when the guard matched no row.
							int NumberOfRowsAffected2 = insertCommand2.ExecuteNonQuery();
						}
						catch (System.Data.SqlClient.SqlException myException1)
						{
							this.SqlExceptionError(myException1);
							return false;
						}
						finally
						{
							sqlConnection1.Close();
						}

						//LOGG -> LogManager.cs -> transactionType, table, recordNumber, reason
						this.InsertLogEntry(SqlTransactionType.Update, "Bill", arrBillFBGId[i]);
					}
				}

				// Returns true after the loop however many rows were updated.
				return true;
			}

        // Hämtar summan i en faktura exklusive moms.
        private double GetBillAmount(string billID, Int16 type)
        {
            // The value of type itself is used as the index into the returned array, so it must be
            // non-negative and below that array's length; otherwise an IndexOutOfRangeException is
            // thrown.
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
