/*
 * Computes money figures for one bill and does housekeeping on search results, all through a
 * SqlConnection returned by ConnectToDatabase for databaseConnection2. GetBillAmountArray runs its
 * queries in a fixed order: billed posts, open reminder fees, credits, credited reminder fees,
 * then payments. It keeps running totals and writes them into a 19-slot array, returning early
 * once the slot asked for by type has been filled. Each query opens the shared connection and
 * closes it in finally, so the next query can open it again; any SqlException is shown through
 * SqlExceptionError and yields a zero result. The two search-result methods issue one UPDATE each,
 * GetCustomerTransactionBalance sums a customer's transactions in one currency, and
 * GetNewPostNumber returns one past the highest post number across three post tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsData : Form
    {
        /// <summary>
        /// Returns a 19-slot array for the bill in billID, and type selects how far the query chain
        /// runs. Slots are filled stage by stage: 1, 2, 3 and 8 after billed posts; 10, 11 and 18
        /// after open reminder fees; 4, 5, 6 and 9 after credits; 7 and 12 to 17 after payments.
        /// Slot 0 is never written. When type names a filled slot the array returns at once, with
        /// later slots left at 0; any other type, such as 0 or 7, runs every query. Only
        /// SqlException is caught, so a value Convert cannot parse throws to the caller after
        /// finally closes the connection.
        /// </summary>
        private double[] GetBillAmountArray(string billID, Int16 type)
        {
            // Every stage writes into this one array, so slots that a stage does not reach stay 0.
            double[] amounts = new double[19];

            SqlConnection newDataBaseConnection = new SqlConnection();
            // This one connection serves every query below; each stage opens it and closes it
            // again in its own finally.
            System.Data.SqlClient.SqlConnection thisConnection = ConnectToDatabase(databaseConnection2);

            double dblCost, dblCostInc, dblVat, dblPayments, costTotal, feePost, feePostOpen, costs, vatCosts, postAdded, postNumber;


            for (int i = 0; i < 19; i++) // creates a zero array
            {
                amounts[i] = 0;
            }

            // Returned on any SqlException, so a failure midway yields all zeros rather than the
            // partly filled amounts.
            double[] zeroArray = new double[19];

            for (int i = 0; i < 19; i++) // creates a zero array
            {
                zeroArray[i] = 0;
            }

            // These accumulators carry across all stages. dblCost holds the current row's net
            // cost; costTotal, dblCostInc and dblVat hold the billed totals; feePost and
            // feePostOpen hold the reminder fees; postAdded and vatCosts hold the credited totals;
            // postNumber counts billed posts minus credited ones.
            dblCost = 0;
            dblCostInc = 0;
            dblPayments = 0;
            dblVat = 0;
            costTotal = 0;
            postNumber = 0;
            feePost = 0;
            feePostOpen = 0;
            vatCosts = 0;
            postAdded = 0;

            SqlDataReader myReader;

            // First stage: active agreement posts that belong to this bill.
            try
            {   // Agreements
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT "
                + "AgreementPost.Amount,"
                + "AgreementPost.Price,"
                + "AgreementPost.Discount,"
                + "AgreementPost.Length,"
                + "AgreementPost.BillIntervall,"
                + "AgreementPost.BillIntervallDays,"
                + "AgreementPost.VatPercent "
                + "FROM "
                + "AgreementPost "
                + "WHERE "
                + "AgreementPost.Active = 'True' "
                + "AND AgreementPost.BillID = @BillID";



                myCommand.CommandText = string.Format(SQL, this.Name);
                // A null billID is sent as an empty string instead of null.
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                // Opening a connection that is already open throws, so each stage relies on the
                // previous stage's finally having closed it.
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                // With no rows the totals stay unchanged, so a bill without agreement posts enters
                // the next stage with zeros.
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        int intIntervalDays = 0;
                        DateTime dtBillDate = new DateTime();

                        intIntervalDays = System.Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        // The row's cost excluding VAT comes from CalculateAgreementPrice, fed
                        // with the row's price, amount, discount, interval and interval days.
                        dblCost = CalculateAgreementPrice(System.Convert.ToDouble(myReader["Price"].ToString()), System.Convert.ToDouble(myReader["Amount"].ToString()), System.Convert.ToDouble(myReader["Discount"].ToString()), System.Convert.ToDouble(myReader["BillIntervall"].ToString()), System.Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        costTotal = costTotal + dblCost;
                        // VatPercent turns the net cost into gross. With 25 and a cost of 400, (25
                        // + 100) / 100 * 400 = 500 is added to the gross total, and 25 * 400 / 100
                        // = 100 is added to the VAT total.
                        dblCostInc = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * dblCost + dblCostInc;
                        dblVat = (System.Convert.ToDouble(myReader["VatPercent"].ToString()) * dblCost / 100) + dblVat;
                        // Each billed row, whether agreement, service or fee, counts as one post.
                        postNumber = postNumber + 1;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                // Returning from inside try still runs finally, so the connection is closed before
                // the zero array leaves.
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Second stage: active service posts of this bill, each with its own discount.
            try
            {   // Services
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT "
                + "ServicePost.Amount,"
                + "ServicePost.Price,"
                + "ServicePost.Discount,"
                + "ServicePost.VatPercent "
                + "FROM "
                + "ServicePost "
                + "WHERE "
                + "ServicePost.Active = 'True' "
                + "AND ServicePost.BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Price 200, Amount 3 and Discount 10 give costs of 600 and a dblCost of
                        // (100 - 10) / 100 * 600 = 540. With VatPercent 25, that row adds 675
                        // gross and 135 VAT.
                        costs = System.Convert.ToDouble(myReader["Price"].ToString()) * System.Convert.ToDouble(myReader["Amount"].ToString());
                        dblCost = ((100 - System.Convert.ToDouble(myReader["Discount"].ToString())) / 100) * costs;
                        costTotal = costTotal + dblCost;
                        dblCostInc = dblCostInc + ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * dblCost;
                        dblVat = (System.Convert.ToDouble(myReader["VatPercent"].ToString()) * dblCost / 100) + dblVat;
                        postNumber = postNumber + 1;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Third stage: fee posts of the bill, which add to the same billed totals as
            // agreements and services.
            try
            {   // Fees
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT "
                + "FeePost.Price,"
                + "FeePost.VatPercent "
                + "FROM "
                + "FeePost "
                + "WHERE "
                + "FeePost.Active = 'True' "
                + "AND FeePost.BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // A fee row is taken at its Price alone, with no amount or discount
                        // applied.
                        dblCost = System.Convert.ToDouble(myReader["Price"].ToString());
                        costTotal = costTotal + dblCost;
                        dblCostInc = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * dblCost + dblCostInc;
                        dblVat = (System.Convert.ToDouble(myReader["VatPercent"].ToString()) * dblCost / 100) + dblVat;
                        postNumber = postNumber + 1;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Billed-stage slots: 1 holds VAT, 2 the net cost, 3 the gross cost and 8 the post
            // count.
            amounts[1] = dblVat;
            amounts[2] = costTotal;
            amounts[3] = dblCostInc;
            amounts[8] = postNumber;

            // Types 1, 2, 3 and 8 need nothing past the billed posts, so the remaining queries are
            // skipped.
            if (type == 1 || type == 2 || type == 3 || type == 8)
            { return amounts; }

            try
            {   // Fee in Reminders open
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                // Only fees tied to a reminder on this bill are counted, and that reminder must be
                // active, billed and not terminated.
                SQL = "SELECT "
                + "FeePost.Price,"
                + "FeePost.VatPercent "
                + "FROM "
                + "FeePost, "
                + "BillRemind "
                + "WHERE "
                + "FeePost.Active = 'True' "
                + "AND FeePost.BillRemindID = BillRemind.BillRemindID "
                + "AND BillRemind.Active = 'True' "
                + "AND BillRemind.Billed = 'True' "
                + "AND BillRemind.Terminated = 'False' "
                + "AND BillRemind.BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        dblCost = System.Convert.ToDouble(myReader["Price"].ToString());
                        // feePostOpen collects reminder fees net and feePost the same fees gross;
                        // neither of them touches dblVat or postNumber.
                        feePostOpen = feePostOpen + dblCost;
                        feePost = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * dblCost + feePost;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Slot 10 is net billed plus net reminder fees, 11 is the gross of both and 18 is
            // gross reminder fees alone. Example: costTotal 540, dblCostInc 675 and one fee of 100
            // at 25 percent give 640, 800 and 125.
            amounts[10] = feePostOpen + costTotal;
            amounts[11] = feePost + dblCostInc;
            amounts[18] = feePost;

            // Types 10, 11 and 18 end here, before any credit or payment query runs.
            if (type == 10 || type == 11 || type == 18)
            { return amounts; }

            try
            {   // Credits  
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                // Credited agreement posts: a row counts only if it is linked to an active,
                // non-terminated credit bill and to an agreement post of this bill.
                SQL = "SELECT "
                + "AgreementPost.Amount,"
                + "AgreementPost.Price,"
                + "AgreementPost.Discount,"
                + "AgreementPost.Length,"
                + "AgreementPost.BillIntervall,"
                + "AgreementPost.BillIntervallDays,"
                + "AgreementPost.BillDate,"
                + "AgreementPost.VatPercent "
                + "FROM "
                + "CreditAgreementPost, "
                + "AgreementPost, "
                + "CreditBill "
                + "WHERE "
                + "CreditAgreementPost.Active = 'True' "
                + "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID "
                + "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID "
                + "AND CreditBill.Terminated = 'False' "
                + "AND CreditBill.Active = 'True' "
                + "AND AgreementPost.BillID = @BillID";



                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        int intIntervalDays = 0;
                        DateTime dtBillDate = new DateTime();

                        intIntervalDays = System.Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        // The credited amount is worked out from the agreement post with
                        // CalculateAgreementPrice, in the same way as at billing. Its net value
                        // goes to postAdded and its VAT to vatCosts.
                        dblCost = CalculateAgreementPrice(System.Convert.ToDouble(myReader["Price"].ToString()), System.Convert.ToDouble(myReader["Amount"].ToString()), System.Convert.ToDouble(myReader["Discount"].ToString()), System.Convert.ToDouble(myReader["BillIntervall"].ToString()), System.Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        costs = dblCost;
                        postAdded = postAdded + dblCost;
                        vatCosts = (System.Convert.ToDouble(myReader["VatPercent"].ToString()) * dblCost / 100) + vatCosts;
                        // Each credited post lowers the count, so slot 9 ends up as billed posts
                        // minus credited ones.
                        postNumber = postNumber - 1;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Credited service posts of this bill, filtered by the same credit-bill conditions as
            // above.
            try
            {   // Credits  
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT "
                + "ServicePost.Amount,"
                + "ServicePost.Price,"
                + "ServicePost.Discount,"
                + "ServicePost.VatPercent "
                + "FROM "
                + "CreditServicePost, "
                + "ServicePost, "
                + "CreditBill "
                + "WHERE "
                + "CreditServicePost.Active = 'True' "
                + "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID "
                + "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID "
                + "AND CreditBill.Terminated = 'False' "
                + "AND CreditBill.Active = 'True' "
                + "AND ServicePost.BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        dblCost = System.Convert.ToDouble(myReader["Price"].ToString()) * System.Convert.ToDouble(myReader["Amount"].ToString());
                        // The discount rule is the same as for billed services, so a fully
                        // credited service adds its billed net amount to postAdded.
                        costs = ((100 - System.Convert.ToDouble(myReader["Discount"].ToString())) / 100) * dblCost;
                        postAdded = postAdded + costs;
                        vatCosts = (System.Convert.ToDouble(myReader["VatPercent"].ToString()) * costs / 100) + vatCosts;
                        postNumber = postNumber - 1;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Credited fee posts of this bill, filtered by the same credit-bill conditions.
            try
            {   // Credits  
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT "
                + "FeePost.Price,"
                + "FeePost.VatPercent "
                + "FROM "
                + "CreditFeePost, "
                + "FeePost, "
                + "CreditBill "
                + "WHERE "
                + "CreditFeePost.Active = 'True' "
                + "AND CreditFeePost.FeePostID = FeePost.FeePostID "
                + "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID "
                + "AND CreditBill.Terminated = 'False' "
                + "AND CreditBill.Active = 'True' "
                + "AND FeePost.BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Like billed fees, a credited fee counts at Price alone.
                        dblCost = System.Convert.ToDouble(myReader["Price"].ToString());
                        postAdded = postAdded + dblCost;
                        vatCosts = (System.Convert.ToDouble(myReader["VatPercent"].ToString()) * dblCost / 100) + vatCosts;
                        postNumber = postNumber - 1;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Credit-bill rows attached directly to this bill through CreditBillPost.BillID.
            try
            {   // Credits  
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT "
                + "CreditBillPost.Price,"
                + "CreditBillPost.Vat "
                + "FROM "
                + "CreditBillPost, "
                + "CreditBill "
                + "WHERE "
                + "CreditBillPost.Active = 'True' "
                + "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID "
                + "AND CreditBill.Terminated = 'False' "
                + "AND CreditBill.Active = 'True' "
                + "AND CreditBillPost.BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // These rows carry Vat as an amount, which is added to vatCosts as it
                        // stands, and they do not change postNumber.
                        dblCost = System.Convert.ToDouble(myReader["Price"].ToString());
                        postAdded = postAdded + dblCost;
                        vatCosts = System.Convert.ToDouble(myReader["Vat"].ToString()) + vatCosts;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }
            // Credit-stage slots: 4 holds VAT after credits, 5 the net cost after credits, 6 the
            // gross cost after credits and 9 the remaining post count. Example: 540 net, 135 VAT
            // and 675 gross billed, with a credit of 200 net and 50 VAT, give 85, 340 and 425.
            amounts[4] = dblVat - vatCosts;
            amounts[5] = costTotal - postAdded;
            amounts[6] = dblCostInc - postAdded - vatCosts;
            amounts[9] = postNumber;

            // The credited reminder fees below add to postAdded, vatCosts and postNumber only
            // after slots 4, 5, 6 and 9 are written, so they show up only in slots 7 and 12 to 16.
            if (type == 4 || type == 5 || type == 6 || type == 9)
            { return amounts; }

            try
            {   // Fee in Credits linked to Billref
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                // Credited fees that belong to an active, billed, non-terminated reminder on this
                // bill, reached through Bill by its BillID.
                SQL = "SELECT "
                + "FeePost.Price,"
                + "FeePost.VatPercent "
                + "FROM "
                + "CreditFeePost, "
                + "FeePost, "
                + "BillRemind, "
                + "Bill, "
                + "CreditBill "
                + "WHERE "
                + "CreditFeePost.Active = 'True' "
                + "AND CreditFeePost.FeePostID = FeePost.FeePostID "
                + "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID "
                + "AND CreditBill.Terminated = 'False' "
                + "AND CreditBill.Active = 'True' "
                + "AND FeePost.BillRemindID = BillRemind.BillRemindID "
                + "AND BillRemind.Active = 'True' "
                + "AND BillRemind.Billed = 'True' "
                + "AND BillRemind.Terminated = 'False' "
                + "AND BillRemind.BillID = Bill.BillID "
                + "AND Bill.BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        dblCost = System.Convert.ToDouble(myReader["Price"].ToString());
                        postAdded = postAdded + dblCost;
                        vatCosts = (System.Convert.ToDouble(myReader["VatPercent"].ToString()) * dblCost / 100) + vatCosts;
                        postNumber = postNumber - 1;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // Last stage: active payments registered against this bill.
            try
            {   // Payments
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT "
                + "Amount "
                + "FROM "
                + "Payment "
                + " WHERE "
                + "Active = 'True' "
                + "AND BillID = @BillID";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                thisConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Payments are summed as stored; with no rows, dblPayments stays 0.
                        dblPayments = System.Convert.ToDouble(myReader["Amount"].ToString()) + dblPayments;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return zeroArray;
            }
            finally
            {
                thisConnection.Close();
            }

            // balance is everything billed gross, posts plus reminder fees. Slot 7 subtracts
            // payments and credits; 13 is the same without payments; 12 is net billed plus net
            // reminder fees less net credits; 14 to 17 hold the credit, the credit VAT, their sum
            // and the payments. Example: balance 800, payments 300, postAdded 200 and vatCosts 50
            // give 250 in slot 7 and 550 in slot 13.
            double balance = feePost + dblCostInc;
            amounts[7] = balance - dblPayments - postAdded - vatCosts;
            amounts[12] = feePostOpen + costTotal - postAdded;
            amounts[13] = balance - postAdded - vatCosts;
            amounts[14] = postAdded;
            amounts[15] = vatCosts;
            amounts[16] = vatCosts + postAdded;
            amounts[17] = dblPayments;
            // Reached only when type matched no earlier return, with every slot except 0 filled.
            return amounts;

        }

        /// <summary>
        /// Clears the New flag on active search results. In automatic mode it touches only opened
        /// results; in day mode it touches results created before now minus the set number of days;
        /// with neither mode set it does nothing.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string SQLWhere;
            DateTime toDate = DateTime.MinValue;

            // Automatic mode is checked first, so it wins when both flags are set.
            if (boolUnmarkNewAuto == true) // automatic
            {
                SQLWhere = " AND Opened = 'True'";
            }
            else
            {
                if (boolUnmarkNewDays == true)
                {
                    DateTime fromDate = DateTime.Now;
                    // The cutoff is intUnmarkNewDays days before now, so only results created
                    // before that moment are cleared.
                    toDate = fromDate.AddDays(-intUnmarkNewDays);

                    // The cutoff goes in as the @ToDate parameter, so it is sent as a typed
                    // DateTime rather than formatted into the SQL text.
                    SQLWhere = " AND DateCreated < @ToDate";
                }
                else
                {
                    return;
                }
            }

            // Create Connection String
            SqlConnection myDataBaseConnection = new SqlConnection();
            System.Data.SqlClient.SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            int nRowsAffected;

            try
            {
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + SQLWhere;

                myCommand.CommandText = string.Format(SQL, this.Name);
                // Getting here without automatic mode means day mode, the only branch whose clause
                // uses @ToDate; the automatic clause has no parameter.
                if (boolUnmarkNewAuto != true)
                {
                    myCommand.Parameters.AddWithValue("@ToDate", toDate);
                }
                myConnection.Open();
                nRowsAffected = myCommand.ExecuteNonQuery();

            }
            catch (SqlException Err)
            {
                // Errors are reported and then swallowed; the caller gets no sign that the update
                // failed.
                SqlExceptionError(Err);
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Marks finalised, active search results Inactive once their search order has Inactive set
        /// and InactiveDays have passed since the result was created. With InactiveDays 30, a
        /// result created 31 days ago is marked and one created 29 days ago is not. A SqlException
        /// is reported through SqlExceptionError and otherwise ignored.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            // Create Connection String
            SqlConnection myDataBaseConnection = new SqlConnection();
            System.Data.SqlClient.SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            int nRowsAffected;

            try
            {
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                DateTime dateToday = DateTime.Now;
                // UPDATE ... FROM joins each result to its search order by SearchOrderAgreementID,
                // so that order's Inactive flag and InactiveDays are read for each row.
                SQL = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                                                            " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                                                            " WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True'" +
                                                            " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" +
                                                            " AND SearchOrderAgreement.Inactive = 'True'" +
                                                            " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateToday";

                myCommand.CommandText = string.Format(SQL, this.Name);
                // DateTime.Now is passed as a parameter, so the cutoff uses the client's local
                // time, not the server clock.
                myCommand.Parameters.AddWithValue("@DateToday", dateToday);
                myConnection.Open();
                nRowsAffected = myCommand.ExecuteNonQuery();

            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
            }
            finally
            {
                myConnection.Close();
            }


        }

        /// <summary>
        /// Sums Amount over every CustomerTransaction row for the customer in the given currency.
        /// No rows gives 0, and a SqlException also returns 0 after being reported, so a zero
        /// result can come from either case. A null ID or currency is sent as an empty string.
        /// </summary>
        private Double GetCustomerTransactionBalance(string customerID, string currency)
        {

            SqlConnection newDataBaseConnection = new SqlConnection();
            System.Data.SqlClient.SqlConnection thisConnection = ConnectToDatabase(databaseConnection2);

            Double balance = 0;

            try
            {
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = thisConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string SQL = "";
                SQL = "SELECT " +
                "Amount " +
                "FROM " +
                "CustomerTransaction " +
                "WHERE " +
                "CustomerID = @CustomerID " +
                "AND Currency = @Currency";

                myCommand.CommandText = string.Format(SQL, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                thisConnection.Open();
                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Amounts are added as stored, so negative rows lower the balance.
                        balance = System.Convert.ToDouble(myReader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException Err)
            {
                SqlExceptionError(Err);
                return 0;
            }
            finally
            {
                thisConnection.Close();
            }
            return balance;
        }
        /// <summary>
        /// Returns, as a string, one more than the highest Number that GetLatestValue reports for
        /// AgreementPost, ServicePost and FeePost. A new post number is therefore above the
        /// existing ones in all three tables. Example: latest values of 120, 135 and 98 give 136.
        /// Convert.ToInt64 throws if a returned value is not numeric.
        /// </summary>
        private string GetNewPostNumber()
        {
            // Latest in AgreementPost

            Int64 latestAgreementPostNumber, latestServicePostNumber, latestFeePostNumber, latestPost;
            latestAgreementPostNumber = System.Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));

            // Latest in ServicePost

            latestServicePostNumber = System.Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));

            // Latest in FeePost

            latestFeePostNumber = System.Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            // Compare and get the highest

            latestPost = latestAgreementPostNumber;
            // latestPost still equals the agreement number at this point, so comparing against
            // either one gives the same result.
            if (latestServicePostNumber > latestAgreementPostNumber)
            {
                latestPost = latestServicePostNumber;
            }
            if (latestFeePostNumber > latestPost)
            {
                latestPost = latestFeePostNumber;
            }
            // Adding one to the maximum keeps the new number above the latest value of all three
            // tables.
            Int64 newValue = latestPost + 1;

            return newValue.ToString();
        }
    }
}
