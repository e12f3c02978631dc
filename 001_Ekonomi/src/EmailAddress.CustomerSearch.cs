/*
 * Lets the user find customers in the database and collect their email addresses into the To, Cc
 * and Bcc boxes of the email form. Two combo boxes are filled with active companies and customer
 * groups, and these act as filters. Search turns the search box text and the filters into a
 * parameterised WHERE clause, and SearchSql shows the matching customers in listViewCustomer.
 * Activating a customer row loads that customer's own addresses and its contacts' addresses into
 * listViewEmail. The Customer and Email buttons then copy addresses into a recipient box through
 * AddEmailAddresses. The window position, size and customer column widths are stored in and
 * restored from a small binary file, and a failed file access is retried.
 */
namespace Ekonomi {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class EmailAddress : Form {
        /// <summary>
        /// Fills the customer group filter from the active CustomerGroup rows. An empty first entry
        /// is added, which Search reads as "no group filter" because it checks
        /// comboBoxCustomerGroup.Text against "".
        /// </summary>
        private void LoadCustomerGroups() {
            SqlConnection sqlConnection2 = new SqlConnection();
            SqlCommand cmd;
            SqlDataReader reader;
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);

            comboBoxCustomerGroup.Items.Clear();
            // Must stay empty: any non-empty text makes Search join the group tables.
            comboBoxCustomerGroup.Items.Add("");
            this.ProcessStart();
            try {
                 cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCommand = "";
                // The query has no placeholders, so string.Format leaves the text unchanged.
                strCommand = "SELECT CustomerGroup.Name FROM CustomerGroup WHERE CustomerGroup.Active = 'True'";
                cmd.CommandText = string.Format(strCommand , this.Name);
                conn.Open();
                reader = cmd.ExecuteReader();
               
                // Each active group name becomes one combo item, in the order the reader returns
                // them.
                if (reader.HasRows) {
                    while (reader.Read()) {
                        comboBoxCustomerGroup.Items.Add(reader["Name"].ToString());
                    }
                }
            } catch (SqlException SQLException10) {
                // On a database error the method returns from the catch, after the finally has
                // closed the connection.
                this.SqlExceptionError(SQLException10);
                return;
            } finally {
                conn.Close();
            }
            this.ProcessStop();
        }

        /// <summary>
        /// Fills the company filter from the active Company rows, with strStandard_All as the first
        /// entry. Search compares the selected text with strStandard_All, so choosing that entry
        /// leaves the company condition out.
        /// </summary>
        private void LoadCompany() {
            SqlConnection sqlConnection2 = new SqlConnection();
            SqlCommand cmd;
            SqlDataReader reader;
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);

