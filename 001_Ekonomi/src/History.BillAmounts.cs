/*
 * Computes a bill's totals from the database by summing its active agreement, service and fee
 * posts, reminder fees, credits and payments into a 19-slot array. The work runs in stages, and a
 * stage ends early when the requested slot is already filled. Each query goes through one helper
 * that binds @BillID, streams every row into a callback and closes the connection, so the same
 * connection object can be opened again for the next query. The other methods clear the New flag
 * on saved search results, mark finalised results inactive once their agreement's day limit has
 * passed, sum a customer's transactions in one currency, and pick the next post number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class History : Form{

        /// <summary>
        /// Returns true even when no row matches, so an empty result simply leaves the caller's
        /// running totals unchanged. It returns false only after SqlExceptionError has reported a
        /// SqlException. Other exceptions, such as a conversion failure inside readRow, are not
        /// caught here and reach the caller after the finally block has closed the connection.
        /// </summary>
        private bool ReadBillRows(SqlConnection connection, string query, string billID, Action<SqlDataReader> readRow)
        {
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format(query, base.Name);
                // A null ID is bound as an empty string, so the query looks for rows whose BillID
                // is empty instead of receiving a null parameter.
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        readRow(reader);
                    }
                }
                return true;
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Slot layout: 1 VAT, 2 net, 3 gross and 8 post count; 10 and 11 are net and gross
        /// including reminder fees, and 18 is reminder gross; 4, 5 and 6 are VAT, net and gross
        /// after credits, and 9 is the count after credited posts; 7 is the amount still owed; 12
        /// to 17 hold the remaining credit, reminder and payment figures. When type is one of the
        /// early slots, only the first stages run and the later slots stay zero. Any other type
        /// value runs every query.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
		{
			double totalNet = 0.0;
			double totalGross = 0.0;
			double totalVat = 0.0;
			double postCount = 0.0;
			double reminderNet = 0.0;
			double reminderGross = 0.0;
			double creditNet = 0.0;
			double creditVat = 0.0;
			double paidAmount = 0.0;
			double[] amounts = new double[19];
			// This is kept apart from amounts so that a failing query returns all zeros, never a
			// partly filled array.
			double[] emptyResult = new double[19];
			// One connection serves every query below; this works because ReadBillRows closes it
			// after each use.
			SqlConnection connection = ConnectToDatabase(databaseConnection2);

			if (!ReadBillRows(connection, "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID", billID, reader =>
				{
					// Agreement posts are priced by CalculateAgreementPrice from their price,
					// amount, discount, billing interval and interval days.
					double amount = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
					totalNet += amount;
					// Gross adds the VAT percent on top of net, and VAT is the percent share of
					// net. For example, with amount 200 and VatPercent 25, gross grows by 250 and
					// VAT by 50.
					totalGross = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * amount + totalGross;
					totalVat = Convert.ToDouble(reader["VatPercent"].ToString()) * amount / 100.0 + totalVat;
					postCount += 1.0;
				}))
			{
				return emptyResult;
			}

			if (!ReadBillRows(connection, "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID", billID, reader =>
				{
					double linePrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
					// The discount is a percentage taken off price times amount. For example,
					// price 50 and amount 4 give 200, and a discount of 10 reduces that to 180.
					double amount = (100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0 * linePrice;
					totalNet += amount;
					totalGross = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * amount + totalGross;
					totalVat = Convert.ToDouble(reader["VatPercent"].ToString()) * amount / 100.0 + totalVat;
					postCount += 1.0;
				}))
			{
				return emptyResult;
			}

			if (!ReadBillRows(connection, "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID", billID, reader =>
				{
					// Fee posts count their price as a single amount, with no quantity or
					// discount.
					double amount = Convert.ToDouble(reader["Price"].ToString());
					totalNet += amount;
					totalGross = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * amount + totalGross;
					totalVat = Convert.ToDouble(reader["VatPercent"].ToString()) * amount / 100.0 + totalVat;
					postCount += 1.0;
				}))
			{
				return emptyResult;
			}

			amounts[1] = totalVat;
			amounts[2] = totalNet;
			amounts[3] = totalGross;
			amounts[8] = postCount;
			// Types 1, 2, 3 and 8 need only the bill's own posts, so the reminder, credit and
			// payment queries are skipped.
			switch (type)
			{
			case 1:
			case 2:
			case 3:
			case 8:
				return amounts;
			}

			// Reminder fees belong to the bill through its reminders. They count only when the
			// reminder is active, billed and not terminated, and they add net and gross but no
			// separate VAT total.
			if (!ReadBillRows(connection, "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID", billID, reader =>
				{
					double amount = Convert.ToDouble(reader["Price"].ToString());
					reminderNet = reminderNet + amount;
					reminderGross = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * amount + reminderGross;
				}))
			{
				return emptyResult;
			}

			amounts[10] = reminderNet + totalNet;
			amounts[11] = reminderGross + totalGross;
			amounts[18] = reminderGross;
			switch (type)
			{
			case 10:
			case 11:
			case 18:
				return amounts;
			}

			// A bill post counts as credited when an active credit row points to it from an
			// active, non-terminated credit bill. Each credited agreement, service or fee post
			// lowers the post count by one.
			if (!ReadBillRows(connection, "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID", billID, reader =>
				{
					double amount = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
					creditNet += amount;
					creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * amount / 100.0 + creditVat;
					postCount -= 1.0;
				}))
			{
				return emptyResult;
			}

			if (!ReadBillRows(connection, "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID", billID, reader =>
				{
					double linePrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
					double amount = (100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0 * linePrice;
					creditNet = creditNet + amount;
					creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * amount / 100.0 + creditVat;
					postCount = postCount - 1.0;
				}))
			{
				return emptyResult;
			}

			if (!ReadBillRows(connection, "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID", billID, reader =>
				{
					double amount = Convert.ToDouble(reader["Price"].ToString());
					creditNet = creditNet + amount;
					creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * amount / 100.0 + creditVat;
					postCount = postCount - 1.0;
				}))
			{
				return emptyResult;
			}

			// CreditBillPost stores VAT as an absolute amount, so it is added directly instead of
			// being derived from a percentage. These rows do not change the post count.
			if (!ReadBillRows(connection, "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID", billID, reader =>
				{
					double amount = Convert.ToDouble(reader["Price"].ToString());
					creditNet = creditNet + amount;
					creditVat = Convert.ToDouble(reader["Vat"].ToString()) + creditVat;
				}))
			{
				return emptyResult;
			}

			amounts[4] = totalVat - creditVat;
			amounts[5] = totalNet - creditNet;
			// Gross after credits removes both the credited net and the credited VAT. For example,
			// gross 250 with credits of 100 net and 25 VAT leaves 125.
			amounts[6] = totalGross - creditNet - creditVat;
			amounts[9] = postCount;
			switch (type)
			{
			case 4:
			case 5:
			case 6:
			case 9:
				return amounts;
			}

			// Credits on reminder fees of this bill. Like the reminder query above, only active,
			// billed reminders that are not terminated count.
			if (!ReadBillRows(connection, "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID", billID, reader =>
				{
					double amount = Convert.ToDouble(reader["Price"].ToString());
					creditNet = creditNet + amount;
					creditVat = Convert.ToDouble(reader["VatPercent"].ToString()) * amount / 100.0 + creditVat;
					postCount = postCount - 1.0;
				}))
			{
				return emptyResult;
			}

			if (!ReadBillRows(connection, "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID", billID, reader =>
				{
					// Every active payment on the bill adds to paidAmount; it is used only in the
					// final stage.
					paidAmount = Convert.ToDouble(reader["Amount"].ToString()) + paidAmount;
				}))
			{
				return emptyResult;
			}

			double totalWithReminders = reminderGross + totalGross;
			// The amount owed is gross including reminders, minus payments and credits. For
			// example, gross 250 plus reminder gross 62.5 gives 312.5; after 100 paid and credits
			// of 100 net and 25 VAT, 87.5 remains.
			amounts[7] = totalWithReminders - paidAmount - creditNet - creditVat;
			amounts[12] = reminderNet + totalNet - creditNet;
			amounts[13] = totalWithReminders - creditNet - creditVat;
			amounts[14] = creditNet;
			amounts[15] = creditVat;
			amounts[16] = creditVat + creditNet;
			amounts[17] = paidAmount;
			return amounts;
		}

		/// <summary>
		/// Auto mode takes precedence: it clears New on every active result that has been opened.
		/// Days mode instead clears results created before a cutoff. When neither setting is on,
		/// the method returns without touching the database.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			bool flag = true;
			string condition;
			// This starts at now so that the @DateCreated parameter always has a value; in auto
			// mode the query text does not refer to it.
			DateTime dateLimit = DateTime.Now;
			if (boolUnmarkNewAuto == flag)
			{
				condition = " AND Opened = 'True'";
			}
			else
			{
				if (boolUnmarkNewDays != flag)
				{
					return;
				}
				DateTime now = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateLimit = now.AddDays(-(double)intUnmarkNewDays);
				condition = " AND DateCreated < @DateCreated";
			}
			SqlConnection connection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;
				string query = "";
				query = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + condition;
				command.CommandText = string.Format(query, base.Name);
				command.Parameters.AddWithValue("@DateCreated", dateLimit);
				connection.Open();
				command.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				// A failure is only reported, so some results may keep their New flag until the
				// next call.
				SqlExceptionError(e);
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Sets Inactive on finalised, active results whose agreement has Inactive set, once the
		/// result is older than that agreement's InactiveDays. For example, a result with
		/// InactiveDays 30 is marked on the first call made more than 30 days after its
		/// DateCreated.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlConnection connection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;
				string query = "";
				DateTime now = DateTime.Now;
				query = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				command.CommandText = string.Format(query, base.Name);
				// The current time comes from the client and is passed as a parameter, so the
				// comparison uses the application machine's clock rather than the server's.
				command.Parameters.AddWithValue("@Now", now);
				connection.Open();
				command.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Sums Amount over every transaction of the customer in the given currency, and null
		/// arguments are bound as empty strings. With no matching rows the result is 0. After a
		/// SqlException the result is also 0, once the error has been reported, so a caller cannot
		/// tell a failure from an empty balance.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			double result = 0.0;
			SqlConnection connection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;
				string query = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				command.CommandText = string.Format(query, base.Name);
				command.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
				command.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
				connection.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						result = Convert.ToDouble(reader["Amount"].ToString()) + result;
					}
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return 0.0;
			}
			finally
			{
				connection.Close();
			}
			return result;
		}

        /// <summary>
        /// Agreement, service and fee posts share one numbering sequence: the next number is one
        /// above the highest latest Number found in the three tables. For example, latest values
        /// 41, 57 and 12 give "58".
        /// </summary>
        private string GetNewPostNumber()
		{
			long agreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long serviceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long feeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			long highest = agreementNumber;
			if (serviceNumber > agreementNumber)
			{
				highest = serviceNumber;
			}
			if (feeNumber > highest)
			{
				highest = feeNumber;
			}
			long next = highest + 1;
			return next.ToString();
		}
	}

}
