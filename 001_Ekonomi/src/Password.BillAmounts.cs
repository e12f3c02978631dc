/*
 * Builds a bill's money figures from the database and holds smaller helpers that clear or set
 * flags on search results, total a customer's transactions in one currency and pick the next line
 * number. GetBillAmountArray runs its queries one after another on one connection. It adds up
 * running totals for billed lines, then reminder fees, then credits, then payments, and the type
 * argument picks the checkpoint at which the partly filled array is returned. Each querying method
 * gets its connection from ConnectToDatabase with databaseConnection2, opens it just before
 * executing, closes it in a finally block and hands any SqlException to SqlExceptionError instead
 * of rethrowing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Password : Form
    {
        //PAYMENT
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection SQLconnectwithdatabase = new SqlConnection();
            // One connection object is shared by every query block below. It is opened before each
            // query and closed in that block's finally.
            SQLconnectwithdatabase = ConnectToDatabase(databaseConnection2);
            // Running totals over billed agreement, service and fee lines. Net is the pre-VAT sum,
            // gross adds VAT, and VAT is kept separately so callers can read it without
            // subtracting.
            double billNetAmount = 0;
            double billGrossAmount = 0;
            double billVatAmount = 0;
            // Counts billed lines. Each credited agreement, service or fee line takes one back, so
            // slot 9 is the net number of uncredited lines.
            double postCount = 0;
            // Credit totals collect every credited line, including manual credits and, later,
            // credited reminder fees. They are subtracted from the bill totals only when the later
            // slots are filled.
            double creditNetAmount = 0;
            double creditVatAmount = 0;
            // Reminder-fee totals are kept apart from the bill totals, so slots 2 and 3 exclude
            // them while slots 10, 11 and 18 include them.
            double remindFeeNetAmount = 0;
            double remindFeeGrossAmount = 0;
            // Sum of active payments on the bill. It is read only for slots 7 and 17.
            double paymentAmount = 0;
            // Each slot holds one figure selected by the type argument. Slot 0 is never written.
            // Every early return hands back the whole array, with only the slots filled so far
            // set.
            double[] amountArray = new double[19];
            for (short i = 0; i < amountArray.Length; i++)
            {
                amountArray[i] = 0;
            }
            // Returned on any SqlException, so a database error reads as all-zero amounts to the
            // caller.
            double[] functionReturnValue = new double[19];
            for (short i = 0; i < functionReturnValue.Length; i++)
            {
                functionReturnValue[i] = 0;
            }

            //AGREEMENT
            try
            {
                // Each block builds its own command but reuses the shared connection object.
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                SQLstring = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The query has no {0} placeholder, so Format leaves it unchanged. A literal brace
                // added to the SQL text would make Format throw.
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                // A null id is sent as an empty string rather than DBNull.
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                // With no matching rows the loop is skipped and the totals keep their current
                // values, so a bill with no agreement lines adds 0 here.
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        double agreementBillAmount;
                        // Convert.ToInt16 throws FormatException or OverflowException on empty,
                        // non-numeric or out-of-range data. The catch below only handles
                        // SqlException, so that would propagate.
                        short billIntervallDays = System.Convert.ToInt16(SQLreader["BillIntervallDays"].ToString());
                        // Agreement lines are priced through CalculateAgreementPrice with the
                        // interval values. Service lines are priced inline instead.
                        agreementBillAmount = CalculateAgreementPrice(System.Convert.ToDouble(SQLreader["Price"].ToString()), System.Convert.ToDouble(SQLreader["Amount"].ToString()), System.Convert.ToDouble(SQLreader["Discount"].ToString()), System.Convert.ToDouble(SQLreader["BillIntervall"].ToString()), System.Convert.ToDouble(SQLreader["BillIntervallDays"].ToString()));
                        billNetAmount = billNetAmount + agreementBillAmount;
                        // Gross is net times (1 + VAT/100). For example, net 800 at 25% adds 1000
                        // to the gross.
                        billGrossAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) / 100 * agreementBillAmount + agreementBillAmount + billGrossAmount;
                        // VAT is the same percentage applied to the line's net, so for each line
                        // gross minus net equals VAT. For example, net 800 at 25% adds 200 to the
                        // VAT total.
                        billVatAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * agreementBillAmount / 100 + billVatAmount;
                        // Each agreement row counts as one line, whatever its Amount.
                        postCount = postCount + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // The partial totals are dropped. The all-zero array is returned instead of
                // amountArray, so a caller never gets figures from only some of the queries.
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                // The connection is closed after every block, so each following block can open it
                // again.
                SQLconnectwithdatabase.Close();
            }

            //SERVICE
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Service lines have no billing interval, so only amount, price, discount and VAT
                // percent are read.
                SQLstring = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        double amount = System.Convert.ToDouble(SQLreader["Price"].ToString()) * System.Convert.ToDouble(SQLreader["Amount"].ToString());
                        // Discount is a percentage off price times amount. For example, price 100,
                        // amount 3, discount 10 gives 270.
                        double billAmount = (100 - System.Convert.ToDouble(SQLreader["Discount"].ToString())) / 100 * amount;
                        billNetAmount = billNetAmount + billAmount;
                        // Gross and VAT use the same per-line percentage as agreement lines. For
                        // the 270 line at 25%, gross grows by 337.5 and VAT by 67.5.
                        billGrossAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) / 100 * billAmount + billAmount + billGrossAmount;
                        billVatAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * billAmount / 100 + billVatAmount;
                        postCount = postCount + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // Same handling as the agreement block: a database error returns all zeros.
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            //FEE
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Fee rows carry only a price and a VAT percent, so a fee's net is its price with
                // no quantity or discount applied.
                SQLstring = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        double billAmount = System.Convert.ToDouble(SQLreader["Price"].ToString());
                        billNetAmount = billNetAmount + billAmount;
                        billGrossAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) / 100 * billAmount + billAmount + billGrossAmount;
                        billVatAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * billAmount / 100 + billVatAmount;
                        // Fee lines count toward the line total the same way as agreement and
                        // service lines.
                        postCount = postCount + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            // Slots 1-3 and 8 hold the sums of agreement, service and fee lines only, before
            // reminder fees and credits. Types 1, 2, 3 and 8 return here, so later slots stay 0
            // for those callers.
            amountArray[1] = billVatAmount;
            amountArray[2] = billNetAmount;
            amountArray[3] = billGrossAmount;
            amountArray[8] = postCount;
            // First checkpoint: only billed-line queries have run. Any type not named in one of
            // the switches, such as 0, 7 or 12 to 17, runs every query and receives the full
            // array.
            switch (type)
            {
                case 1:
                    return amountArray;
                case 2:
                    return amountArray;
                case 3:
                    return amountArray;
                case 8:
                    return amountArray;
            }

            //BILLREMIND FEE
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Only fees on reminders that are active, billed and not terminated count toward
                // the reminder totals.
                SQLstring = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        // Reminder fees are taken at their price as net. No VAT total or line
                        // count is kept for them, so slots 1, 4, 8 and 9 never include reminder
                        // fees.
                        double billAmount = System.Convert.ToDouble(SQLreader["Price"].ToString());
                        remindFeeNetAmount = remindFeeNetAmount + billAmount;
                        // For example, a 60 fee at 25% adds 60 to the reminder net and 75 to the
                        // reminder gross.
                        remindFeeGrossAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) / 100 * billAmount + billAmount + remindFeeGrossAmount;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            // Slots 10 and 11 add reminder fees to the line totals. Slot 18 is the reminder-fee
            // gross alone. Types 10, 11 and 18 return before credits are read.
            amountArray[10] = remindFeeNetAmount + billNetAmount;
            amountArray[11] = remindFeeGrossAmount + billGrossAmount;
            amountArray[18] = remindFeeGrossAmount;

            // Second checkpoint: reminder-fee queries have run, credit and payment queries have
            // not.
            switch (type)
            {
                case 10:
                    return amountArray;
                case 11:
                    return amountArray;
                case 18:
                    return amountArray;
            }


            //CREDITBILL AGREEMENT
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // A line counts as credited only through an active, non-terminated credit bill.
                // The amount is recomputed from the original agreement line rather than stored on
                // the credit.
                SQLstring = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        short billIntervallDays = System.Convert.ToInt16(SQLreader["BillIntervallDays"].ToString());
                        // The pricing call gets the same five column values as in the billed
                        // agreement block, so a credit is measured against the line's own figures.
                        double netAmount = CalculateAgreementPrice(System.Convert.ToDouble(SQLreader["Price"].ToString()), System.Convert.ToDouble(SQLreader["Amount"].ToString()), System.Convert.ToDouble(SQLreader["Discount"].ToString()), System.Convert.ToDouble(SQLreader["BillIntervall"].ToString()), System.Convert.ToDouble(SQLreader["BillIntervallDays"].ToString()));
                        creditNetAmount = creditNetAmount + netAmount;
                        // Only net and VAT are tracked for credits. Credited gross is derived
                        // later as net plus VAT.
                        creditVatAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * netAmount / 100 + creditVatAmount;
                        // Each credited line lowers the line count by one. A line credited through
                        // two credit bills appears in two join rows and is counted down twice.
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            //CREDITBILL POST
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Mirrors the billed service block, joined through CreditServicePost, so the
                // credit uses the line's own price, amount and discount.
                SQLstring = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        double amount = System.Convert.ToDouble(SQLreader["Price"].ToString()) * System.Convert.ToDouble(SQLreader["Amount"].ToString());
                        double netAmount = (100 - System.Convert.ToDouble(SQLreader["Discount"].ToString())) / 100 * amount;
                        creditNetAmount = creditNetAmount + netAmount;
                        // Credited VAT is the line's VAT percent applied to its credited net.
                        creditVatAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * netAmount / 100 + creditVatAmount;
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            //CREDITBILL FEE
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Credited fees are matched here on FeePost.BillID. The later reminder-fee credit
                // block matches through BillRemind instead.
                SQLstring = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        double billAmount = System.Convert.ToDouble(SQLreader["Price"].ToString());
                        creditNetAmount = creditNetAmount + billAmount;
                        creditVatAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * billAmount / 100 + creditVatAmount;
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            //CREDITBILL MANUALLY
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Manual credit rows name the bill directly through CreditBillPost.BillID and are
                // not tied to a billed line.
                SQLstring = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        // Price is taken as the credited net. Unlike the other credit blocks, this
                        // one leaves postCount unchanged.
                        double billAmount = System.Convert.ToDouble(SQLreader["Price"].ToString());
                        creditNetAmount = creditNetAmount + billAmount;
                        // Manually credited rows carry VAT as an amount in the Vat column, not a
                        // percentage, so it is added as is.
                        creditVatAmount = System.Convert.ToDouble(SQLreader["Vat"].ToString()) + creditVatAmount;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }


            // Slots 4-6 and 9 net out credits but exclude reminder-fee credits and payments. Types
            // 4, 5, 6 and 9 return here.
            amountArray[4] = billVatAmount - creditVatAmount;
            amountArray[5] = billNetAmount - creditNetAmount;
            // Gross after credit takes off the credited net and the credited VAT separately. For
            // example, bill gross 1250 (net 1000 at 25%) with a credit of 200 net and 50 VAT gives
            // 1000.
            amountArray[6] = billGrossAmount - creditNetAmount - creditVatAmount;
            amountArray[9] = postCount;
            // Third checkpoint: the credited reminder fees and payments are read only for types
            // not handled so far.
            switch (type)
            {
                case 4:
                    return amountArray;
                case 5:
                    return amountArray;
                case 6:
                    return amountArray;
                case 9:
                    return amountArray;
            }

            //CREDITBILL REMIND FEE
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Credited reminder fees are added after slots 4-6 were set, so they appear only
                // in slots 7 and 12-16.
                SQLstring = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        double billAmount = System.Convert.ToDouble(SQLreader["Price"].ToString());
                        // Credited reminder fees are added to the same credit totals, so slots 14
                        // to 16 report all credits together.
                        creditNetAmount = creditNetAmount + billAmount;
                        creditVatAmount = System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * billAmount / 100 + creditVatAmount;
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            //PAYMENT
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SqlDataReader SQLreader;
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                string SQLstring = "";
                // Payments have no VAT split. Their sum is taken off gross figures as it is.
                SQLstring = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                SQLconnectwithdatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        // All active payment rows for the bill are added, so several part payments
                        // build up to one total.
                        paymentAmount = System.Convert.ToDouble(SQLreader["Amount"].ToString()) + paymentAmount;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return functionReturnValue;
            }
            finally
            {
                SQLconnectwithdatabase.Close();
            }

            // Gross before credits and payments, reminder fees included. This equals slot 11.
            double grossAmounts = remindFeeGrossAmount + billGrossAmount;
            // Open balance is reminder-inclusive gross minus payments and all credits. For
            // example, 1250 + 60 reminder gross - 500 paid - 200 - 50 credited = 560.
            amountArray[7] = grossAmounts - paymentAmount - creditNetAmount - creditVatAmount;
            // Slot 12 is net after credits. Here creditNetAmount already includes credited
            // reminder fees.
            amountArray[12] = remindFeeNetAmount + billNetAmount - creditNetAmount;
            // Slot 13 is gross after credits but before payments. Slot 7 is this minus slot 17.
            amountArray[13] = grossAmounts - creditNetAmount - creditVatAmount;
            // Slots 14 to 16 hold the credit totals alone: net, VAT and their sum.
            amountArray[14] = creditNetAmount;
            amountArray[15] = creditVatAmount;
            amountArray[16] = creditVatAmount + creditNetAmount;

            // Slot 17 is the raw payment sum. This last return serves every type not caught at an
            // earlier checkpoint.
            amountArray[17] = paymentAmount;
            return amountArray;
        }

        //UNMARK NEW LABEL
        private void SearchResultUnmarkNew()
        {
            // Clears the New flag on active search results in one of two modes set by fields.
            // boolUnmarkNewAuto limits it to results already opened, and boolUnmarkNewDays limits
            // it to results older than intUnmarkNewDays days.
            bool boolYes = true;
            SqlCommand SQLcommand = new SqlCommand();

            string SQLstring;
            string sqlStringAuto;
            // Stays at DateTime.MinValue in automatic mode, where it is never sent.
            DateTime newTimestamp = default(DateTime);
            int updatedDatabaseRows;

            // Automatic unmarking takes precedence over the day rule. With neither flag set,
            // nothing is updated.
            if (boolUnmarkNewAuto == boolYes)
            {
                // The leading space keeps the clause apart from the WHERE text it is appended to.
                sqlStringAuto = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == boolYes)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                newTimestamp = DateTime.Now.AddDays(-intUnmarkNewDays);
                sqlStringAuto = " AND DateCreated < @NewTimestamp";
            }
            else
            {
                return;
            }
            SqlConnection SQLconnectwithdatabase = new SqlConnection();
            SQLconnectwithdatabase = ConnectToDatabase(databaseConnection2);
            try
            {
                SQLcommand = new SqlCommand();
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                SQLstring = "";
                // Rows whose New is already 'False' still match and are written again with the
                // same value.
                SQLstring = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlStringAuto;
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                // The parameter is only needed when the DateCreated clause was appended.
                if (boolUnmarkNewAuto != boolYes)
                {
                    SQLcommand.Parameters.AddWithValue("@NewTimestamp", newTimestamp);
                }
                SQLconnectwithdatabase.Open();
                updatedDatabaseRows = SQLcommand.ExecuteNonQuery();
            }

            catch (SqlException ex)
            {
                // Errors are reported and swallowed. The caller gets no sign the update failed.
                SqlExceptionError(ex);
            }

            finally
            {
                SQLconnectwithdatabase.Close();
            }
        }

        //MARK INACTIVE
        private void SearchResultMarkInactive()
        {
            // Flags active, finalised search results as inactive once their agreement's
            // InactiveDays have passed. Only results whose agreement has its own Inactive flag set
            // to 'True' take part.
            SqlCommand SQLcommand = new SqlCommand();
            SqlConnection SQLconnectwithdatabase = new SqlConnection();
            SQLconnectwithdatabase = ConnectToDatabase(databaseConnection2);

            string SQLstring;
            int updatedDatabaseRows;
            try
            {
                SQLcommand = new SqlCommand();
                SQLcommand.Connection = SQLconnectwithdatabase;
                SQLcommand.CommandType = CommandType.Text;
                SQLstring = "";
                DateTime date = DateTime.Now;
                // A finalised result becomes inactive once its creation time plus the agreement's
                // InactiveDays has passed. For example, created 40 days ago with InactiveDays 30
                // is marked, and with 50 it is not.
                SQLstring = "UPDATE SearchOrderAgreementResult" + " SET SearchOrderAgreementResult.Inactive = 'True' " + " FROM SearchOrderAgreementResult, SearchOrderAgreement" + " WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Date";

                // The statement uses UPDATE ... FROM with an implicit join, so each result row is
                // matched to its agreement by SearchOrderAgreementID.
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                // The cutoff is taken from the client clock, not the server's.
                SQLcommand.Parameters.AddWithValue("@Date", date);
                SQLconnectwithdatabase.Open();
                updatedDatabaseRows = SQLcommand.ExecuteNonQuery();
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }

            finally
            {
                SQLconnectwithdatabase.Close();
            }

        }


        //TRANSACTION
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            // Returns the sum of a customer's transaction amounts in one currency as a balance.
            SqlCommand SQLcommand = new SqlCommand();
            SqlDataReader SQLreader;
            SqlConnection SQLconnectWithDatabase = new SqlConnection();
            SQLconnectWithDatabase = ConnectToDatabase(databaseConnection2);
            double transactionAmount = 0;
            string SQLstring = "";
            try
            {
                SQLcommand = new SqlCommand();
                SQLcommand.Connection = SQLconnectWithDatabase;
                SQLcommand.CommandType = CommandType.Text;
                SQLstring = "";
                // Customer and currency must both match. A null argument is sent as an empty
                // string instead of DBNull.
                SQLstring = "SELECT Amount FROM CustomerTransaction" + " WHERE CustomerID = @CustomerID" + " AND Currency = @Currency";
                SQLcommand.CommandText = string.Format(SQLstring, Name);
                SQLcommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                SQLcommand.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                SQLconnectWithDatabase.Open();
                SQLreader = SQLcommand.ExecuteReader();

                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        // Sums every transaction for the customer in that currency. With no rows
                        // the balance is 0.
                        transactionAmount = System.Convert.ToDouble(SQLreader["Amount"].ToString()) + transactionAmount;
                    }
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A database error also yields 0, so it cannot be told apart from an empty
                // history.
                return 0;
            }

            finally
            {
                SQLconnectWithDatabase.Close();
            }
            // Amounts are added with their signs, so negative rows lower the balance.
            return transactionAmount;
        }

        //NEW POST NUMBER
        private string GetNewPostNumber()
        {
            long returnValue;
            // Agreement, service and fee lines share one numbering sequence, so the next number is
            // one past the highest latest number of the three.
            long agreementNumber = System.Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = System.Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = System.Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // Starts from the agreement number and keeps the largest of the three.
            returnValue = agreementNumber;
            if (serviceNumber > agreementNumber)
            {
                returnValue = serviceNumber;
            }

            // The fee number is compared with the running maximum rather than with
            // agreementNumber, so it is chosen only if it beats both of the others.
            if (feeNumber > returnValue)
            {
                returnValue = feeNumber;
            }

            // For example, latest numbers 12, 15 and 9 give "16".
            long newID = returnValue + 1;
            // The new number is returned as plain decimal text with no padding.
            return newID.ToString();
        }
    }
}
