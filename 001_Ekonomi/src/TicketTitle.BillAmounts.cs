/*
 * Turns a bill's agreement, service, fee, reminder, credit and payment rows into one 19-slot
 * amount array, clears the New marker on saved search results or marks them inactive, sums a
 * customer's transactions in one currency, and picks the next post number. Each database method
 * builds its own connection through ConnectToDatabase, runs parameterised text commands, closes
 * the connection in finally, and passes any SqlException to SqlExceptionError before returning a
 * neutral value. The bill calculation runs its queries in a fixed order and returns as soon as the
 * slot group named by type is filled. The search-result updates read the form's unmark settings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Web.UI.DataVisualization.Charting;
using System.DirectoryServices;
using System.Xml.XPath;
using System.Management;
using ZXing;
using ZXing.Common;

namespace Ekonomi
{
    public partial class TicketTitle : Form
    {
        /// <summary>
        /// Slot layout: 1 VAT, 2 net, 3 gross and 8 post count for the bill itself; 10, 11 and 18
        /// add billed reminder fees; 4, 5, 6 and 9 subtract credits; 7 and 12 to 17 add credited
        /// reminder fees and payments. Slot 0 is never written and stays 0. A type of 1, 2, 3, 8,
        /// 10, 11, 18, 4, 5, 6 or 9 stops after its group is filled, so later slots stay 0. Any
        /// other type runs every query.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection databaseConnection2cn = new SqlConnection();
            // One connection serves every query below and is opened and closed around each reader.
            databaseConnection2cn = ConnectToDatabase(databaseConnection2);
            Double billAmountNoVat = 0;
            Double billAmountNoVatNoActions = 0;
            Double billAmountWithVat = 0;
            Double billVatAmount = 0;
            Double billCost = 0;
            Double serviceAmountNoVat = 0;
            Double balanceAmountWithVat = 0;
            Double paymentAmount = 0;
            Double postCounter = 0;
            Double tempvatDifference;
            // On a SqlException this separate all-zero array is returned, so every slot reads 0,
            // just as for a bill with no rows.
            double[] error = new double[19];
            double[] billing = new double[19];

            // A new double array already holds zeros, so these loops leave both arrays as they
            // were.
            for (short i = 0; i < billing.Length; i = (short)(i + 1))
            {
                billing[i] = 0;
            }
            for (short i = 0; i < error.Length; i = (short)(i + 1))
            {
                error[i] = 0;
            }

            SqlDataReader myReader;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = CommandType.Text;
                // This @BillID parameter stays on the command for both queries in this block. A
                // null billID is sent as an empty string instead of a null parameter value.
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                string sqlSelect = "";

                // AGREEMENT POST
                sqlSelect = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The SQL text has no {0} placeholder, so String.Format returns it unchanged.
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                // Closing the connection after each reader also closes that reader, which lets the
                // same connection run the next query.
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        double tempAmount;
                        Int16 intBillIntervallDays;
                        intBillIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        tempAmount = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        billAmountNoVat = billAmountNoVat + tempAmount;
                        // Example: a post worth 200 net at VatPercent 25 adds 250 to the gross
                        // total and 50 to the VAT total.
                        billAmountWithVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempAmount + billAmountWithVat;
                        billVatAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + billVatAmount;
                        // Each active agreement, service and fee post adds one to the count kept
                        // in slot 8.
                        postCounter = postCounter + 1;
                    }
                }
                // The finally below closes the connection again after the service query, and a
                // second Close on a closed connection does not throw.
                databaseConnection2cn.Close();


                // SERVICE POST
                sqlSelect = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        Double tempServicePrice = 0;
                        Double tempServiceAmount = 0;
                        Double tempAmount = 0;

                        tempServicePrice = Convert.ToDouble(myReader["Price"].ToString());
                        tempServiceAmount = Convert.ToDouble(myReader["Amount"].ToString());
                        tempAmount = tempServicePrice * tempServiceAmount;
                        // Example: Price 100, Amount 3 and Discount 10 give 300, then 90/100 of
                        // that, which is 270 net.
                        tempAmount = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100 * tempAmount;
                        billAmountNoVat = billAmountNoVat + tempAmount;
                        billAmountWithVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempAmount + billAmountWithVat;
                        billVatAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + billVatAmount;
                        postCounter = postCounter + 1;
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                // The connection is still closed by the finally before the error array goes back.
                return error;
            }
            finally
            {
                databaseConnection2cn.Close();
            }

            // FEE
            // * FEE POST
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");

                string sqlSelect = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        double tempAmount = 0;

                        // A fee post is taken at its Price alone, with no quantity or discount
                        // applied.
                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        billAmountNoVat = billAmountNoVat + tempAmount;
                        billAmountWithVat = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempAmount + billAmountWithVat;
                        billVatAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + billVatAmount;
                        postCounter = postCounter + 1;
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                return error;
            }
            finally
            {
                databaseConnection2cn.Close();
            }

            // * TOTAL
            billing[1] = billVatAmount;
            // The bill's own totals are now complete. Reminder fees and credits are not part of
            // these slots.
            billing[2] = billAmountNoVat;
            billing[3] = billAmountWithVat;
            billing[8] = postCounter;
            // Callers that need only VAT, net, gross or the post count skip every reminder, credit
            // and payment query.
            if (type == 1 || type == 2 || type == 3 || type == 8)
            {
                // No need to continue
                return billing;
            }

            // * FEE POST REMIND
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");

                // Only fees on reminders of this bill that are active, billed and not terminated
                // are counted.
                string sqlSelect = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        double tempAmount = 0;

                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        // Reminder fees build their own net and gross sums and do not change the
                        // post count.
                        billAmountNoVatNoActions = billAmountNoVatNoActions + tempAmount;
                        billCost = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempAmount + billCost;
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                return error;
            }
            finally
            {
                databaseConnection2cn.Close(); 
            }

            // * TOTAL
            billing[10] = billAmountNoVatNoActions + billAmountNoVat;
            billing[11] = billCost + billAmountWithVat;
            billing[18] = billCost;
            // Slots 4 to 9 and 12 to 17 are still 0 when the method returns here.
            if (type == 10 || type == 11 || type == 18)
            {
                // No need to continue
                return billing;
            }

            // CREDIT BILL
            // * Credit Agreement Post
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                string sqlSelect = "";

                // Only credits on active, non-terminated credit bills whose credit line is active
                // are counted. The agreement price is worked out with the same call used for the
                // bill's own agreement posts.
                sqlSelect = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        Double tempAmount;
                        Double tempPostAmount;
                        Int16 intBillIntervallDays;
                        intBillIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        tempAmount = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        tempPostAmount = tempAmount;
                        serviceAmountNoVat = serviceAmountNoVat + tempAmount;
                        // Despite its name, balanceAmountWithVat holds only the credited VAT part.
                        // serviceAmountNoVat holds the credited net part.
                        balanceAmountWithVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + balanceAmountWithVat;
                        // Each credited agreement, service or fee post lowers the post count by
                        // one. For example, 5 posts with 2 credited give slot 9 = 3.
                        postCounter = postCounter - 1;
                    }
                }
                databaseConnection2cn.Close();

                // * Credit Service Post
                sqlSelect = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        Double tempServicePrice = 0;
                        Double tempServiceAmount = 0;
                        Double tempAmount = 0;
                        Double tempPostAmount = 0;

                        tempServicePrice = Convert.ToDouble(myReader["Price"].ToString());
                        tempServiceAmount = Convert.ToDouble(myReader["Amount"].ToString());
                        tempAmount = tempServicePrice * tempServiceAmount;
                        // The discount is applied just as for the bill's own service posts, so a
                        // full credit cancels the same net amount.
                        tempPostAmount = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100 * tempAmount;
                        serviceAmountNoVat = serviceAmountNoVat + tempPostAmount;
                        balanceAmountWithVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempPostAmount / 100 + balanceAmountWithVat;
                        postCounter = postCounter - 1;
                    }
                }
                databaseConnection2cn.Close();

                // * Credit Fee Post
                sqlSelect = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        Double tempAmount = 0;

                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        serviceAmountNoVat = serviceAmountNoVat + tempAmount;
                        balanceAmountWithVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + balanceAmountWithVat;
                        postCounter = postCounter - 1;
                    }
                }
                databaseConnection2cn.Close();


                // CREDIT BILL POST
                sqlSelect = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        Double tempAmount = 0;

                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        serviceAmountNoVat = serviceAmountNoVat + tempAmount;
                        // Here Vat is added as a ready amount, not as a percentage of Price.
                        // Credit bill posts do not change the post count.
                        balanceAmountWithVat = Convert.ToDouble(myReader["Vat"].ToString()) + balanceAmountWithVat;
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                return error;
            }
            finally
            {
                databaseConnection2cn.Close();
            }

            // * TOTAL
            billing[4] = billVatAmount - balanceAmountWithVat;
            billing[5] = billAmountNoVat - serviceAmountNoVat;
            billing[6] = billAmountWithVat - serviceAmountNoVat - balanceAmountWithVat;
            billing[9] = postCounter;
            // Slots 4, 5, 6 and 9 leave out credited reminder fees, which are added only in the
            // next block.
            if (type == 4 || type == 5 || type == 6 || type == 9)
            {
                // No need to continue
                return billing;
            }

            // CREDIT REMIND BILL
            // * CreditFeePost and FeePost and BillRemind
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");

                // Like the reminder fee query above, only credited fees on reminders that are
                // active, billed and not terminated are subtracted.
                string sqlSelect = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        double tempAmount = 0;

                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        // These credited reminder fees go into the same credit sums, so slots 7
                        // and 12 to 16 include them while slots 4 to 6 and 9 do not.
                        serviceAmountNoVat = serviceAmountNoVat + tempAmount;
                        balanceAmountWithVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + balanceAmountWithVat;
                        postCounter = postCounter - 1;
                    }
                }
                databaseConnection2cn.Close();
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                return error;
            }
            finally
            {
                databaseConnection2cn.Close();
            }

            // REMIND CUSTOMER PAYMENT
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = System.Data.CommandType.Text;
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                string sqlSelect = "";

                // Every active payment on the bill is summed, with no filter on date or currency.
                sqlSelect = "SELECT Amount FROM Payment " + 
                    " WHERE Active = 'True' AND BillID = @BillID";
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        paymentAmount = Convert.ToDouble(myReader["Amount"].ToString()) + paymentAmount;
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                return error;
            }
            finally
            {
                databaseConnection2cn.Close();
            }

            // This is the gross amount billed, including reminder fees, before credits and
            // payments.
            tempvatDifference = billCost + billAmountWithVat;
            // Slot 7 is what is still owed. Example: 250 gross plus 12.5 reminder cost, less 100
            // paid, 80 credited net and 20 credited VAT, leaves 62.5.
            billing[7] = tempvatDifference - paymentAmount - serviceAmountNoVat - balanceAmountWithVat;
            // Slot 12 is net including reminder fees, less all credited net. Slot 13 is the same
            // gross figure as slot 7 but without payments taken off.
            billing[12] = billAmountNoVatNoActions + billAmountNoVat - serviceAmountNoVat;
            billing[13] = tempvatDifference - serviceAmountNoVat - balanceAmountWithVat;
            // Slots 14 to 16 report the credited net, the credited VAT and their sum. Slot 17
            // reports the payments.
            billing[14] = serviceAmountNoVat;
            billing[15] = balanceAmountWithVat;
            billing[16] = balanceAmountWithVat + serviceAmountNoVat;
            billing[17] = paymentAmount;

            // The array is only filled this far for a type that no earlier check returned on.
            return billing;
        }
        //--
        #region Search results
        private void SearchResultUnmarkNew()
        {
            // Both flags are compared against true, so the automatic setting takes precedence over
            // the day-based one.
            bool newCustomerAuto = true;
            bool newCustomerDays = true;
            SqlCommand myCommand;
            SqlConnection databaseConnection2cn = new SqlConnection();
            string sqlSelect;
            string searchDate = "";
            DateTime dateSearchDate = DateTime.Now; ;
            int rowsAffected;

            // In automatic mode only results that have been opened lose the New marker.
            if (boolUnmarkNewAuto == newCustomerAuto)
            {
                // Use automated setting
                // Remove New-Marker if opened
                searchDate = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == newCustomerDays)
            {
                // Mark all which are old than the set days
                dateSearchDate = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateSearchDate = dateSearchDate.AddDays(-intUnmarkNewDays);
                // Example: with intUnmarkNewDays at 7, a result created eight days ago is cleared
                // and one created yesterday keeps its marker.
                searchDate = " AND DateCreated < @DateCreated";
            }
            else
            {
                // With neither setting on, the method returns before any connection is opened.
                return;
            }

            databaseConnection2cn = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = CommandType.Text;
                // The parameter is added in both modes. The automatic-mode SQL does not reference
                // it.
                myCommand.Parameters.AddWithValue("@DateCreated", dateSearchDate);
                sqlSelect = "";

                // Only rows with Active set are updated. The mode's condition is appended to the
                // WHERE clause.
                sqlSelect = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + searchDate;
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                rowsAffected = myCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlExceptionError)
            {
                // Errors are reported through SqlExceptionError and are not passed on, so the
                // caller cannot see whether the update ran.
                SqlExceptionError(sqlExceptionError);
            }
            finally
            {
                databaseConnection2cn.Close();
            }
        }
        //--
        private void SearchResultMarkInactive()
        {

            // The cutoff is worked out on the server, per row, from the search order's own
            // InactiveDays.
            SqlConnection databaseConnection2cn = new SqlConnection();
            databaseConnection2cn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = CommandType.Text;
                string sqlSelect = "";
                DateTime date = DateTime.Now;

                // Example: with InactiveDays 30, a finalised result created 31 days before @Date
                // is marked inactive, while one created 29 days before is left alone. The search
                // order itself must also have Inactive set.
                sqlSelect = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                 " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True'" +
                 " AND SearchOrderAgreementResult.Finalised = 'True'" +
                 " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" +
                 " AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Date";
                // @Date comes from this machine's clock, but DATEADD runs on the server against
                // the stored DateCreated.
                myCommand.Parameters.AddWithValue("@Date", date);
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                int rowsAffected = myCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
            }
            finally
            {
                databaseConnection2cn.Close();
            }
        }
        #endregion
        //--
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            // Returns the sum of every Amount row for the customer in the given currency. The
            // query has no Active filter.
            Double tempTransactionBalance = 0;
            SqlCommand myCommand = new SqlCommand();
            SqlDataReader myReader;
            SqlConnection databaseConnection2cn = new SqlConnection();
            databaseConnection2cn = ConnectToDatabase(databaseConnection2);
            string sqlSelect;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = databaseConnection2cn;
                myCommand.CommandType = CommandType.Text;
                sqlSelect = "";

                // Null customer or currency values are sent as empty strings, so the query still
                // runs and the sum comes out 0 unless rows with empty values exist.
                sqlSelect = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                myCommand.CommandText = String.Format(sqlSelect, this.Name);
                databaseConnection2cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        tempTransactionBalance = Convert.ToDouble(myReader["Amount"].ToString()) + tempTransactionBalance;
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                // A database error returns 0, the same value as a customer with no transactions.
                return 0;
            }
            finally
            {
                databaseConnection2cn.Close();
            }

            return tempTransactionBalance;
        }
        //--
        // Return a new postnumber. Get the latest number in the post-tables. Get the biggest of the three numbers and add one.
        private string GetNewPostNumber()
        {
            // Each value from GetLatestValue is converted to a long, so a result that cannot be
            // read as a whole number throws here.
            long agreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            long output = agreementNumber;
            // Example: latest numbers 41 for agreements, 57 for services and 12 for fees give 57
            // as the largest.
            if (serviceNumber > agreementNumber)
            {
                output = serviceNumber;
            }
            if (feeNumber > output)
            {
                output = feeNumber;
            }
            // With the values above, the new number is 58, returned as a string.
            output = output + 1;

            return output.ToString();
        }
    }
}
