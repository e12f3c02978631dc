/*
 * Handles customer documents on the main form: creating, loading, editing, soft-deleting and
 * listing rows of the DocumentCustomer table, plus handlers for order agreement cancellation and
 * the statistics dialog. The field currentDocument holds the loaded row's ID, or an empty string
 * when none is loaded; it decides whether a save creates or updates and which buttons are enabled.
 * Edits are tracked by text color: handlers that fire only while a control has focus mark the
 * field as changed and enable a save button, and DocumentSaved resets every color and button. A
 * save records history for changed fields, writes the row, refreshes the list and logs the action.
 * Each database step gets a connection from ConnectToDatabase, runs one command and closes it in a
 * finally block; a SqlException goes to SqlExceptionError and ends the method.
 */
using BarcodeLib;
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Deactivates the active DocumentCancelPost rows that link the cancel document in
        /// currentCancelConfirm to the order agreement whose order number is the text of the given
        /// row in listViewCancelConfirmAgreement. The join through OrderAgreementID turns the
        /// visible order number into the stored key. Nothing happens when no cancel document is
        /// current. The row must be a valid index into that list, or Items[row] throws before the
        /// command runs.
        /// </summary>
        private void CancelConfirmPostDelete(int row)
        {
            if (!string.IsNullOrEmpty(currentCancelConfirm))
            {
                SqlConnection sqlConnection = new SqlConnection();

                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection1;
                    sqlCommand.CommandType = CommandType.Text;

                    string str = "";
                    // Only rows still marked 'True' are matched. Repeating the call for the same
                    // pair therefore changes no rows the second time.
                    str = "UPDATE DocumentCancelPost SET DocumentCancelPost.Active = 'False' FROM DocumentCancelPost, OrderAgreement WHERE DocumentCancelPost.Active = 'True' AND DocumentCancelPost.DocumentCancelID = @DocumentCancelID AND DocumentCancelPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.OrderNumber = @OrderNumber";
                    sqlCommand.CommandText = string.Format(str, Name);
                    sqlCommand.Parameters.AddWithValue("@DocumentCancelID", currentCancelConfirm);
                    sqlCommand.Parameters.AddWithValue("@OrderNumber", listViewCancelConfirmAgreement.Items[row].Text ?? "");
                    int totRowsAffected = 0;
                    sqlConnection1.Open();
                    totRowsAffected = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException1)
                {
                    SqlExceptionError(sqlException1);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();

                }
                // Reached only after the update succeeded, because the catch returns first. The
                // log entry names the cancel document, not the agreement row.
                InsertLogEntry(SqlTransactionType.Update, "DocumentCancel", currentCancelConfirm);
            }
        }

        /// <summary>
        /// Sets currentAction first, then shows the statistics dialog through
        /// MakeDialogFormVisible.
        /// </summary>
        private void ToolStripMenuItemStatisticsSQL_Click(object sender, EventArgs e)
        {
            currentAction = Action.StatisticsMain;
            MakeDialogFormVisible(StatisticsMainForm);
        }

    }
}
namespace Ekonomi
{
    public partial class Form1
    {
        /// <summary>
        /// The Focused test limits this to changes the user makes in the picker, so values set by
        /// code do not count as edits. After calling OrderAgreementTextBoxChanged, the change is
        /// flagged on checkBoxOrderAgreementCanceled rather than on the picker itself.
        /// </summary>
        private void dateTimePickerOrderAgreementCanceledDate_ValueChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (dateTimePickerOrderAgreementCanceledDate.Focused == flag)
            {
                OrderAgreementTextBoxChanged();
                ValidateCheckBoxChange(checkBoxOrderAgreementCanceled);
            }
        }

