/*
 * Manages the service templates in the main form's editor. It saves an edited TemplateService row
 * after checking it, soft-deletes a row by setting Active to 'False', clears the editor, and
 * refreshes the template list views and the order form's service combo box from the database. A
 * save first records each field whose ForeColor equals colorChangedText as a history entry under
 * one history ID, then writes every field in one UPDATE, and then refreshes the lists either fully
 * or row by row. currentTemplateService holds the ID of the row being edited and must still be set
 * when the log entry is written, so clearing comes last. boolChangeText is set false while code
 * fills the fields, and the number and name handlers test it. Each database step opens the
 * connection from ConnectToDatabase around one command and closes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi {
    public partial class Form1 : Form {
        /// <summary>
        /// Saves the edited template in a fixed order: VAT check, a check that number and name are
        /// present, a duplicate-number check, one history entry per changed field, the UPDATE, the
        /// list refresh, the saved state, the history query, the stock template refresh, the VAT
        /// save and finally the log entry. An SQL error in either database step returns at once, so
        /// none of the later steps run.
        /// </summary>
        private void TemplateServiceSaveChanges() {
            // An empty VAT combo stops the save with only a message. No history, database or list
            // work happens on this path.
            if (string.IsNullOrEmpty(comboBoxTemplateServiceVat.Text)) { //  if not valid Vat
                #region MessageVatNotSelected
                // The message is picked by selectedLanguage. Any value other than the four codes
                // tested falls to the last branch.
                string strMessageBoxMessage = "";
                if (selectedLanguage == "en") {
                    strMessageBoxMessage = "VAT-rate must be selected.";
                } else if (selectedLanguage == "no") {
                    strMessageBoxMessage = "Momsverdien må velges.";
                } else if (selectedLanguage == "de") {
                    strMessageBoxMessage = "Moms sats skal vælges.";
                } else if (selectedLanguage == "fi") {
                    strMessageBoxMessage = "Arvonlisäverokanta on valittava.";
                } else {
                    strMessageBoxMessage = "Momssats måste väljas.";
                }
                // This is an information box with only an OK button, and after it the method ends
                // because the rest is in the else branch.
                MessageBox.Show(strMessageBoxMessage, GetMessageTitle(strMessageBoxMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                #endregion MessageVatNotSelected
            } else {
                string strMessage = "", strSqlQuery = "";
                SqlCommand sqlCommand;
                SqlDataReader sqlDataReader;
                DateTime dateTime;
                // The new SqlConnection is replaced straight away by the one from
                // ConnectToDatabase. That same object is opened and closed again for the duplicate
                // check and for the UPDATE.
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);
                // Set only when the number or the name changed. Both those values are shown in the
                // lists and the combos, so the flag later forces the combo reload and the full
                // list rebuild.
                bool boolPriceTemplateChanged = false;
                string strHistoryID;
                // A number or name that is empty or only whitespace skips the whole save and
                // reaches the return in the else branch, before ProcessStart, so no ProcessStop is
                // needed there.
                if (!string.IsNullOrEmpty(textBoxTemplateServiceNumber.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateServiceName.Text.Trim())) {
                    // An empty currency is filled from GetDefaultCurrency before anything is
                    // written, and the UPDATE below sends that filled-in text.
                    if (string.IsNullOrEmpty(comboBoxTemplateServiceCurrency.Text)) {
                        comboBoxTemplateServiceCurrency.Text = GetDefaultCurrency();
                    }
                    // Paired with ProcessStop on the duplicate-number return and at the end of a
                    // successful save.
                    ProcessStart();
                    #region CheckForDuplicateNumber
                    try {
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        strSqlQuery = "";
                        // The row being edited is excluded, so saving a template under its own
                        // number does not conflict with itself. Only active rows count, so the
                        // number of a soft-deleted row can be reused. Example: editing row 7 with
                        // number 100 finds nothing when only row 7 has 100, but stops if active
                        // row 9 also has 100.
                        strSqlQuery = "SELECT TemplateServiceID FROM TemplateService WHERE Active = 'True' AND Number = @Number AND TemplateServiceID != @TemplateServiceID";
                        // The query has no format placeholder, so String.Format returns it as
                        // written.
                        sqlCommand.CommandText = String.Format(strSqlQuery, this.Name);
                        sqlCommand.Parameters.AddWithValue("@Number", textBoxTemplateServiceNumber.Text.Trim());
                        // A null ID is sent as an empty string, which excludes no active row, so
                        // any active row with this number blocks the save.
                        sqlCommand.Parameters.AddWithValue("@TemplateServiceID", currentTemplateService ?? "");
                        sqlConnection.Open();
                        sqlDataReader = sqlCommand.ExecuteReader();
                        // The first matching row is enough to refuse the save.
                        if (sqlDataReader.HasRows && sqlDataReader.Read()) { //  en produkt med detta nummer finns redan
                            string strExistingID = sqlDataReader["TemplateServiceID"].ToString();
                            strMessage = "";
                            if (selectedLanguage == "en") {
                                strMessage = "A product with the same number already exists.";
                            } else if (selectedLanguage == "no") {
                                strMessage = "Et produkt med samme nummer eksisterer allerede.";
                            } else if (selectedLanguage == "de") {
                                strMessage = "Der findes allerede et produkt med samme nummer.";
                            } else if (selectedLanguage == "fi") {
                                strMessage = "Saman numeron sisältävä tuote on jo olemassa.";
                            } else {
                                strMessage = "En produkt med samma nummer finns redan.";
                            }
                            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Closes the connection and stops the process state before returning.
                            // The finally block still runs and closes the connection again.
                            sqlConnection.Close();
                            ProcessStop();
                            return;
                        }
                    } catch (SqlException ex) {
                        // SqlExceptionError reports the error. The finally block closes the
                        // connection, and nothing after this point runs.
                        SqlExceptionError(ex);
                        return;
                    } finally {
                        sqlConnection.Close();
                    }
                    #endregion CheckForDuplicateNumber
                    // One timestamp is shared by every history entry and by DateModified, so they
                    // all carry the same time.
                    dateTime = DateTime.Now;
                    // The ID returned here groups all the field entries of this save under one
                    // history record.
                    strHistoryID = HistoryAdd(dateTime, "TemplateService", currentTemplateService);
                    // A field counts as changed only when its ForeColor equals colorChangedText.
                    // Fields that are not marked get no history entry, but the UPDATE still writes
                    // them.
                    if (textBoxTemplateServiceNumber.ForeColor == colorChangedText) {
                        boolPriceTemplateChanged = true;
                        HistoryAddNvarchar(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Number", textBoxTemplateServiceNumber.Text);
                    }
                    if (textBoxTemplateServiceName.ForeColor == colorChangedText) {
                        boolPriceTemplateChanged = true;
                        HistoryAddNvarchar(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Name", textBoxTemplateServiceName.Text);
                    }
                    // A changed unit is recorded but does not set boolPriceTemplateChanged. Only
                    // the number and the name trigger the combo reload and the full rebuild.
                    if (comboBoxTemplateServiceUnit.ForeColor == colorChangedText) {
                        HistoryAddNvarchar(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Unit", comboBoxTemplateServiceUnit.Text);
                    }
                    if (textBoxTemplateServicePrice1.ForeColor == colorChangedText) {
                        // Prices go to HistoryAddFloat as raw box text. The UPDATE below gets the
                        // same text with commas turned into dots.
                        HistoryAddFloat(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Price1", textBoxTemplateServicePrice1.Text);
                    }
                    if (textBoxTemplateServicePrice2.ForeColor == colorChangedText) {
                        HistoryAddFloat(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Price2", textBoxTemplateServicePrice2.Text);
                    }
                    if (textBoxTemplateServicePrice3.ForeColor == colorChangedText) {
                        HistoryAddFloat(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Price3", textBoxTemplateServicePrice3.Text);
                    }
                    if (textBoxTemplateServicePrice4.ForeColor == colorChangedText) {
                        HistoryAddFloat(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Price4", textBoxTemplateServicePrice4.Text);
                    }
                    if (textBoxTemplateServicePrice5.ForeColor == colorChangedText) {
                        HistoryAddFloat(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Price5", textBoxTemplateServicePrice5.Text);
                    }
                    if (textBoxTemplateServiceDescription.ForeColor == colorChangedText) {
                        HistoryAddNvarchar(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Description", textBoxTemplateServiceDescription.Text);
                    }
                    if (comboBoxTemplateServiceSupplier.ForeColor == colorChangedText) {
                        HistoryAddNvarchar(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Supplier", comboBoxTemplateServiceSupplier.Text);
                    }
                    // StockInfo
                    if (StockInfoForm.textBoxTemplateServiceValue.ForeColor == colorChangedText) {
                        // The stock fields live on StockInfoForm, but they are tracked with the
                        // same ForeColor rule and stored on the same TemplateService row.
                        HistoryAddFloat(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Value", StockInfoForm.textBoxTemplateServiceValue.Text);
                    }
                    if (StockInfoForm.textBoxTemplateServiceOrderPoint.ForeColor == colorChangedText) {
                        HistoryAddFloat(strHistoryID, dateTime, "TemplateService", currentTemplateService, "OrderPoint", StockInfoForm.textBoxTemplateServiceOrderPoint.Text);
                    }
                    if (StockInfoForm.textBoxWarehouse.ForeColor == colorChangedText) {
                        HistoryAddNvarchar(strHistoryID, dateTime, "TemplateService", currentTemplateService, "Warehouse", StockInfoForm.textBoxWarehouse.Text);
                    }
                    if (StockInfoForm.textBoxStockLocation.ForeColor == colorChangedText) {
                        HistoryAddNvarchar(strHistoryID, dateTime, "TemplateService", currentTemplateService, "StockLocation", StockInfoForm.textBoxStockLocation.Text);
                    }
                    #region SavingDataToSqlDatabase
                    try {
                        SqlCommand sqlCommandUpdate = new SqlCommand();
                        sqlCommandUpdate.Connection = sqlConnection;
                        sqlCommandUpdate.CommandType = CommandType.Text;
                        string strSqlQueryUpdate = "";
                        // Every column is written on each save, not only the marked ones.
                        // DateModified and UserModified stamp the change.
                        strSqlQueryUpdate = "UPDATE TemplateService SET Number = @Number, Name = @Name, Unit = @Unit, Currency = @Currency, VatID = @VatID, VerificationAccountID = @VerificationAccountID, VatVerificationAccountID = @VatVerificationAccountID, Price1 = @Price1, Price2 = @Price2, Price3 = @Price3, Price4 = @Price4, Price5 = @Price5, Description = @Description, Supplier = @Supplier, Value = @Value, OrderPoint = @OrderPoint, Warehouse = @Warehouse, StockLocation = @StockLocation, DateModified = @DateModified, UserModified = @UserModified WHERE TemplateServiceID = @TemplateServiceID";
                        sqlCommandUpdate.CommandText = String.Format(strSqlQueryUpdate, this.Name);
                        sqlCommandUpdate.Parameters.AddWithValue("@Number", textBoxTemplateServiceNumber.Text.Trim());
                        sqlCommandUpdate.Parameters.AddWithValue("@Name", textBoxTemplateServiceName.Text);
                        sqlCommandUpdate.Parameters.AddWithValue("@Unit", comboBoxTemplateServiceUnit.Text);
                        sqlCommandUpdate.Parameters.AddWithValue("@Currency", comboBoxTemplateServiceCurrency.Text);
                        // The VAT combo shows text that GetVatIDFromVatText maps to an ID. A null
                        // result is stored as an empty string.
                        sqlCommandUpdate.Parameters.AddWithValue("@VatID", GetVatIDFromVatText(comboBoxTemplateServiceVat.Text) ?? "");
                        // The account combos hold account numbers, which are mapped to
                        // verification account IDs. A number with no match becomes an empty
                        // string.
                        sqlCommandUpdate.Parameters.AddWithValue("@VerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateServiceAccountPrice.Text) ?? "");
                        sqlCommandUpdate.Parameters.AddWithValue("@VatVerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateServiceAccountVat.Text) ?? "");
                        // Commas become dots before the text is sent as a string parameter.
                        // Example: "12,50" is sent as "12.50".
                        sqlCommandUpdate.Parameters.AddWithValue("@Price1", textBoxTemplateServicePrice1.Text.Replace(",", "."));
                        sqlCommandUpdate.Parameters.AddWithValue("@Price2", textBoxTemplateServicePrice2.Text.Replace(",", "."));
                        sqlCommandUpdate.Parameters.AddWithValue("@Price3", textBoxTemplateServicePrice3.Text.Replace(",", "."));
                        sqlCommandUpdate.Parameters.AddWithValue("@Price4", textBoxTemplateServicePrice4.Text.Replace(",", "."));
                        sqlCommandUpdate.Parameters.AddWithValue("@Price5", textBoxTemplateServicePrice5.Text.Replace(",", "."));
                        sqlCommandUpdate.Parameters.AddWithValue("@Description", textBoxTemplateServiceDescription.Text);
                        sqlCommandUpdate.Parameters.AddWithValue("@Supplier", comboBoxTemplateServiceSupplier.Text);
                        // Value and OrderPoint get the same comma-to-dot change as the prices.
                        // Warehouse and StockLocation are sent unchanged.
                        sqlCommandUpdate.Parameters.AddWithValue("@Value", StockInfoForm.textBoxTemplateServiceValue.Text.Replace(",", "."));
                        sqlCommandUpdate.Parameters.AddWithValue("@OrderPoint", StockInfoForm.textBoxTemplateServiceOrderPoint.Text.Replace(",", "."));
                        sqlCommandUpdate.Parameters.AddWithValue("@Warehouse", StockInfoForm.textBoxWarehouse.Text);
                        sqlCommandUpdate.Parameters.AddWithValue("@StockLocation", StockInfoForm.textBoxStockLocation.Text);
                        // DateModified uses the same dateTime as the history entries, converted by
                        // ConvertToSqlDateTime.
                        sqlCommandUpdate.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                        sqlCommandUpdate.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        // Only the row with currentTemplateService as its ID is updated.
                        sqlCommandUpdate.Parameters.AddWithValue("@TemplateServiceID", currentTemplateService ?? "");
                        sqlConnection.Open();
                        int intRowsAffected = sqlCommandUpdate.ExecuteNonQuery();
                    } catch (SqlException ex) {
                        // On an SQL error the method returns after the history entries were added,
                        // but before the lists, the saved state and the log are touched.
                        SqlExceptionError(ex);
                        return;
                    } finally {
                        sqlConnection.Close();
                    }
                    // The combos are reloaded only when a value they show, the number or the name,
                    // has changed.
                    if (boolPriceTemplateChanged == true) {
                        LoadTemplateServiceIntoComboBox();
                    }
                    #endregion SavingDataToSqlDatabase
                } else {
                    return;
                }
                // tillbaka info till listan
                // A changed number or name rebuilds the lists, as the rows are found by number.
                if (buttonTemplateServiceSaveNew.Enabled == true || boolPriceTemplateChanged == true) {
                    // A rebuild happens when the save-new button is enabled or the number or name
                    // changed. It reloads both list views and the order form's combo from all
                    // active rows.
                    TemplateServiceListUpdate();
                } else {
                    // The number is unchanged here, so the rows are found by it.
                    TemplateServiceListUpdateCurrentList(textBoxTemplateServiceNumber.Text, listViewTemplateService);
                    // The stock list is refreshed by the same unchanged number, which also
                    // recomputes its balance, order point and difference columns.
                    TemplateServiceListUpdateCurrentList(textBoxTemplateServiceNumber.Text, listViewStockTemplate);
                }
                // Runs only after the lists are refreshed.
                TemplateServiceSaved();
                // Runs after the UPDATE, following the history entries added above for this save.
                HistoryInsertSqlQuery();
                // When the saved template is also the one shown as the current stock template,
                // that view is refreshed so it shows the new values.
                if (currentTemplateService == currentStockTemplateService) {
                    UpdateCurrentStockTemplate(false);
                }
                // The "Service" kind is passed along with the row ID to SaveTemplateVat.
                SaveTemplateVat("Service", currentTemplateService);
                // The log entry uses the row ID as an Update on the TemplateService table.
                InsertLogEntry(SqlTransactionType.Update, "TemplateService", currentTemplateService);
                ProcessStop();
            }
        }
        /// <summary>
        /// Soft-deletes the template in currentTemplateService and does nothing when no template is
        /// selected. An active order line that uses the template blocks the delete. Otherwise, when
        /// boolMessageDelete is set, the user must confirm. Then the row is deactivated, its list
        /// item removed, the lists and combos rebuilt, a log entry written and the editor cleared.
        /// </summary>
        private void TemplateServiceDelete() {
            if (!string.IsNullOrEmpty(currentTemplateService)) {
                string strMessageBoxMessage;
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);
                #region CheckIfTemplateIsUsedForOrder
                try {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string strSqlQuery = "";
                    // Only active order service rows block the delete, so a template used only by
                    // inactive rows can be removed.
                    strSqlQuery = "SELECT OrderServiceID FROM OrderService WHERE Active = 'True' AND TemplateServiceID = @TemplateServiceID";
                    sqlCommand.CommandText = String.Format(strSqlQuery, this.Name);
                    sqlCommand.Parameters.AddWithValue("@TemplateServiceID", currentTemplateService);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    // Any single row is enough to refuse. This return comes before ProcessStart,
                    // so no ProcessStop is needed.
                    if (sqlDataReader.HasRows) { // Product is used for an order
                        sqlDataReader.Read();
                        string strExistingID = sqlDataReader["OrderServiceID"].ToString();
                        strMessageBoxMessage = "";
                        if (selectedLanguage == "en") {
                            strMessageBoxMessage = "This template is used for one or more orders and can not be deleted.";
                        } else if (selectedLanguage == "no") {
                            strMessageBoxMessage = "Denne malen brukes til en eller flere ordrer og kan ikke slettes.";
                        } else if (selectedLanguage == "de") {
                            strMessageBoxMessage = "Denne skabelon bruges til en eller flere ordrer og kan ikke slettes.";
                        } else if (selectedLanguage == "fi") {
                            strMessageBoxMessage = "Tätä mallia käytetään yhdessä tai useammassa tilauksessa, eikä sitä voi poistaa.";
                        } else {
                            strMessageBoxMessage = "Denna mall används för en eller flera ordrar och kan inte tas bort.";
                        }
                        MessageBox.Show(strMessageBoxMessage, GetMessageTitle(strMessageBoxMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                } catch (SqlException ex) {
                    SqlExceptionError(ex);
                    return;
                } finally {
                    sqlConnection.Close();
                }
                // When boolMessageDelete is false, the delete goes ahead without asking.
                if (boolMessageDelete == true) {
                    strMessageBoxMessage = "";
                    if (selectedLanguage == "en") {
                        strMessageBoxMessage = "Do you want to delete this product?";
                    } else if (selectedLanguage == "no") {
                        strMessageBoxMessage = "Vil du fjerne dette produktet?";
                    } else if (selectedLanguage == "de") {
                        strMessageBoxMessage = "Vil du fjerne dette produkt?";
                    } else if (selectedLanguage == "fi") {
                        strMessageBoxMessage = "Haluatko poistaa tämän tuotteen?";
                    } else {
                        strMessageBoxMessage = "Vill du ta bort denna produkt?";
                    }
                    // No aborts the delete. Yes continues to the UPDATE.
                    if (MessageBox.Show(this, strMessageBoxMessage, GetMessageTitle(strMessageBoxMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                        return;
                    }
                }
                #endregion CheckIfTemplateIsUsedForOrder
                // The process state starts only after every check and the confirmation have
                // passed.
                ProcessStart();
                #region SaveToDatabaseDeletedTemplate
                try {
                    SqlCommand sqlCommandUpdate = new SqlCommand();
                    sqlCommandUpdate.Connection = sqlConnection;
                    sqlCommandUpdate.CommandType = CommandType.Text;
                    string strSqlQueryUpdate = "";
                    DateTime dateTime = DateTime.Now;
                    // The row is kept with Active set to 'False'. Queries that filter on Active =
                    // 'True' then skip it, and its number becomes free for the duplicate check in
                    // the save.
                    strSqlQueryUpdate = "UPDATE TemplateService SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified  WHERE TemplateServiceID = @TemplateServiceID";
                    sqlCommandUpdate.CommandText = String.Format(strSqlQueryUpdate, this.Name);
                    sqlCommandUpdate.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                    sqlCommandUpdate.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlCommandUpdate.Parameters.AddWithValue("@TemplateServiceID", currentTemplateService);
                    sqlConnection.Open();
                    int intRowsAffected = sqlCommandUpdate.ExecuteNonQuery();
                } catch (SqlException ex) {
                    // On an SQL error the method returns before ProcessStop and before any list
                    // change.
                    SqlExceptionError(ex);
                    return;
                } finally {
                    sqlConnection.Close();
                }
                #region delete template from listview
                // Removes the first item whose text equals the number box, and the guard avoids
                // indexing an empty list. Example: items "100" and "200" with number "200" match
                // at i = 1, and that item is removed.
                int i;
                i = 0;
                if (0 < listViewTemplateService.Items.Count) {
                    do {
                        if (listViewTemplateService.Items[i].Text == textBoxTemplateServiceNumber.Text) {
                            listViewTemplateService.Items.RemoveAt(i);
                            break;
                        }
                        i += 1;
                    } while (i < listViewTemplateService.Items.Count);
                }
                #endregion delete template from listview
                // The stock list and the order windows' template lists drop it too, as after a save.
                TemplateServiceListUpdate();
                // The template combos are reloaded so the deactivated template drops out of them.
                LoadTemplateServiceIntoComboBox();
                // Logged before TemplateServiceClear, which resets currentTemplateService to an
                // empty string.
                InsertLogEntry(SqlTransactionType.Delete, "TemplateService", currentTemplateService);
                // Clearing comes after the log entry, since it empties the ID and the fields.
                TemplateServiceClear();
                #endregion SaveToDatabaseDeletedTemplate
                ProcessStop();
            }
        }
        /// <summary>
        /// Resets the editor to an empty template with no row selected. boolChangeText is false
        /// while the fields are reset and true afterward, and then TemplateServiceSaved runs.
        /// </summary>
        private void TemplateServiceClear() {
            boolChangeText = false;
            currentTemplateService = "";
            textBoxTemplateServiceNumber.Text = "";
            textBoxTemplateServiceName.Text = "";
            comboBoxTemplateServiceUnit.Text = "";
            comboBoxTemplateServiceVat.Text = "";
            textBoxTemplateServiceVat.Text = "";
            // The prices become "0" formatted by ConvertToPrice with the current currency. The
            // currency combo itself is not cleared, so it stays as it was.
            textBoxTemplateServicePrice1.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, "0", false, false);
            textBoxTemplateServicePrice2.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, "0", false, false);
            textBoxTemplateServicePrice3.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, "0", false, false);
            textBoxTemplateServicePrice4.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, "0", false, false);
            textBoxTemplateServicePrice5.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, "0", false, false);
            textBoxTemplateServiceDescription.Text = "";
            comboBoxTemplateServiceSupplier.Text = "";
            // The stock value is formatted with the same currency as the prices.
            StockInfoForm.textBoxTemplateServiceValue.Text = ConvertToPrice(comboBoxTemplateServiceCurrency.Text, "0", false, false);
            // The order point is formatted with "#Q" rather than the currency, as in the stock
            // list columns.
            StockInfoForm.textBoxTemplateServiceOrderPoint.Text = ConvertToPrice("#Q", "0", false, false);
            StockInfoForm.textBoxWarehouse.Text = "";
            StockInfoForm.textBoxStockLocation.Text = "";
            // The currency and VAT labels are set back to colorSavedText.
            labelTemplateServiceCurrency.ForeColor = colorSavedText;
            labelTemplateServiceVat.ForeColor = colorSavedText;
            // With no row selected, the delete, save-new and save-changes buttons are all
            // disabled.
            buttonTemplateServiceDelete.Enabled = false;
            buttonTemplateServiceSaveNew.Enabled = false;
            buttonTemplateServiceSaveChanges.Enabled = false;
            boolChangeText = true;
            TemplateServiceSaved();
        }
        /// <summary>
        /// Refreshes list rows from the database by matching each item's text against active
        /// TemplateService numbers. A non-empty strCheck refreshes only the rows with that text. An
        /// empty strCheck refreshes every row, but only when intUpdateCurrentListMax is 0 or less,
        /// or is at least the row count. Example: with a limit of 50, a list of 80 rows is left
        /// alone and a list of 30 rows is fully refreshed.
        /// </summary>
        private void TemplateServiceListUpdateCurrentList(string strCheck, ListView listView) {
            if ((strCheck != "") || (intUpdateCurrentListMax <= 0) || (intUpdateCurrentListMax >= listView.Items.Count)) {
                int i, intListViewLength;
                intListViewLength = listView.Items.Count;
                SqlDataReader sqlDataReader;
                SqlCommand sqlCommand;
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);
                // Each row that matches runs its own query, with the connection opened and closed
                // for each one.
                for (i = 0; i < intListViewLength; i++) {
                    // Every row with the matching text is refreshed, not only the first.
                    if (strCheck == listView.Items[i].Text || strCheck == "") {
                        try {
                            sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string strSqlQuery = "";
                            // A number that is no longer active returns no row, so that list item
                            // is left as it was.
                            strSqlQuery = "SELECT TemplateServiceID,Number,Name,Description,OrderPoint FROM TemplateService WHERE Active = 'True' AND Number = @Number";
                            sqlCommand.CommandText = String.Format(strSqlQuery, this.Name);
                            sqlCommand.Parameters.AddWithValue("@Number", listView.Items[i].Text);
                            sqlConnection.Open();
                            sqlDataReader = sqlCommand.ExecuteReader();
                            if (sqlDataReader.HasRows) {
                                sqlDataReader.Read();
                                listView.Items[i].SubItems[0].Text = sqlDataReader["Number"].ToString();
                                listView.Items[i].SubItems[1].Text = sqlDataReader["Name"].ToString();
                                listView.Items[i].SubItems[2].Text = sqlDataReader["Description"].ToString();
                                // Only the stock list has columns 3 to 5, which matches the
                                // six-column items that TemplateServiceAddItem builds for it.
                                // Other lists update only number, name and description.
                                if (listView == listViewStockTemplate) {
                                    double doubleOrderpoint = ConvertPriceFromStringToDouble(sqlDataReader["OrderPoint"].ToString());
                                    // The balance comes from GetStockQuantityBalance, which is
                                    // given a condition on the row's TemplateServiceID.
                                    double balance = GetStockQuantityBalance(" Stock.TemplateServiceID = '" + sqlDataReader["TemplateServiceID"].ToString() + "'");
                                    // Balansen
                                    listView.Items[i].SubItems[3].Text = ConvertToPrice("#Q", balance.ToString(), false, false);
                                    // Beställningspunkt
                                    listView.Items[i].SubItems[4].Text = ConvertToPrice("#Q", doubleOrderpoint.ToString(), false, false);
                                    // Differens
                                    double doubleDifferens = balance - doubleOrderpoint;
                                    // The difference is the balance minus the order point.
                                    // Example: a balance of 12 with an order point of 5 gives 7,
                                    // and a balance of 3 gives -2.
                                    listView.Items[i].SubItems[5].Text = ConvertToPrice("#Q", doubleDifferens.ToString(), false, false);
                                }
                            }
                        } catch (SqlException ex) {
                            SqlExceptionError(ex);
                            // An SQL error ends the loop, so the rows after it stay as they were.
                            // The finally block still closes the connection.
                            break;
                        } finally {
                            sqlConnection.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same matching and size limit as the service version, but for active
        /// TemplateAgreement rows. It fills five columns: number, name, length, billing interval
        /// and description.
        /// </summary>
        private void TemplateAgreementListUpdateCurrentList(string strCheck, ListView listView) {
            if ((strCheck != "") || (intUpdateCurrentListMax <= 0) || (intUpdateCurrentListMax >= listView.Items.Count)) {
                int i, intListViewLength;
                intListViewLength = listView.Items.Count;
                SqlDataReader sqlDataReader;
                SqlCommand sqlCommand;
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);
                for (i = 0; i < intListViewLength; i++) {
                    if (strCheck == listView.Items[i].Text || strCheck == "") {
                        try {
                            sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string strSqlQuery = "";
                            strSqlQuery = "SELECT TemplateAgreementID,Number,Name,Length,BillIntervall,Description FROM TemplateAgreement WHERE Active = 'True' AND Number = @Number";
                            sqlCommand.CommandText = String.Format(strSqlQuery, this.Name);
                            sqlCommand.Parameters.AddWithValue("@Number", listView.Items[i].Text);
                            sqlConnection.Open();
                            sqlDataReader = sqlCommand.ExecuteReader();
                            if (sqlDataReader.HasRows) {
                                sqlDataReader.Read();
                                listView.Items[i].SubItems[0].Text = sqlDataReader["Number"].ToString();
                                listView.Items[i].SubItems[1].Text = sqlDataReader["Name"].ToString();
                                listView.Items[i].SubItems[2].Text = sqlDataReader["Length"].ToString();
                                listView.Items[i].SubItems[3].Text = sqlDataReader["BillIntervall"].ToString();
                                listView.Items[i].SubItems[4].Text = sqlDataReader["Description"].ToString();
                            }
                        } catch (SqlException ex) {
                            SqlExceptionError(ex);
                            // An SQL error ends the loop, and the remaining rows keep their old
                            // text.
                            break;
                        } finally {
                            sqlConnection.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same matching and size limit for active TemplateFee rows, filling number, name
        /// and description.
        /// </summary>
        private void TemplateFeeListUpdateCurrentList(string strCheck, ListView listView) {
            if ((strCheck != "") || (intUpdateCurrentListMax <= 0) || (intUpdateCurrentListMax >= listView.Items.Count)) {
                int i, intListViewLength;
                intListViewLength = listView.Items.Count;
                SqlDataReader sqlDataReader;
                SqlCommand sqlCommand;
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);
                for (i = 0; i < intListViewLength; i++) {
                    if (strCheck == listView.Items[i].Text || strCheck == "") {
                        try {
                            sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            string strSqlQuery = "";
                            strSqlQuery = "SELECT TemplateFeeID,Number,Name,Description FROM TemplateFee WHERE Active = 'True' AND Number = @Number";
                            sqlCommand.CommandText = String.Format(strSqlQuery, this.Name);
                            sqlCommand.Parameters.AddWithValue("@Number", listView.Items[i].Text);
                            sqlConnection.Open();
                            sqlDataReader = sqlCommand.ExecuteReader();
                            if (sqlDataReader.HasRows) {
                                sqlDataReader.Read();
                                listView.Items[i].SubItems[0].Text = sqlDataReader["Number"].ToString();
                                listView.Items[i].SubItems[1].Text = sqlDataReader["Name"].ToString();
                                listView.Items[i].SubItems[2].Text = sqlDataReader["Description"].ToString();
                            }
                        } catch (SqlException ex) {
                            SqlExceptionError(ex);
                            // An SQL error ends the loop, and the remaining rows keep their old
                            // text.
                            break;
                        } finally {
                            sqlConnection.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the service list, the stock list and the order form's service combo from all
        /// active templates ordered by number. Each row also gets its stock balance, so this makes
        /// one extra query per template.
        /// </summary>
        private void TemplateServiceListUpdate() {
            listViewTemplateService.Items.Clear();
            listViewStockTemplate.Items.Clear();
            // The order form's combo is emptied together with the lists, so the three stay in
            // step.
            AddOrderForm.comboBoxService.Items.Clear();
            SqlDataReader sqlDataReader;
            SqlCommand sqlCommand;
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSqlQuery = "";
                // hämtar information från databasen som skall in i listan
                strSqlQuery = "SELECT TemplateServiceID,Number,Name,Description,OrderPoint FROM TemplateService WHERE Active = 'True' ORDER BY Number ASC";
                sqlCommand.CommandText = String.Format(strSqlQuery, this.Name);
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();
                double balance;
                double orderpoint;
                // With no active rows, the lists and the combo stay empty and the button states
                // are left unchanged.
                if (sqlDataReader.HasRows) {
                    List<string> Servicies = new List<string>();
                    listViewTemplateService.Items.Clear();
                    // boolChangeText is false while rows are added, and it is set back to true
                    // once the loop ends.
                    boolChangeText = false;
                    while (sqlDataReader.Read()) {
                        TemplateServiceAddItem(listViewTemplateService, sqlDataReader["Number"].ToString(), sqlDataReader["Name"].ToString(), sqlDataReader["Description"].ToString());
                        orderpoint = ConvertPriceFromStringToDouble(sqlDataReader["OrderPoint"].ToString());
                        // The balance is computed per row with a condition on that row's
                        // TemplateServiceID.
                        balance = GetStockQuantityBalance(" Stock.TemplateServiceID = '" + sqlDataReader["TemplateServiceID"].ToString() + "'");
                        // Combo entries read "number (name)". Example: number 100 and name X give
                        // "100 (X)".
                        Servicies.Add(sqlDataReader["Number"].ToString() + " (" + sqlDataReader["Name"].ToString() + ")");
                        double Diff = balance - orderpoint;
                        TemplateServiceAddItem(listViewStockTemplate, sqlDataReader["Number"].ToString(), sqlDataReader["Name"].ToString(), sqlDataReader["Description"].ToString(), ConvertToPrice("#Q", balance.ToString(), false, false), ConvertToPrice("#Q", orderpoint.ToString(), false, false), ConvertToPrice("#Q", Diff.ToString(), false, false));
                    }
                    // All combo entries are added at once after the loop.
                    AddOrderForm.comboBoxService.Items.AddRange(Servicies.ToArray());
                    boolChangeText = true;
                    TemplateServiceSaved();
                    // After a rebuild the delete button is enabled and both save buttons are
                    // disabled.
                    buttonTemplateServiceDelete.Enabled = true;
                    buttonTemplateServiceSaveNew.Enabled = false;
                    buttonTemplateServiceSaveChanges.Enabled = false;
                }
            } catch (SqlException ex) {
                // An error here can leave the lists and the combo only partly filled, and it
                // leaves the button states unchanged.
                SqlExceptionError(ex);
            } finally {
                sqlConnection.Close();
            }
        }
        /// <summary>
        /// Builds a list item with the number as its text and name and description as subitems. The
        /// balance, order point and difference columns are added only when all three are non-null,
        /// so the plain list gets three columns and the stock list gets six.
        /// </summary>
        private void TemplateServiceAddItem(ListView listView, string number, string name, string description, string balance, string OrderPoint, string difference) {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = number;
            listViewItem.SubItems.Add(name);
            listViewItem.SubItems.Add(description);
            if (balance != null && OrderPoint != null && difference != null) {
                listViewItem.SubItems.Add(balance);
                listViewItem.SubItems.Add(OrderPoint);
                listViewItem.SubItems.Add(difference);
            }
            listView.Items.Add(listViewItem);
            if (listViewItem is IDisposable) {
                (listViewItem as IDisposable).Dispose();
            }
        }
        /// <summary>
        /// The three-column form used for the plain service list, which passes nulls so no stock
        /// columns are added.
        /// </summary>
        private void TemplateServiceAddItem(ListView listView, string number, string name, string description) {
            TemplateServiceAddItem(listView, number, name, description, null, null, null);
        }
        /// <summary>
        /// Each change to the number is passed to ValidateTextBoxChange. Save-new is then enabled
        /// only when both number and name are non-blank, and that check runs only when
        /// boolChangeText is true or the box has focus. Otherwise the button state is left
        /// unchanged.
        /// </summary>
        private void textBoxTemplateServiceNumber_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            ValidateTextBoxChange(textBoxTemplateServiceNumber);
            // boolReturnValue is always true, so this tests whether boolChangeText is true or the
            // box has focus.
            if ((boolChangeText == boolReturnValue) || (textBoxTemplateServiceNumber.Focused == boolReturnValue)) {
                if (!string.IsNullOrEmpty(textBoxTemplateServiceNumber.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateServiceName.Text.Trim())) {
                    buttonTemplateServiceSaveNew.Enabled = true;
                } else {
                    buttonTemplateServiceSaveNew.Enabled = false;
                }
            }
            // Called on every change to the number, whether or not the save-new check ran.
            TemplateServiceTextBoxChanged();
        }
        /// <summary>
        /// Same rule as the number handler, since save-new needs both the number and the name.
        /// </summary>
        private void textBoxTemplateServiceName_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            ValidateTextBoxChange(textBoxTemplateServiceName);
            if ((boolChangeText == boolReturnValue) || (textBoxTemplateServiceName.Focused == boolReturnValue)) {
                if (!string.IsNullOrEmpty(textBoxTemplateServiceNumber.Text.Trim()) && !string.IsNullOrEmpty(textBoxTemplateServiceName.Text.Trim())) {
                    buttonTemplateServiceSaveNew.Enabled = true;
                } else {
                    buttonTemplateServiceSaveNew.Enabled = false;
                }
            }
            TemplateServiceTextBoxChanged();
        }
        /// <summary>
        /// The unit is validated on every change, with no focus check, so changes made by code are
        /// also passed on.
        /// </summary>
        private void comboBoxTemplateServiceUnit_TextChanged(object sender, EventArgs e) {
            ValidateComboBoxChange(comboBoxTemplateServiceUnit);
            TemplateServiceTextBoxChanged();
        }
        /// <summary>
        /// Runs only while the combo has focus, so currency text set by code, such as the default
        /// filled in on save, is not passed to the validation.
        /// </summary>
        private void comboBoxTemplateServiceCurrency_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            if (comboBoxTemplateServiceCurrency.Focused == boolReturnValue) {
                ValidateComboBoxChange(comboBoxTemplateServiceCurrency);
                // The label is validated together with the combo, and the clear resets it to
                // colorSavedText.
                ValidateLabelChange(labelTemplateServiceCurrency);
                TemplateServiceTextBoxChanged();
            }
        }
        /// <summary>
        /// Focus-gated like the currency combo, and it validates both the VAT combo and its label.
        /// </summary>
        private void comboBoxTemplateServiceVat_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            if (comboBoxTemplateServiceVat.Focused == boolReturnValue) {
                ValidateComboBoxChange(comboBoxTemplateServiceVat);
                ValidateLabelChange(labelTemplateServiceVat);
                TemplateServiceTextBoxChanged();
            }
        }
        /// <summary>
        /// Runs only while the box has focus, so the price formatting done by TemplateServiceClear
        /// is not passed on. PriceTextChanged is called last, after validation and the shared
        /// change handler.
        /// </summary>
        private void textBoxTemplateServicePrice1_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            if (textBoxTemplateServicePrice1.Focused == boolReturnValue) {
                ValidateTextBoxChange(textBoxTemplateServicePrice1);
                TemplateServiceTextBoxChanged();
                PriceTextChanged(textBoxTemplateServicePrice1);
            }
        }
        /// <summary>
        /// Same focus rule and call order as the first price box.
        /// </summary>
        private void textBoxTemplateServicePrice2_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            if (textBoxTemplateServicePrice2.Focused == boolReturnValue) {
                ValidateTextBoxChange(textBoxTemplateServicePrice2);
                TemplateServiceTextBoxChanged();
                PriceTextChanged(textBoxTemplateServicePrice2);
            }
        }
        /// <summary>
        /// Same focus rule and call order as the first price box.
        /// </summary>
        private void textBoxTemplateServicePrice3_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            if (textBoxTemplateServicePrice3.Focused == boolReturnValue) {
                ValidateTextBoxChange(textBoxTemplateServicePrice3);
                TemplateServiceTextBoxChanged();
                PriceTextChanged(textBoxTemplateServicePrice3);
            }
        }
        /// <summary>
        /// Same focus rule and call order as the first price box.
        /// </summary>
        private void textBoxTemplateServicePrice4_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            if (textBoxTemplateServicePrice4.Focused == boolReturnValue) {
                ValidateTextBoxChange(textBoxTemplateServicePrice4);
                TemplateServiceTextBoxChanged();
                PriceTextChanged(textBoxTemplateServicePrice4);
            }
        }
        /// <summary>
        /// Same focus rule and call order as the first price box.
        /// </summary>
        private void textBoxTemplateServicePrice5_TextChanged(object sender, EventArgs e) {
            var boolReturnValue = true;
            if (textBoxTemplateServicePrice5.Focused == boolReturnValue) {
                ValidateTextBoxChange(textBoxTemplateServicePrice5);
                TemplateServiceTextBoxChanged();
                PriceTextChanged(textBoxTemplateServicePrice5);
            }
        }
    }
}
