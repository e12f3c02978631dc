/*
 * Computes money totals for one bill from SQL Server tables and keeps a few flags and numbers on
 * search results, customer transactions and posts up to date. GetBillAmountArray is the core: it
 * runs a fixed sequence of queries and adds up billed posts, reminder fees, credits and payments
 * into a 19-slot array. Its type argument decides after which stage it stops. The other methods
 * each run one statement. Every method gets its connection from
 * ConnectToDatabase(databaseConnection2), closes it in a finally block and passes any SqlException
 * to SqlExceptionError instead of throwing it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class FileLink : Form
    {
        /// <summary>
        /// Builds a 19-slot array of bill totals for billID in stages: first the bill's own posts,
        /// then billed reminder fees, then credits, then credited reminder fees and payments. After
        /// each stage the slots it owns are written, and if type names one of them the array is
        /// returned at once, so later slots stay zero. Slot 0 is never written. Any SqlException is
        /// reported and a separate all-zero array is returned, never a partly filled one.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection sqlConnection;
            double[] doubleArray;
            double num;
            double num1;
            double num2;
            double num3;
            double[] numArray;
            // num5, num6 and num8 sum the net, gross and VAT of the bill's own posts. num7 and
            // num9 sum the net and gross of billed reminder fees. num1 and num3 sum credited net
            // and credited VAT, num2 sums payments, and num10 counts posts: it goes up for billed
            // rows and down for credited ones.
            double num5 = (double)0;
            double num6 = (double)0;
            double num7 = (double)0;
            double num8;
            double num9 = (double)0;
            num1 = 0;
            num3 = 0;
            double num10 = (double)0;
            num8 = 0;
            num2 = 0;
            // doubleArray is the result. numArray stays all zeros and is what every SqlException
            // path returns, so a failure in a late stage does not return the slots that earlier
            // stages filled.
            doubleArray = new double[19];
            for (short i = 0; i < doubleArray.Length; i = (short)(i + 1))
            {
                doubleArray[i] = (double)0;
            }
            numArray = new double[19];
            for (short i = 0; i < numArray.Length; i = (short)(i + 1))
            {
                numArray[i] = (double)0;
            }
            // All stages reuse this one connection. Each stage opens it, and its finally block
            // closes it, which also ends that stage's reader. Without a Close, the next stage's
            // Open would throw InvalidOperationException because the connection would still be
            // open.
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    sqlCommand.CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID", this.Name);
                    // A null billID is passed as string.Empty because a parameter whose value is
                    // null counts as not supplied, and the command would fail.
                    sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader5 = sqlCommand.ExecuteReader();
                    if (sqlDataReader5.HasRows)
                    {
                        while (sqlDataReader5.Read())
                        {
                            // Every column is read through ToString and then Convert. A NULL
                            // column gives an empty string and throws FormatException, and a value
                            // outside the short range throws OverflowException. Neither is a
                            // SqlException, so either one leaves this method after the finally
                            // block closes the connection.
                            short num11 = Convert.ToInt16(sqlDataReader5["BillIntervallDays"].ToString());
                            double agreementPostAmount = Convert.ToDouble(sqlDataReader5["Amount"].ToString());
                            double discount = Convert.ToDouble(sqlDataReader5["Discount"].ToString());
                            double single = Convert.ToDouble(sqlDataReader5["BillIntervall"].ToString());
                            double num12 = Convert.ToDouble(sqlDataReader5["BillIntervallDays"].ToString());
                            // CalculateAgreementPrice combines price, quantity, discount and the
                            // two interval columns into one line amount. The lines below treat
                            // that amount as net, before VAT.
                            num = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader5["Price"].ToString()), agreementPostAmount, discount, single, num12);
                            num5 = num5 + num;
                            // VAT is added on top of net. A net of 800 at VatPercent 25 adds 800 ×
                            // 125 / 100 = 1000 to num6 and 800 × 25 / 100 = 200 to num8, so gross
                            // is net plus VAT.
                            num6 = (Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) + 100) / 100 * num + num6;
                            num8 = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * num / 100 + num8;
                            // num10 counts every billed agreement, service and fee row. Slots 8
                            // and 9 are read from it.
                            num10 = num10 + 1;
                        }
                    }
                }
                catch (SqlException sqlException1)
                {
                    SqlException sqlException = sqlException1;
                    this.SqlExceptionError(sqlException);
                    return numArray;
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
                    SqlCommand sqlCommand1 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    sqlCommand1.CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID", this.Name);
                    sqlCommand1.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader6 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader6.HasRows)
                    {
                        while (sqlDataReader6.Read())
                        {
                            double num13 = Convert.ToDouble(sqlDataReader6["Price"].ToString());
                            // discount1 holds the Amount column and single1 holds the Discount
                            // column.
                            double discount1 = Convert.ToDouble(sqlDataReader6["Amount"].ToString());
                            double single1 = Convert.ToDouble(sqlDataReader6["Discount"].ToString());
                            double num14 = Convert.ToDouble(sqlDataReader6["VatPercent"].ToString());
                            // The line amount is price × quantity, reduced by the discount
                            // percent. Price 200, Amount 3 and Discount 10 give 0.9 × 600 = 540;
                            // at VatPercent 25 that adds 675 gross and 135 VAT.
                            num = (100 - single1) / 100 * (num13 * discount1);
                            num5 = num5 + num;
                            num6 = (num14 + 100) / 100 * num + num6;
                            num8 = num14 * num / 100 + num8;
                            num10 = num10 + 1;
                        }
                    }
                }
                catch (SqlException sqlException3)
                {
                    SqlException sqlException2 = sqlException3;
                    this.SqlExceptionError(sqlException2);
                    return numArray;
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
                    SqlCommand sqlCommand2 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    sqlCommand2.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID", this.Name);
                    sqlCommand2.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader7 = sqlCommand2.ExecuteReader();
                    if (sqlDataReader7.HasRows)
                    {
                        while (sqlDataReader7.Read())
                        {
                            // Fee posts have no quantity or discount: the price is the net amount,
                            // and VAT is added on top in the same way as for the other posts.
                            double num15 = Convert.ToDouble(sqlDataReader7["Price"].ToString());
                            double single2 = Convert.ToDouble(sqlDataReader7["VatPercent"].ToString());
                            num5 = num5 + num15;
                            num6 = (single2 + 100) / 100 * num15 + num6;
                            num8 = single2 * num15 / 100 + num8;
                            num10 = num10 + 1;
                        }
                    }
                }
                catch (SqlException sqlException5)
                {
                    SqlException sqlException4 = sqlException5;
                    this.SqlExceptionError(sqlException4);
                    return numArray;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // After the three billed stages, slot 1 holds VAT, slot 2 net, slot 3 gross and slot 8
            // the number of posts.
            doubleArray[1] = num8;
            doubleArray[2] = num5;
            doubleArray[3] = num6;
            doubleArray[8] = num10;
            // Types 1, 2, 3 and 8 need nothing more, so the array comes back with only these four
            // slots filled and none of the later queries run.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                {
                    return doubleArray;
                }
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand3 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Reminder fees reach the bill through BillRemind rather than FeePost.BillID.
                    // They count only when the reminder is active, billed and not terminated. They
                    // go into their own sums num7 and num9 and leave the post count num10
                    // unchanged.
                    sqlCommand3.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID", this.Name);
                    sqlCommand3.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader8 = sqlCommand3.ExecuteReader();
                    if (sqlDataReader8.HasRows)
                    {
                        while (sqlDataReader8.Read())
                        {
                            double single3 = Convert.ToDouble(sqlDataReader8["Price"].ToString());
                            double num16 = Convert.ToDouble(sqlDataReader8["VatPercent"].ToString());
                            num7 = num7 + single3;
                            num9 = (num16 + 100) / 100 * single3 + num9;
                        }
                    }
                }
                catch (SqlException sqlException7)
                {
                    SqlException sqlException6 = sqlException7;
                    this.SqlExceptionError(sqlException6);
                    return numArray;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // Slot 10 is net and slot 11 is gross, both including reminder fees; slot 18 is the
            // reminder fees' gross alone. Posts with net 1000 and gross 1250 plus a reminder fee
            // of 50 at 0 % VAT give 1050 and 1300.
            doubleArray[10] = num7 + num5;
            doubleArray[11] = num9 + num6;
            doubleArray[18] = num9;
            // Types 10, 11 and 18 stop here, while slots 4 to 7, 9 and 12 to 17 are still zero.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                {
                    return doubleArray;
                }
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand4 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Credited agreement posts are this bill's agreement posts joined through
                    // CreditAgreementPost to an active, non-terminated CreditBill. Each matching
                    // link is one row, and its price is recomputed with CalculateAgreementPrice.
                    // Net goes to num1 and VAT to num3, and each row takes one off num10.
                    sqlCommand4.CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID", this.Name);
                    sqlCommand4.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader9 = sqlCommand4.ExecuteReader();
                    if (sqlDataReader9.HasRows)
                    {
                        while (sqlDataReader9.Read())
                        {
                            short num17 = Convert.ToInt16(sqlDataReader9["BillIntervallDays"].ToString());
                            double agreementPostAmount1 = Convert.ToDouble(sqlDataReader9["Amount"].ToString());
                            double discount2 = Convert.ToDouble(sqlDataReader9["Discount"].ToString());
                            double single4 = Convert.ToDouble(sqlDataReader9["BillIntervall"].ToString());
                            double num18 = Convert.ToDouble(sqlDataReader9["BillIntervallDays"].ToString());
                            double num19 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader9["Price"].ToString()), agreementPostAmount1, discount2, single4, num18);
                            num1 = num1 + num19;
                            num3 = Convert.ToDouble(sqlDataReader9["VatPercent"].ToString()) * num19 / 100 + num3;
                            num10 = num10 - 1;
                        }
                    }
                }
                catch (SqlException sqlException9)
                {
                    SqlException sqlException8 = sqlException9;
                    this.SqlExceptionError(sqlException8);
                    return numArray;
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
                    SqlCommand sqlCommand5 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Credited service posts are reached the same way through CreditServicePost.
                    // The line amount uses the same discount formula as the billed service stage.
                    sqlCommand5.CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID", this.Name);
                    sqlCommand5.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader10 = sqlCommand5.ExecuteReader();
                    if (sqlDataReader10.HasRows)
                    {
                        while (sqlDataReader10.Read())
                        {
                            double num20 = Convert.ToDouble(sqlDataReader10["Price"].ToString());
                            // As in the billed service stage, discount3 holds Amount and single5
                            // holds Discount.
                            double discount3 = Convert.ToDouble(sqlDataReader10["Amount"].ToString());
                            double single5 = Convert.ToDouble(sqlDataReader10["Discount"].ToString());
                            double num21 = (100 - single5) / 100 * (num20 * discount3);
                            num1 = num1 + num21;
                            num3 = Convert.ToDouble(sqlDataReader10["VatPercent"].ToString()) * num21 / 100 + num3;
                            num10 = num10 - 1;
                        }
                    }
                }
                catch (SqlException sqlException11)
                {
                    SqlException sqlException10 = sqlException11;
                    this.SqlExceptionError(sqlException10);
                    return numArray;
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
                    SqlCommand sqlCommand6 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Credited fee posts are reached through CreditFeePost and matched on
                    // FeePost.BillID, so this stage covers the bill's own fees and not reminder
                    // fees.
                    sqlCommand6.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID", this.Name);
                    sqlCommand6.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader11 = sqlCommand6.ExecuteReader();
                    if (sqlDataReader11.HasRows)
                    {
                        while (sqlDataReader11.Read())
                        {
                            double num22 = Convert.ToDouble(sqlDataReader11["Price"].ToString());
                            num1 = num1 + num22;
                            num3 = Convert.ToDouble(sqlDataReader11["VatPercent"].ToString()) * num22 / 100 + num3;
                            num10 = num10 - 1;
                        }
                    }
                }
                catch (SqlException sqlException13)
                {
                    SqlException sqlException12 = sqlException13;
                    this.SqlExceptionError(sqlException12);
                    return numArray;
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
                    SqlCommand sqlCommand7 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // CreditBillPost rows belong to the bill directly. Their Vat column is added
                    // as an amount, not a percent, so Price 100 with Vat 25 adds 100 to num1 and
                    // 25 to num3. These rows do not change num10.
                    sqlCommand7.CommandText = string.Format("SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID", this.Name);
                    sqlCommand7.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader12 = sqlCommand7.ExecuteReader();
                    if (sqlDataReader12.HasRows)
                    {
                        while (sqlDataReader12.Read())
                        {
                            double single6 = Convert.ToDouble(sqlDataReader12["Price"].ToString());
                            double num23 = Convert.ToDouble(sqlDataReader12["Vat"].ToString());
                            num1 = num1 + single6;
                            num3 = num23 + num3;
                        }
                    }
                }
                catch (SqlException sqlException15)
                {
                    SqlException sqlException14 = sqlException15;
                    this.SqlExceptionError(sqlException14);
                    return numArray;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // Slots 4, 5 and 6 are VAT, net and gross after credits, and slot 9 is the post count
            // after credits; reminder fees are left out. With num5 1000, num6 1250 and num8 250,
            // and credits num1 200 and num3 50, the slots become 200, 800 and 1000.
            doubleArray[4] = num8 - num3;
            doubleArray[5] = num5 - num1;
            doubleArray[6] = num6 - num1 - num3;
            doubleArray[9] = num10;
            // Types 4, 5, 6 and 9 return here, before credited reminder fees and payments are
            // read.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                {
                    return doubleArray;
                }
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand8 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Credited reminder fees are CreditFeePost rows on an active, non-terminated
                    // CreditBill whose FeePost belongs to an active, billed, non-terminated
                    // reminder of this bill. They add to num1 and num3, which slots 7 and 12 to 16
                    // use. Slots 4 to 6 and 9 are already filled, so the change to num10 here
                    // reaches no slot.
                    sqlCommand8.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID", this.Name);
                    sqlCommand8.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader13 = sqlCommand8.ExecuteReader();
                    if (sqlDataReader13.HasRows)
                    {
                        while (sqlDataReader13.Read())
                        {
                            double num24 = Convert.ToDouble(sqlDataReader13["Price"].ToString());
                            double single7 = Convert.ToDouble(sqlDataReader13["VatPercent"].ToString());
                            num1 = num1 + num24;
                            num3 = single7 * num24 / 100 + num3;
                            num10 = num10 - 1;
                        }
                    }
                }
                catch (SqlException sqlException17)
                {
                    SqlException sqlException16 = sqlException17;
                    this.SqlExceptionError(sqlException16);
                    return numArray;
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
                    SqlCommand sqlCommand9 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // Payments are summed as stored, without any VAT handling.
                    sqlCommand9.CommandText = string.Format("SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID", this.Name);
                    sqlCommand9.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader14 = sqlCommand9.ExecuteReader();
                    if (sqlDataReader14.HasRows)
                    {
                        while (sqlDataReader14.Read())
                        {
                            num2 = Convert.ToDouble(sqlDataReader14["Amount"].ToString()) + num2;
                        }
                    }
                }
                catch (SqlException sqlException19)
                {
                    SqlException sqlException18 = sqlException19;
                    this.SqlExceptionError(sqlException18);
                    return numArray;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // num25 is the gross including billed reminder fees. The remaining balances are worked
            // out from it.
            double num25 = num9 + num6;
            // Slot 7 is what is left to pay: gross with reminder fees, minus payments and all
            // credits. num25 1300, payments 500, credited net 200 and credited VAT 50 leave 550. A
            // negative value means more was paid or credited than billed.
            doubleArray[7] = num25 - num2 - num1 - num3;
            // Slots 12 and 13 are net and gross after credits, with reminder fees included. Slots
            // 14 and 15 are credited net and credited VAT, slot 16 is their sum, and slot 17 is
            // total payments. Any type not stopped above reaches this point and gets every slot.
            doubleArray[12] = num7 + num5 - num1;
            doubleArray[13] = num25 - num1 - num3;
            doubleArray[14] = num1;
            doubleArray[15] = num3;
            doubleArray[16] = num3 + num1;
            doubleArray[17] = num2;
            return doubleArray;
        }

        /// <summary>
        /// Clears the New flag on active search results. Automatic mode clears only opened results;
        /// otherwise, when the day option is on, it clears results created before now minus
        /// intUnmarkNewDays. With neither option set it returns without touching the database.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool flag = true;
            SqlCommand sqlCommand;
            SqlConnection sqlConnection;
            string str1;
            DateTime now;
            DateTime? dateCreatedLimit = null;
            // Automatic mode wins when both options are set: the Opened filter is used and
            // intUnmarkNewDays is ignored.
            if (this.boolUnmarkNewAuto != flag)
            {
                if (this.boolUnmarkNewDays != flag)
                {
                    return;
                }
                now = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateCreatedLimit = now.AddDays(-(double)this.intUnmarkNewDays);
                str1 = " AND DateCreated < @DateCreated";
            }
            else
            {
                str1 = " AND Opened = 'True'";
            }
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    // str1 is one of two fixed filters, so the only value that changes at run
                    // time, the cutoff, is sent as a parameter. @DateCreated is added only in day
                    // mode, because only that filter refers to it.
                    sqlCommand.CommandText = string.Format(string.Concat("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'", str1), this.Name);
                    if (dateCreatedLimit.HasValue)
                    {
                        sqlCommand.Parameters.AddWithValue("@DateCreated", dateCreatedLimit.Value);
                    }
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlException sqlException1 = sqlException;
                    // The error is reported and then swallowed, so the caller gets no sign that no
                    // rows were updated.
                    this.SqlExceptionError(sqlException1);
                }
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on active, finalised search results when their agreement has Inactive set
        /// and the result is older than that agreement's InactiveDays. A result created 10 days ago
        /// under an agreement with InactiveDays 7 is marked, because DATEADD gives 3 days ago,
        /// which is before now. With InactiveDays 14 it is not marked.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlCommand sqlCommand;
            SqlConnection sqlConnection;
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    string str = "";
                    DateTime now = DateTime.Now;
                    // UPDATE ... FROM is the SQL Server form that lets the update filter on the
                    // joined SearchOrderAgreement row for each result.
                    str = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                    sqlCommand.CommandText = string.Format(str, this.Name);
                    // @Now comes from the clock of the machine running this form, not the database
                    // server, so the age test follows the client's time.
                    sqlCommand.Parameters.AddWithValue("@Now", now);
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlException sqlException1 = sqlException;
                    // The error is reported and swallowed, and the method returns normally.
                    this.SqlExceptionError(sqlException1);
                }
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Adds up every Amount in CustomerTransaction for one customer in one currency, as stored.
        /// No matching rows give 0. A SqlException is reported and also gives 0, so callers cannot
        /// tell a failure from an empty account.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection;
            double num = (double)0;
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string str1 = "";
            try
            {
                try
                {
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = CommandType.Text
                    };
                    str1 = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                    sqlCommand.CommandText = string.Format(str1, this.Name);
                    // Null arguments are sent as string.Empty for the same reason as in
                    // GetBillAmountArray: a parameter with a null value counts as not supplied.
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                    sqlCommand.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            num = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlException sqlException1 = sqlException;
                    this.SqlExceptionError(sqlException1);
                    return (double)0;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            return num;
        }

        /// <summary>
        /// Returns the next post number as text: it reads the latest Number from AgreementPost,
        /// ServicePost and FeePost and adds one to the largest. The result therefore lies above the
        /// latest number of all three kinds. Latest numbers of 120, 135 and 98 give "136".
        /// </summary>
        private string GetNewPostNumber()
        {
            long num;
            long num1;
            long num2;
            long num3 = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            num2 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            num1 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            num = num3;
            // The two comparisons keep a running maximum. On a tie the earlier value stays, which
            // gives the same result.
            if (num2 > num3)
            {
                num = num2;
            }
            if (num1 > num)
            {
                num = num1;
            }
            long num4 = num + (long)1;
            return num4.ToString();
        }
    }
}
