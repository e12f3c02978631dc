/*
 * Turns a list of statistic rows into a table with one value per row and per period, shown in a
 * statistics view. CollectData first splits the chosen date range into periods that follow each
 * other, stored in the shared dataCollection array, each with one Value slot per list row. For
 * each list row it then runs one to three database queries, chosen by the row's transaction type
 * and data type, and adds each returned record into the period whose Start and End enclose its
 * date. It then takes the first hidden StatisticsTableView, rebuilds its grid with four fixed
 * columns and one column per period, copies the values in as prices and draws the charts.
 * ProcessStart and ProcessStop wrap the database work, and every query shares one connection,
 * which is opened and closed for each query.
 */
namespace Ekonomi
{
    using System;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Management;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class StatisticsData : Form
    {
        /// <summary>
        /// Builds one column per period between the two calendar dates, fills each row's values
        /// from the database, then shows the result in the first hidden table view. An empty period
        /// choice leaves everything untouched.
        /// </summary>
        private void CollectData()
        {
            // trueValue is never reassigned, so comparing Checked or spansYears with it is the
            // same as testing the bool itself, and assigning it to Visible shows the view.
            // Changing its value would flip every one of those tests at once.
            bool trueValue = true;
            // Only an exactly empty text skips the work. A text that matches none of strPeriod[0]
            // to strPeriod[3] still runs the loop below, but then no branch assigns End, so every
            // period keeps whatever End the DataCollection constructor gives it.
            if (this.comboBoxPeriod.Text != "")
            {
                // The array starts with room for 1000 periods and grows when full. Slots after the
                // last built period stay null, and every later loop stops at the first null slot.
                this.dataCollection = new DataCollection[0x3e8];
                // Only the first day of the From selection is used, and the same holds for
                // monthCalendarTo further down. start is moved forward at the end of every pass,
                // so each new period begins where the previous one left off.
                DateTime start = this.monthCalendarFrom.SelectionRange.Start;

                // Each period starts the day after the previous one ends. The loop stops at the
                // first period that reaches the end date, so the last period is always cut short
                // to that date.
                int periodIndex = 0;
                // The condition never ends the loop on its own, because the array is doubled
                // whenever periodIndex reaches its length. The only exit is the break after
                // clipping. Take From on the 1st, To on the 10th and a length of 3 days: the
                // periods are 1st–3rd, 4th–6th, 7th–9th, then 10th–12th. That last one reaches the
                // end date, is clipped to 10th–10th, and the loop stops with four periods built.
                while (periodIndex < this.dataCollection.Length)
                {
                    // Every slot gets a fresh DataCollection, so no Start, End or Value from an
                    // earlier call to CollectData is reused in the new array.
                    this.dataCollection[periodIndex] = new DataCollection();
                    // Each period gets one value per list row, so Value[row] lines up with the
                    // list row of the same index.
                    this.dataCollection[periodIndex].NewValueArray(this.listViewCollection.Items.Count);
                    this.dataCollection[periodIndex].Active = true;
                    // Start is always the day after the previous End, so the periods leave no gaps
                    // and never overlap. Any date in range falls in exactly one of them, and the
                    // lookup loops below rely on this when they stop at the first match.
                    this.dataCollection[periodIndex].Start = start;
                    // The four choices set days, weeks, months or years, each with the chosen
                    // length. End is inclusive, so one day is taken off the next start. With 2
                    // weeks from a Monday, End falls on the Sunday 13 days later.
                    if (this.comboBoxPeriod.Text == this.strPeriod[0])
                        this.dataCollection[periodIndex].End = start.AddDays((double)Convert.ToInt32(this.numericUpDownPeriod.Value)).AddDays(-1.0);
                    // These are four separate if statements rather than an else chain, so if two
                    // strPeriod entries held the same text, the later branch would set End last.
                    // For weeks the length becomes days: a length of 3 gives 21 days, so End lands
                    // 20 days after start.
                    if (this.comboBoxPeriod.Text == this.strPeriod[1])
                    {
                        // Convert.ToInt32 rounds the decimal Value to the nearest whole number and
                        // sends a half to the even neighbour, so 2.5 is used as 2 and 3.5 as 4.
                        // The same rounding applies in the day, month and year branches.
                        DateTime datee = start.AddDays((double)(Convert.ToInt32(this.numericUpDownPeriod.Value) * 7));
                        this.dataCollection[periodIndex].End = datee.AddDays(-1.0);
                    }
                    // AddMonths keeps the day of month but clamps it to the target month's length.
                    // From the 31st of January with a length of 1, AddMonths gives the 28th of
                    // February in a common year. End becomes the 27th and the next period starts
                    // on the 28th, so later periods run from the 28th instead of the 31st.
                    if (this.comboBoxPeriod.Text == this.strPeriod[2])
                        this.dataCollection[periodIndex].End = start.AddMonths(Convert.ToInt32(this.numericUpDownPeriod.Value)).AddDays(-1.0);
                    // AddYears clamps the same way. From 29 February of a leap year with a length
                    // of 1, AddYears gives 28 February of the next year, End becomes 27 February,
                    // and the next period begins on 28 February.
                    if (this.comboBoxPeriod.Text == this.strPeriod[3])
                        this.dataCollection[periodIndex].End = start.AddYears(Convert.ToInt32(this.numericUpDownPeriod.Value)).AddDays(-1.0);
                    // In strict mode only the first period is stretched to whole calendar units.
                    // Later periods start the day after it and so fall on unit boundaries. Days
                    // and weeks are not changed.
                    if ((this.checkBoxStrictPeriod.Checked == trueValue) && (periodIndex == 0))
                    {
                        // The first unit is the partial one the start date falls in, so the
                        // remaining whole units are one fewer than the chosen length.
                        short extraPeriods = (short)(Convert.ToInt16(this.numericUpDownPeriod.Value) - 1);
                        // For days or weeks neither branch matches, and the End computed above is
                        // kept. When a branch matches, the value it sets replaces the End already
                        // worked out for period 0, and the next start is taken from this new End.
                        if (this.comboBoxPeriod.Text == this.strPeriod[2])
                        {
                            // Runs from the month's first day, adds whole months and steps back
                            // one day. Starting 15 March with a length of 2 gives an end of 30
                            // April, so the end always falls on a month end.
                            DateTime firstDayOfMonth = new DateTime(this.dataCollection[0].Start.Year, this.dataCollection[0].Start.Month, 1);
                            this.dataCollection[0].End = firstDayOfMonth.AddMonths(extraPeriods + 1).AddDays(-1.0);
                        }
                        else if (this.comboBoxPeriod.Text == this.strPeriod[3])
                        {
                            // Starting in any month of a year with a length of 1 gives an end of
                            // 31 December of that same year.
                            DateTime lastDayOfYear = new DateTime(this.dataCollection[0].Start.Year, 12, DateTime.DaysInMonth(this.dataCollection[0].Start.Year, 12));
                            // Adding whole years to a 31 December keeps 31 December, so no
                            // clamping happens. A start in any month with a length of 3 gives 31
                            // December two years later, because extraPeriods is 2.
                            this.dataCollection[0].End = lastDayOfYear.AddYears(extraPeriods);
                        }
                    }
                    // This must be set before End is clipped below, but the loop breaks right
                    // after clipping anyway.
                    start = this.dataCollection[periodIndex].End.AddDays(1.0);
                    // Compares against the end date, so the last period never runs past it. If the
                    // start is after the end date, the first period is clipped to end before it
                    // starts.
                    if (this.dataCollection[periodIndex].End >= this.monthCalendarTo.SelectionRange.Start)
                    {
                        // After this assignment the last period may be shorter than the chosen
                        // length. For a monthly split from the 1st to the 20th of one month, End
                        // becomes the 20th and that single period covers only 20 days, and its
                        // header shows the clipped range.
                        this.dataCollection[periodIndex].End = this.monthCalendarTo.SelectionRange.Start;
                        // Breaking here leaves slot periodIndex as the last filled slot. Slot
                        // periodIndex + 1, whenever it exists, is null, and that null is the stop
                        // marker the lookup, bounds and header loops all depend on.
                        break;
                    }
                    periodIndex++;
                    // The check follows the increment, so the array is grown before the next pass
                    // writes to slot periodIndex. With the starting size of 1000, the 1001st
                    // period creates a new array of 2000 slots, and slots 1000 to 1999 start as
                    // null.
                    if (periodIndex == this.dataCollection.Length)
                    {
                        DataCollection[] largerCollection = new DataCollection[this.dataCollection.Length * 2];
                        // Array.Copy moves the existing DataCollection references, so the periods
                        // already built keep their Start, End and Value arrays in the new array.
                        Array.Copy(this.dataCollection, largerCollection, this.dataCollection.Length);
                        this.dataCollection = largerCollection;
                    }
                }
                // One connection serves every query. Each block opens it and closes it in its
                // finally, so only one reader is ever live.
                SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
                // ProcessStart is paired with ProcessStop. ProcessStop is called before the early
                // return when no hidden view is free, and again before the chart is drawn.
                this.ProcessStart();
                // Row numbers index both the list items and each period's Value array, so they
                // must stay in step.
                int row = 0;
                // Each pass handles one list row. Its type text is tested against transaction[0]
                // or [1], then transaction[3], then transaction[2]. A row whose type matches none
                // of these runs no query and keeps, in every period, the values NewValueArray gave
                // it.
                while (row < this.listViewCollection.Items.Count)
                {
                    // The filters restart empty for each row. A Yes/No column left at any other
                    // text adds no condition, so "any" matches both values.
                    string accountedFilter = "";
                    string collectFilter = "";
                    string lastBillFilter = "";
                    string paidFilter = "";
                    string billedFilter = "";
                    string terminatedFilter = "";
                    // billReferenceFilter and verifiedFilter get a value only in the payment block
                    // further down. All filters are declared inside the loop body, so nothing set
                    // for one row carries over to the next.
                    string billReferenceFilter = "";
                    string verifiedFilter = "";
                    string currencyFilter = "";
                    // Invoices and credit notes share one path. They differ only in the table
                    // names used in the filters and joins.
                    if ((this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[0]) || (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[1]))
                    {
                        // Every filter text starts with " AND " and names its table, so any of
                        // them can be added after the fixed WHERE clause in any order.
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[0])
                        {
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_Yes)
                            {
                                accountedFilter = " AND Bill.Accounted = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_No)
                            {
                                accountedFilter = " AND Bill.Accounted = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnCollect].Text == this.strStandard_Yes)
                            {
                                collectFilter = " AND Bill.Collect = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnCollect].Text == this.strStandard_No)
                            {
                                collectFilter = " AND Bill.Collect = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnLastBill].Text == this.strStandard_Yes)
                            {
                                lastBillFilter = " AND Bill.LastBill = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnLastBill].Text == this.strStandard_No)
                            {
                                lastBillFilter = " AND Bill.LastBill = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnPaid].Text == this.strStandard_Yes)
                            {
                                paidFilter = " AND Bill.Paid = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnPaid].Text == this.strStandard_No)
                            {
                                paidFilter = " AND Bill.Paid = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnBilled].Text == this.strStandard_Yes)
                            {
                                billedFilter = " AND Bill.Billed = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnBilled].Text == this.strStandard_No)
                            {
                                billedFilter = " AND Bill.Billed = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnTerminated].Text == this.strStandard_Yes)
                            {
                                terminatedFilter = " AND Bill.Terminated = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnTerminated].Text == this.strStandard_No)
                            {
                                terminatedFilter = " AND Bill.Terminated = 'False'";
                            }
                            // The currency parameter is always added to the command, but it is
                            // only referenced when the row names a currency.
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text != "")
                            {
                                // currencyFilter names only the parameter. The row's currency text
                                // reaches the server through the @Currency value added to each
                                // command, not through the query text.
                                currencyFilter = " AND Bill.Currency = @Currency";
                            }
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[1])
                        {
                            // Credit notes have no Collect, LastBill or Paid columns, so those
                            // filters stay empty for them.
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_Yes)
                            {
                                accountedFilter = " AND CreditBill.Accounted = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_No)
                            {
                                accountedFilter = " AND CreditBill.Accounted = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnBilled].Text == this.strStandard_Yes)
                            {
                                billedFilter = " AND CreditBill.Billed = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnBilled].Text == this.strStandard_No)
                            {
                                billedFilter = " AND CreditBill.Billed = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnTerminated].Text == this.strStandard_Yes)
                            {
                                terminatedFilter = " AND CreditBill.Terminated = 'True'";
                            }
                            else if (this.listViewCollection.Items[row].SubItems[this.intColumnTerminated].Text == this.strStandard_No)
                            {
                                terminatedFilter = " AND CreditBill.Terminated = 'False'";
                            }
                            if (this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text != "")
                            {
                                currencyFilter = " AND CreditBill.Currency = @Currency";
                            }
                        }
                        // When the data type is not dataType[1], the line items are read:
                        // agreement posts, then service posts, then fees, each added into the same
                        // Value cell. dataType[1] counts whole documents instead.
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[1])
                        {
                            // A SqlException in any block ends CollectData right there. The return
                            // in the catch runs after the finally has closed the connection, so
                            // the following blocks, the later rows and the view setup are all
                            // skipped.
                            try
                            {
                                // A new SqlCommand is built for every query and bound to the
                                // shared connection. Between blocks only its text differs; each
                                // command carries the same single @Currency parameter.
                                SqlCommand agreementCommand = new SqlCommand();
                                agreementCommand.Connection = connection;
                                agreementCommand.CommandType = System.Data.CommandType.Text;
                                // AddWithValue sends the currency as a parameter. The dates are
                                // written into the text, so they depend on ConvertToSqlDate
                                // producing a format the server accepts.
                                agreementCommand.Parameters.AddWithValue("@Currency", this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text);
                                string agreementQuery = "";
                                if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[0])
                                {
                                    // The query limits BillDate to the whole From-to-To range, not
                                    // to one period. Each returned record is placed into its
                                    // period afterwards, on the client. Both bounds are inclusive,
                                    // like the inclusive Start and End of the periods, and the
                                    // tables are joined through conditions in the WHERE clause.
                                    string[] queryParts = new string[] { "SELECT Bill.BillDate,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent,TemplateAgreement.Number FROM AgreementPost, Bill, TemplateAgreement WHERE AgreementPost.Active = 'True' AND TemplateAgreement.TemplateAgreementID = AgreementPost.TemplateAgreementID AND AgreementPost.BillID = Bill.BillID AND Bill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND Bill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND Bill.Active = 'True'", accountedFilter, collectFilter, lastBillFilter, paidFilter, billedFilter, terminatedFilter, currencyFilter };
                                    agreementQuery = string.Concat(queryParts);
                                }
                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[1])
                                {
                                    // For credit notes the agreement posts are reached through
                                    // CreditAgreementPost, which links an AgreementPost to a
                                    // CreditBill. The date range and the Active, Accounted, Billed
                                    // and Terminated filters then apply to the CreditBill.
                                    string[] queryParts = new string[] { "SELECT CreditBill.BillDate,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent,TemplateAgreement.Number FROM AgreementPost, CreditAgreementPost, TemplateAgreement, CreditBill WHERE AgreementPost.Active = 'True' AND TemplateAgreement.TemplateAgreementID = AgreementPost.TemplateAgreementID AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND CreditBill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND CreditBill.Active = 'True'", accountedFilter, billedFilter, terminatedFilter, currencyFilter };
                                    agreementQuery = string.Concat(queryParts);
                                }
                                // string.Format runs on the finished query, so any brace in the
                                // concatenated text would make it throw a FormatException.
                                agreementCommand.CommandText = string.Format(agreementQuery, this.Name);
                                // Open is called only once the command is fully built. Every
                                // earlier block closes the connection in its finally, so each Open
                                // here follows a Close.
                                connection.Open();
                                // The reader is not closed explicitly. Closing the connection in
                                // the finally ends it, and this has to happen before the next
                                // block opens the connection again.
                                SqlDataReader agreementReader = agreementCommand.ExecuteReader();
                                // HasRows only guards the loop. When it is false, Read would
                                // return false at once anyway, so an empty result adds nothing to
                                // any period.
                                if (agreementReader.HasRows)
                                {
                                    while (agreementReader.Read())
                                    {
                                        // An empty number filter matches every template. Otherwise
                                        // the template number must contain one of the given
                                        // substrings.
                                        if ((this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text == "") || this.CheckStringForSubstrings(agreementReader["Number"].ToString(), this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text))
                                        {
                                            string billDateText = agreementReader["BillDate"].ToString().ToString();
                                            // BillDate goes to text and back: ToString and
                                            // Convert.ToDateTime both use the current culture, so
                                            // the date comes back unchanged before it is compared
                                            // with the period bounds.
                                            DateTime billDate = Convert.ToDateTime(billDateText);
                                            // The search starts again at slot 0 for every record,
                                            // so the work grows with the number of records times
                                            // the number of periods.
                                            short collectionIndex = 0;
                                            // Finds the period that holds the date, stopping at
                                            // the first null slot. The query is limited to the
                                            // same overall date range, so a match is expected. If
                                            // no period matches, the null or out-of-range slot
                                            // makes the next access throw.
                                            while ((collectionIndex < this.dataCollection.Length) && (this.dataCollection[collectionIndex] != null) && !((billDate >= this.dataCollection[collectionIndex].Start) && (billDate <= this.dataCollection[collectionIndex].End)))
                                            {
                                                collectionIndex = (short)(collectionIndex + 1);
                                            }
                                            // total is assigned only in the VAT branches. It holds
                                            // the new cell total before that total is written
                                            // back.
                                            double total;
                                            // dataType[2] counts line items, and dataType[4], 5
                                            // and 6 sum net price, price with VAT and VAT alone.
                                            // Any other type adds nothing here.
                                            if (((this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[4]) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[5])) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[6]))
                                            {
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[2])
                                                {
                                                    // values refers to the period's own Value array, not
                                                    // a copy, so adding to values[row] changes
                                                    // dataCollection[collectionIndex] directly. Every
                                                    // write below uses the same pattern.
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += 1.0;
                                                }
                                            }
                                            else
                                            {
                                                // Agreement posts are priced with their billing
                                                // interval, unlike service posts. All fields are
                                                // read as text and parsed with the current culture.
                                                double price = this.CalculateAgreementPrice(Convert.ToDouble(agreementReader["Price"].ToString().ToString()), Convert.ToDouble(agreementReader["Amount"].ToString().ToString()), Convert.ToDouble(agreementReader["Discount"].ToString().ToString()), Convert.ToDouble(agreementReader["BillIntervall"].ToString()), Convert.ToDouble(agreementReader["BillIntervallDays"].ToString()));
                                                // price comes from CalculateAgreementPrice with the
                                                // post's Price, Amount, Discount, BillIntervall and
                                                // BillIntervallDays, so for dataType[4] the cell
                                                // grows by that computed net price for each matching
                                                // post.
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[4])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += price;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[5])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    // CalculatePriceInclVat receives the computed net
                                                    // price and this post's own VatPercent. Each post is
                                                    // taxed at its own rate before it is added, so a row
                                                    // can mix posts with different VAT rates and still
                                                    // be summed post by post.
                                                    total = this.CalculatePriceInclVat(price, Convert.ToDouble(agreementReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[6])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    // CalculateVat gets the same two inputs, so for
                                                    // dataType[6] the cell builds up the VAT part alone,
                                                    // post by post.
                                                    total = this.CalculateVat(price, Convert.ToDouble(agreementReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                // SqlExceptionError receives the exception. The return then leaves
                                // CollectData once the finally below has closed the connection.
                                // Periods filled so far stay in dataCollection, but no view is
                                // prepared or shown.
                                this.SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                // This runs on success, on a SqlException and on the return in the
                                // catch, so the connection is always closed before the next block
                                // calls Open.
                                connection.Close();
                            }

                            // Service posts follow the same path as agreement posts: build the
                            // command, open, read, place each record in its period, close. Only
                            // the selected columns, the tables and the price calculation differ.
                            try
                            {
                                SqlCommand serviceCommand = new SqlCommand();
                                serviceCommand.Connection = connection;
                                serviceCommand.CommandType = System.Data.CommandType.Text;
                                serviceCommand.Parameters.AddWithValue("@Currency", this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text);
                                string serviceQuery = "";
                                if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[0])
                                {
                                    // The payment-only filters, billReferenceFilter and
                                    // verifiedFilter, are still empty for invoice rows, so they
                                    // add nothing here.
                                    string[] queryParts = new string[] { "SELECT Bill.Billdate,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent,TemplateService.Number FROM ServicePost, Bill, TemplateService WHERE ServicePost.Active = 'True' AND TemplateService.TemplateServiceID = ServicePost.TemplateServiceID AND ServicePost.BillID = Bill.BillID AND Bill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND Bill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND Bill.Active = 'True'", accountedFilter, collectFilter, lastBillFilter, paidFilter, billedFilter, terminatedFilter, billReferenceFilter, verifiedFilter, currencyFilter };
                                    serviceQuery = string.Concat(queryParts);
                                }
                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[1])
                                {
                                    // The credit path links ServicePost to CreditBill through
                                    // CreditServicePost. Unlike the invoice query, it appends no
                                    // billReferenceFilter or verifiedFilter.
                                    string[] queryParts = new string[] { "SELECT CreditBill.BillDate,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent,TemplateService.Number FROM ServicePost, CreditServicePost, TemplateService, CreditBill WHERE ServicePost.Active = 'True' AND TemplateService.TemplateServiceID = ServicePost.TemplateServiceID AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND CreditBill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND CreditBill.Active = 'True'", accountedFilter, billedFilter, terminatedFilter, currencyFilter };
                                    serviceQuery = string.Concat(queryParts);
                                }
                                serviceCommand.CommandText = string.Format(serviceQuery, this.Name);
                                connection.Open();
                                SqlDataReader serviceReader = serviceCommand.ExecuteReader();
                                if (serviceReader.HasRows)
                                {
                                    while (serviceReader.Read())
                                    {
                                        // The Number filter is checked on the client for each
                                        // record after it is read. The query returns every service
                                        // post in range, and posts whose TemplateService.Number
                                        // fails CheckStringForSubstrings are skipped.
                                        if ((this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text == "") || this.CheckStringForSubstrings(serviceReader["Number"].ToString(), this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text))
                                        {
                                            // The invoice query selects Bill.Billdate, but the
                                            // reader asks for BillDate. SqlDataReader falls back
                                            // to a case-insensitive name match when there is no
                                            // exact one, so both spellings find the column.
                                            string billDateText = serviceReader["BillDate"].ToString().ToString();
                                            DateTime billDate = Convert.ToDateTime(billDateText);
                                            short collectionIndex = 0;
                                            // This is the same period search as for agreement
                                            // posts: the first period whose inclusive Start and
                                            // End enclose the date is used.
                                            while ((collectionIndex < this.dataCollection.Length) && (this.dataCollection[collectionIndex] != null) && !((billDate >= this.dataCollection[collectionIndex].Start) && (billDate <= this.dataCollection[collectionIndex].End)))
                                            {
                                                collectionIndex = (short)(collectionIndex + 1);
                                            }
                                            double total;
                                            if (((this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[4]) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[5])) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[6]))
                                            {
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[2])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += 1.0;
                                                }
                                            }
                                            else
                                            {
                                                // Service price takes no billing interval.
                                                double price = this.CalculateServicePrice(Convert.ToDouble(serviceReader["Price"].ToString()), Convert.ToDouble(serviceReader["Amount"].ToString()), Convert.ToDouble(serviceReader["Discount"].ToString()));
                                                // CalculateServicePrice receives Price, Amount and
                                                // Discount. Its result is the net amount of one
                                                // post, and the three money types all build on it.
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[4])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += price;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[5])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    total = this.CalculatePriceInclVat(price, Convert.ToDouble(serviceReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[6])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    total = this.CalculateVat(price, Convert.ToDouble(serviceReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                this.SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }

                            try
                            {
                                // Fee posts are the third kind of line item for the row. Fees read
                                // only Price and VatPercent, and TemplateFee.Number is what the
                                // Number filter checks.
                                SqlCommand feeCommand = new SqlCommand();
                                feeCommand.Connection = connection;
                                feeCommand.CommandType = System.Data.CommandType.Text;
                                feeCommand.Parameters.AddWithValue("@Currency", this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text);
                                string feeQuery = "";
                                if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[0])
                                {
                                    // Invoice fees link to the bill through FeePost.BillID.
                                    // Reminder fees, handled further down, are selected through
                                    // FeePost.BillRemindID, so the two row types reach fees
                                    // through different columns.
                                    string[] queryParts = new string[] { "SELECT Bill.Billdate,FeePost.Price,FeePost.VatPercent,TemplateFee.Number FROM FeePost, Bill, TemplateFee WHERE FeePost.Active = 'True' AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND FeePost.BillID = Bill.BillID AND Bill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND Bill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND Bill.Active = 'True'", accountedFilter, collectFilter, lastBillFilter, paidFilter, billedFilter, terminatedFilter, currencyFilter };
                                    feeQuery = string.Concat(queryParts);
                                }
                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[1])
                                {
                                    // Credit fees are reached through CreditFeePost, which links a
                                    // FeePost to a CreditBill.
                                    string[] queryParts = new string[] { "SELECT CreditBill.BillDate,FeePost.Price,FeePost.VatPercent,TemplateFee.Number FROM FeePost, CreditFeePost, TemplateFee, CreditBill WHERE FeePost.Active = 'True' AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND CreditBill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND CreditBill.Active = 'True'", accountedFilter, billedFilter, terminatedFilter, currencyFilter };
                                    feeQuery = string.Concat(queryParts);
                                }
                                feeCommand.CommandText = string.Format(feeQuery, this.Name);
                                connection.Open();
                                SqlDataReader feeReader = feeCommand.ExecuteReader();
                                if (feeReader.HasRows)
                                {
                                    while (feeReader.Read())
                                    {
                                        if ((this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text == "") || this.CheckStringForSubstrings(feeReader["Number"].ToString(), this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text))
                                        {
                                            // The invoice query uses the same Billdate spelling,
                                            // and the reader matches it without regard to case.
                                            string billDateText = feeReader["BillDate"].ToString().ToString();
                                            DateTime billDate = Convert.ToDateTime(billDateText);
                                            short collectionIndex = 0;
                                            while ((collectionIndex < this.dataCollection.Length) && (this.dataCollection[collectionIndex] != null) && !((billDate >= this.dataCollection[collectionIndex].Start) && (billDate <= this.dataCollection[collectionIndex].End)))
                                            {
                                                collectionIndex = (short)(collectionIndex + 1);
                                            }
                                            // For dataType[2] every fee adds 1, just like each
                                            // agreement or service post, so the count covers all
                                            // line items of the three kinds together.
                                            if (((this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[4]) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[5])) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[6]))
                                            {
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[2])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += 1.0;
                                                }
                                            }
                                            else
                                            {
                                                // Fees have no amount or discount, so the stored
                                                // price is used as is.
                                                double price = Convert.ToDouble(feeReader["Price"].ToString());
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[4])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += price;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[5])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    // Here total is declared inside each branch, while
                                                    // the post blocks declare it before the branch.
                                                    // Either way it holds the new cell total before
                                                    // write-back.
                                                    double total = this.CalculatePriceInclVat(price, Convert.ToDouble(feeReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[6])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    double total = this.CalculateVat(price, Convert.ToDouble(feeReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                this.SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                        else
                        {
                            // Only one query runs here, against the document table alone. The
                            // row's Number column is never read on this path and plays no part in
                            // a document count.
                            try
                            {
                                SqlCommand billCommand = new SqlCommand();
                                billCommand.Connection = connection;
                                billCommand.CommandType = System.Data.CommandType.Text;
                                billCommand.Parameters.AddWithValue("@Currency", this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text);
                                string billQuery = "";
                                if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[0])
                                {
                                    // Counts documents, one per invoice or credit note, whatever
                                    // its lines.
                                    string[] queryParts = new string[] { "SELECT Bill.BillDate FROM Bill WHERE Bill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND Bill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND Active = 'True'", accountedFilter, collectFilter, lastBillFilter, paidFilter, billedFilter, terminatedFilter, currencyFilter };
                                    // The invoice count query writes Active with no table name,
                                    // which is unambiguous because Bill is the only table in its
                                    // FROM clause.
                                    billQuery = string.Concat(queryParts);
                                }
                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[1])
                                {
                                    // The credit count query reads CreditBill alone, with the same
                                    // inclusive From and To bounds as the line-item queries.
                                    string[] queryParts = new string[] { "SELECT CreditBill.BillDate FROM CreditBill WHERE CreditBill.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND CreditBill.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND CreditBill.Active = 'True'", accountedFilter, billedFilter, terminatedFilter, currencyFilter };
                                    billQuery = string.Concat(queryParts);
                                }
                                billCommand.CommandText = string.Format(billQuery, this.Name);
                                connection.Open();
                                SqlDataReader billReader = billCommand.ExecuteReader();
                                if (billReader.HasRows)
                                {
                                    while (billReader.Read())
                                    {
                                        string billDateText = billReader["BillDate"].ToString().ToString();
                                        DateTime billDate = Convert.ToDateTime(billDateText);
                                        short collectionIndex = 0;
                                        while ((collectionIndex < this.dataCollection.Length) && (this.dataCollection[collectionIndex] != null) && !((billDate >= this.dataCollection[collectionIndex].Start) && (billDate <= this.dataCollection[collectionIndex].End)))
                                        {
                                            collectionIndex = (short)(collectionIndex + 1);
                                        }
                                        // Every record found adds 1 to its period. No dataType
                                        // test is needed here, because this branch is reached only
                                        // for dataType[1].
                                        double[] values = this.dataCollection[collectionIndex].Value;
                                        values[row] += 1.0;
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                this.SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }

                    // For reminder rows the filters apply to BillRemind, but the currency filter
                    // goes through the joined Bill. Both queries therefore join Bill.
                    if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[3])
                    {
                        // Reminder rows filter on Accounted, Billed, Paid and Terminated in
                        // BillRemind. The Collect and LastBill filters stay empty and are not
                        // appended to the reminder queries.
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_Yes)
                        {
                            accountedFilter = " AND BillRemind.Accounted = 'True'";
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_No)
                        {
                            accountedFilter = " AND BillRemind.Accounted = 'False'";
                        }
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnBilled].Text == this.strStandard_Yes)
                        {
                            billedFilter = " AND BillRemind.Billed = 'True'";
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnBilled].Text == this.strStandard_No)
                        {
                            billedFilter = " AND BillRemind.Billed = 'False'";
                        }
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnPaid].Text == this.strStandard_Yes)
                        {
                            paidFilter = " AND BillRemind.Paid = 'True'";
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnPaid].Text == this.strStandard_No)
                        {
                            paidFilter = " AND BillRemind.Paid = 'False'";
                        }
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnTerminated].Text == this.strStandard_Yes)
                        {
                            terminatedFilter = " AND BillRemind.Terminated = 'True'";
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnTerminated].Text == this.strStandard_No)
                        {
                            terminatedFilter = " AND BillRemind.Terminated = 'False'";
                        }
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text != "")
                        {
                            // The currency is taken from the joined Bill, not from BillRemind, so
                            // a reminder is matched by the currency of the bill it belongs to.
                            currencyFilter = " AND Bill.Currency = @Currency";
                        }
                        // The fee query also requires the parent Bill to be active. The plain
                        // count below joins Bill without that check.
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[1])
                        {
                            // For any data type other than dataType[1], a reminder row reads the
                            // fee posts attached to reminders. No agreement or service posts are
                            // read for reminders, so their line-item values come from fees alone.
                            try
                            {
                                SqlCommand reminderFeeCommand = new SqlCommand();
                                reminderFeeCommand.Connection = connection;
                                reminderFeeCommand.CommandType = System.Data.CommandType.Text;
                                reminderFeeCommand.Parameters.AddWithValue("@Currency", this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text);
                                string reminderFeeQuery = "";
                                // Fee posts are tied to the reminder through FeePost.BillRemindID,
                                // and the date range applies to BillRemind.BillDate, not to the
                                // bill's date. Each reminder fee is therefore placed by the
                                // reminder's own BillDate.
                                string[] queryParts = new string[] { "SELECT BillRemind.BillDate,FeePost.Price,FeePost.VatPercent,TemplateFee.Number FROM FeePost, BillRemind, TemplateFee, Bill WHERE FeePost.Active = 'True' AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND BillRemind.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND BillRemind.Active = 'True' AND BillRemind.BillID = Bill.BillID AND Bill.Active = 'True'", accountedFilter, paidFilter, billedFilter, terminatedFilter, currencyFilter };
                                reminderFeeQuery = string.Concat(queryParts);
                                reminderFeeCommand.CommandText = string.Format(reminderFeeQuery, this.Name);
                                connection.Open();
                                SqlDataReader reminderFeeReader = reminderFeeCommand.ExecuteReader();
                                if (reminderFeeReader.HasRows)
                                {
                                    while (reminderFeeReader.Read())
                                    {
                                        // price is declared outside the Number check but is
                                        // assigned only in the money branch, which is also the
                                        // only place it is read.
                                        double price;
                                        if ((this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text == "") || this.CheckStringForSubstrings(reminderFeeReader["Number"].ToString(), this.listViewCollection.Items[row].SubItems[this.intColumnNumber].Text))
                                        {
                                            string billDateText = reminderFeeReader["BillDate"].ToString().ToString();
                                            DateTime billDate = Convert.ToDateTime(billDateText);
                                            short collectionIndex = 0;
                                            while ((collectionIndex < this.dataCollection.Length) && (this.dataCollection[collectionIndex] != null) && !((billDate >= this.dataCollection[collectionIndex].Start) && (billDate <= this.dataCollection[collectionIndex].End)))
                                            {
                                                collectionIndex = (short)(collectionIndex + 1);
                                            }
                                            if (((this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[4]) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[5])) && (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text != this.dataType[6]))
                                            {
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[2])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += 1.0;
                                                }
                                            }
                                            else
                                            {
                                                // The reminder fee's stored Price is used unchanged
                                                // as the net value, as for ordinary fees, and parsed
                                                // with the current culture.
                                                price = Convert.ToDouble(reminderFeeReader["Price"].ToString());
                                                if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[4])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    values[row] += price;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[5])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    double total = this.CalculatePriceInclVat(price, Convert.ToDouble(reminderFeeReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                                else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[6])
                                                {
                                                    double[] values = this.dataCollection[collectionIndex].Value;
                                                    double total = this.CalculateVat(price, Convert.ToDouble(reminderFeeReader["VatPercent"].ToString())) + values[row];
                                                    values[row] = total;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                this.SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                        else
                        {
                            // A dataType[1] reminder row counts reminders: each BillRemind row in
                            // range that passes the filters adds 1. The Number column is not used
                            // on this path.
                            try
                            {
                                SqlCommand reminderCommand = new SqlCommand();
                                reminderCommand.Connection = connection;
                                reminderCommand.CommandType = System.Data.CommandType.Text;
                                reminderCommand.Parameters.AddWithValue("@Currency", this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text);
                                string reminderQuery = "";
                                string[] queryParts = new string[] { "SELECT BillRemind.BillDate FROM BillRemind, Bill WHERE BillRemind.BillDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND BillRemind.BillDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "' AND BillRemind.Active = 'True' AND BillRemind.BillID = Bill.BillID", accountedFilter, paidFilter, billedFilter, terminatedFilter, currencyFilter };
                                reminderQuery = string.Concat(queryParts);
                                reminderCommand.CommandText = string.Format(reminderQuery, this.Name);
                                connection.Open();
                                SqlDataReader reminderReader = reminderCommand.ExecuteReader();
                                if (reminderReader.HasRows)
                                {
                                    while (reminderReader.Read())
                                    {
                                        string billDateText = reminderReader["BillDate"].ToString().ToString();
                                        DateTime billDate = Convert.ToDateTime(billDateText);
                                        short collectionIndex = 0;
                                        while ((collectionIndex < this.dataCollection.Length) && (this.dataCollection[collectionIndex] != null) && !((billDate >= this.dataCollection[collectionIndex].Start) && (billDate <= this.dataCollection[collectionIndex].End)))
                                        {
                                            collectionIndex = (short)(collectionIndex + 1);
                                        }
                                        double[] values = this.dataCollection[collectionIndex].Value;
                                        // Each returned row adds 1 to the period of
                                        // BillRemind.BillDate. The join to Bill serves the bill
                                        // link and the currency filter.
                                        values[row] += 1.0;
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                this.SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }

                    // Payments have their own filters: Finalised and whether a bill is referenced.
                    // A BillID of -1 marks a payment with no bill.
                    if (this.listViewCollection.Items[row].SubItems[this.intColumnType].Text == this.transaction[2])
                    {
                        // Payments use their own filters on the Payment table. The list row's
                        // Collect, LastBill, Paid, Billed and Terminated columns are ignored for a
                        // payment row.
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_Yes)
                        {
                            accountedFilter = " AND Payment.Accounted = 'True'";
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnAccounted].Text == this.strStandard_No)
                        {
                            accountedFilter = " AND Payment.Accounted = 'False'";
                        }
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnVerified].Text == this.strStandard_Yes)
                        {
                            verifiedFilter = " AND Payment.Finalised = 'True'";
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnVerified].Text == this.strStandard_No)
                        {
                            verifiedFilter = " AND Payment.Finalised = 'False'";
                        }
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnBillReference].Text == this.strStandard_Yes)
                        {
                            // BillID is compared with the quoted text '-1', so the server converts
                            // that literal to the column's type.
                            billReferenceFilter = " AND Payment.BillID != '-1'";
                        }
                        else if (this.listViewCollection.Items[row].SubItems[this.intColumnBillReference].Text == this.strStandard_No)
                        {
                            billReferenceFilter = " AND Payment.BillID = '-1'";
                        }
                        if (this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text != "")
                        {
                            currencyFilter = " AND Payment.Currency = @Currency";
                        }
                        // A payment row needs only one query, so this block is the whole payment
                        // path for the row.
                        try
                        {
                            SqlCommand paymentCommand = new SqlCommand();
                            paymentCommand.Connection = connection;
                            paymentCommand.CommandType = System.Data.CommandType.Text;
                            paymentCommand.Parameters.AddWithValue("@Currency", this.listViewCollection.Items[row].SubItems[this.intColumnCurrency].Text);
                            string paymentQuery = "";
                            // The date filter uses PaymentDate with the same inclusive From and To
                            // bounds, and each payment is then placed in a period by its
                            // PaymentDate.
                            string[] queryParts = new string[] { "SELECT Payment.PaymentDate,Payment.Amount FROM Payment WHERE Payment.Active = 'True' AND Payment.PaymentDate >= '", this.ConvertToSqlDate(this.monthCalendarFrom.SelectionRange.Start), "' AND Payment.PaymentDate <= '", this.ConvertToSqlDate(this.monthCalendarTo.SelectionRange.Start), "'", accountedFilter, verifiedFilter, billReferenceFilter, currencyFilter };
                            paymentQuery = string.Concat(queryParts);
                            paymentCommand.CommandText = string.Format(paymentQuery, this.Name);
                            connection.Open();
                            SqlDataReader paymentReader = paymentCommand.ExecuteReader();
                            if (paymentReader.HasRows)
                            {
                                while (paymentReader.Read())
                                {
                                    string paymentDateText = paymentReader["PaymentDate"].ToString().ToString();
                                    DateTime paymentDate = Convert.ToDateTime(paymentDateText);
                                    short collectionIndex = 0;
                                    while ((collectionIndex < this.dataCollection.Length) && (this.dataCollection[collectionIndex] != null) && !((paymentDate >= this.dataCollection[collectionIndex].Start) && (paymentDate <= this.dataCollection[collectionIndex].End)))
                                    {
                                        collectionIndex = (short)(collectionIndex + 1);
                                    }
                                    double total;
                                    // Payments support only a summed amount (dataType[3]) or a
                                    // count (dataType[0]). The invoice-side types add nothing
                                    // here.
                                    if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[3])
                                    {
                                        double[] values = this.dataCollection[collectionIndex].Value;
                                        // For dataType[3], Payment.Amount is parsed with the
                                        // current culture and added as it is, with no VAT step.
                                        total = Convert.ToDouble(paymentReader["Amount"].ToString()) + values[row];
                                        values[row] = total;
                                    }
                                    else if (this.listViewCollection.Items[row].SubItems[this.intColumnData].Text == this.dataType[0])
                                    {
                                        double[] values = this.dataCollection[collectionIndex].Value;
                                        // For dataType[0] each payment adds 1 to its period.
                                        values[row] += 1.0;
                                    }
                                }
                            }
                        }
                        catch (SqlException exception)
                        {
                            this.SqlExceptionError(exception);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }

                    // row moves on only here, after every block for the row has run. This keeps
                    // row equal to both the list item index and the Value slot being filled.
                    row++;
                }

                // Picks the first hidden view and sets it up fresh. If every view is visible,
                // nothing is shown.
                short formIndex = 0;
                bool viewFound = false;
                // StatisticsTableViewForm is scanned in order. formIndex counts the visible views
                // passed before the hidden one, so it is used as that hidden view's index.
                foreach (StatisticsTableView view in this.StatisticsTableViewForm)
                {
                    if (view.Visible)
                    {
                        // formIndex grows only for visible views, so it holds the hidden view's
                        // position when that view is reached. With views 0 and 1 visible and view
                        // 2 hidden, formIndex is 2 in the else branch.
                        formIndex = (short)(formIndex + 1);
                    }
                    else
                    {
                        // The encoding code page and the dataType labels are handed over before
                        // the four setup calls, which run in this fixed order every time a view is
                        // reused.
                        this.StatisticsTableViewForm[formIndex].encodingCodePage = this.encodingCodePage;
                        this.StatisticsTableViewForm[formIndex].dataType = this.dataType;
                        this.StatisticsTableViewForm[formIndex].AsignStandardValues();
                        this.StatisticsTableViewForm[formIndex].UpdateMenuFromChart();
                        this.StatisticsTableViewForm[formIndex].AsignStandardColorsAndFonts();
                        this.StatisticsTableViewForm[formIndex].LoadStatisticsTableViewForm();
                        // The window text combines a fixed label with the profile name from
                        // textBoxProfileName.
                        this.StatisticsTableViewForm[formIndex].Text = "Statistik - " + this.textBoxProfileName.Text;
                        // Trim is used only for the test. A title of spaces counts as empty and
                        // clears the toolbar title, while any other title is copied untrimmed.
                        if (this.textBoxTitle.Text.Trim() != "")
                        {
                            this.StatisticsTableViewForm[formIndex].toolStripTextBoxTitle.Text = this.textBoxTitle.Text;
                        }
                        else
                        {
                            this.StatisticsTableViewForm[formIndex].toolStripTextBoxTitle.Text = "";
                        }
                        // mainDirectory is passed on as the last setup step before the view is
                        // marked as found.
                        this.StatisticsTableViewForm[formIndex].mainDirectory = this.mainDirectory;
                        viewFound = true;
                        break;
                    }
                }
                // Without a hidden view, the values stay in dataCollection, but no grid is filled
                // and no chart is drawn.
                if (!viewFound)
                {
                    this.ProcessStop();
                    return;
                }
                // The first four columns are fixed: chart, chart type, hidden data type and text.
                // Period columns start at index 4, and the fill loop relies on this.
                this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Clear();

                // The four header texts depend only on selectedLanguage and are picked before any
                // column is created.
                string chartHeader;
                string chartTypeHeader;
                string dataTypeHeader;
                string textHeader;

                // Unknown languages fall back to the last set of labels.
                if (this.selectedLanguage == "en")
                {
                    chartHeader = "Chart";
                    chartTypeHeader = "Chart type";
                    dataTypeHeader = "Data type";
                    textHeader = "Text";
                }
                else if (this.selectedLanguage == "no")
                {
                    chartHeader = "Diagram";
                    chartTypeHeader = "Diagramtype";
                    dataTypeHeader = "Datatype";
                    textHeader = "Tekst";
                }
                else if (this.selectedLanguage == "de")
                {
                    // The "de" choice uses the same four labels as "no".
                    chartHeader = "Diagram";
                    chartTypeHeader = "Diagramtype";
                    dataTypeHeader = "Datatype";
                    textHeader = "Tekst";
                }
                else if (this.selectedLanguage == "fi")
                {
                    chartHeader = "Kaavio";
                    chartTypeHeader = "Kaavion tyyppi";
                    dataTypeHeader = "Tietotyyppi";
                    textHeader = "Teksti";
                }
                else
                {
                    // Any selectedLanguage not listed above, an empty one included, gets this set.
                    chartHeader = "Diagram";
                    chartTypeHeader = "Diagramtyp";
                    dataTypeHeader = "Datatyp";
                    textHeader = "Text";
                }
                // Column 0 is a combo column for the chart number the row is drawn in. Its items
                // are filled per cell further down.
                DataGridViewComboBoxColumn chartColumn = new DataGridViewComboBoxColumn();
                chartColumn.HeaderText = chartHeader;
                this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Add(chartColumn);
                // Column 1 is a combo column whose items are the view's chart type names.
                DataGridViewComboBoxColumn chartTypeColumn = new DataGridViewComboBoxColumn();
                chartTypeColumn.HeaderText = chartTypeHeader;
                this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Add(chartTypeColumn);
                // Column 2 is hidden and read-only. It carries the row's data type text from the
                // list into the grid, so the data type travels with each grid row.
                DataGridViewTextBoxColumn dataTypeColumn = new DataGridViewTextBoxColumn();
                dataTypeColumn.HeaderText = dataTypeHeader;
                dataTypeColumn.ReadOnly = true;
                dataTypeColumn.Visible = false;
                this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Add(dataTypeColumn);
                // Column 3 holds the row's text from the list and stays editable.
                DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
                textColumn.HeaderText = textHeader;
                this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Add(textColumn);
                // The starting bounds sit 30 years either side of now, so any real period replaces
                // them. They only decide whether the headers need a year.
                DateTime firstStart = DateTime.Now.AddYears(30);
                DateTime lastEnd = DateTime.Now.AddYears(-30);
                int collectionNumber = 0;
                // The scan stops at the first null slot, so it covers exactly the periods built
                // above. firstStart and lastEnd end up as the earliest Start and the latest End
                // among them.
                foreach (DataCollection collection in this.dataCollection)
                {
                    if (collection == null)
                    {
                        break;
                    }
                    if (collection.Start < firstStart)
                    {
                        firstStart = this.dataCollection[collectionNumber].Start;
                    }
                    if (this.dataCollection[collectionNumber].End > lastEnd)
                    {
                        lastEnd = this.dataCollection[collectionNumber].End;
                    }
                    collectionNumber++;
                }
                // spansYears is true when the earliest and latest dates fall in different calendar
                // years. Periods from November to the following February give true, and strict
                // headers then add the year to each month name.
                bool spansYears = false;
                if (firstStart.Year == lastEnd.Year)
                {
                    spansYears = false;
                }
                else
                {
                    spansYears = true;
                }
                short columnPeriod = 0;
                // Adds one header column per built period, stopping at the first null slot or at
                // the array end.
                if (0 < this.dataCollection.Length)
                {
                    // The while test indexes the array itself, so the bounds check inside the body
                    // is what stops the loop when every slot is filled. Otherwise the loop ends at
                    // the first null slot.
                    while (this.dataCollection[columnPeriod] != null)
                    {
                        string startText;
                        string endText;
                        DataGridViewTextBoxColumn periodColumn = new DataGridViewTextBoxColumn();
                        // Strict periods are named by month. When the start and end month match,
                        // the header is a single month, for example "March" or "March 2024" when
                        // the range spans years.
                        if (this.checkBoxStrictPeriod.Checked == trueValue)
                        {
                            // GetMonthString receives the month number and false. Its results are
                            // compared as text below, so a period whose start and end give the
                            // same text gets one name.
                            startText = this.GetMonthString((short)this.dataCollection[columnPeriod].Start.Month, false);
                            endText = this.GetMonthString((short)this.dataCollection[columnPeriod].End.Month, false);

                            if (spansYears == trueValue)
                            {
                                startText = startText + " " + this.dataCollection[columnPeriod].Start.Year;
                                endText = endText + " " + this.dataCollection[columnPeriod].End.Year;
                            }
                            // A strict period from month 1 to month 3 gets the two month texts
                            // joined by " - ", while a period inside one month, in the same year
                            // when years are shown, gets a single name.
                            if (startText == endText)
                            {
                                periodColumn.HeaderText = startText;
                            }
                            else
                            {
                                periodColumn.HeaderText = startText + " - " + endText;
                            }
                        }
                        else
                        {
                            // Non-strict headers show both ends with ToShortDateString, which
                            // follows the current culture, so the format depends on the machine's
                            // regional settings.
                            periodColumn.HeaderText = this.dataCollection[columnPeriod].Start.ToShortDateString() + " - " + this.dataCollection[columnPeriod].End.ToShortDateString();
                        }
                        // Columns are added in period order, so grid column 4 + n always belongs
                        // to dataCollection[n].
                        this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Add(periodColumn);
                        columnPeriod = (short)(columnPeriod + 1);
                        if (columnPeriod >= this.dataCollection.Length)
                        {
                            break;
                        }
                    }
                }
                // One grid row per list row, in the same order. Cell columns map back to periods
                // by subtracting the 4 fixed columns.
                DataGridViewRow[] rows = new DataGridViewRow[this.listViewCollection.Items.Count];
                short rowIndex = 0;
                // The guard is needed because a do-while runs its body once before it tests. With
                // no list rows, the grid gets no rows at all.
                if (0 < rows.Length)
                {
                    do
                    {
                        // Cells follow the fixed column order built above: 0 chart number, 1 chart
                        // type, 2 data type, 3 text, then the periods. rowIndex indexes the local
                        // rows array, dataGridView.Rows and listViewCollection.Items alike, so all
                        // three must stay in step.
                        rows[rowIndex] = new DataGridViewRow();
                        this.StatisticsTableViewForm[formIndex].dataGridView.Rows.Add(rows[rowIndex]);
                        ((DataGridViewComboBoxCell) rows[rowIndex].Cells[0]).Items.Clear();
                        short chartNumber = 1;
                        // Offers chart numbers 1 to 6.
                        do
                        {
                            short chartNumberValue = chartNumber;
                            ((DataGridViewComboBoxCell) rows[rowIndex].Cells[0]).Items.Add(chartNumberValue.ToString());
                            chartNumber = (short) (chartNumber + 1);
                        }
                        while (chartNumber < 7);
                        // The chart type names come from the view's chartType array. The array is
                        // read again at the end of each pass, and the loop stops when the index
                        // reaches its length.
                        short chartTypeIndex = 0;
                        StatisticsTableView.CustomChartTypes[] chartType = this.StatisticsTableViewForm[formIndex].chartType;
                        if (0 < chartType.Length)
                        {
                            do
                            {
                                ((DataGridViewComboBoxCell) rows[rowIndex].Cells[1]).Items.Add(chartType[chartTypeIndex].Name);
                                chartTypeIndex = (short) (chartTypeIndex + 1);
                                chartType = this.StatisticsTableViewForm[formIndex].chartType;
                            }
                            while (chartTypeIndex < chartType.Length);
                        }
                        ((DataGridViewComboBoxCell) rows[rowIndex].Cells[1]).Sorted = true;
                        StatisticsTableView tableView = this.StatisticsTableViewForm[formIndex];
                        // Each row starts on the second chart type, which needs at least two types
                        // to exist.
                        tableView.dataGridView.Rows[rowIndex].Cells[1].Value = tableView.chartType[1].Name;
                        // The chart number comes from the list row's chart column as text, to be
                        // matched against the "1" to "6" strings offered in the cell's items.
                        this.StatisticsTableViewForm[formIndex].dataGridView.Rows[rowIndex].Cells[0].Value = this.listViewCollection.Items[rowIndex].SubItems[this.intColumnChart].Text;
                        // The hidden column gets the same dataType text that decided above which
                        // values were added up for the row.
                        this.StatisticsTableViewForm[formIndex].dataGridView.Rows[rowIndex].Cells[2].Value = this.listViewCollection.Items[rowIndex].SubItems[this.intColumnData].Text;
                        this.StatisticsTableViewForm[formIndex].dataGridView.Rows[rowIndex].Cells[3].Value = this.listViewCollection.Items[rowIndex].SubItems[this.intColumnText].Text;
                        // Period values start at column 4. The guard skips the loop when no period
                        // column was added.
                        short columnIndex = 4;
                        if (4 < this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Count)
                        {
                            do
                            {
                                // The period index is the column index minus the four fixed
                                // columns: column 4 reads dataCollection[0] and column 7 reads
                                // dataCollection[3], always at this row's slot. ConvertToPrice
                                // then receives the row's currency text and the value's text from
                                // double.ToString, which uses the current culture, with two false
                                // flags.
                                double value = this.dataCollection[columnIndex - 4].Value[rowIndex];
                                // Every value, counts included, is formatted as a price in the
                                // row's currency.
                                this.StatisticsTableViewForm[formIndex].dataGridView.Rows[rowIndex].Cells[columnIndex].Value = this.ConvertToPrice(this.listViewCollection.Items[rowIndex].SubItems[this.intColumnCurrency].Text, value.ToString(), false, false);
                                columnIndex = (short) (columnIndex + 1);
                            }
                            while (columnIndex < this.StatisticsTableViewForm[formIndex].dataGridView.Columns.Count);
                        }
                        rowIndex = (short) (rowIndex + 1);
                    }
                    while (rowIndex < rows.Length);
                }
                // The chart is redrawn only after the grid is complete, since it reads from the
                // grid.
                this.ProcessStop();
                // RedrawChart receives the view whose grid was just filled. ProcessStop is called
                // first, closing the span opened by ProcessStart before any chart work starts.
                this.RedrawChart(this.StatisticsTableViewForm[formIndex]);
                // The view becomes visible only after its grid and chart are set. A later
                // CollectData then sees it as taken and picks another hidden view.
                this.StatisticsTableViewForm[formIndex].Visible = trueValue;
                // UpdateCharts and then SetPalette run after the view is shown, as the last steps
                // of the method.
                this.StatisticsTableViewForm[formIndex].UpdateCharts();
                this.StatisticsTableViewForm[formIndex].SetPalette();
            }
        }
    }
}
