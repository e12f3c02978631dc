/*
 * Works out money totals for a bill, tidies search results, sums a customer's transactions and
 * picks the next post number, all for the partial form class. Each method gets its own SQL Server
 * connection from ConnectToDatabase and runs parameterized text commands. The bill method runs
 * many queries one after another on a single connection, closing it after each so the next Open
 * works. Each stage of the bill sums writes its results into fixed slots of a 19-element array,
 * and the method stops after the stage that fills the slots asked for. SQL errors go to
 * SqlExceptionError, after which the methods return zeros or do nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationTemplate : Form
    {
        #region Bill Methods

        /// <summary>
        /// Returns bill totals in a 19-element array whose slots are filled in stages: billed
        /// posts, then fees on billed reminders, then credits, then payments. The type argument
        /// decides how many stages run. Each named constant below equals the index of a slot that
        /// is set before the return that checks it, so the caller gets that slot filled and later
        /// slots left at 0. Any other type value, such as 7, 12–17 or 0, runs every stage.
        /// </summary>
        double[] GetBillAmountArray(string billID, Int16 type)
        {
            #region Variable Declaration

            // The connection from ConnectToDatabase replaces the new SqlConnection at once, and
            // the using block below disposes it when the method returns.
            var databaseConnection = new System.Data.SqlClient.SqlConnection(); databaseConnection = ConnectToDatabase(databaseConnection2);

            // Method Specific

            // Bill Single and Detailed Lists
            const Int16 billMethod = 1, billTotalMethod = 2, billTotalVatMethod = 3, billCountMethod = 8;
            // Credit Bill Single and Detailed Lists
            const Int16 creditBillMethod = 4, creditBillTotalMethod = 5, creditBillTotalVatMethod = 6, creditBillCountMethod = 9;
            double discountTotalCreditBillAmount = 0;
            // Credit Bill Single and Detailed Lists for Remaining
            double creditBillPaidTotaled = 0;
            // Credit Remind Fees
            const Int16 creditRemindFeeMethod = 10, creditRemindFeeTotalVatMethod = 11, creditRemindFeeTotalMethod = 18;
            double creditRemindFeeTotal = 0;

            double tempPostTotal;
            // Slots 1 to 18 are used and slot 0 is never written. On any SQL error the method
            // returns emptyAmount, which is all zeros, so the caller sees the same result as for a
            // bill with no posts.
            double[] amount = new double[19];
            double[] emptyAmount = new double[19];
            // These totals carry across all sections. Billed sections add to postTotal,
            // postTotalWithVat and vatTotal. Credit sections add to postTotalCredited and
            // postVatCredited, which are later subtracted. postCount goes up by one per billed row
            // and down by one per credited row.
            double vatTotal = 0, postTotal = 0, postTotalWithVat = 0, postTotalCredited = 0, postTotalCreditedWithVat = 0, postVatCredited = 0, postCount = 0;

            #endregion

            #region Billed Agreement Posts

            // One connection is shared by every section. Each section opens it, reads and closes
            // it, because calling Open on a connection that is already open throws.
            using (databaseConnection)
            {
                // This outer handler only sees SQL errors from the first agreement-post query,
                // since every later section catches its own.
                try
                {
                    // SQL Commands
                    SqlCommand sqlAgreementPost = new SqlCommand();
                    sqlAgreementPost.Connection = databaseConnection;
                    sqlAgreementPost.CommandType = System.Data.CommandType.Text;

                    string commandText = "";
                    // Reads only active agreement posts belonging to this bill.
                    commandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";

                    // The command text has no format placeholders, so string.Format returns it
                    // unchanged. A literal brace added to the SQL would make this call throw
                    // FormatException.
                    sqlAgreementPost.CommandText = string.Format(commandText, Name);
                    sqlAgreementPost.Parameters.AddWithValue("@BillID", billID);

                    // This Open only works because the connection is still closed here. Every
                    // later section depends on the Close in the section before it.
                    databaseConnection.Open();
                    SqlDataReader readerRow = sqlAgreementPost.ExecuteReader();
                    if (readerRow.HasRows)
                    {
                        while (readerRow.Read())
                        {
                            Int16 billIntervallDays = 0;
                            DateTime startDate = new DateTime();
                            // Convert.ToInt16 throws OverflowException for values above 32767.
                            billIntervallDays = Convert.ToInt16(readerRow["BillIntervallDays"].ToString());

                            tempPostTotal = CalculateAgreementPrice(Convert.ToDouble(readerRow["Price"].ToString()), Convert.ToDouble(readerRow["Amount"].ToString()), Convert.ToDouble(readerRow["Discount"].ToString()), Convert.ToDouble(readerRow["BillIntervall"].ToString()), Convert.ToDouble(readerRow["BillIntervallDays"].ToString()));

                            postTotal = postTotal + tempPostTotal;
                            // Adds the amount including VAT and the VAT alone. For example, a post
                            // total of 200 at 25 percent adds 250 to postTotalWithVat and 50 to
                            // vatTotal.
                            postTotalWithVat = ((Convert.ToDouble(readerRow["VatPercent"].ToString()) + 100) / 100) * tempPostTotal + postTotalWithVat;
                            vatTotal = (Convert.ToDouble(readerRow["VatPercent"].ToString()) * tempPostTotal / 100) + vatTotal;
                            postCount = postCount + 1;
                        }
                    }

                    // Closing here also ends the reader, so the service-post section can reopen
                    // the same connection.
                    databaseConnection.Close();

                    #region Service Posts

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlServicePost = new SqlCommand();
                        sqlServicePost.Connection = databaseConnection;
                        sqlServicePost.CommandType = System.Data.CommandType.Text;

                        string commandText1 = "";
                        commandText1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";

                        sqlServicePost.CommandText = string.Format(commandText1, Name);
                        sqlServicePost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerServiceRow = sqlServicePost.ExecuteReader();
                        if (readerServiceRow.HasRows)
                        {
                            while (readerServiceRow.Read())
                            {
                                // Service posts are priced as price times amount. For example,
                                // price 100 and amount 3 give 300.
                                tempPostTotal = Convert.ToDouble(readerServiceRow["Price"].ToString()) * Convert.ToDouble(readerServiceRow["Amount"].ToString());

                                // Applies the discount as a percentage: 300 with a discount of 10
                                // becomes 90/100 × 300 = 270.
                                tempPostTotal = (100 - Convert.ToDouble(readerServiceRow["Discount"].ToString())) / 100 * tempPostTotal;

                                postTotal = postTotal + tempPostTotal;
                                postTotalWithVat = ((Convert.ToDouble(readerServiceRow["VatPercent"].ToString()) + 100) / 100) * tempPostTotal + postTotalWithVat;
                                vatTotal = (Convert.ToDouble(readerServiceRow["VatPercent"].ToString()) * tempPostTotal / 100) + vatTotal;
                                postCount = postCount + 1;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // An error in any section throws away the totals built so far and returns
                        // all zeros.
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    #region Remind Fees

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlFeePost = new SqlCommand();
                        sqlFeePost.Connection = databaseConnection;
                        sqlFeePost.CommandType = System.Data.CommandType.Text;

                        string commandText2 = "";
                        commandText2 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";

                        sqlFeePost.CommandText = string.Format(commandText2, Name);
                        sqlFeePost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerFeePostRow = sqlFeePost.ExecuteReader();
                        if (readerFeePostRow.HasRows)
                        {
                            while (readerFeePostRow.Read())
                            {
                                // Fee posts have no amount or discount, so the price is used as it
                                // is.
                                tempPostTotal = Convert.ToDouble(readerFeePostRow["Price"].ToString());

                                postTotal = postTotal + tempPostTotal;
                                postTotalWithVat = ((Convert.ToDouble(readerFeePostRow["VatPercent"].ToString()) + 100) / 100) * tempPostTotal + postTotalWithVat;
                                vatTotal = (Convert.ToDouble(readerFeePostRow["VatPercent"].ToString()) * tempPostTotal / 100) + vatTotal;
                                postCount = postCount + 1;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    // These are the bill-stage slots: 1 is VAT, 2 is net, 3 is including VAT, and
                    // 8 is the row count for agreement, service and fee posts together.
                    amount[1] = vatTotal;
                    amount[2] = postTotal;
                    amount[3] = postTotalWithVat;
                    amount[8] = postCount;

                    // Types 1, 2, 3 and 8 stop here, so the later queries never run and slots 4–7
                    // and 9–18 stay 0.
                    if ((type == billMethod) || (type == billTotalMethod) || (type == billTotalVatMethod) || (type == billCountMethod))
                        return amount;

                    #region Credited Remind Fees

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlCreditRemindFeePost = new SqlCommand();
                        sqlCreditRemindFeePost.Connection = databaseConnection;
                        sqlCreditRemindFeePost.CommandType = System.Data.CommandType.Text;

                        string commandText15 = "";
                        // Selects fee posts linked through BillRemindID to reminders of this bill
                        // that are active, billed and not terminated. These amounts are added, not
                        // subtracted. Their VAT-inclusive sum is kept in postTotalCreditedWithVat
                        // and added into the grand total later on.
                        commandText15 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";

                        sqlCreditRemindFeePost.CommandText = string.Format(commandText15, Name);
                        sqlCreditRemindFeePost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerCreditRemindFeeRow = sqlCreditRemindFeePost.ExecuteReader();
                        if (readerCreditRemindFeeRow.HasRows)
                        {
                            while (readerCreditRemindFeeRow.Read())
                            {
                                tempPostTotal = Convert.ToDouble(readerCreditRemindFeeRow["Price"].ToString());

                                creditRemindFeeTotal = creditRemindFeeTotal + tempPostTotal;
                                // Only the VAT-inclusive sum of these fees is kept. Their VAT
                                // share is not added to vatTotal, so slot 4 does not include it.
                                postTotalCreditedWithVat = ((Convert.ToDouble(readerCreditRemindFeeRow["VatPercent"].ToString()) + 100) / 100) * tempPostTotal + postTotalCreditedWithVat;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // Slot 10 is the net reminder fees plus the net bill posts. Slot 11 is the
                    // same with VAT included on both. Slot 18 is the reminder fees including VAT
                    // on their own.
                    amount[10] = creditRemindFeeTotal + postTotal;
                    amount[11] = postTotalCreditedWithVat + postTotalWithVat;
                    amount[18] = postTotalCreditedWithVat;

                    // Types 10, 11 and 18 stop here, before any credit is read.
                    if ((type == creditRemindFeeMethod) || (type == creditRemindFeeTotalVatMethod) || (type == creditRemindFeeTotalMethod))
                        return amount;

                    #endregion

                    #region Credited Agreement Posts

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlCreditPost = new SqlCommand();
                        sqlCreditPost.Connection = databaseConnection;
                        sqlCreditPost.CommandType = System.Data.CommandType.Text;

                        string commandText3 = "";
                        // Selects agreement posts of this bill that are credited on an active
                        // credit bill that is not terminated. The join returns one row for each
                        // CreditAgreementPost row that matches.
                        commandText3 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";

                        sqlCreditPost.CommandText = string.Format(commandText3, Name);
                        sqlCreditPost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerCreditRow = sqlCreditPost.ExecuteReader();
                        if (readerCreditRow.HasRows)
                        {
                            while (readerCreditRow.Read())
                            {
                                DateTime billDate = new DateTime();
                                Int16 billIntervallDays = 0;
                                billIntervallDays = Convert.ToInt16(readerCreditRow["BillIntervallDays"].ToString());

                                // The price is worked out with the same CalculateAgreementPrice
                                // call as for billed rows, so a credited post takes off the same
                                // net amount it added.
                                tempPostTotal = CalculateAgreementPrice(Convert.ToDouble(readerCreditRow["Price"].ToString()), Convert.ToDouble(readerCreditRow["Amount"].ToString()), Convert.ToDouble(readerCreditRow["Discount"].ToString()), Convert.ToDouble(readerCreditRow["BillIntervall"].ToString()), Convert.ToDouble(readerCreditRow["BillIntervallDays"].ToString()));
                                discountTotalCreditBillAmount = tempPostTotal;

                                postTotalCredited = postTotalCredited + tempPostTotal;
                                // Credited VAT is computed from the post's VAT percentage, in the
                                // same way as for billed rows.
                                postVatCredited = Convert.ToDouble(readerCreditRow["VatPercent"].ToString()) * tempPostTotal / 100 + postVatCredited;
                                // Each credited row takes one off the count that the billed
                                // sections built up.
                                postCount = postCount - 1;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    #region Credited Service Posts

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlCreditServicePost = new SqlCommand();
                        sqlCreditServicePost.Connection = databaseConnection;
                        sqlCreditServicePost.CommandType = System.Data.CommandType.Text;

                        string commandText2 = "";
                        // This is the service-post version of the agreement credit above: service
                        // posts of this bill credited on an active, non-terminated credit bill.
                        commandText2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";

                        sqlCreditServicePost.CommandText = string.Format(commandText2, Name);
                        sqlCreditServicePost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerCreditServiceRow = sqlCreditServicePost.ExecuteReader();
                        if (readerCreditServiceRow.HasRows)
                        {
                            while (readerCreditServiceRow.Read())
                            {
                                tempPostTotal = Convert.ToDouble(readerCreditServiceRow["Price"].ToString()) * Convert.ToDouble(readerCreditServiceRow["Amount"].ToString());

                                tempPostTotal = (100 - Convert.ToDouble(readerCreditServiceRow["Discount"].ToString())) / 100 * tempPostTotal;
                                discountTotalCreditBillAmount = tempPostTotal;

                                postTotalCredited = postTotalCredited + tempPostTotal;
                                postVatCredited = Convert.ToDouble(readerCreditServiceRow["VatPercent"].ToString()) * tempPostTotal / 100 + postVatCredited;
                                postCount = postCount - 1;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    #region Credited Remind Fees

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlCreditFeePost = new SqlCommand();
                        sqlCreditFeePost.Connection = databaseConnection;
                        sqlCreditFeePost.CommandType = System.Data.CommandType.Text;

                        string commandText6 = "";
                        // Selects fee posts of this bill credited on an active, non-terminated
                        // credit bill. They are priced as they stand, like billed fee posts.
                        commandText6 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";

                        sqlCreditFeePost.CommandText = string.Format(commandText6, Name);
                        sqlCreditFeePost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerCreditFeeRow = sqlCreditFeePost.ExecuteReader();
                        if (readerCreditFeeRow.HasRows)
                        {
                            while (readerCreditFeeRow.Read())
                            {
                                tempPostTotal = Convert.ToDouble(readerCreditFeeRow["Price"].ToString());

                                postTotalCredited = postTotalCredited + tempPostTotal;
                                postVatCredited = Convert.ToDouble(readerCreditFeeRow["VatPercent"].ToString()) * tempPostTotal / 100 + postVatCredited;
                                postCount = postCount - 1;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    #region Manual Credit Post

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlCreditBillPost = new SqlCommand();
                        sqlCreditBillPost.Connection = databaseConnection;
                        sqlCreditBillPost.CommandType = System.Data.CommandType.Text;

                        string commandText4 = "";
                        // Manual credit lines are linked to the bill directly through
                        // CreditBillPost.BillID. They do not change postCount.
                        commandText4 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";

                        sqlCreditBillPost.CommandText = string.Format(commandText4, Name);
                        sqlCreditBillPost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerCreditBillRow = sqlCreditBillPost.ExecuteReader();
                        if (readerCreditBillRow.HasRows)
                        {
                            while (readerCreditBillRow.Read())
                            {
                                tempPostTotal = Convert.ToDouble(readerCreditBillRow["Price"].ToString());

                                postTotalCredited = postTotalCredited + tempPostTotal;
                                // Here Vat holds an amount, not a percentage, and is added as it
                                // is. For example, Price 100 and Vat 25 add 100 to the credited
                                // net and 25 to the credited VAT.
                                postVatCredited = Convert.ToDouble(readerCreditBillRow["Vat"].ToString()) + postVatCredited;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    // These are the totals after credits. For example, billed net 1000 with VAT
                    // 250 and credits of 200 net with 50 VAT give slot 4 = 200, slot 5 = 800 and
                    // slot 6 = 1250 − 200 − 50 = 1000. Slot 9 is the count left after credits.
                    amount[4] = vatTotal - postVatCredited;
                    amount[5] = postTotal - postTotalCredited;
                    amount[6] = postTotalWithVat - postTotalCredited - postVatCredited;
                    amount[9] = postCount;

                    // Types 4, 5, 6 and 9 stop here. Only the remaining types go on to the
                    // credited reminder fees and the payments.
                    if ((type == creditBillMethod) || (type == creditBillTotalMethod) || (type == creditBillTotalVatMethod) || (type == creditBillCountMethod))
                        return amount;

                    #region Credited Remind Fees

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlCreditRemindFeePost = new SqlCommand();
                        sqlCreditRemindFeePost.Connection = databaseConnection;
                        sqlCreditRemindFeePost.CommandType = System.Data.CommandType.Text;

                        string commandText1 = "";
                        // Selects fee posts hung on active, billed, non-terminated reminders of
                        // this bill that are credited on an active, non-terminated credit bill.
                        // They are added after slots 4–6 and 9 are set, so they only affect slots
                        // 7 and 12–16.
                        commandText1 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";

                        sqlCreditRemindFeePost.CommandText = string.Format(commandText1, Name);
                        sqlCreditRemindFeePost.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerCreditRemindFeeRow = sqlCreditRemindFeePost.ExecuteReader();
                        if (readerCreditRemindFeeRow.HasRows)
                        {
                            while (readerCreditRemindFeeRow.Read())
                            {
                                tempPostTotal = Convert.ToDouble(readerCreditRemindFeeRow["Price"].ToString());

                                postTotalCredited = postTotalCredited + tempPostTotal;
                                postVatCredited = Convert.ToDouble(readerCreditRemindFeeRow["VatPercent"].ToString()) * tempPostTotal / 100 + postVatCredited;
                                postCount = postCount - 1;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    #region Payment

                    try
                    {
                        // SQL Commands
                        SqlCommand sqlPay = new SqlCommand();
                        sqlPay.Connection = databaseConnection;
                        sqlPay.CommandType = System.Data.CommandType.Text;

                        string commandText5 = "";
                        // Adds up every active payment recorded against this bill.
                        commandText5 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";

                        sqlPay.CommandText = string.Format(commandText5, Name);
                        sqlPay.Parameters.AddWithValue("@BillID", billID);

                        databaseConnection.Open();
                        SqlDataReader readerPayRow = sqlPay.ExecuteReader();
                        if (readerPayRow.HasRows)
                        {
                            while (readerPayRow.Read())
                            {
                                creditBillPaidTotaled = Convert.ToDouble(readerPayRow["Amount"].ToString()) + creditBillPaidTotaled;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return emptyAmount;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    #endregion

                    // The grand total including VAT: billed posts with VAT plus the fees on billed
                    // reminders with VAT.
                    Double totalPostTotalWithVat = postTotalWithVat + postTotalCreditedWithVat;
                    // Slot 7 is what is left to pay. For example, 1250 of posts plus 60 of
                    // reminder fees gives 1310; credits of 200 net with 50 VAT and payments of 500
                    // leave 1310 − 500 − 200 − 50 = 560. The result goes below zero when payments
                    // and credits exceed the total.
                    amount[7] = totalPostTotalWithVat - creditBillPaidTotaled - postTotalCredited - postVatCredited;
                    // Slot 12 is the net of reminder fees plus posts less the credited net. Slot
                    // 13 is the grand total less credits before payments. Slots 14–16 are the
                    // credited net, the credited VAT and the two together. Slot 17 is the sum
                    // paid.
                    amount[12] = creditRemindFeeTotal + postTotal - postTotalCredited;
                    amount[13] = totalPostTotalWithVat - postTotalCredited - postVatCredited;
                    amount[14] = postTotalCredited;
                    amount[15] = postVatCredited;
                    amount[16] = postVatCredited + postTotalCredited;
                    amount[17] = creditBillPaidTotaled;

                    return amount;
                }

                catch (SqlException ex)
                {
                    // Reports the error and returns zeros, so the caller cannot tell a failed read
                    // from an empty bill.
                    SqlExceptionError(ex);
                    return emptyAmount;
                }
            }

            #endregion
        }

        #endregion

        #region Result Methods

        /// <summary>
        /// Clears the New flag on active search results. In automatic mode only opened results are
        /// cleared. In days mode only results created before now minus the configured day count are
        /// cleared. If neither mode is on, nothing runs.
        /// </summary>
        void SearchResultUnmarkNew()
        {
            #region Variable Declaration

            var databaseConnection = new System.Data.SqlClient.SqlConnection();
            string whereString, commandText;
            DateTime? searchDate = null;

            #endregion

            // If both flags are set, the automatic mode wins and the day count is ignored.
            if (boolUnmarkNewAuto == true) whereString = " AND Opened = 'True'";
            else if (boolUnmarkNewDays == true)
            {
                DateTime dateNow = DateTime.Now;

                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                searchDate = dateNow.AddDays(-intUnmarkNewDays);
                // whereString is always one of two fixed literals, so the text appended to the
                // UPDATE never comes from input.
                whereString = " AND DateCreated < @SearchDate";
            }
            else return;

            // The connection is only made after a mode has been chosen, so with both modes off no
            // database call happens.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            using (databaseConnection)
            {
                try
                {
                    // SQL Commands
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;

                    commandText = "";

                    commandText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + whereString;

                    sqlCommand.CommandText = string.Format(commandText, Name);
                    // The parameter is added only in days mode, because only that filter refers to
                    // @SearchDate.
                    if (searchDate.HasValue)
                        sqlCommand.Parameters.AddWithValue("@SearchDate", searchDate.Value);

                    databaseConnection.Open();
                    int result = sqlCommand.ExecuteNonQuery();
                }

                catch (SqlException ex)
                {
                    // The error is reported and not rethrown, so the caller is not told that the
                    // update failed.
                    SqlExceptionError(ex);
                }

                finally
                {
                    databaseConnection.Close();
                }
            }
        }

        /// <summary>
        /// Sets Inactive on active, finalised search results whose search order agreement is marked
        /// Inactive and whose DateCreated plus that agreement's InactiveDays lies before now. For
        /// example, a result created 10 days ago under InactiveDays 7 is marked, while under
        /// InactiveDays 30 it is left alone.
        /// </summary>
        void SearchResultMarkInactive()
        {
            #region Variable Declaration

            var databaseConnection = new System.Data.SqlClient.SqlConnection();
            string commandText;

            #endregion

            databaseConnection = ConnectToDatabase(databaseConnection2);

            using (databaseConnection)
            {
                try
                {
                    // SQL Commands
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;

                    commandText = "";
                    DateTime dateNow = DateTime.Now;

                    commandText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " + " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateNow";

                    sqlCommand.CommandText = string.Format(commandText, Name);
                    // The cutoff uses the application machine's clock rather than the database
                    // server's.
                    sqlCommand.Parameters.AddWithValue("@DateNow", dateNow);

                    databaseConnection.Open();
                    int result = sqlCommand.ExecuteNonQuery();
                }

                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                }

                finally
                {
                    databaseConnection.Close();
                }
            }
        }

        #endregion

        #region Transaction Methods

        /// <summary>
        /// Returns the sum of Amount over every CustomerTransaction row for this customer and
        /// currency, with no Active filter. It returns 0 when there are no rows and also after a
        /// SQL error.
        /// </summary>
        double GetCustomerTransactionBalance(string customerID, string currency)
        {
            #region Variable Declaration

            var databaseConnection = new System.Data.SqlClient.SqlConnection(); databaseConnection = ConnectToDatabase(databaseConnection2);
            string commandText;
            // SQL Read Commands
            SqlCommand sqlreader;
            SqlDataReader readerRow;
            double totaledAmount = 0;

            #endregion

            using (databaseConnection)
            {
                try
                {
                    // SQL Commands
                    sqlreader = new SqlCommand();
                    sqlreader.Connection = databaseConnection;
                    sqlreader.CommandType = System.Data.CommandType.Text;

                    commandText = "";
                    commandText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";

                    sqlreader.CommandText = string.Format(commandText, Name);
                    // A null argument is sent as DBNull. An equality test against NULL is never
                    // true in SQL, so no rows match and the result is 0.
                    sqlreader.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
                    sqlreader.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);

                    databaseConnection.Open();
                    readerRow = sqlreader.ExecuteReader();

                    if (readerRow.HasRows)
                    {
                        while (readerRow.Read())
                        {
                            totaledAmount = Convert.ToDouble(readerRow["Amount"].ToString()) + totaledAmount;
                        }
                    }
                    // The finally block still closes the connection after this value is taken.
                    return totaledAmount;
                }

                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }

                finally
                {
                    databaseConnection.Close();
                }
            }
        }

        #endregion

        #region Post Number Methods

        /// <summary>
        /// Post numbers are shared across agreement, service and fee posts. The next number is one
        /// more than the highest latest number among the three tables: for example 41, 57 and 50
        /// give "58".
        /// </summary>
        string GetNewPostNumber()
        {
            #region Variable Declaration

            // Each table's latest Number comes back from GetLatestValue and is converted with
            // Convert.ToInt64 before the three are compared.
            long agreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long servicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            long currentHighestPostNumber;

            currentHighestPostNumber = agreementPostNumber;

            // At this point currentHighestPostNumber still equals agreementPostNumber, so
            // comparing with either gives the same result.
            if (servicePostNumber > agreementPostNumber)
                currentHighestPostNumber = servicePostNumber;

            // Checks if the feepost number is higher
            if (feePostNumber > currentHighestPostNumber)
                currentHighestPostNumber = feePostNumber;

            // The new number is returned as a string, not as a long.
            long pp = currentHighestPostNumber + 1;

            return pp.ToString();

            #endregion
        }

        #endregion
    }
}
