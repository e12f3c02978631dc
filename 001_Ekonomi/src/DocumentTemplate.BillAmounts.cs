/*
 * Reads a bill's posts, credits, reminder fees and payments from the database and folds them into
 * a 19-slot array of totals. It also holds smaller helpers that update search results, sum a
 * customer's transaction amounts and pick the next post number. GetBillAmountArray runs its
 * queries in a fixed order and carries running sums from one stage to the next, so slots filled
 * late depend on every earlier stage; the type argument lets it return as soon as the requested
 * slot is ready. The database methods take a connection from ConnectToDatabase with
 * databaseConnection2, open it for one command at a time and close it in a finally block, so the
 * same connection object can be opened again for the next query. A SqlException is passed to
 * SqlExceptionError, and the method then returns zeros or simply returns instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Drawing.Printing;
using System.Management;
using System.Management.Instrumentation;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security;
using System.Security.Cryptography;
using System.Web;
using System.Net.NetworkInformation;
using System.DirectoryServices;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class DocumentTemplate : Form
    {
        /// <summary>
        /// Builds the bill totals in stages: posts (slots 1, 2, 3, 8), then reminder fees (10, 11,
        /// 18), then credits (4, 5, 6, 9), then credited reminder fees and payments (7, 12 to 17).
        /// After each stage a switch on type returns early when the requested slot is filled, so
        /// slots from later stages stay 0 in that result. Any other type value, such as 0, 7 or 12,
        /// runs every stage. Slot 0 is never written.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection myConnection2 = new SqlConnection();
            double[] doubleBillReturnArray = new double[19];
            // This array is never written after being zeroed, and it is returned from every
            // SqlException handler. A failed query therefore yields the same all-zero totals as a
            // bill with no rows.
            double[] doubleErrorReturnArray = new double[19];
            SqlDataReader myReader2, myReaderPayment, myReaderAgreement, myReaderService, myReaderTransFee, myReaderReverse;

            double doubleIntervallPrice, doubleTotalAgreementSum, doubleTotalAgreementVatSum, doubleTotalAgreementVat, doubleTotalAmount;
            double doubleSingleServiceSubtotal, doubleReverseSinglePaymentSum, doubleReverseTransFeeVat;
            double doubleReverseSum, doubleReverseVat, doubleTransFeeSum, doubleTransFeeVat, doublePartPaymentSum;

            for (short intZ = 0; intZ < doubleBillReturnArray.Length; intZ += 1)
            {
                doubleBillReturnArray[intZ] = 0;
            }

            for (short intZ = 0; intZ < doubleErrorReturnArray.Length; intZ += 1)
            {
                doubleErrorReturnArray[intZ] = 0;
            }

            // These accumulators live across all stages. For example, doubleTotalAgreementSum from
            // the first three queries is reused in slots 5, 10, 12 and 13, so reordering the
            // stages changes the results.
            doubleTotalAmount = 0;
            doubleTotalAgreementSum = 0;
            doubleTotalAgreementVatSum = 0;
            doubleReverseSum = 0;
            doubleReverseVat = 0;
            doubleTransFeeSum = 0;
            doubleTransFeeVat = 0;
            doublePartPaymentSum = 0;
            doubleTotalAgreementVat = 0;
            // The connection is opened and closed around each query below. Each finally Close is
            // what lets the next Open on the same object succeed.
            myConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myCommandAgreement = new SqlCommand(); //Reads agreements
                myCommandAgreement.Connection = myConnection2;
                myCommandAgreement.CommandType = CommandType.Text;
                string commandStringAgreement = "";
                commandStringAgreement = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent " +
                "FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The query text has no {0} placeholder, so String.Format leaves it unchanged. The
                // bill ID reaches SQL only through the @BillID parameter.
                myCommandAgreement.CommandText = String.Format(commandStringAgreement, this.Name);
                // A null billID is sent as an empty string rather than DBNull.
                myCommandAgreement.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader2 = myCommandAgreement.ExecuteReader();
                // With no rows the loop is skipped, and every sum keeps its earlier value, which
                // is 0 at this point.
                if (myReader2.HasRows == true)
                {
                    DateTime paymentByDate = default(DateTime);
                    short intBillintervallDays = 0;
                    while (myReader2.Read())
                    {
                        //Agreement price
                        intBillintervallDays = Convert.ToInt16(myReader2["BillIntervallDays"].ToString());
                        doubleIntervallPrice = CalculateAgreementPrice(Convert.ToDouble(myReader2["Price"].ToString()), Convert.ToDouble(myReader2["Amount"].ToString()),
                        Convert.ToDouble(myReader2["Discount"].ToString()), Convert.ToDouble(myReader2["BillIntervall"].ToString()), Convert.ToDouble(myReader2["BillIntervallDays"].ToString()));                      
                        doubleTotalAgreementSum = doubleTotalAgreementSum + doubleIntervallPrice;  
                        // The gross amount is the net price scaled by (VAT + 100) / 100. For
                        // example, a net price of 200 at 25 percent gives 1.25 * 200 = 250 here
                        // and 25 * 200 / 100 = 50 as VAT on the next line.
                        doubleTotalAgreementVatSum = ((Convert.ToDouble(myReader2["VatPercent"].ToString()) + 100) / 100) * doubleIntervallPrice + doubleTotalAgreementVatSum;
                        doubleTotalAgreementVat = Convert.ToDouble(myReader2["VatPercent"].ToString()) * doubleIntervallPrice / 100 + doubleTotalAgreementVat;
                        // Each row read counts as one post, whether it is an agreement, service or
                        // fee post. This count later becomes slots 8 and 9.
                        doubleTotalAmount = doubleTotalAmount + 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            try
            {
                SqlCommand myCommandService = new SqlCommand(); //Reads services
                myCommandService.Connection = myConnection2;
                myCommandService.CommandType = CommandType.Text;
                string commandStringService = "";
                commandStringService = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                "FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommandService.CommandText = String.Format(commandStringService, this.Name);
                myCommandService.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderAgreement = myCommandService.ExecuteReader();
                if (myReaderAgreement.HasRows == true)
                {
                    while (myReaderAgreement.Read())
                    {
                        // For a service, the subtotal is price times amount, and the discount is a
                        // percentage off that subtotal. For example, price 100, amount 3 and
                        // discount 10 give 300 * 90 / 100 = 270.
                        doubleSingleServiceSubtotal = Convert.ToDouble(myReaderAgreement["Price"].ToString()) * Convert.ToDouble(myReaderAgreement["Amount"].ToString());
                        doubleIntervallPrice = (100 - Convert.ToDouble(myReaderAgreement["Discount"].ToString())) / 100 * doubleSingleServiceSubtotal;
                        doubleTotalAgreementSum = doubleTotalAgreementSum + doubleIntervallPrice;
                        doubleTotalAgreementVatSum = ((Convert.ToDouble(myReaderAgreement["VatPercent"].ToString()) + 100) / 100) * doubleIntervallPrice + doubleTotalAgreementVatSum;
                        doubleTotalAgreementVat = Convert.ToDouble(myReaderAgreement["VatPercent"].ToString()) * doubleIntervallPrice / 100 + doubleTotalAgreementVat;
                        doubleTotalAmount = doubleTotalAmount + 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            try
            {
                SqlCommand myCommandFee = new SqlCommand(); //Reads fees
                myCommandFee.Connection = myConnection2;
                myCommandFee.CommandType = CommandType.Text;
                string commandStringFee = "";
                commandStringFee = "SELECT FeePost.Price,FeePost.VatPercent " +
                "FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                myCommandFee.CommandText = String.Format(commandStringFee, this.Name);
                myCommandFee.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderService = myCommandFee.ExecuteReader();
                if (myReaderService.HasRows == true)
                {
                    while (myReaderService.Read())
                    {
                        // A fee post has no amount or discount, so its price is taken as the net
                        // value. VAT is then added the same way as for agreements and services.
                        doubleIntervallPrice = Convert.ToDouble(myReaderService["Price"].ToString());
                        doubleTotalAgreementSum = doubleTotalAgreementSum + doubleIntervallPrice;
                        doubleTotalAgreementVatSum = ((Convert.ToDouble(myReaderService["VatPercent"].ToString()) + 100) / 100) * doubleIntervallPrice + doubleTotalAgreementVatSum;
                        doubleTotalAgreementVat = Convert.ToDouble(myReaderService["VatPercent"].ToString()) * doubleIntervallPrice / 100 + doubleTotalAgreementVat;
                        doubleTotalAmount = doubleTotalAmount + 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            // At this point the three sums cover every active agreement, service and fee post on
            // the bill, before any credit or reminder fee.
            doubleBillReturnArray[1] = doubleTotalAgreementVat; //Total moms
            doubleBillReturnArray[2] = doubleTotalAgreementSum; //Total summa
            doubleBillReturnArray[3] = doubleTotalAgreementVatSum; //Total summa med moms
            doubleBillReturnArray[8] = doubleTotalAmount; //Total antal poster

            // Callers asking for slots 1, 2, 3 or 8 need no further queries, so the reminder,
            // credit and payment stages are skipped.
            switch (type) { case 1: case 2: case 3: case 8: return doubleBillReturnArray; }

            try
            {
                SqlCommand myCommandTransFee = new SqlCommand(); //Reads transportation fees
                myCommandTransFee.Connection = myConnection2;
                myCommandTransFee.CommandType = CommandType.Text;
                string commandStringTransFee = "";
                // Reminder fees are fee posts linked through BillRemindID to an active, billed,
                // non-terminated reminder for this bill. This differs from the earlier fee query,
                // which matched FeePost.BillID directly.
                commandStringTransFee = "SELECT FeePost.Price,FeePost.VatPercent " +
                "FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND " +
                "BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                myCommandTransFee.CommandText = String.Format(commandStringTransFee, this.Name);
                myCommandTransFee.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderTransFee = myCommandTransFee.ExecuteReader();
                if (myReaderTransFee.HasRows == true)
                {
                    while (myReaderTransFee.Read())
                    {
                        doubleIntervallPrice = Convert.ToDouble(myReaderTransFee["Price"].ToString());
                        doubleTransFeeSum = doubleTransFeeSum + doubleIntervallPrice;
                        // Despite its name, doubleTransFeeVat accumulates each fee including VAT,
                        // not the VAT alone. For example, a fee of 50 at 25 percent adds 62.5, so
                        // slot 18 holds the gross reminder fees.
                        doubleTransFeeVat = ((Convert.ToDouble(myReaderTransFee["VatPercent"].ToString()) + 100) / 100) * doubleIntervallPrice + doubleTransFeeVat;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            //only total
            doubleBillReturnArray[10] = doubleTransFeeSum + doubleTotalAgreementSum;
            // Slot 10 is the net bill total including reminder fees. Slot 11 is the gross bill
            // total including reminder fees.
            doubleBillReturnArray[11] = doubleTransFeeVat + doubleTotalAgreementVatSum;
            doubleBillReturnArray[18] = doubleTransFeeVat;

            // Requests for slots 10, 11 or 18 stop here, before any credit or payment query.
            switch (type) { case 10: case 11: case 18: return doubleBillReturnArray; }

            //With credit

            try
            {
                // Credited agreements are this bill's agreement posts that appear on an active,
                // non-terminated credit bill. They are priced again with CalculateAgreementPrice,
                // so each credit matches the interval price billed in the first stage.
                SqlCommand myCommandReverseAgreement = new SqlCommand(); //Reads reverse agreements
                myCommandReverseAgreement.Connection = myConnection2;
                myCommandReverseAgreement.CommandType = CommandType.Text;
                string commandStringReverseAgreement = "";
                commandStringReverseAgreement = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent " +
                "FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' " +
                "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                myCommandReverseAgreement.CommandText = String.Format(commandStringReverseAgreement, this.Name);
                myCommandReverseAgreement.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReader2 = myCommandReverseAgreement.ExecuteReader();
                if (myReader2.HasRows == true)
                {
                    DateTime paymentByDate = default(DateTime);
                    short intBillintervallDays = 0;
                    while (myReader2.Read())
                    {
                        //Agreement price
                        intBillintervallDays = Convert.ToInt16(myReader2["BillIntervallDays"].ToString());
                        doubleIntervallPrice = CalculateAgreementPrice(Convert.ToDouble(myReader2["Price"].ToString()), Convert.ToDouble(myReader2["Amount"].ToString()),
                        Convert.ToDouble(myReader2["Discount"].ToString()), Convert.ToDouble(myReader2["BillIntervall"].ToString()), Convert.ToDouble(myReader2["BillIntervallDays"].ToString()));                      
                        doubleReverseSinglePaymentSum = doubleIntervallPrice;
                        doubleReverseSum = doubleReverseSum + doubleIntervallPrice;
                        // Credits are split into a net sum and a VAT-only sum, unlike
                        // doubleTotalAgreementVatSum, which holds gross amounts.
                        doubleReverseVat = Convert.ToDouble(myReader2["VatPercent"].ToString()) * doubleIntervallPrice / 100 + doubleReverseVat;
                        // Each credited post lowers the post count by one. For example, five
                        // billed posts with two credited give 3 in slot 9.
                        doubleTotalAmount = doubleTotalAmount - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            try
            {
                SqlCommand myCommandReverseService = new SqlCommand(); //Reads reverse services
                myCommandReverseService.Connection = myConnection2;
                myCommandReverseService.CommandType = CommandType.Text;
                string commandStringReverseService = "";
                commandStringReverseService = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                "FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' " +
                "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommandReverseService.CommandText = String.Format(commandStringReverseService, this.Name);
                myCommandReverseService.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderReverse = myCommandReverseService.ExecuteReader();
                if (myReaderReverse.HasRows == true)
                {
                    while (myReaderReverse.Read())
                    {
                        doubleSingleServiceSubtotal = Convert.ToDouble(myReaderReverse["Price"].ToString()) * Convert.ToDouble(myReaderReverse["Amount"].ToString());
                        // The discount logic matches the billed service query. With price 100,
                        // amount 3 and discount 10, the credited net amount is 270.
                        doubleReverseSinglePaymentSum = (100 - Convert.ToDouble(myReaderReverse["Discount"].ToString())) / 100 * doubleSingleServiceSubtotal;
                        doubleReverseSum = doubleReverseSum + doubleReverseSinglePaymentSum;
                        doubleReverseVat = Convert.ToDouble(myReaderReverse["VatPercent"].ToString()) * doubleReverseSinglePaymentSum / 100 + doubleReverseVat;
                        doubleTotalAmount = doubleTotalAmount - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            try
            {
                SqlCommand myCommandReverseFee = new SqlCommand(); //Reads reverse fees
                myCommandReverseFee.Connection = myConnection2;
                myCommandReverseFee.CommandType = CommandType.Text;
                string commandStringReverseFee = "";
                commandStringReverseFee = "SELECT FeePost.Price,FeePost.VatPercent " +
                "FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' " +
                "AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                myCommandReverseFee.CommandText = String.Format(commandStringReverseFee, this.Name);
                myCommandReverseFee.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderReverse = myCommandReverseFee.ExecuteReader();
                if (myReaderReverse.HasRows == true)
                {
                    while (myReaderReverse.Read())
                    {
                        // A credited fee post's price is taken as net, and VAT is computed from
                        // its percentage, mirroring the billed fee stage.
                        doubleReverseSinglePaymentSum = Convert.ToDouble(myReaderReverse["Price"].ToString());
                        doubleReverseSum = doubleReverseSum + doubleReverseSinglePaymentSum;
                        doubleReverseVat = Convert.ToDouble(myReaderReverse["VatPercent"].ToString()) * doubleReverseSinglePaymentSum / 100 + doubleReverseVat;
                        doubleTotalAmount = doubleTotalAmount - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            try
            {
                SqlCommand myCommandReverseTransFee = new SqlCommand(); //Reads reverse transportation fees
                myCommandReverseTransFee.Connection = myConnection2;
                myCommandReverseTransFee.CommandType = CommandType.Text;
                string commandStringReverseTransFee = "";
                // Free credit rows in CreditBillPost store a ready VAT amount in the Vat column
                // rather than a percentage. That amount is therefore added directly, and the post
                // count is not lowered for these rows.
                commandStringReverseTransFee = "SELECT CreditBillPost.Price,CreditBillPost.Vat " +
                "FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' " +
                "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                myCommandReverseTransFee.CommandText = String.Format(commandStringReverseTransFee, this.Name);
                myCommandReverseTransFee.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderReverse = myCommandReverseTransFee.ExecuteReader();
                if (myReaderReverse.HasRows == true)
                {
                    while (myReaderReverse.Read())
                    {
                        doubleReverseSinglePaymentSum = Convert.ToDouble(myReaderReverse["Price"].ToString());
                        doubleReverseSum = doubleReverseSum + doubleReverseSinglePaymentSum;
                        doubleReverseVat = Convert.ToDouble(myReaderReverse["Vat"].ToString()) + doubleReverseVat;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            // Slot 4 is VAT after credits. Slot 5 is net after credits. Slot 6 is gross after
            // credits: for example, a gross of 250 with a credit of 100 net plus 25 VAT gives 250
            // - 100 - 25 = 125. Reminder fees are not included in these three slots.
            doubleBillReturnArray[4] = doubleTotalAgreementVat - doubleReverseVat; //Total vat
            doubleBillReturnArray[5] = doubleTotalAgreementSum - doubleReverseSum; //Total sum
            doubleBillReturnArray[6] = doubleTotalAgreementVatSum - doubleReverseSum - doubleReverseVat; //Total sum with vat
            doubleBillReturnArray[9] = doubleTotalAmount; //Total post number

            // Requests for slots 4, 5, 6 or 9 stop here. This means credited reminder fees and
            // payments are not reflected in those slots.
            switch (type) { case 4: case 5: case 6: case 9: return doubleBillReturnArray; }

            try
            {
                SqlCommand myCommandReverseTransFee = new SqlCommand(); //Reads reverse transportationfees
                myCommandReverseTransFee.Connection = myConnection2;
                myCommandReverseTransFee.CommandType = CommandType.Text;
                string commandStringReverseTransFee = "";
                // Credited reminder fees are fee posts on this bill's billed reminders that also
                // appear on an active credit bill. They are added to the same reverse sums after
                // slots 4 to 6 were set, so they only affect slots 7 and 12 to 16.
                commandStringReverseTransFee = "SELECT FeePost.Price,FeePost.VatPercent " +
                "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' " +
                "AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                "AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' " +
                "AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                myCommandReverseTransFee.CommandText = String.Format(commandStringReverseTransFee, this.Name);
                myCommandReverseTransFee.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderReverse = myCommandReverseTransFee.ExecuteReader();
                if (myReaderReverse.HasRows == true)
                {
                    while (myReaderReverse.Read())
                    {
                        doubleReverseSinglePaymentSum = Convert.ToDouble(myReaderReverse["Price"].ToString());
                        doubleReverseSum = doubleReverseSum + doubleReverseSinglePaymentSum;
                        doubleReverseVat = Convert.ToDouble(myReaderReverse["VatPercent"].ToString()) * doubleReverseSinglePaymentSum / 100 + doubleReverseVat;
                        doubleTotalAmount = doubleTotalAmount - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            try
            {
                SqlCommand myCommandPartPayment = new SqlCommand(); //Reads reverse part payments
                myCommandPartPayment.Connection = myConnection2;
                myCommandPartPayment.CommandType = CommandType.Text;
                string commandStringPartPayment = "";
                // This sums every active payment on the bill, including partial payments, into
                // slot 17.
                commandStringPartPayment = "SELECT Amount FROM Payment " +
                    " WHERE Active = 'True' AND BillID = @BillID";    
                myCommandPartPayment.CommandText = String.Format(commandStringPartPayment, this.Name);
                myCommandPartPayment.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection2.Open();
                myReaderPayment = myCommandPartPayment.ExecuteReader();
                if (myReaderPayment.HasRows == true)
                {
                    while (myReaderPayment.Read())
                    {
                        doublePartPaymentSum = Convert.ToDouble(myReaderPayment["Amount"].ToString()) + doublePartPaymentSum;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return doubleErrorReturnArray;
            }
            finally
            {
                myConnection2.Close();
            }

            // This is the gross total including reminder fees, the same value as slot 11. It
            // serves as the starting point for the balances below.
            doubleReverseTransFeeVat = doubleTransFeeVat + doubleTotalAgreementVatSum;

            // The amount still owed is the gross total minus payments, credited net and credited
            // VAT. For example, 250 plus a 62.5 reminder fee, minus a 100 payment, minus a credit
            // of 100 plus 25, gives 87.5.
            doubleBillReturnArray[7] = doubleReverseTransFeeVat - doublePartPaymentSum - doubleReverseSum - doubleReverseVat; //Remainder total w/VAT
            // This net balance subtracts only credited net amounts. It ignores VAT and payments.
            doubleBillReturnArray[12] = doubleTransFeeSum + doubleTotalAgreementSum - doubleReverseSum; //Transaction balance (wo details)
            // This equals slot 7 with payments left out, so slot 13 minus slot 17 gives slot 7.
            doubleBillReturnArray[13] = doubleReverseTransFeeVat - doubleReverseSum - doubleReverseVat; //Transaction balance (w details)
            doubleBillReturnArray[14] = doubleReverseSum; //Total reverse sum
            doubleBillReturnArray[15] = doubleReverseVat; //Total reverse vat            
            doubleBillReturnArray[16] = doubleReverseVat + doubleReverseSum; //Total reverse sum (w/VAT)            
            doubleBillReturnArray[17] = doublePartPaymentSum; //Total payment sum
            
            return doubleBillReturnArray;
        }

        /// <summary>
        /// Clears the New flag on active search order agreement results in one of two modes. Auto
        /// mode clears the flag on results already opened, and it takes precedence when both flags
        /// are set. Days mode clears the flag on results created before a cutoff. When neither flag
        /// is set, the method returns without touching the database.
        /// </summary>
        private void SearchResultUnmarkNew() //Sets new to false on search order agreement result
        {
            SqlCommand myCommand;
            SqlConnection myConnection;
            string commandString, sqlPart;
            DateTime searchDate = default(DateTime);

            if (boolUnmarkNewAuto == true)
            {
                sqlPart = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == true)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                searchDate = DateTime.Now.AddDays(-intUnmarkNewDays);
                sqlPart = " AND DateCreated < @SearchDate";
            }
            else
            {
                return;
            }

            myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                commandString = "";
                commandString = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlPart;
                myCommand.CommandText = String.Format(commandString, this.Name);
                // The @SearchDate parameter is added only in days mode, because the auto-mode SQL
                // has no placeholder for it.
                if (boolUnmarkNewAuto != true)
                {
                    myCommand.Parameters.AddWithValue("@SearchDate", searchDate);
                }
                myConnection.Open();
                int returnValue = myCommand.ExecuteNonQuery();

                // This returns whether or not any rows were updated, and the finally block still
                // closes the connection.
                return;
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
            }
            finally
            {
                myConnection.Close();
            }

            return;
        }

        /// <summary>
        /// Marks as inactive those finalised, active search results whose search order agreement
        /// has the Inactive flag set, once InactiveDays have passed since the result was created.
        /// For example, a result created on the 1st with InactiveDays 30 is marked once the current
        /// time passes the 31st. The comparison uses the local clock from DateTime.Now.
        /// </summary>
        private void SearchResultMarkInactive() //Sets inactive on search order agreement result
        {
            SqlCommand myCommand;
            SqlConnection myConnection;
            myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string commandString = "";
                DateTime todayDate = DateTime.Now;
                // The UPDATE ... FROM join is T-SQL syntax. It restricts the update to results
                // whose parent agreement row matches the conditions.
                commandString = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND" +
                " SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" +
                " AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @TodayDate";
                myCommand.CommandText = String.Format(commandString, this.Name);
                myCommand.Parameters.AddWithValue("@TodayDate", todayDate);
                myConnection.Open();
                int returnValue = myCommand.ExecuteNonQuery();

                return;
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
            }
            finally
            {
                myConnection.Close();
            }
            return;
        }

        /// <summary>
        /// Adds up every CustomerTransaction amount for one customer in one currency, with no
        /// Active filter. No rows give 0, and a SqlException also gives 0, so the two cases look
        /// the same to the caller.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency) //Get customer transaction account balance
        {
            SqlCommand myCommand;
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            double doubleReturnValue = 0;
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string commandString = "";
                commandString = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                myCommand.CommandText = String.Format(commandString, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read())
                    {
                        doubleReturnValue = Convert.ToDouble(myReader["Amount"].ToString()) + doubleReturnValue;
                    }
                }
                // Returning inside try still runs the finally block, so the connection is closed
                // on both the normal and the error paths.
                return doubleReturnValue;
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Agreement, service and fee posts draw from one shared number series. The next number is
        /// one above the largest latest Number found in the three tables. For example, latest
        /// values of 120, 95 and 130 give "131".
        /// </summary>
        private string GetNewPostNumber()
        {
            long longAgreementPostNumber, longServicePostNumber, longFeePostNumber;
            long longMaxValue;
            // Convert.ToInt64 turns a null result into 0, but an empty or non-numeric string
            // throws.
            longAgreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            longServicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            longFeePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            
            longMaxValue = longAgreementPostNumber;
            
            // Comparing against longAgreementPostNumber is the same as comparing against
            // longMaxValue here, since longMaxValue was just set to that value.
            if (longServicePostNumber > longAgreementPostNumber)
            { longMaxValue = longServicePostNumber; }
            
            if (longFeePostNumber > longMaxValue)
            { longMaxValue = longFeePostNumber; }

            long longValue = (longMaxValue + 1);
            return longValue.ToString();
        }
    }
}
