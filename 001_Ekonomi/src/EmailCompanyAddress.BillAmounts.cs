/*
 * Computes money totals for a bill and handles a few related database updates for this form.
 * GetBillAmountArray runs one parameterised query after another over a bill's agreement, service
 * and fee posts, reminder fees, credit notes and payments. It keeps running sums in locals and
 * writes them into fixed slots of a 19-element array, returning early once the slot its type
 * argument asks for is filled. The two search-result updates and the balance lookup each get a
 * connection from ConnectToDatabase, run one statement, pass any SqlException to SqlExceptionError
 * and close the connection in a finally block. GetNewPostNumber derives the next post number from
 * three tables.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Resources;

namespace Ekonomi
{
    public partial class EmailCompanyAddress : Form
    {
        /// <summary>
        /// Returns a 19-slot array of bill totals for billID. The type argument only chooses where
        /// to stop. Type 1, 2, 3 or 8 returns after the agreement, service and fee pass, with only
        /// slots 1, 2, 3 and 8 set. Type 10, 11 or 18 returns after reminder fees, and 4, 5, 6 or 9
        /// after credits. Any other value runs every pass and fills every slot except 0, which is
        /// never assigned and stays 0. Slots past the stopping point stay 0, so callers should read
        /// only the slot matching the type they passed.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection sqlCon = new SqlConnection();
            // Every section below opens this same connection and closes it again in its finally
            // block. The close must come before the next section's Open, because Open on a
            // connection that is already open throws InvalidOperationException; closing the
            // connection also closes that section's reader.
            sqlCon = ConnectToDatabase(databaseConnection2);

            // These running sums are shared by all sections. The NET, VAT and Brutto sums come
            // from the bill's own posts and the credit sums from credit notes, while
            // aggregatePosts counts bill posts up and credited posts down.
            double aggregateNET = 0;
            double aggregateVAT = 0;
            double aggregateBrutto = 0;
            double aggregateRemindDebtCharge = 0;
            double aggregateRemindDebtChargeVAT = 0;
            double aggregateRemindDebtChargeNET = 0;
            double aggregateNETCredit = 0;
            double aggregateVatCredit = 0;
            double aggregateAmountPaid = 0;
            double aggregatePosts = 0;

            string totalAmountFromPosts;

            double[] returnValues = new double[19];

            for (short i = 0; i < returnValues.Length; i++)
                returnValues[i] = 0;

            // catchValue stays all zeros and is what every catch block returns. A failed query
            // therefore looks to the caller like a bill with no posts, and the error only shows
            // through SqlExceptionError.
            double[] catchValue = new double[19];

            for (short i = 0; i < catchValue.Length; i++)
                catchValue[i] = 0;

            SqlDataReader sqlReader;
            double agreementAmount;

            #region Agreement
            // Only active agreement posts belonging to this bill are read.
            totalAmountFromPosts = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent "
                +"FROM AgreementPost "
                +"WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
            
            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                // A null billID is sent as an empty string, because AddWithValue with a null value
                // leaves the parameter unsupplied and the command fails when executed. Every query
                // below repeats this.
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        Int16 intBillIntervallDays;
                        DateTime dateAgreementPosted;
                        intBillIntervallDays = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());
                        agreementAmount = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()),Convert.ToDouble(sqlReader["Discount"].ToString()),Convert.ToDouble(sqlReader["BillIntervall"].ToString()),Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));
                        aggregateNET = aggregateNET + agreementAmount;
                        // Gross and VAT are derived from the net amount and the row's percentage.
                        // With net 180 and VatPercent 25, gross adds 125/100*180 = 225 and VAT
                        // adds 25*180/100 = 45, so for each row gross equals net plus VAT.
                        aggregateBrutto = (Convert.ToDouble(sqlReader["VatPercent"].ToString())+100)/100 * agreementAmount + aggregateBrutto;
                        aggregateVAT = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * agreementAmount/100 + aggregateVAT;
                        // Counts each bill post read. The credit sections later subtract one for
                        // each credited agreement, service or fee post before slot 9 is written.
                        aggregatePosts = aggregatePosts + 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion

            #region Service
            // Only active service posts of the bill are read. The net formula below is the same
            // one the credited-service section uses, so a credit matches the original amount.
            totalAmountFromPosts = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent "
                                 + "FROM ServicePost " 
                                 + "WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        // Service posts are priced here rather than through
                        // CalculateAgreementPrice. Price 100 and Amount 2 give 200, and Discount
                        // 10 then leaves (100-10)/100*200 = 180 net.
                        double dblServicePostPrice = Convert.ToDouble(sqlReader["Price"].ToString()) * Convert.ToDouble(sqlReader["Amount"].ToString());
                        agreementAmount = (100 - Convert.ToDouble(sqlReader["Discount"].ToString())) / 100 * dblServicePostPrice;                                 
                        aggregateNET = aggregateNET + agreementAmount;
                        aggregateBrutto = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * agreementAmount + aggregateBrutto;
                        aggregateVAT = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * agreementAmount/100 + aggregateVAT;
                        aggregatePosts = aggregatePosts + 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion

            #region Fee
            // Fee posts carry a single price that is used as their net amount; no quantity or
            // discount is applied to them.
            totalAmountFromPosts = "SELECT FeePost.Price,FeePost.VatPercent "
                                 +"FROM FeePost " 
                                 +"WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        double value = Convert.ToDouble(sqlReader["Price"].ToString());
                        agreementAmount = value;
                        aggregateNET = aggregateNET + agreementAmount;
                        aggregateBrutto = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * agreementAmount + aggregateBrutto;
                        aggregateVAT = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * value/100 + aggregateVAT;
                        aggregatePosts = aggregatePosts + 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            // Slots 1 to 3 and 8 now hold the bill's own VAT, net, gross and post count, before
            // any reminder fee, credit or payment is counted.
            returnValues[1] = aggregateVAT;
            returnValues[2] = aggregateNET;
            returnValues[3] = aggregateBrutto;
            returnValues[8] = aggregatePosts;
            // A request for one of these four slots stops here and skips all later queries.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return returnValues;
            }
            #endregion

            #region Remind
            // Reminder fees are fee posts linked to this bill through BillRemind rather than
            // through FeePost.BillID. They count only when the reminder is active, billed and not
            // terminated, and they are kept apart from the bill totals above.
            totalAmountFromPosts = "SELECT FeePost.Price,FeePost.VatPercent "
                                 + "FROM FeePost, BillRemind " 
                                 + "WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        double value = Convert.ToDouble(sqlReader["Price"].ToString());
                        aggregateRemindDebtChargeNET = aggregateRemindDebtChargeNET + value;
                        // This sum adds each fee with VAT included, (VatPercent+100)/100 times the
                        // price, so a fee of 50 at 25 percent adds 62.5. Because the amount
                        // already includes VAT, slot 11 adds it to the gross.
                        aggregateRemindDebtChargeVAT = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100 * value + aggregateRemindDebtChargeVAT;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            // Slot 10 is net including reminder fees, slot 11 is gross including them, and slot 18
            // is the reminder fees alone with VAT. None of these is reduced by credits or
            // payments.
            returnValues[10] = aggregateRemindDebtChargeNET + aggregateNET;
            returnValues[11] = aggregateRemindDebtChargeVAT + aggregateBrutto;
            returnValues[18] = aggregateRemindDebtChargeVAT;

            // A request for a reminder slot stops here, before any credit or payment query.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return returnValues;

            }
            #endregion

            #region Creditbill
            // Collects this bill's agreement posts that appear on an active, non-terminated credit
            // bill. Each credited post is priced with the same call as in the bill pass, so the
            // credit matches the original amount.
            totalAmountFromPosts = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent "
                + "FROM CreditAgreementPost, AgreementPost, CreditBill " 
                +"WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                double agreementAmountInterval;
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        DateTime dateAgreementPosted;
                        dateAgreementPosted = new DateTime();
                        Int16 intBillIntervallDays;
                        intBillIntervallDays = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());
                        agreementAmount = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()), Convert.ToDouble(sqlReader["Discount"].ToString()), Convert.ToDouble(sqlReader["BillIntervall"].ToString()), Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));
                        agreementAmountInterval = agreementAmount;

                        aggregateNETCredit = aggregateNETCredit + agreementAmount;
                        // Credit VAT is built from the net amount only, with no separate gross
                        // sum. Slot 6 later rebuilds the credited gross as net credit plus VAT
                        // credit.
                        aggregateVatCredit = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * agreementAmount/100 + aggregateVatCredit;
                        // Each credited post lowers the post count; the CreditBillPost section
                        // below leaves the count unchanged.
                        aggregatePosts = aggregatePosts - 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            // Service posts credited on an active credit bill are priced with the same discount
            // formula as in the service pass.
            totalAmountFromPosts = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " 
                +"FROM CreditServicePost, ServicePost, CreditBill "
                +"WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        double dblServicePostPrice = Convert.ToDouble(sqlReader["Price"].ToString()) * Convert.ToDouble(sqlReader["Amount"].ToString());
                        agreementAmount = (100 - Convert.ToDouble(sqlReader["Discount"].ToString())) / 100 * dblServicePostPrice;
                        aggregateNETCredit = aggregateNETCredit + agreementAmount;
                        aggregateVatCredit = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * agreementAmount/100 + aggregateVatCredit;
                        aggregatePosts = aggregatePosts - 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            // Credited fee posts are taken at their plain price, as in the fee pass.
            totalAmountFromPosts = "SELECT FeePost.Price,FeePost.VatPercent "
                +"FROM CreditFeePost, FeePost, CreditBill "
                +"WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        double value = Convert.ToDouble(sqlReader["Price"].ToString());
                        agreementAmount = value;
                        aggregateNETCredit = aggregateNETCredit + agreementAmount;
                        aggregateVatCredit = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * value / 100 + aggregateVatCredit;
                        aggregatePosts = aggregatePosts - 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            // Credit bill posts are matched on their own BillID column instead of through an
            // original post.
            totalAmountFromPosts = "SELECT CreditBillPost.Price,CreditBillPost.Vat " 
                +"FROM CreditBillPost, CreditBill "
                +"WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        double value = Convert.ToDouble(sqlReader["Price"].ToString());
                        agreementAmount = value;
                        aggregateNETCredit = aggregateNETCredit + agreementAmount;
                        // Here Vat is a stored amount, not a percentage, so it is added as read. A
                        // row with Price 100 and Vat 25 adds 100 to the net credit and 25 to the
                        // VAT credit.
                        aggregateVatCredit = Convert.ToDouble(sqlReader["Vat"].ToString()) + aggregateVatCredit;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }

            // Slots 4 to 6 and 9 describe the bill after credits but before reminder fees and
            // payments. For example, gross 1250 with net credit 200 and VAT credit 50 gives slot 6
            // = 1250 - 200 - 50 = 1000.
            returnValues[4] = aggregateVAT - aggregateVatCredit;
            returnValues[5] = aggregateNET - aggregateNETCredit;
            returnValues[6] = aggregateBrutto - aggregateNETCredit - aggregateVatCredit;
            returnValues[9] = aggregatePosts;
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return returnValues;
            }
            #endregion

            #region RemindBillCredit
            // Credited reminder fees are fee posts of this bill's billed reminders that also
            // appear on an active credit bill. They are added to the credit sums only after slots
            // 4 to 6 were written, so they affect slots 7 and 12 to 16 but not 4 to 6.
            totalAmountFromPosts = "SELECT FeePost.Price,FeePost.VatPercent "
                +"FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill "
                +"WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        double value = Convert.ToDouble(sqlReader["Price"].ToString());
                        agreementAmount = value;
                        aggregateNETCredit = aggregateNETCredit + agreementAmount;
                        aggregateVatCredit = Convert.ToDouble(sqlReader["VatPercent"].ToString()) * value / 100 + aggregateVatCredit;
                        aggregatePosts = aggregatePosts - 1;
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion

            #region PayedBills
            // Sums every active payment registered for the bill; with no payments the sum stays 0.
            totalAmountFromPosts = "SELECT Amount FROM Payment "
                                 + " WHERE Active = 'True' AND BillID = @BillID";

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                dataCommand.CommandText = String.Format(totalAmountFromPosts, Name);
                dataCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlCon.Open();
                sqlReader = dataCommand.ExecuteReader();
                
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        aggregateAmountPaid = Convert.ToDouble(sqlReader["Amount"].ToString()) + aggregateAmountPaid;

                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return catchValue;
            }
            finally
            {
                sqlCon.Close();
            }
            #endregion
            // Gross bill total plus reminder fees with VAT, the starting point for the remaining
            // balance.
            aggregateRemindDebtCharge = aggregateRemindDebtChargeVAT + aggregateBrutto;
            // Slot 7 is what remains to pay. Gross 1250 plus reminder fees 62.5, less payments
            // 500, net credit 200 and VAT credit 50, gives 562.5. It goes negative when payments
            // and credits exceed the charges.
            returnValues[7] = aggregateRemindDebtCharge - aggregateAmountPaid - aggregateNETCredit - aggregateVatCredit;
            // Slots 12 and 13 are net and gross after reminder fees and credits but before
            // payments. Slots 14 to 16 give the credit sums and slot 17 the payments.
            returnValues[12] = aggregateRemindDebtChargeNET + aggregateNET - aggregateNETCredit;
            returnValues[13] = aggregateRemindDebtCharge - aggregateNETCredit - aggregateVatCredit;
            returnValues[14] = aggregateNETCredit;
            returnValues[15] = aggregateVatCredit;
            returnValues[16] = aggregateVatCredit + aggregateNETCredit;
            returnValues[17] = aggregateAmountPaid;
            
            return returnValues;
        }
        
        /// <summary>
        /// Clears the New flag on active search results. boolUnmarkNewAuto takes priority when both
        /// switches are set, and then only results marked Opened are cleared. Otherwise
        /// boolUnmarkNewDays clears results older than intUnmarkNewDays days. With neither switch
        /// set, the method returns before touching the database.
        /// </summary>
        void SearchResultUnmarkNew()
        {
            string statementSuffix;
            DateTime dateDaysBack = DateTime.Now;

            if (boolUnmarkNewAuto == true)
            {
                statementSuffix = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == true)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateDaysBack = DateTime.Now.AddDays(-intUnmarkNewDays);
                // If intUnmarkNewDays is 0 the cutoff is the current moment, so every active
                // result created before now is cleared.
                statementSuffix = " AND DateCreated < @DateCreated";
            }
            else
            {
                return;
            }
            int intDeleteStatement;
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);
            string statement;
            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                statement = "";
                statement = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + statementSuffix;
                dataCommand.CommandText = String.Format(statement, Name);
                dataCommand.Parameters.AddWithValue("@DateCreated", dateDaysBack);
                sqlCon.Open();
                intDeleteStatement = dataCommand.ExecuteNonQuery();
            }
            catch (SqlException SQLex)
            {
                // The error is reported and the method returns without retrying; the finally block
                // closes the connection either way.
                SqlExceptionError(SQLex);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Flags finalised search results as Inactive once their search order agreement is marked
        /// Inactive and InactiveDays days have passed since the result was created. With
        /// InactiveDays 14, a result created 20 days ago has a cutoff 6 days in the past and is
        /// marked, while one created 10 days ago is not marked yet.
        /// </summary>
        void SearchResultMarkInactive()
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);
            int intDeleteStatement;
            string statement;
            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                statement = "";
                DateTime dateToday = DateTime.Now;
                // UPDATE with FROM is T-SQL syntax that joins each result to its agreement, so the
                // agreement's Inactive and InactiveDays columns can be tested row by row. The
                // comparison uses the application's local clock, passed in as @DateToday, rather
                // than the server's clock.
                statement = "UPDATE SearchOrderAgreementResult "
                +"SET SearchOrderAgreementResult.Inactive = 'True' " 
                +" FROM SearchOrderAgreementResult, SearchOrderAgreement "
                +"WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateToday";
                dataCommand.CommandText = String.Format(statement, Name);
                dataCommand.Parameters.AddWithValue("@DateToday", dateToday);
                sqlCon.Open();
                intDeleteStatement = dataCommand.ExecuteNonQuery();
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return;
            }
            finally
            {
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Adds up every CustomerTransaction amount for one customer in one currency. No matching
        /// rows give 0, and so does a SqlException, so callers cannot tell an empty history from a
        /// failed query by the return value alone.
        /// </summary>
        Double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlConnection sqlCon = new SqlConnection();
            sqlCon = ConnectToDatabase(databaseConnection2);
            
            double customerBalance = 0;

            SqlDataReader sqlReader;
            string transactionGet;
            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = sqlCon;
                dataCommand.CommandType = CommandType.Text;
                transactionGet = "";
                transactionGet = "SELECT Amount FROM CustomerTransaction" 
                +" WHERE CustomerID = @CustomerID AND Currency = @Currency";
          
                    dataCommand.CommandText = String.Format(transactionGet, Name);
                    // Null arguments are sent as empty strings so that both parameters are always
                    // supplied.
                    dataCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    dataCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCon.Open();
                    sqlReader = dataCommand.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        while (sqlReader.Read())
                        {
                            customerBalance = Convert.ToDouble(sqlReader["Amount"].ToString()) + customerBalance;

                        }
                    }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return 0;
            }
            finally
            {
                sqlCon.Close();
            }
            return customerBalance;
        }

        /// <summary>
        /// Issues the next post number from a single sequence shared by agreement, service and fee
        /// posts. It takes the latest Number from each table through GetLatestValue, keeps the
        /// largest and adds one. With 41, 57 and 12 the result is "58"; if all three tie at 5, the
        /// result is "6".
        /// </summary>
        private string GetNewPostNumber()
        {
            long billPostNumber;
            long servicePostNumber;
            long feePostNumber;

            long longBillPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            servicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            feePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            billPostNumber = longBillPostNumber;
            // The second comparison is made against billPostNumber, which already holds the larger
            // of the first two values, so after both checks it holds the maximum of all three.
            if (servicePostNumber > longBillPostNumber)
                billPostNumber = servicePostNumber;
            if (feePostNumber > billPostNumber)
                billPostNumber = feePostNumber;
            
            billPostNumber = billPostNumber + 1;

            return billPostNumber.ToString();
        }
    
    }
}
