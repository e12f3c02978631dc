/*
 * Computes money totals for a bill and runs a few maintenance updates and lookups against the
 * second database connection. GetBillAmountArray runs up to eleven queries in a fixed order and
 * accumulates running sums in locals. At checkpoints it copies the sums into a 19-slot array and
 * may stop early, so the requested slot is filled with as little work as possible. Every method
 * opens its connection, closes it in a finally block and reports SqlException through
 * SqlExceptionError. On that error each method returns a neutral value instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// The type argument names the array slot the caller wants. Slots 1–3 and 8 are filled
		/// after the posts, 10, 11 and 18 after reminder fees, 4–6 and 9 after credits, and the
		/// rest at the end. Any other value, such as 7, 12 or 0, runs every query. Slot 0 is never
		/// written and stays 0. Later slots are left at zero when the method returns early.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			double postPrice;
			double rowTotal;
			double netAmount = 0.0;
			double grossAmount = 0.0;
			double vatAmount = 0.0;
			double postCount = 0.0;
			double reminderFeeNet = 0.0;
			double reminderFeeGross = 0.0;
			double creditPostPrice;
			double creditNet = 0.0;
			double creditVat = 0.0;
			double paidAmount = 0.0;
			double[] amounts = new double[19];
			for (short index = 0; index < amounts.Length; index++)
			{
				amounts[index] = 0.0;
			}
			// Returned on any SqlException, so the caller gets all zeros rather than partially
			// accumulated sums.
			double[] emptyAmounts = new double[19];
			for (short index = 0; index < emptyAmounts.Length; index++)
			{
				emptyAmounts[index] = 0.0;
			}
			// One connection serves every query below. Each block opens it and closes it in its
			// finally, so the next Open always starts from a closed connection.
			SqlConnection conn = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						postPrice = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
						netAmount = netAmount + postPrice;
						// Gross adds the VAT percentage on top of the net price. With VatPercent
						// 25 and postPrice 200, gross grows by 1.25 × 200 = 250 and VAT grows by
						// 50.
						grossAmount = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + grossAmount;
						vatAmount = Convert.ToDouble(reader["VatPercent"].ToString()) * postPrice / 100.0 + vatAmount;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						// Service posts are quantity times unit price, reduced by a percentage
						// discount. With Price 100, Amount 3 and Discount 10, rowTotal is 300 and
						// postPrice is 0.9 × 300 = 270.
						rowTotal = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
						postPrice = (100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0 * rowTotal;
						netAmount = netAmount + postPrice;
						grossAmount = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + grossAmount;
						vatAmount = Convert.ToDouble(reader["VatPercent"].ToString()) * postPrice / 100.0 + vatAmount;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						// Fee posts count at their plain price, with no quantity or discount.
						postPrice = Convert.ToDouble(reader["Price"].ToString());
						netAmount = netAmount + postPrice;
						grossAmount = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + grossAmount;
						vatAmount = Convert.ToDouble(reader["VatPercent"].ToString()) * postPrice / 100.0 + vatAmount;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			// First checkpoint: slots 1–3 and 8 hold VAT, net, gross and the number of active
			// posts of all three kinds.
			amounts[1] = vatAmount;
			amounts[2] = netAmount;
			amounts[3] = grossAmount;
			amounts[8] = postCount;
			switch (type)
			{
			case 1:
			case 2:
			case 3:
			case 8:
				return amounts;
			}
			// Reminder fees are fee posts linked to a reminder of this bill that is active, billed
			// and not terminated. They are kept apart from the post sums above.
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						postPrice = Convert.ToDouble(reader["Price"].ToString());
						reminderFeeNet = reminderFeeNet + postPrice;
						reminderFeeGross = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + reminderFeeGross;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			// With net 1000, gross 1250 and one reminder fee of 40 at 25 % VAT, slot 10 is 1040,
			// slot 11 is 1300 and slot 18 is 50.
			amounts[10] = reminderFeeNet + netAmount;
			amounts[11] = reminderFeeGross + grossAmount;
			amounts[18] = reminderFeeGross;
			switch (type)
			{
			case 10:
			case 11:
			case 18:
				return amounts;
			}
			// Credit queries pick up posts of this bill that are referenced by an active,
			// non-terminated credit bill. Each credited post lowers postCount by one, so slot 9
			// counts posts not credited.
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						postPrice = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
						creditPostPrice = postPrice;
						creditNet = creditNet + postPrice;
						creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * postPrice / 100.0 + creditVat;
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						rowTotal = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
						creditPostPrice = (100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0 * rowTotal;
						creditNet = creditNet + creditPostPrice;
						creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * creditPostPrice / 100.0 + creditVat;
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						creditPostPrice = Convert.ToDouble(reader["Price"].ToString());
						creditNet = creditNet + creditPostPrice;
						creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * creditPostPrice / 100.0 + creditVat;
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			// CreditBillPost rows carry a VAT amount rather than a percentage, so Vat is added as
			// is. These rows do not change postCount.
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						creditPostPrice = Convert.ToDouble(reader["Price"].ToString());
						creditNet = creditNet + creditPostPrice;
						creditVat = Convert.ToDouble(reader["Vat"].ToString()) + creditVat;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			// Slot 6 is gross minus the credited gross. With gross 1250, creditNet 200 and
			// creditVat 50, it is 1000.
			amounts[4] = vatAmount - creditVat;
			amounts[5] = netAmount - creditNet;
			amounts[6] = grossAmount - creditNet - creditVat;
			amounts[9] = postCount;
			switch (type)
			{
			case 4:
			case 5:
			case 6:
			case 9:
				return amounts;
			}
			// Credited reminder fees are added to creditNet and creditVat only after slots 4–6 are
			// set. They affect slots 7 and 12–16 but not 4–6.
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						creditPostPrice = Convert.ToDouble(reader["Price"].ToString());
						creditNet = creditNet + creditPostPrice;
						creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * creditPostPrice / 100.0 + creditVat;
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			// Sums every active payment on the bill. No payments leaves paidAmount at 0.
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID"
				};
				command.Parameters.AddWithValue("@BillID", billID);
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						paidAmount = Convert.ToDouble(reader["Amount"].ToString()) + paidAmount;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return emptyAmounts;
			}
			finally
			{
				conn.Close();
			}
			double totalGross = reminderFeeGross + grossAmount;
			// Slot 7 is the remaining amount to pay. With totalGross 1300, paidAmount 500,
			// creditNet 200 and creditVat 50, it is 550.
			amounts[7] = totalGross - paidAmount - creditNet - creditVat;
			// Slots 12 and 13 are net and gross including reminder fees, less all credits. Slots
			// 14–16 give the credit net, VAT and gross, and slot 17 the amount paid.
			amounts[12] = reminderFeeNet + netAmount - creditNet;
			amounts[13] = totalGross - creditNet - creditVat;
			amounts[14] = creditNet;
			amounts[15] = creditVat;
			amounts[16] = creditVat + creditNet;
			amounts[17] = paidAmount;
			return amounts;
		}
		/// <summary>
		/// Clears the New flag on active search results. Automatic mode, which clears every opened
		/// result, takes precedence over the day-based mode. With neither setting on, the database
		/// is not touched.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			string filter;
			bool useDateLimit = false;
			DateTime dateLimit = default(DateTime);
			if (boolUnmarkNewAuto)
			{
				filter = " AND Opened = 'True'";
			}
			else
			{
				if (!boolUnmarkNewDays)
				{
					return;
				}
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateLimit = DateTime.Now.AddDays(-Convert.ToDouble(intUnmarkNewDays));
				// Only this fixed fragment is appended to the SQL text. The cutoff date itself
				// travels as a parameter.
				filter = " AND DateCreated < @DateLimit";
				useDateLimit = true;
			}
			SqlConnection conn = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + filter
				};
				// The parameter is added only in day-based mode, since the automatic-mode text has
				// no @DateLimit placeholder.
				if (useDateLimit)
				{
					command.Parameters.AddWithValue("@DateLimit", dateLimit);
				}
				conn.Open();
				command.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Sets Inactive on finalised, active results whose parent search order has Inactive set.
		/// The result must be older than that order's InactiveDays. With InactiveDays 30, a result
		/// created 40 days ago qualifies and one created 20 days ago does not.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlConnection conn = ConnectToDatabase(databaseConnection2);
			try
			{
				// The comparison time comes from this machine's clock, not the database server's.
				DateTime dateTime = DateTime.Now;
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now"
				};
				command.Parameters.AddWithValue("@Now", dateTime);
				conn.Open();
				command.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Adds up every CustomerTransaction amount for one customer in one currency. No matching
		/// rows gives 0.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			SqlConnection conn = ConnectToDatabase(databaseConnection2);
			double balance = 0.0;
			try
			{
				SqlCommand command = new SqlCommand
				{
					Connection = conn,
					CommandType = System.Data.CommandType.Text,
					CommandText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency"
				};
				// A null argument is sent as DBNull. Under the default ANSI_NULLS setting,
				// comparing with NULL matches no rows, so the balance comes out 0.
				command.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				command.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				conn.Open();
				SqlDataReader sqlDataReader = command.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						balance = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + balance;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				// A database error also yields 0, which the caller cannot tell apart from a true
				// zero balance.
				return 0.0;
			}
			finally
			{
				conn.Close();
			}
			return balance;
		}
		/// <summary>
		/// Agreement, service and fee posts share one numbering sequence. The new number is one
		/// above the largest latest number among the three tables. With latest values 120, 135 and
		/// 90, the result is "136".
		/// </summary>
		private string GetNewPostNumber()
		{
			long agreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long serviceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long feeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			long latestNumber = agreementNumber;
			// On a tie the agreement number is kept, which gives the same result since only the
			// value matters.
			if (serviceNumber > agreementNumber)
			{
				latestNumber = serviceNumber;
			}
			if (feeNumber > latestNumber)
			{
				latestNumber = feeNumber;
			}
			return (latestNumber + 1L).ToString();
		}
	}
}
