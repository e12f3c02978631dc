/*
 * Builds money totals for one bill from SQL Server tables and runs three smaller database jobs for
 * the ChangeBillPost form: clearing or setting flags on search results, summing a customer's
 * transactions in one currency, and choosing the next post number. GetBillAmountArray runs up to
 * nine queries one after another, adding rows into running sums. It fills a 19-slot array in
 * stages and returns early once the slot group picked by its type argument is ready. Every query
 * reuses one connection, which is opened just before the query and closed in a finally block. Any
 * SqlException is passed to SqlExceptionError, and the method then returns a neutral value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ZXing;

namespace Ekonomi
{
    public partial class ChangeBillPost : Form
    {
        /// <summary>
        /// Returns a 19-slot array of totals for the bill with this billID, and type decides how
        /// far the work goes. Types 1, 2, 3 and 8 stop after the bill's own posts. Types 10, 11 and
        /// 18 stop after reminder fees. Types 4, 5, 6 and 9 stop after credits. Any other value
        /// runs every query, including the payments query. Slots from later stages stay zero on an
        /// early return, and slot 0 is never written.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection cnn = new SqlConnection();
            // The same cnn object serves all the queries below. Each try block opens it and its
            // finally closes it.
            cnn = ConnectToDatabase(databaseConnection2);
            SqlCommand command;
            SqlDataReader dataReader;
            string sql, sql1;
            double amount, priceSummeryLC, priceSummery, priceSummeryWithVat, discount, billSum, creditSum, creditVat, paymentSum, interestSum, reminderFeeSum, vatAdjustment;
            // The slot index is the only label each total has. The assignments further down fix
            // which sum goes into which slot, so callers depend on those indexes.
            double[] value = new double[19];
            short i;
            billSum = 0;
            creditSum = 0;
            creditVat = 0;
            priceSummery = 0;
            priceSummeryLC = 0;
            priceSummeryWithVat = 0;
            paymentSum = 0;
            interestSum = 0;
            reminderFeeSum = 0;
            amount = 0;
            for (i = 0; i < value.Length; i++)
            {
                value[i] = 0;
            }
            // Returned in place of value whenever a query throws a SqlException, so a failed read
            // gives the caller all zeros and never a partly filled array.
            double[] error = new double[value.Length];
            for (i = 0; i < error.Length; i++)
            {
                error[i] = 0;
            }

            // First stage: active agreement posts on the bill, each priced by
            // CalculateAgreementPrice.
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;

                sql1 = "";
                sql1 = @" 
                    SELECT 
                        AgreementPost.Amount,
                        AgreementPost.Price,
                        AgreementPost.Discount,
                        AgreementPost.Length,
                        AgreementPost.BillIntervall,
                        AgreementPost.BillIntervallDays,
                        AgreementPost.VatPercent " +
                       "FROM AgreementPost " +
                       "WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @billID";
                command.CommandText = string.Format(sql1, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                // With no rows the loop is skipped and every sum keeps its earlier value, so a
                // bill without posts of this kind adds nothing.
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        short intBillIntervallDays;
                        DateTime date;
                        date = new DateTime();
                        intBillIntervallDays = Convert.ToInt16(dataReader["BillIntervallDays"].ToString());

                        // The net row amount comes from CalculateAgreementPrice, which gets the
                        // row's price, quantity, discount and the two billing-interval columns.
                        // VAT is applied afterwards, in the same way as for service and fee rows.
                        amount = CalculateAgreementPrice(Convert.ToDouble(dataReader["Price"].ToString()),
                            Convert.ToDouble(dataReader["Amount"].ToString()),
                            Convert.ToDouble(dataReader["Discount"].ToString()),
                            Convert.ToDouble(dataReader["BillIntervall"].ToString()),
                            Convert.ToDouble(dataReader["BillIntervallDays"].ToString())
                        );
                        priceSummery += amount;
                        // Gross and VAT are built from the same net amount. With VatPercent 25 and
                        // amount 200, (25 + 100) / 100 * 200 = 250 is added here, and the next
                        // line adds 25 * 200 / 100 = 50. So priceSummeryWithVat - priceSummery
                        // always equals priceSummeryLC.
                        priceSummeryWithVat = (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100 * amount + priceSummeryWithVat;
                        priceSummeryLC = Convert.ToDouble(dataReader["VatPercent"].ToString()) * amount / 100 + priceSummeryLC;
                        // billSum counts post rows and is kept as a double so it can be stored in
                        // the result array. Credit rows later subtract from it.
                        billSum += 1;
                    }
                }
            }
            catch (SqlException exception)
            {
                // The finally block still closes the connection before this early return
                // completes.
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                // Closing here matters because the next stage calls Open on the same object.
                // SqlConnection.Open throws InvalidOperationException if the connection is already
                // open.
                cnn.Close();
            }

            // Second stage: active service posts, priced as price times quantity minus a
            // percentage discount.
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql = "";
                sql = @" 
                    SELECT 
                        ServicePost.Amount,
                        ServicePost.Price,
                        ServicePost.Discount,
                        ServicePost.VatPercent " +
                       "FROM ServicePost " +
                       "WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @billID";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        amount = Convert.ToDouble(dataReader["Price"].ToString()) * Convert.ToDouble(dataReader["Amount"].ToString());
                        // The variable named discount holds the net amount after the discount. For
                        // example, Price 50 and Amount 4 give 200, and Discount 10 gives (100 -
                        // 10) / 100 * 200 = 180, which is what enters the sums.
                        discount = (100 - Convert.ToDouble(dataReader["Discount"].ToString())) / 100 * amount;
                        priceSummery = priceSummery + discount;
                        priceSummeryWithVat = (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100 * discount + priceSummeryWithVat;
                        priceSummeryLC = Convert.ToDouble(dataReader["VatPercent"].ToString()) * discount / 100 + priceSummeryLC;
                        billSum += 1;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // Third stage: active fee posts. Price is used as it stands, with no quantity or
            // discount, and then VAT is applied from VatPercent.
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql = "";
                sql = @" 
                    SELECT 
                        FeePost.Price,
                        FeePost.VatPercent " +
                       "FROM FeePost " +
                       "WHERE FeePost.Active = 'True' AND FeePost.BillID = @billID";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        amount = Convert.ToDouble(dataReader["Price"].ToString());
                        priceSummery = priceSummery + amount;
                        priceSummeryWithVat = (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100 * amount + priceSummeryWithVat;
                        priceSummeryLC = Convert.ToDouble(dataReader["VatPercent"].ToString()) * amount / 100 + priceSummeryLC;
                        billSum += 1;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // Slot 1 is VAT, slot 2 is net, slot 3 is gross and slot 8 is the number of agreement,
            // service and fee rows found so far.
            value[1] = priceSummeryLC;
            value[2] = priceSummery;
            value[3] = priceSummeryWithVat;
            value[8] = billSum;

            // Returning here skips every reminder, credit and payment query. This works only
            // because slots 1, 2, 3 and 8 are already final.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return value;
            }

            // Reminder fees: fee posts tied through BillRemindID to a reminder of this bill that
            // is active, billed and not terminated. These are not the same rows as the third
            // stage, which matches FeePost.BillID directly.
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql1 = "";
                sql1 = @" 
                    SELECT 
                        FeePost.Price,
                        FeePost.VatPercent 
                    FROM FeePost, BillRemind 
                    WHERE FeePost.Active = 'True' 
                        AND FeePost.BillRemindID = BillRemind.BillRemindID 
                        AND BillRemind.Active = 'True' 
                        AND BillRemind.Billed = 'True' 
                        AND BillRemind.Terminated = 'False' 
                        AND BillRemind.BillID = @billID";
                command.CommandText = string.Format(sql1, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        amount = Convert.ToDouble(dataReader["Price"].ToString());
                        // interestSum collects the net reminder fee and reminderFeeSum collects it
                        // gross with VAT. A fee of 60 at VatPercent 25 adds 60 and 75.
                        interestSum = interestSum + amount;
                        reminderFeeSum = (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100 * amount + reminderFeeSum;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // Slot 10 is net including reminder fees, slot 11 is gross including reminder fees,
            // and slot 18 is the gross reminder fees alone.
            value[10] = interestSum + priceSummery;
            value[11] = reminderFeeSum + priceSummeryWithVat;
            value[18] = reminderFeeSum;

            // Types 10, 11 and 18 end here, so credits and payments are never read for them.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return value;
            }

            // Creditbill
            try
            {
                // Credited agreement posts: agreement posts of this bill listed in
                // CreditAgreementPost under an active, non-terminated credit bill. Each is priced
                // with CalculateAgreementPrice, just as in the first stage.
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql1 = "";
                sql1 = @" 
                    SELECT 
                        AgreementPost.Amount,
                        AgreementPost.Price,
                        AgreementPost.Discount,
                        AgreementPost.Length,
                        AgreementPost.BillIntervall,
                        AgreementPost.BillIntervallDays,
                        AgreementPost.BillDate,
                        AgreementPost.VatPercent " +
                       "FROM CreditAgreementPost, AgreementPost, CreditBill " +
                       "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @billID";
                command.CommandText = string.Format(sql1, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        DateTime date;
                        short intBillIntervallDays;
                        date = new DateTime();
                        intBillIntervallDays = Convert.ToInt16(dataReader["BillIntervallDays"].ToString());
                        amount = CalculateAgreementPrice(Convert.ToDouble(dataReader["Price"].ToString()),
                            Convert.ToDouble(dataReader["Amount"].ToString()),
                            Convert.ToDouble(dataReader["Discount"].ToString()),
                            Convert.ToDouble(dataReader["BillIntervall"].ToString()),
                            Convert.ToDouble(dataReader["BillIntervallDays"].ToString())
                        );
                        discount = amount;
                        creditSum = creditSum + amount;
                        creditVat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * amount / 100 + creditVat;
                        // Each credited post row lowers billSum by one, so slot 9 ends up as the
                        // posts billed minus the posts credited.
                        billSum -= 1;

                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // Credited service posts are reduced by their percentage discount, just as on the
            // billing side, so a credit cancels exactly the net amount that was billed.
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql = "";
                sql = @" 
                    SELECT 
                        ServicePost.Amount,
                        ServicePost.Price,
                        ServicePost.Discount,
                        ServicePost.VatPercent " +
                       "FROM CreditServicePost, ServicePost, CreditBill " +
                       "WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @billID";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        amount = Convert.ToDouble(dataReader["Price"].ToString()) * Convert.ToDouble(dataReader["Amount"].ToString());
                        discount = (100 - Convert.ToDouble(dataReader["Discount"].ToString())) / 100 * amount;
                        creditSum = creditSum + discount;
                        creditVat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * discount / 100 + creditVat;
                        billSum -= 1;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // Credited fee posts are taken at their plain price, matching how fees were added in
            // the third stage.
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql = "";
                sql = @" 
                    SELECT 
                        FeePost.Price,
                        FeePost.VatPercent " +
                       "FROM CreditFeePost, FeePost, CreditBill " +
                       "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @billID";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        discount = Convert.ToDouble(dataReader["Price"].ToString());
                        creditSum = creditSum + discount;
                        creditVat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * discount / 100 + creditVat;
                        billSum -= 1;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // Free-standing credit bill posts. Unlike the other credit queries, this row's Vat
            // column is added as an amount rather than as a percentage, and billSum is left
            // unchanged.
            try
            {
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql = "";
                sql = @" 
                    SELECT 
                        CreditBillPost.Price,
                        CreditBillPost.Vat " +
                       "FROM CreditBillPost, CreditBill " +
                       "WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @billID";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        discount = Convert.ToDouble(dataReader["Price"].ToString());
                        creditSum = creditSum + discount;
                        // Price 100 with Vat 25 adds 25 to creditVat directly. A VatPercent column
                        // of 25 would also give 25 here only because the price is 100.
                        creditVat = Convert.ToDouble(dataReader["Vat"].ToString()) + creditVat;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // Slot 4 is VAT after credits, slot 5 is net after credits and slot 6 is gross after
            // credits. For example, net 1000, VAT 250 and gross 1250, less credits of 200 net and
            // 50 VAT, give 200, 800 and 1000. Reminder fees are not part of these slots.
            value[4] = priceSummeryLC - creditVat; // Vat
            value[5] = priceSummery - creditSum;
            value[6] = priceSummeryWithVat - creditSum - creditVat; // Must be paid
            value[9] = billSum;

            // Types 4, 5, 6 and 9 end here. Credited reminder fees and payments are not read for
            // them.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return value;
            }

            // Creditbill for remind
            try
            {
                // Credited reminder fees go into creditSum and creditVat only after slots 4 to 6
                // are set. So those slots leave them out, while slots 7 and 12 to 16 below include
                // them.
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql1 = "";
                sql1 = @" 
                    SELECT 
                        FeePost.Price,
                        FeePost.VatPercent " +
                           "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill " +
                           "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @billID";
                command.CommandText = string.Format(sql1, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        discount = Convert.ToDouble(dataReader["Price"].ToString());
                        creditSum = creditSum + discount;
                        creditVat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * discount / 100 + creditVat;
                        billSum -= 1;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            //Payments
            try
            {
                // Payments: the Amount of every active payment row on the bill, summed as stored.
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql1 = "";
                sql1 = @" 
                    SELECT Amount
                    FROM Payment " +
                       "WHERE Active = 'True' AND BillID = @billID";
                command.CommandText = string.Format(sql1, this.Name);
                command.Parameters.AddWithValue("@billID", billID);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        paymentSum = Convert.ToDouble(dataReader["Amount"].ToString()) + paymentSum;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return error;
            }
            finally
            {
                cnn.Close();
            }

            // vatAdjustment is gross posts plus gross reminder fees, the same figure as slot 11.
            vatAdjustment = reminderFeeSum + priceSummeryWithVat;

            // Slot 7 is what is still owed after credits and payments. With gross 1250, reminder
            // fees 75, payments 500 and credits of 200 net plus 50 VAT, it gives 1325 - 500 - 200
            // - 50 = 575.
            value[7] = vatAdjustment - paymentSum - creditSum - creditVat; // Must be paid

            // Slot 12 adds net reminder fees to net posts and takes away net credits. Slot 13 is
            // the amount owed before payments, which is slot 7 plus the payment sum.
            value[12] = interestSum + priceSummery - creditSum;
            value[13] = vatAdjustment - creditSum - creditVat; // Must be paid
            // Slots 14 to 16 are credit net, credit VAT and credit gross, and each includes
            // credited reminder fees. Slot 17 is the payment total.
            value[14] = creditSum;
            value[15] = creditVat;
            value[16] = creditVat + creditSum;
            value[17] = paymentSum; // Payments

            // Reached for types 7 and 12 to 17 and for any other code, with every slot except 0
            // computed.
            return value;
        }

        /// <summary>
        /// Clears the New flag on active search results. The mode comes from the form's settings:
        /// the auto mode clears results that have been opened, and the days mode clears results
        /// created before now minus intUnmarkNewDays. If neither mode is on, nothing runs.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string sql, addSql;
            DateTime newDate = DateTime.Now;

            // Auto mode is checked first, so when both flags are on, only opened results are
            // cleared and the day limit is ignored.
            if (boolUnmarkNewAuto == true)
            {
                addSql = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == true)
            {
                DateTime date = DateTime.Now;
                // The offset is subtracted from the current time, so only results older than
                // the given number of days are covered.
                newDate = date.AddDays(-(double)intUnmarkNewDays);
                // @newDate is compared with DateCreated on the database side. For example,
                // intUnmarkNewDays 7 clears only results created over a week before this call.
                addSql = " AND DateCreated < @newDate";
            }
            else
            {
                return;
            }

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command;

                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql = "";
                sql = @" 
                    UPDATE SearchOrderAgreementResult 
                    SET New = 'False' 
                    WHERE Active = 'True'" + addSql;
                command.CommandText = string.Format(sql, this.Name);
                // The parameter is supplied in both modes. In auto mode newDate still holds
                // DateTime.Now and the SQL text does not refer to it.
                command.Parameters.AddWithValue("@newDate", newDate);
                cnn.Open();
                int returnValue;
                returnValue = command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                // The error is only reported through SqlExceptionError. The method returns
                // normally and the New flags stay as they were.
                SqlExceptionError(exception);
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Marks finalised, active search results as Inactive once their parent
        /// SearchOrderAgreement has Inactive set and InactiveDays have passed since the result was
        /// created. With InactiveDays 30, a result created on the 1st qualifies only when the date
        /// passed in is after the 31st. UPDATE ... FROM is the SQL Server join form, so only
        /// results with a matching parent row can change.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                string sql = "";
                // The cut-off uses this machine's clock, while DATEADD works on the stored
                // DateCreated. Both must be in the same time zone for the day count to hold.
                DateTime date = DateTime.Now;
                sql = @" 
                    UPDATE SearchOrderAgreementResult 
                    SET SearchOrderAgreementResult.Inactive = 'True' 
                    FROM SearchOrderAgreementResult, SearchOrderAgreement  
                    WHERE SearchOrderAgreementResult.Active = 'True'" +
                        " AND SearchOrderAgreementResult.Finalised = 'True' " +
                        " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" +
                        " AND SearchOrderAgreement.Inactive = 'True' " +
                        " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @date";
                command.CommandText = string.Format(sql, this.Name);
                command.Parameters.AddWithValue("@date", date);
                cnn.Open();
                int returnValue;
                returnValue = command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Sums the Amount of every CustomerTransaction row for one customer in one currency. It
        /// returns 0 when no rows match and also when the query throws, so the caller cannot tell
        /// those two cases apart.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double addAmount = 0;
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command;
                SqlDataReader dataReader;
                string sql;

                command = new SqlCommand();
                command.Connection = cnn;
                command.CommandType = CommandType.Text;
                sql = "";
                sql = @"SELECT Amount FROM CustomerTransaction WHERE CustomerID = @customerID AND Currency = @currency";
                command.CommandText = string.Format(sql, this.Name);
                // Null arguments are sent as DBNull because AddWithValue cannot infer a type from
                // a null reference. With ANSI_NULLS on, "= NULL" matches no row, so the result is
                // 0.
                command.Parameters.AddWithValue("@customerID", (object)customerID ?? DBNull.Value);
                command.Parameters.AddWithValue("@currency", (object)currency ?? DBNull.Value);
                cnn.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // Amounts are added with their stored sign, so any negative rows lower the
                        // balance.
                        addAmount = Convert.ToDouble(dataReader["Amount"].ToString()) + addAmount;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return 0;
            }
            finally
            {
                cnn.Close();
            }
            return addAmount;
        }

        /// <summary>
        /// Post numbers are shared by agreement, service and fee posts. The new number is one above
        /// the largest value GetLatestValue returns for the three Number columns. For example, 120,
        /// 135 and 98 give 136.
        /// </summary>
        private string GetNewPostNumber()
        {

            long lngAgreementPost, lngFeePost, lngServicePost, lngNewPost;

            lngAgreementPost = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            lngServicePost = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            lngFeePost = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            // Starting from the agreement value and replacing it only on a strictly larger one
            // picks the largest of the three values. Ties keep the earlier value, which does not
            // change the result.
            lngNewPost = lngAgreementPost;
            if (lngServicePost > lngAgreementPost)
            {
                lngNewPost = lngServicePost;
            }
            if (lngFeePost > lngNewPost)
            {
                lngNewPost = lngFeePost;
            }

            lngNewPost = lngNewPost + 1;

            return lngNewPost.ToString();
        }

    }
}
