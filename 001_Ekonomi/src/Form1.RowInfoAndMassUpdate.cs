/*
 * Wires menu commands on the main form to a row-info dialog, to the company and customer-group
 * pick lists and to a chain of mass-update dialogs. The row-info command maps the selected tab and
 * sub-tab to a table name and the id of the current record, then hands both to the info form. The
 * mass-update flow runs in a fixed order: a permission check picks the table, the column dialog
 * picks an entry in its Selection list, and that entry's data type decides whether the date,
 * boolean or string dialog opens. Each value dialog's OK handler then calls MassUpdateTable with a
 * value and a text. The two list loaders each open and close their own connection per query and
 * report SQL errors through SqlExceptionError.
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
        /// Resolves which record the user is looking at from two levels of tab selection, for
        /// example the Bill main tab with its reminder sub-tab gives table "BillRemind" and id
        /// currentBillRemind. Only the sub-tabs tested below set a table, so any other tab
        /// combination leaves table empty and ends in the warning message instead of opening the
        /// form.
        /// </summary>
        private void ToolStripMenuItemDatabaseRowInfo_Click(System.Object sender, EventArgs e)
        {
            // Both start empty so the test after the tab checks can tell whether any branch
            // matched.
            string table = "";
            string id = table;
            if (tabControlMain.SelectedTab == tabPageMainCustomer)
            {
                if (tabControlCustomer.SelectedTab == tabPageCustomer)
                {
                    table = "Customer";
                    id = currentCustomer;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageTemplate)
            {
                if (tabControlTemplate.SelectedTab == tabPageTemplateService)
                {
                    table = "TemplateService";
                    id = currentTemplateService;
                }
                else if (tabControlTemplate.SelectedTab == tabPageTemplateAgreement)
                {
                    table = "TemplateAgreement";
                    id = currentTemplateAgreement;
                }
                else if (tabControlTemplate.SelectedTab == tabPageTemplateFee)
                {
                    table = "TemplateFee";
                    id = currentTemplateFee;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageOrder)
            {
                if (tabControlOrder.SelectedTab == tabPageOrderService)
                {
                    table = "OrderService";
                    id = currentOrderService;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
                {
                    table = "OrderAgreement";
                    id = currentOrderAgreement;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderFee)
                {
                    table = "OrderFee";
                    id = currentOrderFee;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageOffer)
            {
                table = "Offer";
                id = currentOffer;
            }
            else if (tabControlMain.SelectedTab == tabPageStock)
            {
                table = "Stock";
                id = currentStock;
            }
            else if (tabControlMain.SelectedTab == tabPageMainBill)
            {
                if (tabControlBill.SelectedTab == tabPageBill)
                {
                    table = "Bill";
                    id = currentBill;
                }
                else if (tabControlBill.SelectedTab == tabPageBillRemind)
                {
                    table = "BillRemind";
                    id = currentBillRemind;
                }
                else if (tabControlBill.SelectedTab == tabPageCreditBill)
                {
                    table = "CreditBill";
                    id = currentCreditBill;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageDocument)
            {
                if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                {
                    table = "DocumentCustomer";
                    id = currentDocument;
                }
                else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                {
                    table = "DocumentAgreement";
                    // The agreement document sub-tab takes its id from currentAgreement, not from
                    // a field named after the document table.
                    id = currentAgreement;
                }
                else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                {
                    table = "DocumentCancel";
                    id = currentCancelConfirm;
                }
            }
            else if (tabControlMain.SelectedTab == tabPagePayment)
            {
                if (tabControlPayment.SelectedTab == tabPagePaymentIn)
                {
                    table = "Payment";
                    id = currentPayment;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageMainTicket)
            {
                table = "Ticket";
                id = currentMainTicket;
            }
            // The dialog opens only when both a table matched and that tab has a current record.
            // An empty id, such as no row selected yet, gives the same warning as an unmatched
            // tab.
            if ((table != "") && (id != ""))
            {
                // Table and id are set before the form is shown so it has both when it becomes
                // visible.
                DatabaseRowInfoForm.table = table;
                DatabaseRowInfoForm.id = id;
                MakeFormVisible(DatabaseRowInfoForm);
                currentAction = Action.DatabaseRowInfo;
            }
            else
            {
                string strMessage;
                // The message is chosen by language code. Any code not listed, including an unset
                // one, falls through to the final text.
                if (selectedLanguage == "en")
                {
                    strMessage = "An object must be selected.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Et objekt må velges.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Et objekt skal vælges.";
                }

                else if (selectedLanguage == "fi")
                {
                    strMessage = "Kohde on valittava.";
                }

                else
                {
                    strMessage = "Ett objekt måste vara valt.";
                }

                MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Fills the company combo box on the bill print form with a blank first entry, an optional
        /// "all" entry and the names of active companies. Two separate queries run on the same
        /// connection, each opened and closed in its own try block.
        /// </summary>
        private void PrintBillForm_UpdateCompanyLists()
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // Clearing first keeps repeated calls from adding duplicate names, and the blank entry
            // lets the user leave the company unset.
            PrintBillForm.comboBoxCompany.Items.Clear();
            PrintBillForm.comboBoxCompany.Items.Add("");
            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection;
                sqlCommand4.CommandType = CommandType.Text;
                // Vi räknar hur många företag vi har.
                string strSql = "";
                strSql += "SELECT COUNT (Name) AS 'COUNT' FROM Company WHERE Active = 'True'";
                sqlCommand4.CommandText = String.Format((string)strSql, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand4.ExecuteReader();
                // COUNT always returns one row, so this reads that single value.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    long intCount = 0;
                    try
                    {
                        // A value that fails to convert is ignored and leaves intCount at 0, which
                        // only means the "all" entry is left out.
                        intCount = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
                    }
                    catch (Exception)
                    {
                    }
                    // The "all" entry, wrapped in dashes, is added only when there are at least
                    // two active companies, because with one company it would add nothing.
                    if (intCount > 1)
                    {
                        string separator = "-";
                        PrintBillForm.comboBoxCompany.Items.Add(separator + strStandard_All + separator);
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // The second query reuses the closed connection from the count query and opens it
            // again.
            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection;
                sqlCommand4.CommandType = CommandType.Text;
                string strSql = "";
                strSql += "SELECT Name " +
                    " FROM Company WHERE Active = 'True'";
                sqlCommand4.CommandText = String.Format((string)strSql, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand4.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        PrintBillForm.comboBoxCompany.Items.Add(sqlDataReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                SqlExceptionError(sqlExceptionError);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Sorting applies to every item, including the blank and the dashed "all" entry, so
            // their position follows the sort and not the order they were added in.
            PrintBillForm.comboBoxCompany.Sorted = true;
        }

        /// <summary>
        /// Loads the active customer groups for the current company into five combo boxes across
        /// several forms, and into a two-column checkbox grid on the group search form. The grid
        /// columns are rebuilt on each call, with localized headers.
        /// </summary>
        private void PrindBillAddForm_LoadCustomerGroups()
        {
            // CustomerGroup
            CustomerGroupSearchForm.dataGridView.Columns.Clear();
            // The first column is a checkbox the user ticks to pick a group. Its header text
            // follows selectedLanguage, with the last text as the fallback for unlisted codes.
            DataGridViewCheckBoxColumn checkColumn = new DataGridViewCheckBoxColumn();
            if (selectedLanguage == "en")
            {
                checkColumn.HeaderText = "Select";
            }
            else if (selectedLanguage == "no")
            {
                checkColumn.HeaderText = "Velg";
            }
            else if (selectedLanguage == "de")
            {
                checkColumn.HeaderText = "Vælg";
            }
            else if (selectedLanguage == "fi")
            {
                checkColumn.HeaderText = "Valita";
            }
            else
            {
                checkColumn.HeaderText = "Välj";
            }
            checkColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            CustomerGroupSearchForm.dataGridView.Columns.Add(checkColumn);
            // CustomerGroup
            DataGridViewTextBoxColumn nameColumn = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en")
            {
                nameColumn.HeaderText = "Name";
            }
            else if (selectedLanguage == "no")
            {
                nameColumn.HeaderText = "Navn";
            }
            else if (selectedLanguage == "de")
            {
                nameColumn.HeaderText = "Navn";
            }
            else if (selectedLanguage == "fi")
            {
                nameColumn.HeaderText = "Nimi";
            }
            else
            {
                nameColumn.HeaderText = "Namn";
            }
            // The name column is read-only, so in this grid only the checkbox can be edited.
            nameColumn.ReadOnly = true;
            CustomerGroupSearchForm.dataGridView.Columns.Add(nameColumn);
            // Index 0 is the checkbox column added first, so this sets the width of the selection
            // column.
            CustomerGroupSearchForm.dataGridView.Columns[0].Width = 100;

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            // Four of the combo boxes get a leading blank entry so that no group can be chosen.
            // The mass-add combo box is cleared but gets no blank, so it lists only real groups.
            PrintBillForm.PrintBillAddForm.comboBoxCustomerGroup.Items.Clear();
            PrintBillForm.PrintBillAddForm.comboBoxCustomerGroup.Items.Add("");
            comboBoxCustomerSearchGroup.Items.Clear();
            comboBoxCustomerSearchGroup.Items.Add("");
            DocumentSearchForm.comboBoxCustomerGroup.Items.Clear();
            DocumentSearchForm.comboBoxCustomerGroup.Items.Add("");
            BillSearchForm.comboBoxCustomerGroup.Items.Clear();
            BillSearchForm.comboBoxCustomerGroup.Items.Add("");
            CustomerGroupMassAddForm.comboBox.Items.Clear();
            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection;
                sqlCommand4.CommandType = CommandType.Text;
                string strSql = "";
                // Groups owned by the current company and groups with CompanyID '-1' are both
                // returned, so '-1' rows show up whatever the current company is. ORDER BY Name
                // keeps every list in name order.
                strSql += "SELECT Name FROM CustomerGroup WHERE Active = 'True' AND ( CompanyID = @CompanyID OR CompanyID = '-1' ) ORDER BY Name";
                sqlCommand4.CommandText = String.Format((string)strSql, this.Name);
                // A null currentCompany is sent as an empty string, which in practice matches only
                // the '-1' groups.
                sqlCommand4.Parameters.AddWithValue("@CompanyID", currentCompany ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand4.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // i is the index of the row just added to the grid, starting at 0, and is used
                    // to fill that row's checkbox (unticked) and name cells.
                    int i = 0;
                    while (sqlDataReader.Read())
                    {
                        PrintBillForm.PrintBillAddForm.comboBoxCustomerGroup.Items.Add(sqlDataReader["Name"].ToString());
                        comboBoxCustomerSearchGroup.Items.Add(sqlDataReader["Name"].ToString());
                        DocumentSearchForm.comboBoxCustomerGroup.Items.Add(sqlDataReader["Name"].ToString());
                        BillSearchForm.comboBoxCustomerGroup.Items.Add(sqlDataReader["Name"].ToString());
                        CustomerGroupMassAddForm.comboBox.Items.Add(sqlDataReader["Name"].ToString());
                        // The same name is added to every combo box and to the grid in one pass,
                        // so all six lists hold the same groups in the same order.
                        DataGridViewRow rowData = new DataGridViewRow();
                        CustomerGroupSearchForm.dataGridView.Rows.Add(rowData);
                        CustomerGroupSearchForm.dataGridView.Rows[i].Cells[0].Value = false;
                        CustomerGroupSearchForm.dataGridView.Rows[i].Cells[1].Value = sqlDataReader["Name"].ToString();
                        i++;
                    }
                }
            }
            catch (SqlException sqlExceptionError)
            {
                // On a SQL error the lists keep whatever was added before the failure, and the
                // connection is still closed in finally.
                SqlExceptionError(sqlExceptionError);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Opens the column-choice dialog for mass updates on the list view that is currently
        /// active, and stores in currentTable which database table the later steps work on. Each
        /// list view needs Full access on its own permission. The three document views all check
        /// DocumentSaveChanges, and the three order views all check OrderSaveChanges.
        /// </summary>
        private void ToolStripMenuItemMassUpdate_Click(System.Object sender, EventArgs e)
        {
            // With no list view active the command does nothing and shows no message.
            if (currentListView == SelectedListView.None)
            {
                return;
            }
            // Each branch sets currentTable before the form is shown, so the column dialog can
            // filter its Selection entries by table.
            if (currentListView == SelectedListView.OrderAgreement && loggedInUser.OrderSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "OrderAgreement";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.OrderService && loggedInUser.OrderSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "OrderService";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.OrderFee && loggedInUser.OrderSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "OrderFee";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.Bill && loggedInUser.BillSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "Bill";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.BillRemind && loggedInUser.BillSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "BillRemind";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.CreditBill && loggedInUser.BillSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "CreditBill";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.Customer && loggedInUser.CustomerSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "Customer";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.Payment && loggedInUser.PaymentSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "Payment";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.Document && loggedInUser.DocumentSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "DocumentCustomer";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.Agreement && loggedInUser.DocumentSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "DocumentAgreement";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.CancelConfirm && loggedInUser.DocumentSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "DocumentCancel";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.Offer && loggedInUser.OfferSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "Offer";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else if (currentListView == SelectedListView.MainTicket && loggedInUser.TicketSaveChanges == UserAccess.Full)
            {
                MassUpdateColumnForm.currentTable = "Ticket";
                currentAction = Action.MassUpdateColumn;
                MakeFormVisible(MassUpdateColumnForm);
            }
            else
            {
                NoUserAccessMessage();
            }
        }

        /// <summary>
        /// Runs after the column dialog closes. It searches the Selection array for the entry whose
        /// Table equals currentTable and whose Text equals the chosen combo text, stores its index
        /// in currentSelection, and opens the value dialog that fits its data type. An empty
        /// choice, or no matching entry, ends the method without opening anything.
        /// </summary>
        private void MassUpdateColumn_buttonOK_Click(System.Object sender, EventArgs e)
        {
            MassUpdateColumnForm.CloseForm();
            if (MassUpdateColumnForm.comboBoxSelection.Text != "")
            {
                // The index is a short, so the search works as long as Selection has no more than
                // 32767 entries.
                short intI = 0;
                // This check plus the do-while works like a plain while loop, so an empty
                // Selection array skips the search.
                if (intI < MassUpdateColumnForm.Selection.Length)
                {
                    do
                    {
                        // Both table and text must match, so the same display text can exist for
                        // different tables without a clash.
                        if (MassUpdateColumnForm.currentTable == MassUpdateColumnForm.Selection[intI].Table && MassUpdateColumnForm.comboBoxSelection.Text == MassUpdateColumnForm.Selection[intI].Text)
                        {
                            MassUpdateColumnForm.currentSelection = intI;
                            // Each handled case returns at once, so the first matching entry wins.
                            // A match whose data type has no case here does not return, and the
                            // search goes on to later entries.
                            switch (MassUpdateColumnForm.Selection[intI].DataType)
                            {
                                case MassUpdateColumn.DataTypes.Date:
                                    MassUpdateDateForm.label.Text = MassUpdateColumnForm.Selection[intI].Text;
                                    currentAction = Action.MassUpdateDate;
                                    MakeFormVisible(MassUpdateDateForm);
                                    return;
                                case MassUpdateColumn.DataTypes.Boolean:
                                    MassUpdateBooleanForm.checkBox.Text = MassUpdateColumnForm.Selection[intI].Text;
                                    currentAction = Action.MassUpdateBoolean;
                                    MakeFormVisible(MassUpdateBooleanForm);
                                    return;
                                case MassUpdateColumn.DataTypes.String:
                                // All text and number types share the string dialog. The inner
                                // switch then tells that dialog which type to expect, for example
                                // Int32 maps to MassUpdateString.DataTypes.Int32.
                                case MassUpdateColumn.DataTypes.MultiString:
                                case MassUpdateColumn.DataTypes.Int16:
                                case MassUpdateColumn.DataTypes.Int32:
                                case MassUpdateColumn.DataTypes.Int64:
                                case MassUpdateColumn.DataTypes.Double:
                                    MassUpdateStringForm.label.Text = MassUpdateColumnForm.Selection[intI].Text;
                                    currentAction = Action.MassUpdateString;
                                    switch (MassUpdateColumnForm.Selection[intI].DataType)
                                    {
                                        case MassUpdateColumn.DataTypes.String:
                                            MassUpdateStringForm.currentDataType = MassUpdateString.DataTypes.String;
                                            break;
                                        case MassUpdateColumn.DataTypes.Int16:
                                            MassUpdateStringForm.currentDataType = MassUpdateString.DataTypes.Int16;
                                            break;
                                        case MassUpdateColumn.DataTypes.Int64:
                                            MassUpdateStringForm.currentDataType = MassUpdateString.DataTypes.Int64;
                                            break;
                                        case MassUpdateColumn.DataTypes.Int32:
                                            MassUpdateStringForm.currentDataType = MassUpdateString.DataTypes.Int32;
                                            break;
                                        case MassUpdateColumn.DataTypes.Double:
                                            MassUpdateStringForm.currentDataType = MassUpdateString.DataTypes.Double;
                                            break;
                                        case MassUpdateColumn.DataTypes.MultiString:
                                            MassUpdateStringForm.currentDataType = MassUpdateString.DataTypes.MultiString;
                                            break;
                                    }

                                    // The entry's bounds are copied to the string dialog along
                                    // with the data type, so the dialog has all of them before it
                                    // is shown.
                                    MassUpdateStringForm.MinValue = MassUpdateColumnForm.Selection[intI].MinValue;
                                    MassUpdateStringForm.MaxValue = MassUpdateColumnForm.Selection[intI].MaxValue;
                                    MakeFormVisible(MassUpdateStringForm);
                                    return;
                            }
                        }
                        
                        intI = (short)(intI + 1);
                    }
                    while (intI < MassUpdateColumnForm.Selection.Length);
                }
            }
        }

        /// <summary>
        /// Sends the date chosen in the date dialog to MassUpdateTable. The first argument carries
        /// the value and the second a text built from the same input.
        /// </summary>
        private void MassUpdateDate_buttonOK_Click(System.Object sender, EventArgs e)
        {
            bool boolYes = true;
            MassUpdateDateForm.CloseForm();
            // When the checkbox is ticked, the text box content is passed through as the value
            // without conversion, and the text adds the combo box text after a space. Otherwise
            // the picker date is converted with ConvertToSqlDate, and its short date string is
            // used as the text.
            if (MassUpdateDateForm.checkBox.Checked == boolYes)
            {
                MassUpdateTable(MassUpdateDateForm.textBox.Text, MassUpdateDateForm.textBox.Text + " " + MassUpdateDateForm.comboBox.Text);
            }
            else
            {
                MassUpdateTable(ConvertToSqlDate(MassUpdateDateForm.dateTimePicker.Value), MassUpdateDateForm.dateTimePicker.Value.ToShortDateString());
            }
        }

        /// <summary>
        /// Sends the boolean chosen in the boolean dialog to MassUpdateTable. The value comes from
        /// bool.ToString(), so it is "True" or "False".
        /// </summary>
        private void MassUpdateBoolean_buttonOK_Click(System.Object sender, EventArgs e)
        {
            bool boolYes = true;
            string strText;
            MassUpdateBooleanForm.CloseForm();
            // The text is the localized yes or no string that matches the ticked state.
            if (MassUpdateBooleanForm.checkBox.Checked == boolYes)
            {
                strText = strStandard_Yes;
            }
            else
            {
                strText = strStandard_No;
            }
            MassUpdateTable(MassUpdateBooleanForm.checkBox.Checked.ToString(), strText);
        }

        /// <summary>
        /// Sends the string dialog's text unchanged as both the value and the text. Type and range
        /// handling for numbers is left to the string dialog, which was given currentDataType,
        /// MinValue and MaxValue before it was shown.
        /// </summary>
        private void MassUpdateString_buttonOK_Click(System.Object sender, EventArgs e)
        {
            MassUpdateStringForm.CloseForm();
            MassUpdateTable(MassUpdateStringForm.textBox.Text, MassUpdateStringForm.textBox.Text);
        }

        /// <summary>
        /// Resets only the column dialog and the string dialog. The date and boolean dialogs keep
        /// their previous values.
        /// </summary>
        private void ResetMassUpdateForms()
        {
            MassUpdateColumnForm.ResetValues();
            MassUpdateStringForm.ResetValues();
        }
    }
}
