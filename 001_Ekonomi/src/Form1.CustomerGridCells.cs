/*
 * Builds the customer grid and saves each cell edit straight to the database. The column builder
 * clears the grid, creates 25 text columns with headers picked by selectedLanguage, and runs a
 * SELECT whose FROM/WHERE tail comes from the caller. It then copies each record into a new row
 * and colours every row once loading ends. When the user leaves an edited cell, the validating
 * handler rejects blank or duplicate values in the Name, OrganisationNumber and CustomerNumber
 * columns. It writes history records and a one-column UPDATE, refreshes the customer list, the top
 * panel and the log, and the validated handler then recolours the row. Column widths are saved
 * before the columns are cleared and restored only after the new ones are added.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
#endregion
namespace Ekonomi {
	public partial class Form1 : System.Windows.Forms.Form {
		#region "Customer" / Kunder
        /// <summary>
        /// Rebuilds the columns and rows from scratch on every call. sqlFromWhere is appended
        /// directly after the last selected column, so it must start with whitespace. It must
        /// supply a FROM clause that makes both Company and Customer available, plus any WHERE or
        /// ORDER BY. Whatever strSqlRowMaxCustomer holds is spliced in between DISTINCT and the
        /// column list.
        /// </summary>
        private void OLD_GetCustomerDataIntoGrid(string sqlFromWhere) {
            // On the very first build the grid has no columns yet, so the save step runs only when
            // there is an existing layout to record.
            if (this.dataGridViewCustomer.Columns.Count > 0) {
                SaveCustomerListColumnWidths();
            }
            // With every column gone the grid can hold no rows either, so each call starts from an
            // empty grid and the row counter below can start at 0.
            this.dataGridViewCustomer.Columns.Clear();

            // Every one of the 25 slots must be filled before AddRange; the array order is the
            // left-to-right column order in the grid.
            DataGridViewTextBoxColumn[] gridColumn = new DataGridViewTextBoxColumn[25];

            // Hidden, read-only key column; the validating handler reads it from CurrentRow to
            // target the UPDATE, the history calls, the duplicate checks and the log entry.
            gridColumn[0] = new DataGridViewTextBoxColumn();
            gridColumn[0].HeaderText = "CustomerID";
            gridColumn[0].DataPropertyName = "CustomerID";
            gridColumn[0].Name = "CustomerID";
            gridColumn[0].ReadOnly = true;
            gridColumn[0].Visible = false;
            gridColumn[0].MaxInputLength = 100;

            // Hidden and read-only like CustomerID; its value is loaded into every row but cannot
            // be edited here, because the validating handler skips read-only columns.
            gridColumn[1] = new DataGridViewTextBoxColumn();
            gridColumn[1].HeaderText = "ColorCodeID";
            gridColumn[1].DataPropertyName = "ColorCodeID";
            gridColumn[1].Name = "ColorCodeID";
            gridColumn[1].ReadOnly = true;
            gridColumn[1].Visible = false;
            gridColumn[1].MaxInputLength = 100;

            gridColumn[2] = new DataGridViewTextBoxColumn();
            // Every translated header uses the same chain: "en", "no", "de" and "fi" each get
            // their own text, and any other value of selectedLanguage, including null, falls
            // through to the final else branch.
            if (selectedLanguage == "en") {
                gridColumn[2].HeaderText = "Company";
            }
            else if (selectedLanguage == "no") {
                gridColumn[2].HeaderText = "Bedrift";
            }
            else if (selectedLanguage == "de") {
                gridColumn[2].HeaderText = "Selskab";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[2].HeaderText = "Yhtiö";
            }
            else {
                gridColumn[2].HeaderText = "Företag";
            }
            // The cells are filled by column Name rather than by data binding, so Name must match
            // both the cell lookups in the read loop and the 'CompanyName' alias in the SELECT.
            gridColumn[2].DataPropertyName = "CompanyName";
            gridColumn[2].Name = "CompanyName";
            // Company name comes from the Company table rather than Customer, and marking it
            // read-only makes the validating handler ignore it, so no UPDATE of Customer is ever
            // built for it.
            gridColumn[2].ReadOnly = true;
            gridColumn[2].MaxInputLength = 100;

            gridColumn[3] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[3].HeaderText = "Customer no.";
            }
            else if (selectedLanguage == "no") {
                gridColumn[3].HeaderText = "Kundenr.";
            }
            else if (selectedLanguage == "de") {
                gridColumn[3].HeaderText = "Kundenr.";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[3].HeaderText = "Asiakasnumero";
            }
            else {
                gridColumn[3].HeaderText = "Kundnr.";
            }
            // CustomerNumber is one of the three key columns: edits to it are checked for blank
            // and duplicate values before they are saved.
            gridColumn[3].DataPropertyName = "CustomerNumber";
            gridColumn[3].Name = "CustomerNumber";
            // MaxInputLength limits how many characters the user can type while editing; it does
            // not shorten values already loaded from the database.
            gridColumn[3].MaxInputLength = 30;

            gridColumn[4] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[4].HeaderText = "Org. no.";
            }
            else if (selectedLanguage == "no") {
                gridColumn[4].HeaderText = "Org. nr.";
            }
            else if (selectedLanguage == "de") {
                gridColumn[4].HeaderText = "Org. nr.";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[4].HeaderText = "Org. no.";
            }
            else {
                gridColumn[4].HeaderText = "Org. nr.";
            }
            // OrganisationNumber is the second key column checked for blank and duplicate values
            // in the validating handler.
            gridColumn[4].DataPropertyName = "OrganisationNumber";
            gridColumn[4].Name = "OrganisationNumber";
            gridColumn[4].MaxInputLength = 30;

            gridColumn[5] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[5].HeaderText = "Name";
            }
            else if (selectedLanguage == "no") {
                gridColumn[5].HeaderText = "Navn";
            }
            else if (selectedLanguage == "de") {
                gridColumn[5].HeaderText = "Navn";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[5].HeaderText = "Nimi";
            }
            else {
                gridColumn[5].HeaderText = "Namn";
            }
            // Name is the third checked key column; a name already used by another customer is
            // rejected when it is edited.
            gridColumn[5].DataPropertyName = "Name";
            gridColumn[5].Name = "Name";
            gridColumn[5].MaxInputLength = 100;

            gridColumn[6] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[6].HeaderText = "Address 1";
            }
            else if (selectedLanguage == "no") {
                gridColumn[6].HeaderText = "Adresse 1";
            }
            else if (selectedLanguage == "de") {
                gridColumn[6].HeaderText = "Adresse 1";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[6].HeaderText = "Osoite 1";
            }
            else {
                gridColumn[6].HeaderText = "Adress 1";
            }
            // Columns from here on are plain editable text: any changed value is saved without
            // further checks once the cell is left.
            gridColumn[6].DataPropertyName = "Address1";
            gridColumn[6].Name = "Address1";
            gridColumn[6].MaxInputLength = 100;

            gridColumn[7] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[7].HeaderText = "Address 2";
            }
            else if (selectedLanguage == "no") {
                gridColumn[7].HeaderText = "Adresse 2";
            }
            else if (selectedLanguage == "de") {
                gridColumn[7].HeaderText = "Adresse 2";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[7].HeaderText = "Osoite 2";
            }
            else {
                gridColumn[7].HeaderText = "Adress 2";
            }
            gridColumn[7].DataPropertyName = "Address2";
            gridColumn[7].Name = "Address2";
            gridColumn[7].MaxInputLength = 100;

            gridColumn[8] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[8].HeaderText = "Zip code";
            }
            else if (selectedLanguage == "no") {
                gridColumn[8].HeaderText = "Post kode";
            }
            else if (selectedLanguage == "de") {
                gridColumn[8].HeaderText = "Postnr.";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[8].HeaderText = "Postinumero";
            }
            else {
                gridColumn[8].HeaderText = "Postnr.";
            }
            gridColumn[8].DataPropertyName = "ZipCode";
            gridColumn[8].Name = "ZipCode";
            gridColumn[8].MaxInputLength = 100;

            gridColumn[9] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[9].HeaderText = "City";
            }
            else if (selectedLanguage == "no") {
                gridColumn[9].HeaderText = "By";
            }
            else if (selectedLanguage == "de") {
                gridColumn[9].HeaderText = "By";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[9].HeaderText = "Kaupunki";
            }
            else {
                gridColumn[9].HeaderText = "Ort";
            }
            gridColumn[9].DataPropertyName = "City";
            gridColumn[9].Name = "City";
            gridColumn[9].MaxInputLength = 100;

            gridColumn[10] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[10].HeaderText = "Country";
            }
            else if (selectedLanguage == "no") {
                gridColumn[10].HeaderText = "Land";
            }
            else if (selectedLanguage == "de") {
                gridColumn[10].HeaderText = "Land";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[10].HeaderText = "Maa";
            }
            else {
                gridColumn[10].HeaderText = "Land";
            }
            gridColumn[10].DataPropertyName = "Country";
            gridColumn[10].Name = "Country";
            gridColumn[10].MaxInputLength = 100;

            gridColumn[11] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[11].HeaderText = "Phone";
            }
            else if (selectedLanguage == "no") {
                gridColumn[11].HeaderText = "Telefon";
            }
            else if (selectedLanguage == "de") {
                gridColumn[11].HeaderText = "Telefon";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[11].HeaderText = "Puhelin";
            }
            else {
                gridColumn[11].HeaderText = "Telefon";
            }
            gridColumn[11].DataPropertyName = "Phone";
            gridColumn[11].Name = "Phone";
            gridColumn[11].MaxInputLength = 100;

            gridColumn[12] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[12].HeaderText = "Fax";
            }
            else if (selectedLanguage == "no") {
                gridColumn[12].HeaderText = "Faks";
            }
            else if (selectedLanguage == "de") {
                gridColumn[12].HeaderText = "Fax";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[12].HeaderText = "Faksi";
            }
            else {
                gridColumn[12].HeaderText = "Fax";
            }
            gridColumn[12].DataPropertyName = "Fax";
            gridColumn[12].Name = "Fax";
            gridColumn[12].MaxInputLength = 100;

            gridColumn[13] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[13].HeaderText = "Website";
            }
            else if (selectedLanguage == "no") {
                gridColumn[13].HeaderText = "Nettstedet";
            }
            else if (selectedLanguage == "de") {
                gridColumn[13].HeaderText = "Websted";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[13].HeaderText = "Verkkosivusto";
            }
            else {
                gridColumn[13].HeaderText = "Hemsida";
            }
            gridColumn[13].DataPropertyName = "Web";
            gridColumn[13].Name = "Web";
            gridColumn[13].MaxInputLength = 100;

            gridColumn[14] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[14].HeaderText = "E-mail";
            }
            else if (selectedLanguage == "no") {
                gridColumn[14].HeaderText = "E-post";
            }
            else if (selectedLanguage == "de") {
                gridColumn[14].HeaderText = "E-mail";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[14].HeaderText = "Sähköposti";
            }
            else {
                gridColumn[14].HeaderText = "E-post";
            }
            gridColumn[14].DataPropertyName = "Email";
            gridColumn[14].Name = "Email";
            gridColumn[14].MaxInputLength = 100;

            gridColumn[15] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[15].HeaderText = "Campaign";
            }
            else if (selectedLanguage == "no") {
                gridColumn[15].HeaderText = "Kampanje";
            }
            else if (selectedLanguage == "de") {
                gridColumn[15].HeaderText = "Kampagne";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[15].HeaderText = "Kampanja";
            }
            else {
                gridColumn[15].HeaderText = "Kampanj";
            }
            gridColumn[15].DataPropertyName = "Campaign";
            gridColumn[15].Name = "Campaign";
            gridColumn[15].MaxInputLength = 100;

            gridColumn[16] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[16].HeaderText = "Other info";
            }
            else if (selectedLanguage == "no") {
                gridColumn[16].HeaderText = "Annet";
            }
            else if (selectedLanguage == "de") {
                gridColumn[16].HeaderText = "Annet";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[16].HeaderText = "Sekalainen";
            }
            else {
                gridColumn[16].HeaderText = "Övrigt";
            }
            gridColumn[16].DataPropertyName = "Other";
            gridColumn[16].Name = "Other";
            // Other gets a much larger typing limit (32000) than the 100 used by the remaining
            // free-text columns, since it holds longer notes.
            gridColumn[16].MaxInputLength = 32000;

            gridColumn[17] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[17].HeaderText = "Name on invoice";
            }
            else if (selectedLanguage == "no") {
                gridColumn[17].HeaderText = "Navn på faktura";
            }
            else if (selectedLanguage == "de") {
                gridColumn[17].HeaderText = "Navn på faktura";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[17].HeaderText = "Nimi laskussa";
            }
            else {
                gridColumn[17].HeaderText = "Namn på faktura";
            }
            // BillName through BillCountry form the invoice address group, kept apart from the
            // postal address columns Address1 through Country.
            gridColumn[17].DataPropertyName = "BillName";
            gridColumn[17].Name = "BillName";
            gridColumn[17].MaxInputLength = 100;

            gridColumn[18] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[18].HeaderText = "Invoice address 1";
            }
            else if (selectedLanguage == "no") {
                gridColumn[18].HeaderText = "Fakturaadresse 1";
            }
            else if (selectedLanguage == "de") {
                gridColumn[18].HeaderText = "Fakturaadresse 1";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[18].HeaderText = "Laskutusosoite 1";
            }
            else {
                gridColumn[18].HeaderText = "Fakturaadress 1";
            }
            gridColumn[18].DataPropertyName = "BillAddress1";
            gridColumn[18].Name = "BillAddress1";
            gridColumn[18].MaxInputLength = 100;

            gridColumn[19] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[19].HeaderText = "Invoice address 2";
            }
            else if (selectedLanguage == "no") {
                gridColumn[19].HeaderText = "Fakturaadresse 2";
            }
            else if (selectedLanguage == "de") {
                gridColumn[19].HeaderText = "Fakturaadresse 2";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[19].HeaderText = "Laskutusosoite 2";
            }
            else {
                gridColumn[19].HeaderText = "Fakturaadress 2";
            }
            gridColumn[19].DataPropertyName = "BillAddress2";
            gridColumn[19].Name = "BillAddress2";
            gridColumn[19].MaxInputLength = 100;

            gridColumn[20] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[20].HeaderText = "Invoice zip code";
            }
            else if (selectedLanguage == "no") {
                gridColumn[20].HeaderText = "Faktura post kode";
            }
            else if (selectedLanguage == "de") {
                gridColumn[20].HeaderText = "Faktura postnr.";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[20].HeaderText = "Laskun postinumero";
            }
            else {
                gridColumn[20].HeaderText = "Faktura postnr.";
            }
            gridColumn[20].DataPropertyName = "BillZipCode";
            gridColumn[20].Name = "BillZipCode";
            gridColumn[20].MaxInputLength = 100;

            gridColumn[21] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[21].HeaderText = "Invoice city";
            }
            else if (selectedLanguage == "no") {
                gridColumn[21].HeaderText = "Faktura by";
            }
            else if (selectedLanguage == "de") {
                gridColumn[21].HeaderText = "Faktura by";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[21].HeaderText = "Kaupunki";
            }
            else {
                gridColumn[21].HeaderText = "Fakturaort";
            }
            gridColumn[21].DataPropertyName = "BillCity";
            gridColumn[21].Name = "BillCity";
            gridColumn[21].MaxInputLength = 100;

            gridColumn[22] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[22].HeaderText = "Invoice country";
            }
            else if (selectedLanguage == "no") {
                gridColumn[22].HeaderText = "Faktura land";
            }
            else if (selectedLanguage == "de") {
                gridColumn[22].HeaderText = "Faktura land";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[22].HeaderText = "Laskun maa";
            }
            else {
                gridColumn[22].HeaderText = "Fakturaland";
            }
            gridColumn[22].DataPropertyName = "BillCountry";
            gridColumn[22].Name = "BillCountry";
            gridColumn[22].MaxInputLength = 100;

            gridColumn[23] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[23].HeaderText = "Your reference";
            }
            else if (selectedLanguage == "no") {
                gridColumn[23].HeaderText = "Deres referanse";
            }
            else if (selectedLanguage == "de") {
                gridColumn[23].HeaderText = "Deres reference";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[23].HeaderText = "Viittauksesi";
            }
            else {
                gridColumn[23].HeaderText = "Er referens";
            }
            // The two reference columns close the grid; their Names match the last two fields of
            // the SELECT.
            gridColumn[23].DataPropertyName = "YourReference";
            gridColumn[23].Name = "YourReference";
            gridColumn[23].MaxInputLength = 100;

            gridColumn[24] = new DataGridViewTextBoxColumn();
            if (selectedLanguage == "en") {
                gridColumn[24].HeaderText = "Our reference";
            }
            else if (selectedLanguage == "no") {
                gridColumn[24].HeaderText = "Vår referanse";
            }
            else if (selectedLanguage == "de") {
                gridColumn[24].HeaderText = "Vår reference";
            }
            else if (selectedLanguage == "fi") {
                gridColumn[24].HeaderText = "Viitamme";
            }
            else {
                gridColumn[24].HeaderText = "Vår referens";
            }
            gridColumn[24].DataPropertyName = "OurReference";
            gridColumn[24].Name = "OurReference";
            gridColumn[24].MaxInputLength = 100;

            // Columns are added in array order, so index 0 (CustomerID) is first and index 24
            // (OurReference) is last, even though both hidden columns take no visible space.
            this.dataGridViewCustomer.Columns.AddRange(gridColumn);

            // Restoring widths has to wait until after AddRange, because the columns it applies to
            // exist only from this point.
            LoadCustomerListColumnWidths();

            System.Data.SqlClient.SqlConnection tempSqlConnection = new System.Data.SqlClient.SqlConnection();
            // The connection comes from databaseConnection2 and is closed in the finally block
            // whether the query succeeds or throws.
            tempSqlConnection = ConnectToDatabase(this.databaseConnection2);

            try {
                System.Data.SqlClient.SqlCommand tempSqlCommand = new System.Data.SqlClient.SqlCommand();
                tempSqlCommand.Connection = tempSqlConnection;
                tempSqlCommand.CommandType = System.Data.CommandType.Text;

                string tempSql = "";

                // DISTINCT collapses rows that are identical in every selected field, such as
                // repeats produced by the joins in sqlFromWhere. The field names here must match
                // the names read from the data reader in the loop below.
                tempSql = "SELECT DISTINCT " + strSqlRowMaxCustomer +
                        " Company.Name AS 'CompanyName',Customer.CustomerID,Customer.ColorCodeID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.DateModified," +
                        "Customer.Address1,Customer.Address2,Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.Fax,Customer.Web,Customer.Email,Customer.Campaign,Customer.Other," +
                        "Customer.BillName,Customer.BillAddress1,Customer.BillAddress2,Customer.BillZipCode,Customer.BillCity,Customer.BillCountry,Customer.YourReference,Customer.OurReference" +
                        sqlFromWhere;
                // string.Format replaces any {0} in the text with the form's Name. Any literal
                // brace inside sqlFromWhere must therefore be doubled, or Format throws
                // FormatException before the query runs.
                tempSqlCommand.CommandText = string.Format(tempSql, this.Name);
                tempSqlConnection.Open();

                // The reader moves forward through the result set one record at a time; each Read
                // call below moves to the next record.
                System.Data.SqlClient.SqlDataReader tempSqlDataReader = tempSqlCommand.ExecuteReader();
                // Rows.Add places each new row after the previously loaded ones, so the nth record
                // lands at index n-1. For example, the third record is written through rowIndex 2
                // and the counter then becomes 3.
                int rowIndex = 0;
                if (tempSqlDataReader.HasRows) {
                    while (tempSqlDataReader.Read()) {
                        this.dataGridViewCustomer.Rows.Add(new DataGridViewRow());
                        DataGridViewRow row = this.dataGridViewCustomer.Rows[rowIndex];
                        // A database NULL arrives as DBNull, whose ToString gives an empty string,
                        // so a NULL field shows as an empty cell rather than failing.
                        row.Cells["CompanyName"].Value = tempSqlDataReader["CompanyName"].ToString();
                        row.Cells["Name"].Value = tempSqlDataReader["Name"].ToString();
                        row.Cells["CustomerID"].Value = tempSqlDataReader["CustomerID"].ToString();
                        row.Cells["ColorCodeID"].Value = tempSqlDataReader["ColorCodeID"].ToString();
                        row.Cells["CustomerNumber"].Value = tempSqlDataReader["CustomerNumber"].ToString();
                        row.Cells["OrganisationNumber"].Value = tempSqlDataReader["OrganisationNumber"].ToString();
                        row.Cells["Address1"].Value = tempSqlDataReader["Address1"].ToString();
                        row.Cells["Address2"].Value = tempSqlDataReader["Address2"].ToString();
                        row.Cells["ZipCode"].Value = tempSqlDataReader["ZipCode"].ToString();
                        row.Cells["City"].Value = tempSqlDataReader["City"].ToString();
                        row.Cells["Country"].Value = tempSqlDataReader["Country"].ToString();
                        row.Cells["Phone"].Value = tempSqlDataReader["Phone"].ToString();
                        row.Cells["Fax"].Value = tempSqlDataReader["Fax"].ToString();
                        row.Cells["Web"].Value = tempSqlDataReader["Web"].ToString();
                        row.Cells["Email"].Value = tempSqlDataReader["Email"].ToString();
                        row.Cells["Campaign"].Value = tempSqlDataReader["Campaign"].ToString();
                        row.Cells["Other"].Value = tempSqlDataReader["Other"].ToString();
                        row.Cells["BillName"].Value = tempSqlDataReader["BillName"].ToString();
                        row.Cells["BillAddress1"].Value = tempSqlDataReader["BillAddress1"].ToString();
                        row.Cells["BillAddress2"].Value = tempSqlDataReader["BillAddress2"].ToString();
                        row.Cells["BillZipCode"].Value = tempSqlDataReader["BillZipCode"].ToString();
                        row.Cells["BillCity"].Value = tempSqlDataReader["BillCity"].ToString();
                        row.Cells["BillCountry"].Value = tempSqlDataReader["BillCountry"].ToString();
                        row.Cells["YourReference"].Value = tempSqlDataReader["YourReference"].ToString();
                        row.Cells["OurReference"].Value = tempSqlDataReader["OurReference"].ToString();
                        rowIndex++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlErr) {
                // Only SQL errors are caught. After reporting, the method returns early, so rows
                // already added stay in the grid uncoloured and the colouring loop is skipped; the
                // finally block still closes the connection.
                SqlExceptionError(sqlErr);
                return;
            }
            finally {
                tempSqlConnection.Close();
            }

            // Colouring runs only after every row is loaded, and only when the query completed
            // without an SqlException.
            foreach (DataGridViewRow row in this.dataGridViewCustomer.Rows) {
                SetColorOfRow(row);
            }
        }
        /// <summary>
        /// Fires when the user leaves a cell and autosaves it. It acts only when the cell is in an
        /// editable column, both the old and the typed values are non-null, and their text differs.
        /// Key columns must pass the blank and duplicate checks first. Setting e.Cancel keeps the
        /// user in the cell and skips the save, and CellValidated then does not fire for that
        /// attempt.
        /// </summary>
        private void dataGridViewCustomer_CellValidating(Object sender, DataGridViewCellValidatingEventArgs e) {
            // Currently this routine auto saves each change.

            if ((e != null)) {
                // The handler works from CurrentCell, the cell being left, and not from
                // e.ColumnIndex; edits to read-only columns are ignored entirely.
                if ((this.dataGridViewCustomer.CurrentCell.Value != null) && (e.FormattedValue != null) && !(this.dataGridViewCustomer.Columns[this.dataGridViewCustomer.CurrentCell.ColumnIndex].ReadOnly == true)) {
                    string messageText;
                    // This column Name is later put straight into the UPDATE text, so every
                    // editable grid column's Name must equal a column of the Customer table.
                    string columnName = this.dataGridViewCustomer.Columns[this.dataGridViewCustomer.CurrentCell.ColumnIndex].Name.ToString();

                    // If data has been changed...
                    if (this.dataGridViewCustomer.CurrentCell.Value.ToString() != e.FormattedValue.ToString()) {
                        if ((columnName == "Name") || (columnName == "OrganisationNumber" || (columnName == "CustomerNumber"))) {
                            // If the user changes a "name" field and leaves it blank it is not okay.
                            if (e.FormattedValue.ToString().Trim() == "") {
                                if (selectedLanguage == "en") {
                                    messageText = "The text field can not be empty.";
                                }
                                else if (selectedLanguage == "no") {
                                    messageText = "Tekstfeltet kan ikke være tomt.";
                                }
                                else if (selectedLanguage == "de") {
                                    messageText = "Tekstfeltet kan ikke være tomt.";
                                }
                                else if (selectedLanguage == "fi") {
                                    messageText = "Tekstikenttä ei voi olla tyhjä.";
                                }
                                else {
                                    messageText = "Textfältet kan inte vara tomt.";
                                }
                                // The dialog title comes from GetMessageTitle, which is given the
                                // message text itself.
                                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                // Cancelling keeps the focus in the cell and prevents the save
                                // below, which runs only while e.Cancel is still false.
                                e.Cancel = true;
                            }
                            else {
                                // If the name is changed and that name is found in another customer then there is a duplicate 
                                // that is not okay since there could not be any other choose who that customer is to select.
                                if (columnName == "Name") {
                                    // Judging by the three calls, the first three arguments are
                                    // customer number, name and organisation number, and only the
                                    // field being edited is filled in. The row's own CustomerID is
                                    // always passed as the fourth argument, and a true result
                                    // cancels the edit.
                                    if (CheckIfCustomerExists("", e.FormattedValue.ToString(), "", this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString()) == true) {
                                        e.Cancel = true; // This stops the change to the cell value to save to the grid.
                                    }
                                }
                                // OrganisationNumber is a key, but is not guaranteed to be there.
                                else if (columnName == "OrganisationNumber") {
                                    string temp = "";
                                    // Here only the third argument carries the typed value; the
                                    // other two are blank.
                                    if (CheckIfCustomerExists(temp, temp, e.FormattedValue.ToString(), this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString()) == true) {
                                        e.Cancel = true; // This stops the change to the cell value to save to the grid.
                                    }
                                }
                                // CustomerNumber is a key, but is not guaranteed to be there.
                                else if (columnName == "CustomerNumber") {
                                    string temp = "";
                                    // Here only the first argument carries the typed value; the
                                    // other two are blank.
                                    if (CheckIfCustomerExists(e.FormattedValue.ToString(), temp, temp, this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString()) == true) {
                                        e.Cancel = true; // This stops the change to the cell value to save to the grid.
                                    }
                                }

                                // Set after every non-blank edit of the three key columns; edits
                                // to any other column never touch this flag.
                                customerCoreDataChanged = true;
                            }
                        }

                        // The save covers every editable column, not only the key columns, as long
                        // as no check above cancelled the edit.
                        if (e.Cancel == false) {
                            // Save the new value.
                            System.Data.SqlClient.SqlConnection tempSqlConnection = new System.Data.SqlClient.SqlConnection();
                            tempSqlConnection = ConnectToDatabase(this.databaseConnection2);

                            DateTime historyDateTime;
                            string historyIdColumnName;
                            // One timestamp is taken and reused for the history header, the typed
                            // history value and the UPDATE's DateModified, so all records of this
                            // edit carry the same time.
                            DateTime dateModified = DateTime.Now;

                            historyDateTime = dateModified;
                            // The history header is added for currentCustomer, and the string it
                            // returns is passed to the typed history call chosen below.
                            historyIdColumnName = HistoryAdd(dateModified, "Customer", this.currentCustomer);

                            UInt16 i = default(UInt16);
                            // Linear search for the edited column in customerTableColumn; when no
                            // entry matches, i ends equal to Length and no typed history value is
                            // written.
                            for (i = 0; i < this.customerTableColumn.Length; i++) {
                                if (this.customerTableColumn[i].Name == columnName) {
                                    break;
                                }
                            }

                            if (i < this.customerTableColumn.Length) {
                                Form1.ColumnType arrColType = this.customerTableColumn[i].Type;
                                // Which history call is used depends on the column type stored in
                                // customerTableColumn, not on the grid column, because every grid
                                // column here is a text box.
                                if (arrColType == ColumnType.TextBox) {
                                    HistoryAddNvarchar(historyIdColumnName, dateModified, "Customer", this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString(), columnName, e.FormattedValue.ToString());
                                }
                                else if (arrColType == ColumnType.DateTime) {
                                    // A blank or unparseable date is recorded in history as
                                    // 1900-01-01 00:00:00; a conversion failure is swallowed and
                                    // leaves that default in place.
                                    DateTime sqlDateTime = new DateTime(1900, 1, 1, 0, 0, 0);
                                    if (e.FormattedValue.ToString().Trim() != "") {
                                        try {
                                            // Convert.ToDateTime uses the current culture, so a
                                            // value like 03/04/2020 is read according to the
                                            // user's regional settings.
                                            sqlDateTime = System.Convert.ToDateTime(e.FormattedValue);
                                        }
                                        catch (Exception) {

                                        }
                                    }

                                    HistoryAddDate(historyIdColumnName, historyDateTime, "Customer", this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString(), columnName, sqlDateTime);
                                }
                                else if (arrColType == ColumnType.CheckBox) {
                                    try {
                                        // If the formatted value cannot be converted to a boolean,
                                        // the exception is swallowed and no boolean history record
                                        // is written for this edit.
                                        HistoryAddBoolean(historyIdColumnName, dateModified, "Customer", this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString(), columnName, System.Convert.ToBoolean(e.FormattedValue));
                                    }
                                    catch (Exception) {
                                    }
                                }
                            }

                            // Save the latest change.
                            try {
                                System.Data.SqlClient.SqlCommand tempSqlCommand = new System.Data.SqlClient.SqlCommand();
                                tempSqlCommand.Connection = tempSqlConnection;
                                tempSqlCommand.CommandType = System.Data.CommandType.Text;

                                string tempSql = "";

                                // Only the column name is put into the SQL text; the value, time,
                                // user and CustomerID go in as parameters. The value is always
                                // sent as text, whatever the column type in the database.
                                tempSql = "UPDATE Customer SET " + columnName + " = @Value, DateModified = @DateModified,  UserModified = @UserModified WHERE CustomerID = @CustomerID";
                                tempSqlCommand.CommandText = string.Format(tempSql, this.Name);
                                tempSqlCommand.Parameters.AddWithValue("@Value", e.FormattedValue.ToString());
                                tempSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                                tempSqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                                // CustomerID is read from the edited row, not from
                                // currentCustomer, so the UPDATE hits the row being edited even
                                // when it is not the current customer.
                                tempSqlCommand.Parameters.AddWithValue("@CustomerID", this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString());
                                // The connection is opened only here, after all history calls
                                // above have run.
                                tempSqlConnection.Open();
                                int rowsEffected = tempSqlCommand.ExecuteNonQuery();
                            }
                            catch (System.Data.SqlClient.SqlException ex) {
                                // On an SQL error the method returns without refreshing the list
                                // or panel, running the history query or logging. The grid still
                                // accepts the new value, because e.Cancel stays false.
                                SqlExceptionError(ex);
                                return;
                            }
                            finally {
                                tempSqlConnection.Close();
                            }

                            // The customer list is refreshed using the CustomerNumber cell of the
                            // edited row.
                            CustomerListUpdateCurrentList(
                                this.dataGridViewCustomer.CurrentRow.Cells["CustomerNumber"].Value.ToString(),
                                this.listViewCustomerList);

                            // The top panel is refreshed only when the edited row belongs to the
                            // customer currently selected in currentCustomer.
                            if (this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString() == this.currentCustomer) {
                                // Update the top panel.
                                UpdateCurrentCustomer();
                            }

                            // The history query runs only after a successful UPDATE; the early
                            // return on an SQL error skips it.
                            if (strHistorySqlQuery != "") {
                                HistoryInsertSqlQuery();
                            }

                            // Each saved edit adds one Update log entry for the Customer table,
                            // keyed by the edited row's CustomerID.
                            InsertLogEntry(Form1.SqlTransactionType.Update, "Customer", this.dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs after a cell passes validation and recolours the row so its look reflects the saved
        /// value; leaving a read-only cell does not recolour the row.
        /// </summary>
        private void dataGridViewCustomer_CellValidated(Object sender, DataGridViewCellEventArgs e) {
            if (!(this.dataGridViewCustomer.Columns[this.dataGridViewCustomer.CurrentCell.ColumnIndex].ReadOnly == true)) {
                SetColorOfRow(this.dataGridViewCustomer.CurrentRow);
            }
        }
        private void dataGridViewCustomer_CellClick(Object sender, DataGridViewCellEventArgs e) {
        }
        private void dataGridViewCustomer_CellLeave(Object sender, DataGridViewCellEventArgs e) {
        }
		#endregion
	}
} // EOF
