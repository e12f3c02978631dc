/*
 * Computes the money figures for one bill and keeps saved search results and post numbering up to
 * date. GetBillAmountArray sums the bill's active agreement, service and fee posts. It then adds
 * billed reminder fees, subtracts credited posts, and reads payments. The results go into one
 * indexed array, and the requested type decides how far the calculation runs before returning. The
 * other methods clear or expire flags on SearchOrderAgreementResult rows, total a customer's
 * transactions in one currency, and pick the next post number shared by three post tables. Each
 * query opens the connection from ConnectToDatabase, closes it in a finally block, and passes any
 * SqlException to SqlExceptionError.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using BarcodeLib;
using FontFamily = System.Drawing.FontFamily;

namespace Ekonomi
{    
    public partial class AddOrder : Form
    {
        /// <summary>
        /// The calculation runs in stages, and each stage fills further slots of the array. After a
        /// stage, a switch returns early if type belongs to that stage, so only the slots filled so
        /// far hold real values. For example, type 2 returns after the first three queries, and
        /// slots 4 to 18 stay 0. Slot 0 is never written, so type numbers map straight onto
        /// indexes.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            //Type
            //1 - Beloppsposter, moms
            //2 - Beloppsposter, Pris exkl moms
            //3 - Beloppsposter, Pris inkl moms
            //4 - Beloppsposter, moms (med kreditering, men utan moms)
            //5 - Beloppsposter, Pris exkl moms (med kreditering)
            //6 - Beloppsposter, Pris inkl moms (med kreditering)
            //7 - Beloppsposter, ev skuld (med kreditering)
            //8 - Beloppsposter, antal poster
            //9 - Beloppsposter, antal poster (med kreditering)
            //10 - Beloppsposter, påminnelseavgift redan fakturerad, pris exkl moms (med kreditering)
            //11 - Beloppsposter, påminnelseavgift redan fakturerad, pris inkl moms (med kreditering)
            //12 - Beloppsposter, fakturerat exkl moms (med kreditering)
            //13 - Beloppsposter, fakturerat inkl moms (med kreditering)
            //14 - Beloppsposter, pris exkl moms som ska krediteras
            //15 - Beloppsposter, moms som ska krediteras
            //16 - Beloppsposter, totalt belopp som ska krediteras
            //17 - Beloppsposter, inbetalt belopp
            //18 - Beloppsposter, påminnelseavgift redan fakturerad, pris inkl moms
            new SqlConnection();
            // This one connection object is reused for every query below; it works only because
            // each finally block closes it before the next Open.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command;
            SqlDataReader dataReader;
            // The sums carry over from one stage to the next, and later slots are built from
            // earlier sums. priceExclVat is only a per-row scratch value.
            double priceExclVat, totalAmount, priceExclVatSum = 0.0, priceVatIncl = 0.0, priceExclVatCred = 0.0, priceExclVatCredVat = 0.0, feeAmountExclVatCred = 0.0, feeAmountVatInclCred = 0.0;
            double paidAmount = 0.0, vatCharged = 0.0, countPosts = 0.0;
            // Nineteen slots let indexes 1 to 18 match the type numbers listed above.
            double[] amount = new double[19];
            for (short i = 0; i < amount.Length; i++)
                amount[i] = 0.0;

            // Every SqlException returns this all-zero array, so a database error looks the same
            // to the caller as a bill with no posts.
            double[] error = new double[19];
            for (short i = 0; i < error.Length; i++)
                error[i] = 0.0;

            #region Is agreement post
            #region Agreement
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                // Only active agreement posts belonging to this bill are read here.
                commandText += "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                // A null billID is sent as an empty string, so the parameter always has a value.
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {                        
                        short billInterValDays;

                        billInterValDays = Convert.ToInt16(dataReader["BillIntervallDays"].ToString());
                        priceExclVat = CalculateAgreementPrice(Convert.ToDouble(dataReader["Price"].ToString()), Convert.ToDouble(dataReader["Amount"].ToString()), Convert.ToDouble(dataReader["Discount"].ToString()), Convert.ToDouble(dataReader["BillIntervall"].ToString()), Convert.ToDouble(dataReader["BillIntervallDays"].ToString()));
                        priceExclVatSum += priceExclVat;
                        // The VAT-inclusive price scales the net price by (VatPercent + 100) /
                        // 100. For example, 800 at 25 percent gives 125 / 100 * 800 = 1000.
                        priceVatIncl += (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100.0) / 100.0 * priceExclVat;
                        // The VAT part alone is VatPercent * net / 100; with the same numbers that
                        // is 25 * 800 / 100 = 200. So priceVatIncl always equals priceExclVatSum
                        // plus vatCharged.
                        vatCharged += Convert.ToDouble(dataReader["VatPercent"].ToString()) * priceExclVat / 100.0;
                        // countPosts counts rows from the agreement, service and fee tables
                        // together; the credit stages later count it down.
                        countPosts++;
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion
            
            #region Service
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                commandText += "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {                        
                        #region Pris exkl moms
                        // A service price is unit price times quantity, for example 50 * 4 = 200.
                        priceExclVat = Convert.ToDouble(dataReader["Price"].ToString()) * Convert.ToDouble(dataReader["Amount"].ToString());
                        // The discount is a percentage taken off the line total. With a discount
                        // of 10, 200 becomes (100 - 10) / 100 * 200 = 180.
                        priceExclVat = (100.0 - Convert.ToDouble(dataReader["Discount"].ToString())) / 100.0 * priceExclVat;
                        #endregion
                        priceExclVatSum += priceExclVat;
                        priceVatIncl += (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100.0) / 100.0 * priceExclVat;
                        vatCharged += Convert.ToDouble(dataReader["VatPercent"].ToString()) * priceExclVat / 100.0;
                        countPosts++;
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion
                        
            #region Fee
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                commandText += "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {                        
                        // Fee posts have no quantity or discount, so Price is used as the net
                        // amount directly.
                        priceExclVat = Convert.ToDouble(dataReader["Price"].ToString());
                        priceExclVatSum += priceExclVat;
                        priceVatIncl += (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100.0) / 100.0 * priceExclVat;
                        vatCharged += Convert.ToDouble(dataReader["VatPercent"].ToString()) * priceExclVat / 100.0;
                        countPosts++;
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion

            // These are the uncredited totals of the bill's own posts: VAT in slot 1, net in slot
            // 2, gross in slot 3 and row count in slot 8.
            amount[1] = vatCharged;
            amount[2] = priceExclVatSum;
            amount[3] = priceVatIncl;
            amount[8] = countPosts;

            // Types 1, 2, 3 and 8 need nothing more, so no credit, reminder or payment query runs
            // for them.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return amount;
            }
            #endregion 
            #region Is credit fee
            #region Credit fee            
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                // Reminder fees are found through the reminder instead of the fee post's own
                // BillID. They count only when the reminder for this bill is active, billed and
                // not terminated.
                commandText += "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        priceExclVat = Convert.ToDouble(dataReader["Price"].ToString());
                        // Reminder fees go into their own sums instead of priceExclVatSum, and
                        // they do not change countPosts.
                        feeAmountExclVatCred += priceExclVat;
                        feeAmountVatInclCred += (Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100.0) / 100.0 * priceExclVat;
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            // The net bill plus billed reminder fees; for example, 800 in posts and a 60 reminder
            // fee give 860.
            amount[10] = feeAmountExclVatCred + priceExclVatSum;
            amount[11] = feeAmountVatInclCred + priceVatIncl;
            // Slot 18 holds only the reminder fees including VAT, without the posts.
            amount[18] = feeAmountVatInclCred;

            // Types 10, 11 and 18 return here, before any credit is subtracted.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return amount;
            }
            #endregion
            #endregion
            #region Is credit post
            #region Agreement credit
            #region Agreement
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                // Credited agreement posts are agreement posts of this bill that are linked
                // through CreditAgreementPost to a credit bill that is active and not terminated.
                commandText += "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        short billInterValDays;

                        billInterValDays = Convert.ToInt16(dataReader["BillIntervallDays"].ToString());
                        // The same formula as in the billing pass is used, so a credited post
                        // subtracts the same net figure it added there.
                        priceExclVat = CalculateAgreementPrice(Convert.ToDouble(dataReader["Price"].ToString()), Convert.ToDouble(dataReader["Amount"].ToString()), Convert.ToDouble(dataReader["Discount"].ToString()), Convert.ToDouble(dataReader["BillIntervall"].ToString()), Convert.ToDouble(dataReader["BillIntervallDays"].ToString()));
                        priceExclVatCred += priceExclVat;
                        // Credited VAT is gathered separately from the credited net amount. Both
                        // are subtracted from the billed totals afterwards.
                        priceExclVatCredVat += Convert.ToDouble(dataReader["VatPercent"].ToString()) * priceExclVat / 100.0;
                        // Each credited post lowers the count. For example, 5 billed posts with 2
                        // credited give 3 in slot 9, while slot 8 already holds 5.
                        countPosts--;
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion
            #region Service
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                commandText += "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        #region Pris exkl moms
                        // Same price and discount formula as for billed service posts, so a credit
                        // cancels the billed line exactly.
                        priceExclVat = Convert.ToDouble(dataReader["Price"].ToString()) * Convert.ToDouble(dataReader["Amount"].ToString());
                        priceExclVat = (100.0 - Convert.ToDouble(dataReader["Discount"].ToString())) / 100.0 * priceExclVat;
                        priceExclVatCred += priceExclVat;
                        priceExclVatCredVat += Convert.ToDouble(dataReader["VatPercent"].ToString()) * priceExclVat / 100.0;
                        countPosts--;
                        #endregion
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion
            #region Fee
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                commandText += "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        priceExclVat = Convert.ToDouble(dataReader["Price"].ToString());
                        priceExclVatCred += priceExclVat;
                        priceExclVatCredVat += Convert.ToDouble(dataReader["VatPercent"].ToString()) * priceExclVat / 100.0;
                        countPosts--;
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion
            #region Post post
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                // Credit bill posts are written directly against this bill. Their Vat column is an
                // amount, not a percentage, so it is added as it stands. They do not change
                // countPosts.
                commandText += "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        priceExclVat = Convert.ToDouble(dataReader["Price"].ToString());
                        priceExclVatCred += priceExclVat;
                        priceExclVatCredVat += Convert.ToDouble(dataReader["Vat"].ToString());
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion

            // Billed totals after credits. With 200 VAT billed and 50 credited, slot 4 is 150.
            // With 800 net billed and 200 credited, slot 5 is 600.
            amount[4] = vatCharged - priceExclVatCredVat;
            amount[5] = priceExclVatSum - priceExclVatCred;
            // Both the credited net amount and the credited VAT come off the gross total, so 1000
            // - 200 - 50 = 750. Reminder fees are not part of slots 4 to 6.
            amount[6] = priceVatIncl - priceExclVatCred - priceExclVatCredVat;
            amount[9] = countPosts;

            // Types 4, 5, 6 and 9 return here, so reminder-fee credits and payments do not affect
            // them.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return amount;
            }
            #endregion
            #region Fee credit
            #region Fee                        
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                // Credits of reminder fees are fee posts reached through a billed, active,
                // non-terminated reminder of this bill and linked to an active, non-terminated
                // credit bill. They are added to the same credit sums as the post credits above.
                commandText += "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        priceExclVat = Convert.ToDouble(dataReader["Price"].ToString());
                        priceExclVatCred += priceExclVat;
                        priceExclVatCredVat += Convert.ToDouble(dataReader["VatPercent"].ToString()) * priceExclVat / 100.0;
                        countPosts--;
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion
            #region Payment                        
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string commandText = "";
                // Every active payment registered on the bill is added up, whatever its date.
                commandText += "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                command.CommandText = String.Format(commandText, Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        paidAmount += Convert.ToDouble(dataReader["Amount"].ToString());
                    }
                }                
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return error;
            }
            finally
            {
                connection.Close();
            }
            #endregion
            // The gross amount invoiced: posts including VAT plus billed reminder fees including
            // VAT.
            totalAmount = feeAmountVatInclCred + priceVatIncl;
            // Outstanding debt is the gross amount minus payments and all credits. For example,
            // 1000 + 75 in fees, 500 paid, and 200 net plus 50 VAT credited give 1075 - 500 - 200
            // - 50 = 325.
            amount[7] = totalAmount - paidAmount - priceExclVatCred - priceExclVatCredVat;
            // Net amount billed, including reminder fees, minus all net credits; for example, 60 +
            // 800 - 200 = 660.
            amount[12] = feeAmountExclVatCred + priceExclVatSum - priceExclVatCred;
            amount[13] = totalAmount - priceExclVatCred - priceExclVatCredVat;
            amount[14] = priceExclVatCred;
            amount[15] = priceExclVatCredVat;
            // Slots 14 to 16 include reminder-fee credits, which slots 4 to 6 do not.
            amount[16] = priceExclVatCredVat + priceExclVatCred;
            amount[17] = paidAmount;
            #endregion
            #endregion
            // Types 7 and 12 to 17 arrive here, along with any value that matched none of the
            // earlier switches, and all of them get the full array.
            return amount;
        }
    
    
         /// <summary>
         /// Clears the New flag on active search results according to the settings fields. Auto
         /// mode clears only results that have been opened. Day mode clears only results older than
         /// the cutoff. With neither mode set, the method returns without touching the database.
         /// </summary>
         private void SearchResultUnmarkNew()
        {
            string sqlQuery, sqlExtra = "";
            DateTime tempDate = DateTime.Now;

            // Auto mode is checked first, so it wins when both flags are set.
            if (boolUnmarkNewAuto == true)
                sqlExtra = " AND Opened = 'True'";
            else if (boolUnmarkNewDays == true)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                tempDate = DateTime.Now.AddDays(-intUnmarkNewDays);
                sqlExtra = " AND DateCreated < @DateCreated";
            }
            else
                return;

            new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    sqlQuery = "";
                    sqlQuery = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlExtra + "";
                    command.CommandText = String.Format(sqlQuery, Name);
                    // @DateCreated is always bound so that one command serves both filters. In
                    // auto mode the SQL does not reference it and tempDate simply stays at the
                    // current time.
                    command.Parameters.AddWithValue("@DateCreated", tempDate);
                    connection.Open();
                    int result = command.ExecuteNonQuery();
                }
                catch (SqlException sqlError)
                {
                    // Errors are reported and then dropped, so the caller carries on as if the
                    // update had run.
                    SqlExceptionError(sqlError);
                }
                finally
                {
                    connection.Close();
                }
            }
        }


         /// <summary>
         /// Sets Inactive on finalised, active search results whose parent search has Inactive
         /// enabled, once the result is older than that search's InactiveDays. For example, with
         /// InactiveDays 30, a result created 31 days ago is marked and one created 29 days ago is
         /// not.
         /// </summary>
         private void SearchResultMarkInactive()
         {
             string sqlQuery;

             new SqlConnection();
             SqlConnection connection = ConnectToDatabase(databaseConnection2);
             {
                 try
                 {
                     SqlCommand command = new SqlCommand();
                     command.Connection = connection;
                     command.CommandType = CommandType.Text;
                     sqlQuery = "";
                     DateTime dateNow = DateTime.Now;
                     // DATEADD adds the search's InactiveDays to each result's DateCreated, and
                     // the sum is compared with the application's clock, passed in as @DateNow.
                     sqlQuery = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateNow";
                     command.CommandText = String.Format(sqlQuery, Name);
                     command.Parameters.AddWithValue("@DateNow", dateNow);
                     connection.Open();
                     int result = command.ExecuteNonQuery();
                 }
                 catch (SqlException sqlError)
                 {
                     SqlExceptionError(sqlError);
                 }
                 finally
                 {
                     connection.Close();
                 }
             }
         }

         
        /// <summary>
        /// Adds up every CustomerTransaction amount for the customer in the given currency, with no
        /// Active filter. Negative rows lower the balance, so 100 and -40 give 60.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            string sqlQuery;
            SqlCommand command;
            SqlDataReader dataReader;
            double customerTransactionBalance = 0.0;

            new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            {
                try
                {
                    command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    sqlQuery = "";
                    sqlQuery = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                    command.CommandText = String.Format(sqlQuery, Name);
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    command.Parameters.AddWithValue("@Currency", currency ?? "");
                    connection.Open();
                    dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            // The balance starts at 0.0, so a customer with no rows in that
                            // currency gets 0.
                            customerTransactionBalance = Convert.ToDouble(dataReader["Amount"].ToString()) + customerTransactionBalance;
                        }
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    // On a database error the method also returns 0.0, which cannot be told apart
                    // from a real zero balance.
                    return 0.0;
                }
                finally
                {
                    connection.Close();
                }
            }
            return customerTransactionBalance;
        }


        /// <summary>
        /// Agreement, service and fee posts draw on one shared number series. The method takes the
        /// latest Number from each table through GetLatestValue, keeps the highest and adds one.
        /// For example, 120, 131 and 98 give "132".
        /// </summary>
        private string GetNewPostNumber()
        {
            long tempNumber, tempAgreementNumber, tempServiceNumber, tempFeeNumber;
            string newAgreementNumberString;
      
            tempAgreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            tempServiceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            tempFeeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            tempNumber = tempAgreementNumber;

            // These two comparisons form a running maximum over the three values, so the order of
            // the tables does not matter.
            if (tempServiceNumber > tempAgreementNumber)
                tempNumber = tempServiceNumber;

            if (tempFeeNumber > tempNumber)
                tempNumber = tempFeeNumber;

            // Adding one to the highest number means the new post number is above the latest
            // number in all three tables.
            tempNumber = tempNumber + 1;
            newAgreementNumberString = tempNumber.ToString();
            return newAgreementNumberString;
        }
    }
}
