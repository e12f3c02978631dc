/*
 * Builds per-bill money totals from SQL Server rows for posts, reminder fees, credits and
 * payments, and also runs two maintenance updates on search-order results, sums a customer's
 * transactions in one currency and picks the next post number. Every method gets its connection
 * from ConnectToDatabase with databaseConnection2 and opens it only around each command, closing
 * it in a finally block, so one SqlConnection object can be reopened for several queries in a row.
 * SQL errors are passed to SqlExceptionError, and the method then returns a neutral value instead
 * of rethrowing. GetBillAmountArray runs up to ten queries in a fixed order, and its later slots
 * are derived from sums gathered by earlier queries.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Printing;

    public partial class TextDocument : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns 19 totals for one bill, and type decides how far the query sequence runs: it
        /// stops after the stage that fills the requested slot. Slots 1, 2, 3 and 8 hold the bill's
        /// own VAT, net, gross and row count. Slots 10, 11 and 18 add billed reminder fees. Slots
        /// 4, 5, 6 and 9 subtract credits. Slots 7 and 12 to 17 add credited reminder fees and
        /// payments. Slot 0 is never written, and any type value not named in a switch, such as 0
        /// or 7, runs every query.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            // Running sums: num is net, num3 gross with VAT, num4 VAT alone and num5 a row count
            // for the bill's own posts; num6 and num2 later hold reminder-fee net and gross, num21
            // and num22 credited net and VAT, and num19 payments.
            double num18;
            double num19 = 0.0;
            double num22 = 0.0;
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            double num5 = 0.0;
            // Filled and returned when every query that runs succeeds; y below is what a
            // SqlException returns instead.
            double[] numArray = new double[0x13];
            int index = 0;
            if (0 < numArray.Length)
            {
                do
                {
                    numArray[index] = 0.0;
                    index++;
                }
                while (index < numArray.Length);
            }
            // Returned on any SqlException, so a caller gets all zeros rather than a partly filled
            // array, even when earlier queries already succeeded.
            double[] y = new double[0x13];
            int num7 = 0;
            if (0 < y.Length)
            {
                do
                {
                    y[num7] = 0.0;
                    num7++;
                }
                while (num7 < y.Length);
            }
            try
            {
                // The format string has no placeholder, so this.Name leaves the command text as
                // written; the bill ID goes in only as the @BillID parameter.
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID", this.Name)
                };
                // A null billID is sent as an empty string, so the parameter always carries a
                // value.
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                // The finally block closes the connection after each query, which lets this same
                // object be opened again for the next one and also ends the open reader.
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        double num8 = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        num = num + num8;
                        // Gross is net scaled by (VatPercent + 100) / 100: with net 540 and
                        // VatPercent 25 this adds 540 * 1.25 = 675.
                        num3 = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * num8) + num3;
                        // The VAT alone for the same row: 25 * 540 / 100 = 135, so gross minus net
                        // equals this VAT.
                        num4 = ((Convert.ToDouble(reader["VatPercent"].ToString()) * num8) / 100.0) + num4;
                        num5 += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return y;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command2 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID", this.Name)
                };
                command2.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        // A service row is price times amount before discount: Price 200, Amount 3
                        // gives 600.
                        double num9 = Convert.ToDouble(reader2["Price"].ToString()) * Convert.ToDouble(reader2["Amount"].ToString());
                        // Discount is a percentage taken off: Discount 10 leaves 90 / 100 * 600 =
                        // 540 net.
                        double num10 = ((100.0 - Convert.ToDouble(reader2["Discount"].ToString())) / 100.0) * num9;
                        num = num + num10;
                        num3 = ((Convert.ToDouble(reader2["VatPercent"].ToString()) + 100.0) / 100.0 * num10) + num3;
                        num4 = ((Convert.ToDouble(reader2["VatPercent"].ToString()) * num10) / 100.0) + num4;
                        num5 += 1.0;
                    }
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return y;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command3 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID", this.Name)
                };
                command3.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader3 = command3.ExecuteReader();
                if (reader3.HasRows)
                {
                    while (reader3.Read())
                    {
                        // A fee row counts at its Price alone, with no amount or discount applied.
                        double num11 = Convert.ToDouble(reader3["Price"].ToString());
                        num = num + num11;
                        num3 = ((Convert.ToDouble(reader3["VatPercent"].ToString()) + 100.0) / 100.0 * num11) + num3;
                        num4 = ((Convert.ToDouble(reader3["VatPercent"].ToString()) * num11) / 100.0) + num4;
                        num5 += 1.0;
                    }
                }
            }
            catch (SqlException exception3)
            {
                this.SqlExceptionError(exception3);
                return y;
            }
            finally
            {
                connection.Close();
            }
            // Stage one results. Only the bill's own agreement, service and fee posts are included
            // here.
            numArray[1] = num4;
            numArray[2] = num;
            numArray[3] = num3;
            numArray[8] = num5;
            // Callers asking for slots 1, 2, 3 or 8 need nothing from the later queries, so the
            // method returns here.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return numArray;
            }
            double num6 = 0.0;
            try
            {
                // Reminder fees are reached through BillRemind rather than FeePost.BillID, and
                // only for reminders that are active, billed and not terminated. These rows add to
                // num6 and num2 but not to the row count num5.
                SqlCommand command4 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID", this.Name)
                };
                command4.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader4 = command4.ExecuteReader();
                if (reader4.HasRows)
                {
                    while (reader4.Read())
                    {
                        double num14 = Convert.ToDouble(reader4["Price"].ToString());
                        num6 += num14;
                        num2 = ((Convert.ToDouble(reader4["VatPercent"].ToString()) + 100.0) / 100.0 * num14) + num2;
                    }
                }
            }
            catch (SqlException exception4)
            {
                this.SqlExceptionError(exception4);
                return y;
            }
            finally
            {
                connection.Close();
            }
            // Totals including reminder fees: net 540 plus a reminder fee of net 50 gives slot 10
            // = 590. With that fee at 25 percent (gross 62.5), slot 11 = 675 + 62.5 = 737.5 and
            // slot 18 = 62.5.
            numArray[10] = num6 + num;
            numArray[11] = num2 + num3;
            numArray[0x12] = num2;
            switch (type)
            {
                case 10:
                case 11:
                case 0x12:
                    return numArray;
            }
            double num21 = 0.0;
            try
            {
                double num23;
                // Credited agreement rows are re-read from the original AgreementPost, so the same
                // CalculateAgreementPrice formula gives the credited amount. Only credits on a
                // CreditBill that is active and not terminated count.
                SqlCommand command5 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID", this.Name)
                };
                command5.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader5 = command5.ExecuteReader();
                if (reader5.HasRows)
                {
                    while (reader5.Read())
                    {
                        Convert.ToInt16(reader5["BillIntervallDays"].ToString());
                        double num16 = this.CalculateAgreementPrice(Convert.ToDouble(reader5["Price"].ToString()), Convert.ToDouble(reader5["Amount"].ToString()), Convert.ToDouble(reader5["Discount"].ToString()), Convert.ToDouble(reader5["BillIntervall"].ToString()), Convert.ToDouble(reader5["BillIntervallDays"].ToString()));
                        num23 = num16;
                        num21 += num16;
                        // Only the VAT part of a credit is summed here; the credited gross is
                        // later rebuilt as num21 + num22.
                        num22 = ((Convert.ToDouble(reader5["VatPercent"].ToString()) * num23) / 100.0) + num22;
                        // Each credited row lowers the count, so num5 ends up counting posts that
                        // are not credited.
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException exception5)
            {
                this.SqlExceptionError(exception5);
                return y;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                double num24;
                // Credited service rows reuse the price-times-amount-less-discount rule used for
                // the bill's own service posts.
                SqlCommand command6 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID", this.Name)
                };
                command6.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader6 = command6.ExecuteReader();
                if (reader6.HasRows)
                {
                    while (reader6.Read())
                    {
                        double num17 = Convert.ToDouble(reader6["Price"].ToString()) * Convert.ToDouble(reader6["Amount"].ToString());
                        num18 = ((100.0 - Convert.ToDouble(reader6["Discount"].ToString())) / 100.0) * num17;
                        num24 = num18;
                        num21 += num18;
                        num22 = ((Convert.ToDouble(reader6["VatPercent"].ToString()) * num24) / 100.0) + num22;
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException exception6)
            {
                this.SqlExceptionError(exception6);
                return y;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                double num25;
                // Credited fee rows are matched through FeePost.BillID and valued at Price, as
                // bill fee posts are.
                SqlCommand command7 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID", this.Name)
                };
                command7.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader7 = command7.ExecuteReader();
                if (reader7.HasRows)
                {
                    while (reader7.Read())
                    {
                        num18 = Convert.ToDouble(reader7["Price"].ToString());
                        num25 = num18;
                        num21 += num18;
                        num22 = ((Convert.ToDouble(reader7["VatPercent"].ToString()) * num25) / 100.0) + num22;
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException exception7)
            {
                this.SqlExceptionError(exception7);
                return y;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                // Free credit-bill lines carry their VAT as a ready amount in the Vat column, so
                // it is added as is rather than computed from a percentage. These lines do not
                // change num5.
                SqlCommand command8 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID", this.Name)
                };
                command8.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader8 = command8.ExecuteReader();
                if (reader8.HasRows)
                {
                    while (reader8.Read())
                    {
                        num18 = Convert.ToDouble(reader8["Price"].ToString());
                        num21 += num18;
                        num22 = Convert.ToDouble(reader8["Vat"].ToString()) + num22;
                    }
                }
            }
            catch (SqlException exception8)
            {
                this.SqlExceptionError(exception8);
                return y;
            }
            finally
            {
                connection.Close();
            }
            // Figures after credits. With VAT 135, net 540, gross 675 and credits of net 100 and
            // VAT 25: slot 4 = 110, slot 5 = 440, slot 6 = 675 - 100 - 25 = 550. Reminder fees are
            // not part of these three slots.
            numArray[4] = num4 - num22;
            numArray[5] = num - num21;
            numArray[6] = (num3 - num21) - num22;
            numArray[9] = num5;
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return numArray;
            }
            try
            {
                double num31;
                // Credited reminder fees, joined through BillRemind and Bill, are added to num21
                // and num22 only after slots 4 to 6 are written. So those slots leave them out,
                // while slots 7 and 12 to 17 include them.
                SqlCommand command9 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID", this.Name)
                };
                command9.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader9 = command9.ExecuteReader();
                if (reader9.HasRows)
                {
                    while (reader9.Read())
                    {
                        num18 = Convert.ToDouble(reader9["Price"].ToString());
                        num31 = num18;
                        num21 += num18;
                        num22 = ((Convert.ToDouble(reader9["VatPercent"].ToString()) * num31) / 100.0) + num22;
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException exception9)
            {
                this.SqlExceptionError(exception9);
                return y;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                // All active payments on the bill are summed as stored, whatever their sign.
                SqlCommand command10 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID", this.Name)
                };
                command10.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader10 = command10.ExecuteReader();
                if (reader10.HasRows)
                {
                    while (reader10.Read())
                    {
                        num19 = Convert.ToDouble(reader10["Amount"].ToString()) + num19;
                    }
                }
            }
            catch (SqlException exception10)
            {
                this.SqlExceptionError(exception10);
                return y;
            }
            finally
            {
                connection.Close();
            }
            // num18 is reused here as the gross total including billed reminder fees.
            num18 = num2 + num3;
            // Amount still owed: gross with reminders minus payments, credited net and credited
            // VAT. For example, 737.5 - 500 - 100 - 25 = 112.5.
            numArray[7] = (num18 - num19) - num21 - num22;
            // Net including reminder fees, less credited net. With the figures above this is 590 -
            // 100 = 490.
            numArray[12] = (num6 + num) - num21;
            numArray[13] = (num18 - num21) - num22;
            numArray[14] = num21;
            numArray[15] = num22;
            // The total credited gross, the sum of the two slots above it.
            numArray[0x10] = num22 + num21;
            numArray[0x11] = num19;
            return numArray;
        }

        /// <summary>
        /// Clears the New flag on active search-order results. In auto mode only opened results are
        /// cleared; in days mode only results older than a cutoff are cleared. With neither setting
        /// on, nothing runs.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool flag = true;
            string str;
            DateTime time = DateTime.Now;
            // Auto mode is checked first, so it wins when both settings are on.
            if (this.boolUnmarkNewAuto == flag)
            {
                str = " AND Opened = 'True'";
            }
            else
            {
                if (this.boolUnmarkNewDays != flag)
                {
                    return;
                }
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                time = time.AddDays(-this.intUnmarkNewDays);
                str = " AND DateCreated < @DateCreated";
            }
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                int num;
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + str, this.Name)
                };
                // The parameter is added in both modes, but only the days-mode condition refers to
                // it.
                command.Parameters.AddWithValue("@DateCreated", time);
                connection.Open();
                num = command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Flags finalised, active search results as Inactive once their agreement is marked
        /// Inactive and the result is older than the agreement's InactiveDays. A result created 40
        /// days ago with InactiveDays 30 has creation plus 30 days lying 10 days in the past, so it
        /// is flagged; with InactiveDays 60 it is not.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                int num;
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now", this.Name)
                };
                // The cutoff compares against the client's clock, passed as @Now, rather than a
                // server-side time.
                command.Parameters.AddWithValue("@Now", DateTime.Now);
                connection.Open();
                num = command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sums every CustomerTransaction amount for one customer in one currency. A customer with
        /// no rows gives 0.0.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double num = 0.0;
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency", this.Name)
                };
                command.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                command.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Amounts are added with their stored sign, so entries of 300 and -120
                        // give a balance of 180.
                        num = Convert.ToDouble(reader["Amount"].ToString()) + num;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                // A failed query also yields 0.0, so a caller cannot tell it from a real zero
                // balance.
                return 0.0;
            }
            finally
            {
                connection.Close();
            }
            return num;
        }

        /// <summary>
        /// Picks the next post number as one above the highest latest Number across agreement,
        /// service and fee posts, so all three kinds share one numbering sequence.
        /// </summary>
        private string GetNewPostNumber()
        {
            long num = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long num2 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long num4 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            long num5 = num;
            // A running maximum over the three values: latest numbers 41, 57 and 12 keep 57.
            if (num2 > num)
            {
                num5 = num2;
            }
            if (num4 > num5)
            {
                num5 = num4;
            }
            // Continuing the example, 57 + 1 is returned as the string "58".
            return (num5 + 1L).ToString();
        }
    }
}
