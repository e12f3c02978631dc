/*
 * Event handlers for the agreement tab of the main form. Edits to agreement fields go through
 * focus-guarded change handlers into AgreementTextBoxChanged, which turns on the matching save
 * button. Other handlers delete agreement posts in the database, open the comment, cancel/confirm
 * and search forms, and sort or open list rows. The chosen form is shown by MakeFormVisible after
 * currentAction has been set, so currentAction, currentAgreement and the Module1 globals are
 * shared state that must be in place before a form opens.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Called after any user edit on the agreement tab. It only enables buttons and never disables
    /// them.
    /// </summary>
    private void AgreementTextBoxChanged()
    {
      // With an agreement loaded, the edit counts as a change to it. Without one, saving as new
      // needs a customer number; with that combo empty, neither button changes.
      if (!string.IsNullOrEmpty(this.currentAgreement))
        this.buttonAgreementSaveChanges.Enabled = true;
      else if (!string.IsNullOrEmpty(this.comboBoxAgreementCustomerNumber.Text))
        this.buttonAgreementSaveNew.Enabled = true;
    }

    /// <summary>
    /// Resets the agreement fields when the user commits a customer choice in any of the three
    /// customer combos.
    /// </summary>
    private void comboBoxAgreementCustomer_SelectionChangeCommitted(object sender, EventArgs e)
    {
      // The focus check skips selection changes that code makes while filling the combos, so only
      // a user's choice clears the agreement.
      if (this.comboBoxAgreementCustomerNumber.Focused || this.comboBoxAgreementOrganisationNumber.Focused || this.comboBoxAgreementCustomerName.Focused)
      {
        this.UpdateCustomerComboBoxes("");
        this.currentAgreement = "";
        // These fields are set while a customer combo has focus. Their own change handlers check
        // their own Focused state and return, so these resets are not taken as user edits.
        this.textBoxAgreementNumber.Text = "";
        this.comboBoxAgreementOurReference.Text = "";
        this.textBoxAgreementDescription.Text = "";
        this.textBoxAgreementTitle.Text = "";
        this.checkBoxAgreementFinalised.Checked = false;
        this.checkBoxAgreementTerminated.Checked = false;
        DateTime now = DateTime.Now;
        this.dateTimePickerAgreement.Value = now;
        this.buttonAgreement.Enabled = false;
        this.buttonAgreementComment.Enabled = false;
        this.buttonAgreementNote.Enabled = false;
        // AgreementTextBoxChanged runs last. currentAgreement is empty at that point, so only Save
        // New can be enabled, and only if a customer number is shown.
        this.AgreementSaved();
        this.AgreementTextBoxChanged();
      }
    }

    /// <summary>
    /// currentAction tells the shared customer search form which caller it is serving.
    /// </summary>
    private void buttonAgreementSearchCustomer_Click(object sender, EventArgs e)
    {
      this.currentAction = Form1.Action.CustomerSearch;
      this.MakeFormVisible(this.CustomerSearchForm);
    }

    /// <summary>
    /// Same pattern as the other field handlers: ignore changes made by code, mark the control
    /// through ValidateComboBoxChange, then update the save buttons.
    /// </summary>
    private void comboBoxAgreementOurReference_TextChanged(object sender, EventArgs e)
    {
      if (!this.comboBoxAgreementOurReference.Focused)
        return;
      this.ValidateComboBoxChange(this.comboBoxAgreementOurReference);
      this.AgreementTextBoxChanged();
    }

    private void checkBoxAgreementTerminated_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.checkBoxAgreementTerminated.Focused)
        return;
      this.ValidateCheckBoxChange(this.checkBoxAgreementTerminated);
      this.AgreementTextBoxChanged();
    }

    private void comboBoxAgreementCustomerNumber_TextChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Records which list the user acted in, so the shared context menu knows its target. A right
    /// click then opens the menu at the click point.
    /// </summary>
    private void listViewAgreement_MouseDown(object sender, MouseEventArgs e)
    {
      this.currentListView = Form1.SelectedListView.Agreement;
      if (e.Button != MouseButtons.Right)
        return;
      // e.Location is relative to the clicked control. PointToScreen turns it into the screen
      // point that ShowContextMenu receives.
      Point screen = this.listViewAgreementDocument.PointToScreen(e.Location);
      this.ShowContextMenu(this.listViewAgreementDocument, screen, true);
    }

    /// <summary>
    /// The Delete key removes the selected order agreements from the open agreement document, after
    /// an optional confirmation.
    /// </summary>
    private void listViewAgreementPost_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.Delete)
        return;
      // The prompt appears only when boolMessageDelete is set; otherwise the delete runs at once.
      if (this.boolMessageDelete)
      {
        string message;
        // The message text is picked by the two-letter language code; any other code gets the
        // last, default text.
        if (this.selectedLanguage == "en")
          message = "Do you want to delete selected contracts from the document?";
        else if (this.selectedLanguage == "no")
          message = "Vil du slette valgte avtaler fra dokumentet?";
        else if (this.selectedLanguage == "de")
          message = "Vil du slette udvalgte aftaler fra dokumentet?";
        else if (this.selectedLanguage == "fi")
          message = "Haluatko poistaa valitut sopimukset asiakirjasta?";
        else
          message = "Vill du ta bort markerade avtal från dokumentet?";
        // Answering No leaves the posts untouched.
        if (MessageBox.Show((IWin32Window) this, message, this.GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return;
      }
      // Each selected row is passed by index. The control is not changed inside the loop; the
      // reload after it rebuilds the list from the database.
      for (int row = this.listViewAgreementDocumentPost.Items.Count - 1; row > -1; --row)
      {
        if (this.listViewAgreementDocumentPost.Items[row].Selected)
          this.AgreementPostDelete(row);
      }
      // Reloading by currentAgreement shows only the posts that are still active.
      this.LoadAgreementPost(this.currentAgreement);
    }

    /// <summary>
    /// Marks one agreement post as inactive rather than deleting the row. It matches the post by
    /// the open document's ID and by the order number shown as the row's text.
    /// </summary>
    private void AgreementPostDelete(int row)
    {
      // The database update needs a loaded agreement. Without one, only the log entry is written.
      if (!string.IsNullOrEmpty(this.currentAgreement))
      {
        SqlConnection connection = new SqlConnection();
        SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
        try
        {
          SqlCommand sqlCommand = new SqlCommand()
          {
            Connection = sqlConnection,
            CommandType = CommandType.Text,
            CommandText = string.Format("UPDATE DocumentAgreementPost SET DocumentAgreementPost.Active = 'False' FROM DocumentAgreementPost, OrderAgreement WHERE DocumentAgreementPost.Active = 'True' AND DocumentAgreementPost.DocumentAgreementID = @DocumentAgreementID AND DocumentAgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.OrderNumber = @OrderNumber", (object) this.Name)
          };
          sqlCommand.Parameters.AddWithValue("@DocumentAgreementID", (object) this.currentAgreement);
          sqlCommand.Parameters.AddWithValue("@OrderNumber", (object) this.listViewAgreementDocumentPost.Items[row].Text);
          sqlConnection.Open();
          sqlCommand.ExecuteNonQuery();
        }
        catch (SqlException ex)
        {
          // On a database error the failure is reported and the method returns before logging. The
          // finally block still closes the connection.
          this.SqlExceptionError(ex);
          return;
        }
        finally
        {
          sqlConnection.Close();
        }
        // The log entry is written only after a successful update.
        this.InsertLogEntry(Form1.SqlTransactionType.Update, "DocumentAgreement", this.currentAgreement);
      }
      else
        this.InsertLogEntry(Form1.SqlTransactionType.Update, "DocumentAgreement", this.currentAgreement);
    }

    private void textBoxAgreementTitle_TextChanged(object sender, EventArgs e)
    {
      if (!this.textBoxAgreementTitle.Focused)
        return;
      this.ValidateTextBoxChange(this.textBoxAgreementTitle);
      this.AgreementTextBoxChanged();
    }

    private void comboBoxAgreementCurrency_TextChanged(object sender, EventArgs e)
    {
      if (!this.comboBoxAgreementCurrency.Focused)
        return;
      this.ValidateComboBoxChange(this.comboBoxAgreementCurrency);
      this.AgreementTextBoxChanged();
    }

    /// <summary>
    /// Keeps the agreement split layout in proportion when the panel is resized.
    /// </summary>
    private void splitContainer15_Panel1_SizeChanged(object sender, EventArgs e)
    {
      this.ResizeAgreementSplitContainer();
    }

    private void buttonAgreementSaveChanges_Click(object sender, EventArgs e)
    {
      this.AgreementSaveChanges();
    }

    private void buttonAgreementSaveNew_Click(object sender, EventArgs e)
    {
      this.AgreementSaveNew();
    }

    private void buttonAgreementDelete_Click(object sender, EventArgs e)
    {
      this.AgreementDelete();
    }

    private void buttonAgreementClear_Click(object sender, EventArgs e)
    {
      this.AgreementClear();
    }

    /// <summary>
    /// Opens the cancel/confirm form for the loaded agreement. First it resolves the agreement's
    /// customer number to a CustomerID.
    /// </summary>
    private void buttonAgreementPost_Click(object sender, EventArgs e)
    {
      if (!(this.currentAgreement != ""))
        return;
      SqlConnection connection = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = string.Format("SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber", (object) this.Name);
        sqlCommand.Parameters.AddWithValue("@CustomerNumber", (object) this.comboBoxAgreementCustomerNumber.Text);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        // An unknown customer number gives no rows, and the method returns without opening the
        // form. Only the first matching row is read.
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          this.CancelConfirmAgreementForm.customerID = sqlDataReader["CustomerID"].ToString();
        }
        else
        {
          sqlConnection.Close();
          return;
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        // If the lookup fails the form is not opened. The finally block closes the connection on
        // every path, including the early return above.
        return;
      }
      finally
      {
        sqlConnection.Close();
      }
      // documentID, currentPost and currentAction must be set before the form is shown, so it
      // opens on this agreement in agreement mode.
      this.CancelConfirmAgreementForm.documentID = this.currentAgreement;
      this.CancelConfirmAgreementForm.currentPost = CancelConfirmAgreement.Post.Agreement;
      this.currentAction = Form1.Action.CancelConfirmAgreement;
      this.MakeFormVisible(this.CancelConfirmAgreementForm);
    }

    private void buttonAgreementComment_Click(object sender, EventArgs e)
    {
      // Comments need a saved agreement. Convert.ToInt64 expects currentAgreement to hold a whole
      // number.
      if (string.IsNullOrEmpty(this.currentAgreement))
        return;
      // The comments form takes its target from these Module1 globals, so they are set before it
      // is shown.
      Module1.g_int = Convert.ToInt64(this.currentAgreement);
      Module1.g_int2 = 7L;
      this.currentAction = Form1.Action.Comments;
      this.MakeFormVisible(this.CommentsForm);
    }

    /// <summary>
    /// Builds an optional date filter and refreshes the agreement list with it. With the checkbox
    /// cleared the filter is an empty string.
    /// </summary>
    private void buttonAgreementSearch_Click(object sender, EventArgs e)
    {
      string str = "";
      if (this.checkBoxAgreementDocumentSearchDate.Checked)
      {
        DateTime dateTime = this.dateTimePickerAgreementDocumentSearchFrom.Value;
        DateTime sqlvalue = this.dateTimePickerAgreementDocumentSearchTo.Value;
        // Both ends are inclusive. For example, From 1 March and To 31 March give Date >= the
        // first and Date <= the last, as formatted by ConvertToSqlDate. The fragment carries its
        // own leading space and AND.
        str = str + " AND DocumentAgreement.Date >= '" + this.ConvertToSqlDate(dateTime) + "' AND DocumentAgreement.Date <= '" + this.ConvertToSqlDate(sqlvalue) + "'";
      }
      this.AgreementListUpdate(str);
    }

    /// <summary>
    /// ProcessStart and ProcessStop bracket the load that opening a row triggers.
    /// </summary>
    private void listViewDocumentAgreementPost_ItemActivate(object sender, EventArgs e)
    {
      this.ProcessStart();
      this.SelectOrderAgreementFromDocument(this.listViewAgreementDocumentPost);
      this.ProcessStop();
    }

    private void listViewDocumentAgreement_ItemActivate(object sender, EventArgs e)
    {
      this.ProcessStart();
      this.SelectAgreement(this.listViewAgreementDocument);
      this.ProcessStop();
    }

    /// <summary>
    /// Opens the first selected order agreement on the order tab. Any further selected rows are
    /// ignored because the method returns after the first.
    /// </summary>
    private void SelectOrderAgreementFromDocument(ListView listView)
    {
      for (int index = 0; index < listView.Items.Count; ++index)
      {
        if (listView.Items[index].Selected)
        {
          // Single quotes in the order number are doubled so it can sit inside the quoted SQL
          // literal.
          this.LoadSelectedOrderAgreement("OrderAgreement.OrderNumber = '" + listView.Items[index].Text.Replace("'", "''") + "'");
          // The inner order tab is chosen before the main tab is switched, so the order page opens
          // on the agreement sub-tab.
          this.tabControlOrder.SelectedTab = this.tabPageOrderAgreement;
          this.tabControlMain.SelectedTab = this.tabPageOrder;
          return;
        }
      }
    }

    /// <summary>
    /// The date picker has no validation method of its own, so its label is marked as changed.
    /// </summary>
    private void dateTimePickerAgreementDate_ValueChanged(object sender, EventArgs e)
    {
      if (!this.dateTimePickerAgreement.Focused)
        return;
      this.ValidateLabelChange(this.labelAgreementDate);
      this.AgreementTextBoxChanged();
    }

    private void checkBoxAgreementFinalised_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.checkBoxAgreementFinalised.Focused)
        return;
      this.ValidateCheckBoxChange(this.checkBoxAgreementFinalised);
      this.AgreementTextBoxChanged();
    }

    private void textBoxAgreementDescription_TextChanged(object sender, EventArgs e)
    {
      if (!this.textBoxAgreementDescription.Focused)
        return;
      this.ValidateTextBoxChange(this.textBoxAgreementDescription);
      this.AgreementTextBoxChanged();
    }

    /// <summary>
    /// The search end date cannot be earlier than the start date. Raising MinDate above the
    /// picker's current value moves that value up to MinDate.
    /// </summary>
    private void dateTimePickerAgreementSearchDateFrom_ValueChanged(object sender, EventArgs e)
    {
      DateTime dateTime = this.dateTimePickerAgreementDocumentSearchFrom.Value;
      this.dateTimePickerAgreementDocumentSearchTo.MinDate = dateTime;
    }

    /// <summary>
    /// Clicking the current sort column flips the direction; clicking any other column starts
    /// ascending. For example, clicking column 2 twice sorts it ascending, then descending.
    /// </summary>
    private void listViewDocumentAgreementPost_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if ((int) e.Column == (int) this.currentColumnAgreementDocumentPost)
      {
        if (this.currentSortAscendingAgreementDocumentPost)
          this.currentSortAscendingAgreementDocumentPost = false;
        else if (!this.currentSortAscendingAgreementDocumentPost)
          this.currentSortAscendingAgreementDocumentPost = true;
      }
      else
        this.currentSortAscendingAgreementDocumentPost = true;
      // The column is stored as a short so the next click can be compared against it.
      this.currentColumnAgreementDocumentPost = (short) e.Column;
      this.SortListView(this.listViewAgreementDocumentPost, (short) e.Column, this.currentSortAscendingAgreementDocumentPost);
    }

    /// <summary>
    /// Same toggle rule as the post list, but with its own column and direction fields, so each
    /// list keeps its own sort.
    /// </summary>
    private void listViewAgreement_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if ((int) e.Column == (int) this.currentColumnAgreementDocument)
      {
        if (this.currentSortAscendingAgreementDocument)
          this.currentSortAscendingAgreementDocument = false;
        else if (!this.currentSortAscendingAgreementDocument)
          this.currentSortAscendingAgreementDocument = true;
      }
      else
        this.currentSortAscendingAgreementDocument = true;
      this.currentColumnAgreementDocument = (short) e.Column;
      this.SortListView(this.listViewAgreementDocument, (short) e.Column, this.currentSortAscendingAgreementDocument);
    }

    /// <summary>
    /// Delete here only removes the selected rows from the list view, through RemoveSelectedItems.
    /// No confirmation is asked here.
    /// </summary>
    private void listViewAgreement_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode != Keys.Delete)
        return;
      this.RemoveSelectedItems(this.listViewAgreementDocument);
    }

    /// <summary>
    /// Edits to this combo update the cancel/confirm save state rather than the agreement buttons.
    /// </summary>
    private void comboBoxCancelConfirmYourReference_TextChanged(object sender, EventArgs e)
    {
      if (!this.comboBoxCancelConfirmYourReference.Focused)
        return;
      this.ValidateComboBoxChange(this.comboBoxCancelConfirmYourReference);
      this.CancelConfirmTextBoxChanged();
    }

    private void comboBoxAgreementYourReference_TextChanged(object sender, EventArgs e)
    {
      if (!this.comboBoxAgreementYourReference.Focused)
        return;
      this.ValidateComboBoxChange(this.comboBoxAgreementYourReference);
      this.AgreementTextBoxChanged();
    }

    /// <summary>
    /// Edits to this combo go to the document tab's change handler.
    /// </summary>
    private void comboBoxDocumentYourReference_TextChanged(object sender, EventArgs e)
    {
      if (!this.comboBoxDocumentYourReference.Focused)
        return;
      this.ValidateComboBoxChange(this.comboBoxDocumentYourReference);
      this.DocumentTextBoxChanged();
    }

    /// <summary>
    /// Prepares the shared advanced search form for order services and then shows it. For services,
    /// only bill start, discount, campaign, supplier and agreement reference stay enabled.
    /// </summary>
    private void buttonOrderServiceAdvancedSearch_Click(object sender, EventArgs e)
    {
      // Module1.g_int is set to -1 before the search form opens. The other advanced searches that
      // set it do the same.
      Module1.g_int = -1L;
      this.currentAction = Form1.Action.SearchOrderService;
      this.AdvancedSearchAgreementForm.checkBoxRenewYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxUpdatePriceYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxCanceledYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxKeepBillingYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxRenewNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxUpdatePriceNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxCanceledNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxKeepBillingNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxCanceledDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxFirstStartDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxStartDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxEndDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxBillStart.Enabled = true;
      this.AdvancedSearchAgreementForm.checkBoxLength.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxBillIntervall.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxPriceMonth.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxDiscount.Enabled = true;
      this.AdvancedSearchAgreementForm.textBoxCampaign.Enabled = true;
      this.AdvancedSearchAgreementForm.textBoxSupplier.Enabled = true;
      this.AdvancedSearchAgreementForm.textBoxAgreementReference.Enabled = true;
      this.AdvancedSearchAgreementForm.buttonMonth.Enabled = false;
      // ValidateForm runs after the enabled flags are set, so the form can update its own state
      // from them.
      this.AdvancedSearchAgreementForm.ValidateForm();
      this.MakeFormVisible(this.AdvancedSearchAgreementForm);
    }

    /// <summary>
    /// Uses the same search form for order fees, but with every listed filter disabled, including
    /// the ones the service search enables.
    /// </summary>
    private void buttonOrderFeeAdvancedSearch_Click(object sender, EventArgs e)
    {
      Module1.g_int = -1L;
      this.currentAction = Form1.Action.SearchOrderFee;
      this.AdvancedSearchAgreementForm.checkBoxRenewYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxUpdatePriceYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxCanceledYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxKeepBillingYes.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxRenewNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxUpdatePriceNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxCanceledNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxKeepBillingNo.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxCanceledDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxFirstStartDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxStartDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxEndDate.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxBillStart.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxLength.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxBillIntervall.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxPriceMonth.Enabled = false;
      this.AdvancedSearchAgreementForm.checkBoxDiscount.Enabled = false;
      this.AdvancedSearchAgreementForm.textBoxCampaign.Enabled = false;
      this.AdvancedSearchAgreementForm.textBoxSupplier.Enabled = false;
      this.AdvancedSearchAgreementForm.textBoxAgreementReference.Enabled = false;
      this.AdvancedSearchAgreementForm.buttonMonth.Enabled = false;
      this.AdvancedSearchAgreementForm.ValidateForm();
      this.MakeFormVisible(this.AdvancedSearchAgreementForm);
    }

    /// <summary>
    /// The bill search and the reminder search set up the bill search form the same way, with every
    /// listed filter enabled.
    /// </summary>
    private void buttonBillAdvancedSearch_Click(object sender, EventArgs e)
    {
      this.currentAction = Form1.Action.BillSearch;
      this.BillSearchForm.checkBoxLastBillYes.Enabled = true;
      this.BillSearchForm.checkBoxLastBillNo.Enabled = true;
      this.BillSearchForm.checkBoxPaidYes.Enabled = true;
      this.BillSearchForm.checkBoxPaidNo.Enabled = true;
      this.BillSearchForm.checkBoxCollectYes.Enabled = true;
      this.BillSearchForm.checkBoxCollectNo.Enabled = true;
      this.BillSearchForm.checkBoxUnpaid.Enabled = true;
      this.BillSearchForm.checkBoxDue.Enabled = true;
      this.BillSearchForm.checkBoxPaid.Enabled = true;
      this.MakeFormVisible(this.BillSearchForm);
    }

    private void buttonBillRemindAdvancedSearch_Click(object sender, EventArgs e)
    {
      this.currentAction = Form1.Action.BillSearch;
      this.BillSearchForm.checkBoxLastBillYes.Enabled = true;
      this.BillSearchForm.checkBoxLastBillNo.Enabled = true;
      this.BillSearchForm.checkBoxPaidYes.Enabled = true;
      this.BillSearchForm.checkBoxPaidNo.Enabled = true;
      this.BillSearchForm.checkBoxCollectYes.Enabled = true;
      this.BillSearchForm.checkBoxCollectNo.Enabled = true;
      this.BillSearchForm.checkBoxUnpaid.Enabled = true;
      this.BillSearchForm.checkBoxDue.Enabled = true;
      this.BillSearchForm.checkBoxPaid.Enabled = true;
      this.MakeFormVisible(this.BillSearchForm);
    }

    /// <summary>
    /// For credit bills the last-bill, paid, collect, unpaid, due and paid filters are disabled and
    /// also unchecked. Values left checked from an earlier bill search could otherwise still apply,
    /// because the form object is reused.
    /// </summary>
    private void buttonCreditBillAdvancedSearch_Click(object sender, EventArgs e)
    {
      this.currentAction = Form1.Action.BillSearch;
      this.BillSearchForm.checkBoxLastBillYes.Enabled = false;
      this.BillSearchForm.checkBoxLastBillNo.Enabled = false;
      this.BillSearchForm.checkBoxPaidYes.Enabled = false;
      this.BillSearchForm.checkBoxPaidNo.Enabled = false;
      this.BillSearchForm.checkBoxCollectYes.Enabled = false;
      this.BillSearchForm.checkBoxCollectNo.Enabled = false;
      this.BillSearchForm.checkBoxLastBillYes.Checked = false;
      this.BillSearchForm.checkBoxLastBillNo.Checked = false;
      this.BillSearchForm.checkBoxPaidYes.Checked = false;
      this.BillSearchForm.checkBoxPaidNo.Checked = false;
      this.BillSearchForm.checkBoxCollectYes.Checked = false;
      this.BillSearchForm.checkBoxCollectNo.Checked = false;
      this.BillSearchForm.checkBoxUnpaid.Enabled = false;
      this.BillSearchForm.checkBoxUnpaid.Checked = false;
      this.BillSearchForm.checkBoxDue.Enabled = false;
      this.BillSearchForm.checkBoxPaid.Enabled = false;
      this.BillSearchForm.checkBoxDue.Checked = false;
      this.BillSearchForm.checkBoxPaid.Checked = false;
      this.MakeFormVisible(this.BillSearchForm);
    }

    /// <summary>
    /// Opens the document search for customer documents. The accepted and due-date filters are
    /// disabled and cleared.
    /// </summary>
    private void buttonDocumentAdvancedSearch_Click(object sender, EventArgs e)
    {
      Module1.g_int = -1L;
      this.currentAction = Form1.Action.DocumentCustomerSearch;
      this.DocumentSearchForm.checkBoxAcceptedYes.Enabled = false;
      this.DocumentSearchForm.checkBoxAcceptedNo.Enabled = false;
      this.DocumentSearchForm.checkBoxDueDate.Enabled = false;
      this.DocumentSearchForm.checkBoxAcceptedYes.Checked = false;
      this.DocumentSearchForm.checkBoxAcceptedNo.Checked = false;
      this.DocumentSearchForm.checkBoxDueDate.Checked = false;
      this.MakeFormVisible(this.DocumentSearchForm);
    }

    /// <summary>
    /// Same setup as the customer document search. Only currentAction differs, and it tells the
    /// shared form to search agreement documents.
    /// </summary>
    private void buttonAgreementAdvancedSearch_Click(object sender, EventArgs e)
    {
      Module1.g_int = -1L;
      this.currentAction = Form1.Action.DocumentAgreementSearch;
      this.DocumentSearchForm.checkBoxAcceptedYes.Enabled = false;
      this.DocumentSearchForm.checkBoxAcceptedNo.Enabled = false;
      this.DocumentSearchForm.checkBoxDueDate.Enabled = false;
      this.DocumentSearchForm.checkBoxAcceptedYes.Checked = false;
      this.DocumentSearchForm.checkBoxAcceptedNo.Checked = false;
      this.DocumentSearchForm.checkBoxDueDate.Checked = false;
      this.MakeFormVisible(this.DocumentSearchForm);
    }

    /// <summary>
    /// Same setup again, with currentAction set so that the results go to cancel/confirm documents.
    /// </summary>
    private void buttonCancelConfirmAdvancedSearch_Click(object sender, EventArgs e)
    {
      Module1.g_int = -1L;
      this.currentAction = Form1.Action.DocumentCancelSearch;
      this.DocumentSearchForm.checkBoxAcceptedYes.Enabled = false;
      this.DocumentSearchForm.checkBoxAcceptedNo.Enabled = false;
      this.DocumentSearchForm.checkBoxDueDate.Enabled = false;
      this.DocumentSearchForm.checkBoxAcceptedYes.Checked = false;
      this.DocumentSearchForm.checkBoxAcceptedNo.Checked = false;
      this.DocumentSearchForm.checkBoxDueDate.Checked = false;
      this.MakeFormVisible(this.DocumentSearchForm);
    }
  }
}
