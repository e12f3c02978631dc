/*
 * Turns a bill's stored posts, credits, reminder fees and payments into summed amounts for the
 * BillSearch form, and also updates saved search results, totals a customer's transactions and
 * picks the next post number. Every method gets its connection from ConnectToDatabase with
 * databaseConnection2 and runs parameterised SQL commands. Each method passes any SqlException to
 * SqlExceptionError and closes the connection in a finally block. GetBillAmountArray runs its
 * queries in a fixed order, adding each result to running totals, and fills a 19-slot array in
 * stages. The type argument picks a slot, and the method returns once that slot is filled, so
 * cheap requests skip the later queries.
 */
using System.Data;
using System.Data.SqlClient;
using System.Management;
using System.Windows.Forms;

using System;

namespace Ekonomi
{
    public partial class BillSearch : Form
    {
        /// <summary>
        /// Collects every amount for one bill into a 19-slot array, returning early once the slot
        /// whose index equals type has been set. For example, type 3 returns after the first three
        /// queries, with slot 3 holding the gross total. A type not listed in any switch, such as 0
        /// or 7, runs every query. On a SqlException the error is reported and an all-zero array is
        /// returned, which cannot be told apart from a bill with no posts.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            // num9 and num10 sum the net amount and the VAT amount of everything credited against
            // this bill.
            double num9 = 0.0;
            double num10 = 0.0;
            double num11;
            double num12;
            double num13;
            double[] numArray3;
            double num14;
            // num18 sums reminder fees with their VAT included.
            double num18 = 0.0;
            double num19;
            // The empty connection is replaced at once by the one from ConnectToDatabase. That
            // single object is opened and closed once per query below, so each Open relies on the
            // previous finally block having closed it.
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            // num2 is the net total, num3 the total with VAT, num4 the net reminder fees, num8 the
            // payments, num15 the VAT total and num5 the number of posts.
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            double num8 = 0.0;
            double num15 = 0.0;
            double num5 = 0.0;
            // The result array has 0x13 = 19 slots, indexes 0 to 18; slot 0 is never assigned
            // below, so it always reads 0.
            double[] numArray4 = new double[0x13];
            int index = 0;
            // Writes 0.0 into each of the 19 slots, so any slot not reached before an early return
            // reads as zero.
            if (numArray4.Length > 0)
            {
                do
                {
                    numArray4[index] = 0.0;
                    index = (short) (checked(index + 1));
                }
                while (index <= checked(numArray4.Length - 1));
            }
            // numArray5 is only zeroed and never filled; every catch block returns it as the
            // failure result.
            double[] numArray5 = new double[0x13];
            int num7 = 0;
            if (numArray5.Length > 0)
            {
                do
                {
                    numArray5[num7] = 0.0;
                    num7 = (short) (checked(num7 + 1));
                }
                while (num7 <= checked(numArray5.Length - 1));
            }
            try
            {
                // Stage one covers active agreement posts on the bill.
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = \'True\' AND AgreementPost.BillID = @BillID"
                };
                // A null billID is sent as an empty string, so the parameter always carries a
                // value.
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        short num6 = Convert.ToInt16(reader2["BillIntervallDays"].ToString());
                        double num16 = this.CalculateAgreementPrice(Convert.ToDouble(reader2["Price"].ToString()), Convert.ToDouble(reader2["Amount"].ToString()), Convert.ToDouble(reader2["Discount"].ToString()), Convert.ToDouble(reader2["BillIntervall"].ToString()), Convert.ToDouble(reader2["BillIntervallDays"].ToString()));
                        num2 += num16;
                        // Turns the percentage into a multiplier: VatPercent 25 gives (25 + 100) /
                        // 100 = 1.25 times the net amount.
                        num3 = ((Convert.ToDouble(reader2["VatPercent"].ToString()) + 100.0) / 100.0 * num16) + num3;
                        // Adds only the VAT part, so num2 + num15 equals num3 after every row.
                        num15 = ((Convert.ToDouble(reader2["VatPercent"].ToString()) * num16) / 100.0) + num15;
                        num5 += 1.0;
                    }
                }
            }
            catch (SqlException error)
            {
                // A failure in any stage discards all totals gathered so far and returns zeros.
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                // Runs even after the catch has returned, so the connection is never left open for
                // the next stage.
                connection.Close();
            }
            try
            {
                SqlCommand command2 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = \'True\' AND ServicePost.BillID = @BillID"
                };
                command2.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader3 = command2.ExecuteReader();
                if (reader3.HasRows)
                {
                    while (reader3.Read())
                    {
                        // Worked example: Price 100 and Amount 2 give 200. Discount 10 gives 200 ×
                        // 0.9 = 180 net, which adds 225 to the gross total and 45 to the VAT total
                        // at 25 percent.
                        num13 = Convert.ToDouble(reader3["Price"].ToString()) * Convert.ToDouble(reader3["Amount"].ToString());
                        num14 = num13 * ((100.0 - Convert.ToDouble(reader3["Discount"].ToString())) / 100.0);
                        num2 += num14;
                        num3 = ((Convert.ToDouble(reader3["VatPercent"].ToString()) + 100.0) / 100.0 * num14) + num3;
                        num15 = ((Convert.ToDouble(reader3["VatPercent"].ToString()) * num14) / 100.0) + num15;
                        num5 += 1.0;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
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
                    CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = \'True\' AND FeePost.BillID = @BillID"
                };
                command3.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader4 = command3.ExecuteReader();
                if (reader4.HasRows)
                {
                    while (reader4.Read())
                    {
                        // Fee posts have no quantity or discount, so the price is taken as the net
                        // amount.
                        double num17 = Convert.ToDouble(reader4["Price"].ToString());
                        num2 += num17;
                        num3 = ((Convert.ToDouble(reader4["VatPercent"].ToString()) + 100.0) / 100.0 * num17) + num3;
                        num15 = ((Convert.ToDouble(reader4["VatPercent"].ToString()) * num17) / 100.0) + num15;
                        num5 += 1.0;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            // Slot 1 holds the VAT, slot 2 the net total, slot 3 the gross total and slot 8 the
            // number of posts, all before reminders and credits.
            numArray4[1] = num15;
            numArray4[2] = num2;
            numArray4[3] = num3;
            numArray4[8] = num5;
            // Types 1, 2, 3 and 8 need only the first three queries.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return numArray4;
            }
            try
            {
                // Reminder fees are fee posts tied to a reminder that is active, billed and not
                // terminated for this bill. They change num4 and num18 but not the post count or
                // the VAT total num15.
                SqlCommand command4 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = \'True\' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = \'True\' AND BillRemind.Billed = \'True\' AND BillRemind.Terminated = \'False\' AND BillRemind.BillID = @BillID"
                };
                command4.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader5 = command4.ExecuteReader();
                if (reader5.HasRows)
                {
                    while (reader5.Read())
                    {
                        num19 = Convert.ToDouble(reader5["Price"].ToString());
                        num4 += num19;
                        num18 = ((Convert.ToDouble(reader5["VatPercent"].ToString()) + 100.0) / 100.0 * num19) + num18;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            // Slots 10 and 11 are the net and gross totals with reminder fees added, and slot 18
            // is the reminder fees alone with VAT.
            numArray4[10] = num4 + num2;
            numArray4[11] = num18 + num3;
            numArray4[0x12] = num18;
            // Types 10, 11 and 18 stop here, before any credit query.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return numArray4;
            }
            try
            {
                // Stage three subtracts credits. It covers agreement posts on this bill that are
                // linked to an active, non-terminated credit bill, and each credited post lowers
                // the post count by one.
                SqlCommand command5 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = \'True\' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = \'False\' AND CreditBill.Active = \'True\' AND AgreementPost.BillID = @BillID"
                };
                command5.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader6 = command5.ExecuteReader();
                if (reader6.HasRows)
                {
                    while (reader6.Read())
                    {
                        short num20 = Convert.ToInt16(reader6["BillIntervallDays"].ToString());
                        // Uses the same price calculation as stage one, so a fully credited
                        // agreement post cancels its own net amount.
                        double res = this.CalculateAgreementPrice(Convert.ToDouble(reader6["Price"].ToString()), Convert.ToDouble(reader6["Amount"].ToString()), Convert.ToDouble(reader6["Discount"].ToString()), Convert.ToDouble(reader6["BillIntervall"].ToString()), Convert.ToDouble(reader6["BillIntervallDays"].ToString()));
                        num12 = res;
                        num9 += res;
                        // Only net and VAT are summed for credits; their gross value is later
                        // derived as num9 + num10.
                        num10 = ((Convert.ToDouble(reader6["VatPercent"].ToString()) * res) / 100.0) + num10;
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                // Credited service posts use the same price, amount and discount formula as stage
                // one.
                SqlCommand command6 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = \'True\' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = \'False\' AND CreditBill.Active = \'True\' AND ServicePost.BillID = @BillID"
                };
                command6.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader7 = command6.ExecuteReader();
                if (reader7.HasRows)
                {
                    while (reader7.Read())
                    {
                        num11 = Convert.ToDouble(reader7["Price"].ToString()) * Convert.ToDouble(reader7["Amount"].ToString());
                        num12 = num11 * ((100.0 - Convert.ToDouble(reader7["Discount"].ToString())) / 100.0);
                        num9 += num12;
                        num10 = ((Convert.ToDouble(reader7["VatPercent"].ToString()) * num12) / 100.0) + num10;
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                // Credited fee posts are taken at their price, like the fee posts in stage one.
                SqlCommand command7 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = \'True\' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = \'False\' AND CreditBill.Active = \'True\' AND FeePost.BillID = @BillID"
                };
                command7.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader8 = command7.ExecuteReader();
                if (reader8.HasRows)
                {
                    while (reader8.Read())
                    {
                        num12 = Convert.ToDouble(reader8["Price"].ToString());
                        num9 += num12;
                        num10 = ((Convert.ToDouble(reader8["VatPercent"].ToString()) * num12) / 100.0) + num10;
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                // CreditBillPost rows are credit lines tied directly to the bill rather than to a
                // post. Their Vat column is added as an amount, not a percentage, and they do not
                // change the post count.
                SqlCommand command8 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = \'True\' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = \'False\' AND CreditBill.Active = \'True\' AND CreditBillPost.BillID = @BillID"
                };
                command8.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader9 = command8.ExecuteReader();
                if (reader9.HasRows)
                {
                    while (reader9.Read())
                    {
                        num12 = Convert.ToDouble(reader9["Price"].ToString());
                        num9 += num12;
                        num10 = Convert.ToDouble(reader9["Vat"].ToString()) + num10;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            // Slots 4 and 5 are the VAT and net totals after credits, and slot 6 is the gross
            // total after credits. For example, gross 225 less credited net 180 and credited VAT
            // 45 gives 0.
            numArray4[4] = num15 - num10;
            numArray4[5] = num2 - num9;
            numArray4[6] = num3 - num9 - num10;
            // Slot 9 is the post count after credited posts are removed.
            numArray4[9] = num5;
            // Types 4, 5, 6 and 9 stop here, before credited reminder fees and payments are read.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return numArray4;
            }
            try
            {
                // Credited reminder fees are added to the credit totals after slots 4 to 6 and 9
                // are set, so they show only in slots 7 and 12 to 16.
                SqlCommand command9 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = \'True\' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = \'False\' AND CreditBill.Active = \'True\' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID"
                };
                command9.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader10 = command9.ExecuteReader();
                if (reader10.HasRows)
                {
                    while (reader10.Read())
                    {
                        num12 = Convert.ToDouble(reader10["Price"].ToString());
                        num9 += num12;
                        num10 = ((Convert.ToDouble(reader10["VatPercent"].ToString()) * num12) / 100.0) + num10;
                        num5 -= 1.0;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                // Sums every active payment recorded against the bill into num8.
                SqlCommand command10 = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "SELECT Amount FROM Payment  WHERE Active = \'True\' AND BillID = @BillID"
                };
                command10.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader11 = command10.ExecuteReader();
                if (reader11.HasRows)
                {
                    while (reader11.Read())
                    {
                        num19 = Convert.ToDouble(reader11["Amount"].ToString());
                        num8 = num19 + num8;
                    }
                }
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
                numArray3 = numArray5;
                return numArray3;
            }
            finally
            {
                connection.Close();
            }
            // Slot 7 is what is still owed: the gross total with reminders, less payments and all
            // credits. For example, 225 + 50 − 100 − 80 − 20 = 75.
            numArray4[7] = ((num18 + num3) - num8) - num9 - num10;
            // Slot 12 is the net total with reminders after net credits, and slot 13 is the gross
            // total with reminders after all credits.
            numArray4[12] = (num4 + num2) - num9;
            numArray4[13] = (num18 + num3) - num9 - num10;
            // Slots 14 to 16 are credited net, credited VAT and their sum, and slot 17 is the
            // total paid.
            numArray4[14] = num9;
            numArray4[15] = num10;
            numArray4[0x10] = num10 + num9;
            numArray4[0x11] = num8;
            return numArray4;
        }

        /// <summary>
        /// Exactly one mode applies, with the automatic one winning. In automatic mode, results the
        /// user has opened lose the new flag. In day mode, results created before now minus
        /// intUnmarkNewDays days lose it. If neither mode is set, nothing is changed.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string str;
            // time stays at the current moment unless day mode moves it back; only the day-mode
            // condition uses it.
            DateTime time = DateTime.Now;
            bool flag = true;
            // Checking the automatic flag first makes it win when both flags are set.
            if (this.boolUnmarkNewAuto == flag)
            {
                str = " AND Opened = \'True\'";
            }
            else if (this.boolUnmarkNewDays == flag)
            {
                // The days are subtracted, so the cutoff date lies in the past when
                // intUnmarkNewDays is positive.
                time = DateTime.Now.AddDays(-Convert.ToDouble(this.intUnmarkNewDays));
                str = " AND DateCreated < @DateCreated";
            }
            else
            {
                return;
            }
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                // The mode's condition is appended to a fixed filter, so only active results are
                // ever changed.
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "UPDATE SearchOrderAgreementResult SET New = \'False\' WHERE Active = \'True\'" + str
                };
                // The parameter is added in both modes. In automatic mode the command text has no
                // @DateCreated placeholder, so the value is not referenced.
                command.Parameters.AddWithValue("@DateCreated", time);
                connection.Open();
                int num = command.ExecuteNonQuery();
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on active, finalised search results when their search order agreement is
        /// marked inactive and the result is older than that agreement's InactiveDays. For example,
        /// a result created on the 1st with InactiveDays 30 turns inactive once the current time
        /// passes the same time of day on the 31st. Failures are reported and leave the rows
        /// unchanged.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                // DATEADD runs in SQL Server per row, so each result uses the InactiveDays of its
                // own agreement.
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = \'True\' " + " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = \'True\'" + " AND SearchOrderAgreementResult.Finalised = \'True\'" + " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" + " AND SearchOrderAgreement.Inactive = \'True\'" + " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now"
                };
                // The cutoff is the application's local clock, passed in rather than read on the
                // server.
                command.Parameters.AddWithValue("@Now", DateTime.Now);
                connection.Open();
                int num = command.ExecuteNonQuery();
            }
            catch (SqlException error)
            {
                this.SqlExceptionError(error);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Returns the sum of all transaction amounts for one customer in one currency, with no
        /// Active filter. Returns 0.0 both when there are no rows and when the query fails.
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
                    CommandText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency"
                };
                // Null arguments are sent as empty strings, so the parameters always carry a
                // value.
                command.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                command.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                connection.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        // Amounts keep their sign, so negative transactions lower the balance.
                        num = Convert.ToDouble(reader2["Amount"].ToString()) + num;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return 0.0;
            }
            finally
            {
                connection.Close();
            }
            return num;
        }

        /// <summary>
        /// Builds the next post number as one more than the largest of the latest Number values
        /// read from the three post tables. For example, 120, 95 and 130 give "131", so a new
        /// agreement, service or fee post continues from the highest number across all three.
        /// </summary>
        private string GetNewPostNumber()
        {
            // Each GetLatestValue result is converted to a 64-bit integer before comparing, so the
            // numbers are compared by value, not as text.
            long num4 = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long num3 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long num2 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            long num = num4;
            if (num3 > num4)
            {
                num = num3;
            }
            if (num2 > num)
            {
                num = num2;
            }
            // The result is returned as a string even though it is worked out as a number.
            return (num + 1).ToString();
        }
    }
}
