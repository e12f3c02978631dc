/*
 * Event handlers and helpers on the main form for cancel-confirm records, which are stored in the
 * DocumentCancel table with their lines in DocumentCancelPost. The form keeps the loaded record's
 * identity in currentCancelConfirm, and the buttons and queries here are gated on it.
 * CancelConfirmSaveNew resolves the customer, inserts a row through CreateCancelConfirm and stores
 * the returned identity in currentCancelConfirm. CancelConfirmSaved then restores field colours
 * and enables the buttons. CancelConfirmSaveChanges writes history only for fields whose colour is
 * colorChangedText before it updates the row. Deleting only sets Active to 'False', and the list
 * view is filled and searched by document number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Shared handler for external customer list views. The list is filled only while it is
		/// still hidden, so the first showing loads it with an empty filter and later showings keep
		/// the rows already there.
		/// </summary>
		private void UpdateCustomer_Extern(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			
			if (!lv.Visible)
			{
				// The advanced customer list is refreshed together with the given list view, with
				// the same empty filter.
				CustomerListUpdateCurrentList("", lv);
				CustomerAdvancedListUpdateCurrentList("");
			}
			
			lv.Visible = true;
		}
		
		
		/// <summary>
		/// Every ItemActivate handler here wraps its selection call in ProcessStart and ProcessStop
		/// so the two always come in pairs.
		/// </summary>
		private void listViewOcr_Extern_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectImport((ListView)sender);
			ProcessStop();
		}
		
		
		private void UpdateOcr_Extern(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			
			// Unlike the other Update handlers, this one never fills the list and only makes it
			// visible.
			lv.Visible = true;
		}
		
		
		private void listViewDocument_Extern_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectDocument((ListView)sender);
			// The inner tab is chosen before the outer one, so the document page is already on the
			// customer-document sub-tab when it comes to the front.
			tabControlDocument.SelectedTab = tabPageCustomerDocument;
			tabControlMain.SelectedTab = tabPageDocument;
			ProcessStop();
		}
		
		
		private void UpdateDocument_Extern(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			
			// Uses the same fill-once-while-hidden rule as UpdateCustomer_Extern, applied to the
			// document list.
			if (!lv.Visible)
			{
				DocumentListUpdateCurrentList("", lv);
			}
			
			lv.Visible = true;
		}
		
		
		private void listViewAgreement_Extern_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectAgreement((ListView)sender);
			// Opens the document page on its agreement sub-tab once the agreement has been
			// selected.
			tabControlDocument.SelectedTab = tabPageAgreementDocument;
			tabControlMain.SelectedTab = tabPageDocument;
			ProcessStop();
		}
		
		
		private void UpdateAgreement_Extern(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			
			if (!lv.Visible)
			{
				// Fills the agreement list only on its first showing.
				AgreementListUpdateCurrentList("", lv);
			}
			
			lv.Visible = true;
		}
		
		
		private void listViewCancelConfirm_Extern_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectCancelConfirm((ListView)sender);
			// Opens the document page on the cancel-confirm sub-tab after the record is loaded
			// from the external list.
			tabControlDocument.SelectedTab = tabPageCancelConfirm;
			tabControlMain.SelectedTab = tabPageDocument;
			ProcessStop();
		}
		
		
		private void UpdateCancelConfirm_Extern(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			
			if (!lv.Visible)
			{
				// Fills the cancel-confirm list only on its first showing.
				CancelConfirmListUpdateCurrentList("", lv);
			}
			
			lv.Visible = true;
		}
		
		
		private void listViewMainTicket_Extern_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectMainTicket((ListView)sender);
			// Selects the record and then brings its own main tab to the front, with no sub-tab
			// change.
			tabControlMain.SelectedTab = tabPageMainTicket;
			ProcessStop();
		}
		
		
		private void UpdateMainTicket_Extern(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			
			if (!lv.Visible)
			{
				// Fills the list only on its first showing.
				MainTicketListUpdateCurrentList("", lv);
			}
			
			lv.Visible = true;
		}
		
		
		// Resize
		
		
		private void splitContainer5_Panel2_SizeChanged(object sender, EventArgs e)
		{
			// Each resize handler below only hands off to a layout method, which runs on every
			// size change of its panel.
			ResizeBillRemindSplitContainer();
		}
		
		
		private void splitContainer6_Panel1_SizeChanged(object sender, EventArgs e)
		{
			ResizeCreditBillSplitContainer();
		}
		
		
		private void splitContainer9_Panel1_SizeChanged(object sender, EventArgs e)
		{
			ResizeOrderServiceSplitContainer();
		}
		
		
		private void splitContainer8_Panel1_SizeChanged(object sender, EventArgs e)
		{
			ResizeOrderAgreementSplitContainer();
		}
		
		
		private void splitContainer7_Panel1_SizeChanged(object sender, EventArgs e)
		{
			ResizeOrderFeeSplitContainer();
		}
		
		
		private void splitContainer10_Panel1_SizeChanged(object sender, EventArgs e)
		{
			ResizePaymentSplitContainer();
		}
		
		
		// Cancel Confirm
		
		
		private void buttonCancelConfirmSaveChanges_Click(object sender, EventArgs e)
		{
			CancelConfirmSaveChanges();
		}
		
		
		private void buttonCancelConfirmSaveNew_Click(object sender, EventArgs e)
		{
			CancelConfirmSaveNew();
		}
		
		
		private void buttonCancelConfirmDelete_Click(object sender, EventArgs e)
		{
			CancelConfirmDelete();
		}
		
		
		private void buttonCancelConfirmClear_Click(object sender, EventArgs e)
		{
			CancelConfirmClear();
		}
		
		
		private void buttonCancelConfirmAgreement_Click(object sender, EventArgs e)
		{
			// Works only when a record is loaded. The customer number typed in the combo box is
			// looked up to get the CustomerID that the agreement form needs.
			if (currentCancelConfirm != "")
			{
				SqlConnection mySqlConnection2 = new SqlConnection();
				{
					SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);
					try
					{
						SqlCommand myCommand;
						myCommand = new SqlCommand();
						myCommand.Connection = mySqlConnection;
						myCommand.CommandType = CommandType.Text;
						string mySelectQuery = "";
						mySelectQuery = "SELECT CustomerID FROM Customer WHERE CustomerNumber = @customerNumber";
						myCommand.CommandText = string.Format(mySelectQuery, Name);
						// The customer number is bound as a parameter, so the text is sent exactly
						// as it stands.
						myCommand.Parameters.AddWithValue("@customerNumber", comboBoxCancelConfirmCustomerNumber.Text);
						mySqlConnection.Open();
						SqlDataReader myReader = default(SqlDataReader);
						myReader = myCommand.ExecuteReader();
						// With no matching customer the method returns without opening the
						// agreement form, and the finally block still closes the connection.
						if (myReader.HasRows)
						{
							myReader.Read();
							CancelConfirmAgreementForm.customerID = myReader["CustomerID"].ToString();
						}
						else
						{
							mySqlConnection.Close();
							return;
						}
					}
					catch (SqlException error)
					{
						// On an SQL error the form is not opened, and the connection is closed in
						// the finally block.
						SqlExceptionError(error);
						return;
					}
					finally
					{
						mySqlConnection.Close();
					}
					
					// This point is reached only after a successful lookup, because both other
					// paths return. The document ID, the post kind and currentAction are all set
					// before the form is shown.
					CancelConfirmAgreementForm.documentID = currentCancelConfirm;
					CancelConfirmAgreementForm.currentPost = CancelConfirmAgreement.Post.CancelConfirm;
					currentAction = Action.CancelConfirmAgreement;
					MakeFormVisible(CancelConfirmAgreementForm);
				}
			}
		}
		
		
		private void buttonCancelConfirmComment_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(currentCancelConfirm))
			{
				// Convert.ToInt64 throws if currentCancelConfirm is not a whole number. The ID and
				// the constant 5 are stored in static Module1 fields before CommentsForm is shown.
				Module1.g_int = Convert.ToInt64(currentCancelConfirm);
				Module1.g_int2 = 5L;
				currentAction = Action.Comments;
				MakeFormVisible(CommentsForm);
			}
		}
		
		
		private void buttonCancelConfirmSearch_Click(object sender, EventArgs e)
		{
			// The filter fragment starts empty, so with the date box unchecked every active record
			// is listed. When the box is checked, both bounds are inclusive: From and To on the
			// same day keep records dated on that day.
			bool checkBoxCancelConfirmSearchDateChecked = true;
			string sqlStringCancelConfirm = "";
			if (checkBoxCancelConfirmSearchDate.Checked == checkBoxCancelConfirmSearchDateChecked)
			{
				DateTime dateFrom = dateTimePickerCancelConfirmSearchDateFrom.Value;
				DateTime dateTo = dateTimePickerCancelConfirmSearchDateTo.Value;
				sqlStringCancelConfirm = sqlStringCancelConfirm + " AND DocumentCancel.Date >= '" + ConvertToSqlDate(dateFrom) + "' AND DocumentCancel.Date <= '" + ConvertToSqlDate(dateTo) + "'";
			}
			// The fragment begins with " AND" because CancelConfirmListUpdate appends it after its
			// own WHERE conditions.
			CancelConfirmListUpdate(sqlStringCancelConfirm);
		}
		
		
		//Cancel Confirm Agreement
		
		
		private void listViewCancelConfirmAgreement_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			// Activating an agreement line opens the linked order agreement; the sender is ignored
			// in favour of the named list view.
			SelectOrderAgreementFromDocument(listViewCancelConfirmAgreement);
			ProcessStop();
		}
		
		
		// Cancel Confirm
		
		
		private void listViewCancelConfirm_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectCancelConfirm(listViewCancelConfirm);
			ProcessStop();
		}
		
		
		private void dateTimePickerCancelConfirmDate_ValueChanged(object sender, EventArgs e)
		{
			bool dateTimePickerCancelConfirmFocused = true;
			// Only edits made while the control has focus count as changes. Values set in code,
			// for example by CancelConfirmClear or when a record is loaded, do not mark the field
			// or enable saving.
			if (dateTimePickerCancelConfirm.Focused == dateTimePickerCancelConfirmFocused)
			{
				// The label is marked rather than the picker, and CancelConfirmSaveChanges checks
				// the label's colour to decide whether the date goes into history.
				ValidateLabelChange(labelCancelConfirmDate);
				CancelConfirmTextBoxChanged();
			}
		}
		
		
		private void checkBoxCancelConfirmFinalised_CheckedChanged(object sender, EventArgs e)
		{
			bool checkBoxCancelConfirmFocused = true;
			if (checkBoxCancelConfirm.Focused == checkBoxCancelConfirmFocused)
			{
				// Uses the same focus rule as the date picker, so toggling the box in code leaves
				// the save state unchanged.
				ValidateCheckBoxChange(checkBoxCancelConfirm);
				CancelConfirmTextBoxChanged();
			}
		}
		
		
		private void textBoxCancelConfirmDescription_TextChanged(object sender, EventArgs e)
		{
			bool textBoxCancelConfirmDescriptionFocused = true;
			if (textBoxCancelConfirmDescription.Focused == textBoxCancelConfirmDescriptionFocused)
			{
				// CancelConfirmSaveChanges later compares this box's ForeColor with
				// colorChangedText to decide whether the text is recorded in history.
				ValidateTextBoxChange(textBoxCancelConfirmDescription);
				CancelConfirmTextBoxChanged();
			}
		}
		
		
		private void dateTimePickerCancelConfirmSearchDateFrom_ValueChanged(object sender, EventArgs e)
		{
			DateTime dateFrom = dateTimePickerCancelConfirmSearchDateFrom.Value;
			// Moving the From date raises the minimum of the To picker, so the search range cannot
			// end before it starts.
			dateTimePickerCancelConfirmSearchDateTo.MinDate = dateFrom;
		}
		
		
		private void listViewCancelConfirmAgreement_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			bool currentSortAscendingTrue = true;
			
			// Clicking the sorted column again flips its direction, and any other column starts
			// ascending. For example, clicking column 2 twice sorts it ascending and then
			// descending, and clicking column 3 next gives ascending again.
			if (e.Column == currentColumnCancelConfirmAgreement)
			{
				if (currentSortAscendingCancelConfirmAgreement == currentSortAscendingTrue)
				{
					currentSortAscendingCancelConfirmAgreement = false;
				}
				else if (!currentSortAscendingCancelConfirmAgreement)
				{
					currentSortAscendingCancelConfirmAgreement = true;
				}
			}
			else
			{
				currentSortAscendingCancelConfirmAgreement = true;
			}
			
			// The column is stored as a short so the next click can be compared against it.
			currentColumnCancelConfirmAgreement = (short)e.Column;
			SortListView(listViewCancelConfirmAgreement, (short)e.Column, currentSortAscendingCancelConfirmAgreement);
		}
		
		
		private void listViewCancelConfirm_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Uses the same toggle rule as the agreement list, with its own column and direction
			// fields.
			bool currentSortAscendingTrue = true;
			
			if (e.Column == currentColumnCancelConfirm)
			{
				if (currentSortAscendingCancelConfirm == currentSortAscendingTrue)
				{
					currentSortAscendingCancelConfirm = false;
				}
				else if (!currentSortAscendingCancelConfirm)
				{
					currentSortAscendingCancelConfirm = true;
				}
			}
			else
			{
				currentSortAscendingCancelConfirm = true;
			}
			
			currentColumnCancelConfirm = (short)e.Column;
			SortListView(listViewCancelConfirm, (short)e.Column, currentSortAscendingCancelConfirm);
		}
		
		
		private void listViewCancelConfirm_KeyDown(object sender, KeyEventArgs e)
		{
			// Only the Delete key acts here, and it affects just the selected rows of this list
			// view.
			if (e.KeyCode == Keys.Delete)
			{
				RemoveSelectedItems(listViewCancelConfirm);
			}
		}
		
		
		
		// Cancel Confirm functions
		
		
		private void CancelConfirmSaveNew()
		{
			string messageBoxText;
			
			// Single quotes are doubled because the condition is passed as text, so a number such
			// as O'B becomes O''B. Surrounding spaces are trimmed. An empty result means no
			// customer matched.
			string customerID = GetCustomerID("CustomerNumber = '" + comboBoxCancelConfirmCustomerNumber.Text.Trim().Replace("'", "''") + "'");
			if (customerID == "")
			{
				// The message is picked by selectedLanguage, and any language not listed falls
				// back to the final else branch.
				if (selectedLanguage == "en")
				{
					messageBoxText = "The customer number specified is incorrect.";
				}
				else if (selectedLanguage == "no")
				{
					messageBoxText = "Det oppgitte kundenummeret er feil.";
				}
				else if (selectedLanguage == "de")
				{
					messageBoxText = "Det angivne kundenummer er forkert.";
				}
				else if (selectedLanguage == "fi")
				{
					messageBoxText = "Määritetty asiakasnumero on virheellinen.";
				}
				else
				{
					messageBoxText = "Kundnumret som angetts är inte korrekt.";
				}
				MessageBox.Show(messageBoxText, GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				
				SqlConnection mySqlConnection2 = new SqlConnection();
				SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);
				
				// ProcessStart comes after the customer check, so a failed lookup leaves nothing
				// to stop.
				ProcessStart();
				
				DateTime tempDateTime = dateTimePickerCancelConfirm.Value;
				// CreateCancelConfirm returns an empty string on an SQL error; then nothing is
				// saved or listed.
				currentCancelConfirm = CreateCancelConfirm(customerID, Convert.ToString(comboBoxCancelConfirmYourReference.Text), tempDateTime, Convert.ToString(comboBoxCancelConfirmOurReference.Text), Convert.ToString(comboBoxCancelConfirmCurrency.Text), Convert.ToString(textBoxCancelConfirmTitle.Text), Convert.ToString(textBoxCancelConfirmDescription.Text), checkBoxCancelConfirm.Checked, Convert.ToBoolean(checkBoxCancelConfirmTerminated.Checked));
				// When CreateCancelConfirm returns an empty string, the form keeps its unsaved
				// state and ProcessStop is still called.
				if (string.IsNullOrEmpty(currentCancelConfirm))
				{
					ProcessStop();
					return;
				}
				// currentCancelConfirm is set at this point, so CancelConfirmSaved enables the
				// Delete, Comment, Agreement and Note buttons and recolours the fields as saved.
				CancelConfirmSaved();
				
				try
				{
					SqlCommand myCommand;
					myCommand = new SqlCommand();
					myCommand.Connection = mySqlConnection;
					myCommand.CommandType = CommandType.Text;
					string mySelectQuery = "";
					// Reads back the number that CreateCancelConfirm assigned so it can be shown
					// and used as the list key.
					mySelectQuery = "SELECT Number FROM DocumentCancel WHERE DocumentCancelID = @documentCancelID";
					myCommand.CommandText = string.Format(mySelectQuery, Name);
					myCommand.Parameters.AddWithValue("@documentCancelID", currentCancelConfirm);
					mySqlConnection.Open();
					SqlDataReader myReader = default(SqlDataReader);
					myReader = myCommand.ExecuteReader();
					if (myReader.HasRows)
					{
						while (myReader.Read())
						{
							textBoxCancelConfirmNumber.Text = myReader["Number"].ToString();
						}
					}
				}
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return;
				}
				finally
				{
					mySqlConnection.Close();
				}
				
				DateTime dateTo = dateTimePickerCancelConfirm.Value;
				// The new row is appended to the list directly instead of reloading it. Its first
				// column takes the number that was just read.
				CancelConfirmAddItem(textBoxCancelConfirmNumber.Text, dateTo.ToShortDateString(), comboBoxCancelConfirmCustomerNumber.Text, comboBoxCancelConfirmCustomerName.Text, comboBoxCancelConfirmOrganisationNumber.Text, textBoxCancelConfirmTitle.Text);
				
				ProcessStop();
			}
		}
		
		
		private string CreateCancelConfirm(string customerID, string yourReference, DateTime date, string ourReference, string currency, string title, string text, bool finalised, bool terminated)
		{
			// The new number is the latest stored number plus 1, for example 41 gives 42. If
			// GetLatestValue throws or its value cannot be converted, number stays 0 and becomes
			// 1.
			long number = 0;
			try
			{
				number = Convert.ToInt64(GetLatestValue("DocumentCancel", "Number", "DocumentCancelID", false));
			}
			catch (Exception)
			{
			}
			
			number = number + 1;
			// Also covers a negative latest value, so the first number is always at least 1.
			if (number < 1)
			{
				number = 1;
			}
			
			{
				SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);
				
				try
				{
					SqlCommand myCommand;
					
					myCommand = new SqlCommand();
					myCommand.Connection = mySqlConnection;
					myCommand.CommandType = CommandType.Text;
					DateTime dateInserted = System.DateTime.Now;
					string sqlCommandString = "";
					// Active is written as 'True' and Comment as empty text. The two flags are
					// concatenated as True or False through bool.ToString. The trailing select
					// @@identity makes the reader return the new row's identity as IdentityNo.
					sqlCommandString = "INSERT INTO [DocumentCancel] ([Active],[CustomerID],[Number],[YourReference],[Date],[OurReference],[Currency],[Title],[Text],[Comment],[Finalised],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @customerID, @number, @yourReference, '" + ConvertToSqlDate(date) + "', @ourReference, @currency, @title, @text, '" + "" + "', '" + finalised + "', '" + terminated + "', '" + ConvertToSqlDateTime(dateInserted) + "', '" + ConvertToSqlDateTime(System.DateTime.Now) + "', @userName, @userName); select @@identity as IdentityNo";
					myCommand.CommandText = string.Format(sqlCommandString, Name);
					myCommand.Parameters.AddWithValue("@customerID", customerID);
					// The number is sent as text, so the conversion to the column's type is left
					// to SQL Server.
					myCommand.Parameters.AddWithValue("@number", Convert.ToString(number));
					myCommand.Parameters.AddWithValue("@yourReference", yourReference);
					myCommand.Parameters.AddWithValue("@ourReference", ourReference);
					myCommand.Parameters.AddWithValue("@currency", currency);
					myCommand.Parameters.AddWithValue("@title", title);
					myCommand.Parameters.AddWithValue("@text", text);
					// One @userName parameter fills both UserCreated and UserModified.
					myCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName);
					
					mySqlConnection.Open();
					SqlDataReader myReader = default(SqlDataReader);
					myReader = myCommand.ExecuteReader();
					
					// Holds the identity that was read back. It stays empty when the batch returns
					// no row, and the caller treats that empty value as a failure.
					string customerNoteID = "";
					
					if (myReader.HasRows)
					{
						myReader.Read();
						customerNoteID = myReader["IdentityNo"].ToString();
					}
					
					return customerNoteID;
				}
				catch (SqlException error)
				{
					SqlExceptionError(error);
					
					// An empty string tells CancelConfirmSaveNew that nothing was created. The
					// finally block closes the connection after either return.
					return "";
				}
				finally
				{
					mySqlConnection.Close();
				}
			}
		}
		
		
		private void CancelConfirmAddItem(string id, string date, string customerNumber, string customerName, string organisationNumber, string title)
		{
			ListViewItem item = new ListViewItem();
			// The text of the first column is the document number, both from CancelConfirmSaveNew
			// and from the list query. CancelConfirmDelete finds rows by comparing this text.
			item.Text = id;
			item.SubItems.Add(date);
			item.SubItems.Add(customerNumber);
			item.SubItems.Add(customerName);
			item.SubItems.Add(organisationNumber);
			item.SubItems.Add(title);
			
			listViewCancelConfirm.Items.Add(item);
			
			IDisposable disposable = item as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		
		
		private void CancelConfirmListUpdate(string sqlString, string customerGroup)
		{
			ProcessStart();
			
			// The list is emptied first, so a failed query leaves it empty rather than stale.
			listViewCancelConfirm.Items.Clear();
			
			SqlDataReader myReader = default(SqlDataReader);
			SqlCommand myCommand;
			
			{
				string listCustomerGroupsQuery = "";
				string listCustomerGroupsWhere = "";
				// With a customer group given, two tables and join conditions are added so only
				// customers with an active membership in the named group are kept. The name is
				// bound as a parameter.
				if (customerGroup != "")
				{
					listCustomerGroupsQuery = ",CustomerGroup, CustomerGroupPost";
					listCustomerGroupsWhere = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @customerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
				}
				
				string myOrderQuery = "";
				// When sqlOrderResults is not empty, the rows are ordered by document number in
				// that direction; otherwise no ORDER BY is added.
				if (sqlOrderResults != "")
				{
					myOrderQuery = " ORDER BY DocumentCancel.Number " + sqlOrderResults;
				}
				
				SqlConnection mySqlConnection2 = new SqlConnection();
				SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);
				try
				{
					myCommand = new SqlCommand();
					myCommand.Connection = mySqlConnection;
					myCommand.CommandType = CommandType.Text;
					string mySelectQuery = "";
					// strSqlRowMaxDocument is inserted right after SELECT. Inactive records are
					// always excluded, and sqlString is appended after the group conditions.
					mySelectQuery = "SELECT " + strSqlRowMaxDocument + "DocumentCancel.Number,DocumentCancel.Date,DocumentCancel.Title,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM DocumentCancel, Customer" + listCustomerGroupsQuery + " WHERE  DocumentCancel.Active = 'True' AND DocumentCancel.CustomerID = Customer.CustomerID" + listCustomerGroupsWhere + sqlString + myOrderQuery;
					myCommand.CommandText = string.Format(mySelectQuery, Name);
					if (customerGroup != "")
					{
						myCommand.Parameters.AddWithValue("@customerGroup", customerGroup);
					}
					mySqlConnection.Open();
					myReader = myCommand.ExecuteReader();
					
					if (myReader.HasRows)
					{
						while (myReader.Read())
						{
							// The date is converted through its string form and shown in the
							// current culture's short date format.
							DateTime myDateTime = Convert.ToDateTime(myReader["Date"].ToString());
							CancelConfirmAddItem(myReader["Number"].ToString(), myDateTime.ToShortDateString(), myReader["CustomerNumber"].ToString(), myReader["Name"].ToString(), myReader["OrganisationNumber"].ToString(), myReader["Title"].ToString());
						}
					}
				}
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return;
				}
				finally
				{
					mySqlConnection.Close();
				}
				
				// A single MultiSelect log entry is written with "-1" in place of a record ID.
				InsertLogEntry(SqlTransactionType.MultiSelect, "DocumentCancel", "-1");
				
				ProcessStop();
			}
		}
		
		
		private void CancelConfirmListUpdate(string sqlString)
		{
			// Overload with no customer-group filter, used by the search button.
			CancelConfirmListUpdate(sqlString, "");
		}
		
		
		private void CancelConfirmClear()
		{
			// currentCancelConfirm is cleared first, so UpdateNoteButton and CancelConfirmSaved
			// below see no loaded record and disable the record buttons.
			currentCancelConfirm = "";
			listViewCancelConfirmAgreement.Items.Clear();
			buttonCancelConfirmSaveNew.Enabled = false;
			buttonCancelConfirmSaveChanges.Enabled = false;
			buttonCancelConfirmDelete.Enabled = false;
			buttonCancelConfirmComment.Enabled = false;
			buttonCancelConfirmAgreement.Enabled = false;
			comboBoxCancelConfirmCustomerNumber.Text = "";
			comboBoxCancelConfirmOrganisationNumber.Text = "";
			comboBoxCancelConfirmCustomerName.Text = "";
			comboBoxCancelConfirmYourReference.Text = "";
			// Clears both the text and the item list of the reference combo, so suggestions from
			// the previous customer do not remain.
			comboBoxCancelConfirmYourReference.Items.Clear();
			textBoxCancelConfirmNumber.Text = "";
			DateTime date = System.DateTime.Now;
			dateTimePickerCancelConfirm.Value = date;
			comboBoxCancelConfirmOurReference.Text = "";
			textBoxCancelConfirmTitle.Text = "";
			textBoxCancelConfirmDescription.Text = "";
			checkBoxCancelConfirm.Checked = false;
			checkBoxCancelConfirmTerminated.Checked = false;
			comboBoxCancelConfirmCurrency.Text = "";
			
			UpdateNoteButton("DocumentCancel", currentCancelConfirm, buttonCancelConfirmNote);
			
			CancelConfirmSaved();
		}
		
		
		private void CancelConfirmSaved()
		{
			// Every field returns to colorSavedText. Because CancelConfirmSaveChanges looks for
			// colorChangedText, no field is treated as edited until it is changed again.
			comboBoxCancelConfirmCustomerNumber.ForeColor = colorSavedText;
			comboBoxCancelConfirmOrganisationNumber.ForeColor = colorSavedText;
			comboBoxCancelConfirmCustomerName.ForeColor = colorSavedText;
			comboBoxCancelConfirmYourReference.ForeColor = colorSavedText;
			labelCancelConfirmDate.ForeColor = colorSavedText;
			dateTimePickerCancelConfirm.ForeColor = colorSavedText;
			comboBoxCancelConfirmOurReference.ForeColor = colorSavedText;
			textBoxCancelConfirmDescription.ForeColor = colorSavedText;
			textBoxCancelConfirmTitle.ForeColor = colorSavedText;
			checkBoxCancelConfirm.ForeColor = colorSavedText;
			checkBoxCancelConfirmTerminated.ForeColor = colorSavedText;
			comboBoxCancelConfirmCurrency.ForeColor = colorSavedText;
			labelCancelConfirmDate.ForeColor = colorSavedText;
			
			// The Delete, Comment, Agreement and Note buttons depend only on whether a record is
			// loaded.
			if (!string.IsNullOrEmpty(currentCancelConfirm))
			{
				buttonCancelConfirmDelete.Enabled = true;
				buttonCancelConfirmComment.Enabled = true;
				buttonCancelConfirmAgreement.Enabled = true;
				buttonCancelConfirmNote.Enabled = true;
			}
			else
			{
				buttonCancelConfirmDelete.Enabled = false;
				buttonCancelConfirmComment.Enabled = false;
				buttonCancelConfirmAgreement.Enabled = false;
				buttonCancelConfirmNote.Enabled = false;
			}
			// Both save buttons stay off until a later edit enables them.
			buttonCancelConfirmSaveChanges.Enabled = false;
			buttonCancelConfirmSaveNew.Enabled = false;
			
			// While the record has agreement lines the currency is locked. It becomes editable
			// only when the list is empty.
			if (listViewCancelConfirmAgreement.Items.Count > 0)
			{
				comboBoxCancelConfirmCurrency.Enabled = false;
			}
			else
			{
				comboBoxCancelConfirmCurrency.Enabled = true;
			}
		}
		
		
		private void CancelConfirmSaveChanges()
		{
			// Changes are saved only when a record is loaded; otherwise nothing happens.
			if (!string.IsNullOrEmpty(currentCancelConfirm))
			{
				ProcessStart();
				
				DateTime dateTimeNow = DateTime.Now;
				// One history header is created for this save. Each changed field adds its entry
				// under that header with the same timestamp.
				string historyNumber = HistoryAdd(dateTimeNow, "DocumentCancel", currentCancelConfirm);
				
				// Only these five fields are checked for history. Currency, Finalised and
				// Terminated are written by the UPDATE but get no history entry.
				if (comboBoxCancelConfirmYourReference.ForeColor == colorChangedText)
				{
					HistoryAddNvarchar(historyNumber, dateTimeNow, "DocumentCancel", currentCancelConfirm, "YourReference", comboBoxCancelConfirmYourReference.Text);
				}
				if (labelCancelConfirmDate.ForeColor == colorChangedText)
				{
					DateTime date = dateTimePickerCancelConfirm.Value;
					HistoryAddDate(historyNumber, dateTimeNow, "DocumentCancel", currentCancelConfirm, "Date", date);
				}
				if (comboBoxCancelConfirmOurReference.ForeColor == colorChangedText)
				{
					HistoryAddNvarchar(historyNumber, dateTimeNow, "DocumentCancel", currentCancelConfirm, "OurReference", comboBoxCancelConfirmOurReference.Text);
				}
				if (textBoxCancelConfirmTitle.ForeColor == colorChangedText)
				{
					HistoryAddNvarchar(historyNumber, dateTimeNow, "DocumentCancel", currentCancelConfirm, "Title", textBoxCancelConfirmTitle.Text);
				}
				if (textBoxCancelConfirmDescription.ForeColor == colorChangedText)
				{
					HistoryAddNvarchar(historyNumber, dateTimeNow, "DocumentCancel", currentCancelConfirm, "Text", textBoxCancelConfirmDescription.Text);
				}
				
				SqlConnection mySqlConnection2 = new SqlConnection();
				SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);
				try
				{
					SqlCommand myCommand;
					myCommand = new SqlCommand();
					myCommand.Connection = mySqlConnection;
					myCommand.CommandType = CommandType.Text;
					string mySelectQuery = "";
					// The UPDATE writes every field, changed or not. The date, the flags and
					// DateModified are concatenated into the text, and the rest are bound as
					// parameters.
					mySelectQuery = "UPDATE DocumentCancel SET YourReference = @yourReference, Date = '" + ConvertToSqlDate(dateTimePickerCancelConfirm.Value) + "', OurReference = @ourReference, Currency = @currency, Title = @title, Text = @text, Finalised = '" + checkBoxCancelConfirm.Checked + "', Terminated = '" + checkBoxCancelConfirmTerminated.Checked + "', DateModified = '" + ConvertToSqlDateTime(dateTimeNow) + "', UserModified = @userName WHERE DocumentCancelID = @documentCancelID";
					myCommand.CommandText = string.Format(mySelectQuery, Name);
					myCommand.Parameters.AddWithValue("@yourReference", comboBoxCancelConfirmYourReference.Text);
					myCommand.Parameters.AddWithValue("@ourReference", comboBoxCancelConfirmOurReference.Text);
					myCommand.Parameters.AddWithValue("@currency", comboBoxCancelConfirmCurrency.Text);
					myCommand.Parameters.AddWithValue("@title", textBoxCancelConfirmTitle.Text);
					myCommand.Parameters.AddWithValue("@text", textBoxCancelConfirmDescription.Text);
					myCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName);
					myCommand.Parameters.AddWithValue("@documentCancelID", currentCancelConfirm);
					mySqlConnection.Open();
					int recordsAffected = myCommand.ExecuteNonQuery();
					// The fields are reset to their saved colours only after the UPDATE succeeds.
					// An SQL error leaves them showing as changed.
					CancelConfirmSaved();
				}
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return;
				}
				finally
				{
					mySqlConnection.Close();
				}
				
				// Reached only when the update succeeds, because the catch returns.
				HistoryInsertSqlQuery();
				
				//ListUpdateCurrentList
				CancelConfirmListUpdateCurrentList(textBoxCancelConfirmNumber.Text, listViewCancelConfirm);
				
				InsertLogEntry(SqlTransactionType.Update, "DocumentCancel", currentCancelConfirm);
				
				ProcessStop();
			}
		}
		
		
		private void CancelConfirmDelete()
		{
			bool boolMessageDeleteTrue = true;
			// The confirmation is shown only when boolMessageDelete is true, and answering No
			// cancels everything.
			if (boolMessageDelete == boolMessageDeleteTrue)
			{
				string messageBoxText;
				if (selectedLanguage == "en")
				{
					messageBoxText = "Do you want to delete this termination confirmation?";
				}
				else if (selectedLanguage == "no")
				{
					messageBoxText = "Vil du slette denne oppsigelsebekreftelsen?";
				}
				else if (selectedLanguage == "de")
				{
					messageBoxText = "Vil du slette denne opsigelsesbekræftelse?";
				}
				else if (selectedLanguage == "fi")
				{
					messageBoxText = "Haluatko poistaa tämän päättymisvahvistuksen?";
				}
				else
				{
					messageBoxText = "Vill du ta bort denna uppsägningsbekräftelse?";
				}
				if (MessageBox.Show(this, messageBoxText, GetMessageTitle(messageBoxText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}
			
			if (!string.IsNullOrEmpty(currentCancelConfirm))
			{
				SqlConnection mySqlConnection2 = new SqlConnection();
				SqlConnection mySqlConnection = ConnectToDatabase(databaseConnection2);
				
					
				try
				{
					SqlCommand myCommand;
					
					myCommand = new SqlCommand();
					myCommand.Connection = mySqlConnection;
					myCommand.CommandType = CommandType.Text;
					DateTime dateTimeNow = System.DateTime.Now;
					string sqlCommandString = "";
					// The record is not removed. Active is set to 'False' and the change is
					// stamped, so CancelConfirmListUpdate no longer lists it.
					sqlCommandString = "UPDATE DocumentCancel SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(dateTimeNow) + "', UserModified = @userName WHERE DocumentCancelID = @documentCancelID";
					myCommand.CommandText = string.Format(sqlCommandString, Name);
					myCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName);
					myCommand.Parameters.AddWithValue("@documentCancelID", currentCancelConfirm);
					mySqlConnection.Open();
					int recordsAffected = myCommand.ExecuteNonQuery();
				}
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return;
				}
				finally
				{
					mySqlConnection.Close();
				}
				
				// Runs only after the header update succeeds, because that catch returns. The same
				// connection object is opened again after the finally above closed it.
				try
				{
					SqlCommand myCommand;
					
					myCommand = new SqlCommand();
					myCommand.Connection = mySqlConnection;
					myCommand.CommandType = CommandType.Text;
					DateTime dateTimeNow = System.DateTime.Now;
					string sqlCommandString = "";
					// All lines of the document are deactivated along with the header.
					sqlCommandString = "UPDATE DocumentCancelPost SET Active = 'False' WHERE DocumentCancelID = @documentCancelID";
					myCommand.CommandText = string.Format(sqlCommandString, Name);
					myCommand.Parameters.AddWithValue("@documentCancelID", currentCancelConfirm);
					mySqlConnection.Open();
					int recordsAffected = myCommand.ExecuteNonQuery();
				}
				catch (SqlException error)
				{
					SqlExceptionError(error);
					return;
				}
				finally
				{
					mySqlConnection.Close();
				}
				
				int itemIndex = 0;
				// The count check guards the do-while loop, which would otherwise read index 0 of
				// an empty list. Only the first row whose number matches is removed.
				if (0 < listViewCancelConfirm.Items.Count)
				{
					do
					{
						if (listViewCancelConfirm.Items[itemIndex].Text == textBoxCancelConfirmNumber.Text)
						{
							listViewCancelConfirm.Items.RemoveAt(itemIndex);
							break;
						}
						itemIndex = itemIndex + 1;
					}
					while (itemIndex < listViewCancelConfirm.Items.Count);
				}
				InsertLogEntry(SqlTransactionType.Delete, "DocumentCancel", currentCancelConfirm);
				
				// Clearing comes last because it empties currentCancelConfirm, which the log entry
				// above still needs.
				CancelConfirmClear();
			}
		}
	}
}
