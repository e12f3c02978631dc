/*
 * Manages the customer tab of the main form. It checks for duplicate active customers, loads a
 * chosen customer into the edit controls, and enables saving once a loaded customer is edited.
 * Loading starts in the Select button or the list double-click, goes through SelectCustomer or
 * SelectCustomerFromGridView, and ends in LoadSelectedCustomer. That method appends a WHERE
 * fragment to one joined query, fills every field, then looks up fee numbers, groups, references,
 * notes, tickets and the visible side tab. The form fields currentCustomer, boolChangeText and
 * selectedLanguage carry state between these methods. Each query opens a connection from
 * ConnectToDatabase and closes it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.DirectoryServices;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using BarcodeLib;
namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns true when at least one active Customer row matches any filled-in value: number,
        /// organisation number or name. A row whose CustomerID equals exceptionID is left out. It
        /// shows one message box for each matching row. With all three values empty it shows a
        /// message and returns false. All three strings must be non-null, because Trim is called on
        /// them before any check.
        /// </summary>
        private bool CheckIfCustomerExists(string customerNumber, string customerName, string customerOrgNr, string exceptionID)
        {
            customerNumber = customerNumber.Trim();
            customerName = customerName.Trim();
            customerOrgNr = customerOrgNr.Trim();
            // create sql code
            string sqlString = "";
            // Only the filled fields join the OR chain. For example, number "1001", an empty
            // organisation number and name "Acme" give " CustomerNumber = @CustomerNumber OR Name
            // = @Name". All four parameters are still added below, but only the ones named in the
            // clause are used by the query.
            if (!string.IsNullOrEmpty(customerNumber))
                sqlString = " CustomerNumber = @CustomerNumber";
            if (!string.IsNullOrEmpty(customerOrgNr))
            {
                if (string.IsNullOrEmpty(sqlString))
                    sqlString = " OrganisationNumber = @OrganisationNumber";
                else
                    sqlString = sqlString + " OR OrganisationNumber = @OrganisationNumber";
            }
            if (!string.IsNullOrEmpty(customerName))
            {
                if (string.IsNullOrEmpty(sqlString))
                    sqlString = " Name = @Name";
                else
                    sqlString = sqlString + " OR Name = @Name";
            }

            // With nothing to search on, no query is run. The false result means "no duplicate
            // found", not "checked and clean".
            if (string.IsNullOrEmpty(sqlString))
            {
                string messageService9;
                if (selectedLanguage == "en")
                {
                    messageService9 = "All fields are empty.";
                }
                else if (selectedLanguage == "no")
                {
                    messageService9 = "Alle felt er tomme.";
                }
                else if (selectedLanguage == "de")
                {
                    messageService9 = "Alle felter er tomme.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageService9 = "Kaikki kentät ovat tyhjiä.";
                }
                else
                {
                    messageService9 = "Alla fälten är tomma.";
                }
                MessageBox.Show(messageService9, GetMessageTitle(messageService9), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // The parentheses keep the OR chain together, so the appended exclusion and Active
            // test apply to every alternative. Without them, "A OR B AND CustomerID != x" would
            // apply the exclusion only to B, because AND binds tighter than OR.
            sqlString = " ( " + sqlString + " ) ";
            // An empty exceptionID adds no exclusion. Any other value, including null, adds the
            // clause. A null is then bound as an empty string through the ?? below.
            if (exceptionID != "")
                sqlString = sqlString + " AND CustomerID != @ExceptionID";
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            bool existsBool = false;
            try
            {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                databaseCommand.Parameters.AddWithValue("@CustomerNumber", customerNumber);
                databaseCommand.Parameters.AddWithValue("@OrganisationNumber", customerOrgNr);
                databaseCommand.Parameters.AddWithValue("@Name", customerName);
                databaseCommand.Parameters.AddWithValue("@ExceptionID", exceptionID ?? "");
                string sql = "";
                sql = "SELECT CustomerID,CustomerNumber,OrganisationNumber,Name FROM Customer WHERE " + sqlString + " AND Active = 'True'";
                databaseConnection.Open();
                // The SQL text has no {0} placeholder, so String.Format returns it unchanged. The
                // values travel only through the parameters added above.
                databaseCommand.CommandText = String.Format(sql, Name);
                SqlDataReader myReader = databaseCommand.ExecuteReader();
                // Every returned row is reported on its own, so three matching customers produce
                // three message boxes in a row.
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // valueChanged ends as the label of the last field that matches, checked
                        // in the order number, organisation number, name. If a row matches on both
                        // number and name, the name label wins. The comparison ignores case and
                        // trims the stored value. The input was already trimmed at the top.
                        string value1 = "";
                        string valueChanged = value1;
                        if (customerNumber != value1)
                        {
                            if (myReader["CustomerNumber"].ToString().ToLower().Trim() == customerNumber.ToLower())
                                valueChanged = strStandard_CustomerNumber;
                        }
                        if (customerOrgNr != "")
                            if (myReader["OrganisationNumber"].ToString().ToLower().Trim() == customerOrgNr.ToLower())
                                valueChanged = strStandard_OrgNr;
                        if (customerName != "")
                            if (myReader["Name"].ToString().ToLower().Trim() == customerName.ToLower())
                                valueChanged = strStandard_CustomerName;
                        // Any returned row counts as a duplicate, even when the C# comparison
                        // above found no equal field and valueChanged stayed empty.
                        existsBool = true;
                        // A field label is named when one compared equal. Otherwise the generic
                        // "same value" text is used in the selected language.
                        if (!string.IsNullOrEmpty(valueChanged))
                        {
                            string messageService2 = "";
                            if (selectedLanguage == "en")
                            {
                                messageService2 = "A customer with the same " + valueChanged + " already exist.\r\n\r\nNamn: " + myReader["Name"].ToString() + "\r\nKundnummer: " + myReader["CustomerNumber"].ToString();
                            }
                            else if (selectedLanguage == "no")
                            {
                                messageService2 = "En kunde med samme " + valueChanged + " eksisterer allerede.\r\n\r\nNavn: " + myReader["Name"].ToString() + "\r\nKundenummer: " + myReader["CustomerNumber"].ToString();
                            }
                            else if (selectedLanguage == "de")
                            {
                                messageService2 = "En kunde med samme " + valueChanged + " eksisterer allerede.\r\n\r\nNavn: " + myReader["Name"].ToString() + "\r\nKundenummer: " + myReader["CustomerNumber"].ToString();
                            }
                            else if (selectedLanguage == "fi")
                            {
                                messageService2 = "Asiakkaalla jolla on sama " + valueChanged + " on jo olemassa.\r\n\r\nNimi: " + myReader["Name"].ToString() + "\r\nAsiakasnumero: " + myReader["CustomerNumber"].ToString();
                            }
                            else
                            {
                                messageService2 = "En kund med samma " + valueChanged + " finns redan.\r\n\r\nNamn: " + myReader["Name"].ToString() + "\r\nKundnummer: " + myReader["CustomerNumber"].ToString();
                            }

                            MessageBox.Show(messageService2, GetMessageTitle(messageService2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            string messageService2 = "";
                            if (selectedLanguage == "en")
                            {
                                messageService2 = "A customer with the same value already exist.\r\n\r\nNamn: " + myReader["Name"].ToString() + "\r\nKundnummer: " + myReader["CustomerNumber"].ToString();
                            }
                            else if (selectedLanguage == "no")
                            {
                                messageService2 = "En kunde med samme verdi eksisterer allerede.\r\n\r\nNavn: " + myReader["Name"].ToString() + "\r\nKundenummer: " + myReader["CustomerNumber"].ToString();
                            }
                            else if (selectedLanguage == "de")
                            {
                                messageService2 = "En kunde med samme værdi eksisterer allerede.\r\n\r\nNavn: " + myReader["Name"].ToString() + "\r\nKundenummer: " + myReader["CustomerNumber"].ToString();
                            }
                            else if (selectedLanguage == "fi")
                            {
                                messageService2 = "Asiakas jolla on sama arvo on jo olemassa.\r\n\r\nNimi: " + myReader["Name"].ToString() + "\r\nAsiakasnumero: " + myReader["CustomerNumber"].ToString();
                            }
                            else
                            {
                                messageService2 = "En kund med samma värde finns redan.\r\n\r\nNamn: " + myReader["Name"].ToString() + "\r\nKundnummer: " + myReader["CustomerNumber"].ToString();
                            }

                            MessageBox.Show(messageService2, GetMessageTitle(messageService2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (SqlException sqlExc)
            {
                // The error is reported and the result so far is returned. That is false if the
                // failure came before any row was read. The finally block still closes the
                // connection.
                SqlExceptionError(sqlExc);
                return existsBool;
            }
            finally
            {
                databaseConnection.Close();
            }
            return existsBool;
        }

        /// <summary>
        /// Save Changes is enabled only while a customer is loaded (currentCustomer non-empty).
        /// Edits on an empty form leave the button as it is.
        /// </summary>
        private void CustomerTextBoxChanged()
        {
            if (!string.IsNullOrEmpty(currentCustomer))
                buttonCustomerSaveChanges.Enabled = true;
        }

        /// <summary>
        /// Each customer text box handler validates its own box first, then flags the change. The
        /// handlers below follow the same two-step pattern for their boxes. They also fire when
        /// LoadSelectedCustomer fills the boxes.
        /// </summary>
        private void textBoxCustomerAddress1_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerAddress1);
            CustomerTextBoxChanged();
        }
        private void textBoxCustomerAddress2_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerAddress2);
            CustomerTextBoxChanged();
        }
        private void textBoxCustomerZipCode_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerZipCode);
            CustomerTextBoxChanged();
        }
        private void textBoxCustomerPhone_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerPhone);
            CustomerTextBoxChanged();
        }
        private void textBoxCustomerFax_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerFax);
            CustomerTextBoxChanged();
        }
        private void textBoxCustomerWeb_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerWeb);
            CustomerTextBoxChanged();
        }
        private void textBoxCustomerEmail_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerEmail);
            CustomerTextBoxChanged();
        }
        private void textBoxCustomerOther_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerOther);
            CustomerTextBoxChanged();
        }

        /// <summary>
        /// Empties both the simple list and the advanced grid. The customer already loaded in the
        /// edit controls is not touched.
        /// </summary>
        private void buttonCustomerListClear_Click(object sender, EventArgs e)
        {
            listViewCustomerList.Items.Clear();
            dataGridViewCustomer.Rows.Clear();
        }

        /// <summary>
        /// Uses the first selected item. With no items or no selection, nothing is loaded.
        /// Sub-items 0, 1 and 2 are taken as the active customer's number, organisation number and name. Single
        /// quotes are doubled so they stay inside the SQL literals.
        /// </summary>
        private void SelectCustomer(ListView listView)
        {
            bool foundBool = false;
            int index = 0;
            // The loop stops at the first selected item. foundBool tells a hit apart from the loop
            // running past the last index, where index would be out of range.
            if (0 < listView.Items.Count)
            {
                do
                {
                    if (listView.Items[index].Selected == true)
                    {
                        foundBool = true;
                        break;
                    }
                    index++;
                }
                while (index < listView.Items.Count);
                
                // All three sub-items plus Active must match. LoadSelectedCustomer reads only the
                // first returned row, so if several customers share the same number, organisation
                // number and name, one of them is loaded. No ORDER BY fixes which one.
                if (foundBool)
                    LoadSelectedCustomer("Customer.CustomerNumber = '" +  listView.Items[index].SubItems[0].Text.Replace("'", "''") + "'" + "AND Customer.OrganisationNumber = '" + listView.Items[index].SubItems[1].Text.Replace("'", "''") + "'" + "AND Customer.Name = '" + listView.Items[index].SubItems[2].Text.Replace("'", "''") + "' AND Customer.Active = 'True'");
            }
        }

        /// <summary>
        /// Both a current row and at least one grid row are needed. The grid must have a column
        /// named CustomerID. Unlike SelectCustomer, no Active condition is added here.
        /// </summary>
        private void SelectCustomerFromGridView()
        {
            if (dataGridViewCustomer.CurrentRow != null && dataGridViewCustomer.Rows.Count > 0)
                LoadSelectedCustomer(" Customer.CustomerID = '" + dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString().Replace("'", "''") + "'");

        }

        /// <summary>
        /// sqlString is a raw WHERE fragment, joined with AND after the join conditions. When
        /// includeInactivated is false, inactivated customers are excluded. Without customer read
        /// access the method does nothing and shows no message. Fields are filled first, then each
        /// checked fee's template number is looked up, then the dependent lists and buttons are
        /// refreshed.
        /// </summary>
        private void LoadSelectedCustomer(string sqlString, bool includeInactivated)
        {
            bool messageActiveBool = true;
            if (loggedInUser.CustomerRead != UserAccess.None)
            {
                ProcessStart();
                SqlConnection databaseConnection = new SqlConnection();
                SqlDataReader myReader;
                databaseConnection = ConnectToDatabase(databaseConnection2);
                // Stays false while the form is being filled and is set back to true only after
                // every field is loaded, or when no customer is found. Code that reads it can
                // therefore tell a programmatic fill from a user edit.
                boolChangeText = false;
                string feeNumber9 = "";
                string feeNumber7 = "";
                string feeNumber5 = "";
                string sqlStringInactive = "";
                // With includeInactivated true, no inactivation filter is added, so inactivated
                // customers load as well.
                if (!includeInactivated)
                    sqlStringInactive = " AND Customer.Inactivated = 'False' ";
                try
                {
                    SqlCommand databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;
                    string sql = "";
                    // The comma join with equality tests works as an inner join. A customer whose
                    // TermID or TermDeliveryID has no matching Term or TermDelivery row is not
                    // returned, and goes to the "Could not find" branch.
                    sql = "SELECT Customer.CustomerID,Customer.CompanyID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.Address1,Customer.Address2,Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.Fax,Customer.Web,Customer.Email,Customer.NoVat,Customer.Price,Customer.Interest,Customer.Campaign,Customer.Other,Customer.BillSameAddress,Customer.BillName,Customer.BillAddress1,Customer.BillAddress2,Customer.BillZipCode,Customer.BillCity,Customer.BillCountry,Customer.YourReference,Customer.OurReference,Customer.BillScheme,Customer.BillIntervall,Customer.BillDate,Customer.Fee,Customer.FeeID,Customer.BillFee,Customer.BillFeeID,Customer.LateFee,Customer.LateFeeID,Customer.Ignore,Customer.IgnoreBillRemind,Customer.IgnorePrint,Customer.IgnorePrintFile,Customer.Inactivated,Customer.ColorCodeID,Customer.ListFinalised,Customer.ListReturn,Customer.ListPriority,Customer.ListIgnore,Customer.ListDateTimeFrom,Customer.ListDateTimeTo,Customer.ListTimeFrom,Customer.ListTimeTo,Customer.ListNote,Customer.AssignedOurReferenceID,Customer.DateTimeOurReferenceID,Term.Text AS TermText,TermDelivery.Text AS TermDeliveryText FROM Customer, Term, TermDelivery WHERE  Customer.TermID = Term.TermID AND Customer.TermDeliveryID = TermDelivery.TermDeliveryID AND " + sqlString + sqlStringInactive;
                    databaseCommand.CommandText = sql;
                    databaseConnection.Open();
                    myReader = databaseCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        // Only the first row is used, even when the fragment matches several
                        // customers.
                        myReader.Read();
                        // currentCustomer is set before the boxes are filled. Every TextChanged
                        // handler fired by the fill therefore re-enables Save Changes, until the
                        // buttons are reset after all lookups.
                        currentCustomer = myReader["CustomerID"].ToString();
                        //company - its important to check on old Databases that might have null values
                        try
                        {
                            // If GetCompanyName throws, the company box keeps its previous text
                            // and loading goes on.
                            comboBoxCustomerCompany.Text = GetCompanyName(myReader["CompanyID"].ToString());
                        }
                        catch (Exception)
                        {
                            //ignore, but need to have commpanyID to stop errors later
                        }
                        comboBoxCustomerNumber.Text = OnlyKeepNumbersInString(myReader["CustomerNumber"].ToString());
                        comboBoxCustomerOrganisationNumber.Text = myReader["OrganisationNumber"].ToString();
                        comboBoxCustomerName.Text = myReader["Name"].ToString();
                        textBoxCustomerAddress1.Text = myReader["Address1"].ToString();
                        textBoxCustomerAddress2.Text = myReader["Address2"].ToString();
                        textBoxCustomerZipCode.Text = myReader["ZipCode"].ToString();
                        comboBoxCustomerCity.Text = myReader["City"].ToString();
                        comboBoxCustomerCountry.Text = myReader["Country"].ToString();
                        textBoxCustomerPhone.Text = myReader["Phone"].ToString();
                        textBoxCustomerFax.Text = myReader["Fax"].ToString();
                        textBoxCustomerWeb.Text = myReader["Web"].ToString();
                        textBoxCustomerEmail.Text = myReader["Email"].ToString();
                        comboBoxCustomerTerms.Text = myReader["TermText"].ToString();
                        comboBoxCustomerDeliveryTerms.Text = myReader["TermDeliveryText"].ToString();
                        // Each flag column must hold "True" or "False". A database NULL becomes an
                        // empty string, which Convert.ToBoolean rejects with a FormatException.
                        // The SqlException handler does not catch it.
                        checkBoxCustomerNoVat.Checked = Convert.ToBoolean(myReader["NoVat"].ToString());
                        // Price is used as an index into priceGroup. A stored 2 shows
                        // priceGroup[2].Name. The value must be a valid Int16 and a valid index.
                        int priceInteger = Convert.ToInt16(myReader["Price"].ToString());
                        comboBoxCustomerPrice.Text = priceGroup[priceInteger].Name;
                        comboBoxCustomerInterest.Text = ConvertToPrice("#INTEREST", myReader["Interest"].ToString(), false, false);
                        comboBoxCustomerCampaign.Text = myReader["Campaign"].ToString();
                        textBoxCustomerOther.Text = myReader["Other"].ToString();
                        checkBoxCustomerBillSameAddress.Checked = Convert.ToBoolean(myReader["BillSameAddress"].ToString());
                        textBoxCustomerBillName.Text = myReader["BillName"].ToString();
                        textBoxCustomerBillAddress1.Text = myReader["BillAddress1"].ToString();
                        textBoxCustomerBillAddress2.Text = myReader["BillAddress2"].ToString();
                        textBoxCustomerBillZipCode.Text = myReader["BillZipCode"].ToString();
                        comboBoxCustomerBillCity.Text = myReader["BillCity"].ToString();
                        comboBoxCustomerBillCountry.Text = myReader["BillCountry"].ToString();
                        comboBoxCustomerYourReference.Text = myReader["YourReference"].ToString();
                        comboBoxCustomerOurReference.Text = myReader["OurReference"].ToString();
                        checkBoxCustomerBillScheme.Checked = Convert.ToBoolean(myReader["BillScheme"].ToString());
                        comboBoxCustomerBillIntervall.Text = myReader["BillIntervall"].ToString();
                        // BillDate must parse as a date, and the picker takes it as read.
                        DateTime day = Convert.ToDateTime(myReader["BillDate"].ToString());
                        dateTimePickerCustomerBillDate.Value = day;
                        checkBoxCustomerFee.Checked = Convert.ToBoolean(myReader["Fee"].ToString());
                        feeNumber9 = myReader["FeeID"].ToString();
                        checkBoxCustomerBillFee.Checked = Convert.ToBoolean(myReader["BillFee"].ToString());
                        feeNumber7 = myReader["BillFeeID"].ToString();
                        checkBoxCustomerLateFee.Checked = Convert.ToBoolean(myReader["LateFee"].ToString());
                        feeNumber5 = myReader["LateFeeID"].ToString();
                        checkBoxCustomerIgnore.Checked = Convert.ToBoolean(myReader["Ignore"].ToString());
                        checkBoxBillRemindIgnore.Checked = Convert.ToBoolean(myReader["IgnoreBillRemind"].ToString());
                        checkBoxPrintIgnore.Checked = Convert.ToBoolean(myReader["IgnorePrint"].ToString());
                        checkBoxPrintFileIgnore.Checked = Convert.ToBoolean(myReader["IgnorePrintFile"].ToString());
                        checkBoxCustomerInactive.Checked = Convert.ToBoolean(myReader["Inactivated"].ToString());
                        DateTime dateFrom = Convert.ToDateTime(myReader["ListDateTimeFrom"].ToString());
                        DateTime dateTo = Convert.ToDateTime(myReader["ListDateTimeTo"].ToString());
                        DateTime timeFrom = Convert.ToDateTime(myReader["ListTimeFrom"].ToString());
                        DateTime timeTo = Convert.ToDateTime(myReader["ListTimeTo"].ToString());
                        // The To-date picker's minimum is lowered to 1899-01-01 before any value
                        // is assigned. A DateTimePicker rejects a Value below its MinDate with an
                        // ArgumentOutOfRangeException.
                        DateTime inputDate = new DateTime(1899, 1, 1, 0, 0, 0);
                        dateTimePickerCustomerDateTo.MinDate = inputDate;
                        DateTime nullDate9 = new DateTime(2100, 1, 1, 0, 0, 0);
                        // A ListDateTimeTo of exactly 2100-01-01 00:00 counts as "no end". The
                        // checkbox is cleared and both pickers default to today, with the time
                        // picker at 16:00.
                        if (dateTo == nullDate9)
                        {
                            checkBoxCustomerDateTimeTo.Checked = false;
                            dateTimePickerCustomerDateTo.Value = DateTime.Now;
                            dateTimePickerCustomerDateTimeTo.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 16, 0, 0);
                        }
                        else
                        {
                            checkBoxCustomerDateTimeTo.Checked = true;
                            dateTimePickerCustomerDateTo.Value = dateTo;
                            dateTimePickerCustomerDateTimeTo.Value = dateTo;
                        }
                        DateTime nullDate8 = new DateTime(1900, 1, 1, 0, 0, 0);
                        // A ListDateTimeFrom of exactly 1900-01-01 00:00 counts as "no start". The
                        // checkbox is cleared and the pickers default to today, with the time
                        // picker at 08:00.
                        if (dateFrom == nullDate8)
                        {
                            checkBoxCustomerDateTimeFrom.Checked = false;
                            dateTimePickerCustomerDateFrom.Value = DateTime.Now;
                            dateTimePickerCustomerDateTimeFrom.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                        }
                        else
                        {
                            checkBoxCustomerDateTimeFrom.Checked = true;
                            dateTimePickerCustomerDateFrom.Value = dateFrom;
                            dateTimePickerCustomerDateTimeFrom.Value = dateFrom;
                        }
                        DateTime nullDate7 = new DateTime(1900, 1, 1, 0, 0, 0);
                        // For the time-only fields, only the clock part is kept and moved onto
                        // today's date. A stored 1900-01-01 09:30:00 shows today at 09:30:00. A
                        // stored midnight on 1900-01-01 equals the marker and reads as unset.
                        if (timeFrom == nullDate7)
                        {
                            checkBoxCustomerTimeFrom.Checked = false;
                            dateTimePickerCustomerTimeFrom.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                        }
                        else
                        {
                            checkBoxCustomerTimeFrom.Checked = true;
                            dateTimePickerCustomerTimeFrom.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, timeFrom.Hour, timeFrom.Minute, timeFrom.Second);
                        }
                        DateTime nullDate5 = new DateTime(1900, 1, 1, 0, 0, 0);
                        // Same rule as the From time, with 16:00 as the default when unset.
                        if (timeTo == nullDate5)
                        {
                            checkBoxCustomerTimeTo.Checked = false;
                            dateTimePickerCustomerTimeTo.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 16, 0, 0);
                        }
                        else
                        {
                            checkBoxCustomerTimeTo.Checked = true;
                            dateTimePickerCustomerTimeTo.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, timeTo.Hour, timeTo.Minute, timeTo.Second);
                        }
                        checkBoxCustomerListFinalised.Checked = Convert.ToBoolean(myReader["ListFinalised"].ToString());
                        checkBoxCustomerListReturn.Checked = Convert.ToBoolean(myReader["ListReturn"].ToString());
                        checkBoxCustomerListPriority.Checked = Convert.ToBoolean(myReader["ListPriority"].ToString());
                        checkBoxCustomerListIgnore.Checked = Convert.ToBoolean(myReader["ListIgnore"].ToString());
                        textBoxCustomerListNote.Text = myReader["ListNote"].ToString();
                        //colorcode
                        comboBoxCustomerColorCode.Text = GetNameFromColorCodeID(myReader["ColorCodeID"].ToString());
                        // An empty value (a database NULL) or "-1" means no assigned reference.
                        // Both the name box and the date label are then cleared, so nothing from
                        // the previous customer remains.
                        if (myReader["AssignedOurReferenceID"].ToString() != "" && myReader["AssignedOurReferenceID"].ToString() != "-1")
                        {
                            comboBoxCustomerAssignedReference.Text = GetNameFromOurReferenceID(myReader["AssignedOurReferenceID"].ToString());
                            // When a reference is assigned, its change time must parse as a date.
                            // It is shown as a relative label.
                            DateTime dateChanged = Convert.ToDateTime(myReader["DateTimeOurReferenceID"].ToString());
                            SetLabelCustomerAssignedReferenceDateTime(dateChanged);
                        }
                        else
                        {
                            comboBoxCustomerAssignedReference.Text = "";
                            labelCustomerAssignedReferenceDateTime.Text = "";
                        }
                        // Runs after the color code name has been put into its box.
                        SetComboBoxFromColorCode();
                        //settings that needs to be updated when a new customer is choosen
                        YourReferenceListUpdate();
                        TicketListUpdate();
                    }
                    else
                    {
                        // Also reached when the customer is inactivated and excluded, or lacks a
                        // matching term row.
                        MessageBox.Show("Could not find the selected Customer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The load ends here: the form keeps the customer it showed, as it was.
                        boolChangeText = true;
                        ProcessStop();
                        return;
                    }
                }
                catch (SqlException sqlExc)
                {
                    // The error is reported and the method returns. The finally block closes the
                    // connection. The fee lookups and the final refresh steps below do not run.
                    SqlExceptionError(sqlExc);
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }
                // messageActiveBool is always true, so each test below simply means "checkbox is
                // checked". For an unchecked fee, the fee box keeps whatever text it had before.
                ProcessStart();
                if (checkBoxCustomerFee.Checked == messageActiveBool)
                {
                    try
                    {
                        SqlCommand databaseCommand;
                        databaseCommand = new SqlCommand();
                        // The same SqlConnection object is reused. It was closed in the finally
                        // block above, and a closed SqlConnection can be opened again.
                        databaseCommand.Connection = databaseConnection;
                        databaseCommand.CommandType = CommandType.Text;
                        databaseCommand.Parameters.AddWithValue("@TemplateFeeID", feeNumber9);
                        string sql = "";
                        sql = "SELECT Number FROM TemplateFee WHERE TemplateFeeID = @TemplateFeeID";
                        databaseCommand.CommandText = String.Format(sql, Name);
                        databaseConnection.Open();
                        myReader = databaseCommand.ExecuteReader();
                        // The fee ID read from the customer row is looked up in TemplateFee. If no
                        // template has that ID, the box is cleared.
                        if (myReader.HasRows)
                        {
                            myReader.Read();
                            comboBoxCustomerFee.Text = myReader["Number"].ToString();
                        }
                        else
                        {
                            comboBoxCustomerFee.Text = "";
                        }
                    }
                    catch (SqlException sqlExc)
                    {
                        // A failure here skips the remaining fee lookups and every refresh step
                        // below.
                        SqlExceptionError(sqlExc);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
                ProcessStart();
                if (checkBoxCustomerBillFee.Checked == messageActiveBool)
                {
                    try
                    {
                        SqlCommand databaseCommand;
                        databaseCommand = new SqlCommand();
                        databaseCommand.Connection = databaseConnection;
                        databaseCommand.CommandType = CommandType.Text;
                        // Uses the BillFeeID read earlier, with the same lookup and clearing rules
                        // as the first fee.
                        databaseCommand.Parameters.AddWithValue("@TemplateFeeID", feeNumber7);
                        string sql = "";
                        sql = "SELECT Number FROM TemplateFee WHERE TemplateFeeID = @TemplateFeeID";
                        databaseCommand.CommandText = String.Format(sql, Name);
                        databaseConnection.Open();
                        myReader = databaseCommand.ExecuteReader();
                        if (myReader.HasRows)
                        {
                            myReader.Read();
                            comboBoxCustomerBillFee.Text = myReader["Number"].ToString();
                        }
                        else
                        {
                            comboBoxCustomerBillFee.Text = "";
                        }
                    }
                    catch (SqlException sqlExc)
                    {
                        SqlExceptionError(sqlExc);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
                // Late fee lookup, with the same rules, using LateFeeID.
                if (checkBoxCustomerLateFee.Checked == messageActiveBool)
                {
                    try
                    {
                        SqlCommand databaseCommand;
                        databaseCommand = new SqlCommand();
                        databaseCommand.Connection = databaseConnection;
                        databaseCommand.CommandType = CommandType.Text;
                        databaseCommand.Parameters.AddWithValue("@TemplateFeeID", feeNumber5);
                        string sql = "";
                        sql = "SELECT Number FROM TemplateFee WHERE TemplateFeeID = @TemplateFeeID";
                        databaseCommand.CommandText = String.Format(sql, Name);
                        databaseConnection.Open();
                        myReader = databaseCommand.ExecuteReader();
                        if (myReader.HasRows)
                        {
                            myReader.Read();
                            comboBoxCustomerLateFee.Text = myReader["Number"].ToString();
                        }
                        else
                        {
                            comboBoxCustomerLateFee.Text = "";
                        }
                    }
                    catch (SqlException sqlExc)
                    {
                        SqlExceptionError(sqlExc);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }
                }
                ProcessStart();
                LoadYourReferenceIntoComboBox();
                ProcessStart();
                LoadCustomerGroups();
                // Buttons are reset only after every box has been filled. Running this earlier
                // would let the TextChanged handlers fired by the fill enable Save Changes again.
                buttonCustomerSaveNew.Enabled = false;
                buttonCustomerSaveChanges.Enabled = false;
                buttonCustomerDelete.Enabled = true;
                // Only from here on are text changes treated as user edits, as the comment above
                // the first assignment describes.
                boolChangeText = true;
                checkBoxCustomerInactive.Enabled = true;
                CustomerSaved();
                ValidateCustomerDateTimeFromTo();
                ProcessStart();
                // The note button is keyed by the customer ID. Ticket titles are keyed by the
                // customer number as now displayed.
                UpdateNoteButton("Customer", currentCustomer, buttonCustomerNote);
                LoadTicketTitles(comboBoxCustomerNumber.Text, comboBoxTicketTitle, true, false);
                //customer overview
                if (tabControlCustomerExpanded.SelectedTab == tabPageCustomerOverview)
                    GetCustomerOverview();
                else
                {
                    listViewCustomerOverview.Enabled = false;
                    listViewCustomerOverview.Items.Clear();
                }
                if (tabControlCustomerExpanded.SelectedTab == tabPageCustomerFiles)
                    UpdateCurrentCustomerFiles();
                else
                {
                    listViewCustomerFiles.Enabled = false;
                    listViewCustomerFiles.Items.Clear();
                }

                // The read is logged under this customer's ID, only after a successful full load.
                InsertLogEntry(SqlTransactionType.Select, "Customer", currentCustomer);
                ProcessStop();
            }
        }

        /// <summary>
        /// Defaults to including inactivated customers. The list and grid selections therefore also
        /// load inactivated ones.
        /// </summary>
        private void LoadSelectedCustomer(string sqlString)
        {
            LoadSelectedCustomer(sqlString, true);
        }

        /// <summary>
        /// Builds a relative "assigned" label. For example, with the clock at 14:00: 13:59 today
        /// shows "now", 09:15 today shows "today 09:15", 09:15 yesterday shows "yesterday 09:15".
        /// Older changes show the short date plus HH:mm. A time in the future also counts as "now",
        /// since it is later than two minutes ago.
        /// </summary>
        private void SetLabelCustomerAssignedReferenceDateTime(DateTime dateTimeChanged)
        {
            string sqlDateNow = "";
            string sqlDateToday = "";
            string sqlDateYesterday = "";
            string sqlDateDescriptionAssigned = "";
            if (selectedLanguage == "en")
            {
                sqlDateNow = "now";
                sqlDateToday = "today";
                sqlDateDescriptionAssigned = "Assigned";
                sqlDateYesterday = "yesterday";
            }
            else if (selectedLanguage == "no")
            {
                sqlDateNow = "nå";
                sqlDateToday = "i dag";
                sqlDateYesterday = "i går";
                sqlDateDescriptionAssigned = "Tildelt";
            }
            else if (selectedLanguage == "de")
            {
                sqlDateNow = "nu";
                sqlDateToday = "i dag";
                sqlDateYesterday = "i går";
                sqlDateDescriptionAssigned = "Tildelt";
            }
            else if (selectedLanguage == "fi")
            {
                sqlDateNow = "nyt";
                sqlDateToday = "tänään";
                sqlDateYesterday = "eilen";
                sqlDateDescriptionAssigned = "Sidotut";
            }
            else
            {
                sqlDateNow = "nu";
                sqlDateToday = "idag";
                sqlDateYesterday = "igår";
                sqlDateDescriptionAssigned = "Tilldelad";
            }
            string sqlDateShow = "";
            if (dateTimeChanged > DateTime.Now.AddMinutes(-2))
                sqlDateShow = sqlDateNow;
            else
            {
                // Days are compared as ShortDateString text in the current culture, so time of day
                // plays no part in the test.
                if (dateTimeChanged.ToShortDateString() == DateTime.Now.ToShortDateString())
                    sqlDateShow = sqlDateToday + " " + dateTimeChanged.ToString("HH:mm");
                else
                {
                    if (dateTimeChanged.ToShortDateString() == DateTime.Now.AddDays(-1).ToShortDateString())
                        sqlDateShow = sqlDateYesterday + " " + dateTimeChanged.ToString("HH:mm");
                    else
                        sqlDateShow = dateTimeChanged.ToShortDateString() + " " + dateTimeChanged.ToString("HH:mm");
                }
            }
            labelCustomerAssignedReferenceDateTime.Text = sqlDateDescriptionAssigned + " " + sqlDateShow;
        }

        /// <summary>
        /// Refills the group list with the distinct names of the groups that hold an active
        /// membership row for currentCustomer. The list is cleared first. On a SqlException it
        /// stays empty after the error is reported. A null currentCustomer is bound as an empty
        /// string.
        /// </summary>
        private void LoadCustomerGroups()
        {
            SqlConnection databaseConnection = new SqlConnection();
            ListViewItem item = null;
            databaseConnection = ConnectToDatabase(databaseConnection2);
            listViewCustomerGroups.Items.Clear();
            try
            {
                SqlCommand databaseCommand;
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                databaseCommand.Parameters.AddWithValue("@CustomerID", currentCustomer ?? "");
                string sql = "";
                sql = "SELECT DISTINCT CustomerGroup.Name FROM CustomerGroup, CustomerGroupPost WHERE CustomerGroupPost.Active = 'True' AND CustomerGroupPost.CustomerID = @CustomerID AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID";
                databaseCommand.CommandText = String.Format(sql, Name);
                databaseConnection.Open();
                SqlDataReader myReader = databaseCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        item = new ListViewItem();
                        item.Text = myReader["Name"].ToString();
                        listViewCustomerGroups.Items.Add(item);
                    }
                }
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
            }
            finally
            {
                databaseConnection.Close();
            }
        }

        /// <summary>
        /// The advanced tab reads from the grid, any other tab from the simple list. The customer
        /// tab is shown afterwards whether or not anything was loaded.
        /// </summary>
        private void buttonCustomerListSelect_Click(object sender, EventArgs e)
        {
            if (tabControlCustomerList.SelectedTab == tabPageCustomerListAdvanced)
                SelectCustomerFromGridView();
            else
                SelectCustomer(listViewCustomerList);
            tabControlMain.SelectedTab = tabPageMainCustomer;
            tabControlCustomer.SelectedTab = tabPageCustomer;
        }

        /// <summary>
        /// A double-click always uses the simple list, whichever list tab is active.
        /// </summary>
        private void listViewCustomerList_DoubleClick(object sender, EventArgs e)
        {
            SelectCustomer(listViewCustomerList);
            tabControlMain.SelectedTab = tabPageMainCustomer;
            tabControlCustomer.SelectedTab = tabPageCustomer;
        }

   }
}