            comboBoxCompany.Items.Clear();
            // This sentinel entry must match the strStandard_All check in Search exactly.
            comboBoxCompany.Items.Add(strStandard_All);
            this.ProcessStart();
            try {
                 cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCommand = "";
                strCommand = "SELECT Company.Name FROM Company WHERE Company.Active = 'True'";
                cmd.CommandText = string.Format(strCommand , this.Name);
                conn.Open();
                reader = cmd.ExecuteReader();
               
                if (reader.HasRows) {
                    while (reader.Read()) {
                        comboBoxCompany.Items.Add(reader["Name"].ToString());
                    }
                }
            } catch (SqlException SQLException10) {
                this.SqlExceptionError(SQLException10);
                return;
            } finally {
                conn.Close();
            }
            this.ProcessStop();
        }

        /// <summary>
        /// Writes the window layout to EmailAddr.frm in formDirectory, trying up to maxSaveAttempts
        /// times. Returns true on the first attempt that succeeds and false once every attempt has
        /// failed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveEmailAddressForm() {
            BinaryWriter writer;
            FileStream fs = null;
            for (int intAttempts = 0; intAttempts < this.maxSaveAttempts; intAttempts++) {
                try {
                    // FileMode.Create truncates any existing file, so each save replaces the whole
                    // layout.
                    fs = new FileStream(this.formDirectory + "EmailAddr.frm", FileMode.Create);
                    writer = new BinaryWriter(fs);
                    // The record is a sequence of length-prefixed strings: a tag, X, Y, width,
                    // height, then the widths of columns 1 to 5. LoadEmailAddressForm reads the
                    // fields back in this exact order, so the two methods must change together.
                    writer.Write("EmailAddr");

                    // intX is reused for each field, and every number is written as decimal text,
                    // not as a binary int.
                    int intX = base.Location.X;
                    writer.Write(intX.ToString());

                    intX = base.Location.Y;
                    writer.Write(intX.ToString());

                    intX = base.Size.Width;
                    writer.Write(intX.ToString());

                    intX = base.Size.Height;
                    writer.Write(intX.ToString());

                    intX = columnHeader1.Width;
                    writer.Write(intX.ToString());

                    intX = columnHeader2.Width;
                    writer.Write(intX.ToString());

                    intX = columnHeader3.Width;
                    writer.Write(intX.ToString());

                    intX = columnHeader4.Width;
                    writer.Write(intX.ToString());

                    intX = columnHeader5.Width;
                    writer.Write(intX.ToString());

                    // Only reaching this line counts as success. Any exception above goes to the
                    // catch and the loop tries again.
                    fs.Close();
                    return true;
                } catch (Exception) {
                    // fs is still null if the FileStream constructor threw. The inner empty catch
                    // swallows the error from closing it.
                    try {
                        fs.Close();
                    } catch (Exception) {
                    }
                    // Waits timeBetweenSaveLoad milliseconds before the next attempt, for example
                    // while another process holds the file.
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
            }
            // Runs after all attempts have failed. This close is also wrapped because fs may be
            // null or already closed.
            try {
                fs.Close();
            } catch (Exception) {
            }
            return false;
        }

        /// <summary>
        /// Restores the window layout saved by SaveEmailAddressForm. Returns false immediately when
        /// no file exists, and otherwise retries up to maxLoadAttempts times.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadEmailAddressForm() {
            BinaryReader reader;
            FileStream fs = null;
            for (int intAttempts = 0; intAttempts < this.maxLoadAttempts; intAttempts++) {
                try {
                    fs = new FileStream(this.formDirectory + "EmailAddr.frm", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(fs);
                    // Reads the tag string and discards it without checking it.
                    reader.ReadString();
                    // Each field is parsed with Convert.ToInt16. Text outside -32768..32767, or
                    // text that is not a number, throws, and that attempt counts as failed.
                    // Properties already set before the throw stay applied.
                    base.Location = new Point((int) Convert.ToInt16(reader.ReadString()), (int) Convert.ToInt16(reader.ReadString()));
                    // Size(Point) takes X as the width and Y as the height, which matches the
                    // order in which the saved width and height are written.
                    base.Size = new Size(new Point((int) Convert.ToInt16(reader.ReadString()), (int) Convert.ToInt16(reader.ReadString())));
                    columnHeader1.Width = (int) Convert.ToInt16(reader.ReadString());
                    columnHeader2.Width = (int) Convert.ToInt16(reader.ReadString());
                    columnHeader3.Width = (int) Convert.ToInt16(reader.ReadString());
                    columnHeader4.Width = (int) Convert.ToInt16(reader.ReadString());
                    columnHeader5.Width = (int) Convert.ToInt16(reader.ReadString());

                    fs.Close();
                    return true;
                } catch (Exception exception1) {
                    try {
                        fs.Close();
                    } catch (Exception) {
                    }
                    // A missing file means there is no saved layout, so it is not retried. Other
                    // errors, such as a locked or short file, wait and loop again.
                    if (exception1 is FileNotFoundException) {
                        return false;
                    }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs a customer search from the search box, the company filter and the group filter, and
        /// replaces the customer list with the results. Each word in the box must match at least
        /// one customer field. The words are OR-ed together, and that group is AND-ed with the
        /// active, company and group conditions.
        /// </summary>
        private void Search() {
            listViewCustomer.Items.Clear();

            // The cleaned text is written back into the box before it is split, so the user sees
            // exactly the text that was searched.
            textBoxCustomer.Text = this.ProperSqlString(textBoxCustomer.Text);

            base.Cursor = Cursors.WaitCursor;
            string searchWord = textBoxCustomer.Text;
            string strWhereSQL = "";
            string[] words = this.GetWords(searchWord, " ");
            // The base condition is always present, so the query still has a valid WHERE clause
            // when no words or filters are given.
            string strWhereSQLCondition = "Customer.Active = 'True' ";
            List<SqlParameter> parameters = new List<SqlParameter>();

            // An empty company box and the strStandard_All entry both skip the company filter.
            // GetCompanyID returns "" for an unknown name, and that value is still passed as
            // @companyID.
            if ( (!string.IsNullOrEmpty( comboBoxCompany.Text)) &&  comboBoxCompany.Text != strStandard_All)  {
                strWhereSQLCondition = strWhereSQLCondition + " AND Customer.CompanyID = @companyID ";
                parameters.Add(new SqlParameter("@companyID", this.GetCompanyID(comboBoxCompany.Text)));
            }


            string   strTable = "Customer";

            // Selecting a group joins Customer to CustomerGroupPost and CustomerGroup and keeps
            // only customers posted to a group with that name.
            if (comboBoxCustomerGroup.Text != "") {
                strTable = strTable + ", CustomerGroup, CustomerGroupPost";
                strWhereSQLCondition = strWhereSQLCondition + " AND CustomerGroupPost.CustomerID = Customer.CustomerID AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @customerGroup";
                parameters.Add(new SqlParameter("@customerGroup", this.comboBoxCustomerGroup.Text));
            }

            // Parameter names use the word's index, so they stay unique even when empty words are
            // skipped. For example, "Oslo AB" gives @like0 = "%Oslo%", @word0 = "Oslo", @like1 =
            // "%AB%" and @word1 = "AB".
            for (int intCount = 0; intCount < words.Length; intCount++) {
                if (!string.IsNullOrEmpty(words[intCount])) {
                    if (string.IsNullOrEmpty(strWhereSQL)) {
                        strWhereSQL = "";
                    } else {
                        // From the second word on, an OR joins its block to the previous one. The
                        // first block gets no leading operator.
                        strWhereSQL = strWhereSQL + " OR";
                    }
                    string like = "@like" + intCount;
                    string word = "@word" + intCount;
                    parameters.Add(new SqlParameter(like, "%" + words[intCount] + "%"));
                    parameters.Add(new SqlParameter(word, words[intCount]));
                    // Most fields use a substring LIKE match. Zip codes and countries must equal
                    // the word exactly, through @word.
                    strWhereSQL = strWhereSQL + " Customer.CustomerNumber LIKE " + like + " OR Customer.OrganisationNumber LIKE " + like + " OR Customer.Name LIKE " + like + " OR Customer.BillName LIKE " + like + " OR Customer.Address1 LIKE " + like + " OR Customer.Address2 LIKE " + like + " OR Customer.BillAddress1 LIKE " + like + " OR Customer.BillAddress2 LIKE " + like + " OR Customer.ZipCode = " + word + " OR Customer.BillZipCode = " + word + " OR Customer.City LIKE " + like + " OR Customer.BillCity LIKE " + like + " OR Customer.Country = " + word + " OR Customer.BillCountry = " + word + " OR Customer.YourReference LIKE " + like + " OR Customer.Other LIKE " + like + " OR Customer.Email LIKE " + like + " OR Customer.Web LIKE " + like + " OR Customer.Phone LIKE " + like;
                }
            }

            // With no usable words only the filter conditions remain, so every active customer
            // that passes the filters is listed.
            if (!strWhereSQL.Equals("")) {
                strWhereSQL = strWhereSQLCondition + " AND ( " + strWhereSQL + " )";
            } else {
                strWhereSQL = strWhereSQLCondition;
            }

            // Produces the text after the SELECT list, for example " FROM Customer WHERE
            // Customer.Active = 'True'  AND ( ... )". SearchSql prefixes the column list.
            strWhereSQL = " FROM " + strTable + " WHERE " +  strWhereSQL;

            this.SearchSql(strWhereSQL, parameters);
            base.Cursor = Cursors.Default;
            textBoxCustomer.Focus();
        }

        /// <summary>
        /// Looks up the ID of an active company by its exact name and returns it as text. Returns
        /// "" for an empty name, when no row matches, or after a database error. When several rows
        /// match, the last one read wins.
        /// </summary>
        private string GetCompanyID(string name) {
            if (string.IsNullOrEmpty(name)) {
                return "";
            }

            SqlConnection sqlConnection2 = new SqlConnection();
            SqlDataReader reader;
            SqlCommand cmd;

            string CompanyID = "";
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            try {
                 cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCommand = "";
                strCommand = "SELECT CompanyID " + " FROM Company WHERE Active = 'True' AND Name = @name";
                cmd.CommandText = string.Format(strCommand, this.Name);
                cmd.Parameters.AddWithValue("@name", name);
                conn.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows) {
                    while (reader.Read()) {
                        // The loop overwrites CompanyID on every row, so only the last matching
                        // row's value is returned.
                        CompanyID = reader["CompanyID"].ToString();
                    }
                }
            }  catch (SqlException SQLException10) {
                this.SqlExceptionError(SQLException10);
                return CompanyID;
            }
            finally {
                conn.Close();
            }
            return CompanyID;
        }

        /// <summary>
        /// Runs the search. sqlString must start with " FROM" as built by Search, and parameters
        /// must hold every @ name it uses. Each result row is added to listViewCustomer through
        /// SearchResultAddItem.
        /// </summary>
        private void SearchSql( string sqlString, List<SqlParameter> parameters) {
            SqlConnection sqlConnection2 = new SqlConnection();
            SqlDataReader reader;
            SqlCommand cmd;

            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);

            this.ProcessStart();
            try {
                 cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCommand = "";
                // DISTINCT collapses repeated rows, such as a customer that joins to more than one
                // matching group post.
                strCommand = "SELECT DISTINCT Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name " + sqlString;
                cmd.CommandText = string.Format(strCommand, this.Name);
                // The parameters are added to this command. Search builds a new list on every
                // call, so each list is used only once.
                cmd.Parameters.AddRange(parameters.ToArray());
                conn.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows) {
                    while (reader.Read()) {
                        // The argument order is number, name, organisation number. That order
                        // places the columns as Text, SubItems[1] and SubItems[2].
                        this.SearchResultAddItem( reader["CustomerNumber"].ToString() , reader["Name"].ToString(), reader["OrganisationNumber"].ToString());
                    }
                }
            }  catch (SqlException SQLException10) {
                this.SqlExceptionError(SQLException10);
                return;
            }  finally {
                conn.Close();
            }
            this.ProcessStop();
        }


        /// <summary>
        /// Adds one customer row. Its column positions are relied on later: SubItems[0] is the
        /// number, [1] the name and [2] the organisation number. LoadSelectedCustomerEmail and
        /// AddEmailsFromCustomer look customers up again by these three values.
        /// </summary>
        private void SearchResultAddItem(string number, string name , string organisationNumber) {
            ListViewItem item = new ListViewItem();
            item.Text = number;
            item.SubItems.Add(name);
            item.SubItems.Add(organisationNumber);
            this.listViewCustomer.Items.Add(item);
            if (item is IDisposable) {
                ((IDisposable)item).Dispose();
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e) {
            this.Search();
        }

        private void textBoxCustomer_KeyDown(object sender, KeyEventArgs e) {
            // SuppressKeyPress stops the Enter key from also being handled by the text box after
            // the search has run.
            if (e.KeyCode == Keys.Return) {
                this.Search();
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// A right-click opens the shared context menu only when the customer list has rows. Before
        /// that, selectedListView records which list the menu's Clear and Select All items act on.
        /// </summary>
        private void listViewCustomer_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                if (this.listViewCustomer.Items.Count > 0) {
                    this.selectedListView = SelectedListView.Customer;
                    this.contextMenuStrip.Show( listViewCustomer.PointToScreen( e.Location));
                }
            }
        }

        /// <summary>
        /// Clears whichever list was right-clicked last, as recorded in selectedListView by the
        /// MouseDown handlers.
        /// </summary>
        private void ToolStripMenuItemClear_Click(object sender, EventArgs e) {
            switch (this.selectedListView) {
                case SelectedListView.Customer:
                    this.listViewCustomer.Items.Clear();
                    break;
                case SelectedListView.Email:
                    this.listViewEmail.Items.Clear();
                    break;

            }
        }

        private void ToolStripMenuItemSelectAll_Click(object sender, EventArgs e) {
            switch (this.selectedListView) {
                case SelectedListView.Customer: {
                        // BeginUpdate and EndUpdate keep the list from redrawing once for every
                        // item that is selected.
                        this.listViewCustomer.BeginUpdate();
                        foreach (ListViewItem item in this.listViewCustomer.Items) {
                            item.Selected = true;
                        }
                       this.listViewCustomer.EndUpdate();
                        break;
                    }
                case SelectedListView.Email: {
                        this.listViewEmail.BeginUpdate();
                        foreach (ListViewItem item in this.listViewEmail.Items) {
                            item.Selected = true;
                        }
                        this.listViewEmail.EndUpdate();
                        break;
                    }

            }
        }


        /// <summary>
        /// Loads email addresses for each selected customer row, scanning from the last row to the
        /// first. Each load clears listViewEmail first, so after the loop the list shows the
        /// addresses of the topmost selected row.
        /// </summary>
        private void listViewCustomer_ItemActivate(object sender, EventArgs e) {
                bool blnRow = true;

                for (Int32 intCounter = (Int32)this.listViewCustomer.Items.Count - 1 ; intCounter >= 0; intCounter += -1) {

                    if (this.listViewCustomer.Items[intCounter].Selected == blnRow ) {
                        this.LoadSelectedCustomerEmail(intCounter);
                    }
                }
        }

        /// <summary>
        /// Shows in listViewEmail the addresses for the customer in the given row. The customer is
        /// found again by the row's number, organisation number and name, and only the first
        /// matching row is used. Its own Email field is listed under the customer name, followed by
        /// the Email fields of its active YourReference contacts.
        /// </summary>
        private void LoadSelectedCustomerEmail(int row) {
            bool blnOK = true;
            this.listViewEmail.Items.Clear();
            SqlConnection sqlConnection2 = new SqlConnection();
            SqlDataReader reader;
            SqlCommand cmd;
            string strEmail;
            SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);
            string strCustomerID = "";
            string strYourReferenceCustomer = "";
            string strCustomer = "";
            this.ProcessStart();
            try {
                 cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCommand = "";
                // The customer is matched on all three visible columns, because the list keeps no
                // ID.
                strCommand = "SELECT " +"CustomerID,YourReference,Email"+" FROM Customer WHERE Active = 'True' AND CustomerNumber = @customerNumber AND OrganisationNumber = @organisationNumber AND Name = @name";
                cmd.CommandText = string.Format(strCommand , this.Name);
                cmd.Parameters.AddWithValue("@customerNumber", this.listViewCustomer.Items[row].SubItems[0].Text);
                cmd.Parameters.AddWithValue("@organisationNumber", this.listViewCustomer.Items[row].SubItems[2].Text);
                cmd.Parameters.AddWithValue("@name", this.listViewCustomer.Items[row].SubItems[1].Text);
                conn.Open();
                reader = cmd.ExecuteReader();


                if (reader.HasRows) {
                    reader.Read();
                    strCustomerID = reader["CustomerID"].ToString();
                    strYourReferenceCustomer = reader["YourReference"].ToString();
                    strCustomer = reader["Email"].ToString();

                    if (strCustomer.Length > 5) {
                        strCustomer = strCustomer.Replace(",", " ");
                        strCustomer = strCustomer.Replace(";", " ");
                        strCustomer = strCustomer.Replace("\t", " ");

                        string[] list1 = this.GetWords(strCustomer, " ");

                        for (int i = 0; i < list1.Length; i++) {
                            strEmail = list1[i];
                            // Only candidates that CheckValidEmailAddress accepts are listed.
                            // Other words in the field are dropped.
                            if (this.CheckValidEmailAddress(strEmail) == blnOK) {
                                this.EmailAddItem(this.listViewCustomer.Items[row].SubItems[1].Text , strEmail );
                            }
                        }
                    }
                }
            } catch (SqlException SQLException2) {
                this.SqlExceptionError(SQLException2);
                return;
            } finally {
                conn.Close();
            }
      
            // Runs even when no customer was found. strCustomerID is then "", which is passed as
            // @customerID.
            try {
                cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCommand = "";
                strCommand = "SELECT " + "Name,Email" + " FROM YourReference WHERE Active = 'True' AND CustomerID = @customerID";
                cmd.CommandText = string.Format(strCommand, this.Name);
                cmd.Parameters.AddWithValue("@customerID", strCustomerID);
                conn.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows) {
                    while (reader.Read()) {
                        strCustomer = reader["Email"].ToString();

                        if (strCustomer.Length > 5) {
                            strCustomer = strCustomer.Replace(",", " ");
                            strCustomer = strCustomer.Replace(";", " ");
                            strCustomer = strCustomer.Replace("\t", " ");

                            string[] list1 = this.GetWords(strCustomer, " ");

                            for (int i = 0; i < list1.Length; i++) {
                                strEmail = list1[i];

                                if (this.CheckValidEmailAddress(strEmail) == blnOK) {
                                    // The match is a case-insensitive containment test in both
                                    // directions. With YourReference "Anna Berg", a contact named
                                    // "Anna" matches, and the row is labelled "Anna (" +
                                    // strStandard_Bill + ")". A contact that does not match keeps
                                    // its plain name.
                                    if ( !strYourReferenceCustomer.ToLower().Contains(reader["Name"].ToString().ToLower()) && !reader["Name"].ToString().ToLower().Contains( strYourReferenceCustomer.ToLower())) {
                                        this.EmailAddItem(reader["Name"].ToString(), strEmail);
                                    }  else {
                                        this.EmailAddItem(reader["Name"].ToString() + " (" + strStandard_Bill + ")", strEmail);
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (SqlException SQLException1) {
                this.SqlExceptionError(SQLException1);
                return;
            }  finally {
                conn.Close();
            }

            this.ProcessStop();
        }
        
        /// <summary>
        /// Adds one row to listViewEmail with the display name as Text and the address in
        /// SubItems[1]. The Email buttons read the address from SubItems[1].
        /// </summary>
        private void EmailAddItem(string name , string email ) {
                 ListViewItem item1 = new ListViewItem();
                item1.Text = name;
                item1.SubItems.Add(email);
                this.listViewEmail.Items.Add(item1);
                if (item1 is IDisposable) {
                    ((IDisposable) item1).Dispose();
                }
        }

        /// <summary>
        /// Clears the email list whenever the customer selection changes, so it never shows
        /// addresses for a row that is no longer selected.
        /// </summary>
        private void listViewCustomer_SelectedIndexChanged(object sender, EventArgs e) {
                  this.listViewEmail.Items.Clear();
            
        }

        /// <summary>
        /// The Delete key removes the selected customer rows from the list only. The database query
        /// has no part in this.
        /// </summary>
        private void listViewCustomer_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                this.RemoveSelectedItems(this.listViewCustomer);
            }
        }

        private void listViewEmail_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                if (this.listViewEmail.Items.Count > 0) {
                    this.selectedListView = SelectedListView.Email;
                    this.contextMenuStrip.Show(listViewEmail.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// Adds addresses to the To box for every selected customer row, from the bottom row to the
        /// top.
        /// </summary>
        private void buttonCustomerTo_Click(object sender, EventArgs e) {
            bool blnRow = true;
            for (Int32 intCounter = (Int32)this.listViewCustomer.Items.Count - 1; intCounter >= 0; intCounter += -1) {
                if (this.listViewCustomer.Items[intCounter].Selected == blnRow) {
                    this.AddEmailsFromCustomer( intCounter, "To");
                }
            }
           
        }

        /// <summary>
        /// Collects addresses for one customer row and adds them to the box named by recipent. "To"
        /// and "Cc" choose those boxes, and any other value goes to Bcc. Which addresses are
        /// collected depends on comboBoxEmail: emailType[0] takes the customer's own Email field,
        /// emailType[1] takes contacts whose name matches the customer's YourReference, and
        /// emailType[2] takes all active contacts. Any other text collects nothing.
        /// </summary>
        private void AddEmailsFromCustomer(int row , string recipent) {
            SqlConnection sqlConnection2 = new SqlConnection();
            SqlDataReader reader1;
            SqlDataReader reader2;
            SqlCommand cmd;
            string strCustomerID = "";
            string strEmail = "";
            string strYourReferenceCustomer = "";
           SqlConnection conn = this.ConnectToDatabase(this.databaseConnection2);

            this.ProcessStart();

            try {
                 cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCommand = "";
                strCommand = "SELECT " + "CustomerID,YourReference,Email" + " FROM Customer WHERE Active = 'True' AND CustomerNumber = @customerNumber AND OrganisationNumber = @organisationNumber AND Name = @name";
                cmd.CommandText = string.Format(strCommand, this.Name);
                cmd.Parameters.AddWithValue("@customerNumber", this.listViewCustomer.Items[row].SubItems[0].Text);
                cmd.Parameters.AddWithValue("@organisationNumber", this.listViewCustomer.Items[row].SubItems[2].Text);
                cmd.Parameters.AddWithValue("@name", this.listViewCustomer.Items[row].SubItems[1].Text);
                conn.Open();
                reader1 = cmd.ExecuteReader();

                if (reader1.HasRows) {
                    reader1.Read();
                    strCustomerID = reader1["CustomerID"].ToString();
                    strYourReferenceCustomer = reader1["YourReference"].ToString();

                    // The customer's own Email field is kept only for emailType[0]. In the other
                    // modes strEmail starts empty and is filled from the contacts.
                    if (this.comboBoxEmail.Text == this.emailType[0]) {
                        strEmail = reader1["Email"].ToString();
                    }
                }
            } catch (SqlException SQLException2) {
                this.SqlExceptionError(SQLException2);
                return;
            }  finally {
                conn.Close();
            }


            // The contact query runs only when the mode is not emailType[0]. Every address found
            // is appended after a space, so AddEmailAddresses can split them again later.
            if (this.comboBoxEmail.Text != this.emailType[0]) {
                try {
                    cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    string strCommand = "";
                    strCommand = "SELECT " + "Name,Email" + " FROM YourReference WHERE Active = 'True' AND CustomerID = @customerID";
                    cmd.CommandText = string.Format(strCommand, this.Name);
                    cmd.Parameters.AddWithValue("@customerID", strCustomerID);
                    conn.Open();
                    reader2 = cmd.ExecuteReader();

                    if (reader2.HasRows) {
                        while (reader2.Read()) {
                            if (this.comboBoxEmail.Text == this.emailType[1]) {
                                // This uses the same two-way, case-insensitive name containment
                                // test as LoadSelectedCustomerEmail.
                                if (strYourReferenceCustomer.ToLower().Contains( reader2["Name"].ToString().ToLower()) || reader2["Name"].ToString().ToLower().Contains(strYourReferenceCustomer.ToLower())) {
                                    strEmail = strEmail + " " + reader2["Email"].ToString();
                                }
                            } else if (this.comboBoxEmail.Text == this.emailType[2]) {
                                strEmail = strEmail + " " + reader2["Email"].ToString();
                            }
                        }
                    }
                } catch (SqlException SQLException1) {
                    this.SqlExceptionError(SQLException1);
                    return;
                } finally {
                    conn.Close();
                }
            }
            this.ProcessStop();


            // A collected text of 5 characters or fewer is treated as containing no address, and
            // no box is changed.
            if (strEmail.Length > 5) {

                TextBox textBox;

                if (recipent == "To") {
                    textBox = textBoxTo;
                } else if (recipent == "Cc") {
                    textBox = textBoxCc;
                } else {
                    textBox = textBoxBcc;
                }

                this.AddEmailAddresses(strEmail , textBox);
            }
        }

        private void textBoxTo_Enter(object sender, EventArgs e) {
        }

        private void textBoxTo_MouseClick(object sender, MouseEventArgs e) {
            this.SelectWordInTextBox(this.textBoxTo);
        }

        /// <summary>
        /// When a box loses focus, its text is first rewritten by GetProperEmailAddressList and
        /// then checked by ValidateEmailInTextBox. The Cc and Bcc handlers below do the same for
        /// their boxes.
        /// </summary>
        private void textBoxTo_Leave(object sender, EventArgs e) {
            this.textBoxTo.Text = this.GetProperEmailAddressList(this.textBoxTo.Text);
            this.ValidateEmailInTextBox(this.textBoxTo);
        }

        private void textBoxCc_Leave(object sender, EventArgs e) {
            this.textBoxCc.Text = this.GetProperEmailAddressList(this.textBoxCc.Text);
            this.ValidateEmailInTextBox(this.textBoxCc);
        }

        private void textBoxBcc_Leave(object sender, EventArgs e) {
            this.textBoxBcc.Text = this.GetProperEmailAddressList(this.textBoxBcc.Text);
            this.ValidateEmailInTextBox(this.textBoxBcc);
        }

        private void textBoxCc_MouseClick(object sender, MouseEventArgs e) {
            this.SelectWordInTextBox(this.textBoxCc);
        }

        private void textBoxBcc_MouseClick(object sender, MouseEventArgs e) {
            this.SelectWordInTextBox(this.textBoxBcc);
        }

        private void buttonCustomerCc_Click(object sender, EventArgs e) {
            bool blnRow = true;

            for (Int32 intCounter = (Int32)this.listViewCustomer.Items.Count - 1; intCounter >= 0; intCounter += -1) {
                if (this.listViewCustomer.Items[intCounter].Selected == blnRow) {
                    this.AddEmailsFromCustomer(intCounter, "Cc");
                }
            }
        }

        private void buttonCustomerBcc_Click(object sender, EventArgs e) {
            bool blnRow = true;

            for (Int32 intCounter = (Int32)this.listViewCustomer.Items.Count - 1; intCounter >= 0; intCounter += -1) {
                if (this.listViewCustomer.Items[intCounter].Selected == blnRow) {
                    this.AddEmailsFromCustomer(intCounter, "Bcc");
                }
            }
        }

        /// <summary>
        /// Copies the address column, SubItems[1], of every selected row in the email list into the
        /// To box, working from the bottom row up. The Cc and Bcc versions below differ only in the
        /// target box.
        /// </summary>
        private void buttonEmailTo_Click(object sender, EventArgs e) {
            bool blnRow = true;

            for (Int32 intCounter = (Int32)this.listViewEmail.Items.Count - 1; intCounter >= 0; intCounter += -1) {
                if (this.listViewEmail.Items[intCounter].Selected == blnRow) {
                    this.AddEmailAddresses( this.listViewEmail.Items[intCounter].SubItems[1].Text, this.textBoxTo);
                }
            }
        }

        private void buttonEmailCc_Click(object sender, EventArgs e) {
            bool blnRow = true;

            for (Int32 intCounter = (Int32)this.listViewEmail.Items.Count - 1; intCounter >= 0; intCounter += -1) {
                if (this.listViewEmail.Items[intCounter].Selected == blnRow) {
                    this.AddEmailAddresses(this.listViewEmail.Items[intCounter].SubItems[1].Text, this.textBoxCc);
                }
            }
        }

        private void buttonEmailBcc_Click(object sender, EventArgs e) {
            bool blnRow = true;

            for (Int32 intCounter = (Int32)this.listViewEmail.Items.Count - 1; intCounter >= 0; intCounter += -1) {
                if (this.listViewEmail.Items[intCounter].Selected == blnRow) {
                    this.AddEmailAddresses(this.listViewEmail.Items[intCounter].SubItems[1].Text, this.textBoxBcc);
                }
            }
        }

        /// <summary>
        /// Appends every valid address in emailAddress to the box text, separated by ";". Commas,
        /// semicolons and tabs in the input are treated as spaces before it is split. After each
        /// word the box text is passed through GetProperEmailAddressList and written back, whether
        /// or not that word was valid.
        /// </summary>
        private void AddEmailAddresses(string emailAddress , TextBox textBox) {
            bool blnOK = true;
            emailAddress = emailAddress.Replace(",", " ");
            emailAddress = emailAddress.Replace(";", " ");
            emailAddress = emailAddress.Replace("\t", " ");

            string CurrentEmailAddressList;
            string[] EmailAddress;

            string[] list1 = EmailAddress = this.GetWords(emailAddress, " ");
            for (int i = 0; i < list1.Length; i++) {
                string strDiv = EmailAddress[i];
                CurrentEmailAddressList = textBox.Text;
                if (this.CheckValidEmailAddress(strDiv) == blnOK) {
                    CurrentEmailAddressList = CurrentEmailAddressList + ";" + strDiv;
                }
                CurrentEmailAddressList = this.GetProperEmailAddressList(CurrentEmailAddressList);

                textBox.Text = CurrentEmailAddressList;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            base.Close();
        }

        /// <summary>
        /// Clicking the column that is already sorted reverses the direction. Clicking another
        /// column sorts it ascending. The column and direction are stored for the next click and
        /// passed to SortListView.
        /// </summary>
        private void listViewEmail_ColumnClick(object sender, ColumnClickEventArgs e) {
            if (e.Column == this.currentColumnEmail) {
                switch (this.currentSortAscendingEmail) {
                    case true:
                        this.currentSortAscendingEmail = false;
                        break;

                    case false:
                        this.currentSortAscendingEmail = true;
                        break;
                }
            } else {
                this.currentSortAscendingEmail = true;
            }
            this.currentColumnEmail = (short) e.Column;
            this.SortListView(this.listViewEmail, (short) e.Column, this.currentSortAscendingEmail);
        }

        /// <summary>
        /// Sorts the customer list the same way, using its own column and direction fields, so the
        /// two lists keep separate sort states.
        /// </summary>
        private void listViewCustomer_ColumnClick(object sender, ColumnClickEventArgs e) {
            if (e.Column == this.currentColumnCustomer) {
                switch (this.currentSortAscendingCustomer) {
                    case true:
                        this.currentSortAscendingCustomer = false;
                        break;

                    case false:
                        this.currentSortAscendingCustomer = true;
                        break;
                }
            } else {
                this.currentSortAscendingCustomer = true;
            }
            this.currentColumnCustomer = (short) e.Column;
            this.SortListView(this.listViewCustomer, (short) e.Column, this.currentSortAscendingCustomer);
        }



        /// <summary>
        /// A handler shared by several controls. sender must be a Control for the cast to succeed,
        /// and its tool tip is refreshed through SetControlToolTip.
        /// </summary>
        private void controlAny_TextChanged(object sender, EventArgs e) {
            Control control = (Control) sender;
            this.SetControlToolTip(this.toolTip, control);
        }
    }
}
