/*
 * Computes bill totals and keeps search-result flags, customer balances and post numbers up to
 * date in the database reached through databaseConnection2. GetBillAmountArray runs its queries in
 * stages: billed posts, reminder fees, credits, credited reminder fees and payments. Each stage
 * fills more slots of a 19-element array, and the method returns as soon as the slot for the
 * requested type is filled. Every method opens its connection for a single command and closes it
 * in a finally block, so no method relies on another's connection state. SQL errors are passed to
 * SqlExceptionError and give back a zero or all-zero result instead of throwing.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class AccountsImport : Form
    {
        // Methods
        private double[] GetBillAmountArray(string billID, short type)
        {
            // Slots are keyed by the type codes tested below. Only the stages up to the one that
            // covers type are run, so later slots stay 0 on an early return, and index 0 is never
            // written.
            double[] amounts = new double[19];
            // Returned when any query fails, so a failed query and an empty bill both come back as
            // all zeros. Because it is a separate array, partly summed totals never leave the
            // method.
            double[] emptyAmounts = new double[19];
            // Running totals shared by every row callback below. Later slots are built from sums
            // of earlier stages, so the stages must run in this order.
            double net = 0d;
            double gross = 0d;
            double vat = 0d;
            // postCount goes up once per billed post and down once per credited post. Slot 8 takes
            // the billed count and slot 9 the count after credits.
            double postCount = 0d;
            double remindNet = 0d;
            double remindGross = 0d;
            double credited = 0d;
            double creditedVat = 0d;
            double paid = 0d;
            // This one connection serves every readRows call; each call opens it and closes it in
            // finally, so it is closed again before the next query opens it.
            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);

            Func<SqlDataReader, string, double> field = (reader, name) => Convert.ToDouble(reader[name].ToString());

            // Runs one query filtered on billID, hands each row to readRow and reports success.
            // False means a SqlException was already reported and the caller should stop.
            Func<string, Action<SqlDataReader>, bool> readRows = delegate(string query, Action<SqlDataReader> readRow)
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    // The queries contain no format placeholders, so string.Format returns them
                    // unchanged.
                    command.CommandText = string.Format(query, this.Name);
                    // A null billID is bound as an empty string rather than DBNull.
                    command.Parameters.AddWithValue("@BillID", billID ?? "");
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        readRow(reader);
                    }
                    return true;
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            };

            // Invoiced posts
            if (!readRows("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID", reader =>
            {
                // Agreement posts get their net price from CalculateAgreementPrice, and VAT is
                // added on top. For example, a price of 100 at 25% adds 100 to net, 125 to gross
                // and 25 to vat.
                double price = CalculateAgreementPrice(field(reader, "Price"), field(reader, "Amount"), field(reader, "Discount"), field(reader, "BillIntervall"), field(reader, "BillIntervallDays"));
                net += price;
                gross += (field(reader, "VatPercent") + 100d) / 100d * price;
                vat += field(reader, "VatPercent") * price / 100d;
                postCount += 1d;
            }))
            {
                return emptyAmounts;
            }

            if (!readRows("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID", reader =>
            {
                // A service price is quantity times unit price, less a percentage discount: Price
                // 50, Amount 4 and Discount 10 give 200, then 180.
                double lineTotal = field(reader, "Price") * field(reader, "Amount");
                double price = (100d - field(reader, "Discount")) / 100d * lineTotal;
                net += price;
                gross += (field(reader, "VatPercent") + 100d) / 100d * price;
                vat += field(reader, "VatPercent") * price / 100d;
                postCount += 1d;
            }))
            {
                return emptyAmounts;
            }

            if (!readRows("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID", reader =>
            {
                // Fee posts carry a flat price, with no quantity or discount.
                double price = field(reader, "Price");
                net += price;
                gross += (field(reader, "VatPercent") + 100d) / 100d * price;
                vat += field(reader, "VatPercent") * price / 100d;
                postCount += 1d;
            }))
            {
                return emptyAmounts;
            }

            // Stage-one results: billed VAT, net, gross and post count, before reminders, credits
            // or payments.
            amounts[1] = vat;
            amounts[2] = net;
            amounts[3] = gross;
            amounts[8] = postCount;
            if (type == 1 || type == 2 || type == 3 || type == 8)
            {
                return amounts;
            }

            // Reminder fees
            if (!readRows("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID", reader =>
            {
                // Only fees on reminders that are active, billed and not terminated are counted.
                // Only net and gross are summed, so reminder VAT gets no slot of its own.
                double price = field(reader, "Price");
                remindNet += price;
                remindGross += (field(reader, "VatPercent") + 100d) / 100d * price;
            }))
            {
                return emptyAmounts;
            }

            // Slots 10 and 11 add reminder fees to the stage-one totals; slot 18 holds the
            // reminder gross alone.
            amounts[10] = remindNet + net;
            amounts[11] = remindGross + gross;
            amounts[18] = remindGross;
            if (type == 10 || type == 11 || type == 18)
            {
                return amounts;
            }

            // Credited posts
            if (!readRows("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID", reader =>
            {
                // A credited agreement post is priced the same way as when it was billed, but only
                // through active, non-terminated credit bills. Each one lowers postCount.
                double price = CalculateAgreementPrice(field(reader, "Price"), field(reader, "Amount"), field(reader, "Discount"), field(reader, "BillIntervall"), field(reader, "BillIntervallDays"));
                credited += price;
                creditedVat += field(reader, "VatPercent") * price / 100d;
                postCount -= 1d;
            }))
            {
                return emptyAmounts;
            }

            if (!readRows("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID", reader =>
            {
                double lineTotal = field(reader, "Price") * field(reader, "Amount");
                double price = (100d - field(reader, "Discount")) / 100d * lineTotal;
                credited += price;
                creditedVat += field(reader, "VatPercent") * price / 100d;
                postCount -= 1d;
            }))
            {
                return emptyAmounts;
            }

            if (!readRows("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID", reader =>
            {
                double price = field(reader, "Price");
                credited += price;
                creditedVat += field(reader, "VatPercent") * price / 100d;
                postCount -= 1d;
            }))
            {
                return emptyAmounts;
            }

            if (!readRows("SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID", reader =>
            {
                // Free-standing credit bill posts store their VAT as an amount, so it is added
                // directly instead of being derived from a percentage, and these posts leave
                // postCount unchanged.
                credited += field(reader, "Price");
                creditedVat += field(reader, "Vat");
            }))
            {
                return emptyAmounts;
            }

            // Slots 4 to 6 subtract the credits. With net 1000, gross 1250 and vat 250, and 200
            // credited plus 50 credited VAT, they hold 200 VAT, 800 net and 1000 gross.
            amounts[4] = vat - creditedVat;
            amounts[5] = net - credited;
            amounts[6] = gross - credited - creditedVat;
            amounts[9] = postCount;
            if (type == 4 || type == 5 || type == 6 || type == 9)
            {
                return amounts;
            }

            // Credited reminder fees
            if (!readRows("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID", reader =>
            {
                // Credited reminder fees are reached through the reminder back to the bill. They
                // are added to credited after slots 4 to 6 are set, so they appear only in slots 7
                // and 12 to 16.
                double price = field(reader, "Price");
                credited += price;
                creditedVat += field(reader, "VatPercent") * price / 100d;
                postCount -= 1d;
            }))
            {
                return emptyAmounts;
            }

            // Payments
            if (!readRows("SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID", reader =>
            {
                // Payments are summed as stored, with no VAT split.
                paid += field(reader, "Amount");
            }))
            {
                return emptyAmounts;
            }

            double totalGross = remindGross + gross;
            // Slot 7 is the amount still owed: billed gross plus reminder gross, less payments and
            // less credits with their VAT. For example, 1250 gross plus 50 in reminders, with 500
            // paid and 250 credited in total, leaves 550.
            amounts[7] = totalGross - paid - credited - creditedVat;
            amounts[12] = remindNet + net - credited;
            amounts[13] = totalGross - credited - creditedVat;
            amounts[14] = credited;
            amounts[15] = creditedVat;
            amounts[16] = creditedVat + credited;
            amounts[17] = paid;
            return amounts;
        }

        private void SearchResultUnmarkNew()
        {
            string condition;
            DateTime? dateLimit = null;
            // Auto mode takes precedence over days mode; with neither set, the method does
            // nothing.
            if (this.boolUnmarkNewAuto)
            {
                // Clears the New flag on every active result that has been opened.
                condition = " AND Opened = 'True'";
            }
            else if (this.boolUnmarkNewDays)
            {
                // The cutoff is counted back from the client's current time. With intUnmarkNewDays
                // at 7, results created more than seven days ago lose the New flag.
                dateLimit = DateTime.Now.AddDays(-(double)this.intUnmarkNewDays);
                condition = " AND DateCreated < @DateLimit";
            }
            else
            {
                return;
            }

            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + condition;
                command.CommandText = string.Format(query, this.Name);
                // The parameter is bound only in days mode, because only that condition refers to
                // it.
                if (dateLimit.HasValue)
                {
                    command.Parameters.AddWithValue("@DateLimit", dateLimit.Value);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                connection.Close();
            }
        }

        private void SearchResultMarkInactive()
        {
            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                // A finalised, active result is marked inactive when its agreement has Inactive
                // set and its DateCreated plus the agreement's InactiveDays falls before now. With
                // InactiveDays 30, a result created 31 days ago is marked and one created 29 days
                // ago is not.
                string query = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                command.CommandText = string.Format(query, this.Name);
                // Now comes from the client clock, not the server's.
                command.Parameters.AddWithValue("@Now", DateTime.Now);
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sums every CustomerTransaction amount for one customer in one currency. No rows gives 0,
        /// and a SQL error also gives 0 after it is reported. Null arguments are sent as empty
        /// strings.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double balance = 0d;
            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    balance += Convert.ToDouble(reader["Amount"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return 0d;
            }
            finally
            {
                connection.Close();
            }
            return balance;
        }

        /// <summary>
        /// The number is only computed, not reserved, so two calls with no insert between them
        /// return the same value.
        /// </summary>
        private string GetNewPostNumber()
        {
            long agreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // Agreement, service and fee posts share one number series, so the result is one above
            // the largest of the three latest values: 120, 87 and 130 give "131".
            long highest = agreementNumber;
            if (serviceNumber > agreementNumber)
            {
                highest = serviceNumber;
            }
            if (feeNumber > highest)
            {
                highest = feeNumber;
            }
            return (highest + 1L).ToString();
        }
    }
}
