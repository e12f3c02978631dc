/*
 * Works out a bill's amounts from the SQL database and updates search results, for the transaction
 * form. GetBillAmountArray runs a fixed chain of parameterised queries over one connection. It
 * sums billed agreement, service and fee rows, then reminder fees, then credited rows and credit
 * bill rows, then credited reminder fees and payments. Each stage writes its totals into a 19-slot
 * array, and the method stops early once the slot chosen by its type argument is filled.
 * GetNewPostNumber picks the next number for the three post tables, GetCustomerTransactionBalance
 * sums a customer's transactions in one currency, and the two SearchResult methods each run one
 * UPDATE. Every method gets its connection from ConnectToDatabase(databaseConnection2) and hands
 * SQL errors to SqlExceptionError.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace Ekonomi
{
	public partial class LogTransaction : Form
	{
        #region Functions

        //Function to retrieve the next free post number, one above the highest existing one
        private string GetNewPostNumber()
        {
            // The agreement, service and fee post tables use one number sequence, so the new
            // number must be above the largest value in any of the three tables. Example: latest
            // values 120, 95 and 130 give 130 as the maximum and 131 as the result.
            long newPostNo;
            // Each value from GetLatestValue goes through Convert.ToInt64, so it must hold a whole
            // number.
            long intLatestAgreementPostNo = System.Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long intLatestServicePostNo = System.Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long intLatestFeePostNo = System.Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // Starts from the agreement value and replaces it only with a strictly higher one, so
            // equal values leave it unchanged.
            newPostNo = intLatestAgreementPostNo;
            if (intLatestServicePostNo > intLatestAgreementPostNo)
                newPostNo = intLatestServicePostNo;
            if (intLatestFeePostNo > newPostNo)
                newPostNo = intLatestFeePostNo;
            newPostNo = newPostNo + 1;
            return newPostNo.ToString();
        }

        /// <summary>
        /// Returns a 19-slot array of figures for billID. The type argument only decides how far
        /// the query chain runs, because the whole array is returned either way. Slot 0 is never
        /// written and stays 0. On any SqlException the error goes to SqlExceptionError and an
        /// all-zero array is returned instead of partial totals.
        /// </summary>
        private double [] GetBillAmountArray(string billID, short type)
        {
            // Every slot starts at 0, so slots that a stage before an early return does not reach
            // are 0 in the result.
            double[] billAmountArray = new double[19];
            for (short i = 0; i < billAmountArray.Length; ++i)
            {
                billAmountArray[i] = 0;
            }
            // earlierBillsArray is never filled, so it is the all-zero array that every catch
            // block below returns.
            double[] earlierBillsArray = new double[19];
            for (short i = 0; i < billAmountArray.Length; ++i)
            {
                earlierBillsArray[i] = 0;
            }

            // These running totals are shared by all stages. The billed sums grow in the first
            // three queries and the credit sums grow in the credit queries. totalPrices counts
            // billed rows up and linked credited rows down.
            double rowPrice, totalCreditSubTotal = 0, totalCreditOperatingVAT = 0, totalCustomerPayment = 0;
            double totalPriceExVAT = 0, totalPriceVAT = 0, totalPriceIncVAT = 0, totalPrices = 0;

            SqlConnection conn = new SqlConnection();
            // One connection object serves every query. Each block opens it and its finally closes
            // it. The close must happen before the next block's Open, because opening a
            // SqlConnection that is already open throws.
            conn = ConnectToDatabase(databaseConnection2);

            //Agreement post  ----------------------------------------------------------
            SqlDataReader readerAgreementPost;
            try
            {
                SqlCommand cmdAgreementPost = new SqlCommand();
                cmdAgreementPost.Connection = conn;
                cmdAgreementPost.CommandType = CommandType.Text;

                string strCmdAgreementPost = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // A null billID is sent as DBNull. The equality test then matches no rows, so
                // every total stays 0.
                cmdAgreementPost.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdAgreementPost.CommandText = String.Format(strCmdAgreementPost, this.Name);
                conn.Open();
                readerAgreementPost = cmdAgreementPost.ExecuteReader();
                if (readerAgreementPost.HasRows)
                {
                    while (readerAgreementPost.Read())
                    {
                        short days;
                        DateTime tempDate;
                        days = System.Convert.ToInt16(readerAgreementPost["BillIntervallDays"].ToString());
                        // The agreement row price comes from CalculateAgreementPrice, which
                        // receives price, amount, discount and both billing interval columns. The
                        // VAT lines below then treat it like the row price of the other post
                        // types.
                        rowPrice = CalculateAgreementPrice(System.Convert.ToDouble(readerAgreementPost["Price"].ToString()), System.Convert.ToDouble(readerAgreementPost["Amount"].ToString()), System.Convert.ToDouble(readerAgreementPost["Discount"].ToString()), System.Convert.ToDouble(readerAgreementPost["BillIntervall"].ToString()), System.Convert.ToDouble(readerAgreementPost["BillIntervallDays"].ToString()));
                        totalPriceExVAT = totalPriceExVAT + rowPrice;
                        // VatPercent is a percent. The inc-VAT total gains (VatPercent+100)/100 of
                        // the row price and the VAT total gains VatPercent/100 of it. Example: a
                        // row price of 400 at 25 adds 500 inc VAT and 100 VAT.
                        totalPriceIncVAT = (System.Convert.ToDouble(readerAgreementPost["VatPercent"].ToString()) + 100) / 100 * rowPrice + totalPriceIncVAT;
                        totalPriceVAT = System.Convert.ToDouble(readerAgreementPost["VatPercent"].ToString()) * rowPrice/100 + totalPriceVAT;
                        // totalPrices is a double but only ever moves by whole steps of one per
                        // row; it later feeds slots 8 and 9.
                        totalPrices = totalPrices + 1;
                    }
                }
            }
            catch (SqlException err)
            {
                // Returning from inside catch still runs the finally, so the connection is closed
                // before the zero array goes back.
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            //Service post  ----------------------------------------------------------
            SqlDataReader readerServicePost;
            try
            {
                SqlCommand cmdServicePost = new SqlCommand();
                cmdServicePost.Connection = conn;
                cmdServicePost.CommandType = CommandType.Text;
                // Service rows are priced here from their own columns rather than through
                // CalculateAgreementPrice.
                string strCmdServicePost = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                cmdServicePost.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdServicePost.CommandText = String.Format(strCmdServicePost, this.Name);
                conn.Open();
                readerServicePost = cmdServicePost.ExecuteReader();
                if (readerServicePost.HasRows)
                {
                    while (readerServicePost.Read())
                    {
                        double rowPriceExDiscount;
                        rowPriceExDiscount = System.Convert.ToDouble(readerServicePost["Price"].ToString()) * System.Convert.ToDouble(readerServicePost["Amount"].ToString());
                        // Discount is a percent off price times amount. Example: Price 200 and
                        // Amount 3 give 600, and Discount 10 gives 540. At VatPercent 25 this adds
                        // 675 inc VAT and 135 VAT.
                        rowPrice = (100 - System.Convert.ToDouble(readerServicePost["Discount"].ToString())) / 100 * rowPriceExDiscount;

                        totalPriceExVAT = totalPriceExVAT + rowPrice;
                        totalPriceIncVAT = (System.Convert.ToDouble(readerServicePost["VatPercent"].ToString()) + 100) / 100 * rowPrice + totalPriceIncVAT;
                        totalPriceVAT = System.Convert.ToDouble(readerServicePost["VatPercent"].ToString()) * rowPrice/100 + totalPriceVAT;
                        totalPrices = totalPrices + 1;
                    }
                }
                }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            //Fee post----------------------------------------------------------------
            SqlDataReader readerFeePost;
            try
            {
                SqlCommand cmdFeePost = new SqlCommand();
                cmdFeePost.Connection = conn;
                cmdFeePost.CommandType = CommandType.Text;
                // Fee rows carry no amount or discount, so the stored Price is the row price.
                string strCmdFeePost = @"SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                cmdFeePost.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdFeePost.CommandText = String.Format(strCmdFeePost, this.Name);
                conn.Open();
                readerFeePost = cmdFeePost.ExecuteReader();
                if (readerFeePost.HasRows)
                {
                    while (readerFeePost.Read())
                    {
                        // Example: Price 50 at VatPercent 25 adds 50 ex VAT, 62.5 inc VAT and 12.5
                        // VAT.
                        rowPrice = System.Convert.ToDouble(readerFeePost["Price"].ToString());

                        totalPriceExVAT = totalPriceExVAT + rowPrice;
                        totalPriceIncVAT = (System.Convert.ToDouble(readerFeePost["VatPercent"].ToString())+100) / 100 * rowPrice + totalPriceIncVAT;
                        totalPriceVAT = System.Convert.ToDouble(readerFeePost["VatPercent"].ToString()) * rowPrice/100 + totalPriceVAT;
                        totalPrices = totalPrices + 1;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            // The first stage fills slots 1, 2, 3 and 8. Every higher stage's slots are still 0 at
            // this point.
            billAmountArray[1] = totalPriceVAT;//Total VAT
            billAmountArray[2] = totalPriceExVAT;//Total price ex VAT
            billAmountArray[3] = totalPriceIncVAT;//Total price inc VAT
            billAmountArray[8] = totalPrices;//Total prices

            // Types 1, 2, 3 and 8 need nothing more, so the method returns before the remaining
            // queries run. Any other value, including numbers no slot uses, continues down the
            // chain.
            switch (type)
            {
                case 1://Total VAT
                case 2://Total price ex VAT
                case 3://Total price inc VAT
                case 8://Total prices
                    {//If bill amount then no further calculations are needed
                        return billAmountArray;
                    }
                default:
                    {
                        break;
                    }
            }

            //Fee post Remind  ----------------------------------------------------------
            SqlDataReader readerFeePostRemind;
            // Reminder fee sums are kept apart from the bill totals because only some slots
            // include them.
            double totalPriceReminds = 0, totalPriceRemindsIncVAT =0;
            double rowPriceRemindIncVAT;
            try
            {
                SqlCommand cmdFeePostRemind = new SqlCommand();
                cmdFeePostRemind.Connection = conn;
                cmdFeePostRemind.CommandType = CommandType.Text;
                // Reminder fees are fee posts linked through BillRemindID to a reminder of this
                // bill that is active, billed and not terminated. Fee posts without such a
                // reminder drop out of the join.
                string strCmdFeePostRemind = @"SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                cmdFeePostRemind.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdFeePostRemind.CommandText = String.Format(strCmdFeePostRemind, this.Name);
                conn.Open();
                readerFeePostRemind = cmdFeePostRemind.ExecuteReader();
                if (readerFeePostRemind.HasRows)
                {
                    while (readerFeePostRemind.Read())
                    {
                        // The value read here is the fee's stored Price before VAT.
                        // totalPriceReminds sums that, and the next line adds the VAT-inclusive
                        // amount.
                        rowPriceRemindIncVAT = System.Convert.ToDouble(readerFeePostRemind["Price"].ToString());
                        totalPriceReminds = totalPriceReminds + rowPriceRemindIncVAT;
                        totalPriceRemindsIncVAT = (System.Convert.ToDouble(readerFeePostRemind["VatPercent"].ToString()) + 100) / 100 * rowPriceRemindIncVAT + totalPriceRemindsIncVAT;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            // Example: bill totals of 540 ex VAT and 675 inc VAT plus one reminder fee of 50 at 25
            // give slot 10 = 590 and slot 11 = 737.5. Slot 18 gets 62.5, the reminder fees alone
            // including VAT.
            billAmountArray[10] = totalPriceReminds + totalPriceExVAT;//Remind customer amount ex, VAT
            billAmountArray[11] = totalPriceRemindsIncVAT + totalPriceIncVAT;//Remind customer amount inc, VAT
            billAmountArray[18] = totalPriceRemindsIncVAT;//Remind customer amount VAT

            // Types 10, 11 and 18 stop here, so the credit queries below run only for the other
            // types.
            switch (type)
            {
                case 10://Remind customer amount ex, vat
                case 11://Remind customer amount inc, vat
                case 18://Remind customer amount VAT
                    {//If bill remind amount then no further calculations are needed
                        return billAmountArray;
                    }
                default:
                    {
                        break;
                    }
            }

            //Agreement post  ----------------------------------------------------------
            SqlDataReader readerAgreementPost2;
            try
            {
                SqlCommand cmdAgreementPost2 = new SqlCommand();
                cmdAgreementPost2.Connection = conn;
                cmdAgreementPost2.CommandType = CommandType.Text;

                // Credited agreement posts: an agreement post on this bill yields one row for each
                // active link from an active, non-terminated credit bill. A post linked twice is
                // therefore counted twice in the credit totals.
                string strCmdAgreementPost2 = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                cmdAgreementPost2.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdAgreementPost2.CommandText = String.Format(strCmdAgreementPost2, this.Name);
                conn.Open();
                readerAgreementPost2 = cmdAgreementPost2.ExecuteReader();
                if (readerAgreementPost2.HasRows)
                {
                    while (readerAgreementPost2.Read())
                    {
                        short days;
                        DateTime tempDate;
                        days = System.Convert.ToInt16(readerAgreementPost2["BillIntervallDays"].ToString());
                        // Priced the same way as in the billed stage. A post billed once and
                        // credited once therefore adds equal amounts to both sides. Each row
                        // lowers the row count by one.
                        rowPrice = CalculateAgreementPrice(System.Convert.ToDouble(readerAgreementPost2["Price"].ToString()), System.Convert.ToDouble(readerAgreementPost2["Amount"].ToString()), System.Convert.ToDouble(readerAgreementPost2["Discount"].ToString()), System.Convert.ToDouble(readerAgreementPost2["BillIntervall"].ToString()), System.Convert.ToDouble(readerAgreementPost2["BillIntervallDays"].ToString()));
                        rowPriceRemindIncVAT = rowPrice;
                        totalCreditSubTotal = totalCreditSubTotal + rowPrice;
                        // Credit VAT uses the post's own VatPercent, so it matches the VAT added
                        // when the post was billed.
                        totalCreditOperatingVAT = System.Convert.ToDouble(readerAgreementPost2["VatPercent"].ToString()) * rowPrice / 100 + totalCreditOperatingVAT;
                        totalPrices = totalPrices - 1;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            //Service post  ----------------------------------------------------------
            SqlDataReader readerServicePost2;
            try
            {
                SqlCommand cmdServicePost2 = new SqlCommand();
                cmdServicePost2.Connection = conn;
                cmdServicePost2.CommandType = CommandType.Text;
                // Service posts follow the same link rules as agreement posts: one row per active
                // link from an active, non-terminated credit bill.
                string strCmdServicePost2 = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                cmdServicePost2.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdServicePost2.CommandText = String.Format(strCmdServicePost2, this.Name);
                conn.Open();
                readerServicePost2 = cmdServicePost2.ExecuteReader();
                if (readerServicePost2.HasRows)
                {
                    while (readerServicePost2.Read())
                    {
                        double rowPriceExDiscount;
                        rowPriceExDiscount = System.Convert.ToDouble(readerServicePost2["Price"].ToString()) * System.Convert.ToDouble(readerServicePost2["Amount"].ToString());
                        // Same discount rule as the billed service stage, so a credited service
                        // row offsets its billed price exactly.
                        rowPrice = (100 - System.Convert.ToDouble(readerServicePost2["Discount"].ToString())) / 100 * rowPriceExDiscount;
                        rowPriceRemindIncVAT = rowPrice;
                        totalCreditSubTotal = totalCreditSubTotal + rowPrice;
                        totalCreditOperatingVAT = System.Convert.ToDouble(readerServicePost2["VatPercent"].ToString()) * rowPrice / 100 + totalCreditOperatingVAT;
                        totalPrices = totalPrices - 1;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            //Fee post----------------------------------------------------------------
            SqlDataReader readerFeePost2;
            try
            {
                SqlCommand cmdFeePost2 = new SqlCommand();
                cmdFeePost2.Connection = conn;
                cmdFeePost2.CommandType = CommandType.Text;
                // Fee posts credited through CreditFeePost follow the same link rules and lower
                // the row count the same way.
                string strCmdFeePost2 = @"SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                cmdFeePost2.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdFeePost2.CommandText = String.Format(strCmdFeePost2, this.Name);
                conn.Open();
                readerFeePost2 = cmdFeePost2.ExecuteReader();
                if (readerFeePost2.HasRows)
                {
                    while (readerFeePost2.Read())
                    {
                        rowPrice = System.Convert.ToDouble(readerFeePost2["Price"].ToString());
                        rowPriceRemindIncVAT = rowPrice;
                        totalCreditSubTotal = totalCreditSubTotal + rowPrice;
                        totalCreditOperatingVAT = System.Convert.ToDouble(readerFeePost2["VatPercent"].ToString()) * rowPrice / 100 + totalCreditOperatingVAT;
                        totalPrices = totalPrices - 1;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            //Credit bill post --------------------------------------------------------
            SqlDataReader readerCreditBillPost;
            try
            {
                SqlCommand cmdCreditBillPost = new SqlCommand();
                cmdCreditBillPost.Connection = conn;
                cmdCreditBillPost.CommandType = CommandType.Text;
                // Credit bill posts are tied to the bill directly by BillID and do not change
                // totalPrices.
                string strCmdCreditBillPost = @"SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                cmdCreditBillPost.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdCreditBillPost.CommandText = String.Format(strCmdCreditBillPost, this.Name);
                conn.Open();
                readerCreditBillPost = cmdCreditBillPost.ExecuteReader();
                if (readerCreditBillPost.HasRows)
                {
                    while (readerCreditBillPost.Read())
                    {
                        rowPrice = System.Convert.ToDouble(readerCreditBillPost["Price"].ToString());
                        rowPriceRemindIncVAT = rowPrice;
                        totalCreditSubTotal = totalCreditSubTotal + rowPrice;
                        // The Vat column is taken as an amount and added as it is, unlike the
                        // percent columns in the other queries. Example: Price 100 with Vat 25
                        // adds 100 to the credit subtotal and 25 to credit VAT.
                        totalCreditOperatingVAT = System.Convert.ToDouble(readerCreditBillPost["Vat"].ToString()) + totalCreditOperatingVAT;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            // Slots 4, 5 and 6 are the balances left after credits: VAT, ex VAT and inc VAT.
            // Example: billed 540 ex, 135 VAT and 675 inc with that same service row credited
            // gives 0 in all three. Reminder fees play no part in these slots.
            billAmountArray[4] = totalPriceVAT - totalCreditOperatingVAT;//VAT customer balance
            billAmountArray[5] = totalPriceExVAT - totalCreditSubTotal;//Total customer balance
            billAmountArray[6] = totalPriceIncVAT - totalCreditSubTotal - totalCreditOperatingVAT;//Sillnad - totalNetto - totalMoms;
            // Slot 9 holds the row count after the linked credit stages. Example: three billed
            // rows with one credited gives 2.
            billAmountArray[9] = totalPrices;

            // Types 4, 5, 6 and 9 return here. Only the remaining types need credited reminder
            // fees and payments.
            switch (type)
            {
                case 4://VAT customer balance
                case 5://Total customer balance
                case 6://Sillnad
                case 9://Total prices
                    {//If credit bill then no further calculations are needed
                        return billAmountArray;
                    }
                default:
                    {
                        break;
                    }
            }

            //Fee post from bill -------------------------------------------------------
            SqlDataReader readerFeePostCredit;
            try
            {
                SqlCommand cmdFeePostCredit = new SqlCommand();
                cmdFeePostCredit.Connection = conn;
                cmdFeePostCredit.CommandType = CommandType.Text;
                // Credited reminder fees: fee posts reached through an active, billed,
                // non-terminated reminder of this bill and linked to an active, non-terminated
                // credit bill. They add to the credit totals read by slots 7 and 12 to 16.
                string strCmdFeePostCredit = @"SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                cmdFeePostCredit.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdFeePostCredit.CommandText = String.Format(strCmdFeePostCredit, this.Name);
                conn.Open();
                readerFeePostCredit = cmdFeePostCredit.ExecuteReader();
                if (readerFeePostCredit.HasRows)
                {
                    while (readerFeePostCredit.Read())
                    {
                        rowPrice = System.Convert.ToDouble(readerFeePostCredit["Price"].ToString());
                        totalCreditSubTotal = totalCreditSubTotal + rowPrice;
                        totalCreditOperatingVAT = System.Convert.ToDouble(readerFeePostCredit["VatPercent"].ToString()) * rowPrice / 100 + totalCreditOperatingVAT;
                        totalPrices = totalPrices - 1;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            //Customer payment  --------------------------------------------------------
            SqlDataReader readerCustomerPayment;
            try
            {
                SqlCommand cmdCustomePayment = new SqlCommand();
                cmdCustomePayment.Connection = conn;
                cmdCustomePayment.CommandType = CommandType.Text;
                // Payments have no VAT split. Every active payment row on the bill is added up.
                string strCmdCustomerPayment = @"SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                cmdCustomePayment.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
                cmdCustomePayment.CommandText = String.Format(strCmdCustomerPayment, this.Name);
                conn.Open();
                readerCustomerPayment = cmdCustomePayment.ExecuteReader();
                if (readerCustomerPayment.HasRows)
                {
                    while (readerCustomerPayment.Read())
                    {
                        totalCustomerPayment = System.Convert.ToDouble(readerCustomerPayment["Amount"].ToString()) + totalCustomerPayment;
                    }
                }
            }
            catch (SqlException err)
            {
                SqlExceptionError(err);
                return earlierBillsArray;
            }
            finally
            {
                conn.Close();
            }

            // The full amount billed including VAT: the bill itself plus its reminder fees.
            double totalRemindCreditIncVAT = totalPriceIncVAT + totalPriceRemindsIncVAT;
            // Slot 7 is what remains after credits and payments. Example: 675 billed inc VAT, 62.5
            // in reminder fees inc VAT, no credits and a payment of 700 leave 37.5.
            billAmountArray[7] = totalRemindCreditIncVAT - totalCustomerPayment - totalCreditSubTotal - totalCreditOperatingVAT;//Sillnad - totalBilat - totalCredit - totalCreditVAT
            // Slot 12 takes the billed amount including VAT plus reminder fees before VAT and
            // subtracts only the credit subtotal, so credit VAT is not deducted.
            billAmountArray[12] = totalPriceIncVAT + totalPriceReminds - totalCreditSubTotal;//Sillnad - totalBilat - totalCredit
            // Slot 13 is the same as slot 7 except that payments are not subtracted.
            billAmountArray[13] = totalRemindCreditIncVAT - totalCreditSubTotal - totalCreditOperatingVAT;//Sillnad - totalBilat - totalCreditVAT
            // Slots 14 to 17 expose the credit subtotal, the credit VAT, their sum and the
            // payments total.
            billAmountArray[14] = totalCreditSubTotal;
            billAmountArray[15] = totalCreditOperatingVAT;
            billAmountArray[16] = totalCreditOperatingVAT + totalCreditSubTotal;
            billAmountArray[17] = totalCustomerPayment;
            return billAmountArray;
        }

        /// <summary>
        /// Clears the New flag on active search results. With the auto option only opened results
        /// are cleared. With the days option results created before now minus intUnmarkNewDays are
        /// cleared. With neither set nothing runs.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            // autoChecked is the constant true that both option flags are compared against.
            bool autoChecked = true;
            SqlConnection conn = new SqlConnection();
            System.Data.SqlClient.SqlCommand myCommand;
            System.Data.SqlClient.SqlConnection myConnection;
            string strMySql;
            int updateRows;
            string strWhere;
            DateTime tempDate = DateTime.MinValue;
            // The auto option is tested first. When both options are set, only opened results are
            // cleared and the day cutoff is ignored.
            if (this.boolUnmarkNewAuto == autoChecked)
            {
                strWhere = " AND Opened = 'True'";
            }
            else if (this.boolUnmarkNewDays == autoChecked)
            {
                DateTime dt = System.DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                tempDate = dt.AddDays(-intUnmarkNewDays);
                strWhere = " AND DateCreated < @DateCreated";
            }
            else
                return;

            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                strMySql = "";
                strMySql = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + strWhere;
                // The parameter is added only on the days path. The auto WHERE text has no
                // @DateCreated, and the path with neither option has already returned.
                if (this.boolUnmarkNewAuto != autoChecked)
                    myCommand.Parameters.AddWithValue("@DateCreated", tempDate);
                myCommand.CommandText = String.Format(strMySql, this.Name);
                myConnection.Open();
                updateRows = myCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException myError)
            {
                // A failed update is reported and the method returns. The finally still closes the
                // connection.
                SqlExceptionError(myError);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Runs a single UPDATE that joins each search result to its search agreement. Nothing is
        /// returned, so callers get no count of changed rows.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            #region Update deactivated agreements

            //Finalised results of inactive search agreements whose inactive days have passed are set as Inactive
            System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand myCommand;
            string strMySql;
            int updateRows;
            DateTime timeNow;
            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                strMySql = "";
                DateTime dt = System.DateTime.Now;
                timeNow = dt;
                // The time test runs in SQL: DATEADD adds the agreement's InactiveDays to the
                // result's DateCreated and compares the sum with @TimeNow. Example: with
                // InactiveDays 30, a result created 40 days ago matches and one created 20 days
                // ago does not. Results already marked Inactive match again and are simply set to
                // 'True' once more.
                strMySql = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @TimeNow";
                // The current time comes from the client clock, not the database server, so the
                // cutoff follows the machine running the form.
                myCommand.Parameters.AddWithValue("@TimeNow", timeNow);
                myCommand.CommandText = String.Format(strMySql, this.Name);
                myConnection.Open();
                updateRows = myCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException myError)
            {
                // After the error is reported the method just ends. Its void return gives no sign
                // of the failure.
                SqlExceptionError(myError);
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
        }

        /// <summary>
        /// Sums the Amount of every CustomerTransaction row for this customer in this currency,
        /// with no Active filter. Example: amounts 100, -40 and 15.5 give 75.5. Rows in other
        /// currencies are left out, not converted.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlDataReader myReader;
            SqlCommand myCommand;
            System.Data.SqlClient.SqlConnection myConnection;
            string strMySql;

            double balance = 0;

            myConnection = new System.Data.SqlClient.SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                strMySql = "";
                strMySql = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                // A null customerID or currency is sent as DBNull. The equality test then matches
                // no rows, so the balance is 0.
                myCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                myCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                myCommand.CommandText = String.Format(strMySql, this.Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        balance = System.Convert.ToDouble(myReader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException myError)
            {
                SqlExceptionError(myError);
                // An SQL error returns 0, the same value as a customer with no transactions, so
                // callers cannot tell the two cases apart from the result.
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            return balance;
        }

        #endregion
    }
}
