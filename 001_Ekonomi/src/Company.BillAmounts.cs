/*
 * Computes money totals for one bill from SQL Server tables, and runs upkeep updates on search
 * results for a Windows Forms company screen. GetBillAmountArray reads the bill's posts, reminder
 * fees, credits, credit bill posts and payments in fixed stages. It adds them into local sums and
 * writes the sums into a 19-slot array. The type argument makes it return as soon as the requested
 * slots are filled. Each query reuses one connection from ConnectToDatabase(databaseConnection2),
 * opening it before the query and closing it in finally. Each method passes a SqlException to
 * SqlExceptionError and then returns a fallback value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class Company : Form
    {
        //HÄMTAR UT POSTER OCH FAKTURAINFORMATION, returnerar allas i en array
        //Returnerar emellertid ingen struktur, innehåll i arrayen är:
        //[0] = currentBillAmount
        //[1] = currentBillVAT
        //[2] = currentBillNet
        //[3] = currentBillGross
        //[4] = currentBillAgreementVAT
        //[5] = currentBillAgreementNet
        //[6] = currentBillAgreementGross
        //[7] = currentBillPaidAmount
        //[8] = postCount
        //[9] = post divider
        //[10] = currentBillReminNetAmount
        //[11] = currentBillReminGrossAmount
        //[12] = currentBillPostNet
        //[13] = currentBillPostGross
        //[14] = currentBillPayableAmount
        //[15] = currentBillPayableVAT
        //[16] = currentBillPayableGross
        //[17] = currentBillAllAmount
        //[18] = currentBillReminVAT

        //AVTALSVILLKOR!!!!!!!!!!!!!!!!!
        private Double[] GetBillAmountArray(string billID, Int16 type)
        {
            // This placeholder is replaced by ConnectToDatabase before any query runs, so the same
            // connection object serves every stage below.
            SqlConnection tempCon = new SqlConnection();
            SqlDataReader reader;
            // postAmount is the net of the current row. creditNet, creditVAT and creditReminNet
            // sum the bill's own posts as net, gross (net plus VAT) and VAT amount. agreementNet
            // and agreementVAT sum credited rows as net and VAT amount. vatReaderTemp and
            // vatReaderAgreementTemp sum reminder fees as net and gross.
            Double postAmount, agreementNet, agreementVAT, vatTemp, vatReaderTemp, vatReaderAgreementTemp;
            Double[] amountArray, amountArray2;
            Double currentAmount, creditNet, creditVAT, creditReminNet;
            Double paidAmount = 0;
            Int16 ci,e;
            // temp2 is a signed row counter. It goes up by one for each billed agreement, service
            // or fee post and down by one for each credited agreement, service or fee row.
            // Reminder fee rows and CreditBillPost rows leave it unchanged.
            Double temp2 = 0;
            creditNet = 0;
            creditVAT = 0;
            agreementNet = 0;
            agreementVAT = 0;
            creditReminNet = 0;
            vatReaderTemp = 0;
            vatReaderAgreementTemp = 0;
            vatTemp = 0;

            // Both arrays start all zero. Slot 0 of amountArray is never assigned anywhere below,
            // so it is always returned as 0.
            amountArray = new Double[19];
            for (e = 0; e < amountArray.Length; e++)
            {
                amountArray[e] = 0;
            }

            // amountArray2 is never filled. It is what every catch block returns, so a database
            // error gives the caller all zeros instead of partly summed values.
            amountArray2 = new Double[19];
            for (ci = 0; ci < amountArray2.Length; ci++)
            {
                amountArray2[ci] = 0;
            }
            

            new SqlConnection();
            tempCon = ConnectToDatabase(databaseConnection2);
            try
            {
                //AVTAL
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva avvtal Poster i exakt aktuell order 
                strSQL = "SELECT AgreementPost.Amount," +
                    "AgreementPost.Price,AgreementPost.Discount," +
                    "AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent "+
                    "FROM " +
                    "AgreementPost " +
                    "WHERE " +
                    "AgreementPost.Active = 'True' " +
                    "AND AgreementPost.BillID = @BillID";

                // The SQL text holds no {0}-style placeholder, so Format returns it unchanged. A
                // literal brace added to a query would make Format throw or insert Name into the
                // SQL.
                myCommand.CommandText = string.Format(strSQL, Name);
                // A null billID is sent as DBNull, so the parameter always has a value when the
                // query runs.
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                // The reader is never closed on its own. Closing tempCon in finally ends it, which
                // is what lets the next stage call Open on the same connection again.
                reader = myCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    short intervall;
                    DateTime billingDate;

                    while (reader.Read())
                    {
                        billingDate = new DateTime();
                        intervall = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        // CalculateAgreementPrice turns each agreement post's price, amount,
                        // discount, billing interval and interval days into one net amount. Only
                        // active posts of this bill are read.
                        postAmount = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()),
                            Convert.ToDouble(reader["Amount"].ToString()),
                            Convert.ToDouble(reader["Discount"].ToString()),
                            Convert.ToDouble(reader["BillIntervall"].ToString()),
                            Convert.ToDouble(reader["BillIntervallDays"].ToString()));

                        creditNet = creditNet + postAmount;
                        // Gross is net times (100 + VAT%) / 100. For example, a post of 200 at 25%
                        // VAT adds 125/100 * 200 = 250 to creditVAT.
                        creditVAT = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100)*postAmount + creditVAT;
                        // This adds only the VAT part. The same post of 200 at 25% adds 25 * 200 /
                        // 100 = 50 to creditReminNet.
                        creditReminNet = Convert.ToDouble(reader["VatPercent"].ToString()) * postAmount / 100 + creditReminNet;
                        temp2 = temp2 + 1;                 

                    }
                }

            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            //TJÄNSTER
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva AVTALS TJÄNSTER i exakt aktuell order
                strSQL = "SELECT ServicePost.Amount," +
                    "ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                    "FROM " +
                    "ServicePost " +
                    "WHERE " +
                    "ServicePost.Active = 'True' " +
                    "AND ServicePost.BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();
                

                if (reader.HasRows)
                {
                    Double currentPostPrice;
                    while (reader.Read())
                    {
                        // A service line's net is price times amount, less a percentage discount.
                        // For example, price 100, amount 3 and discount 10 give 300, then 90/100 *
                        // 300 = 270.
                        currentPostPrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        postAmount = (100 - Convert.ToDouble(reader["Discount"].ToString())) / 100 * currentPostPrice;

                        creditNet = creditNet + postAmount;
                        creditVAT = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100) * postAmount + creditVAT;
                        creditReminNet = Convert.ToDouble(reader["VatPercent"].ToString()) * postAmount / 100 + creditReminNet;
                        temp2 = temp2 + 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            //AVGIFTER 
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva AVTALS AVGIFTER i exakt aktuell order
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent " +
                    "FROM " +
                    "FeePost " +
                    "WHERE " +
                    "FeePost.Active = 'True' " +
                    "AND FeePost.BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // A fee post's net is its Price alone, with no amount or discount applied.
                        // It gets the same VAT treatment as the other posts.
                        postAmount = Convert.ToDouble(reader["Price"].ToString());

                        creditNet = creditNet + postAmount;
                        creditVAT = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100) * postAmount + creditVAT;
                        creditReminNet = Convert.ToDouble(reader["VatPercent"].ToString()) * postAmount / 100 + creditReminNet;
                        temp2 = temp2 + 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            // These slots hold only the bill's own agreement, service and fee posts, before
            // reminders or credits are counted.
            amountArray[1] = creditReminNet;
            amountArray[2] = creditNet;
            amountArray[3] = creditVAT;

            // Slot 8 is the count of billed post rows, because so far temp2 has only gone up.
            amountArray[8] = temp2;

            // Callers asking for types 1, 2, 3 or 8 skip every later query. Any type not listed in
            // the three switches, for example 7 or 12 to 17, runs all stages through payments.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return amountArray;
            }

            //Påminnelser
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva påminnelseavgifter i exakt aktuell order
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent " +
                    "FROM " +
                    "FeePost, BillRemind " +
                    "WHERE " +
                    "FeePost.Active = 'True' " +
                    "AND FeePost.BillRemindID = BillRemind.BillRemindID " +
                    "AND BillRemind.Active = 'True' " +
                    "AND BillRemind.Billed = 'True' " +
                    "AND BillRemind.Terminated = 'False' " +
                    "AND BillRemind.BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        postAmount = Convert.ToDouble(reader["Price"].ToString());
                        // Reminder fees add to their own net and gross sums, kept apart from the
                        // post sums, and do not change temp2.
                        vatReaderTemp = vatReaderTemp + postAmount;
                        vatReaderAgreementTemp = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100) * postAmount + vatReaderAgreementTemp;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            // Slot 10 is reminder net plus post net, and slot 11 is reminder gross plus post
            // gross. Slot 18 is reminder gross alone. For example, one reminder fee of 60 at 0%
            // VAT with posts of 1000 net gives slot 10 = 1060.
            amountArray[10] = vatReaderTemp + creditNet;
            amountArray[11] = vatReaderAgreementTemp + creditVAT;
            amountArray[18] = vatReaderAgreementTemp;

            // Types 10, 11 and 18 return here, before any credit query runs.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                   return amountArray;
            }

            //KREDITER
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva kreditposter i exakt aktuell order                
                strSQL = "SELECT AgreementPost.Amount," +
                    "AgreementPost.Price,AgreementPost.Discount," +
                    "AgreementPost.Length,AgreementPost.BillIntervall," +
                    "AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent " +
                    "FROM " +
                    "CreditAgreementPost, AgreementPost, CreditBill " +
                    "WHERE " +
                    "CreditAgreementPost.Active = 'True' " +
                    "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                    "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                    "AND CreditBill.Terminated = 'False' " +
                    "AND CreditBill.Active = 'True' " +
                    "AND AgreementPost.BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();               

                if (reader.HasRows)
                {
                    short intervall;
                    DateTime billingDate = new DateTime();
                    while (reader.Read())
                    {
                        intervall = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        postAmount = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()),
                            Convert.ToDouble(reader["Amount"].ToString()),
                            Convert.ToDouble(reader["Discount"].ToString()),
                            Convert.ToDouble(reader["BillIntervall"].ToString()),
                            Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        currentAmount = postAmount;
                        // Credit sums keep net and the VAT amount only. Unlike creditVAT on the
                        // bill side, no gross is summed, and the later slots add net and VAT back
                        // together where gross is needed.
                        agreementNet = agreementNet + postAmount;
                        agreementVAT = Convert.ToDouble(reader["VatPercent"].ToString()) * postAmount / 100 + agreementVAT;
                        temp2 = temp2 - 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            //TJÄNSTER
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva kredittjänste poster i exakt aktuell order
                strSQL = "SELECT ServicePost.Amount," +
                    "ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
                    "FROM " +
                    "CreditServicePost, ServicePost, CreditBill " +
                    "WHERE " +
                    "CreditServicePost.Active = 'True' " +
                    "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                    "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                    "AND CreditBill.Terminated = 'False' " +
                    "AND CreditBill.Active = 'True' " +
                    "AND ServicePost.BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    Double currentPostPrice;
                    while (reader.Read())
                    {
                        currentPostPrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        currentAmount = (100 - Convert.ToDouble(reader["Discount"].ToString())) / 100 * currentPostPrice;
                        agreementNet = agreementNet + currentAmount;
                        agreementVAT = Convert.ToDouble(reader["VatPercent"].ToString()) * currentAmount / 100 + agreementVAT;
                        temp2 = temp2 - 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            //AVGIFTER
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva kreditavgifter i exakt aktuell order                
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent " +
                    "FROM " +
                    "CreditFeePost, FeePost, CreditBill " +
                    "WHERE " +
                    "CreditFeePost.Active = 'True' " +
                    "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                    "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                    "AND CreditBill.Terminated = 'False' " +
                    "AND CreditBill.Active = 'True' " +
                    "AND FeePost.BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();
                
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        currentAmount = Convert.ToDouble(reader["Price"].ToString());
                        agreementNet = agreementNet + currentAmount;
                        agreementVAT = Convert.ToDouble(reader["VatPercent"].ToString()) * currentAmount / 100 + agreementVAT;
                       
                        temp2 = temp2 - 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            //OVRIGT
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva kreditposter i exakt aktuell order  
                strSQL = "SELECT CreditBillPost.Price," +
                    "CreditBillPost.Vat " +
                    "FROM " +
                    "CreditBillPost, CreditBill " +
                    "WHERE " +
                    "CreditBillPost.Active = 'True' " +
                    "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
                    "AND CreditBill.Terminated = 'False' " +
                    "AND CreditBill.Active = 'True' " +
                    "AND CreditBillPost.BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        currentAmount = Convert.ToDouble(reader["Price"].ToString());
                        agreementNet = agreementNet + currentAmount;
                        // For example, a row with Price 100 and Vat 25 adds 100 to agreementNet
                        // and 25 to agreementVAT. temp2 is left unchanged for these rows.
                        agreementVAT = Convert.ToDouble(reader["Vat"].ToString()) + agreementVAT;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            // Example: posts of 1000 net at 25% give creditNet 1000, creditVAT 1250 and
            // creditReminNet 250. A credit of 200 net at 25% gives agreementNet 200 and
            // agreementVAT 50. Slot 4 is then 250 - 50 = 200, slot 5 is 1000 - 200 = 800, and slot
            // 6 is 1250 - 200 - 50 = 1000.
            amountArray[4] = creditReminNet - agreementVAT;
            amountArray[5] = creditNet - agreementNet;
            amountArray[6] = creditVAT - agreementNet - agreementVAT;
            // Slot 9 is billed rows minus credited agreement, service and fee rows. It is taken
            // before the reminder-fee credits below, which still decrement temp2 but never reach
            // any returned slot.
            amountArray[9] = temp2;

            // Types 4, 5, 6 and 9 stop here. This means slots 4 to 6 never include credited
            // reminder fees.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return amountArray;
            }

            //PÅMINELSEAVGIFTER, KREDIT
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva kreditposter i exakt aktuell order    
                strSQL = "SELECT FeePost.Price,FeePost.VatPercent " +
                    "FROM " +
                    "CreditFeePost, FeePost, BillRemind, Bill, CreditBill " +
                    "WHERE " +
                    "CreditFeePost.Active = 'True' " +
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

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();
               
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        currentAmount = Convert.ToDouble(reader["Price"].ToString());
                        agreementNet = agreementNet + currentAmount;
                        agreementVAT = Convert.ToDouble(reader["VatPercent"].ToString()) * currentAmount / 100 + agreementVAT;
                        temp2 = temp2 - 1;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            //Betalningar
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                //Den aktuella fakturans aktiva betalningar
                strSQL = "SELECT Amount " +
                    "FROM " +
                    "Payment " +
                    " WHERE " +
                    "Active = 'True' " +
                    "AND BillID = @BillID";

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();
                
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        paidAmount = Convert.ToDouble(reader["Amount"].ToString()) + paidAmount;
                    }
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return amountArray2;
            }
            finally
            {
                tempCon.Close();
            }

            // vatTemp is the full gross of the bill: reminder gross plus post gross.
            vatTemp = vatReaderAgreementTemp + creditVAT;

            // Slot 7 is what is still owed. Continuing the example with no reminders and 500 paid:
            // 1250 - 500 - 200 - 50 = 500. It goes negative when payments and credits exceed the
            // gross.
            amountArray[7] = vatTemp - paidAmount - agreementNet - agreementVAT;
            // Slot 12 is net after credits, reminders included. In the example, 0 + 1000 - 200 =
            // 800.
            amountArray[12] = vatReaderTemp + creditNet - agreementNet;
            // Slot 13 is gross after credits. In the example, 1250 - 200 - 50 = 1000.
            amountArray[13] = vatTemp - agreementNet - agreementVAT;
            // Slots 14 to 16 give the total credited net, VAT and their sum, now including
            // credited reminder fees.
            amountArray[14] = agreementNet;
            amountArray[15] = agreementVAT;
            amountArray[16] = agreementVAT + agreementNet;
            amountArray[17] = paidAmount;

            return amountArray;
        }
   

        /// <summary>
        /// Clears the New flag on active search results. If auto-unmark is on, only opened results
        /// are cleared. Otherwise, if unmark-by-days is on, results created before now minus
        /// intUnmarkNewDays are cleared. If neither setting is on, nothing runs.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            // The settings are compared with this true value. If both boolUnmarkNewAuto and
            // boolUnmarkNewDays are set, the auto branch is taken and the day setting is ignored.
            bool temp = true;
            SqlCommand myCommand;
            SqlConnection tempCon = new SqlConnection();
            string strSQL, tempString;
            DateTime tempDate = DateTime.Now;
            
            if (boolUnmarkNewAuto == temp)
            {
                tempString = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == temp)
            {
                tempDate = DateTime.Now;
                // For example, intUnmarkNewDays = 30 sets the cutoff to 30 days before the current
                // local time. Only rows created before that moment get New cleared.
                tempDate = tempDate.AddDays(-intUnmarkNewDays);
                // The condition starts with a space because it is appended directly after the
                // closing quote of Active = 'True'.
                tempString = " AND DateCreated < @UnmarkDate";
            }
            else
            {
                return;
            }

            tempCon = ConnectToDatabase(databaseConnection2);
            
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = System.Data.CommandType.Text;
                strSQL = "";
                strSQL = "UPDATE SearchOrderAgreementResult " +
                    "SET New = 'False' " +                   
                    "WHERE Active = 'True'" + tempString;

                myCommand.CommandText = string.Format(strSQL, Name);
                // The parameter is added in both branches. In the Opened branch the SQL never
                // references it, and tempDate is just the current time.
                myCommand.Parameters.AddWithValue("@UnmarkDate", tempDate);

                tempCon.Open();

                int i = myCommand.ExecuteNonQuery();
                
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return;
            }
            finally
            {
                tempCon.Close();
            }
           
        }

        /// <summary>
        /// Sets Inactive on every active, finalised search result whose SearchOrderAgreement has
        /// Inactive set, once InactiveDays days have passed since the result was created. For
        /// example, with InactiveDays 14, a result created on day 1 is marked on the first run
        /// after day 15. SQL errors are reported and swallowed, so the caller is not told whether
        /// anything changed.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlCommand myCommand;
            SqlConnection tempCon = new SqlConnection();
            tempCon = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                DateTime tempDate = DateTime.Now;
                // This uses T-SQL UPDATE ... FROM. The join to SearchOrderAgreement supplies the
                // per-agreement Inactive flag and InactiveDays value for each result row.
                strSQL = "UPDATE SearchOrderAgreementResult " +
                    "SET " +
                    "SearchOrderAgreementResult.Inactive = 'True'  " +
                    "FROM " +
                    "SearchOrderAgreementResult, SearchOrderAgreement " +
                    "WHERE " +
                    "SearchOrderAgreementResult.Active = 'True' " +
                    "AND SearchOrderAgreementResult.Finalised = 'True' " +
                    "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                    "AND SearchOrderAgreement.Inactive = 'True' " +
                    "AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";

                myCommand.CommandText = string.Format(strSQL, Name);
                // The cutoff compares against the client's local clock passed in as @Now, not the
                // database server's time.
                myCommand.Parameters.AddWithValue("@Now", tempDate);

                tempCon.Open();

                int i = myCommand.ExecuteNonQuery();

            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return;
            }
            finally
            {
                tempCon.Close();
            }
            
        }

        /// <summary>
        /// Returns the sum of Amount over all CustomerTransaction rows matching both the customer
        /// and the currency. It returns 0 both when no rows match and when a SqlException occurs,
        /// so the caller cannot tell an empty balance from a failed read.
        /// </summary>
        private Double GetCustomerTransactionBalance(string customerID, string currency)
        {
            Double temp = 0;
            SqlCommand myCommand;
            SqlDataReader reader;
            SqlConnection tempCon = new SqlConnection();
            tempCon = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = tempCon;
                myCommand.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";  

                myCommand.CommandText = string.Format(strSQL, Name);
                myCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                myCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);

                tempCon.Open();
                reader = myCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        temp = Convert.ToDouble(reader["Amount"].ToString()) + temp;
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
                tempCon.Close();
            }
            return temp;
        }

        /// <summary>
        /// AgreementPost, ServicePost and FeePost share one number sequence. The new number is the
        /// largest latest Number among the three tables plus one. For example, 41, 57 and 12 give
        /// "58".
        /// </summary>
        private string GetNewPostNumber()
        {
            long temp, temp2, temp3;
            long temp1;

            // GetLatestValue is called with table, number column, id column and false. Each result
            // is converted to a long so the three tables can be compared.
            temp = Convert.ToInt64(GetLatestValue("AgreementPost","Number","AgreementPostID",false));
            temp2 = Convert.ToInt64(GetLatestValue("ServicePost","Number","ServicePostID",false));
            temp3 = Convert.ToInt64(GetLatestValue("FeePost","Number","FeePostID",false));

            // This keeps a running maximum: start from the AgreementPost value, then replace it
            // with the ServicePost or FeePost value whenever that one is larger.
            temp1 = temp;

               if (temp2 > temp)
               {
                   temp1 = temp2;
               }
               if (temp3 > temp1)
               {
                   temp1 = temp3;
               }
            return (temp1 + 1).ToString();
        }
    }
}
