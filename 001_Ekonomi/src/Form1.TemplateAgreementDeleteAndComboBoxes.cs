/*
 * Backs the agreement-template editor and the template pickers on the order-agreement form, all
 * against the database reached through databaseConnection2. Deleting a template first checks that
 * no active order agreement uses it, optionally asks for confirmation, marks the row inactive,
 * then refreshes the list view and the order pickers and clears the editor. On the order side,
 * closing a number or name dropdown looks up the chosen template, copies its unit, currency, VAT,
 * prices and terms into the order fields, and then OrderAgreementComboBoxesChanged decides which
 * save buttons are enabled. The methods share state through currentTemplateAgreement,
 * currentOrderAgreement, boolChangeText and the cached selectedOrderAgreementPrice1 to 5 values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Management;
using System.Windows.Forms.DataVisualization.Charting;

using System.DirectoryServices.ActiveDirectory;
using Microsoft.Win32;
using System.Net.Sockets;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region InitializeComponents









        #endregion

        #region agreement template

        /// <summary>
        /// Does nothing unless a template is loaded. The sequence is: a usage check, an optional
        /// confirmation, a soft delete, then a UI refresh; any early return leaves the template
        /// untouched.
        /// </summary>
        private void TemplateAgreementDelete()
        {
            if (!string.IsNullOrEmpty(currentTemplateAgreement))
            {
                string stringMessage;

                // One connection object serves both queries; the finally blocks close it so it can
                // be opened again for the update.
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand sqlCommand6 = new SqlCommand();
                    sqlCommand6.Connection = sqlConnection;
                    sqlCommand6.CommandType = CommandType.Text;
                    string sqlCommandString6 = "";

                    // Any active order agreement that points at this template blocks the delete.
                    // Only the existence of a row matters, so one read is enough.
                    sqlCommandString6 = "SELECT OrderAgreementID FROM OrderAgreement WHERE Active = 'True' AND TemplateAgreementID = @TemplateAgreementID";
                    // The query has no {0} placeholder, so Format returns it unchanged and
                    // this.Name is not used.
                    sqlCommand6.CommandText = string.Format(sqlCommandString6, this.Name);
                    sqlCommand6.Parameters.AddWithValue("@TemplateAgreementID", currentTemplateAgreement);
                    sqlConnection.Open();
                    SqlDataReader sqlDataRead6 = sqlCommand6.ExecuteReader();

                    if (sqlDataRead6.HasRows)
                    {
                        sqlDataRead6.Read();
                        sqlDataRead6["OrderAgreementID"].ToString();

                        stringMessage = "";
                        if (selectedLanguage == "en")
                        {
                            stringMessage = "This template is used for one or more contracts and can not be deleted.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            stringMessage = "Denne malen brukes for en eller flere avtaler og kan ikke slettes.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            stringMessage = "Denne skabelon bruges til en eller flere aftaler og kan ikke slettes.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            stringMessage = "Tätä mallia käytetään yhdessä tai useammassa sopimuksessa, eikä sitä voi poistaa.";
                        }
                        else
                        {
                            stringMessage = "Denna mall används för en eller flera avtal och kan inte tas bort.";
                        }
                        // The message is picked from selectedLanguage, and any code not listed
                        // falls back to the last branch. Returning here means nothing has been
                        // changed.
                        MessageBox.Show(stringMessage, GetMessageTitle(stringMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        return;
                    }
                }
                catch (SqlException ex)
                {
                    // A failed usage check aborts the delete rather than risking the removal of a
                    // template that is in use.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }

                // Confirmation is asked only when boolMessageDelete is set; otherwise the delete
                // goes ahead silently.
                if (boolMessageDelete == true)
                {
                    if (selectedLanguage == "en")
                    {
                        stringMessage = "Do you want to delete this agreement template?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        stringMessage = "Vil du slette denne avtalemalen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        stringMessage = "Vil du slette denne aftale skabelon?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        stringMessage = "Haluatko poistaa tämän sopimuksen mallin?";
                    }
                    else
                    {
                        stringMessage = "Vill du ta bort denna avtalsmall?";
                    }

                    if (MessageBox.Show(this, stringMessage, GetMessageTitle(stringMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                }

                // One timestamp is taken here and written as DateModified.
                DateTime dateTimeNow = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand5 = new SqlCommand();
                    sqlCommand5.Connection = sqlConnection;
                    sqlCommand5.CommandType = CommandType.Text;
                    string sqlCommandString5 = "";

                    // This is a soft delete: the row stays but Active becomes 'False', so every
                    // query here that filters on Active = 'True' stops seeing it. UserModified
                    // falls back to an empty string when no user name is set.
                    sqlCommandString5 = "UPDATE TemplateAgreement SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(dateTimeNow) + "', UserModified = @UserModified  WHERE TemplateAgreementID = @TemplateAgreementID";
                    sqlCommand5.CommandText = string.Format(sqlCommandString5, this.Name);
                    sqlCommand5.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlCommand5.Parameters.AddWithValue("@TemplateAgreementID", currentTemplateAgreement);
                    sqlConnection.Open();
                    int update5 = sqlCommand5.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }

                // Removes only the first list-view row whose text equals the number shown in the
                // editor. If no row matches, the list is left as it is.
                for (int i = 0; (i < listViewTemplateAgreement.Items.Count); i = (i + 1))
                {
                    if (listViewTemplateAgreement.Items[i].Text == textBoxTemplateAgreementNumber.Text)
                    {
                        listViewTemplateAgreement.Items.RemoveAt(i);
                        break;
                    }
                }

                // The order windows' template lists drop it too, as after a save.
                TemplateAgreementListUpdate();
                // Reloads the order pickers from the database so the inactive template no longer
                // appears in them.
                LoadTemplateAgreementIntoComboBox();

                // The log entry is written only after the update has succeeded, because a
                // SqlException above returns before this point.
                InsertLogEntry(SqlTransactionType.Delete, "TemplateAgreement", currentTemplateAgreement);

                // The reset runs last, since the list search above still needs
                // textBoxTemplateAgreementNumber to hold the deleted number.
                TemplateAgreementClear();
            }
        }

        /// <summary>
        /// Puts the template editor back into its empty state: no current template, blank text,
        /// zero prices and default terms.
        /// </summary>
        private void TemplateAgreementClear()
        {
            // boolChangeText is false while the fields are set in code and goes back to true at
            // the end, so it brackets these programmatic edits.
            boolChangeText = false;
            currentTemplateAgreement = "";
            textBoxTemplateAgreementNumber.Text = "";
            textBoxTemplateAgreementName.Text = "";
            comboBoxTemplateAgreementUnit.Text = "";
            comboBoxTemplateAgreementVat.Text = "";
            textBoxTemplateAgreementVat.Text = "";
            // Each price box gets ConvertToPrice applied to "0", so it shows zero in the same
            // format as prices that are entered.
            textBoxTemplateAgreementPrice1.Text = ConvertToPrice("","0",false,false);
            textBoxTemplateAgreementPrice2.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementPrice3.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementPrice4.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementPrice5.Text = ConvertToPrice("", "0", false, false);

            textBoxTemplateAgreementMonthlyPrice1.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementMonthlyPrice2.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementMonthlyPrice3.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementMonthlyPrice4.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementMonthlyPrice5.Text = ConvertToPrice("", "0", false, false);

            textBoxTemplateAgreementPeriodPrice1.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementPeriodPrice2.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementPeriodPrice3.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementPeriodPrice4.Text = ConvertToPrice("", "0", false, false);
            textBoxTemplateAgreementPeriodPrice5.Text = ConvertToPrice("", "0", false, false);

            // Length, billing interval and cancel time all default to 1.
            comboBoxTemplateAgreementLength.Text = "1";
            comboBoxTemplateAgreementBillIntervall.Text = "1";
            comboBoxTemplateAgreementCancelTime.Text = "1";

            checkBoxTemplateAgreementRenew.Checked = false;
            checkBoxTemplateAgreementUpdatePrice.Checked = false;

            textBoxTemplateAgreementDescription.Text = "";
            comboBoxTemplateAgreementSupplier.Text = "";

            // All three action buttons start disabled because nothing is loaded to delete or save.
            buttonTemplateAgreementDelete.Enabled = false;
            buttonTemplateAgreementSaveNew.Enabled = false;
            buttonTemplateAgreementSaveChanges.Enabled = false;
            boolChangeText = true;

            // TemplateAgreementSaved is called after boolChangeText is restored.
            TemplateAgreementSaved();
        }

        #endregion

        #region orderAgreement

        private void buttonOrderAgreementAdd_Click(object sender, EventArgs e)
        {
            OrderAgreementSaveNew();
        }

        private void buttonOrderAgreementSaveChange_Click(object sender, EventArgs e)
        {
            OrderAgreementSaveChanges();
        }

        private void buttonOrderAgreementDelete_Click(object sender, EventArgs e)
        {
            OrderAgreementDelete();
        }

        private void buttonOrderAgreementClear_Click(object sender, EventArgs e)
        {
            OrderAgreementClear();
        }

        /// <summary>
        /// One handler is shared by the customer name, organisation number and customer number
        /// boxes.
        /// </summary>
        private void comboBoxOrderAgreementCustomer_DropDownClosed(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            // Acts only when the sender is also the focused box among the three, so a dropdown
            // that closes without focus triggers no lookup.
            if (((((comboBoxOrderAgreementCustomerName.Focused == true) && (control.Name == comboBoxOrderAgreementCustomerName.Name)) || ((comboBoxOrderAgreementOrganisationNumber.Focused == true) && (control.Name == comboBoxOrderAgreementOrganisationNumber.Name))) || ((comboBoxOrderAgreementCustomerNumber.Focused == true) && (control.Name == comboBoxOrderAgreementCustomerNumber.Name))))
            {
                // The empty string is passed as the id argument.
                this.UpdateCustomerComboBoxes("");

                this.OrderAgreementComboBoxesChanged();
            }
        }

        /// <summary>
        /// Rebuilds both template pickers from the active templates and keeps whatever the user had
        /// typed or selected.
        /// </summary>
        private void LoadTemplateAgreementIntoComboBox()
        {
            // The current texts are saved before the items are cleared and are restored at the
            // end.
            string text = comboBoxOrderAgreementNumber.Text;
            string text2 = comboBoxOrderAgreementName.Text;
            comboBoxOrderAgreementNumber.Items.Clear();
            comboBoxOrderAgreementName.Items.Clear();
            // A blank first item lets the user pick an empty value, which
            // UpdateTemplateAgreementComboBoxes treats as a clear.
            comboBoxOrderAgreementNumber.Items.Add("");
            comboBoxOrderAgreementName.Items.Add("");

            List<string> list = new List<string>();
            List<string> list2 = new List<string>();

            new SqlConnection();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sqlCommandString = "";

                // Number and Name come from the same row, so both lists receive one entry per
                // active template.
                sqlCommandString = "SELECT Number,Name FROM TemplateAgreement WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(sqlCommandString, this.Name);
                sqlConnection.Open();
                SqlDataReader read = sqlCommand.ExecuteReader();
                if (read.HasRows)
                {
                    while (read.Read())
                    {
                        list.Add(read["Number"].ToString());
                        list2.Add(read["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                // On a database error the method returns early: the boxes keep only the blank item
                // and the saved texts are not restored.
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            comboBoxOrderAgreementNumber.Items.AddRange(list.ToArray());
            comboBoxOrderAgreementName.Items.AddRange(list2.ToArray());
            // Setting Sorted after AddRange sorts the items, and the blank entry sorts first. The
            // two lists are sorted independently, so positions in one box do not line up with the
            // other.
            comboBoxOrderAgreementNumber.Sorted = true;
            comboBoxOrderAgreementName.Sorted = true;
            // Restoring the text keeps the user's current entry across the reload, even when it is
            // no longer in the list.
            comboBoxOrderAgreementNumber.Text = text;
            comboBoxOrderAgreementName.Text = text2;
        }

        /// <summary>
        /// Shared by the number and name pickers. It passes an empty id so the lookup goes by
        /// whichever box has focus, then updates the buttons.
        /// </summary>
        private void UpdateTemplateAgreementComboBoxes_DropDownClosed(object sender, EventArgs e)
        {
            UpdateTemplateAgreementComboBoxes("");
            OrderAgreementComboBoxesChanged();
        }

        /// <summary>
        /// Button logic for the service order form, following the same rules as the agreement and
        /// fee versions below.
        /// </summary>
        private void OrderServiceComboBoxesChanged()
        {
            // Both customer number and service number must be filled before anything can be saved.
            if (((!string.IsNullOrEmpty(comboBoxOrderServiceCustomerNumber.Text)) && (!string.IsNullOrEmpty(comboBoxOrderServiceNumber.Text))))
            {
                if (string.IsNullOrEmpty(currentOrderService))
                {
                    buttonOrderServiceAdd.Enabled = true;
                    buttonOrderServiceChange.Enabled = false;
                }
                else
                {
                    buttonOrderServiceAdd.Enabled = true;
                    buttonOrderServiceChange.Enabled = true;
                }
            }
            else
            {
                buttonOrderServiceAdd.Enabled = false;
                buttonOrderServiceChange.Enabled = false;
            }
        }

        /// <summary>
        /// Add needs both a customer number and a template number. Save-change also needs a loaded
        /// agreement in currentOrderAgreement. For example, customer "1001" with template "5" and
        /// no current agreement enables Add only.
        /// </summary>
        private void OrderAgreementComboBoxesChanged()
        {
            if (((!string.IsNullOrEmpty(comboBoxOrderAgreementCustomerNumber.Text)) && (!string.IsNullOrEmpty(comboBoxOrderAgreementNumber.Text))))
            {
                if (string.IsNullOrEmpty(currentOrderAgreement))
                {
                    buttonOrderAgreementAdd.Enabled = true;
                    buttonOrderAgreementSaveChange.Enabled = false;
                }
                else
                {
                    buttonOrderAgreementAdd.Enabled = true;
                    buttonOrderAgreementSaveChange.Enabled = true;
                }
            }
            else
            {
                buttonOrderAgreementAdd.Enabled = false;
                buttonOrderAgreementSaveChange.Enabled = false;
            }
        }

        /// <summary>
        /// The same enabling rule applied to fees: SaveNew when both boxes are filled, SaveChanges
        /// only when currentOrderFee is also set.
        /// </summary>
        private void OrderFeeComboBoxesChanged()
        {
            if (((!string.IsNullOrEmpty(comboBoxOrderFeeCustomerNumber.Text)) && (!string.IsNullOrEmpty(comboBoxOrderFeeNumber.Text))))
            {
                if (string.IsNullOrEmpty(currentOrderFee))
                {
                    buttonOrderFeeSaveNew.Enabled = true;
                    buttonOrderFeeSaveChanges.Enabled = false;
                }
                else
                {
                    buttonOrderFeeSaveNew.Enabled = true;
                    buttonOrderFeeSaveChanges.Enabled = true;
                }
            }
            else
            {
                buttonOrderFeeSaveNew.Enabled = false;
                buttonOrderFeeSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Called when the chosen number or name is blanked. It disables saving and drops the
        /// chosen template's data.
        /// </summary>
        private void ClearOrderAgreementComboBoxes()
        {
            buttonOrderAgreementAdd.Enabled = false;
            buttonOrderAgreementSaveChange.Enabled = false;
            comboBoxOrderAgreementNumber.Text = "";
            comboBoxOrderAgreementName.Text = "";
            textBoxOrderAgreementPrice.Text = ConvertToPrice("", "0", false, false);

            // The cached template prices are emptied so that no later step reuses a previous
            // template's values.
            selectedOrderAgreementPrice1 = "";
            selectedOrderAgreementPrice2 = "";
            selectedOrderAgreementPrice3 = "";
            selectedOrderAgreementPrice4 = "";
            selectedOrderAgreementPrice5 = "";
        }

        /// <summary>
        /// Loads a template into the order fields. An empty id means the lookup uses the focused
        /// picker's text; a non-empty id looks up by TemplateAgreementID.
        /// </summary>
        private void UpdateTemplateAgreementComboBoxes(string id)
        {
            string text;
            string sqlCommandString;
            string parameterValue;
            // When id is empty, exactly one of the two pickers is expected to have focus. A blank
            // value there clears the selection instead of querying.
            if (string.IsNullOrEmpty(id))
            {
                string text2;
                if (comboBoxOrderAgreementNumber.Focused == true)
                {
                    if (string.IsNullOrEmpty(comboBoxOrderAgreementNumber.Text))
                    {
                        this.ClearOrderAgreementComboBoxes();
                        return;
                    }
                    // The column name comes only from the literals "Number" or "Name", and the
                    // user's text is sent as the @Value parameter.
                    text = "Number";
                    text2 = comboBoxOrderAgreementNumber.Text;
                }
                else
                {
                    // With neither picker focused there is nothing to look up, so the user sees an
                    // error box and nothing changes.
                    if (comboBoxOrderAgreementName.Focused != true)
                    {
                        MessageBox.Show("Can't continue since no comboBox is focused.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    if (string.IsNullOrEmpty(comboBoxOrderAgreementName.Text))
                    {
                        this.ClearOrderAgreementComboBoxes();
                        return;
                    }
                    text = "Name";
                    text2 = comboBoxOrderAgreementName.Text;
                }
                sqlCommandString = text + " = @Value";
                parameterValue = text2;
            }
            else
            {
                // Lookup by id takes the template's key directly, without reading the pickers.
                sqlCommandString = "TemplateAgreementID = @Value";
                parameterValue = id;
            }

            new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sqlCommandString2 = "";

                // No Active filter is applied, so an inactive template can still be loaded by
                // number, name or id.
                sqlCommandString2 = "SELECT Number,Name,Unit,Currency,VatText,VatPercent,Price1,Price2,Price3,Price4,Price5,Length,BillIntervall,CancelTime,Renew,UpdatePrice,Description,Supplier FROM TemplateAgreement WHERE " + sqlCommandString;
                sqlCommand.CommandText = string.Format(sqlCommandString2, this.Name);
                sqlCommand.Parameters.AddWithValue("@Value", parameterValue);
                sqlConnection.Open();
                SqlDataReader read = sqlCommand.ExecuteReader();
                if (read.HasRows)
                {
                    // If several rows match, for example two templates with the same name, each
                    // row overwrites the fields and the last row read wins.
                    while (read.Read())
                    {
                        // Only the box that did not drive the lookup is filled, so the user's own
                        // entry is not replaced. When neither box has focus (id lookup), both are
                        // set.
                        if (comboBoxOrderAgreementNumber.Focused == true)
                        {
                            comboBoxOrderAgreementName.Text = read["Name"].ToString();
                        }
                        else if (comboBoxOrderAgreementName.Focused == true)
                        {
                            comboBoxOrderAgreementNumber.Text = read["Number"].ToString();
                        }
                        else
                        {
                            comboBoxOrderAgreementName.Text = read["Name"].ToString();
                            comboBoxOrderAgreementNumber.Text = read["Number"].ToString();
                        }

                        // boolChangeText is false while the fields are filled from the row and is
                        // restored once the row is done.
                        boolChangeText = false;
                        textBoxOrderAgreementUnit.Text = read["Unit"].ToString();

                        textBoxOrderAgreementCurrency.Text = read["Currency"].ToString();
                        textBoxOrderAgreementVat.Text = read["VatText"].ToString();
                        // The five prices are cached rather than shown; UpdateTemplatePrice is
                        // called after them.
                        selectedOrderAgreementPrice1 = read["Price1"].ToString();
                        selectedOrderAgreementPrice2 = read["Price2"].ToString();
                        selectedOrderAgreementPrice3 = read["Price3"].ToString();
                        selectedOrderAgreementPrice4 = read["Price4"].ToString();
                        selectedOrderAgreementPrice5 = read["Price5"].ToString();

                        comboBoxOrderAgreementLength.Text = read["Length"].ToString();
                        comboBoxOrderAgreementBillIntervall.Text = read["BillIntervall"].ToString();
                        comboBoxOrderAgreementCancelTime.Text = read["CancelTime"].ToString();
                        // Convert.ToBoolean accepts only "True" or "False" (in any case) and
                        // throws FormatException for other text.
                        checkBoxOrderAgreementUpdatePrice.Checked = Convert.ToBoolean(read["UpdatePrice"].ToString());
                        // Renew is copied only for a new agreement, so an agreement that is
                        // already loaded keeps its own renew setting.
                        if (currentOrderAgreement == "") checkBoxOrderAgreementRenew.Checked = Convert.ToBoolean(read["Renew"].ToString());
                        // For an agreement that is already loaded, Description and Supplier are
                        // filled only when they are blank, so text entered by the user survives a
                        // template change.
                        if (currentOrderAgreement == "" || textBoxOrderAgreementDescription.Text.Trim() == "") textBoxOrderAgreementDescription.Text = read["Description"].ToString();
                        if (currentOrderAgreement == "" || comboBoxOrderAgreementSupplier.Text.Trim() == "") comboBoxOrderAgreementSupplier.Text = read["Supplier"].ToString();

                        // Price and dates are recalculated after every template field has been
                        // set, since both may depend on those values.
                        UpdateTemplatePrice();
                        RecalculateOrderAgreementDates();

                        boolChangeText = true;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
        }
        #endregion
    }
}
