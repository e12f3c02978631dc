/*
 * Builds customer search conditions from text input, runs them against the Customer and Company
 * tables, and shows the matches in the customer list view. addtoquery turns one search field's
 * text into LIKE conditions and adds them to a WHERE fragment that grows across calls.
 * CustomerListUpdate adds any extra tables that fragment refers to, runs the query, fills
 * listViewCustomerList and can load the first hit as the current customer.
 * CustomerListUpdateCurrentList rereads rows already shown so edits appear without a new search,
 * and CustomerClear resets the current customer and every customer field. List columns are filled
 * by position, so the selected columns and the subitem indices must stay in step.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Looks for a join condition in the WHERE fragment and returns the tables it needs as text
        /// to append after "FROM Customer, Company", with a leading comma. Only the first matching
        /// condition counts, so a fragment joining two kinds of child table gets only the first
        /// table set in this order.
        /// </summary>
        private string CustomerSearchStringAdditionalTables(string partsqlquery)
        {
            string SearchString = "";

            // Order matters because the conditions overlap as substrings: "CreditBill.CustomerID =
            // Customer.CustomerID" contains "Bill.CustomerID = Customer.CustomerID". CreditBill is
            // therefore tested before Bill, or a credit bill search would add Bill instead of
            // CreditBill.
            if ((partsqlquery.IndexOf("OrderAgreement.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", OrderAgreement";
            }
            else if ((partsqlquery.IndexOf("OrderService.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", OrderService";
            }
            else if ((partsqlquery.IndexOf("OrderFee.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", OrderFee";
            }
            else if ((partsqlquery.IndexOf("Payment.BillID = Bill.BillID") >= 0))
            {
                // A payment condition joins through Bill, so both Payment and Bill are added even
                // though the fragment names Payment first.
                SearchString = ", Payment, Bill";
            }
            else if ((partsqlquery.IndexOf("BillRemind.BillID = Bill.BillID") >= 0))
            {
                SearchString = ", Bill, BillRemind";
            }
            else if ((partsqlquery.IndexOf("CreditBill.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", CreditBill";
            }
            else if ((partsqlquery.IndexOf("Bill.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", Bill";
            }
            else if ((partsqlquery.IndexOf("Offer.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", Offer";
            }
            else if ((partsqlquery.IndexOf("Ticket.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", Ticket";
            }
            else if ((partsqlquery.IndexOf("DocumentCustomer.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", DocumentCustomer";
            }
            else if ((partsqlquery.IndexOf("DocumentAgreement.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", DocumentAgreement";
            }
            else if ((partsqlquery.IndexOf("DocumentCancel.CustomerID = Customer.CustomerID") >= 0))
            {
                SearchString = ", DocumentCancel";
            }

            // With no known join condition this is "", and the FROM clause stays Customer and
            // Company only.
            return SearchString;
        }

        /// <summary>
        /// Runs a customer search for the given WHERE fragment and rebuilds the list view from the
        /// result. When alsoLoadFirstCustomer is true, the first returned row becomes
        /// currentCustomer and is loaded into the detail fields. The same FROM and WHERE text is
        /// then handed to GetCustomerDataIntoGrid so the grid shows the same set.
        /// </summary>
        private void CustomerListUpdate(string partsqlquery, bool alsoLoadFirstCustomer)
        {
            bool boolTrue = true;

            ProcessStart();

            listViewCustomerList.Items.Clear();

            string strSqlFrom = "";

            // An empty fragment skips the query, so the list stays cleared and
            // GetCustomerDataIntoGrid below receives an empty FROM string.
            if ((!string.IsNullOrEmpty(partsqlquery)))
            {
                string strSearchAdditionalTables = CustomerSearchStringAdditionalTables(partsqlquery);

                SqlConnection sqlConnection3 = null;
                SqlDataReader sqlReader3 = null;

                sqlConnection3 = new SqlConnection();
                sqlConnection3 = ConnectToDatabase(databaseConnection2);

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection3;
                    sqlCommand.CommandType = CommandType.Text;

                    string strSqlCommand;
                    // DISTINCT is needed because the extra tables are joined with commas: a
                    // customer with three matching bills would otherwise appear three times.
                    // strSqlRowMaxCustomer is inserted between DISTINCT and the column list.
                    strSqlCommand = "SELECT DISTINCT " + strSqlRowMaxCustomer + "Customer.CustomerID,Company.Name AS 'CompanyName',Customer.CustomerNumber,Customer.OrganisationNumber," + "Customer.Name AS 'CustomerName',Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.DateCreated,Customer.DateModified";
                    // The FROM/WHERE part is kept in its own variable so it can be reused for the
                    // grid after the list is filled. Only customers with Active = 'True' are
                    // returned, and the caller's fragment is wrapped in parentheses so its ORs
                    // cannot escape the fixed conditions.
                    strSqlFrom = " FROM Customer, Company" + strSearchAdditionalTables + " WHERE Customer.CompanyID = Company.CompanyID AND Customer.Active = 'True' AND ( " + partsqlquery + " )";
                    strSqlCommand = strSqlCommand + strSqlFrom;

                    TempText(strSqlCommand);
                    sqlCommand.CommandText = strSqlCommand;
                    sqlConnection3.Open();

                    sqlReader3 = sqlCommand.ExecuteReader();
                    // With no rows nothing below runs: the list stays empty and the customer
                    // buttons keep their previous state.
                    if (sqlReader3.HasRows == true)
                    {
                        int row_count = 0;
                        // Sorting is switched off before adding items, so rows stay in the order
                        // the reader returns and the first row is the one loaded as current
                        // customer.
                        listViewCustomerList.Sorting = System.Windows.Forms.SortOrder.None;
                        // boolChangeText is false while the first customer is loaded and rows are
                        // added, and is set back to true once the loop ends.
                        boolChangeText = false;

                        while (sqlReader3.Read())
                        {
                            // Only row 0 loads a customer, so exactly one detail load happens per
                            // search regardless of the hit count.
                            if (row_count == 0 && alsoLoadFirstCustomer == boolTrue)
                            {
                                currentCustomer = sqlReader3["CustomerID"].ToString();
                                UpdateCurrentCustomer();
                            }

                            ListViewItem item1 = new ListViewItem();

                            // Subitem order is number, organisation number, name, created,
                            // modified, company, zip, city, country, phone.
                            // CustomerListUpdateCurrentList writes by these same indices 0 to 9.
                            item1.Text = sqlReader3["CustomerNumber"].ToString();
                            item1.SubItems.Add(sqlReader3["OrganisationNumber"].ToString());
                            item1.SubItems.Add(sqlReader3["CustomerName"].ToString());
                            // The dates pass through DateTime so they are shown in the current
                            // culture's default date and time format rather than the reader's raw
                            // text.
                            var saveDate = Convert.ToDateTime(sqlReader3["DateCreated"].ToString());
                            item1.SubItems.Add(saveDate.ToString());
                            var saveDateMod = Convert.ToDateTime(sqlReader3["DateModified"].ToString());
                            item1.SubItems.Add(saveDateMod.ToString());
                            item1.SubItems.Add(sqlReader3["CompanyName"].ToString());
                            item1.SubItems.Add(sqlReader3["ZipCode"].ToString());
                            item1.SubItems.Add(sqlReader3["City"].ToString());
                            item1.SubItems.Add(sqlReader3["Country"].ToString());
                            item1.SubItems.Add(sqlReader3["Phone"].ToString());

                            listViewCustomerList.Items.Add(item1);

                            row_count = row_count + 1;
                        }
                        // After the fill, the loaded customer counts as unchanged, its ticket and
                        // reference lists are refreshed, and the buttons allow deletion but not
                        // saving.
                        boolChangeText = true;
                        CustomerSaved();
                        TicketListUpdate();
                        YourReferenceListUpdate();
                        buttonCustomerDelete.Enabled = true;
                        buttonCustomerSaveNew.Enabled = false;
                        buttonCustomerSaveChanges.Enabled = false;
                    }
                }
                catch (SqlException exc_sql)
                {
                    // After reporting the error the method returns, so the grid refresh, the log
                    // entry and ProcessStop below are not reached.
                    SqlExceptionError(exc_sql);
                    return;
                }
                finally
                {
                    // The finally block closes the connection on both the normal and the error
                    // path, including the early return above.
                    sqlConnection3.Close();
                }
            }

            // This call and the log entry run whether or not a fragment was given or rows were
            // found.
            GetCustomerDataIntoGrid(strSqlFrom);
            InsertLogEntry(Form1.SqlTransactionType.MultiSelect, "Customer", "-1");

            ProcessStop();
        }

        /// <summary>
        /// Shortcut that always loads the first hit as the current customer.
        /// </summary>
        private void CustomerListUpdate(string partsqlquery)
        {
            CustomerListUpdate(partsqlquery, true);
        }

        /// <summary>
        /// Rereads customer rows already in listView from the database and rewrites their ten
        /// columns in place. An empty strCheck refreshes every row; otherwise only rows whose
        /// customer number equals strCheck are reread.
        /// </summary>
        private void CustomerListUpdateCurrentList(string strCheck, ListView listView)
        {
            int listController;
            bool customer_id = false;

            if (strCheck == "")
            {
                customer_id = true;
            }

            // A full refresh is skipped when the list is larger than intUpdateCurrentListMax; for
            // example with a maximum of 500 and 800 rows nothing is reread. A maximum of 0 or less
            // means no limit.
            if (customer_id == true && intUpdateCurrentListMax > 0 && intUpdateCurrentListMax < listView.Items.Count)
            {
                return;
            }

            int intRowCount;
            intRowCount = listView.Items.Count;
            // One connection serves every row; it is opened before each query and closed in the
            // finally block, so each row opens and closes it once.
            SqlConnection sqlConnection3 = new SqlConnection();
            sqlConnection3 = ConnectToDatabase(databaseConnection2);

            for (listController = 0; listController < intRowCount; listController++)
            {
                // The customer number in the item's Text is the lookup key, so a row whose number
                // was changed elsewhere finds nothing and keeps its old values.
                if (strCheck == listView.Items[listController].Text || customer_id == true)
                {
                    try
                    {
                        SqlCommand sqlCommand3 = new SqlCommand();
                        sqlCommand3.Connection = sqlConnection3;
                        sqlCommand3.CommandType = CommandType.Text;

                        string sqlQuery0 = "";
                        // The query has no Active filter, so inactive customers shown in the list
                        // are refreshed too.
                        sqlQuery0 = "SELECT Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name AS 'CustomerName',Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.DateCreated,Customer.DateModified,Company.Name AS 'CompanyName'" + " FROM Customer, Company" + " WHERE Customer.CompanyID = Company.CompanyID AND CustomerNumber = @CustomerNumber";
                        // The query text has no format placeholders, so string.Format leaves it as
                        // written; the customer number goes in as a parameter.
                        sqlCommand3.CommandText = string.Format(sqlQuery0, Name);
                        sqlCommand3.Parameters.AddWithValue("@CustomerNumber", listView.Items[listController].Text);
                        sqlConnection3.Open();

                        SqlDataReader sqlReaderName = sqlCommand3.ExecuteReader();
                        if (sqlReaderName.HasRows == true)
                        {
                            sqlReaderName.Read();
                            // Subitem 0 is the item's own Text, so the customer number is
                            // rewritten with the value just read.
                            var xlistView = listView.Items[listController].SubItems[0];
                            xlistView.Text = sqlReaderName["CustomerNumber"].ToString();
                            xlistView = listView.Items[listController].SubItems[1];
                            xlistView.Text = sqlReaderName["OrganisationNumber"].ToString();
                            xlistView = listView.Items[listController].SubItems[2];
                            xlistView.Text = sqlReaderName["CustomerName"].ToString();
                            xlistView = listView.Items[listController].SubItems[3];
                            var saveDate = Convert.ToDateTime(sqlReaderName["DateCreated"].ToString());
                            xlistView.Text = saveDate.ToString();
                            xlistView = listView.Items[listController].SubItems[4];
                            var saveDateMod = Convert.ToDateTime(sqlReaderName["DateModified"].ToString());
                            xlistView.Text = saveDateMod.ToString();
                            xlistView = listView.Items[listController].SubItems[5];
                            xlistView.Text = sqlReaderName["CompanyName"].ToString();
                            xlistView = listView.Items[listController].SubItems[6];
                            xlistView.Text = sqlReaderName["ZipCode"].ToString();
                            xlistView = listView.Items[listController].SubItems[7];
                            xlistView.Text = sqlReaderName["City"].ToString();
                            xlistView = listView.Items[listController].SubItems[8];
                            xlistView.Text = sqlReaderName["Country"].ToString();
                            xlistView = listView.Items[listController].SubItems[9];
                            xlistView.Text = sqlReaderName["Phone"].ToString();
                        }
                    }
                    catch (SqlException exc_sql)
                    {
                        SqlExceptionError(exc_sql);
                        // On a database error the loop stops, and rows after this one keep their
                        // old values.
                        break;
                    }
                    finally
                    {
                        sqlConnection3.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Adds LIKE conditions for one search box to partsqlquery and returns the extended
        /// fragment. The text is tested against up to three columns, which are ORed per term;
        /// DB_entry2 and DB_entry3 may be empty. The combobox mode decides whether the text is
        /// split into words and how terms join earlier conditions.
        /// </summary>
        private string addtoquery(string textboxstring, string partsqlquery, string DB_entry1, string DB_entry2, string DB_entry3)
        {
            // Empty text and one-character text add nothing, and the fragment is returned
            // unchanged.
            if ((!string.IsNullOrEmpty(textboxstring) && textboxstring.Length > 1))
            {
                // In both "contains" modes the text is split into words and each word becomes its
                // own group matched anywhere in the columns.
                if ((comboBoxCustomerSearch.Text == strSearchContainsAll | comboBoxCustomerSearch.Text == strSearchContainsPart))
                {
                    int t;
                    int searchBoxWordCount;
                    searchBoxWordCount = CountWords(textboxstring);
                    string[] words = new string[searchBoxWordCount];
                    words = GetWords(textboxstring);
                    for (t = 0; t < searchBoxWordCount; t++)
                    {
                        if (!string.IsNullOrEmpty(words[t]))
                        {
                            // Single quotes are doubled so the word stays inside the quoted SQL
                            // literal.
                            string word = words[t].Replace("'", "''");

                            // A group is joined only when something already precedes it. The first
                            // word of the first field has no joiner, and the joiner also links to
                            // conditions from earlier fields.
                            if (!string.IsNullOrEmpty(partsqlquery) && comboBoxCustomerSearch.Text == strSearchContainsAll)
                            {
                                partsqlquery = partsqlquery + " AND ";
                            }

                            if (!string.IsNullOrEmpty(partsqlquery) && comboBoxCustomerSearch.Text == strSearchContainsPart)
                            {
                                partsqlquery = partsqlquery + " OR ";
                            }

                            // Example: "anna berg" in contains-all mode on Customer.Name and
                            // Customer.City gives (Customer.Name LIKE '%anna%' OR Customer.City
                            // LIKE '%anna%') AND (Customer.Name LIKE '%berg%' OR Customer.City
                            // LIKE '%berg%').
                            partsqlquery = partsqlquery + "(" + DB_entry1 + " LIKE '%" + word + "%'";
                            if (!string.IsNullOrEmpty(DB_entry2))
                            {
                                partsqlquery = partsqlquery + " OR " + DB_entry2 + " LIKE '%" + word + "%'";
                            }

                            if (!string.IsNullOrEmpty(DB_entry3))
                            {
                                partsqlquery = partsqlquery + " OR " + DB_entry3 + " LIKE '%" + word + "%'";
                            }
                            partsqlquery = partsqlquery + ")";
                        }
                    }
                }
                else
                {
                    // The remaining modes treat the whole trimmed text as one phrase. strClosing
                    // is written before the text and strBegin after it.
                    string strBegin = "";
                    string strClosing = "";
                    strBegin = "";
                    textboxstring = textboxstring.Trim();
                    textboxstring = textboxstring.Replace("'", "''");
                    // The "Exakt Fras" option sets a wildcard on both sides, so the phrase may
                    // appear anywhere in the column.
                    if (comboBoxCustomerSearch.Text == "Exakt Fras")
                    {
                        strClosing = "%";
                        strBegin = strClosing;
                    }

                    // Wildcard only after the text: "ab" becomes 'ab%', matching values that begin
                    // with ab.
                    if (comboBoxCustomerSearch.Text == strSearchStartsWith)
                    {
                        strBegin = "%";
                    }

                    // Wildcard only before the text: "ab" becomes '%ab', matching values that end
                    // with ab.
                    if (comboBoxCustomerSearch.Text == strSearchEndsWith)
                    {
                        strClosing = "%";
                    }

                    // In phrase modes earlier conditions are always joined with AND, whatever the
                    // mode.
                    if (!string.IsNullOrEmpty(partsqlquery))
                    {
                        partsqlquery = partsqlquery + " AND ";
                    }

                    // In a mode that sets no wildcard, the LIKE has none, so 'ab' matches only
                    // values equal to ab (subject to the database's collation).
                    partsqlquery = partsqlquery + "(" + DB_entry1 + " LIKE '" + strClosing + textboxstring + strBegin + "'";
                    if (!string.IsNullOrEmpty(DB_entry2))
                    {
                        partsqlquery = partsqlquery + " OR " + DB_entry2 + " LIKE '" + strClosing + textboxstring + strBegin + "'";
                    }

                    if (!string.IsNullOrEmpty(DB_entry3))
                    {
                        partsqlquery = partsqlquery + " OR " + DB_entry3 + " LIKE '" + strClosing + textboxstring + strBegin + "'";
                    }
                    partsqlquery = partsqlquery + ")";
                }
            }

            return partsqlquery;
        }


        private void buttonCustomerSearch_Click(object sender, EventArgs e)
        {
            SearchCustomer();
        }

        /// <summary>
        /// Resets the customer tab to an empty, unloaded state: the current customer, ticket and
        /// reference are cleared, the fields get defaults, and the action buttons are disabled
        /// until a customer is loaded or edited.
        /// </summary>
        private void CustomerClear()
        {

            // The current customer is cleared first, before the detail fields below are reset.
            currentCustomer = "";

            listViewCustomerGroups.Items.Clear();
            textBoxCustomerGroups.Text = "";
            listViewCustomerOverview.Enabled = false;
            listViewCustomerOverview.Items.Clear();
            listViewCustomerFiles.Enabled = false;
            listViewCustomerFiles.Items.Clear();

            comboBoxCustomerNumber.Text = "";
            comboBoxCustomerOrganisationNumber.Text = "";
            comboBoxCustomerName.Text = "";
            textBoxCustomerAddress1.Text = "";
            textBoxCustomerAddress2.Text = "";
            textBoxCustomerZipCode.Text = "";
            comboBoxCustomerCity.Text = "";
            comboBoxCustomerCountry.Text = "";
            textBoxCustomerPhone.Text = "";
            textBoxCustomerFax.Text = "";
            textBoxCustomerWeb.Text = "";
            textBoxCustomerEmail.Text = "";
            comboBoxCustomerTerms.Text = "";
            comboBoxCustomerDeliveryTerms.Text = "";
            checkBoxCustomerNoVat.Checked = false;
            comboBoxCustomerPrice.Text = "";
            comboBoxCustomerYourReference.Text = "";
            comboBoxCustomerYourReference.Items.Clear();
            comboBoxCustomerOurReference.Text = "";
            textBoxCustomerOther.Text = "";
            // Billing to the customer's own address is the default, unlike the other check boxes,
            // which are unchecked.
            checkBoxCustomerBillSameAddress.Checked = true;
            textBoxCustomerBillName.Text = "";
            textBoxCustomerBillAddress1.Text = "";
            textBoxCustomerBillAddress2.Text = "";
            textBoxCustomerBillZipCode.Text = "";
            comboBoxCustomerBillCity.Text = "";
            comboBoxCustomerBillCountry.Text = "";
            checkBoxCustomerBillScheme.Checked = false;
            comboBoxCustomerBillIntervall.Text = "";
            DateTime parseTemp1 = DateTime.Now;
            dateTimePickerCustomerBillDate.Value = parseTemp1;
            comboBoxCustomerBillIntervall.Enabled = false;
            dateTimePickerCustomerBillDate.Enabled = false;
            checkBoxCustomerFee.Checked = false;
            comboBoxCustomerFee.Text = "";
            comboBoxCustomerFee.Enabled = false;
            checkBoxCustomerBillFee.Checked = false;
            comboBoxCustomerBillFee.Text = "";
            comboBoxCustomerBillFee.Enabled = false;
            checkBoxCustomerLateFee.Checked = false;
            comboBoxCustomerLateFee.Text = "";
            comboBoxCustomerLateFee.Enabled = false;
            buttonCustomerDelete.Enabled = false;
            buttonCustomerSaveNew.Enabled = false;
            buttonCustomerSaveChanges.Enabled = false;
            buttonCustomerBill.Enabled = false;
            buttonCustomerService.Enabled = false;
            buttonCustomerNote.Enabled = false;
            buttonCustomerBillCreate.Enabled = false;
            buttonCustomerDocument.Enabled = false;
            checkBoxCustomerInactive.Checked = false;
            checkBoxCustomerInactive.Enabled = false;
            checkBoxCustomerIgnore.Checked = false;
            checkBoxBillRemindIgnore.Checked = false;
            checkBoxPrintIgnore.Checked = false;
            checkBoxPrintFileIgnore.Checked = false;
            comboBoxCustomerCampaign.Text = "";

            YourReferenceClear();
            currentYourReference = "";
            TicketClear();
            currentTicket = "";
            listViewYourReference.Items.Clear();
            listViewTicket.Items.Clear();

            comboBoxCustomerInterest.Text = ConvertToPrice("#INTEREST", "0", false, false);
            comboBoxCustomerAssignedReference.Text = "";
            comboBoxCustomerColorCode.Text = "";
            SetComboBoxFromColorCode();

            checkBoxCustomerDateTimeFrom.Checked = false;
            DateTime parseTemp2 = DateTime.Now;
            dateTimePickerCustomerDateFrom.Value = parseTemp2;
            DateTime parseTemp9 = DateTime.Now;
            DateTime parseTemp8 = DateTime.Now;
            DateTime parseTemp7 = DateTime.Now;
            // The date-time range defaults to today from 08:00 to 16:00; the pure time pickers
            // below get the same hours.
            DateTime parseTemp6 = new DateTime(parseTemp7.Year, parseTemp8.Month, parseTemp9.Day, 8, 0, 0);
            dateTimePickerCustomerDateTimeFrom.Value = parseTemp6;
            checkBoxCustomerDateTimeTo.Checked = false;
            DateTime parseTemp10 = DateTime.Now;
            dateTimePickerCustomerDateTo.Value = parseTemp10;
            DateTime parseTemp14 = DateTime.Now;
            DateTime parseTemp13 = DateTime.Now;
            DateTime parseTemp12 = DateTime.Now;
            DateTime parseTemp11 = new DateTime(parseTemp12.Year, parseTemp13.Month, parseTemp14.Day, 16, 0, 0);
            dateTimePickerCustomerDateTimeTo.Value = parseTemp11;
            checkBoxCustomerTimeFrom.Checked = false;
            DateTime parseTemp15 = DateTime.Now;
            DateTime parseTemp16 = DateTime.Now;
            DateTime parseTemp17 = DateTime.Now;
            DateTime parseTemp3 = new DateTime(parseTemp17.Year, parseTemp16.Month, parseTemp15.Day, 8, 0, 0);
            dateTimePickerCustomerTimeFrom.Value = parseTemp3;
            checkBoxCustomerTimeTo.Checked = false;
            DateTime parseTemp18 = DateTime.Now;
            DateTime parseTemp19 = DateTime.Now;
            DateTime parseTemp20 = DateTime.Now;
            DateTime parseTemp4 = new DateTime(parseTemp20.Year, parseTemp19.Month, parseTemp18.Day, 16, 0, 0);
            dateTimePickerCustomerTimeTo.Value = parseTemp4;
            checkBoxCustomerListFinalised.Checked = false;
            checkBoxCustomerListReturn.Checked = false;
            checkBoxCustomerListPriority.Checked = false;
            checkBoxCustomerListIgnore.Checked = false;
            textBoxCustomerListNote.Text = "";
            labelCustomerAssignedReferenceDateTime.Text = "";
            // The date range is checked only after every picker has its default, and CustomerSaved
            // runs last so the cleared form counts as unchanged.
            ValidateCustomerDateTimeFromTo();
            CustomerSaved();
        }
    }
}
