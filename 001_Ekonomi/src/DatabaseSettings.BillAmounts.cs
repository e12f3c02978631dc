/*
 * Works out invoice totals and a few bookkeeping updates against the accounting database, on the
 * DatabaseSettings form. GetNewPostNumber picks the next post number across the agreement, service
 * and fee post tables. GetBillAmountArray rebuilds a bill's net, VAT, gross, credited and
 * outstanding figures by running one query after another on a single connection, and stops early
 * once the slot the caller asked for is filled. SearchResultUnmarkNew and SearchResultMarkInactive
 * run single UPDATE statements on search results. GetCustomerTransactionBalance sums a customer's
 * transactions in one currency. Each method opens its connection just before a command and closes
 * it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
    //**********************
    // Overall Class Settings
    //**********************

    #region Public Class DatabaseSettings

    public partial class DatabaseSettings : System.Windows.Forms.Form
    {
        #region Files

        //***************************
        // File/Table Access Functions
        //***************************

        #region Accounting

        //*****************************
        // Accounting Functions & Procs
        //*****************************

        private string GetNewPostNumber()
        {
            #region Variables

            // Post numbers form one series shared by agreement, service and fee posts, so the next
            // number must be one above the highest number found in any of the three tables.
            long latestAgreementPostNumber;
            long latestServicePostNumber;
            long latestFeePostNumber;
            long latestPostNumber;

            #endregion Variables

            // Each latest value is converted with Convert.ToInt64, so whatever GetLatestValue
            // returns for a table must convert to a whole number or the conversion throws.
            latestAgreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            latestServicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            latestFeePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            // Takes the largest of the three values: start from the agreement number, then replace
            // it with the service number or the fee number if either is higher.
            latestPostNumber = latestAgreementPostNumber;

            if (latestServicePostNumber > latestAgreementPostNumber)
            {
                latestPostNumber = latestServicePostNumber;
            }

            if (latestFeePostNumber > latestPostNumber)
            {
                latestPostNumber = latestFeePostNumber;
            }

            // Worked example: latest numbers 12, 15 and 9 give a maximum of 15, so the new post
            // number is "16".
            latestPostNumber = latestPostNumber + 1;

            return Convert.ToString(latestPostNumber);
        }

        /// <summary>
        /// Builds a 19-slot array of bill figures for billID, in stages: billed posts, then
        /// reminder fees, then credits, then payments. The type argument picks the slot the caller
        /// wants, and the method returns as soon as that slot's stage is done. Slots filled by
        /// later stages are then still zero. A type not listed in any switch runs every stage and
        /// fills every slot.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            #region Variables

            // One reader variable is reused for every query below. Each reader ends when its
            // connection is closed in the matching finally block.
            SqlDataReader myReader;
            // Counts rows: each billed agreement, service or fee post adds 1, and each credited
            // post subtracts 1 further down.
            double t;
            // Despite its name, this holds the total net amount credited against the bill:
            // agreement, service and fee post credits, credit bill posts and credited reminder
            // fees.
            double agreementPostSum;
            // VAT belonging to the credited amounts in agreementPostSum, kept separate so net and
            // gross figures can both be reduced by credits.
            double vatAgreementPostSum;
            double postSum;
            // Running net total (excluding VAT) of all billed posts. billSum holds the same posts
            // including VAT, and vatSum holds only their VAT.
            double ourSum;
            double vatSum;
            double billSum;
            double tempSum;
            double vatPercentGet;

            #endregion Variables

            #region Initialize

            agreementPostSum = 0;
            vatAgreementPostSum = 0;
            postSum = 0;
            ourSum = 0;
            vatSum = 0;
            billSum = 0;
            tempSum = 0;
            t = 0;

            // The returned array. Slot 0 is never written and stays zero. Slot 13 is written near
            // the end even though the index list below skips it.
            double[] sum = new double[19];

            // 1 = Vat
            // 2 = Price
            // 3 = Sum
            // 4 = VatAgreement
            // 5 = PriceAgreement
            // 6 = SumAgreement
            // 7 = DueBalance
            // 8 = Antal
            // 9 = Antal avtal
            // 10 = Priceexkllpåminnelse
            // 11 = SumExklPåminnelse
            // 12 = OustandingExkl
            // 14 = AgreementPostPrice
            // 15 = AgreementPostVat
            // 16 = AgreementPostSum
            // 17 = CustomerPaidWithoutBill
            // 18 = Outstandingvatadd

            for (short k = 0; k < sum.Length; k++)
            {
                sum[k] = 0;
            }

            // Returned only when a query throws SqlException. All its slots are zero, so on a
            // database error the caller gets zeros rather than partial totals.
            double[] billAmount = new double[19];

            for (short k = 0; k < billAmount.Length; k++)
            {
                billAmount[k] = 0;
            }

            #endregion Initialize

            #region Connect To Database

            SqlConnection myConnection = new SqlConnection();
            // One connection serves every stage. It is opened before each command and closed in
            // each finally, because calling Open on a connection that is already open throws.
            myConnection = ConnectToDatabase(databaseConnection2);
            string selectStr;

            #endregion Connect To Database

            #region Get AgreemntPost Details

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                selectStr = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent" +
                    " FROM AgreementPost WHERE AgreementPost.Active = 'True'" +
                    " AND AgreementPost.BillID = @BillID";

                // The query text has no {0} placeholder, so String.Format returns it unchanged.
                // Any literal braces added to the SQL would be read as format items.
                readcmd.CommandText = String.Format(selectStr, this.Name);
                // A null billID is bound as an empty string, so the parameter always carries a
                // value.
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        #region Var

                        DateTime dateTime2 = new System.DateTime();
                        short days;

                        #endregion Var

                        days = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                        // CalculateAgreementPrice turns price, amount, discount and billing
                        // interval into the net price of this agreement post. That result is then
                        // treated like any other net line amount.
                        tempSum = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));

                        ourSum = ourSum + tempSum;
                        // Gross amount is net times (100 + VAT%) / 100. For example, a net 200 at
                        // 25% adds 250 to billSum and 50 to vatSum.
                        billSum = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * tempSum + billSum;
                        vatSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempSum / 100 + vatSum;

                        t = t + 1;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                // Reports the database error, then returns the zeroed billAmount array. The
                // finally block still closes the connection.
                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get AgreemntPost Details

            #region Get ServicePost Details

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                selectStr = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent" +
                    " FROM ServicePost WHERE ServicePost.Active = 'True'" +
                    " AND ServicePost.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        // A service post's gross line value is price times amount, before any
                        // discount.
                        tempSum = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());

                        // The discount is a percentage off the line value. Example: price 100,
                        // amount 2, discount 10 gives tempSum 200 and postSum 180. At 25% VAT that
                        // adds 180 to ourSum, 225 to billSum and 45 to vatSum.
                        postSum = (100 - Convert.ToDouble(myReader["Discount"].ToString()))/100 * tempSum;

                        ourSum = ourSum + postSum;
                        billSum = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * postSum + billSum;
                        vatSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * postSum / 100 + vatSum;

                        t = t + 1;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get ServicePost Details

            #region Get FeePost Details

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                selectStr = "SELECT FeePost.Price,FeePost.VatPercent" +
                    " FROM FeePost WHERE FeePost.Active = 'True'" +
                    " AND FeePost.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        // Fee posts have no amount or discount: the price is the net amount. For
                        // example, 50 at 25% VAT adds 50, 62.5 and 12.5 to the three totals.
                        postSum = Convert.ToDouble(myReader["Price"].ToString());

                        ourSum = ourSum + postSum;
                        billSum = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * postSum + billSum;
                        vatSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * postSum / 100 + vatSum;

                        t = t + 1;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get FeePost Details

            // Stage one results: slot 1 is VAT, slot 2 is net price, slot 3 is gross sum, and slot
            // 8 is the number of billed post rows.
            sum[1] = vatSum;
            sum[2] = ourSum;
            sum[3] = billSum;

            sum[8] = t;

            // Callers asking only for billed totals or the post count stop here, and every later
            // query is skipped.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                {
                    return sum;
                }

                default:
                    break;
            }

            #region Get FeePost For Reminders

            // Despite its name, this accumulates reminder fees including VAT. priceFeePostPrice
            // holds the same fees excluding VAT.
            double vatFeePostPrice = 0;

            double priceFeePostPrice = 0;

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                // Reminder fees are fee posts linked through BillRemind to this bill. Only
                // reminders that are active, billed and not terminated count.
                selectStr = "SELECT FeePost.Price,FeePost.VatPercent" +
                    " FROM FeePost, BillRemind" +
                    " WHERE FeePost.Active = 'True'" +
                    " AND FeePost.BillRemindID = BillRemind.BillRemindID" +
                    " AND BillRemind.Active = 'True'" +
                    " AND BillRemind.Billed = 'True'" +
                    " AND BillRemind.Terminated = 'False'" +
                    " AND BillRemind.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        postSum = Convert.ToDouble(myReader["Price"].ToString());

                        priceFeePostPrice = priceFeePostPrice + postSum;
                        // Example: a reminder fee of 60 at 25% VAT adds 60 to priceFeePostPrice
                        // and 75 to vatFeePostPrice.
                        vatFeePostPrice = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * postSum + vatFeePostPrice;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            // Slot 10 is the net total with reminder fees added to the billed posts. Slot 11 is
            // the gross total with reminder fees.
            sum[10] = priceFeePostPrice + ourSum;
            sum[11] = vatFeePostPrice + billSum;

            // Slot 18 holds the reminder fees alone, including VAT.
            sum[18] = vatFeePostPrice;

            // Callers that only need totals including reminder fees stop before any credit query
            // runs.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                {
                    return sum;
                }

                default:
                    break;
            }

            #endregion Get FeePost For Reminders

            #region Get Credit

            // Credit

            #region Get Credit AgreemntPost Details

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                // Finds agreement posts of this bill that have an active credit row on a credit
                // bill that is active and not terminated. Each such post is priced the same way as
                // when billed.
                selectStr = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent" +
                    " FROM CreditAgreementPost, AgreementPost, CreditBill" +
                    " WHERE CreditAgreementPost.Active = 'True'" +
                    " AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID" +
                    " AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID" +
                    " AND CreditBill.Terminated = 'False'" +
                    " AND CreditBill.Active = 'True'" +
                    " AND AgreementPost.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        #region Var

                            DateTime dateTime2 = new System.DateTime();
                            short days;

                        #endregion Var

                        days = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                            
                        tempSum = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                            
                        vatPercentGet = tempSum;
                        agreementPostSum = agreementPostSum + tempSum;
                        // Credit VAT is worked out from each post's own VAT percentage, the same
                        // way as for billed posts, so credits and billed VAT use the same rate.
                        vatAgreementPostSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempSum / 100 + vatAgreementPostSum;

                        // Each credited row lowers the count, so slot 9 ends up as billed rows
                        // minus credited rows.
                        t = t - 1;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get Credit AgreemntPost Details

            #region Get Credit ServicePost Details

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                selectStr = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent" +
                    " FROM CreditServicePost, ServicePost, CreditBill" +
                    " WHERE CreditServicePost.Active = 'True'" +
                    " AND CreditServicePost.ServicePostID = ServicePost.ServicePostID" +
                    " AND CreditServicePost.CreditBillID = CreditBill.CreditBillID" +
                    " AND CreditBill.Terminated = 'False'" +
                    " AND CreditBill.Active = 'True'" +
                    " AND ServicePost.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        // Credited service posts use the same price times amount, less discount,
                        // formula as billed service posts. Their net value goes into the credit
                        // totals.
                        tempSum = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());

                        postSum = (100 - Convert.ToDouble(myReader["Discount"].ToString()))/100 * tempSum;

                        vatPercentGet = postSum;

                        agreementPostSum = agreementPostSum + postSum;
                        vatAgreementPostSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * postSum / 100 + vatAgreementPostSum;

                        t = t - 1;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get Credit ServicePost Details

            #region Get Credit FeePost Details

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                selectStr = "SELECT FeePost.Price,FeePost.VatPercent" +
                    " FROM CreditFeePost, FeePost, CreditBill" +
                    " WHERE CreditFeePost.Active = 'True'" +
                    " AND CreditFeePost.FeePostID = FeePost.FeePostID" +
                    " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID" +
                    " AND CreditBill.Terminated = 'False'" +
                    " AND CreditBill.Active = 'True'" +
                    " AND FeePost.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        // A credited fee post takes its plain price as the credited net amount.
                        postSum = Convert.ToDouble(myReader["Price"].ToString());

                        agreementPostSum = agreementPostSum + postSum;
                        vatAgreementPostSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * postSum / 100 + vatAgreementPostSum;

                        t = t - 1;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get Credit FeePost Details

            #region Get CreditBillPost Details

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                // Credit bill posts carry their own price and a ready VAT amount rather than a
                // percentage.
                selectStr = "SELECT CreditBillPost.Price,CreditBillPost.Vat" +
                    " FROM CreditBillPost, CreditBill" +
                    " WHERE CreditBillPost.Active = 'True'" +
                    " AND CreditBillPost.CreditBillID = CreditBill.CreditBillID" +
                    " AND CreditBill.Terminated = 'False'" +
                    " AND CreditBill.Active = 'True'" +
                    " AND CreditBillPost.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        postSum = Convert.ToDouble(myReader["Price"].ToString());

                        agreementPostSum = agreementPostSum + postSum;
                        // The Vat column is added as an amount, without percentage maths. Rows
                        // from this query also leave the count t unchanged.
                        vatAgreementPostSum = Convert.ToDouble(myReader["Vat"].ToString()) + vatAgreementPostSum;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get CreditBillPost Details

            // Example: billed net 1000, VAT 250, gross 1250, with a credit of 200 net and 50 VAT.
            // This gives slot 4 = 200, slot 5 = 800 and slot 6 = 1000.
            sum[4] = vatSum - vatAgreementPostSum;
            sum[5] = ourSum - agreementPostSum;
            sum[6] = billSum - agreementPostSum - vatAgreementPostSum;
            sum[9] = t;

            // Callers that only need credited totals or the net row count stop here, before
            // credited reminder fees and payments are read.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                {
                    return sum;
                }

                default:
                    break;
            }

            #endregion Get Credit

            #region Get Credit FeePost For Reminders

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                // Credited reminder fees: fee posts credited on an active, not terminated credit
                // bill and linked through a billed, active, not terminated reminder to this bill.
                selectStr = "SELECT FeePost.Price,FeePost.VatPercent" +
                    " FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill" +
                    " WHERE CreditFeePost.Active = 'True'" +
                    " AND CreditFeePost.FeePostID = FeePost.FeePostID" +
                    " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID" +
                    " AND CreditBill.Terminated = 'False'" +
                    " AND CreditBill.Active = 'True'" +
                    " AND FeePost.BillRemindID = BillRemind.BillRemindID" +
                    " AND BillRemind.Active = 'True'" +
                    " AND BillRemind.Billed = 'True'" +
                    " AND BillRemind.Terminated = 'False'" +
                    " AND BillRemind.BillID = Bill.BillID" +
                    " AND Bill.BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Prisberäkning

                    while (myReader.Read())
                    {
                        postSum = Convert.ToDouble(myReader["Price"].ToString());

                        // These credits are added after slots 4 to 6 were set. They lower slots 7,
                        // 13 and 16 but not the credit-adjusted totals returned for types 4 to 6.
                        agreementPostSum = agreementPostSum + postSum;
                        vatAgreementPostSum = Convert.ToDouble(myReader["VatPercent"].ToString()) * postSum / 100 + vatAgreementPostSum;

                        t = t - 1;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get Credit FeePost For Reminders

            #region Get Stats Data

            // Total of all active payments recorded against this bill. It is stored in slot 17 and
            // subtracted only from the outstanding balance in slot 7.
            double customerPaidWithoutBill = 0;

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                selectStr = "SELECT Amount FROM Payment " +
                " WHERE Active = 'True'" +
                " AND BillID = @BillID";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                readcmd.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Payment amounts are summed as stored, so a negative amount lowers the
                        // paid total.
                        customerPaidWithoutBill = Convert.ToDouble(myReader["Amount"].ToString()) + customerPaidWithoutBill;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return billAmount;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get Stats Data

            // Gross amount owed: billed posts plus reminder fees, both with VAT. Slot 7 subtracts
            // payments and credits including VAT. For example, gross 1250, reminder 75, paid 500
            // and credit 200 + 50 leave 575 outstanding. Slots 12 and 13 ignore payments, and slot
            // 12 is also net of VAT.
            double bnmPriceSum = vatFeePostPrice + billSum;

            // Outstanding

            sum[7] = bnmPriceSum - customerPaidWithoutBill - agreementPostSum - vatAgreementPostSum;

            // Outstanding without Vat

            sum[12] = priceFeePostPrice + ourSum - agreementPostSum;

            // Outstanding with Vat

            sum[13] = bnmPriceSum - agreementPostSum - vatAgreementPostSum;

            // Credit

            sum[14] = agreementPostSum;
            // Slots 14 to 16 expose the credit totals: net, VAT, and the two added together.
            sum[15] = vatAgreementPostSum;
            sum[16] = vatAgreementPostSum + agreementPostSum;

            // Customer Paid Without Bill Set

            sum[17] = customerPaidWithoutBill;

            // Reached only when type matched none of the early exits, so every slot has been
            // filled.
            return sum;
        }
        #endregion Accounting

        #region SearchOrderAgreementResult

        //**************************************
        // SearchOrderAgreementResult Functions & Procs
        //**************************************

        private void SearchResultUnmarkNew()
        {
            #region Variables

            // A plain true value. The comparisons below just test whether each flag is set.
            Boolean NUll = true;

            int rowsAffected;
            string extraSelectionString;
            DateTime? dateCreatedLimit = null;

            #endregion Variables

            #region Initialize

            // Automatic unmarking takes priority: when it is on, results lose their New flag once
            // opened, and the day limit is ignored.
            if (boolUnmarkNewAuto == NUll)
            {
                extraSelectionString = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == NUll)
            {
                #region Variables

                DateTime dateTimeSet = System.DateTime.Now;
                DateTime dateTime2;

                #endregion Variables

                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateTime2 = dateTimeSet.AddDays(-intUnmarkNewDays);

                // Kept as a nullable value so the parameter is only bound when the day rule is
                // chosen. The Opened branch's SQL has no @DateCreated placeholder.
                dateCreatedLimit = dateTime2;
                extraSelectionString = " AND DateCreated < @DateCreated";
            }
            else
            {
                // With neither option set, no update runs at all.
                return;
            }

            #endregion Initialize

            #region Connect To Database

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            string updateStr;

            #endregion Connect To Database

            #region Update

            try
            {
                // Add

                SqlCommand updatecmd = new SqlCommand();
                updatecmd.Connection = myConnection;
                updatecmd.CommandType = CommandType.Text;

                updateStr = "";

                // Only active results are touched. The extra clause narrows the update to opened
                // results or to results created before the cutoff.
                updateStr = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + extraSelectionString + "";

                updatecmd.CommandText = String.Format(updateStr, this.Name);

                if (dateCreatedLimit.HasValue)
                {
                    updatecmd.Parameters.AddWithValue("@DateCreated", dateCreatedLimit.Value);
                }

                myConnection.Open();
                // The affected row count is read but not used further.
                rowsAffected = updatecmd.ExecuteNonQuery();
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Update
        }

        /// <summary>
        /// Flags as inactive the active, finalised search results whose parent search agreement has
        /// the Inactive option on. It only does so once InactiveDays days have passed since the
        /// result was created. Example: with InactiveDays 30, a result created 31 days ago is
        /// marked, and one created 29 days ago is not.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            #region Connect To Database

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            #endregion Connect To Database

            #region Update

            try
            {
                #region Variables

                SqlCommand updatecmd = new SqlCommand();
                updatecmd.Connection = myConnection;
                updatecmd.CommandType = CommandType.Text;

                string updateStr;

                int rowsAffected;

                updateStr = "";

                DateTime timeNow = DateTime.Now;

                #endregion Variables

                // Mark Inactive

                updateStr = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                    " FROM SearchOrderAgreementResult, SearchOrderAgreement" +
                    " WHERE SearchOrderAgreementResult.Active = 'True'" +
                    " AND SearchOrderAgreementResult.Finalised = 'True'" +
                    " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" +
                    " AND SearchOrderAgreement.Inactive = 'True'" +
                    " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @TimeNow";

                // Uses the T-SQL UPDATE ... FROM form, so the join to SearchOrderAgreement limits
                // which result rows are updated.
                updatecmd.CommandText = String.Format(updateStr, this.Name);
                // Now is taken from the client clock and passed as a parameter, so the age test
                // uses the application's time rather than the server's.
                updatecmd.Parameters.AddWithValue("@TimeNow", timeNow);

                myConnection.Open();
                rowsAffected = updatecmd.ExecuteNonQuery();
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                return;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Update
        }
        #endregion SearchOrderAgreementResult

        #region Currency

        //*(********************************
        // Currency Access Functions & Procs
        //**********************************

        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            #region Variables

            SqlDataReader myReader;
            // Starts at zero, so a customer with no transactions in this currency gets a balance
            // of 0.
            double getBalance = 0;

            #endregion Variables

            #region Connect To Database

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            string selectStr;

            #endregion Connect To Database

            #region Get CustomerTransaction

            try
            {
                SqlCommand readcmd = new SqlCommand();
                readcmd.Connection = myConnection;
                readcmd.CommandType = CommandType.Text;

                selectStr = "";

                // Every transaction row for this customer and currency counts. No Active filter is
                // applied here, unlike the bill queries.
                selectStr = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";

                readcmd.CommandText = String.Format(selectStr, this.Name);
                // Null customer and currency values are bound as empty strings, so both parameters
                // always carry a value.
                readcmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                readcmd.Parameters.AddWithValue("@Currency", currency ?? "");
                myConnection.Open();

                myReader = readcmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Amounts are added with their sign, so negative transactions lower the
                        // balance.
                        getBalance = Convert.ToDouble(myReader["Amount"].ToString()) + getBalance;
                    }
                }
            }
            catch (SqlException myerror)
            {
                #region Message

                SqlExceptionError(myerror);
                // After a database error the method returns 0, the same value as a customer with
                // no transactions, so callers cannot tell the two apart from the result.
                return 0;

                #endregion Message
            }
            finally
            {
                myConnection.Close();
            }

            #endregion Get CustomerTransaction

            // Returns the summed balance once the connection has been closed in the finally block.
            return getBalance;
        }

        #endregion Currency

        #endregion Files
    }

    #endregion Public Class DatabaseSettings
}
