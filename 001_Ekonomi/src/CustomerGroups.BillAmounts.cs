/*
 * Computes a bill's amounts from its posts, credits, reminder fees and payments, and runs small
 * database jobs: clearing the New flag on search results, marking old finalised results inactive,
 * summing a customer's transactions, and picking the next post number. GetBillAmountArray runs a
 * fixed sequence of queries on one connection, opening and closing it around each reader. It adds
 * the rows into running totals and stores them in a 19-slot array, returning early once the slot
 * asked for by type is filled. The other database methods each get a connection from
 * ConnectToDatabase(databaseConnection2), run one command, pass any SqlException to
 * SqlExceptionError, and close the connection in finally. SearchResultUnmarkNew reads the form
 * fields boolUnmarkNewAuto, boolUnmarkNewDays and intUnmarkNewDays to choose its filter.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroups : Form
    {
        /// <summary>
        /// Returns one array in which each slot holds a different amount: 1 VAT, 2 net, 3 gross and
        /// 8 post count for the bill's active posts; 10 and 11 net and gross including billed
        /// reminder fees, 18 those fees gross; 4, 5 and 6 VAT, net and gross after credits, 9 posts
        /// left after credits; 7 the open balance after payments; 12 to 17 further totals. type
        /// only decides how far the queries run: for 1, 2, 3 or 8 it stops after the first stage,
        /// leaving later slots at zero. Any other value, including 0, 7 and 12 to 17, runs every
        /// stage.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
            double[] billAmount = new double[19];
            // billBalance is never written, so when a SqlException is caught the caller gets an
            // array of 19 zeros.
            double[] billBalance = new double[19];
            double billAmountRow;
            double billAmountRowVat;
            double amountWithoutVat = 0;
            double amountIncVat = 0;
            double vat = 0;

            double creditVat = 0;
            double creditAmountIncVat = 0;

            double paidAmount = 0;
            double payedAmount = 0;
            double paymentAmount = 0;
            double creditOpenIncVat = 0;
            // Kept as a double because it is stored straight into slots 8 and 9 of the result
            // array.
            double postCount = 0;

            billAmount[0] = 0;
            billAmount[1] = 0;
            billAmount[2] = 0;
            billAmount[3] = 0;
            billAmount[4] = 0;
            billAmount[5] = 0;
            billAmount[6] = 0;
            billAmount[7] = 0;
            billAmount[8] = 0;
            billAmount[9] = 0;
            billAmount[10] = 0;
            billAmount[11] = 0;
            billAmount[12] = 0;
            billAmount[13] = 0;
            billAmount[14] = 0;
            billAmount[15] = 0;
            billAmount[16] = 0;
            billAmount[17] = 0;
            billAmount[18] = 0;

            //get billamount before credit
            objConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
                System.Data.SqlClient.SqlDataReader objReader;
                objCommand.Connection = objConnection;
                objCommand.CommandType = System.Data.CommandType.Text;
                // Every query below filters on the same @BillID, so this one parameter serves the
                // command each time its CommandText is replaced.
                objCommand.Parameters.AddWithValue("@BillID", billID);
                string mySQL = "";

                //Agreement
                mySQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The SQL text has no {0} placeholder, so String.Format passes it through
                // unchanged; a literal brace added to any of these queries would make
                // String.Format throw FormatException.
                objCommand.CommandText = String.Format(mySQL, Name);
                // Each stage opens the connection here and closes it after reading, because
                // opening a SqlConnection that is already open throws InvalidOperationException.
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        int BillIntervallDays;

                        // Convert.ToInt16 throws FormatException or OverflowException for a
                        // non-numeric value or one above 32767, and neither is caught by the
                        // SqlException handler below.
                        BillIntervallDays = Convert.ToInt16(objReader["BillIntervallDays"].ToString());

                        // The net amount of one agreement row comes from CalculateAgreementPrice,
                        // using the row's price, amount, discount and billing interval values.
                        billAmountRow = CalculateAgreementPrice(Convert.ToDouble(objReader["Price"].ToString()), Convert.ToDouble(objReader["Amount"].ToString()), Convert.ToDouble(objReader["Discount"].ToString()), Convert.ToDouble(objReader["BillIntervall"].ToString()), Convert.ToDouble(objReader["BillIntervallDays"].ToString()));

                        amountWithoutVat = amountWithoutVat + billAmountRow;

                        //add billpost vat
                        amountIncVat = ((Convert.ToDouble(objReader["VatPercent"].ToString()) + 100) / 100) * billAmountRow + amountIncVat;
                        // Worked example: a row with net 1000 at VatPercent 25 adds 1000 to net,
                        // 1.25 × 1000 = 1250 to gross and 250 to VAT.
                        vat = (Convert.ToDouble(objReader["VatPercent"].ToString()) * billAmountRow) / 100 + vat;

                        postCount++;
                    }
                }
                objConnection.Close();

                //Service
                mySQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        // Despite its name, billAmountRowVat holds price × amount before discount,
                        // not a VAT figure; for example price 200 × amount 3 = 600, and a 10
                        // percent discount then gives 0.9 × 600 = 540 net.
                        billAmountRowVat = Convert.ToDouble(objReader["Price"].ToString()) * Convert.ToDouble(objReader["Amount"].ToString());

                        billAmountRow = ((100 - Convert.ToDouble(objReader["Discount"].ToString())) / 100) * billAmountRowVat;

                        amountWithoutVat = amountWithoutVat + billAmountRow;

                        //add billpost vat
                        amountIncVat = ((Convert.ToDouble(objReader["VatPercent"].ToString()) + 100) / 100) * billAmountRow + amountIncVat;
                        vat = (Convert.ToDouble(objReader["VatPercent"].ToString()) * billAmountRow) / 100 + vat;

                        postCount++;
                    }
                }
                objConnection.Close();


                //Fee
                mySQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        // Fee rows have no amount or discount, so their price is used directly as
                        // the net row amount.
                        billAmountRow = Convert.ToDouble(objReader["Price"].ToString());
                        amountWithoutVat = amountWithoutVat + billAmountRow;

                        //add billpost vat
                        amountIncVat = ((Convert.ToDouble(objReader["VatPercent"].ToString()) + 100) / 100) * billAmountRow + amountIncVat;
                        vat = (Convert.ToDouble(objReader["VatPercent"].ToString()) * billAmountRow) / 100 + vat;

                        postCount++;
                    }
                }
                objConnection.Close();

                // Slots for the bill's own posts before any credit, reminder fee or payment is
                // taken into account.
                billAmount[1] = vat;
                billAmount[2] = amountWithoutVat;
                billAmount[3] = amountIncVat;
                billAmount[8] = postCount;

                // Types 1, 2, 3 and 8 need only the first stage, so the remaining queries are
                // skipped.
                switch (type)
                {
                    case (1):
                    case (2):
                    case (3):
                    case (8):
                        return (billAmount);
                    default:
                        break;
                }

                //fee
                mySQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                // Reminder fees on active, billed, non-terminated reminders of this bill go into
                // paidAmount (net) and creditOpenIncVat (gross), and do not change postCount.
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        billAmountRow = Convert.ToDouble(objReader["Price"].ToString());
                        paidAmount = paidAmount + billAmountRow;

                        //add billpost vat
                        creditOpenIncVat = ((Convert.ToDouble(objReader["VatPercent"].ToString()) + 100) / 100) * billAmountRow + creditOpenIncVat;
                    }
                }
                objConnection.Close();

                // Worked example: net 1000, gross 1250 and one 60 reminder fee at 0 percent VAT
                // give slot 10 = 1060, slot 11 = 1310 and slot 18 = 60.
                billAmount[10] = paidAmount + amountWithoutVat;
                billAmount[11] = creditOpenIncVat + amountIncVat;
                billAmount[18] = creditOpenIncVat;

                switch (type)
                {
                    case (10):
                    case (11):
                    case (18):
                        return (billAmount);
                    default:
                        break;
                }

                //creditvat
                //Agreement
                mySQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                // Credit stage: agreement posts linked through an active CreditAgreementPost to an
                // active, non-terminated CreditBill. Their net goes into payedAmount and their VAT
                // into creditVat, and each credited row takes one off postCount.
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        int BillIntervallDays;

                        BillIntervallDays = Convert.ToInt16(objReader["BillIntervallDays"].ToString());

                        billAmountRow = CalculateAgreementPrice(Convert.ToDouble(objReader["Price"].ToString()), Convert.ToDouble(objReader["Amount"].ToString()), Convert.ToDouble(objReader["Discount"].ToString()), Convert.ToDouble(objReader["BillIntervall"].ToString()), Convert.ToDouble(objReader["BillIntervallDays"].ToString()));

                        billAmountRowVat = billAmountRow;

                        payedAmount = payedAmount + billAmountRow;

                        //add billpost vat
                        creditVat = (Convert.ToDouble(objReader["VatPercent"].ToString()) * billAmountRow) / 100 + creditVat;

                        postCount--;
                    }
                }
                objConnection.Close();

                //Service
                mySQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                // Same credit logic for service posts, with the discount applied the same way as
                // in the first service query.
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        billAmountRowVat = Convert.ToDouble(objReader["Price"].ToString()) * Convert.ToDouble(objReader["Amount"].ToString());

                        billAmountRow = ((100 - Convert.ToDouble(objReader["Discount"].ToString())) / 100) * billAmountRowVat;

                        payedAmount = payedAmount + billAmountRow;

                        //add billpost vat
                        creditVat = (Convert.ToDouble(objReader["VatPercent"].ToString()) * billAmountRow) / 100 + creditVat;

                        postCount--;
                    }
                }
                objConnection.Close();


                //Fee
                mySQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                // Same credit logic for fee posts; each credited fee row also takes one off
                // postCount.
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        billAmountRow = Convert.ToDouble(objReader["Price"].ToString());
                        payedAmount = payedAmount + billAmountRow;

                        //add billpost vat
                        creditVat = (Convert.ToDouble(objReader["VatPercent"].ToString()) * billAmountRow) / 100 + creditVat;

                        postCount--;
                    }
                }
                objConnection.Close();

                //CreditPost
                mySQL = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                // CreditBillPost stores VAT as an amount, not a percentage, so it is added to
                // creditVat as it stands; these rows do not change postCount.
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        billAmountRow = Convert.ToDouble(objReader["Price"].ToString());
                        payedAmount = payedAmount + billAmountRow;

                        //add billpost vat
                        creditVat = (Convert.ToDouble(objReader["Vat"].ToString())) + creditVat;
                    }
                }
                objConnection.Close();

                // Worked example: VAT 250 with creditVat 50 gives slot 4 = 200; net 1000 with 200
                // credited gives slot 5 = 800; gross 1250 − 200 − 50 gives slot 6 = 1000.
                billAmount[4] = vat - creditVat;
                billAmount[5] = amountWithoutVat - payedAmount;
                billAmount[6] = amountIncVat - payedAmount - creditVat;
                billAmount[9] = postCount;

                // Types 4, 5, 6 and 9 stop here, before the credited reminder fees and the
                // payments are read.
                switch (type)
                {
                    case (4):
                    case (5):
                    case (6):
                    case (9):
                        return (billAmount);
                    default:
                        break;
                }

                //fee
                mySQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";

                // Credited reminder fees of this bill are added to payedAmount and creditVat only
                // after slots 4, 5, 6 and 9 are set, so they affect only slots 7 and 12 to 16.
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        billAmountRow = Convert.ToDouble(objReader["Price"].ToString());
                        payedAmount = payedAmount + billAmountRow;

                        //add billpost vat
                        creditVat = (Convert.ToDouble(objReader["VatPercent"].ToString()) * billAmountRow) / 100 + creditVat;

                        postCount--;
                    }
                }
                objConnection.Close();

                //payments
                mySQL = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                // All active payments on the bill are summed, and this total is used only in slots
                // 7 and 17.
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        paymentAmount = Convert.ToDouble(objReader["Amount"].ToString()) + paymentAmount;
                    }
                }
                objConnection.Close();

                // Gross total including reminder fees, which is the base for slots 7 and 13.
                creditAmountIncVat = creditOpenIncVat + amountIncVat;
                // Worked example: gross 1250 plus 60 in fees is 1310; minus payments 500, credited
                // net 200 and credited VAT 50, this gives an open balance of 560.
                billAmount[7] = creditAmountIncVat - paymentAmount - payedAmount - creditVat;

                billAmount[12] = paidAmount + amountWithoutVat - payedAmount;
                billAmount[13] = creditAmountIncVat - payedAmount - creditVat;
                billAmount[14] = payedAmount;
                billAmount[15] = creditVat;
                billAmount[16] = creditVat + payedAmount;
                billAmount[17] = paymentAmount;

                return (billAmount);

            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                // On a database error the caller gets the all-zero billBalance array, whatever
                // type was asked for.
                SqlExceptionError(SQLex);
                return(billBalance);
            }
            finally
            {
                // Runs after every return above as well, so the connection is closed on the
                // early-return paths too.
                objConnection.Close();
            }
        }

        /// <summary>
        /// Clears the New flag on active search results. When boolUnmarkNewAuto is set, only
        /// results already opened are cleared; otherwise, when boolUnmarkNewDays is set, results
        /// created before the cutoff are cleared. If both flags are false, nothing is run. The auto
        /// setting takes precedence when both are true.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            if (boolUnmarkNewAuto == true)
            {
                string mySQLSub;
                mySQLSub = " AND Opened = 'True'";

                System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
                objConnection = ConnectToDatabase(databaseConnection2);
                try
                {
                    System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = System.Data.CommandType.Text;
                    string mySQL = "";
                    mySQL = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + mySQLSub;
                    objCommand.CommandText = String.Format(mySQL, Name);
                    objConnection.Open();
                    int noUpdated = objCommand.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                }
                finally
                {
                    objConnection.Close();
                }
            }
            else if (boolUnmarkNewDays == true)
            {
                string mySQLSub;
                DateTime today1 = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                DateTime PeriodeBegin = today1.AddDays(-intUnmarkNewDays);

                // The cutoff is sent as a parameter rather than as text. For example, with
                // intUnmarkNewDays = 7, results created more than seven days before now are
                // cleared.
                mySQLSub = " AND DateCreated < @PeriodeBegin";

                System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
                objConnection = ConnectToDatabase(databaseConnection2);
                try
                {
                    System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = System.Data.CommandType.Text;
                    objCommand.Parameters.AddWithValue("@PeriodeBegin", PeriodeBegin);
                    string mySQL = "";
                    mySQL = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + mySQLSub;
                    objCommand.CommandText = String.Format(mySQL, Name);
                    objConnection.Open();
                    int intUpdated = objCommand.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                }
                finally
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// Sets Inactive on active, finalised results whose search agreement has Inactive turned
        /// on, once DateCreated plus the agreement's InactiveDays lies before now. For example, a
        /// result created 40 days ago under InactiveDays 30 is marked, while one created 20 days
        /// ago is not.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
            objConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
                objCommand.Connection = objConnection;
                objCommand.CommandType = System.Data.CommandType.Text;
                string mySQL = "";

                DateTime today1 = DateTime.Now;

                // UPDATE … FROM with a join is SQL Server syntax; the join ties each result to its
                // SearchOrderAgreement row so that the row's Inactive and InactiveDays can be
                // read.
                mySQL = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Today";
                objCommand.Parameters.AddWithValue("@Today", today1);
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();
                int intUpdated = objCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
            }
            finally
            {
                objConnection.Close();
            }
        }

        /// <summary>
        /// Returns the signed sum of Amount over every CustomerTransaction row matching both the
        /// customer and the currency. No matching rows gives 0, and so does a database error.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double myBalance = 0;
            System.Data.SqlClient.SqlConnection objConnection = new System.Data.SqlClient.SqlConnection();
            objConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand objCommand = new System.Data.SqlClient.SqlCommand();
                objCommand.Connection = objConnection;
                objCommand.CommandType = System.Data.CommandType.Text;
                string mySQL = "";
                mySQL = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                // A null argument is sent as DBNull. Under SQL's usual null comparison, "= NULL"
                // matches no row, so the result is then 0.
                objCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                objCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
                objCommand.CommandText = String.Format(mySQL, Name);
                objConnection.Open();

                System.Data.SqlClient.SqlDataReader objReader;
                objReader = objCommand.ExecuteReader();
                if (objReader.HasRows)
                {
                    while (objReader.Read())
                    {
                        // Each amount is read through its string form and added, so credits and
                        // debits net out according to their stored signs.
                        myBalance = Convert.ToDouble(objReader["Amount"].ToString()) + myBalance;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return (0);

            }
            finally
            {
                objConnection.Close();
            }
            return(myBalance);
        }

        /// <summary>
        /// Returns one more than the largest of the latest Number values from AgreementPost,
        /// ServicePost and FeePost, so the three post kinds share one number sequence. For example,
        /// latest values 120, 135 and 98 give "136".
        /// </summary>
        private string GetNewPostNumber()
        {
            long agreementPostNumber;
            long servicePostNumber;
            long feePostNumber;
            long longestPostNumber;

            // Convert.ToInt64 throws if GetLatestValue returns text that is not a whole number.
            agreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            servicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            feePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            longestPostNumber = agreementPostNumber;

            if (servicePostNumber > agreementPostNumber)
            {
               longestPostNumber = servicePostNumber;
            }

            if (feePostNumber > longestPostNumber)
            {
                longestPostNumber = feePostNumber;
            }

            // Adding one to the highest of the three values gives a number above each existing
            // post number.
            longestPostNumber = longestPostNumber + 1;

            return(longestPostNumber.ToString());
        }
    }
}
