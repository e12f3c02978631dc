/*
 * Works out bill figures and maintains search results in the database. GetBillAmountArray runs a
 * fixed chain of queries, and each stage fills more slots of a 19-slot array: first the posts,
 * then reminder fees, then credits, then payments. A requested slot number lets it return as soon
 * as that slot is filled. Each method gets its connection from
 * ConnectToDatabase(databaseConnection2), passes SqlException to SqlExceptionError and closes the
 * connection in finally. The other methods clear or set flags on search result rows, sum a
 * customer's transactions for one currency, and derive the next post number from three post
 * tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ColorCode : Form
    {
        /// <summary>
        /// Returns the figures for billID, using type to stop early. Slots 1, 2, 3 and 8 are VAT,
        /// net, gross and post count. Slots 10, 11 and 18 add reminder fees. Slots 4, 5, 6 and 9
        /// subtract credits. Slots 7 and 12 to 17 add credited reminder fees and payments. Slots
        /// not reached before the return stay 0, and slot 0 is never written. Any type that none of
        /// the three switches matches, such as 7 or 12, runs every query.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            double[] arrayBill = new double[19];
            arrayBill[0] = 0;
            arrayBill[1] = 0;
            arrayBill[2] = 0;
            arrayBill[3] = 0;
            arrayBill[4] = 0;
            arrayBill[5] = 0;
            arrayBill[6] = 0;
            arrayBill[7] = 0;
            arrayBill[8] = 0;
            arrayBill[9] = 0;
            arrayBill[10] = 0;
            arrayBill[11] = 0;
            arrayBill[12] = 0;
            arrayBill[13] = 0;
            arrayBill[14] = 0;
            arrayBill[15] = 0;
            arrayBill[16] = 0;
            arrayBill[17] = 0;
            arrayBill[18] = 0;

            // Returned instead of arrayBill when a SqlException occurs, so a failed query gives
            // the same all-zero result as a bill with no posts.
            double[] arrayBillError = new double[19];
            arrayBillError[0] = 0;
            arrayBillError[1] = 0;
            arrayBillError[2] = 0;
            arrayBillError[3] = 0;
            arrayBillError[4] = 0;
            arrayBillError[5] = 0;
            arrayBillError[6] = 0;
            arrayBillError[7] = 0;
            arrayBillError[8] = 0;
            arrayBillError[9] = 0;
            arrayBillError[10] = 0;
            arrayBillError[11] = 0;
            arrayBillError[12] = 0;
            arrayBillError[13] = 0;
            arrayBillError[14] = 0;
            arrayBillError[15] = 0;
            arrayBillError[16] = 0;
            arrayBillError[17] = 0;
            arrayBillError[18] = 0;

            // One connection serves every query in turn. Each stage opens it, reads all rows and
            // closes it, which also ends that stage's reader. This is why the next ExecuteReader
            // can run on the same connection.
            SqlConnection Sqlcon = new SqlConnection();
            Sqlcon = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCom;
                SqlDataReader SqlData;
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;
                string strQ;

                // These totals gather agreement, service and fee posts across the first three
                // queries. amount is reused as per-row scratch by every loop below.
                double totalAmount = 0;
                double totalAmountWithVat = 0;
                double totalVatAmount = 0;
                double amount = 0;
                double numberOfPosts = 0;

                // Active agreement posts of the bill. Their row value comes from
                // CalculateAgreementPrice, fed with price, amount, discount and the two interval
                // columns.
                strQ = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                strQ = strQ + " FROM AgreementPost";
                strQ = strQ + " WHERE AgreementPost.Active = 'True'";
                strQ = strQ + " AND AgreementPost.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        short BillIntervallDays = 0;

                        // Every column is parsed through ToString and Convert. A NULL column gives
                        // an empty string, and a non-numeric or out-of-range value throws
                        // FormatException or OverflowException. Neither is a SqlException, so it
                        // leaves the method uncaught, though finally still closes the connection.
                        BillIntervallDays = Convert.ToInt16(SqlData["BillIntervallDays"].ToString());
                        amount = CalculateAgreementPrice(Convert.ToDouble(SqlData["Price"].ToString()), Convert.ToDouble(SqlData["Amount"].ToString()), Convert.ToDouble(SqlData["Discount"].ToString()), Convert.ToDouble(SqlData["BillIntervall"].ToString()), Convert.ToDouble(SqlData["BillIntervallDays"].ToString()));
                        totalAmount = totalAmount + amount;
                        // VAT is stored as a percent. A row of 200 at 25 percent adds 1.25 × 200 =
                        // 250 to the gross total and 25 × 200 / 100 = 50 to the VAT total.
                        totalAmountWithVat = ((Convert.ToDouble(SqlData["VatPercent"].ToString()) + 100) / 100) * amount + totalAmountWithVat;
                        totalVatAmount = Convert.ToDouble(SqlData["VatPercent"].ToString()) * amount / 100 + totalVatAmount;
                        numberOfPosts = numberOfPosts + 1;
                    }
                }
                Sqlcon.Close();

                //contractservice
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // A service post is priced as price times amount, reduced by the discount percent.
                // Price 100, amount 3 and discount 10 give 300 × 90 / 100 = 270.
                strQ = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                strQ = strQ + " FROM ServicePost";
                strQ = strQ + " WHERE ServicePost.Active = 'True'";
                strQ = strQ + " AND ServicePost.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        double subAmount = 0;
                        subAmount = Convert.ToDouble(SqlData["Price"].ToString()) * Convert.ToDouble(SqlData["Amount"].ToString());
                        amount = (100 - Convert.ToDouble(SqlData["Discount"].ToString())) / 100 * subAmount;
                        totalAmount = totalAmount + amount;
                        totalAmountWithVat = ((Convert.ToDouble(SqlData["VatPercent"].ToString()) + 100) / 100) * amount + totalAmountWithVat;
                        totalVatAmount = Convert.ToDouble(SqlData["VatPercent"].ToString()) * amount / 100 + totalVatAmount;
                        numberOfPosts = numberOfPosts + 1;
                    }
                }
                Sqlcon.Close();

                //fee
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // A fee post counts at its Price alone, with no quantity or discount.
                strQ = "SELECT FeePost.Price,FeePost.VatPercent";
                strQ = strQ + " FROM FeePost";
                strQ = strQ + " WHERE FeePost.Active = 'True'";
                strQ = strQ + " AND FeePost.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        amount = Convert.ToDouble(SqlData["Price"].ToString());
                        totalAmount = totalAmount + amount;
                        totalAmountWithVat = ((Convert.ToDouble(SqlData["VatPercent"].ToString()) + 100) / 100) * amount + totalAmountWithVat;
                        totalVatAmount = Convert.ToDouble(SqlData["VatPercent"].ToString()) * amount / 100 + totalVatAmount;
                        numberOfPosts = numberOfPosts + 1;
                    }
                }
                Sqlcon.Close();

                //billvat
                arrayBill[1] = totalVatAmount;
                //billnettó
                arrayBill[2] = totalAmount;
                //billbruttó
                arrayBill[3] = totalAmountWithVat;
                //number of posts
                arrayBill[8] = numberOfPosts;

                // Slots 1, 2, 3 and 8 were just written, so these requests are answered without
                // running the reminder, credit or payment queries.
                switch (type)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 8:
                        return arrayBill;
                    default:
                        break;
                }

                //billremind fee
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // Only fees tied to a reminder of this bill count, and that reminder must be
                // active, billed and not terminated. The fee's own BillID is not checked here.
                strQ = "SELECT FeePost.Price,FeePost.VatPercent";
                strQ = strQ + " FROM FeePost, BillRemind";
                strQ = strQ + " WHERE FeePost.Active = 'True'";
                strQ = strQ + " AND FeePost.BillRemindID = BillRemind.BillRemindID";
                strQ = strQ + " AND BillRemind.Active = 'True'";
                strQ = strQ + " AND BillRemind.Billed = 'True'";
                strQ = strQ + " AND BillRemind.Terminated = 'False'";
                strQ = strQ + " AND BillRemind.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                // Despite its name, the second accumulator adds each reminder fee including VAT. A
                // fee of 60 at 25 percent adds 75, so slot 18 holds reminder fees gross.
                double totalAmountBillRemindFee = 0;
                double totalVatAmountBillRemindFee = 0;
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        amount = Convert.ToDouble(SqlData["Price"].ToString());
                        totalAmountBillRemindFee = totalAmountBillRemindFee + amount;
                        // Reminder fees do not change numberOfPosts, so slots 8 and 9 count only
                        // agreement, service and fee posts.
                        totalVatAmountBillRemindFee = ((Convert.ToDouble(SqlData["VatPercent"].ToString()) + 100) / 100) * amount + totalVatAmountBillRemindFee;
                    }
                }
                Sqlcon.Close();

                // Slot 10 is net including reminder fees net, and slot 11 is gross including
                // reminder fees gross. With net 1000, gross 1250 and one fee of 60 at 25 percent,
                // they become 1060 and 1325.
                arrayBill[10] = totalAmountBillRemindFee + totalAmount;
                arrayBill[11] = totalVatAmountBillRemindFee + totalAmountWithVat;
                arrayBill[18] = totalVatAmountBillRemindFee;

                // Requests for slots 10, 11 and 18 end here, before any credit query.
                switch (type)
                {
                    case 10:
                    case 11:
                    case 18:
                        return arrayBill;
                    default:
                        break;
                }

                // Credit totals gather credited agreement, service and fee posts, credit bill
                // posts and credited reminder fees. Net and VAT are kept apart.
                double totalCreditAmount = 0;
                double totalCreditVatAmount = 0;

                //credited and not terminated agreement
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // A post counts as credited when an active CreditAgreementPost links it to an
                // active credit bill that is not terminated. The bill match uses
                // AgreementPost.BillID, the original post's bill.
                strQ = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent";
                strQ = strQ + " FROM CreditAgreementPost,AgreementPost,CreditBill";
                strQ = strQ + " WHERE CreditAgreementPost.Active = 'True'";
                strQ = strQ + " AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID";
                strQ = strQ + " AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID";
                strQ = strQ + " AND CreditBill.Terminated = 'False'";
                strQ = strQ + " AND CreditBill.Active = 'True'";
                strQ = strQ + " AND AgreementPost.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        short BillIntervallDays = 0;

                        BillIntervallDays = Convert.ToInt16(SqlData["BillIntervallDays"].ToString());
                        amount = CalculateAgreementPrice(Convert.ToDouble(SqlData["Price"].ToString()), Convert.ToDouble(SqlData["Amount"].ToString()), Convert.ToDouble(SqlData["Discount"].ToString()), Convert.ToDouble(SqlData["BillIntervall"].ToString()), Convert.ToDouble(SqlData["BillIntervallDays"].ToString()));
                        totalCreditAmount = totalCreditAmount + amount;
                        totalCreditVatAmount = Convert.ToDouble(SqlData["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
                        // Each credited post lowers the running count. With 5 posts of which 2 are
                        // credited, slot 9 becomes 3, while slot 8, already written, keeps 5.
                        numberOfPosts = numberOfPosts - 1;
                    }
                }
                Sqlcon.Close();

                //creditservice
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // Credited service posts are priced the same way as in the service query above,
                // with the discount taken off price times amount.
                strQ = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                strQ = strQ + " FROM CreditServicePost,ServicePost,CreditBill";
                strQ = strQ + " WHERE CreditServicePost.Active = 'True'";
                strQ = strQ + " AND CreditServicePost.ServicePostID = ServicePost.ServicePostID";
                strQ = strQ + " AND CreditServicePost.CreditBillID = CreditBill.CreditBillID";
                strQ = strQ + " AND CreditBill.Terminated = 'False'";
                strQ = strQ + " AND CreditBill.Active = 'True'";
                strQ = strQ + " AND ServicePost.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        double subAmount = 0;
                        subAmount = Convert.ToDouble(SqlData["Price"].ToString()) * Convert.ToDouble(SqlData["Amount"].ToString());
                        amount = (100 - Convert.ToDouble(SqlData["Discount"].ToString())) / 100 * subAmount;
                        totalCreditAmount = totalCreditAmount + amount;
                        totalCreditVatAmount = Convert.ToDouble(SqlData["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
                        numberOfPosts = numberOfPosts - 1;
                    }
                }
                Sqlcon.Close();

                //creditfee
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // Credited fee posts count at their Price, as in the fee query.
                strQ = "SELECT FeePost.Price,FeePost.VatPercent";
                strQ = strQ + " FROM CreditFeePost,FeePost,CreditBill";
                strQ = strQ + " WHERE CreditFeePost.Active = 'True'";
                strQ = strQ + " AND CreditFeePost.FeePostID = FeePost.FeePostID";
                strQ = strQ + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID";
                strQ = strQ + " AND CreditBill.Terminated = 'False'";
                strQ = strQ + " AND CreditBill.Active = 'True'";
                strQ = strQ + " AND FeePost.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        amount = Convert.ToDouble(SqlData["Price"].ToString());
                        totalCreditAmount = totalCreditAmount + amount;
                        totalCreditVatAmount = Convert.ToDouble(SqlData["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
                        numberOfPosts = numberOfPosts - 1;
                    }
                }
                Sqlcon.Close();

                //creditbillpost
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // CreditBillPost rows carry VAT as an amount in Vat, not as a percent, so it is
                // added directly. These rows do not change the post count.
                strQ = "SELECT CreditBillPost.Price,CreditBillPost.Vat";
                strQ = strQ + " FROM CreditBillPost,CreditBill";
                strQ = strQ + " WHERE CreditBillPost.Active = 'True'";
                strQ = strQ + " AND CreditBillPost.CreditBillID = CreditBill.CreditBillID";
                strQ = strQ + " AND CreditBill.Terminated = 'False'";
                strQ = strQ + " AND CreditBill.Active = 'True'";
                strQ = strQ + " AND CreditBillPost.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        amount = Convert.ToDouble(SqlData["Price"].ToString());
                        totalCreditAmount = totalCreditAmount + amount;
                        totalCreditVatAmount = Convert.ToDouble(SqlData["Vat"].ToString()) + totalCreditVatAmount;
                    }
                }
                Sqlcon.Close();

                // After credits, slot 4 is VAT, slot 5 is net and slot 6 is gross minus credited
                // net and credited VAT. Gross 1250 with credits of 200 net and 50 VAT gives 1000.
                // Reminder fees are not part of these three slots.
                arrayBill[4] = arrayBill[1] - totalCreditVatAmount;
                arrayBill[5] = arrayBill[2] - totalCreditAmount;
                arrayBill[6] = arrayBill[3] - totalCreditAmount - totalCreditVatAmount;
                arrayBill[9] = numberOfPosts;

                // Requests for slots 4, 5, 6 and 9 end here. The credited reminder fees queried
                // next are therefore left out of those slots.
                switch (type)
                {
                    case 4:
                    case 5:
                    case 6:
                    case 9:
                        return arrayBill;
                    default:
                        break;
                }

                //credited billremind fee
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // Credited reminder fees are reached through BillRemind back to the bill. As in
                // the query for billed reminder fees, the reminder must be active, billed and not
                // terminated.
                strQ = "SELECT FeePost.Price,FeePost.VatPercent";
                // Bill is joined only to match BillRemind.BillID against the parameter. The
                // credited reminder fee still needs an active credit bill that is not terminated.
                strQ = strQ + " FROM CreditFeePost,FeePost,BillRemind,Bill,CreditBill";
                strQ = strQ + " WHERE CreditFeePost.Active = 'True'";
                strQ = strQ + " AND CreditFeePost.FeePostID = FeePost.FeePostID";
                strQ = strQ + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID";
                strQ = strQ + " AND CreditBill.Terminated = 'False'";
                strQ = strQ + " AND CreditBill.Active = 'True'";
                strQ = strQ + " AND FeePost.BillRemindID = BillRemind.BillRemindID";
                strQ = strQ + " AND BillRemind.Active = 'True'";
                strQ = strQ + " AND BillRemind.Billed = 'True'";
                strQ = strQ + " AND BillRemind.Terminated = 'False'";
                strQ = strQ + " AND BillRemind.BillID = Bill.BillID";
                strQ = strQ + " AND Bill.BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        // These fees go into the same credit totals as the other credits. From
                        // this point on, the credit totals also include credited reminder fees,
                        // which feeds slots 7 and 12 to 16.
                        amount = Convert.ToDouble(SqlData["Price"].ToString());
                        totalCreditAmount = totalCreditAmount + amount;
                        totalCreditVatAmount = Convert.ToDouble(SqlData["VatPercent"].ToString()) * amount / 100 + totalCreditVatAmount;
                        numberOfPosts = numberOfPosts - 1;
                    }
                }
                Sqlcon.Close();

                //payment
                SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;

                // Sums every active payment on the bill. With no rows, the total stays 0.
                strQ = "SELECT Amount";
                strQ = strQ + " FROM Payment ";
                strQ = strQ + " WHERE Active = 'True'";
                strQ = strQ + " AND BillID = @BillID";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                Sqlcon.Open();
                SqlData = SqlCom.ExecuteReader();
                double totalPaymentAmount = 0;
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        totalPaymentAmount = Convert.ToDouble(SqlData["Amount"].ToString()) + totalPaymentAmount;
                    }
                }
                Sqlcon.Close();

                // Gross of the bill's posts plus reminder fees including VAT, the same value
                // already stored in slot 11.
                double totalAmountWithVatBillRemindFee = totalVatAmountBillRemindFee + totalAmountWithVat;

                // Slot 7 is what remains to be paid. Gross 1250 plus reminder 75 is 1325; minus a
                // payment of 500 and credits of 200 net and 50 VAT, it comes to 575.
                arrayBill[7] = totalAmountWithVatBillRemindFee - totalPaymentAmount - totalCreditAmount - totalCreditVatAmount;
                // Slot 12 is net including reminder fees minus credited net. Slot 13 is slot 7's
                // figure before payments.
                arrayBill[12] = totalAmountBillRemindFee + totalAmount - totalCreditAmount;
                arrayBill[13] = totalAmountWithVatBillRemindFee - totalCreditAmount - totalCreditVatAmount;
                // Slots 14 to 16 are credited net, credited VAT and their sum, and slot 17 is the
                // payment total.
                arrayBill[14] = totalCreditAmount;
                arrayBill[15] = totalCreditVatAmount;
                arrayBill[16] = totalCreditVatAmount + totalCreditAmount;
                arrayBill[17] = totalPaymentAmount;

                return arrayBill;
            }
            catch (SqlException ex)
            {
                // The partly filled arrayBill is discarded, and the caller gets the all-zero array
                // after SqlExceptionError has handled the error.
                SqlExceptionError(ex);
                return arrayBillError;
            }
            finally
            {
                // Runs on every exit, including the early returns from the switches, so the
                // connection is closed whichever slot was requested.
                Sqlcon.Close();
            }
        }
        /// <summary>
        /// Clears the New flag on active search results. If boolUnmarkNewAuto is set, it takes
        /// precedence and only opened results are cleared. Otherwise, if boolUnmarkNewDays is set,
        /// results older than intUnmarkNewDays days are cleared. With neither set, the method
        /// returns before connecting.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string searchOrderAgreementString;
            DateTime dateUnmark = DateTime.Now;

            if (boolUnmarkNewAuto == true)
            {
                // This condition is appended to the WHERE clause, so the update affects only rows
                // that are both active and opened.
                searchOrderAgreementString = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == true)
            {
                DateTime dateNow = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateUnmark = dateNow.AddDays(-intUnmarkNewDays);
                // With intUnmarkNewDays at 7, a result created 8 days ago is cleared, and one
                // created 6 days ago keeps New.
                searchOrderAgreementString = " AND DateCreated < @DateUnmark";
            }
            else
            {
                return;
            }

            SqlConnection Sqlcon = new SqlConnection();
            Sqlcon = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;
                string strQ = "";

                strQ = "UPDATE SearchOrderAgreementResult";
                strQ = strQ + " SET New = 'False'";
                strQ = strQ + " WHERE Active = 'True'";
                strQ = strQ + searchOrderAgreementString;

                SqlCom.CommandText = string.Format(strQ, this.Name);
                // The parameter is bound in both modes. The auto-mode text does not reference it,
                // so its value matters only when the days condition was appended.
                SqlCom.Parameters.AddWithValue("@DateUnmark", dateUnmark);

                Sqlcon.Open();
                int result = SqlCom.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                Sqlcon.Close();
            }
        }
        /// <summary>
        /// Sets Inactive on active, finalised results whose search order has its Inactive flag set.
        /// It only does so once the result's DateCreated plus the order's InactiveDays lies before
        /// the current time. With InactiveDays 30, a result becomes inactive once more than 30 days
        /// have passed since it was created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection Sqlcon = new SqlConnection();
            Sqlcon = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;
                string strQ = "";
                DateTime dateNow = DateTime.Now;

                // The UPDATE uses a FROM clause with a join, so only SearchOrderAgreementResult
                // rows whose joined search order meets the conditions are changed.
                strQ = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' ";
                strQ = strQ + " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True'";
                strQ = strQ + " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateNow";

                SqlCom.CommandText = string.Format(strQ, this.Name);
                // The cutoff comes from the application's clock, not the database server's.
                SqlCom.Parameters.AddWithValue("@DateNow", dateNow);

                Sqlcon.Open();
                int result = SqlCom.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                Sqlcon.Close();
            }
        }
        /// <summary>
        /// Adds up Amount over every CustomerTransaction row for the customer and currency, with no
        /// filter on an active flag. No matching rows give 0, and a SqlException also gives 0. A
        /// null argument is sent as an empty string, so it matches only rows holding an empty
        /// value.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double balance = 0;

            SqlConnection Sqlcon = new SqlConnection();
            Sqlcon = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SqlCom = new SqlCommand();
                SqlCom.Connection = Sqlcon;
                SqlCom.CommandType = CommandType.Text;
                string strQ = "";

                strQ = "SELECT Amount";
                strQ = strQ + " FROM CustomerTransaction";
                strQ = strQ + " WHERE CustomerID = @CustomerID AND Currency = @Currency";
                SqlCom.CommandText = string.Format(strQ, this.Name);
                SqlCom.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                SqlCom.Parameters.AddWithValue("@Currency", currency ?? string.Empty);

                Sqlcon.Open();
                SqlDataReader SqlData = SqlCom.ExecuteReader();
                if (SqlData.HasRows)
                {
                    while (SqlData.Read())
                    {
                        balance = Convert.ToDouble(SqlData["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // Returning from the catch still runs finally, so the connection is closed on this
                // path too.
                return 0;
            }
            finally
            {
                Sqlcon.Close();
            }
            return balance;
        }
        /// <summary>
        /// Takes the values GetLatestValue gives for Number in AgreementPost, ServicePost and
        /// FeePost, and returns one more than the largest. Latest numbers 120, 135 and 98 give
        /// "136". All three tables therefore draw from one sequence of numbers.
        /// </summary>
        private string GetNewPostNumber()
        {
            // Convert.ToInt64 parses whatever GetLatestValue returns, so a value that cannot be
            // read as a whole number throws here.
            long agreementPostID = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long servicePostID = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feePostID = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            long postNumber = agreementPostID;

            // These comparisons keep the maximum of the three. On ties the earlier value stays,
            // which gives the same result.
            if (servicePostID > agreementPostID)
            {
                postNumber = servicePostID;
            }
            if (feePostID > postNumber)
            {
                postNumber = feePostID;
            }
            return (postNumber + 1).ToString();
        }
    }
}
