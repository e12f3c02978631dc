/*
 * Writes the form's agreement search criteria over an existing SearchOrderAgreement row and
 * returns whether that succeeded. The main flag decides how the target row is found. For a named
 * search, it takes the ID held in currentSearchOrderAgreement, checks the new name against
 * existing ones and renames the matching list entry. For the main search, it looks up the row
 * flagged Main for the logged-in user. Both paths then share one UPDATE that copies every
 * checkbox, date picker and text box, plus the month choices of SearchMonthForm, and finish with a
 * log entry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Management;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement : Form
    {
	
	/// <summary>
	/// Returns true only after the UPDATE has run and the log entry is written. It returns false
	/// when the name already exists, when no main row is found for the user, or when either
	/// database call throws a SqlException, which is reported through SqlExceptionError. Exceptions
	/// of other types are not caught here and reach the caller.
	/// </summary>
	private bool SearchSaveChanges(bool main)
        {
            // Holds true so that the duplicate check below reads as a comparison with an error
            // result; nothing changes it afterwards.
            bool error = true;

            // The same connection object is opened and closed twice, first for the main-row lookup
            // and then for the update, so each try block opens it itself and each finally closes
            // it.
            SqlConnection con = ConnectToDatabase(databaseConnection2);

            // These defaults are what the main search stores, since only the named-search branch
            // overwrites them: an empty name, AutoSearch, Inactive and UpdateDates false, and zero
            // for InactiveDays and SearchFrequency.
            string strName = "";
            bool autoSearch = false;
            bool inactive = false;
            Int16 inactiveDays = 0;
            Int16 searchFrequency = 0;
            bool updateDates = false;
            string strUpdate = "";

            // A false flag means a named search chosen by the user; true means the user's single
            // main search row.
            if (main != true)
            {

                // Trimmed before the duplicate check and the save, so " Sales " and "Sales" are
                // compared and stored as the same name.
                strName = textBoxName.Text.Trim();
                autoSearch = checkBoxAutoSearch.Checked;

                inactive = checkBoxInactive.Checked;
                try
                {
                    // Any conversion failure, such as empty text, letters or a number beyond
                    // 32767, falls back to one day; for example "abc" gives 1 while "30" gives 30.
                    inactiveDays = Convert.ToInt16(comboBoxInactive.Text);
                }
                catch (Exception)
                {
                    inactiveDays = 1;
                }

                // Stores the index of the matching frequency text. The loop starts at 1, so index
                // 0 is never matched and an unmatched text leaves the value at 0; with the combo
                // showing the text at strSearchFrequency[2], the saved frequency is 2.
                for (Int16 i = 1; i < strSearchFrequency.Length; i++)
                {

                    if (comboBoxSearchFrequency.Text == strSearchFrequency[i])
                    {
                        searchFrequency = i;
                        break;
                    }

                }

                updateDates = checkBoxUpdateDates.Checked;

                // The ID of the search currently open in the form becomes the row to update.
                strUpdate = currentSearchOrderAgreement;

                // The second argument is passed as true; when the result equals error (true), a
                // message is shown and the save stops before anything is written or renamed.
                if (CheckIfExists(strName, true) == error)
                {
                    string strMessage;

                    // Picks the message text by the selected language code; any code not listed
                    // gets the final fallback text.
                    if (selectedLanguage == "en")
                    {
                        strMessage = "A search criteria with the same name already exists.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "En søkekriterium med samme navn eksisterer allerede.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Der er allerede et søgekriterier med samme navn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Saman nimen hakukriteeri on jo olemassa.";
                    }
                    else
                    {
                        strMessage = "Ett sökkriteria med samma namn finns redan.";
                    }

                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Nothing has been changed yet at this point, so the form, the list and the
                    // database are left as they were.
                    return false;
                }

                // Fetched before the list is touched. Only the first list item whose text equals
                // the current name gets the new name, and later items with the same text keep
                // theirs. If none matches, the list is left unchanged. This rename happens before
                // the database update runs.
                string strCurrentName = GetCurrentName();

                for (int i = 0; i < listViewSearch.Items.Count; i++)
                {
                    if (listViewSearch.Items[i].Text == strCurrentName)
                    {
                        listViewSearch.Items[i].Text = strName;
                        break;
                    }

                }

                // Disabled as soon as the named search passes the name check, before ProcessStart
                // and the update.
                buttonSaveChanges.Enabled = false;
            }
            else
            {
                try
                {
                    SqlCommand cmdMySelect = new SqlCommand();
                    cmdMySelect.Connection = con;
                    cmdMySelect.CommandType = CommandType.Text;

                    // Finds the main search of the logged-in user; a null user name is sent as an
                    // empty string, which matches only rows whose UserModified is empty.
                    string MySelect = "SELECT SearchOrderAgreementID FROM SearchOrderAgreement  WHERE Main = 'True' AND UserModified = @UserModified";
                    cmdMySelect.CommandText = string.Format(MySelect, this.Name);
                    cmdMySelect.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    con.Open();

                    SqlDataReader dr = cmdMySelect.ExecuteReader();

                    // Only the first row is read when several rows match. With no rows, the method
                    // returns false before ProcessStart, so nothing is updated or logged.
                    if (dr.HasRows == true)
                    {
                        dr.Read();
                        // Kept as text because it is passed on both as the update's ID parameter
                        // and to InsertLogEntry.
                        strUpdate = dr["SearchOrderAgreementID"].ToString();
                    }
                    else
                    {
                        // The finally block closes the connection again; closing an already closed
                        // SqlConnection does not throw.
                        con.Close();
                        return false;
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    con.Close();
                }

            }

            // Reached only after the target ID is known; every early return in both branches above
            // comes before this call.
            ProcessStart();

            try
            {

                SqlCommand cmdMyUpdate = new SqlCommand();
                cmdMyUpdate.Connection = con;
                cmdMyUpdate.CommandType = CommandType.Text;

                // One timestamp feeds both LastSearch and DateModified, so the two values derive
                // from the same moment within a save.
                DateTime today = DateTime.Now;

                // Booleans joined into the text become the strings "True" or "False" through
                // bool.ToString(). LastSearch is set twelve months back, e.g. a save on 15 March
                // 2024 stores 15 March 2023, written through ConvertToSqlDate like the other
                // dates.
                string MyUpdate = "UPDATE SearchOrderAgreement SET Main = '" +
                                                main + "', " +
                                                "Name = @Name, " +
                                                "AutoSearch = '" + autoSearch + "', " +
                                                "SearchFrequency = '" + searchFrequency + "', " +
                                                "UpdateDates = '" + updateDates + "', " +
                                                "Inactive = '" + inactive + "', " +
                                                "InactiveDays = '" + inactiveDays + "', " +
                                                 "LastSearch = '" + ConvertToSqlDate(today.AddMonths(-12)) + "', " +
                                                "RenewYes = '" + checkBoxRenewYes.Checked + "', " +
                                                "RenewNo = '" + checkBoxRenewNo.Checked + "', " +
                                                "UpdatePriceYes = '" + checkBoxUpdatePriceYes.Checked + "', " +
                                                "UpdatePriceNo = '" + checkBoxUpdatePriceNo.Checked + "', " +
                                                "TerminatedYes = '" + checkBoxTerminatedYes.Checked + "', " +
                                                "TerminatedNo = '" + checkBoxTerminatedNo.Checked + "', " +
                                                "CanceledYes = '" + checkBoxCanceledYes.Checked + "', " +
                                                "CanceledNo = '" + checkBoxCanceledNo.Checked + "', " +
                                                "BilledYes = '" + checkBoxBilledYes.Checked + "', " +
                                                "BilledNo = '" + checkBoxBilledNo.Checked + "', " +
                                                "KeepBillingYes = '" + checkBoxKeepBillingYes.Checked + "', " +
                                                "KeepBillingNo = '" + checkBoxKeepBillingNo.Checked + "', " +
                                                "CreatedDate = '" + checkBoxCreated.Checked + "', " +
                                                "CreatedFrom = '" + ConvertToSqlDate(dateTimePickerCreatedFrom.Value) + "', " +
                                                "CreatedTo = '" + ConvertToSqlDate(dateTimePickerCreatedTo.Value) + "', " +
                                                "ModifiedDate = '" + checkBoxModified.Checked + "', " +
                                                "ModifiedFrom = '" + ConvertToSqlDate(dateTimePickerModifiedFrom.Value) + "', " +
                                                "ModifiedTo = '" + ConvertToSqlDate(dateTimePickerModifiedTo.Value) + "', " +
                                                "CanceledDate = '" + checkBoxCanceledDate.Checked + "', " +
                                                "CanceledFrom = '" + ConvertToSqlDate(dateTimePickerCanceledFrom.Value) + "', " +
                                                "CanceledTo = '" + ConvertToSqlDate(dateTimePickerCanceledTo.Value) + "', " +
                                                "OrderDate = '" + checkBoxOrderDate.Checked + "', " +
                                                "OrderFrom = '" + ConvertToSqlDate(dateTimePickerOrderFrom.Value) + "', " +
                                                "OrderTo = '" + ConvertToSqlDate(dateTimePickerOrderTo.Value) + "', " +
                                                "FirstStartDate = '" + checkBoxFirstStartDate.Checked + "', " +
                                                "FirstStartFrom = '" + ConvertToSqlDate(dateTimePickerFirstStartFrom.Value) + "', " +
                                                "FirstStartTo = '" + ConvertToSqlDate(dateTimePickerFirstStartTo.Value) + "', " +
                                                "StartDate = '" + checkBoxStartDate.Checked + "', " +
                                                "StartFrom = '" + ConvertToSqlDate(dateTimePickerStartFrom.Value) + "', " +
                                                "StartTo = '" + ConvertToSqlDate(dateTimePickerStartTo.Value) + "', " +
                                                "EndDate = '" + checkBoxEndDate.Checked + "', " +
                                                "EndFrom = '" + ConvertToSqlDate(dateTimePickerEndFrom.Value) + "', " +
                                                "EndTo = '" + ConvertToSqlDate(dateTimePickerEndTo.Value) + "', " +
                                                "BillStartDate = '" + checkBoxBillStart.Checked + "', " +
                                                "BillStartFrom = '" + ConvertToSqlDate(dateTimePickerBillStartFrom.Value) + "', " +
                                                "BillStartTo = '" + ConvertToSqlDate(dateTimePickerBillStartTo.Value) + "', " +
                                                "Length = '" + checkBoxLength.Checked + "', " +
                                                "LengthFrom = @LengthFrom, " +
                                                "LengthTo = @LengthTo, " +
                                                "BillIntervall = '" + checkBoxBillIntervall.Checked + "', " +
                                                "BillIntervallFrom = @BillIntervallFrom, " +
                                                "BillIntervallTo = @BillIntervallTo, " +
                                                "Price = '" + checkBoxPrice.Checked + "', " +
                                                "PriceFrom = @PriceFrom, " +
                                                "PriceTo = @PriceTo, " +
                                                "PriceMonth = '" + checkBoxPriceMonth.Checked + "', " +
                                                "PriceMonthFrom = @PriceMonthFrom, " +
                                                "PriceMonthTo = @PriceMonthTo, " +
                                                "Discount = '" + checkBoxDiscount.Checked + "', " +
                                                "DiscountFrom = @DiscountFrom, " +
                                                "DiscountTo = @DiscountTo, " +
                                                "Currency = '" + checkBoxCurrency.Checked + "', " +
                                                "CurrencyString = @CurrencyString, " +

                                                "BillJanYes = '" + SearchMonthForm.checkBoxJanYes.Checked + "', " +
                                                "BillFebYes = '" + SearchMonthForm.checkBoxFebYes.Checked + "', " +
                                                "BillMarYes = '" + SearchMonthForm.checkBoxMarYes.Checked + "', " +
                                                "BillAprYes = '" + SearchMonthForm.checkBoxAprYes.Checked + "', " +
                                                "BillMayYes = '" + SearchMonthForm.checkBoxMayYes.Checked + "', " +
                                                "BillJunYes = '" + SearchMonthForm.checkBoxJunYes.Checked + "', " +
                                                "BillJulYes = '" + SearchMonthForm.checkBoxJulYes.Checked + "', " +
                                                "BillAugYes = '" + SearchMonthForm.checkBoxAugYes.Checked + "', " +
                                                "BillSepYes = '" + SearchMonthForm.checkBoxSepYes.Checked + "', " +
                                                "BillOctYes = '" + SearchMonthForm.checkBoxOctYes.Checked + "', " +
                                                "BillNovYes = '" + SearchMonthForm.checkBoxNovYes.Checked + "', " +
                                                "BillDecYes = '" + SearchMonthForm.checkBoxDecYes.Checked + "', " +

                                                "BillJanNo = '" + SearchMonthForm.checkBoxJanNo.Checked + "', " +
                                                "BillFebNo = '" + SearchMonthForm.checkBoxFebNo.Checked + "', " +
                                                "BillMarNo = '" + SearchMonthForm.checkBoxMarNo.Checked + "', " +
                                                "BillAprNo = '" + SearchMonthForm.checkBoxAprNo.Checked + "', " +
                                                "BillMayNo = '" + SearchMonthForm.checkBoxMayNo.Checked + "', " +
                                                "BillJunNo = '" + SearchMonthForm.checkBoxJunNo.Checked + "', " +
                                                "BillJulNo = '" + SearchMonthForm.checkBoxJulNo.Checked + "', " +
                                                "BillAugNo = '" + SearchMonthForm.checkBoxAugNo.Checked + "', " +
                                                "BillSepNo = '" + SearchMonthForm.checkBoxSepNo.Checked + "', " +
                                                "BillOctNo = '" + SearchMonthForm.checkBoxOctNo.Checked + "', " +
                                                "BillNovNo = '" + SearchMonthForm.checkBoxNovNo.Checked + "', " +
                                                "BillDecNo = '" + SearchMonthForm.checkBoxDecNo.Checked + "', " +

                                                "Product = @Product, " +
                                                "Customer = @Customer, " +
                                                "Campaign = @Campaign, " +
                                                "Supplier = @Supplier, " +
                                                "AgreementReference = @AgreementReference, " +
                                                "Description = @Description, " +
                                                "Other = @Other, " +

                                                "DateModified = '" + ConvertToSqlDateTime(today) + "', " +
                                                "UserModified = @UserModified " +
                                    "WHERE SearchOrderAgreementID = @SearchOrderAgreementID";

                cmdMyUpdate.CommandText = string.Format(MyUpdate, this.Name);

                // Typed text goes in as parameters rather than into the SQL text. The range fields
                // and the currency are sent exactly as typed, without parsing or trimming, while
                // only the name and the free-text search fields below are trimmed.
                cmdMyUpdate.Parameters.AddWithValue("@Name", strName);
                cmdMyUpdate.Parameters.AddWithValue("@LengthFrom", textBoxLengthFrom.Text);
                cmdMyUpdate.Parameters.AddWithValue("@LengthTo", textBoxLengthTo.Text);
                cmdMyUpdate.Parameters.AddWithValue("@BillIntervallFrom", textBoxBillIntervallFrom.Text);
                cmdMyUpdate.Parameters.AddWithValue("@BillIntervallTo", textBoxBillIntervallTo.Text);
                cmdMyUpdate.Parameters.AddWithValue("@PriceFrom", textBoxPriceFrom.Text);
                cmdMyUpdate.Parameters.AddWithValue("@PriceTo", textBoxPriceTo.Text);
                cmdMyUpdate.Parameters.AddWithValue("@PriceMonthFrom", textBoxPriceMonthFrom.Text);
                cmdMyUpdate.Parameters.AddWithValue("@PriceMonthTo", textBoxPriceMonthTo.Text);
                cmdMyUpdate.Parameters.AddWithValue("@DiscountFrom", textBoxDiscountFrom.Text);
                cmdMyUpdate.Parameters.AddWithValue("@DiscountTo", textBoxDiscountTo.Text);
                cmdMyUpdate.Parameters.AddWithValue("@CurrencyString", comboBoxCurrency.Text);
                cmdMyUpdate.Parameters.AddWithValue("@Product", textBoxProduct.Text.Trim());
                cmdMyUpdate.Parameters.AddWithValue("@Customer", textBoxCustomer.Text.Trim());
                cmdMyUpdate.Parameters.AddWithValue("@Campaign", textBoxCampaign.Text.Trim());
                cmdMyUpdate.Parameters.AddWithValue("@Supplier", textBoxSupplier.Text.Trim());
                cmdMyUpdate.Parameters.AddWithValue("@AgreementReference", textBoxAgreementReference.Text.Trim());
                cmdMyUpdate.Parameters.AddWithValue("@Description", textBoxDescription.Text.Trim());
                cmdMyUpdate.Parameters.AddWithValue("@Other", textBoxOther.Text.Trim());
                // Saving the row stamps the current user as UserModified, which is also the column
                // the main-search lookup filters on, so a row saved here is found by that user's
                // next main-search lookup if it is flagged Main.
                cmdMyUpdate.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // For the main search, strUpdate holds the ID read above; for a named search it
                // holds currentSearchOrderAgreement, and null is sent as an empty string.
                cmdMyUpdate.Parameters.AddWithValue("@SearchOrderAgreementID", strUpdate ?? "");

                // Opened only after every parameter is added, so the connection is held open just
                // for the single ExecuteNonQuery call.
                con.Open();

                int iNoRecords = cmdMyUpdate.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                con.Close();
            }

            // Written after the connection is closed and only when the update did not throw a
            // SqlException, recording an update of this table together with the row ID.
            InsertLogEntry(SqlTransactionType.Update, "SearchOrderAgreement", strUpdate);

            // Closes the bracket opened by ProcessStart once the log entry has been written.
            ProcessStop();

            // A true result means the update and the log call both ran through.
            return true;

        }
    }
}
