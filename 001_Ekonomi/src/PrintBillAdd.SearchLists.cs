/*
 * Fills and manages the two lists of a dialog for picking documents to print. Search builds a SQL
 * query for the current document type from the form's filters, runs it, and adds each matching row
 * to listViewSearch unless its number is already in listViewPrint. Rows move between
 * listViewSearch and listViewPrint by activation or by the context menu, always through SwitchItem
 * and AddItemToList, which rely on the same column order: number, date, customer number, name. The
 * mouse-down handlers record in currentListView which list the context-menu items act on. Column
 * clicks keep a separate sort column and direction for each list, resizing recomputes the layout
 * from scaled constants, and OK and Cancel set resultOK before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Ekonomi
{
    public partial class PrintBillAdd : System.Windows.Forms.Form
    {
        /// <summary>
        /// With an empty customerID the query uses the form's filters (company, customer group,
        /// date range, billed or finalised state). With a non-empty customerID only that customer's
        /// documents are returned, and the company, group, date and state filters are all left out.
        /// </summary>
        private void Search(string customerID)
        {
            // Local compared against checkbox states further down; it always holds true.
            bool True = true;

            // Cleared first, so each search replaces the previous results instead of adding to
            // them.
            listViewSearch.Items.Clear();

            SqlConnection SQLConn = new SqlConnection();

            // The connection comes from ConnectToDatabase; it is opened only inside the try block
            // below and closed in its finally.
            SQLConn = ConnectToDatabase(databaseConnection2);
            // All query pieces start empty. table is the document table used for the date and
            // state filters; table2 is the table whose CustomerID is matched. They differ only for
            // BillRemind, which reaches Customer through Bill.
            string SQLConfirm = "";
            string strSQL = SQLConfirm;
            string table = SQLConfirm;
            string table2 = SQLConfirm;
            string SQLCompany = SQLConfirm;

            // The company clause is added only when currentCompany is not "-1" and no customer is
            // given. With a customer ID it is left out, so that customer's documents show
            // regardless of company.
            if (currentCompany != "-1" && customerID == "")
            {
                SQLCompany = " AND Customer.CompanyID = @CompanyID";
            }

            ProcessStart();

            // The group filter applies only when the group combo has text and no customer is
            // given. Unchecked: only documents whose customer is an active member of an active
            // group with that name. Checked: the same base query minus those documents, through a
            // NOT IN subquery on the document number.
            if (comboBoxCustomerGroup.Text != "" && customerID == "")
            {
                // This switch covers Bill, BillRemind and CreditBill; the next switch covers Offer
                // and the three Document types. No type matches in both, so at most one query is
                // built.
                switch (currentDocumentType)
                {
                    case DocumentType.Bill:
                        if (!checkBoxCustomerGroup.Checked)
                        {
                            // Joins are written as a comma-separated FROM with equality conditions
                            // in WHERE; both the group row and the membership row must have Active
                            // = 'True'.
                            strSQL = "SELECT Bill.BillNumber,Bill.BillDate,Customer.Name,Customer.CustomerNumber FROM Bill, Customer, CustomerGroup, CustomerGroupPost WHERE Bill.Active = 'True' AND Bill.Terminated = 'False' AND Bill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True'";
                            table = "Bill";
                            table2 = "Bill";
                        }
                        else
                        {
                            // The subquery repeats SQLCompany, so @CompanyID may appear twice; the
                            // single parameter added later serves both places.
                            strSQL = "SELECT Bill.BillNumber,Bill.BillDate,Customer.Name,Customer.CustomerNumber FROM Bill, Customer WHERE Bill.Active = 'True' AND Bill.Terminated = 'False' AND Bill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND Bill.BillNumber NOT IN ( SELECT Bill.BillNumber FROM Bill, Customer, CustomerGroup, CustomerGroupPost WHERE Bill.Active = 'True' AND Bill.Terminated = 'False' AND Bill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True' )";
                            table = "Bill";
                            table2 = "Bill";
                        }
                        break;
                    case DocumentType.BillRemind:
                        if (!checkBoxCustomerGroup.Checked)
                        {
                            // BillRemind is joined to Bill on BillID and Bill to Customer, which
                            // is why table2 is "Bill" for this type.
                            strSQL = "SELECT BillRemind.Number,BillRemind.BillDate,Customer.Name,Customer.CustomerNumber FROM BillRemind, Bill, Customer, CustomerGroup, CustomerGroupPost WHERE BillRemind.Active = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True'";
                            table = "BillRemind";
                            table2 = "Bill";
                        }
                        else
                        {
                            strSQL = "SELECT BillRemind.Number,BillRemind.BillDate,Customer.Name,Customer.CustomerNumber FROM BillRemind, Bill, Customer WHERE BillRemind.Active = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND BillRemind.Number NOT IN ( SELECT BillRemind.Number FROM BillRemind, Bill, Customer, CustomerGroup, CustomerGroupPost WHERE BillRemind.Active = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True' )";
                            table = "BillRemind";
                            table2 = "Bill";
                        }
                        break;
                    case DocumentType.CreditBill:
                        if (!checkBoxCustomerGroup.Checked)
                        {
                            strSQL = "SELECT CreditBill.BillNumber,CreditBill.BillDate,Customer.Name,Customer.CustomerNumber FROM CreditBill, Customer, CustomerGroup, CustomerGroupPost WHERE CreditBill.Active = 'True' AND CreditBill.Terminated = 'False' AND CreditBill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True'";
                            table = "CreditBill";
                            table2 = "CreditBill";
                        }
                        else
                        {
                            strSQL = "SELECT CreditBill.BillNumber,CreditBill.BillDate,Customer.Name,Customer.CustomerNumber FROM CreditBill, Customer WHERE CreditBill.Active = 'True' AND CreditBill.Terminated = 'False' AND CreditBill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CreditBill.BillNumber NOT IN ( SELECT CreditBill.BillNumber FROM CreditBill, Customer, CustomerGroup, CustomerGroupPost WHERE CreditBill.Active = 'True' AND CreditBill.Terminated = 'False' AND CreditBill.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True' )";
                            table = "CreditBill";
                            table2 = "CreditBill";
                        }
                        break;
                }
                switch (currentDocumentType)
                {
                    case DocumentType.Offer:
                        if (!checkBoxCustomerGroup.Checked)
                        {
                            strSQL = "SELECT Offer.Number,Offer.Date,Customer.Name,Customer.CustomerNumber FROM Offer, Customer, CustomerGroup, CustomerGroupPost WHERE Offer.Active = 'True' AND Offer.Terminated = 'False' AND Offer.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True'";
                            table = "Offer";
                            table2 = "Offer";
                        }
                        else
                        {
                            strSQL = "SELECT Offer.Number,Offer.Date,Customer.Name,Customer.CustomerNumber FROM Offer, Customer WHERE Offer.Active = 'True' AND Offer.Terminated = 'False' AND Offer.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND Offer.Number NOT IN ( SELECT Offer.Number FROM Offer, Customer, CustomerGroup, CustomerGroupPost WHERE Offer.Active = 'True' AND Offer.Terminated = 'False' AND Offer.CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True' )";
                            table = "Offer";
                            table2 = "Offer";
                        }
                        break;
                    case DocumentType.DocumentCancel:
                    case DocumentType.DocumentAgreement:
                    case DocumentType.DocumentCustomer:
                        // The inner switch only picks the table name; one query template then
                        // serves all three types, since each is queried with the same columns
                        // Number, Date, Active, Terminated and CustomerID.
                        switch (currentDocumentType)
                        {
                            case DocumentType.DocumentCancel:
                                table = "DocumentCancel";
                                table2 = "DocumentCancel";
                                break;
                            case DocumentType.DocumentAgreement:
                                table = "DocumentAgreement";
                                table2 = "DocumentAgreement";
                                break;
                            case DocumentType.DocumentCustomer:
                                table = "DocumentCustomer";
                                table2 = "DocumentCustomer";
                                break;
                        }
                        if (!checkBoxCustomerGroup.Checked)
                        {
                            strSQL = "SELECT " + table + ".Number," + table + ".Date,Customer.Name,Customer.CustomerNumber FROM " + table + ", Customer, CustomerGroup, CustomerGroupPost WHERE " + table + ".Active = 'True' AND " + table +
                                     ".Terminated = 'False' AND " + table + ".CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True'";
                        }
                        else
                        {
                            // Same exclusion pattern as for bills: the outer query lists active,
                            // non-terminated documents of the table, and NOT IN removes those
                            // whose number belongs to a customer in the named group.
                            strSQL = "SELECT " + table + ".Number," + table + ".Date,Customer.Name,Customer.CustomerNumber FROM " + table + ", Customer WHERE " + table + ".Active = 'True' AND " + table +
                                     ".Terminated = 'False' AND " + table + ".CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND " + table + ".Number NOT IN ( SELECT " + table + ".Number  FROM " + table + ", Customer, CustomerGroup, CustomerGroupPost WHERE " + table + ".Active = 'True' AND " + table +
                                     ".Terminated = 'False' AND " + table + ".CustomerID = Customer.CustomerID" + SQLCompany +
                                    " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroupName" +
                                    " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroup.Active = 'True' AND CustomerGroupPost.Active = 'True' )";
                        }
                        break;

                }
            }
            else
            {
                // Without a group filter, each type gets its plain base query of active,
                // non-terminated documents joined to their customer, plus the company clause if
                // one was set.
                switch (currentDocumentType)
                {
                    case DocumentType.Bill:
                        strSQL = "SELECT Bill.BillNumber,Bill.BillDate,Customer.Name,Customer.CustomerNumber FROM Bill, Customer WHERE Bill.Active = 'True' AND Bill.Terminated = 'False' AND Bill.CustomerID = Customer.CustomerID" + SQLCompany;
                        table = "Bill";
                        table2 = "Bill";
                        break;
                    case DocumentType.BillRemind:
                        strSQL = "SELECT BillRemind.Number,BillRemind.BillDate,Customer.Name,Customer.CustomerNumber FROM BillRemind, Bill, Customer WHERE BillRemind.Active = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID" + SQLCompany;
                        table = "BillRemind";
                        table2 = "Bill";
                        break;
                    case DocumentType.CreditBill:
                        strSQL = "SELECT CreditBill.BillNumber,CreditBill.BillDate,Customer.Name,Customer.CustomerNumber FROM CreditBill, Customer WHERE CreditBill.Active = 'True' AND CreditBill.Terminated = 'False' AND CreditBill.CustomerID = Customer.CustomerID" + SQLCompany;
                        table = "CreditBill";
                        table2 = "CreditBill";
                        break;
                    case DocumentType.DocumentCancel:
                        strSQL = "SELECT DocumentCancel.Number,DocumentCancel.Date,Customer.Name,Customer.CustomerNumber FROM DocumentCancel, Customer WHERE DocumentCancel.Active = 'True' AND DocumentCancel.Terminated = 'False' AND DocumentCancel.CustomerID = Customer.CustomerID" + SQLCompany;
                        table = "DocumentCancel";
                        table2 = "DocumentCancel";
                        break;
                    case DocumentType.DocumentAgreement:
                        strSQL = "SELECT DocumentAgreement.Number,DocumentAgreement.Date,Customer.Name,Customer.CustomerNumber FROM DocumentAgreement, Customer WHERE DocumentAgreement.Active = 'True' AND DocumentAgreement.Terminated = 'False' AND DocumentAgreement.CustomerID = Customer.CustomerID" + SQLCompany;
                        table = "DocumentAgreement";
                        table2 = "DocumentAgreement";
                        break;
                    case DocumentType.DocumentCustomer:
                        strSQL = "SELECT DocumentCustomer.Number,DocumentCustomer.Date,Customer.Name,Customer.CustomerNumber FROM DocumentCustomer, Customer WHERE DocumentCustomer.Active = 'True' AND DocumentCustomer.Terminated = 'False' AND DocumentCustomer.CustomerID = Customer.CustomerID" + SQLCompany;
                        table = "DocumentCustomer";
                        table2 = "DocumentCustomer";
                        break;
                    case DocumentType.Offer:
                        strSQL = "SELECT Offer.Number,Offer.Date,Customer.Name,Customer.CustomerNumber FROM Offer, Customer WHERE Offer.Active = 'True' AND Offer.Terminated = 'False' AND Offer.CustomerID = Customer.CustomerID" + SQLCompany;
                        table = "Offer";
                        table2 = "Offer";
                        break;

                }

            }
            // The date range and state filters are added only when no customer is given. Bill
            // types filter on BillDate and Billed; the other types on Date and Finalised.
            if (customerID == "")
            {
                switch (currentDocumentType)
                {
                    case DocumentType.Bill:
                    case DocumentType.BillRemind:
                    case DocumentType.CreditBill:
                        if (checkBoxBillDate.Checked == True)
                        {
                            System.DateTime date1 = dateTimePickerBillDateFrom.Value;
                            System.DateTime date2 = dateTimePickerBillDateTo.Value;
                            // Dates are written into the text as literals through
                            // ConvertToSqlDate, and both ends of the range are inclusive.
                            strSQL = strSQL + " AND " + table + ".BillDate >= '" + ConvertToSqlDate(date1) + "' AND " + table + ".BillDate <= '" + ConvertToSqlDate(date2) + "'";
                        }
                        // checkBoxBillAll adds Billed = 'False', otherwise checkBoxBilled adds
                        // Billed = 'True'; with neither checked no state filter is added. The
                        // CheckedChanged handlers keep at most one of them checked.
                        if (checkBoxBillAll.Checked == True)
                        {
                            strSQL = strSQL + " AND " + table + ".Billed = 'False'";
                        }
                        else if (checkBoxBilled.Checked == True)
                        {
                            strSQL = strSQL + " AND " + table + ".Billed = 'True'";
                        }
                        break;
                    case DocumentType.DocumentCancel:
                    case DocumentType.DocumentAgreement:
                    case DocumentType.DocumentCustomer:
                    case DocumentType.Offer:
                        if (checkBoxBillDate.Checked == True)
                        {
                            System.DateTime date1 = dateTimePickerBillDateFrom.Value;
                            System.DateTime date2 = dateTimePickerBillDateTo.Value;
                            strSQL = strSQL + " AND " + table + ".Date >= '" + ConvertToSqlDate(date1) + "' AND " + table + ".Date <= '" + ConvertToSqlDate(date2) + "'";
                        }
                        if (checkBoxBillAll.Checked == True)
                        {
                            strSQL = strSQL + " AND " + table + ".Finalised = 'False'";
                        }
                        else if (checkBoxBilled.Checked == True)
                        {
                            strSQL = strSQL + " AND " + table + ".Finalised = 'True'";
                        }
                        break;
                }
            }
            else
            {
                // The customer is matched on table2, so for BillRemind the condition becomes
                // Bill.CustomerID = @CustomerID.
                strSQL = strSQL + " AND " + table2 + ".CustomerID = @CustomerID";

            }

            try
            {
                SqlCommand SQLcmd = new SqlCommand();
                SQLcmd.Connection = SQLConn;
                SQLcmd.CommandType = CommandType.Text;
                SQLcmd.CommandText = string.Format(strSQL, this.Name);
                // All three parameters are always added, whether or not the built query uses them;
                // the ?? "" substitutes an empty string for a null value.
                SQLcmd.Parameters.AddWithValue("@CompanyID", currentCompany ?? "");
                SQLcmd.Parameters.AddWithValue("@CustomerGroupName", comboBoxCustomerGroup.Text ?? "");
                SQLcmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                SQLConn.Open();
                SqlDataReader DR = SQLcmd.ExecuteReader();

                SQLConfirm = "";
                string number = SQLConfirm;
                string date = SQLConfirm;
                bool isNew = true;
                // Rows are read one at a time; isNew is reset for every row before the duplicate
                // check.
                if ((DR.HasRows))
                {
                    while (DR.Read())
                    {
                        // Bill and CreditBill queries select BillNumber, the others select Number,
                        // so the column read here must follow the query chosen above.
                        switch (currentDocumentType)
                        {
                            case DocumentType.Bill:
                            case DocumentType.CreditBill:
                                number = System.Convert.ToString(DR["BillNumber"]);
                                break;
                            case DocumentType.BillRemind:
                            case DocumentType.DocumentCancel:
                            case DocumentType.DocumentAgreement:
                            case DocumentType.DocumentCustomer:
                            case DocumentType.Offer:
                                number = System.Convert.ToString(DR["Number"]);
                                break;

                        }
                        isNew = true;

                        // Only the item text, the number, of each listViewPrint row is compared,
                        // so a document already queued for printing is not listed again. The scan
                        // is linear, so the work grows with result rows times print-list length.
                        for (int i = 0; i <= listViewPrint.Items.Count - 1; i++)
                        {
                            if (listViewPrint.Items[i].Text == number)
                            {
                                isNew = false;
                                break;
                            }
                        }
                        if (isNew == True)
                        {
                            switch (currentDocumentType)
                            {
                                case DocumentType.Bill:
                                case DocumentType.BillRemind:
                                case DocumentType.CreditBill:
                                    // Bill types read BillDate, the others Date; ToShortDateString
                                    // uses the current culture's short format and drops the time.
                                    var billDate = System.Convert.ToDateTime(DR["BillDate"]);
                                    date = billDate.ToShortDateString();
                                    break;
                                case DocumentType.DocumentCancel:
                                case DocumentType.DocumentAgreement:
                                case DocumentType.DocumentCustomer:
                                case DocumentType.Offer:
                                    var date2 = System.Convert.ToDateTime(DR["Date"]);
                                    date = date2.ToShortDateString();
                                    break;
                            }
                            // Values are passed in the column order that AddItemToList and
                            // SwitchItem share.
                            AddItemToList(listViewSearch, number, date, System.Convert.ToString(DR["CustomerNumber"]), System.Convert.ToString(DR["Name"]));
                        }
                    }
                }
            }
            catch (SqlException E)
            {
                // On a SqlException the progress indicator is stopped, the error reported, and the
                // method returns; the finally block still closes the connection. On success
                // ProcessStop runs after the finally instead, so it is called once on either path.
                ProcessStop();
                SqlExceptionError(E);
                return;
            }
            finally
            {
                SQLConn.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Builds one row with number as the item text and date, customer number and name as the
        /// following sub-items. SwitchItem reads them back by index 0 to 3, so this order must not
        /// change.
        /// </summary>
        private void AddItemToList(ListView listView, string number, string date, string customerNumber, string name)
        {
            ListViewItem listViewItem = new ListViewItem();

            listViewItem.Text = number;
            listViewItem.SubItems.Add(date);
            listViewItem.SubItems.Add(customerNumber);
            listViewItem.SubItems.Add(name);
            listView.Items.Add(listViewItem);
            if (listViewItem is IDisposable)
            {
                ((IDisposable)listViewItem).Dispose();
            }
        }

        /// <summary>
        /// Unchecks checkBoxBilled whenever checkBoxBillAll becomes checked. Unchecking one box
        /// does not check the other, so both may be off, which means no state filter in Search.
        /// </summary>
        private void checkBoxBillAll_CheckedChanged(object sender, System.EventArgs e)
        {

            bool True = true;
            if (checkBoxBillAll.Checked == True)
            {
                checkBoxBilled.Checked = false;
            }


        }

        /// <summary>
        /// Mirror of the handler above: checking checkBoxBilled unchecks checkBoxBillAll.
        /// </summary>
        private void checkBoxBilled_CheckedChanged(object sender, System.EventArgs e)
        {

            bool True = true;
            if (checkBoxBilled.Checked == True)
            {
                checkBoxBillAll.Checked = false;
            }


        }

        /// <summary>
        /// The date pickers are enabled only while the date filter is on, matching Search, which
        /// reads them only when checkBoxBillDate is checked.
        /// </summary>
        private void checkBoxBillDate_CheckedChanged(object sender, System.EventArgs e)
        {

            bool True = true;
            if (checkBoxBillDate.Checked == True)
            {
                dateTimePickerBillDateFrom.Enabled = true;
                dateTimePickerBillDateTo.Enabled = true;
            }
            else
            {
                dateTimePickerBillDateFrom.Enabled = false;
                dateTimePickerBillDateTo.Enabled = false;
            }


        }

        /// <summary>
        /// Moves only the first selected search row into the print list; the loop stops after one
        /// move because SwitchItem has removed it and changed the indices.
        /// </summary>
        private void listViewSearch_ItemActivate(object sender, System.EventArgs e)
        {

            System.Boolean True = true;

            if (0 < listViewSearch.Items.Count)
            {
                for (int i = 0; i <= listViewSearch.Items.Count - 1; i++)
                {
                    if (listViewSearch.Items[i].Selected == True)
                    {
                        SwitchItem(i, listViewSearch, listViewPrint);
                        break;
                    }
                }
            }


        }

        private void listViewPrint_ItemActivate(object sender, System.EventArgs e)
        {

            bool True = true;
            // Runs from the last index down and moves every selected row. Removing index i shifts
            // only rows above it, which were already visited; SwitchItem then selects the row now
            // at i, which the loop has passed, so it is not moved again. Example: of four rows,
            // with 1 and 3 selected, row 3 moves first, then row 1.
            for (int i = listViewPrint.Items.Count - 1; i >= 0; i += -1)
            {
                if (listViewPrint.Items[i].Selected == True)
                {
                    SwitchItem(i, listViewPrint, listViewSearch);
                }
            }


        }

        /// <summary>
        /// Copies the four column texts out by index, removes the row from the source, and appends
        /// it to the target through AddItemToList. It then selects the row that moved into the
        /// freed index and focuses the source list, so repeated activation walks down the list.
        /// </summary>
        private void SwitchItem(int itemNumber, ListView listViewFrom, ListView listViewTo)
        {

            string number = listViewFrom.Items[itemNumber].SubItems[0].Text;
            string date = listViewFrom.Items[itemNumber].SubItems[1].Text;
            string customerNumber = listViewFrom.Items[itemNumber].SubItems[2].Text;
            string name = listViewFrom.Items[itemNumber].SubItems[3].Text;

            listViewFrom.Items.RemoveAt(itemNumber);
            AddItemToList(listViewTo, number, date, customerNumber, name);

            // Example: with three rows, moving index 1 leaves two and selects the former index 2,
            // now at 1. Moving index 2 leaves two, 2 > 2 fails, nothing is selected, but the list
            // still gets focus.
            if (listViewFrom.Items.Count >= 1)
            {
                if (listViewFrom.Items.Count > itemNumber)
                {
                    listViewFrom.Items[itemNumber].Selected = true;
                }
                listViewFrom.Select();
            }


        }

        /// <summary>
        /// width and height are the pixels the form has beyond its layout size after scaling, less
        /// half of the extra scale margins; each design constant is multiplied by the scale ratio
        /// and the growth added on. Example: ratios 1, extras 0, form 759 by 428 gives width 100
        /// and height 100.
        /// </summary>
        private void PrintBillAddResizeForm()
        {

            // here are all the visible controls resized as the form is resized

            int width = this.Size.Width - System.Convert.ToInt32(autoScaleRatioX * 659) - System.Convert.ToInt32(autoScaleExtraX / 2);
            int height = this.Size.Height - System.Convert.ToInt32(autoScaleRatioY * 328) - System.Convert.ToInt32(autoScaleExtraY / 2);

            // The two result boxes sit side by side, so each gets half the extra width. Example:
            // width 100 gives width2 50, each box 355 wide, and the print box moved to x = 374.
            int width2 = width / 2;

            // The search box and its two buttons take the full extra width but a fixed height, so
            // only the result boxes below grow taller.
            groupBoxSearch.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 617) + width, System.Convert.ToInt32(autoScaleRatioY * 98));
            buttonSearch.Location = new Point(System.Convert.ToInt32(autoScaleRatioX * 496) + width, System.Convert.ToInt32(autoScaleRatioY * 69));
            buttonSearchCustomer.Location = new Point(System.Convert.ToInt32(autoScaleRatioX * 496) + width, System.Convert.ToInt32(autoScaleRatioY * 19));

            groupBoxSearchResults.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 305) + width2, System.Convert.ToInt32(autoScaleRatioY * 127) + height);
            listViewSearch.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 293) + width2, System.Convert.ToInt32(autoScaleRatioY * 102) + height);

            groupBoxPrint.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 305) + width2, System.Convert.ToInt32(autoScaleRatioY * 127) + height);
            listViewPrint.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 293) + width2, System.Convert.ToInt32(autoScaleRatioY * 102) + height);
            groupBoxPrint.Location = new Point(System.Convert.ToInt32(autoScaleRatioX * 324) + width2, System.Convert.ToInt32(autoScaleRatioY * 116));

            // OK and Cancel move by the full extra width and height, so they stay at the bottom
            // right.
            buttonOK.Location = new Point(System.Convert.ToInt32(autoScaleRatioX * 453) + width, System.Convert.ToInt32(autoScaleRatioY * 255) + height);
            buttonCancel.Location = new Point(System.Convert.ToInt32(autoScaleRatioX * 545) + width, System.Convert.ToInt32(autoScaleRatioY * 255) + height);
        }

        /// <summary>
        /// Clicking the column already sorted reverses its direction; clicking another column
        /// starts ascending. The column is stored so the next click can be compared.
        /// </summary>
        private void listViewSearch_ColumnClick(System.Object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {

            if (e.Column == currentColumnSearch)
            {
                switch (currentSortAscendingSearch)
                {
                    case true:
                        currentSortAscendingSearch = false;
                        break;
                    case false:
                        currentSortAscendingSearch = true;
                        break;
                }
            }
            else
            {
                currentSortAscendingSearch = true;
            }
            currentColumnSearch = (short)e.Column;
            SortListView(listViewSearch, (short)e.Column, currentSortAscendingSearch);


        }

        /// <summary>
        /// Same toggle for the print list, using its own column and direction fields so the two
        /// lists sort independently.
        /// </summary>
        private void listViewPrint_ColumnClick(System.Object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {

            if (e.Column == currentColumnPrint)
            {
                switch (currentSortAscendingPrint)
                {
                    case true:
                        currentSortAscendingPrint = false;
                        break;
                    case false:
                        currentSortAscendingPrint = true;
                        break;
                }
            }
            else
            {
                currentSortAscendingPrint = true;
            }
            currentColumnPrint = (short)e.Column;
            SortListView(listViewPrint, (short)e.Column, currentSortAscendingPrint);


        }

        /// <summary>
        /// The Delete key removes the selected rows of the search list through RemoveSelectedItems.
        /// </summary>
        private void listViewSearch_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedItems(listViewSearch);
            }
        }

        private void listViewPrint_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedItems(listViewPrint);
            }

        }

        /// <summary>
        /// Clears whichever list was last clicked, as recorded in currentListView by the mouse-down
        /// handlers.
        /// </summary>
        private void ToolStripMenuItemClear_Click(System.Object sender, System.EventArgs e)
        {

            switch (currentListView)
            {
                case SelectedListView.Print:
                    listViewPrint.Items.Clear();
                    break;
                case SelectedListView.Search:
                    listViewSearch.Items.Clear();
                    break;

            }


        }

        /// <summary>
        /// The list is recorded before the menu is shown, so the Clear and All menu items act on
        /// the list the user right-clicked.
        /// </summary>
        private void listViewSearch_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            currentListView = SelectedListView.Search;

            // If the right mouse button was clicked then show the context menu
            if (e.Button == MouseButtons.Right)
            {
                // e.Location is relative to the list, so it is converted to screen coordinates for
                // ContextMenuStrip.Show.
                System.Drawing.Point position = listViewSearch.PointToScreen(e.Location);
                ShowContextMenu(listViewSearch, position);
            }


        }

        /// <summary>
        /// The context menu opens only when the list has at least one row; on an empty list nothing
        /// is shown.
        /// </summary>
        private void ShowContextMenu(ListView listView, Point location)
        {
            if (listView.Items.Count != 0)
            {
                contextMenuStripListView.Show(location);
            }

        }

        private void listViewPrint_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            currentListView = SelectedListView.Print;

            // If the right mouse button was clicked then show the context menu
            if (e.Button == MouseButtons.Right)
            {
                System.Drawing.Point position = listViewPrint.PointToScreen(e.Location);
                ShowContextMenu(listViewPrint, position);
            }


        }

        /// <summary>
        /// resultOK is set before CloseForm is called, so it already holds the choice when the form
        /// closes.
        /// </summary>
        private void buttonOK_Click(System.Object sender, System.EventArgs e)
        {

            resultOK = true;
            CloseForm();


        }

        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {

            resultOK = false;
            CloseForm();


        }

        /// <summary>
        /// Recomputes the whole layout on every size change.
        /// </summary>
        private void PrintBillAdd_SizeChanged(object sender, System.EventArgs e)
        {

            PrintBillAddResizeForm();


        }

        /// <summary>
        /// Moves every row of the list last clicked into the other one, from the last index down,
        /// so each removal is at the end and the lower indices stay valid. The rows therefore
        /// arrive in the target in reverse order, and SwitchItem finds no row at the freed index,
        /// so it selects nothing.
        /// </summary>
        private void ToolStripMenuItemAll_Click(System.Object sender, System.EventArgs e)
        {

            switch (currentListView)
            {
                case SelectedListView.Print:
                    ListView listViewFrom = listViewPrint;
                    ListView listViewTo = listViewSearch;

                    for (int i = listViewPrint.Items.Count - 1; i >= 0; i += -1)
                    {
                        SwitchItem(i, listViewFrom, listViewTo);
                    }
                    break;
                case SelectedListView.Search:
                    listViewFrom = listViewSearch;
                    listViewTo = listViewPrint;

                    for (int i = listViewSearch.Items.Count - 1; i >= 0; i += -1)
                    {
                        SwitchItem(i, listViewFrom, listViewTo);
                    }
                    break;


            }


        }
    }
}
