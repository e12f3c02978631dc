/*
 * Computes bill totals and maintains saved search results for a statistics form by running
 * parameterised SQL over the connection that ConnectToDatabase returns for databaseConnection2.
 * GetBillAmountArray runs its queries in a fixed order, adds invoiced, reminder, credit and
 * payment sums into a 19-slot array, and stops once the slot chosen by type has been filled. The
 * two search-result methods each issue a single UPDATE, and GetCustomerTransactionBalance sums
 * transaction amounts for one customer and currency. GetNewPostNumber derives the next post number
 * from the latest numbers in three post tables. Each method that runs SQL itself opens the
 * connection just before executing, closes it in finally, and passes any SqlException to
 * SqlExceptionError instead of rethrowing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.XPath;

namespace Ekonomi
{
	public partial class StatisticsSQL : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills slots in stages, and type decides how many stages run: 1, 2, 3 and 8 stop after
		/// the bill's own posts; 10, 11 and 18 stop after reminder fees; 4, 5, 6 and 9 stop after
		/// credits; any other type runs every stage, including payments. Slots a stage has not
		/// reached stay 0.0.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			// These sums are shared by all stages, and later stages read the values earlier ones
			// produced, so the order of the queries matters.
			double billNet = 0.0;
			double billGross = 0.0;
			double billVat = 0.0;
			double postCount = 0.0;
			double remindNet = 0.0;
			double remindGross = 0.0;
			double creditNet = 0.0;
			double creditVat = 0.0;
			double paid = 0.0;
			// Slot 0 is never assigned below, so it is 0.0 in every result.
			double[] amounts = new double[19];
			for (short index = 0; index < amounts.Length; index++)
			{
				amounts[index] = 0.0;
			}
			// Any SqlException returns this array as it is, all zeros, so a failed lookup gives
			// the same result as a bill with no posts.
			double[] errorAmounts = new double[19];
			for (short index = 0; index < errorAmounts.Length; index++)
			{
				errorAmounts[index] = 0.0;
			}
			// One connection object serves every stage: each stage opens it and closes it in
			// finally, so the next stage can open it again.
			SqlConnection cn = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = cn;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				sqlCommand.CommandText = string.Format(text, this.Name);
				// A null billID is sent as an empty string rather than as DBNull.
				sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						short intervalDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
						// Agreement posts get their net price from CalculateAgreementPrice, which
						// is passed price, amount, discount, interval and interval days in that
						// order.
						double postPrice = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
						billNet = billNet + postPrice;
						// Gross is net times (100 + VatPercent) / 100 and VAT is net times
						// VatPercent / 100; a 200 net post at 25 percent adds 250 gross and 50
						// VAT.
						billGross = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + billGross;
						billVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postPrice / 100.0 + billVat;
						// postCount counts agreement, service and fee posts together.
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = cn;
				sqlCommand2.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				sqlCommand2.CommandText = string.Format(text, this.Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						double grossPrice = Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString());
						// Service posts are price times amount, less a percentage discount: price
						// 50, amount 4 and discount 10 give 200 × 0.9 = 180.
						double postPrice = (100.0 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100.0 * grossPrice;
						billNet = billNet + postPrice;
						billGross = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + billGross;
						billVat = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * postPrice / 100.0 + billVat;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex2)
			{
				this.SqlExceptionError(ex2);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			try
			{
				SqlCommand sqlCommand3 = new SqlCommand();
				sqlCommand3.Connection = cn;
				sqlCommand3.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				sqlCommand3.CommandText = string.Format(text, this.Name);
				sqlCommand3.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
				if (sqlDataReader3.HasRows)
				{
					while (sqlDataReader3.Read())
					{
						// Fee posts use Price as the net amount, with no amount or discount
						// applied.
						double postPrice = Convert.ToDouble(sqlDataReader3["Price"].ToString());
						billNet = billNet + postPrice;
						billGross = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + billGross;
						billVat = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * postPrice / 100.0 + billVat;
						postCount = postCount + 1.0;
					}
				}
			}
			catch (SqlException ex3)
			{
				this.SqlExceptionError(ex3);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			// At this point slots 1, 2, 3 and 8 hold VAT, net, gross and post count for the bill's
			// own posts.
			amounts[1] = billVat;
			amounts[2] = billNet;
			amounts[3] = billGross;
			amounts[8] = postCount;
			switch (type)
			{
				case 1:
				case 2:
				case 3:
				case 8:
					return amounts;
			}
			try
			{
				SqlCommand sqlCommand4 = new SqlCommand();
				sqlCommand4.Connection = cn;
				sqlCommand4.CommandType = CommandType.Text;
				string text = "";
				// Reminder fees are fee posts reached through a BillRemind row for this bill that
				// is active, billed and not terminated. They do not change postCount.
				text = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				sqlCommand4.CommandText = string.Format(text, this.Name);
				sqlCommand4.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
				if (sqlDataReader4.HasRows)
				{
					while (sqlDataReader4.Read())
					{
						double postPrice = Convert.ToDouble(sqlDataReader4["Price"].ToString());
						remindNet = remindNet + postPrice;
						remindGross = (Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) + 100.0) / 100.0 * postPrice + remindGross;
					}
				}
			}
			catch (SqlException ex4)
			{
				this.SqlExceptionError(ex4);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			// Slots 10 and 11 add reminder fees to the bill totals, and slot 18 holds reminder
			// gross alone; billNet 1000 and remindNet 60 give 1060 in slot 10.
			amounts[10] = remindNet + billNet;
			amounts[11] = remindGross + billGross;
			amounts[18] = remindGross;
			switch (type)
			{
				case 10:
				case 11:
				case 18:
					return amounts;
			}
			try
			{
				SqlCommand sqlCommand5 = new SqlCommand();
				sqlCommand5.Connection = cn;
				sqlCommand5.CommandType = CommandType.Text;
				string text = "";
				// Credit stage: agreement posts on this bill that are credited by an active,
				// non-terminated credit bill, priced the same way as in the first stage.
				text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				sqlCommand5.CommandText = string.Format(text, this.Name);
				sqlCommand5.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
				if (sqlDataReader5.HasRows)
				{
					while (sqlDataReader5.Read())
					{
						short intervalDays = Convert.ToInt16(sqlDataReader5["BillIntervallDays"].ToString());
						double postPrice = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader5["Price"].ToString()), Convert.ToDouble(sqlDataReader5["Amount"].ToString()), Convert.ToDouble(sqlDataReader5["Discount"].ToString()), Convert.ToDouble(sqlDataReader5["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader5["BillIntervallDays"].ToString()));
						creditNet = creditNet + postPrice;
						creditVat = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * postPrice / 100.0 + creditVat;
						// Each credited row subtracts one, so slot 9 is the bill's post count
						// minus credited rows: 5 posts with 2 credited give 3.
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex5)
			{
				this.SqlExceptionError(ex5);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			try
			{
				SqlCommand sqlCommand6 = new SqlCommand();
				sqlCommand6.Connection = cn;
				sqlCommand6.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				sqlCommand6.CommandText = string.Format(text, this.Name);
				sqlCommand6.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader6 = sqlCommand6.ExecuteReader();
				if (sqlDataReader6.HasRows)
				{
					while (sqlDataReader6.Read())
					{
						double grossPrice = Convert.ToDouble(sqlDataReader6["Price"].ToString()) * Convert.ToDouble(sqlDataReader6["Amount"].ToString());
						double postPrice = (100.0 - Convert.ToDouble(sqlDataReader6["Discount"].ToString())) / 100.0 * grossPrice;
						creditNet = creditNet + postPrice;
						creditVat = Convert.ToDouble(sqlDataReader6["VatPercent"].ToString()) * postPrice / 100.0 + creditVat;
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex6)
			{
				this.SqlExceptionError(ex6);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			try
			{
				SqlCommand sqlCommand7 = new SqlCommand();
				sqlCommand7.Connection = cn;
				sqlCommand7.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				sqlCommand7.CommandText = string.Format(text, this.Name);
				sqlCommand7.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader7 = sqlCommand7.ExecuteReader();
				if (sqlDataReader7.HasRows)
				{
					while (sqlDataReader7.Read())
					{
						double postPrice = Convert.ToDouble(sqlDataReader7["Price"].ToString());
						creditNet = creditNet + postPrice;
						creditVat = Convert.ToDouble(sqlDataReader7["VatPercent"].ToString()) * postPrice / 100.0 + creditVat;
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex7)
			{
				this.SqlExceptionError(ex7);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			try
			{
				SqlCommand sqlCommand8 = new SqlCommand();
				sqlCommand8.Connection = cn;
				sqlCommand8.CommandType = CommandType.Text;
				string text = "";
				// Free credit-bill posts tied directly to this bill; they do not change postCount.
				text = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				sqlCommand8.CommandText = string.Format(text, this.Name);
				sqlCommand8.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader8 = sqlCommand8.ExecuteReader();
				if (sqlDataReader8.HasRows)
				{
					while (sqlDataReader8.Read())
					{
						double postPrice = Convert.ToDouble(sqlDataReader8["Price"].ToString());
						creditNet = creditNet + postPrice;
						// Vat here is added as a stored amount, not computed from a percentage as
						// in the other credit queries.
						creditVat = Convert.ToDouble(sqlDataReader8["Vat"].ToString()) + creditVat;
					}
				}
			}
			catch (SqlException ex8)
			{
				this.SqlExceptionError(ex8);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			// Slot 6 is bill gross less the credited net and VAT: 1250 − 200 − 50 = 1000. Reminder
			// fees are not part of slots 4 to 6.
			amounts[4] = billVat - creditVat;
			amounts[5] = billNet - creditNet;
			amounts[6] = billGross - creditNet - creditVat;
			amounts[9] = postCount;
			switch (type)
			{
				case 4:
				case 5:
				case 6:
				case 9:
					return amounts;
			}
			try
			{
				SqlCommand sqlCommand9 = new SqlCommand();
				sqlCommand9.Connection = cn;
				sqlCommand9.CommandType = CommandType.Text;
				string text = "";
				// Credited reminder fees are added to the credit sums only after slots 4 to 6 have
				// been set, so only slots 7 and 12 to 16 include them.
				text = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				sqlCommand9.CommandText = string.Format(text, this.Name);
				sqlCommand9.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader9 = sqlCommand9.ExecuteReader();
				if (sqlDataReader9.HasRows)
				{
					while (sqlDataReader9.Read())
					{
						double postPrice = Convert.ToDouble(sqlDataReader9["Price"].ToString());
						creditNet = creditNet + postPrice;
						creditVat = Convert.ToDouble(sqlDataReader9["VatPercent"].ToString()) * postPrice / 100.0 + creditVat;
						postCount = postCount - 1.0;
					}
				}
			}
			catch (SqlException ex9)
			{
				this.SqlExceptionError(ex9);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			try
			{
				SqlCommand sqlCommand10 = new SqlCommand();
				sqlCommand10.Connection = cn;
				sqlCommand10.CommandType = CommandType.Text;
				string text = "";
				// Active payments on the bill are summed with their stored sign.
				text = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
				sqlCommand10.CommandText = string.Format(text, this.Name);
				sqlCommand10.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader10 = sqlCommand10.ExecuteReader();
				if (sqlDataReader10.HasRows)
				{
					while (sqlDataReader10.Read())
					{
						paid = Convert.ToDouble(sqlDataReader10["Amount"].ToString()) + paid;
					}
				}
			}
			catch (SqlException ex10)
			{
				this.SqlExceptionError(ex10);
				return errorAmounts;
			}
			finally
			{
				cn.Close();
			}
			double totalGross = remindGross + billGross;
			// Slot 7 is the remaining balance: gross including reminders, less payments and all
			// credits. 1325 gross, 250 credited in total and 500 paid give 575.
			amounts[7] = totalGross - paid - creditNet - creditVat;
			// Slot 12 is net including reminders less credited net, and slot 13 is gross including
			// reminders less all credits.
			amounts[12] = remindNet + billNet - creditNet;
			amounts[13] = totalGross - creditNet - creditVat;
			// Slots 14 to 16 hold credited net, credited VAT and their sum, and slot 17 holds the
			// payment total.
			amounts[14] = creditNet;
			amounts[15] = creditVat;
			amounts[16] = creditVat + creditNet;
			amounts[17] = paid;
			return amounts;
		}

		/// <summary>
		/// Clears the New flag on saved search results. Automatic mode takes precedence and clears
		/// results already opened. Otherwise, if the days option is set, results created before now
		/// minus intUnmarkNewDays days are cleared. If neither option is set, nothing changes.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			bool flag = true;
			bool byDate = false;
			DateTime dateTime = DateTime.Now;
			string text;
			// flag is always true, so these tests check whether each option is switched on.
			if (this.boolUnmarkNewAuto == flag)
			{
				text = " AND Opened = 'True'";
			}
			else
			{
				if (this.boolUnmarkNewDays != flag)
				{
					// With neither option on, the method returns before touching the database.
					return;
				}
				DateTime now = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateTime = now.AddDays(-(double)this.intUnmarkNewDays);
				text = " AND DateCreated < @DateCreated";
				byDate = true;
			}
			string text2 = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'";
			// The mode's condition is appended to a base filter on Active, so inactive results are
			// never changed.
			string selectCommand = text2 + text;
			SqlConnection selectConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = selectConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text3 = "";
				text3 = selectCommand;
				sqlCommand.CommandText = string.Format(text3, this.Name);
				// @DateCreated is added only in date mode, because only that condition refers to
				// it.
				if (byDate)
				{
					sqlCommand.Parameters.AddWithValue("@DateCreated", dateTime);
				}
				selectConnection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
			}
			finally
			{
				selectConnection.Close();
			}
		}

		/// <summary>
		/// Marks active, finalised results as inactive when their search order has Inactive set and
		/// DateCreated plus the order's InactiveDays lies before now; with InactiveDays 30, a
		/// result is marked once more than 30 days have passed since it was created.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlConnection selectConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = selectConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				DateTime now = DateTime.Now;
				text = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				sqlCommand.CommandText = string.Format(text, this.Name);
				// The cutoff comes from the client clock through DateTime.Now, not from the
				// database server's time.
				sqlCommand.Parameters.AddWithValue("@Now", now);
				selectConnection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
			}
			finally
			{
				selectConnection.Close();
			}
		}

		/// <summary>
		/// Sums Amount over every CustomerTransaction row for the customer and currency; unlike the
		/// bill queries, it has no Active filter. No rows give 0.0.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			double result = 0.0;
			SqlConnection cn = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = cn;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
				cn.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						result = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + result;
					}
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				// On a SQL error the balance is reported as 0.0, the same as for a customer with
				// no transactions.
				return 0.0;
			}
			finally
			{
				cn.Close();
			}
			return result;
		}

		/// <summary>
		/// Agreement, service and fee posts share one number series: the largest of the three
		/// latest numbers plus one, so latest numbers 120, 135 and 98 give "136".
		/// </summary>
		private string GetNewPostNumber()
		{
			long latestNumber;
			// Each latest value is converted with Convert.ToInt64 before the numbers are compared.
			long agreementNumber = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long serviceNumber = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long feeNumber = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
			latestNumber = agreementNumber;
			if (serviceNumber > agreementNumber)
			{
				latestNumber = serviceNumber;
			}
			if (feeNumber > latestNumber)
			{
				latestNumber = feeNumber;
			}
			long newNumber = latestNumber + 1L;
			return newNumber.ToString();
		}
	}
}
