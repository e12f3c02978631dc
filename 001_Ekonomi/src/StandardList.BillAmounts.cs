/*
 * Computes money figures for one bill from its posts, credits, reminder fees and payments, and
 * keeps search-result flags, customer balances and post numbering in the same database.
 * GetBillAmountArray runs a fixed sequence of phases. Each phase opens the shared connection,
 * folds one query's rows into running sums and closes the connection again. The method returns as
 * soon as the requested type's slot is filled, so later phases run only for types that need them.
 * The other methods each run one statement, report SqlException through SqlExceptionError and
 * close their connection in finally.
 */
using System;
using BarcodeLib;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using System.Management;

namespace Ekonomi
{
    public partial class StandardList : Form
    {
        //*****Class structures & variables*****//
        private double[] GetBillAmountArray(string billID, short type)
        {
            //Type
            //
            //RUNNING CONTRACT
            //1 = Vat
            //2 = Net price
            //3 = Gross price
            //8 = Total post count

            //OPENING BILLING REMAINING
            //10 = Net price incl. billed reminder fees
            //11 = Gross price incl. billed reminder fees
            //18 = Gross price of billed reminder fees

            //CONTRACT REMAINING AFTER CREDITBILL
            //4 = Remaining vat
            //5 = Remaining net price
            //6 = Remaining gross price excl. credited vat
            //9 = Remaining post count

            //TOTAL BILL
            //7 = Remaining to pay
            //12 = Remaining net price incl. fees
            //13 = Remaining gross price incl. fees
            //14 = Credited net price
            //15 = Credited vat
            //16 = Credited gross price
            //17 = Paid

            double sum1 = 0, sum2 = 0, sum3 = 0, sum4 = 0, sum5 = 0, sum6 = 0, sum7 = 0, sum8 = 0, sum9 = 0, sum10 = 0;
            // The array has 19 slots so the type codes 1 to 18 can index it directly. The whole
            // array is always returned, but slots owned by phases that did not run stay zero.
            // Example: type 2 returns after the contract phase with slots 1, 2, 3 and 8 set, and
            // slots 4 to 7 and 9 to 18 still 0.
            double[] sumArray = new double[19]; for (short i = 0; i < sumArray.Length; i++) { sumArray[i] = 0; }
            // Returned on any SqlException instead of partial sums. Callers then see zero in every
            // slot and cannot tell a failed query from a bill with no posts.
            double[] sumError = new double[19]; for (short i = 0; i < sumError.Length; i++) { sumError[i] = 0; }

            SqlConnection conn1 = new SqlConnection();
            // One connection serves every query below. Each phase opens it and closes it in
            // finally, so it is open only while a single reader is in use.
            conn1 = ConnectToDatabase(databaseConnection2);

            /////////////////////////////////////////////////
            //CALCULATE CONTRACT REMAINING

            //AgreementPosts
            SqlCommand command1 = new SqlCommand();
            command1.Connection = conn1;
            command1.CommandType = CommandType.Text;
            string query1 = "";
            // Only active agreement posts of this bill count, so inactive rows add neither value
            // nor post count.
            query1 = "SELECT AgreementPost.Amount," +
                             "AgreementPost.Price," +
                             "AgreementPost.Discount," +
                             "AgreementPost.Length," +
                             "AgreementPost.BillIntervall," +
                             "AgreementPost.BillIntervallDays," +
                             "AgreementPost.VatPercent " +
                             "FROM AgreementPost " +
                             "WHERE AgreementPost.Active = 'True' " +
                             "AND AgreementPost.BillID = @BillID";
            command1.CommandText = string.Format(query1, Name);
            // A null billID is sent as an empty string rather than as a null parameter value, and
            // every query in this method does the same substitution.
            command1.Parameters.AddWithValue("@BillID", billID ?? "");

            //ServicePosts
            SqlCommand command2 = new SqlCommand();
            command2.Connection = conn1;
            command2.CommandType = CommandType.Text;
            string query2 = "";
            query2 = "SELECT ServicePost.Amount," +
                             "ServicePost.Price," +
                             "ServicePost.Discount," +
                             "ServicePost.VatPercent " +
                             "FROM ServicePost " +
                             "WHERE ServicePost.Active = 'True' " +
                             "AND ServicePost.BillID = @BillID";
            command2.CommandText = string.Format(query2, Name);
            command2.Parameters.AddWithValue("@BillID", billID ?? "");

            //FeePosts
            SqlCommand command3 = new SqlCommand();
            command3.Connection = conn1;
            command3.CommandType = CommandType.Text;
            string query3 = "";
            query3 = "SELECT FeePost.Price,FeePost.VatPercent " +
                             "FROM FeePost " +
                             "WHERE FeePost.Active = 'True' " +
                             "AND FeePost.BillID = @BillID";
            command3.CommandText = string.Format(query3, Name);
            command3.Parameters.AddWithValue("@BillID", billID ?? "");

            //AgreementPost Contract remaining
            try
            {
                // Closing the connection in finally also releases this reader, which is never
                // closed on its own. That close must happen before the next phase calls Open again
                // on the same connection.
                conn1.Open();
                SqlDataReader reader2 = command1.ExecuteReader();

                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        sum3 = CalculateAgreementPrice(Convert.ToDouble(reader2["Price"].ToString()),
                                                       Convert.ToDouble(reader2["Amount"].ToString()),
                                                       Convert.ToDouble(reader2["Discount"].ToString()),
                                                       Convert.ToDouble(reader2["BillIntervall"].ToString()),
                                                       Convert.ToDouble(reader2["BillIntervallDays"].ToString()));
                        //Net price
                        sum1 = sum1 + sum3;
                        //Gross price
                        sum2 = ((Convert.ToDouble(reader2["VatPercent"].ToString()) + 100) / 100) * sum3 + sum2;
                        //Vat
                        sum4 = Convert.ToDouble(reader2["VatPercent"].ToString()) * sum3 / 100 + sum4;
                        // sum6 counts posts. Every agreement, service and fee row adds one here,
                        // and every credited post row in later phases subtracts one, giving the
                        // post count in slot 8 and the remaining count in slot 9.
                        sum6 = sum6 + 1;
                    }
                }
            }
            catch (SqlException e)
            {
                // finally still runs after this return, so the connection is closed before the
                // zeroed array reaches the caller.
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //ServicePost Contract remaining
            try
            {
                conn1.Open();
                SqlDataReader reader1 = command2.ExecuteReader();

                if (reader1.HasRows)
                {
                    while (reader1.Read())
                    {
                        // Service posts have no interval logic: net is price times amount, then
                        // cut by the discount percentage. Example: price 100, amount 2 and
                        // discount 10 give 200, then 90 / 100 × 200 = 180 net. With VatPercent 25,
                        // gross grows by 1.25 × 180 = 225 and VAT by 45.
                        sum3 = Convert.ToDouble(reader1["Price"].ToString()) * Convert.ToDouble(reader1["Amount"].ToString());
                        sum3 = (100 - Convert.ToDouble(reader1["Discount"].ToString())) / 100 * sum3;
                        //Net price
                        sum1 = sum1 + sum3;
                        //Gross price
                        sum2 = ((Convert.ToDouble(reader1["VatPercent"].ToString()) + 100) / 100) * sum3 + sum2;
                        //Vat
                        sum4 = Convert.ToDouble(reader1["VatPercent"].ToString()) * sum3 / 100 + sum4;
                        sum6 = sum6 + 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //FeePost Contract remaining
            try
            {
                conn1.Open();
                SqlDataReader reader3 = command3.ExecuteReader();

                if (reader3.HasRows)
                {
                    while (reader3.Read())
                    {
                        //Net price
                        sum3 = Convert.ToDouble(reader3["Price"].ToString());
                        // A fee post has a single price with no amount or discount, so the price
                        // itself is the net value added to the contract totals.
                        sum1 = sum3 + sum1;
                        //Gross price
                        sum2 = ((Convert.ToDouble(reader3["VatPercent"].ToString()) + 100) / 100) * sum3 + sum2;
                        //Vat
                        sum4 = Convert.ToDouble(reader3["VatPercent"].ToString()) * sum3 / 100 + sum4;
                        sum6 = sum6 + 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            // Contract-phase results: slot 1 is total VAT, 2 total net, 3 total gross, and 8 the
            // number of active agreement, service and fee posts.
            sumArray[1] = sum4;
            sumArray[2] = sum1;
            sumArray[3] = sum2;
            sumArray[8] = sum6;
            // Types 1, 2, 3 and 8 stop here, so the reminder, credit and payment queries never run
            // for them. Every other type falls through to the next phase.
            switch (type)
            {
                case 1:
                    {
                        return sumArray;
                    }
                case 2:
                    {
                        return sumArray;
                    }
                case 3:
                    {
                        return sumArray;
                    }
                case 8:
                    {
                        return sumArray;
                    }
            }
            //END

            //CALCULATE OPENING BILLING REMAINING

            //FeePost BillRemind
            SqlCommand command4 = new SqlCommand();
            command4.Connection = conn1;
            command4.CommandType = CommandType.Text;
            string query4 = "";
            // A reminder fee counts only when the fee is active and its reminder on this bill is
            // active, billed and not terminated.
            query4 = "SELECT FeePost.Price,FeePost.VatPercent " +
                             "FROM FeePost, BillRemind " +
                             "WHERE FeePost.Active = 'True' " +
                             "AND FeePost.BillRemindID = BillRemind.BillRemindID " +
                             "AND BillRemind.Active = 'True' " +
                             "AND BillRemind.Billed = 'True' " +
                             "AND BillRemind.Terminated = 'False' " +
                             "AND BillRemind.BillID = @BillID";
            command4.CommandText = string.Format(query4, Name);
            command4.Parameters.AddWithValue("@BillID", billID ?? "");

            try
            {
                conn1.Open();
                SqlDataReader reader4 = command4.ExecuteReader();

                if (reader4.HasRows)
                {
                    while (reader4.Read())
                    {
                        //Net price
                        sum3 = Convert.ToDouble(reader4["Price"].ToString());
                        // sum5 and sum7 hold only reminder-fee net and gross. Keeping them apart
                        // from the contract sums lets slots 10 and 11 combine them while slot 18
                        // isolates them.
                        sum5 = sum5 + sum3;
                        //Gross price
                        sum7 = ((Convert.ToDouble(reader4["VatPercent"].ToString()) + 100) / 100) * sum3 + sum7;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //Remaining fees = Sum AgreementPost & ServicePost costs + Sum FeePost costs.
            sumArray[10] = sum5 + sum1;
            //Remaining fees = Sum AgreementPost & ServicePost costs + Sum FeePost costs.
            sumArray[11] = sum7 + sum2;
            // Slot 18 is reminder-fee gross alone, while slots 10 and 11 add the reminder-fee net
            // and gross to the contract net and gross. Example: contract gross 225 plus one fee of
            // 50 at 25 percent VAT gives slot 18 = 62.5 and slot 11 = 287.5.
            sumArray[18] = sum7;
            switch (type)
            {
                case 10:
                    {
                        return sumArray;
                    }
                case 11:
                    {
                        return sumArray;
                    }
                case 18:
                    {
                        return sumArray;
                    }
            }
            //END

            //CALCULATE OVERPAYMENT INVOICE REMAINING

            //AgreementPost CreditBill
            SqlCommand command5 = new SqlCommand();
            command5.Connection = conn1;
            command5.CommandType = CommandType.Text;
            string query5 = "";
            // Credited agreement posts are reached through CreditAgreementPost rows whose credit
            // bill is active and not terminated. The join yields one row per matching credit row,
            // so a post with two such rows is counted twice.
            query5 = "SELECT AgreementPost.Amount," +
                             "AgreementPost.Price," +
                             "AgreementPost.Discount," +
                             "AgreementPost.Length," +
                             "AgreementPost.BillIntervall," +
                             "AgreementPost.BillIntervallDays," +
                             "AgreementPost.BillDate," +
                             "AgreementPost.VatPercent " +
                             "FROM CreditAgreementPost, AgreementPost, CreditBill " +
                             "WHERE CreditAgreementPost.Active = 'True' " +
                             "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                             "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                             "AND CreditBill.Terminated = 'False' " +
                             "AND CreditBill.Active = 'True' " +
                             "AND AgreementPost.BillID = @BillID";
            command5.CommandText = string.Format(query5, Name);
            command5.Parameters.AddWithValue("@BillID", billID ?? "");

            //ServicePost CreditBill
            SqlCommand command6 = new SqlCommand();
            command6.Connection = conn1;
            command6.CommandType = CommandType.Text;
            string query6 = "";
            query6 = "SELECT ServicePost.Amount," +
                             "ServicePost.Price," +
                             "ServicePost.Discount," +
                             "ServicePost.VatPercent " +
                             "FROM CreditServicePost, ServicePost, CreditBill " +
                             "WHERE CreditServicePost.Active = 'True' " +
                             "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                             "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                             "AND CreditBill.Terminated = 'False' " +
                             "AND CreditBill.Active = 'True' " +
                             "AND ServicePost.BillID = @BillID";
            command6.CommandText = string.Format(query6, Name);
            command6.Parameters.AddWithValue("@BillID", billID ?? "");

            //FeePost CreditBill
            SqlCommand command7 = new SqlCommand();
            command7.Connection = conn1;
            command7.CommandType = CommandType.Text;
            string query7 = "";
            query7 = "SELECT FeePost.Price," +
                             "FeePost.VatPercent " +
                             "FROM CreditFeePost, FeePost, CreditBill " +
                             "WHERE CreditFeePost.Active = 'True' " +
                             "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                             "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                             "AND CreditBill.Terminated = 'False' " +
                             "AND CreditBill.Active = 'True' " +
                             "AND FeePost.BillID = @BillID";
            command7.CommandText = string.Format(query7, Name);
            command7.Parameters.AddWithValue("@BillID", billID ?? "");

            //CreditBillPost CreditBill
            SqlCommand command8 = new SqlCommand();
            command8.Connection = conn1;
            command8.CommandType = CommandType.Text;
            string query8 = "";
            // CreditBillPost rows are credit lines tied directly to the bill. Unlike the other
            // credit queries, they carry a ready VAT amount rather than a percentage.
            query8 = "SELECT CreditBillPost.Price," +
                             "CreditBillPost.Vat " +
                             "FROM CreditBillPost, CreditBill " +
                             "WHERE CreditBillPost.Active = 'True' " +
                             "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
                             "AND CreditBill.Terminated = 'False' " +
                             "AND CreditBill.Active = 'True' " +
                             "AND CreditBillPost.BillID = @BillID";
            command8.CommandText = string.Format(query8, Name);
            command8.Parameters.AddWithValue("@BillID", billID ?? "");

            //AgreementPost CreditBill
            try
            {
                conn1.Open();
                SqlDataReader reader5 = command5.ExecuteReader();

                if (reader5.HasRows)
                {
                    while (reader5.Read())
                    {
                        sum3 = CalculateAgreementPrice(Convert.ToDouble(reader5["Price"].ToString()),
                                                       Convert.ToDouble(reader5["Amount"].ToString()),
                                                       Convert.ToDouble(reader5["Discount"].ToString()),
                                                       Convert.ToDouble(reader5["BillIntervall"].ToString()),
                                                       Convert.ToDouble(reader5["BillIntervallDays"].ToString()));
                        // sum8 collects credited net and sum9 credited VAT. The agreement net is
                        // recomputed with the same CalculateAgreementPrice call as the contract
                        // phase, so a fully credited post cancels its contract value.
                        sum8 = sum8 + sum3;
                        sum9 = Convert.ToDouble(reader5["VatPercent"].ToString()) * sum3 / 100 + sum9;
                        // Each credited post row lowers the post count begun in the contract
                        // phase, which yields the remaining post count.
                        sum6 = sum6 - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //ServicePost CreditBill
            try
            {
                conn1.Open();
                SqlDataReader reader6 = command6.ExecuteReader();

                if (reader6.HasRows)
                {
                    while (reader6.Read())
                    {
                        sum3 = Convert.ToDouble(reader6["Price"].ToString()) * Convert.ToDouble(reader6["Amount"].ToString());
                        sum3 = (100 - Convert.ToDouble(reader6["Discount"].ToString())) / 100 * sum3;
                        sum8 = sum8 + sum3;
                        //Vat
                        sum9 = Convert.ToDouble(reader6["VatPercent"].ToString()) * sum3 / 100 + sum9;
                        sum6 = sum6 - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //FeePost CreditBill
            try
            {
                conn1.Open();
                SqlDataReader reader7 = command7.ExecuteReader();

                if (reader7.HasRows)
                {
                    while (reader7.Read())
                    {
                        sum3 = Convert.ToDouble(reader7["Price"].ToString());
                        sum8 = sum8 + sum3;
                        //Vat
                        sum9 = Convert.ToDouble(reader7["VatPercent"].ToString()) * sum3 / 100 + sum9;
                        sum6 = sum6 - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //CreditBillPost CreditBill
            try
            {
                conn1.Open();
                SqlDataReader reader8 = command8.ExecuteReader();

                if (reader8.HasRows)
                {
                    while (reader8.Read())
                    {
                        sum3 = Convert.ToDouble(reader8["Price"].ToString());
                        // The Vat column is added as an amount, not scaled by a percentage, and
                        // these rows leave the post count unchanged.
                        sum8 = sum8 + sum3;
                        //Vat
                        sum9 = Convert.ToDouble(reader8["Vat"].ToString()) + sum9;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //Remaining vat = Total vat contract - Total vat CreditBill
            sumArray[4] = sum4 - sum9;
            //Remaining AgreementPost & ServicePost contract = Total sale contract - Total sale CreditBill
            sumArray[5] = sum1 - sum8;
            //Remaining AgreementPost & ServicePost contract = Total sale contract - Total sale CreditBill
            sumArray[6] = sum2 - sum8 - sum9;
            // Slots 4 to 6 and 9 subtract only the credits read so far. Credited reminder fees
            // from the next phase are added to sum8, sum9 and sum6 later, so they reach slots 7
            // and 12 to 16 but not these. Example: net 180, gross 225 and VAT 45 with the service
            // post fully credited give slot 5 = 0 and slot 6 = 225 − 180 − 45 = 0.
            sumArray[9] = sum6;
            // Types 4, 5, 6 and 9 return here. All other types run the final phase, including 7,
            // 12 to 17 and any value with no slot of its own.
            switch (type)
            {
                case 4:
                    {
                        return sumArray;
                    }
                case 5:
                    {
                        return sumArray;
                    }
                case 6:
                    {
                        return sumArray;
                    }
                case 9:
                    {
                        return sumArray;
                    }
            }
            //END

            //CALCULATE REMAINING FEES TO BILL & TOTAL BILL

            //FeePost BillRemind CreditBill
            SqlCommand command9 = new SqlCommand();
            command9.Connection = conn1;
            command9.CommandType = CommandType.Text;
            string query9 = "";
            // A credited reminder fee needs both an active, non-terminated credit bill and a
            // billed, active, non-terminated reminder. The bill is matched by joining BillRemind
            // to Bill and filtering Bill.BillID on the parameter.
            query9 = "SELECT FeePost.Price," +
                             "FeePost.VatPercent " +
                             "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill " +
                             "WHERE CreditFeePost.Active = 'True' " +
                             "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                             "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                             "AND CreditBill.Terminated = 'False' " +
                             "AND CreditBill.Active = 'True' " +
                             "AND FeePost.BillRemindID = BillRemind.BillRemindID " +
                             "AND BillRemind.Active = 'True' " +
                             "AND BillRemind.Billed = 'True' " +
                             "AND BillRemind.Terminated = 'False' " +
                             "AND BillRemind.BillID = Bill.BillID " +
                             "AND Bill.BillID = @BillID";
            command9.CommandText = string.Format(query9, Name);
            command9.Parameters.AddWithValue("@BillID", billID ?? "");

            //Customer Payments
            SqlCommand command10 = new SqlCommand();
            command10.Connection = conn1;
            command10.CommandType = CommandType.Text;
            string query10 = "";
            // Every active payment row on the bill is counted.
            query10 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
            command10.CommandText = string.Format(query10, Name);
            command10.Parameters.AddWithValue("@BillID", billID ?? "");

            //FeePost BillRemind CreditBill
            try
            {
                conn1.Open();
                SqlDataReader reader9 = command9.ExecuteReader();

                if (reader9.HasRows)
                {
                    while (reader9.Read())
                    {
                        sum3 = Convert.ToDouble(reader9["Price"].ToString());
                        // This phase keeps adding to sum8, sum9 and sum6, so the credit totals
                        // behind slots 7 and 12 to 16 include credited reminder fees on top of the
                        // credited posts.
                        sum8 = sum8 + sum3;
                        //Vat
                        sum9 = Convert.ToDouble(reader9["VatPercent"].ToString()) * sum3 / 100 + sum9;
                        sum6 = sum6 - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            //Customer Payments
            try
            {
                conn1.Open();
                SqlDataReader reader10 = command10.ExecuteReader();

                if (reader10.HasRows)
                {
                    while (reader10.Read())
                    {
                        // Payments are summed as stored, with no VAT split. sum10 becomes slot 17
                        // and is deducted in slot 7.
                        sum10 = Convert.ToDouble(reader10["Amount"].ToString()) + sum10;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumError;
            }
            finally
            {
                conn1.Close();
            }

            // From here on, sum2 is contract gross plus reminder-fee gross, the full billed amount
            // that slots 7 and 13 start from.
            sum2 = sum2 + sum7;

            // Remaining to pay is billed gross minus payments, credited net and credited VAT.
            // Example: billed gross 287.5, payments 100 and no credits give 187.5. Payments above
            // the remainder make the result negative.
            sumArray[7] = sum2 - sum10 - sum8 - sum9;
            // Slot 12 is the net counterpart: contract net plus reminder-fee net, minus all
            // credited net.
            sumArray[12] = sum5 + sum1 - sum8;
            sumArray[13] = sum2 - sum8 - sum9;
            sumArray[14] = sum8;
            sumArray[15] = sum9;
            // Slots 14 to 16 split the credited total into net, VAT and their sum, counting every
            // credit source read by the method.
            sumArray[16] = sum9 + sum8;
            sumArray[17] = sum10;

            // Reached for every type not returned earlier, with slots 1 to 18 all filled.
            return sumArray;
            //END
        }
        /// <summary>
        /// Clears the New flag on active search results according to the form's unmark settings.
        /// The automatic setting takes priority and clears only results that have been opened.
        /// Otherwise the day setting clears results created before the cutoff. With neither set,
        /// the method returns without touching the database.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool Auto = true;
            SqlCommand command11;
            SqlConnection conn1 = new SqlConnection();
            string query11, options = "";
            int rowsAffected = 0;
            DateTime checkDate = DateTime.Now;
            if (boolUnmarkNewAuto == Auto)
            {
                options = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == Auto)
            {
                DateTime dt = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                checkDate = dt.AddDays(-intUnmarkNewDays);
                options = " AND DateCreated < @CheckDate";
            }
            else
            {
                return;
            }
            conn1 = ConnectToDatabase(databaseConnection2);
            try
            {
                command11 = new SqlCommand();
                command11.Connection = conn1;
                command11.CommandType = CommandType.Text;
                query11 = "";
                // options is appended right after the Active condition and starts with AND.
                // Because the method has already returned when no setting is chosen, the statement
                // always carries one extra filter.
                query11 = "UPDATE SearchOrderAgreementResult " +
                             "SET New = 'False' " +
                             "WHERE Active = 'True'" + options;
                command11.CommandText = string.Format(query11, Name);
                // In day mode, checkDate carries the cutoff as a typed DateTime parameter, so the
                // comparison with DateCreated happens on the server without text conversion.
                command11.Parameters.AddWithValue("@CheckDate", checkDate);
                conn1.Open();
                rowsAffected = command11.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                // Failures are only reported, and the method has no return value, so callers carry
                // on either way.
                SqlExceptionError(e);
            }
            finally
            {
                conn1.Close();
            }
        }
        /// <summary>
        /// Marks finalised, active search results as inactive once their agreement has the Inactive
        /// option and its InactiveDays have passed since the result was created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlCommand command12;
            SqlConnection conn1 = new SqlConnection();
            conn1 = ConnectToDatabase(databaseConnection2);
            try
            {
                command12 = new SqlCommand();
                command12.Connection = conn1;
                command12.CommandType = CommandType.Text;
                string query12 = "";
                DateTime presentDate = DateTime.Now;
                // The UPDATE … FROM form joins each result to its agreement, so the agreement's
                // InactiveDays can be added to the result's DateCreated. Example: a result created
                // ten days ago under InactiveDays 7 matches, since creation plus 7 days lies three
                // days in the past. With InactiveDays 14 it waits four more days.
                query12 = "UPDATE SearchOrderAgreementResult " +
                             "SET SearchOrderAgreementResult.Inactive = 'True' " +
                             " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                             "WHERE SearchOrderAgreementResult.Active = 'True' " +
                             "AND SearchOrderAgreementResult.Finalised = 'True' " +
                             "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                             "AND SearchOrderAgreement.Inactive = 'True' " +
                             "AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @PresentDate";
                command12.CommandText = string.Format(query12, Name);
                // The current time is taken from the client clock and passed in, so the cutoff
                // follows the application's time rather than the server's.
                command12.Parameters.AddWithValue("@PresentDate", presentDate);
                conn1.Open();
                int rowsAffected = command12.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
            }
            finally
            {
                conn1.Close();
            }
        }
        /// <summary>
        /// Returns the sum of every CustomerTransaction amount for one customer in one currency.
        /// Amounts are added as stored, so the signs in the data decide whether a row raises or
        /// lowers the balance, and no rows gives 0.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlCommand command13;
            SqlDataReader reader11;
            SqlConnection conn1 = new SqlConnection();
            conn1 = ConnectToDatabase(databaseConnection2);
            string query13 = "";
            double customerTransactionBalance = 0;
			try
			{
				command13 = new SqlCommand();
				command13.Connection = conn1;
				command13.CommandType = CommandType.Text;
				query13 = "";
				query13 = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				command13.CommandText = string.Format(query13, Name);
				// Null customer or currency values are sent as empty strings rather than as null
				// parameter values.
				command13.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				command13.Parameters.AddWithValue("@Currency", currency ?? "");
				conn1.Open();
				reader11 = command13.ExecuteReader();
				if (reader11.HasRows)
				{
					while (reader11.Read())
					{
						customerTransactionBalance = Convert.ToDouble(reader11["Amount"].ToString()) + customerTransactionBalance;
					}
				}
			}
			catch (SqlException e)
			{
				// On a SqlException the balance comes back as 0, the same value as a customer with
				// no transactions.
				SqlExceptionError(e);
				return 0;
			}
			finally
			{
				conn1.Close();
			}
            return customerTransactionBalance;
        }
        /// <summary>
        /// Derives the next post number from the latest Number values in AgreementPost, ServicePost
        /// and FeePost, so the three post types draw from one shared sequence.
        /// </summary>
        private string GetNewPostNumber()
        {
            // Each latest value is converted to a long, so a non-numeric Number in any of the
            // three tables makes Convert.ToInt64 throw instead of producing a result.
            long i1 = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long i2 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long i3 = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // lowest ends up holding the largest of the three values. Example: latest numbers 41,
            // 57 and 50 give 57, and the method returns "58".
            long lowest = i1;
            if (i2 > i1)
            {
                lowest = i2;
            }
            if (i3 > lowest)
            {
                lowest = i3;
            }
            long i4 = lowest + 1;
            return i4.ToString();
        }
    }
}
