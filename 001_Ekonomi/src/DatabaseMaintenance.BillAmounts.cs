/*
 * Computes a bill's amounts from its database rows and runs a few small maintenance updates on
 * search results, customer balances and post numbers. GetBillAmountArray builds a 19-slot result
 * in stages: invoiced posts, then reminder fees, then credits, then payments. It returns early
 * once the slot asked for by its type argument has been filled. Every query in the class opens a
 * connection from ConnectToDatabase, reads or updates, and closes it in a finally block. Database
 * errors go to SqlExceptionError, and the method then returns a neutral value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using BarcodeLib;
using System.Management;

namespace Ekonomi
{
    public partial class DatabaseMaintenance : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns amounts for one bill, indexed by slot: 1 VAT, 2 excluding VAT, 3 including VAT,
        /// 8 line count, 10 and 11 totals with billed reminder fees, 18 reminder fees with VAT, 4
        /// to 6 remaining VAT, net and gross after credits, 9 lines not credited, 7 amount still
        /// owed after payments, 12 and 13 net and gross after credits including reminder fees, 14
        /// to 16 credited net, VAT and gross, and 17 paid. Slot 0 is never written. Slots belonging
        /// to a stage after the early return for the given type stay 0, so callers should read only
        /// the slot they asked for or an earlier one. Types with no early return, such as 7 or 12
        /// to 17, run every query.
        /// </summary>
        double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection myConnection2 = new SqlConnection();
            // The connection returned by ConnectToDatabase replaces the empty one just built. Each
            // block below reuses it, opening it before its query and closing it in finally, so
            // only one reader is ever open on it.
            myConnection2 = ConnectToDatabase(databaseConnection2);

            //Amount and VAT arrays
            short i;
            // AmountExclVAT holds the current row's net amount. The three totals and the line
            // count add up across agreement, service and fee posts.
            double AmountExclVAT = 0,TotalExclVAT = 0,TotalInclVAT = 0,TotalVAT = 0;
            double TotalBillLines = 0;
            double RemindFeeExclVAT = 0, RemindFeeInclVAT = 0;
            double CreditExclVAT = 0, CreditVAT = 0;
            double AmountPaid = 0;
            double myFeePostPrice;
            double[] BillAmount = new double[19];
            // EmptyAmount is returned whenever a query raises SqlException, so the caller gets all
            // zeros instead of partly summed stages.
            double[] EmptyAmount = new double[19];
            for (i = 0; i <= BillAmount.Length - 1; i++)
            {
                BillAmount[i] = 0;
            }
            for (i = 0; i <= EmptyAmount.Length - 1; i++)
            {
                EmptyAmount[i] = 0;
            }
            //DataReader
            SqlDataReader myReader4;
            SqlDataReader myReader5;
            SqlDataReader myReader6;
            SqlDataReader myReader9;
            SqlDataReader myReader11;
            SqlDataReader myReader12;
            SqlDataReader myReader13;
            SqlDataReader myReader14;
            SqlDataReader myReader15;
            SqlDataReader myReader19;

            //agreement posts
            try
            {
                SqlCommand myCommand9 = new SqlCommand();
                myCommand9.Connection = myConnection2;
                myCommand9.CommandType = CommandType.Text;
                string SQLCmd9 = "";
                SQLCmd9 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The SQL text has no format placeholders, so String.Format leaves it unchanged.
                // The bill ID reaches the query only through the @BillID parameter.
                myCommand9.CommandText = String.Format(SQLCmd9, this.Name);
                // A null billID is sent as an empty string rather than DBNull.
                myCommand9.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader9 = myCommand9.ExecuteReader();
                if (myReader9.HasRows)
                {
                    short myBillIntervallDays;
                    while (myReader9.Read())
                    {
                        myBillIntervallDays = Convert.ToInt16(myReader9["BillIntervallDays"].ToString());
                        // The agreement row's net amount comes from CalculateAgreementPrice,
                        // called with price, amount, discount, billing interval and interval days
                        // in that order.
                        AmountExclVAT = CalculateAgreementPrice(Convert.ToDouble(myReader9["Price"].ToString()), Convert.ToDouble(myReader9["Amount"].ToString()), Convert.ToDouble(myReader9["Discount"].ToString()), Convert.ToDouble(myReader9["BillIntervall"].ToString()), Convert.ToDouble(myReader9["BillIntervallDays"].ToString()));
                        TotalExclVAT += AmountExclVAT;
                        // Gross and VAT are derived from the row's VatPercent. For VatPercent 25
                        // and a net amount of 200, gross rises by 1.25 × 200 = 250 and VAT by 25 ×
                        // 200 / 100 = 50.
                        TotalInclVAT = (Convert.ToDouble(myReader9["VatPercent"].ToString()) + 100) / 100 * AmountExclVAT + TotalInclVAT;
                        TotalVAT = Convert.ToDouble(myReader9["VatPercent"].ToString()) * AmountExclVAT / 100 + TotalVAT;
                        TotalBillLines += 1;
                    }
                }
            }
            catch (SqlException SEx9)
            {
                // After the error is reported, the zero array is returned and finally still closes
                // the connection. Exceptions other than SqlException, such as a failed Convert on
                // a column value, are not caught here and propagate after the connection is
                // closed.
                SqlExceptionError(SEx9);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //service posts
            try
            {
                SqlCommand myCommand8 = new SqlCommand();
                myCommand8.Connection = myConnection2;
                myCommand8.CommandType = CommandType.Text;
                string SQLCmd8 = "";
                SQLCmd8 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand8.CommandText = String.Format(SQLCmd8, this.Name);
                myCommand8.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader4 = myCommand8.ExecuteReader();
                if (myReader4.HasRows)
                {
                    while (myReader4.Read())
                    {
                        double myPrice;
                        // A service line is unit price times quantity, reduced by a percentage
                        // discount. For price 50, amount 4 and discount 10, that gives 200 × 0.9 =
                        // 180 net.
                        myPrice = Convert.ToDouble(myReader4["Price"].ToString()) * Convert.ToDouble(myReader4["Amount"].ToString());
                        AmountExclVAT = ((100 - Convert.ToDouble(myReader4["Discount"].ToString())) / 100) * myPrice;
                        TotalExclVAT += AmountExclVAT;
                        TotalInclVAT = (Convert.ToDouble(myReader4["VatPercent"].ToString()) + 100) / 100 * AmountExclVAT + TotalInclVAT;
                        TotalVAT = Convert.ToDouble(myReader4["VatPercent"].ToString()) * AmountExclVAT / 100 + TotalVAT;
                        TotalBillLines += 1;
                    }
                }
            }
            catch (SqlException SEx8)
            {
                SqlExceptionError(SEx8);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //fee posts
            try
            {
                SqlCommand myCommand10 = new SqlCommand();
                myCommand10.Connection = myConnection2;
                myCommand10.CommandType = CommandType.Text;
                string SQLCmd10 = "";
                SQLCmd10 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand10.CommandText = String.Format(SQLCmd10, this.Name);
                myCommand10.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader6 = myCommand10.ExecuteReader();
                if (myReader6.HasRows)
                {
                    while (myReader6.Read())
                    {
                        // A fee post counts as its flat price, with no quantity or discount
                        // applied.
                        AmountExclVAT = Convert.ToDouble(myReader6["Price"].ToString());
                        TotalExclVAT += AmountExclVAT;
                        TotalInclVAT = (Convert.ToDouble(myReader6["VatPercent"].ToString()) + 100) / 100 * AmountExclVAT + TotalInclVAT;
                        TotalVAT = Convert.ToDouble(myReader6["VatPercent"].ToString()) * AmountExclVAT / 100 + TotalVAT;
                        TotalBillLines += 1;
                    }
                }
            }
            catch (SqlException SEx10)
            {
                SqlExceptionError(SEx10);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Bill totals
            BillAmount[1] = TotalVAT;
            BillAmount[2] = TotalExclVAT;
            BillAmount[3] = TotalInclVAT;
            BillAmount[8] = TotalBillLines;
            // Types 1, 2, 3 and 8 need only the invoiced post totals, so the reminder, credit and
            // payment queries are skipped.
            if (type == 1 || type == 2 || type == 3 || type == 8)
            {
                return BillAmount;
            }

            //Billed reminder fee posts
            try
            {
                SqlCommand myCommand15 = new SqlCommand();
                myCommand15.Connection = myConnection2;
                myCommand15.CommandType = CommandType.Text;
                string SQLCmd15 = "";
                // Only fees attached to this bill's reminders that are active, billed and not
                // terminated are counted. They go into separate totals, so slots 2 and 3 keep the
                // bill lines alone, and they do not change the line count.
                SQLCmd15 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                myCommand15.CommandText = String.Format(SQLCmd15, this.Name);
                myCommand15.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader15 = myCommand15.ExecuteReader();
                if (myReader15.HasRows)
                {
                    while (myReader15.Read())
                    {
                        AmountExclVAT = Convert.ToDouble(myReader15["Price"].ToString());
                        RemindFeeExclVAT += AmountExclVAT;
                        RemindFeeInclVAT = (Convert.ToDouble(myReader15["VatPercent"].ToString()) + 100) / 100 * AmountExclVAT + RemindFeeInclVAT;
                    }
                }
            }
            catch (SqlException SEx15)
            {
                SqlExceptionError(SEx15);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Totals including reminder fees
            BillAmount[10] = RemindFeeExclVAT + TotalExclVAT;
            BillAmount[11] = RemindFeeInclVAT + TotalInclVAT;
            BillAmount[18] = RemindFeeInclVAT;

            // Types 10, 11 and 18 stop here. Slots 10 and 11 add the reminder fees to the bill
            // totals.
            if (type == 10 || type == 11 || type == 18)
            {
                return BillAmount; //exit sub
            }

            //Invoiced by credit agreement posts
            try
            {
                SqlCommand myCommand14 = new SqlCommand();
                myCommand14.Connection = myConnection2;
                myCommand14.CommandType = CommandType.Text;
                string SQLCmd14 = "";
                // Selects this bill's agreement posts that are linked to an active, non-terminated
                // credit bill. Their net amount uses the same CalculateAgreementPrice call as the
                // invoiced rows, so a credit cancels the amount the post was invoiced at.
                SQLCmd14 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                myCommand14.CommandText = String.Format(SQLCmd14, this.Name);
                myCommand14.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader14 = myCommand14.ExecuteReader();
                if (myReader14.HasRows)
                {
                    short myBillIntervallDays;
                    while (myReader14.Read())
                    {
                        myBillIntervallDays = Convert.ToInt16(myReader14["BillIntervallDays"].ToString());
                        AmountExclVAT = CalculateAgreementPrice(Convert.ToDouble(myReader14["Price"].ToString()), Convert.ToDouble(myReader14["Amount"].ToString()), Convert.ToDouble(myReader14["Discount"].ToString()), Convert.ToDouble(myReader14["BillIntervall"].ToString()), Convert.ToDouble(myReader14["BillIntervallDays"].ToString()));
                        CreditExclVAT += AmountExclVAT;
                        CreditVAT = Convert.ToDouble(myReader14["VatPercent"].ToString()) * AmountExclVAT / 100 + CreditVAT;
                        // Each credited row found removes one from the line count that later
                        // becomes slot 9.
                        TotalBillLines -= 1;
                    }
                }
            }
            catch (SqlException SEx14)
            {
                SqlExceptionError(SEx14);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Invoiced by credit service posts
            try
            {
                SqlCommand myCommand13 = new SqlCommand();
                myCommand13.Connection = myConnection2;
                myCommand13.CommandType = CommandType.Text;
                string SQLCmd13 = "";
                SQLCmd13 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand13.CommandText = String.Format(SQLCmd13, this.Name);
                myCommand13.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader13 = myCommand13.ExecuteReader();
                if (myReader13.HasRows)
                {
                    while (myReader13.Read())
                    {
                        double myPrice;
                        myPrice = Convert.ToDouble(myReader13["Price"].ToString()) * Convert.ToDouble(myReader13["Amount"].ToString());
                        // The credited service amount is computed the same way as the invoiced
                        // one, with discount applied to price times quantity. myFeePostPrice
                        // serves only as a temporary here.
                        myFeePostPrice = ((100 - Convert.ToDouble(myReader13["Discount"].ToString())) / 100) * myPrice;
                        CreditExclVAT += myFeePostPrice;
                        CreditVAT = Convert.ToDouble(myReader13["VatPercent"].ToString()) * myFeePostPrice / 100 + CreditVAT;
                        TotalBillLines -= 1;
                    }
                }
            }
            catch (SqlException SEx13)
            {
                SqlExceptionError(SEx13);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Invoiced by credit fee posts
            try
            {
                SqlCommand myCommand12 = new SqlCommand();
                myCommand12.Connection = myConnection2;
                myCommand12.CommandType = CommandType.Text;
                string SQLCmd12 = "";
                SQLCmd12 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand12.CommandText = String.Format(SQLCmd12, this.Name);
                myCommand12.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader12 = myCommand12.ExecuteReader();
                if (myReader12.HasRows)
                {
                    while (myReader12.Read())
                    {
                        myFeePostPrice = Convert.ToDouble(myReader12["Price"].ToString());
                        CreditExclVAT += myFeePostPrice;
                        CreditVAT = Convert.ToDouble(myReader12["VatPercent"].ToString()) * myFeePostPrice / 100 + CreditVAT;
                        TotalBillLines -= 1;
                    }
                }
            }
            catch (SqlException SEx12)
            {
                SqlExceptionError(SEx12);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Invoiced by credit extra fee
            try
            {
                SqlCommand myCommand11 = new SqlCommand();
                myCommand11.Connection = myConnection2;
                myCommand11.CommandType = CommandType.Text;
                string SQLCmd11 = "";
                // Extra credit lines are not tied to an invoiced post. Their Vat column is added
                // as a ready VAT amount rather than as a percentage, and they leave the line count
                // unchanged.
                SQLCmd11 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                myCommand11.CommandText = String.Format(SQLCmd11, this.Name);
                myCommand11.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader11 = myCommand11.ExecuteReader();
                if (myReader11.HasRows)
                {
                    while (myReader11.Read())
                    {
                        myFeePostPrice = Convert.ToDouble(myReader11["Price"].ToString());
                        CreditExclVAT += myFeePostPrice;
                        CreditVAT = Convert.ToDouble(myReader11["Vat"].ToString()) + CreditVAT;
                    }
                }
            }
            catch (SqlException SEx11)
            {
                SqlExceptionError(SEx11);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Remaining vat to be invoiced
            BillAmount[4] = TotalVAT - CreditVAT;

            //Remaining amount (excl VAT) to be invoiced
            BillAmount[5] = TotalExclVAT - CreditExclVAT;

            //Remaining amount (incl VAT) to be invoiced
            BillAmount[6] = TotalInclVAT - CreditExclVAT - CreditVAT;

            //Total lines not credited
            BillAmount[9] = TotalBillLines;


            // Slot 6 subtracts both credited net and credited VAT from gross. With gross 1250,
            // credit 200 and credit VAT 50, the remaining gross is 1000. Types 4, 5, 6 and 9 stop
            // here.
            if (type == 4 || type == 5 || type == 6 || type == 9)
            {
                return BillAmount;
            }

            //Invoiced by credit fee remind
            try
            {
                // Credited reminder fees are added to the credit totals only after slots 4 to 6
                // were stored. Those slots therefore leave them out, while slots 7 and 12 to 16
                // include them.
                SqlCommand myCommand19 = new SqlCommand();
                myCommand19.Connection = myConnection2;
                myCommand19.CommandType = CommandType.Text;
                string SQLCmd19 = "";
                // Credited fees of this bill's reminders that are active, billed and not terminated.
                SQLCmd19 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                myCommand19.CommandText = String.Format(SQLCmd19, this.Name);
                myCommand19.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader19 = myCommand19.ExecuteReader();
                if (myReader19.HasRows)
                {
                    while (myReader19.Read())
                    {
                        myFeePostPrice = Convert.ToDouble(myReader19["Price"].ToString());
                        CreditExclVAT += myFeePostPrice;
                        CreditVAT = Convert.ToDouble(myReader19["VatPercent"].ToString()) * myFeePostPrice / 100 + CreditVAT;
                        TotalBillLines -= 1;
                    }
                }
            }
            catch (SqlException SEx19)
            {
                SqlExceptionError(SEx19);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Calculate amount paid of bill
            try
            {
                SqlCommand myCommand5 = new SqlCommand();
                myCommand5.Connection = myConnection2;
                myCommand5.CommandType = CommandType.Text;
                string SQLCmd5 = "";
                // Every active payment on the bill is summed with its stored sign.
                SQLCmd5 = "SELECT Amount FROM Payment " +
                " WHERE Active = 'True' AND BillID = @BillID";
                myCommand5.CommandText = String.Format(SQLCmd5, this.Name);
                myCommand5.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader5 = myCommand5.ExecuteReader();
                if (myReader5.HasRows)
                {
                    while (myReader5.Read())
                    {
                        AmountPaid = Convert.ToDouble(myReader5["Amount"].ToString()) + AmountPaid;
                    }
                }
            }
            catch (SqlException SEx5)
            {
                SqlExceptionError(SEx5);
                return EmptyAmount;
            }
            finally
            {
                myConnection2.Close();
            }

            //Amount paid
            double InvoicedInclVAT;
            InvoicedInclVAT = RemindFeeInclVAT + TotalInclVAT;
            // Slot 7 is what is still owed. With 1250 gross plus 50 reminder fees invoiced, 600
            // paid and 200 plus 50 VAT credited, it is 1300 − 600 − 200 − 50 = 450.
            BillAmount[7] = InvoicedInclVAT - AmountPaid - CreditExclVAT - CreditVAT;
            BillAmount[12] = RemindFeeExclVAT + TotalExclVAT - CreditExclVAT;
            BillAmount[13] = InvoicedInclVAT - CreditExclVAT - CreditVAT;
            BillAmount[14] = CreditExclVAT;
            BillAmount[15] = CreditVAT;
            BillAmount[16] = CreditVAT + CreditExclVAT;
            BillAmount[17] = AmountPaid;

            return BillAmount;
        }

        /// <summary>
        /// Clears the New flag on active search results. When boolUnmarkNewAuto is set, it applies
        /// to results already opened. Otherwise, when boolUnmarkNewDays is set, it applies to
        /// results older than intUnmarkNewDays days. The auto setting is checked first, and with
        /// neither setting on the method does nothing.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool boolOption = true;
            string strNewAditional = "";
            DateTime OpenDate = System.DateTime.Now;

            if (boolUnmarkNewAuto == boolOption)
            {
                strNewAditional = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == boolOption)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                OpenDate = OpenDate.AddDays(-intUnmarkNewDays);
                strNewAditional = " AND DateCreated < @OpenDate";
            }
            else
            {
                return;
            }

            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;
                myCommand.CommandType = CommandType.Text;
                string SQLCmd = "";
                SQLCmd = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + strNewAditional;
                myCommand.CommandText = String.Format(SQLCmd, this.Name);
                // The parameter is added in both modes. In the opened-only mode the SQL text has
                // no @OpenDate, so the value goes unused.
                myCommand.Parameters.AddWithValue("@OpenDate", OpenDate);
                myConnection2.Open();
                int numResults;
                numResults = myCommand.ExecuteNonQuery();
            }
            catch (SqlException SEx)
            {
                SqlExceptionError(SEx);
            }
            finally
            {
                myConnection2.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on active, finalised search results whose search order agreement has
        /// Inactive turned on, once that agreement's InactiveDays have passed since the result was
        /// created. For example, a result created 40 days ago under InactiveDays 30 crossed its
        /// limit 10 days ago, so it is marked.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;
                myCommand.CommandType = CommandType.Text;
                string SQLCmd = "";
                DateTime OpenDate;
                OpenDate = System.DateTime.Now;
                // The cutoff compares the database-side DATEADD against the client's local clock,
                // which is passed in as @OpenDate.
                SQLCmd = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                " WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' " +
                " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                " AND SearchOrderAgreement.Inactive = 'True' " + 
                " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @OpenDate";
                myCommand.CommandText = String.Format(SQLCmd, this.Name);
                myCommand.Parameters.AddWithValue("@OpenDate", OpenDate);
                myConnection2.Open();
                int numResults;
                numResults = myCommand.ExecuteNonQuery();
            }
            catch (SqlException SEx)
            {
                SqlExceptionError(SEx);
            }
            finally
            {
                myConnection2.Close();
            }
        }

        /// <summary>
        /// Sums every CustomerTransaction amount for one customer in one currency, with no Active
        /// filter. Transactions of +500 and −200 give 300. On a SqlException it returns 0, the same
        /// value as an empty balance.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);

            double balance = 0;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;
                myCommand.CommandType = CommandType.Text;
                string SQLCmd;
                SQLCmd = "";
                SQLCmd = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                myCommand.CommandText = String.Format(SQLCmd, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                myConnection2.Open();
                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        balance = Convert.ToDouble(myReader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException SEx)
            {
                SqlExceptionError(SEx);
                return 0;
            }
            finally
            {
                myConnection2.Close();

            }
            return balance;
        }

        /// <summary>
        /// Returns one more than the largest of the latest Number values from agreement, service
        /// and fee posts, so the three post tables draw from one shared numbering. Latest values of
        /// 120, 135 and 98 give 136.
        /// </summary>
        private string GetNewPostNumber()
        {
            long l1;
            l1 = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));

            long l2;
            l2 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));

            long l3;
            l3 = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            long l4;
            l4 = l1;

            // The maximum is found in two steps: first between the agreement and service numbers,
            // then against the fee number.
            if (l2 > l1)
            {
                l4 = l2;
            }

            if (l3 > l4)
            {
                l4 = l3;
            }

            long l5;
            l5 = l4 + 1;

            return l5.ToString();
        }

    }
}
