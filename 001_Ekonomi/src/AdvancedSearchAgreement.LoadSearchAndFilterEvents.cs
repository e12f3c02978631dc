/*
 * Loads one saved agreement search from the SearchOrderAgreement table into the form's filter
 * controls, and handles the events that keep those controls consistent while the user edits them.
 * LoadSearch reads a row, can shift every stored date range forward by the days since the row was
 * last modified, and fills check boxes, date pickers, text boxes and the month sub-form. The
 * change handlers enable a range's fields only while its check box is checked, and they call
 * ValueChanged only when the control has focus, so values set by code are not counted as user
 * edits. The window position is saved to and loaded from OrdSrch.frm, with a fixed number of
 * retries for each.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Threading;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement : System.Windows.Forms.Form
    {
        /// <summary>
        /// searchString is appended after the fixed WHERE conditions, so it must be a complete SQL
        /// condition. The whole text is then passed through string.Format with this.Name as {0}, so
        /// any {0} in searchString becomes the form's name, and literal braces would have to be
        /// doubled.
        /// </summary>
        private void LoadSearch(string searchString)
        {
            bool flag = true;
            new SqlConnection();
            // The connection comes from ConnectToDatabase using databaseConnection2. It is opened
            // just before the reader runs and closed in the finally block on every path.
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            // ProcessStart is paired with the ProcessStop call at the end of the method. The catch
            // block returns before that call is reached.
            this.ProcessStart();
            try
            {
                string str = "";
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = str + "SELECT SearchOrderAgreementID,Name,AutoSearch,SearchFrequency,UpdateDates,Inactive,InactiveDays,LastSearch,RenewYes,RenewNo,UpdatePriceYes,UpdatePriceNo,TerminatedYes,TerminatedNo,CanceledYes,CanceledNo,BilledYes,BilledNo,KeepBillingYes,KeepBillingNo,CreatedDate,CreatedFrom,CreatedTo,ModifiedDate,ModifiedFrom,ModifiedTo,CanceledDate,CanceledFrom,CanceledTo,OrderDate,OrderFrom,OrderTo,FirstStartDate,FirstStartFrom,FirstStartTo,StartDate,StartFrom,StartTo,EndDate,EndFrom,EndTo,BillStartDate,BillStartFrom,BillStartTo,Length,LengthFrom,LengthTo,BillIntervall,BillIntervallFrom,BillIntervallTo,Price,PriceFrom,PriceTo,PriceMonth,PriceMonthFrom,PriceMonthTo,Discount,DiscountFrom,DiscountTo,Currency,CurrencyString,BillJanYes,BillFebYes,BillMarYes,BillAprYes,BillMayYes,BillJunYes,BillJulYes,BillAugYes,BillSepYes,BillOctYes,BillNovYes,BillDecYes,BillJanNo,BillFebNo,BillMarNo,BillAprNo,BillMayNo,BillJunNo,BillJulNo,BillAugNo,BillSepNo,BillOctNo,BillNovNo,BillDecNo,Product,Customer,Campaign,Supplier,AgreementReference,Description,Other,DateCreated,DateModified FROM SearchOrderAgreement WHERE Active = 'True' AND Main = 'False' AND " + searchString;
                string[] args = new string[1]
        {
          this.Name
        };
                sqlCommand.CommandText = string.Format(cmdText, args);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // Only the first row is read. When no row matches, every control keeps its current
                // value, but the buttons and the month caption are still updated below.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    short dayOffset = 0;
                    // Both dates are cut to short-date strings and parsed back, so the time of day
                    // is dropped and the difference counts whole calendar days. For example, if
                    // the row was last modified 10 days ago, dayOffset is 10 and every From/To
                    // date below moves 10 days later. A relative window therefore keeps its
                    // position against today.
                    if (Convert.ToBoolean(sqlDataReader["UpdateDates"].ToString()) == flag)
                    {
                        string modifiedDateString = Convert.ToDateTime(sqlDataReader["DateModified"].ToString()).ToShortDateString();
                        string shortDateString = DateTime.Now.ToShortDateString();
                        DateTime modifiedDay = Convert.ToDateTime(modifiedDateString);
                        DateTime today = Convert.ToDateTime(shortDateString);
                        TimeSpan timeSpan = today - modifiedDay;
                        dayOffset = (short)timeSpan.Days;
                    }
                    // These To pickers have their MinDate lowered to 20 years back before any
                    // Value is assigned, because their MinDate may have been raised by an earlier
                    // From value. A stored To date below the current MinDate would otherwise be
                    // rejected when it is assigned.
                    DateTime s = DateTime.Now.AddYears(-20);
                    this.dateTimePickerCanceledTo.MinDate = s;
                    this.dateTimePickerOrderTo.MinDate = s;
                    this.dateTimePickerFirstStartTo.MinDate = s;
                    this.dateTimePickerStartTo.MinDate = s;
                    this.dateTimePickerEndTo.MinDate = s;
                    this.currentSearchOrderAgreement = sqlDataReader["SearchOrderAgreementID"].ToString();
                    this.textBoxName.Text = sqlDataReader["Name"].ToString();
                    this.checkBoxAutoSearch.Checked = Convert.ToBoolean(sqlDataReader["AutoSearch"].ToString());
                    // The column stores an index into strSearchFrequency, not the displayed text.
                    // The value must lie within that array's bounds.
                    this.comboBoxSearchFrequency.Text = this.strSearchFrequency[Convert.ToInt16(sqlDataReader["SearchFrequency"].ToString())];
                    this.checkBoxUpdateDates.Checked = Convert.ToBoolean(sqlDataReader["UpdateDates"].ToString());
                    this.checkBoxInactive.Checked = Convert.ToBoolean(sqlDataReader["Inactive"].ToString());
                    this.comboBoxInactive.Text = sqlDataReader["InactiveDays"].ToString();
                    this.checkBoxRenewYes.Checked = Convert.ToBoolean(sqlDataReader["RenewYes"].ToString());
                    this.checkBoxRenewNo.Checked = Convert.ToBoolean(sqlDataReader["RenewNo"].ToString());
                    this.checkBoxUpdatePriceYes.Checked = Convert.ToBoolean(sqlDataReader["UpdatePriceYes"].ToString());
                    this.checkBoxUpdatePriceNo.Checked = Convert.ToBoolean(sqlDataReader["UpdatePriceNo"].ToString());
                    this.checkBoxTerminatedYes.Checked = Convert.ToBoolean(sqlDataReader["TerminatedYes"].ToString());
                    this.checkBoxTerminatedNo.Checked = Convert.ToBoolean(sqlDataReader["TerminatedNo"].ToString());
                    this.checkBoxCanceledYes.Checked = Convert.ToBoolean(sqlDataReader["CanceledYes"].ToString());
                    this.checkBoxCanceledNo.Checked = Convert.ToBoolean(sqlDataReader["CanceledNo"].ToString());
                    this.checkBoxBilledYes.Checked = Convert.ToBoolean(sqlDataReader["BilledYes"].ToString());
                    this.checkBoxBilledNo.Checked = Convert.ToBoolean(sqlDataReader["BilledNo"].ToString());
                    this.checkBoxKeepBillingYes.Checked = Convert.ToBoolean(sqlDataReader["KeepBillingYes"].ToString());
                    this.checkBoxKeepBillingNo.Checked = Convert.ToBoolean(sqlDataReader["KeepBillingNo"].ToString());
                    this.checkBoxCreated.Checked = Convert.ToBoolean(sqlDataReader["CreatedDate"].ToString());
                    // From is assigned before To for each range. For Created, Modified and
                    // BillStart, the From handler then raises the To picker's MinDate to the new
                    // From value, and the To value is assigned afterwards.
                    this.dateTimePickerCreatedFrom.Value = Convert.ToDateTime(sqlDataReader["CreatedFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerCreatedTo.Value = Convert.ToDateTime(sqlDataReader["CreatedTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxModified.Checked = Convert.ToBoolean(sqlDataReader["ModifiedDate"].ToString());
                    this.dateTimePickerModifiedFrom.Value = Convert.ToDateTime(sqlDataReader["ModifiedFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerModifiedTo.Value = Convert.ToDateTime(sqlDataReader["ModifiedTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxCanceledDate.Checked = Convert.ToBoolean(sqlDataReader["CanceledDate"].ToString());
                    this.dateTimePickerCanceledFrom.Value = Convert.ToDateTime(sqlDataReader["CanceledFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerCanceledTo.Value = Convert.ToDateTime(sqlDataReader["CanceledTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxOrderDate.Checked = Convert.ToBoolean(sqlDataReader["OrderDate"].ToString());
                    this.dateTimePickerOrderFrom.Value = Convert.ToDateTime(sqlDataReader["OrderFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerOrderTo.Value = Convert.ToDateTime(sqlDataReader["OrderTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxFirstStartDate.Checked = Convert.ToBoolean(sqlDataReader["FirstStartDate"].ToString());
                    this.dateTimePickerFirstStartFrom.Value = Convert.ToDateTime(sqlDataReader["FirstStartFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerFirstStartTo.Value = Convert.ToDateTime(sqlDataReader["FirstStartTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxStartDate.Checked = Convert.ToBoolean(sqlDataReader["StartDate"].ToString());
                    this.dateTimePickerStartFrom.Value = Convert.ToDateTime(sqlDataReader["StartFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerStartTo.Value = Convert.ToDateTime(sqlDataReader["StartTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxEndDate.Checked = Convert.ToBoolean(sqlDataReader["EndDate"].ToString());
                    this.dateTimePickerEndFrom.Value = Convert.ToDateTime(sqlDataReader["EndFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerEndTo.Value = Convert.ToDateTime(sqlDataReader["EndTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxBillStart.Checked = Convert.ToBoolean(sqlDataReader["BillStartDate"].ToString());
                    this.dateTimePickerBillStartFrom.Value = Convert.ToDateTime(sqlDataReader["BillStartFrom"].ToString()).AddDays(dayOffset);
                    this.dateTimePickerBillStartTo.Value = Convert.ToDateTime(sqlDataReader["BillStartTo"].ToString()).AddDays(dayOffset);
                    this.checkBoxLength.Checked = Convert.ToBoolean(sqlDataReader["Length"].ToString());
                    // A length of zero or less is shown as an empty box, which leaves no bound.
                    // For example, a stored 0 shows "" and a stored 12 shows "12". Convert.ToInt16
                    // throws if the column is empty or does not fit a short, and only SqlException
                    // is caught here.
                    short lengthFrom = Convert.ToInt16(sqlDataReader["LengthFrom"].ToString());
                    if (lengthFrom > 0)
                    {
                        short value = lengthFrom;
                        this.textBoxLengthFrom.Text = value.ToString();
                    }
                    else
                        this.textBoxLengthFrom.Text = "";
                    short lengthTo = Convert.ToInt16(sqlDataReader["LengthTo"].ToString());
                    if (lengthTo > 0)
                    {
                        short value = lengthTo;
                        this.textBoxLengthTo.Text = value.ToString();
                    }
                    else
                        this.textBoxLengthTo.Text = "";
                    this.checkBoxBillIntervall.Checked = Convert.ToBoolean(sqlDataReader["BillIntervall"].ToString());
                    short billIntervallFrom = Convert.ToInt16(sqlDataReader["BillIntervallFrom"].ToString());
                    if (billIntervallFrom > 0)
                    {
                        short value = billIntervallFrom;
                        this.textBoxBillIntervallFrom.Text = value.ToString();
                    }
                    else
                        this.textBoxBillIntervallFrom.Text = "";
                    short billIntervallTo = Convert.ToInt16(sqlDataReader["BillIntervallTo"].ToString());
                    if (billIntervallTo > 0)
                    {
                        short value = billIntervallTo;
                        this.textBoxBillIntervallTo.Text = value.ToString();
                    }
                    else
                        this.textBoxBillIntervallTo.Text = "";
                    // Price, monthly price and discount bounds are copied as the stored text, with
                    // no zero-to-empty rule. Their format is normalised only when the user leaves
                    // the box.
                    this.checkBoxPrice.Checked = Convert.ToBoolean(sqlDataReader["Price"].ToString());
                    this.textBoxPriceFrom.Text = sqlDataReader["PriceFrom"].ToString();
                    this.textBoxPriceTo.Text = sqlDataReader["PriceTo"].ToString();
                    this.checkBoxPriceMonth.Checked = Convert.ToBoolean(sqlDataReader["PriceMonth"].ToString());
                    this.textBoxPriceMonthFrom.Text = sqlDataReader["PriceMonthFrom"].ToString();
                    this.textBoxPriceMonthTo.Text = sqlDataReader["PriceMonthTo"].ToString();
                    this.checkBoxDiscount.Checked = Convert.ToBoolean(sqlDataReader["Discount"].ToString());
                    this.textBoxDiscountFrom.Text = sqlDataReader["DiscountFrom"].ToString();
                    this.textBoxDiscountTo.Text = sqlDataReader["DiscountTo"].ToString();
                    this.checkBoxCurrency.Checked = Convert.ToBoolean(sqlDataReader["Currency"].ToString());
                    this.comboBoxCurrency.Text = sqlDataReader["CurrencyString"].ToString();
                    // The month check boxes belong to SearchMonthForm, not to this form.
                    // ValidateMonthButton at the end of the method shows on this form's button
                    // caption whether any of them are checked.
                    this.SearchMonthForm.checkBoxJanYes.Checked = Convert.ToBoolean(sqlDataReader["BillJanYes"].ToString());
                    this.SearchMonthForm.checkBoxFebYes.Checked = Convert.ToBoolean(sqlDataReader["BillFebYes"].ToString());
                    this.SearchMonthForm.checkBoxMarYes.Checked = Convert.ToBoolean(sqlDataReader["BillMarYes"].ToString());
                    this.SearchMonthForm.checkBoxAprYes.Checked = Convert.ToBoolean(sqlDataReader["BillAprYes"].ToString());
                    this.SearchMonthForm.checkBoxMayYes.Checked = Convert.ToBoolean(sqlDataReader["BillMayYes"].ToString());
                    this.SearchMonthForm.checkBoxJunYes.Checked = Convert.ToBoolean(sqlDataReader["BillJunYes"].ToString());
                    this.SearchMonthForm.checkBoxJulYes.Checked = Convert.ToBoolean(sqlDataReader["BillJulYes"].ToString());
                    this.SearchMonthForm.checkBoxAugYes.Checked = Convert.ToBoolean(sqlDataReader["BillAugYes"].ToString());
                    this.SearchMonthForm.checkBoxSepYes.Checked = Convert.ToBoolean(sqlDataReader["BillSepYes"].ToString());
                    this.SearchMonthForm.checkBoxOctYes.Checked = Convert.ToBoolean(sqlDataReader["BillOctYes"].ToString());
                    this.SearchMonthForm.checkBoxNovYes.Checked = Convert.ToBoolean(sqlDataReader["BillNovYes"].ToString());
                    this.SearchMonthForm.checkBoxDecYes.Checked = Convert.ToBoolean(sqlDataReader["BillDecYes"].ToString());
                    this.SearchMonthForm.checkBoxJanNo.Checked = Convert.ToBoolean(sqlDataReader["BillJanNo"].ToString());
                    this.SearchMonthForm.checkBoxFebNo.Checked = Convert.ToBoolean(sqlDataReader["BillFebNo"].ToString());
                    this.SearchMonthForm.checkBoxMarNo.Checked = Convert.ToBoolean(sqlDataReader["BillMarNo"].ToString());
                    this.SearchMonthForm.checkBoxAprNo.Checked = Convert.ToBoolean(sqlDataReader["BillAprNo"].ToString());
                    this.SearchMonthForm.checkBoxMayNo.Checked = Convert.ToBoolean(sqlDataReader["BillMayNo"].ToString());
                    this.SearchMonthForm.checkBoxJunNo.Checked = Convert.ToBoolean(sqlDataReader["BillJunNo"].ToString());
                    this.SearchMonthForm.checkBoxJulNo.Checked = Convert.ToBoolean(sqlDataReader["BillJulNo"].ToString());
                    this.SearchMonthForm.checkBoxAugNo.Checked = Convert.ToBoolean(sqlDataReader["BillAugNo"].ToString());
                    this.SearchMonthForm.checkBoxSepNo.Checked = Convert.ToBoolean(sqlDataReader["BillSepNo"].ToString());
                    this.SearchMonthForm.checkBoxOctNo.Checked = Convert.ToBoolean(sqlDataReader["BillOctNo"].ToString());
                    this.SearchMonthForm.checkBoxNovNo.Checked = Convert.ToBoolean(sqlDataReader["BillNovNo"].ToString());
                    this.SearchMonthForm.checkBoxDecNo.Checked = Convert.ToBoolean(sqlDataReader["BillDecNo"].ToString());
                    this.textBoxProduct.Text = sqlDataReader["Product"].ToString();
                    this.textBoxCustomer.Text = sqlDataReader["Customer"].ToString();
                    this.textBoxCampaign.Text = sqlDataReader["Campaign"].ToString();
                    this.textBoxSupplier.Text = sqlDataReader["Supplier"].ToString();
                    this.textBoxAgreementReference.Text = sqlDataReader["AgreementReference"].ToString();
                    this.textBoxDescription.Text = sqlDataReader["Description"].ToString();
                    this.textBoxOther.Text = sqlDataReader["Other"].ToString();
                }
            }
            catch (SqlException ex)
            {
                // SqlExceptionError reports the error and the method returns. The finally block
                // still closes the connection, but the buttons and ProcessStop below are not
                // reached.
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // A freshly loaded search is shown as stored, so both save buttons are turned off and
            // only delete is available.
            this.buttonSaveNew.Enabled = false;
            this.buttonSaveChanges.Enabled = false;
            this.buttonDelete.Enabled = true;
            this.ValidateMonthButton();
            this.ProcessStop();
        }

        /// <summary>
        /// ValueChanged runs only when the check box has focus, which means the user changed it.
        /// When LoadSearch sets Checked, the change is not counted as an edit, although the combo
        /// box is still enabled or disabled.
        /// </summary>
        private void checkBoxInactive_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxInactive.Focused == flag)
                this.ValueChanged();
            if (this.checkBoxInactive.Checked == flag)
                this.comboBoxInactive.Enabled = true;
            else
                this.comboBoxInactive.Enabled = false;
        }

        private void comboBoxInactive_Leave(object sender, EventArgs e)
        {
            // When focus leaves the combo box, its text is replaced with whatever CheckInt returns
            // for it.
            this.comboBoxInactive.Text = this.CheckInt(this.comboBoxInactive.Text);
        }

        private void textBoxLengthFrom_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxLengthFrom.Focused == true)
                this.ValueChanged();
        }

        private void textBoxLengthTo_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxLengthTo.Focused == true)
                this.ValueChanged();
        }

        private void textBoxBillIntervallFrom_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxBillIntervallFrom.Focused == true)
                this.ValueChanged();
        }

        private void textBoxBillIntervallTo_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxBillIntervallTo.Focused == true)
                this.ValueChanged();
        }

        private void comboBoxInactive_TextChanged(object sender, EventArgs e)
        {
            if (this.comboBoxInactive.Focused == true)
                this.ValueChanged();
        }

        /// <summary>
        /// This Leave handler is shared by the price boxes, so it takes its control from sender.
        /// GetDoubleFromString receives true and an upper limit of 999999999. Any comma in the
        /// result is then turned into a period, so for example 12,5 is shown as 12.5.
        /// </summary>
        private void controlBoxPrice_Leave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            control.Text = this.GetDoubleFromString(control.Text, true, 999999999.0);
            control.Text = control.Text.Replace(",", ".");
        }

        /// <summary>
        /// This handler is the discount counterpart, with false and an upper limit of 100.0, and it
        /// applies the same comma-to-period step.
        /// </summary>
        private void controlBoxDiscound_Leave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            control.Text = this.GetDoubleFromString(control.Text, false, 100.0);
            control.Text = control.Text.Replace(",", ".");
        }

        /// <summary>
        /// The range check boxes all follow this pattern. Both ends of the range are enabled
        /// exactly when the box is checked, and only a focused change counts as an edit.
        /// </summary>
        private void checkBoxCreated_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxCreated.Checked == flag)
            {
                this.dateTimePickerCreatedFrom.Enabled = true;
                this.dateTimePickerCreatedTo.Enabled = true;
            }
            else
            {
                this.dateTimePickerCreatedFrom.Enabled = false;
                this.dateTimePickerCreatedTo.Enabled = false;
            }
            if (this.checkBoxCreated.Focused == flag)
                this.ValueChanged();
        }

        private void checkBoxModified_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxModified.Checked == flag)
            {
                this.dateTimePickerModifiedFrom.Enabled = true;
                this.dateTimePickerModifiedTo.Enabled = true;
            }
            else
            {
                this.dateTimePickerModifiedFrom.Enabled = false;
                this.dateTimePickerModifiedTo.Enabled = false;
            }
            if (this.checkBoxModified.Focused == flag)
                this.ValueChanged();
        }

        private void checkBoxBillStart_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxBillStart.Checked == flag)
            {
                this.dateTimePickerBillStartFrom.Enabled = true;
                this.dateTimePickerBillStartTo.Enabled = true;
            }
            else
            {
                this.dateTimePickerBillStartFrom.Enabled = false;
                this.dateTimePickerBillStartTo.Enabled = false;
            }
            if (this.checkBoxBillStart.Focused == flag)
                this.ValueChanged();
        }

        private void checkBoxPrice_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxPrice.Checked == flag)
            {
                this.textBoxPriceFrom.Enabled = true;
                this.textBoxPriceTo.Enabled = true;
            }
            else
            {
                this.textBoxPriceFrom.Enabled = false;
                this.textBoxPriceTo.Enabled = false;
            }
            if (this.checkBoxPrice.Focused == flag)
                this.ValueChanged();
        }

        private void checkBoxPriceMonth_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxPriceMonth.Checked == flag)
            {
                this.textBoxPriceMonthFrom.Enabled = true;
                this.textBoxPriceMonthTo.Enabled = true;
            }
            else
            {
                this.textBoxPriceMonthFrom.Enabled = false;
                this.textBoxPriceMonthTo.Enabled = false;
            }
            if (this.checkBoxPriceMonth.Focused == flag)
                this.ValueChanged();
        }

        private void checkBoxDiscount_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxDiscount.Checked == flag)
            {
                this.textBoxDiscountFrom.Enabled = true;
                this.textBoxDiscountTo.Enabled = true;
            }
            else
            {
                this.textBoxDiscountFrom.Enabled = false;
                this.textBoxDiscountTo.Enabled = false;
            }
            if (this.checkBoxDiscount.Focused == flag)
                this.ValueChanged();
        }

        /// <summary>
        /// Currency has a single combo box instead of a From/To pair, so only that control follows
        /// the check box.
        /// </summary>
        private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxCurrency.Checked == flag)
                this.comboBoxCurrency.Enabled = true;
            else
                this.comboBoxCurrency.Enabled = false;
            if (this.checkBoxCurrency.Focused == flag)
                this.ValueChanged();
        }

        /// <summary>
        /// This shared TextChanged handler serves several boxes. It works out the control from
        /// sender and flags an edit only when that control has focus.
        /// </summary>
        private void controlBox_TextChanged(object sender, EventArgs e)
        {
            if (((Control)sender).Focused == true)
                this.ValueChanged();
        }

        /// <summary>
        /// The To picker's MinDate follows the From value, so the user cannot pick an end before
        /// the start. If To was earlier, DateTimePicker raises it to the new MinDate. That move
        /// happens without focus on To, so To's own handler does not flag it, but this handler
        /// flags it when From has focus.
        /// </summary>
        private void dateTimePickerCreatedFrom_ValueChanged(object sender, EventArgs e)
        {
            bool flag = true;
            DateTime dateTime = this.dateTimePickerCreatedFrom.Value;
            this.dateTimePickerCreatedTo.MinDate = dateTime;
            if (this.dateTimePickerCreatedFrom.Focused == flag)
                this.ValueChanged();
        }

        private void dateTimePickerModifiedFrom_ValueChanged(object sender, EventArgs e)
        {
            bool flag = true;
            DateTime dateTime = this.dateTimePickerModifiedFrom.Value;
            this.dateTimePickerModifiedTo.MinDate = dateTime;
            if (this.dateTimePickerModifiedFrom.Focused == flag)
                this.ValueChanged();
        }

        private void dateTimePickerBillStartFrom_ValueChanged(object sender, EventArgs e)
        {
            bool flag = true;
            DateTime dateTime = this.dateTimePickerBillStartFrom.Value;
            this.dateTimePickerBillStartTo.MinDate = dateTime;
            if (this.dateTimePickerBillStartFrom.Focused == flag)
                this.ValueChanged();
        }

        /// <summary>
        /// The To pickers only report user edits. The From handlers keep their lower limit up to
        /// date.
        /// </summary>
        private void dateTimePickerCreatedTo_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimePickerCreatedTo.Focused == true)
                this.ValueChanged();
        }

        private void dateTimePickerModifiedTo_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimePickerModifiedTo.Focused == true)
                this.ValueChanged();
        }

        private void dateTimePickerBillStartTo_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimePickerBillStartTo.Focused == true)
                this.ValueChanged();
        }

        /// <summary>
        /// Writes three BinaryWriter length-prefixed strings: the tag "OrdSrch", then the window X
        /// and Y as decimal text. FileMode.Create truncates any existing file. A failed attempt
        /// sleeps timeBetweenSaveLoad and tries again, up to maxSaveAttempts times. The method
        /// returns true on the first success and false once every attempt has failed.
        /// </summary>
        private bool SaveAdvancedSearchForm()
        {
            FileStream fileStream = null;
            int attempt = 0;
            while (attempt < this.maxSaveAttempts)
            {
                try
                {
                    // formDirectory is joined by plain concatenation, so it must already end with
                    // a directory separator.
                    fileStream = new FileStream(this.formDirectory + "OrdSrch.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write("OrdSrch");
                    Point locationForX = this.Location;
                    int x = locationForX.X;
                    binaryWriter.Write(x.ToString());
                    Point locationForY = this.Location;
                    int y = locationForY.Y;
                    binaryWriter.Write(y.ToString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // fileStream is still null, or belongs to an earlier attempt, when the
                    // constructor itself threw. Any exception from this Close is swallowed so that
                    // the retry loop continues.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                    ++attempt;
                }
            }
            // This final Close runs only after every attempt has failed. It is wrapped because
            // fileStream may still be null, for example when maxSaveAttempts is 0 and the loop
            // never runs.
            try
            {
                fileStream.Close();
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Reads the file in the order SaveAdvancedSearchForm wrote it: the tag is read and
        /// discarded, then X and Y. Convert.ToInt16 throws OverflowException for a coordinate
        /// outside the short range, and that counts as a failed attempt to be retried.
        /// </summary>
        private bool LoadAdvancedSearchForm()
        {
            FileStream fileStream = null;
            int attempt = 0;
            while (attempt < this.maxLoadAttempts)
            {
                try
                {
                    fileStream = new FileStream(this.formDirectory + "OrdSrch.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    binaryReader.ReadString();
                    Point point = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    this.Location = point;
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file is final, so the method returns false at once without
                    // sleeping. Other failures, such as the file being open elsewhere, are retried
                    // up to maxLoadAttempts times.
                    if (ex is FileNotFoundException)
                        return false;
                    Thread.Sleep(this.timeBetweenSaveLoad);
                    ++attempt;
                }
            }
            return false;
        }

        private void buttonMonth_Click(object sender, EventArgs e)
        {
            // The month sub-form is only made visible here. Its check boxes keep their state
            // between openings, and the caption is refreshed by its OK handler.
            this.SearchMonthForm.Visible = true;
        }

        private void SearchMonthForm_buttonOK_Click(object sender, EventArgs e)
        {
            // The sub-form is closed first, then the caption is recomputed from the boxes the user
            // left checked.
            this.SearchMonthForm.CloseForm();
            this.ValidateMonthButton();
        }

        /// <summary>
        /// Every period is removed from the caption, then "..." is appended when any month box is
        /// checked. For example, "Month..." becomes "Month" and then "Month..." again, so repeated
        /// calls never pile up dots. Any period that belongs to the base caption is lost as well.
        /// </summary>
        private void ValidateMonthButton()
        {
            bool flag = true;
            // CheckIfBoxesAreChecked must run before anyCheckBoxChecked is read, since the flag is
            // read right after that call.
            this.SearchMonthForm.CheckIfBoxesAreChecked();
            string text = this.buttonMonth.Text.Replace(".", "");
            if (this.SearchMonthForm.anyCheckBoxChecked == flag)
                text += "...";
            this.buttonMonth.Text = text;
        }

        /// <summary>
        /// Brings each range's fields in line with its check box once Form1 has set which check
        /// boxes are in use: a field is editable only while its check box is enabled and checked.
        /// </summary>
        public void ValidateForm()
        {
            // A field is enabled only when its check box is both enabled and checked. A check box
            // disabled by the caller therefore keeps its fields locked even if it is checked.
            this.dateTimePickerFirstStartFrom.Enabled = this.dateTimePickerFirstStartTo.Enabled = this.checkBoxFirstStartDate.Enabled && this.checkBoxFirstStartDate.Checked;
            this.dateTimePickerStartFrom.Enabled = this.dateTimePickerStartTo.Enabled = this.checkBoxStartDate.Enabled && this.checkBoxStartDate.Checked;
            this.dateTimePickerEndFrom.Enabled = this.dateTimePickerEndTo.Enabled = this.checkBoxEndDate.Enabled && this.checkBoxEndDate.Checked;
            this.textBoxLengthFrom.Enabled = this.textBoxLengthTo.Enabled = this.checkBoxLength.Enabled && this.checkBoxLength.Checked;
            this.textBoxBillIntervallFrom.Enabled = this.textBoxBillIntervallTo.Enabled = this.checkBoxBillIntervall.Enabled && this.checkBoxBillIntervall.Checked;
            this.comboBoxSearchFrequency.Enabled = this.checkBoxAutoSearch.Enabled && this.checkBoxAutoSearch.Checked;
            this.comboBoxInactive.Enabled = this.checkBoxInactive.Enabled && this.checkBoxInactive.Checked;
            this.dateTimePickerCreatedFrom.Enabled = this.dateTimePickerCreatedTo.Enabled = this.checkBoxCreated.Enabled && this.checkBoxCreated.Checked;
            this.dateTimePickerModifiedFrom.Enabled = this.dateTimePickerModifiedTo.Enabled = this.checkBoxModified.Enabled && this.checkBoxModified.Checked;
            this.dateTimePickerBillStartFrom.Enabled = this.dateTimePickerBillStartTo.Enabled = this.checkBoxBillStart.Enabled && this.checkBoxBillStart.Checked;
            this.textBoxPriceFrom.Enabled = this.textBoxPriceTo.Enabled = this.checkBoxPrice.Enabled && this.checkBoxPrice.Checked;
            this.textBoxPriceMonthFrom.Enabled = this.textBoxPriceMonthTo.Enabled = this.checkBoxPriceMonth.Enabled && this.checkBoxPriceMonth.Checked;
            this.textBoxDiscountFrom.Enabled = this.textBoxDiscountTo.Enabled = this.checkBoxDiscount.Enabled && this.checkBoxDiscount.Checked;
            this.comboBoxCurrency.Enabled = this.checkBoxCurrency.Enabled && this.checkBoxCurrency.Checked;
            this.dateTimePickerOrderFrom.Enabled = this.dateTimePickerOrderTo.Enabled = this.checkBoxOrderDate.Enabled && this.checkBoxOrderDate.Checked;
            this.dateTimePickerCanceledFrom.Enabled = this.dateTimePickerCanceledTo.Enabled = this.checkBoxCanceledDate.Enabled && this.checkBoxCanceledDate.Checked;
            this.ValidateMonthButton();
        }

        /// <summary>
        /// Yes and No are made mutually exclusive only for user clicks. Because the handler acts
        /// only when focused, clearing the other box by code does not bounce back. LoadSearch can
        /// still set both from stored data.
        /// </summary>
        private void checkBoxKeepBillingYes_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxKeepBillingYes.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxKeepBillingYes.Checked == flag)
                    this.checkBoxKeepBillingNo.Checked = false;
            }
        }

        private void checkBoxKeepBillingNo_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxKeepBillingNo.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxKeepBillingNo.Checked == flag)
                    this.checkBoxKeepBillingYes.Checked = false;
            }
        }
    }
}
