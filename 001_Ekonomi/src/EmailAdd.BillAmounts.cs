/*
 * Totals a bill from its stored lines, cleans up saved search results and derives a customer
 * balance and the next line number, all through ConnectToDatabase(databaseConnection2) and
 * SqlExceptionError. GetBillAmountArray runs up to ten queries in a fixed order on one connection
 * object, opening it before each query and closing it in that query's finally. Later array slots
 * are built from sums collected by earlier queries, so the order of the query blocks matters, and
 * the type argument decides at which stage the method returns. The two SearchResult methods each
 * send a single UPDATE to SearchOrderAgreementResult; SearchResultUnmarkNew reads the
 * boolUnmarkNewAuto, boolUnmarkNewDays and intUnmarkNewDays fields. GetNewPostNumber combines the
 * latest numbers of three line tables into one shared sequence.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class EmailAdd : Form
    {
        /// <summary>
        /// Returns a 19-slot array indexed by amount kind; type selects how far the queries run, so
        /// slots beyond the returned stage stay 0. Index 0 is never set.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            // This empty connection is replaced by the one from ConnectToDatabase before any query
            // runs.
            SqlConnection sqlConnection = new SqlConnection();
            // Running sums carried across the queries: net, gross and vat come from the bill's own
            // agreement, service and fee lines; the reminder sums come from billed reminder fees;
            // the credit sums come from credit bills; paid comes from payments.
            double net = 0;
            double gross = 0;
            double vat = 0;
            // The line count is a double so that it can be stored in the double array next to the
            // amounts.
            double postCount = 0;
            double reminderNet = 0;
            double reminderGross = 0;
            double creditNet = 0;
            double creditVat = 0;
            double paid = 0;
            // A new C# array starts with every element at 0, so each slot that a stage does not
            // assign is returned as 0.
            double[] amounts = new double[19];
            for (short i = 0; i < amounts.Length; i = (short)(i + 1))
            {
                amounts[i] = 0;
            }
            // Returned on any SQL error, so a failed lookup reads as a bill totalling zero rather
            // than partial sums.
            double[] emptyAmounts = new double[19];
            for (short j = 0; j < emptyAmounts.Length; j = (short)(j + 1))
            {
                emptyAmounts[j] = 0;
            }
            // Every query block below opens this connection and closes it in its own finally, so
            // the next block can open it again; SqlConnection.Open throws if the connection is
            // already open.
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID"
                    };
                    // BillID is sent as a parameter with the caller's string, and the server
                    // compares it with the column.
                    sqlCommand.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    // A bill with no active agreement lines leaves all the sums at 0 and goes on
                    // to the service lines.
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            double price = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                            net = net + price;
                            // Gross is net times (100 + VAT percent) / 100. Example: a line price
                            // of 800 at 25 percent adds 1000 to gross and 200 to vat.
                            gross = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * price + gross;
                            vat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * price / 100 + vat;
                            // Each active line counts once, whatever its quantity.
                            postCount = postCount + 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    // Returning from inside the inner try still runs the finally below, so the
                    // connection is closed before the zero array goes back to the caller.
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
                    SqlCommand sqlCommand1 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID"
                    };
                    sqlCommand1.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                        while (sqlDataReader1.Read())
                        {
                            // A service line's full price is unit price times quantity before the
                            // discount is taken off.
                            double fullPrice = Convert.ToDouble(sqlDataReader1["Price"].ToString()) * Convert.ToDouble(sqlDataReader1["Amount"].ToString());
                            // The discount is a percent of the full price. Example: price 100,
                            // amount 3 and discount 10 give 300 * 90 / 100 = 270.
                            double price = (100 - Convert.ToDouble(sqlDataReader1["Discount"].ToString())) / 100 * fullPrice;
                            net = net + price;
                            gross = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * price + gross;
                            vat = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * price / 100 + vat;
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
                    SqlCommand sqlCommand2 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID"
                    };
                    sqlCommand2.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                    if (sqlDataReader2.HasRows)
                    {
                        while (sqlDataReader2.Read())
                        {
                            // Fee lines have no quantity or discount, so the stored price is the
                            // net amount.
                            double price = Convert.ToDouble(sqlDataReader2["Price"].ToString());
                            net = net + price;
                            gross = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100) / 100 * price + gross;
                            vat = Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) * price / 100 + vat;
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
            // Stage 1 result: bill lines only, no reminders, credits or payments. Slot 8 counts
            // active agreement, service and fee lines.
            amounts[1] = vat;
            amounts[2] = net;
            amounts[3] = gross;
            amounts[8] = postCount;
            // Types 1, 2, 3 and 8 need only the bill lines, so the remaining queries are skipped.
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
                    // This query only reads fees attached to reminders of this bill that are
                    // active, billed and not terminated.
                    SqlCommand sqlCommand3 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID"
                    };
                    sqlCommand3.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
                    if (sqlDataReader3.HasRows)
                    {
                        while (sqlDataReader3.Read())
                        {
                            double price = Convert.ToDouble(sqlDataReader3["Price"].ToString());
                            reminderNet = reminderNet + price;
                            // Example: a reminder fee of 48 at 25 percent VAT adds 48 to the
                            // reminder net and 60 to the reminder gross.
                            reminderGross = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100) / 100 * price + reminderGross;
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
            // Slots 10 and 11 add reminder fees to the bill; slot 18 holds reminder gross alone.
            // Reminder VAT is not kept separately.
            amounts[10] = reminderNet + net;
            amounts[11] = reminderGross + gross;
            amounts[18] = reminderGross;
            // Types 10, 11 and 18 stop here; later slots stay 0.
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
                    // Credited agreement lines are joined through CreditAgreementPost to credit
                    // bills that are active and not terminated. Each credited line is priced with
                    // the same formula as on the bill, so crediting a whole line cancels its
                    // original net amount.
                    SqlCommand sqlCommand4 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID"
                    };
                    sqlCommand4.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
                    if (sqlDataReader4.HasRows)
                    {
                        while (sqlDataReader4.Read())
                        {
                            // The arguments are the same as at the first agreement query, so the
                            // credited amount equals the billed amount of that line.
                            double price = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader4["Price"].ToString()), Convert.ToDouble(sqlDataReader4["Amount"].ToString()), Convert.ToDouble(sqlDataReader4["Discount"].ToString()), Convert.ToDouble(sqlDataReader4["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader4["BillIntervallDays"].ToString()));
                            creditNet = creditNet + price;
                            // Credit VAT uses the line's own VAT percent. Example: a credited 200
                            // at 25 percent adds 50.
                            creditVat = Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * price / 100 + creditVat;
                            // Each credited line lowers the line count, so slot 9 is the number of
                            // lines not credited.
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
                    SqlCommand sqlCommand5 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID"
                    };
                    sqlCommand5.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
                    if (sqlDataReader5.HasRows)
                    {
                        while (sqlDataReader5.Read())
                        {
                            // The service credit repeats the service price formula, so a credited
                            // line subtracts exactly what it added to net.
                            double fullPrice = Convert.ToDouble(sqlDataReader5["Price"].ToString()) * Convert.ToDouble(sqlDataReader5["Amount"].ToString());
                            double price = (100 - Convert.ToDouble(sqlDataReader5["Discount"].ToString())) / 100 * fullPrice;
                            creditNet = creditNet + price;
                            creditVat = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * price / 100 + creditVat;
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
                    SqlCommand sqlCommand6 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID"
                    };
                    sqlCommand6.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader6 = sqlCommand6.ExecuteReader();
                    if (sqlDataReader6.HasRows)
                    {
                        while (sqlDataReader6.Read())
                        {
                            // A credited fee takes its full stored price, just as the billed fee
                            // did.
                            double price = Convert.ToDouble(sqlDataReader6["Price"].ToString());
                            creditNet = creditNet + price;
                            creditVat = Convert.ToDouble(sqlDataReader6["VatPercent"].ToString()) * price / 100 + creditVat;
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
                    // CreditBillPost rows are credit amounts tied directly to the bill rather than
                    // to one of its lines. The line count is not lowered here because these rows
                    // were never counted in the first stage.
                    SqlCommand sqlCommand7 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID"
                    };
                    sqlCommand7.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader7 = sqlCommand7.ExecuteReader();
                    if (sqlDataReader7.HasRows)
                    {
                        while (sqlDataReader7.Read())
                        {
                            double price = Convert.ToDouble(sqlDataReader7["Price"].ToString());
                            creditNet = creditNet + price;
                            // CreditBillPost stores VAT as an amount, not a percent, so it is
                            // summed directly.
                            creditVat = Convert.ToDouble(sqlDataReader7["Vat"].ToString()) + creditVat;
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
            // Credits are subtracted as net plus VAT: gross 1250, credit net 200 and credit VAT 50
            // give slot 6 = 1000.
            amounts[4] = vat - creditVat;
            // Slot 5 is net minus credited net. Example: net 1000 and credit net 200 give 800.
            amounts[5] = net - creditNet;
            amounts[6] = gross - creditNet - creditVat;
            // Slot 9 holds the line count after the credited agreement, service and fee lines of
            // this bill have been taken off.
            amounts[9] = postCount;
            // Types 4, 5, 6 and 9 stop before reminder-fee credits and payments, so their credit
            // totals exclude credited reminder fees.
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
                    // This query reads credited reminder fees. It joins the credit to a reminder
                    // of this bill under the same active, billed and not-terminated rules as the
                    // reminder query above.
                    SqlCommand sqlCommand8 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID"
                    };
                    sqlCommand8.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader8 = sqlCommand8.ExecuteReader();
                    if (sqlDataReader8.HasRows)
                    {
                        while (sqlDataReader8.Read())
                        {
                            double price = Convert.ToDouble(sqlDataReader8["Price"].ToString());
                            // These credits are added after slots 4 to 6 were written, so they
                            // only affect slots 7 and 12 to 16.
                            creditNet = creditNet + price;
                            creditVat = Convert.ToDouble(sqlDataReader8["VatPercent"].ToString()) * price / 100 + creditVat;
                            // This decrement happens after slot 9 was written, so it never reaches
                            // the returned count.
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
                    // Every active payment on the bill is summed, with no filter on currency or
                    // date.
                    SqlCommand sqlCommand9 = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID"
                    };
                    sqlCommand9.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader9 = sqlCommand9.ExecuteReader();
                    if (sqlDataReader9.HasRows)
                    {
                        while (sqlDataReader9.Read())
                        {
                            // Payment amounts are added as stored, so a negative amount raises the
                            // amount still owed.
                            paid = Convert.ToDouble(sqlDataReader9["Amount"].ToString()) + paid;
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
            // This is the same total as slot 11: bill gross plus reminder gross.
            double totalGross = reminderGross + gross;
            // Slot 7 is the amount still owed: bill plus reminders, minus payments and credits.
            // Example: gross 1250, reminder gross 60, paid 500, credit net 200, credit VAT 50 give
            // 560.
            amounts[7] = totalGross - paid - creditNet - creditVat;
            // Slot 12 is net after credits, reminders included. Example: reminder net 48, net 1000
            // and credit net 200 give 848.
            amounts[12] = reminderNet + net - creditNet;
            // Slot 13 is slot 7 without payments subtracted; slot 12 is the net equivalent.
            amounts[13] = totalGross - creditNet - creditVat;
            // Slots 14 to 16 hold the credit totals from all five credit queries: net, VAT and
            // their sum.
            amounts[14] = creditNet;
            amounts[15] = creditVat;
            // Example: credit net 200 and credit VAT 50 give 250.
            amounts[16] = creditVat + creditNet;
            // Slot 17 is the payment total alone, which callers can compare with slot 13.
            amounts[17] = paid;
            return amounts;
        }

        /// <summary>
        /// Clears the New mark on active SearchOrderAgreementResult rows. In auto mode it clears
        /// rows that are already opened; in days mode it clears rows created before the cutoff.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            // flag is always true, so comparing a field with it is the same as testing that field.
            bool flag = true;
            string str = string.Empty;
            DateTime dateCreated = new DateTime();
            SqlCommand sqlCommand = new SqlCommand();
            SqlConnection sqlConnection = new SqlConnection();
            // Either mode may apply, auto taking precedence; with neither set, nothing is updated.
            if (this.boolUnmarkNewAuto == flag)
            {
                // In auto mode no date is involved, and every opened result loses its New mark.
                str = " AND Opened = 'True'";
            }
            else
            {
                if (this.boolUnmarkNewDays != flag)
                {
                    // With neither mode set, the method returns before connecting, so no query is
                    // sent.
                    return;
                }
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateCreated = DateTime.Now.AddDays(-this.intUnmarkNewDays);
                // Example: with intUnmarkNewDays at 7, a result created 8 days ago is cleared and
                // one created 6 days ago keeps its mark.
                str = " AND DateCreated < @DateCreated";
            }
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    // The appended condition is always one of the two fixed strings set above, so
                    // the only value sent to the server is the date parameter.
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = string.Concat("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'", str)
                    };
                    // The date parameter is added only in days mode, matching the placeholder
                    // present in the SQL text.
                    if (this.boolUnmarkNewAuto != flag)
                    {
                        sqlCommand.Parameters.AddWithValue("@DateCreated", dateCreated);
                    }
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    // On a SQL error the message is reported and the method simply ends; it
                    // returns no status to the caller.
                    this.SqlExceptionError(sqlException);
                }
            }
            finally
            {
                sqlConnection.Close();
            }
        }


        /// <summary>
        /// Marks finalised, active results as inactive once the InactiveDays of their search have
        /// passed since the result was created. Only searches whose Inactive flag is set take part.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlCommand sqlCommand = new SqlCommand();
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    // DATEADD shifts each result's creation time by its search's InactiveDays.
                    // Example: with InactiveDays 30, a result created 31 days ago matches and one
                    // created 29 days ago does not.
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now"
                    };
                    // Client clock is used as the cutoff, so results depend on the local machine's
                    // time.
                    sqlCommand.Parameters.AddWithValue("@Now", DateTime.Now);
                    sqlConnection.Open();
                    // Rows that are already inactive still match the WHERE clause and are set to
                    // the same value again.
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
        /// Sums all transaction amounts for one customer in one currency; no rows gives 0.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            // Amounts of every transaction row for the customer in the given currency are added
            // together.
            SqlCommand sqlCommand = new SqlCommand();
            SqlDataReader sqlDataReader = null;
            double balance = 0;
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    sqlCommand = new SqlCommand()
                    {
                        Connection = sqlConnection,
                        CommandType = System.Data.CommandType.Text,
                        CommandText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency"
                    };
                    // A null argument is sent as DBNull, and "= NULL" matches no rows, so the
                    // balance is 0.
                    sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                    sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                    sqlConnection.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            // Amounts are summed with their sign, so negative rows lower the
                            // balance. Example: rows of 500 and -120 give 380.
                            balance = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + balance;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    // A SQL error also returns 0, indistinguishable from an empty balance.
                    return 0.0;
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            // Rows in other currencies never enter this sum, so a customer has one separate
            // balance per currency.
            return balance;
        }

        /// <summary>
        /// Line numbers are shared across agreement, service and fee lines, so the next number is
        /// one above the highest of the three tables.
        /// </summary>
        private string GetNewPostNumber()
        {
            // Convert.ToInt64 turns a null latest value into 0, so empty tables start numbering at
            // 1.
            var latestAgreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            var latestServicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            var latestFeePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // Example: latest numbers 41, 57 and 12 give a highest of 57 and a new number of "58".
            long highestNumber = latestAgreementPostNumber;
            // highestNumber still equals the agreement number at this point, so comparing with
            // either gives the same result.
            if (latestServicePostNumber > latestAgreementPostNumber)
            {
                highestNumber = latestServicePostNumber;
            }
            if (latestFeePostNumber > highestNumber)
            {
                highestNumber = latestFeePostNumber;
            }
            // Numbering continues from the highest of the three tables, so a new line of any kind
            // never reuses a number already stored in another table.
            long newNumber = highestNumber + 1L;
            // A long in the default format has no group separators, so the string is digits only,
            // with a minus sign only for a negative value.
            return newNumber.ToString();
        }
    }
}
