/*
 * Handles the mapping and import step of the file-import form. ValidateForm runs again after every
 * mapping change or combo box commit. It enables the import button only when listViewData maps the
 * key fields the current import type needs. AddDataTypeToList stores one file column per data
 * type, UpdateCustomerTemplatesList fills the template picker from the database, and GetCompanyID
 * turns a company name into an ID through queries that get looser at each step. ValidateForm
 * writes the import button's caption, and buttonImport_Click reads it to decide whether customers
 * are imported before the order rows, so the two methods must stay in step.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class ImportFromFile : Form
    {
        private void ValidateForm()
        {
            // flag is a constant true, so each "== flag" test below is just a test for true. flag2
            // records that a naming or linking field is mapped, flag3 that an identifying field is
            // mapped, and flag4 that an order import can also create customers.
            bool flag = true;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            // Company and template are required only for Customer imports. Every import needs at
            // least one file row in listView and one mapping row in listViewData.
            if ((((this.listView.Items.Count > 0) && ((this.comboBoxCompany.Text != "") || (this.importType != "Customer"))) && ((this.comboBoxTemplate.Text != "") || (this.importType != "Customer"))) && (this.listViewData.Items.Count > 0))
            {
                for (int i = 0; i < this.listViewData.Items.Count; i++)
                {
                    for (int j = 0; j < this.tables.Length; j++)
                    {
                        // SubItems[1] of a mapping row holds the data type, which is compared with
                        // tables[j].Text to find the target table and column. For a Customer
                        // import, mapping CustomerName alone sets both flags. The break only
                        // leaves the inner loop, so the remaining mapping rows are still checked.
                        if (((this.importType == "Customer") && (this.tables[j].Table == this.importType)) && ((this.listViewData.Items[i].SubItems[1].Text == this.tables[j].Text) && (this.tables[j].Column == "CustomerName")))
                        {
                            flag2 = true;
                            flag3 = true;
                            break;
                        }
                        // Template imports need Name (flag2) and Number (flag3). The two can come
                        // from different mapping rows because the flags build up across the whole
                        // loop.
                        if ((this.importType.Contains("Template") && this.tables[j].Table.Contains("Template")) && ((this.listViewData.Items[i].SubItems[1].Text == this.tables[j].Text) && (this.tables[j].Column == "Name")))
                        {
                            flag2 = true;
                        }
                        else if ((this.importType.Contains("Template") && this.tables[j].Table.Contains("Template")) && ((this.listViewData.Items[i].SubItems[1].Text == this.tables[j].Text) && (this.tables[j].Column == "Number")))
                        {
                            flag3 = true;
                        }
                        else if ((this.importType.Contains("Order") && this.tables[j].Table.Contains("Order")) && ((this.listViewData.Items[i].SubItems[1].Text == this.tables[j].Text) && this.tables[j].Column.Contains("#TEMPLATEID_FROM_")))
                        {
                            flag2 = true;
                        }
                        else if ((this.importType.Contains("Order") && this.tables[j].Table.Contains("Customer")) && (this.listViewData.Items[i].SubItems[1].Text == this.tables[j].Text))
                        {
                            if ((this.tables[j].Column.Contains("CustomerName") || this.tables[j].Column.Contains("CustomerNumber")) || this.tables[j].Column.Contains("OrganisationNumber"))
                            {
                                flag3 = true;
                                // flag4 also needs CustomerName as the mapped identifier and both
                                // combo boxes filled. It switches the caption to the combined
                                // customer-and-order import.
                                if ((this.tables[j].Column.Contains("CustomerName") && (this.comboBoxTemplate.Text != "")) && ((this.comboBoxCompany.Text != "") == flag))
                                {
                                    flag4 = true;
                                }
                            }
                        }
                    }
                }
                // Example: an order import that maps the template ID column and CustomerNumber
                // enables the button. flag4 stays false, though, so the caption names only the
                // order type.
                if ((flag2 == flag) && (flag3 == flag))
                {
                    this.buttonImport.Enabled = true;
                }
                else
                {
                    this.buttonImport.Enabled = false;
                }
            }
            else
            {
                this.buttonImport.Enabled = false;
            }
            // For order imports the caption is rebuilt on every validation. On a WinForms button
            // "&&" displays as a single ampersand. buttonImport_Click looks for '&' in Text to
            // choose the two-step import.
            if (this.importType.Contains("Order"))
            {
                string text = "Importera";
                if ((flag2 == flag) && ((flag3 == flag) && (flag4 == flag)))
                {
                    if (this.importType.Contains("Agreement"))
                    {
                        object[] objArray5 = new object[] { text, " ", this.strStandard_Customer, " && ", this.strStandard_OrderAgreement };
                        this.buttonImport.Text = string.Concat(objArray5);
                    }
                    else if (this.importType.Contains("OrderService"))
                    {
                        object[] objArray4 = new object[] { text, " ", this.strStandard_Customer, " && ", this.strStandard_OrderService };
                        this.buttonImport.Text = string.Concat(objArray4);
                    }
                    else if (this.importType.Contains("OrderFee"))
                    {
                        object[] objArray3 = new object[] { text, " ", this.strStandard_Customer, " && ", this.strStandard_OrderFee };
                        this.buttonImport.Text = string.Concat(objArray3);
                    }
                }
                else if (this.importType.Contains("Agreement"))
                {
                    this.buttonImport.Text = text + " " + this.strStandard_OrderAgreement;
                }
                else if (this.importType.Contains("OrderService"))
                {
                    this.buttonImport.Text = text + " " + this.strStandard_OrderService;
                }
                else if (this.importType.Contains("OrderFee"))
                {
                    this.buttonImport.Text = text + " " + this.strStandard_OrderFee;
                }
            }
            // The Add button needs both a file column and a data type to be selected.
            if ((this.comboBoxColumn.Text != "") && (this.comboBoxData.Text != ""))
            {
                this.buttonAdd.Enabled = true;
            }
            else
            {
                this.buttonAdd.Enabled = false;
            }
            // The drag-and-drop hint shows only while no file rows are loaded.
            if (this.listView.Items.Count > 0)
            {
                this.labelDragAndDrop.Visible = false;
            }
            else
            {
                this.labelDragAndDrop.Visible = true;
            }
        }

        private void UpdateCustomerTemplatesList()
        {
            // The blank first entry lets the user choose no template.
            this.comboBoxTemplate.Items.Clear();
            this.comboBoxTemplate.Items.Add("");
            SqlConnection cnsqldb = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                string str;
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                str = "SELECT Name FROM CustomerTemplate WHERE Active = 'True'";
                // The query has no format placeholders, so string.Format returns it unchanged.
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                int cnt = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        this.comboBoxTemplate.Items.Add(reader["Name"].ToString());
                        // The first non-empty active name is preselected, but only when nothing is
                        // selected yet.
                        if ((this.comboBoxTemplate.Text == "") && (reader["Name"].ToString() != ""))
                        {
                            this.comboBoxTemplate.Text = reader["Name"].ToString();
                        }
                    }
                }
            }
            catch (SqlException exc)
            {
                // SQL errors go to SqlExceptionError, and the list keeps whatever entries were
                // added before the failure. finally closes the connection in every case.
                this.SqlExceptionError(exc);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Passes replace true, so choosing a column for a data type that is already mapped
        /// overrides the earlier column.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if ((this.comboBoxColumn.Text != "") && (this.comboBoxData.Text != ""))
            {
                this.AddDataTypeToList(this.comboBoxColumn.Text, this.comboBoxData.Text, true);
            }
        }

        /// <summary>
        /// Records a column-to-data-type mapping in listViewData and then revalidates the form. The
        /// replace flag decides whether an existing mapping for the same data type is overwritten
        /// or kept.
        /// </summary>
        private void AddDataTypeToList(string column, string dataType, [MarshalAs(UnmanagedType.U1)] bool replace)
        {
            bool flag = true;
            // Data combo entries may carry a "Customer: " or "Order: " prefix built from the
            // standard strings. The prefix is removed so the stored type is the bare name that
            // ValidateForm compares with tables[j].Text.
            dataType = dataType.Replace(this.strStandard_Customer + ": ", "").Replace(this.strStandard_Order + ": ", "");
            // The loop scans backwards so RemoveAt cannot shift items it has not yet visited. Only
            // the first match from the end is handled. With replace false, the existing mapping
            // stays and nothing is added. With replace true, it is removed and the new pair is
            // appended at the end.
            for (int i = this.listViewData.Items.Count - 1; i > -1; i--)
            {
                if (this.listViewData.Items[i].SubItems[1].Text == dataType)
                {
                    if (replace != flag)
                    {
                        return;
                    }
                    this.listViewData.Items.RemoveAt(i);
                    break;
                }
            }
            // The file column goes in Text and the data type in SubItems[1], the layout that
            // ValidateForm reads.
            ListViewItem item = new ListViewItem();
            item.Text = column;
            item.SubItems.Add(dataType);
            this.listViewData.Items.Add(item);
            this.ValidateForm();
        }

        /// <summary>
        /// Each committed combo box selection re-runs ValidateForm, which updates the Add and
        /// Import buttons.
        /// </summary>
        private void comboBoxData_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        private void comboBoxColumn_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        private void comboBoxTemplate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        /// <summary>
        /// Returns the ID of an active company, trying three queries in turn: an exact name match,
        /// then a substring match, then any active company. Returns "" only when no active company
        /// exists or a query fails.
        /// </summary>
        private string GetCompanyID(string name)
        {
            string str = "";
            SqlConnection cnsqldb = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                string str2;
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                str2 = "";
                str2 = "SELECT CompanyID  FROM Company WHERE Active = 'True' AND Name = @name";
                command.CommandText = string.Format(str2, this.Name);
                // A null name becomes "", so the exact match looks for an empty name and the later
                // LIKE pattern becomes '%%', which matches every active company.
                command.Parameters.AddWithValue("@name", name ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str = reader["CompanyID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                this.SqlExceptionError(exc);
                // On a SQL error the still-empty result is returned and no later stage runs.
                return str;
            }
            finally
            {
                connection.Close();
            }
            if (str != "")
            {
                return str;
            }
            try
            {
                string str3;
                SqlCommand command2 = new SqlCommand();
                // The same connection object is reused. A closed SqlConnection can be opened
                // again.
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;
                str3 = "";
                // Second stage: the name "North" would match a company named "North East".
                str3 = "SELECT CompanyID  FROM Company WHERE Active = 'True' AND Name LIKE '%' + @name + '%'";
                command2.CommandText = string.Format(str3, this.Name);
                command2.Parameters.AddWithValue("@name", name ?? "");
                connection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    str = reader2["CompanyID"].ToString();
                }
            }
            catch (SqlException exc2)
            {
                this.SqlExceptionError(exc2);
                return str;
            }
            finally
            {
                connection.Close();
            }
            if (str != "")
            {
                return str;
            }
            try
            {
                string str4;
                SqlCommand command3 = new SqlCommand();
                command3.Connection = connection;
                command3.CommandType = CommandType.Text;
                str4 = "";
                // Last fallback: with no WHERE on the name and no ORDER BY, the first row the
                // server returns is used.
                str4 = "SELECT CompanyID  FROM Company WHERE Active = 'True'";
                command3.CommandText = string.Format(str4, this.Name);
                connection.Open();
                SqlDataReader reader3 = command3.ExecuteReader();
                if (reader3.HasRows)
                {
                    reader3.Read();
                    str = reader3["CompanyID"].ToString();
                }
            }
            catch (SqlException exc3)
            {
                this.SqlExceptionError(exc3);
                return str;
            }
            finally
            {
                connection.Close();
            }
            return str;
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // The combined import runs only when ValidateForm has put '&' in the caption and both
            // company and template are set. Customers are imported first, then the order rows,
            // using the same file and mapping.
            if (((this.importType.Contains("Order") && this.buttonImport.Text.Contains("&")) && (this.comboBoxCompany.Text != "")) && (this.comboBoxTemplate.Text != ""))
            {
                this.ImportIntoTable(false, "Customer", this.listView, this.listViewData, this.comboBoxTemplate.Text, this.comboBoxCompany.Text, "");
                this.ImportIntoTable(false, this.importType, this.listView, this.listViewData, this.comboBoxTemplate.Text, this.comboBoxCompany.Text, "");
            }
            else
            {
                // Every other case imports the selected type once.
                this.ImportIntoTable(false, this.importType, this.listView, this.listViewData, this.comboBoxTemplate.Text, this.comboBoxCompany.Text, "");
            }
        }
    }
}
