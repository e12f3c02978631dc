/*
 * Computes billing totals for a bill from SQL Server tables, runs two maintenance updates on saved
 * search results, sums a customer's transactions in one currency, and picks the next post number.
 * Every database method gets a connection from ConnectToDatabase(databaseConnection2), opens it
 * for each query, and closes it in a finally block. Any SqlException goes to SqlExceptionError,
 * and the method then returns a neutral value. GetBillAmountArray runs its queries in a fixed
 * order: charges, then reminder fees, then credits, then payments. It can stop early once the slot
 * that the type code asks for has been filled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class EmailAddress : Form
    {
        /// <summary>
        /// Returns a 19-slot array of bill figures in which the slot index matches the type code
        /// that asks for it. Queries run in stages, and the method returns as soon as the stage
        /// filling the requested slot is done: 1/2/3/8 after the charges, 10/11/18 after reminder
        /// fees, 4/5/6/9 after most credits. Any other code, for example 7 or 12 to 17, runs every
        /// query. On a SqlException the method returns an all-zero array, and any figures already
        /// gathered are dropped.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            double[] result;
            double[] resultArray = new double[19];
            double[] emptyArray = new double[19];
            // x collects net charges, y gross charges (net plus VAT), v VAT alone, and count the
            // number of charge rows; dx holds the amount for the row being read.
            double dx = 0, x = 0, y = 0, v = 0, count = 0;
            // z collects net reminder fees and reminder the same fees including VAT.
            double z = 0, reminder = 0;
            // creditFromAgreement collects credited net amounts from all credit sources and
            // creditFromAgreementIncl the VAT on those credits.
            double c = 0, creditFromAgreement = 0, creditFromAgreementIncl = 0;
            double payment = 0;

            // The same connection object serves every query below; each block opens it and its
            // finally block closes it, so the next block can open it again.
            SqlConnection myDAL = new SqlConnection();
            myDAL = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Reads the active agreement posts on the bill; these are the first of three
                // charge sources that feed x, y, v and count.
                strType =
                    "SELECT AgreementPost.Amount," +
                        "AgreementPost.Price," +
                        "AgreementPost.Discount," +
                        "AgreementPost.Length," +
                        "AgreementPost.BillIntervall," +
                        "AgreementPost.BillIntervallDays," +
                        "AgreementPost.VatPercent " +
                        "FROM AgreementPost " +
                        "WHERE AgreementPost.Active = 'True' " +
                        "AND AgreementPost.BillID = @BillID";

                // The query text has no placeholders, so string.Format returns it unchanged.
                myACL.CommandText = string.Format(strType, this.Name);
                // A null billID becomes an empty string so the parameter always carries a string
                // value; such an ID matches no rows, and every total stays zero.
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        short billIntervallDays = Convert.ToInt16(myODR["BillIntervallDays"].ToString());
                        // CalculateAgreementPrice turns the row's price, amount, discount and
                        // billing interval into the net amount used for this post.
                        dx = CalculateAgreementPrice(Convert.ToDouble(myODR["Price"].ToString()),
                            Convert.ToDouble(myODR["Amount"].ToString()),
                            Convert.ToDouble(myODR["Discount"].ToString()),
                            Convert.ToDouble(myODR["BillIntervall"].ToString()),
                            Convert.ToDouble(myODR["BillIntervallDays"].ToString()));
                        x += dx;
                        // Gross is net scaled by (VatPercent + 100) / 100, so with 25 % VAT a net
                        // of 80 adds 100 to y.
                        y += (Convert.ToDouble(myODR["VatPercent"].ToString()) + 100) / 100 * dx;
                        // VAT alone is VatPercent / 100 of net; the same 80 at 25 % adds 20 to v,
                        // which keeps y = x + v for each row.
                        v += Convert.ToDouble(myODR["VatPercent"].ToString()) * dx / 100;
                        count++;
                    }
                }
            }
            catch (SqlException myEX)
            {
                // Each stage handles a failure the same way: report it, then return the zero
                // array, so callers see 0 for every slot.
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                // Closing here also runs on the early return, so the connection is never left open
                // between stages.
                myDAL.Close();
            }

            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Reads active service posts on the bill, the second charge source.
                strType =
                    "SELECT ServicePost.Amount," +
                        "ServicePost.Price," +
                        "ServicePost.Discount," +
                        "ServicePost.VatPercent " +
                        "FROM ServicePost " +
                        "WHERE ServicePost.Active = 'True' " +
                        "AND ServicePost.BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        // Net is price times amount, reduced by the discount percent: price 100,
                        // amount 2 and discount 10 give 200 * 90 / 100 = 180.
                        double postSum = Convert.ToDouble(myODR["Price"].ToString()) *
                                    Convert.ToDouble(myODR["Amount"].ToString());
                        dx = (100 - Convert.ToDouble(myODR["Discount"].ToString())) / 100 * postSum;
                        x += dx;
                        y += (Convert.ToDouble(myODR["VatPercent"].ToString()) + 100) / 100 * dx;
                        v += Convert.ToDouble(myODR["VatPercent"].ToString()) * dx / 100;
                        count++;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }


            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Reads active fee posts on the bill, the third charge source.
                strType =
                    "SELECT FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM FeePost " +
                        "WHERE FeePost.Active = 'True' " +
                        "AND FeePost.BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        // A fee post has no amount or discount, so its price is the net amount.
                        dx = Convert.ToDouble(myODR["Price"].ToString());
                        x += dx;
                        y += (Convert.ToDouble(myODR["VatPercent"].ToString()) + 100) / 100 * dx;
                        v += Convert.ToDouble(myODR["VatPercent"].ToString()) * dx / 100;
                        count++;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }

            // Charge totals: slot 1 is VAT, slot 2 net, slot 3 gross and slot 8 the number of
            // charge rows across all three sources.
            resultArray[1] = v;
            resultArray[2] = x;
            resultArray[3] = y;
            resultArray[8] = count;


            // These four slots are final at this point, so the remaining queries are skipped.
            if (type == 1 || type == 2 || type == 3 || type == 8)
            {
                result = resultArray;
                return result;
            }

            //Reminder fees
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Sums fee posts tied to reminders on this bill that are active, billed and not
                // terminated; they are kept apart from the charges in z and reminder.
                strType =
                    "SELECT FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM FeePost, BillRemind " +
                        "WHERE FeePost.Active = 'True' " +
                        "AND FeePost.BillRemindID = BillRemind.BillRemindID " +
                        "AND BillRemind.Active = 'True' " +
                        "AND BillRemind.Billed = 'True' " +
                        "AND BillRemind.Terminated = 'False' " +
                        "AND BillRemind.BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        dx = Convert.ToDouble(myODR["Price"].ToString());
                        // Reminder fees are summed as net in z and gross in reminder; they do not
                        // change count.
                        z += dx;
                        reminder += (Convert.ToDouble(myODR["VatPercent"].ToString()) + 100) / 100 * dx;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }
            // Slot 10 is net including reminder fees, slot 11 gross including them, and slot 18
            // the gross reminder fees alone.
            resultArray[10] = z + x;
            resultArray[11] = reminder + y;
            resultArray[18] = reminder;


            // Codes 10, 11 and 18 need nothing further.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    result = resultArray;
                    return result;
            }

            //Credit from agreement
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Reads agreement posts on this bill that are credited on an active,
                // non-terminated credit bill; the credited net is recalculated from the post
                // itself.
                strType =
                    "SELECT AgreementPost.Amount," +
                        "AgreementPost.Price," +
                        "AgreementPost.Discount," +
                        "AgreementPost.Length," +
                        "AgreementPost.BillIntervall," +
                        "AgreementPost.BillIntervallDays," +
                        "AgreementPost.BillDate," +
                        "AgreementPost.VatPercent " +
                        "FROM CreditAgreementPost, AgreementPost, CreditBill " +
                        "WHERE CreditAgreementPost.Active = 'True' " +
                        "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                        "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND AgreementPost.BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        short billIntervallDays = Convert.ToInt16(myODR["BillIntervallDays"].ToString());
                        dx = CalculateAgreementPrice(Convert.ToDouble(myODR["Price"].ToString()),
                                        Convert.ToDouble(myODR["Amount"].ToString()),
                                        Convert.ToDouble(myODR["Discount"].ToString()),
                                        Convert.ToDouble(myODR["BillIntervall"].ToString()),
                                        Convert.ToDouble(myODR["BillIntervallDays"].ToString()));
                        // c keeps only the latest credited amount and is not read afterward.
                        c = dx;
                        creditFromAgreement += dx;
                        creditFromAgreementIncl += Convert.ToDouble(myODR["VatPercent"].ToString()) * dx / 100;
                        // Each credited post lowers count, so slot 9 shows charge rows minus
                        // credited rows.
                        count--;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }

            //Credit from ServicePost
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Credited service posts on active, non-terminated credit bills; net follows the
                // same price, amount and discount formula as the charges.
                strType =
                    "SELECT ServicePost.Amount," +
                        "ServicePost.Price," +
                        "ServicePost.Discount," +
                        "ServicePost.VatPercent " +
                        "FROM CreditServicePost, ServicePost, CreditBill " +
                        "WHERE CreditServicePost.Active = 'True' " +
                        "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                        "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND ServicePost.BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        double postSum = Convert.ToDouble(myODR["Price"].ToString()) *
                                    Convert.ToDouble(myODR["Amount"].ToString());
                        c = (100 - Convert.ToDouble(myODR["Discount"].ToString())) / 100 * postSum;
                        creditFromAgreement += c;
                        creditFromAgreementIncl += Convert.ToDouble(myODR["VatPercent"].ToString()) *
                                                    c / 100;
                        count--;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }


            //Credit from FeePost
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Credited fee posts on active, non-terminated credit bills; the price is the
                // credited net amount.
                strType =
                    "SELECT FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM CreditFeePost, FeePost, CreditBill " +
                        "WHERE CreditFeePost.Active = 'True' " +
                        "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                        "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND FeePost.BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        dx = Convert.ToDouble(myODR["Price"].ToString());
                        creditFromAgreement += dx;
                        creditFromAgreementIncl += Convert.ToDouble(myODR["VatPercent"].ToString()) *
                                                    dx / 100;
                        count--;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }


            //Credit from Credit
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Free-standing credit bill lines on this bill; they carry a VAT amount in Vat
                // rather than a percentage.
                strType =
                    "SELECT CreditBillPost.Price," +
                        "CreditBillPost.Vat " +
                        "FROM CreditBillPost, CreditBill " +
                        "WHERE CreditBillPost.Active = 'True' " +
                        "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND CreditBillPost.BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        dx = Convert.ToDouble(myODR["Price"].ToString());
                        creditFromAgreement += dx;
                        // Vat is added as an amount, not as a percent of Price, and these lines do
                        // not change count.
                        creditFromAgreementIncl += Convert.ToDouble(myODR["Vat"].ToString());
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }

            // Slots 4, 5 and 6 are the charge totals less credits. With x 1000, y 1250, v 250 and
            // credits of 200 net and 50 VAT, they come to 200, 800 and 1000.
            resultArray[4] = v - creditFromAgreementIncl;
            resultArray[5] = x - creditFromAgreement;
            resultArray[6] = y - creditFromAgreement - creditFromAgreementIncl;
            resultArray[9] = count;

            // These slots exclude reminder-fee credits, which are read only after this point.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    result = resultArray;
                    return result;
            }

            //Credit from reminder fees
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Credits on fee posts that belong to active, billed, non-terminated reminders of
                // this bill; they enter the same credit accumulators as the other credits.
                strType =
                    "SELECT FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill " +
                        "WHERE CreditFeePost.Active = 'True' " +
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

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        dx = Convert.ToDouble(myODR["Price"].ToString());
                        // Because these credits are added after slots 4 to 6 were written, they
                        // affect only slots 7 and 12 to 16.
                        creditFromAgreement += dx;
                        creditFromAgreementIncl += Convert.ToDouble(myODR["VatPercent"].ToString()) *
                                                    dx / 100;
                        count--;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }


            //Payments
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = null;
                // Sums the active payments recorded against the bill.
                strType =
                    "SELECT Amount " +
                        "FROM Payment  " +
                        "WHERE Active = 'True' " +
                        "AND BillID = @BillID";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        payment += Convert.ToDouble(myODR["Amount"].ToString());
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                result = emptyArray;
                return result;
            }
            finally
            {
                myDAL.Close();
            }

            // rminks is the gross amount billed, reminder fees included.
            double rminks = reminder + y;
            // Slot 7 is the amount still owed: gross billed, less payments, credited net and
            // credited VAT. For example, 1300 gross, 500 paid and 250 credited leaves 550.
            resultArray[7] = rminks - payment - creditFromAgreement - creditFromAgreementIncl;
            // Slot 12 is net including reminder fees less credited net, slot 13 gross including
            // reminders less all credits, and slots 14 to 17 hold credited net, credited VAT, the
            // total credit and payments.
            resultArray[12] = z + x - creditFromAgreement;
            resultArray[13] = rminks - creditFromAgreement - creditFromAgreementIncl;
            resultArray[14] = creditFromAgreement;
            resultArray[15] = creditFromAgreementIncl;
            resultArray[16] = creditFromAgreement + creditFromAgreementIncl;
            resultArray[17] = payment;

            // Slot 0 is never written and stays zero.
            result = resultArray;
            return result;
        }

        /// <summary>
        /// Clears the New flag on active search results. In the automatic mode it clears only
        /// results that have been opened; in the day-count mode it clears those older than the
        /// cutoff. If neither mode is set, nothing runs.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool active = true;
            string strSql = string.Empty;
            DateTime newDate = DateTime.Now;
            // The automatic mode is checked first, so when both flags are true the day count is
            // ignored.
            if (boolUnmarkNewAuto == active)
            {
                // The extra condition is added to the WHERE clause of the update below.
                strSql = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == active)
            {
                DateTime date = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                newDate = date.AddDays(-intUnmarkNewDays);
                // Results created before the cutoff are the ones that lose the New flag.
                string paid = " AND DateCreated < @DateCreated";
                strSql = paid;
            }
            else
            {
                return;
            }

            SqlConnection myDAL = new SqlConnection();
            myDAL = ConnectToDatabase(databaseConnection2);
            //Update
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = "";
                // strSql starts with " AND", so it joins onto the Active condition.
                strType = "UPDATE SearchOrderAgreementResult " +
                "SET New = 'False' " +
                "WHERE Active = 'True'" + strSql;

                myACL.CommandText = string.Format(strType, this.Name);
                // The date parameter is always added; in the automatic mode the text does not
                // reference it, so it has no effect there.
                myACL.Parameters.AddWithValue("@DateCreated", newDate);
                myDAL.Open();
                int countEffecteds = myACL.ExecuteNonQuery();
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                return;
            }
            finally
            {
                myDAL.Close();
            }
        }

        /// <summary>
        /// Marks finalised, active search results as Inactive once their search order has the
        /// inactive option set and its InactiveDays period has passed since the result was created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection myDAL = new SqlConnection();
            myDAL = ConnectToDatabase(databaseConnection2);
            //Update
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = "";
                // The update joins each result to its search order to read Inactive and
                // InactiveDays.
                strType = "UPDATE " +
                    "SearchOrderAgreementResult " +
                    "SET " +
                        "SearchOrderAgreementResult.Inactive = 'True' " +
                        "FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                        "WHERE SearchOrderAgreementResult.Active = 'True' " +
                        "AND SearchOrderAgreementResult.Finalised = 'True' " +
                        "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                        "AND SearchOrderAgreement.Inactive = 'True' " +
                        "AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";

                myACL.CommandText = string.Format(strType, this.Name);
                // With InactiveDays 30, a result created on day 1 is marked once the current time
                // passes day 31.
                myACL.Parameters.AddWithValue("@Now", DateTime.Now);
                myDAL.Open();
                int countEffecteds = myACL.ExecuteNonQuery();
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                return;
            }
            finally
            {
                myDAL.Close();
            }
        }

        /// <summary>
        /// Adds up every CustomerTransaction amount for one customer in one currency; null
        /// arguments become empty strings and match no rows.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double sum = 0;
            SqlConnection myDAL = new SqlConnection();
            myDAL = ConnectToDatabase(databaseConnection2);
            //Select
            try
            {
                SqlCommand myACL = new SqlCommand();
                myACL.Connection = myDAL;
                myACL.CommandType = CommandType.Text;

                string strType = "";
                strType = "SELECT Amount " +
                    "FROM CustomerTransaction " +
                    "WHERE CustomerID = @CustomerID " +
                    "AND Currency = @Currency";

                myACL.CommandText = string.Format(strType, this.Name);
                myACL.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                myACL.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                myDAL.Open();
                SqlDataReader myODR = myACL.ExecuteReader();
                if (myODR.HasRows)
                {
                    while (myODR.Read())
                    {
                        // Amounts are added with their sign, so credits stored as negatives reduce
                        // the balance.
                        sum = Convert.ToDouble(myODR["Amount"].ToString()) + sum;
                    }
                }
            }
            catch (SqlException myEX)
            {
                SqlExceptionError(myEX);
                // A database error returns 0, the same value as having no transactions.
                return (0);
            }
            finally
            {
                myDAL.Close();
            }
            return sum;
        }

        /// <summary>
        /// Returns the next post number, shared by agreement, service and fee posts: the highest
        /// latest number among the three tables plus one.
        /// </summary>
        private string GetNewPostNumber()
        {
            long lagr = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long num = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long omk = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            long newNumber = lagr;
            // The maximum is taken across all three tables. If the latest values are 120, 135 and
            // 98, newNumber becomes 135.
            if (num > lagr) newNumber = num;
            if (omk > newNumber) newNumber = omk;
            // One past the maximum, 136 in that example, and it is returned as text.
            newNumber++;
            return newNumber.ToString();
        }
    }
}
