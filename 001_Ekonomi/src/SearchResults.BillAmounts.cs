/*
 * Works out bill totals by summing agreement, service and fee lines, reminder fees, credit-bill
 * lines and payments for one bill into a 19-slot array of amounts. It also maintains the New and
 * Inactive flags on search order agreement results, sums a customer's transaction amounts in one
 * currency, and picks the next free post number. The database methods share one pattern: get a
 * connection from ConnectToDatabase(databaseConnection2), open it for a single command, close it
 * in finally, and pass any SqlException to SqlExceptionError before returning a neutral value.
 * GetBillAmountArray runs its queries in a fixed order because each later slot is built from
 * totals gathered earlier.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class SearchResults : Form
    {
        /// <summary>
        /// Returns one array of bill figures, and type is the slot the caller wants. Slots 1, 2 and
        /// 3 hold VAT, net and gross, and slot 8 the line count. Slots 10, 11 and 18 add reminder
        /// fees. Slots 4, 5, 6 and 9 subtract credits. Slots 7 and 12 to 17 also take in credited
        /// reminder fees and payments. The method returns as soon as the requested slot is filled,
        /// so slots from later stages stay zero. Any other type value runs every query.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection sqlConnection;
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            double lineAmount;
            double grossAmount;
            double creditLineAmount;
            double netTotal = 0;
            double totalIncludingVat = 0;
            double vatTotal = 0;
            double postCount = 0;
            double reminderNet = 0;
            double reminderIncludingVat = 0;
            double creditNet = 0;
            double creditVat = 0;
            double payments = 0;
            double totalWithReminders;
            double[] amounts = new double[19];
            for (short index = 0; index < amounts.Length; index++)
            {
                amounts[index] = 0;
            }
            // Returned on any SqlException, so the caller gets all zeros rather than a partly
            // summed bill.
            double[] emptyAmounts = new double[19];
            for (short index = 0; index < emptyAmounts.Length; index++)
            {
                emptyAmounts[index] = 0;
            }
            // A single connection object serves every query below. Each block opens it and closes
            // it in finally, and that close is what lets the next block call Open again. Opening
            // an already open SqlConnection throws.
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Reads the active agreement lines billed on this bill. The values are passed to
                // CalculateAgreementPrice to get each line's net amount.
                sqlCommand.CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID", this.Name);
                // A null billID is sent as an empty string, so the parameter always has a value
                // and the query still runs.
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        lineAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                        netTotal = netTotal + lineAmount;
                        // VatPercent is a percentage. For a net line of 200 at 25, the gross total
                        // grows by (25 + 100) / 100 * 200 = 250 and the VAT total by 25 * 200 /
                        // 100 = 50.
                        totalIncludingVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * lineAmount + totalIncludingVat;
                        vatTotal = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * lineAmount / 100 + vatTotal;
                        // postCount counts the billed lines across the agreement, service and fee
                        // queries. Credited lines later reduce it.
                        postCount = postCount + 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Service lines have no billing interval, so their net is price times amount less
                // a percentage discount, worked out inline.
                sqlCommand.CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        grossAmount = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
                        // Example: price 50, amount 4 and discount 10 give gross 200 and net (100
                        // - 10) / 100 * 200 = 180.
                        lineAmount = (100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100 * grossAmount;
                        netTotal = netTotal + lineAmount;
                        totalIncludingVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * lineAmount + totalIncludingVat;
                        vatTotal = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * lineAmount / 100 + vatTotal;
                        postCount = postCount + 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Fee lines on the bill itself: Price is taken as the net amount directly, with no
                // quantity or discount.
                sqlCommand.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        lineAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        netTotal = netTotal + lineAmount;
                        totalIncludingVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * lineAmount + totalIncludingVat;
                        vatTotal = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * lineAmount / 100 + vatTotal;
                        postCount = postCount + 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            // These four slots are final after the three base queries and are not changed by the
            // later stages.
            amounts[1] = vatTotal;
            amounts[2] = netTotal;
            amounts[3] = totalIncludingVat;
            amounts[8] = postCount;
            // Callers asking only for base totals stop here, so the reminder, credit and payment
            // queries are skipped.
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
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Fee lines tied to reminders for this bill count only when the reminder is
                // active, billed and not terminated. They are kept in separate totals, not in
                // netTotal or postCount.
                sqlCommand.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        lineAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        reminderNet = reminderNet + lineAmount;
                        reminderIncludingVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * lineAmount + reminderIncludingVat;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Example: net 1000 plus reminder fees of 60 gives slot 10 = 1060. Slot 11 adds the
            // reminder gross to the bill gross in the same way.
            amounts[10] = reminderNet + netTotal;
            amounts[11] = reminderIncludingVat + totalIncludingVat;
            amounts[18] = reminderIncludingVat;
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return amounts;
            }
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Credited agreement lines count only when their credit bill is active and not
                // terminated. Each line is priced again with CalculateAgreementPrice, so the
                // credit matches what the line was billed at.
                sqlCommand.CommandText = string.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        lineAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                        creditNet = creditNet + lineAmount;
                        creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * lineAmount / 100 + creditVat;
                        // Each credited line removes one from the line count that ends up in slot
                        // 9.
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Credited service lines get the same price, amount and discount formula as the
                // billed service lines above.
                sqlCommand.CommandText = string.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        grossAmount = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
                        creditLineAmount = (100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100 * grossAmount;
                        creditNet = creditNet + creditLineAmount;
                        creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * creditLineAmount / 100 + creditVat;
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Credited fee lines: Price is the net credit and VatPercent sets its VAT share.
                sqlCommand.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        creditLineAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        creditNet = creditNet + creditLineAmount;
                        creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * creditLineAmount / 100 + creditVat;
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Free-standing credit-bill lines store VAT as an amount in the Vat column, not as
                // a percentage. These lines do not change postCount.
                sqlCommand.CommandText = string.Format("SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        creditLineAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        creditNet = creditNet + creditLineAmount;
                        // Example: Price 100 with Vat 25 adds 100 to creditNet and 25 to
                        // creditVat, with no percentage applied.
                        creditVat = Convert.ToDouble(sqlDataReader["Vat"].ToString()) + creditVat;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            // These slots subtract only the credits gathered so far. Credited reminder fees are
            // added to creditNet and creditVat after this point, so they appear in slots 7 and 12
            // to 16 but not here.
            amounts[4] = vatTotal - creditVat;
            amounts[5] = netTotal - creditNet;
            // Slot 6 is the gross after credits. Example: gross 1250, credit net 100 and credit
            // VAT 25 give 1125.
            amounts[6] = totalIncludingVat - creditNet - creditVat;
            amounts[9] = postCount;
            // Callers asking for post-credit totals stop here, before credited reminder fees and
            // payments are read.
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
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Credited reminder fees: the fee must belong to an active, billed, non-terminated
                // reminder on this bill and be credited on an active, non-terminated credit bill.
                sqlCommand.CommandText = string.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        creditLineAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        creditNet = creditNet + creditLineAmount;
                        creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * creditLineAmount / 100 + creditVat;
                        postCount = postCount - 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Sums the active payments made against this bill.
                sqlCommand.CommandText = string.Format("SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID", this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        payments = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + payments;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                return emptyAmounts;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Gross total including reminder fees. Slots 7 and 13 start from it.
            totalWithReminders = reminderIncludingVat + totalIncludingVat;
            // Slot 7 is the amount still owed. Example: totalWithReminders 1310, payments 500,
            // creditNet 100 and creditVat 25 give 685.
            amounts[7] = totalWithReminders - payments - creditNet - creditVat;
            amounts[12] = reminderNet + netTotal - creditNet;
            amounts[13] = totalWithReminders - creditNet - creditVat;
            amounts[14] = creditNet;
            amounts[15] = creditVat;
            amounts[16] = creditVat + creditNet;
            amounts[17] = payments;
            return amounts;
        }

        /// <summary>
        /// Clears the New flag on active search order agreement results. One of two settings
        /// selects which results to clear. Without either setting it returns without touching the
        /// database.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            SqlCommand sqlCommand;
            SqlConnection sqlConnection;
            string condition;
            bool useDateCondition = false;
            DateTime dateLimit = DateTime.MinValue;
            // The automatic setting wins: results already marked Opened are cleared, and the
            // day-based setting is ignored.
            if (this.boolUnmarkNewAuto)
            {
                condition = " AND Opened = 'True'";
            }
            else
            {
                if (!this.boolUnmarkNewDays)
                {
                    return;
                }
                // Example: with intUnmarkNewDays = 7, results created more than seven days ago by
                // the local clock are cleared.
                DateTime now = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateLimit = now.AddDays(-(double)this.intUnmarkNewDays);
                condition = " AND DateCreated < @DateCreated";
                useDateCondition = true;
            }
            // The date parameter is added only in the day-based case, because only that condition
            // refers to @DateCreated.
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // The chosen condition is appended after the Active filter, so inactive results
                // are never changed.
                sqlCommand.CommandText = string.Format(string.Concat("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'", condition), this.Name);
                if (useDateCondition)
                {
                    sqlCommand.Parameters.AddWithValue("@DateCreated", dateLimit);
                }
                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                // Errors are reported but not returned, so the caller cannot tell whether the
                // update ran.
                this.SqlExceptionError(sqlException);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on active, finalised results whose search order agreement has Inactive
        /// set, once InactiveDays days have passed since each result was created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlCommand sqlCommand;
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                DateTime now = DateTime.Now;
                // Example: a result created on the 1st whose agreement has InactiveDays = 30 is
                // marked once the current time passes the 31st at the same hour.
                sqlCommand.CommandText = string.Format("UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now", this.Name);
                // The cutoff comes from this machine's clock, sent as a parameter, not from the
                // database server's clock.
                sqlCommand.Parameters.AddWithValue("@Now", now);
                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Adds up every CustomerTransaction amount for one customer in one currency. There is no
        /// Active filter here, so all rows for that customer and currency count.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlCommand sqlCommand;
            SqlDataReader sqlDataReader;
            SqlConnection sqlConnection;
            double balance = 0;
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand()
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };
                // Both values go in as parameters, and a null customerID or currency becomes an
                // empty string.
                sqlCommand.CommandText = string.Format("SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency", this.Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        balance = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                this.SqlExceptionError(sqlException);
                // Zero is returned both on error and when no rows match, so the caller sees the
                // same value in both cases.
                return 0;
            }
            finally
            {
                sqlConnection.Close();
            }
            return balance;
        }

        /// <summary>
        /// Agreement, service and fee lines share one numbering sequence. The next number is one
        /// above the highest latest Number found in the three tables.
        /// </summary>
        private string GetNewPostNumber()
        {
            long highestNumber;
            long feeNumber;
            long serviceNumber;
            // GetLatestValue returns something Convert.ToInt64 can turn into a long, and the
            // comparisons below need a numeric value.
            long agreementNumber = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            serviceNumber = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            feeNumber = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            highestNumber = agreementNumber;
            if (serviceNumber > agreementNumber)
            {
                highestNumber = serviceNumber;
            }
            if (feeNumber > highestNumber)
            {
                highestNumber = feeNumber;
            }
            // Example: latest numbers 120, 135 and 98 give a highest of 135 and a new number of
            // 136, returned as text.
            long newNumber = highestNumber + 1;
            return newNumber.ToString();
        }
    }
}
