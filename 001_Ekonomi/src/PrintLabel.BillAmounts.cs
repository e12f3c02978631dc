/*
 * Computes money totals and counts for a bill, updates flags on search-order results, sums a
 * customer's transactions in one currency and works out the next post number. Every method gets
 * its connection from ConnectToDatabase(databaseConnection2) and sends its values as SQL
 * parameters. Each try block opens the connection, reads or updates, and closes it again in
 * finally, so the same connection object can be reused by the next block. A SqlException is passed
 * to SqlExceptionError and turns into a neutral result: an all-zero array, a zero balance or no
 * update. The other helpers share no state with GetBillAmountArray.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using ZXing;

namespace Ekonomi {
    public partial class PrintLabel : Form {

        /// <summary>
        /// Builds a 19-slot array of bill totals by running up to nine queries in a fixed order,
        /// each adding to running accumulators. The type argument picks how far it goes: 1, 2, 3 or
        /// 8 stop after the bill's own rows; 10, 11 or 18 stop after reminder fees; 4, 5, 6 or 9
        /// stop after credits. Any other value runs every query, including payments. Later slots
        /// are computed from accumulators filled by earlier blocks, so the query order must stay as
        /// it is.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type) {
            SqlConnection cn = new SqlConnection();
            // sum holds net amounts, rowsum amounts including VAT, vat the VAT alone and counter
            // the number of rows. sum2 and vat2 collect credited net amounts and credited VAT, and
            // credits collects payments.
            double pricea = 0, sum = 0, vat = 0, rowsum = 0, rowsum2 = 0, counter = 0, credits = 0, sum2 = 0, vat2 = 0;
            double[] arr = new double[19];
            short i;
            for (i = 0; i < arr.Length; i++) {
                arr[i] = 0;
            }
            // Returned in place of arr when any query raises a SqlException, so the caller gets
            // zeros and never a partly filled result.
            double[] errarr = new double[19];
            for (i = 0; i < errarr.Length; i++) {
                errarr[i] = 0;
            }

            cn = ConnectToDatabase(databaseConnection2);

            // Agreements
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," +
                    "AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent " +
                    "FROM AgreementPost " +
                    "WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The format string has no placeholders, so the command text is the SQL unchanged.
                cm.CommandText = string.Format(strSQL, this.Name);
                // A null bill ID is sent as an empty string rather than as a null parameter.
                cm.Parameters.AddWithValue("@BillID", billID ?? "");
                cn.Open();
                SqlDataReader dr2 = cm.ExecuteReader();
                if (dr2.HasRows) {
                    while (dr2.Read()) {
                        // Only SqlException is caught. A value that cannot be converted, such as a
                        // DBNull column (its ToString is empty), throws FormatException out of
                        // this method, though finally still closes the connection.
                        short billIntervallDays = Convert.ToInt16(dr2["BillIntervallDays"].ToString());
                        DateTime CompletionDate;

                        // The row's net price comes from CalculateAgreementPrice, which receives
                        // the price, amount, discount, billing interval and interval days of this
                        // agreement row.
                        pricea = CalculateAgreementPrice(Convert.ToDouble(dr2["Price"].ToString()), Convert.ToDouble(dr2["Amount"].ToString()), Convert.ToDouble(dr2["Discount"].ToString()), Convert.ToDouble(dr2["BillIntervall"].ToString()), Convert.ToDouble(dr2["BillIntervallDays"].ToString()));
                        sum = sum + pricea;
                        // Gross for the row is net times (100 + VAT%) / 100. For example, a net of
                        // 100 at 25% adds 125 to rowsum, and the next line adds 25 to vat.
                        rowsum = ((Convert.ToDouble(dr2["VatPercent"].ToString()) + 100) / 100) * pricea + rowsum;
                        vat = Convert.ToDouble(dr2["VatPercent"].ToString()) * pricea / 100 + vat;
                        counter = counter + 1;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                // Closing here lets the next block call Open on the same connection again.
                cn.Close();
            }

            // Services
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                    "FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");

                cn.Open();
                SqlDataReader dr2 = cm.ExecuteReader();
                if (dr2.HasRows) {
                    while (dr2.Read()) {
                        // Net for a service row is price times amount, reduced by the discount
                        // percent. For example, price 50 and amount 4 give 200, and a 10% discount
                        // gives 0.9 * 200 = 180.
                        double pricea2 = Convert.ToDouble(dr2["Price"].ToString()) * Convert.ToDouble(dr2["Amount"].ToString());

                        pricea = ((100 - Convert.ToDouble(dr2["Discount"].ToString())) / 100) * pricea2;
                        sum = sum + pricea;
                        rowsum = ((Convert.ToDouble(dr2["VatPercent"].ToString()) + 100) / 100) * pricea + rowsum;
                        vat = Convert.ToDouble(dr2["VatPercent"].ToString()) * pricea / 100 + vat;
                        counter = counter + 1;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // Fees
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent " +
                    "FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");

                cn.Open();
                SqlDataReader dr3 = cm.ExecuteReader();
                if (dr3.HasRows) {
                    while (dr3.Read()) {
                        // Fee rows have no amount or discount, so the price is the net amount as
                        // it stands.
                        pricea = Convert.ToDouble(dr3["Price"].ToString());
                        sum = sum + pricea;
                        rowsum = ((Convert.ToDouble(dr3["VatPercent"].ToString()) + 100) / 100) * pricea + rowsum;
                        vat = Convert.ToDouble(dr3["VatPercent"].ToString()) * pricea / 100 + vat;
                        counter = counter + 1;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // These slots cover only the bill's own agreement, service and fee rows, with no
            // reminders, credits or payments.
            arr[1] = vat;
            arr[2] = sum;
            arr[3] = rowsum;
            arr[8] = counter;

            // Callers that need only these slots are spared the remaining queries.
            if (type == 1 || type == 2 || type == 3 || type == 8) {
                return arr;
            }

            // BillRemind Fees
            double sum2x = 0, vat2x = 0;
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                // Only fees tied to a reminder of this bill count, and only when that reminder is
                // active, billed and not terminated.
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' " +
                    "AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' " +
                    "AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");
                cn.Open();
                SqlDataReader dr3 = cm.ExecuteReader();
                if (dr3.HasRows) {
                    while (dr3.Read()) {
                        pricea = Convert.ToDouble(dr3["Price"].ToString());
                        sum2x = sum2x + pricea;
                        vat2x = ((Convert.ToDouble(dr3["VatPercent"].ToString()) + 100) / 100) * pricea + vat2x;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // Slot 10 is net including reminder fees, and slot 11 is gross including them; for
            // example, rowsum 125 plus a 10 reminder fee at 0% VAT gives 135.
            arr[10] = sum2x + sum;
            arr[11] = vat2x + rowsum;
            arr[18] = vat2x;

            if (type == 10 || type == 11 || type == 18) {
                return arr;
            }

            // Credit Agreements
            try {
                // Credits are found through CreditAgreementPost rows on an active, non-terminated
                // credit bill that point at agreement rows of this bill. Each credited row is
                // priced exactly as in the Agreements block.
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," +
                    "AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent " +
                    "FROM CreditAgreementPost, AgreementPost, CreditBill " +
                    "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                    "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' " +
                    "AND AgreementPost.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");

                cn.Open();
                SqlDataReader dr2 = cm.ExecuteReader();
                if (dr2.HasRows) {
                    while (dr2.Read()) {
                        DateTime CompletionDate;

                        short billIntervallDays = Convert.ToInt16(dr2["BillIntervallDays"].ToString());

                        pricea = CalculateAgreementPrice(Convert.ToDouble(dr2["Price"].ToString()), Convert.ToDouble(dr2["Amount"].ToString()), Convert.ToDouble(dr2["Discount"].ToString()), Convert.ToDouble(dr2["BillIntervall"].ToString()), Convert.ToDouble(dr2["BillIntervallDays"].ToString()));
                        // rowsum2 holds only the current row's value; the totals that carry over
                        // are sum2 and vat2.
                        rowsum2 = pricea;
                        sum2 = sum2 + pricea;
                        vat2 = Convert.ToDouble(dr2["VatPercent"].ToString()) * pricea / 100 + vat2;
                        // Each credited row lowers counter, so slot 9 nets credited rows off
                        // against the rows counted earlier.
                        counter = counter - 1;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // Credit Services
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                    "FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' " +
                    "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                    "AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");

                cn.Open();
                SqlDataReader dr2 = cm.ExecuteReader();
                if (dr2.HasRows) {
                    while (dr2.Read()) {
                        double pricea2 = Convert.ToDouble(dr2["Price"].ToString()) * Convert.ToDouble(dr2["Amount"].ToString());
                        // Same discount formula as the Services block, applied to the credited
                        // service row.
                        rowsum2 = ((100 - Convert.ToDouble(dr2["Discount"].ToString())) / 100) * pricea2;
                        sum2 = sum2 + rowsum2;
                        vat2 = Convert.ToDouble(dr2["VatPercent"].ToString()) * rowsum2 / 100 + vat2;
                        counter = counter - 1;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // Credit Fees
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent " +
                    "FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' " +
                    "AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                    "AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");
                cn.Open();
                SqlDataReader dr3 = cm.ExecuteReader();
                if (dr3.HasRows) {
                    while (dr3.Read()) {
                        // Credited fees add their price as net and their VAT percent of it to
                        // vat2, and each one lowers counter.
                        rowsum2 = Convert.ToDouble(dr3["Price"].ToString());
                        sum2 = sum2 + rowsum2;
                        vat2 = Convert.ToDouble(dr3["VatPercent"].ToString()) * rowsum2 / 100 + vat2;
                        counter = counter - 1;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // Credit BillPost
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' " +
                    "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' " +
                    "AND CreditBillPost.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");
                cn.Open();
                SqlDataReader dr3 = cm.ExecuteReader();
                if (dr3.HasRows) {
                    while (dr3.Read()) {
                        // For credit bill posts the Vat column is added as an amount, not applied
                        // as a percent, and these rows do not change counter.
                        rowsum2 = Convert.ToDouble(dr3["Price"].ToString());
                        sum2 = sum2 + rowsum2;
                        vat2 = Convert.ToDouble(dr3["Vat"].ToString()) + vat2;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // These slots are taken before credited reminder fees are added to sum2 and vat2, so
            // those fees never reach slots 4 to 6. For example, rowsum 125 with credits sum2 20
            // and vat2 5 gives slot 6 = 100.
            arr[4] = vat - vat2;
            arr[5] = sum - sum2;
            arr[6] = rowsum - sum2 - vat2;
            arr[9] = counter;

            // Callers wanting the credited totals stop here, before reminder credits and payments
            // are read.
            if (type == 4 || type == 5 || type == 6 || type == 9) {
                return arr;
            }

            // Credit BillRemind Fees
            try {
                // Credited fees reached through a reminder of this bill. They are added to sum2,
                // vat2 and counter, so they affect slots 7 and 12 to 16 but not slots 4 to 6 or 9.
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent " +
                    "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill " +
                    "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                    "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' " +
                    "AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' " +
                    "AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");

                cn.Open();
                SqlDataReader dr3 = cm.ExecuteReader();
                if (dr3.HasRows) {
                    while (dr3.Read()) {
                        rowsum2 = Convert.ToDouble(dr3["Price"].ToString());
                        sum2 = sum2 + rowsum2;
                        vat2 = Convert.ToDouble(dr3["VatPercent"].ToString()) * rowsum2 / 100 + vat2;
                        counter = counter - 1;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // Payments
            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                // Every active payment on the bill is summed into credits.
                strSQL = "SELECT Amount FROM Payment " +
                    " WHERE Active = 'True' AND BillID = @BillID";
                cm.CommandText = string.Format(strSQL, this.Name);
                cm.Parameters.AddWithValue("@BillID", billID ?? "");

                cn.Open();
                SqlDataReader dr = cm.ExecuteReader();
                if (dr.HasRows) {
                    while (dr.Read()) {
                        credits = Convert.ToDouble(dr["Amount"].ToString()) + credits;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                return errarr;
            } finally {
                cn.Close();
            }

            // nvat is the gross total of the bill including reminder fees with their VAT.
            double nvat = vat2x + rowsum;
            // Remaining balance: gross minus payments minus all credits. For example, nvat 125,
            // payments 50, sum2 20 and vat2 5 give 125 - 50 - 20 - 5 = 50.
            arr[7] = nvat - credits - sum2 - vat2;
            // Net after credits, including reminder fees. Unlike slot 5, this sum2 also holds
            // credited reminder fees.
            arr[12] = sum2x + sum - sum2;
            arr[13] = nvat - sum2 - vat2;
            arr[14] = sum2;
            arr[15] = vat2;
            arr[16] = vat2 + sum2;
            arr[17] = credits;

            // Reached only when type matched none of the early exits; every slot listed above is
            // filled by this point.
            return arr;
        }


        /// <summary>
        /// Clears the New flag on active search-order results, in one of two modes. Auto mode
        /// clears results that have been opened. Days mode clears results created before a cutoff.
        /// With neither mode set, it returns without touching the database.
        /// </summary>
        private void SearchResultUnmarkNew() {
            bool id = true;

            SqlCommand cm;
            SqlConnection cn = new SqlConnection();

            string strSQLCondition;
            DateTime dt = DateTime.Now;
            // Auto is tested first, so if both flags are set the Opened condition wins and the day
            // cutoff is ignored.
            if (boolUnmarkNewAuto == id) {
                strSQLCondition = " AND Opened = 'True'";
            } else if (boolUnmarkNewDays == id) {
                DateTime intincrement = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dt = intincrement.AddDays(-intUnmarkNewDays);
                // The condition is appended to the WHERE clause, so the cutoff applies together
                // with Active = 'True'.
                strSQLCondition = " AND DateCreated < @DateCreated";
            } else {
                // We actually should not be able to come here
                return;
            }

            cn = ConnectToDatabase(databaseConnection2);

            try {
                cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL;
                strSQL = "UPDATE SearchOrderAgreementResult SET New = 'False' " +
                    "WHERE Active = 'True'" + strSQLCondition;
                cm.CommandText = string.Format(strSQL, this.Name);
                // The date parameter is added in both modes. In Auto mode it is still the current
                // time, and the SQL does not refer to it.
                cm.Parameters.AddWithValue("@DateCreated", dt);

                cn.Open();
                // The number of updated rows is not used.
                int returnValue = cm.ExecuteNonQuery();
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
            } finally {
                cn.Close();
            }
        }

        /// <summary>
        /// Marks finalised, active results as inactive once their search-order agreement has
        /// Inactive set and InactiveDays days have passed since the result was created. For
        /// example, with InactiveDays 14, a result created 20 days ago qualifies and one created 10
        /// days ago does not.
        /// </summary>
        private void SearchResultMarkInactive() {
            SqlCommand cm;
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            // Mark Old Results as Inactive (at DateCreated + InactiveDays)
            try {
                cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                DateTime date = DateTime.Now;
                // UPDATE ... FROM joins each result to its agreement, so the agreement's
                // InactiveDays and Inactive flag apply row by row.
                strSQL = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' " +
                "AND SearchOrderAgreementResult.Finalised = 'True' " +
                "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                "AND SearchOrderAgreement.Inactive = 'True' " +
                "AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Date";
                cm.CommandText = string.Format(strSQL, this.Name);
                // The current time is passed as a parameter, so the comparison uses the client's
                // clock.
                cm.Parameters.AddWithValue("@Date", date);

                cn.Open();
                int returnValue = cm.ExecuteNonQuery();
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
            } finally {
                cn.Close();
            }
        }

        /// <summary>
        /// Returns the sum of every Amount in CustomerTransaction for one customer in one currency;
        /// for example, rows 100 and -40 give 60. No Active filter is applied, so every matching
        /// row counts.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency) {
            double balance = 0;
            SqlConnection cn = new SqlConnection();

            cn = ConnectToDatabase(databaseConnection2);

            try {
                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT Amount FROM CustomerTransaction " +
                    "WHERE CustomerID = @CustomerID AND Currency = @Currency";
                cm.CommandText = string.Format(strSQL, this.Name);
                // A null customer ID or currency is sent as an empty string.
                cm.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cm.Parameters.AddWithValue("@Currency", currency ?? "");
                cn.Open();
                SqlDataReader dr = cm.ExecuteReader();
                if (dr.HasRows) {
                    while (dr.Read()) {
                        balance = Convert.ToDouble(dr["Amount"].ToString()) + balance;
                    }
                }
            } catch (SqlException sqlexc) {
                SqlExceptionError(sqlexc);
                // A database error returns 0, which the caller cannot tell apart from a real zero
                // balance.
                return 0;
            } finally {
                cn.Close();
            }
            return balance;
        }

        /// <summary>
        /// Picks the next post number, shared across agreement, service and fee posts. It takes the
        /// largest of the latest Number in each of the three tables and adds one. For example, 120,
        /// 135 and 98 give "136".
        /// </summary>
        private string GetNewPostNumber() {
            // Whatever GetLatestValue returns must convert with Convert.ToInt64, or this method
            // throws.
            Int64 AgreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            Int64 ServicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            Int64 FeePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            Int64 temp0 = AgreementPostNumber;
            // The comparisons are strict, so on a tie the earlier value is kept; either way the
            // number is the same.
            if (ServicePostNumber > AgreementPostNumber) {
                temp0 = ServicePostNumber;
            }

            if (FeePostNumber > temp0) {
                temp0 = FeePostNumber;
            }

            Int64 temp = temp0 + 1;
            return temp.ToString();
        }

    }
}
