/*
 * Runs the saved order-agreement searches that are due, records their new hits, and holds a set of
 * Windows Forms handlers for bills, customers, interest and template buttons. SearchOrderAgreement
 * reads the active, non-main, auto-search schedules and keeps those whose last search is older
 * than their interval. It then calls IndividualSearchOrderAgreement once per kept ID. That method
 * runs the stored search's WHERE clause, marks the order agreements already stored as live
 * results, and inserts the rest as numbered result rows in one batch. The dialog handlers put a
 * record key in Module1.g_int, plus a record kind in g_int2 for comments, set currentAction, and
 * only then show the dialog; X_LoadCustomerFromSearch reads a picked customer back and fills the
 * visible tab. Every query gets its connection from ConnectToDatabase and closes it in a finally
 * block.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Web.UI.DataVisualization.Charting;
using BcContr = BarcodeLib.Barcode;
using BcType = BarcodeLib.TYPE;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns true when at least one due schedule produced new result rows, and false when
        /// none did or the schedule query raised a SqlException. All due IDs are collected and the
        /// reader's connection is closed before any search runs, so the per-schedule searches,
        /// which fetch their own connection from ConnectToDatabase, never run while this reader is
        /// open.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SearchOrderAgreement()
        {
            // Constant true that the run loop compares each search result against.
            bool ci_bool = true;

            // Holds the IDs of due schedules. Every slot starts as "" so that the first empty slot
            // marks the end of the list. The reader loop grows the array when it is nearly full.
            string[] searchOrderAgreementID = new string[100];

            short cshi_int;

            for (cshi_int = 0; cshi_int < searchOrderAgreementID.Length; cshi_int++)
            {
                searchOrderAgreementID[cshi_int] = "";
            }

            // Count of due IDs stored so far, which is also the index where the next one is
            // written.
            short searchOrderAgreementNo_int = 0;

            SqlDataReader dataReader;
            SqlCommand dataCommand;

            SqlConnection cmdConnection = new SqlConnection();
            // The connection actually used is the one ConnectToDatabase returns for
            // databaseConnection2. It is opened just before the query and closed in the finally
            // block on every path.
            cmdConnection = ConnectToDatabase(databaseConnection2);

            DateTime timePeriod;

            try
            {
                dataCommand = new SqlCommand();
                dataCommand.Connection = cmdConnection;
                dataCommand.CommandType = CommandType.Text;

                string sqlString = "";

                // Only schedules that are active, not main and flagged for automatic search are
                // read. The statement takes no parameters.
                sqlString = "SELECT SearchOrderAgreementID,SearchFrequency,LastSearch FROM SearchOrderAgreement WHERE Active = 'True' AND Main = 'False' AND AutoSearch = 'True'";

                // The text has no {0} placeholder, so String.Format returns it unchanged and Name
                // plays no part.
                dataCommand.CommandText = String.Format(sqlString, Name);

                cmdConnection.Open();

                dataReader = dataCommand.ExecuteReader();

                // With no matching schedules the ID buffer stays all empty, and the run loop below
                // does no work.
                if (dataReader.HasRows)
                {
                    // Interval in days for the current row. It is declared outside the row loop,
                    // which is why an unrecognised frequency code inherits the value from the row
                    // before it.
                    int timeFrameNumber_int = 0;
                    int cshuSearchFrequency_int = 0;

                    DateTime cshuLastSearch_dt = DateTime.Now;

                    TimeSpan timeLeft = new TimeSpan();

                    while (dataReader.Read())
                    {
                        // SearchFrequency must parse as a 16-bit integer. Anything else throws a
                        // FormatException or OverflowException, which the SqlException handler
                        // does not catch.
                        cshuSearchFrequency_int = Convert.ToInt16(dataReader["SearchFrequency"].ToString());

                        // Frequency codes below 2 map to an interval of 0, so those rows are still
                        // picked up once a full day has passed. Codes above 5 keep the interval
                        // left over from the previous row, or 0 on the first row.
                        if (cshuSearchFrequency_int < 2)
                        {
                            // Never search

                            timeFrameNumber_int = 0;
                        }
                        else if (cshuSearchFrequency_int == 2)
                        {
                            // Every day

                            timeFrameNumber_int = 1;
                        }
                        else if (cshuSearchFrequency_int == 3)
                        {
                            // Every three days

                            timeFrameNumber_int = 3;
                        }
                        else if (cshuSearchFrequency_int == 4)
                        {
                            // Every week

                            timeFrameNumber_int = 7;
                        }
                        else if (cshuSearchFrequency_int == 5)
                        {
                            // Every month

                            timeFrameNumber_int = 30;
                        }

                        // LastSearch is read back as text and parsed with the current culture's
                        // date rules.
                        timePeriod = Convert.ToDateTime(dataReader["LastSearch"].ToString());

                        cshuLastSearch_dt = timePeriod;

                        // Elapsed time since the last search. A LastSearch in the future gives a
                        // negative span whose Days is at most 0, so such a schedule is never due.
                        timeLeft = DateTime.Now - timePeriod;

                        // A schedule is due only when strictly more whole days have passed than
                        // its interval. For "every day" (1), a search run 1 day and 23 hours ago
                        // is not due yet; at 2 full days it is.
                        if (timeLeft.Days > timeFrameNumber_int)
                        {
                            // Stores the ID at the current count, and the count then moves on.
                            // Rows that are not due leave no entry behind.
                            searchOrderAgreementID[searchOrderAgreementNo_int] = dataReader["SearchOrderAgreementID"].ToString();

                            searchOrderAgreementNo_int = (short)(searchOrderAgreementNo_int + 1);
                        }

                        // Grows the array by 100 once only one free slot is left, so the empty
                        // terminator the run loop below depends on always survives. With 100
                        // slots, the array is enlarged after the 99th ID is stored.
                        if (searchOrderAgreementNo_int + 1 >= searchOrderAgreementID.Length)
                        {
                            // Only the returned array is used from here on. The terminator rule
                            // depends on it keeping the stored IDs in place and holding empty
                            // entries after them.
                            searchOrderAgreementID = IncreaseStringArray(searchOrderAgreementID, 100);
                        }
                    }
                }
            }
            catch (SqlException SQLex)
            {
                // The error is reported and false is returned before any search runs, even for IDs
                // that were already collected.
                SqlExceptionError(SQLex);
                return false;
            }
            finally
            {
                // Runs on both the normal and the error path, including after the return in the
                // catch block.
                cmdConnection.Close();
            }

            // Set to true as soon as any single search reports new rows, and never cleared again.
            bool foundResult_bool = false;

            short searchOrderAgreementIndex_int = 0;

            // The buffer always has at least 100 entries here, so this test always passes.
            if (0 < searchOrderAgreementID.Length)
            {
                // The list is terminated by the first empty slot: every entry was pre-filled with
                // "", and the reader loop grows the array before the last slot is used, so at
                // least one empty entry always follows the last ID.
                while (!string.IsNullOrEmpty(searchOrderAgreementID[searchOrderAgreementIndex_int]))
                {
                    // A failing run returns false and is treated like a run with no hits. The
                    // remaining searches still run.
                    if (IndividualSearchOrderAgreement(searchOrderAgreementID[searchOrderAgreementIndex_int]) == ci_bool)
                    {
                        // One successful search is enough for the whole method to return true, no
                        // matter what later searches return.
                        foundResult_bool = true;
                    }

                    searchOrderAgreementIndex_int = (short)(searchOrderAgreementIndex_int + 1);

                    // Stops the scan at the array's end if every slot holds an ID, so the index
                    // can never read past the buffer.
                    if (searchOrderAgreementIndex_int >= searchOrderAgreementID.Length)
                    {
                        break;
                    }
                }
            }

            return foundResult_bool;
        }

        /// <summary>
        /// Runs one stored search and stores each order agreement it finds that is not yet an
        /// active, non-inactive result of that search. The steps must run in this order: read the
        /// matching IDs, replace the known ones with a marker, then number and insert the rest in
        /// one batch. Returns true only when at least one insert was queued and the batch ran
        /// without a SqlException. Any query failure returns false at once, and nothing from that
        /// step on is written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IndividualSearchOrderAgreement(string searchOrderAgreementID)
        {
            bool foundResult = false;

            // Buffer of matching order-agreement IDs. It is pre-filled with "" so that the first
            // empty entry ends the list.
            string[] orderAgreementID = new string[200];

            short orderAgreementNo_int;

            orderAgreementNo_int = 0;

            if (0 < orderAgreementID.Length)
            {
                // A do-while loop that blanks all 200 entries. Both the compare loop and the
                // insert loop rely on these blank entries to stop.
                do
                {
                    orderAgreementID[orderAgreementNo_int] = "";
                    orderAgreementNo_int = (short)(orderAgreementNo_int + 1);
                } while (orderAgreementNo_int < orderAgreementID.Length);
            }

            // The extra WHERE text is built from the stored search definition. It is appended
            // directly after "Active = 'True'", so it must supply its own leading space and
            // connector for the statement to parse.
            string strDynamicWhereSearchQuery = OrderAdvancedSearchString(searchOrderAgreementID, Action.SearchOrderAgreement);

            // Marker that replaces IDs already stored as results. It cannot clash with an ID read
            // from the database only while real IDs never equal "!".
            string cidci_string = "!";

            SqlConnection cmdConnection = new SqlConnection();
            // This one connection object serves all three database steps below. Each step opens it
            // and closes it again in its own finally block.
            cmdConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = cmdConnection;
                dataCommand.CommandType = CommandType.Text;

                string sqlString = "";

                // Joins each order agreement to its customer and template, so that the search
                // clause can filter on columns of all three tables. Agreements with no matching
                // customer or template row drop out because of the inner joins, and only active
                // agreements count.
                sqlString = "SELECT OrderAgreement.OrderAgreementID FROM OrderAgreement, Customer, TemplateAgreement WHERE Customer.CustomerID = OrderAgreement.CustomerID AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND OrderAgreement.Active = 'True'" + strDynamicWhereSearchQuery;

                dataCommand.CommandText = String.Format(sqlString, Name);

                cmdConnection.Open();

                SqlDataReader dataReader = dataCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    // Write position in the ID buffer for this reader. It is separate from the
                    // counter used to blank the buffer earlier.
                    short readOrderAgreementNo_int = 0;

                    while (dataReader.Read())
                    {
                        orderAgreementID[readOrderAgreementNo_int] = dataReader["OrderAgreementID"].ToString();

                        readOrderAgreementNo_int = (short)(readOrderAgreementNo_int + 1);

                        // Grows the buffer by 200 while three free slots remain, so the array
                        // always ends in "" entries. Both compare loops below stop at the first
                        // "".
                        if (readOrderAgreementNo_int > orderAgreementID.Length - 3)
                        {
                            orderAgreementID = IncreaseStringArray(orderAgreementID, 200);
                        }
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                // A failed search query is reported and returns false, and no result rows are
                // stored for this search.
                return false;
            }
            finally
            {
                // Closing here lets the duplicate-check step below open the same connection object
                // again.
                cmdConnection.Close();
            }

            try
            {
                SqlCommand dataCommand = new SqlCommand();
                dataCommand.Connection = cmdConnection;
                dataCommand.CommandType = CommandType.Text;

                string sqlString = "";

                // Reads the IDs already stored as live results of this search. Only rows with
                // Active true and Inactive false count, so an agreement whose earlier result was
                // set inactive is treated as new and gets another row.
                sqlString = "SELECT OrderAgreementID FROM SearchOrderAgreementResult WHERE Active = 'True' AND SearchOrderAgreementID = @SearchOrderAgreementID AND Inactive = 'False'";

                dataCommand.CommandText = String.Format(sqlString, Name);

                // A null search ID is bound as an empty string rather than as a database null.
                dataCommand.Parameters.AddWithValue("@SearchOrderAgreementID", searchOrderAgreementID ?? "");

                cmdConnection.Open();

                SqlDataReader dataReader = dataCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    string compareStringNotNull = "";

                    int comparOrderAgreementNo_int;

                    while (dataReader.Read())
                    {
                        compareStringNotNull = dataReader["OrderAgreementID"].ToString();

                        // The scan restarts from the first found ID for every stored result, so
                        // the work grows with the number of found IDs times the number of stored
                        // results.
                        comparOrderAgreementNo_int = 0;

                        // Each stored result blanks out every matching ID with the marker. The
                        // compare trims both sides, so IDs differing only in padding count as
                        // duplicates.
                        while (comparOrderAgreementNo_int < orderAgreementID.Length && !(orderAgreementID[comparOrderAgreementNo_int] == ""))
                        {
                            if (orderAgreementID[comparOrderAgreementNo_int].Trim() == compareStringNotNull.Trim())
                            {
                                // The marker is not empty, so the compare and insert loops move
                                // past it instead of stopping there.
                                orderAgreementID[comparOrderAgreementNo_int] = cidci_string;
                            }

                            comparOrderAgreementNo_int = (short)(comparOrderAgreementNo_int + 1);
                        }
                    }
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                // The error is reported and false is returned, with nothing inserted.
                return false;
            }
            finally
            {
                cmdConnection.Close();
            }

            string sqlStringInsert = "";

            // Parameters are added to this command while the insert loop runs. The command is only
            // executed after the loop has finished.
            SqlCommand insertCommand = new SqlCommand();

            // Result numbers continue from the highest stored Number. An unparsable or negative
            // value restarts numbering at 0, so the first new row gets 1.
            string numberString = Convert.ToString(Convert.ToInt32(GetLatestValue("SearchOrderAgreementResult", "Number", "SearchOrderAgreementResultID", false)));

            long number_long;

            number_long = 0;

            try
            {
                number_long = Convert.ToInt64(numberString);
            }
            catch (Exception)
            {
                number_long = 0;
            }

            if (number_long < 0)
            {
                number_long = 0;
            }

            // Reuses the counter to walk the found IDs from the start again, this time to build
            // the insert batch.
            orderAgreementNo_int = 0;

            if (0 < orderAgreementID.Length)
            {
                // No bounds check precedes the first read. The array always holds at least 200
                // entries, so index 0 exists.
                while (!(orderAgreementID[orderAgreementNo_int] == ""))
                {
                    // IDs replaced by the marker are already stored, so they are skipped. The
                    // index still advances past them.
                    if (!(orderAgreementID[orderAgreementNo_int] == cidci_string))
                    {
                        // All inserts are joined with ";" and sent as one batch, so either every
                        // statement goes in that round trip or the SqlException path returns
                        // false.
                        if (!string.IsNullOrEmpty(sqlStringInsert))
                        {
                            // Separates each statement in the batch from the one before it. No
                            // separator goes before the first statement.
                            sqlStringInsert = sqlStringInsert + " ; ";
                        }

                        // Set as soon as one insert is queued, before the batch has run. A failing
                        // batch still returns false through its catch block.
                        foundResult = true;

                        // Each new row takes the next number. If the highest stored Number is 41
                        // and three IDs remain, they get 42, 43 and 44 in array order.
                        number_long = number_long + 1;

                        // The parameter name carries the array index, so each statement in the
                        // batch binds its own order agreement. Only the ID and user come from
                        // parameters; the numbers and dates are written into the SQL text.
                        string orderAgreementParameter = "@OrderAgreementID" + orderAgreementNo_int.ToString();

                        // The ID at index 5 binds as @OrderAgreementID5. Skipped indices leave
                        // gaps in the parameter names, and each name is still used by exactly one
                        // statement.
                        insertCommand.Parameters.AddWithValue(orderAgreementParameter, orderAgreementID[orderAgreementNo_int]);

                        // Values follow the column list: Active True, the running Number, the
                        // search ID, the agreement ID, Opened False, New True, Finalised False,
                        // Inactive False, an empty Comment, the creation and change times from
                        // ConvertToSqlDate, and the user name twice. A new result row therefore
                        // starts out unopened and flagged as new.
                        sqlStringInsert = sqlStringInsert + "INSERT INTO [SearchOrderAgreementResult] ([Active],[Number],[SearchOrderAgreementID],[OrderAgreementID],[Opened],[New],[Finalised],[Inactive],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                        "VALUES('" +
                        "True', '" +
                        number_long.ToString() + "', " +
                        "@SearchOrderAgreementID, " +
                        orderAgreementParameter + ", '" +
                        "False', '" +
                        "True', '" +
                        "False', '" +
                        "False', '" +
                        "" + "', '" +
                        ConvertToSqlDate(DateTime.Now) + "', '" + // DateCreated
                        ConvertToSqlDate(DateTime.Now) + "', " + // DateModified
                        "@UserName, " +
                        "@UserName) ";
                    }

                    orderAgreementNo_int = (short)(orderAgreementNo_int + 1);

                    // Ends the walk at the array's end if no empty entry is left.
                    if (orderAgreementNo_int >= orderAgreementID.Length)
                    {
                        break;
                    }
                }
            }

            // With nothing to insert, the database is not called and foundResult is still false.
            if (!string.IsNullOrEmpty(sqlStringInsert))
            {
                try
                {
                    // Runs the command that already holds the per-agreement parameters added in
                    // the loop above.
                    SqlCommand dataCommand = insertCommand;
                    dataCommand.Connection = cmdConnection;
                    dataCommand.CommandType = CommandType.Text;

                    dataCommand.CommandText = String.Format(sqlStringInsert, Name);

                    // These parameters are added once, after the loop, and are shared by every
                    // INSERT in the batch.
                    dataCommand.Parameters.AddWithValue("@SearchOrderAgreementID", searchOrderAgreementID ?? "");
                    dataCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    // Reopens the connection that the duplicate-check step closed.
                    cmdConnection.Open();

                    // Executes the whole batch in one call. No rows are read from the returned
                    // reader.
                    SqlDataReader dataReader = dataCommand.ExecuteReader();
                }
                catch (SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                    // Returns false even though foundResult was already true, so a batch that
                    // failed is never reported as a hit.
                    return false;
                }
                finally
                {
                    cmdConnection.Close();
                }
            }

            // True only when at least one new result row was inserted by the batch.
            return foundResult;
        }

        /// <summary>
        /// Opens the bill divide dialog for the current bill. With no current bill selected, the
        /// click does nothing.
        /// </summary>
        private void buttonBillDivide_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentBill))
            {
                try
                {
                    // Checks that the bill key is numeric before opening the dialog. A bad value
                    // shows an error and leaves the current action unchanged.
                    Module1.g_int = Convert.ToInt64(currentBill);
                }
                catch (Exception)
                {
                    MessageBox.Show("currentBill is invalid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // currentAction is set only after the key has passed the check, so a bad key
                // leaves the form's state as it was.
                currentAction = Action.BillDivide;

                // The dialog is put into divide mode before it is shown.
                BillDivideForm.currentAction = BillDivide.Action.Divide;

                // The bill key travels to the dialog only through Module1.g_int, which is set
                // before the form is made visible.
                MakeFormVisible(BillDivideForm);
            }
        }

        /// <summary>
        /// Opens the comments dialog for the current bill. The shared key and record kind are both
        /// set before the dialog is shown.
        /// </summary>
        private void buttonBillComment_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentBill))
            {
                // Unlike the divide and merge handlers, a non-numeric key here throws instead of
                // showing a message.
                Module1.g_int = Convert.ToInt64(currentBill);
                // The second shared value tells the comments dialog which kind of record it
                // belongs to: 1 bill, 2 reminder, 3 credit bill, 4 payment.
                Module1.g_int2 = 1L;

                currentAction = Action.Comments;

                MakeFormVisible(CommentsForm);
            }
        }

        /// <summary>
        /// Same as the bill comment handler, but for the current reminder, with kind 2. A
        /// non-numeric reminder key throws.
        /// </summary>
        private void buttonBillremindComment_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentBillRemind))
            {
                Module1.g_int = Convert.ToInt64(currentBillRemind);
                Module1.g_int2 = 2L;

                currentAction = Action.Comments;

                MakeFormVisible(CommentsForm);
            }
        }

        /// <summary>
        /// Opens comments for the current credit bill with kind 3, following the same order of
        /// steps as the other comment handlers.
        /// </summary>
        private void buttonCreditBillComment_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentCreditBill))
            {
                Module1.g_int = Convert.ToInt64(currentCreditBill);
                Module1.g_int2 = 3L;

                currentAction = Action.Comments;

                MakeFormVisible(CommentsForm);
            }
        }

        /// <summary>
        /// Opens comments for the current payment with kind 4, following the same order of steps as
        /// the other comment handlers.
        /// </summary>
        private void buttonPaymentComment_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentPayment))
            {
                Module1.g_int = Convert.ToInt64(currentPayment);
                Module1.g_int2 = 4L;

                currentAction = Action.Comments;

                MakeFormVisible(CommentsForm);
            }
        }

        private void comboBoxCustomerInterest_TextChanged(object sender, EventArgs e)
        {
            bool ci_bool = true;

            // Only edits the user makes while the control has focus mark the customer as changed.
            // Text set by code does not.
            if (comboBoxCustomerInterest.Focused == ci_bool)
            {
                // Every customer-field handler here validates the control first and then flags the
                // customer record as changed.
                ValidateComboBoxChange(comboBoxCustomerInterest);

                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only when the user picks an item, so this handler has
        /// no focus check.
        /// </summary>
        private void comboBoxCustomerLateFee_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Clearing the fee choice also unticks the late-fee box, which then disables and
            // empties the combo box.
            if (string.IsNullOrEmpty(comboBoxCustomerLateFee.Text))
            {
                checkBoxCustomerLateFee.Checked = false;
            }

            ValidateComboBoxChange(comboBoxCustomerLateFee);

            CustomerTextBoxChanged();
        }

        /// <summary>
        /// Normalises and clamps the interest value when the field loses focus, then writes back
        /// the formatted text.
        /// </summary>
        private void comboBoxCustomerInterest_Leave(object sender, EventArgs e)
        {
            // Both comma and dot are turned into the local decimal separator so either key parses.
            // A value such as "1.234,5" then has two separators, fails to parse, and becomes 0.
            comboBoxCustomerInterest.Text = comboBoxCustomerInterest.Text.Replace(",", strDecimal);
            comboBoxCustomerInterest.Text = comboBoxCustomerInterest.Text.Replace(".", strDecimal);

            double munipulatedInterest_db = 0;

            try
            {
                // Parsing uses the current culture, which is why both separators were first turned
                // into strDecimal.
                munipulatedInterest_db = Convert.ToDouble(comboBoxCustomerInterest.Text);
            }
            catch (Exception)
            {
                munipulatedInterest_db = 0;
            }

            // Interest is clamped to 0..999; unparsable text also becomes 0.
            if (munipulatedInterest_db < 0)
            {
                munipulatedInterest_db = 0;
            }
            else if (munipulatedInterest_db > 999)
            {
                munipulatedInterest_db = 999;
            }

            double maxDecimal = munipulatedInterest_db;

            // The clamped value goes to ConvertToPrice as text under the #INTEREST format key.
            // Typing "-3" stores the formatted 0, and "1500" stores the formatted 999.
            comboBoxCustomerInterest.Text = ConvertToPrice("#INTEREST", "" + maxDecimal, false, false);
        }

        /// <summary>
        /// Marks the customer as changed only when the user ticks the box, but keeps the fee combo
        /// box in step with the box on every change.
        /// </summary>
        private void checkBoxCustomerLateFee_CheckedChanged(object sender, EventArgs e)
        {
            bool ci_bool = true;

            if (checkBoxCustomerLateFee.Focused == ci_bool)
            {
                ValidateCheckBoxChange(checkBoxCustomerLateFee);

                CustomerTextBoxChanged();
            }

            // Runs on every change, including ones made by code, so the fee combo box always
            // follows the checkbox state.
            if (checkBoxCustomerLateFee.Checked == ci_bool)
            {
                comboBoxCustomerLateFee.Enabled = true;
            }
            else
            {
                comboBoxCustomerLateFee.Enabled = false;
                // Emptying the text on untick means a fee can only be chosen while the box is
                // ticked.
                comboBoxCustomerLateFee.Text = "";
            }
        }

        /// <summary>
        /// Only a change the user makes while the box has focus marks the customer record as
        /// changed.
        /// </summary>
        private void checkBoxCustomerIgnore_CheckedChanged(object sender, EventArgs e)
        {
            bool ci_bool = true;

            if (checkBoxCustomerIgnore.Focused == ci_bool)
            {
                ValidateCheckBoxChange(checkBoxCustomerIgnore);

                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// Works like the divide handler: it checks that the key is numeric, sets the action, and
        /// shows the merge dialog. No dialog mode is set here.
        /// </summary>
        private void buttonBillMerge_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentBill))
            {
                try
                {
                    Module1.g_int = Convert.ToInt64(currentBill);
                }
                catch (Exception)
                {
                    MessageBox.Show("currentBill is invalid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                currentAction = Action.BillMerge;

                MakeFormVisible(BillMergeForm);
            }
        }

        /// <summary>
        /// No focus check, so ticks made by code also count as reminder edits and mark the reminder
        /// as changed.
        /// </summary>
        private void checkBoxBillRemindPaid2_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxBillRemindPaid2);

            BillRemindTextBoxChanged();
        }

        /// <summary>
        /// Like the paid box, this validates the change and marks the reminder record as changed on
        /// every change, not only on user input.
        /// </summary>
        private void checkBoxBillRemindTerminated2_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxBillRemindTerminated2);

            BillRemindTextBoxChanged();
        }

        /// <summary>
        /// Appends one line of text. Refresh forces an immediate repaint, so the text shows during
        /// long work without waiting for the message loop.
        /// </summary>
        private void TempText(string text)
        {
            textBoxTemp.Text = textBoxTemp.Text + text + "\r\n";
            textBoxTemp.Refresh();
        }

        /// <summary>
        /// Sets the action before showing the customer transaction form, the same order the other
        /// dialog openers use.
        /// </summary>
        private void ToolStripMenuItemCustomerTransaction_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerTransaction;

            MakeFormVisible(CustomerTransactionForm);
        }

        private void labelCustomerNumber_Click(object sender, EventArgs e)
        {

        }

        private void labelCustomerOrganisationNumber_Click(object sender, EventArgs e)
        {

        }

        private void labelCustomerName_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Every search-customer button sets the same action and opens the same dialog.
        /// X_LoadCustomerFromSearch later tells the callers apart only by which tab is visible.
        /// </summary>
        private void buttonCustomerSearchCustomer_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerSearch;

            MakeFormVisible(CustomerSearchForm);
        }

        /// <summary>
        /// Loads the customer whose ID is waiting in Module1.g_int, adds its number, organisation
        /// number and name to the customer lists, and fills the fields of whichever tab is showing.
        /// Does nothing when the value is -1.
        /// </summary>
        private void X_LoadCustomerFromSearch()
        {
            // -1 means no pending customer from the search dialog. The value is reset before
            // querying, so a customer is consumed only once.
            if (Module1.g_int != -1)
            {
                SqlConnection cmdConnection = new SqlConnection();
                cmdConnection = ConnectToDatabase(databaseConnection2);

                long cusid_long = Module1.g_int;
                Module1.g_int = -1;

                string cusCuNum_string = "";
                string cusCuOrgNum_string = "";
                string cusName_string = "";

                try
                {
                    SqlCommand dataCommand = new SqlCommand();
                    dataCommand.Connection = cmdConnection;
                    dataCommand.CommandType = CommandType.Text;

                    string sqlString = "";

                    // The ID is a long formatted into the SQL text, so the statement can only hold
                    // digits and an optional minus sign.
                    sqlString = "SELECT CustomerNumber,OrganisationNumber,Name FROM Customer WHERE CustomerID = '" + cusid_long.ToString() + "'";

                    dataCommand.CommandText = String.Format(sqlString, Name);

                    cmdConnection.Open();

                    SqlDataReader dataReader = dataCommand.ExecuteReader();

                    // When no customer matches, the three strings stay empty. Nothing is added to
                    // the lists, but the fields on the visible tab are still set to empty text.
                    if (dataReader.HasRows)
                    {
                        // Only the first row is read. CustomerID is expected to pick a single
                        // customer.
                        dataReader.Read();

                        cusCuNum_string = dataReader["CustomerNumber"].ToString();
                        cusCuOrgNum_string = dataReader["OrganisationNumber"].ToString();
                        cusName_string = dataReader["Name"].ToString();
                    }
                }
                catch (SqlException SQLex)
                {
                    // The error is reported and the method returns without touching the UI. The
                    // pending ID was already cleared, so it is not tried again.
                    SqlExceptionError(SQLex);
                    return;
                }
                finally
                {
                    cmdConnection.Close();
                }

                // While the combo boxes are not bulk-filled, the found values are added to every
                // customer list so the Text assignments below match an item. Repeated searches can
                // add duplicates.
                if (!fillCustomerComboBoxes)
                {
                    if (!string.IsNullOrEmpty(cusCuNum_string))
                    {
                        comboBoxOrderServiceCustomerNumber.Items.Add(cusCuNum_string);
                        comboBoxOrderAgreementCustomerNumber.Items.Add(cusCuNum_string);
                        comboBoxCustomerNumber.Items.Add(cusCuNum_string);
                        comboBoxTicketCustomerNumber.Items.Add(cusCuNum_string);
                        comboBoxOrderFeeCustomerNumber.Items.Add(cusCuNum_string);
                    }

                    if (!string.IsNullOrEmpty(cusCuOrgNum_string))
                    {
                        comboBoxOrderServiceOrganisationNumber.Items.Add(cusCuOrgNum_string);
                        comboBoxOrderAgreementOrganisationNumber.Items.Add(cusCuOrgNum_string);
                        comboBoxCustomerOrganisationNumber.Items.Add(cusCuOrgNum_string);
                        comboBoxTicketOrganisationNumber.Items.Add(cusCuOrgNum_string);
                        comboBoxOrderFeeOrganisationNumber.Items.Add(cusCuOrgNum_string);
                    }

                    if (!string.IsNullOrEmpty(cusName_string))
                    {
                        comboBoxOrderServiceCustomerName.Items.Add(cusName_string);
                        comboBoxOrderAgreementCustomerName.Items.Add(cusName_string);
                        comboBoxCustomerName.Items.Add(cusName_string);
                        comboBoxTicketCustomerName.Items.Add(cusName_string);
                        comboBoxOrderFeeCustomerName.Items.Add(cusName_string);
                    }
                }

                // Which fields get filled depends on the visible tab. On any other tab only the
                // combo-box lists change.
                if (tabControlMain.SelectedTab == tabPageMainCustomer)
                {
                    // On the customer tab the full record is loaded through LoadSelectedCustomer,
                    // using a condition built from the same numeric ID.
                    currentCustomer = "" + cusid_long;
                    LoadSelectedCustomer(" Customer.CustomerID = '" + cusid_long + "'");
                }
                else if (tabControlMain.SelectedTab == tabPageOrder && tabControlOrder.SelectedTab == tabPageOrderAgreement)
                {
                    // Each order sub-tab fills only its own three customer combo boxes with the
                    // values read above.
                    comboBoxOrderAgreementCustomerNumber.Text = cusCuNum_string;
                    comboBoxOrderAgreementOrganisationNumber.Text = cusCuOrgNum_string;
                    comboBoxOrderAgreementCustomerName.Text = cusName_string;
                }
                else if (tabControlMain.SelectedTab == tabPageOrder && tabControlOrder.SelectedTab == tabPageOrderService)
                {
                    comboBoxOrderServiceCustomerNumber.Text = cusCuNum_string;
                    comboBoxOrderServiceOrganisationNumber.Text = cusCuOrgNum_string;
                    comboBoxOrderServiceCustomerName.Text = cusName_string;
                }
                else if (tabControlMain.SelectedTab == tabPageOrder && tabControlOrder.SelectedTab == tabPageOrderFee)
                {
                    comboBoxOrderFeeCustomerNumber.Text = cusCuNum_string;
                    comboBoxOrderFeeOrganisationNumber.Text = cusCuOrgNum_string;
                    comboBoxOrderFeeCustomerName.Text = cusName_string;
                }
                else if (tabControlMain.SelectedTab == tabPageTicket)
                {
                    // On the ticket tab the same three values fill the ticket combo boxes.
                    comboBoxTicketCustomerNumber.Text = cusCuNum_string;
                    comboBoxTicketOrganisationNumber.Text = cusCuOrgNum_string;
                    comboBoxTicketCustomerName.Text = cusName_string;
                }
            }
        }

        private void buttonOrderServiceSearchCustomer_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerSearch;

            MakeFormVisible(CustomerSearchForm);
        }

        /// <summary>
        /// Turns off IntegralHeight and applies maxDropDown to each customer, reference and order
        /// combo box. Both properties are set for the same controls, so a new combo box has to be
        /// added to both groups to behave the same.
        /// </summary>
        private void SetComboBoxMaxDropDown()
        {
            comboBoxOrderServiceCustomerNumber.IntegralHeight = false;
            comboBoxOrderServiceOrganisationNumber.IntegralHeight = false;
            comboBoxOrderServiceCustomerName.IntegralHeight = false;

            comboBoxOrderAgreementCustomerNumber.IntegralHeight = false;
            comboBoxOrderAgreementOrganisationNumber.IntegralHeight = false;
            comboBoxOrderAgreementCustomerName.IntegralHeight = false;

            comboBoxCustomerNumber.IntegralHeight = false;
            comboBoxCustomerOrganisationNumber.IntegralHeight = false;
            comboBoxCustomerName.IntegralHeight = false;

            comboBoxCustomerOurReference.IntegralHeight = false;
            comboBoxCustomerYourReference.IntegralHeight = false;

            comboBoxTicketCustomerNumber.IntegralHeight = false;
            comboBoxTicketOrganisationNumber.IntegralHeight = false;
            comboBoxTicketCustomerName.IntegralHeight = false;

            comboBoxOrderFeeCustomerNumber.IntegralHeight = false;
            comboBoxOrderFeeOrganisationNumber.IntegralHeight = false;
            comboBoxOrderFeeCustomerName.IntegralHeight = false;


            comboBoxOrderServiceOurReference.IntegralHeight = false;
            comboBoxOrderServiceYourReference.IntegralHeight = false;
            comboBoxOrderAgreementOurReference.IntegralHeight = false;
            comboBoxOrderAgreementYourReference.IntegralHeight = false;
            comboBoxOrderServiceNumber.IntegralHeight = false;
            comboBoxOrderServiceName.IntegralHeight = false;
            comboBoxOrderAgreementNumber.IntegralHeight = false;
            comboBoxOrderAgreementName.IntegralHeight = false;
            comboBoxOrderFeeNumber.IntegralHeight = false;
            comboBoxOrderFeeName.IntegralHeight = false;

            comboBoxOrderServiceCustomerNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderServiceOrganisationNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderServiceCustomerName.MaxDropDownItems = maxDropDown;

            comboBoxOrderAgreementCustomerNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderAgreementOrganisationNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderAgreementCustomerName.MaxDropDownItems = maxDropDown;

            comboBoxCustomerNumber.MaxDropDownItems = maxDropDown;
            comboBoxCustomerOrganisationNumber.MaxDropDownItems = maxDropDown;
            comboBoxCustomerName.MaxDropDownItems = maxDropDown;

            comboBoxCustomerOurReference.MaxDropDownItems = maxDropDown;
            comboBoxCustomerYourReference.MaxDropDownItems = maxDropDown;

            comboBoxTicketCustomerNumber.MaxDropDownItems = maxDropDown;
            comboBoxTicketOrganisationNumber.MaxDropDownItems = maxDropDown;
            comboBoxTicketCustomerName.MaxDropDownItems = maxDropDown;

            comboBoxOrderFeeCustomerNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderFeeOrganisationNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderFeeCustomerName.MaxDropDownItems = maxDropDown;



            comboBoxOrderServiceOurReference.MaxDropDownItems = maxDropDown;
            comboBoxOrderServiceYourReference.MaxDropDownItems = maxDropDown;
            comboBoxOrderAgreementOurReference.MaxDropDownItems = maxDropDown;
            comboBoxOrderAgreementYourReference.MaxDropDownItems = maxDropDown;
            comboBoxOrderServiceNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderServiceName.MaxDropDownItems = maxDropDown;
            comboBoxOrderAgreementNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderAgreementName.MaxDropDownItems = maxDropDown;
            comboBoxOrderFeeNumber.MaxDropDownItems = maxDropDown;
            comboBoxOrderFeeName.MaxDropDownItems = maxDropDown;
        }

        /// <summary>
        /// Builds the TOP clauses used to limit search results. Each string has spaces on both
        /// sides so that it can be placed straight after SELECT. loggedInUser must already be
        /// loaded, since every area reads the user's limits.
        /// </summary>
        private void SetStringSqlRowMax()
        {
            // Each per-area TOP limit is the smaller of the global maximum and the user's own
            // limit. With a global 500 and a user order limit of 200, orders use TOP 200.
            strSqlRowMax = " TOP " + searchMaxResults + " ";

            // When the two limits are equal, the else branch is taken and the global value is
            // used. The result is the same number either way.
            if (searchMaxResults > loggedInUser.CustomerMaxSearchResults)
            {
                strSqlRowMaxCustomer = " TOP " + loggedInUser.CustomerMaxSearchResults + " ";
            }
            else
            {
                strSqlRowMaxCustomer = " TOP " + searchMaxResults + " ";
            }

            if (searchMaxResults > loggedInUser.OrderMaxSearchResults)
            {
                strSqlRowMaxOrder = " TOP " + loggedInUser.OrderMaxSearchResults + " ";
            }
            else
            {
                strSqlRowMaxOrder = " TOP " + searchMaxResults + " ";
            }

            if (searchMaxResults > loggedInUser.BillMaxSearchResults)
            {
                strSqlRowMaxBill = " TOP " + loggedInUser.BillMaxSearchResults + " ";
            }
            else
            {
                strSqlRowMaxBill = " TOP " + searchMaxResults + " ";
            }

            if (searchMaxResults > loggedInUser.PaymentMaxSearchResults)
            {
                strSqlRowMaxPayment = " TOP " + loggedInUser.PaymentMaxSearchResults + " ";
            }
            else
            {
                strSqlRowMaxPayment = " TOP " + searchMaxResults + " ";
            }

            if (searchMaxResults > loggedInUser.DocumentMaxSearchResults)
            {
                strSqlRowMaxDocument = " TOP " + loggedInUser.DocumentMaxSearchResults + " ";
            }
            else
            {
                strSqlRowMaxDocument = " TOP " + searchMaxResults + " ";
            }

            if (searchMaxResults > loggedInUser.OfferMaxSearchResults)
            {
                strSqlRowMaxOffer = " TOP " + loggedInUser.OfferMaxSearchResults + " ";
            }
            else
            {
                strSqlRowMaxOffer = " TOP " + searchMaxResults + " ";
            }
        }

        private void buttonOrderAgreementSearchCustomer_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerSearch;

            MakeFormVisible(CustomerSearchForm);
        }

        private void buttonOrderFeeSearchCustomer_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerSearch;

            MakeFormVisible(CustomerSearchForm);
        }

        private void buttonTicketSearchCustomer_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerSearch;

            MakeFormVisible(CustomerSearchForm);
        }

        /// <summary>
        /// Returns true whenever the probe query runs, with or without rows, and false only on a
        /// SqlException. The value read from the row is not used.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool TestSqlConnection()
        {
            SqlCommand dataCommand;

            SqlConnection cmdConnection = new SqlConnection();
            cmdConnection = ConnectToDatabase(databaseConnection2);

            bool foundResult_bool = false;

            try
            {
                dataCommand = new SqlCommand();
                dataCommand.Connection = cmdConnection;
                dataCommand.CommandType = CommandType.Text;

                string sqlString = "";

                sqlString = "SELECT TOP 1 CustomerID FROM Customer";

                dataCommand.CommandText = String.Format(sqlString, Name);

                // Opens the connection through TryToConnect instead of Open.
                TryToConnect(cmdConnection, false);

                SqlDataReader dataReader = dataCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    foundResult_bool = true;

                    dataReader.Read();

                    string cshuSearchString = dataReader["CustomerID"].ToString();
                }
                else
                {
                    foundResult_bool = true;
                }
            }
            catch (SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return false;
            }
            finally
            {
                cmdConnection.Close();
            }

            return foundResult_bool;
        }

        /// <summary>
        /// Probes the database once when the program starts. The initialSqlTest flag turns every
        /// later call into a quick false after the first failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool InitialTestSqlConnection()
        {
            // Once the first test fails, every later call returns false without touching the
            // database.
            if (!initialSqlTest)
            {
                return false;
            }

            SqlCommand dataCommand;

            bool foundResult_bool = false;

            SqlConnection cmdConnection = new SqlConnection();
            cmdConnection = ConnectToDatabase(databaseConnection2);

            // ProcessStop is called on both the success and the SQL-error path to match this
            // start. Other exceptions skip it.
            ProcessStart();

            try
            {
                dataCommand = new SqlCommand();
                dataCommand.Connection = cmdConnection;
                dataCommand.CommandType = CommandType.Text;

                string sqlString = "";

                sqlString = "SELECT TOP 1 CustomerID FROM Customer";

                dataCommand.CommandText = String.Format(sqlString, Name);

                cmdConnection.Open();

                SqlDataReader dataReader = dataCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    foundResult_bool = true;

                    dataReader.Read();

                    string Test = dataReader["CustomerID"].ToString();
                }
                else
                {
                    foundResult_bool = true;
                }
            }
            catch (SqlException SQLex)
            {
                // The flag is cleared before the error is reported, so later calls return false
                // even if the report itself shows UI.
                initialSqlTest = false;
                ProcessStop();
                SqlExceptionError(SQLex);
                // foundResult_bool is still false here, because it is set only after the reader
                // has opened.
                return foundResult_bool;
            }
            finally
            {
                cmdConnection.Close();
            }

            ProcessStop();

            return foundResult_bool;
        }

        /// <summary>
        /// Flags the agreement as changed only on user input. It mirrors the date into the text box
        /// when text syncing is on, and always recalculates the agreement dates.
        /// </summary>
        private void dateTimePickerOrderAgreementBillStartDate_ValueChanged(object sender, EventArgs e)
        {
            bool ci_bool = true;

            if (dateTimePickerOrderAgreementBillStartDate.Focused == ci_bool)
            {
                ValidateLabelChange(labelOrderAgreementBillStartDate);

                OrderAgreementTextBoxChanged();
            }

            // Mirrors the picker value into the text box only while text syncing is on.
            if (boolChangeText == ci_bool)
            {
                DateTime timePeriod_dtm = dateTimePickerOrderAgreementBillStartDate.Value;

                // ToShortDateString formats the date with the current culture, matching the
                // culture used by the other date fields here.
                textBoxOrderAgreementBillStart.Text = timePeriod_dtm.ToShortDateString();
            }

            // Runs on every value change, including changes made by code and changes made while
            // syncing is off.
            RecalculateOrderAgreementDates();
        }

        private void buttonTemplateServiceSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            // Re-disables the button whenever something enables it, as long as the user lacks the
            // right. The same rule applies to the other template buttons below.
            if (loggedInUser.TemplateSaveNew == UserAccess.None)
            {
                buttonTemplateServiceSaveNew.Enabled = false;
            }
        }

        /// <summary>
        /// Blocks enabling while the user has no right to save changes to templates.
        /// </summary>
        private void buttonTemplateServiceSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.TemplateSaveChanges == UserAccess.None)
            {
                buttonTemplateServiceSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Blocks enabling while the user has no right to delete templates.
        /// </summary>
        private void buttonTemplateServiceDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.TemplateDelete == UserAccess.None)
            {
                buttonTemplateServiceDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The agreement save-new button checks the same TemplateSaveNew right as the service
        /// button.
        /// </summary>
        private void buttonTemplateAgreementSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.TemplateSaveNew == UserAccess.None)
            {
                buttonTemplateAgreementSaveNew.Enabled = false;
            }
        }
    }
}
