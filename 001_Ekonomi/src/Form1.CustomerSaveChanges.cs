/*
 * Validates the customer tab and saves it to the Customer row of currentCustomer. Checks run in a
 * fixed chain (company, number and name, the existence check, payment term, delivery term, three
 * fee templates), and the first failure shows a message in selectedLanguage and returns before any
 * write. It may then confirm and call CustomerInactivate, decide whether the assigned-reference
 * time changes, log each control whose ForeColor marks it as changed under one history group, and
 * send one parameterized UPDATE. Only after that UPDATE succeeds are the customer combo, lists,
 * charts, pending history SQL and activity log refreshed.
 */
namespace Ekonomi {
    public partial class Form1 : System.Windows.Forms.Form {
        /// <summary>
        /// Validates the customer form, asks before inactivating, logs each changed field to
        /// history, writes one UPDATE for the current customer, then refreshes lists, charts and
        /// the log. Each failed check shows a message and saves nothing.
        /// </summary>
        private void CustomerSaveChanges()
        {
            // These locals are shared across branches. text first holds the inactivation prompt
            // and is later reused for the Price index. text5 holds every validation message. g is
            // the history group. text2 serves as an empty-string seed and finally as the whole
            // UPDATE text. s holds the SET pieces used only with Full access.
            string text;
            string text5;
            string g;
            string text2;
            string[] s;
            // A company must be chosen before anything else is checked or written.
            if (string.IsNullOrEmpty(comboBoxCustomerCompany.Text))
            {
                // text3 is used only for the missing-company message. The later checks share text5
                // instead.
                string text3;
                // Codes other than en, no, de and fi fall through to the last branch.
                if (selectedLanguage == "en")
                {
                    text3 = "A company must be selected.";
                }
                else if (selectedLanguage == "no")
                {
                    text3 = "En bedrift må velges.";
                }
                else if (selectedLanguage == "de")
                {
                    text3 = "Et firma må vælges.";
                }
                else if (selectedLanguage == "fi")
                {
                    text3 = "Yritys on valittava.";
                }
                else
                {
                    text3 = "Ett företag måste vara valt.";
                }
                // string.Concat<char> rebuilds the same text from its characters before it is
                // shown.
                System.Windows.Forms.MessageBox.Show(string.Concat<char>(text3), this.GetMessageTitle(text3), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                // Returning here means no other field is checked. The user sees at most one
                // validation message per save attempt and must save again after fixing it.
                return;
            }
            else
            {
                // IsNullOrEmpty does not trim, so whitespace-only text passes this test. The
                // existence check below and the UPDATE then receive the trimmed, empty value. An
                // empty number or name jumps to the message in the final else branch.
                if (!string.IsNullOrEmpty(comboBoxCustomerNumber.Text) && !string.IsNullOrEmpty(comboBoxCustomerName.Text))
                {
                    // Saving goes on only when CheckIfCustomerExists returns false for the trimmed
                    // number, name and organisation number together with the current customer id.
                    // When it returns true, no message is shown here and control falls through to
                    // the return at the end.
                    if (CheckIfCustomerExists(comboBoxCustomerNumber.Text.Trim(), comboBoxCustomerName.Text.Trim(), comboBoxCustomerOrganisationNumber.Text.Trim(), this.currentCustomer) != true)
                    {
                        // GetTermIDFromTermText maps the visible payment-term text to an id. That
                        // id is checked just below and later written unchanged as @TermID.
                        string termIDFromTermText = GetTermIDFromTermText(comboBoxCustomerTerms.Text);
                        // Both an empty id and "-1" mean that no payment term matched the selected
                        // text.
                        if (!(termIDFromTermText == "") && !(termIDFromTermText == "-1"))
                        {
                            // The delivery-term id is resolved only after the payment term passed.
                            // It is written later as @TermDeliveryID.
                            string termDeliveryIDFromTermText = GetTermDeliveryIDFromTermText(comboBoxCustomerDeliveryTerms.Text);
                            // Delivery terms follow the same rule as payment terms: "" or "-1"
                            // means nothing was selected.
                            if (!(termDeliveryIDFromTermText == "") && !(termDeliveryIDFromTermText == "-1"))
                            {
                                // text4 keeps "-1" when the fee box is unchecked. Otherwise it is
                                // replaced by the id GetFeeID returns for the chosen template, and
                                // it ends up in @FeeID.
                                string text4 = "-1";
                                // Each of the three fee checkboxes, when checked, requires a
                                // template name. The name is then looked up to get its id.
                                if (checkBoxCustomerFee.Checked == true)
                                {
                                    // A checked box with an empty template name stops the whole
                                    // save. Nothing has been read from or written to the database
                                    // yet, so returning here leaves the stored customer untouched.
                                    if (string.IsNullOrEmpty(comboBoxCustomerFee.Text))
                                    {
                                        // The message follows the same language fall-through as
                                        // the company message. The same five texts are repeated
                                        // for the bill-fee and late-fee checks below.
                                        if (selectedLanguage == "en")
                                        {
                                            text5 = "A fee template must be selected.";
                                        }
                                        else if (selectedLanguage == "no")
                                        {
                                            text5 = "En avgiftsmal må velges.";
                                        }
                                        else if (selectedLanguage == "de")
                                        {
                                            text5 = "En skabelon for gebyr må vælges.";
                                        }
                                        else if (selectedLanguage == "fi")
                                        {
                                            text5 = "Valintamaksumalli on valittava.";
                                        }
                                        else
                                        {
                                            text5 = "Ett avgiftsmall måste vara valt.";
                                        }
                                        // The message is shown without an owner window and with
                                        // the information icon, like the other validation
                                        // messages.
                                        System.Windows.Forms.MessageBox.Show(string.Concat<char>(text5), this.GetMessageTitle(text5), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        // Returning here also skips the bill-fee and late-fee
                                        // checks, so only the first missing template is reported.
                                        return;
                                    }
                                    // Single quotes are doubled so the name stays inside the
                                    // quoted filter. For example, O'Hara becomes 'O''Hara'.
                                    text4 = GetFeeID("Number = '" + comboBoxCustomerFee.Text.Replace("'", "''") + "'");
                                }
                                // text6 follows the same rule as text4 and is written as
                                // @BillFeeID.
                                string text6 = "-1";
                                // The bill-fee check runs only after the general fee check passed,
                                // or when that fee box is unchecked.
                                if (checkBoxCustomerBillFee.Checked == true)
                                {
                                    // An empty bill-fee template stops the save with the same
                                    // message text used for the general fee.
                                    if (string.IsNullOrEmpty(comboBoxCustomerBillFee.Text))
                                    {
                                        if (selectedLanguage == "en")
                                        {
                                            text5 = "A fee template must be selected.";
                                        }
                                        else if (selectedLanguage == "no")
                                        {
                                            text5 = "En avgiftsmal må velges.";
                                        }
                                        else if (selectedLanguage == "de")
                                        {
                                            text5 = "En skabelon for gebyr må vælges.";
                                        }
                                        else if (selectedLanguage == "fi")
                                        {
                                            text5 = "Valintamaksumalli on valittava.";
                                        }
                                        else
                                        {
                                            text5 = "Ett avgiftsmall måste vara valt.";
                                        }
                                        // The text shown is identical to the general fee message,
                                        // so the message itself does not say which of the three
                                        // fee boxes lacks a template.
                                        System.Windows.Forms.MessageBox.Show(string.Concat<char>(text5), this.GetMessageTitle(text5), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                    // The bill-fee name is quoted the same way as the general fee
                                    // name before the lookup.
                                    text6 = GetFeeID("Number = '" + comboBoxCustomerBillFee.Text.Replace("'", "''") + "'");
                                }
                                // text7 follows the same rule and is written as @LateFeeID.
                                string text7 = "-1";
                                // This is the last validation step. Once it passes, the remaining
                                // returns come only from a refused confirmation, a missing row or
                                // a SqlException.
                                if (checkBoxCustomerLateFee.Checked == true)
                                {
                                    if (string.IsNullOrEmpty(comboBoxCustomerLateFee.Text))
                                    {
                                        if (selectedLanguage == "en")
                                        {
                                            text5 = "A fee template must be selected.";
                                        }
                                        else if (selectedLanguage == "no")
                                        {
                                            text5 = "En avgiftsmal må velges.";
                                        }
                                        else if (selectedLanguage == "de")
                                        {
                                            text5 = "En skabelon for gebyr må vælges.";
                                        }
                                        else if (selectedLanguage == "fi")
                                        {
                                            text5 = "Valintamaksumalli on valittava.";
                                        }
                                        else
                                        {
                                            text5 = "Ett avgiftsmall måste vara valt.";
                                        }
                                        System.Windows.Forms.MessageBox.Show(string.Concat<char>(text5), this.GetMessageTitle(text5), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                    // After this line all three fee ids are known, either "-1" or
                                    // the result of GetFeeID.
                                    text7 = GetFeeID("Number = '" + comboBoxCustomerLateFee.Text.Replace("'", "''") + "'");
                                }
                                // The same connection object serves both reads below. Each read
                                // opens it and closes it in finally, so the second Open finds it
                                // closed again.
                                System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
                                // The stored Inactivated value is read only when the box is
                                // checked. An unchecked box skips straight to the reference check,
                                // and the customer then becomes active again only through the
                                // Inactivated = False written by the UPDATE.
                                if (checkBoxCustomerInactive.Checked == true)
                                {
                                    // flag ends true only when the stored row is active, meaning
                                    // this save switches the customer to inactive.
                                    bool flag = false;
                                    try
                                    {
                                        System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                                        sqlCommand.Connection = sqlConnection2;
                                        sqlCommand.CommandType = System.Data.CommandType.Text;
                                        // The format string has no {0} placeholder, so this.Name
                                        // never appears in the SQL text.
                                        sqlCommand.CommandText = string.Format("SELECT Inactivated FROM Customer WHERE Customer.CustomerID = @CustomerID", this.Name);
                                        // A null currentCustomer is sent as an empty string
                                        // parameter rather than as a null.
                                        sqlCommand.Parameters.AddWithValue("@CustomerID", this.currentCustomer ?? "");
                                        // The connection is opened only after the command is fully
                                        // built, and it is closed again in the finally block
                                        // below.
                                        sqlConnection2.Open();
                                        System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                                        if (sqlDataReader.HasRows)
                                        {
                                            // Only the first row is read. CustomerID is used here
                                            // as if it identifies a single customer.
                                            sqlDataReader.Read();
                                            // The column text is converted with Convert.ToBoolean,
                                            // so it must read as "True" or "False".
                                            if (System.Convert.ToBoolean(sqlDataReader["Inactivated"].ToString()))
                                            {
                                                // An already inactive customer leaves flag false, so
                                                // no prompt is shown and CustomerInactivate is not
                                                // called again.
                                                flag = false;
                                            }
                                            else
                                            {
                                                flag = true;
                                            }
                                        }
                                        else
                                        {
                                            // A missing row stops the save before anything is
                                            // written. This message is in English only.
                                            System.Windows.Forms.MessageBox.Show("Could not find the selected Customer", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                            // The finally block still runs on this return, so
                                            // sqlConnection2 is closed before the method ends.
                                            return;
                                        }
                                    }
                                    catch (System.Data.SqlClient.SqlException ex)
                                    {
                                        // Only SqlException is caught. Any other exception, for
                                        // example from Convert.ToBoolean, still closes the
                                        // connection through finally and then leaves the method.
                                        SqlExceptionError(ex);
                                        return;
                                    }
                                    finally
                                    {
                                        sqlConnection2.Close();
                                    }
                                    // The prompt appears only when the stored row is still active
                                    // and the box is now checked, so re-saving a customer who is
                                    // already inactive does not ask again.
                                    if (flag == true)
                                    {
                                        // The prompt text is picked with the same language
                                        // fall-through as the validation messages.
                                        if (selectedLanguage == "en")
                                        {
                                            text = "The customer has been marked as inactive. All orders, invoices etc. will be deleted if the customer is saved. Do you want to continue?";
                                        }
                                        else if (selectedLanguage == "no")
                                        {
                                            text = "Kunden er merket som inaktiv. Alle ordrer, fakturaer osv. vil bli makulert hvis kunden er lagret. Vil du fortsette?";
                                        }
                                        else if (selectedLanguage == "de")
                                        {
                                            text = "Kunden er blevet markeret som inaktiv. Alle ordrer, fakturaer osv. vil blive makuleret, hvis kunden er gemt. Vil du fortsætte?";
                                        }
                                        else if (selectedLanguage == "fi")
                                        {
                                            text = "Asiakas on merkitty toimimattomaksi. Kaikki tilaukset, laskut jne. Poistetaan, jos asiakas on tallennettu. Haluatko jatkaa?";
                                        }
                                        else
                                        {
                                            text = "Kunden har markerats som inaktiv. Alla ordrar, fakturor etc. kommer att makuleras om kunden sparas. Vill du fortsätta?";
                                        }
                                        // Passing this as owner makes the question modal to the
                                        // form. Only an explicit No cancels. A Yes continues to
                                        // the inactivation and the save.
                                        if (System.Windows.Forms.MessageBox.Show(this, text, this.GetMessageTitle(text), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                                        {
                                            // Cancelling here returns before any write, so the
                                            // checkbox stays checked on the form while the stored
                                            // row remains active.
                                            return;
                                        }
                                        // The customer is inactivated here, before the UPDATE
                                        // below runs. If a later query fails, the inactivation has
                                        // still already happened.
                                        this.CustomerInactivate(this.currentCustomer);
                                    }
                                }
                                // text8 stays empty unless the assigned reference changed. It is
                                // spliced into the SET clause between AssignedOurReferenceID and
                                // DateModified, and its trailing ", " keeps the clause valid.
                                text2 = "";
                                // text8 starts empty. It is replaced only in the flag2 branch
                                // below.
                                string text8 = text2;
                                // text2 is "" at this point, so this test only asks whether a
                                // non-blank assigned reference is selected.
                                if (comboBoxCustomerAssignedReference.Text.Trim() != text2)
                                {
                                    // flag2 becomes true when the selected reference differs from
                                    // the stored one or none was stored, and it decides whether
                                    // DateTimeOurReferenceID is rewritten.
                                    bool flag2 = false;
                                    try
                                    {
                                        System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                                        sqlCommand2.Connection = sqlConnection2;
                                        sqlCommand2.CommandType = System.Data.CommandType.Text;
                                        // The join returns the name of the reference currently
                                        // stored in AssignedOurReferenceID. It returns no row when
                                        // that id matches no OurReference.
                                        sqlCommand2.CommandText = string.Format("SELECT OurReference.Name FROM Customer, OurReference WHERE Customer.AssignedOurReferenceID = OurReference.OurReferenceID AND Customer.CustomerID = @CustomerID", this.Name);
                                        sqlCommand2.Parameters.AddWithValue("@CustomerID", this.currentCustomer ?? "");
                                        // This reopens the same sqlConnection2 that the
                                        // inactivation read closed in its finally block.
                                        sqlConnection2.Open();
                                        System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                                        if (sqlDataReader2.HasRows)
                                        {
                                            sqlDataReader2.Read();
                                            // The stored name is compared with the untrimmed combo
                                            // box text, while the test above uses the trimmed
                                            // text.
                                            if (sqlDataReader2["Name"].ToString() != comboBoxCustomerAssignedReference.Text)
                                            {
                                                // Only a differing name sets flag2. An unchanged
                                                // reference keeps its original assignment time.
                                                flag2 = true;
                                            }
                                        }
                                        else
                                        {
                                            // No row means no reference was stored yet, so any
                                            // non-empty selection counts as a change.
                                            flag2 = true;
                                        }
                                    }
                                    catch (System.Data.SqlClient.SqlException ex2)
                                    {
                                        // A failure here returns after CustomerInactivate may
                                        // already have run in the branch above.
                                        SqlExceptionError(ex2);
                                        return;
                                    }
                                    finally
                                    {
                                        sqlConnection2.Close();
                                    }
                                    // When flag2 is false, text8 stays empty and the stored
                                    // DateTimeOurReferenceID is kept.
                                    if (flag2 == true)
                                    {
                                        // This time belongs only to the reference assignment. It
                                        // is taken separately from now3, the history and
                                        // DateModified time used below.
                                        System.DateTime now = System.DateTime.Now;
                                        // Unlike the other columns, this timestamp goes into the
                                        // SQL text as a quoted literal rather than a parameter.
                                        text8 = " DateTimeOurReferenceID = '" + ConvertToSqlDateTime(now) + "', ";
                                        // A second DateTime.Now is taken for the label, so the
                                        // shown time can differ slightly from the stored one.
                                        System.DateTime now2 = System.DateTime.Now;
                                        // The label shows the new assignment time before the
                                        // UPDATE runs, so it already changes on the form even if
                                        // the UPDATE later fails.
                                        SetLabelCustomerAssignedReferenceDateTime(now2);
                                    }
                                }
                                else
                                {
                                    // With no assigned reference the label is cleared and
                                    // DateTimeOurReferenceID is left out of the UPDATE.
                                    labelCustomerAssignedReferenceDateTime.Text = "";
                                }
                                // This repeats the check at the top, so it always holds when
                                // execution reaches here.
                                if (!string.IsNullOrEmpty(comboBoxCustomerNumber.Text) && !string.IsNullOrEmpty(comboBoxCustomerName.Text))
                                {
                                    // ProcessStart is paired with the ProcessStop calls after the
                                    // refresh and before the permission message.
                                    ProcessStart();
                                    // A second connection serves the customer-number read and the
                                    // UPDATE. sqlConnection2 is not used after this point.
                                    System.Data.SqlClient.SqlConnection sqlConnection3 = ConnectToDatabase(databaseConnection2);
                                    // Price is stored as the index of the matching entry in
                                    // priceGroup. For example, selecting the third group stores
                                    // "2". Empty text, or a name that matches no group, stores
                                    // "0".
                                    text = "0";
                                    // Whitespace-only text is trimmed to "" here and stores "0",
                                    // the same as no selection.
                                    if (comboBoxCustomerPrice.Text.Trim() == "")
                                    {
                                        text = "0";
                                    }
                                    else
                                    {
                                        // The loop compares the untrimmed combo text with each
                                        // Name and stops at the first match. If two groups share a
                                        // name, the lower index is stored.
                                        for (int num = 0; num < this.priceGroup.Length; num++)
                                        {
                                            if (comboBoxCustomerPrice.Text == this.priceGroup[num].Name)
                                            {
                                                // For example, a match at num = 4 stores the text
                                                // "4", which is sent as @Price.
                                                int num2 = num;
                                                text = num2.ToString();
                                                break;
                                            }
                                        }
                                    }
                                    System.DateTime now3 = System.DateTime.Now;
                                    // One history group g and one timestamp now3 cover every field
                                    // logged below. The same now3 is also written to DateModified,
                                    // so history and record agree on the time.
                                    g = HistoryAdd(now3, "Customer", this.currentCustomer);
                                    // A control's ForeColor marks it as edited. The organisation
                                    // number is also logged when it is shown in the invalid
                                    // colour.
                                    if (comboBoxCustomerOrganisationNumber.ForeColor == this.colorChangedText || comboBoxCustomerOrganisationNumber.ForeColor == this.colorInvalidText)
                                    {
                                        // History receives the untrimmed text, while the UPDATE
                                        // stores the trimmed value. " 556677 " is logged with its
                                        // spaces but saved as "556677".
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "OrganisationNumber", comboBoxCustomerOrganisationNumber.Text);
                                        // customerCoreDataChanged is set only for organisation
                                        // number, name and customer number. It triggers the
                                        // customer combo reload further down and is not reset in
                                        // this method.
                                        this.customerCoreDataChanged = true;
                                    }
                                    // The name is logged only when it is marked changed. The
                                    // invalid colour does not count for the name, unlike the
                                    // organisation number.
                                    if (comboBoxCustomerName.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Name", comboBoxCustomerName.Text);
                                        this.customerCoreDataChanged = true;
                                    }
                                    // Changing the customer number also sets
                                    // customerCoreDataChanged, so the customer combo is reloaded
                                    // after the save.
                                    if (comboBoxCustomerNumber.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "CustomerNumber", comboBoxCustomerNumber.Text);
                                        // This reads the stored CustomerNumber on sqlConnection3
                                        // before the UPDATE. The finally block closes the
                                        // connection, so the UPDATE can open it again.
                                        try
                                        {
                                            System.Data.SqlClient.SqlCommand sqlCommand3 = new System.Data.SqlClient.SqlCommand();
                                            sqlCommand3.Connection = sqlConnection3;
                                            sqlCommand3.CommandType = System.Data.CommandType.Text;
                                            // As with the other reads, the format string has no
                                            // placeholder, so this.Name does not enter the SQL
                                            // text.
                                            sqlCommand3.CommandText = string.Format("SELECT CustomerNumber FROM Customer WHERE CustomerID = @CustomerID", this.Name);
                                            sqlCommand3.Parameters.AddWithValue("@CustomerID", this.currentCustomer ?? "");
                                            // This is the first Open of sqlConnection3. It happens
                                            // only when the customer number was marked changed.
                                            sqlConnection3.Open();
                                            System.Data.SqlClient.SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
                                            if (sqlDataReader3.HasRows)
                                            {
                                                sqlDataReader3.Read();
                                                string text9 = sqlDataReader3["CustomerNumber"].ToString();
                                            }
                                        }
                                        catch (System.Data.SqlClient.SqlException ex3)
                                        {
                                            SqlExceptionError(ex3);
                                            // This return skips the UPDATE and every refresh step,
                                            // and ProcessStart has already been called.
                                            return;
                                        }
                                        finally
                                        {
                                            sqlConnection3.Close();
                                        }
                                        this.customerCoreDataChanged = true;
                                    }
                                    // Each block from here on logs one column with the raw control
                                    // text. A control not in colorChangedText is not logged, even
                                    // if its value differs from the database.
                                    if (textBoxCustomerAddress1.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Address1", textBoxCustomerAddress1.Text);
                                    }
                                    if (textBoxCustomerAddress2.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Address2", textBoxCustomerAddress2.Text);
                                    }
                                    if (textBoxCustomerZipCode.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "ZipCode", textBoxCustomerZipCode.Text);
                                    }
                                    // City and the other combo-backed fields are logged with
                                    // whatever text is typed, whether or not it matches a list
                                    // item.
                                    if (comboBoxCustomerCity.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "City", comboBoxCustomerCity.Text);
                                    }
                                    if (comboBoxCustomerCountry.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Country", comboBoxCustomerCountry.Text);
                                    }
                                    if (textBoxCustomerPhone.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Phone", textBoxCustomerPhone.Text);
                                    }
                                    if (textBoxCustomerFax.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Fax", textBoxCustomerFax.Text);
                                    }
                                    if (textBoxCustomerWeb.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Web", textBoxCustomerWeb.Text);
                                    }
                                    if (textBoxCustomerEmail.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Email", textBoxCustomerEmail.Text);
                                    }
                                    if (comboBoxCustomerYourReference.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "YourReference", comboBoxCustomerYourReference.Text);
                                    }
                                    if (comboBoxCustomerOurReference.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "OurReference", comboBoxCustomerOurReference.Text);
                                    }
                                    if (comboBoxCustomerCampaign.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Campaign", comboBoxCustomerCampaign.Text);
                                    }
                                    if (textBoxCustomerOther.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "Other", textBoxCustomerOther.Text);
                                    }
                                    // Bill address fields are logged by their own ForeColor,
                                    // regardless of the BillSameAddress box.
                                    if (textBoxCustomerBillAddress1.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "BillAddress1", textBoxCustomerBillAddress1.Text);
                                    }
                                    if (textBoxCustomerBillAddress2.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "BillAddress2", textBoxCustomerBillAddress2.Text);
                                    }
                                    if (textBoxCustomerBillZipCode.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "BillZipCode", textBoxCustomerBillZipCode.Text);
                                    }
                                    if (comboBoxCustomerBillCity.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "BillCity", comboBoxCustomerBillCity.Text);
                                    }
                                    if (comboBoxCustomerBillCountry.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddNvarchar(g, now3, "Customer", this.currentCustomer, "BillCountry", comboBoxCustomerBillCountry.Text);
                                    }
                                    if (checkBoxCustomerNoVat.ForeColor == this.colorChangedText)
                                    {
                                        // Flags are logged through HistoryAddBoolean with the
                                        // checked state, not the text.
                                        HistoryAddBoolean(g, now3, "Customer", this.currentCustomer, "NoVat", checkBoxCustomerNoVat.Checked);
                                    }
                                    if (checkBoxCustomerIgnore.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddBoolean(g, now3, "Customer", this.currentCustomer, "Ignore", checkBoxCustomerIgnore.Checked);
                                    }
                                    if (checkBoxBillRemindIgnore.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddBoolean(g, now3, "Customer", this.currentCustomer, "IgnoreBillRemind", checkBoxBillRemindIgnore.Checked);
                                    }
                                    if (checkBoxPrintIgnore.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddBoolean(g, now3, "Customer", this.currentCustomer, "IgnorePrint", checkBoxPrintIgnore.Checked);
                                    }
                                    if (checkBoxPrintFileIgnore.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddBoolean(g, now3, "Customer", this.currentCustomer, "IgnorePrintFile", checkBoxPrintFileIgnore.Checked);
                                    }
                                    // Inactivated is logged with the new checked state.
                                    // CustomerInactivate may already have run at this point.
                                    if (checkBoxCustomerInactive.ForeColor == this.colorChangedText)
                                    {
                                        HistoryAddBoolean(g, now3, "Customer", this.currentCustomer, "Inactivated", checkBoxCustomerInactive.Checked);
                                    }
                                    if (comboBoxCustomerInterest.ForeColor == this.colorChangedText)
                                    {
                                        // Interest is logged as a float taken from the raw text,
                                        // which may still use a comma as the decimal separator.
                                        HistoryAddFloat(g, now3, "Customer", this.currentCustomer, "Interest", comboBoxCustomerInterest.Text);
                                    }
                                    // The UPDATE also writes columns that have no history call
                                    // above, such as BillName, the terms, fees, price, list
                                    // settings, colour code and assigned reference.
                                    try
                                    {
                                        // Each SET piece adds its parameter at the same point
                                        // where its placeholder text is placed, so every @name in
                                        // the text has a matching value.
                                        System.Data.SqlClient.SqlCommand sqlCommand4 = new System.Data.SqlClient.SqlCommand();
                                        sqlCommand4.Connection = sqlConnection3;
                                        sqlCommand4.CommandType = System.Data.CommandType.Text;
                                        // text2 is reset to "" and used as the seed for text11.
                                        // Its final value will be the full UPDATE text.
                                        text2 = "";
                                        string text11 = text2;
                                        // Company, customer number, organisation number, name and
                                        // bill name are written only with Full access. Otherwise
                                        // text11 stays empty and those columns keep their stored
                                        // values, even if they were logged as changed above.
                                        if (loggedInUser.CustomerSaveChanges == Form1.UserAccess.Full)
                                        {
                                            string text12 = text11;
                                            // All 11 slots are filled, giving "CompanyID =
                                            // @CompanyID, CustomerNumber = @CustomerNumber,
                                            // OrganisationNumber = @OrganisationNumber, Name =
                                            // @Name, BillName = @BillName, ".
                                            s = new string[11];
                                            s[0] = "CompanyID = ";
                                            s[1] = "@CompanyID";
                                            // A company name with no id becomes "", which is sent
                                            // as an empty string parameter.
                                            sqlCommand4.Parameters.AddWithValue("@CompanyID", GetCompanyID(comboBoxCustomerCompany.Text) ?? "");
                                            s[2] = ", CustomerNumber = ";
                                            s[3] = "@CustomerNumber";
                                            // Number, organisation number and name are stored
                                            // trimmed, the same trimmed values passed to
                                            // CheckIfCustomerExists before any write.
                                            sqlCommand4.Parameters.AddWithValue("@CustomerNumber", comboBoxCustomerNumber.Text.Trim());
                                            s[4] = ", OrganisationNumber = ";
                                            s[5] = "@OrganisationNumber";
                                            sqlCommand4.Parameters.AddWithValue("@OrganisationNumber", comboBoxCustomerOrganisationNumber.Text.Trim());
                                            s[6] = ", Name = ";
                                            s[7] = "@Name";
                                            sqlCommand4.Parameters.AddWithValue("@Name", comboBoxCustomerName.Text.Trim());
                                            s[8] = ", BillName = ";
                                            s[9] = "@BillName";
                                            // BillName is stored as typed, without trimming, and
                                            // only with Full access.
                                            sqlCommand4.Parameters.AddWithValue("@BillName", textBoxCustomerBillName.Text);
                                            s[10] = ", ";
                                            // The piece ends in ", " so it can sit directly before
                                            // "Address1 = ".
                                            text11 = text12 + string.Concat(s);
                                        }
                                        // These are the values stored when the matching box is
                                        // unchecked. The from-date defaults to 1900-01-01 00:00:00
                                        // and the to-date defaults to 2100-01-01 00:00:00.
                                        System.DateTime dateTime = new System.DateTime(1900, 1, 1, 0, 0, 0);
                                        // sqlDateTimeAdjMinus holds the list to-date and is
                                        // written as @ListDateTimeTo.
                                        System.DateTime sqlDateTimeAdjMinus = new System.DateTime(2100, 1, 1, 0, 0, 0);
                                        // The unchecked time-only defaults are 1900-01-01 at
                                        // midnight.
                                        System.DateTime sqlTimeAdjMinus = new System.DateTime(1900, 1, 1, 0, 0, 0);
                                        // sqlTimeAdjMinus is written as @ListTimeFrom and
                                        // sqlTimeAdjPlus as @ListTimeTo.
                                        System.DateTime sqlTimeAdjPlus = new System.DateTime(1900, 1, 1, 0, 0, 0);
                                        if (checkBoxCustomerDateTimeFrom.Checked == true)
                                        {
                                            // Date and time come from two separate pickers. For
                                            // example, date 2020-03-05 with time 14:30:00 gives
                                            // 2020-03-05 14:30:00.
                                            dateTime = new System.DateTime(dateTimePickerCustomerDateFrom.Value.Year, dateTimePickerCustomerDateFrom.Value.Month, dateTimePickerCustomerDateFrom.Value.Day, dateTimePickerCustomerDateTimeFrom.Value.Hour, dateTimePickerCustomerDateTimeFrom.Value.Minute, dateTimePickerCustomerDateTimeFrom.Value.Second);
                                        }
                                        if (checkBoxCustomerDateTimeTo.Checked == true)
                                        {
                                            // The to-date combines the to-date picker with the
                                            // to-time picker in the same way as the from-date.
                                            sqlDateTimeAdjMinus = new System.DateTime(dateTimePickerCustomerDateTo.Value.Year, dateTimePickerCustomerDateTo.Value.Month, dateTimePickerCustomerDateTo.Value.Day, dateTimePickerCustomerDateTimeTo.Value.Hour, dateTimePickerCustomerDateTimeTo.Value.Minute, dateTimePickerCustomerDateTimeTo.Value.Second);
                                        }
                                        if (checkBoxCustomerTimeFrom.Checked == true)
                                        {
                                            // For the time-only fields, only the time part carries
                                            // meaning. The date is fixed at 1902-02-02, which also
                                            // makes a set time distinguishable from the 1900-01-01
                                            // default.
                                            sqlTimeAdjMinus = new System.DateTime(1902, 2, 2, dateTimePickerCustomerTimeFrom.Value.Hour, dateTimePickerCustomerTimeFrom.Value.Minute, dateTimePickerCustomerTimeFrom.Value.Second);
                                        }
                                        if (checkBoxCustomerTimeTo.Checked == true)
                                        {
                                            // Seconds are kept. For example, 08:15:30 becomes
                                            // 1902-02-02 08:15:30.
                                            sqlTimeAdjPlus = new System.DateTime(1902, 2, 2, dateTimePickerCustomerTimeTo.Value.Hour, dateTimePickerCustomerTimeTo.Value.Minute, dateTimePickerCustomerTimeTo.Value.Second);
                                        }
                                        // With an empty text11 the statement starts "UPDATE
                                        // Customer SET Address1 = ...". With Full access the core
                                        // columns come first.
                                        string text13 = "UPDATE";
                                        string text14 = " Customer SET ";
                                        string text15 = text11;
                                        // The array has 159 slots but only 0 to 156 are filled.
                                        // string.Concat treats the null slots as empty.
                                        string[] array = new string[159];
                                        // Each column uses three slots: the column text, the
                                        // placeholder and the ", " separator. Address1 takes slots
                                        // 0 to 2, Address2 slots 3 to 5, and so on.
                                        array[0] = "Address1 = ";
                                        array[1] = "@Address1";
                                        // An empty text box is sent as an empty string, not as
                                        // NULL.
                                        sqlCommand4.Parameters.AddWithValue("@Address1", textBoxCustomerAddress1.Text);
                                        array[2] = ", ";
                                        array[3] = "Address2 = ";
                                        array[4] = "@Address2";
                                        sqlCommand4.Parameters.AddWithValue("@Address2", textBoxCustomerAddress2.Text);
                                        array[5] = ", ";
                                        array[6] = "ZipCode = ";
                                        array[7] = "@ZipCode";
                                        sqlCommand4.Parameters.AddWithValue("@ZipCode", textBoxCustomerZipCode.Text);
                                        array[8] = ", ";
                                        array[9] = "City = ";
                                        array[10] = "@City";
                                        sqlCommand4.Parameters.AddWithValue("@City", comboBoxCustomerCity.Text);
                                        array[11] = ", ";
                                        array[12] = "Country = ";
                                        array[13] = "@Country";
                                        sqlCommand4.Parameters.AddWithValue("@Country", comboBoxCustomerCountry.Text);
                                        array[14] = ", ";
                                        array[15] = "Phone = ";
                                        array[16] = "@Phone";
                                        sqlCommand4.Parameters.AddWithValue("@Phone", textBoxCustomerPhone.Text);
                                        array[17] = ", ";
                                        array[18] = "Fax = ";
                                        array[19] = "@Fax";
                                        sqlCommand4.Parameters.AddWithValue("@Fax", textBoxCustomerFax.Text);
                                        array[20] = ", ";
                                        array[21] = "Web = ";
                                        array[22] = "@Web";
                                        sqlCommand4.Parameters.AddWithValue("@Web", textBoxCustomerWeb.Text);
                                        array[23] = ", ";
                                        array[24] = "Email = ";
                                        array[25] = "@Email";
                                        sqlCommand4.Parameters.AddWithValue("@Email", textBoxCustomerEmail.Text);
                                        array[26] = ", ";
                                        array[27] = "YourReference = ";
                                        array[28] = "@YourReference";
                                        sqlCommand4.Parameters.AddWithValue("@YourReference", comboBoxCustomerYourReference.Text);
                                        array[29] = ", ";
                                        array[30] = "OurReference = ";
                                        array[31] = "@OurReference";
                                        sqlCommand4.Parameters.AddWithValue("@OurReference", comboBoxCustomerOurReference.Text);
                                        array[32] = ", ";
                                        array[33] = "TermID = ";
                                        array[34] = "@TermID";
                                        // Validation already ruled out "" and "-1", so this is a
                                        // matched payment-term id.
                                        sqlCommand4.Parameters.AddWithValue("@TermID", termIDFromTermText ?? "");
                                        array[35] = ", ";
                                        array[36] = "TermDeliveryID = ";
                                        array[37] = "@TermDeliveryID";
                                        sqlCommand4.Parameters.AddWithValue("@TermDeliveryID", termDeliveryIDFromTermText ?? "");
                                        array[38] = ", ";
                                        array[39] = "NoVat = ";
                                        // value is reused for every flag that follows. Each
                                        // assignment is sent before the next one overwrites it.
                                        bool value = checkBoxCustomerNoVat.Checked;
                                        array[40] = "@NoVat";
                                        // Flags are sent as the strings "True" or "False" from
                                        // bool.ToString.
                                        sqlCommand4.Parameters.AddWithValue("@NoVat", value.ToString());
                                        array[41] = ", ";
                                        // text no longer holds the inactivation prompt. It was set
                                        // to the price index string above.
                                        array[42] = "Price = ";
                                        array[43] = "@Price";
                                        sqlCommand4.Parameters.AddWithValue("@Price", text);
                                        array[44] = ", ";
                                        array[45] = "Interest = ";
                                        array[46] = "@Interest";
                                        // A decimal comma is turned into a point, so "2,5" is sent
                                        // as "2.5".
                                        sqlCommand4.Parameters.AddWithValue("@Interest", comboBoxCustomerInterest.Text.Replace(",", "."));
                                        array[47] = ", ";
                                        array[48] = "Campaign = ";
                                        array[49] = "@Campaign";
                                        sqlCommand4.Parameters.AddWithValue("@Campaign", comboBoxCustomerCampaign.Text);
                                        array[50] = ", ";
                                        array[51] = "Other = ";
                                        array[52] = "@Other";
                                        sqlCommand4.Parameters.AddWithValue("@Other", textBoxCustomerOther.Text);
                                        array[53] = ", ";
                                        array[54] = "BillSameAddress = ";
                                        value = checkBoxCustomerBillSameAddress.Checked;
                                        array[55] = "@BillSameAddress";
                                        sqlCommand4.Parameters.AddWithValue("@BillSameAddress", value.ToString());
                                        array[56] = ", ";
                                        array[57] = "BillAddress1 = ";
                                        array[58] = "@BillAddress1";
                                        sqlCommand4.Parameters.AddWithValue("@BillAddress1", textBoxCustomerBillAddress1.Text);
                                        array[59] = ", ";
                                        array[60] = "BillAddress2 = ";
                                        array[61] = "@BillAddress2";
                                        sqlCommand4.Parameters.AddWithValue("@BillAddress2", textBoxCustomerBillAddress2.Text);
                                        array[62] = ", ";
                                        array[63] = "BillZipCode = ";
                                        array[64] = "@BillZipCode";
                                        sqlCommand4.Parameters.AddWithValue("@BillZipCode", textBoxCustomerBillZipCode.Text);
                                        array[65] = ", ";
                                        array[66] = "BillCity = ";
                                        array[67] = "@BillCity";
                                        sqlCommand4.Parameters.AddWithValue("@BillCity", comboBoxCustomerBillCity.Text);
                                        array[68] = ", ";
                                        array[69] = "BillCountry = ";
                                        array[70] = "@BillCountry";
                                        sqlCommand4.Parameters.AddWithValue("@BillCountry", comboBoxCustomerBillCountry.Text);
                                        array[71] = ", ";
                                        array[72] = "BillScheme = ";
                                        value = checkBoxCustomerBillScheme.Checked;
                                        array[73] = "@BillScheme";
                                        sqlCommand4.Parameters.AddWithValue("@BillScheme", value.ToString());
                                        array[74] = ", ";
                                        array[75] = "BillIntervall = ";
                                        array[76] = "@BillIntervall";
                                        // BillIntervall is stored as the raw combo text, without a
                                        // lookup.
                                        sqlCommand4.Parameters.AddWithValue("@BillIntervall", comboBoxCustomerBillIntervall.Text);
                                        array[77] = ", ";
                                        array[78] = "BillDate = ";
                                        array[79] = "@BillDate";
                                        // BillDate is always written from the picker, even when
                                        // billing settings are off.
                                        sqlCommand4.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerCustomerBillDate.Value) ?? "");
                                        array[80] = ", ";
                                        array[81] = "Fee = ";
                                        value = checkBoxCustomerFee.Checked;
                                        array[82] = "@Fee";
                                        // Fee and FeeID are written together. A checked box always
                                        // has an id from GetFeeID, and an unchecked box has "-1".
                                        sqlCommand4.Parameters.AddWithValue("@Fee", value.ToString());
                                        array[83] = ", ";
                                        array[84] = "FeeID = ";
                                        array[85] = "@FeeID";
                                        // Without a fee template checked, FeeID is stored as "-1".
                                        // The same rule applies to BillFeeID and LateFeeID.
                                        sqlCommand4.Parameters.AddWithValue("@FeeID", text4 ?? "");
                                        array[86] = ", ";
                                        array[87] = "BillFee = ";
                                        value = checkBoxCustomerBillFee.Checked;
                                        array[88] = "@BillFee";
                                        sqlCommand4.Parameters.AddWithValue("@BillFee", value.ToString());
                                        array[89] = ", ";
                                        array[90] = "BillFeeID = ";
                                        array[91] = "@BillFeeID";
                                        sqlCommand4.Parameters.AddWithValue("@BillFeeID", text6 ?? "");
                                        array[92] = ", ";
                                        array[93] = "LateFee = ";
                                        value = checkBoxCustomerLateFee.Checked;
                                        array[94] = "@LateFee";
                                        sqlCommand4.Parameters.AddWithValue("@LateFee", value.ToString());
                                        array[95] = ", ";
                                        array[96] = "LateFeeID = ";
                                        array[97] = "@LateFeeID";
                                        sqlCommand4.Parameters.AddWithValue("@LateFeeID", text7 ?? "");
                                        array[98] = ", ";
                                        array[99] = "Ignore = ";
                                        value = checkBoxCustomerIgnore.Checked;
                                        array[100] = "@Ignore";
                                        sqlCommand4.Parameters.AddWithValue("@Ignore", value.ToString());
                                        array[101] = ", ";
                                        array[102] = "IgnoreBillRemind = ";
                                        value = checkBoxBillRemindIgnore.Checked;
                                        array[103] = "@IgnoreBillRemind";
                                        sqlCommand4.Parameters.AddWithValue("@IgnoreBillRemind", value.ToString());
                                        array[104] = ", ";
                                        array[105] = "IgnorePrint = ";
                                        value = checkBoxPrintIgnore.Checked;
                                        array[106] = "@IgnorePrint";
                                        sqlCommand4.Parameters.AddWithValue("@IgnorePrint", value.ToString());
                                        array[107] = ", ";
                                        array[108] = "IgnorePrintFile = ";
                                        value = checkBoxPrintFileIgnore.Checked;
                                        array[109] = "@IgnorePrintFile";
                                        sqlCommand4.Parameters.AddWithValue("@IgnorePrintFile", value.ToString());
                                        array[110] = ", ";
                                        array[111] = "Inactivated = ";
                                        value = checkBoxCustomerInactive.Checked;
                                        array[112] = "@Inactivated";
                                        // Inactivated is written from the checkbox on every save,
                                        // so unchecking the box makes the customer active again.
                                        sqlCommand4.Parameters.AddWithValue("@Inactivated", value.ToString());
                                        array[113] = ", ";
                                        array[114] = "ListDateTimeFrom = ";
                                        array[115] = "@ListDateTimeFrom";
                                        // These four columns always receive a value, either the
                                        // picked value or the defaults above.
                                        sqlCommand4.Parameters.AddWithValue("@ListDateTimeFrom", ConvertToSqlDateTime(dateTime) ?? "");
                                        // The to-date is written even when its box is unchecked,
                                        // as 2100-01-01 00:00:00.
                                        array[116] = ", ";
                                        array[117] = "ListDateTimeTo = ";
                                        array[118] = "@ListDateTimeTo";
                                        sqlCommand4.Parameters.AddWithValue("@ListDateTimeTo", ConvertToSqlDateTime(sqlDateTimeAdjMinus) ?? "");
                                        array[119] = ", ";
                                        array[120] = "ListTimeFrom = ";
                                        array[121] = "@ListTimeFrom";
                                        sqlCommand4.Parameters.AddWithValue("@ListTimeFrom", ConvertToSqlDateTime(sqlTimeAdjMinus) ?? "");
                                        array[122] = ", ";
                                        array[123] = "ListTimeTo = ";
                                        array[124] = "@ListTimeTo";
                                        sqlCommand4.Parameters.AddWithValue("@ListTimeTo", ConvertToSqlDateTime(sqlTimeAdjPlus) ?? "");
                                        array[125] = ", ";
                                        array[126] = "ColorCodeID = ";
                                        array[127] = "@ColorCodeID";
                                        // The colour code name is mapped to an id. A null result
                                        // is sent as an empty string.
                                        sqlCommand4.Parameters.AddWithValue("@ColorCodeID", GetColorCodeIDFromName(comboBoxCustomerColorCode.Text) ?? "");
                                        array[128] = ", ";
                                        array[129] = "ListFinalised = ";
                                        value = checkBoxCustomerListFinalised.Checked;
                                        array[130] = "@ListFinalised";
                                        sqlCommand4.Parameters.AddWithValue("@ListFinalised", value.ToString());
                                        array[131] = ", ";
                                        array[132] = "ListReturn = ";
                                        value = checkBoxCustomerListReturn.Checked;
                                        array[133] = "@ListReturn";
                                        sqlCommand4.Parameters.AddWithValue("@ListReturn", value.ToString());
                                        array[134] = ", ";
                                        array[135] = "ListPriority = ";
                                        value = checkBoxCustomerListPriority.Checked;
                                        array[136] = "@ListPriority";
                                        sqlCommand4.Parameters.AddWithValue("@ListPriority", value.ToString());
                                        array[137] = ", ";
                                        array[138] = "ListIgnore = ";
                                        value = checkBoxCustomerListIgnore.Checked;
                                        array[139] = "@ListIgnore";
                                        sqlCommand4.Parameters.AddWithValue("@ListIgnore", value.ToString());
                                        array[140] = ", ";
                                        array[141] = "ListNote = ";
                                        array[142] = "@ListNote";
                                        sqlCommand4.Parameters.AddWithValue("@ListNote", textBoxCustomerListNote.Text);
                                        array[143] = ", ";
                                        array[144] = "AssignedOurReferenceID = ";
                                        array[145] = "@AssignedOurReferenceID";
                                        // AssignedOurReferenceID is rewritten on every save, even
                                        // when unchanged. Only its timestamp depends on flag2.
                                        sqlCommand4.Parameters.AddWithValue("@AssignedOurReferenceID", GetOurReferenceIDFromName(comboBoxCustomerAssignedReference.Text) ?? "");
                                        // With flag2 true, slots 145 to 148 read
                                        // "@AssignedOurReferenceID,  DateTimeOurReferenceID =
                                        // '...', DateModified = ". Without it they read
                                        // "@AssignedOurReferenceID, DateModified = ".
                                        array[146] = ", ";
                                        // This is the optional DateTimeOurReferenceID piece,
                                        // either empty or ending in ", ".
                                        array[147] = text8;
                                        array[148] = "DateModified = ";
                                        array[149] = "@DateModified";
                                        // DateModified uses now3, the same moment passed to
                                        // HistoryAdd and HistoryAddNvarchar above.
                                        sqlCommand4.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now3) ?? "");
                                        array[150] = ", ";
                                        array[151] = "UserModified = ";
                                        array[152] = "@UserModified";
                                        // UserModified records the logged-in user's name. A null
                                        // name is sent as an empty string.
                                        sqlCommand4.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                                        // No comma goes here, because UserModified is the last SET
                                        // item before WHERE.
                                        array[153] = " ";
                                        array[154] = "WHERE CustomerID = ";
                                        array[155] = "@CustomerID";
                                        // currentCustomer is the only WHERE condition, so the
                                        // UPDATE affects the rows with that id and no others.
                                        sqlCommand4.Parameters.AddWithValue("@CustomerID", this.currentCustomer ?? "");
                                        // Slot 156 is the last slot filled, and it adds nothing to
                                        // the text.
                                        array[156] = "";
                                        // The result reads as "UPDATE Customer SET " + the
                                        // optional core fields + the remaining columns + "WHERE
                                        // CustomerID = @CustomerID".
                                        text2 = text13 + text14 + text15 + string.Concat(array);
                                        // None of the fixed pieces contain a {0} placeholder, so
                                        // this.Name is not added to the statement.
                                        sqlCommand4.CommandText = string.Format(text2, this.Name);
                                        // sqlConnection3 is opened here, a second time if the
                                        // customer-number read already ran, and closed in finally.
                                        sqlConnection3.Open();
                                        // The number of affected rows is not checked, so a missing
                                        // CustomerID passes silently.
                                        int num3 = sqlCommand4.ExecuteNonQuery();
                                    }
                                    catch (System.Data.SqlClient.SqlException ex4)
                                    {
                                        // A failed UPDATE returns before the lists, CustomerSaved,
                                        // the history flush and the activity log, so none of those
                                        // run.
                                        SqlExceptionError(ex4);
                                        return;
                                    }
                                    finally
                                    {
                                        // The connection closes whether the UPDATE succeeded or
                                        // threw.
                                        sqlConnection3.Close();
                                    }
                                }
                                // The customer combo is reloaded only when number, name or
                                // organisation number changed.
                                if (this.customerCoreDataChanged == true)
                                {
                                    // The reload runs after the UPDATE, so with Full access the
                                    // combo shows the new number and name.
                                    LoadCustomerIntoComboBox();
                                    // This message appears after the UPDATE has already stored the
                                    // other fields, because the core fields were skipped for users
                                    // without Full access.
                                    if (loggedInUser.CustomerSaveChanges != Form1.UserAccess.Full)
                                    {
                                        // ProcessStop runs before the modal message, and
                                        // ProcessStart is called again just below for the refresh.
                                        ProcessStop();
                                        // The text follows the same language fall-through as the
                                        // other messages.
                                        string text16;
                                        if (selectedLanguage == "en")
                                        {
                                            text16 = "All changed information was not saved since the user doesn't have permission.";
                                        }
                                        else if (selectedLanguage == "no")
                                        {
                                            text16 = "All endret informasjon ble ikke lagret fordi brukertillatelse mangler.";
                                        }
                                        else if (selectedLanguage == "de")
                                        {
                                            text16 = "Alle ændrede oplysninger blev ikke gemt, fordi brugertilladelse mangler.";
                                        }
                                        else if (selectedLanguage == "fi")
                                        {
                                            text16 = "Kaikki muuttuneet tiedot ei tallennettu, koska käyttäjältä ei ole lupaa.";
                                        }
                                        else
                                        {
                                            text16 = "All ändrad information sparades inte eftersom behörighet saknas.";
                                        }
                                        // The exclamation icon sets this apart from the validation
                                        // messages, because some fields were saved and others were
                                        // not.
                                        System.Windows.Forms.MessageBox.Show(string.Concat<char>(text16), this.GetMessageTitle(text16), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    }
                                }
                                // The lists, the charts (only while the sales tools form is
                                // visible), CustomerSaved, any pending history SQL and the
                                // activity log entry all run only after a successful UPDATE.
                                ProcessStart();
                                // The list row is looked up by the trimmed customer number, the
                                // same value the UPDATE stored with Full access.
                                CustomerListUpdateCurrentList(comboBoxCustomerNumber.Text.Trim(), listViewCustomerList);
                                // The advanced list is refreshed by customer id rather than by
                                // number.
                                CustomerAdvancedListUpdateCurrentList(this.currentCustomer);
                                // The charts are refreshed only while SalesToolsForm is visible,
                                // and otherwise stay as they are until their next update.
                                if (SalesToolsForm.Visible == true)
                                {
                                    UpdateSalesToolsCharts();
                                }
                                // CustomerSaved runs after both list updates and before the
                                // history flush.
                                CustomerSaved();
                                // The pending history query is run only when strHistorySqlQuery
                                // holds text.
                                if (this.strHistorySqlQuery != "")
                                {
                                    // HistoryInsertSqlQuery runs after the UPDATE, so history is
                                    // flushed only for a save that reached the database.
                                    HistoryInsertSqlQuery();
                                }
                                // The activity log always records this as an Update of the current
                                // customer.
                                InsertLogEntry(Form1.SqlTransactionType.Update, "Customer", this.currentCustomer);
                                // This ProcessStop pairs with the ProcessStart just above on the
                                // success path.
                                ProcessStop();
                                // This is the only return on the successful path. The else
                                // branches below handle the term validation failures.
                                return;
                            }
                            else
                            {
                                // This branch runs when the delivery-term id is "" or "-1". No
                                // query or history call has happened yet.
                                if (selectedLanguage == "en")
                                {
                                    text5 = "A delivery term must be selected.";
                                }
                                else if (selectedLanguage == "no")
                                {
                                    text5 = "En leveringsbetingelse må velges.";
                                }
                                else if (selectedLanguage == "de")
                                {
                                    text5 = "En leveringsbetingelse må vælges.";
                                }
                                else if (selectedLanguage == "fi")
                                {
                                    text5 = "Toimitusaika on valittava.";
                                }
                                else
                                {
                                    text5 = "Ett leveransvillkor måste vara valt.";
                                }
                                // No return is written here. Control leaves the nested branches
                                // and reaches the final return.
                                System.Windows.Forms.MessageBox.Show(string.Concat<char>(text5), this.GetMessageTitle(text5), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                        {
                            // This branch runs when the payment-term id is "" or "-1". The
                            // delivery term is not checked in that case.
                            if (selectedLanguage == "en")
                            {
                                text5 = "A payment term must be selected.";
                            }
                            else if (selectedLanguage == "no")
                            {
                                text5 = "Betalingsvilkår må velges.";
                            }
                            else if (selectedLanguage == "de")
                            {
                                text5 = "Betalingsbetingelser må vælges.";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                text5 = "Maksuehto on valittava.";
                            }
                            else
                            {
                                text5 = "Ett betalningsvillkor måste vara valt.";
                            }
                            // After this message the method ends at the final return without
                            // touching the database.
                            System.Windows.Forms.MessageBox.Show(string.Concat<char>(text5), this.GetMessageTitle(text5), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else
                {
                    // This branch runs when the number or the name is empty. The company was
                    // already checked.
                    if (selectedLanguage == "en")
                    {
                        text5 = "Customer name and number cannot be empty.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text5 = "Kundnavn og kundenummer kan ikke være tomme.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text5 = "Kunde navn og kundenummer kan ikke være tomt.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text5 = "Asiakkaan nimi ja numero eivät voi olla tyhjiä.";
                    }
                    else
                    {
                        text5 = "Kundnamn och kundnummer kan inte vara tomma.";
                    }
                    // This message is shown only after a company was chosen, because the missing
                    // company is reported first.
                    System.Windows.Forms.MessageBox.Show(string.Concat<char>(text5), this.GetMessageTitle(text5), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                // This is reached after any validation message, and also when the existence check
                // returns true.
                return;
            }
        }
    }
}
