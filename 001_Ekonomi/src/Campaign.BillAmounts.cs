/*
 * Works out the amounts of one bill, cleans up search results, sums a customer's transactions and
 * picks the next post number, all against the database reached through
 * ConnectToDatabase(databaseConnection2). GetBillAmountArray runs up to ten queries in a fixed
 * order: the bill's own posts, its reminder fees, credits on those posts, payments. It fills a
 * 19-slot array, so a caller asking for one slot can stop after only the queries that slot needs.
 * The two search-result methods each run one UPDATE on SearchOrderAgreementResult and report SQL
 * errors through SqlExceptionError instead of throwing. The balance and post-number helpers are
 * read-only: one sums matching rows, the other takes the largest number across three post tables
 * and adds one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using BarcodeLib;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using System.Net.Mail;
using System.Security.Principal;
using System.ServiceProcess;
using System.ComponentModel.Design;
using System.Diagnostics.Eventing;

namespace Ekonomi
{
    public partial class Campaign : Form
    {
        //Encapsulated or Custom Functions

        private double[] GetBillAmountArray(string billID, short type)
        {

            // Returns an array whose meaning is set by index, not a single value; type picks the
            // slot the caller wants and lets the method return once that slot and its group are
            // filled. Slots that are not yet computed when it returns stay 0, and slot 0 is never
            // written. A type that matches no early-exit group (for example 7 or 12 to 17) runs
            // every query. Only SqlException is caught, so a row whose value cannot be converted
            // to a number makes the conversion exception reach the caller.
            SqlConnection sqlConnection = new SqlConnection();
            // Index meanings as filled below: 1 VAT on posts, 2 net of posts, 3 gross of posts, 8
            // post count, 10 and 11 net and gross including reminder fees, 18 gross reminder fees,
            // 4 to 6 and 9 the same after credits, 7 what is left to pay, 12 to 17 totals of
            // credits and payments.
            double[] vatPost = new double[19];
            double price, sumPricePaymentBeforePeriod;
            // Stays all zero and is what every SqlException handler returns, so a failed query
            // gives the caller 0 in every slot rather than a partly filled result.
            double[] sumPriceAgreementTemp = new double[19];
            double creditedInvoicesVat = 0;
            double debtenterededInvoicesVat = 0;
            double vat;
            double debtenteredInvoicedAmount = 0;
            double creditedInvoicedAmount = 0;
            double sumPreVat = 0;
            double sumPrePriceFee = 0;
            double sumPriceAgreement = 0;
            double sumPriceAgreementBeforePeriod = 0;
            double preBalanceVat = 0;
            double numberOfPostsInBill = 0;
            // Both arrays are already zero after creation; these loops keep that state explicit
            // before any slot is written.
            for (short a = 0; a < vatPost.Length; a += 1)
            {
                vatPost[a] = 0;
            }
            for (short x = 0; x < sumPriceAgreementTemp.Length; x += 1)
            {
                sumPriceAgreementTemp[x] = 0;
            }
            // The same connection object serves every query below. Each finally block closes it,
            // so each following block has to call Open again before it executes.
            SqlConnection sqlConnect = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // First of three queries over the bill's own active posts: agreement, service and
                // fee posts all add to the same net, gross, VAT and count totals.
                sqlCommText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        short billIntervall = Convert.ToInt16(sqlDatar["BillIntervallDays"].ToString());
                        double sumPriceAgreementSave;
                        // The agreement post's net amount for the bill comes from
                        // CalculateAgreementPrice, which gets price, amount, discount and both
                        // interval fields. The VAT percent is applied to that result afterwards.
                        sumPriceAgreementSave = CalculateAgreementPrice(Convert.ToDouble(sqlDatar["Price"].ToString()), Convert.ToDouble(sqlDatar["Amount"].ToString()), Convert.ToDouble(sqlDatar["Discount"].ToString()), Convert.ToDouble(sqlDatar["BillIntervall"].ToString()), Convert.ToDouble(sqlDatar["BillIntervallDays"].ToString()));
                        debtenteredInvoicedAmount = debtenteredInvoicedAmount + sumPriceAgreementSave;
                        // Gross is net times (100 + VAT percent) / 100; with net 200 and VAT 25
                        // this adds 1.25 * 200 = 250.
                        debtenterededInvoicesVat = ((Convert.ToDouble(sqlDatar["VatPercent"].ToString()) + 100) / 100) * sumPriceAgreementSave + debtenterededInvoicesVat;
                        // The VAT amount alone is VAT percent * net / 100; for the same row, 25 *
                        // 200 / 100 = 50. Gross always equals net plus this amount.
                        preBalanceVat = Convert.ToDouble(sqlDatar["VatPercent"].ToString()) * sumPriceAgreementSave / 100 + preBalanceVat;
                        // One is added per post row across all three post queries, giving slot 8.
                        numberOfPostsInBill = numberOfPostsInBill + 1;
                    }
                }
            }
            catch (SqlException e)
            {
                // The error goes to SqlExceptionError and the method returns at once, so the later
                // queries are skipped.
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                // Runs both after a normal read and after the early return in the catch, so the
                // connection is never left open between queries.
                sqlConnect.Close();
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Service posts apply the discount after multiplying price by amount. The local
                // named vat below actually holds a net amount.
                sqlCommText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        price = Convert.ToDouble(sqlDatar["Price"].ToString()) * Convert.ToDouble(sqlDatar["Amount"].ToString());
                        // Example: price 100, amount 2, discount 10 gives 200, then (100 - 10) /
                        // 100 * 200 = 180 net, 225 gross at 25 percent VAT, with 45 VAT.
                        vat = (100 - Convert.ToDouble(sqlDatar["Discount"].ToString())) / 100 * price;
                        debtenteredInvoicedAmount = debtenteredInvoicedAmount + vat;
                        debtenterededInvoicesVat = ((Convert.ToDouble(sqlDatar["VatPercent"].ToString()) + 100) / 100) * vat + debtenterededInvoicesVat;
                        preBalanceVat = Convert.ToDouble(sqlDatar["VatPercent"].ToString()) * vat / 100 + preBalanceVat;
                        numberOfPostsInBill = numberOfPostsInBill + 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Fee posts have no amount or discount; the price is taken as the net value
                // directly.
                sqlCommText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        price = Convert.ToDouble(sqlDatar["Price"].ToString());
                        debtenteredInvoicedAmount = debtenteredInvoicedAmount + price;
                        debtenterededInvoicesVat = ((Convert.ToDouble(sqlDatar["VatPercent"].ToString()) + 100) / 100) * price + debtenterededInvoicesVat;
                        preBalanceVat = Convert.ToDouble(sqlDatar["VatPercent"].ToString()) * price / 100 + preBalanceVat;
                        numberOfPostsInBill = numberOfPostsInBill + 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            // These four slots depend only on the bill's own posts, so they can be returned before
            // any reminder or credit query runs.
            vatPost[1] = preBalanceVat;
            vatPost[2] = debtenteredInvoicedAmount;
            vatPost[3] = debtenterededInvoicesVat;
            vatPost[8] = numberOfPostsInBill;
            // Callers asking for slot 1, 2, 3 or 8 stop here, and every other slot is still 0.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return vatPost;
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Reminder fees are fee posts tied to a BillRemind of this bill. Only reminders
                // that are active, billed and not terminated count, and the fee itself must be
                // active.
                sqlCommText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        price = Convert.ToDouble(sqlDatar["Price"].ToString());
                        sumPreVat = sumPreVat + price;
                        // sumPreVat collects the net reminder fees and sumPrePriceFee the gross
                        // ones, using the same (100 + VAT) / 100 factor as the posts.
                        sumPrePriceFee = (((Convert.ToDouble(sqlDatar["VatPercent"].ToString()) + 100) / 100) * price) + sumPrePriceFee;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            // Slot 10 is the net of posts plus reminder fees and slot 11 the gross of both. Slot
            // 18 keeps the reminder fees' gross on its own.
            vatPost[10] = sumPreVat + debtenteredInvoicedAmount;
            vatPost[11] = sumPrePriceFee + debtenterededInvoicesVat;
            vatPost[18] = sumPrePriceFee;
            // Types 10, 11 and 18 return here without running any credit or payment query.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return vatPost;
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Credited agreement posts are found through CreditAgreementPost rows whose
                // CreditBill is active and not terminated. The credited value is the post's full
                // computed amount, not an amount stored on the credit.
                sqlCommText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        // The credit queries add into two totals: sumPriceAgreementBeforePeriod is
                        // the credited net and sumPriceAgreement is the credited VAT amount.
                        short billIntervall = Convert.ToInt16(sqlDatar["BillIntervallDays"].ToString());
                        price = CalculateAgreementPrice(Convert.ToDouble(sqlDatar["Price"].ToString()), Convert.ToDouble(sqlDatar["Amount"].ToString()), Convert.ToDouble(sqlDatar["Discount"].ToString()), Convert.ToDouble(sqlDatar["BillIntervall"].ToString()), Convert.ToDouble(sqlDatar["BillIntervallDays"].ToString()));
                        sumPricePaymentBeforePeriod = price;
                        sumPriceAgreementBeforePeriod = sumPriceAgreementBeforePeriod + price;
                        sumPriceAgreement = Convert.ToDouble(sqlDatar["VatPercent"].ToString()) * price / 100 + sumPriceAgreement;
                        // Each credited post lowers the post count, so a post counted once above
                        // and credited once here nets to zero.
                        numberOfPostsInBill = numberOfPostsInBill - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Credited service posts are valued the same way as in the service query above:
                // price times amount, less the discount percent.
                sqlCommText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        vat = Convert.ToDouble(sqlDatar["Price"].ToString()) * Convert.ToDouble(sqlDatar["Amount"].ToString());
                        sumPricePaymentBeforePeriod = (100 - Convert.ToDouble(sqlDatar["Discount"].ToString())) / 100 * vat;
                        sumPriceAgreementBeforePeriod = sumPriceAgreementBeforePeriod + sumPricePaymentBeforePeriod;
                        sumPriceAgreement = Convert.ToDouble(sqlDatar["VatPercent"].ToString()) * sumPricePaymentBeforePeriod / 100 + sumPriceAgreement;
                        numberOfPostsInBill = numberOfPostsInBill - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Credited fee posts use the fee price as net, as in the fee query above.
                sqlCommText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        price = Convert.ToDouble(sqlDatar["Price"].ToString());
                        sumPriceAgreementBeforePeriod = sumPriceAgreementBeforePeriod + price;
                        sumPriceAgreement = Convert.ToDouble(sqlDatar["VatPercent"].ToString()) * price / 100 + sumPriceAgreement;
                        numberOfPostsInBill = numberOfPostsInBill - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // CreditBillPost rows are stand-alone credit lines. Their Vat column is added as
                // an amount as it stands, not applied as a percent. These rows do not change the
                // post count.
                sqlCommText = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        price = Convert.ToDouble(sqlDatar["Price"].ToString());
                        sumPriceAgreementBeforePeriod = sumPriceAgreementBeforePeriod + price;
                        sumPriceAgreement = Convert.ToDouble(sqlDatar["Vat"].ToString()) + sumPriceAgreement;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            // Slots 4 to 6 mirror slots 1 to 3 after credits: VAT minus credited VAT, net minus
            // credited net, and gross minus credited net and credited VAT.
            vatPost[4] = preBalanceVat - sumPriceAgreement;
            vatPost[5] = debtenteredInvoicedAmount - sumPriceAgreementBeforePeriod;
            // Example: gross 250 with a full credit of net 200 and VAT 50 gives 250 - 200 - 50 =
            // 0.
            vatPost[6] = debtenterededInvoicesVat - sumPriceAgreementBeforePeriod - sumPriceAgreement;
            // Slot 9 is written here, so it reflects the credit queries above but not the
            // reminder-fee credits read next.
            vatPost[9] = numberOfPostsInBill;
            // Types 4, 5, 6 and 9 return here, before reminder-fee credits and payments are read.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return vatPost;
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Credits on reminder fees are linked through BillRemind to this bill. Like the
                // reminder-fee query above, only active, billed, not terminated reminders count.
                sqlCommText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        // Each credited reminder fee adds its price to the credited net and its
                        // percent-based VAT to the credited VAT, the same way as the other fee
                        // credits.
                        price = Convert.ToDouble(sqlDatar["Price"].ToString());
                        sumPriceAgreementBeforePeriod = sumPriceAgreementBeforePeriod + price;
                        sumPriceAgreement = Convert.ToDouble(sqlDatar["VatPercent"].ToString()) * price / 100 + sumPriceAgreement;
                        numberOfPostsInBill = numberOfPostsInBill - 1;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // Every active payment on the bill is summed. The total is kept in
                // creditedInvoicedAmount and later taken from the gross total.
                sqlCommText = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        creditedInvoicedAmount = Convert.ToDouble(sqlDatar["Amount"].ToString()) + creditedInvoicedAmount;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return sumPriceAgreementTemp;
            }
            finally
            {
                sqlConnect.Close();
            }
            // This is the same sum as slot 11: gross posts plus gross reminder fees.
            creditedInvoicesVat = sumPrePriceFee + debtenterededInvoicesVat;
            // Slot 7 is the amount left to pay: gross including reminder fees, less payments,
            // credited net and credited VAT. Example: gross 250 plus reminder fee 62.5, paid 100,
            // no credits gives 212.5.
            vatPost[7] = creditedInvoicesVat - creditedInvoicedAmount - sumPriceAgreementBeforePeriod - sumPriceAgreement;
            // Slot 12 is net including reminder fees minus credited net, and slot 13 is gross
            // including reminder fees minus all credits. Unlike slot 7, neither one subtracts
            // payments.
            vatPost[12] = sumPreVat + debtenteredInvoicedAmount - sumPriceAgreementBeforePeriod;
            vatPost[13] = creditedInvoicesVat - sumPriceAgreementBeforePeriod - sumPriceAgreement;
            // Slots 14 to 16 are the credited net, credited VAT and their sum, now including
            // reminder-fee credits; slot 17 is the payment total.
            vatPost[14] = sumPriceAgreementBeforePeriod;
            vatPost[15] = sumPriceAgreement;
            vatPost[16] = sumPriceAgreement + sumPriceAgreementBeforePeriod;
            vatPost[17] = creditedInvoicedAmount;
            // Reached only for types not handled by an earlier return, with all 19 slots filled
            // except slot 0.
            return vatPost;
        }

        /// <summary>
        /// This clears the New flag on active search results in one of two modes. Auto mode clears
        /// it on results that have been opened. Days mode clears it on results created before now
        /// minus intUnmarkNewDays. When neither flag is set, nothing is changed.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string boolCall;
            SqlCommand sqlComm = new SqlCommand();
            DateTime dateNewUnmark = DateTime.Now;
            // Auto mode is checked first and wins if both flags are set. The days flag is read
            // only when auto mode is off.
            if (boolUnmarkNewAuto == true)
            {
                boolCall = " AND Opened = 'True'";
            }
            else
            {
                // With neither flag set, the method returns before opening any connection.
                if (boolUnmarkNewDays != true)
                {
                    return;
                }
                DateTime dateNewUnmarkDate = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateNewUnmark = dateNewUnmarkDate.AddDays(-intUnmarkNewDays);
                boolCall = " AND DateCreated < @DateCreated";
            }
            SqlConnection sqlConnect = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                // With no filter added, no row would match a mode; each mode appends exactly one
                // extra condition after Active = 'True'.
                sqlCommText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + boolCall;
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                // The date parameter is added in both modes. In auto mode the text does not refer
                // to it and dateNewUnmark is simply now.
                sqlComm.Parameters.AddWithValue("@DateCreated", dateNewUnmark);
                sqlConnect.Open();
                // The number of updated rows is not checked; zero matches is a normal result. A
                // SQL error is reported and the method returns without rethrowing.
                int sqlDatar = sqlComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
            }
            finally
            {
                sqlConnect.Close();
            }
        }

        /// <summary>
        /// Marks finalised, active search results as inactive once the inactivity period of their
        /// search order has passed, if that order has its Inactive flag set.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection sqlConnect = new SqlConnection();
            SqlCommand sqlComm = new SqlCommand();
            sqlConnect = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                DateTime dateInactive = DateTime.Now;
                // DATEADD moves each result's creation time forward by the order's InactiveDays.
                // With InactiveDays 30, a result made 31 days ago lands one day before now and is
                // marked; one made 29 days ago is not yet.
                sqlCommText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateInactive";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@DateInactive", dateInactive);
                sqlConnect.Open();
                // Results already marked are matched again and set to the same value, so running
                // this repeatedly changes nothing more. Errors are reported, not rethrown.
                int sqlDatar = sqlComm.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
            }
            finally
            {
                sqlConnect.Close();
            }
        }

        /// <summary>
        /// Returns the sum of every CustomerTransaction amount for one customer in one currency,
        /// with no filter on an Active flag. A null ID or currency is sent as an empty string.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlConnection sqlConnect = new SqlConnection();
            SqlCommand sqlComm = new SqlCommand();
            sqlConnect = ConnectToDatabase(databaseConnection2);
            double customerTransactionBalance = 0;
            try
            {
                sqlComm = new SqlCommand();
                sqlComm.Connection = sqlConnect;
                sqlComm.CommandType = CommandType.Text;
                string sqlCommText = "";
                sqlCommText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                sqlComm.CommandText = string.Format(sqlCommText, this.Name);
                sqlComm.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlComm.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlConnect.Open();
                SqlDataReader sqlDatar = sqlComm.ExecuteReader();
                if (sqlDatar.HasRows)
                {
                    while (sqlDatar.Read())
                    {
                        // Amounts are added with their sign as stored, so negative rows lower the
                        // balance.
                        customerTransactionBalance = Convert.ToDouble(sqlDatar["Amount"].ToString()) + customerTransactionBalance;
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // A SQL error and a customer with no rows both give 0, so a caller cannot tell
                // them apart from the return value.
                return 0;
            }
            finally
            {
                sqlConnect.Close();
            }
            return customerTransactionBalance;
        }

        private string GetNewPostNumber()
        {
            // The three post tables share one number sequence: the new number must be higher than
            // the latest number in any of them.
            long postNumberAgreement = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long postNumberService = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long postNumberFee = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // The largest is picked by comparing agreement with service, then the winner with fee.
            // Example: 120, 135 and 98 give 135, and the new number is 136.
            long biggestPost = postNumberAgreement;
            if (postNumberService > postNumberAgreement)
            {
                biggestPost = postNumberService;
            }
            if (postNumberFee > biggestPost)
            {
                biggestPost = postNumberFee;
            }
            // The result is returned as a string; it is computed here and not stored, so two
            // callers in a row before a post is saved get the same number.
            long newPostNumber = biggestPost + 1;
            return newPostNumber.ToString();
        }
    }
}
