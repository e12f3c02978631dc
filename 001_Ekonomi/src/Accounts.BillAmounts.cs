/*
 * Computes bill amounts and maintains search-result flags for the Accounts form. Each query opens
 * the connection returned by ConnectToDatabase and closes it again in a finally block.
 * GetBillAmountArray works through a bill in a fixed order: agreement, service and fee posts, then
 * reminder fees, credits and payments. It fills a 19-slot array and returns early once the slots
 * for the requested type are filled. Each SqlException goes to SqlExceptionError and is not
 * rethrown, and the reading methods then return zeros. The other methods run single UPDATE
 * statements, sum a customer's transactions, or derive the next post number shared by three post
 * tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace Ekonomi {
public partial class Accounts : Form
{
    ///<summary>XcumulatedBillAmount values in array, the type selects how far the calculation goes
    ///<para>1 vat, 2 subtotal, 3 total, 4 vat less credited vat, 5 subtotal less credit, 6 total less credit, 7 amount to collect, 8 number of posts,
    ///9 number of posts less credited posts, 10 subtotal with reminder fees, 11 total with reminder fees, 12 subtotal with reminder fees less credit,
    ///13 total with reminder fees less credit, 14 credited subtotal, 15 credited vat, 16 credited total, 17 paid amount, 18 reminder fees with vat</para></summary>
    private double[] GetBillAmountArray(string billID, Int16 type)
    {

        SqlCommand getBillCommand;
        SqlCommand getCreditBillCommand;
        SqlCommand getBillCommanda;
        SqlConnection databaseConnection;
        SqlDataReader getBillReader;
        SqlDataReader getCreditAgreementPostReader;
        SqlDataReader getCreditServicePostReader;
        SqlDataReader getCreditFeePostReader;
        SqlDataReader getCreditCreditBillPostReader;
        SqlDataReader getCreditPaymentReader;
        // Net sums (subtotal, subtotalCredit), VAT sums (vat, vatCredit) and gross sums (total,
        // paidCollegialFeesVat) are kept apart, because later slots combine them in different
        // ways.
        Double priceCalc, priceAgreement, subtotal, vat, total, subtotalCredit, vatCredit, noOfBills, totalIncludingCredit, paidCollegialFees, paidCollegialFeesVat;
        noOfBills = 0;
        paidCollegialFees = 0;
        paidCollegialFeesVat = 0;
        vat = 0;
        vatCredit = 0;
        priceCalc = 0;
        subtotal = 0;
        subtotalCredit = 0;
        total = 0;
        // Slots are indexed by the type numbers in the summary, so type 7 is read from index 7. A
        // slot is only filled once its tier of queries has run; in an early return, later slots
        // stay at 0.
        double[] XcumulatedBillAmount = new double[19];
        for (short i = 0; i < XcumulatedBillAmount.Length; i++)
        {
            XcumulatedBillAmount[i] = 0;
        }

        // Returned whenever a query raises SqlException, so the caller gets all zeros. A failing
        // bill therefore looks like an empty bill, apart from whatever SqlExceptionError shows.
        double[] dataArray = new double[19];
        for (short i = 0; i < dataArray.Length; i++)
        {
            dataArray[i] = 0;
        }

        databaseConnection = new SqlConnection();
        // This one connection object is opened and closed by every query below. Each query block
        // must close it in its finally block so that the next block can call Open again.
        databaseConnection = ConnectToDatabase(databaseConnection2);

        try
        {
            getBillCommand = new SqlCommand();
            getBillCommand.Connection = databaseConnection;
            getBillCommand.CommandType = CommandType.Text;

            string sqlCommandGetBill = "";

            sqlCommandGetBill = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,";
            sqlCommandGetBill = sqlCommandGetBill + "AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost ";
            sqlCommandGetBill = sqlCommandGetBill + "WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @billID";
            getBillCommand.CommandText = string.Format(sqlCommandGetBill, this.Name);
            // The bill ID is sent as a parameter, not pasted into the SQL text. Each query in this
            // method binds it in the same way.
            getBillCommand.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getBillReader = getBillCommand.ExecuteReader();

            // An empty result leaves the sums at zero and skips to the next query; no error is
            // raised.
            if (getBillReader.HasRows)
            {
                while (getBillReader.Read())
                {
                    DateTime billEndSingleBill;
                    Int16 intervalSingleDays = Convert.ToInt16(getBillReader["BillIntervallDays"].ToString());
                    // Agreement posts get their price from CalculateAgreementPrice, using price,
                    // amount, discount, interval and interval days. Service posts below apply
                    // their discount inline instead.
                    priceAgreement = CalculateAgreementPrice(Convert.ToDouble(getBillReader["Price"].ToString()), Convert.ToDouble(getBillReader["Amount"].ToString()), Convert.ToDouble(getBillReader["Discount"].ToString()), Convert.ToDouble(getBillReader["BillIntervall"].ToString()), Convert.ToDouble(getBillReader["BillIntervallDays"].ToString()));
                    subtotal = subtotal + priceAgreement;

                    // Gross and VAT are both derived from the net price and the post's own VAT
                    // percent. For example, VatPercent 25 and net 200 give total += (25 + 100) /
                    // 100 * 200 = 250 and vat += 25 * 200 / 100 = 50.
                    total = ((Convert.ToDouble(getBillReader["VatPercent"].ToString()) + 100) / 100 * priceAgreement) + total;
                    vat = ((Convert.ToDouble(getBillReader["VatPercent"].ToString())) * priceAgreement / 100) + vat;
                    // Each post row counts as one toward slot 8, whatever its amount.
                    noOfBills = noOfBills + 1;
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        //ServicePost
        try
        {
            getBillCommanda = new SqlCommand();
            getBillCommanda.Connection = databaseConnection;
            getBillCommanda.CommandType = CommandType.Text;

            string sqlCommandGetBilla = "";

            sqlCommandGetBilla = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent ";
            sqlCommandGetBilla = sqlCommandGetBilla + "FROM ServicePost ";
            sqlCommandGetBilla = sqlCommandGetBilla + "WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @billID";
            getBillCommanda.CommandText = string.Format(sqlCommandGetBilla, this.Name);
            getBillCommanda.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditServicePostReader = getBillCommanda.ExecuteReader();


            if (getCreditServicePostReader.HasRows)
            {
                while (getCreditServicePostReader.Read())
                {
                    // Quantity times unit price, then the percent discount. For example, price 40,
                    // amount 3 and discount 10 give 120 and then (100 - 10) / 100 * 120 = 108.
                    priceCalc = Convert.ToDouble(getCreditServicePostReader["Price"].ToString()) * Convert.ToDouble(getCreditServicePostReader["Amount"].ToString());
                    priceAgreement = (100 - Convert.ToDouble(getCreditServicePostReader["Discount"].ToString())) / 100 * priceCalc;
                    subtotal = subtotal + priceAgreement;
                    total = ((Convert.ToDouble(getCreditServicePostReader["VatPercent"].ToString()) + 100) / 100 * priceAgreement) + total;
                    vat = ((Convert.ToDouble(getCreditServicePostReader["VatPercent"].ToString())) * priceAgreement / 100) + vat;
                    noOfBills = noOfBills + 1;
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        //FeePost
        try
        {
            getBillCommanda = new SqlCommand();
            getBillCommanda.Connection = databaseConnection;
            getBillCommanda.CommandType = CommandType.Text;

            string sqlCommandGetBilla = "";

            sqlCommandGetBilla = "SELECT FeePost.Price,FeePost.VatPercent ";
            sqlCommandGetBilla = sqlCommandGetBilla + "FROM FeePost ";
            sqlCommandGetBilla = sqlCommandGetBilla + "WHERE FeePost.Active = 'True' AND FeePost.BillID = @billID";
            getBillCommanda.CommandText = string.Format(sqlCommandGetBilla, this.Name);
            getBillCommanda.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditFeePostReader = getBillCommanda.ExecuteReader();


            if (getCreditFeePostReader.HasRows)
            {
                while (getCreditFeePostReader.Read())
                {
                    // A fee post has no amount or discount column here, so its price is used as
                    // the net amount directly.
                    priceAgreement = Convert.ToDouble(getCreditFeePostReader["Price"].ToString());

                    subtotal = subtotal + priceAgreement;
                    total = ((Convert.ToDouble(getCreditFeePostReader["VatPercent"].ToString()) + 100) / 100 * priceAgreement) + total;
                    vat = ((Convert.ToDouble(getCreditFeePostReader["VatPercent"].ToString())) * priceAgreement / 100) + vat;
                    noOfBills = noOfBills + 1;

                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        // The first tier ends here. Agreement, service and fee posts linked directly to the bill
        // are summed, and no credits are deducted yet.
        XcumulatedBillAmount[1] = vat;
        XcumulatedBillAmount[2] = subtotal;
        XcumulatedBillAmount[3] = total;
        XcumulatedBillAmount[8] = noOfBills;

        // Types 1, 2, 3 and 8 need nothing beyond the first tier, so the later queries are
        // skipped. Any other type value falls through and runs further.
        switch (type)
        {
            case 1:
            case 2:
            case 3:
            case 8:
                return XcumulatedBillAmount;
        }


        //Fees per BillRemind
        try
        {
            getBillCommanda = new SqlCommand();
            getBillCommanda.Connection = databaseConnection;
            getBillCommanda.CommandType = CommandType.Text;

            string sqlCommandGetBilla = "";

            sqlCommandGetBilla = "SELECT FeePost.Price,FeePost.VatPercent ";
            sqlCommandGetBilla = sqlCommandGetBilla + "FROM FeePost, BillRemind ";
            // Reminder fees reach the bill through BillRemind.BillID. Only fees on reminders that
            // are active, billed and not terminated count.
            sqlCommandGetBilla = sqlCommandGetBilla + "WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @billID";
            getBillCommanda.CommandText = string.Format(sqlCommandGetBilla, this.Name);
            getBillCommanda.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditFeePostReader = getBillCommanda.ExecuteReader();


            if (getCreditFeePostReader.HasRows)
            {
                while (getCreditFeePostReader.Read())
                {
                    priceAgreement = Convert.ToDouble(getCreditFeePostReader["Price"].ToString());
                    // Reminder fees are summed net and gross in separate variables and are not
                    // counted in noOfBills. They therefore change slots 10 to 13, 18 and 7, but
                    // not 1 to 3 or 8.
                    paidCollegialFees = paidCollegialFees + priceAgreement;
                    paidCollegialFeesVat = ((Convert.ToDouble(getCreditFeePostReader["VatPercent"].ToString()) + 100) / 100 * priceAgreement) + paidCollegialFeesVat;

                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        // Slot 10 adds the net reminder fees to the net subtotal, and slot 11 adds the gross
        // reminder fees to the gross total.
        XcumulatedBillAmount[10] = paidCollegialFees + subtotal;
        XcumulatedBillAmount[11] = paidCollegialFeesVat + total;
        XcumulatedBillAmount[18] = paidCollegialFeesVat;
        // Types 10, 11 and 18 are answered here, before any credit query runs.
        switch (type)
        {
            case 10:
            case 11:
            case 18:
                return XcumulatedBillAmount;
        }

        //Calculate CreditAgreementPost
        try
        {

            getCreditBillCommand = new SqlCommand();
            getCreditBillCommand.Connection = databaseConnection;
            getCreditBillCommand.CommandType = CommandType.Text;

            string sqlCommandGetCreditBill = "";

            sqlCommandGetCreditBill = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent ";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "FROM CreditAgreementPost, AgreementPost, CreditBill ";
            // Credited agreement posts are recomputed from the original AgreementPost row, so each
            // credit removes the post's full price. Each matching CreditAgreementPost row adds the
            // price again. A post linked from two active, non-terminated credit bills is therefore
            // deducted twice.
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @billID";
            getCreditBillCommand.CommandText = string.Format(sqlCommandGetCreditBill, this.Name);
            getCreditBillCommand.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditAgreementPostReader = getCreditBillCommand.ExecuteReader();


            if (getCreditAgreementPostReader.HasRows)
            {
                while (getCreditAgreementPostReader.Read())
                {
                    DateTime billEndSingleBill;
                    Int16 intervalSingleDays = Convert.ToInt16(getCreditAgreementPostReader["BillIntervallDays"].ToString());
                    priceAgreement = CalculateAgreementPrice(Convert.ToDouble(getCreditAgreementPostReader["Price"].ToString()), Convert.ToDouble(getCreditAgreementPostReader["Amount"].ToString()), Convert.ToDouble(getCreditAgreementPostReader["Discount"].ToString()), Convert.ToDouble(getCreditAgreementPostReader["BillIntervall"].ToString()), Convert.ToDouble(getCreditAgreementPostReader["BillIntervallDays"].ToString()));
                    priceCalc = priceAgreement;
                    subtotalCredit = subtotalCredit + priceAgreement;
                    vatCredit = ((Convert.ToDouble(getCreditAgreementPostReader["VatPercent"].ToString())) * priceAgreement / 100) + vatCredit;
                    // Every credited post row lowers the post count that slot 9 reports.
                    noOfBills = noOfBills - 1;
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        /////////////////////////////////////////////////////////////////
        //ServicePost
        //Calculate CreditServicePost
        try
        {

            getCreditBillCommand = new SqlCommand();
            getCreditBillCommand.Connection = databaseConnection;
            getCreditBillCommand.CommandType = CommandType.Text;

            string sqlCommandGetCreditBill = "";

            sqlCommandGetCreditBill = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent ";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "FROM CreditServicePost, ServicePost, CreditBill ";
            // This is the service-post counterpart of the agreement credit query above. The
            // discount arithmetic is the same as for billed service posts, so a credited line
            // cancels exactly what it added.
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @billID";
            getCreditBillCommand.CommandText = string.Format(sqlCommandGetCreditBill, this.Name);
            getCreditBillCommand.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditServicePostReader = getCreditBillCommand.ExecuteReader();


            if (getCreditServicePostReader.HasRows)
            {
                while (getCreditServicePostReader.Read())
                {
                    priceCalc = Convert.ToDouble(getCreditServicePostReader["Price"].ToString()) * Convert.ToDouble(getCreditServicePostReader["Amount"].ToString());
                    priceAgreement = (100 - Convert.ToDouble(getCreditServicePostReader["Discount"].ToString())) / 100 * priceCalc;
                    priceCalc = priceAgreement;
                    subtotalCredit = subtotalCredit + priceAgreement;
                    vatCredit = ((Convert.ToDouble(getCreditServicePostReader["VatPercent"].ToString())) * priceAgreement / 100) + vatCredit;
                    noOfBills = noOfBills - 1;
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        ///////////////////////////////////////////
        //FeePost
        //Calculate Credit Post
        try
        {

            getCreditBillCommand = new SqlCommand();
            getCreditBillCommand.Connection = databaseConnection;
            getCreditBillCommand.CommandType = CommandType.Text;

            string sqlCommandGetCreditBill = "";

            sqlCommandGetCreditBill = "SELECT FeePost.Price,FeePost.VatPercent ";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "FROM CreditFeePost, FeePost, CreditBill ";
            // Credited fee posts are matched by FeePost.BillID, so they cancel fees from the first
            // tier. Credited reminder fees are read separately further down.
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @billID";
            getCreditBillCommand.CommandText = string.Format(sqlCommandGetCreditBill, this.Name);
            getCreditBillCommand.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditFeePostReader = getCreditBillCommand.ExecuteReader();


            if (getCreditFeePostReader.HasRows)
            {
                while (getCreditFeePostReader.Read())
                {
                    priceAgreement = Convert.ToDouble(getCreditFeePostReader["Price"].ToString());
                    priceCalc = priceAgreement;
                    subtotalCredit = subtotalCredit + priceAgreement;
                    vatCredit = ((Convert.ToDouble(getCreditFeePostReader["VatPercent"].ToString())) * priceAgreement / 100) + vatCredit;
                    noOfBills = noOfBills - 1;
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        ///////////////////////////////////////////////////////////
        //CreditBillPost
        try
        {

            getCreditBillCommand = new SqlCommand();
            getCreditBillCommand.Connection = databaseConnection;
            getCreditBillCommand.CommandType = CommandType.Text;

            string sqlCommandGetCreditBill = "";

            // Credit bill posts are lines that carry their own price and VAT, rather than pointing
            // at an existing post.
            sqlCommandGetCreditBill = "SELECT CreditBillPost.Price,CreditBillPost.Vat ";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "FROM CreditBillPost, CreditBill ";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @billID";
            getCreditBillCommand.CommandText = string.Format(sqlCommandGetCreditBill, this.Name);
            getCreditBillCommand.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditCreditBillPostReader = getCreditBillCommand.ExecuteReader();


            if (getCreditCreditBillPostReader.HasRows)
            {
                while (getCreditCreditBillPostReader.Read())
                {
                    // These rows add to the credit sums but do not change noOfBills.
                    priceCalc = Convert.ToDouble(getCreditCreditBillPostReader["Price"].ToString());

                    subtotalCredit = subtotalCredit + priceCalc;
                    // Here the Vat column is added as an amount, unlike the other credit queries,
                    // which compute VAT from a percent. For example, Price 80 and Vat 20 add 80 to
                    // subtotalCredit and 20 to vatCredit.
                    vatCredit = ((Convert.ToDouble(getCreditCreditBillPostReader["Vat"].ToString())) + vatCredit);
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }

        // At this point the credits cover posts and credit bill lines only. Credited reminder fees
        // are added after this tier.
        XcumulatedBillAmount[4] = vat - vatCredit;
        XcumulatedBillAmount[5] = subtotal - subtotalCredit;
        // The gross credit is the credit subtotal plus the credit VAT, so it is subtracted as two
        // parts. For example, total 250 with subtotalCredit 40 and vatCredit 10 gives 200.
        XcumulatedBillAmount[6] = total - subtotalCredit - vatCredit;
        XcumulatedBillAmount[9] = noOfBills;
        // Types 4, 5, 6 and 9 return here. Every other type, including 7 and 12 to 17, runs to the
        // end.
        switch (type)
        {
            case 4:
            case 5:
            case 6:
            case 9:
                return XcumulatedBillAmount;
        }
        ///////////////////////////////Calculate balance////
        //Credited fees on the bill's reminders
        try
        {

            // These credits are added to the same subtotalCredit and vatCredit as above. Slots 4
            // to 6 are already set, so the credits only reach slots 7 and 12 to 16.
            getCreditBillCommand = new SqlCommand();
            getCreditBillCommand.Connection = databaseConnection;
            getCreditBillCommand.CommandType = CommandType.Text;

            string sqlCommandGetCreditBill = "";

            sqlCommandGetCreditBill = "SELECT FeePost.Price,FeePost.VatPercent ";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill ";
            // The bill is reached through the fee's reminder, not through FeePost.BillID. Like
            // the reminder fee query above, only active, billed reminders that are not
            // terminated count.
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID";
            sqlCommandGetCreditBill = sqlCommandGetCreditBill + " AND Bill.BillID = @billID";
            getCreditBillCommand.CommandText = string.Format(sqlCommandGetCreditBill, this.Name);
            getCreditBillCommand.Parameters.AddWithValue("@billID", billID);


            databaseConnection.Open();

            getCreditFeePostReader = getCreditBillCommand.ExecuteReader();


            if (getCreditFeePostReader.HasRows)
            {
                while (getCreditFeePostReader.Read())
                {
                    priceAgreement = Convert.ToDouble(getCreditFeePostReader["Price"].ToString());
                    priceCalc = priceAgreement;
                    subtotalCredit = subtotalCredit + priceAgreement;
                    vatCredit = ((Convert.ToDouble(getCreditFeePostReader["VatPercent"].ToString())) * priceAgreement / 100) + vatCredit;
                    noOfBills = noOfBills - 1;
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }
        //////////////////////////Get payments

        try
        {

            getBillCommand = new SqlCommand();
            getBillCommand.Connection = databaseConnection;
            getBillCommand.CommandType = CommandType.Text;

            string sqlCommandGetBill = "";

            // Each active payment for the bill is summed straight into slot 17; payments are not
            // split into net and VAT.
            sqlCommandGetBill = "SELECT Amount FROM Payment ";
            sqlCommandGetBill = sqlCommandGetBill + " WHERE Active = 'True' AND BillID = @billID";
            getBillCommand.CommandText = string.Format(sqlCommandGetBill, this.Name);
            getBillCommand.Parameters.AddWithValue("@billID", billID);

            databaseConnection.Open();

            getCreditPaymentReader = getBillCommand.ExecuteReader();


            if (getCreditPaymentReader.HasRows)
            {
                while (getCreditPaymentReader.Read())
                {

                    XcumulatedBillAmount[17] = Convert.ToDouble(getCreditPaymentReader["Amount"].ToString()) + XcumulatedBillAmount[17];
                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            return dataArray;

        }
        finally
        {
            databaseConnection.Close();
        }


        // The gross reminder fees are added to the gross post total before any credits or payments
        // are taken off.
        totalIncludingCredit = paidCollegialFeesVat + total;

        // Amount to collect is the gross total with fees, minus payments and gross credits. For
        // example, total 250 plus reminder fees 75 gives 325; less payments 100, credit 40 and
        // credit VAT 10, this leaves 175. A negative result means more was paid or credited than
        // billed.
        XcumulatedBillAmount[7] = totalIncludingCredit - XcumulatedBillAmount[17] - subtotalCredit - vatCredit;
        // Slot 12 takes the net credits off the net sum of posts and reminder fees. Slot 13 does
        // the same with gross figures.
        XcumulatedBillAmount[12] = paidCollegialFees + subtotal - subtotalCredit;
        XcumulatedBillAmount[13] = totalIncludingCredit - subtotalCredit - vatCredit;
        XcumulatedBillAmount[14] = subtotalCredit;
        XcumulatedBillAmount[15] = vatCredit;
        XcumulatedBillAmount[16] = vatCredit + subtotalCredit;
        return XcumulatedBillAmount;
    }

    private void SearchResultUnmarkNew()
    {
        SqlCommand unmarkNewCommand;
        SqlConnection databaseConnection;
        string sqlCommandSearchAgreements, setDaysString;
        DateTime affixDays = DateTime.Now;

        int SqlResponse;

        // The Opened-flag mode takes precedence over the age mode. If neither flag is set, the
        // method returns without contacting the database.
        if (boolUnmarkNewAuto == true)
        {
            setDaysString = " AND Opened = 'True'";
        }
        else if (boolUnmarkNewDays == true)
        {
            // For example, intUnmarkNewDays 7 clears New on active rows created more than seven
            // days before now.
            affixDays = DateTime.Now.AddDays(-intUnmarkNewDays);
            setDaysString = " AND DateCreated < @affixDays";
        }
        else
        {
            return;
        }



        databaseConnection = new SqlConnection();
        databaseConnection = ConnectToDatabase(databaseConnection2);

        try
        {
            unmarkNewCommand = new SqlCommand();
            unmarkNewCommand.Connection = databaseConnection;
            unmarkNewCommand.CommandType = CommandType.Text;


            sqlCommandSearchAgreements = "";

            sqlCommandSearchAgreements = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + setDaysString;
            unmarkNewCommand.CommandText = string.Format(sqlCommandSearchAgreements, this.Name);
            // The parameter is added in both modes. In the Opened mode the SQL text does not refer
            // to it.
            unmarkNewCommand.Parameters.Add("@affixDays", SqlDbType.DateTime).Value = affixDays;

            databaseConnection.Open();

            // The count of updated rows is captured but not examined. Zero matching rows is not
            // treated as an error.
            SqlResponse = unmarkNewCommand.ExecuteNonQuery();

        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
        }
        finally
        {
            databaseConnection.Close();
        }
    }

    private void SearchResultMarkInactive()
    {
        SqlCommand searchResultUpdateInactiveCommand;
        SqlConnection databaseConnection;

        int SqlResponse;

        databaseConnection = new SqlConnection();
        databaseConnection = ConnectToDatabase(databaseConnection2);

        try
        {
            searchResultUpdateInactiveCommand = new SqlCommand();
            searchResultUpdateInactiveCommand.Connection = databaseConnection;
            searchResultUpdateInactiveCommand.CommandType = CommandType.Text;

            string sqlCommand = "";
            DateTime dtm = DateTime.Now;

            // A finalised result is flagged inactive only when its search order agreement has
            // Inactive set and the result's creation date plus InactiveDays is earlier than now.
            // For example, InactiveDays 30 and a result created 40 days ago qualify.
            sqlCommand = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @dtm";
            searchResultUpdateInactiveCommand.CommandText = string.Format(sqlCommand, this.Name);
            // Now is taken on the client and sent as a parameter, so the cutoff follows the client
            // clock rather than the server's.
            searchResultUpdateInactiveCommand.Parameters.Add("@dtm", SqlDbType.DateTime).Value = dtm;

            databaseConnection.Open();

            SqlResponse = searchResultUpdateInactiveCommand.ExecuteNonQuery();
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
        }
        finally
        {
            databaseConnection.Close();
        }
    }

    private double GetCustomerTransactionBalance(string customerID, string currency)
    {
        SqlCommand getAmountCommand;
        SqlConnection databaseConnection;
        SqlDataReader getAmountReader;

        // This is the running sum of the Amount column across all of the customer's transactions
        // in one currency. With no matching rows it stays 0.
        double total = 0;

        databaseConnection = new SqlConnection();
        databaseConnection = ConnectToDatabase(databaseConnection2);

        try
        {
            getAmountCommand = new SqlCommand();
            getAmountCommand.Connection = databaseConnection;
            getAmountCommand.CommandType = CommandType.Text;

            string sqlCommandGetAmount = "";

            sqlCommandGetAmount = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @customerID AND Currency = @currency";
            getAmountCommand.CommandText = string.Format(sqlCommandGetAmount, this.Name);
            // A null argument is sent as an empty string rather than as a parameter with no value.
            getAmountCommand.Parameters.AddWithValue("@customerID", (object)customerID ?? string.Empty);
            getAmountCommand.Parameters.AddWithValue("@currency", (object)currency ?? string.Empty);

            databaseConnection.Open();

            getAmountReader = getAmountCommand.ExecuteReader();


            if (getAmountReader.HasRows)
            {
                while (getAmountReader.Read())
                {

                    total = Convert.ToDouble(getAmountReader["Amount"].ToString()) + total;

                }
            }
            else
            {
            }
        }
        catch (SqlException SqlExceptionErr)
        {
            SqlExceptionError(SqlExceptionErr);
            // A query failure also yields 0, which cannot be told apart from a customer with no
            // transactions except through SqlExceptionError.
            return 0;

        }
        finally
        {
            databaseConnection.Close();
        }
        return total;
    }

    private string GetNewPostNumber()
    {
        // The three post tables share one numbering sequence. The latest Number of each table is
        // read separately through GetLatestValue.
        Int64 PostNumber1 = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
        Int64 PostNumber2 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
        Int64 PostNumber3 = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
        // Takes the largest of the three and adds one. For example, latest numbers 105, 230 and 97
        // give 230, and the method returns "231".
        Int64 NumberPost = PostNumber1;
        if (PostNumber2 > PostNumber1)
            NumberPost = PostNumber2;
        if (PostNumber3 > NumberPost)
            NumberPost = PostNumber3;
        return (NumberPost + 1).ToString();
    }
}
}
