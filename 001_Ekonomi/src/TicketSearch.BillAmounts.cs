/*
 * Works out a bill's totals and runs bookkeeping updates for the search form, using SQL Server
 * queries over one connection from ConnectToDatabase. GetBillAmountArray adds up a bill's
 * agreement, service and fee posts, then reminder fees, credits and payments, and returns a
 * 19-slot array; each stage returns early once the requested slot is filled. Every query block
 * opens the connection, reads or updates, and closes it in a finally clause, so the next block can
 * open the same object again. Two methods update flags on search results, one sums a customer's
 * transactions for one currency, and one picks the next free post number.
 */
using System;

using System.Data;

using System.Data.SqlClient;

using System.Windows.Forms;



namespace Ekonomi

{

    public partial class TicketSearch : System.Windows.Forms.Form

    {

        /// <summary>
        /// Fills a 19-slot array of totals for one bill and returns it. The type argument only
        /// decides how many query stages run before returning, and later stages build on the sums
        /// of earlier ones. Slot 0 is never written and stays 0. The caller always gets the whole
        /// array back, so slots from stages that did not run stay 0. If any query throws a
        /// SqlException, an all-zero array is returned instead and all partial totals are dropped.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)

        {

            SqlConnection sqlConnection1 = new SqlConnection();

            // This one connection is used for every query below, and each block closes it in its
            // finally clause before the next block opens it.
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            // The result array. Each slot is written only by the stage that computes it, so a slot
            // stays 0 until that stage runs.
            double[] numArray = new double[19];

            for (short index = 0; index < (short)numArray.Length; ++index)

                numArray[(int)index] = 0.0;

            // A separate all-zero array, returned from every SqlException handler so that a failed
            // query never exposes half-summed totals.
            double[] numArray1 = new double[19];

            for (short index = 0; index < (short)numArray1.Length; ++index)

                numArray1[(int)index] = 0.0;

            // Running totals shared by all stages: num1 payments, num2 net amount of the bill's
            // posts, num3 gross amount including VAT, num4 VAT, num5 net reminder fees, num6
            // credited net amount, num7 a post count, num8 credited VAT, and num9 gross reminder
            // fees.
            double num1 = 0.0;

            double num2 = 0.0;

            double num3 = 0.0;

            double num4 = 0.0;

            double num5 = 0.0;

            double num6 = 0.0;

            double num7 = 0.0;

            double num8 = 0.0;

            double num9 = 0.0;

            try

            {

                SqlCommand command = new SqlCommand();

                command.Connection = sqlConnection;

                command.CommandType = CommandType.Text;

                // First stage: the bill's active agreement posts. Only the five columns passed to
                // CalculateAgreementPrice and VatPercent are read later.
                string cmdText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";

                command.CommandText = string.Format(cmdText, (object)this.Name);

                // A null bill ID is sent as an empty string, so the parameter always carries a
                // string value.
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                // Opened here and closed in the finally clause below. The following blocks rely on
                // that close so their own Open calls can succeed.
                sqlConnection.Open();

                SqlDataReader sqlDataReader = command.ExecuteReader();

                if (sqlDataReader.HasRows)

                {

                    while (sqlDataReader.Read())

                    {

                        DateTime minValue = DateTime.MinValue;

                        short num10 = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());

                        // The net price of each agreement row comes from CalculateAgreementPrice,
                        // given price, amount, discount, billing interval and interval days.
                        // Values go through ToString and Convert, so a non-numeric or NULL column
                        // raises an exception that the SqlException handler below does not catch.
                        double num11 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));

                        num2 += num11;

                        // Gross is net times (100 + VAT%) / 100. For example, net 200 at 25% VAT
                        // adds 250 to num3.
                        num3 = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num11 + num3;

                        // VAT alone is net times VAT% / 100. The same row of 200 at 25% adds 50 to
                        // num4, so num3 always equals num2 plus num4.
                        num4 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num11 / 100.0 + num4;

                        // Counts each post on the bill. The credit stages later subtract one for
                        // each credited post.
                        ++num7;

                    }

                }

            }

            catch (SqlException ex)

            {

                this.SqlExceptionError(ex);

                // Returns the all-zero array. The finally clause still closes the connection
                // before control leaves.
                return numArray1;

            }

            finally

            {

                sqlConnection.Close();

            }

            try

            {

                SqlCommand command = new SqlCommand();

                command.Connection = sqlConnection;

                command.CommandType = CommandType.Text;

                // Second stage: active service posts. Their net amount is worked out here rather
                // than by CalculateAgreementPrice.
                string cmdText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";

                command.CommandText = string.Format(cmdText, (object)this.Name);

                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                sqlConnection.Open();

                SqlDataReader sqlDataReader = command.ExecuteReader();

                if (sqlDataReader.HasRows)

                {

                    while (sqlDataReader.Read())

                    {

                        double num10 = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());

                        // Net is price times amount, reduced by the discount percentage. For
                        // example, price 50, amount 4 and discount 10 give 200 × 0.9 = 180.
                        double num11 = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * num10;

                        num2 += num11;

                        num3 = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num11 + num3;

                        num4 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num11 / 100.0 + num4;

                        ++num7;

                    }

                }

            }

            catch (SqlException ex)

            {

                this.SqlExceptionError(ex);

                return numArray1;

            }

            finally

            {

                sqlConnection.Close();

            }

            try

            {

                SqlCommand command = new SqlCommand();

                command.Connection = sqlConnection;

                command.CommandType = CommandType.Text;

                // Third stage: active fee posts on the bill. A fee has only a price and a VAT
                // rate.
                string cmdText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";

                command.CommandText = string.Format(cmdText, (object)this.Name);

                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                sqlConnection.Open();

                SqlDataReader sqlDataReader = command.ExecuteReader();

                if (sqlDataReader.HasRows)

                {

                    while (sqlDataReader.Read())

                    {

                        // The fee price is taken as the net amount as it stands, with no quantity
                        // or discount.
                        double num10 = Convert.ToDouble(sqlDataReader["Price"].ToString());

                        num2 += num10;

                        num3 = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num10 + num3;

                        num4 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num10 / 100.0 + num4;

                        ++num7;

                    }

                }

            }

            catch (SqlException ex)

            {

                this.SqlExceptionError(ex);

                return numArray1;

            }

            finally

            {

                sqlConnection.Close();

            }

            // Slot 1 is VAT, slot 2 net, slot 3 gross and slot 8 the post count, covering the
            // bill's own posts only.
            numArray[1] = num4;

            numArray[2] = num2;

            numArray[3] = num3;

            numArray[8] = num7;

            // Types 1, 2, 3 and 8 need nothing more, so they return before the reminder queries.
            // Any other value, including 0, goes on to the next stage.
            switch (type)

            {

                case 1:

                case 2:

                case 3:

                case 8:

                    return numArray;

                default:

                    try

                    {

                        SqlCommand command = new SqlCommand();

                        command.Connection = sqlConnection;

                        command.CommandType = CommandType.Text;

                        // Fee posts tied to this bill's active, billed and not terminated
                        // reminders. These add to separate totals and do not change the post count
                        // or the separate VAT total.
                        string cmdText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";

                        command.CommandText = string.Format(cmdText, (object)this.Name);

                        command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                        sqlConnection.Open();

                        SqlDataReader sqlDataReader = command.ExecuteReader();

                        if (sqlDataReader.HasRows)

                        {

                            while (sqlDataReader.Read())

                            {

                                double num10 = Convert.ToDouble(sqlDataReader["Price"].ToString());

                                num5 += num10;

                                // Gross reminder fees use the same (100 + VAT%) / 100 factor as
                                // the posts above.
                                num9 = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num10 + num9;

                            }

                        }

                    }

                    catch (SqlException ex)

                    {

                        this.SqlExceptionError(ex);

                        return numArray1;

                    }

                    finally

                    {

                        sqlConnection.Close();

                    }

                    // Slot 10 is net including reminder fees, slot 11 gross including reminder
                    // fees, and slot 18 gross reminder fees alone.
                    numArray[10] = num5 + num2;

                    numArray[11] = num9 + num3;

                    numArray[18] = num9;

                    // Types 10, 11 and 18 stop here. Every other type goes on to the credit
                    // stages.
                    switch (type)

                    {

                        case 10:

                        case 11:

                        case 18:

                            return numArray;

                        default:

                            try

                            {

                                SqlCommand command = new SqlCommand();

                                command.Connection = sqlConnection;

                                command.CommandType = CommandType.Text;

                                // Credited agreement posts: this bill's agreement posts linked
                                // through an active CreditAgreementPost to an active, not
                                // terminated CreditBill.
                                string cmdText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";

                                command.CommandText = string.Format(cmdText, (object)this.Name);

                                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                                sqlConnection.Open();

                                SqlDataReader sqlDataReader = command.ExecuteReader();

                                if (sqlDataReader.HasRows)

                                {

                                    while (sqlDataReader.Read())

                                    {

                                        DateTime minValue = DateTime.MinValue;

                                        short num10 = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());

                                        double num11 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));

                                        double num12 = num11;

                                        // A credited agreement post adds its full computed net to
                                        // num6, priced the same way as in the first stage.
                                        num6 += num11;

                                        num8 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num11 / 100.0 + num8;

                                        // Each credited post lowers the post count by one, so slot
                                        // 9 holds posts that are not credited.
                                        --num7;

                                    }

                                }

                            }

                            catch (SqlException ex)

                            {

                                this.SqlExceptionError(ex);

                                return numArray1;

                            }

                            finally

                            {

                                sqlConnection.Close();

                            }

                            try

                            {

                                SqlCommand command = new SqlCommand();

                                command.Connection = sqlConnection;

                                command.CommandType = CommandType.Text;

                                // Credited service posts, matched through CreditServicePost to an
                                // active, not terminated CreditBill.
                                string cmdText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";

                                command.CommandText = string.Format(cmdText, (object)this.Name);

                                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                                sqlConnection.Open();

                                SqlDataReader sqlDataReader = command.ExecuteReader();

                                if (sqlDataReader.HasRows)

                                {

                                    while (sqlDataReader.Read())

                                    {

                                        double num10 = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());

                                        // Same net formula as the service stage above, so a
                                        // credited service post removes the same amount it added.
                                        double num11 = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * num10;

                                        num6 += num11;

                                        num8 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num11 / 100.0 + num8;

                                        --num7;

                                    }

                                }

                            }

                            catch (SqlException ex)

                            {

                                this.SqlExceptionError(ex);

                                return numArray1;

                            }

                            finally

                            {

                                sqlConnection.Close();

                            }

                            try

                            {

                                SqlCommand command = new SqlCommand();

                                command.Connection = sqlConnection;

                                command.CommandType = CommandType.Text;

                                // Credited fee posts, matched through CreditFeePost. These fees
                                // belong to the bill directly, not to a reminder.
                                string cmdText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";

                                command.CommandText = string.Format(cmdText, (object)this.Name);

                                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                                sqlConnection.Open();

                                SqlDataReader sqlDataReader = command.ExecuteReader();

                                if (sqlDataReader.HasRows)

                                {

                                    while (sqlDataReader.Read())

                                    {

                                        double num10 = Convert.ToDouble(sqlDataReader["Price"].ToString());

                                        num6 += num10;

                                        num8 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num10 / 100.0 + num8;

                                        --num7;

                                    }

                                }

                            }

                            catch (SqlException ex)

                            {

                                this.SqlExceptionError(ex);

                                return numArray1;

                            }

                            finally

                            {

                                sqlConnection.Close();

                            }

                            try

                            {

                                SqlCommand command = new SqlCommand();

                                command.Connection = sqlConnection;

                                command.CommandType = CommandType.Text;

                                // Standalone credit lines on the bill. Unlike the other stages,
                                // the Vat column is added to num8 as an amount rather than used as
                                // a percentage, and these rows do not change the post count.
                                string cmdText = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";

                                command.CommandText = string.Format(cmdText, (object)this.Name);

                                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                                sqlConnection.Open();

                                SqlDataReader sqlDataReader = command.ExecuteReader();

                                if (sqlDataReader.HasRows)

                                {

                                    while (sqlDataReader.Read())

                                    {

                                        double num10 = Convert.ToDouble(sqlDataReader["Price"].ToString());

                                        num6 += num10;

                                        num8 = Convert.ToDouble(sqlDataReader["Vat"].ToString()) + num8;

                                    }

                                }

                            }

                            catch (SqlException ex)

                            {

                                this.SqlExceptionError(ex);

                                return numArray1;

                            }

                            finally

                            {

                                sqlConnection.Close();

                            }

                            // Slot 4 is VAT after credits, slot 5 net after credits, slot 6 gross
                            // after credits and slot 9 the post count after credits. They are set
                            // before the credited reminder fees below are added to num6 and num8,
                            // so they do not include those fees.
                            numArray[4] = num4 - num8;

                            numArray[5] = num2 - num6;

                            // For example, gross 250 with credited net 80 and credited VAT 20
                            // gives 150.
                            numArray[6] = num3 - num6 - num8;

                            numArray[9] = num7;

                            // Types 4, 5, 6 and 9 return here. Every other type runs the last two
                            // queries.
                            switch (type)

                            {

                                case 4:

                                case 5:

                                case 6:

                                case 9:

                                    return numArray;

                                default:

                                    try

                                    {

                                        SqlCommand command = new SqlCommand();

                                        command.Connection = sqlConnection;

                                        command.CommandType = CommandType.Text;

                                        // Credited reminder fees: fee posts on active, billed, not
                                        // terminated reminders of this bill that are also linked
                                        // to an active, not terminated CreditBill. These add to
                                        // num6 and num8 and lower the post count, so they appear
                                        // in slots 7 and 13 to 16 but not in slots 4 to 6 or 9.
                                        string cmdText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";

                                        command.CommandText = string.Format(cmdText, (object)this.Name);

                                        command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                                        sqlConnection.Open();

                                        SqlDataReader sqlDataReader = command.ExecuteReader();

                                        if (sqlDataReader.HasRows)

                                        {

                                            while (sqlDataReader.Read())

                                            {

                                                double num10 = Convert.ToDouble(sqlDataReader["Price"].ToString());

                                                num6 += num10;

                                                num8 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num10 / 100.0 + num8;

                                                --num7;

                                            }

                                        }

                                    }

                                    catch (SqlException ex)

                                    {

                                        this.SqlExceptionError(ex);

                                        return numArray1;

                                    }

                                    finally

                                    {

                                        sqlConnection.Close();

                                    }

                                    try

                                    {

                                        SqlCommand command = new SqlCommand();

                                        command.Connection = sqlConnection;

                                        command.CommandType = CommandType.Text;

                                        // Sums every active payment registered against the bill
                                        // into num1.
                                        string cmdText = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";

                                        command.CommandText = string.Format(cmdText, (object)this.Name);

                                        command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                                        sqlConnection.Open();

                                        SqlDataReader sqlDataReader = command.ExecuteReader();

                                        if (sqlDataReader.HasRows)

                                        {

                                            while (sqlDataReader.Read())

                                                num1 = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num1;

                                        }

                                    }

                                    catch (SqlException ex)

                                    {

                                        this.SqlExceptionError(ex);

                                        return numArray1;

                                    }

                                    finally

                                    {

                                        sqlConnection.Close();

                                    }

                                    // Total gross: the bill's own posts plus reminder fees.
                                    double num13 = num9 + num3;

                                    // Slot 7 is total gross minus payments minus credits. For
                                    // example, gross 250 plus reminder gross 50, with 100 paid,
                                    // credited net 80 and credited VAT 20, leaves 300 − 100 − 80 −
                                    // 20 = 100.
                                    numArray[7] = num13 - num1 - num6 - num8;

                                    // Slot 12 takes credited net from net plus reminder fees. Slot
                                    // 13 is the same as slot 7 without payments taken off.
                                    numArray[12] = num5 + num2 - num6;

                                    numArray[13] = num13 - num6 - num8;

                                    // Slots 14 to 16 give credited net, credited VAT and their
                                    // sum. Slot 17 gives the payment total.
                                    numArray[14] = num6;

                                    numArray[15] = num8;

                                    numArray[16] = num8 + num6;

                                    numArray[17] = num1;

                                    return numArray;

                            }

                    }

            }

        }



        /// <summary>
        /// Clears the New flag on active search results, using one of two rules chosen by settings.
        /// If boolUnmarkNewAuto is set, results marked Opened are cleared and the day setting is
        /// ignored. If only boolUnmarkNewDays is set, results older than intUnmarkNewDays days are
        /// cleared. If neither is set, nothing runs.
        /// </summary>
        private void SearchResultUnmarkNew()

        {

            if (!this.boolUnmarkNewAuto)

            {

                if (!this.boolUnmarkNewDays)

                    return;

                DateTime dateTime = DateTime.Now;

                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateTime = dateTime.AddDays(-(double)this.intUnmarkNewDays);

                // The cutoff date is sent as a parameter rather than placed in the SQL text.
                string str = " AND DateCreated < @DateCreated";

                SqlConnection sqlConnection1 = new SqlConnection();

                SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);

                try

                {

                    SqlCommand command = new SqlCommand();

                    command.Connection = sqlConnection2;

                    command.CommandType = CommandType.Text;

                    string cmdText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + str;

                    command.CommandText = string.Format(cmdText, (object)this.Name);

                    command.Parameters.AddWithValue("@DateCreated", dateTime);

                    sqlConnection2.Open();

                    // The number of updated rows is not checked. A run that matches nothing is not
                    // treated as an error.
                    int num = command.ExecuteNonQuery();

                }

                catch (SqlException ex)

                {

                    this.SqlExceptionError(ex);

                    return;

                }

                finally

                {

                    sqlConnection2.Close();

                }

            }

            else

            {

                // Auto rule: only results whose Opened flag is already true lose their New flag,
                // however old they are.
                string str = " AND Opened = 'True'";

                SqlConnection sqlConnection1 = new SqlConnection();

                SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);

                try

                {

                    SqlCommand command = new SqlCommand();

                    command.Connection = sqlConnection2;

                    command.CommandType = CommandType.Text;

                    string cmdText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + str;

                    command.CommandText = string.Format(cmdText, (object)this.Name);

                    sqlConnection2.Open();

                    int num = command.ExecuteNonQuery();

                }

                catch (SqlException ex)

                {

                    // The error is reported and the method ends after the finally clause closes
                    // the connection. No early return is needed because nothing follows.
                    this.SqlExceptionError(ex);

                }

                finally

                {

                    sqlConnection2.Close();

                }

            }

        }



        /// <summary>
        /// Sets Inactive on active, finalised search results whose search agreement has its
        /// Inactive option set, once InactiveDays days have passed since the result was created.
        /// </summary>
        private void SearchResultMarkInactive()

        {

            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            try

            {

                SqlCommand command = new SqlCommand();

                command.Connection = sqlConnection;

                command.CommandType = CommandType.Text;

                // The cutoff is the clock of the machine running the form, not the database
                // server's clock.
                DateTime now = DateTime.Now;

                // SQL Server's DATEADD shifts each result's creation date by its agreement's
                // InactiveDays. For example, a result created 31 days ago under an agreement with
                // InactiveDays 30 gives a date one day in the past, so it is marked. With
                // InactiveDays 30 and an age of 29 days it is not marked yet.
                string str2 = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";

                command.CommandText = string.Format(str2, (object)this.Name);

                command.Parameters.AddWithValue("@Now", now);

                sqlConnection.Open();

                int num = command.ExecuteNonQuery();

            }

            catch (SqlException ex)

            {

                this.SqlExceptionError(ex);

                return;

            }

            finally

            {

                sqlConnection.Close();

            }

        }



        /// <summary>
        /// Adds up every CustomerTransaction amount for one customer in one currency. Rows in other
        /// currencies are left out, so each currency's balance is summed on its own.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)

        {

            double num = 0.0;

            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            try

            {

                SqlCommand command = new SqlCommand();

                command.Connection = sqlConnection;

                command.CommandType = CommandType.Text;

                string str4 = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";

                command.CommandText = string.Format(str4, (object)this.Name);

                command.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);

                // Null customer or currency values are sent as empty strings, like the bill ID
                // parameters above.
                command.Parameters.AddWithValue("@Currency", currency ?? string.Empty);

                sqlConnection.Open();

                SqlDataReader sqlDataReader = command.ExecuteReader();

                if (sqlDataReader.HasRows)

                {

                    while (sqlDataReader.Read())

                        num = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num;

                }

            }

            catch (SqlException ex)

            {

                this.SqlExceptionError(ex);

                // A database error gives 0, the same value as a customer with no transactions, so
                // callers cannot tell the two apart from the result.
                return 0.0;

            }

            finally

            {

                sqlConnection.Close();

            }

            return num;

        }



        /// <summary>
        /// Returns the next post number as a string. The number is one more than the highest latest
        /// Number found in the agreement, service and fee post tables, so all three tables share
        /// one number sequence.
        /// </summary>
        private string GetNewPostNumber()

        {

            // Each latest value comes from GetLatestValue and is converted to a long. A value that
            // is not numeric makes Convert.ToInt64 throw out of this method.
            long num1 = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));

            long num2 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));

            long num3 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));

            long num4 = num1;

            if (num2 > num1)

                num4 = num2;

            if (num3 > num4)

                num4 = num3;

            // For example, latest numbers 120, 135 and 98 give a maximum of 135, so the new number
            // is "136".
            long num5 = num4 + 1L;

            return num5.ToString();

        }

    }

}
