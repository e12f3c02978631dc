/*
 * Computes bill totals and maintains search-order result flags for the agreement form, working
 * against SQL Server through connections obtained from ConnectToDatabase. GetBillAmountArray runs
 * a fixed sequence of queries on one reused connection, opening and closing it around each query.
 * It fills a 19-slot array with charges, VAT, credits and payments for one bill, and stops early
 * once the slot group picked by its type argument is filled. SearchResultUnmarkNew and
 * SearchResultMarkInactive each issue one UPDATE on SearchOrderAgreementResult,
 * GetCustomerTransactionBalance sums one customer's transactions in a currency, and
 * GetNewPostNumber picks the next number for agreement, service and fee posts. The four methods
 * that open connections catch SqlException, pass it to SqlExceptionError, and return zeros or
 * nothing instead of rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class CancelConfirmAgreement : Form
    {
        /// <summary>
        /// Builds the array in stages: charges from agreement, service and fee posts (slots 1, 2,
        /// 3, 8), then reminder fees (10, 11, 18), then credits (4, 5, 6, 9), then credited
        /// reminder fees and payments (7 and 12 to 17). type only decides after which stage the
        /// method returns, so slots of later stages stay 0. A type outside the listed groups, such
        /// as 7 or 0, runs every stage. Slot 0 is never written.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection sqlConnection2;
            // Row counter: +1 for each charge row and -1 for each credited agreement, service or
            // fee post. CreditBillPost rows leave it unchanged.
            double billTransactions = 0.0;
            double credit = 0.0;
            double sum;
            // Running total of charges excluding VAT.
            double mod = 0.0;
            // Running total of charges including VAT, used as the gross debt base despite its
            // name.
            double creditInterest = 0.0;
            // Reminder fees including VAT.
            double overdueFees = 0.0;
            double vat = 0.0;
            short returnCount = 0;
            double[] returnValue = new double[19];
            /*0 - Reserved
            1 - Credited Vat
            2 - Mod price notax
            3 - Mod price
            4 - Agreement vat
            5 - Agreement price notax
            6 - Agreement price
            7 - True debt
            8 - BillCount
            9 - Reserved
            10 - Reserved
            11 - Debt
            12 - Remaining debt (debt - credited)
            13 - Remining debt including vat (remaining debt + debtvat - vat - creditvat - paid)
            14 - totalCreditedNotax
            15 - totalCreditedVat
            16 - totalCredited (credited)
            17 - paid
            18 - DebtVat */
            while (returnCount < returnValue.Length)
            {
                returnValue[returnCount] = 0;
                returnCount++;
            }

            // Fallback result with all 19 slots zero. Any stage whose query raises a SqlException
            // returns it, so a failed read yields the same zeros as a bill with no posts.
            double[] tempArray = new double[19];
            SqlDataReader sqlDataReader;
            short tempCount = 0;
            if (0 < tempArray.Length)
            do
            {
                tempArray[tempCount] = 0;
                tempCount++;
            }
            while (tempCount < tempArray.Length);
            sqlConnection2 = new SqlConnection();
            // One connection serves every stage. Each stage opens it and its finally closes it,
            // because calling Open on a SqlConnection that is already open throws.
            sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand com = new SqlCommand();
                com.Connection = sqlConnection2;
                com.CommandType = CommandType.Text;
                string sqlstring = "";
                sqlstring = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The query has no {0} placeholder, so Format returns the text unchanged and only
                // @BillID varies between calls.
                com.CommandText = string.Format(sqlstring, Name);
                // A null billID is sent as an empty string rather than as DBNull.
                com.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = com.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        short billInterval;
                        // Only SqlException is caught, so a BillIntervallDays value that is not a
                        // number or does not fit a short escapes to the caller.
                        billInterval = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                        // The net amount of an agreement row comes from CalculateAgreementPrice,
                        // fed Price, Amount, Discount and both interval columns.
                        sum = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                        mod += sum;
                        // Gross and VAT are both derived from the net row amount. For example, net
                        // 180 at VatPercent 25 adds 225 here and 45 to vat.
                        creditInterest += ((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * sum;
                        vat += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * sum) / 100;
                        billTransactions++;
                    }
                }
            }
            catch(SqlException exc33)
            {
                SqlExceptionError(exc33);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            try
            {
                SqlCommand com2 = new SqlCommand();
                com2.Connection = sqlConnection2;
                com2.CommandType = CommandType.Text;
                string sqlstring2 = "";
                sqlstring2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                com2.CommandText = string.Format(sqlstring2, Name);
                com2.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = com2.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        sum = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
                        // Discount is a percentage taken off price times amount. Price 100, Amount
                        // 2, Discount 10 gives 200 × 0.9 = 180.
                        sum = ((100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100) * sum;
                        mod += sum;
                        creditInterest += ((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * sum;
                        vat += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * sum) / 100;
                        billTransactions++;
                    }
                }
            }
            catch (SqlException exc9)
            {
                SqlExceptionError(exc9);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection2;
                sqlCommand4.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                sqlCommand4.CommandText = string.Format(cmdText, Name);
                sqlCommand4.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand4.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // Fee rows have no amount or discount, so Price is the net amount. Price
                        // 50 at 25 % adds 50 to mod, 62.5 to the gross total and 12.5 to vat.
                        sum = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        mod += sum;
                        creditInterest += ((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * sum;
                        vat += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * sum) / 100;
                        billTransactions++;
                    }
                }
            }
            catch (SqlException exc28)
            {
                SqlExceptionError(exc28);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            returnValue[1] = vat;
            returnValue[2] = mod;
            returnValue[3] = creditInterest;
            returnValue[8] = billTransactions;
            // Types 1, 2, 3 and 8 need only the charge totals, so the method returns before the
            // reminder and credit queries.
            if (type == 1 || type == 2 || type == 3 || type == 8)
                return returnValue;
            double tempOverDueFees = 0.0;
            try
            {
                SqlCommand sqlCommand9 = new SqlCommand();
                sqlCommand9.Connection = sqlConnection2;
                sqlCommand9.CommandType = CommandType.Text;
                string cmdText2 = "";
                // Fees count as reminder fees only when their reminder is active, billed and not
                // terminated.
                cmdText2 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                sqlCommand9.CommandText = string.Format(cmdText2, Name);
                sqlCommand9.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand9.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        sum = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        // tempOverDueFees keeps reminder fees without VAT. overdueFees keeps them
                        // with VAT.
                        tempOverDueFees += sum;
                        overdueFees += ((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * sum;
                    }
                }
            }
            catch (SqlException exc35)
            {
                SqlExceptionError(exc35);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // Slot 10 is net charges plus net reminder fees, and slot 11 is the same total gross.
            // With charges of 230 net and 287.5 gross, plus one reminder fee of 60 at 25 %, slot
            // 10 is 290, slot 11 is 362.5 and slot 18 is 75.
            returnValue[10] = tempOverDueFees + mod;
            returnValue[11] = overdueFees + creditInterest;
            returnValue[18] = overdueFees;
            if (type == 10 || type == 11 || type == 18)
                return returnValue;
            double creditedAmountFromAgreement = 0.0;
            double creditedVat = 0.0;
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection2;
                sqlCommand2.CommandType = CommandType.Text;
                string str3 = "";
                // Credited agreement posts are counted only through an active, non-terminated
                // CreditBill. Each one is priced with the same CalculateAgreementPrice call as the
                // charge, so a full credit cancels its charge exactly.
                str3 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                sqlCommand2.CommandText = string.Format(str3, Name);
                sqlCommand2.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand2.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        sum = 0.0;
                        short timeInBillIntervals2;
                        timeInBillIntervals2 = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                        sum = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                        creditedAmountFromAgreement += sum;
                        creditedVat += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * sum) / 100;
                        // Each credited post cancels one counted charge row, so slot 9 ends up as
                        // the number of charge rows not credited.
                        billTransactions -= 1;
                    }
                }
            }
            catch (SqlException exc34)
            {
                SqlExceptionError(exc34);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            try
            {
                SqlCommand sqlCommand7 = new SqlCommand();
                sqlCommand7.Connection = sqlConnection2;
                sqlCommand7.CommandType = CommandType.Text;
                string str4 = "";
                str4 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                sqlCommand7.CommandText = string.Format(str4, Name);
                sqlCommand7.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand7.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        double num7 = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
                        sum = ((100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100) * num7;
                        creditedAmountFromAgreement += sum;
                        creditedVat += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * sum) / 100;
                        billTransactions -= 1;
                    }
                }
            }
            catch (SqlException exc19)
            {
                SqlExceptionError(exc19);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            try
            {
                SqlCommand sqlCommand8 = new SqlCommand();
                sqlCommand8.Connection = sqlConnection2;
                sqlCommand8.CommandType = CommandType.Text;
                string str5 = "";
                str5 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                sqlCommand8.CommandText = string.Format(str5, Name);
                sqlCommand8.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand8.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        sum = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        creditedAmountFromAgreement += sum;
                        creditedVat += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * sum) / 100;
                        billTransactions -= 1;
                    }
                }
            }
            catch (SqlException exc21)
            {
                SqlExceptionError(exc21);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            try
            {
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection2;
                sqlCommand3.CommandType = CommandType.Text;
                string str6 = "";
                // Free credit rows tied directly to the bill. Their Vat column is read as an
                // amount, not a percentage, and they do not change the row counter.
                str6 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                sqlCommand3.CommandText = string.Format(str6, Name);
                sqlCommand3.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand3.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        sum = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        creditedAmountFromAgreement += sum;
                        // Adds the stored VAT amount as is, unlike the other credit queries, which
                        // compute VAT from VatPercent.
                        creditedVat += Convert.ToDouble(sqlDataReader["Vat"].ToString());
                    }
                }
            }
            catch (SqlException exc6)
            {
                SqlExceptionError(exc6);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // Slots 4 to 6 are set before the credited reminder fees are read, so those fees
            // reduce slots 7 and 12 to 16 but never these. With gross 287.5, credited 180 and
            // credited VAT 45, slot 6 is 62.5.
            returnValue[4] = vat - creditedVat;
            returnValue[5] = mod - creditedAmountFromAgreement;
            returnValue[6] = creditInterest - creditedAmountFromAgreement - creditedVat;
            returnValue[9] = billTransactions;
            // Types 4, 5, 6 and 9 skip the credited reminder fees and payments.
            if (type == 4 || type == 5 || type == 6 || type == 9)
                return returnValue;
            double sumCredit = 0.0;
            try 
            {
                SqlCommand sqlCommand5 = new SqlCommand();
                sqlCommand5.Connection = sqlConnection2;
                sqlCommand5.CommandType = CommandType.Text;
                string str7 = "";
                // Credited fees that belong to reminders on this bill. As in the reminder fee
                // query, the reminder must be active, billed and not terminated.
                str7 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                sqlCommand5.CommandText = string.Format(str7, Name);
                sqlCommand5.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand5.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        sumCredit = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        creditedAmountFromAgreement += sumCredit;
                        creditedVat += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * sumCredit) / 100;
                        // Credited reminder fees also lower the row counter, but slot 9 has
                        // already been stored, so only the local value changes.
                        billTransactions -= 1;
                    }
                }
            }
            catch (SqlException exc37)
            {
                SqlExceptionError(exc37);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            try
            {
                SqlCommand sqlCommand6 = new SqlCommand();
                sqlCommand6.Connection = sqlConnection2;
                sqlCommand6.CommandType = CommandType.Text;
                string str8 = "";
                // Every active payment on the bill is summed into credit and later stored in slot
                // 17.
                str8 = "SELECT Amount FROM Payment " + " WHERE Active = 'True' AND BillID = @BillID";
                sqlCommand6.CommandText = string.Format(str8, Name);
                sqlCommand6.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection2.Open();
                sqlDataReader = sqlCommand6.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        credit = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + credit;
                    }
                }
            }
            catch (SqlException exc23)
            {
                SqlExceptionError(exc23);
                return tempArray;
            }
            finally
            {
                sqlConnection2.Close();
            }
            double sumDebt = overdueFees + creditInterest;
            // Slot 7 is the gross debt left after credits, credited VAT and payments. With a gross
            // debt of 362.5, credits of 180 + 45 and payments of 100, it is 37.5.
            returnValue[7] = sumDebt - credit - creditedAmountFromAgreement - creditedVat;
            // Slot 12 works without VAT and ignores payments: net charges plus net reminder fees
            // minus net credits.
            returnValue[12] = tempOverDueFees + mod - creditedAmountFromAgreement;
            // Slot 13 subtracts credits and their VAT, but not payments, from the gross debt.
            returnValue[13] = sumDebt - creditedAmountFromAgreement - creditedVat;
            returnValue[14] = creditedAmountFromAgreement;
            returnValue[15] = creditedVat;
            returnValue[16] = creditedVat + creditedAmountFromAgreement;
            returnValue[17] = credit;
            return returnValue;
        }

        /// <summary>
        /// Clears the New flag on active search results. The rule used depends on the
        /// boolUnmarkNewAuto, boolUnmarkNewDays and intUnmarkNewDays fields.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool boo_true = true;
            SqlConnection sqlConnection2 = new SqlConnection();
            sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string sqlstring = "";
                string boolParameter;
                // The auto mode takes precedence: when it is on, the day-based rule is never
                // applied, and only results marked Opened are cleared.
                if (boolUnmarkNewAuto == boo_true)
                {
                    boolParameter = " AND Opened = 'True'";
                }
                else
                {
                    if (boolUnmarkNewDays == boo_true)
                    {
                        DateTime date2 = DateTime.Now;
                        // The cutoff is now minus intUnmarkNewDays. With 30 days, results created
                        // more than 30 days ago lose their New flag.
                        DateTime date = date2.AddDays(-intUnmarkNewDays);
                        boolParameter = " AND DateCreated < @DateCreated";
                        sqlCommand.Parameters.AddWithValue("@DateCreated", date);
                    }
                    else
                    {
                        // With neither mode on, nothing is updated. The finally block still calls
                        // Close on the unopened connection, which does nothing on a closed
                        // SqlConnection.
                        return;
                    }
                }
                sqlstring = "UPDATE SearchOrderAgreementResult " + 
                    "SET New = 'False' " + 
                    "WHERE Active = 'True'" + boolParameter;
                sqlCommand.CommandText = string.Format(sqlstring, Name);
                sqlConnection2.Open();
                int result = sqlCommand.ExecuteNonQuery();
                return;
            }
            catch (SqlException exc8)
            {
                SqlExceptionError(exc8);
            }
            finally
            {
                sqlConnection2.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on finalised active results whose parent SearchOrderAgreement has Inactive
        /// set, once that agreement's InactiveDays have passed since the result was created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection sqlConnection2 = new SqlConnection();
            sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string sqlstring = "";
                DateTime currentDateTime = System.DateTime.Now;
                // DATEADD shifts the result's creation date by InactiveDays. A result created on
                // the 1st with InactiveDays 14 becomes inactive on the first run after the 15th at
                // that time of day.
                sqlstring = "UPDATE SearchOrderAgreementResult " +
                    "SET SearchOrderAgreementResult.Inactive = 'True' " +
                    " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                    "WHERE SearchOrderAgreementResult.Active = 'True' " +
                    "AND SearchOrderAgreementResult.Finalised = 'True' " +
                    "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                    "AND SearchOrderAgreement.Inactive = 'True' " +
                    "AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @CurrentDateTime";
                sqlCommand.CommandText = string.Format(sqlstring, Name);
                sqlCommand.Parameters.AddWithValue("@CurrentDateTime", currentDateTime);
                sqlConnection2.Open();
                int result = sqlCommand.ExecuteNonQuery();
                return;
            }
            catch (SqlException exc120)
            {
                SqlExceptionError(exc120);
            }
            finally
            {
                sqlConnection2.Close();
            }
        }

        /// <summary>
        /// Sums Amount over every CustomerTransaction row for the customer and currency. With no
        /// rows the result is 0.0, and a null argument is sent as an empty string.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlConnection sqlConnection2 = new SqlConnection();
            sqlConnection2 = ConnectToDatabase(databaseConnection2);
            double num2 = 0.0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempSqlselect = "";
                tempSqlselect = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                sqlCommand.CommandText = string.Format(tempSqlselect, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // Amounts are added with their sign, so negative transactions reduce the
                        // balance.
                        num2 = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num2;
                    }
                }
            }
            catch (SqlException exc1)
            {
                SqlExceptionError(exc1);
                // A failed query returns 0.0, the same value as a customer without transactions.
                return 0.0;
            }
            finally
            {
                sqlConnection2.Close();
            }
            return num2;
        }

        /// <summary>
        /// Gives the three post tables one shared numbering: it takes the latest Number that
        /// GetLatestValue reports for each table and returns one more than the largest.
        /// </summary>
        private string GetNewPostNumber()
        {
            string strNumber = GetLatestValue("AgreementPost", "Number", "AgreementPostID", false);
            string strResNumber = GetLatestValue("ServicePost", "Number", "ServicePostID", false);
            string strFeeNumber = GetLatestValue("FeePost", "Number", "FeePostID", false);
            // Convert.ToInt64 throws if a returned value is not a whole number, and that exception
            // is not caught here.
            long latestNumber = System.Convert.ToInt64(strNumber);
            long latestResNumber = System.Convert.ToInt64(strResNumber);
            long latestFeeNumber = System.Convert.ToInt64(strFeeNumber);
            long biggestNumber = latestNumber;
            if (latestResNumber > latestNumber)
            {
                biggestNumber = latestResNumber;
            }

            if (latestFeeNumber > biggestNumber)
            {
                biggestNumber = latestFeeNumber;
            }

            // Latest numbers of 120, 135 and 98 give a largest value of 135, so the method returns
            // "136".
            long newLatestNumber = biggestNumber + 1;
            return newLatestNumber.ToString();
        }
    }
    
}
