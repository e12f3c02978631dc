/*
 * Keeps the Bill form's customer list and runs the database steps for ordinary bills, final bills
 * and late fees. Active customer numbers are loaded into a combo box. Customers are added to
 * listViewBill from that combo box or from the search form, and every add goes through
 * CustomerAddItem, which skips customer numbers already in the list. CreateSelectedBills and
 * CreateFinalBills turn each list row into a CustomerID by matching number and name, then hand
 * each id to CreateBills. CreateFee finds bills paid after their due date plus a set number of
 * months and writes a fee order for each one. Each query opens the connection returned by
 * ConnectToDatabase and closes it in a finally block, so one connection object is reused by step
 * after step. The fields reloadCustomers, currentAction and loggedInUser are shared with the rest
 * of the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {

        private void LoadCustomerIntoComboBox()
        {
            // Users whose TemplateRead value is zero get no customer list, and reloadCustomers
            // stays as it was.
            if ((int)this.loggedInUser.TemplateRead == 0)
                return;
            // The flag is cleared before the load so that comboBoxCustomerBill_Click loads again
            // only when other code sets it back to true.
            this.reloadCustomers = false;
            this.comboBoxCustomerBill.Items.Clear();
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            this.WaitFormShow();
            // The wait text is picked by language code, and any code other than the four listed
            // falls through to the last text.
            string message = this.selectedLanguage == "en" ? "Retrieving customers..." : (this.selectedLanguage == "no" ? "Henter kunder..." : (this.selectedLanguage == "de" ? "Henter kunder..." : (this.selectedLanguage == "fi" ? "Asiakkaan nouto..." : "Hämtar kunder...")));
            this.WaitFormUpdate(1, message);
            // The count starts at 1, so the progress math below still has a value when the count
            // query returns no row.
            long num1 = 1;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                // The count is taken only so the wait form's progress can be spread over the rows.
                // It counts Active customers, while the list query below also needs Inactivated =
                // 'False', so the two numbers can differ.
                sqlCommand.CommandText = string.Format(str + string.Format("SELECT COUNT (CustomerID) AS 'COUNT' FROM Customer WHERE Active = 'True'", (object)this.Name));
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    num1 = (long)Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex1)
            {
                SqlException e = ex1;
                this.SqlExceptionError(e);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // The progress is split into about 1000 steps. With 199 customers, num2 is 200 and
            // num3 is 5, so each row moves the bar 5 steps (995 in all). With 4999 customers, num3
            // is 0 and num4 is 5, so the bar moves 1 step for every sixth row.
            long num2 = num1 + 1L;
            long num3 = 1000L / num2;
            long num4 = num2 / 1000L;
            long num5 = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                sqlCommand.CommandText = string.Format(str + string.Format("SELECT CustomerNumber FROM Customer WHERE Active = 'True' AND Inactivated = 'False'", (object)this.Name));
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                string text = "";
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        string other = sqlDataReader["CustomerNumber"].ToString();
                        // Empty customer numbers are not added, but they still count toward
                        // progress.
                        if (!string.IsNullOrEmpty(other))
                            this.comboBoxCustomerBill.Items.Add((object)other);
                        if (num3 > 0L)
                        {
                            this.WaitFormUpdate(Convert.ToInt32(num3), "");
                        }
                        else
                        {
                            ++num5;
                            // num5 counts rows since the last update and goes back to zero after
                            // each one, so updates come every num4 + 1 rows.
                            if (num5 > num4)
                            {
                                this.WaitFormUpdate(1, "");
                                num5 = 0L;
                            }
                        }
                    }
                }
            }
            catch (SqlException ex2)
            {
                this.SqlExceptionError(ex2);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Sorting is turned on after all items are in, so the numbers show in text order, not
            // in query order.
            this.comboBoxCustomerBill.Sorted = true;
            this.WaitFormHide();
        }

        private void AddFromComboBox(ListView listView)
        {
            // For listViewBill the method does nothing while the combo box text is empty. Lists
            // with any other name always go on to the lookup.
            if (!(listView.Name == "listViewBill") || !string.IsNullOrEmpty(this.comboBoxCustomerBill.Text))
            {
                SqlConnection connection = new SqlConnection();
                SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                ComboBox comboBox = (ComboBox)null;
                // The combo box is chosen only for listViewBill, and its text is the customer
                // number that is looked up.
                if (listView.Name == "listViewBill")
                    comboBox = this.comboBoxCustomerBill;
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str = "";
                    sqlCommand.CommandText = string.Format(str + string.Format("SELECT CustomerNumber,Name FROM Customer WHERE CustomerNumber = @CustomerNumber", (object)this.Name));
                    sqlCommand.Parameters.AddWithValue("@CustomerNumber", comboBox.Text);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    string text = "";
                    if (sqlDataReader.HasRows)
                    {
                        // Each matching row goes through CustomerAddItem, so if several customers
                        // share a number, each is offered, but any number already in the list is
                        // skipped.
                        while (sqlDataReader.Read())
                            this.CustomerAddItem(listView, sqlDataReader["CustomerNumber"].ToString(), sqlDataReader["Name"].ToString());
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
        }

        public void CustomerAddItem(ListView listView, string number, string name)
        {
            // The linear scan compares only the customer number column, so a second customer with
            // the same number but another name is not added.
            for (int index = 0; index < listView.Items.Count; ++index)
            {
                if (listView.Items[index].Text == number)
                    return;
            }
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = number;
            listViewItem.SubItems.Add(name);
            listView.Items.Add(listViewItem);
            (listViewItem as IDisposable)?.Dispose();
            // The create button is checked again only when a row was really added. The early
            // return on a duplicate skips this call.
            this.ValidateCreateButton();
        }

        private void CreateFinalBills()
        {
            bool flag = true;
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            // The list count is kept as a short, and it sets the length of the id array and the
            // bounds of all four passes below.
            short index = (short)this.listViewBill.Items.Count;
            string[] strArray = new string[(int)index];
            if (0 < strArray.Length)
            {
                // Every slot starts as an empty string, so a row whose number and name match no
                // customer keeps "" as its id in all later steps.
                int num = 0;
                do
                    strArray[num] = "";
                while (++num < strArray.Length);
            }
            short num1 = 0;
            // Pass 1 turns each list row into a CustomerID by matching both the number and the
            // name. Only the first matching row is read.
            while ((int)num1 < (int)index)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str1 = "";
                    sqlCommand.CommandText = string.Format(str1 + string.Format("SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber AND Name = @Name", (object)this.Name));
                    sqlCommand.Parameters.AddWithValue("@CustomerNumber", this.listViewBill.Items[(int)num1].Text);
                    sqlCommand.Parameters.AddWithValue("@Name", this.listViewBill.Items[(int)num1].SubItems[1].Text);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        strArray[(int)num1] = sqlDataReader["CustomerID"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                ++num1;
            }
            short index1 = 0;
            // Pass 2 cancels every open order agreement of each customer, using the date from the
            // final cancel picker and the same user and time stamp fields as other updates. A
            // SqlException here returns before any bill is made.
            while ((int)index1 < (int)index)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str1 = "";
                    sqlCommand.CommandText = string.Format(str1 + string.Format("UPDATE OrderAgreement SET Canceled = 'True', CanceledDate = @CanceledDate, UserModified = @UserModified, DateModified = @DateModified WHERE Canceled = 'False' AND CustomerID = @CustomerID", (object)this.Name));
                    sqlCommand.Parameters.AddWithValue("@CanceledDate", this.ConvertToSqlDate((ValueType)this.dateTimePickerCancelDateFinal.Value));
                    sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                    sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)System.DateTime.Now));
                    sqlCommand.Parameters.AddWithValue("@CustomerID", strArray[(int)index1]);
                    sqlConnection.Open();
                    int num2 = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                ++index1;
            }
            short index2 = 0;
            // CreateBills is called for one customer after another, with true for a final bill.
            if (0 < (int)index)
            {
                // This runs after the agreements are cancelled, because a final bill is made only
                // once the customer's agreements are marked canceled.
                do
                    this.CreateBills(strArray[(int)index2], true);
                while ((int)++index2 < (int)index);
            }
            int index3 = 0;
            // Pass 4 marks the newest open bill of each customer as the last bill. Unlike the
            // earlier passes, a SqlException here leaves the loop with break, so the customers
            // after it are not marked and the method still ends normally.
            while (index3 < (int)index)
            {
                string str1 = "";
                string str2;
                // str3 and str2 both start as "" for each customer. They hold the bill id and the
                // newest bill date, and the empty value means "not found" in the two checks below.
                string str3 = str2 = str1;
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str4 = "";
                    sqlCommand.CommandText = string.Format(str4 + string.Format("SELECT MAX(BillDate) AS 'MaxDate' FROM Bill WHERE Active = 'True' AND Billed = 'False' AND Terminated = 'False' AND CustomerID = @CustomerID", (object)this.Name));
                    sqlCommand.Parameters.AddWithValue("@CustomerID", strArray[index3]);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        // MAX returns NULL when the customer has no bill that matches. NULL comes
                        // back as DBNull, whose ToString gives "", so the check below skips that
                        // customer.
                        str2 = sqlDataReader["MaxDate"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    break;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // The date string read above is sent back as the @BillDate value to find the bill
                // row with that exact date.
                if (!(str2 == ""))
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string str4 = "";
                        sqlCommand.CommandText = string.Format(str4 + string.Format("SELECT BillID FROM Bill WHERE Active = 'True' AND Billed = 'False' AND Terminated = 'False' AND BillDate = @BillDate AND CustomerID = @CustomerID", (object)this.Name));
                        sqlCommand.Parameters.AddWithValue("@BillDate", str2);
                        sqlCommand.Parameters.AddWithValue("@CustomerID", strArray[index3]);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            // If two open bills share the newest date, only the first row returned
                            // gets LastBill set.
                            str3 = sqlDataReader["BillID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    if (!(str3 == ""))
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string str4 = "";
                            sqlCommand.CommandText = string.Format(str4 + string.Format("UPDATE Bill SET LastBill = 'True', UserModified = @UserModified, DateModified = @DateModified WHERE BillID = @BillID", (object)this.Name));
                            sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                            sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)System.DateTime.Now));
                            sqlCommand.Parameters.AddWithValue("@BillID", str3);
                            sqlConnection.Open();
                            int num = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            this.SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                }
                ++index3;
            }
        }

        private void buttonBillException_Click(object sender, EventArgs e)
        {
            // The shared currentAction field records which button opened the dialog, and it is set
            // before the dialog is shown.
            this.currentAction = Bill.Action.BillException;
            this.MakeDialogFormVisible((Form)this.BillExceptionForm);
        }

        public void AddFromSearchForm(ListView listView, string id)
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                sqlCommand.CommandText = string.Format(str + string.Format("SELECT CustomerNumber,Name FROM Customer WHERE CustomerID = @CustomerID", (object)this.Name));
                // A null id is sent as DBNull instead of being left out, so the command always has
                // its parameter.
                sqlCommand.Parameters.AddWithValue("@CustomerID", (object)id ?? DBNull.Value);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                string text = "";
                if (sqlDataReader.HasRows)
                {
                    // CustomerID is looked up directly, so at most the first row is used and
                    // passed to CustomerAddItem for the duplicate check.
                    sqlDataReader.Read();
                    this.CustomerAddItem(listView, sqlDataReader["CustomerNumber"].ToString(), sqlDataReader["Name"].ToString());
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        private void buttonSearchCustomerFinal_Click(object sender, EventArgs e)
        {
            // This uses the same CustomerSearchForm as the bill search button. Only the
            // currentAction value, CustomerSearchFinal here, tells the two uses apart.
            this.currentAction = Bill.Action.CustomerSearchFinal;
            this.MakeDialogFormVisible((Form)this.CustomerSearchForm);
        }

        private void buttonAddBill_Click(object sender, EventArgs e)
        {
            this.AddFromComboBox(this.listViewBill);
        }

        private void buttonSearchCustomerBill_Click(object sender, EventArgs e)
        {
            // Same dialog as the final-bill search, but marked as CustomerSearch.
            this.currentAction = Bill.Action.CustomerSearch;
            this.MakeDialogFormVisible((Form)this.CustomerSearchForm);
        }

        private void buttonClearBill_Click(object sender, EventArgs e)
        {
            // Clearing the list does not call ValidateCreateButton.
            this.listViewBill.Items.Clear();
        }

        private void buttonRemoveBill_Click(object sender, EventArgs e)
        {
            bool num = true;
            // The loop walks from the last item to the first, so removing an item never shifts the
            // index of an item not yet checked. With three items where 0 and 2 are selected, index
            // 2 is removed, then 1 is kept, then 0 is removed.
            int index = this.listViewBill.Items.Count - 1;
            if (index <= -1)
                return;
            do
            {
                if (this.listViewBill.Items[index].Selected == num)
                    this.listViewBill.Items.RemoveAt(index);
                --index;
            }
            while (index > -1);
        }

        private void listViewBill_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Delete removes items, but the create button is checked again after every key
            // that reaches the list.
            if (e.KeyCode == Keys.Delete)
                RemoveSelectedItems(this.listViewBill);
            this.ValidateCreateButton();
        }

        /// <summary>
        /// Resolves the ids of the listed customers, then calls CreateBills for ordinary bills in
        /// list order, once for each customer.
        /// </summary>
        private void CreateSelectedBills()
        {
            bool flag = true;
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            // The count is an int here, while CreateFinalBills uses a short for the same count.
            int count = this.listViewBill.Items.Count;
            string[] strArray = new string[count];
            int index1 = 0;
            if (0 < strArray.Length)
            {
                int num = 0;
                do
                    strArray[num] = "";
                while (++num < strArray.Length);
            }
            int index2 = 0;
            // This lookup matches the one in CreateFinalBills. A SqlException returns before any
            // bill is created, so no customer in the list gets a bill in that case.
            while (index2 < count)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str1 = "";
                    sqlCommand.CommandText = string.Format(str1 + string.Format("SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber AND Name = @Name", (object)this.Name));
                    sqlCommand.Parameters.AddWithValue("@CustomerNumber", this.listViewBill.Items[index2].Text);
                    sqlCommand.Parameters.AddWithValue("@Name", this.listViewBill.Items[index2].SubItems[1].Text);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        strArray[index2] = sqlDataReader["CustomerID"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                ++index2;
            }
            // Ids that were not found are still passed on as "", in the same order as the list
            // rows.
            if (0 < count)
            {
                do
                    this.CreateBills(strArray[index1], false);
                while (++index1 < count);
            }
        }

        private void comboBoxCustomerBill_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter adds the typed customer. All other keys go on to the combo box as usual.
            if (e.KeyCode != Keys.Return)
                return;
            this.AddFromComboBox(this.listViewBill);
            // SuppressKeyPress stops the Enter key from going on to the control after the add.
            e.SuppressKeyPress = true;
        }

        private void comboBoxCustomerBill_Click(object sender, EventArgs e)
        {
            int num = 1;
            // The list is loaded only while reloadCustomers is true, which spares a database round
            // trip on each click once the list is filled.
            if ((this.reloadCustomers ? 1 : 0) != num)
                return;
            this.LoadCustomerIntoComboBox();
        }

        private void dateTimePickerBillRemindDate_ValueChanged(object sender, EventArgs e)
        {
            // This keeps the remind due date at least one day after the remind date. If the
            // current value falls below the new minimum, DateTimePicker moves it up to that
            // minimum.
            this.dateTimePickerRemindDueDate.MinDate = this.dateTimePickerBillRemindDate.Value.AddDays(1.0);
        }

        private void checkBoxIgnoreBillMonths_CheckedChanged(object sender, EventArgs e)
        {
            int num = 1;
            // The two month check boxes work as a pair that cannot both be checked. Checking this
            // one clears checkBoxMonths, and unchecking it changes nothing.
            if ((this.checkBoxIgnoreBillMonths.Checked ? 1 : 0) != num)
                return;
            this.checkBoxMonths.Checked = false;
        }

        private void buttonMonths_Click(object sender, EventArgs e)
        {
            this.currentAction = Bill.Action.Months;
            this.MakeFormVisible((Form)this.MonthsForm);
        }

        private void checkBoxMonths_CheckedChanged(object sender, EventArgs e)
        {
            int num = 1;
            // Checking this box clears the ignore box, and the Months button is enabled only while
            // this box is checked, whichever way it changed.
            if ((this.checkBoxMonths.Checked ? 1 : 0) == num)
                this.checkBoxIgnoreBillMonths.Checked = false;
            this.buttonMonths.Enabled = this.checkBoxMonths.Checked;
        }

        private void Bill_Resize(object sender, EventArgs e)
        {
            // Every resize asks ValidateForm to lay out or check the form again, passing false.
            this.ValidateForm(false);
        }

        /// <summary>
        /// The return value is marshalled as a one-byte bool. The method returns false on the first
        /// SqlException and true once every collected bill has been handled.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreateFee(string sqlString)
        {
            // The bill id buffer starts with 20 empty-string slots and grows as rows are read.
            string[] strArray1 = new string[20];
            int index1 = 0;
            if (0 < strArray1.Length)
            {
                do
                    strArray1[index1] = "";
                while (++index1 < strArray1.Length);
            }
            string str1 = "";
            string str8 = str1;
            // With no extra filter from the caller, only customers where IgnoreBillRemind or
            // Ignore is 'False' take part. With any caller filter, that test is left out and
            // sqlString is added to the query as it is.
            if (sqlString == str1)
                str8 = " AND ( Customer.IgnoreBillRemind = 'False' OR Customer.Ignore = 'False' )";
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str9 = "";
                // A bill qualifies only when it is billed and paid, not sent to collection, not
                // terminated and not already charged a fee, and its customer is active and set for
                // late fees. The date test compares the pay date against the due date, shifted by
                // the chosen number of months.
                sqlCommand.CommandText = string.Format(str9 + "SELECT Bill.BillID FROM Bill, Customer WHERE Bill.Active = 'True' AND Bill.Billed = 'True' AND Bill.Paid = 'True' AND Bill.Collect = 'False' AND Bill.Terminated = 'False' AND Bill.LateFee = 'False' AND Bill.PayDate > DATEADD(month, @FeeDueMonths, Bill.DueDate) AND Bill.CustomerID = Customer.CustomerID AND Customer.LateFee = 'True' AND Customer.Active = 'True'" + str8 + sqlString, (object)this.Name);
                // The text of the combo box is the month count passed to DATEADD. A fee bill must
                // have been paid after DueDate plus that many months.
                sqlCommand.Parameters.AddWithValue("@FeeDueMonths", this.comboBoxFeeDueDays.Text);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    short num1 = 0;
                    while (sqlDataReader.Read())
                    {
                        strArray1[(int)num1] = sqlDataReader["BillID"].ToString();
                        ++num1;
                        // The buffer grows once the next write index plus one reaches its length.
                        // With 20 slots, this happens after the 19th id, when num1 is 19 and 19 +
                        // 2 > 20.
                        if ((int)num1 + 2 > strArray1.Length)
                            strArray1 = this.IncreaseStringArray(strArray1, 10);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            int index2 = 0;
            // The loop covers the whole buffer, including slots that stayed as "". Only a slot
            // where both the customer and its LateFeeID are found goes on to fee creation.
            while (index2 < strArray1.Length)
            {
                string str9 = "";
                string str10 = "";
                string str11 = "";
                string str12 = "";
                string str13 = "";
                string str14 = "";
                string str15 = "";
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str16 = "";
                    sqlCommand.CommandText = string.Format(str16 + "SELECT Customer.LateFeeID,Customer.CustomerID,Customer.NoVat,Bill.BillNumber,Bill.OCR,Bill.BillDate,Bill.DueDate FROM Bill, Customer WHERE Bill.BillID = @BillID AND Bill.CustomerID = Customer.CustomerID", (object)this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", strArray1[index2]);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        str9 = sqlDataReader["LateFeeID"].ToString();
                        str10 = sqlDataReader["CustomerID"].ToString();
                        str11 = sqlDataReader["BillNumber"].ToString();
                        str12 = sqlDataReader["OCR"].ToString();
                        // Both dates are parsed from their string form and turned into short date
                        // strings for the description placeholders below.
                        str13 = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).ToShortDateString();
                        str14 = Convert.ToDateTime(sqlDataReader["DueDate"].ToString()).ToShortDateString();
                        bool noVat = Convert.ToBoolean(sqlDataReader["NoVat"].ToString());
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // A customer with no LateFeeID gets no fee, and its bill is not marked, so it is
                // found again on the next run.
                if (!string.IsNullOrEmpty(str10) && !string.IsNullOrEmpty(str9))
                {
                    string str16 = "";
                    string price = str16;
                    string str17 = str16;
                    string str18 = str16;
                    string str19 = str16;
                    string str20 = str16;
                    string str21 = str16;
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string str22 = "";
                        // The fee template is joined to its VAT row. If a template has no matching
                        // VAT row, nothing is read and the fee is written with empty values.
                        sqlCommand.CommandText = string.Format(str22 + "SELECT TemplateFee.Price,TemplateFee.Description,TemplateFee.BillFee,TemplateFee.Interest,Vat.Text AS VatText,Vat.Vat AS VatPercent FROM TemplateFee, Vat WHERE TemplateFee.TemplateFeeID = @TemplateFeeID AND TemplateFee.VatID = Vat.VatID", (object)this.Name);
                        sqlCommand.Parameters.AddWithValue("@TemplateFeeID", str9);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            str21 = sqlDataReader["VatText"].ToString();
                            str20 = sqlDataReader["VatPercent"].ToString();
                            price = sqlDataReader["Price"].ToString();
                            str19 = sqlDataReader["Description"].ToString();
                            str18 = sqlDataReader["BillFee"].ToString();
                            str17 = sqlDataReader["Interest"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // The template description may hold placeholders for the bill's number, due
                    // date, bill date and OCR, and these are filled from the bill read above.
                    string str23 = str19.Replace("%NUMBER%", str11).Replace("%DUEDATE%", str14).Replace("%DATE%", str13).Replace("%OCR%", str12);
                    // The next fee order number is the latest OrderNumber plus
                    // increamentOrderNumber, and it is raised to minimumFeeNumber if lower. If the
                    // latest is 1041 and the step is 1, the result is 1042, but with a minimum of
                    // 5000 it becomes 5000.
                    string str24 = Convert.ToString(Convert.ToInt32(this.GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false)) + this.increamentOrderNumber);
                    if ((long)Convert.ToInt32(str24) < this.minimumFeeNumber)
                        str24 = this.minimumFeeNumber.ToString();
                    // One time stamp is taken and used for the order date, the bill date, the
                    // created and modified fields, and the bill update below, so the fee and the
                    // bill carry the same time.
                    System.DateTime now = System.DateTime.Now;
                    System.DateTime dateTime = now;
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string str25 = "";
                        // The fee order is written as already billed. The same batch returns
                        // @@identity as IdentityNo, so the new row's id can be logged.
                        sqlCommand.CommandText = string.Format(str25 + "INSERT INTO [OrderFee] ([Active],[CustomerID],[OrderNumber],[TemplateFeeID],[Price],[OrderDate],[BillDate],[Billed],[Terminated],[Description],[BillFee],[Interest],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @OrderNumber, @TemplateFeeID, @Price, @OrderDate, @BillDate, 'True', 'False', @Description, @BillFee, @Interest, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo", (object)this.Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerID", str10);
                        sqlCommand.Parameters.AddWithValue("@OrderNumber", str24);
                        sqlCommand.Parameters.AddWithValue("@TemplateFeeID", str9);
                        // A decimal comma in the template price is changed to a dot before it is
                        // sent.
                        sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                        sqlCommand.Parameters.AddWithValue("@OrderDate", this.ConvertToSqlDate((ValueType)now));
                        sqlCommand.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate((ValueType)now));
                        sqlCommand.Parameters.AddWithValue("@Description", str23);
                        sqlCommand.Parameters.AddWithValue("@BillFee", str18);
                        sqlCommand.Parameters.AddWithValue("@Interest", str17);
                        sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((ValueType)now));
                        sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)now));
                        sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName);
                        sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            str15 = sqlDataReader["IdentityNo"].ToString();
                        }
                        sqlConnection.Close();
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // The log entry uses the id read back from the insert. It stays "" if no
                    // identity row was returned.
                    this.InsertLogEntry(Bill.SqlTransactionType.Insert, "OrderFee", str15);
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string str22 = "";
                        // Setting LateFee to 'True' takes the bill out of the first query's
                        // LateFee = 'False' filter, so a later run does not charge it again. Each
                        // insert and update runs on its own, so fees written before a failure stay
                        // in place.
                        sqlCommand.CommandText = string.Format(str22 + "UPDATE Bill SET LateFee = 'True', UserModified = @UserModified, DateModified = @DateModified WHERE BillID = @BillID", (object)this.Name);
                        sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                        sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)dateTime));
                        sqlCommand.Parameters.AddWithValue("@BillID", strArray1[index2]);
                        sqlConnection.Open();
                        int num1 = sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    this.InsertLogEntry(Bill.SqlTransactionType.Update, "Bill", strArray1[index2]);
                }
                ++index2;
            }
            return true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // The close button leaves all closing work to CloseForm.
            this.CloseForm();
        }
    }
}
