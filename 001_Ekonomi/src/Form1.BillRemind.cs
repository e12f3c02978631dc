/*
 * Runs the reminder screen of the main form: it fills the reminder list from SQL Server, loads,
 * edits, saves and marks single reminders inactive, and jumps to the linked bill or customer.
 * Search and navigation handlers build extra WHERE text that BillRemindListUpdate appends to a
 * fixed join of BillRemind, Bill and Customer, while activating a row hands a Number filter to
 * LoadSelectedBillRemind. An edited field is recognised by a ForeColor equal to colorChangedText;
 * BillRemindSaveChanges writes history and the UPDATE from those fields, and BillRemindSaved sets
 * them back to colorSavedText. The shared field currentBillRemind holds the BillRemindID that save
 * and delete act on, and BillRemindClear empties it. Each database step in these methods opens the
 * connection from ConnectToDatabase and closes it again in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Data.OleDb;
using System.Management;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        //**********************************************
        //
        // Functions and controls for BillRemind
        //
        //**********************************************
        private void checkBoxCustomerFee_CheckedChanged(object sender, EventArgs e)
        {
            bool boolTrue = new bool();
            boolTrue = true;

            // Only a change made while the box has focus marks the form as edited, so setting
            // Checked from code skips the change marking but still runs the enable logic below.
            if (checkBoxCustomerFee.Focused == boolTrue)
            {
                ValidateCheckBoxChange(checkBoxCustomerFee);
                CustomerTextBoxChanged();
            }

            // The fee combo box is usable only while the box is checked, and unchecking also
            // empties its text.
            if (checkBoxCustomerFee.Checked == boolTrue)
            {
                comboBoxCustomerFee.Enabled = true;
            }
            else
            {
                comboBoxCustomerFee.Enabled = false;
                comboBoxCustomerFee.Text = "";
            }
        }
        /// <summary>
        /// Rebuilds listViewBillRemind from scratch. sqlString is raw WHERE text that is appended
        /// after the fixed join and must start with " AND". A non-empty customerGroup adds the
        /// CustomerGroup and CustomerGroupPost tables and limits the rows to customers with an
        /// active membership in that group.
        /// </summary>
        private void BillRemindListUpdate(string sqlString, string customerGroup)
        {
            ProcessStart();

            listViewBillRemind.Items.Clear();

            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            string strOrderCustomerGroup = "";
            string strOrder = "";

            // For example, customerGroup "A", sqlString " AND BillRemind.Paid = 'True'" and
            // sqlOrderResults "DESC" give FROM BillRemind, Bill, Customer,CustomerGroup,
            // CustomerGroupPost, then the join, the group test, the Paid test and finally ORDER BY
            // BillRemind.Number DESC.
            string strSqlCompanyCustomerGroupPost = "";
            if (customerGroup != "")
            {
                strSqlCompanyCustomerGroupPost = ",CustomerGroup, CustomerGroupPost";
                strOrderCustomerGroup = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @customerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
            }

            strOrder = "";
            // An empty sqlOrderResults leaves the ORDER BY out, so the database returns the rows
            // in whatever order it chooses.
            if (sqlOrderResults != "")
            {
                strOrder = " ORDER BY BillRemind.Number " + sqlOrderResults;
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                string strSqlCompanyFiscalYears = "";

                // strSqlRowMaxBill is placed directly after SELECT with no separator, so it has to
                // be empty or end in a space. Only rows with BillRemind.Active = 'True' are
                // listed, which is how rows marked inactive by BillRemindDelete disappear.
                strSqlCompanyFiscalYears = "SELECT " + strSqlRowMaxBill + "BillRemind.Number,BillRemind.BillDate AS 'BillRemindDate',BillRemind.DueDate AS 'BillRemindDueDate',Bill.Paid,Bill.BillNumber,Bill.BillDate,Bill.DueDate,Customer.Name,Customer.CustomerNumber FROM BillRemind, Bill, Customer" + strSqlCompanyCustomerGroupPost + " WHERE BillRemind.Active = 'True' AND Bill.CustomerID = Customer.CustomerID AND BillRemind.BillID = Bill.BillID " + strOrderCustomerGroup + sqlString + strOrder;
                cmd.CommandText = string.Format(strSqlCompanyFiscalYears, Name);
                // The parameter is added only when the group clause that uses @customerGroup is
                // present in the text.
                if (customerGroup != "")
                {
                    cmd.Parameters.AddWithValue("@customerGroup", customerGroup ?? "");
                }

                connection.Open();

                SqlDataReader thisReader = cmd.ExecuteReader();

                if (thisReader.HasRows)
                {
                    while (thisReader.Read())
                    {
                        // The argument order has to match the parameter order of
                        // BillRemindAddItem. The Paid column is read as text and must be "True" or
                        // "False" for Convert.ToBoolean.
                        BillRemindAddItem(
                            thisReader["Number"].ToString(),
                            thisReader["BillRemindDate"].ToString(),
                            thisReader["BillRemindDueDate"].ToString(),
                            thisReader["BillNumber"].ToString(),
                            thisReader["BillDate"].ToString(),
                            thisReader["DueDate"].ToString(),
                            thisReader["CustomerNumber"].ToString(),
                            thisReader["Name"].ToString(),
                            Convert.ToBoolean(thisReader["Paid"].ToString()));
                    }
                }
            }
            catch (SqlException exc)
            {
                // On a SqlException the error is reported and the method returns before the log
                // entry is written.
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                connection.Close();
            }

            // One MultiSelect log entry with id "-1" is written for the whole list, not one for
            // each row.
            InsertLogEntry(SqlTransactionType.MultiSelect, "BillRemind", "-1");

            ProcessStop();
        }
        /// <summary>
        /// Convenience overload for callers with no customer group filter.
        /// </summary>
        private void BillRemindListUpdate(string sqlString)
        {
            BillRemindListUpdate(sqlString, "");
        }
        /// <summary>
        /// Adds one list row. The column order set here (number, reminder date, reminder due date,
        /// bill number, bill date, due date, customer number, name, paid) is the one
        /// BillRemindListUpdateCurrentList writes by index 0 to 8, so both methods must change
        /// together.
        /// </summary>
        private void BillRemindAddItem(
            string number,
            string remindDate,
            string remindDueDate,
            string billNumber,
            string billDate,
            string dueDate,
            string customerNumber,
            string customerName,
            bool Paid)
        {
            // Each date is parsed with the current culture and written back as a short date. Text
            // that cannot be parsed, including an empty value, is shown as "Wrong format" instead
            // of stopping the fill.
            try
            {
                DateTime dateTemp = Convert.ToDateTime(remindDate);
                remindDate = Convert.ToString(dateTemp.ToShortDateString());
            }
            catch (Exception)
            {
                remindDate = "Wrong format";
            }

            try
            {
                DateTime dateTemp = Convert.ToDateTime(billDate);
                billDate = Convert.ToString(dateTemp.ToShortDateString());
            }
            catch (Exception)
            {
                billDate = "Wrong format";
            }

            try
            {
                DateTime dateTemp = Convert.ToDateTime(remindDueDate);
                remindDueDate = Convert.ToString(dateTemp.ToShortDateString());
            }
            catch (Exception)
            {
                remindDueDate = "Wrong format";
            }

            try
            {
                DateTime dateTemp = Convert.ToDateTime(dueDate);
                dueDate = Convert.ToString(dateTemp.ToShortDateString());
            }
            catch (Exception)
            {
                dueDate = "Wrong format";
            }

            // The paid flag is shown as the localised yes or no text held in strStandard_Yes and
            // strStandard_No.
            string okString = "";
            if (Paid == false)
            {
                okString = strStandard_No;
            }
            else
            {
                okString = strStandard_Yes;
            }

            ListViewItem lvi = new ListViewItem();
            lvi.Text = number;
            lvi.SubItems.Add(remindDate);
            lvi.SubItems.Add(remindDueDate);
            lvi.SubItems.Add(billNumber);
            lvi.SubItems.Add(billDate);
            lvi.SubItems.Add(dueDate);
            lvi.SubItems.Add(customerNumber);
            lvi.SubItems.Add(customerName);
            lvi.SubItems.Add(okString);
            listViewBillRemind.Items.Add(lvi);
            IDisposable disposableItem = (object)lvi as IDisposable;
            if (disposableItem != null)
            {
                disposableItem.Dispose();
            }
        }
        private void textBoxBillRemindCustomerName_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Marks the collect box as changed and runs the bill form's change handling.
        /// </summary>
        private void checkBoxBillCollect_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxBillCollect);
            BillTextBoxChanged();
        }
        private void buttonBillRemindSaveChanges_Click(object sender, EventArgs e)
        {
            BillRemindSaveChanges();
        }
        private void buttonBillRemindDelete_Click(object sender, EventArgs e)
        {
            BillRemindDelete();
        }
        private void buttonBillRemindClear_Click(object sender, EventArgs e)
        {
            BillRemindClear();
        }
        /// <summary>
        /// Opens the bill whose number appears on the loaded reminder. Apostrophes are doubled so
        /// that the number stays inside the quoted literal, and the sub tab is selected before the
        /// main tab.
        /// </summary>
        private void buttonBillRemindBill_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(textBoxBillRemindBillNumber.Text))
            {
                LoadSelectedBill(" Bill.BillNumber = '" + EscapeSqlLiteral(textBoxBillRemindBillNumber.Text) + "'");

                tabControlBill.SelectedTab = tabPageBill;
                tabControlMain.SelectedTab = tabPageMainBill;
            }
        }
        /// <summary>
        /// The lookup is done by customer number, and it runs only while the customer name box
        /// holds text.
        /// </summary>
        private void buttonBillRemindCustomer_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(textBoxBillRemindCustomerName.Text))
            {
                LoadSelectedCustomer(" Customer.CustomerNumber = '" + EscapeSqlLiteral(textBoxBillRemindCustomerNumber.Text) + "'");

                tabControlCustomer.SelectedTab = tabPageCustomer;
                tabControlMain.SelectedTab = tabPageMainCustomer;
            }
        }
        /// <summary>
        /// Builds the filter text for BillRemindListUpdate from the search boxes. Each pair of
        /// opposite boxes is an if/else, so when both are checked only the first applies, and when
        /// neither is checked that column is not filtered.
        /// </summary>
        private void buttonBillRemindSearch_Click_1(object sender, EventArgs e)
        {
            bool boolTrue = new bool();
            boolTrue = true;

            string sqlQuery = "";

            if (checkBoxBillRemindSearchDate.Checked == boolTrue)
            {
                // Both ends of the date range are inclusive, and the values go through
                // ConvertToSqlDate before being quoted.
                DateTime dateTimeFrom = dateTimePickerBillRemindDateFrom.Value;
                DateTime dateTimeTo = dateTimePickerBillRemindDateTo.Value;

                sqlQuery += " AND BillRemind.BillDate >= '" + ConvertToSqlDate(dateTimeFrom) + "' AND BillRemind.BillDate <= '" + ConvertToSqlDate(dateTimeTo) + "'";
            }

            // For example, with Paid and NotPaid both checked and nothing else, the query gets
            // only " AND BillRemind.Paid = 'True'".
            if (checkBoxBillRemindSearchPaid.Checked == boolTrue)
            {
                sqlQuery += " AND BillRemind.Paid = 'True'";
            }
            else if (checkBoxBillRemindSearchNotPaid.Checked == boolTrue)
            {
                sqlQuery += " AND BillRemind.Paid = 'False'";
            }

            if (checkBoxBillRemindSearchTerminated.Checked == boolTrue)
            {
                sqlQuery += " AND BillRemind.Terminated = 'True'";
            }
            else if (checkBoxBillRemindSearchNotTerminated.Checked == boolTrue)
            {
                sqlQuery += " AND BillRemind.Terminated = 'False'";
            }

            if (checkBoxBillRemindSearchBilled.Checked == boolTrue)
            {
                sqlQuery += " AND BillRemind.Billed = 'True'";
            }
            else if (checkBoxBillRemindSearchNotBilled.Checked == boolTrue)
            {
                sqlQuery += " AND BillRemind.Billed = 'False'";
            }

            BillRemindListUpdate(sqlQuery);
        }
        private void checkBoxBillRemindBilled_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxBillRemindBilled);
            BillRemindTextBoxChanged();
        }
        /// <summary>
        /// Each new reminder date moves the earliest selectable due date to the following day, so
        /// the due date picker cannot offer a day on or before the reminder date.
        /// </summary>
        private void dateTimePickerBillRemindDate_ValueChanged(object sender, EventArgs e)
        {
            bool boolTrue = new bool();
            boolTrue = true;

            DateTime dateTimeTo;
            DateTime dateTimeStart = dateTimePickerBillRemindDate.Value;

            dateTimeTo = dateTimeStart.AddDays(1);

            dateTimePickerBillRemindDueDate.MinDate = dateTimeTo;

            // The date is marked as edited only while the picker has focus, so a value set from
            // code, for example by BillRemindClear, does not count as a change.
            if (dateTimePickerBillRemindDate.Focused == boolTrue)
            {
                ValidateLabelChange(labelBillRemindDate);
                BillRemindTextBoxChanged();
            }
        }
        /// <summary>
        /// Same focus rule as for the reminder date: only a user edit turns the label to the
        /// changed colour that BillRemindSaveChanges checks.
        /// </summary>
        private void dateTimePickerBillRemindDueDate_ValueChanged(object sender, EventArgs e)
        {
            bool boolTrue = new bool();
            boolTrue = true;

            if (dateTimePickerBillRemindDueDate.Focused == boolTrue)
            {
                ValidateLabelChange(labelBillRemindDueDate);
                BillRemindTextBoxChanged();
            }
        }
        /// <summary>
        /// ProcessStart and ProcessStop wrap the load of the selected reminder into the edit
        /// fields.
        /// </summary>
        private void listViewBillRemind_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectBillRemind(listViewBillRemind);
            ProcessStop();
        }

        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, labels, clear) act on it.
        private void listViewBillRemind_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.BillRemind;
            if (e.Button == MouseButtons.Right)
            {
                // The menu is opened at the click point after conversion to screen coordinates.
                ShowContextMenu(listViewBillRemind, listViewBillRemind.PointToScreen(e.Location), true);
            }
        }
        /// <summary>
        /// Saves the loaded reminder in a fixed order. It first detects a change of number and
        /// rejects a number another reminder already uses, then records history for the fields in
        /// changed colour, runs the UPDATE, resets the changed colours and finally refreshes the
        /// list row.
        /// </summary>
        private void BillRemindSaveChanges()
        {
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            string sqlCommand1 = "";
            string sqlCheck = "";
            string previousNumber = "";

            try
            {
                SqlCommand cmdCheck = new SqlCommand();
                cmdCheck.Connection = connection;
                cmdCheck.CommandType = CommandType.Text;

                // Reads the stored number of the current reminder. previousNumber is set only when
                // it differs from the text box, so it stays empty when the number is unchanged or
                // no row is found.
                sqlCheck = "SELECT Number FROM BillRemind WHERE BillRemindID = @billRemindID";
                cmdCheck.CommandText = string.Format(sqlCheck, Name);
                cmdCheck.Parameters.AddWithValue("@billRemindID", currentBillRemind ?? "");

                connection.Open();

                SqlDataReader thisReaderCheck = cmdCheck.ExecuteReader();

                if (thisReaderCheck.HasRows)
                {
                    thisReaderCheck.Read();
                    if (thisReaderCheck["Number"].ToString() != textBoxBillRemindNumber.Text)
                    {
                        previousNumber = thisReaderCheck["Number"].ToString();
                    }
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Example: stored number 12 and text box 13 set previousNumber to "12". The save stops
            // if any other BillRemindID already has number 13; otherwise the list row text changes
            // from 12 to 13.
            if (previousNumber != "")
            {
                try
                {
                    SqlCommand cmdCheck = new SqlCommand();
                    cmdCheck.Connection = connection;
                    cmdCheck.CommandType = CommandType.Text;

                    string sqlCheckNumber = "";
                    // The query excludes the reminder's own id and does not test Active, so
                    // inactive reminders also block a number.
                    sqlCheckNumber = "SELECT Number FROM BillRemind WHERE BillRemindID != @billRemindID AND Number = @number";
                    cmdCheck.CommandText = string.Format(sqlCheckNumber, Name);
                    cmdCheck.Parameters.AddWithValue("@billRemindID", currentBillRemind ?? "");
                    cmdCheck.Parameters.AddWithValue("@number", textBoxBillRemindNumber.Text);

                    connection.Open();

                    SqlDataReader thisReaderCheckNumber = cmdCheck.ExecuteReader();

                    if (thisReaderCheckNumber.HasRows)
                    {
                        thisReaderCheckNumber.Read();

                        string checkNumber = thisReaderCheckNumber["Number"].ToString();

                        string message9 = "";

                        // The message text depends on selectedLanguage, and any code not listed
                        // here falls through to the last branch.
                        if (selectedLanguage == "en")
                        {
                            message9 = "A reminder with the same number already exists.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            message9 = "En påminnelse med samme nummer eksisterer allerede.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            message9 = "Der findes allerede en påmindelse med samme nummer.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            message9 = "Samalla numerolla on jo muistutus.";
                        }
                        else
                        {
                            message9 = "En påminnelse med samma nummer finns redan.";
                        }

                        MessageBox.Show(message9, GetMessageTitle(message9), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        connection.Close();
                        // Returning here leaves the database, the history and the changed colours
                        // as they were, so the user can correct the number and save again.
                        return;
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return;
                }
                finally
                {
                    connection.Close();
                }
                // The list row must be renamed before the refresh at the end, because
                // BillRemindListUpdateCurrentList finds rows by matching their text against the
                // new number.
                ChangeTextInListView(listViewBillRemind, 0, previousNumber, textBoxBillRemindNumber.Text);
            }

            ProcessStart();

            DateTime modifiedTime = DateTime.Now;
            string historyID = "";
            // A single history header is created with one timestamp, and each changed field below
            // adds an entry under it. modifiedTime is also written to DateModified, so the history
            // and the row carry the same time.
            historyID = HistoryAdd(modifiedTime, "BillRemind", currentBillRemind);


            // A ForeColor equal to colorChangedText is the only marker of an edited field, so a
            // field whose colour was not changed gets no history entry even though the UPDATE
            // still writes its current value.
            if (textBoxBillRemindCount.ForeColor == colorChangedText)
            {
                HistoryAddInt(historyID, modifiedTime, "BillRemind", currentBillRemind, "Count", textBoxBillRemindCount.Text);
            }

            if (textBoxBillRemindNumber.ForeColor == colorChangedText)
            {
                HistoryAddInt(historyID, modifiedTime, "BillRemind", currentBillRemind, "Number", textBoxBillRemindNumber.Text);
            }

            if (labelBillRemindDate.ForeColor == colorChangedText)
            {
                DateTime dateTimeTemp = dateTimePickerBillRemindDate.Value;
                HistoryAddDate(historyID, modifiedTime, "BillRemind", currentBillRemind, "BillDate", dateTimeTemp);
            }

            if (labelBillRemindDueDate.ForeColor == colorChangedText)
            {
                DateTime dateTimeTemp = dateTimePickerBillRemindDueDate.Value;
                HistoryAddDate(historyID, modifiedTime, "BillRemind", currentBillRemind, "DueDate", dateTimeTemp);
            }

            if (checkBoxBillRemindBilled.ForeColor == colorChangedText)
            {
                HistoryAddBoolean(historyID, modifiedTime, "BillRemind", currentBillRemind, "Billed", checkBoxBillRemindBilled.Checked);
            }

            if (checkBoxBillRemindPaid2.ForeColor == colorChangedText)
            {
                HistoryAddBoolean(historyID, modifiedTime, "BillRemind", currentBillRemind, "Paid", checkBoxBillRemindPaid2.Checked);
            }

            if (checkBoxBillRemindTerminated2.ForeColor == colorChangedText)
            {
                HistoryAddBoolean(historyID, modifiedTime, "BillRemind", currentBillRemind, "Terminated", checkBoxBillRemindTerminated2.Checked);
            }

            try
            {
                SqlCommand cmd1 = new SqlCommand();
                cmd1.Connection = connection;
                cmd1.CommandType = CommandType.Text;

                // The UPDATE writes every field, changed or not. The check box states go in as
                // 'True' or 'False' from bool.ToString, the dates go through the SQL date
                // converters, and the number, count, user and id are parameters.
                sqlCommand1 = "UPDATE BillRemind SET Number = @number, Billed = '" + checkBoxBillRemindBilled.Checked + "', Paid = '" + checkBoxBillRemindPaid2.Checked + "', Terminated = '" + checkBoxBillRemindTerminated2.Checked + "', BillDate = '" + ConvertToSqlDate(dateTimePickerBillRemindDate.Value) + "', DueDate = '" + ConvertToSqlDate(dateTimePickerBillRemindDueDate.Value) + "', Count = @count, DateModified = '" + ConvertToSqlDateTime(modifiedTime) + "', UserModified = @userModified WHERE BillRemindID = @billRemindID";
                cmd1.CommandText = string.Format(sqlCommand1, Name);
                cmd1.Parameters.AddWithValue("@number", textBoxBillRemindNumber.Text);
                cmd1.Parameters.AddWithValue("@count", textBoxBillRemindCount.Text);
                cmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                cmd1.Parameters.AddWithValue("@billRemindID", currentBillRemind ?? "");

                connection.Open();
                int result = cmd1.ExecuteNonQuery();

            }
            catch (SqlException exc)
            {
                // A failed UPDATE returns before BillRemindSaved and HistoryInsertSqlQuery, so the
                // fields stay marked as changed and the prepared history is not inserted by this
                // call.
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Resetting the colours first disables the save button, and HistoryInsertSqlQuery is
            // then reached only after a successful UPDATE.
            BillRemindSaved();
            HistoryInsertSqlQuery();

            BillRemindListUpdateCurrentList(textBoxBillRemindNumber.Text, listViewBillRemind);

            InsertLogEntry(SqlTransactionType.Update, "BillRemind", currentBillRemind);

            ProcessStop();
        }
        /// <summary>
        /// Refreshes list rows in place from the database. A non-empty strCheck updates only rows
        /// whose text equals it; an empty strCheck updates every row.
        /// </summary>
        private void BillRemindListUpdateCurrentList(string strCheck, ListView listView)
        {
            // A full refresh is skipped when a positive intUpdateCurrentListMax is smaller than
            // the row count. For example, a limit of 200 with 350 rows returns at once, and a
            // limit of 0 never skips.
            if (strCheck == "" && intUpdateCurrentListMax > 0 && intUpdateCurrentListMax < listView.Items.Count)
            {
                return;
            }

            int intMaxItems = listView.Items.Count;

            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            // Every matching row gets its own query, opening and closing the connection each time,
            // so a full refresh costs one round trip per row. All rows with equal text are
            // refreshed, not just the first.
            for (int i = 0; i < intMaxItems; i++)
            {
                if (strCheck == listView.Items[i].Text || strCheck == "")
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = connection;
                        cmd.CommandType = CommandType.Text;
                        string sqlQuery = "";


                        string strPaid = "";
                        // The lookup is by reminder number and does not test Active. When no row
                        // is found, the list item keeps its old values.
                        sqlQuery = "SELECT BillRemind.Number,BillRemind.BillDate AS 'BillRemindDate',BillRemind.DueDate AS 'BillRemindDueDate',Bill.BillNumber,Bill.BillDate,Bill.DueDate,Bill.Paid,Customer.Name,Customer.CustomerNumber FROM BillRemind, Bill, Customer WHERE Bill.CustomerID = Customer.CustomerID AND BillRemind.BillID = Bill.BillID AND BillRemind.Number = @number";
                        cmd.CommandText = string.Format(sqlQuery, Name);
                        cmd.Parameters.AddWithValue("@number", listView.Items[i].Text);

                        connection.Open();

                        SqlDataReader thisReader = cmd.ExecuteReader();

                        if (thisReader.HasRows)
                        {
                            thisReader.Read();

                            if (Convert.ToBoolean(thisReader["Paid"].ToString()) == false)
                            {
                                strPaid = strStandard_No;
                            }
                            else
                            {
                                strPaid = strStandard_Yes;
                            }
                            // Sub item indexes 0 to 8 follow the column order built in
                            // BillRemindAddItem.
                            listView.Items[i].SubItems[0].Text = thisReader["Number"].ToString();

                            DateTime dateTimeBillRemindDate;
                            dateTimeBillRemindDate = Convert.ToDateTime(thisReader["BillRemindDate"].ToString());
                            listView.Items[i].SubItems[1].Text = dateTimeBillRemindDate.ToShortDateString(); ;

                            DateTime dateTimeBillRemindDueDate;
                            dateTimeBillRemindDueDate = Convert.ToDateTime(thisReader["BillRemindDueDate"].ToString());
                            listView.Items[i].SubItems[2].Text = dateTimeBillRemindDueDate.ToShortDateString();

                            listView.Items[i].SubItems[3].Text = thisReader["BillNumber"].ToString();

                            DateTime dateTimeBillDate;
                            dateTimeBillDate = Convert.ToDateTime(thisReader["BillDate"].ToString());
                            listView.Items[i].SubItems[4].Text = dateTimeBillDate.ToShortDateString();

                            DateTime dateTimeDueDate;
                            dateTimeDueDate = Convert.ToDateTime(thisReader["DueDate"].ToString());
                            listView.Items[i].SubItems[5].Text = dateTimeDueDate.ToShortDateString();

                            listView.Items[i].SubItems[6].Text = thisReader["CustomerNumber"].ToString();
                            listView.Items[i].SubItems[7].Text = thisReader["Name"].ToString();
                            listView.Items[i].SubItems[8].Text = strPaid;
                        }
                    }
                    catch (SqlException exc)
                    {
                        // The first SqlException stops the loop, so rows after the failing one
                        // keep their old text.
                        SqlExceptionError(exc);
                        return;
                    }

                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing without a loaded reminder. The confirmation is asked only when
        /// boolMessageDelete is set, and answering No leaves everything unchanged.
        /// </summary>
        private void BillRemindDelete()
        {
            bool boolTrue = new bool();
            boolTrue = true;

            if (!String.IsNullOrEmpty(currentBillRemind))
            {
                if (boolMessageDelete == boolTrue)
                {
                    string message1 = "";

                    if (selectedLanguage == "en")
                    {
                        message1 = "Do you want to delete this reminder?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message1 = "Vil du slette denne påminnelsen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message1 = "Vil du slette denne påmindelse?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message1 = "Haluatko poistaa tämän muistutuksen?";
                    }
                    else
                    {
                        message1 = "Vill du ta bort denna påminnelse?";
                    }

                    if (MessageBox.Show(this, message1, GetMessageTitle(message1), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Nothing is removed from the database: three separate UPDATEs set Active to
                // 'False' on the reminder, on its FeePost rows and on the OrderFee rows those
                // posts point to. Each statement commits on its own, so if a later one fails the
                // earlier ones stay and the method returns before the list and the form are
                // touched.
                SqlConnection connection = ConnectToDatabase(databaseConnection2);
                string errorString = "";

                try
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.Connection = connection;
                    cmd1.CommandType = CommandType.Text;

                    errorString = "UPDATE BillRemind SET Active = 'False', UserModified = @userModified  WHERE BillRemindID = @billRemindID";
                    cmd1.CommandText = string.Format(errorString, Name);
                    cmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    cmd1.Parameters.AddWithValue("@billRemindID", currentBillRemind);
                    connection.Open();
                    int result = cmd1.ExecuteNonQuery();

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return;
                }

                finally
                {
                    connection.Close();
                }

                try
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.Connection = connection;
                    cmd1.CommandType = CommandType.Text;

                    errorString = "UPDATE FeePost SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "',UserModified = @userModified  WHERE BillRemindID = @billRemindID";
                    cmd1.CommandText = string.Format(errorString, Name);
                    cmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    cmd1.Parameters.AddWithValue("@billRemindID", currentBillRemind);
                    connection.Open();
                    int result = cmd1.ExecuteNonQuery();

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return;
                }

                finally
                {
                    connection.Close();
                }

                try
                {
                    SqlCommand cmd1 = new SqlCommand();
                    cmd1.Connection = connection;
                    cmd1.CommandType = CommandType.Text;

                    // OrderFee rows are found through FeePost.BillRemindID, a link that the
                    // FeePost update above leaves unchanged, so these rows are still reached after
                    // the posts are marked inactive.
                    errorString = "UPDATE OrderFee SET OrderFee.Active = 'False', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "',UserModified = @userModified  FROM FeePost, OrderFee WHERE FeePost.OrderFeeID = OrderFee.OrderFeeID AND FeePost.BillRemindID = @billRemindID";
                    cmd1.CommandText = string.Format(errorString, Name);
                    cmd1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    cmd1.Parameters.AddWithValue("@billRemindID", currentBillRemind);
                    connection.Open();
                    int result = cmd1.ExecuteNonQuery();

                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return;
                }

                finally
                {
                    connection.Close();
                }

                // Only the first list row with the reminder's number is removed, and the loop
                // stops there.
                for (int i = 0; i < listViewBillRemind.Items.Count; i++)
                {
                    if (listViewBillRemind.Items[i].Text == textBoxBillRemindNumber.Text)
                    {
                        listViewBillRemind.Items.RemoveAt(i);
                        break;
                    }
                }

                InsertLogEntry(SqlTransactionType.Delete, "BillRemind", currentBillRemind);

                // Clearing last empties currentBillRemind, so the buttons that need a loaded
                // reminder are disabled again.
                BillRemindClear();
            }
        }
        /// <summary>
        /// Returns the reminder fields to the state with nothing loaded and empties the fee list
        /// and the other-reminders list.
        /// </summary>
        private void BillRemindClear()
        {
            // currentBillRemind has to be emptied before BillRemindSaved and UpdateNoteButton run
            // below, because both read it to decide the button state.
            currentBillRemind = "";

            checkBoxBillRemindBilled.Checked = false;
            checkBoxBillRemindTerminated.Checked = false;
            checkBoxBillRemindCollect.Checked = false;
            checkBoxBillRemindPaid.Checked = false;
            checkBoxBillRemindPaid2.Checked = false;
            checkBoxBillRemindTerminated2.Checked = false;
            checkBoxBillRemindAccounted.Checked = false;

            textBoxBillRemindBillDate.Text = "";
            textBoxBillRemindCount.Text = "";

            DateTime dateNow = DateTime.Now;
            // Setting the date from code runs the picker's ValueChanged handler, which moves the
            // due date minimum to the next day but does not mark the field as changed, since the
            // picker is not focused.
            dateTimePickerBillRemindDate.Value = dateNow;

            textBoxBillRemindNumber.Text = "";
            textBoxBillRemindCustomerName.Text = "";
            textBoxBillRemindCustomerNumber.Text = "";
            textBoxBillRemindOrganisationNumber.Text = "";
            textBoxBillRemindBillNumber.Text = "";

            // Both edit group boxes and the comment button stay disabled until a reminder is
            // loaded again.
            groupBoxBillRemind1.Enabled = false;
            groupBoxBillRemind2.Enabled = false;
            buttonBillRemindComment.Enabled = false;
            buttonBillRemindComment.Text = strCommentTextEmpty;

            BillRemindSaved();
            UpdateNoteButton("BillRemind", currentBillRemind, buttonBillRemindNote);

            listViewBillRemindOther.Items.Clear();
            listViewBillRemindFee.Items.Clear();
        }
        /// <summary>
        /// Marks every editable field as saved and disables saving until the next change. The
        /// navigation, note and delete buttons are enabled only while a reminder is loaded.
        /// </summary>
        private void BillRemindSaved()
        {
            // These colours are what BillRemindSaveChanges reads, so after this call no field
            // counts as edited.
            checkBoxBillRemindBilled.ForeColor = colorSavedText;
            checkBoxBillRemindPaid2.ForeColor = colorSavedText;
            checkBoxBillRemindTerminated2.ForeColor = colorSavedText;
            dateTimePickerBillRemindDate.ForeColor = colorSavedText;
            dateTimePickerBillRemindDueDate.ForeColor = colorSavedText;
            buttonBillRemindSaveChanges.Enabled = false;
            labelBillRemindDate.ForeColor = colorSavedText;
            labelBillRemindDueDate.ForeColor = colorSavedText;
            textBoxBillRemindCount.ForeColor = colorSavedText;
            textBoxBillRemindNumber.ForeColor = colorSavedText;

            if (currentBillRemind == "")
            {
                buttonBillRemindCustomer.Enabled = false;
                buttonBillRemindBill.Enabled = false;
                buttonBillRemindNote.Enabled = false;
                buttonBillRemindChangePost.Enabled = false;
                buttonBillRemindDelete.Enabled = false;
            }
            else
            {
                buttonBillRemindCustomer.Enabled = true;
                buttonBillRemindBill.Enabled = true;
                buttonBillRemindNote.Enabled = true;
                buttonBillRemindChangePost.Enabled = true;
                buttonBillRemindDelete.Enabled = true;
            }
        }
        /// <summary>
        /// Lists the reminders of the currently loaded bill (currentBill) and then shows them on
        /// the reminder sub tab under the bill tab.
        /// </summary>
        private void buttonBillRemind_Click(object sender, EventArgs e)
        {
            BillRemindListUpdate(" AND BillRemind.BillID = '" + EscapeSqlLiteral(currentBill) + "'");

            tabControlBill.SelectedTab = tabPageBillRemind;
            tabControlMain.SelectedTab = tabPageMainBill;
        }
        /// <summary>
        /// Loads the first selected item by its reminder number; when no item is selected nothing
        /// happens.
        /// </summary>
        private void SelectBillRemind(ListView listView)
        {
            bool boolTrue = new bool();
            boolTrue = true;
            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i].Selected == boolTrue)
                {
                    LoadSelectedBillRemind("BillRemind.Number = '" + EscapeSqlLiteral(listView.Items[i].Text) + "'");
                    break;
                }
            }
        }
        /// <summary>
        /// Doubles each apostrophe so that a value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, it's becomes it''s.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        //**********************************************
        //
        // END - Functions and controls for BillRemind
        //
        //**********************************************

    }
}
