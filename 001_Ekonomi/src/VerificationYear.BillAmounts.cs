/*
 * Computes the amounts for one bill and maintains saved search results for the VerificationYear
 * form, working directly against the SQL database through connections returned by
 * ConnectToDatabase. GetBillAmountArray runs a chain of parameterised queries for one bill and
 * folds the results into a 19-slot array. The chain covers billed posts, reminder fees, credited
 * posts, earlier credit-bill posts, credited reminder fees and payments, and it stops after the
 * stage that fills the slot named by its type argument. In every query block the shared connection
 * is opened, read and closed in a finally block before the next block opens it again. In the query
 * methods, SQL errors go to SqlExceptionError and the method returns a zero result or nothing
 * instead of throwing. The two SearchResult methods run bulk UPDATEs on
 * SearchOrderAgreementResult, while the last two methods sum a customer's transactions and derive
 * the next post number shared by agreement, service and fee posts.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;

//Data visualization
using System.Windows.Forms.DataVisualization.Charting;




/// <summary>
/// Summary description for VerificationYear.
/// </summary>
namespace Ekonomi
{
    public partial class VerificationYear : System.Windows.Forms.Form
    {

        /// <summary>
        /// Returns a 19-slot array of amounts for the bill, and slot 0 is never written. The type
        /// argument names the slot the caller wants, and the method returns as soon as the stage
        /// that fills that slot is done. Slots belonging to later stages are therefore still 0 in
        /// an early result, so callers should read only the slot they asked for. Types that appear
        /// in none of the three switches, such as 7 or 12 to 17, run every query and return the
        /// full array.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection cnn;
            SqlDataReader dtrPayment;
            SqlDataReader dtrAgreementPost;
            SqlDataReader dtrServicePost;
            double dblServicePostAmount = 0;
            SqlDataReader dtrFeePost;
            double dblFeePostAmount = 0;
            SqlDataReader dtrOverDueFeePost;
            double dblOverDueFeePostAmount = 0;
            SqlDataReader dtrCreditAgreementPost;
            double dblCreditAgreementPostAmount = 0;
            SqlDataReader dtrCreditServicePost;
            double dblCreditServicePostAmount = 0;
            SqlDataReader dtrCreditFeePost;
            double dblCreditFeePostAmount = 0;
            SqlDataReader dtrPreviousCreditBillPost;
            double dblPreviousCreditBillPostAmount = 0;
            SqlDataReader dtrCreditOverDueFeePost;
            double dblCreditOverDueFeePostAmount = 0;
            SqlCommand cmdAgreementPost;
            SqlCommand cmdServicePost;
            SqlCommand cmdFeePost;
            SqlCommand cmdOverDueFeePost;
            SqlCommand cmdCreditAgreementPost;
            SqlCommand cmdCreditServicePost;
            SqlCommand cmdCreditFeePost;
            SqlCommand cmdPreviousCreditBillPost;
            SqlCommand cmdCreditOverDueFeePost;
            SqlCommand cmdPayment;
            string strSQLAgreementPost;
            string strSQLServicePost;
            string strSQLFeePost;
            string strSQLOverDueFeePost;
            string strSQLCreditAgreementPost;
            string strSQLCreditServicePost;
            string strSQLCreditFeePost;
            string strSQLPreviousCreditBillPost;
            string strSQLCreditOverDueFeePost;
            string strSQLPayment;

            // Net price of the current agreement row as returned by CalculateAgreementPrice. It is
            // reused for the credited agreement rows further down.
            double dblAgreementPostPrice;

            // Running totals of billed rows: VAT only, net, and net plus VAT. The net total,
            // dblTotalAmountAgreementPost, sums agreement, service and fee rows alike.
            double dblTotalVatAmount = 0;
            double dblTotalAmountInclVat = 0;
            double dblTotalAmountAgreementPost = 0;
            // Credit-side totals: dblTotalVatAmountAgreementPost collects VAT on credited posts,
            // and dblPaidSum collects credited net amounts, not payments.
            double dblTotalVatAmountAgreementPost = 0;
            double dblPaidSum = 0;


            // Sum of actual Payment rows, kept apart from the credited amounts in dblPaidSum.
            double dblTotalPaidSum = 0;
            

            // Row counter held as a double. It goes up by 1 for each billed agreement, service or
            // fee row, and down by 1 for each credited agreement, service, fee or reminder fee
            // row.
            double intCount = 0;

            // Both arrays start at zero. errorReturn is a separate array, so an error result
            // carries no partial sums from stages that had already run.
            double[] billAmount = new double[19];
            double[] errorReturn = new double[19];
            int i;
            for (i = 0; i < billAmount.Length; i = i + 1)
            {
                billAmount[i] = 0;
            }
            for (i = 0; i < errorReturn.Length; i = i + 1)
            {
                errorReturn[i] = 0;
            }

            cnn = new SqlConnection();

            // Every query block below opens and closes this one connection object. Each block must
            // close it in its finally before the next block calls Open, because opening a
            // SqlConnection that is already open throws.
            cnn = ConnectToDatabase(databaseConnection2);

            try
            {
                cmdAgreementPost = new SqlCommand();
                cmdAgreementPost.Connection = cnn;
                cmdAgreementPost.CommandType = CommandType.Text;
                strSQLAgreementPost = "";
                strSQLAgreementPost = "SELECT AgreementPost.Amount," +
                    "AgreementPost.Price," +
                    "AgreementPost.Discount," +
                    "AgreementPost.Length," +
                    "AgreementPost.BillIntervall," +
                    "AgreementPost.BillIntervallDays," +
                    "AgreementPost.VatPercent" +                    
                        " FROM AgreementPost " +
                   " WHERE " +
                   " AgreementPost.Active = 'True' AND " +
                   " AgreementPost.BillID = @BillID";
                // The SQL text has no format placeholders, so String.Format returns it unchanged;
                // a literal brace added to the text would make Format throw. The bill ID is passed
                // as a parameter, not spliced into the text.
                cmdAgreementPost.CommandText = String.Format(strSQLAgreementPost, this.Name);
                cmdAgreementPost.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrAgreementPost = cmdAgreementPost.ExecuteReader();
                if (dtrAgreementPost.HasRows == true)
                {
                    while (dtrAgreementPost.Read())
                    {
                        DateTime dtmAgreementPostBillDate;
                        short sintBillIntervallDays;

                        sintBillIntervallDays = Convert.ToInt16(dtrAgreementPost["BillIntervallDays"].ToString());

                        dblAgreementPostPrice = CalculateAgreementPrice(
                            Convert.ToDouble(dtrAgreementPost["Price"].ToString()),
                            Convert.ToDouble(dtrAgreementPost["Amount"].ToString()), Convert.ToDouble(dtrAgreementPost["Discount"].ToString()),
                            Convert.ToDouble(dtrAgreementPost["BillIntervall"].ToString()),
                            Convert.ToDouble(dtrAgreementPost["BillIntervallDays"].ToString()));
                        dblTotalAmountAgreementPost = dblTotalAmountAgreementPost + dblAgreementPostPrice;
                        // VAT is applied as a percentage of the net amount. For example, a net of
                        // 200 at VatPercent 25 adds (25+100)/100*200 = 250 to the total including
                        // VAT, and 25*200/100 = 50 to the VAT total.
                        dblTotalAmountInclVat = (Convert.ToDouble(dtrAgreementPost["VatPercent"].ToString()) + 100) / 100 * dblAgreementPostPrice + dblTotalAmountInclVat;
                        dblTotalVatAmount = Convert.ToDouble(dtrAgreementPost["VatPercent"].ToString()) * dblAgreementPostPrice / 100 + dblTotalVatAmount;

                        intCount = intCount + 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                // After SqlExceptionError reports the error, the return still passes through
                // finally, so the connection is closed before the zero array goes back.
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }
            //get the servicepost  
            try
            {
                cmdServicePost = new SqlCommand();
                cmdServicePost.Connection = cnn;
                cmdServicePost.CommandType = CommandType.Text;
                strSQLServicePost = "";
                strSQLServicePost = "SELECT ServicePost.Amount," +
                    "ServicePost.Price," +
                    "ServicePost.Discount," +
                    "ServicePost.VatPercent" +
                        " FROM ServicePost " +
                   " WHERE " +
                   " ServicePost.Active = 'True' AND " +
                   " ServicePost.BillID = @BillID";

                cmdServicePost.CommandText = String.Format(strSQLServicePost, this.Name);
                cmdServicePost.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrServicePost = cmdServicePost.ExecuteReader();
                if (dtrServicePost.HasRows == true)
                {
                    while (dtrServicePost.Read())
                    {
                        double dblServicePostPrice;
                        double dblServicePostPriceWithDiscount;
                        // A service line's net amount is Price times Amount, less Discount taken
                        // as a percentage. For example, price 100, amount 3 and discount 10 give
                        // 300 * (100-10)/100 = 270.
                        dblServicePostAmount = Convert.ToDouble(dtrServicePost["Price"].ToString()) * Convert.ToDouble(dtrServicePost["Amount"].ToString());
                                                
                        
                        dblServicePostPrice = dblServicePostAmount;
                        
                        dblServicePostPriceWithDiscount = ((100 -
                            Convert.ToDouble(dtrServicePost["Discount"].ToString())) / 100) * dblServicePostPrice;

                        // Service rows add into the same three totals and the same counter as
                        // agreement rows, so slots 1 to 3 and 8 cover all post kinds.
                        dblTotalAmountAgreementPost = dblTotalAmountAgreementPost + dblServicePostPriceWithDiscount;
                        dblTotalAmountInclVat = (Convert.ToDouble(dtrServicePost["VatPercent"].ToString()) + 100) / 100 * (dblServicePostPriceWithDiscount) + dblTotalAmountInclVat;
                        dblTotalVatAmount = Convert.ToDouble(dtrServicePost["VatPercent"].ToString()) * (dblServicePostPriceWithDiscount) / 100 + dblTotalVatAmount;

                        intCount = intCount + 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }

            //get the feepost
            try
            {
                cmdFeePost = new SqlCommand();
                cmdFeePost.Connection = cnn;
                cmdFeePost.CommandType = CommandType.Text;
                strSQLFeePost = "";
                // This query takes every active fee row whose own BillID matches. Reminder fees
                // reached through BillRemind are summed separately in the overdue stage.
                strSQLFeePost = "SELECT FeePost.Price," +
                    "FeePost.VatPercent" +
                        " FROM FeePost " +
                   " WHERE " +
                   " FeePost.Active = 'True' AND " +
                   " FeePost.BillID = @BillID";
                cmdFeePost.CommandText = String.Format(strSQLFeePost, this.Name);
                cmdFeePost.Parameters.AddWithValue("@BillID", billID);
                cnn.Open();
                dtrFeePost = cmdFeePost.ExecuteReader();
                if (dtrFeePost.HasRows == true)
                {
                    while (dtrFeePost.Read())
                    {

                        // Fee rows have no quantity or discount, so Price alone is the net amount.
                        dblFeePostAmount = Convert.ToDouble(dtrFeePost["Price"].ToString());
                        dblTotalAmountAgreementPost = dblTotalAmountAgreementPost + dblFeePostAmount;
                        dblTotalAmountInclVat = (Convert.ToDouble(dtrFeePost["VatPercent"].ToString()) + 100) / 100 * dblFeePostAmount + dblTotalAmountInclVat;
                        dblTotalVatAmount = Convert.ToDouble(dtrFeePost["VatPercent"].ToString()) * dblFeePostAmount / 100 + dblTotalVatAmount;

                        intCount = intCount + 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }

            // Stage one result. For example, billed rows with net 1000 at 25% VAT give slot 1 =
            // 250, slot 2 = 1000 and slot 3 = 1250, and slot 8 holds the number of rows read.
            billAmount[1] = dblTotalVatAmount;
            billAmount[2] = dblTotalAmountAgreementPost;
            billAmount[3] = dblTotalAmountInclVat;
            billAmount[8] = intCount;

            // Types 1, 2, 3 and 8 stop here, and the overdue, credit and payment queries are not
            // run for them.
            switch (type)
            {
                //{"Totalt Moms", //index 1
                //"Totalt", //index 2
                //"Totalt inkl Moms",}; //index 3
                //"Total antal poster", //index 8

                case 1:
                case 2:
                case 3:
                case 8:
                    return billAmount;
            }

            //########################## OVERDUE

            double dblOverDueFeePostTotalAmount = 0;
            // Reminder fees are kept in their own totals, so later slots can show the bill both
            // with and without them.
            double dblOverDueFeePostTotalAmountInclVat = 0;

            //get the overdue fees   
            try
            {
                cmdOverDueFeePost = new SqlCommand();
                cmdOverDueFeePost.Connection = cnn;
                cmdOverDueFeePost.CommandType = CommandType.Text;
                strSQLOverDueFeePost = "";
                // This query reaches the fee rows through FeePost.BillRemindID and
                // BillRemind.BillID, and only counts reminders that are active, billed and not
                // terminated. Only a net total and a total including VAT are kept for these fees,
                // and they do not change intCount.
                strSQLOverDueFeePost = "SELECT FeePost.Price," +
                    "FeePost.VatPercent" +
                        " FROM FeePost, BillRemind " +
                   " WHERE FeePost.Active = 'True' AND" +
                   " FeePost.BillRemindID = BillRemind.BillRemindID AND " +
                   " BillRemind.Active = 'True'  AND " +
                   " BillRemind.Billed = 'True'  AND " +
                   " BillRemind.Terminated = 'False'  AND " +
                   " BillRemind.BillID = @BillID";

                cmdOverDueFeePost.CommandText = String.Format(strSQLOverDueFeePost, this.Name);
                cmdOverDueFeePost.Parameters.AddWithValue("@BillID", billID);
                cnn.Open();
                dtrOverDueFeePost = cmdOverDueFeePost.ExecuteReader();
                if (dtrOverDueFeePost.HasRows == true)
                {
                    while (dtrOverDueFeePost.Read())
                    {

                        dblOverDueFeePostAmount = Convert.ToDouble(dtrOverDueFeePost["Price"].ToString());
                        dblOverDueFeePostTotalAmount = dblOverDueFeePostTotalAmount + dblOverDueFeePostAmount;
                        dblOverDueFeePostTotalAmountInclVat = (Convert.ToDouble(dtrOverDueFeePost["VatPercent"].ToString()) + 100) / 100 * dblOverDueFeePostAmount + dblOverDueFeePostTotalAmountInclVat;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }
            // Continuing the example, reminder fees of net 50 at 25% give slot 10 = 1050, slot 11
            // = 1250 + 62.5 = 1312.5 and slot 18 = 62.5.
            billAmount[10] = dblOverDueFeePostTotalAmount + dblTotalAmountAgreementPost;
            billAmount[11] = dblOverDueFeePostTotalAmountInclVat + dblTotalAmountInclVat;
            billAmount[18] = dblOverDueFeePostTotalAmountInclVat;

            // Types 10, 11 and 18 stop here, and credits and payments are not read for them.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return billAmount;
            }



            //get sum credited
            //get de creditposter
            try
            {
                cmdCreditAgreementPost = new SqlCommand();
                cmdCreditAgreementPost.Connection = cnn;
                cmdCreditAgreementPost.CommandType = CommandType.Text;
                strSQLCreditAgreementPost = "";
                // Credited agreement posts are the AgreementPost rows referenced by active
                // CreditAgreementPost lines on active, non-terminated credit bills. The BillID
                // filter is on AgreementPost, so a credit counts when the credited post belongs to
                // this bill. The price is recomputed from the original post's columns, so a
                // credited post subtracts the same net amount it added when billed.
                strSQLCreditAgreementPost = "SELECT AgreementPost.Amount," +
                    "AgreementPost.Price," +
                    "AgreementPost.Discount," +
                    "AgreementPost.Length," +
                    "AgreementPost.BillIntervall," +
                    "AgreementPost.BillIntervallDays," +
                    "AgreementPost.BillDate," +
                    "AgreementPost.VatPercent" +
                        " FROM CreditAgreementPost, " +
                        "AgreementPost, CreditBill " +
                   " WHERE " +
                   " CreditAgreementPost.Active = 'True' AND " +
                   " CreditAgreementPost.AgreementPostID = " +
                        "AgreementPost.AgreementPostID AND  " +
                   " CreditAgreementPost.CreditBillID = " +
                        "CreditBill.CreditBillID AND " +
                    " CreditBill.Terminated = 'False'  AND " +
                   " CreditBill.Active = 'True' AND " +
                   " AgreementPost.BillID = @BillID";

                cmdCreditAgreementPost.CommandText = String.Format(strSQLCreditAgreementPost, this.Name);
                cmdCreditAgreementPost.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrCreditAgreementPost = cmdCreditAgreementPost.ExecuteReader();
                if (dtrCreditAgreementPost.HasRows == true)
                {
                    while (dtrCreditAgreementPost.Read())
                    {
                        DateTime dtmCreditAgreementPostBillDate;
                        short sintBillIntervallDays;

                        sintBillIntervallDays = Convert.ToInt16(dtrCreditAgreementPost["BillIntervallDays"].ToString());

                        dblAgreementPostPrice = CalculateAgreementPrice(
                            Convert.ToDouble(dtrCreditAgreementPost["Price"].ToString()),
                            Convert.ToDouble(dtrCreditAgreementPost["Amount"].ToString()), Convert.ToDouble(dtrCreditAgreementPost["Discount"].ToString()),
                            Convert.ToDouble(dtrCreditAgreementPost["BillIntervall"].ToString()),
                            Convert.ToDouble(dtrCreditAgreementPost["BillIntervallDays"].ToString()));

                        dblCreditAgreementPostAmount = dblAgreementPostPrice;

                        // Credited net amounts accumulate in dblPaidSum, and their VAT is computed
                        // from the post's own VatPercent.
                        dblPaidSum = dblPaidSum + dblAgreementPostPrice;
                        dblTotalVatAmountAgreementPost = Convert.ToDouble(dtrCreditAgreementPost["VatPercent"].ToString()) * dblAgreementPostPrice / 100 + dblTotalVatAmountAgreementPost;
                        // A credited row cancels one billed row in the counter.
                        intCount = intCount - 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }
            //get service posts on credited bills
            try
            {
                cmdCreditServicePost = new SqlCommand();
                cmdCreditServicePost.Connection = cnn;
                cmdCreditServicePost.CommandType = CommandType.Text;
                strSQLCreditServicePost = "";
                // Credited service lines are the ServicePost rows referenced by active
                // CreditServicePost lines on active, non-terminated credit bills, and the service
                // posts must belong to this bill.
                strSQLCreditServicePost = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, " + " ServicePost, CreditBill " +
                   " WHERE " +
                   " CreditServicePost.Active = 'True' AND " +
                   " CreditServicePost.ServicePostID = ServicePost.ServicePostID AND " +                      
                   " CreditServicePost.CreditBillID = CreditBill.CreditBillID AND " +
                   " CreditBill.Terminated = 'False' AND " +
                   " CreditBill.Active = 'True' AND " +
                   " ServicePost.BillID = @BillID";

                cmdCreditServicePost.CommandText = String.Format(strSQLCreditServicePost, this.Name);
                cmdCreditServicePost.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrCreditServicePost = cmdCreditServicePost.ExecuteReader();
                if (dtrCreditServicePost.HasRows == true)
                {
                    while (dtrCreditServicePost.Read())
                    {
                        double dblCreditServicePostPrice;
                        double dblCreditServicePostPriceWithDiscount;
                        dblCreditServicePostAmount = Convert.ToDouble(dtrCreditServicePost["Price"].ToString()) * Convert.ToDouble(dtrCreditServicePost["Amount"].ToString());


                        dblCreditServicePostPrice = dblCreditServicePostAmount;

                        // Same discount formula as the billed service lines, so crediting the line
                        // for 270 in the earlier example subtracts exactly 270.
                        dblCreditServicePostPriceWithDiscount = ((100 -
                            Convert.ToDouble(dtrCreditServicePost["Discount"].ToString())) / 100) * dblCreditServicePostPrice;

                        dblPaidSum = dblPaidSum + dblCreditServicePostPriceWithDiscount;
                        dblTotalVatAmountAgreementPost = Convert.ToDouble(dtrCreditServicePost["VatPercent"].ToString()) * dblCreditServicePostPriceWithDiscount / 100 + dblTotalVatAmountAgreementPost;
                        intCount = intCount - 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }

            //get fee posts on credit bills
            try
            {
                cmdCreditFeePost = new SqlCommand();
                cmdCreditFeePost.Connection = cnn;
                cmdCreditFeePost.CommandType = CommandType.Text;
                strSQLCreditFeePost = "";
                // Credited fee lines are found the same way as credited service lines, through
                // CreditFeePost, on active, non-terminated credit bills, for fee posts of this
                // bill.
                strSQLCreditFeePost = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, " + " FeePost, CreditBill " +
                   " WHERE " +
                   " CreditFeePost.Active = 'True' AND " +
                   " CreditFeePost.FeePostID = FeePost.FeePostID AND " +                      
                   " CreditFeePost.CreditBillID = CreditBill.CreditBillID AND " +
                   " CreditBill.Terminated = 'False' AND " +
                   " CreditBill.Active = 'True' AND " +
                   " FeePost.BillID = @BillID";
                
                cmdCreditFeePost.CommandText = String.Format(strSQLCreditFeePost, this.Name);
                cmdCreditFeePost.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrCreditFeePost = cmdCreditFeePost.ExecuteReader();
                if (dtrCreditFeePost.HasRows == true)
                {
                    while (dtrCreditFeePost.Read())
                    {
                        
                        dblCreditFeePostAmount = Convert.ToDouble(dtrCreditFeePost["Price"].ToString());
                        dblPaidSum = dblPaidSum + dblCreditFeePostAmount;
                        dblTotalVatAmountAgreementPost = Convert.ToDouble(dtrCreditFeePost["VatPercent"].ToString()) * dblCreditFeePostAmount / 100 + dblTotalVatAmountAgreementPost;
                        intCount = intCount - 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }

            try
            {
                cmdPreviousCreditBillPost = new SqlCommand();
                cmdPreviousCreditBillPost.Connection = cnn;
                cmdPreviousCreditBillPost.CommandType = CommandType.Text;
                strSQLPreviousCreditBillPost = "";
                // Credit-bill posts of this bill are found through CreditBillPost. Their Vat
                // column already holds an amount, so it is added directly rather than computed
                // from a percentage. These rows leave intCount unchanged.
                strSQLPreviousCreditBillPost = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM " + "CreditBillPost, CreditBill " +
                   " WHERE " +
                   " CreditBillPost.Active = 'True' AND " +  
                   " CreditBillPost.CreditBillID = CreditBill.CreditBillID AND " +
                   " CreditBill.Terminated = 'False' AND " +
                   " CreditBill.Active = 'True' AND " +
                   " CreditBillPost.BillID = @BillID";
               
                cmdPreviousCreditBillPost.CommandText = String.Format(strSQLPreviousCreditBillPost, this.Name);
                cmdPreviousCreditBillPost.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrPreviousCreditBillPost = cmdPreviousCreditBillPost.ExecuteReader();
                if (dtrPreviousCreditBillPost.HasRows == true)
                {
                    while (dtrPreviousCreditBillPost.Read())
                    {
                        
                        // For example, a credit-bill post with Price 100 and Vat 25 adds 100 to
                        // the credited net and 25 to the credited VAT.
                        dblPreviousCreditBillPostAmount = Convert.ToDouble(dtrPreviousCreditBillPost["Price"].ToString());
                        dblPaidSum = dblPaidSum + dblPreviousCreditBillPostAmount;
                        dblTotalVatAmountAgreementPost = Convert.ToDouble(dtrPreviousCreditBillPost["Vat"].ToString()) + dblTotalVatAmountAgreementPost;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }


            // Continuing the example, with credited net 200 and credited VAT 50: slot 4 = 250 - 50
            // = 200, slot 5 = 1000 - 200 = 800 and slot 6 = 1250 - 200 - 50 = 1000.
            billAmount[4] = dblTotalVatAmount - dblTotalVatAmountAgreementPost;
            billAmount[5] = dblTotalAmountAgreementPost - dblPaidSum;
            billAmount[6] = dblTotalAmountInclVat - dblPaidSum - dblTotalVatAmountAgreementPost;
            // Slot 9 is the count after credited agreement, service and fee rows. Credited
            // reminder fees are read later and are not included in it.
            billAmount[9] = intCount;

            // Types 4, 5, 6 and 9 stop here. Because of that, slots 4 to 6 leave out both the
            // reminder fees and any credited reminder fees.
            switch (type)
            {
                //{"Att kreditera moms", //index 4
                //"Att kreditera total", //index 5
                //"Att kreditera total inkl moms",  //index 6
                //"Ofakturerat antal poster",}; //index 9

                case 4:
                case 5:
                case 6:
                case 9:
                    return billAmount;
            }

            //##########################  credit start overdue



            //get credited overdue fees   
            try
            {
                // Credited reminder fees feed the same credited net and credited VAT sums as the
                // other credits. As a result, slots 7 and 12 to 16 include them, while slots 4 to
                // 6, already filled, do not.
                cmdCreditOverDueFeePost = new SqlCommand();
                cmdCreditOverDueFeePost.Connection = cnn;
                cmdCreditOverDueFeePost.CommandType = CommandType.Text;
                strSQLCreditOverDueFeePost = "";
                // Credited reminder fees are found through FeePost.BillRemindID, so they are fees
                // charged on this bill's reminders. The reminder must be active, billed and not terminated.
                strSQLCreditOverDueFeePost = "SELECT FeePost.Price," +
                    "FeePost.VatPercent FROM " +
                   " CreditFeePost, FeePost, BillRemind, Bill, CreditBill " +
                   " WHERE " +
                   " CreditFeePost.Active = 'True' AND " +
                   " CreditFeePost.FeePostID = FeePost.FeePostID AND " +                      
                   " CreditFeePost.CreditBillID = CreditBill.CreditBillID AND " +
                   " CreditBill.Terminated = 'False' AND " +
                   " CreditBill.Active = 'True' AND " +
                   " FeePost.BillRemindID = BillRemind.BillRemindID AND " +
                   " BillRemind.Active = 'True' AND " +
                   " BillRemind.Billed = 'True' AND " +
                   " BillRemind.Terminated = 'False' AND " +
                   " BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";

                cmdCreditOverDueFeePost.CommandText = String.Format(strSQLCreditOverDueFeePost, this.Name);
                cmdCreditOverDueFeePost.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrCreditOverDueFeePost = cmdCreditOverDueFeePost.ExecuteReader();
                if (dtrCreditOverDueFeePost.HasRows == true)
                {
                    while (dtrCreditOverDueFeePost.Read())
                    {

                        dblCreditOverDueFeePostAmount = Convert.ToDouble(dtrCreditOverDueFeePost["Price"].ToString());
                        dblPaidSum = dblPaidSum + dblCreditOverDueFeePostAmount;
                        dblTotalVatAmountAgreementPost = Convert.ToDouble(dtrCreditOverDueFeePost["VatPercent"].ToString()) * dblCreditOverDueFeePostAmount / 100 + dblTotalVatAmountAgreementPost;
                        intCount = intCount - 1;
                    }

                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }

            //get the payments
            try
            {
                cmdPayment = new SqlCommand();
                cmdPayment.Connection = cnn;
                cmdPayment.CommandType = CommandType.Text;
                strSQLPayment = "";
                // Payments are the Amount values of active Payment rows for this bill, and a bill
                // with no rows adds 0.
                strSQLPayment = "SELECT Amount FROM Payment " +
                   " WHERE " +
                   " Active = 'True' AND " +
                   " BillID = @BillID";
                cmdPayment.CommandText = String.Format(strSQLPayment, this.Name);
                cmdPayment.Parameters.AddWithValue("@BillID", billID);

                cnn.Open();

                dtrPayment = cmdPayment.ExecuteReader();
                if (dtrPayment.HasRows == true)
                {
                    while (dtrPayment.Read())
                    {
                        // Payments are summed as stored, so a negative Amount lowers the paid
                        // total.
                        dblTotalPaidSum = Convert.ToDouble(dtrPayment["Amount"].ToString()) + dblTotalPaidSum;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return errorReturn;
            }
            finally
            {
                cnn.Close();
            }
            
            // The total including VAT, with the reminder fees including VAT added; slot 11 holds
            // the same sum.
            double dblTotalAmountInclVatAfterCreditOverDue = dblTotalAmountInclVat + dblOverDueFeePostTotalAmountInclVat;
   
            // Continuing the example, with payments of 500: slot 7 = 1312.5 - 500 - 200 - 50 =
            // 562.5 still owed. Slot 12 = 50 + 1000 - 200 = 850, and slot 13 = 1312.5 - 200 - 50 =
            // 1062.5, which is slot 7 before payments.
            billAmount[7] = dblTotalAmountInclVatAfterCreditOverDue - dblTotalPaidSum - dblPaidSum - dblTotalVatAmountAgreementPost;
            billAmount[12] = dblOverDueFeePostTotalAmount + dblTotalAmountAgreementPost - dblPaidSum;
            billAmount[13] = dblTotalAmountInclVatAfterCreditOverDue - dblPaidSum - dblTotalVatAmountAgreementPost;
           
            // Slots 14 to 16 describe the credits (net, VAT, and net plus VAT), and slot 17 holds
            // the payments. In the example these are 200, 50, 250 and 500.
            billAmount[14] = dblPaidSum;
            billAmount[15] = dblTotalVatAmountAgreementPost;
            billAmount[16] = dblTotalVatAmountAgreementPost + dblPaidSum;
            billAmount[17] = dblTotalPaidSum;

            return billAmount;
        }

        /// <summary>
        /// Clears the New flag on active rows of SearchOrderAgreementResult across the whole table,
        /// with no search or agreement filter. boolUnmarkNewAuto is checked before
        /// boolUnmarkNewDays, so auto mode wins when both flags are set.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            // boolLogToDB is always true, so the comparisons below only test whether each flag is
            // set.
            bool boolLogToDB = true;
            SqlCommand cmdUnmarkNew;
            SqlConnection cnn;
            string strSQL;
            string strDaysSQL = "";
            DateTime dtmDateCreated = DateTime.Now;
            int intRecordsAffected;

            if (boolUnmarkNewAuto == boolLogToDB)
            {
                // In auto mode, only results that have already been opened lose their New flag.
                strDaysSQL = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == boolLogToDB)
            {
                //get datetime less the amount of days
                DateTime dtmNow = System.DateTime.Now;

                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dtmDateCreated = dtmNow.AddDays(-intUnmarkNewDays);

                // For example, with intUnmarkNewDays = 7, a run at noon clears results created
                // before noon seven days earlier.
                strDaysSQL = " AND DateCreated < @DateCreated";
            }
            else
            {
                // With neither mode set, the method returns before any connection is made.
                return;
            }

            cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            try
            {
                cmdUnmarkNew = new SqlCommand();
                cmdUnmarkNew.Connection = cnn;
                cmdUnmarkNew.CommandType = CommandType.Text;
                strSQL = "";
                strSQL = "UPDATE SearchOrderAgreementResult SET New = " +
                    "'False'" +
                       " WHERE " +
                       " Active = 'True'" + strDaysSQL;

                cmdUnmarkNew.CommandText = String.Format(strSQL, this.Name);
                // The parameter is always added. In auto mode the SQL text does not reference it,
                // and it still holds the DateTime.Now value set at declaration.
                cmdUnmarkNew.Parameters.AddWithValue("@DateCreated", dtmDateCreated);

                cnn.Open();

                intRecordsAffected = cmdUnmarkNew.ExecuteNonQuery();

            }
            catch (SqlException SQLexc)
            {
                // Errors are reported and the method returns, and finally still closes the
                // connection.
                SqlExceptionError(SQLexc);
                return;
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on results that are active and finalised, whose search order agreement has
        /// Inactive set, and whose DateCreated plus the agreement's InactiveDays lies before now.
        /// For example, with InactiveDays 20, a result created 30 days ago is marked and one
        /// created 10 days ago is not.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlCommand cmdMarkInactive;
            SqlConnection cnn;
            string strSQL;
            DateTime dtmNow;
            int intRecordsAffected;

           cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            try
            {
                cmdMarkInactive = new SqlCommand();
                cmdMarkInactive.Connection = cnn;
                cmdMarkInactive.CommandType = CommandType.Text;
                strSQL = "";
                // The cutoff time comes from this machine's clock and is sent as @Now, rather than
                // read from the database server.
                dtmNow = System.DateTime.Now;

                // The UPDATE ... FROM join form is SQL Server syntax. It updates only result rows
                // that match an agreement row meeting every condition.
                strSQL = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                  " FROM SearchOrderAgreementResult, SearchOrderAgreement  WHERE " +
                       " SearchOrderAgreementResult.Active = 'True'  AND " +
                       " SearchOrderAgreementResult.Finalised = 'True'  AND " +
                    " SearchOrderAgreementResult.SearchOrderAgreementID = " +
                    "SearchOrderAgreement.SearchOrderAgreementID  AND " +
                       " SearchOrderAgreement.Inactive = 'True'  AND " +
                       " DATEADD(day, SearchOrderAgreement.InactiveDays, " +
                    "SearchOrderAgreementResult.DateCreated) < " +
                    "@Now"; 

                cmdMarkInactive.CommandText = String.Format(strSQL, this.Name);
                cmdMarkInactive.Parameters.AddWithValue("@Now", dtmNow);

                cnn.Open();

                intRecordsAffected = cmdMarkInactive.ExecuteNonQuery();

            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return;
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Returns the signed sum of Amount over every CustomerTransaction row for the customer and
        /// currency. For example, rows of 100 and -40 give 60. No matching rows gives 0, and so
        /// does a SqlException, so the two cases look the same to the caller.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlCommand cmd;
            SqlDataReader dtr;
            SqlConnection cnn;
            double dblCustomerTransactionBalance = 0;

            cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            string strSQL;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                strSQL = "";
                strSQL = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                cmd.CommandText = String.Format(strSQL, this.Name);
                // A null argument is sent as DBNull. Under SQL Server's default ANSI_NULLS
                // setting, a comparison with NULL matches no row, so the result is 0.
                cmd.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);

                cnn.Open();

                dtr = cmd.ExecuteReader();

                if (dtr.HasRows == true)
                {

                    while (dtr.Read())
                    {
                        // Amounts are parsed from their string form with the current culture, as
                        // in GetBillAmountArray.
                        dblCustomerTransactionBalance = Convert.ToDouble(dtr["Amount"].ToString()) + dblCustomerTransactionBalance;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return 0;
            }
            finally
            {
                cnn.Close();
            }

            return dblCustomerTransactionBalance;
        }

        /// <summary>
        /// Agreement, service and fee posts share one number sequence. The next number is one more
        /// than the largest latest Number returned by GetLatestValue for the three tables. For
        /// example, latest values 120, 118 and 125 give "126".
        /// </summary>
        private string GetNewPostNumber()
        {
            long lngAgreementPostNumber;
            long lngServicePostNumber;
            long lngFeePostNumber;
            long lngLargest = 0;
            string strLargest;

            //get the agreementposts latest number
            lngAgreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));  
            
            //get the servicepost latest number
            lngServicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));  

            //get the feepost latest number
            lngFeePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));  

            //try to figure out if the agreement or service number is the largest and save 
            lngLargest = lngAgreementPostNumber;

            // The service number is compared with the agreement number first, and then the fee
            // number is compared with the running maximum. On a tie the earlier value is kept,
            // which gives the same result.
            if (lngServicePostNumber > lngAgreementPostNumber)
            {
                lngLargest = lngServicePostNumber;
            }

            if (lngFeePostNumber > lngLargest)
            {
                lngLargest = lngFeePostNumber;
            }

            //add the number with 1
            lngLargest = lngLargest + 1;

            //save as string
            strLargest = lngLargest.ToString();

            // The number is returned as a string of plain digits with no padding.
            return strLargest;
        }

    }
}
