/*
 * Rebuilds the customer grid on the form from the column settings held in customerTableColumn,
 * then fills it with one row per customer returned by a query whose FROM and WHERE part the caller
 * supplies. Column widths are saved before the old columns are dropped and loaded again once the
 * new ones exist, so the user's layout survives each refresh. Edit rights on each column follow
 * the logged-in user's customer access level. After the rows are filled, every row is passed to
 * SetColorOfRow to set its background.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// sqlFromWhere is appended straight after the last selected column, so it must begin with
        /// a space and a FROM clause that makes the Company and Customer names available, plus any
        /// WHERE or ORDER BY text.
        /// </summary>
        private void GetCustomerDataIntoGrid(string sqlFromWhere)
        {
            // save customer list column widths before clearing the columns
            if (dataGridViewCustomer.Columns.Count > 0)
            {
                // Widths are saved only when columns already exist, because the clear below would
                // discard them and there is nothing to save on the first build.
                SaveCustomerListColumnWidths();
            }
            // clear columns
            dataGridViewCustomer.Columns.Clear();
            int i;

            // add column headers
            for (int sj = 0; sj <= customerTableColumn.Length - 1; ++sj)
            {
                // The outer loop walks display positions and the inner loop finds the settings
                // entry whose Index equals that position. This orders columns by Index rather than
                // by array order: entries with Index 2, 0, 1 are added as the columns at Index 0,
                // 1, 2. An entry whose Index is outside 0 to Length minus 1 is never added, two
                // entries sharing an Index are both added in array order, and an entry with an
                // empty Name is skipped.
                CustomerTableColumns strcTemp;
                for (i = 0; i <= customerTableColumn.Length - 1; ++i)
                {
                    strcTemp = customerTableColumn[i];
                    if (strcTemp.Index == sj && customerTableColumn[i].Name != "")
                    {
                        // create textbox column
                        if (customerTableColumn[i].Type == ColumnType.TextBox)
                        {
                            DataGridViewTextBoxColumn dataGridTextColumn = new DataGridViewTextBoxColumn();
                            dataGridTextColumn.HeaderText = customerTableColumn[i].HeaderText;
                            dataGridTextColumn.Name = customerTableColumn[i].Name;

                            dataGridTextColumn.MaxInputLength = customerTableColumn[i].MaxInputLength;

                            strcTemp = customerTableColumn[i];
                            // NeverVisible wins over Visible, so a column flagged NeverVisible
                            // stays hidden whatever the saved Visible setting says.
                            if (strcTemp.NeverVisible == true)
                            {
                                dataGridTextColumn.Visible = false;
                            }
                            else
                            {
                                dataGridTextColumn.Visible = strcTemp.Visible;
                            }

                            // A None access level makes every text column read-only. A Limited
                            // level locks only Name, CustomerNumber and OrganisationNumber. Any
                            // other level keeps the column's own ReadOnly setting.
                            if (loggedInUser.CustomerSaveChanges != UserAccess.None)
                            {
                                if (!(loggedInUser.CustomerSaveChanges == UserAccess.Limited && (customerTableColumn[i].Name == "Name" || customerTableColumn[i].Name == "CustomerNumber" || customerTableColumn[i].Name == "OrganisationNumber")))
                                {
                                    dataGridTextColumn.ReadOnly = customerTableColumn[i].ReadOnly;
                                }
                                else
                                {
                                    dataGridTextColumn.ReadOnly = true;
                                }
                            }
                            else
                            {
                                dataGridTextColumn.ReadOnly = true;
                            }
                            // Text box columns are handled by this if. The switch below has no
                            // TextBox case, so each settings entry produces exactly one column.
                            dataGridViewCustomer.Columns.Add(dataGridTextColumn);
                        }

                        // create datetime column
                        switch (customerTableColumn[i].Type)
                        {
                            // Date and time values are shown in a plain text box column and are
                            // always read-only, whatever the user's access level.
                            case ColumnType.DateTime:
                                DataGridViewTextBoxColumn dataGridTextColumn2 = new DataGridViewTextBoxColumn();
                                dataGridTextColumn2.HeaderText = customerTableColumn[i].HeaderText;
                                dataGridTextColumn2.Name = customerTableColumn[i].Name;

                                strcTemp = customerTableColumn[i];
                                if (strcTemp.NeverVisible == true)
                                {
                                    dataGridTextColumn2.Visible = false;
                                }
                                else
                                {
                                    dataGridTextColumn2.Visible = strcTemp.Visible;
                                }

                                dataGridTextColumn2.ReadOnly = true;
                                dataGridViewCustomer.Columns.Add(dataGridTextColumn2);
                                break;
                            case ColumnType.CheckBox:
                                DataGridViewCheckBoxColumn dataGridCheckBoxColumn = new DataGridViewCheckBoxColumn();
                                dataGridCheckBoxColumn.HeaderText = customerTableColumn[i].HeaderText;
                                dataGridCheckBoxColumn.Name = customerTableColumn[i].Name;

                                strcTemp = customerTableColumn[i];
                                if (strcTemp.NeverVisible == true)
                                {
                                    dataGridCheckBoxColumn.Visible = false;
                                }
                                else
                                {
                                    dataGridCheckBoxColumn.Visible = strcTemp.Visible;
                                }

                                // Check box columns are set to sort automatically and take their
                                // ReadOnly value from the settings without looking at the user's
                                // access level.
                                dataGridCheckBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                                dataGridCheckBoxColumn.ReadOnly = customerTableColumn[i].ReadOnly;
                                dataGridViewCustomer.Columns.Add(dataGridCheckBoxColumn);
                                break;
                        }
                    }
                }
            }

            // load customer list column widths
            LoadCustomerListColumnWidths();

            // get data
            SqlConnection sqlConInvoiceGetValue = new SqlConnection();
            // The connection comes from ConnectToDatabase and is opened only just before the query
            // runs. The finally block below closes it on both success and failure.
            sqlConInvoiceGetValue = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCmdInvoiceGetValue = new SqlCommand();
                sqlCmdInvoiceGetValue.Connection = sqlConInvoiceGetValue;
                sqlCmdInvoiceGetValue.CommandType = CommandType.Text;

                var strSQL = "";
                // strSqlRowMaxCustomer is inserted right after DISTINCT, before the column list.
                // Each selected column name must match a grid column Name created above, because
                // the cells below are looked up by name.
                strSQL = "SELECT DISTINCT " + strSqlRowMaxCustomer + " Company.Name AS 'CompanyName',Customer.CustomerID,Customer.ColorCodeID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.DateModified,Customer.Address1,Customer.Address2,Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.Fax,Customer.Web,Customer.Email,Customer.Campaign,Customer.Other,Customer.BillName,Customer.BillAddress1,Customer.BillAddress2,Customer.BillZipCode,Customer.BillCity,Customer.BillCountry,Customer.YourReference,Customer.OurReference,Customer.Inactivated,Customer.ListFinalised,Customer.ListReturn,Customer.ListPriority,Customer.ListIgnore,Customer.ListDateTimeFrom,Customer.ListDateTimeTo,Customer.ListTimeFrom,Customer.ListTimeTo,Customer.ListNote" + sqlFromWhere;
                sqlCmdInvoiceGetValue.CommandText = strSQL;
                sqlConInvoiceGetValue.Open();
                var sqlReadInvoiceGetValue = sqlCmdInvoiceGetValue.ExecuteReader();

                // sj counts the rows read so far and is used as the index of the row just added,
                // so it must only be advanced after that row's cells are filled.
                int sj = 0;
                if (sqlReadInvoiceGetValue.HasRows == true)
                {
                    while (sqlReadInvoiceGetValue.Read())
                    {
                        // add new datagridviewrow
                        DataGridViewRow dynamic = new DataGridViewRow();
                        dataGridViewCustomer.Rows.Add(dynamic);

                        // Every value is stored as text through ToString, including the ID, flag
                        // and priority columns, so code that reads these cells gets strings back.
                        dataGridViewCustomer.Rows[sj].Cells["CompanyName"].Value = sqlReadInvoiceGetValue["CompanyName"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Name"].Value = sqlReadInvoiceGetValue["Name"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["CustomerID"].Value = sqlReadInvoiceGetValue["CustomerID"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["ColorCodeID"].Value = sqlReadInvoiceGetValue["ColorCodeID"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["CustomerNumber"].Value = sqlReadInvoiceGetValue["CustomerNumber"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["OrganisationNumber"].Value = sqlReadInvoiceGetValue["OrganisationNumber"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Address1"].Value = sqlReadInvoiceGetValue["Address1"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Address2"].Value = sqlReadInvoiceGetValue["Address2"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["ZipCode"].Value = sqlReadInvoiceGetValue["ZipCode"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["City"].Value = sqlReadInvoiceGetValue["City"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Country"].Value = sqlReadInvoiceGetValue["Country"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Phone"].Value = sqlReadInvoiceGetValue["Phone"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Fax"].Value = sqlReadInvoiceGetValue["Fax"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Web"].Value = sqlReadInvoiceGetValue["Web"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Email"].Value = sqlReadInvoiceGetValue["Email"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Campaign"].Value = sqlReadInvoiceGetValue["Campaign"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Other"].Value = sqlReadInvoiceGetValue["Other"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["BillName"].Value = sqlReadInvoiceGetValue["BillName"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["BillAddress1"].Value = sqlReadInvoiceGetValue["BillAddress1"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["BillAddress2"].Value = sqlReadInvoiceGetValue["BillAddress2"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["BillZipCode"].Value = sqlReadInvoiceGetValue["BillZipCode"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["BillCity"].Value = sqlReadInvoiceGetValue["BillCity"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["BillCountry"].Value = sqlReadInvoiceGetValue["BillCountry"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["YourReference"].Value = sqlReadInvoiceGetValue["YourReference"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["OurReference"].Value = sqlReadInvoiceGetValue["OurReference"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["Inactivated"].Value = sqlReadInvoiceGetValue["Inactivated"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["ListFinalised"].Value = sqlReadInvoiceGetValue["ListFinalised"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["ListReturn"].Value = sqlReadInvoiceGetValue["ListReturn"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["ListPriority"].Value = sqlReadInvoiceGetValue["ListPriority"].ToString();
                        dataGridViewCustomer.Rows[sj].Cells["ListIgnore"].Value = sqlReadInvoiceGetValue["ListIgnore"].ToString();
                        DateTime dtListDateTimeFrom = Convert.ToDateTime(sqlReadInvoiceGetValue["ListDateTimeFrom"].ToString());
                        DateTime dtListDateTimeTo = Convert.ToDateTime(sqlReadInvoiceGetValue["ListDateTimeTo"].ToString());
                        // A ListDateTimeFrom equal to this sentinel is shown as an empty cell, so
                        // an unset start date appears blank rather than as a real date.
                        DateTime dt190000 = new DateTime(1900, 1, 1, 0, 0, 0);
                        if (dtListDateTimeFrom == dt190000)
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListDateTimeFrom"].Value = "";
                        }
                        else
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListDateTimeFrom"].Value = dtListDateTimeFrom.ToString();
                        }

                        // The upper bound uses its own later sentinel: a ListDateTimeTo equal to
                        // it is shown as empty, and any other value is shown in full with
                        // DateTime.ToString.
                        DateTime dt210000 = new DateTime(2100, 1, 1, 0, 0, 0);
                        if (dtListDateTimeTo == dt210000)
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListDateTimeTo"].Value = "";
                        }
                        else
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListDateTimeTo"].Value = dtListDateTimeTo.ToString();
                        }

                        DateTime dtListTimeFrom = Convert.ToDateTime(sqlReadInvoiceGetValue["ListTimeFrom"].ToString());
                        DateTime dtListTimeTo = Convert.ToDateTime(sqlReadInvoiceGetValue["ListTimeTo"].ToString());
                        // The time fields share the same sentinel as the start date. Other values
                        // keep only the time part through ToShortTimeString, so a stored 14:30 on
                        // any day shows just the time, formatted in the current culture.
                        DateTime dt190000b = new DateTime(1900, 1, 1, 0, 0, 0);
                        if (dtListTimeFrom == dt190000b)
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListTimeFrom"].Value = "";
                        }
                        else
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListTimeFrom"].Value = dtListTimeFrom.ToShortTimeString();
                        }

                        // ListTimeTo is compared with the same early sentinel as ListTimeFrom, not
                        // with the later one used for ListDateTimeTo.
                        DateTime dt190000c = new DateTime(1900, 1, 1, 0, 0, 0);
                        if (dtListTimeTo == dt190000c)
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListTimeTo"].Value = "";
                        }
                        else
                        {
                            dataGridViewCustomer.Rows[sj].Cells["ListTimeTo"].Value = dtListTimeTo.ToShortTimeString();
                        }
                        dataGridViewCustomer.Rows[sj].Cells["ListNote"].Value = sqlReadInvoiceGetValue["ListNote"].ToString();
                        sj = sj + 1;
                    }
                }
            }
            catch (SqlException sqlError)
            {
                // On a database error the method reports through SqlExceptionError and returns
                // before row colouring. Any rows already added stay in the grid without their
                // colour, and the finally block still closes the connection.
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                sqlConInvoiceGetValue.Close();
            }

            // set background color
            foreach (DataGridViewRow drwRow in dataGridViewCustomer.Rows)
            {
                // Colouring runs after all rows are loaded, over every row in the grid, so
                // SetColorOfRow can rely on each row's cells, such as ColorCodeID, being filled.
                SetColorOfRow(drwRow);
            }
        }
    }
}
