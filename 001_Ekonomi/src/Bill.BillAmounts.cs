/*
 * Computes the money figures of a bill by summing its agreement, service, fee, reminder-fee,
 * credit and payment rows in a fixed order of queries. It also holds two update helpers for
 * search-order results, a customer balance lookup and a post-numbering helper for the Bill form.
 * The four methods that query directly each get a connection from ConnectToDatabase with
 * databaseConnection2 and open it just before executing. Each hands any SqlException to
 * SqlExceptionError and closes the connection in a finally block. GetBillAmountArray reuses one
 * connection for all its queries, so each block must close it before the next block opens it
 * again. GetNewPostNumber instead builds on GetLatestValue.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Bill : Form
	{
		/// <summary>
		/// Returns a 19-slot array of bill figures; type picks the slot the caller wants and lets
		/// the method stop once that slot is filled. Queries run in four stages, and each stage
		/// writes its slots before the next starts: 1 to 3 and 8, then 10, 11 and 18, then 4 to 6
		/// and 9, then 7 and 12 to 17. An early return leaves later slots at 0, slot 0 is never
		/// written, and any type not listed in a switch, such as 0, 7 or 12, runs every query.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
            // Running sums over the bill's own active posts; every later slot is derived from
            // these together with the reminder and credit sums below.
            double totalExVat = 0;
            double totalIncVat = 0;
            double totalVat = 0;
            // Kept as a double so it can go straight into the result array; it rises by one per
            // active post and falls by one per credited agreement, service or fee row.
            double postCount = 0;
            double reminderFeeExVat = 0;
            double reminderFeeIncVat = 0;
            double creditedExVat = 0;
            double creditedVat = 0;
            double paidAmount = 0;
            // Filled stage by stage and returned on success.
            double[] amounts = new double[19];
            // Stays all zero; every SqlException handler returns this instead of amounts, so a
            // failure part way through never hands back half-filled totals.
            double[] emptyAmounts = new double[19];
            // A null billID is sent as SQL NULL, and BillID = NULL matches no row under SQL
            // Server's default null handling, so every sum stays 0.
            object billIDValue = (object)billID ?? DBNull.Value;
            // One connection object serves every query below; each block opens it and its finally
            // closes it, because opening a connection that is already open throws.
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Agreement posts are valued through CalculateAgreementPrice from price,
                    // amount, discount and the two billing interval columns, unlike service and
                    // fee posts, which are priced inline.
                    string query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                    // The query text has no format placeholders, so string.Format returns it
                    // unchanged; the bill id reaches the server only as the @BillID parameter,
                    // here and in every query below.
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader agreementReader = sqlCommand.ExecuteReader();
                    // With no rows the sums keep their current values, so a bill without posts of
                    // this kind adds nothing.
                    if (agreementReader.HasRows)
                    {
                        while (agreementReader.Read())
                        {
                            double postAmount = CalculateAgreementPrice(Convert.ToDouble(agreementReader["Price"].ToString()), Convert.ToDouble(agreementReader["Amount"].ToString()), Convert.ToDouble(agreementReader["Discount"].ToString()), Convert.ToDouble(agreementReader["BillIntervall"].ToString()), Convert.ToDouble(agreementReader["BillIntervallDays"].ToString()));
                            totalExVat = totalExVat + postAmount;
                            // The VAT percent is applied per post, so each post keeps its own
                            // rate; for 540 ex VAT at 25 percent this adds (25 + 100) / 100 * 540
                            // = 675 to the total including VAT.
                            totalIncVat = (Convert.ToDouble(agreementReader["VatPercent"].ToString()) + 100) / 100 * postAmount + totalIncVat;
                            // Same rate, VAT part only: 25 * 540 / 100 = 135, so in this stage
                            // totalIncVat equals totalExVat plus totalVat up to floating-point
                            // rounding.
                            totalVat = Convert.ToDouble(agreementReader["VatPercent"].ToString()) * postAmount / 100 + totalVat;
                            postCount = postCount + 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    // The error is reported through SqlExceptionError and the zero array is
                    // returned; the finally below still closes the connection before the method
                    // leaves.
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                // This close is what lets the next block call Open on the same connection again.
                sqlConnection.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    string query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader serviceReader = sqlCommand.ExecuteReader();
                    if (serviceReader.HasRows)
                    {
                        while (serviceReader.Read())
                        {
                            // Service posts take a flat discount percentage: price 200, amount 3
                            // and discount 10 give gross 600 and (100 - 10) / 100 * 600 = 540 ex
                            // VAT.
                            double grossAmount = Convert.ToDouble(serviceReader["Price"].ToString()) * Convert.ToDouble(serviceReader["Amount"].ToString());
                            double postAmount = (100 - Convert.ToDouble(serviceReader["Discount"].ToString())) / 100 * grossAmount;
                            totalExVat = totalExVat + postAmount;
                            totalIncVat = (Convert.ToDouble(serviceReader["VatPercent"].ToString()) + 100) / 100 * postAmount + totalIncVat;
                            totalVat = Convert.ToDouble(serviceReader["VatPercent"].ToString()) * postAmount / 100 + totalVat;
                            postCount = postCount + 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Fee posts booked directly on the bill count at their price alone, with no
                    // amount or discount.
                    string query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader feeReader = sqlCommand.ExecuteReader();
                    if (feeReader.HasRows)
                    {
                        while (feeReader.Read())
                        {
                            double postAmount = Convert.ToDouble(feeReader["Price"].ToString());
                            totalExVat = totalExVat + postAmount;
                            totalIncVat = (Convert.ToDouble(feeReader["VatPercent"].ToString()) + 100) / 100 * postAmount + totalIncVat;
                            totalVat = Convert.ToDouble(feeReader["VatPercent"].ToString()) * postAmount / 100 + totalVat;
                            postCount = postCount + 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // First-stage slots hold the bill's own posts before any reminder fee, credit or
            // payment is applied.
            amounts[1] = totalVat;
            amounts[2] = totalExVat;
            amounts[3] = totalIncVat;
            amounts[8] = postCount;
            // Types 1, 2, 3 and 8 need nothing more, so the remaining queries are skipped.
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
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Reminder fees are fee posts reached through BillRemind rather than through
                    // FeePost.BillID; only reminders that are active, billed and not terminated
                    // count.
                    string query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader reminderFeeReader = sqlCommand.ExecuteReader();
                    if (reminderFeeReader.HasRows)
                    {
                        while (reminderFeeReader.Read())
                        {
                            // Reminder fees go into their own sums, not into totalExVat, and leave
                            // postCount unchanged; no VAT-only sum is kept for them.
                            double postAmount = Convert.ToDouble(reminderFeeReader["Price"].ToString());
                            reminderFeeExVat = reminderFeeExVat + postAmount;
                            reminderFeeIncVat = (Convert.ToDouble(reminderFeeReader["VatPercent"].ToString()) + 100) / 100 * postAmount + reminderFeeIncVat;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // Example: totals of 540 ex and 675 inc VAT with one reminder fee of 50 at 25 percent
            // give slot 10 = 590, slot 11 = 737.5 and slot 18 = 62.5.
            amounts[10] = reminderFeeExVat + totalExVat;
            amounts[11] = reminderFeeIncVat + totalIncVat;
            amounts[18] = reminderFeeIncVat;
            // Types 10, 11 and 18 stop here, so slots 4 to 7, 9 and 12 to 17 stay 0 for them.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return amounts;
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Credited agreement posts are those linked through CreditAgreementPost to an
                    // active, non-terminated credit bill; they are valued with the same
                    // CalculateAgreementPrice call used in the first stage.
                    string query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader creditAgreementReader = sqlCommand.ExecuteReader();
                    if (creditAgreementReader.HasRows)
                    {
                        while (creditAgreementReader.Read())
                        {
                            double creditedAmount = CalculateAgreementPrice(Convert.ToDouble(creditAgreementReader["Price"].ToString()), Convert.ToDouble(creditAgreementReader["Amount"].ToString()), Convert.ToDouble(creditAgreementReader["Discount"].ToString()), Convert.ToDouble(creditAgreementReader["BillIntervall"].ToString()), Convert.ToDouble(creditAgreementReader["BillIntervallDays"].ToString()));
                            creditedExVat = creditedExVat + creditedAmount;
                            creditedVat = Convert.ToDouble(creditAgreementReader["VatPercent"].ToString()) * creditedAmount / 100 + creditedVat;
                            // Each credit row found lowers the count, so slot 9 is the first-stage
                            // count minus one per credited agreement, service or fee row.
                            postCount = postCount - 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Credited service posts use the same price times amount less discount formula
                    // as the second query.
                    string query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader creditServiceReader = sqlCommand.ExecuteReader();
                    if (creditServiceReader.HasRows)
                    {
                        while (creditServiceReader.Read())
                        {
                            double grossAmount = Convert.ToDouble(creditServiceReader["Price"].ToString()) * Convert.ToDouble(creditServiceReader["Amount"].ToString());
                            double creditedAmount = (100 - Convert.ToDouble(creditServiceReader["Discount"].ToString())) / 100 * grossAmount;
                            creditedExVat = creditedExVat + creditedAmount;
                            creditedVat = Convert.ToDouble(creditServiceReader["VatPercent"].ToString()) * creditedAmount / 100 + creditedVat;
                            postCount = postCount - 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Only fee posts tied to the bill through FeePost.BillID are credited here;
                    // credited reminder fees are read by a later query.
                    string query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader creditFeeReader = sqlCommand.ExecuteReader();
                    if (creditFeeReader.HasRows)
                    {
                        while (creditFeeReader.Read())
                        {
                            double creditedAmount = Convert.ToDouble(creditFeeReader["Price"].ToString());
                            creditedExVat = creditedExVat + creditedAmount;
                            creditedVat = Convert.ToDouble(creditFeeReader["VatPercent"].ToString()) * creditedAmount / 100 + creditedVat;
                            postCount = postCount - 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Free-standing credit lines on the bill: Vat is read as an amount and added
                    // as it is, not as a percentage, and these rows leave postCount unchanged.
                    string query = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader creditBillPostReader = sqlCommand.ExecuteReader();
                    if (creditBillPostReader.HasRows)
                    {
                        while (creditBillPostReader.Read())
                        {
                            double creditedAmount = Convert.ToDouble(creditBillPostReader["Price"].ToString());
                            creditedExVat = creditedExVat + creditedAmount;
                            creditedVat = Convert.ToDouble(creditBillPostReader["Vat"].ToString()) + creditedVat;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // Credits come off the VAT and ex-VAT totals separately, and slot 6 removes both from
            // the total including VAT; 675 inc VAT with a full credit of 540 plus 135 VAT leaves
            // slot 6 at 0.
            amounts[4] = totalVat - creditedVat;
            amounts[5] = totalExVat - creditedExVat;
            amounts[6] = totalIncVat - creditedExVat - creditedVat;
            amounts[9] = postCount;
            // Types 4, 5, 6 and 9 stop before credited reminder fees and payments are read.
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
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Credited reminder fees are added after slots 4 to 6 have been written. Those
                    // slots therefore never include them, while slots 7, 12, 13 and 14 to 16 do.
                    string query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader creditReminderFeeReader = sqlCommand.ExecuteReader();
                    if (creditReminderFeeReader.HasRows)
                    {
                        while (creditReminderFeeReader.Read())
                        {
                            double creditedAmount = Convert.ToDouble(creditReminderFeeReader["Price"].ToString());
                            creditedExVat = creditedExVat + creditedAmount;
                            creditedVat = Convert.ToDouble(creditReminderFeeReader["VatPercent"].ToString()) * creditedAmount / 100 + creditedVat;
                            postCount = postCount - 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Payments are summed as plain amounts with no VAT split.
                    string query = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
                    sqlConnection.Open();
                    SqlDataReader paymentReader = sqlCommand.ExecuteReader();
                    if (paymentReader.HasRows)
                    {
                        while (paymentReader.Read())
                        {
                            paidAmount = Convert.ToDouble(paymentReader["Amount"].ToString()) + paidAmount;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return emptyAmounts;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // Bill total including VAT and reminder fees, before credits and payments are taken
            // off.
            double totalIncFees = reminderFeeIncVat + totalIncVat;
            // Outstanding figure: with 737.5 including fees, 500 paid and no credits, slot 7 is
            // 237.5; a bill paid beyond its total gives a negative value.
            amounts[7] = totalIncFees - paidAmount - creditedExVat - creditedVat;
            // Ex-VAT total with reminder fees, less every credit, credited reminder fees included.
            amounts[12] = reminderFeeExVat + totalExVat - creditedExVat;
            amounts[13] = totalIncFees - creditedExVat - creditedVat;
            // Slots 14 to 17 are the raw credit and payment sums behind slots 7, 12 and 13.
            amounts[14] = creditedExVat;
            amounts[15] = creditedVat;
            amounts[16] = creditedVat + creditedExVat;
            amounts[17] = paidAmount;
            // Only a full run reaches this point, so every slot from 1 to 18 is filled, while slot
            // 0 stays 0.
            return amounts;
		}

		/// <summary>
		/// Clears the New flag on active search-order results. Automatic mode takes precedence and
		/// clears every opened result. Otherwise the day-based mode clears results created before a
		/// cutoff, and with both settings off nothing is run.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			SqlCommand sqlCommand = new SqlCommand();
			string filter;
			// Default for @DateCreated; in automatic mode the filter never references it, and the
			// server ignores a parameter that the statement does not use.
			DateTime createdBefore = DateTime.Now;
			if (this.boolUnmarkNewAuto)
			{
				filter = " AND Opened = 'True'";
			}
			else
			{
				if (!this.boolUnmarkNewDays)
				{
					return;
				}
				DateTime now = DateTime.Now;
				// The cutoff is now minus intUnmarkNewDays, so only results older than that many
				// days are cleared.
				createdBefore = now.AddDays(-(double)this.intUnmarkNewDays);
				// Example: with intUnmarkNewDays = 7 the cutoff lies exactly seven days before
				// now, time of day included, so a result created 6 days and 23 hours ago stays
				// new.
				filter = " AND DateCreated < @DateCreated";
			}
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					string query = "";
					// The filter is appended straight after the base WHERE clause, so each filter
					// text must begin with AND.
					query = string.Concat("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'", filter);
					sqlCommand.CommandText = string.Format(query, this.Name);
					sqlCommand.Parameters.AddWithValue("@DateCreated", createdBefore);
					sqlConnection.Open();
					sqlCommand.ExecuteNonQuery();
				}
				catch (SqlException sqlException)
				{
					// The error is reported and the method returns normally, so the caller gets no
					// sign that the update failed.
					this.SqlExceptionError(sqlException);
				}
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Marks active, finalised results inactive once their agreement has Inactive set and
		/// InactiveDays days have passed since the result was created.
		/// </summary>
		private void SearchResultMarkInactive()
		{
            SqlCommand sqlCommand = new SqlCommand();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    string query = "";
                    DateTime now = DateTime.Now;
                    // DATEADD adds whole days to DateCreated while keeping the time: a result
                    // created at noon with InactiveDays 30 matches once @Now is later than noon
                    // thirty days on. A NULL InactiveDays makes DATEADD return NULL, so that row
                    // never matches.
                    query = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                    sqlCommand.CommandText = string.Format(query, this.Name);
                    // The comparison uses the client's clock, passed in as @Now, rather than the
                    // server's time.
                    sqlCommand.Parameters.AddWithValue("@Now", now);
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                }
            }
            finally
            {
                sqlConnection.Close();
            }
		}

        /// <summary>
        /// Sums every CustomerTransaction amount for one customer in one currency. A customer with
        /// no rows and a SqlException both give 0, so callers cannot tell them apart from the
        /// result.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
		{
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection;
            double balance = 0;
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string query = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                    sqlCommand.CommandText = string.Format(query, base.Name);
                    // A null customer or currency is sent as SQL NULL, and an equality test
                    // against NULL matches no row, so the balance comes back as 0.
                    sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                    sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                    	while (sqlDataReader.Read())
                    	{
                    		balance = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + balance;
                    	}
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return 0;
                }
                // Returning inside the try still runs the finally, so the connection is closed on
                // both the normal and the error path.
                return balance;
            }
            finally
            {
                sqlConnection.Close();
            }
		}

		/// <summary>
		/// Returns the next post number, which is shared by agreement, service and fee posts: the
		/// largest of the three latest numbers from GetLatestValue, plus one, as text. Example:
		/// latest numbers 120, 118 and 125 give 126.
		/// </summary>
		private string GetNewPostNumber()
		{
            long agreementNumber = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            long highestNumber = agreementNumber;
            if (serviceNumber > agreementNumber)
            {
                highestNumber = serviceNumber;
            }
            // The fee number is compared with the running highest, so it wins only if it is above
            // both of the other numbers.
            if (feeNumber > highestNumber)
            {
                highestNumber = feeNumber;
            }
            highestNumber++;
            return highestNumber.ToString();
		}
	}
}
