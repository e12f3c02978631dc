/*
 * Runs the customer list search and keeps the template agreement editor's buttons, text colours
 * and derived prices in step with user input, as event handlers and helpers on the main form. The
 * customer search builds a WHERE clause from the active filter controls. It joins that clause to
 * Customer and Company, plus the group tables when groups are picked, and fills
 * listViewCustomerList from the reader. For two license types it passes the same FROM/WHERE text
 * on to a grid. The template agreement handlers share the form fields boolChangeText and
 * currentTemplateAgreement. TemplateAgreementListUpdate clears boolChangeText while it reloads, so
 * text changes raised meanwhile do not switch on save buttons unless the changed box has focus.
 * Permission handlers turn buttons off again whenever they become enabled for a user who lacks the
 * right.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs on every change of Enabled, so any code that turns the search button on is
        /// overridden at once when the logged-in user's CustomerRead value is 0.
        /// </summary>
        private void buttonCustomerSearch_EnabledChanged(object sender, EventArgs e)
        {
            // Here we do not let the user see the Search tab or use it if he/she has no read permission
            if (loggedInUser.CustomerRead == 0)
            {
                // Setting Enabled to false here raises EnabledChanged once more, but the button is
                // then already disabled, so the second pass changes nothing and the chain stops.
                buttonCustomerSearch.Enabled = false;
            }
        }

        private void buttonCustomerDelete_EnabledChanged(object sender, EventArgs e)
        {
            // Here we do not let the user use the delete button if he/she has no delete permission
            if (loggedInUser.CustomerDelete == 0)
            {
                // Same pattern as the search button: an enable attempt is undone immediately when
                // CustomerDelete is 0.
                buttonCustomerDelete.Enabled = false;
            }
        }

        private void comboBoxOrderServiceDiscount_Leave(object sender, EventArgs e)
        {
            // When focus leaves the discount box, its text is replaced by whatever
            // GetDoubleFromString returns for it, called with false and 100 as the extra
            // arguments.
            comboBoxOrderServiceDiscount.Text = GetDoubleFromString(comboBoxOrderServiceDiscount.Text, false, 100);
        }

        /// <summary>
        /// Get the highest value from the db column in the specified table string
        /// </summary>
        /// <param name="table"></param>
        /// <param name="column"></param>
        /// <param name="searchOnlyActive"></param>
        /// <returns></returns>
        private string GetHighestValue(string table, string column, bool searchOnlyActive)
        {
            // Highest value
            int HighestValue = 0;
            // HighestValue starts at 0, and the string is only set when a strictly larger value
            // turns up. A column holding only zero, negative or non-numeric values therefore
            // yields an empty string; for example, rows '0' and '-5' return "".
            string HighestValueString;
            string strExtraWhere = "";
            // With searchOnlyActive the scan is limited to rows whose Active column is 'True';
            // otherwise every row of the table is read.
            if (searchOnlyActive == true)
            {
                strExtraWhere = " WHERE Active = 'True'";
            }

            // Declare SQL objects
            var databaseConnection = new SqlConnection();
            var databaseCommand = new SqlCommand();
            string sqlName;
            SqlDataReader dataReader;
            int tempInt;

            // Connect and declare SQL objects
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // Begin SQL operation
            HighestValueString = "";
            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                sqlName = "";
                // No ORDER BY or MAX is used: every value of the column is fetched, and the
                // maximum is found row by row in the loop below.
                sqlName = "SELECT  " + column + " FROM " + table + strExtraWhere;
                databaseCommand.CommandText = string.Format(sqlName, this.Name);
                databaseConnection.Open();
                dataReader = databaseCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    // Worked example: rows '3', 'x', '12', '7' leave HighestValue at 12 and return
                    // "12", because 'x' fails conversion and 7 is not larger than 12.
                    while (dataReader.Read())
                    {
                        try
                        {
                            // A value that Convert.ToInt32 cannot parse, or that is out of int
                            // range, throws here and is swallowed by the inner catch, so that row
                            // is simply skipped.
                            tempInt = Convert.ToInt32(dataReader[column].ToString());
                            if (tempInt > HighestValue)
                            {
                                HighestValue = tempInt;
                                HighestValueString = HighestValue.ToString();
                            }
                        }

                        catch (Exception)
                        {
                            // Do nothing
                        }
                    }
                }

                else
                {
                    // An empty result set gives the same "" as a column with no positive numbers,
                    // so callers cannot tell the two apart.
                    HighestValueString = "";
                }
            }

            catch (SqlException ex)
            {
                // The error is reported through SqlExceptionError and "" is returned; the finally
                // block still closes the connection before the method exits.
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                databaseConnection.Close();
            }

            // Return the highest value
            return HighestValueString;
        }

        // Doubles single quotes so that a value can be placed inside a quoted SQL literal
        private static string EscapeSqlValue(string value)
        {
            // Doubling each quote keeps the value as one literal, e.g. O'Brien becomes O''Brien; a
            // null value becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the WHERE text piece by piece from the search controls, runs one SELECT against
        /// Customer and Company (plus group tables when needed), and refills listViewCustomerList.
        /// It then optionally fills the grid, writes a log entry and turns the busy cursor off.
        /// </summary>
        private void CustomerListSearch()
        {
            // Build the first half (constant) of the customer search query
            int i;
            ListViewItem viewItem;
            SqlDataReader dataReader;
            string sqlName;
            string sqlTablesInQuery = "";
            string sqlQuery = "";
            // This base condition means sqlQuery is never empty from here on, so each
            // IsNullOrEmpty check below always passes and every further filter is joined with AND.
            sqlQuery = "Customer.Active = 'True'";

            // Add the inactive customers to the query
            if (checkBoxCustomerSearchInactive.Checked != true)
            {
                // Inactivated customers are excluded unless the user ticks the box that asks to
                // include them.
                sqlQuery = sqlQuery + " AND Customer.Inactivated = 'False'";
            }

            if (comboBoxCustomerSearchAssignedReference.Text != "")
            {
                // The chosen reference name is turned into its ID through
                // GetOurReferenceIDFromName, and the match is made on that ID.
                sqlQuery = sqlQuery + " AND Customer.AssignedOurReferenceID = '" + GetOurReferenceIDFromName(comboBoxCustomerSearchAssignedReference.Text) + "'";
            }

            // ******************************************************
            // Build the second half (variable) of the customer search query depending on user search parameters
            // ******************************************************
            // --- Date
            if (checkBoxCustomerSearchCreated.Checked == true)
            {
                if (!string.IsNullOrEmpty(sqlQuery))
                {
                    sqlQuery = sqlQuery + " AND";
                }

                // The To bound is moved one day later than the picked To value, so customers
                // created on the chosen To day itself still fall inside the range. For example,
                // From 1st and To 5th compares against the 1st and the 6th.
                sqlQuery = sqlQuery + " Customer.DateCreated >= '" + ConvertToSqlDate(dateTimePickerCustomerSearchCreatedFrom.Value) + "' AND Customer.DateCreated <= '" + ConvertToSqlDate(dateTimePickerCustomerSearchCreatedTo.Value.AddDays(1.0)) + "'";
            }

            if (checkBoxCustomerSearchModified.Checked == true)
            {
                if (!string.IsNullOrEmpty(sqlQuery))
                {
                    sqlQuery = sqlQuery + " AND";
                }

                // Same one-day extension as for the created date, here applied to the modified
                // date.
                sqlQuery = sqlQuery + " Customer.DateModified >= '" + ConvertToSqlDate(dateTimePickerCustomerSearchModifiedFrom.Value) + "' AND Customer.DateModified <= '" + ConvertToSqlDate(dateTimePickerCustomerSearchModifiedTo.Value.AddDays(1.0)) + "'";
            }            // --- Date

            // --- Number
            if (checkBoxCustomerSearchNumber.Checked == true)
            {
                if (!string.IsNullOrEmpty(sqlQuery))
                {
                    sqlQuery = sqlQuery + " AND";
                }

                // Both bounds come straight from the text boxes, with quotes doubled, and are
                // inclusive.
                sqlQuery = sqlQuery + " Customer.CustomerNumber >= '" + EscapeSqlValue(textBoxCustomerSearchNumberFrom.Text) + "' AND Customer.CustomerNumber <= '" + EscapeSqlValue(textBoxCustomerSearchNumberTo.Text) + "'";
            }            // --- Number

            // --- Name
            if (checkBoxCustomerSearchName.Checked == true)
            {
                if (!string.IsNullOrEmpty(sqlQuery))
                {
                    sqlQuery = sqlQuery + " AND";
                }

                // Turn around the search search if some dickhead thought a string from Ö to A was a good search
                if (string.Compare(comboBoxCustomerSearchNameFrom.Text, comboBoxCustomerSearchNameTo.Text) > 0)
                {
                    // When From sorts after To, the two bounds are swapped so the range is never
                    // empty. For example, From "Ö" and To "A" is searched as "A" up to "ÖÖ". The
                    // trailing Ö lifts the upper bound so that longer names starting with the To
                    // text still match under a collation where Ö sorts after the other letters,
                    // e.g. "Berg" for To "B".
                    sqlQuery = sqlQuery + " Customer.Name >= '" + EscapeSqlValue(comboBoxCustomerSearchNameTo.Text) + "' AND Customer.Name <= '" + EscapeSqlValue(comboBoxCustomerSearchNameFrom.Text) + "Ö'";
                }
                else
                {
                    sqlQuery = sqlQuery + " Customer.Name >= '" + EscapeSqlValue(comboBoxCustomerSearchNameFrom.Text) + "' AND Customer.Name <= '" + EscapeSqlValue(comboBoxCustomerSearchNameTo.Text) + "Ö'";
                }
            }            // --- Name

            // --- Group
            if (!CustomerGroupSearchForm.Visible)
            {
                // With the group search form hidden, only the single group typed or chosen in the
                // combo box is used; an empty combo adds no group filter and no extra tables.
                if (comboBoxCustomerSearchGroup.Text != "")
                {
                    sqlQuery = sqlQuery + " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = '" + EscapeSqlValue(comboBoxCustomerSearchGroup.Text) + "' AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
                    // The extra tables are appended to the FROM list; the join between them and
                    // Customer is carried by the conditions added just above.
                    sqlTablesInQuery = ", CustomerGroup, CustomerGroupPost ";
                }
            }

            else
            {
                // With the group search form shown, every ticked row of its grid is a group to
                // match. Column 0 holds the tick and column 1 holds the group name. EndEdit first
                // commits a tick that is still being edited, so it is counted.
                string sqlTempGroup = "";
                // Save the checkbox data to the Datagridview content
                CustomerGroupSearchForm.dataGridView.EndEdit();

                // Handle the special .net case with datagridview checkbox values not being saved on mouse click but rather on cell change
                for (i = 0; i < CustomerGroupSearchForm.dataGridView.Rows.Count; i++)
                {
                    // Add this only if at least one value is to be added to the group search query
                    if (sqlTablesInQuery == "" && Convert.ToBoolean(CustomerGroupSearchForm.dataGridView.Rows[i].Cells[0].Value) == true)
                    {
                        // The group tables are added to FROM only once, on the first ticked row;
                        // if nothing is ticked, no tables and no group conditions are added.
                        sqlTablesInQuery = ", CustomerGroup, CustomerGroupPost ";
                    }

                    // Only add if this customer group has been ticked in the datagridview checkbox
                    if (Convert.ToBoolean(CustomerGroupSearchForm.dataGridView.Rows[i].Cells[0].Value) == true)
                    {
                        // radioButtonOne selects "any of the groups": each ticked group becomes
                        // one parenthesised condition, and the conditions are joined with OR.
                        if (CustomerGroupSearchForm.radioButtonOne.Checked == true)
                        {
                            if (sqlTempGroup != "")
                            {
                                sqlTempGroup = sqlTempGroup + " OR ";
                            }

                            sqlTempGroup = sqlTempGroup + " ( CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = '" + EscapeSqlValue(CustomerGroupSearchForm.dataGridView.Rows[i].Cells[1].Value.ToString()) + "' AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' )";
                        }

                        else
                        {
                            if (sqlTempGroup == "")
                            {
                                // In all-groups mode the first ticked group uses the joined
                                // CustomerGroup and CustomerGroupPost rows directly, with a
                                // leading AND.
                                sqlTempGroup = sqlTempGroup + " AND ( CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = '" + EscapeSqlValue(CustomerGroupSearchForm.dataGridView.Rows[i].Cells[1].Value.ToString()) + "' AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' )";
                            }

                            else
                            {
                                // One joined CustomerGroupPost row can match only one group name,
                                // so each further group is required through its own subquery on
                                // CustomerNumber. With groups A and B ticked this gives "AND (A
                                // join) AND CustomerNumber IN (customers in B)".
                                sqlTempGroup = sqlTempGroup + " AND Customer.CustomerNumber IN ( SELECT Customer.CustomerNumber FROM Customer, CustomerGroup, CustomerGroupPost WHERE CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = '" + EscapeSqlValue(CustomerGroupSearchForm.dataGridView.Rows[i].Cells[1].Value.ToString()) + "' AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' )";
                            }
                        }                        
                    }
                }

                // OR mode wraps the whole list, e.g. " AND ( (A) OR (B) ) ", so the ORs cannot
                // bind with the earlier AND conditions.
                if (CustomerGroupSearchForm.radioButtonOne.Checked == true && sqlTempGroup != "")
                {
                    // Add this string to the existing query string
                    sqlQuery = sqlQuery + " AND ( " + sqlTempGroup + " ) ";
                }

                else
                {
                    // All-groups text already starts with AND; when nothing was ticked,
                    // sqlTempGroup is "" and the query is left unchanged.
                    sqlQuery = sqlQuery + sqlTempGroup;
                }
            }
            // --- Group

            // Turn on the hour glass
            ProcessStart();

            // Complete the query
            if (!string.IsNullOrEmpty(sqlQuery))
            {
                // The Customer to Company join is put first. Because sqlQuery is never empty at
                // this point, the WHERE clause is always added.
                sqlQuery = "WHERE Customer.CompanyID = Company.CompanyID AND " + sqlQuery;
            }

            // Declare SQL objects
            var databaseConnection = new SqlConnection();
            var databaseCommand = new SqlCommand();
            string sqlSearchCommand;

            // Connect and declare SQL objects
            databaseConnection = ConnectToDatabase(databaseConnection2);
            sqlSearchCommand = "";

            // Begin SQL operation
            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                sqlName = "";
                // strSqlRowMaxCustomer is inserted between DISTINCT and the column list. DISTINCT
                // collapses the repeated identical rows that the group join can produce, for
                // example a customer that matches two ticked groups in OR mode.
                sqlName = "SELECT DISTINCT " + strSqlRowMaxCustomer + " Customer.CustomerID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name AS 'CustomerName',Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.DateCreated,Customer.DateModified,Company.Name AS 'CompanyName'";
                // The FROM/WHERE part is kept separately in sqlSearchCommand so the same filter
                // can be reused by GetCustomerDataIntoGrid after the list is filled.
                sqlSearchCommand = " FROM Customer, Company " + sqlTablesInQuery + sqlQuery;
                sqlName = sqlName + sqlSearchCommand;
                databaseCommand.CommandText = sqlName;
                databaseConnection.Open();
                dataReader = databaseCommand.ExecuteReader();
                // The full query text is passed to TempText right after it has executed.
                TempText(sqlName);
                // The list is cleared only after ExecuteReader has run, so a query that fails with
                // SqlException leaves the previous results visible.
                listViewCustomerList.Items.Clear();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        viewItem = new ListViewItem();
                        viewItem.Text = dataReader["CustomerNumber"].ToString();
                        viewItem.SubItems.Add(dataReader["OrganisationNumber"].ToString());
                        viewItem.SubItems.Add(dataReader["CustomerName"].ToString());
                        // The created and modified values are parsed back into DateTime and shown
                        // with DateTime.ToString, so the list uses the current culture's date
                        // format.
                        DateTime tempDateTime = Convert.ToDateTime(dataReader["DateCreated"].ToString());
                        viewItem.SubItems.Add(tempDateTime.ToString());
                        tempDateTime = Convert.ToDateTime(dataReader["DateModified"].ToString());
                        viewItem.SubItems.Add(tempDateTime.ToString());
                        viewItem.SubItems.Add(dataReader["CompanyName"].ToString());
                        viewItem.SubItems.Add(dataReader["ZipCode"].ToString());
                        viewItem.SubItems.Add(dataReader["City"].ToString());
                        viewItem.SubItems.Add(dataReader["Country"].ToString());
                        viewItem.SubItems.Add(dataReader["Phone"].ToString());
                        listViewCustomerList.Items.Add(viewItem);
                    }
                }
            }

            catch (SqlException ex)
            {
                // On a database error the method reports it and returns at once, skipping the grid
                // fill and the log entry.
                SqlExceptionError(ex);
                return;
            }

            finally
            {
                databaseConnection.Close();
            }

            // Only the two analysis license types also fill the grid; for any other licenseType
            // this switch does nothing.
            switch (licenseType)
            {
                case (short)LicenseType.BrabevelEkonomiAnalys:
                case (short)LicenseType.BrabevelEkonomiAnalys2014:
                    // Fill the grid
                    GetCustomerDataIntoGrid(sqlSearchCommand);
                    break;
            }
            // The log entry records a multi-row customer select, with "-1" in place of a single
            // customer ID.
            InsertLogEntry(SqlTransactionType.MultiSelect, "Customer", "-1");
            ProcessStop();
        }

        private void buttonCustomerListSearch_Click(object sender, EventArgs e)
        {
            CustomerListSearch();
        }

        private void buttonCustomerListSearchClear_Click(object sender, EventArgs e)
        {
            // Resets every search filter to its empty or unticked state, so the next search
            // returns all active, non-inactivated customers again.
            checkBoxCustomerSearchInactive.Checked = false;
            comboBoxCustomerSearchAssignedReference.Text = "";

            checkBoxCustomerSearchCreated.Checked = false;
            // Each From value is set before its To value. Setting From raises its ValueChanged
            // handler, which lifts To's MinDate; the later DateTime.Now assigned to To is at or
            // after that minimum.
            dateTimePickerCustomerSearchCreatedFrom.Value = DateTime.Now;
            dateTimePickerCustomerSearchCreatedTo.Value = DateTime.Now;

            checkBoxCustomerSearchModified.Checked = false;
            dateTimePickerCustomerSearchModifiedFrom.Value = DateTime.Now;
            dateTimePickerCustomerSearchModifiedTo.Value = DateTime.Now;

            checkBoxCustomerSearchNumber.Checked = false;
            textBoxCustomerSearchNumberFrom.Text = "";
            textBoxCustomerSearchNumberTo.Text = "";

            checkBoxCustomerSearchName.Checked = false;
            comboBoxCustomerSearchNameFrom.Text = "";
            comboBoxCustomerSearchNameTo.Text = "";

            comboBoxCustomerSearchGroup.Text = "";
        }

        private void dateTimePickerCustomerSearchCreatedFrom_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the created To picker from offering a date earlier than the From date.
            dateTimePickerCustomerSearchCreatedTo.MinDate = dateTimePickerCustomerSearchCreatedFrom.Value;
        }

        private void dateTimePickerCustomerSearchModifiedFrom_ValueChanged(object sender, EventArgs e)
        {
            dateTimePickerCustomerSearchModifiedTo.MinDate = dateTimePickerCustomerSearchModifiedFrom.Value;
        }

        private void dateTimePickerOrderServiceDateFrom_ValueChanged(object sender, EventArgs e)
        {
            dateTimePickerOrderServiceDateTo.MinDate = dateTimePickerOrderServiceDateFrom.Value;
        }

        // Validate this textbox
        private void textBoxTemplateAgreementNumber_TextChanged(object sender, EventArgs e)
        {
            // temp is only a true constant that the flags below are compared with.
            bool temp = true;
            ValidateTextBoxChange(textBoxTemplateAgreementNumber);
            // The save-new button is re-evaluated only when boolChangeText is set, or when the
            // user is typing in this box. Text set while TemplateAgreementListUpdate has
            // boolChangeText false, without focus, leaves the button as it is.
            if (boolChangeText == temp || textBoxTemplateAgreementNumber.Focused == temp)
            {
                // Both number and name must contain something other than whitespace before a new
                // template agreement can be saved.
                if (!string.IsNullOrEmpty(textBoxTemplateAgreementNumber.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateAgreementName.Text.Trim()))
                {
                    buttonTemplateAgreementSaveNew.Enabled = true;
                }

                else
                {
                    buttonTemplateAgreementSaveNew.Enabled = false;
                }
            }

            // Called whatever the outcome above, so the save-changes button is checked against its
            // own rules on every edit.
            TemplateAgreementTextBoxChanged();
        }

        private void textBoxTemplateAgreementName_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            ValidateTextBoxChange(textBoxTemplateAgreementName);
            if (boolChangeText == temp || textBoxTemplateAgreementName.Focused == temp)
            {
                if (!string.IsNullOrEmpty(textBoxTemplateAgreementNumber.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateAgreementName.Text.Trim()))
                {
                    buttonTemplateAgreementSaveNew.Enabled = true;
                }

                else
                {
                    buttonTemplateAgreementSaveNew.Enabled = false;
                }
            }

            TemplateAgreementTextBoxChanged();
        }

        private void comboBoxTemplateAgreementUnit_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxTemplateAgreementUnit);
            TemplateAgreementTextBoxChanged();
        }

        private void comboBoxTemplateAgreementCurrency_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            // Reacts only to user typing in the currency box; text set by code while the box lacks
            // focus is not validated and does not affect the save buttons.
            if (comboBoxTemplateAgreementCurrency.Focused == temp)
            {
                ValidateComboBoxChange(comboBoxTemplateAgreementCurrency);
                ValidateLabelChange(labelTemplateAgreementCurrency);
                TemplateAgreementTextBoxChanged();
            }
        }

        private void comboBoxTemplateAgreementVat_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            if (comboBoxTemplateAgreementVat.Focused == temp)
            {
                // Same focus-only rule as the currency box, applied to the VAT box and its label.
                ValidateComboBoxChange(comboBoxTemplateAgreementVat);
                ValidateLabelChange(labelTemplateAgreementVat);
                TemplateAgreementTextBoxChanged();
            }
        }

        private void comboBoxTemplateAgreementLength_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxTemplateAgreementLength);
            TemplateAgreementTextBoxChanged();
        }

        private void comboBoxTemplateAgreementBillIntervall_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxTemplateAgreementBillIntervall);
            TemplateAgreementTextBoxChanged();
        }

        private void textBoxTemplateAgreementDescription_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxTemplateAgreementDescription);
            TemplateAgreementTextBoxChanged();
        }

        // For recalculation when the textbox has focus
        private void textBoxTemplateAgreementPrice1_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            ValidateTextBoxChange(textBoxTemplateAgreementPrice1);
            // Recalculation happens only for user input in this box. The derived period and
            // monthly boxes are written by RecalculatePrice, and changes made without focus do not
            // trigger further recalculation here.
            if (textBoxTemplateAgreementPrice1.Focused == temp)
            {
                TemplateAgreementTextBoxChanged();
                PriceTextChanged(textBoxTemplateAgreementPrice1);
                RecalculatePrice(textBoxTemplateAgreementPrice1, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice1);
                // A fixed factor of about 1/12 is used for the monthly box, so the monthly price
                // does not depend on the bill interval.
                RecalculatePrice(textBoxTemplateAgreementPrice1, 0.08333333334, textBoxTemplateAgreementMonthlyPrice1);
            }
        }

        // For recalculation when the textbox has focus
        private void textBoxTemplateAgreementPrice2_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            ValidateTextBoxChange(textBoxTemplateAgreementPrice2);
            if (textBoxTemplateAgreementPrice2.Focused == temp)
            {
                TemplateAgreementTextBoxChanged();
                PriceTextChanged(textBoxTemplateAgreementPrice2);
                // Same recalculation as for row 1, for the second price row and its own period and
                // monthly boxes.
                RecalculatePrice(textBoxTemplateAgreementPrice2, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice2);
                RecalculatePrice(textBoxTemplateAgreementPrice2, 0.08333333334, textBoxTemplateAgreementMonthlyPrice2);
            }
        }

        private void textBoxTemplateAgreementPrice3_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            ValidateTextBoxChange(textBoxTemplateAgreementPrice3);
            if (textBoxTemplateAgreementPrice3.Focused == temp)
            {
                TemplateAgreementTextBoxChanged();
                PriceTextChanged(textBoxTemplateAgreementPrice3);
                // Same recalculation as for row 1, for the third price row.
                RecalculatePrice(textBoxTemplateAgreementPrice3, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice3);
                RecalculatePrice(textBoxTemplateAgreementPrice3, 0.08333333334, textBoxTemplateAgreementMonthlyPrice3);
            }
        }

        // For recalculation when the textbox has focus
        private void textBoxTemplateAgreementPrice4_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            ValidateTextBoxChange(textBoxTemplateAgreementPrice4);
            if (textBoxTemplateAgreementPrice4.Focused == temp)
            {
                TemplateAgreementTextBoxChanged();
                PriceTextChanged(textBoxTemplateAgreementPrice4);
                // Same recalculation as for row 1, for the fourth price row.
                RecalculatePrice(textBoxTemplateAgreementPrice4, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice4);
                RecalculatePrice(textBoxTemplateAgreementPrice4, 0.08333333334, textBoxTemplateAgreementMonthlyPrice4);
            }
        }

        private void textBoxTemplateAgreementPrice5_TextChanged(object sender, EventArgs e)
        {
            bool temp = true;
            ValidateTextBoxChange(textBoxTemplateAgreementPrice5);
            if (textBoxTemplateAgreementPrice5.Focused == temp)
            {
                TemplateAgreementTextBoxChanged();
                PriceTextChanged(textBoxTemplateAgreementPrice5);
                // Same recalculation as for row 1, for the fifth price row.
                RecalculatePrice(textBoxTemplateAgreementPrice5, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice5);
                RecalculatePrice(textBoxTemplateAgreementPrice5, 0.08333333334, textBoxTemplateAgreementMonthlyPrice5);
            }
        }

        private void comboBoxTemplateAgreementCancelTime_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxTemplateAgreementCancelTime);
            TemplateAgreementTextBoxChanged();
        }

        // To recalculate all rows if the bill interval changes
        private void ReCalculatedAllTemplatePrices()
        {
            // Only the period prices use the bill interval, so only those five boxes are
            // recalculated when it changes; the monthly boxes are left as they are.
            RecalculatePrice(textBoxTemplateAgreementPrice1, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice1);
            RecalculatePrice(textBoxTemplateAgreementPrice2, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice2);
            RecalculatePrice(textBoxTemplateAgreementPrice3, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice3);
            RecalculatePrice(textBoxTemplateAgreementPrice4, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice4);
            RecalculatePrice(textBoxTemplateAgreementPrice5, Convert.ToDouble(comboBoxTemplateAgreementBillIntervall.Text) / 12, textBoxTemplateAgreementPeriodPrice5);
        }

        private void TemplateAgreementTextBoxChanged()
        {
            bool temp = true;

            // Save-changes can only turn on when an existing agreement is loaded
            // (currentTemplateAgreement is not empty) and boolChangeText is set. It is then
            // enabled when name and number both hold non-blank text, and disabled otherwise.
            if (!string.IsNullOrEmpty(currentTemplateAgreement) && boolChangeText == temp)
            {
                if (!string.IsNullOrEmpty(textBoxTemplateAgreementName.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateAgreementNumber.Text.Trim()))
                {
                    buttonTemplateAgreementSaveChanges.Enabled = true;
                }

                else
                {
                    buttonTemplateAgreementSaveChanges.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Reloads all active template agreements into the list view and, as "Number (Name)"
        /// entries, into AddOrderForm's agreement combo. Both are cleared first, so repeated calls
        /// never duplicate items.
        /// </summary>
        private void TemplateAgreementListUpdate()
        {
            // Empty the list in case it exists something in it
            listViewTemplateAgreement.Items.Clear();
            // Empty the combobox
            AddOrderForm.comboBoxAgreement.Items.Clear();

            // Declare SQL objects
            var databaseConnection = new SqlConnection();
            var databaseCommand = new SqlCommand();
            SqlDataReader dataReader;

            // Connect and declare SQL objects
            SqlConnection sqlCon = ConnectToDatabase(databaseConnection2);

            // Begin SQL operation
            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = sqlCon;
                databaseCommand.CommandType = CommandType.Text;
                string sqlName = "";
                // Only active rows are read, sorted by Number, so the list and the combo share the
                // same order.
                sqlName = "SELECT TemplateAgreementID,Number,Name,Length,BillIntervall,Description FROM TemplateAgreement WHERE Active = 'True' ORDER BY Number ASC";
                databaseCommand.CommandText = string.Format(sqlName, this.Name);
                sqlCon.Open();
                dataReader = databaseCommand.ExecuteReader();
                // When no agreements are found, the block below is skipped: the list stays empty,
                // and the save and delete buttons keep whatever state they had.
                if (dataReader.HasRows)
                {
                    listViewTemplateAgreement.Items.Clear();
                    // boolChangeText stays false while rows are added, so text-change handlers
                    // fired by the reload do not enable the save buttons unless their box has
                    // focus.
                    boolChangeText = false;
                    while (dataReader.Read())
                    {
                        TemplateAgreementAddItem(dataReader["Number"].ToString(), dataReader["Name"].ToString(), dataReader["Length"].ToString(), dataReader["BillIntervall"].ToString(), dataReader["Description"].ToString());
                        // Each combo entry joins number and name, e.g. number 101 and name Service
                        // give "101 (Service)".
                        AddOrderForm.comboBoxAgreement.Items.Add(dataReader["Number"] + " (" + dataReader["Name"] + ")");
                    }

                    // After the loop, change tracking is turned back on and every control is
                    // marked as saved. Delete is enabled and both save buttons are disabled,
                    // because nothing has been edited yet.
                    boolChangeText = true;
                    TemplateAgreementSaved();
                    buttonTemplateAgreementDelete.Enabled = true;
                    buttonTemplateAgreementSaveNew.Enabled = false;
                    buttonTemplateAgreementSaveChanges.Enabled = false;
                }
            }

            catch (SqlException ex)
            {
                // The error is reported but not rethrown; the connection is still closed in the
                // finally block.
                SqlExceptionError(ex);
            }

            finally
            {
                sqlCon.Close();
            }
        }

        // To turn off the colored text
        private void TemplateAgreementSaved()
        {
            // Sets every template agreement control, including the derived price boxes and labels,
            // to the saved colour, and disables both save buttons, so the form shows no pending
            // changes until the next edit.
            textBoxTemplateAgreementNumber.ForeColor = colorSavedText;
            textBoxTemplateAgreementName.ForeColor = colorSavedText;
            comboBoxTemplateAgreementUnit.ForeColor = colorSavedText;
            comboBoxTemplateAgreementCurrency.ForeColor = colorSavedText;
            comboBoxTemplateAgreementVat.ForeColor = colorSavedText;
            comboBoxTemplateAgreementCancelTime.ForeColor = colorSavedText;
            textBoxTemplateAgreementPrice1.ForeColor = colorSavedText;
            textBoxTemplateAgreementPrice2.ForeColor = colorSavedText;
            textBoxTemplateAgreementPrice3.ForeColor = colorSavedText;
            textBoxTemplateAgreementPrice4.ForeColor = colorSavedText;
            textBoxTemplateAgreementPrice5.ForeColor = colorSavedText;
            textBoxTemplateAgreementMonthlyPrice1.ForeColor = colorSavedText;
            textBoxTemplateAgreementMonthlyPrice2.ForeColor = colorSavedText;
            textBoxTemplateAgreementMonthlyPrice3.ForeColor = colorSavedText;
            textBoxTemplateAgreementMonthlyPrice4.ForeColor = colorSavedText;
            textBoxTemplateAgreementMonthlyPrice5.ForeColor = colorSavedText;
            textBoxTemplateAgreementPeriodPrice1.ForeColor = colorSavedText;
            textBoxTemplateAgreementPeriodPrice2.ForeColor = colorSavedText;
            textBoxTemplateAgreementPeriodPrice3.ForeColor = colorSavedText;
            textBoxTemplateAgreementPeriodPrice4.ForeColor = colorSavedText;
            textBoxTemplateAgreementPeriodPrice5.ForeColor = colorSavedText;
            comboBoxTemplateAgreementLength.ForeColor = colorSavedText;
            comboBoxTemplateAgreementBillIntervall.ForeColor = colorSavedText;
            labelTemplateAgreementCurrency.ForeColor = colorSavedText;
            labelTemplateAgreementVat.ForeColor = colorSavedText;
            textBoxTemplateAgreementDescription.ForeColor = colorSavedText;
            comboBoxTemplateAgreementSupplier.ForeColor = colorSavedText;
            checkBoxTemplateAgreementRenew.ForeColor = colorSavedText;
            checkBoxTemplateAgreementUpdatePrice.ForeColor = colorSavedText;
            buttonTemplateAgreementSaveNew.Enabled = false;
            buttonTemplateAgreementSaveChanges.Enabled = false;
            labelTemplateAgreementAccountPrice.ForeColor = colorSavedText;
            labelTemplateAgreementAccountVat.ForeColor = colorSavedText;
            comboBoxTemplateAgreementAccountPrice.ForeColor = colorSavedText;
            comboBoxTemplateAgreementAccountVat.ForeColor = colorSavedText;
        }
    }
}