        private void tabPageAgreementDocument_Click(object sender, EventArgs e)
        {

        }

    }
}
namespace Ekonomi
{
    public partial class Form1
    {
        /// <summary>
        /// Writes the edited fields of the loaded document back to its DocumentCustomer row.
        /// History comes first: HistoryAdd returns a value str, and each field-level call receives
        /// it. A field-level call is made for each tracked field whose color is colorChangedText.
        /// That order matters because DocumentSaved, called after the UPDATE, resets every color to
        /// colorSavedText, and after that the changed fields can no longer be told apart. The
        /// UPDATE itself writes all fields, changed or not.
        /// </summary>
        private void DocumentSaveChanges()
        {
            // Without a loaded document ID there is no row to update, so nothing is saved.
            if (string.IsNullOrEmpty(currentDocument))
            {
                return;
            }
            ProcessStart();
            // One timestamp serves both the history entries and the DateModified column, so the
            // two match exactly.
            DateTime now = DateTime.Now;
            string str = HistoryAdd(now, "DocumentCustomer", currentDocument);
            if (comboBoxDocumentYourReference.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(str, now, "DocumentCustomer", currentDocument, "YourReference", comboBoxDocumentYourReference.Text);
            }
            // The date is tracked by the label's color rather than the picker's, because the
            // picker's change handler marks labelDocumentDate through ValidateLabelChange.
            if (labelDocumentDate.ForeColor == colorChangedText)
            {
                DateTime value = dateTimePickerDocument.Value;
                HistoryAddDate(str, now, "DocumentCustomer", currentDocument, "Date", value);
            }
            if (comboBoxDocumentOurReference.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(str, now, "DocumentCustomer", currentDocument, "OurReference", comboBoxDocumentOurReference.Text);
            }
            if (textBoxDocumentTitle.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(str, now, "DocumentCustomer", currentDocument, "Title", textBoxDocumentTitle.Text);
            }
            if (textBoxDocumentDescription.ForeColor == colorChangedText)
            {
                HistoryAddNvarchar(str, now, "DocumentCustomer", currentDocument, "Text", textBoxDocumentDescription.Text);
            }

            SqlConnection sqlConnection = new SqlConnection();

            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                string str1 = "";
                // Finalised and Terminated are sent as the strings "True" or "False" from
                // bool.ToString. These match the literal 'True' and 'False' used by the other
                // statements on this table.
                str1 = "UPDATE DocumentCustomer SET YourReference = @YourReference, Date = @Date, OurReference = @OurReference, Title = @Title, Text = @Text, Finalised = @Finalised, Terminated = @Terminated, DateModified = @DateModified, UserModified = @UserModified WHERE DocumentCustomerID = @DocumentCustomerID";
                sqlCommand.CommandText = string.Format(str1, Name);
                sqlCommand.Parameters.AddWithValue("@YourReference", comboBoxDocumentYourReference.Text ?? "");
                // ConvertToSqlDate supplies the text form of the picker value for the Date column;
                // a null result is replaced by an empty string.
                sqlCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePickerDocument.Value) ?? "");
                sqlCommand.Parameters.AddWithValue("@OurReference", comboBoxDocumentOurReference.Text ?? "");
                sqlCommand.Parameters.AddWithValue("@Title", textBoxDocumentTitle.Text ?? "");
                sqlCommand.Parameters.AddWithValue("@Text", textBoxDocumentDescription.Text ?? "");
                sqlCommand.Parameters.AddWithValue("@Finalised", checkBoxDocumentFinalised.Checked.ToString());
                sqlCommand.Parameters.AddWithValue("@Terminated", checkBoxDocumentTerminated.Checked.ToString());
                sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@DocumentCustomerID", currentDocument);
                int totRowsAffected = 0;
                sqlConnection1.Open();
                totRowsAffected = sqlCommand.ExecuteNonQuery();
                // Colors and buttons are reset only after ExecuteNonQuery has returned. A failed
                // update therefore leaves the fields marked as changed.
                DocumentSaved();
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Reached only when the update succeeded, after the connection is closed.
            HistoryInsertSqlQuery();
            // Refreshes listViewDocument for the document number shown in the form, so the list
            // matches the saved values without a full reload.
            DocumentListUpdateCurrentList(textBoxDocumentNumber.Text, listViewDocument);
            InsertLogEntry(SqlTransactionType.Update, "DocumentCustomer", currentDocument);
            ProcessStop();
        }
    }
}
namespace Ekonomi
{
    public partial class Form1
    {

