/*
 * Drives the stock part of the main form, together with several menu and button handlers that
 * share its fields. Edits to the stock supplier, description, quantity and date fields pass a
 * focus check and reach StockTextBoxChanged, which turns on a save button. StockSaved puts those
 * fields back into a saved state that may be read-only, and the three EnabledChanged handlers
 * switch off any save or delete button that the logged-in user's flags forbid. Stock rows are read
 * from the Stock table through ConnectToDatabase, with the connection opened and closed around
 * each query. The script buttons and LoadProcessButtonSettings read PR_BU.bin in the same fixed
 * string order, so that layout must stay in step between them.
 */
using System;
using System.Linq;
using System.Threading;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.DirectoryServices;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Windows;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Resets the stock template view. StockClear runs first, then the template fields, the
        /// transaction list and the current template service key are emptied, and the balance is
        /// shown as zero in the "#Q" quantity format.
        /// </summary>
        private void StockTemplateClear()
        {
            StockClear();
            currentStockTemplateService = "";
            listViewStockTransaction.Items.Clear();
            currentStockTemplateService = "";
            textBoxStockTemplateNumber.Text = "";
            textBoxStockTemplateName.Text = "";
            textBoxStockUnit.Text = "";
            textBoxStockBalance.Text = ConvertToPrice("#Q","0", false, false);
            // The value is formatted with the currency still in the text box, so this line must
            // run before the next one clears the currency.
            textBoxStockValue.Text = ConvertToPrice(textBoxStockCurrency.Text, "0", false, false);
            textBoxStockCurrency.Text = "";
        }

        /// <summary>
        /// Returns the stock transaction fields to their saved look and decides whether they stay
        /// editable. Both save buttons are turned off. Comment and note are available only while a
        /// stock row is loaded in currentStock, and the transaction group only while a template
        /// service is selected.
        /// </summary>
        private void StockSaved()
        {
            // The saved text colour replaces whatever colour the validation helpers gave the
            // edited fields.
            comboBoxStockSupplier.ForeColor = colorSavedText;
            comboBoxStockDescription.ForeColor = colorSavedText;
            labelStockDate.ForeColor = colorSavedText;
            dateTimePickerStockDate.ForeColor = colorSavedText;
            textBoxStockQuantity.ForeColor = colorSavedText;
            if (!string.IsNullOrEmpty(currentStock))
            {
                buttonStockComment.Enabled = true;
                buttonStockNote.Enabled = true;
            }
            else
            {
                buttonStockComment.Enabled = false;
                buttonStockNote.Enabled = false;
            }
            buttonStockSaveChanges.Enabled = false;
            buttonStockSaveNew.Enabled = false;

            // Check if it is not possible to edit/delete transactions
            if (buttonStockOrder.Enabled != true)
            {
                // Reached only while the order button is disabled. The four inputs unlock only
                // when the user's TemplateRead flag is non-zero and licenseType is 33 or 55; every
                // other branch locks them and the delete button. Example: with the order button
                // enabled, the fields lock whatever rights the user has.
                if (loggedInUser.TemplateRead != 0)
                {
                    if ((licenseType == 33) || (licenseType == 55))
                    {
                        comboBoxStockSupplier.Enabled = true;
                        comboBoxStockDescription.Enabled = true;
                        textBoxStockQuantity.ReadOnly = false;
                        dateTimePickerStockDate.Enabled = true;
                        if (!string.IsNullOrEmpty(currentStock))
                        {
                            // Delete also needs a loaded row. Enabling it here still passes
                            // through buttonStockDelete_EnabledChanged, which turns it back off
                            // when TemplateDelete is 0.
                            buttonStockDelete.Enabled = true;
                        }
                        else
                        {
                            buttonStockDelete.Enabled = false;
                        }
                    }
                    else
                    {
                        comboBoxStockSupplier.Enabled = false;
                        comboBoxStockDescription.Enabled = false;
                        textBoxStockQuantity.ReadOnly = true;
                        dateTimePickerStockDate.Enabled = false;
                        buttonStockDelete.Enabled = false;
                    }
                }
                else
                {
                    comboBoxStockSupplier.Enabled = false;
                    comboBoxStockDescription.Enabled = false;
                    textBoxStockQuantity.ReadOnly = true;
                    dateTimePickerStockDate.Enabled = false;
                    buttonStockDelete.Enabled = false;
                }
            }
            else
            {
                comboBoxStockSupplier.Enabled = false;
                comboBoxStockDescription.Enabled = false;
                textBoxStockQuantity.ReadOnly = true;
                dateTimePickerStockDate.Enabled = false;
                buttonStockDelete.Enabled = false;
            }

            // Transactions can only be added under a selected template service, so the group
            // follows currentStockTemplateService.
            if (!string.IsNullOrEmpty(currentStockTemplateService))
            {
                groupBoxStockTransaction.Enabled = true;
            }
            else
            {
                groupBoxStockTransaction.Enabled = false;
            }
        }

        /// <summary>
        /// The Focused check limits change marking to edits the user makes. Text set from code
        /// while the control has no focus changes nothing here, so loading a row does not turn on a
        /// save button. The three handlers below use the same guard.
        /// </summary>
        private void comboBoxStockSupplier_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxStockSupplier.Focused == true)
            {
                ValidateComboBoxChange(comboBoxStockSupplier);
                StockTextBoxChanged();
            }
        }
        private void comboBoxStockDescription_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxStockDescription.Focused == true)
            {
                ValidateComboBoxChange(comboBoxStockDescription);
                StockTextBoxChanged();
            }
        }
        private void textBoxStockQuantity_TextChanged(object sender, EventArgs e)
        {
            if (textBoxStockQuantity.Focused == true)
            {
                ValidateTextBoxChange(textBoxStockQuantity);
                StockTextBoxChanged();
                // The quantity box also goes through PriceTextChanged, as the price fields do.
                PriceTextChanged(textBoxStockQuantity);
            }
        }
        private void dateTimePickerStockDate_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerStockDate.Focused == true)
            {
                ValidateLabelChange(labelStockDate);
                StockTextBoxChanged();
            }
        }
        /// <summary>
        /// Chooses which save button a stock edit turns on. A quantity that converts to within
        /// ±0.00001 of zero counts as zero and switches off Save Changes. Otherwise a loaded row
        /// (currentStock set) turns on Save Changes and a new row turns on Save New. Example: a
        /// quantity of 2.5 on a loaded row turns on Save Changes, while 0.000004 switches it off.
        /// </summary>
        private void StockTextBoxChanged()
        {
            // The narrow band around zero avoids comparing the converted double exactly with 0.
            if (ConvertPriceFromStringToDouble(textBoxStockQuantity.Text) < 0.00001 && ConvertPriceFromStringToDouble(textBoxStockQuantity.Text) > -0.00001)
            {
                buttonStockSaveChanges.Enabled = false;
            }
            else if (!string.IsNullOrEmpty(currentStock))
            {
                buttonStockSaveChanges.Enabled = true;
            }
            else
            {
                buttonStockSaveNew.Enabled = true;
            }
        }

        /// <summary>
        /// Rewrites the quantity in the "#Q" format when the user leaves the box, so it matches the
        /// style that StockListUpdateCurrentList shows in the list.
        /// </summary>
        private void textBoxStockQuantity_Leave(object sender, EventArgs e)
        {
            textBoxStockQuantity.Text = ConvertToPrice("#Q", textBoxStockQuantity.Text, false, false);
        }

        /// <summary>
        /// Refreshes the columns of rows in a stock list from the Stock table. An empty strCheck
        /// refreshes every row; otherwise only rows whose first-column text, the StockID, equals it
        /// are refreshed. Each matching row gets its own query. The finally block closes the
        /// connection after each query, so the next pass can open it again. A row with no match in
        /// the table keeps its old text.
        /// </summary>
        private void StockListUpdateCurrentList(string strCheck, ListView listView)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (strCheck == listView.Items[i].Text || strCheck == "")
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string strComm = "";
                        strComm = "SELECT " +
                                  " Stock.StockID, " +
                                  " Stock.OrderServiceID, " +
                                  " Stock.Date, " +
                                  " Stock.Quantity, " +
                                  " Stock.Supplier, " +
                                  " Stock.Description " +
                                  "FROM " +
                                  "Stock " +
                                  "WHERE StockID = @StockID";
                        // The command text has no format placeholders, so string.Format returns it
                        // unchanged.
                        sqlCommand.CommandText = string.Format((string)strComm, (object)this.Name);
                        sqlCommand.Parameters.AddWithValue("@StockID", listView.Items[i].Text);
                        sqlConnection.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            // StockID selects a single row, so only the first result is read.
                            sqlDataReader.Read();

                            // Each list row needs at least six sub-items. Indexes 1 to 5 take the
                            // short date, the quantity in "#Q" format, the status text from
                            // CheckOrderServiceStatus, the supplier and the description.
                            DateTime date = Convert.ToDateTime(sqlDataReader["Date"].ToString());
                            listView.Items[i].SubItems[1].Text = date.ToShortDateString();
                            listView.Items[i].SubItems[2].Text = ConvertToPrice("#Q", sqlDataReader["Quantity"].ToString(), false, false);
                            listView.Items[i].SubItems[3].Text = CheckOrderServiceStatus(sqlDataReader["OrderServiceID"].ToString());
                            listView.Items[i].SubItems[4].Text = sqlDataReader["Supplier"].ToString();
                            listView.Items[i].SubItems[5].Text = sqlDataReader["Description"].ToString();

                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // A database error is reported once and ends the loop, so the remaining
                        // rows keep their old values.
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Recomputes the stock layout whenever this panel changes size.
        /// </summary>
        private void splitContainer16_Panel2_SizeChanged(object sender, EventArgs e)
        {
            ResizeStockSplitContainer();
        }

        /// <summary>
        /// Opens the comments form for the loaded stock row. The row id goes through Module1.g_int
        /// and the value 9 through Module1.g_int2. currentStock must hold text that Convert.ToInt64
        /// can parse, otherwise the conversion throws.
        /// </summary>
        private void buttonStockComment_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentStock))
            {
                Module1.g_int = Convert.ToInt64(currentStock);
                Module1.g_int2 = 9;
                currentAction = Action.Comments;
                MakeFormVisible(CommentsForm);
            }
        }

        /// <summary>
        /// Opens the note form bound to the loaded row of the Stock table, passed as table name and
        /// row id.
        /// </summary>
        private void buttonStockNote_Click(object sender, EventArgs e)
        {
            if (currentStock != "")
            {
                NoteForm.tableName = "Stock";
                NoteForm.tableID = currentStock;
                currentAction = Action.Note;
                MakeFormVisible(NoteForm);
            }
        }

        /// <summary>
        /// Unlike the stock handlers, these two run without a focus check, so text set from code
        /// also goes through validation and the template change logic.
        /// </summary>
        private void comboBoxTemplateServiceSupplier_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxTemplateServiceSupplier);
            TemplateServiceTextBoxChanged();
        }

        private void comboBoxTemplateAgreementSupplier_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxTemplateAgreementSupplier);
            TemplateAgreementTextBoxChanged();
        }

        /// <summary>
        /// Formats the template service value on StockInfoForm using the currency chosen in
        /// comboBoxTemplateServiceCurrency on this form.
        /// </summary>
        private void textBoxTemplateServiceValue_Leave(object sender, EventArgs e)
        {
            StockInfoForm.textBoxTemplateServiceValue.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, StockInfoForm.textBoxTemplateServiceValue.Text, false, false);
        }

        /// <summary>
        /// The order point is a quantity, so it takes the same "#Q" format as the other quantity
        /// fields.
        /// </summary>
        private void textBoxTemplateServiceOrderPoint_Leave(object sender, EventArgs e)
        {
            StockInfoForm.textBoxTemplateServiceOrderPoint.Text = ConvertToPrice("#Q", StockInfoForm.textBoxTemplateServiceOrderPoint.Text, false, false);
        }

        /// <summary>
        /// Overrides any attempt to enable Save New. When Enabled changes, a TemplateSaveNew flag
        /// of 0 under license type 33 or 55 forces the button off. Forcing it off raises this event
        /// a second time; that pass finds the button already off and sets nothing new, so no loop
        /// follows. Under other license types the button keeps whatever state it was given.
        /// </summary>
        private void buttonStockSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.TemplateSaveNew == 0)
            {
                if ((licenseType == 33) || (licenseType == 55))
                {
                    buttonStockSaveNew.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Applies the same rule to Save Changes, driven by the user's TemplateSaveChanges flag.
        /// </summary>
        private void buttonStockSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.TemplateSaveChanges == 0)
            {
                if ((licenseType == 33) || (licenseType == 55))
                {
                    buttonStockSaveChanges.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Applies the same rule to Delete, driven by TemplateDelete. StockSaved depends on this
        /// handler when it enables the button.
        /// </summary>
        private void buttonStockDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.TemplateDelete == 0)
            {
                if ((licenseType == 33) || (licenseType == 55))
                {
                    buttonStockDelete.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Moves from the loaded stock row to the order service it belongs to. It reads the row's
        /// OrderServiceID, loads that order service and shows it on the order tab.
        /// </summary>
        private void buttonStockOrder_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentStock))
            {
                SqlConnection databaseConnection = new SqlConnection();
                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                string orderServiceID = "";
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string strComm = "";
                    strComm = "SELECT " +
                              " OrderServiceID " +
                              "FROM " +
                              "Stock " +
                              "WHERE Stock.StockID = @StockID";
                    sqlCommand.CommandText = string.Format((string)strComm, (object)this.Name);
                    sqlCommand.Parameters.AddWithValue("@StockID", currentStock);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        orderServiceID = sqlDataReader["OrderServiceID"].ToString();
                    }
                    else
                    {
                        MessageBox.Show("Could not find the selected Stock item", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    // A database error returns at once, so no navigation happens.
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }

                // This step is also reached when no stock row was found; orderServiceID then stays
                // empty and the filter compares against an empty id. The inner tab is selected
                // before the main tab, so the order page opens on the service tab.
                LoadSelectedOrderService(" OrderService.OrderServiceID = '" + orderServiceID + "'");
                tabControlOrder.SelectedTab = tabPageOrderService;
                tabControlMain.SelectedTab = tabPageOrder;
            }
        }

        /// <summary>
        /// Opens the shared standard list form with the "StockDescription" list loaded.
        /// </summary>
        private void toolStripMenuItemStockDescription_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("StockDescription");
            MakeFormVisible(StandardListForm);
        }

        /// <summary>
        /// Starts the external program of one of the four script buttons, filling its placeholders
        /// from the customer fields. The button's Name chooses the slot: a name containing "1"
        /// takes the first program and argument pair, and so on. PR_BU.bin holds one leading string
        /// and then four groups of enabled flag, button text, program and arguments. Every string
        /// is read in order, so each skipped ReadString keeps the reader aligned.
        /// </summary>
        private void buttonScript_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            //load scripts
            BinaryReader br;
            string script = "", script2 = "";
            FileStream fs = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // The read is tried up to maxLoadAttempts times, with timeBetweenSaveLoad
                    // between tries. A missing file ends the click without a message.
                    fs = new FileStream(binDirectory + "PR_BU.bin", FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(fs);
                    // Skips the leading string and script 1's enabled flag and button text.
                    br.ReadString();
                    br.ReadString();
                    br.ReadString();
                    if (b.Name.Contains("1"))//script 1
                    {
                        script = br.ReadString();
                        script2 = br.ReadString();
                    }
                    else
                    {
                        br.ReadString();
                        br.ReadString(); ;
                    }
                    // Skips the enabled flag and button text of script 2; the same pair comes
                    // before slots 3 and 4.
                    br.ReadString();
                    br.ReadString();
                    if (b.Name.Contains("2"))//script 2
                    {
                        script = br.ReadString();
                        script2 = br.ReadString();
                    }
                    else
                    {
                        br.ReadString();
                        br.ReadString(); ;
                    }
                    br.ReadString();
                    br.ReadString();
                    if (b.Name.Contains("3"))//script 3
                    {
                        script = br.ReadString();
                        script2 = br.ReadString();
                    }
                    else
                    {
                        br.ReadString();
                        br.ReadString(); ;
                    }
                    br.ReadString();
                    br.ReadString();
                    if (b.Name.Contains("4"))//script 4
                    {
                        script = br.ReadString(); ;
                        script2 = br.ReadString();
                    }
                    else
                    {
                        br.ReadString();
                        br.ReadString(); ;
                    }
                    // All seventeen strings have been read at this point, so no further attempt is
                    // made. The finally block still closes the stream.
                    break;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fs is null when the FileStream constructor itself failed. The empty
                        // catch absorbs that case, and also the second close that the finally
                        // block makes.
                        fs.Close();
                    }
                    catch (Exception) { }
                    if (ex is FileNotFoundException)
                    {
                        return;
                    }
                    else
                    {
                        Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception) { }
                }
            }
            // Each placeholder is replaced with the matching customer field; the TRIM- forms pass
            // the field through TrimString first. Example: with customer number "556 123-45",
            // "%TRIM-NUMBER%" becomes "55612345" and "%NUMBER%" keeps the space and hyphen.
            // string.Replace with two strings matches ordinally, so placeholders must be upper
            // case.
            script = script.Replace("%NAME%", comboBoxCustomerName.Text)
                .Replace("%CUSTOMERNAME%", comboBoxCustomerName.Text)
                .Replace("%NUMBER%", comboBoxCustomerNumber.Text)
                .Replace("%CUSTOMERNUMBER%", comboBoxCustomerNumber.Text)
                .Replace("%ORGNR%", comboBoxCustomerOrganisationNumber.Text)
                .Replace("%ORGANISATIONNUMBER%", comboBoxCustomerOrganisationNumber.Text)
                .Replace("%CUSTOMERORGANISATIONNUMBER%", comboBoxCustomerOrganisationNumber.Text)
                .Replace("%PHONE%", textBoxCustomerPhone.Text)
                .Replace("%PHONENUMBER%", textBoxCustomerPhone.Text)
                .Replace("%FAX%", textBoxCustomerFax.Text)
                .Replace("%FAXNUMBER%", textBoxCustomerFax.Text)
                .Replace("%EMAIL%", textBoxCustomerEmail.Text)
                .Replace("%WEB%", textBoxCustomerWeb.Text)
                .Replace("%CAMPAIGN%", comboBoxCustomerCampaign.Text)
                .Replace("%TRIM-NAME%", TrimString(comboBoxCustomerName.Text))
                .Replace("%TRIM-CUSTOMERNAME%", TrimString(comboBoxCustomerName.Text))
                .Replace("%TRIM-NUMBER%", TrimString(comboBoxCustomerNumber.Text))
                .Replace("%TRIM-CUSTOMERNUMBER%", TrimString(comboBoxCustomerNumber.Text))
                .Replace("%TRIM-ORGNR%", TrimString(comboBoxCustomerOrganisationNumber.Text))
                .Replace("%TRIM-ORGANISATIONNUMBER%", TrimString(comboBoxCustomerOrganisationNumber.Text))
                .Replace("%TRIM-CUSTOMERORGANISATIONNUMBER%", TrimString(comboBoxCustomerOrganisationNumber.Text))
                .Replace("%TRIM-PHONE%", TrimString(textBoxCustomerPhone.Text))
                .Replace("%TRIM-PHONENUMBER%", TrimString(textBoxCustomerPhone.Text))
                .Replace("%TRIM-FAX%", TrimString(textBoxCustomerFax.Text))
                .Replace("%TRIM-FAXNUMBER%", TrimString(textBoxCustomerFax.Text))
                .Replace("%TRIM-EMAIL%", TrimString(textBoxCustomerEmail.Text))
                .Replace("%TRIM-WEB%", TrimString(textBoxCustomerWeb.Text))
                .Replace("%TRIM-CAMPAIGN%", TrimString(comboBoxCustomerCampaign.Text));
            // The argument string takes the same placeholders except the two campaign ones, which
            // stay as literal text here.
            script2 = script2.Replace("%NAME%", comboBoxCustomerName.Text)
                .Replace("%CUSTOMERNAME%", comboBoxCustomerName.Text)
                .Replace("%NUMBER%", comboBoxCustomerNumber.Text)
                .Replace("%CUSTOMERNUMBER%", comboBoxCustomerNumber.Text)
                .Replace("%ORGNR%", comboBoxCustomerOrganisationNumber.Text)
                .Replace("%ORGANISATIONNUMBER%", comboBoxCustomerOrganisationNumber.Text)
                .Replace("%CUSTOMERORGANISATIONNUMBER%", comboBoxCustomerOrganisationNumber.Text)
                .Replace("%PHONE%", textBoxCustomerPhone.Text)
                .Replace("%PHONENUMBER%", textBoxCustomerPhone.Text)
                .Replace("%FAX%", textBoxCustomerFax.Text)
                .Replace("%FAXNUMBER%", textBoxCustomerFax.Text)
                .Replace("%EMAIL%", textBoxCustomerEmail.Text)
                .Replace("%WEB%", textBoxCustomerWeb.Text)
                .Replace("%TRIM-NAME%", TrimString(comboBoxCustomerName.Text))
                .Replace("%TRIM-CUSTOMERNAME%", TrimString(comboBoxCustomerName.Text))
                .Replace("%TRIM-NUMBER%", TrimString(comboBoxCustomerNumber.Text))
                .Replace("%TRIM-CUSTOMERNUMBER%", TrimString(comboBoxCustomerNumber.Text))
                .Replace("%TRIM-ORGNR%", TrimString(comboBoxCustomerOrganisationNumber.Text))
                .Replace("%TRIM-ORGANISATIONNUMBER%", TrimString(comboBoxCustomerOrganisationNumber.Text))
                .Replace("%TRIM-CUSTOMERORGANISATIONNUMBER%", TrimString(comboBoxCustomerOrganisationNumber.Text))
                .Replace("%TRIM-PHONE%", TrimString(textBoxCustomerPhone.Text))
                .Replace("%TRIM-PHONENUMBER%", TrimString(textBoxCustomerPhone.Text))
                .Replace("%TRIM-FAX%", TrimString(textBoxCustomerFax.Text))
                .Replace("%TRIM-FAXNUMBER%", TrimString(textBoxCustomerFax.Text))
                .Replace("%TRIM-EMAIL%", TrimString(textBoxCustomerEmail.Text))
                .Replace("%TRIM-WEB%", TrimString(textBoxCustomerWeb.Text));
            try
            {
                // An argument string that is blank after trimming starts the program with no
                // arguments.
                if (script2.Trim() != "")
                {
                    Process.Start(script, script2);
                }
                else
                {
                    Process.Start(script);
                }
            }
            catch (Exception ex)
            {
                // Any failure to start the program is shown with a message in the selected
                // language. A language code not listed here gets the Swedish text.
                string userText = "";
                if (selectedLanguage == "en")
                {
                    userText = "The following errors occurred";
                }
                else if (selectedLanguage == "no")
                {
                    userText = "Følgende feil oppstod";
                }
                else if (selectedLanguage == "de")
                {
                    userText = "Følgende fejl opstod";
                }
                else if (selectedLanguage == "fi")
                {
                    userText = "Seuraavat virheet ilmenivät";
                }
                else //Swedish
                {
                    userText = "Följande fel inträffade";
                }

                MessageBox.Show(userText + ":\r\n\r\n" +
                ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes hyphens, tabs, spaces, commas and semicolons for the TRIM- placeholders.
        /// Example: "12-34; 56" becomes "123456".
        /// </summary>
        private string TrimString(string str)
        {
            string empty = "";
            return str.Replace("-", empty).Replace("\t", empty).Replace(" ", empty).Replace(",", empty).Replace(";", empty);
        }

        /// <summary>
        /// Tells the user when no active customer template exists, since importing customers needs
        /// one. The method only informs: the import handlers open the import form afterwards in
        /// either case.
        /// </summary>
        private void CheckIfCustomerTemplateExists()
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strComm = "";
                // COUNT always returns exactly one row, so count is 0 only when no template has
                // Active set to 'True'.
                strComm = "SELECT COUNT (CustomerTemplateID) AS 'COUNT' FROM CustomerTemplate WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format((string)strComm, (object)this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                int count = 0;
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    count = Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                }
                if (count == 0)
                {
                    //User information
                    string userText = "";
                    if (selectedLanguage == "en")
                    {
                        userText = "A customer template must be created before customers can be imported.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        userText = "En kundemal må opprettes før kundene kan importeres.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        userText = "En kundeskabelon skal oprettes, før kunderne kan importeres.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        userText = "Asiakkaan malli on luotava ennen asiakkaiden tuontia.";
                    }
                    else //Swedish
                    {
                        userText = "En kundmall måste skapas innan kunder kan importeras.";
                    }
                    MessageBox.Show(userText, GetMessageTitle(userText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex, false);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Sets the import type and opens the import form. The template check runs only while the
        /// form's template combo box is empty. The two handlers below do the same with their own
        /// import types.
        /// </summary>
        private void ToolStripMenuItemImportOrderAgreement_Click(object sender, EventArgs e)
        {
            currentAction = Action.ImportFromFile;
            ImportFromFileForm.importType = "CustomerOrderServiceAgreement";
            if (ImportFromFileForm.comboBoxTemplate.Text == "")
            {
                CheckIfCustomerTemplateExists();
            }
            MakeFormVisible(ImportFromFileForm);
        }

        private void ToolStripMenuItemImportOrderService_Click(object sender, EventArgs e)
        {
            currentAction = Action.ImportFromFile;
            ImportFromFileForm.importType = "CustomerOrderService";
            if (ImportFromFileForm.comboBoxTemplate.Text == "")
            {
                CheckIfCustomerTemplateExists();
            }
            MakeFormVisible(ImportFromFileForm);
        }

        private void ToolStripMenuItemImportOrderFee_Click(object sender, EventArgs e)
        {
            currentAction = Action.ImportFromFile;
            ImportFromFileForm.importType = "CustomerOrderFee";
            if (ImportFromFileForm.comboBoxTemplate.Text == "")
            {
                CheckIfCustomerTemplateExists();
            }
            MakeFormVisible(ImportFromFileForm);
        }

        /// <summary>
        /// Opens the form where the process buttons are edited.
        /// </summary>
        private void ToolStripMenuItemProcessButtons_Click(object sender, EventArgs e)
        {
            currentAction = Action.ProcessButtons;
            MakeFormVisible(ProcessButtonsForm);
        }

        /// <summary>
        /// Shows or hides the four script buttons and sets their captions from PR_BU.bin, reading
        /// strings in the same order as buttonScript_Click. Program and argument strings are read
        /// only to move past them. Returns true once the whole file is read, and false when the
        /// file is missing or every attempt fails.
        /// </summary>
        private bool LoadProcessButtonSettings()
        {
            BinaryReader br;
            FileStream fs = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    fs = new FileStream(binDirectory + "PR_BU.bin", FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(fs);
                    br.ReadString();
                    // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other
                    // text throws FormatException, which counts as a failed attempt and is retried
                    // after the pause. Buttons already set before the failure keep those values.
                    buttonScript1.Visible = Convert.ToBoolean(br.ReadString()); //script1 enabled
                    buttonScript1.Text = br.ReadString();//script1 button text
                    br.ReadString();//script 1
                    br.ReadString();//script1 args
                    buttonScript2.Visible = Convert.ToBoolean(br.ReadString()); //script2 enabled
                    buttonScript2.Text = br.ReadString();//script2 button text
                    br.ReadString();//script 2
                    br.ReadString();//script2 args
                    buttonScript3.Visible = Convert.ToBoolean(br.ReadString()); //script3 enabled
                    buttonScript3.Text = br.ReadString();//script3 button text
                    br.ReadString();//script 3
                    br.ReadString();//script3 args
                    buttonScript4.Visible = Convert.ToBoolean(br.ReadString()); //script4 enabled
                    buttonScript4.Text = br.ReadString();//script4 button text
                    br.ReadString();//script 4
                    br.ReadString();//script4 args
                    fs.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fs is null when opening failed, and the empty catch absorbs that case.
                        fs.Close();
                    }
                    catch (Exception) { }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the add-order form targeting the customers selected in the current list. The wait
        /// form is hidden before the add-order form is shown.
        /// </summary>
        private void ToolStripMenuItemAddOrderToCustomer_Click(object sender, EventArgs e)
        {
            currentAction = Action.AddOrder;
            AddOrderForm.targetTable = AddOrder.TargetTable.Customer;
            AddOrderForm.tableID = GetCustomerArrayFromSelectedListView();
            WaitFormHide();
            MakeFormVisible(AddOrderForm);
        }

        /// <summary>
        /// Opens the add-order form for the selected bills. GetBillArrayFromSelectedListView(false)
        /// leaves empty entries for bills that cannot take orders. The loop sets emptyList to true
        /// at the first non-empty id, so true means at least one bill can take orders. Example:
        /// {"", "1042"} opens the form, while {"", ""} shows the finalised-invoice message instead.
        /// </summary>
        private void ToolStripMenuItemAddOrderToBill_Click(object sender, EventArgs e)
        {
            currentAction = Action.AddOrder;
            AddOrderForm.targetTable = AddOrder.TargetTable.Bill;
            AddOrderForm.tableID = GetBillArrayFromSelectedListView(false);
            //check if any bill in the selection is available
            bool emptyList = false;
            for (int i = 0; i < AddOrderForm.tableID.Length; i++)
            {
                if (AddOrderForm.tableID[i] != "")
                {
                    emptyList = true;
                    break;
                }
            }
            WaitFormHide();
            if (emptyList == true)
            {
                MakeFormVisible(AddOrderForm);
            }
            else
            {
                //User information
                string userText = "";
                if (selectedLanguage == "en")
                {
                    userText = "The list contains only finalised invoices. New orders can only be added to invoices that are not finalised.";
                }
                else if (selectedLanguage == "no")
                {
                    userText = "Listen inneholder bare fullførte fakturaer. Nye ordrer kan bare legges til fakturaer som ikke er fullført.";
                }
                else if (selectedLanguage == "de")
                {
                    userText = "Listen indeholder kun afsluttede fakturaer. Nye ordrer kan kun føjes til fakturaer, der ikke er afsluttede.";
                }
                else if (selectedLanguage == "fi")
                {
                    userText = "Luettelo sisältää vain valmiit laskut. Uudet tilaukset voidaan lisätä vain laskuihin, joita ei ole viimeistelty.";
                }
                else //Swedish
                {
                    userText = "Listan innehåller bara slutförda fakturor. Ny order kan endast läggas till fakturor som inte är slutförda.";
                }
                MessageBox.Show(userText, GetMessageTitle(userText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Follows the same flow for reminder bills, with BillRemind as the target table and the
        /// same message when no usable bill remains.
        /// </summary>
        private void ToolStripMenuItemAddOrderToBillRemind_Click(object sender, EventArgs e)
        {
            currentAction = Action.AddOrder;
            AddOrderForm.targetTable = AddOrder.TargetTable.BillRemind;
            AddOrderForm.tableID = GetBillArrayFromSelectedListView(false);
            //check if any bill in the selection is available
            bool emptyList = false;
            for (int i = 0; i < AddOrderForm.tableID.Length; i++)
            {
                if (AddOrderForm.tableID[i] != "")
                {
                    emptyList = true;
                    break;
                }
            }
            WaitFormHide();
            if (emptyList == true)
            {
                MakeFormVisible(AddOrderForm);
            }
            else
            {
                //User information
                string userText = "";
                if (selectedLanguage == "en")
                {
                    userText = "The list contains only finalised invoices. New orders can only be added to invoices that are not finalised.";
                }
                else if (selectedLanguage == "no")
                {
                    userText = "Listen inneholder bare fullførte fakturaer. Nye ordrer kan bare legges til fakturaer som ikke er fullført.";
                }
                else if (selectedLanguage == "de")
                {
                    userText = "Listen indeholder kun afsluttede fakturaer. Nye ordrer kan kun føjes til fakturaer, der ikke er afsluttede.";
                }
                else if (selectedLanguage == "fi")
                {
                    userText = "Luettelo sisältää vain valmiit laskut. Uudet tilaukset voidaan lisätä vain laskuihin, joita ei ole viimeistelty.";
                }
                else //Swedish
                {
                    userText = "Listan innehåller bara slutförda fakturor. Ny order kan endast läggas till fakturor som inte är slutförda.";
                }
                MessageBox.Show(userText, GetMessageTitle(userText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Shows the stock info form and moves focus to its Close button.
        /// </summary>
        private void buttonTemplateServiceStock_Click(object sender, EventArgs e)
        {
            MakeFormVisible(StockInfoForm);
            StockInfoForm.buttonClose.Focus();
        }

        /// <summary>
        /// Reloads the list view named by currentListView between ProcessStart and ProcessStop.
        /// When currentListView is None, nothing runs. Most lists receive "" so that every row is
        /// refreshed.
        /// </summary>
        private void RefreshListView()
        {
            if (currentListView != SelectedListView.None)
            {
                ProcessStart();
                switch (currentListView)
                {
                    case SelectedListView.OrderAgreement:
                        OrderAgreementListUpdateCurrentList("", listViewOrderAgreement);
                        break;
                    case SelectedListView.OrderService:
                        OrderServiceListUpdateCurrentList("", listViewOrderService);
                        break;
                    case SelectedListView.OrderFee:
                        OrderFeeListUpdateCurrentList("", listViewOrderFee);
                        break;
                    // Customer refreshes both the plain customer list and the advanced customer
                    // list.
                    case SelectedListView.Customer:
                        CustomerListUpdateCurrentList("", listViewCustomerList);
                        CustomerAdvancedListUpdateCurrentList("");
                        break;
                    case SelectedListView.Bill:
                        BillListUpdateCurrentList("", listViewBill);
                        break;
                    case SelectedListView.BillRemind:
                        BillRemindListUpdateCurrentList("", listViewBillRemind);
                        break;
                    case SelectedListView.CreditBill:
                        CreditBillListUpdateCurrentList("", listViewCreditBill);
                        break;
                    case SelectedListView.TemplateAgreement:
                        TemplateAgreementListUpdate();
                        break;
                    case SelectedListView.TemplateService:
                        TemplateServiceListUpdate();
                        break;
                    case SelectedListView.TemplateFee:
                        TemplateFeeListUpdate();
                        break;
                    // Payment passes currentPayment rather than "" as the row filter.
                    case SelectedListView.Payment:
                        PaymentListUpdateCurrentList(currentPayment, listViewPayment);
                        break;
                    case SelectedListView.Offer:
                        OfferListUpdateCurrentList("", listViewOffer);
                        break;
                    case SelectedListView.Document:
                        DocumentListUpdateCurrentList("", listViewDocument);
                        break;
                    case SelectedListView.Agreement:
                        AgreementListUpdateCurrentList("", listViewAgreementDocument);
                        break;
                    case SelectedListView.CancelConfirm:
                        CancelConfirmListUpdateCurrentList("", listViewCancelConfirm);
                        break;
                    // StockTemplate uses the same template service refresh as TemplateService.
                    case SelectedListView.StockTemplate:
                        TemplateServiceListUpdate();
                        break;
                    case SelectedListView.MainTicket:
                        MainTicketListUpdateCurrentList("", listViewMainTicket);
                        break;
                }
                ProcessStop();
            }
        }
        /// <summary>
        /// Toggles scheduled import from the menu item. Turning it on leaves the item checked even
        /// when StartAutomaticImport returns false; in that case the user is told the import starts
        /// at the next login.
        /// </summary>
        private void ToolStripMenuItemImportAutomatic_Click(object sender, EventArgs e)
        {
            //toggle having scheduled import active
            if (ToolStripMenuItemImportAutomatic.Checked == true)
            {
                ToolStripMenuItemImportAutomatic.Checked = false;
                ImportFromFileForm.StopAutomaticImport();
            }
            else
            {
                ToolStripMenuItemImportAutomatic.Checked = true;
                if (ImportFromFileForm.StartAutomaticImport() == false)
                {
                    //User information
                    string userText = "";
                    if (selectedLanguage == "en")
                    {
                        userText = "Scheduled import will start at next login.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        userText = "Planlagt import starter ved neste innlogging.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        userText = "Planlagt import starter ved næste login.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        userText = "Ajoitettu tuonti alkaa seuraavan kirjautumisen yhteydessä.";
                    }
                    else //Swedish
                    {
                        userText = "Schemalagd import kommer att starta vid nästa inloggning.";
                    }
                    MessageBox.Show(userText, GetMessageTitle(userText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Uses the same refresh as the shared routine above.
        /// </summary>
        private void toolStripMenuItemRefresh_Click(object sender, EventArgs e)
        {
            RefreshListView();
        }

        /// <summary>
        /// Reloads the customer combo box, bracketed by ProcessStart and ProcessStop like the list
        /// refresh.
        /// </summary>
        private void ToolStripMenuItemCustomerRefresh_Click(object sender, EventArgs e)
        {
            ProcessStart();
            LoadCustomerIntoComboBox();
            ProcessStop();
        }
    }
}
