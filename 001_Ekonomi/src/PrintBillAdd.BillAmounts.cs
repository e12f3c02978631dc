/*
 * Computes bill totals for the PrintBillAdd form and keeps saved search results and post numbers
 * up to date. GetBillAmountArray runs a series of queries in a fixed order: the bill's posts, then
 * reminder fees, then credits, then payments. Each stage fills more slots of a 19-slot array, and
 * the requested type decides after which stage it returns. The other methods clear or flag saved
 * search results, total a customer's transactions in one currency, and pick the next post number
 * shared by three post tables. Each database method gets its connection from
 * ConnectToDatabase(databaseConnection2), opens and closes it around every query, and passes
 * SqlException to SqlExceptionError.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Web.UI.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class PrintBillAdd : Form
    {

        /// <summary>
        /// Sums the bill's amounts into one array. Slot 0 is never written. Slots 1-3 hold VAT, the
        /// net sum and the sum with VAT for active agreement, service and fee posts, and slot 8
        /// holds their count. Slots 10, 11 and 18 add the reminder fees. Slots 4-6 and 9 subtract
        /// credits. Slots 7 and 12-17 add credited reminder fees and payments. When the type makes
        /// the method return early, the slots of later stages stay 0. On any SqlException it
        /// returns an all-zero array.
        /// </summary>
        private double[] GetBillAmountArray(string billID, Int16 type)
        {
            SqlConnection myAcConnection2 = new SqlConnection();
            myAcConnection2 = ConnectToDatabase(databaseConnection2);
            double amountPro = 0, amountEx = 0;
            double creditAmount = 0, creditVatAmount = 0;
            double[] amount = new double[19];
            // Returned as is from every catch block, so a failed query yields zeros in all 19
            // slots rather than partial sums.
            double[] errorAmount = new double[19];
            for (Int16 i = 0; i < amount.Length; i++)
            {
                amount[i] = 0;
            }
            for (Int16 i = 0; i < errorAmount.Length; i++)
            {
                errorAmount[i] = 0;
            }
            double vatAmount = 0;
            // Counts posts as a double. Each bill post adds one and each credited post takes one
            // away, so slot 9 is the count still standing after credits.
            double posts = 0;
            double addPostAmount = 0;
            double addPostAmountEx = 0;
            double paymentAmount = 0;
            SqlDataReader readerAgreementPost, readerServicePost, readerFeePost, readerBillRemindFeePost;
            SqlDataReader readerCreditAgreementPost, readerCreditServicePost, readerCreditFeePost, readerCreditPost, readerCreditBillRemindFeePost;
            SqlDataReader readerPayment;
            SqlCommand myAcCommandAgreement = new SqlCommand();
            SqlCommand myAcCommandService = new SqlCommand();
            SqlCommand myAcCommandFee = new SqlCommand();
            SqlCommand myAcCommandCreditAgreement = new SqlCommand();
            SqlCommand myAcCommandCreditService = new SqlCommand();
            SqlCommand myAcCommandCreditFee = new SqlCommand();
            SqlCommand myAcCommandCredit = new SqlCommand();
            SqlCommand myAcCommandBillRemindFee = new SqlCommand();
            SqlCommand myAcCommandCreditBillRemindFee = new SqlCommand();
            SqlCommand myAcCommandPayment = new SqlCommand();
            // Reused by every row loop below as the net amount of the current row before VAT.
            double postAmount;

            //Gets AgreementPost
            try
            {
                // Each stage builds a fresh command on the shared connection, so parameters from
                // one query never carry into the next.
                myAcCommandAgreement = new SqlCommand();
                myAcCommandAgreement.Connection = myAcConnection2;
                myAcCommandAgreement.CommandType = CommandType.Text;
                string strCommandAgreement = "";
                strCommandAgreement = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent " +
                "FROM AgreementPost " +
                "WHERE AgreementPost.Active = 'True' " +
                "AND AgreementPost.BillID = @BillID";

                // The query text has no format placeholders, so string.Format with Name returns it
                // unchanged. The same holds for every later query in this file.
                myAcCommandAgreement.CommandText = string.Format(strCommandAgreement, Name);
                // A null billID is sent as an empty string, so the parameter always carries a
                // value.
                myAcCommandAgreement.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                // The connection is opened for this query only and closed in finally, so the next
                // stage can open it again. Closing it also ends the open reader.
                myAcConnection2.Open();
                readerAgreementPost = myAcCommandAgreement.ExecuteReader();
                if (readerAgreementPost.HasRows == true)
                {
                    while (readerAgreementPost.Read())
                    {
                        Int16 intervall;
                        intervall = Convert.ToInt16(readerAgreementPost["BillIntervallDays"].ToString());
                        // The net amount of an agreement post comes from CalculateAgreementPrice,
                        // which gets price, amount, discount, bill interval and interval days. Its
                        // result then feeds the same three sums as the service and fee posts.
                        postAmount = CalculateAgreementPrice(
                            Convert.ToDouble(readerAgreementPost["Price"].ToString()),
                            Convert.ToDouble(readerAgreementPost["Amount"].ToString()),
                            Convert.ToDouble(readerAgreementPost["Discount"].ToString()),
                            Convert.ToDouble(readerAgreementPost["BillIntervall"].ToString()),
                            Convert.ToDouble(readerAgreementPost["BillIntervallDays"].ToString()));
                        amountPro += postAmount;
                        // Adds the post with its VAT to amountEx and the VAT alone to vatAmount.
                        // For example, with VatPercent 25 and postAmount 200, amountEx grows by
                        // 1.25 * 200 = 250 and vatAmount by 25 * 200 / 100 = 50.
                        amountEx = ((Convert.ToDouble(readerAgreementPost["VatPercent"].ToString()) + 100) / 100) * postAmount + amountEx;
                        vatAmount = (Convert.ToDouble(readerAgreementPost["VatPercent"].ToString()) * postAmount) / 100 + vatAmount;
                        posts++;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }


            //Gets ServicePost
            try
            {
                myAcCommandService = new SqlCommand();
                myAcCommandService.Connection = myAcConnection2;
                myAcCommandService.CommandType = CommandType.Text;
                string strCommandService = "";
                strCommandService = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                "FROM ServicePost " +
                "WHERE ServicePost.Active = 'True' " +
                "AND ServicePost.BillID = @BillID";

                myAcCommandService.CommandText = string.Format(strCommandService, Name);
                myAcCommandService.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerServicePost = myAcCommandService.ExecuteReader();
                if (readerServicePost.HasRows == true)
                {
                    while (readerServicePost.Read())
                    {
                        // A service row is price times quantity, reduced by a discount in percent.
                        // For example, Price 100, Amount 3 and Discount 10 give value 300 and
                        // postAmount 0.9 * 300 = 270.
                        double value = Convert.ToDouble(readerServicePost["Price"].ToString()) * Convert.ToDouble(readerServicePost["Amount"].ToString());
                        postAmount = ((100 - Convert.ToDouble(readerServicePost["Discount"].ToString())) / 100) * value;
                        amountPro += postAmount;
                        amountEx = ((Convert.ToDouble(readerServicePost["VatPercent"].ToString()) + 100) / 100) * postAmount + amountEx;
                        vatAmount = (Convert.ToDouble(readerServicePost["VatPercent"].ToString()) * postAmount) / 100 + vatAmount;
                        posts++;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }

            //Gets FeePost
            try
            {
                myAcCommandFee = new SqlCommand();
                myAcCommandFee.Connection = myAcConnection2;
                myAcCommandFee.CommandType = CommandType.Text;
                string strCommandFee = "";
                strCommandFee = "SELECT FeePost.Price,FeePost.VatPercent " +
                "FROM FeePost " +
                "WHERE FeePost.Active = 'True' " +
                "AND FeePost.BillID = @BillID";

                myAcCommandFee.CommandText = string.Format(strCommandFee, Name);
                myAcCommandFee.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerFeePost = myAcCommandFee.ExecuteReader();
                if (readerFeePost.HasRows == true)
                {
                    while (readerFeePost.Read())
                    {
                        // A fee row counts at its price alone, with no quantity or discount.
                        postAmount = Convert.ToDouble(readerFeePost["Price"].ToString());
                        amountPro += postAmount;
                        amountEx = ((Convert.ToDouble(readerFeePost["VatPercent"].ToString()) + 100) / 100) * postAmount + amountEx;
                        vatAmount = (Convert.ToDouble(readerFeePost["VatPercent"].ToString()) * postAmount) / 100 + vatAmount;
                        posts++;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }

            // Stores the first-stage results: 1 is VAT, 2 is the net post sum, 3 is the sum with
            // VAT, 8 is the post count.
            amount[1] = vatAmount;
            amount[2] = amountPro;
            amount[3] = amountEx;
            amount[8] = posts;

            // These types need only the bill's own posts, so the method returns before any
            // reminder, credit or payment query runs. Slots 4-7 and 9-18 stay 0.
            if (type == (Int16)ListStrings.BillIDAmountDue || type == (Int16)ListStrings.BillIDAmount || type == (Int16)ListStrings.BillIDAmountEx
                || type == (Int16)ListStrings.BillIDAmountPosts)
            {
                return amount;
            }

            //Gets FeePost from BillRemindFeePost
            try
            {
                myAcCommandBillRemindFee = new SqlCommand();
                myAcCommandBillRemindFee.Connection = myAcConnection2;
                myAcCommandBillRemindFee.CommandType = CommandType.Text;
                string strCommandBillRemindFee = "";
                // Reminder fees belong to the bill through BillRemind, whose Active and Billed
                // flags must be True and Terminated False. They are kept apart from the post sums
                // and do not change the post count.
                strCommandBillRemindFee = "SELECT FeePost.Price,FeePost.VatPercent " +
                "FROM FeePost, BillRemind " +
                "WHERE FeePost.Active = 'True' " +
                "AND FeePost.BillRemindID = BillRemind.BillRemindID " +
                "AND BillRemind.Active = 'True' " +
                "AND BillRemind.Billed = 'True' " +
                "AND BillRemind.Terminated = 'False' " +
                "AND BillRemind.BillID = @BillID";

                myAcCommandBillRemindFee.CommandText = string.Format(strCommandBillRemindFee, Name);
                myAcCommandBillRemindFee.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerBillRemindFeePost = myAcCommandBillRemindFee.ExecuteReader();
                if (readerBillRemindFeePost.HasRows == true)
                {
                    while (readerBillRemindFeePost.Read())
                    {
                        postAmount = Convert.ToDouble(readerBillRemindFeePost["Price"].ToString());
                        addPostAmount += postAmount;
                        // For reminder fees only the net sum and the sum with VAT are built. No
                        // separate VAT total is kept for them.
                        addPostAmountEx = ((Convert.ToDouble(readerBillRemindFeePost["VatPercent"].ToString()) + 100) / 100) * postAmount + addPostAmountEx;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }

            // Slot 10 is the net total including reminder fees, slot 11 the same with VAT, and
            // slot 18 the reminder fees with VAT alone. For example, 250 in slot 3 plus 50 of
            // reminder fees with VAT gives 300 in slot 11.
            amount[10] = addPostAmount + amountPro;
            amount[11] = addPostAmountEx + amountEx;
            amount[18] = addPostAmountEx;

            //BillIDAmountAdd
            if (type == (Int16)ListStrings.BillIDAmountAdd || type == (Int16)ListStrings.BillIDAmountTotal || type == (Int16)ListStrings.BillIDAmountAddEx)
            {
                return amount;
            }

            //Gets AgreementPost from the credited agreemntpost
            try
            {
                myAcCommandCreditAgreement = new SqlCommand();
                myAcCommandCreditAgreement.Connection = myAcConnection2;
                myAcCommandCreditAgreement.CommandType = CommandType.Text;
                string strCommandCreditAgreement = "";
                // Finds this bill's agreement posts that appear on an active, non-terminated
                // credit bill through an active CreditAgreementPost row. A post that appears on
                // several such credit rows is counted once for each.
                strCommandCreditAgreement = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent " +
                "FROM CreditAgreementPost, AgreementPost, CreditBill " +
                "WHERE CreditAgreementPost.Active = 'True' " +
                "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' " +
                "AND CreditBill.Active = 'True' " +
                "AND AgreementPost.BillID = @BillID";

                myAcCommandCreditAgreement.CommandText = string.Format(strCommandCreditAgreement, Name);
                myAcCommandCreditAgreement.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerCreditAgreementPost = myAcCommandCreditAgreement.ExecuteReader();
                if (readerCreditAgreementPost.HasRows == true)
                {
                    while (readerCreditAgreementPost.Read())
                    {
                        Int16 intervall;
                        intervall = Convert.ToInt16(readerCreditAgreementPost["BillIntervallDays"].ToString());
                        postAmount = CalculateAgreementPrice(
                            Convert.ToDouble(readerCreditAgreementPost["Price"].ToString()),
                            Convert.ToDouble(readerCreditAgreementPost["Amount"].ToString()),
                            Convert.ToDouble(readerCreditAgreementPost["Discount"].ToString()),
                            Convert.ToDouble(readerCreditAgreementPost["BillIntervall"].ToString()),
                            Convert.ToDouble(readerCreditAgreementPost["BillIntervallDays"].ToString()));
                        // Credits keep the net amount and the VAT apart, so later slots can
                        // subtract either one. Each credited post lowers the post count by one.
                        creditAmount = creditAmount + postAmount;
                        creditVatAmount = (Convert.ToDouble(readerCreditAgreementPost["VatPercent"].ToString()) * postAmount) / 100 + creditVatAmount;
                        posts--;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }

            //Gets ServicePost from the credited servicePost
            try
            {
                myAcCommandCreditService = new SqlCommand();
                myAcCommandCreditService.Connection = myAcConnection2;
                myAcCommandCreditService.CommandType = CommandType.Text;
                string strCommandCreditService = "";
                // Has the same join shape as the agreement credit query, applied to service posts.
                // The net amount uses the same price, quantity and discount rule as the bill's own
                // service rows.
                strCommandCreditService = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                "FROM CreditServicePost, ServicePost, CreditBill " +
                "WHERE CreditServicePost.Active = 'True' " +
                "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' " +
                "AND CreditBill.Active = 'True' " +
                "AND ServicePost.BillID = @BillID";

                myAcCommandCreditService.CommandText = string.Format(strCommandCreditService, Name);
                myAcCommandCreditService.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerCreditServicePost = myAcCommandCreditService.ExecuteReader();
                if (readerCreditServicePost.HasRows == true)
                {
                    while (readerCreditServicePost.Read())
                    {
                        double value = Convert.ToDouble(readerCreditServicePost["Price"].ToString()) * Convert.ToDouble(readerCreditServicePost["Amount"].ToString());
                        postAmount = ((100 - Convert.ToDouble(readerCreditServicePost["Discount"].ToString())) / 100) * value;
                        creditAmount = creditAmount + postAmount;
                        creditVatAmount = (Convert.ToDouble(readerCreditServicePost["VatPercent"].ToString()) * postAmount) / 100 + creditVatAmount;
                        posts--;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }


            //Gets FeePost from the credited feePost
            try
            {
                myAcCommandCreditFee = new SqlCommand();
                myAcCommandCreditFee.Connection = myAcConnection2;
                myAcCommandCreditFee.CommandType = CommandType.Text;
                string strCommandCreditFee = "";
                // Has the same join shape, applied to fee posts of this bill. The fee price is
                // taken as the credited net amount.
                strCommandCreditFee = "SELECT FeePost.Price,FeePost.VatPercent " +
                "FROM CreditFeePost, FeePost, CreditBill " +
                "WHERE CreditFeePost.Active = 'True' " +
                "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' " +
                "AND CreditBill.Active = 'True' " +
                "AND FeePost.BillID = @BillID";

                myAcCommandCreditFee.CommandText = string.Format(strCommandCreditFee, Name);
                myAcCommandCreditFee.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerCreditFeePost = myAcCommandCreditFee.ExecuteReader();
                if (readerCreditFeePost.HasRows == true)
                {
                    while (readerCreditFeePost.Read())
                    {
                        postAmount = Convert.ToDouble(readerCreditFeePost["Price"].ToString());
                        creditAmount = creditAmount + postAmount;
                        creditVatAmount = (Convert.ToDouble(readerCreditFeePost["VatPercent"].ToString()) * postAmount) / 100 + creditVatAmount;
                        posts--;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }
            //Gets CreditPost
            try
            {
                myAcCommandCredit = new SqlCommand();
                myAcCommandCredit.Connection = myAcConnection2;
                myAcCommandCredit.CommandType = CommandType.Text;
                string strCreditCommand = "";
                // Free credit lines carry a ready VAT amount in Vat, which is added directly
                // instead of being worked out from a percent. These lines do not change the post
                // count.
                strCreditCommand = "SELECT CreditBillPost.Price,CreditBillPost.Vat " +
                "FROM CreditBillPost, CreditBill " +
                "WHERE CreditBillPost.Active = 'True' " +
                "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' " +
                "AND CreditBill.Active = 'True' " +
                "AND CreditBillPost.BillID = @BillID";

                myAcCommandCredit.CommandText = string.Format(strCreditCommand, Name);
                myAcCommandCredit.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerCreditPost = myAcCommandCredit.ExecuteReader();
                if (readerCreditPost.HasRows == true)
                {
                    while (readerCreditPost.Read())
                    {
                        postAmount = Convert.ToDouble(readerCreditPost["Price"].ToString());
                        creditAmount = creditAmount + postAmount;
                        creditVatAmount = Convert.ToDouble(readerCreditPost["Vat"].ToString()) + creditVatAmount;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }

            // Subtracts the credits gathered so far from the first-stage slots. For example, with
            // 50, 200 and 250 in slots 1-3 and credits of 100 net plus 25 VAT, slot 4 becomes 25,
            // slot 5 becomes 100 and slot 6 becomes 250 - 100 - 25 = 125.
            amount[4] = amount[1] - creditVatAmount;
            amount[5] = amount[2] - creditAmount;
            amount[6] = amount[3] - creditAmount - creditVatAmount;
            amount[9] = posts;

            // The third exit point. Slots 4-6 and 9 leave out credited reminder fees, because
            // those are queried only after this return.
            if (type == (Int16)ListStrings.BillIDAmountCurrentEx || type == (Int16)ListStrings.BillIDAmountCurrent || type == (Int16)ListStrings.BillIDAmountCurrentPro
                || type == (Int16)ListStrings.BillIDAmountPostsCurrent)
            {
                return amount;
            }


            //Gets FeePost from the credited billremindFeePost
            try
            {
                myAcCommandCreditBillRemindFee = new SqlCommand();
                myAcCommandCreditBillRemindFee.Connection = myAcConnection2;
                myAcCommandCreditBillRemindFee.CommandType = CommandType.Text;
                string strCommandCreditBillRemindFee = "";
                // Credited reminder fees are matched through the reminder's bill. The reminder
                // must be active, billed and not terminated, as for the reminder fees.
                strCommandCreditBillRemindFee = "SELECT FeePost.Price,FeePost.VatPercent " +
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

                myAcCommandCreditBillRemindFee.CommandText = string.Format(strCommandCreditBillRemindFee, Name);
                myAcCommandCreditBillRemindFee.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerCreditBillRemindFeePost = myAcCommandCreditBillRemindFee.ExecuteReader();
                if (readerCreditBillRemindFeePost.HasRows == true)
                {
                    while (readerCreditBillRemindFeePost.Read())
                    {
                        postAmount = Convert.ToDouble(readerCreditBillRemindFeePost["Price"].ToString());
                        // These credits go into creditAmount and creditVatAmount after slots 4-6
                        // and 9 were written, so they affect only slots 7 and 12-16.
                        creditAmount = creditAmount + postAmount;
                        creditVatAmount = (Convert.ToDouble(readerCreditBillRemindFeePost["VatPercent"].ToString()) * postAmount) / 100 + creditVatAmount;
                        posts--;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }


            //Gets Payment
            try
            {
                myAcCommandPayment = new SqlCommand();
                myAcCommandPayment.Connection = myAcConnection2;
                myAcCommandPayment.CommandType = CommandType.Text;
                string strCommandPayment = "";
                // Sums every active payment on the bill as stored, without any VAT split.
                strCommandPayment = "SELECT Amount " +
                "FROM Payment " +
                "WHERE Active = 'True' " +
                "AND BillID = @BillID";

                myAcCommandPayment.CommandText = string.Format(strCommandPayment, Name);
                myAcCommandPayment.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myAcConnection2.Open();
                readerPayment = myAcCommandPayment.ExecuteReader();
                if (readerPayment.HasRows == true)
                {
                    while (readerPayment.Read())
                    {
                        paymentAmount = Convert.ToDouble(readerPayment["Amount"].ToString()) + paymentAmount;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return errorAmount;
            }
            finally
            {
                myAcConnection2.Close();
            }

            // Slot 11 already includes reminder fees with VAT. For example, with 300 in slot 11,
            // payments of 100 and credits of 100 plus 25 VAT, slot 7 is 300 - 100 - 100 - 25 = 75
            // and slot 13 is 175.
            double amountEx2 = amount[11];
            amount[7] = amountEx2 - paymentAmount - creditAmount - creditVatAmount;
            // Slot 12 subtracts only the net credits from the net total with reminder fees. Slots
            // 14-17 expose the credit net, credit VAT, their sum and the payments on their own.
            amount[12] = addPostAmount + amountPro - creditAmount;
            amount[13] = amountEx2 - creditAmount - creditVatAmount;
            amount[14] = creditAmount;
            amount[15] = creditVatAmount;
            amount[16] = creditVatAmount + creditAmount;
            amount[17] = paymentAmount;

            return amount;
        }

        /// <summary>
        /// Tar bort nya sökresultat enligt inställningarna
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            // Auto mode is checked first and wins when both flags are set. If neither flag is
            // true, the method returns without touching the database.
            Boolean boolAuto = true;
            string sqlStr;
            DateTime date1 = DateTime.Now;
            if (boolUnmarkNewAuto == boolAuto)
            {
                sqlStr = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == boolAuto)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                date1 = date1.AddDays(-intUnmarkNewDays);
                // The cutoff is intUnmarkNewDays days before now. With 7, only results created
                // more than 7 days ago are cleared.
                sqlStr = " AND DateCreated < @DateCreated";
            }
            else
            {
                return;
            }

            SqlConnection myAcConnection2 = new SqlConnection();
            myAcConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myAcCommand5 = new SqlCommand();
                myAcCommand5.Connection = myAcConnection2;
                myAcCommand5.CommandType = CommandType.Text;
                string strCommand;
                strCommand = "";
                // Clears New on active results, limited either to those already opened or to those
                // older than the cutoff, depending on which mode set sqlStr.
                strCommand = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlStr;

                myAcCommand5.CommandText = string.Format(strCommand, Name);
                // The date parameter is added in both modes. In auto mode the query does not
                // reference it, and SQL Server accepts a parameter that goes unused.
                myAcCommand5.Parameters.AddWithValue("@DateCreated", date1);
                myAcConnection2.Open();
                int numRowsAffected = myAcCommand5.ExecuteNonQuery();
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);

            }
            finally
            {
                myAcConnection2.Close();
            }
        }
        private void SearchResultMarkInactive()
        {
            SqlConnection myAcConnection2 = new SqlConnection();
            myAcConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myAcCommand5 = new SqlCommand();
                myAcCommand5.Connection = myAcConnection2;
                myAcCommand5.CommandType = CommandType.Text;
                string strCommand;
                strCommand = "";
                strCommand = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                    " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                    " WHERE SearchOrderAgreementResult.Active = 'True' " +
                    " AND SearchOrderAgreementResult.Finalised = 'True' " +
                    " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                    " AND SearchOrderAgreement.Inactive = 'True' " +
                    " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";

                myAcCommand5.CommandText = string.Format(strCommand, Name);
                myAcCommand5.Parameters.AddWithValue("@Now", DateTime.Now);
                myAcConnection2.Open();
                int numRowsAffected = myAcCommand5.ExecuteNonQuery();

            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
            }
            finally
            {
                myAcConnection2.Close();
            }
        }


        /// <summary>
        /// Adds up every Amount of the customer's transactions in the given currency, with signs as
        /// stored, so debits and credits net out. No rows gives 0, and a SqlException also gives 0
        /// after SqlExceptionError, so the two cases look the same. The return inside try still
        /// runs the finally block, which closes the connection.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlConnection myAcCustomerTransactionConnection = new SqlConnection();
            myAcCustomerTransactionConnection = ConnectToDatabase(databaseConnection2);
            double customerTransactionBalance = 0;

            try
            {
                SqlCommand myAcCustomerTransactionCommandGet = new SqlCommand();
                myAcCustomerTransactionCommandGet.Connection = myAcCustomerTransactionConnection;
                myAcCustomerTransactionCommandGet.CommandType = CommandType.Text;
                string strCustomerTransactionCommandGet;
                strCustomerTransactionCommandGet = "";
                // Null customer or currency values are sent as empty strings, so both parameters
                // always carry a value.
                strCustomerTransactionCommandGet = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID" +
                    " AND Currency = @Currency";
                myAcCustomerTransactionCommandGet.CommandText = string.Format(strCustomerTransactionCommandGet, Name);
                myAcCustomerTransactionCommandGet.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                myAcCustomerTransactionCommandGet.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                myAcCustomerTransactionConnection.Open();
                SqlDataReader readerCustomerTransaction = myAcCustomerTransactionCommandGet.ExecuteReader();
                if (readerCustomerTransaction.HasRows == true)
                {
                    while (readerCustomerTransaction.Read())
                    {
                        customerTransactionBalance = Convert.ToDouble(readerCustomerTransaction["Amount"].ToString()) + customerTransactionBalance;
                    }
                }
                return customerTransactionBalance;
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return 0;
            }
            finally
            {
                myAcCustomerTransactionConnection.Close();
            }
        }

        /// <summary>
        /// Fetches the number of the latest added service, fee or agreementpost to the database +1
        /// </summary>
        /// <returns>the number of the latest added +1</returns>
        private string GetNewPostNumber()
        {
            // Post numbers form one series across agreement, service and fee posts, so the latest
            // number is read from each table. Convert.ToInt64 turns a null result into 0 and
            // throws on text that is not a whole number.
            var numAgreement = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            var numService = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            var numFee = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            // Keeps the largest of the three. For example, 120, 135 and 98 give 135, and the
            // method returns "136".
            long numMax = numAgreement;
            if (numService > numAgreement)
            {
                numMax = numService;
            }

            if (numFee > numMax)
            {
                numMax = numFee;
            }

            return (numMax + 1).ToString();
        }

    }
}
