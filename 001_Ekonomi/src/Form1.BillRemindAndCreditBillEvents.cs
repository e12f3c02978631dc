/*
 * Drives the reminder and credit-invoice screens of the main form. LoadSelectedBillRemind runs
 * three queries in turn on one connection, opened and closed for each query: the reminder with its
 * invoice and customer, the other active reminders on the same invoice, and the reminder's fee
 * posts. It fills the detail controls and two lists from them. While it fills the controls,
 * boolChangeText is false so that change handlers do not enable the save button. The
 * credit-invoice part builds filter text for CreditBillListUpdate and BillListUpdate and opens the
 * credit invoice picked in a list. Paired search check boxes clear each other so that at most one
 * of each pair is checked.
 */
using System;
using System.Net.Mail;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Data;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Compression;
using System.Data.SqlClient;
#region namespaces
#endregion

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region BillRemind
        private void LoadSelectedBillRemind(string sqlString)
        {
            // Invoice Reminder

            int x = (int)loggedInUser.BillRead;

            // Invoice cannot be read
            if (x == 0)
            {
                // Action not allowed
                // Exit subroutine
                return;
            }

            SqlDataReader reader, reader2;
            SqlConnection connection = new SqlConnection();



            string tempString, tempString2, selectedID;
            double tempDouble;
            double totalExclVat = 0, totalVat = 0, totalInclVat = 0; ;

            // Resets the detail view before loading: both lists are emptied and the save button is
            // disabled, so it can only come back on through an edit after the load.
            listViewBillRemindOther.Items.Clear();
            listViewBillRemindFee.Items.Clear();
            groupBoxBillRemind1.Enabled = true;
            groupBoxBillRemind2.Enabled = true;
            buttonBillRemindSaveChanges.Enabled = false;
            buttonBillRemindComment.Enabled = true;
            selectedID = "";
            connection = ConnectToDatabase(databaseConnection2);
            // Stays false until the three queries are done, so handlers fired by filling the text
            // boxes and check boxes don't enable saving. If an SqlException makes the method
            // return early, it stays false until a later load gets through.
            boolChangeText = false;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                tempString2 = "";
                // Joins reminder, invoice and customer, and adds the caller's condition after a
                // trailing AND. sqlString must therefore be a bare condition, such as
                // "BillRemind.BillRemindID = 5", with no leading AND.
                tempString2 = "SELECT BillRemind.BillRemindID,BillRemind.Number,BillRemind.Count,BillRemind.BillDate AS 'BillRemindDate',BillRemind.Billed,BillRemind.Paid AS 'BillRemindPaid',BillRemind.DueDate,BillRemind.Terminated AS 'BillRemindTerminated',BillRemind.Comment,BillRemind.Accounted,Bill.BillID,Bill.BillNumber,Bill.BillDate,Bill.Paid,Bill.Collect,Bill.Terminated,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM BillRemind, Bill, Customer WHERE Bill.CustomerID = Customer.CustomerID AND BillRemind.BillID = Bill.BillID AND " + sqlString;
                sqlCommand.CommandText = String.Format(tempString2, this.Name);
                connection.Open();
                reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    // Only the first row is read. If the condition matches several reminders, the
                    // others are ignored.
                    reader.Read();
                    // currentBillRemind keys the later fee query, the note button and the log
                    // entry. selectedID holds the invoice ID for the other-reminders query.
                    currentBillRemind = reader["BillRemindID"].ToString(); // reads choisen row information and enters it into variable                    
                    selectedID = reader["BillID"].ToString();

                    // Lowering MinDate to 20 years back lets older stored dates be assigned below.
                    // If a date still can't be set, the empty catch leaves the picker's previous
                    // value.
                    dateTimePickerBillRemindDate.MinDate = DateTime.Now.AddYears(-20);
                    dateTimePickerBillRemindDueDate.MinDate = DateTime.Now.AddYears(-20);
                    try
                    {
                        dateTimePickerBillRemindDate.Value = Convert.ToDateTime(reader["BillRemindDate"].ToString());
                        dateTimePickerBillRemindDueDate.Value = Convert.ToDateTime(reader["DueDate"].ToString());
                    }
                    catch (Exception) { }
                    checkBoxBillRemindBilled.Checked = Convert.ToBoolean(reader["Billed"].ToString());
                    checkBoxBillRemindPaid2.Checked = Convert.ToBoolean(reader["BillRemindPaid"].ToString());
                    checkBoxBillRemindTerminated2.Checked = Convert.ToBoolean(reader["BillRemindTerminated"].ToString());
                    textBoxBillRemindNumber.Text = reader["Number"].ToString();
                    textBoxBillRemindCustomerName.Text = reader["Name"].ToString();
                    textBoxBillRemindCustomerNumber.Text = reader["CustomerNumber"].ToString();
                    textBoxBillRemindOrganisationNumber.Text = reader["OrganisationNumber"].ToString();
                    textBoxBillRemindBillNumber.Text = reader["BillNumber"].ToString();
                    textBoxBillRemindBillDate.Text = Convert.ToDateTime(reader["BillDate"].ToString()).ToShortDateString();
                    checkBoxBillRemindPaid.Checked = Convert.ToBoolean(reader["Paid"].ToString());
                    checkBoxBillRemindCollect.Checked = Convert.ToBoolean(reader["Collect"].ToString());
                    checkBoxBillRemindTerminated.Checked = Convert.ToBoolean(reader["Terminated"].ToString());
                    checkBoxBillRemindAccounted.Checked = Convert.ToBoolean(reader["Accounted"].ToString());
                    textBoxBillRemindCount.Text = reader["Count"].ToString();
                    // A NULL Comment gives an empty string through ToString, so the button shows
                    // strCommentTextEmpty both for NULL and for an empty comment.
                    if (String.IsNullOrEmpty(reader["Comment"].ToString()) == true)
                    {
                        buttonBillRemindComment.Text = strCommentTextEmpty;
                    }
                    else
                    {
                        buttonBillRemindComment.Text = strCommentTextText;
                    }

                    
                }
                else
                {

                    string message = "";

                    // The message text is chosen by selectedLanguage. Any value other than the
                    // four codes tested falls to the last branch.
                    if (selectedLanguage == "en")
                        message = "The reminder could not be found. This may be because the reminder number has been changed.";
                    else if (selectedLanguage == "no")
                        message = "Påminnelsen ble ikke funnet. Dette kan skyldes at påminnelsesnummeret er endret.";
                    else if (selectedLanguage == "de")
                        message = "Påmindelsen kunne ikke findes. Det kan skyldes, at påmindelsesnummeret er blevet ændret.";
                    else if (selectedLanguage == "fi")
                        message = "Muistutusta ei löytynyt. Tämä voi johtua siitä, että muistutuksen numeroa on muutettu.";
                    else
                        message = "Påminnelsen kunde inte hittas. Detta kan bero på att påminnelsenumret har ändrats.";

                    // With no matching row, currentBillRemind keeps its earlier value and
                    // selectedID stays empty. Both are still passed to the two queries that
                    // follow.
                    MessageBox.Show(message,
                        GetMessageTitle(message), MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            // Catch SQL-exception
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                tempString = "";
                // Lists the other active reminders for the same invoice. The current reminder is
                // left out by its ID.
                tempString = "SELECT Number,BillDate,DueDate FROM BillRemind WHERE Active = 'True' AND BillID = @BillID AND BillRemindID != @BillRemindID";
                sqlCommand.CommandText = String.Format(tempString, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", selectedID ?? "");
                sqlCommand.Parameters.AddWithValue("@BillRemindID", currentBillRemind ?? "");
                connection.Open();
                reader2 = sqlCommand.ExecuteReader();
                if (reader2.HasRows == true)
                {
                    while (reader2.Read())
                    {
                        // Each row goes through BillRemindOtherAddItem, which turns the two date
                        // columns into short dates.
                        BillRemindOtherAddItem(reader2["Number"].ToString(), reader2["BillDate"].ToString(), reader2["DueDate"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                tempString = "";

                // Fetches the active fee posts tied to this reminder. They are joined to their
                // order fee for the order number and to their fee template for the template number
                // and name.
                tempString = "SELECT FeePost.Price,FeePost.VatPercent,FeePost.Description,FeePost.Number AS 'PostNumber',OrderFee.OrderNumber,TemplateFee.Name,TemplateFee.Number FROM FeePost, OrderFee, TemplateFee WHERE FeePost.Active = 'True' AND OrderFee.OrderFeeID = FeePost.OrderFeeID AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND FeePost.BillRemindID = @BillRemindID";
                sqlCommand.CommandText = String.Format(tempString, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillRemindID", currentBillRemind ?? "");
                connection.Open();
                reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    while (reader.Read())
                    {
                        // Price is the amount before VAT. For example, a price of 100 at 25
                        // percent VAT adds 25 to totalVat.
                        tempDouble = Convert.ToDouble(reader["Price"].ToString());
                        totalExclVat = totalExclVat + tempDouble;
                        totalVat = Convert.ToDouble(reader["VatPercent"].ToString()) * tempDouble / 100 + totalVat;

                        // The price including VAT comes from CalculatePriceInclVat, given the
                        // price and the VAT percent of the row. Both prices are formatted with the
                        // currency in textBoxBillCurrency.
                        double tempDouble2 = CalculatePriceInclVat(tempDouble, Convert.ToDouble(reader["VatPercent"].ToString()));
                        totalInclVat = tempDouble2 + totalInclVat;

                        BillRemindFeeAddItem(reader["OrderNumber"].ToString(), reader["PostNumber"].ToString(), reader["Number"].ToString(), reader["Name"].ToString(), reader["Description"].ToString(), ConvertToPrice(textBoxBillCurrency.Text, tempDouble.ToString(), false, false), ConvertToPrice(textBoxBillCurrency.Text, tempDouble2.ToString(), false, false));
                    }
                }


            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Loading is complete, so edits made by the user from here on may enable the save
            // button.
            boolChangeText = true;

            UpdateNoteButton("BillRemind", currentBillRemind, buttonBillRemindNote);
            BillRemindSaved();
            // Logs a Select on BillRemind with the ID of the reminder that was loaded.
            InsertLogEntry(SqlTransactionType.Select, "BillRemind", currentBillRemind);

        }
        /// <summary>
        /// Adds one row to the list of other reminders: number, date and due date.
        /// </summary>
        private void BillRemindOtherAddItem(string number, string date, string dueDate)
        {
            try
            {
                // Convert.ToDateTime throws on an empty or unparsable string, so a NULL date read
                // as "" shows "Wrong format" instead of stopping the list fill.
                date = Convert.ToString(Convert.ToDateTime(date).ToShortDateString());
            }
            catch (Exception)
            {
                date = "Wrong format";
            }

            try
            {
                dueDate = Convert.ToString(Convert.ToDateTime(dueDate).ToShortDateString());
            }
            catch (Exception)
            {
                dueDate = "Wrong format";
            }


            ListViewItem filterItem = new ListViewItem();
            filterItem.Text = number;
            filterItem.SubItems.Add(date);
            filterItem.SubItems.Add(dueDate);
            listViewBillRemindOther.Items.Add(filterItem);
        }
        /// <summary>
        /// Adds one fee-post row. The column order is order number, post number, template number,
        /// template name, description, price excluding VAT and price including VAT. Both prices
        /// arrive already formatted as text.
        /// </summary>
        private void BillRemindFeeAddItem(string feeNumber, string postNumber, string templateNumber, string templateName, string description, string priceExcl, string priceIncl)
        {
            ListViewItem NewItem = new ListViewItem();
            NewItem.Text = feeNumber;
            NewItem.SubItems.Add(postNumber);
            NewItem.SubItems.Add(templateNumber);
            NewItem.SubItems.Add(templateName);
            NewItem.SubItems.Add(description);
            NewItem.SubItems.Add(priceExcl);
            NewItem.SubItems.Add(priceIncl);
            listViewBillRemindFee.Items.Add(NewItem);
        }
        private void dateTimePickerBillRemindDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Makes the search date "to" no earlier than "from". If "to" is earlier than the new
            // MinDate, the picker moves its value up to that MinDate.
            DateTime tempDate = dateTimePickerBillRemindDateFrom.Value;
            dateTimePickerBillRemindDateTo.MinDate = tempDate;
        }
        /// <summary>
        /// Enables saving only when a reminder is loaded and no load is in progress. It never
        /// disables the button; only a reload or the code that saves does.
        /// </summary>
        private void BillRemindTextBoxChanged()
        {
            const bool boolTrue = true;
            if (String.IsNullOrEmpty(currentBillRemind) == false && boolChangeText == boolTrue)
            {
                buttonBillRemindSaveChanges.Enabled = true;
            }

        }
        private void listViewBillRemind_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            const bool boolTrue = true;
            // Clicking the sorted column again flips the direction. Clicking another column starts
            // ascending. For example, clicks on column 2, 2 and then 3 sort ascending, descending,
            // then ascending.
            if (e.Column == currentColumnBillRemind)
            {
                bool boolTemp = currentSortAscendingBillRemind;
                if (boolTemp == boolTrue)
                {
                    currentSortAscendingBillRemind = false;
                }
                else if (boolTemp == false)
                {
                    currentSortAscendingBillRemind = true;
                }
            }
            else
            {
                currentSortAscendingBillRemind = true;
            }


            // Set the column number that is to be sorted.
            currentColumnBillRemind = (short)e.Column;


            // Call the sort method to manually sort.
            SortListView(listViewBillRemind, (short)e.Column, currentSortAscendingBillRemind);

        }
        private void checkBoxBillRemindSearchPaid_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            // Paid and not-paid are exclusive. Unchecking the other box fires its handler, but
            // that handler sees only one box checked, so it does nothing more.
            if (checkBoxBillRemindSearchNotPaid.Checked == boolTrue && checkBoxBillRemindSearchPaid.Checked == boolTrue)
            {
                checkBoxBillRemindSearchNotPaid.Checked = false;
            }

        }
        private void checkBoxBillRemindSearchNotPaid_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            // The same exclusivity as the paid box, seen from the not-paid side.
            if (checkBoxBillRemindSearchPaid.Checked == boolTrue && checkBoxBillRemindSearchNotPaid.Checked == boolTrue)
            {
                checkBoxBillRemindSearchPaid.Checked = false;
            }
        }
        private void checkBoxBillRemindPaid_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void checkBoxBillRemindPaid_MouseClick(object sender, MouseEventArgs e)
        {
            // Paid and collect belong to the invoice. A click on them here shows a notice, only
            // when boolMessageHelp is true.
            InvalidBillCheckByUser();
        }
        private void checkBoxBillRemindCollect_MouseClick(object sender, MouseEventArgs e)
        {
            InvalidBillCheckByUser();
        }
        private void InvalidBillCheckByUser()
        {
            const bool boolTrue = true;

            if (boolMessageHelp == boolTrue)
            {

                string message = "";

                if (selectedLanguage == "en")
                    message = "This can only be changed on the invoice.";
                else if (selectedLanguage == "no")
                    message = "Dette kan bare endres på fakturaen.";
                else if (selectedLanguage == "de")
                    message = "Dette kan kun ændres på fakturaen.";
                else if (selectedLanguage == "fi")
                    message = "Tätä voidaan muuttaa vain laskussa.";
                else
                    message = "Detta kan endast ändras på fakturan.";

                MessageBox.Show(message,
                    GetMessageTitle(message), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

        }
        private void textBoxBillRemindBillDate_TextChanged(object sender, EventArgs e)
        {
            // Keeps the reminder date after the invoice date. For an invoice date of 10 March and
            // a picker date of 20 March, MinDate becomes 11 March. If the picker also shows 10
            // March, MinDate becomes 11 March and the picker moves up to it.
            if (String.IsNullOrEmpty(textBoxBillRemindBillDate.Text) == false)
            {
                // The text is the short date written by the loader, read back in the current
                // culture.
                DateTime minDate = System.Convert.ToDateTime(textBoxBillRemindBillDate.Text);
                DateTime maxDate;
                maxDate = dateTimePickerBillRemindDate.Value;
                if (minDate <= maxDate)
                {
                    DateTime newMinDate = minDate.AddDays(1);
                    dateTimePickerBillRemindDate.MinDate = newMinDate;
                }
                else
                {
                    DateTime newMinDate = dateTimePickerBillRemindDate.Value;
                    dateTimePickerBillRemindDate.MinDate = newMinDate;
                }

            }

        }
        private void checkBoxBillSearchTerminated_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            // Terminated and not-terminated in the invoice search are exclusive. Checking one
            // clears the other.
            if (checkBoxBillSearchTerminated.Checked == boolTrue)
            {
                checkBoxBillSearchNotTerminated.Checked = false;
            }
        }
        private void checkBoxBillSearchNotTerminated_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            if (checkBoxBillSearchNotTerminated.Checked == boolTrue)
            {
                checkBoxBillSearchTerminated.Checked = false;
            }
        }
        private void checkBoxBillRemindSearchBilled_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            // Billed and not-billed in the reminder search are exclusive.
            if (checkBoxBillRemindSearchBilled.Checked == boolTrue)
            {
                checkBoxBillRemindSearchNotBilled.Checked = false;
            }

        }
        private void checkBoxBillRemindSearchNotBilled_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            if (checkBoxBillRemindSearchNotBilled.Checked == boolTrue)
            {
                checkBoxBillRemindSearchBilled.Checked = false;
            }
        }
        private void checkBoxBillRemindSearchTerminated_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            // Terminated and not-terminated in the reminder search are exclusive.
            if (checkBoxBillRemindSearchTerminated.Checked == boolTrue)
            {
                checkBoxBillRemindSearchNotTerminated.Checked = false;
            }
        }
        private void checkBoxBillRemindSearchNotTerminated_CheckedChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            if (checkBoxBillRemindSearchNotTerminated.Checked == boolTrue)
            {
                checkBoxBillRemindSearchTerminated.Checked = false;
            }
        }
        private void checkBoxBillRemindTerminated_CheckedChanged(object sender, EventArgs e)
        {
            // ValidateCheckBoxChange runs first; after it, the save button is enabled if a
            // reminder is loaded and not being loaded.
            ValidateCheckBoxChange(checkBoxBillRemindTerminated);
            BillRemindTextBoxChanged();
        }
        #endregion
        #region - - Credit Bill - -
        private void buttonCreditBillSearch_Click(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            string sqlString = "";
            // Without the date filter, an empty condition lists every active credit invoice. The
            // condition starts with " AND" because CreditBillListUpdate adds it after its own
            // WHERE terms. Both ends of the range are inclusive.
            if (checkBoxCreditBillSearchDate.Checked == boolTrue)
            {
                DateTime minDate = dateTimePickerCreditBillDateFrom.Value;
                DateTime maxDate = dateTimePickerCreditBillDateTo.Value;
                sqlString = sqlString + " AND CreditBill.BillDate >= '" + ConvertToSqlDate(minDate) + "' AND CreditBill.BillDate <= '" + ConvertToSqlDate(maxDate) + "'";
            }
            CreditBillListUpdate(sqlString);

        }
        private void buttonCreditBillSaveChanges_Click(object sender, EventArgs e)
        {
            CreditBillSaveChanges();
        }
        private void buttonCreditBillClear_Click(object sender, EventArgs e)
        {
            CreditBillClear();
        }
        private void buttonCreditBillDelete_Click(object sender, EventArgs e)
        {
            CreditBillDelete();
        }
        private void buttonCreditBillCustomer_Click(object sender, EventArgs e)
        {
            // Opens the customer whose name equals the credit invoice's customer name. Single
            // quotes are doubled to stay valid inside the SQL literal. Then it switches to the
            // customer tab.
            LoadSelectedCustomer("Customer.Name = '" + textBoxCreditBillCustomerName.Text.Replace("'", "''") + "'");
            tabControlMain.SelectedTab = tabPageMainCustomer;
            tabControlCustomer.SelectedTab = tabPageCustomer;
        }
        private void buttonCreditBill_Click(object sender, EventArgs e)
        {
            string tagg = "";
            int selectedRow = 0;
            // Builds an invoice filter from the bill numbers in column 1 of the credit posts. A
            // number that is already in the filter text is not added again.
            if (0 < listViewCreditBillPosts.Items.Count)
            {
                do
                {

                    string postTag = listViewCreditBillPosts.Items[selectedRow].SubItems[1].Text.Replace("'", "''");

                    if (tagg.Contains(postTag) == false)
                    {
                        if (string.IsNullOrEmpty(tagg) == true)
                        {
                            // The first number gets a plain AND. Each further number is ORed
                            // together with its own customer join, since AND binds tighter than
                            // OR. For example, posts on bills 100, 100 and 205 give " AND
                            // Bill.BillNumber = '100' OR Bill.CustomerID = Customer.CustomerID AND
                            // Bill.BillNumber = '205'".
                            tagg = tagg + " AND Bill.BillNumber = '" + postTag + "'";
                        }
                        else
                        {
                            tagg = tagg + " OR Bill.CustomerID = Customer.CustomerID AND Bill.BillNumber = '" + postTag + "'";
                        }
                    }
                    selectedRow++;
                } while (selectedRow < listViewCreditBillPosts.Items.Count);
            }

            // With no posts, the filter stays empty and BillListUpdate gets an empty string.
            tabControlBill.SelectedTab = tabPageBill;
            tabControlMain.SelectedTab = tabPageMainBill;
            BillListUpdate(tagg);
        }
        private void checkBoxCreditBillBilled_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxCreditBillBilled);
            CreditBillTextBoxChanged();
        }
        private void dateTimePickerCreditBillDate_ValueChanged(object sender, EventArgs e)
        {
            const bool boolTrue = true;
            // Only a change the user makes in the focused picker counts. Values set from code
            // while loading don't mark the record as changed.
            if (dateTimePickerCreditBillDate.Focused == boolTrue)
            {
                ValidateLabelChange(labelCreditBillDate);
                CreditBillTextBoxChanged();
            }
        }
        private void checkBoxCreditBillTerminated_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxCreditBillTerminated);
            CreditBillTextBoxChanged();
        }
        private void listViewCreditBillPosts_ItemActivate(object sender, EventArgs e)
        {
            // ProcessStart and ProcessStop bracket the load of the activated post.
            ProcessStart();
            SelectCreditBillPost();
            ProcessStop();
        }
        private void dateTimePickerCreditBillDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the credit search date "to" no earlier than "from". An earlier "to" is moved
            // up to the new minimum.
            DateTime tempDate = dateTimePickerCreditBillDateFrom.Value;
            dateTimePickerCreditBillDateTo.MinDate = tempDate;
        }

        #endregion
        #region - - Functions - -

        private void listViewCreditBill_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            // Opens the first selected credit invoice of the list.
            SelectCreditBill(listViewCreditBill);
            ProcessStop();
        }

        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, labels, clear) act on it.
        private void listViewCreditBill_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.CreditBill;
            if (e.Button == MouseButtons.Right)
            {
                // e.Location is in list coordinates, so it is turned into screen coordinates to
                // place the context menu at the cursor.
                ShowContextMenu(listViewCreditBill, listViewCreditBill.PointToScreen(e.Location), true);
            }
        }
        private void CreditBillTextBoxChanged()
        {
            const bool boolTrue = true;
            // The same rule as for reminders: saving is enabled only for a loaded credit invoice
            // and outside a load.
            if (String.IsNullOrEmpty(currentCreditBill) == false && boolChangeText == boolTrue)
            {
                buttonCreditBillSaveChanges.Enabled = true;
            }
        }
        // Krediter
        private void CreditBillListUpdate(string sqlString, string customerGroup)
        {
            // Fills listViewCreditBill from the active credit invoices. sqlString is added after
            // the fixed WHERE terms and must start with " AND" when it is not empty.
            ProcessStart();
            listViewCreditBill.Items.Clear();

            string tempString;
            SqlDataReader reader;
            SqlCommand sqlCommand;
            SqlConnection connection = new SqlConnection();
            string sqlKundgrupp = "";
            string sqlKundgrupp2 = "";
            sqlKundgrupp = "";
            // A non-empty customerGroup adds the group tables to FROM and join terms that keep
            // only customers who are active members of the named group. The name is bound as
            // @CustomerGroup.
            if (customerGroup != "")
            {
                sqlKundgrupp = ",CustomerGroup, CustomerGroupPost";
                sqlKundgrupp2 = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
            }
            string sqlOrdning = "";
            sqlOrdning = "";
            // sqlOrderResults is added after "ORDER BY CreditBill.BillNumber". When it is empty,
            // no ORDER BY is added.
            if (sqlOrderResults != "")
            {
                sqlOrdning = " ORDER BY CreditBill.BillNumber " + sqlOrderResults;
            }

            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                tempString = "";

                // strSqlRowMaxBill is inserted right after SELECT, ahead of the column list. The
                // ORDER BY comes after sqlString, so the caller's text must contain conditions
                // only.
                tempString = "SELECT " + strSqlRowMaxBill + "CreditBill.BillNumber,CreditBill.BillDate,CreditBill.Billed,CreditBill.Terminated,Customer.Name,Customer.CustomerNumber FROM CreditBill, Customer" + sqlKundgrupp + " WHERE CreditBill.Active = 'True' AND CreditBill.CustomerID = Customer.CustomerID " + sqlKundgrupp2 + sqlString + sqlOrdning;

                sqlCommand.CommandText = String.Format(tempString, this.Name);
                if (customerGroup != "")
                {
                    sqlCommand.Parameters.AddWithValue("@CustomerGroup", (object)customerGroup ?? DBNull.Value);
                }
                connection.Open();
                reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    while (reader.Read())
                    {
                        CreditBillAddItem(reader["BillNumber"].ToString(), reader["BillDate"].ToString(), reader["CustomerNumber"].ToString(), reader["Name"].ToString(), Convert.ToBoolean(reader["Billed"].ToString()), Convert.ToBoolean(reader["Terminated"].ToString()));

                    }
                }
            }
            // Catch SQL-exception
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }
            // Logs a MultiSelect on CreditBill with "-1" in place of a single record ID. An
            // SqlException returns before this line.
            InsertLogEntry(SqlTransactionType.MultiSelect, "CreditBill", "-1");
            ProcessStop();
        }
        private void CreditBillListUpdate(string sqlString)
        {
            // Lists without a customer-group filter.
            CreditBillListUpdate(sqlString, "");
        }
        #endregion
        private void checkBoxOrderServiceBilled_MouseClick(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// Adds one credit-invoice row: number, short date, customer number, customer name, then
        /// billed and terminated shown as strStandard_Yes or strStandard_No.
        /// </summary>
        private void CreditBillAddItem(string billNumber, string date, string customerNumber, string customerName, bool billed, bool terminated)
        {
            string billedString, terminatedString;
            try
            {
                // A date that can't be parsed, an empty one included, shows "Fel format" instead
                // of stopping the list fill.
                date = Convert.ToString(Convert.ToDateTime(date).ToShortDateString());
            }
            catch (Exception)
            {
                date = "Fel format";
            }
            if (billed == false)
                billedString = strStandard_No;
            else
                billedString = strStandard_Yes;

            if (terminated == false)
                terminatedString = strStandard_No;
            else
                terminatedString = strStandard_Yes;

            ListViewItem filterItem = new ListViewItem();
            filterItem.Text = billNumber;
            filterItem.SubItems.Add(date);
            filterItem.SubItems.Add(customerNumber);
            filterItem.SubItems.Add(customerName);
            filterItem.SubItems.Add(billedString);
            filterItem.SubItems.Add(terminatedString);
            listViewCreditBill.Items.Add(filterItem);
        }
        private void SelectCreditBill(ListView listView)
        {
            const bool boolTrue = true;
            int tempInt = 0;
            // Examine the items in the ListView to determine which are selected.
            if (0 < listView.Items.Count)
            {
                // Walks the list up to the first selected item. When nothing is selected, tempInt
                // ends equal to Count and no credit invoice is loaded.
                do
                {
                    if (listView.Items[tempInt].Selected == boolTrue)
                    {
                        // Found the selected item, break from the loop.
                        break;
                    }
                    tempInt++;
                } while (tempInt < listView.Items.Count);
                if (tempInt < listView.Items.Count)
                {
                    // Loads by the bill number in the item's first column. Quotes are doubled for
                    // the SQL literal.
                    LoadSelectedCreditBill("CreditBill.BillNumber = '" + listView.Items[tempInt].Text.Replace("'", "''") + "'");
                }
            }
        }
    }
}
