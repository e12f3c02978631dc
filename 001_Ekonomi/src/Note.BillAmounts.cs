/*
 * Computes money totals for a bill, keeps the New and Inactive flags of search results up to date,
 * sums a customer's transactions and picks the next post number, all for the Note form. The SQL
 * methods each use the connection returned by ConnectToDatabase(databaseConnection2), opening it
 * for one query and closing it in a finally block, so the same object can be reopened for the next
 * query. GetBillAmountArray reads in stages: the bill's own agreement, service and fee posts, then
 * billed reminder fees, then credits, then payments. It fills more of a 19-slot array at each
 * stage and returns as soon as the requested slot is filled. Every SqlException goes to
 * SqlExceptionError and gives a neutral result: a zero array, a zero balance, or no update.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;

namespace Ekonomi
{
	public partial class Note : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns a 19-slot array; type only decides how far the work runs before returning.
		/// Slots: 1 VAT, 2 net, 3 gross of the bill's own posts, 8 their count; 10/11 net/gross
		/// with billed reminder fees, 18 reminder fees gross; 4/5/6 VAT, net, gross after credits,
		/// 9 count after credits; 7 left to pay; 12/13 net/gross with reminders after credits;
		/// 14/15/16 credited net, VAT, total; 17 payments. Slot 0 is never written. A type outside
		/// every early-return list, such as 7 or 12, runs all queries.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type = (short)1)
		{
			SqlConnection sqlConnection = null;
			double[] array = new double[19];
			double num = default(double);
			double num2 = default(double);
			double num3 = default(double);
			double num4 = default(double);
			double num5 = default(double);
			// array2 stays all zeros and is what each SqlException path returns, so a failed read
			// looks like a bill whose figures are all zero.
			double[] array2 = new double[19];
			double num6 = default(double);
			SqlDataReader sqlDataReader = null;
			double num7 = default(double);
			double num8 = default(double);
			double num9 = default(double);
			SqlDataReader sqlDataReader2 = null;
			SqlDataReader sqlDataReader3 = null;
			SqlDataReader sqlDataReader4 = null;
			double num10 = default(double);
			SqlCommand sqlCommand;
			SqlDataReader sqlDataReader5;
			SqlDataReader sqlDataReader6;
			SqlDataReader sqlDataReader7;
			SqlCommand sqlCommand4;
			SqlCommand sqlCommand5;
			SqlDataReader sqlDataReader8;
			SqlCommand sqlCommand6;
			SqlCommand sqlCommand8;
			SqlDataReader sqlDataReader9;
			SqlCommand sqlCommand9;
			SqlCommand sqlCommand10;
			SqlCommand sqlCommand11;
			SqlCommand sqlCommand12;
			short num11 = default(short);
			short num12 = default(short);
			double num13 = default(double);
			double num14 = default(double);
			// Running totals: num8 net, num10 gross, num14 VAT of the bill's posts; num2 post
			// count; num3/num4 net/gross reminder fees; num9/num5 credited net and VAT; num13
			// payments.
			num4 = default(double);
			num10 = default(double);
			num14 = default(double);
			num2 = default(double);
			num9 = default(double);
			array = new double[19];
			for (num12 = 0; num12 < array.Length; num12 = (short)(num12 + 1))
			{
				array[num12] = 0;
			}
			array2 = new double[19];
			for (num11 = 0; num11 < array2.Length; num11 = (short)(num11 + 1))
			{
				array2[num11] = 0;
			}
			sqlConnection = new SqlConnection();
			// Each block below opens this one connection and closes it in its finally, so it is
			// closed again before the next block opens it.
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				sqlCommand12 = new SqlCommand();
				sqlCommand12.Connection = sqlConnection;
				sqlCommand12.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				// The SQL has no braces, so string.Format returns it unchanged and the bill ID
				// reaches the query only through @BillID; every query below works this way.
				sqlCommand12.CommandText = string.Format(text, Name);
				sqlCommand12.Parameters.AddWithValue("@BillID", billID);
				sqlConnection.Open();
				sqlDataReader4 = sqlCommand12.ExecuteReader();
				if (sqlDataReader4.HasRows)
				{
					while (sqlDataReader4.Read())
					{
						DateTime dateTime = default(DateTime);
						short days = Convert.ToInt16(sqlDataReader4["BillIntervallDays"].ToString());
						// An agreement post's amount comes from CalculateAgreementPrice, given its
						// price, amount, discount, billing interval and interval days; VAT is then
						// applied as for the other post kinds.
						num = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader4["Price"].ToString()), Convert.ToDouble(sqlDataReader4["Amount"].ToString()), Convert.ToDouble(sqlDataReader4["Discount"].ToString()), Convert.ToDouble(sqlDataReader4["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader4["BillIntervallDays"].ToString()));
						num8 = num8 + num;
						// Gross grows by amount × (VatPercent + 100) / 100 and VAT by amount ×
						// VatPercent / 100, so each row adds its VAT exactly to the gap between
						// gross and net: 200 at 25 percent adds 250 to gross and 50 to VAT.
						num10 = (Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) + 100) / 100 * num + num10;
						num14 = Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * num / 100 + num14;
						num2 = num2 + 1;
					}
				}
			}
			catch (SqlException sqlError)
			{
				SqlExceptionError(sqlError);
				// An error stops the whole computation here; no later query runs.
				return array2;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				sqlCommand.CommandText = string.Format(text, Name);
				sqlCommand.Parameters.AddWithValue("@BillID", billID);
				sqlConnection.Open();
				sqlDataReader2 = sqlCommand.ExecuteReader();
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						num6 = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
						// Service posts: Price × Amount, less Discount percent. Price 100, Amount
						// 2, Discount 10 gives 200 × 90 / 100 = 180 net.
						num = (100 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100 * num6;
						num8 = num8 + num;
						num10 = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100) / 100 * num + num10;
						num14 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num / 100 + num14;
						num2 = num2 + 1;
					}
				}
			}
			catch (SqlException sqlError2)
			{
				SqlExceptionError(sqlError2);
				return array2;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				sqlCommand8 = new SqlCommand();
				sqlCommand8.Connection = sqlConnection;
				sqlCommand8.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				sqlCommand8.CommandText = string.Format(text, Name);
				sqlCommand8.Parameters.AddWithValue("@BillID", billID);
				sqlConnection.Open();
				sqlDataReader7 = sqlCommand8.ExecuteReader();
				if (sqlDataReader7.HasRows)
				{
					while (sqlDataReader7.Read())
					{
						// A fee post has no amount or discount; its Price is the net amount.
						num = Convert.ToDouble(sqlDataReader7["Price"].ToString());
						num8 = num8 + num;
						num10 = (Convert.ToDouble(sqlDataReader7["VatPercent"].ToString()) + 100) / 100 * num + num10;
						num14 = Convert.ToDouble(sqlDataReader7["VatPercent"].ToString()) * num / 100 + num14;
						num2 = num2 + 1;
					}
				}
			}
			catch (SqlException sqlError3)
			{
				SqlExceptionError(sqlError3);
				return array2;
			}
			finally
			{
				sqlConnection.Close();
			}
			array[1] = num14;
			array[2] = num8;
			array[3] = num10;
			array[8] = num2;
			// Types 1, 2, 3 and 8 need only the bill's own posts; the default type 1 stops here.
			switch (type)
			{
			case 1:
			case 2:
			case 3:
			case 8:
				return array;
			}
			try
			{
				sqlCommand11 = new SqlCommand();
				sqlCommand11.Connection = sqlConnection;
				sqlCommand11.CommandType = CommandType.Text;
				string text = "";
				// Only fees on this bill's reminders that are billed, active and not terminated
				// count. They are kept in num3/num4, apart from the bill's own totals, and add
				// nothing to the post count.
				text = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				sqlCommand11.CommandText = string.Format(text, Name);
				sqlCommand11.Parameters.AddWithValue("@BillID", billID);
				sqlConnection.Open();
				sqlDataReader9 = sqlCommand11.ExecuteReader();
				if (sqlDataReader9.HasRows)
				{
					while (sqlDataReader9.Read())
					{
						num = Convert.ToDouble(sqlDataReader9["Price"].ToString());
						num3 = num3 + num;
						// Reminder fees keep net and gross only; no VAT total is built for them.
						num4 = (Convert.ToDouble(sqlDataReader9["VatPercent"].ToString()) + 100) / 100 * num + num4;
					}
				}
			}
			catch (SqlException sqlError4)
			{
				SqlExceptionError(sqlError4);
				return array2;
			}
			finally
			{
				sqlConnection.Close();
			}
			// For example, net posts of 1000 plus 60 in reminder fees give slot 10 = 1060.
			array[10] = num3 + num8;
			array[11] = num4 + num10;
			array[18] = num4;
			switch (type)
			{
			case 10:
			case 11:
			case 18:
				return array;
			default:
				try
				{
					sqlCommand9 = new SqlCommand();
					sqlCommand9.Connection = sqlConnection;
					sqlCommand9.CommandType = CommandType.Text;
					string text = "";
					// Credited agreement posts: this bill's agreement posts linked through an
					// active CreditAgreementPost to an active, non-terminated CreditBill.
					text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
					sqlCommand9.CommandText = string.Format(text, Name);
					sqlCommand9.Parameters.AddWithValue("@BillID", billID);
					sqlConnection.Open();
					sqlDataReader3 = sqlCommand9.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							DateTime dateTime = default(DateTime);
							short days = Convert.ToInt16(sqlDataReader3["BillIntervallDays"].ToString());
							num = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader3["Price"].ToString()), Convert.ToDouble(sqlDataReader3["Amount"].ToString()), Convert.ToDouble(sqlDataReader3["Discount"].ToString()), Convert.ToDouble(sqlDataReader3["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader3["BillIntervallDays"].ToString()));
							num7 = num;
							// Credited amounts go to num9 (net) and num5 (VAT). Each credited post
							// lowers num2 by one, so slot 9 counts the posts still uncredited.
							num9 = num9 + num;
							num5 = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * num / 100 + num5;
							num2 = num2 - 1;
						}
					}
				}
				catch (SqlException sqlError5)
				{
					SqlExceptionError(sqlError5);
					return array2;
				}
				finally
				{
					sqlConnection.Close();
				}
				try
				{
					sqlCommand10 = new SqlCommand();
					sqlCommand10.Connection = sqlConnection;
					sqlCommand10.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
					sqlCommand10.CommandText = string.Format(text, Name);
					sqlCommand10.Parameters.AddWithValue("@BillID", billID);
					sqlConnection.Open();
					sqlDataReader2 = sqlCommand10.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						while (sqlDataReader2.Read())
						{
							num6 = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
							// Same discount formula as the bill's own service posts, applied to
							// the credited post.
							num7 = (100 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100 * num6;
							num9 = num9 + num7;
							num5 = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num7 / 100 + num5;
							num2 = num2 - 1;
						}
					}
				}
				catch (SqlException sqlError6)
				{
					SqlExceptionError(sqlError6);
					return array2;
				}
				finally
				{
					sqlConnection.Close();
				}
				try
				{
					sqlCommand6 = new SqlCommand();
					sqlCommand6.Connection = sqlConnection;
					sqlCommand6.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
					sqlCommand6.CommandText = string.Format(text, Name);
					sqlCommand6.Parameters.AddWithValue("@BillID", billID);
					sqlConnection.Open();
					sqlDataReader5 = sqlCommand6.ExecuteReader();
					if (sqlDataReader5.HasRows)
					{
						while (sqlDataReader5.Read())
						{
							num = Convert.ToDouble(sqlDataReader5["Price"].ToString());
							num9 = num9 + num;
							num5 = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * num / 100 + num5;
							num2 = num2 - 1;
						}
					}
				}
				catch (SqlException sqlError7)
				{
					SqlExceptionError(sqlError7);
					return array2;
				}
				finally
				{
					sqlConnection.Close();
				}
				try
				{
					sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					// Free-standing lines on credit bills for this bill. Their Vat column is added
					// as an amount, not worked out from a percent, and they leave the post count
					// unchanged.
					text = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
					sqlCommand.CommandText = string.Format(text, Name);
					sqlCommand.Parameters.AddWithValue("@BillID", billID);
					sqlConnection.Open();
					sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							num = Convert.ToDouble(sqlDataReader["Price"].ToString());
							num9 = num9 + num;
							num5 = Convert.ToDouble(sqlDataReader["Vat"].ToString()) + num5;
						}
					}
				}
				catch (SqlException sqlError8)
				{
					SqlExceptionError(sqlError8);
					return array2;
				}
				finally
				{
					sqlConnection.Close();
				}
				// With own VAT 250 and credited VAT 25, slot 4 is 225. Slot 6 subtracts credited
				// net and VAT from the gross of the bill's own posts, leaving reminder fees out.
				array[4] = num14 - num5;
				array[5] = num8 - num9;
				array[6] = num10 - num9 - num5;
				array[9] = num2;
				// Types 4, 5, 6 and 9 return before credited reminder fees and payments are read.
				switch (type)
				{
				case 4:
				case 5:
				case 6:
				case 9:
					return array;
				default:
					try
					{
						sqlCommand5 = new SqlCommand();
						sqlCommand5.Connection = sqlConnection;
						sqlCommand5.CommandType = CommandType.Text;
						string text = "";
						// Credited reminder fees: fee posts on this bill's billed, active,
						// non-terminated reminders that are credited on an active credit bill.
						// They add to num9/num5 and so reach slots 7 and 12–16.
						text = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
						sqlCommand5.CommandText = string.Format(text, Name);
						sqlCommand5.Parameters.AddWithValue("@BillID", billID);
						sqlConnection.Open();
						sqlDataReader8 = sqlCommand5.ExecuteReader();
						if (sqlDataReader8.HasRows)
						{
							while (sqlDataReader8.Read())
							{
								num = Convert.ToDouble(sqlDataReader8["Price"].ToString());
								num9 = num9 + num;
								num5 = Convert.ToDouble(sqlDataReader8["VatPercent"].ToString()) * num / 100 + num5;
								num2 = num2 - 1;
							}
						}
					}
					catch (SqlException sqlError9)
					{
						SqlExceptionError(sqlError9);
						return array2;
					}
					finally
					{
						sqlConnection.Close();
					}
					double num19 = default(double);
					try
					{
						sqlCommand4 = new SqlCommand();
						sqlCommand4.Connection = sqlConnection;
						sqlCommand4.CommandType = CommandType.Text;
						string text = "";
						// Every active payment for the bill is summed as stored, whatever its
						// sign.
						text = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
						sqlCommand4.CommandText = string.Format(text, Name);
						sqlCommand4.Parameters.AddWithValue("@BillID", billID);
						sqlConnection.Open();
						sqlDataReader6 = sqlCommand4.ExecuteReader();
						if (sqlDataReader6.HasRows)
						{
							while (sqlDataReader6.Read())
							{
								num13 = Convert.ToDouble(sqlDataReader6["Amount"].ToString()) + num13;
							}
						}
					}
					catch (SqlException sqlError10)
					{
						SqlExceptionError(sqlError10);
						return array2;
					}
					finally
					{
						sqlConnection.Close();
					}
					// num19 is the gross of the bill's posts plus gross reminder fees.
					num19 = num4 + num10;
					// Gross 1250, reminder gross 75, credited net 100 and VAT 25, payments 500:
					// slot 7 = 1325 − 500 − 100 − 25 = 700 left to pay.
					array[7] = num19 - num13 - num9 - num5;
					// Slot 12 removes only credited net from the net with reminder fees. Slot 13
					// removes both credited net and credited VAT from the gross with reminder
					// fees.
					array[12] = num3 + num8 - num9;
					array[13] = num19 - num9 - num5;
					array[14] = num9;
					array[15] = num5;
					array[16] = num5 + num9;
					array[17] = num13;
					return array;
				}
			}
		}
		/// <summary>
		/// Clears the New flag on active search results, in one of two modes chosen by form
		/// settings. In the first, results already opened are cleared. In the second, results older
		/// than a set number of days are cleared.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			bool flag = true;
			SqlCommand sqlCommand = default(SqlCommand);
			SqlConnection sqlConnection = null;
			string cmdText = default(string);
			string text = default(string);
			DateTime dateTime = default(DateTime);
			int num = default(int);
			// If both settings are on, the auto mode wins and the day cutoff is ignored.
			if (boolUnmarkNewAuto == flag)
			{
				text = " AND Opened = 'True'";
			}
			else
			{
				// With neither mode on, the method returns without touching the database.
				if (boolUnmarkNewDays != flag)
				{
					return;
				}
				DateTime now = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateTime = now.AddDays(-(double)intUnmarkNewDays);
				text = " AND DateCreated < @DateCreated";
			}
			sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				cmdText = "";
				// text is set on both paths that reach here, so the WHERE clause always carries
				// one extra condition.
				cmdText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + text;
				sqlCommand.CommandText = string.Format(cmdText, Name);
				// The days mode is the only other path that reaches here, and it alone uses
				// @DateCreated.
				if (boolUnmarkNewAuto != flag)
				{
					sqlCommand.Parameters.AddWithValue("@DateCreated", dateTime);
				}
				sqlConnection.Open();
				num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException sqlError)
			{
				// Errors are reported and the update is simply skipped; the caller gets no signal.
				SqlExceptionError(sqlError);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Marks finalised, active search results as Inactive once their agreement is set to go
		/// inactive and its InactiveDays have passed since the result was created.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlCommand sqlCommand = default(SqlCommand);
			SqlConnection sqlConnection = null;
			string cmdText = default(string);
			int num = default(int);
			sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				cmdText = "";
				DateTime now = DateTime.Now;
				// A result created 10 days ago under an agreement with InactiveDays 7 is flagged,
				// because 7 days after creation is already past @Now.
				cmdText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				sqlCommand.CommandText = string.Format(cmdText, Name);
				// The cutoff uses this machine's local clock, passed as a parameter, rather than
				// the database server's time.
				sqlCommand.Parameters.AddWithValue("@Now", now);
				sqlConnection.Open();
				num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException sqlError)
			{
				SqlExceptionError(sqlError);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Sums every CustomerTransaction amount for one customer in one currency; each currency is
		/// totalled on its own.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			double num = 0;
			SqlCommand sqlCommand = default(SqlCommand);
			SqlDataReader sqlDataReader = default(SqlDataReader);
			SqlConnection sqlConnection = null;
			sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				sqlCommand.CommandText = string.Format(text, Name);
				// A null argument is sent as DBNull. Under SQL's usual null comparison, "= NULL"
				// matches no row, so the balance comes out 0.
				sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// Positive and negative amounts are added as stored, so the result is the
						// net balance.
						num = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num;
					}
				}
			}
			catch (SqlException sqlError)
			{
				SqlExceptionError(sqlError);
				// An error returns 0, the same value as a customer with no transactions.
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
			return num;
		}
		/// <summary>
		/// Gives the next post number, one above the highest latest Number found among agreement,
		/// service and fee posts, so all three kinds share one numbering.
		/// </summary>
		private string GetNewPostNumber()
		{
			long num = default(long);
			long num2 = default(long);
			long num3 = default(long);
			// Each table's latest Number comes from GetLatestValue and is converted to long before
			// comparing.
			num2 = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			num3 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			num = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			// Latest numbers 120 (agreement), 135 (service) and 128 (fee) give a maximum of 135
			// and a new number of 136.
			long num6 = num2;
			if (num3 > num2)
			{
				num6 = num3;
			}
			if (num > num6)
			{
				num6 = num;
			}
			long num5 = num6 + 1;
			return num5.ToString();
		}
	}
}
