/*
 * Marks bills as final by setting Bill.LastBill, using either of two rule sets that narrow a list
 * of candidate BillIDs over several database passes. Each rule set counts the candidates, sizes a
 * string array to that count and fills it with BillIDs. Per-bill queries then blank out entries
 * still covered by a running agreement, and every entry left non-empty is updated and logged
 * through InsertLogEntry. All passes share one connection from ConnectToDatabase and open and
 * close it in turn, and any SqlException is reported through SqlExceptionError and ends the run
 * with false. GetBillAmount reads one slot of an amount array.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;
using Font = System.Drawing.Font;

namespace Ekonomi
{
	public partial class Company : Form
	{
		/// <summary>
		/// Older rule set that finds candidates through AgreementPost links: a bill qualifies when
		/// an active link ties it to an active, non-terminated agreement that is cancelled or not
		/// renewing and has KeepBilling off. Returns false when there are no candidates, on a
		/// SqlException, or when a candidate has no Bill row for its CustomerID; otherwise returns
		/// true, even if no bill ends up updated.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool OLD_UpdateLastBills()
		{
			// Compared with KeepBilling in the agreement pass; an agreement whose KeepBilling is
			// true keeps the bill open.
			bool flag = true;
			new SqlConnection();
			// One connection serves every pass. Each pass opens it and its finally block closes
			// it, and that order matters because Open on a connection that is already open throws.
			SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
			int num = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = conn;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				// Counts join rows, not distinct bills, so a bill linked through two qualifying
				// AgreementPost rows counts twice. The list query below uses the same joins and
				// filters, so its rows line up with the array sized from this count.
				text = string.Concat(new string[]
				{
					"SELECT COUNT (",
					"Bill",
					".",
					"BillID",
					") AS 'COUNT' FROM ",
					"Bill",
					", ",
					"OrderAgreement",
					", ",
					"AgreementPost",
					" WHERE ",
					"Bill",
					".",
					"Active",
					" = 'True' AND ",
					"Bill",
					".",
					"Billed",
					" = 'False' AND ",
					"Bill",
					".",
					"BillID",
					" = ",
					"AgreementPost",
					".",
					"BillID",
					" AND ",
					"AgreementPost",
					".",
					"Active",
					" = 'True' AND ",
					"AgreementPost",
					".",
					"OrderAgreementID",
					" = ",
					"OrderAgreement",
					".",
					"OrderAgreementID",
					" AND ",
					"OrderAgreement",
					".",
					"Active",
					" = 'True' AND ",
					"OrderAgreement",
					".",
					"Terminated",
					" = 'False' AND ( ",
					"OrderAgreement",
					".",
					"Canceled",
					" = 'True' OR ",
					"OrderAgreement",
					".",
					"Renew",
					" = 'False' ) AND ",
					"OrderAgreement",
					".",
					"KeepBilling",
					" = 'False'"
				});
				// The text holds no format placeholders, so string.Format returns it unchanged;
				// the same holds for every other Format call in this file.
				sqlCommand.CommandText = string.Format(text, this.Name);
				conn.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return false;
			}
			finally
			{
				conn.Close();
			}
			// Having no candidates is reported as false, the same result an error gives.
			if (num == 0)
			{
				return false;
			}
			// Every slot starts empty, and an empty slot means "not a candidate" in all later
			// passes.
			string[] array = new string[num];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = "";
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = conn;
				sqlCommand2.CommandType = CommandType.Text;
				string text = "";
				text = string.Concat(new string[]
				{
					"SELECT ",
					"Bill",
					".",
					"BillID",
					" FROM ",
					"Bill",
					", ",
					"OrderAgreement",
					", ",
					"AgreementPost",
					" WHERE ",
					"Bill",
					".",
					"Active",
					" = 'True' AND ",
					"Bill",
					".",
					"Billed",
					" = 'False' AND ",
					"Bill",
					".",
					"BillID",
					" = ",
					"AgreementPost",
					".",
					"BillID",
					" AND ",
					"AgreementPost",
					".",
					"Active",
					" = 'True' AND ",
					"AgreementPost",
					".",
					"OrderAgreementID",
					" = ",
					"OrderAgreement",
					".",
					"OrderAgreementID",
					" AND ",
					"OrderAgreement",
					".",
					"Active",
					" = 'True' AND ",
					"OrderAgreement",
					".",
					"Terminated",
					" = 'False' AND ( ",
					"OrderAgreement",
					".",
					"Canceled",
					" = 'True' OR ",
					"OrderAgreement",
					".",
					"Renew",
					" = 'False' ) AND ",
					"OrderAgreement",
					".",
					"KeepBilling",
					" = 'False'"
				});
				sqlCommand2.CommandText = string.Format(text, this.Name);
				conn.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				// The counter is reused as the write index while the BillIDs are copied into the
				// array.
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
				this.SqlExceptionError(ex2);
				return false;
			}
			finally
			{
				conn.Close();
			}
			// This query does not test AgreementPost.Active, so an inactive link to a renewing
			// agreement also clears the bill.
			int num3 = 0;
			while (num3 < array.Length)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = conn;
					sqlCommand3.CommandType = CommandType.Text;
					string text2 = "";
					text2 = string.Concat(new string[]
					{
						"SELECT ",
						"OrderAgreement",
						".",
						"OrderAgreementID",
						" FROM ",
						"Bill",
						", ",
						"OrderAgreement",
						", ",
						"AgreementPost",
						" WHERE ",
						"Bill",
						".",
						"BillID",
						" = @billid AND ",
						"Bill",
						".",
						"BillID",
						" = ",
						"AgreementPost",
						".",
						"BillID",
						" AND ",
						"AgreementPost",
						".",
						"OrderAgreementID",
						" = ",
						"OrderAgreement",
						".",
						"OrderAgreementID",
						" AND ",
						"OrderAgreement",
						".",
						"Active",
						" = 'True' AND ",
						"OrderAgreement",
						".",
						"Canceled",
						" = 'False' AND ",
						"OrderAgreement",
						".",
						"Renew",
						" = 'True' AND ",
						"OrderAgreement",
						".",
						"Terminated",
						" = 'False'"
					});
					sqlCommand3.CommandText = string.Format(text2, this.Name);
					sqlCommand3.Parameters.AddWithValue("@billid", array[num3]);
					conn.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					string text3 = "";
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							text3 = sqlDataReader3["OrderAgreementID"].ToString();
							// Each bill is covered by at least one active, renewing agreement that is
							// neither cancelled nor terminated. An empty entry marks the bill as
							// no longer a candidate, and every later pass skips empty entries.
							array[num3] = "";
						}
					}
				}
				catch (SqlException ex3)
				{
					this.SqlExceptionError(ex3);
					return false;
				}
				finally
				{
					conn.Close();
				}
				num3++;
			}
			// dateTime is overwritten for each agreement row, and text4 carries the CustomerID
			// from the lookup into the agreement query for the same bill.
			DateTime dateTime = DateTime.Now;
			DateTime dateTime2 = DateTime.Now;
			string text4 = "";
			int num4 = 0;
			while (num4 < array.Length)
			{
				// The same entry is checked twice: the first block fetches the bill's customer and
				// the second tests that customer's agreements. Both skip bills cleared in earlier
				// passes.
				if (!string.IsNullOrEmpty(array[num4]))
				{
					try
					{
						SqlCommand sqlCommand4 = new SqlCommand();
						sqlCommand4.Connection = conn;
						sqlCommand4.CommandType = CommandType.Text;
						string text5 = "";
						text5 = string.Concat(new string[]
						{
							"SELECT ",
							"CustomerID",
							" FROM ",
							"Bill",
							" WHERE ",
							"Bill",
							".",
							"BillID",
							" = @billid"
						});
						sqlCommand4.CommandText = string.Format(text5, this.Name);
						sqlCommand4.Parameters.AddWithValue("@billid", array[num4]);
						conn.Open();
						SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
						if (sqlDataReader4.HasRows)
						{
							sqlDataReader4.Read();
							text4 = sqlDataReader4["CustomerID"].ToString();
						}
						else
						{
							// A candidate without a Bill row stops the whole run with false. No
							// bill has been marked yet at that point, because updates only happen
							// in the last pass.
							MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return false;
						}
					}
					catch (SqlException ex4)
					{
						this.SqlExceptionError(ex4);
						return false;
					}
					finally
					{
						conn.Close();
					}
				}
				if (!string.IsNullOrEmpty(array[num4]))
				{
					try
					{
						SqlCommand sqlCommand5 = new SqlCommand();
						sqlCommand5.Connection = conn;
						sqlCommand5.CommandType = CommandType.Text;
						string text6 = "";
						text6 = string.Concat(new string[]
						{
							"SELECT ",
							"StartDate",
							",",
							"Length",
							",",
							"BillDate",
							",",
							"KeepBilling",
							" FROM ",
							"OrderAgreement",
							" WHERE ",
							"CustomerID",
							" = @customerid AND ",
							"Active",
							" = 'True' AND ",
							"Terminated",
							" = 'False'"
						});
						sqlCommand5.CommandText = string.Format(text6, this.Name);
						sqlCommand5.Parameters.AddWithValue("@customerid", text4);
						conn.Open();
						SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
						if (sqlDataReader5.HasRows)
						{
							// Every active, non-terminated agreement of the customer is tested,
							// not only the one linked to the bill. A single agreement whose
							// BillDate lies before StartDate plus Length months, or whose
							// KeepBilling is true, clears the bill. For example, Length 12 from a
							// start on the 10th ends on the 10th twelve months later, so a
							// BillDate one day earlier clears the entry. A customer with no such
							// agreements keeps the bill as a candidate.
							while (sqlDataReader5.Read())
							{
								dateTime = Convert.ToDateTime(sqlDataReader5["StartDate"].ToString());
								DateTime dateTime3 = dateTime.AddMonths((int)Convert.ToInt16(sqlDataReader5["Length"].ToString()));
								if (Convert.ToDateTime(sqlDataReader5["BillDate"].ToString()) < dateTime3 || Convert.ToBoolean(sqlDataReader5["KeepBilling"].ToString()) == flag)
								{
									array[num4] = "";
								}
							}
						}
					}
					catch (SqlException ex5)
					{
						this.SqlExceptionError(ex5);
						return false;
					}
					finally
					{
						conn.Close();
					}
				}
				num4++;
			}
			// One timestamp for the whole run, written to DateModified of every bill marked below.
			dateTime2 = DateTime.Now;
			int num5 = 0;
			while (num5 < array.Length)
			{
				if (!string.IsNullOrEmpty(array[num5]))
				{
					try
					{
						SqlCommand sqlCommand6 = new SqlCommand();
						sqlCommand6.Connection = conn;
						sqlCommand6.CommandType = CommandType.Text;
						string text7 = "";
						string[] array2 = new string[7];
						array2[0] = "UPDATE ";
						array2[1] = "Bill";
						array2[2] = " SET ";
						array2[3] = "LastBill";
						array2[4] = " = 'True', ";
						array2[5] = "DateModified";
						// LastBill is set with no guard, so a bill that is already marked, or that
						// appears twice in the array, is written and logged again.
						array2[6] = " = @date1, UserModified = @username WHERE BillID = @billid";
						text7 = string.Concat(array2);
						sqlCommand6.CommandText = string.Format(text7, this.Name);
						conn.Open();
						sqlCommand6.Parameters.AddWithValue("@date1", dateTime2);
						sqlCommand6.Parameters.AddWithValue("@username", loggedInUser.UserName);
						sqlCommand6.Parameters.AddWithValue("@billid", array[num5]);

						sqlCommand6.ExecuteNonQuery();
					}
					catch (SqlException ex6)
					{
						this.SqlExceptionError(ex6);
						return false;
					}
					finally
					{
						conn.Close();
					}
					// Logged after the connection is closed, once for each entry that was updated.
					this.InsertLogEntry(Company.SqlTransactionType.Update, "Bill", array[num5]);
				}
				num5++;
			}
			// True even when every entry was cleared and no row changed.
			return true;
		}

		/// <summary>
		/// Newer rule set that works on the Bill table alone: a bill is a candidate when it is
		/// active, not billed, not terminated and not flagged Collect. Candidates are then matched
		/// to agreements by CustomerID rather than through AgreementPost links. Returns false when
		/// there are no candidates or on a SqlException, and true otherwise.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool NewUpdateLastBills()
		{
			new SqlConnection();
			string[] array;
			SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
			int num = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = conn;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				// Only the Bill table is read, so each BillID is counted once and the list query
				// below returns the same set of rows.
				text = string.Concat((object)"SELECT COUNT (", (object)"Bill", (object)".", (object)"BillID", (object)") AS 'COUNT' FROM ", (object)"Bill", (object)" WHERE ", (object)"Bill", (object)".", (object)"Active", (object)" = 'True' AND ", (object)"Bill", (object)".", (object)"Billed", (object)" = 'False' AND ", (object)"Bill", (object)".", (object)"Terminated", (object)" = 'False' AND ", (object)"Bill", (object)".", (object)"Collect", (object)" = 'False'");
				sqlCommand.CommandText = string.Format(text, (object)this.Name);
				conn.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					num = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return false;
			}
			finally
			{
				conn.Close();
			}
			if (num == 0)
			{
				return false;
			}
			array = new string[num];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = "";
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = conn;
				sqlCommand2.CommandType = CommandType.Text;
				string text = "";
				text = string.Concat((object)"SELECT ", (object)"Bill", (object)".", (object)"BillID", (object)" FROM ", (object)"Bill", (object)" WHERE ", (object)"Bill", (object)".", (object)"Active", (object)" = 'True' AND ", (object)"Bill", (object)".", (object)"Billed", (object)" = 'False' AND ", (object)"Bill", (object)".", (object)"Terminated", (object)" = 'False' AND ", (object)"Bill", (object)".", (object)"Collect", (object)" = 'False'");
				sqlCommand2.CommandText = string.Format(text, (object)this.Name);
				conn.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				// The counter is reused as the write index into the array.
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
				this.SqlExceptionError(ex2);
				return false;
			}
			finally
			{
				conn.Close();
			}
			// Clears each bill whose customer has at least one active agreement that is neither
			// cancelled nor terminated. Only bills whose customer has no such agreement move on to
			// the date checks.
			for (int i = 0; i < array.Length; i++)
			{
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = conn;
					sqlCommand3.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT " + "OrderAgreement" + "." + "OrderAgreementID" + " FROM " + "Bill" + ", " + "OrderAgreement" + " WHERE " + "Bill" + "." + "BillID" + " = @billid AND " + "Bill" + "." + "CustomerID" + " = " + "OrderAgreement" + "." + "CustomerID" + " AND " + "OrderAgreement" + "." + "Active" + " = 'True' AND " + "OrderAgreement" + "." + "Canceled" + " = 'False' AND " + "OrderAgreement" + "." + "Terminated" + " = 'False'";
					sqlCommand3.CommandText = string.Format(text, (object)this.Name);
					// The parameter is typed as NVarChar of size 50; the later passes bind their
					// parameters the same way.
					sqlCommand3.Parameters.Add("@billid", SqlDbType.NVarChar, 50); sqlCommand3.Parameters["@billid"].Value = array[i];
					conn.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					string text2 = "";
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							text2 = sqlDataReader3["OrderAgreementID"].ToString();
							array[i] = "";
						}
					}
				}
				catch (SqlException ex3)
				{
					this.SqlExceptionError(ex3);
					return false;
				}
				finally
				{
					conn.Close();
				}
			}
			DateTime dateTime = DateTime.Now;
			DateTime dateTime2 = DateTime.Now;
			DateTime dateTime3 = DateTime.Now;
			// Tests each remaining bill against every active, non-terminated agreement of its
			// customer. After the previous pass, none of these agreements has Canceled set to
			// 'False'.
			for (int i = 0; i < array.Length; i++)
			{
				if (!string.IsNullOrEmpty(array[i]))
				{
					try
					{
						SqlCommand sqlCommand4 = new SqlCommand();
						sqlCommand4.Connection = conn;
						sqlCommand4.CommandType = CommandType.Text;
						string text = "";
						text = "SELECT " + "OrderAgreement" + "." + "StartDate" + "," + "OrderAgreement" + "." + "Length" + "," + "OrderAgreement" + "." + "BillDate" + "," + "OrderAgreement" + "." + "CancelTime" + "," + "OrderAgreement" + "." + "CancelDate" + " FROM " + "Bill" + ", " + "OrderAgreement" + " WHERE " + "Bill" + "." + "BillID" + " = @billid AND " + "Bill" + "." + "CustomerID" + " = " + "OrderAgreement" + "." + "CustomerID" + " AND " + "OrderAgreement" + "." + "Active" + " = 'True' AND " + "OrderAgreement" + "." + "Terminated" + " = 'False'";
						sqlCommand4.CommandText = string.Format(text, (object)this.Name);
						sqlCommand4.Parameters.Add("@billid", SqlDbType.NVarChar, 50); sqlCommand4.Parameters["@billid"].Value = array[i];
						conn.Open();
						SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
						if (sqlDataReader4.HasRows)
						{
							// Reading stops as soon as the entry is cleared, so later agreement
							// rows for that bill are neither converted nor tested.
							while (sqlDataReader4.Read() && array[i] != "")
							{
								dateTime = Convert.ToDateTime(sqlDataReader4["StartDate"].ToString());
								DateTime dateTime4 = dateTime.AddMonths((int)Convert.ToInt16(sqlDataReader4["Length"].ToString()));
								// CancelDate and CancelTime are converted for every row that is
								// read. A value that fails to convert throws straight out of the
								// method, because only SqlException is caught.
								dateTime3 = Convert.ToDateTime(sqlDataReader4["CancelDate"].ToString());
								DateTime dateTime5 = dateTime3.AddMonths((int)Convert.ToInt16(sqlDataReader4["CancelTime"].ToString()));
								// StartDate plus Length months is the contract end, so with Length
								// 12 a BillDate two months before the end clears the bill.
								if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) < dateTime4)
								{
									array[i] = "";
								}
								// A bill dated on or after the contract end is still not final
								// when the notice period runs past its bill date. The notice end is
								// CancelDate plus CancelTime months, so a 3-month notice given one
								// month before the end keeps a bill dated at the end open.
								if (Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()) >= dateTime4 && dateTime5 > Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()))
								{
									array[i] = "";
								}
							}
						}
					}
					catch (SqlException ex4)
					{
						this.SqlExceptionError(ex4);
						return false;
					}
					finally
					{
						conn.Close();
					}
				}
			}
			// One timestamp for the whole run, shared by all updates below.
			dateTime2 = DateTime.Now;
			for (int i = 0; i < array.Length; i++)
			{
				if (!string.IsNullOrEmpty(array[i]))
				{
					try
					{
						SqlCommand sqlCommand5 = new SqlCommand();
						sqlCommand5.Connection = conn;
						sqlCommand5.CommandType = CommandType.Text;
						string text = "";
						string[] array2 = new string[7];
						array2[0] = "UPDATE ";
						array2[1] = "Bill";
						array2[2] = " SET ";
						array2[3] = "LastBill";
						array2[4] = " = 'True', ";
						array2[5] = "DateModified";
						// The LastBill = 'False' guard leaves bills that are already marked
						// unchanged.
						array2[6] = " = @date1, UserModified = @username WHERE BillID = @billid AND LastBill = 'False'";
						text = string.Concat(array2);
						sqlCommand5.CommandText = string.Format(text, this.Name);
						conn.Open();
						sqlCommand5.Parameters.Add("@date1", SqlDbType.DateTime); sqlCommand5.Parameters["@date1"].Value = dateTime2;
						sqlCommand5.Parameters.Add("@username", SqlDbType.NVarChar, 50); sqlCommand5.Parameters["@username"].Value = loggedInUser.UserName;
						sqlCommand5.Parameters.Add("@billid", SqlDbType.NVarChar, 50); sqlCommand5.Parameters["@billid"].Value = array[i];

						sqlCommand5.ExecuteNonQuery();
					}
					catch (SqlException ex5)
					{
						this.SqlExceptionError(ex5);
						return false;
					}
					finally
					{
						conn.Close();
					}
					// Called for every remaining entry after its update, whether or not the UPDATE
					// changed a row.
					this.InsertLogEntry(Company.SqlTransactionType.Update, "Bill", array[i]);
				}
			}
			// True even when all entries were cleared and nothing was updated.
			return true;
		}

		/// <summary>
		/// Passes type to GetBillAmountArray and also uses it as the index into the returned array,
		/// so type must be a valid position in that array.
		/// </summary>
		private double GetBillAmount(string billID, short type)
		{
			return this.GetBillAmountArray(billID, type)[(int)type];
		}
	}
}
