/*
 * Totals a bill from the database and runs maintenance updates for the LogList form.
 * GetBillAmountArray runs up to ten queries in a fixed order on one connection, opening and
 * closing it around each query. The queries cover debit lines, reminder fees, credits and
 * payments. It fills a 19-slot array as it goes and returns early once the slot asked for by type
 * is filled. The other methods each run one query: one picks the next post number shared by three
 * post tables, two update search results, and one sums a customer's transactions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class LogList : Form
    {
        /// <summary>
        /// Returns a 19-element array of bill totals, filled in stages: debit lines first, then
        /// reminder fees, then credits, then payments. The caller reads slot type, and the method
        /// stops after the stage that fills that slot. Slot 0 is never written and stays 0. A type
        /// matching none of the stage checks runs every query. On a SqlException in any query the
        /// result is a separate all-zero array, so partial sums are dropped.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            double[] array12;
            // Running sums shared by all the queries below: num36 is the net amount,
            // totalAmountRest the amount with VAT, and discountAmountVat the VAT alone.
            // discountTransaction counts debit rows up and credited rows down. The remind and
            // credit sums stay 0 until their queries run.
            double discountAmountVat = 0.0;
            double discountTransaction = 0.0;
            double num36 = 0;
            double totalAmountRest = 0;
            double remindFeeAmount = 0;
            double remindFeeTotal = 0;
            double creditAmount = 0;
            double creditVat = 0;
            double paymentAmount = 0;
            // Result array. Slots not yet reached when the method returns early keep the 0 set by
            // this loop.
            double[] num37 = new double[19];
            for (short i = 0; i < 19; i = (short)(i + 1))
            {
                num37[(int)i] = 0;
            }
            // Kept all zeros and returned in place of num37 whenever a query throws a
            // SqlException.
            double[] tables = new double[19];
            for (short j = 0; j < 19; j = (short)(j + 1))
            {
                tables[(int)j] = 0;
            }
            // This one connection is reused by every query; each block opens it and its finally
            // closes it, so the next Open starts from a closed connection.
            SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // The query text has no format placeholders, so the string.Format call after
                    // it leaves the text unchanged; the bill ID is passed only as a parameter.
                    string name = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                    sqlCommand.CommandText = string.Format(name, this.Name);
                    // A null billID is sent as an empty string rather than DBNull.
                    sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                            double num39 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                            num36 = num36 + num39;
                            // Gross is net times (VatPercent + 100) / 100; for example, net 400 at
                            // 25 percent adds 500 here and 100 to the VAT sum on the next line.
                            totalAmountRest = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * num39 + totalAmountRest;
                            discountAmountVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num39 / 100 + discountAmountVat;
                            // Each debit row, whether agreement, service or fee, raises the row
                            // count by one; credited rows below lower it again.
                            discountTransaction = discountTransaction + 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    // SqlExceptionError handles reporting; the method then returns the zero array
                    // instead of the partial num37.
                    this.SqlExceptionError(sqlException);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                // Runs on both normal exit and the early return in the catch, so the connection is
                // closed before the next block reopens it.
                sqlConnection1.Close();
            }
            try
            {
                try
                {
                    SqlCommand servicePost = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    string name1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                    servicePost.CommandText = string.Format(name1, this.Name);
                    servicePost.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader1 = servicePost.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                        while (sqlDataReader1.Read())
                        {
                            double num45 = Convert.ToDouble(sqlDataReader1["Price"].ToString()) * Convert.ToDouble(sqlDataReader1["Amount"].ToString());
                            // Discount is a percentage taken off price times amount. Example:
                            // price 100, amount 2, discount 10 gives 200 * 90 / 100 = 180 net; at
                            // VatPercent 25 that adds 225 gross and 45 VAT.
                            double num47 = (100 - Convert.ToDouble(sqlDataReader1["Discount"].ToString())) / 100 * num45;
                            num36 = num36 + num47;
                            totalAmountRest = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * num47 + totalAmountRest;
                            discountAmountVat = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num47 / 100 + discountAmountVat;
                            discountTransaction = discountTransaction + 1;
                        }
                    }
                }
                catch (SqlException sqlException1)
                {
                    this.SqlExceptionError(sqlException1);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            try
            {
                try
                {
                    SqlCommand import = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Fee lines tied directly to the bill have no amount or discount; Price is the
                    // net amount.
                    string name2 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                    import.CommandText = string.Format(name2, this.Name);
                    import.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader2 = import.ExecuteReader();
                    if (sqlDataReader2.HasRows)
                    {
                        while (sqlDataReader2.Read())
                        {
                            double num48 = Convert.ToDouble(sqlDataReader2["Price"].ToString());
                            num36 = num36 + num48;
                            totalAmountRest = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100) / 100 * num48 + totalAmountRest;
                            discountAmountVat = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * num48 / 100 + discountAmountVat;
                            discountTransaction = discountTransaction + 1;
                        }
                    }
                }
                catch (SqlException sqlException2)
                {
                    this.SqlExceptionError(sqlException2);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Stage one results: slot 1 VAT, slot 2 net, slot 3 gross and slot 8 the count of
            // debit rows, all before reminder fees and credits.
            num37[1] = discountAmountVat;
            num37[2] = num36;
            num37[3] = totalAmountRest;
            num37[8] = discountTransaction;
            // Types 1, 2, 3 and 8 need nothing beyond the direct bill lines, so the remaining
            // queries are skipped.
            if (type == 1 || type == 2 || type == 3 || type == 8)
            {
                array12 = num37;
                return array12;
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Reminder fees are linked through BillRemind, not by BillID on the fee row.
                    // They count only when the reminder is active, billed and not terminated.
                    string name3 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                    sqlCommand1.CommandText = string.Format(name3, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader3 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader3.HasRows)
                    {
                        while (sqlDataReader3.Read())
                        {
                            double num51 = Convert.ToDouble(sqlDataReader3["Price"].ToString());
                            remindFeeAmount = remindFeeAmount + num51;
                            // Reminder fees are summed separately from the bill lines and do not
                            // change the row count.
                            remindFeeTotal = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100) / 100 * num51 + remindFeeTotal;
                        }
                    }
                }
                catch (SqlException sqlException3)
                {
                    this.SqlExceptionError(sqlException3);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Slot 10 is net including reminder fees, slot 11 gross including reminder fees, and
            // slot 18 the reminder fees' gross alone.
            num37[10] = remindFeeAmount + num36;
            num37[11] = remindFeeTotal + totalAmountRest;
            num37[18] = remindFeeTotal;
            // Types 10, 11 and 18 stop here, before any credit query runs.
            if (type == 10 || type == 11 || type == 18)
            {
                array12 = num37;
                return array12;
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Credited agreement lines are found through CreditAgreementPost. They count
                    // only when the credit bill is active and not terminated. The credited amount
                    // is recomputed from the original AgreementPost row with the same price
                    // calculation used for debits.
                    string name5 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                    sqlCommand2.CommandText = string.Format(name5, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader4 = sqlCommand2.ExecuteReader();
                    if (sqlDataReader4.HasRows)
                    {
                        while (sqlDataReader4.Read())
                        {
                            Convert.ToInt16(sqlDataReader4["BillIntervallDays"].ToString());
                            double num52 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader4["Price"].ToString()), Convert.ToDouble(sqlDataReader4["Amount"].ToString()), Convert.ToDouble(sqlDataReader4["Discount"].ToString()), Convert.ToDouble(sqlDataReader4["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader4["BillIntervallDays"].ToString()));
                            creditAmount = creditAmount + num52;
                            creditVat = Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * num52 / 100 + creditVat;
                            // Each credited line lowers the row count, so a bill whose lines are
                            // all credited ends at 0 in slot 9.
                            discountTransaction = discountTransaction - 1;
                        }
                    }
                }
                catch (SqlException sqlException4)
                {
                    this.SqlExceptionError(sqlException4);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand3 = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Credited service lines, valued with the same price times amount less
                    // discount rule as the debit service lines.
                    string name7 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                    sqlCommand3.CommandText = string.Format(name7, this.Name);
                    sqlCommand3.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader5 = sqlCommand3.ExecuteReader();
                    if (sqlDataReader5.HasRows)
                    {
                        while (sqlDataReader5.Read())
                        {
                            double num54 = Convert.ToDouble(sqlDataReader5["Price"].ToString()) * Convert.ToDouble(sqlDataReader5["Amount"].ToString());
                            double num33 = (100 - Convert.ToDouble(sqlDataReader5["Discount"].ToString())) / 100 * num54;
                            creditAmount = creditAmount + num33;
                            creditVat = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * num33 / 100 + creditVat;
                            discountTransaction = discountTransaction - 1;
                        }
                    }
                }
                catch (SqlException sqlException5)
                {
                    this.SqlExceptionError(sqlException5);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            try
            {
                try
                {
                    SqlCommand creditFeePost = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Credited fee lines of this bill, valued at the fee's Price.
                    string name8 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                    creditFeePost.CommandText = string.Format(name8, this.Name);
                    creditFeePost.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader6 = creditFeePost.ExecuteReader();
                    if (sqlDataReader6.HasRows)
                    {
                        while (sqlDataReader6.Read())
                        {
                            double num56 = Convert.ToDouble(sqlDataReader6["Price"].ToString());
                            creditAmount = creditAmount + num56;
                            creditVat = Convert.ToDouble(sqlDataReader6["VatPercent"].ToString()) * num56 / 100 + creditVat;
                            discountTransaction = discountTransaction - 1;
                        }
                    }
                }
                catch (SqlException sqlException6)
                {
                    this.SqlExceptionError(sqlException6);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand4 = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Free credit lines on the credit bill carry their own Price. Their Vat column
                    // is read as an amount rather than a percentage, and these rows do not change
                    // the row count.
                    string name10 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                    sqlCommand4.CommandText = string.Format(name10, this.Name);
                    sqlCommand4.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader7 = sqlCommand4.ExecuteReader();
                    if (sqlDataReader7.HasRows)
                    {
                        while (sqlDataReader7.Read())
                        {
                            double num58 = Convert.ToDouble(sqlDataReader7["Price"].ToString());
                            creditAmount = creditAmount + num58;
                            // Vat is added directly, unlike the other queries, which compute VAT
                            // from VatPercent.
                            creditVat = Convert.ToDouble(sqlDataReader7["Vat"].ToString()) + creditVat;
                        }
                    }
                }
                catch (SqlException sqlException7)
                {
                    this.SqlExceptionError(sqlException7);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Slot 4 is VAT after credits and slot 5 is net after credits. Neither includes
            // reminder fees or reminder-fee credits.
            num37[4] = discountAmountVat - creditVat;
            num37[5] = num36 - creditAmount;
            // Slot 6 is gross after credits: the debit gross less the credited net and credited
            // VAT. Example: 1250 gross minus credits of 200 net and 50 VAT gives 1000.
            num37[6] = totalAmountRest - creditAmount - creditVat;
            // Slot 9 is stored before the reminder-fee credit query, so the decrements in that
            // query do not appear in this count.
            num37[9] = discountTransaction;
            // Types 4, 5, 6 and 9 stop before reminder-fee credits and payments are read.
            if (type == 4 || type == 5 || type == 6 || type == 9)
            {
                array12 = num37;
                return array12;
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand5 = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Credited reminder fees: fee rows reached through BillRemind and Bill for
                    // this bill ID that appear on an active, non-terminated credit bill. Their
                    // amounts join creditAmount and creditVat, so slots 12 to 16 include them.
                    string name12 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                    sqlCommand5.CommandText = string.Format(name12, this.Name);
                    sqlCommand5.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader8 = sqlCommand5.ExecuteReader();
                    if (sqlDataReader8.HasRows)
                    {
                        while (sqlDataReader8.Read())
                        {
                            double num60 = Convert.ToDouble(sqlDataReader8["Price"].ToString());
                            creditAmount = creditAmount + num60;
                            creditVat = Convert.ToDouble(sqlDataReader8["VatPercent"].ToString()) * num60 / 100 + creditVat;
                            discountTransaction = discountTransaction - 1;
                        }
                    }
                }
                catch (SqlException sqlException8)
                {
                    this.SqlExceptionError(sqlException8);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            try
            {
                try
                {
                    SqlCommand import1 = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // Every active payment on the bill is summed, whatever its sign.
                    string name14 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                    import1.CommandText = string.Format(name14, this.Name);
                    import1.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader9 = import1.ExecuteReader();
                    if (sqlDataReader9.HasRows)
                    {
                        while (sqlDataReader9.Read())
                        {
                            paymentAmount = Convert.ToDouble(sqlDataReader9["Amount"].ToString()) + paymentAmount;
                        }
                    }
                }
                catch (SqlException sqlException9)
                {
                    this.SqlExceptionError(sqlException9);
                    array12 = tables;
                    return array12;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            // num63 is the gross including reminder fees, reused by slots 7 and 13.
            double num63 = remindFeeTotal + totalAmountRest;
            // Slot 7 is the amount still open: gross with reminder fees minus payments and all
            // credits. Example: 1300 gross, 500 paid and credits of 200 net plus 50 VAT leave 550.
            num37[7] = num63 - paymentAmount - creditAmount - creditVat;
            // Slot 12 is net with reminder fees minus the credited net. Slot 13 is the same gross
            // as slot 7 before payments are subtracted.
            num37[12] = remindFeeAmount + num36 - creditAmount;
            num37[13] = num63 - creditAmount - creditVat;
            // Slots 14 to 16 are the credit's net, VAT and gross; slot 17 is the payment total.
            // The method ends by returning num37.
            num37[14] = creditAmount;
            num37[15] = creditVat;
            num37[16] = creditVat + creditAmount;
            num37[17] = paymentAmount;
            array12 = num37;
            return array12;
        }

        /// <summary>
        /// Returns a new post number one above the highest latest Number among AgreementPost,
        /// ServicePost and FeePost, so the three tables draw from one shared sequence. Example:
        /// latest values 41, 57 and 12 give "58".
        /// </summary>
        private string GetNewPostNumber()
        {
            long num92;
            long num95;
            long num97;
            // Each GetLatestValue result goes through Convert.ToInt64, which throws if it is not a
            // whole number within long range.
            long id1 = System.Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            num97 = System.Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            num95 = System.Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            // Takes the largest of the three by two comparisons; ties keep the earlier value,
            // which is equal anyway.
            num92 = id1;
            if (num97 > id1)
            {
                num92 = num97;
            }
            if (num95 > num92)
            {
                num92 = num95;
            }
            long num98 = num92 + 1L;
            return num98.ToString();
        }

        /// <summary>
        /// Clears the New flag on active search results, choosing the rule from settings. With the
        /// automatic setting only opened results are cleared. With the day-count setting results
        /// older than the cutoff are cleared. With neither, no database work is done.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool flag = true;
            string str;
            DateTime? createdBefore = null;
            // Checked before the day-count setting, so when both are on the opened-results rule
            // wins.
            if (boolUnmarkNewAuto == flag)
            {
                str = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == flag)
            {
                DateTime now = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                DateTime dateTime = now.AddDays(-(double)intUnmarkNewDays);
                createdBefore = dateTime;
                str = " AND DateCreated < @DateCreated";
            }
            else
            {
                // No unmark setting is active, so the method leaves before connecting.
                return;
            }
            SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    // The chosen condition is appended to the WHERE clause, so both rules only
                    // touch rows with Active = 'True'.
                    string name = string.Concat("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'", str);
                    sqlCommand.CommandText = string.Format(name, this.Name);
                    // Only the day-count rule adds @DateCreated; the opened-results condition has
                    // no parameter.
                    if (createdBefore.HasValue)
                    {
                        sqlCommand.Parameters.AddWithValue("@DateCreated", createdBefore.Value);
                    }
                    sqlConnection1.Open();
                    int id = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
        }

        /// <summary>
        /// Marks finalised, active search results inactive when their parent SearchOrderAgreement
        /// has Inactive set and the result is older than the parent's InactiveDays. SQL errors are
        /// passed to SqlExceptionError, and the connection is closed afterwards.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    DateTime dateTime = DateTime.Now;
                    // DATEADD adds InactiveDays to each result's creation time. Example: a result
                    // created 40 days ago under InactiveDays 30 passed its limit 10 days ago and
                    // is updated.
                    string name = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                    sqlCommand.CommandText = string.Format(name, this.Name);
                    // The current time comes from the client clock and is sent as a parameter, so
                    // the age check does not use the server's clock.
                    sqlCommand.Parameters.AddWithValue("@Now", dateTime);
                    sqlConnection1.Open();
                    int num = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
        }

        /// <summary>
        /// Sums Amount over every CustomerTransaction row for the customer in the given currency.
        /// Null arguments are sent as empty strings. No rows gives 0, and a SqlException also gives
        /// 0 after SqlExceptionError runs, so the caller cannot tell an error from a zero balance.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double num93 = 0;
            SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection1,
                        CommandType = CommandType.Text
                    };
                    string strs = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                    sqlCommand.CommandText = string.Format(strs, this.Name);
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                    sqlCommand.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            // Rows are added one by one through text parsing, so a NULL Amount
                            // throws FormatException, which escapes after the connection is
                            // closed.
                            num93 = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num93;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return 0;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            return num93;
        }
    }
}