        /// <summary>
        /// Creates a new document for the customer entered in the customer-number box. The customer
        /// number is looked up first. Only when it resolves to an ID does CreateDocument insert the
        /// row. The generated Number is then read back by ID so the form, the list and the log all
        /// show the stored values.
        /// </summary>
        private void DocumentSaveNew()
        {
            string type;
            // The trimmed number is quoted with QuoteSqlText because it is placed inside a literal
            // in the condition text handed to GetCustomerID. An empty result is taken to mean that
            // no customer matched.
            string str = GetCustomerID(string.Concat("CustomerNumber = '", QuoteSqlText(comboBoxDocumentCustomerNumber.Text.Trim()), "'"));
            if (str == "")
            {
                // The message follows selectedLanguage; any code other than the four tested falls
                // through to the last text.
                if (selectedLanguage == "en")
                {
                    type = "The customer number specified is incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    type = "Det oppgitte kundenummeret er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    type = "Det angivne kundenummer er forkert.";
                }
                else if (selectedLanguage == "fi")
                {
                    type = "Määritetty asiakasnumero on virheellinen.";
                }
                else
                {
                    type = "Kundnumret som angetts är inte korrekt.";
                }
                MessageBox.Show(type, GetMessageTitle(type), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            ProcessStart();

            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            // CreateDocument returns the new row's identity, or an empty string on failure. The
            // result is stored in currentDocument at once, so DocumentSaved below enables the
            // delete, comment and note buttons.
            currentDocument = CreateDocument(str, comboBoxDocumentYourReference.Text, dateTimePickerDocument.Value, comboBoxDocumentOurReference.Text, comboBoxDocumentCurrency.Text, textBoxDocumentTitle.Text, textBoxDocumentDescription.Text, checkBoxDocumentFinalised.Checked, checkBoxDocumentTerminated.Checked);
            // An empty ID means the insert failed or returned no identity. Any SqlException has
            // already been reported inside CreateDocument.
            if (string.IsNullOrEmpty(currentDocument))
            {
                ProcessStop();
                return;
            }
            DocumentSaved();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;

                string @string = "";
                // The document number is assigned inside CreateDocument, so it is read back here
                // by the new ID instead of being computed again.
                @string = "SELECT Number FROM DocumentCustomer WHERE DocumentCustomerID = @DocumentCustomerID";

                sqlCommand.CommandText = string.Format(@string, Name);
                sqlCommand.Parameters.AddWithValue("@DocumentCustomerID", currentDocument ?? "");

                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    // The ID is unique, so at most one row is expected; the loop leaves the last
                    // Number read in the text box.
                    while (sqlDataReader.Read())
                    {
                        textBoxDocumentNumber.Text = sqlDataReader["Number"].ToString();
                    }
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // The list row combines the form's own values with the number read back above. If that
            // read raised a SqlException the method has already returned and no row is added.
            DocumentAddItem(textBoxDocumentNumber.Text, dateTimePickerDocument.Value.ToShortDateString(), comboBoxDocumentCustomerNumber.Text, comboBoxDocumentCustomerName.Text, comboBoxDocumentOrganisationNumber.Text, textBoxDocumentTitle.Text);
            InsertLogEntry(SqlTransactionType.Insert, "DocumentCustomer", currentDocument);
            ProcessStop();
        }
        /// <summary>
        /// Inserts an active DocumentCustomer row and returns its identity as a string, or an empty
        /// string when the insert fails or returns no row. The Number is one more than the latest
        /// stored Number, with 1 as the floor: a latest value of 41 gives 42, while 0 or any
        /// negative value gives 1. The Comment column starts empty, and both the created and
        /// modified stamps use the current time and the logged-in user.
        /// </summary>
        private string CreateDocument(string customerID, string yourReference, DateTime date, string ourReference, string currency, string title, string description, bool finalised, bool terminated)
        {
            string str  =  "";
            long num = Convert.ToInt64(GetLatestValue("DocumentCustomer", "Number", "DocumentCustomerID", false)) + (long)1;
            // Clamps to 1 so that a zero or negative latest value still starts numbering at 1; for
            // example, a latest value of -5 gives -4, which becomes 1.
            if (num < (long)1)
            {
                num = (long)1;
            }

            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                string @string = "";
                DateTime dateTime = DateTime.Now;
                // The batch runs the INSERT and then selects @@IDENTITY as IdentityNo. One
                // ExecuteReader call therefore both writes the row and returns its new ID.
                @string = "INSERT INTO [DocumentCustomer] ([Active],[CustomerID],[Number],[YourReference],[Date],[OurReference],[Currency],[Title],[Text],[Comment],[Finalised],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @Number, @YourReference, @Date, @OurReference, @Currency, @Title, @Text, '', @Finalised, @Terminated, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                sqlCommand.CommandText = string.Format(@string, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                // The number is sent as the text produced by long.ToString.
                sqlCommand.Parameters.AddWithValue("@Number", num.ToString());
                sqlCommand.Parameters.AddWithValue("@YourReference", yourReference ?? "");
                sqlCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(date) ?? "");
                sqlCommand.Parameters.AddWithValue("@OurReference", ourReference ?? "");
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand.Parameters.AddWithValue("@Title", title ?? "");
                sqlCommand.Parameters.AddWithValue("@Text", description ?? "");
                sqlCommand.Parameters.AddWithValue("@Finalised", finalised.ToString());
                sqlCommand.Parameters.AddWithValue("@Terminated", terminated.ToString());
                sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                string str1 = "";
                if (sqlDataReader.HasRows)
                {
                    // Only the single identity row is read, and its value is returned as a string.
                    sqlDataReader.Read();
                    str = sqlDataReader["IdentityNo"].ToString();
                }
                return str;
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                // An empty string signals failure to DocumentSaveNew, which then stops without
                // updating the form.
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
        }
    }
}
namespace Ekonomi
{
    public partial class Form1
    {
        /// <summary>
        /// Soft-deletes the loaded document by setting Active to 'False'. Because
        /// DocumentListUpdate selects only active rows, the document no longer appears there. The
        /// method then removes the document's row from listViewDocument and clears the form. The
        /// confirmation is asked only when boolMessageDelete is set, and it comes before the check
        /// for a loaded document.
        /// </summary>
        private void DocumentDelete()
        {
            if (boolMessageDelete == true)
            {
                string str;
                // The prompt text follows selectedLanguage; any code other than the four tested
                // gets the final fallback text.
                if (selectedLanguage == "en")
                {
                    str = "Do you want to delete this document?";
                }
                else if (!(selectedLanguage == "no"))
                {
                    if (selectedLanguage == "de")
                    {
                        str = "Vil du slette dette dokument?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        str = "Haluatko poistaa tämän asiakirjan?";
                    }
                    else
                    {
                        str = "Vill du ta bort detta dokument?";
                    }
                }
                else
                {
                    str = "Vil du slette dette dokumentet?";
                }
                // The dialog offers only Yes and No, so anything but No goes on to the delete.
                if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
            if (string.IsNullOrEmpty(currentDocument))
            {
                return;
            }

            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;

                string @string = "";
                DateTime now = DateTime.Now;
                DateTime dateTime = DateTime.Now;
                // The row is kept and marked inactive, with DateModified and UserModified
                // recording when and by whom it was removed.
                @string = "UPDATE DocumentCustomer SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified WHERE DocumentCustomerID = @DocumentCustomerID";

                sqlCommand.CommandText = string.Format(@string, Name);
                sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@DocumentCustomerID", currentDocument);
                int totRowsAffected = 0;
                sqlConnection1.Open();
                totRowsAffected = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Scans listViewDocument for the first row whose text equals the document number in
            // the form and removes it. The break stops after one removal; if no row matches, the
            // loop ends when num reaches the item count.
            int num = 0;
            if (0 < listViewDocument.Items.Count)
            {
                do
                {
                    if (listViewDocument.Items[num].Text != textBoxDocumentNumber.Text)
                    {
                        num = num + 1;
                    }
                    else
                    {
                        listViewDocument.Items.RemoveAt(num);
                        break;
                    }
                }
                while (num < listViewDocument.Items.Count);
            }
            InsertLogEntry(SqlTransactionType.Delete, "DocumentCustomer", currentDocument);
            // Clearing last empties currentDocument and disables the buttons that need a loaded
            // document.
            DocumentClear();
        }
        /// <summary>
        /// Appends one row to listViewDocument with the subitems in this fixed order: date,
        /// customer number, customer name, organisation number and title. The row text is the
        /// document number, which SelectDocument and DocumentDelete compare against, so the first
        /// argument must be that number.
        /// </summary>
        private void DocumentAddItem(string orderNumber, string date, string number, string name, string organisation, string title)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = orderNumber;
            listViewItem.SubItems.Add(date);
            listViewItem.SubItems.Add(number);
            listViewItem.SubItems.Add(name);
            listViewItem.SubItems.Add(organisation);
            listViewItem.SubItems.Add(title);
            listViewDocument.Items.Add(listViewItem);
            IDisposable disposable = listViewItem as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        /// <summary>
        /// Resets the document tab to an empty, unsaved state. currentDocument is emptied first, so
        /// UpdateNoteButton receives no document ID. DocumentSaved, called last, then disables the
        /// delete, comment and note buttons and resets all colors.
        /// </summary>
        private void DocumentClear()
        {
            currentDocument = "";
            buttonDocumentSaveNew.Enabled = false;
            buttonDocumentSaveChanges.Enabled = false;
            buttonDocumentDelete.Enabled = false;
            buttonDocumentComment.Enabled = false;
            comboBoxDocumentCustomerNumber.Text = "";
            comboBoxDocumentOrganisationNumber.Text = "";
            comboBoxDocumentCustomerName.Text = "";
            comboBoxDocumentYourReference.Text = "";
            // The reference choices belong to a customer (LoadSelectedDocument fills them through
            // UpdateYourReferenceIntoComboBox), so they are cleared along with the customer
            // fields.
            comboBoxDocumentYourReference.Items.Clear();
            textBoxDocumentNumber.Text = "";
            DateTime now = DateTime.Now;
            dateTimePickerDocument.Value = now;
            comboBoxDocumentOurReference.Text = "";
            textBoxDocumentTitle.Text = "";
            checkBoxDocumentFinalised.Checked = false;
            checkBoxDocumentTerminated.Checked = false;
            UpdateNoteButton("DocumentCustomer", currentDocument, buttonDocumentNote);
            DocumentSaved();
        }
        /// <summary>
        /// Marks every document field as unchanged by setting its color to colorSavedText, and
        /// disables both save buttons. DocumentSaveChanges compares these colors with
        /// colorChangedText to decide which fields get history entries, so this must run only after
        /// those checks. The delete, comment and note buttons follow currentDocument: enabled when
        /// an ID is loaded, disabled when it is empty.
        /// </summary>
        private void DocumentSaved()
        {
            buttonDocumentSaveChanges.Enabled = false;
            buttonDocumentSaveNew.Enabled = false;
            comboBoxDocumentCustomerNumber.ForeColor = colorSavedText;
            comboBoxDocumentOrganisationNumber.ForeColor = colorSavedText;
            comboBoxDocumentCustomerName.ForeColor = colorSavedText;
            comboBoxDocumentYourReference.ForeColor = colorSavedText;
            labelDocumentDate.ForeColor = colorSavedText;
            dateTimePickerDocument.ForeColor = colorSavedText;
            comboBoxDocumentOurReference.ForeColor = colorSavedText;
            textBoxDocumentTitle.ForeColor = colorSavedText;
            textBoxDocumentDescription.ForeColor = colorSavedText;
            checkBoxDocumentFinalised.ForeColor = colorSavedText;
            checkBoxDocumentTerminated.ForeColor = colorSavedText;
            labelDocumentDate.ForeColor = colorSavedText;
            if (!string.IsNullOrEmpty(currentDocument))
            {
                buttonDocumentDelete.Enabled = true;
                buttonDocumentComment.Enabled = true;
                buttonDocumentNote.Enabled = true;
            }
            else
            {
                buttonDocumentDelete.Enabled = false;
                buttonDocumentComment.Enabled = false;
                buttonDocumentNote.Enabled = false;
            }
        }
        private void buttonDocumentSaveChanges_Click(object sender, EventArgs e)
        {
            DocumentSaveChanges();
        }
        private void buttonDocumentSaveNew_Click(object sender, EventArgs e)
        {
            DocumentSaveNew();
        }
        private void buttonDocumentDelete_Click(object sender, EventArgs e)
        {
            DocumentDelete();
        }
        private void buttonDocumentClear_Click(object sender, EventArgs e)
        {
            DocumentClear();
        }
        /// <summary>
        /// Requires a loaded document whose ID is numeric text, or Convert.ToInt64 throws. The ID
        /// and the constant 6 are placed in the shared Module1 values before CommentsForm is shown.
        /// </summary>
        private void buttonDocumentComment_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(currentDocument))
            {
                Module1.g_int = Convert.ToInt64(currentDocument);
                Module1.g_int2 = (long)6;
                currentAction = Action.Comments;
                MakeFormVisible(CommentsForm);
            }
        }
        /// <summary>
        /// Builds an optional date filter and hands it to DocumentListUpdate. That method appends
        /// the filter after its own WHERE conditions, which is why the filter starts with AND. Both
        /// bounds are inclusive. With the box unchecked the string stays empty and all active
        /// documents are listed.
        /// </summary>
        private void buttonDocumentSearch_Click(object sender, EventArgs e)
        {
            bool flag = true;
            string str = "";
            if (checkBoxDocumentSearchDate.Checked == flag)
            {
                DateTime value = dateTimePickerDocumentSearchFrom.Value;
                DateTime dateTime = dateTimePickerDocumentSearchTo.Value;
                // ConvertToSqlDate supplies the text placed between the quotes for each bound.
                str = string.Concat(new string[] { str, " AND DocumentCustomer.Date >= '", ConvertToSqlDate(value), "' AND DocumentCustomer.Date <= '", ConvertToSqlDate(dateTime), "'" });
            }
            DocumentListUpdate(str);
        }
        /// <summary>
        /// ProcessStart and ProcessStop bracket the load, the same pair the save methods use.
        /// </summary>
        private void listViewDocument_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectDocument(listViewDocument);
            ProcessStop();
        }
        /// <summary>
        /// Focused filters out values set by code, such as LoadSelectedDocument or DocumentClear
        /// filling the picker. Only user changes mark the date label and enable a save button.
        /// </summary>
        private void dateTimePickerDocumentDate_ValueChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (dateTimePickerDocument.Focused == flag)
            {
                ValidateLabelChange(labelDocumentDate);
                DocumentTextBoxChanged();
            }
        }
        /// <summary>
        /// Same focus rule as the date handler; the check box's own color marks the change.
        /// </summary>
        private void checkBoxDocumentFinalised_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (checkBoxDocumentFinalised.Focused == flag)
            {
                ValidateCheckBoxChange(checkBoxDocumentFinalised);
                DocumentTextBoxChanged();
            }
        }
        /// <summary>
        /// Same focus rule; the description's color later decides whether DocumentSaveChanges
        /// records a history entry for the Text column.
        /// </summary>
        private void textBoxDocumentDescription_TextChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (textBoxDocumentDescription.Focused == flag)
            {
                ValidateTextBoxChange(textBoxDocumentDescription);
                DocumentTextBoxChanged();
            }
        }
        /// <summary>
        /// Same focus rule; the title's color later decides whether a Title history entry is
        /// written.
        /// </summary>
        private void textBoxDocumentTitle_TextChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (textBoxDocumentTitle.Focused == flag)
            {
                ValidateTextBoxChange(textBoxDocumentTitle);
                DocumentTextBoxChanged();
            }
        }
        /// <summary>
        /// The end picker's MinDate follows the start value, so the search range cannot end before
        /// it begins.
        /// </summary>
        private void dateTimePickerDocumentSearchFrom_ValueChanged(object sender, EventArgs e)
        {
            DateTime value = dateTimePickerDocumentSearchFrom.Value;
            dateTimePickerDocumentSearchTo.MinDate = value;
        }
        /// <summary>
        /// Clicking the column already sorted flips the direction; clicking any other column starts
        /// ascending. Example: clicking column 2 three times sorts ascending, then descending, then
        /// ascending; switching to column 4 then sorts ascending again.
        /// </summary>
        private void listViewDocument_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool flag = true;

            if (e.Column == currentColumnDocument)
            {
                bool flag1 = currentSortAscendingDocument;

                if (flag1 == flag)
                {
                    currentSortAscendingDocument = false;
                }
                else if (!flag1)
                {
                    currentSortAscendingDocument = true;
                }
            }
            else
            {
                currentSortAscendingDocument = true;
            }
            currentColumnDocument = (short)e.Column;
            SortListView(listViewDocument, (short)e.Column, currentSortAscendingDocument);
        }
        /// <summary>
        /// The Delete key passes the list to RemoveSelectedItems.
        /// </summary>
        private void listViewDocument_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveSelectedItems(listViewDocument);
            }
        }
        /// <summary>
        /// Loads only the first selected row, found by scanning in item order; with nothing
        /// selected nothing is loaded. The row text, which is the document number, is quoted into a
        /// condition on DocumentCustomer.Number.
        /// </summary>
        private void SelectDocument(ListView listView)
        {
            bool flag = true;
            int num = 0;
            if (0 < listView.Items.Count)
            {
                do
                {
                    if (listView.Items[num].Selected != flag)
                    {
                        num = num + 1;
                    }
                    else
                    {
                        LoadSelectedDocument(string.Concat("DocumentCustomer.Number = '", QuoteSqlText(listView.Items[num].Text), "'"));
                        break;
                    }
                }
                while (num < listView.Items.Count);
            }
        }
        /// <summary>
        /// Enables the matching save button after a user edit: Save changes when a document is
        /// loaded, otherwise Save new once a customer number has been entered. It never disables
        /// either button; DocumentSaved does that.
        /// </summary>
        private void DocumentTextBoxChanged()
        {
            if (!string.IsNullOrEmpty(currentDocument))
            {
                buttonDocumentSaveChanges.Enabled = true;
            }
            else if (!string.IsNullOrEmpty(comboBoxDocumentCustomerNumber.Text))
            {
                buttonDocumentSaveNew.Enabled = true;
            }
        }
        /// <summary>
        /// Fills the form from the first row matching sqlString. That string is appended after an
        /// AND in the WHERE clause, so it must be a complete condition, for example
        /// DocumentCustomer.Number = '17'. The document is joined to its customer to show customer
        /// number, name and organisation number. When the user's DocumentRead right is 0, the
        /// method returns at once with no message and no change to the form.
        /// </summary>
        private void LoadSelectedDocument(string sqlString)
        {
            if ((short)loggedInUser.DocumentRead == 0)
            {
                return;
            }

            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                str = string.Concat("SELECT DocumentCustomer.DocumentCustomerID,DocumentCustomer.Number,DocumentCustomer.YourReference,DocumentCustomer.Date,DocumentCustomer.OurReference,DocumentCustomer.Currency,DocumentCustomer.Title,DocumentCustomer.Text,DocumentCustomer.Comment,DocumentCustomer.Finalised,DocumentCustomer.Terminated,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name FROM DocumentCustomer, Customer WHERE Customer.CustomerID = DocumentCustomer.CustomerID AND ", sqlString);
                sqlCommand.CommandText = string.Format(str, Name);
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // currentDocument switches to this row's ID, which later saves, deletes and
                    // button states rely on.
                    currentDocument = sqlDataReader["DocumentCustomerID"].ToString();
                    // A Date that does not convert is ignored, and the picker keeps its previous
                    // value instead of the whole load being aborted.
                    try
                    {
                        DateTime dateTime = Convert.ToDateTime(sqlDataReader["Date"].ToString());
                        dateTimePickerDocument.Value = dateTime;
                    }
                    catch (Exception exception)
                    {
                    }
                    comboBoxDocumentCustomerNumber.Text = sqlDataReader["CustomerNumber"].ToString();
                    comboBoxDocumentOrganisationNumber.Text = sqlDataReader["OrganisationNumber"].ToString();
                    comboBoxDocumentCustomerName.Text = sqlDataReader["Name"].ToString();
                    comboBoxDocumentYourReference.Text = sqlDataReader["YourReference"].ToString();
                    textBoxDocumentNumber.Text = sqlDataReader["Number"].ToString();
                    comboBoxDocumentYourReference.Text = sqlDataReader["YourReference"].ToString();
                    comboBoxDocumentOurReference.Text = sqlDataReader["OurReference"].ToString();
                    comboBoxDocumentCurrency.Text = sqlDataReader["Currency"].ToString();
                    textBoxDocumentTitle.Text = sqlDataReader["Title"].ToString();
                    textBoxDocumentDescription.Text = sqlDataReader["Text"].ToString();
                    // Finalised and Terminated must read as True or False text, the forms the save
                    // methods write. Convert.ToBoolean accepts these regardless of case.
                    checkBoxDocumentFinalised.Checked = Convert.ToBoolean(sqlDataReader["Finalised"].ToString());
                    checkBoxDocumentTerminated.Checked = Convert.ToBoolean(sqlDataReader["Terminated"].ToString());
                    // The comment button shows only whether a comment exists; the comment text
                    // itself is not loaded into the form.
                    if (string.IsNullOrEmpty(sqlDataReader["Comment"].ToString()))
                    {
                        buttonDocumentComment.Text = strCommentTextEmpty;
                    }
                    else
                    {
                        buttonDocumentComment.Text = strCommentTextText;
                    }
                }
                else
                {
                    // When nothing matches, the form keeps its previous contents and
                    // currentDocument, and the steps after the finally block still run.
                    MessageBox.Show("Could not find the selected DocumentCustomer", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // These steps run after the connection is closed. Colors are reset so the loaded
            // values count as saved, the reference lists refresh for the loaded customer, and the
            // read is logged as a Select.
            DocumentSaved();
            UpdateOurReferencesIntoComboBox(TabPage.Document);
            UpdateNoteButton("DocumentCustomer", currentDocument, buttonDocumentNote);
            // The customer number is quoted again because it goes inside a literal in the
            // condition string.
            UpdateYourReferenceIntoComboBox(string.Concat(" Customer.CustomerNumber = '", QuoteSqlText(comboBoxDocumentCustomerNumber.Text), "'"), comboBoxDocumentYourReference);
            InsertLogEntry(SqlTransactionType.Select, "DocumentCustomer", currentDocument);
        }
        /// <summary>
        /// Rebuilds listViewDocument from scratch with the active documents and their customers.
        /// sqlString is appended unchanged after the built-in WHERE conditions, so it must be empty
        /// or start with AND. When customerGroup is not empty, it adds the group tables and join
        /// conditions and is passed as a parameter. strSqlRowMaxDocument is placed directly after
        /// SELECT, so it must be empty or end with a space.
        /// </summary>
        private void DocumentListUpdate(string sqlString, string customerGroup)
        {
            ProcessStart();

            // The list is cleared before the query, so a failed query leaves it empty.
            listViewDocument.Items.Clear();

            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                string @string = "";
                string str = "";
                string str1 = "";
                string str2 = "";
                str1 = str;
                str2 = str;
                // Both join pieces stay empty for an empty group name. Otherwise only documents
                // whose customer has an active membership in the named group are selected.
                if (customerGroup != str)
                {
                    str1 = ",CustomerGroup, CustomerGroupPost";
                    str2 = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
                    sqlCommand.Parameters.AddWithValue("@CustomerGroup", customerGroup ?? "");
                }
                string str3 = "";
                string str4 = str3;
                // When sqlOrderResults is empty, no ORDER BY is added; otherwise it is appended
                // after ORDER BY DocumentCustomer.Number.
                if (sqlOrderResults != str3)
                {
                    str4 = string.Concat(" ORDER BY DocumentCustomer.Number ", sqlOrderResults);
                }
                @string = string.Concat("SELECT ", strSqlRowMaxDocument, "DocumentCustomer.Number,DocumentCustomer.Date,DocumentCustomer.Title,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM DocumentCustomer, Customer", str1, " WHERE  DocumentCustomer.Active = 'True' AND DocumentCustomer.CustomerID = Customer.CustomerID", str2, sqlString, str4);
                sqlCommand.CommandText = string.Format(@string, Name);
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        // Each date is shown with ToShortDateString, so the list uses the current
                        // culture's short date format.
                        DateTime dateTime = Convert.ToDateTime(sqlDataReader["Date"].ToString());
                        DocumentAddItem(sqlDataReader["Number"].ToString(), dateTime.ToShortDateString(), sqlDataReader["CustomerNumber"].ToString(), sqlDataReader["Name"].ToString(), sqlDataReader["OrganisationNumber"].ToString(), sqlDataReader["Title"].ToString());
                    }
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // The multi-row read is logged with the ID -1.
            InsertLogEntry(SqlTransactionType.MultiSelect, "DocumentCustomer", "-1");
            ProcessStop();
        }
        /// <summary>
        /// An empty group name means no customer group filter.
        /// </summary>
        private void DocumentListUpdate(string sqlString)
        {
            DocumentListUpdate(sqlString, "");
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal without ending
        /// it; for example, a'b becomes a''b. Null becomes an empty string.
        /// </summary>
        private static string QuoteSqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Choosing a customer in any of the three customer boxes starts a fresh, unsaved document
        /// for that customer; the Focused test limits this to the user's own selections.
        /// UpdateCustomerComboBoxes runs first, then currentDocument and the document fields are
        /// emptied. DocumentSaved then resets colors and buttons, and DocumentTextBoxChanged
        /// enables Save new when a customer number is present.
        /// </summary>
        private void comboBoxDocumentCustomer_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool flag = true;
            if (comboBoxDocumentCustomerNumber.Focused == flag || comboBoxDocumentOrganisationNumber.Focused == flag || comboBoxDocumentCustomerName.Focused == flag)
            {
                UpdateCustomerComboBoxes("");
                currentDocument = "";
                textBoxDocumentNumber.Text = "";
                comboBoxDocumentOurReference.Text = "";
                textBoxDocumentTitle.Text = "";
                textBoxDocumentDescription.Text = "";
                checkBoxDocumentFinalised.Checked = false;
                checkBoxDocumentTerminated.Checked = false;
                DateTime now = DateTime.Now;
                dateTimePickerDocument.Value = now;
                buttonDocumentComment.Enabled = false;
                buttonDocumentNote.Enabled = false;
                DocumentSaved();
                DocumentTextBoxChanged();
            }
        }

        /// <summary>
        /// Same focus rule as the other field handlers; the combo box color marks OurReference for
        /// a history entry on the next save.
        /// </summary>
        private void comboBoxDocumentOurReference_TextChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (comboBoxDocumentOurReference.Focused == flag)
            {
                ValidateComboBoxChange(comboBoxDocumentOurReference);
                DocumentTextBoxChanged();
            }
        }

        /// <summary>
        /// Same focus rule; the check box color is reset on save like the others.
        /// </summary>
        private void checkBoxDocumentTerminated_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (checkBoxDocumentTerminated.Focused == flag)
            {
                ValidateCheckBoxChange(checkBoxDocumentTerminated);
                DocumentTextBoxChanged();
            }
        }

        private void comboBoxDocumentCustomerNumber_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Records this list as the active one before any menu opens. The right-click location
        /// arrives relative to the list and is converted to screen coordinates for ShowContextMenu.
        /// </summary>
        private void listViewDocument_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.Document;
            if (e.Button == MouseButtons.Right)
            {
                Point point = e.Location;
                Point point1 = listViewDocument.PointToScreen(point);
                ShowContextMenu(listViewDocument, point1, true);
            }
        }

        /// <summary>
        /// Sets currentAction before showing the customer search form.
        /// </summary>
        private void buttonDocumentSearchCustomer_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerSearch;
            MakeFormVisible(CustomerSearchForm);
        }

    }
}
