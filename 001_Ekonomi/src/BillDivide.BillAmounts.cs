/*
 * Works out the money figures for one bill and keeps search-result flags and post numbers up to
 * date, all as part of the BillDivide form. GetBillAmountArray sums active agreement, service and
 * fee posts. It then subtracts credited posts and adds payments, running one query at a time
 * against a single connection from ConnectToDatabase(databaseConnection2). The search-result
 * methods run one UPDATE each. GetCustomerTransactionBalance sums one customer's transactions in
 * one currency. GetNewPostNumber picks the next number across the three post tables. Every method
 * sends an SqlException to SqlExceptionError and then returns a default instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillDivide : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds a 19-slot array of bill figures in stages, and type chooses where to stop. Types
        /// 1, 2, 3 and 8 stop after the post totals. Types 10, 11 and 18 stop after the billed
        /// reminder fees. Types 4, 5, 6 and 9 stop after the credit queries. Any other type,
        /// including 0, 7 and 12 to 17, runs through to the payments. Slots that belong to a later
        /// stage are still zero when the method returns early. If any query throws an SqlException,
        /// the whole result is replaced by an all-zero array.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            /*
                        0 = balance,
                        1 = total agreement vat,
                        2 = total agreement amount,
                        3 = total agreement amount with vat,
                        4 = total agreement vat billed,
                        5 = total agreement amount not billed,
                        6 = total agreement amount with vat not billed,
                        7 = total agreement amount with vat not billed only bill,
                        8 = total agreement account,
                        9 = total agreement account billed,
                        10 = total service amount not billed,
                        11 = total service amount with vat not billed,
                        12 = total service amount not billed only bill,
                        13 = total service amount with vat not billed only bill,
                        14 = total billed amount not vat,
                        15 = total billed vat,
                        16 = total billed amount,
                        17 = paid,
                        18 = total service vat
                    */
            double[] arrayValue = new double[19];
            // arrayValue is never filled with results; it is the all-zero array returned from
            // every catch block below, so a failure in a late query also discards the sums from
            // earlier ones.
            for (short icount = 0; icount < arrayValue.Length; icount++)
            {
                arrayValue[icount] = 0D;
            }


            // Every query block below reuses this one connection. Each block opens it, and its
            // finally closes it again, so the connection is closed before the next block calls
            // Open.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // totalAgreement collects net amounts, totalAgreementVat the amounts including VAT,
            // and totalAgreementVat2 the VAT alone; a row of 800 at 25 percent adds 800, 1000 and
            // 200 to them.
            double totalAgreement = 0D;
            double totalAgreementVat = 0D;
            double totalAgreementVat2 = 0D;
            double agreementAmount = 0D;
            double billedAmount = 0D;
            double serviceAmount = 0D;
            double feeAmount = 0D;
            double payment = 0D;
            double serviceOnlyBillAmount = 0D;
            double billedAmountVat = 0D;

            double feeAmountOnlyBill = 0D;
            double feeAmountVatOnlyBill = 0D;

            // Counts posts as a double: each active agreement, service and fee post adds one, and
            // each credited post takes one away.
            double billedAgreementCount = 0D;

            double[] returnValue = new double[19];
            // returnValue is written stage by stage, so a slot is set only once the code has
            // passed the query it depends on.
            for (short icount = 0; icount < returnValue.Length; icount++)
            {
                returnValue[icount] = 0D;
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The query text has no format placeholders, so string.Format leaves it unchanged;
                // the bill id reaches SQL Server only through the @BillID parameter.
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        short intervallDays = 0;
                        intervallDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                        // The net line amount for an agreement post comes from
                        // CalculateAgreementPrice, fed with the row's price, amount, discount,
                        // billing interval and interval days, all parsed as doubles from their
                        // string form.
                        agreementAmount = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));

                        totalAgreement += agreementAmount;
                        // VatPercent is a percentage, so (VatPercent + 100) / 100 is the gross
                        // factor; 25 gives 1.25 and turns 800 net into 1000.
                        totalAgreementVat += (((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * agreementAmount);
                        totalAgreementVat2 += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * agreementAmount) / 100;

                        billedAgreementCount = billedAgreementCount + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // SqlExceptionError handles the error, and the all-zero arrayValue is returned, so
                // callers cannot tell a failed query from an empty bill.
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                // The finally closes the connection even after the early return in the catch,
                // leaving it ready for the next block to open.
                sqlConnection.Close();
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // A service line is price times amount, for example 50 times 4 giving 200
                        // before discount.
                        serviceAmount = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
                        // Discount is a percentage taken off, so 10 leaves 90 percent: 0.9 times
                        // 200 gives 180, which is then added to the same totals as agreement
                        // posts.
                        agreementAmount = (100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100 * serviceAmount;

                        totalAgreement += agreementAmount;
                        totalAgreementVat += (((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * agreementAmount);
                        totalAgreementVat2 += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * agreementAmount) / 100;

                        billedAgreementCount = billedAgreementCount + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // Fee posts carry only a price and a VAT percent, so the price itself is
                        // the net line amount.
                        agreementAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        totalAgreement += agreementAmount;
                        totalAgreementVat += (((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * agreementAmount);
                        totalAgreementVat2 += (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * agreementAmount) / 100;
                        billedAgreementCount = billedAgreementCount + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            // The first stage fills slots 1, 2, 3 and 8 from the active agreement, service and fee
            // posts on this bill.
            returnValue[1] = totalAgreementVat2;
            returnValue[2] = totalAgreement;
            returnValue[3] = totalAgreementVat;
            returnValue[8] = billedAgreementCount;

            // These types need nothing beyond the post totals, so the credit, reminder and payment
            // queries are skipped.
            if (type == 1 || type == 2 || type == 3 || type == 8)
                return returnValue;

            //--------------------FETCH ALL BILLED REMINDS INCLUDED IN BILL------------------------

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Picks fee posts that belong to a reminder rather than directly to the bill,
                // counting only reminders that are active, billed and not terminated for this
                // bill.
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        feeAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        feeAmountOnlyBill = feeAmountOnlyBill + feeAmount;
                        // Reminder fees are kept apart from totalAgreement: feeAmountOnlyBill
                        // holds the net sum, and feeAmountVatOnlyBill holds the sum including VAT.
                        feeAmountVatOnlyBill = (((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100) * feeAmount) + feeAmountVatOnlyBill;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Slots 10 and 11 add the reminder fees to the post totals. Slot 18 holds only the
            // reminder fees including VAT.
            returnValue[10] = feeAmountOnlyBill + totalAgreement;
            returnValue[11] = feeAmountVatOnlyBill + totalAgreementVat;
            returnValue[18] = feeAmountVatOnlyBill;

            if (type == 10 || type == 11 || type == 18)
                return returnValue;

            //-------------------------FETCH ALL CREDITED AMOUNT---------------------------------------

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Finds agreement posts of this bill that appear on an active, non-terminated
                // credit bill. The credited value is recalculated from the agreement post's own
                // fields, not read from the credit row.
                strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        short intervallDays = 0;
                        intervallDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());

                        agreementAmount = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));

                        // billedAmount gathers the net value of everything credited, and
                        // billedAmountVat gathers its VAT. Both are later subtracted from the bill
                        // totals.
                        billedAmount = billedAmount + agreementAmount;
                        billedAmountVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * agreementAmount) / 100 + billedAmountVat;

                        // Each credited post cancels the one it added to the count in the first
                        // stage.
                        billedAgreementCount = billedAgreementCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        serviceAmount = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());

                        // Credited service lines use the same price, amount and discount formula
                        // as active service posts above, so a credited line cancels exactly what
                        // it added.
                        serviceOnlyBillAmount = (100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100 * serviceAmount;

                        billedAmount = billedAmount + serviceOnlyBillAmount;
                        billedAmountVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * serviceOnlyBillAmount) / 100 + billedAmountVat;

                        billedAgreementCount = billedAgreementCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Credited fee posts are the fee posts of this bill linked from CreditFeePost rows
                // on an active, non-terminated credit bill.
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        feeAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        billedAmount = billedAmount + feeAmount;
                        billedAmountVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * feeAmount) / 100 + billedAmountVat;
                        billedAgreementCount = billedAgreementCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Credit bill lines are tied straight to the bill, with no underlying post, and
                // are added to the credited net and VAT sums.
                strSQL = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        billedAmount = billedAmount + Convert.ToDouble(sqlDataReader["Price"].ToString());
                        // Unlike the other queries, Vat here is read as an amount and added as it
                        // stands; no percentage is applied.
                        billedAmountVat = Convert.ToDouble(sqlDataReader["Vat"].ToString()) + billedAmountVat;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Slots 4 to 6 net the credits against the post totals; with 1000 gross, 200 VAT and
            // 400 net plus 100 VAT credited, slot 4 is 100, slot 5 is 400 and slot 6 is 500.
            returnValue[4] = totalAgreementVat2 - billedAmountVat;
            returnValue[5] = totalAgreement - billedAmount;
            returnValue[6] = totalAgreementVat - billedAmount - billedAmountVat;

            returnValue[9] = billedAgreementCount;

            // These types stop before the credited reminders and the payments. This means the
            // reminder credits below never reach slots 4 to 6 or 9.
            if (type == 4 || type == 5 || type == 6 || type == 9)
                return returnValue;

            //-----------------------FETCH ALL CREDITED REMIND---------------------------------------

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Credited reminder fees are found through BillRemind back to Bill. They add to
                // billedAmount and billedAmountVat, so they only affect slots 7 and 12 to 16.
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        feeAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        billedAmount = billedAmount + feeAmount;
                        billedAmountVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * feeAmount) / 100 + billedAmountVat;

                        billedAgreementCount = billedAgreementCount - 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            //-----------------------FETCH ALL PAYMENT---------------------------------------
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // Sums every active payment row on the bill; rows with negative amounts would
                // lower the total.
                strSQL = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", billID);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        payment = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + payment;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return arrayValue;
            }
            finally
            {
                sqlConnection.Close();
            }

            // totalBilled is the gross amount charged: posts including VAT plus reminder fees
            // including VAT.
            double totalBilled = feeAmountVatOnlyBill + totalAgreementVat;

            // Slot 7 is what is still owed after payments and credits. With totalBilled 1062.5,
            // payment 300 and 400 net plus 100 VAT credited, it is 1062.5 - 300 - 500 = 262.5.
            returnValue[7] = totalBilled - payment - billedAmount - billedAmountVat;
            // Slot 12 is the net amount not credited, including reminder fees; slot 13 is the same
            // figure gross, still before payments.
            returnValue[12] = feeAmountOnlyBill + totalAgreement - billedAmount;
            returnValue[13] = totalBilled - billedAmount - billedAmountVat;

            // Slots 14 to 16 show the credited net, its VAT and their sum, including the credited
            // reminders; slot 17 is the payment total.
            returnValue[14] = billedAmount;
            returnValue[15] = billedAmountVat;
            returnValue[16] = billedAmountVat + billedAmount;
            returnValue[17] = payment;

            return returnValue;
        }        

        /// <summary>
        /// Clears the New flag on active search results. Auto mode clears those already opened; day
        /// mode clears those created before now minus intUnmarkNewDays; with neither mode set it
        /// returns without touching the database. Auto mode wins when both flags are set.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool boolInput = true;
            string strSQLDate;
            DateTime dateValue = DateTime.Now;

            if (boolUnmarkNewAuto == boolInput)
            {
                strSQLDate = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == boolInput)
            {
                DateTime localDate = DateTime.Now;
                // The cutoff lies the set number of days in the past, so only older results
                // qualify.
                dateValue = localDate.AddDays(-intUnmarkNewDays);

                strSQLDate = " AND DateCreated < @DateCreated";
            }
            else
                return;

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // strSQLDate starts with a space and is appended after the fixed WHERE clause, so
                // it narrows the update further and never widens it.
                strSQL = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + strSQLDate;
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                // The parameter is bound in both modes. In auto mode the SQL text does not
                // reference @DateCreated, so its value plays no part in which rows change.
                sqlCommand.Parameters.AddWithValue("@DateCreated", dateValue);

                sqlConnection.Open();
                int recordEffected = sqlCommand.ExecuteNonQuery();

            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on active, finalised search results whose parent agreement search has
        /// Inactive set, once DateCreated plus that search's InactiveDays lies before now. A result
        /// created 31 days ago with InactiveDays 30 is marked; one created 29 days ago is not. SQL
        /// errors are passed to SqlExceptionError, and nothing is returned.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                DateTime localDate = DateTime.Now;

                // The UPDATE ... FROM join lets the filter read InactiveDays and Inactive from
                // SearchOrderAgreement while changing only SearchOrderAgreementResult rows.
                strSQL = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                    " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True'" +
                    " AND SearchOrderAgreementResult.Finalised = 'True'" +
                    " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND" +
                    " DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated)" +
                    " < @LocalDate";

                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                // The cutoff uses the client's local clock, not the server's, so DateCreated is
                // compared against the time on the machine running the form.
                sqlCommand.Parameters.AddWithValue("@LocalDate", localDate);

                sqlConnection.Open();
                int recordEffected = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Returns the plain sum of Amount over every transaction for the customer in the given
        /// currency; no rows give 0. Rows are not filtered on any Active column here.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double balance = 0D;

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                sqlCommand.CommandText = string.Format(strSQL, this.Name);
                // A null argument is bound as DBNull. Under SQL Server's default settings an
                // equality test against NULL matches no rows, so a null customer or currency
                // yields a balance of 0.
                sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);

                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        balance = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // On a database error the method returns 0, the same value as a customer with no
                // transactions.
                return 0D;
            }
            finally
            {
                sqlConnection.Close();
            }

            return balance;
        }

        /// <summary>
        /// Picks one number above the highest of the latest Number values from AgreementPost,
        /// ServicePost and FeePost, so the three post kinds draw from one shared series. With
        /// latest values 120, 135 and 98, the result is "136".
        /// </summary>
        private string GetNewPostNumber()
        {
            long intAP = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long intSP = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long intFP = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            // The running maximum starts at the agreement value and is raised by each larger value
            // in turn, so ties keep the earlier one and give the same result.
            long longNumber = intAP;

            if (intSP > intAP)
            {
                longNumber = intSP;
            }

            if (intFP > longNumber)
            {
                longNumber = intFP;
            }

            // Adds one to the maximum and returns it as text without padding.
            longNumber = longNumber + 1;

            return longNumber.ToString();
        }

    }
}
