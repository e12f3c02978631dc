/*
 * Handles the order-fee tab of the main form: it loads one fee into the edit controls, searches
 * fees into a list view, fills in fee template data, and soft-deletes fees by setting Active to
 * 'False' instead of removing rows. Loading a fee or clearing the form turns boolChangeText off
 * while controls are filled, so the change handlers can tell user edits from code edits and enable
 * the save buttons only for user edits. currentOrderFee holds the loaded OrderFeeID, or "" when
 * none is loaded, and delete, the note button and logging all key on it. Each database step opens
 * the shared connection from ConnectToDatabase, shows any SqlException through SqlExceptionError,
 * and closes the connection in a finally block.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Soft-deletes the loaded fee. It first finds an active FeePost for the fee and the Billed
        /// flag of its bill. A billed post blocks the delete with a localized message. Otherwise it
        /// may ask for confirmation, then marks the OrderFee inactive and, if an unbilled post
        /// exists, the FeePost rows too. Last it removes the list row, reloads the open bill,
        /// writes a log entry and clears the form. Nothing happens when no fee is loaded.
        /// </summary>
        private void OrderFeeDelete()
        {
            // result stays false and text stays "" when the fee has no active FeePost, so a fee
            // that was never posted to a bill goes to the delete branch.
            bool result = false;
            string str6 = "";
            string text = "";
            if (!string.IsNullOrEmpty(this.currentOrderFee))
            {
                new SqlConnection();
                SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
                try
                {
                    SqlCommand command = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    object obj2 = "";
                    obj2 = "SELECT FeePost.FeePostID,Bill.Billed FROM FeePost, Bill WHERE FeePost.Active = 'True' AND FeePost.BillID = Bill.BillID AND FeePost.OrderFeeID = @orderFeeId";
                    command.CommandText = string.Format(obj2 as string, this.Name);
                    command.Parameters.AddWithValue("@orderFeeId", this.currentOrderFee);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        // Only the first row is read, so if several active posts match, the first
                        // one returned decides whether the fee counts as billed.
                        reader.Read();
                        text = reader["FeePostID"].ToString();
                        // Convert.ToBoolean parses the text "True"/"False", which is what a bit
                        // column gives through ToString.
                        result = Convert.ToBoolean(reader["Billed"].ToString());
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    // The return leaves the fee untouched when the billed check itself fails.
                    return;
                }
                finally
                {
                    // Closing here lets each later block call Open on the same connection object
                    // again.
                    connection.Close();
                }
                // Example: a post exists and its bill has Billed = True, so the user is told to
                // uncheck the bill first and nothing is changed.
                if (!string.IsNullOrEmpty(text) && (result == true))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str6 = "Billed fees can not be deleted. The Finalised check box must be unchecked from the invoice before the fee can be deleted.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str6 = "Fakturerte avgifter kan ikke fjernes. Faktura-boksen må avmarkeres fra fakturaen før avgiften kan fjernes.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str6 = "Fakturerede gebyrer kan ikke fjernes. Faktureringskassen skal ryddes fra fakturaen, inden gebyret kan fjernes.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str6 = "Maksullisia maksuja ei voida poistaa. Viimeistelty-valintaruutu on poistettava laskuista ennen maksujen poistamista.";
                    }
                    else
                    {
                        str6 = "Fakturerade avgifter kan inte tas bort. Rutan Fakturerad måste avmarkeras från fakturan innan avgiften kan tas bort.";
                    }
                    MessageBox.Show(str6, this.GetMessageTitle(str6), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The confirmation is shown only when boolMessageDelete is set. Otherwise the
                    // delete runs without asking.
                    if (this.boolMessageDelete == true)
                    {
                        if (this.selectedLanguage == "en")
                        {
                            str6 = "Do you want to delete this fee?";
                        }
                        else if (this.selectedLanguage == "no")
                        {
                            str6 = "Vil du slette denne avgiften?";
                        }
                        else if (this.selectedLanguage == "de")
                        {
                            str6 = "Vil du slette denne gebyr?";
                        }
                        else if (this.selectedLanguage == "fi")
                        {
                            str6 = "Haluatko poistaa tämän maksun?";
                        }
                        else
                        {
                            str6 = "Vill du ta bort denna avgift?";
                        }
                        if (MessageBox.Show(this, str6, this.GetMessageTitle(str6), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    try
                    {
                        SqlCommand command2 = new SqlCommand
                        {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        object obj3 = "";
                        // The OrderFee row is kept and only flagged inactive, with the user name
                        // recorded. A null user name is sent as "".
                        obj3 = "UPDATE OrderFee SET Active = 'False',UserModified = @userName WHERE OrderFeeID = @orderFeeId";
                        command2.CommandText = string.Format(obj3 as string, this.Name);
                        command2.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@orderFeeId", this.currentOrderFee);
                        connection.Open();
                        command2.ExecuteNonQuery();
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Only unbilled posts are deactivated. Every FeePost with this OrderFeeID is
                    // updated, not only the one read above. A fee with no post skips this step.
                    if (!string.IsNullOrEmpty(text) && (result == false))
                    {
                        try
                        {
                            SqlCommand command3 = new SqlCommand
                            {
                                Connection = connection,
                                CommandType = CommandType.Text
                            };
                            object obj4 = "";
                            obj4 = "UPDATE FeePost SET Active = 'False',UserModified = @userName WHERE OrderFeeID = @orderFeeId";
                            command3.CommandText = string.Format(obj4 as string, this.Name);
                            command3.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                            command3.Parameters.AddWithValue("@orderFeeId", this.currentOrderFee);
                            connection.Open();
                            command3.ExecuteNonQuery();
                        }
                        catch (SqlException exception3)
                        {
                            this.SqlExceptionError(exception3);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    // The list row is matched by the order number shown in the form, not by
                    // OrderFeeID. Only the first match is removed, and the loop stops there
                    // because RemoveAt shifts the later indexes.
                    for (int num = 0; num < this.listViewOrderFee.Items.Count; num++)
                    {
                        if (this.listViewOrderFee.Items[num].Text == this.textBoxOrderFeeOrderNumber.Text)
                        {
                            this.listViewOrderFee.Items.RemoveAt(num);
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(this.currentBill))
                    {
                        // Reloads the open bill so its totals no longer include the deleted fee.
                        // Apostrophes are doubled because the id is placed inside a quoted SQL
                        // literal.
                        this.LoadSelectedBill("Bill.BillID = '" + this.currentBill.Replace("'", "''") + "'");
                    }
                    // The log takes currentOrderFee before OrderFeeClear resets it to "".
                    this.InsertLogEntry(SqlTransactionType.Delete, "OrderFee", this.currentOrderFee);
                    this.OrderFeeClear();
                }
            }
        }

        /// <summary>
        /// Resets every order-fee edit control to empty and turns off the fee's buttons. Change
        /// tracking is off during the reset, so the text and checked handlers don't re-enable
        /// saving.
        /// </summary>
        private void OrderFeeClear()
        {
            this.boolChangeText = false;
            // Cleared before UpdateNoteButton so the note button reflects that no fee is loaded.
            this.currentOrderFee = "";
            this.buttonOrderFeeSaveChanges.Enabled = false;
            this.buttonOrderFeeSaveNew.Enabled = false;
            this.buttonOrderFeeDelete.Enabled = false;
            this.buttonOrderFeeBill.Enabled = false;
            DateTime now = DateTime.Now;
            this.dateTimePickerOrderFeeOrderDate.Value = now;
            now = DateTime.Now;
            this.dateTimePickerOrderFeeBillDate.Value = now;
            this.comboBoxOrderFeeCustomerNumber.Text = "";
            this.comboBoxOrderFeeOrganisationNumber.Text = "";
            this.comboBoxOrderFeeCustomerName.Text = "";
            this.comboBoxOrderFeeNumber.Text = "";
            this.comboBoxOrderFeeName.Text = "";
            this.textBoxOrderFeeOrderNumber.Text = "";
            // Shows a zero price formatted with no currency.
            this.textBoxOrderFeePrice.Text = this.ConvertToPrice("", "0", false, false);
            this.checkBoxOrderFeeBilled.Checked = false;
            this.checkBoxOrderFeeTerminated.Checked = false;
            // Terminated stays disabled until an order number is present again; see
            // textBoxOrderFeeOrderNumber_TextChanged.
            this.checkBoxOrderFeeTerminated.Enabled = false;
            this.checkBoxOrderFeeInterest.Checked = false;
            this.textBoxOrderFeeDescription.Text = "";
            this.checkBoxOrderFeeBill.Checked = false;
            this.textBoxOrderFeeOther.Text = "";
            this.UpdateNoteButton("OrderFee", this.currentOrderFee, this.buttonOrderFeeNote);
            this.boolChangeText = true;
        }

        /// <summary>
        /// Marks the form as matching the database: both save buttons off and every field drawn in
        /// the saved colour. The bill and note buttons are then set from the loaded state.
        /// </summary>
        private void OrderFeeSaved()
        {
            bool flag = true;
            this.buttonOrderFeeSaveChanges.Enabled = false;
            this.buttonOrderFeeSaveNew.Enabled = false;
            this.comboBoxOrderFeeCustomerNumber.ForeColor = this.colorSavedText;
            this.comboBoxOrderFeeOrganisationNumber.ForeColor = this.colorSavedText;
            this.comboBoxOrderFeeCustomerName.ForeColor = this.colorSavedText;
            this.comboBoxOrderFeeNumber.ForeColor = this.colorSavedText;
            this.comboBoxOrderFeeName.ForeColor = this.colorSavedText;
            this.textBoxOrderFeeOrderNumber.ForeColor = this.colorSavedText;
            this.textBoxOrderFeePrice.ForeColor = this.colorSavedText;
            this.checkBoxOrderFeeBilled.ForeColor = this.colorSavedText;
            this.checkBoxOrderFeeTerminated.ForeColor = this.colorSavedText;
            this.textBoxOrderFeeDescription.ForeColor = this.colorSavedText;
            this.checkBoxOrderFeeBill.ForeColor = this.colorSavedText;
            this.textBoxOrderFeeOther.ForeColor = this.colorSavedText;
            this.dateTimePickerOrderFeeOrderDate.ForeColor = this.colorSavedText;
            this.dateTimePickerOrderFeeBillDate.ForeColor = this.colorSavedText;
            this.labelOrderFeeOrderDate.ForeColor = this.colorSavedText;
            this.labelOrderFeeBillDate.ForeColor = this.colorSavedText;
            this.labelOrderFeeCurrency.ForeColor = this.colorSavedText;
            this.labelOrderFeeVat.ForeColor = this.colorSavedText;
            // The bill button is enabled only for a fee whose Billed box is checked.
            if (this.checkBoxOrderFeeBilled.Checked == flag)
            {
                this.buttonOrderFeeBill.Enabled = true;
            }
            else
            {
                this.buttonOrderFeeBill.Enabled = false;
            }
            // Notes need a record id, so the note button is off while no fee is loaded.
            if (this.currentOrderFee == "")
            {
                this.buttonOrderFeeNote.Enabled = false;
            }
            else
            {
                this.buttonOrderFeeNote.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the first selected list item, using its text (the order number) as the key. Save
        /// New is turned off because the form will now hold an existing fee.
        /// </summary>
        private void SelectOrderFee(ListView listView)
        {
            bool flag = true;
            this.buttonOrderFeeSaveNew.Enabled = false;
            for (int index = 0; index < listView.Items.Count; index++)
            {
                if (listView.Items[index].Selected == flag)
                {
                    // Apostrophes in the order number are doubled so a value such as A'1 becomes
                    // the literal 'A''1' in the condition.
                    this.LoadSelectedOrderFee("OrderFee.OrderNumber = '" + listView.Items[index].Text.Replace("'", "''") + "'");
                    break;
                }
            }
        }

        /// <summary>
        /// Fills the edit controls from one fee. It does nothing unless the user's OrderRead access
        /// is nonzero. The caller's condition is appended after the fixed joins of OrderFee,
        /// Customer, TemplateFee and Vat.
        /// </summary>
        private void LoadSelectedOrderFee(string sqlString)
        {
            if (this.loggedInUser.OrderRead != 0)
            {
                // Delete is enabled before the query runs, even if no row is then found.
                this.buttonOrderFeeDelete.Enabled = true;
                new SqlConnection();
                SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
                // Off while fields are filled so their change handlers don't enable Save Changes;
                // turned back on after the connection closes.
                this.boolChangeText = false;
                try
                {
                    SqlCommand command = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    object obj2 = "";
                    obj2 = "SELECT OrderFee.OrderFeeID,OrderFee.CustomerID,OrderFee.OrderNumber,OrderFee.TemplateFeeID,OrderFee.Price,OrderFee.OrderDate,OrderFee.BillDate,OrderFee.Billed,OrderFee.Terminated,OrderFee.Description,OrderFee.BillFee,OrderFee.Other,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,TemplateFee.Name AS 'TemplateName',TemplateFee.Number,TemplateFee.Currency,Vat.Text AS VatText FROM OrderFee, Customer, TemplateFee, Vat WHERE Customer.CustomerID = OrderFee.CustomerID AND TemplateFee.TemplateFeeID = OrderFee.TemplateFeeID  AND TemplateFee.VatID = Vat.VatID AND " + sqlString;
                    command.CommandText = string.Format(obj2 as string, this.Name);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // Only the first matching row is used. currentOrderFee is set before the
                        // controls, so the later handlers see a loaded fee.
                        this.currentOrderFee = reader["OrderFeeID"].ToString();
                        // If either date doesn't parse, the exception is swallowed. A failure on
                        // OrderDate also skips BillDate, so the pickers keep their earlier values.
                        try
                        {
                            DateTime time = Convert.ToDateTime(reader["OrderDate"].ToString());
                            this.dateTimePickerOrderFeeOrderDate.Value = time;
                            time = Convert.ToDateTime(reader["BillDate"].ToString());
                            this.dateTimePickerOrderFeeBillDate.Value = time;
                        }
                        catch (Exception)
                        {
                        }
                        // The currency is filled before the price because the price is formatted
                        // using textBoxOrderFeeCurrency.Text.
                        this.textBoxOrderFeeCurrency.Text = reader["Currency"].ToString();
                        this.textBoxOrderFeeOrderNumber.Text = reader["OrderNumber"].ToString();
                        this.comboBoxOrderFeeNumber.Text = reader["Number"].ToString();
                        this.comboBoxOrderFeeName.Text = reader["TemplateName"].ToString();
                        this.textBoxOrderFeePrice.Text = this.ConvertToPrice(this.textBoxOrderFeeCurrency.Text, reader["Price"].ToString(), false, false);
                        this.checkBoxOrderFeeBilled.Checked = Convert.ToBoolean(reader["Billed"].ToString());
                        this.checkBoxOrderFeeTerminated.Checked = Convert.ToBoolean(reader["Terminated"].ToString());
                        this.comboBoxOrderFeeCustomerNumber.Text = reader["CustomerNumber"].ToString();
                        this.comboBoxOrderFeeOrganisationNumber.Text = reader["OrganisationNumber"].ToString();
                        this.comboBoxOrderFeeCustomerName.Text = reader["Name"].ToString();
                        this.textBoxOrderFeeDescription.Text = reader["Description"].ToString();
                        this.checkBoxOrderFeeBill.Checked = Convert.ToBoolean(reader["BillFee"].ToString());
                        this.textBoxOrderFeeOther.Text = reader["Other"].ToString();
                        this.textBoxOrderFeeVat.Text = reader["VatText"].ToString();
                        // Resets button states and colours now that the controls match the
                        // database.
                        this.OrderFeeSaved();
                    }
                    else
                    {
                        // When no row matches, currentOrderFee and the controls keep whatever they
                        // held before.
                        MessageBox.Show("Could not find the selected OrderFee", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return;
                }
                finally
                {
                    connection.Close();
                }
                // Runs after the connection closes. On a SqlException it is skipped because of the
                // return above.
                this.UpdateNoteButton("OrderFee", this.currentOrderFee, this.buttonOrderFeeNote);
                this.boolChangeText = true;
                this.InsertLogEntry(SqlTransactionType.Select, "OrderFee", this.currentOrderFee);
            }
        }

        /// <summary>
        /// Reports whether the given table has a row whose number column or name column matches the
        /// given values. The table and column names are joined into the SQL text, while the two
        /// values go in as parameters, with null sent as "". It returns false both when nothing
        /// matches and after a SqlException has been shown.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIfTemplateExists(string table, string columnNumber, string columnName, string entryNumber, string entryName)
        {
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                object obj2 = "";
                obj2 = "SELECT " + columnNumber + "," + columnName + " FROM " + table + " WHERE Active = 'True' AND " + columnNumber + " = @entryNumber OR " + columnName + " = @entryName";
                command.CommandText = string.Format(obj2 as string, this.Name);
                command.Parameters.AddWithValue("@entryNumber", entryNumber ?? "");
                command.Parameters.AddWithValue("@entryName", entryName ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    return true;
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            return false;
        }

        /// <summary>
        /// Enables Save Changes when a fee is loaded, tracking is on, and both the template number
        /// and the customer number are filled in. It only ever enables the button; clearing and
        /// saving are what turn it off.
        /// </summary>
        private void OrderFeeTextBoxChanged()
        {
            bool flag = true;
            if (!string.IsNullOrEmpty(this.currentOrderFee) && (this.boolChangeText == flag) && !string.IsNullOrEmpty(this.comboBoxOrderFeeNumber.Text) && !string.IsNullOrEmpty(this.comboBoxOrderFeeCustomerNumber.Text))
            {
                this.buttonOrderFeeSaveChanges.Enabled = true;
            }
        }

        /// <summary>
        /// Reacts only while one of the three customer boxes has focus, so a selection made by code
        /// doesn't trigger a lookup. The customer boxes are then synced and the combo-box change is
        /// recorded.
        /// </summary>
        private void comboBoxOrderFeeCustomer_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool flag = true;
            if (((this.comboBoxOrderFeeCustomerName.Focused == flag) || (this.comboBoxOrderFeeOrganisationNumber.Focused == flag)) || (this.comboBoxOrderFeeCustomerNumber.Focused == flag))
            {
                this.UpdateCustomerComboBoxes("");
                this.OrderFeeComboBoxesChanged();
            }
        }

        private void comboBoxOrderFee_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The empty id makes UpdateTemplateFeeComboBoxes look the template up from whichever
            // template box has focus.
            this.UpdateTemplateFeeComboBoxes("");
            this.OrderFeeComboBoxesChanged();
        }

        private void dateTimePickerOrderFeeOrderDate_ValueChanged(object sender, EventArgs e)
        {
            bool flag = true;
            // The focus test keeps the date set by LoadSelectedOrderFee or OrderFeeClear from
            // being treated as a user edit.
            if (this.dateTimePickerOrderFeeOrderDate.Focused == flag)
            {
                this.ValidateLabelChange(this.labelOrderFeeOrderDate);
                this.OrderFeeTextBoxChanged();
            }
        }

        private void dateTimePickerOrderFeeBillDate_ValueChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.dateTimePickerOrderFeeBillDate.Focused == flag)
            {
                this.ValidateLabelChange(this.labelOrderFeeBillDate);
                this.OrderFeeTextBoxChanged();
            }
        }

        private void checkBoxOrderFeeBilled_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the date handlers there is no focus test, so this also runs when code sets
            // Checked. boolChangeText then keeps Save Changes off.
            this.ValidateCheckBoxChange(this.checkBoxOrderFeeBilled);
            this.OrderFeeTextBoxChanged();
        }

        private void checkBoxOrderFeeTerminated_CheckedChanged(object sender, EventArgs e)
        {
            this.ValidateCheckBoxChange(this.checkBoxOrderFeeTerminated);
            this.OrderFeeTextBoxChanged();
        }

        private void textBoxOrderFeePrice_TextChanged(object sender, EventArgs e)
        {
            bool flag = true;
            // The focus test skips the formatted text that code writes into the box, so only
            // typing counts as an edit.
            if (this.textBoxOrderFeePrice.Focused == flag)
            {
                this.ValidateTextBoxChange(this.textBoxOrderFeePrice);
                this.OrderFeeTextBoxChanged();
                this.PriceTextChanged(this.textBoxOrderFeePrice);
            }
        }

        private void textBoxOrderFeePrice_Leave(object sender, EventArgs e)
        {
            // Reformats whatever was typed as a price in the fee's current currency when the box
            // loses focus.
            this.textBoxOrderFeePrice.Text = this.ConvertToPrice(this.textBoxOrderFeeCurrency.Text, this.textBoxOrderFeePrice.Text, false, false);
        }

        private void textBoxOrderFeeDescription_TextChanged(object sender, EventArgs e)
        {
            this.ValidateTextBoxChange(this.textBoxOrderFeeDescription);
            this.OrderFeeTextBoxChanged();
        }

        private void textBoxOrderFeeOther_TextChanged(object sender, EventArgs e)
        {
            this.ValidateTextBoxChange(this.textBoxOrderFeeOther);
            this.OrderFeeTextBoxChanged();
        }

        private void buttonOrderFeeSaveNew_Click(object sender, EventArgs e)
        {
            this.OrderFeeSaveNew();
        }

        private void buttonOrderFeeSaveChanges_Click(object sender, EventArgs e)
        {
            this.OrderFeeSaveChanges();
        }

        private void buttonOrderFeeDelete_Click(object sender, EventArgs e)
        {
            this.OrderFeeDelete();
        }

        private void buttonOrderFeeClear_Click(object sender, EventArgs e)
        {
            this.OrderFeeClear();
        }

        private void dateTimePickerOrderFeeDateFrom_ValueChanged(object sender, EventArgs e)
        {
            DateTime time = this.dateTimePickerOrderFeeDateFrom.Value;
            // The end picker can't be set earlier than the start picker, so the search range never
            // ends before it starts.
            this.dateTimePickerOrderFeeDateTo.MinDate = time;
        }

        private void buttonOrderFeeSearch_Click(object sender, EventArgs e)
        {
            this.OrderFeeSearch();
        }

        /// <summary>
        /// Fills the template fields from the TemplateFee table. An empty id means the lookup uses
        /// the focused number or name box. Otherwise id is matched against TemplateFeeID. Price,
        /// currency, description and the bill and interest boxes are overwritten from the row.
        /// </summary>
        private void UpdateTemplateFeeComboBoxes(string id)
        {
            bool flag = true;
            string str5 = "";
            string value = "";
            this.boolChangeText = false;
            if (string.IsNullOrEmpty(id))
            {
                string str2;
                string str3;
                // The focused box decides the lookup column. An emptied box clears the template
                // fields instead of querying.
                if (this.comboBoxOrderFeeNumber.Focused == flag)
                {
                    if (string.IsNullOrEmpty(this.comboBoxOrderFeeNumber.Text))
                    {
                        this.ClearOrderFeeComboBoxes();
                        return;
                    }
                    str3 = "Number";
                    str2 = this.comboBoxOrderFeeNumber.Text;
                }
                else if (this.comboBoxOrderFeeName.Focused == flag)
                {
                    if (string.IsNullOrEmpty(this.comboBoxOrderFeeName.Text))
                    {
                        this.ClearOrderFeeComboBoxes();
                        return;
                    }
                    str3 = "Name";
                    str2 = this.comboBoxOrderFeeName.Text;
                }
                else
                {
                    // Reached when called with an empty id while neither template box has focus.
                    MessageBox.Show("Can't continue since no comboBox is focused.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // The column name is one of two fixed words, so only the typed value goes to SQL,
                // as @value.
                str5 = str3 + " = @value";
                value = str2;
            }
            else
            {
                str5 = "TemplateFeeID = @value";
                value = id;
            }
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                object obj2 = "";
                obj2 = "SELECT Number,Name,Currency,Price,Interest,Description,BillFee FROM TemplateFee WHERE " + str5;
                command.CommandText = string.Format(obj2 as string, this.Name);
                command.Parameters.AddWithValue("@value", value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Every row is applied in turn, so when several templates match, the last row
                    // read wins.
                    while (reader.Read())
                    {
                        // The focused box is left as typed and only its partner is filled.
                        // Example: typing number 10 in the number box fills only the name box. A
                        // call with an id fills both boxes.
                        if (this.comboBoxOrderFeeNumber.Focused == flag)
                        {
                            this.comboBoxOrderFeeName.Text = reader["Name"].ToString();
                        }
                        else if (this.comboBoxOrderFeeName.Focused == flag)
                        {
                            this.comboBoxOrderFeeNumber.Text = reader["Number"].ToString();
                        }
                        else
                        {
                            this.comboBoxOrderFeeName.Text = reader["Name"].ToString();
                            this.comboBoxOrderFeeNumber.Text = reader["Number"].ToString();
                        }
                        // Currency goes in first because ConvertToPrice formats the price with it.
                        this.textBoxOrderFeeCurrency.Text = reader["Currency"].ToString();
                        this.textBoxOrderFeePrice.Text = this.ConvertToPrice(this.textBoxOrderFeeCurrency.Text, reader["Price"].ToString(), false, false);
                        this.textBoxOrderFeeDescription.Text = reader["Description"].ToString();
                        this.checkBoxOrderFeeBill.Checked = Convert.ToBoolean(reader["BillFee"].ToString());
                        this.checkBoxOrderFeeInterest.Checked = Convert.ToBoolean(reader["Interest"].ToString());
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return;
            }
            finally
            {
                connection.Close();
            }
            this.boolChangeText = true;
        }

        /// <summary>
        /// Clears the template-derived fields and both save buttons. The customer fields and the
        /// currency box are left as they are.
        /// </summary>
        private void ClearOrderFeeComboBoxes()
        {
            this.buttonOrderFeeSaveNew.Enabled = false;
            this.buttonOrderFeeSaveChanges.Enabled = false;
            this.comboBoxOrderFeeNumber.Text = "";
            this.comboBoxOrderFeeName.Text = "";
            this.textBoxOrderFeePrice.Text = this.ConvertToPrice("", "0", false, false);
            this.textBoxOrderFeeDescription.Text = "";
            this.textBoxOrderFeeOther.Text = "";
        }

        private void listViewOrderFee_ItemActivate(object sender, EventArgs e)
        {
            // The selection load runs between ProcessStart and ProcessStop.
            this.ProcessStart();
            this.SelectOrderFee(this.listViewOrderFee);
            this.ProcessStop();
        }

        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, clear) act on it.
        private void listViewOrderFee_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.OrderFee;
            // The menu opens at the click point, converted from list coordinates to screen
            // coordinates.
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(listViewOrderFee, listViewOrderFee.PointToScreen(e.Location), true);
            }
        }

        /// <summary>
        /// Builds a filter from the checked search options and refreshes the list. Each fragment
        /// starts with " AND" so it can follow the fixed WHERE in OrderFeeListUpdate. A checked fee
        /// or customer option with an empty box shows a localized message and skips the search.
        /// </summary>
        private void OrderFeeSearch()
        {
            bool flag = true;
            string str;
            DateTime time = this.dateTimePickerOrderFeeDateFrom.Value;
            DateTime time2 = this.dateTimePickerOrderFeeDateTo.Value;
            string sqlString = "";
            // Both ends are inclusive. Example: with dates and customer 1001 checked, the filter
            // is " AND OrderDate >= '<from>' AND OrderDate <= '<to>' AND Customer.CustomerNumber =
            // '1001'".
            if (this.checkBoxOrderFeeSearchDate.Checked == flag)
            {
                string[] textArray1 = new string[] { sqlString, " AND OrderDate >= '", this.ConvertToSqlDate(time), "' AND OrderDate <= '", this.ConvertToSqlDate(time2), "'" };
                sqlString = string.Concat(textArray1);
            }
            if (this.checkBoxOrderFeeSearchFee.Checked == flag)
            {
                // The fee check runs before the customer check, so when both boxes are missing,
                // only the template message appears.
                if ("" == this.comboBoxOrderFeeNumber.Text)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str = "A fee template must be selected.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "En avgiftsmal må velges.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "En skabelon skal vælges.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Valintamaksumalli on valittava.";
                    }
                    else
                    {
                        str = "En avgiftsmall måste vara vald.";
                    }
                    MessageBox.Show(str, this.GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Apostrophes are doubled because the number is placed inside a quoted literal.
                sqlString = sqlString + " AND TemplateFee.Number = '" + this.comboBoxOrderFeeNumber.Text.Replace("'", "''") + "'";
            }
            if ((this.checkBoxOrderFeeSearchCustomer.Checked == flag) && ("" != (this.comboBoxOrderFeeCustomerNumber.Text + "")))
            {
                sqlString = sqlString + " AND Customer.CustomerNumber = '" + this.comboBoxOrderFeeCustomerNumber.Text.Replace("'", "''") + "'";
            }
            else if ((this.checkBoxOrderFeeSearchCustomer.Checked == flag) && ("" == (this.comboBoxOrderFeeCustomerNumber.Text + "")))
            {
                if (this.selectedLanguage == "en")
                {
                    str = "A Customer must be selected.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str = "En Kunde må velges.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str = "En Kunde skal vælges.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str = "Asiakas on valittava.";
                }
                else
                {
                    str = "En Kund måste vara vald.";
                }
                MessageBox.Show(str, this.GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            this.OrderFeeListUpdate(sqlString);
        }

        /// <summary>
        /// Clears and refills the fee list with active fees matching the caller's filter. A
        /// non-empty customer group adds the group tables to FROM and joins them, with the group
        /// name sent as a parameter. sqlOrderResults, when set, is appended as the sort direction
        /// for ORDER BY OrderFee.OrderNumber.
        /// </summary>
        private void OrderFeeListUpdate(string sqlString, string customerGroup)
        {
            this.ProcessStart();
            this.listViewOrderFee.Items.Clear();
            string str3 = "";
            string str4 = "";
            if (customerGroup != "")
            {
                // The table list begins with a comma so it extends the FROM list that ends in
                // TemplateFee.
                str3 = ",CustomerGroup, CustomerGroupPost ";
                str4 = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @customerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
            }
            string str5 = "";
            // Example: sqlOrderResults "DESC" adds " ORDER BY OrderFee.OrderNumber DESC". With ""
            // the rows come back in whatever order the server returns.
            if (this.sqlOrderResults != "")
            {
                str5 = " ORDER BY OrderFee.OrderNumber " + this.sqlOrderResults;
            }
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                object obj2 = "";
                // str3 is empty or ends with a space, so "WHERE" stays separate.
                // strSqlRowMaxOrder is placed directly after
                // SELECT and must end with a separator if it is not empty.
                obj2 = "SELECT " + this.strSqlRowMaxOrder + "OrderFee.CustomerID,OrderFee.OrderNumber,OrderFee.TemplateFeeID,OrderFee.Price,OrderFee.OrderDate,Customer.CustomerNumber,Customer.Name,TemplateFee.Number,TemplateFee.Name AS 'TemplateFeeName' FROM OrderFee, Customer, TemplateFee " + str3 + "WHERE Customer.CustomerID = OrderFee.CustomerID AND TemplateFee.TemplateFeeID = OrderFee.TemplateFeeID AND OrderFee.Active = 'True'" + str4 + sqlString + str5;
                command.CommandText = string.Format(obj2 as string, this.Name);
                // The parameter is added only when the SQL text refers to @customerGroup.
                if (customerGroup != "")
                {
                    command.Parameters.AddWithValue("@customerGroup", customerGroup ?? "");
                }
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Each row becomes one list item through OrderFeeAddItem, with the order
                        // number as the item text that SelectOrderFee and OrderFeeDelete later
                        // match on.
                        this.OrderFeeAddItem(reader["OrderNumber"].ToString(), reader["OrderDate"].ToString(), reader["CustomerNumber"].ToString(), reader["Name"].ToString(), reader["Number"].ToString(), reader["TemplateFeeName"].ToString(), reader["Price"].ToString());
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return;
            }
            finally
            {
                connection.Close();
            }
            // A multi-row read is logged with the id "-1" because it covers many records.
            this.InsertLogEntry(SqlTransactionType.MultiSelect, "OrderFee", "-1");
            this.ProcessStop();
            // Runs after ProcessStop, once the list holds every row.
            this.UpdateResultsInListView(this.listViewOrderFee);
        }

        private void OrderFeeListUpdate(string sqlString)
        {
            // Lists fees with no customer-group restriction.
            this.OrderFeeListUpdate(sqlString, "");
        }

        /// <summary>
        /// A click on the sorted column reverses its direction. A click on another column sorts
        /// that column ascending. Example: clicking column 2 twice sorts ascending, then
        /// descending.
        /// </summary>
        private void listViewOrderFee_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool flag = true;
            if (e.Column == this.currentColumnOrderFee)
            {
                bool flag2 = this.currentSortAscendingOrderFee;
                if (flag2 == flag)
                {
                    this.currentSortAscendingOrderFee = false;
                }
                else if (!flag2)
                {
                    this.currentSortAscendingOrderFee = true;
                }
            }
            else
            {
                this.currentSortAscendingOrderFee = true;
            }
            // The column is stored so the next click can be compared with it.
            this.currentColumnOrderFee = (short)e.Column;
            this.SortListView(this.listViewOrderFee, (short)e.Column, this.currentSortAscendingOrderFee);
        }

        /// <summary>
        /// Ties the loaded-fee state to the order number box. An empty box means no fee, so
        /// currentOrderFee is cleared and save, delete and terminated are disabled. This also runs
        /// when OrderFeeClear empties the box.
        /// </summary>
        private void textBoxOrderFeeOrderNumber_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxOrderFeeOrderNumber.Text))
            {
                this.currentOrderFee = "";
                this.buttonOrderFeeSaveChanges.Enabled = false;
                this.buttonOrderFeeDelete.Enabled = false;
                this.checkBoxOrderFeeTerminated.Enabled = false;
            }
            else
            {
                this.buttonOrderFeeDelete.Enabled = true;
                // Terminated can be edited only by users with full save-changes access, but delete
                // is enabled for any non-empty order number.
                if (this.loggedInUser.OrderSaveChanges == UserAccess.Full)
                {
                    this.checkBoxOrderFeeTerminated.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Same pattern for order agreements. An empty order number clears currentOrderAgreement
        /// and disables the buttons. Canceled is also unchecked, so a stale flag isn't left on an
        /// empty form.
        /// </summary>
        private void textBoxOrderAgreementOrderNumber_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxOrderAgreementOrderNumber.Text))
            {
                this.currentOrderAgreement = "";
                this.buttonOrderAgreementSaveChange.Enabled = false;
                this.buttonOrderAgreementDelete.Enabled = false;
                this.checkBoxOrderAgreementTerminated.Enabled = false;
                this.checkBoxOrderAgreementCanceled.Checked = false;
                this.checkBoxOrderAgreementCanceled.Enabled = false;
            }
            else
            {
                this.buttonOrderAgreementDelete.Enabled = true;
                // Both Terminated and Canceled need full save-changes access.
                if (this.loggedInUser.OrderSaveChanges == UserAccess.Full)
                {
                    this.checkBoxOrderAgreementTerminated.Enabled = true;
                    this.checkBoxOrderAgreementCanceled.Enabled = true;
                }
            }
        }
    }
}
