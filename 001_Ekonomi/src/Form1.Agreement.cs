/*
 * Manages agreement documents in the main form. It creates, loads, edits, soft-deletes and lists
 * DocumentAgreement rows and the order posts linked to them, and checks at start-up for due note
 * follow-ups. Each database step opens a connection from ConnectToDatabase(databaseConnection2)
 * and closes it in finally, and most steps are wrapped in ProcessStart and ProcessStop. The
 * methods share currentAgreement, which holds the identity of the loaded or newly created row;
 * when it is empty, no agreement is loaded and AgreementSaved disables the buttons that need one.
 * AgreementSaveChanges treats a field whose fore colour is colorChangedText as edited, and
 * AgreementSaved resets all of them to colorSavedText.
 */
using System;
using System.IO;
using System.Media;
using System.Timers;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading;
using System.IO.Compression;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Net.Mail;
using System.DirectoryServices;
using System.Management;
using System.ComponentModel;
using Microsoft.Win32;
using ZXing;
using BarcodeLib;

namespace Ekonomi
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Decides whether to show the note follow-up query form. It reads the saved follow-up date
		/// from NoteFwUpQry.frm. Only when that date has arrived does it ask the database whether
		/// any active note with FollowUp set has a FollowUpDate at or before now. If one exists,
		/// the form is shown and currentAction becomes NoteFollowUpQuery; otherwise currentAction
		/// stays None.
		/// </summary>
		private void CheckNoteFollowUp()
		{
			currentAction = Action.None;
			FileStream fileStream = null;
			// Defaults to yesterday, so if the file is missing or unreadable the date test below
			// passes and the database is still queried.
			DateTime followUpDate = DateTime.Now.AddDays(-1);
			ProcessStart();

			// Get all the saved values
			int retries = 0;
			// Repeats the read up to maxLoadAttempts times. After any failure other than a missing
			// file it waits timeBetweenSaveLoad before the next attempt; a missing file is retried
			// at once.
			while (retries < maxLoadAttempts) {
				try {
					fileStream = new FileStream(formDirectory + "NoteFwUpQry.frm", FileMode.Open, FileAccess.Read);
					BinaryReader r = new BinaryReader(fileStream);
					// The file holds two strings: the first is skipped and the second is parsed as
					// the follow-up date.
					r.ReadString();
					followUpDate = Convert.ToDateTime(r.ReadString());
					fileStream.Close();
				} catch (Exception exception) {
					try {
						fileStream.Close();
					} catch (Exception) {
					}

					if (!(exception is FileNotFoundException)) {
						Thread.Sleep(timeBetweenSaveLoad);
					}
				}
				retries++;
			}

			// A saved date later than now postpones the check, so no query runs and only the busy
			// state is ended.
			if (followUpDate <= DateTime.Now) {
				SqlConnection sqlConnectionLUND = new SqlConnection();
				sqlConnectionLUND = ConnectToDatabase(databaseConnection2);
				try {
					SqlCommand command = new SqlCommand();
					command.Connection = sqlConnectionLUND;
					command.CommandType = CommandType.Text;

					string sqlString = "";
					DateTime currentDateTime = DateTime.Now;
					// TOP 1 is enough because only the existence of a due note matters, not which
					// one.
					sqlString = "SELECT TOP 1 TableNote.TableNoteID FROM TableNote WHERE Active = 'True' AND FollowUp = 'True' AND FollowUpDate <= '" + ConvertToSqlDateTime(currentDateTime) + "'";
					// The text has no {0} placeholder, so formatting with the form name leaves it
					// unchanged; every query below uses the same pattern.
					command.CommandText = String.Format(sqlString, this.Name);

					sqlConnectionLUND.Open();
					SqlDataReader dataReader = command.ExecuteReader();
					if (dataReader.HasRows) {
						dataReader.Read();
						string debug = dataReader["TableNoteID"].ToString();
						// The connection is closed before the form is shown; closing it again in
						// finally has no further effect.
						sqlConnectionLUND.Close();
						ProcessStop();
						MakeFormVisible(NoteFollowUpQueryForm);
						currentAction = Action.NoteFollowUpQuery;
					} else {
						sqlConnectionLUND.Close();
						ProcessStop();
					}
				} catch (SqlException e) {
					SqlExceptionError(e);
					ProcessStop();
				} finally {
					sqlConnectionLUND.Close();
				}
			} else {
				ProcessStop();
			}
		}

		/// <summary>
		/// Counts only edits made while the box has focus, so text set by code does not mark the
		/// cancel confirmation as changed.
		/// </summary>
		private void textBoxCancelConfirmTitle_TextChanged(Object sender, System.EventArgs e)
		{
			if (textBoxCancelConfirmTitle.Focused == true) {
				ValidateTextBoxChange(textBoxCancelConfirmTitle);
				CancelConfirmTextBoxChanged();
			}
		}

		/// <summary>
		/// Uses the same focus rule as the title box: only user edits run the combo box validation
		/// and the change handler.
		/// </summary>
		private void comboBoxCancelConfirmCurrency_TextChanged(Object sender, System.EventArgs e)
		{
			if (comboBoxCancelConfirmCurrency.Focused == true) {
				ValidateComboBoxChange(comboBoxCancelConfirmCurrency);
				CancelConfirmTextBoxChanged();
			}
		}

		/// <summary>
		/// Re-lays out the cancel confirmation area whenever the first panel of the split container
		/// changes size.
		/// </summary>
		private void splitContainer13_Panel1_SizeChanged(Object sender, System.EventArgs e)
		{
			ResizeCancelConfirmSplitContainer();
		}

		/// <summary>
		/// Returns the CustomerID of the first active customer matching the given condition, or an
		/// empty string when none matches or the query fails. The argument is appended after AND as
		/// raw SQL. Callers must therefore pass a complete condition with any quotes already
		/// doubled, as AgreementSaveNew does.
		/// </summary>
		private string GetCustomerID(string sqlString)
		{
			SqlConnection sqlConnection = new SqlConnection();
			string returnString = "";
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand command = new SqlCommand();
				command.Connection = sqlConnection;
				command.CommandType = CommandType.Text;

				string commandText = "";
				commandText = "SELECT CustomerID FROM Customer WHERE Active = 'True' AND " + sqlString;
				command.CommandText = String.Format(commandText, this.Name);

				sqlConnection.Open();
				SqlDataReader dataReader = command.ExecuteReader();

				if (dataReader.HasRows) {
					dataReader.Read();
					returnString = dataReader["CustomerID"].ToString();
				}
			} catch (SqlException e) {
				SqlExceptionError(e);
				return "";
			} finally {
				sqlConnection.Close();
			}

			return returnString;
		}

		// SAVE AS NEW
		private void AgreementSaveNew()
		{
			string message;
			// Saves the form as a new agreement. The customer is found by the typed number,
			// trimmed and with single quotes doubled. An unknown number only shows a message in
			// the selected language, falling back to the last text for any other language code,
			// and nothing is written.
			string customerID = GetCustomerID("CustomerNumber = '" + comboBoxAgreementCustomerNumber.Text.Trim().Replace("'", "''") + "'");
			if (customerID == "") {
				if (selectedLanguage == "en") {
					message = "The customer number specified is incorrect.";
				} else if (selectedLanguage == "no") {
					message = "Det oppgitte kundenummeret er feil.";
				} else if (selectedLanguage == "de") {
					message = "Det angivne kundenummer er forkert.";
				} else if (selectedLanguage == "fi") {
					message = "Määritetty asiakasnumero on virheellinen.";
				} else {
					message = "Kundnumret som angetts är inte korrekt.";
				}

				MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
			} else {
				SqlConnection sqlConnDatabase = new SqlConnection();
				sqlConnDatabase = ConnectToDatabase(databaseConnection2);
				// The busy state is on from here. An empty result from CreateAgreement ends it and
				// stops before anything else changes.
				ProcessStart();

				currentAgreement = CreateAgreement(customerID, comboBoxAgreementYourReference.Text, dateTimePickerAgreement.Value, comboBoxAgreementOurReference.Text, comboBoxAgreementCurrency.Text, textBoxAgreementTitle.Text, textBoxAgreementDescription.Text, checkBoxAgreementFinalised.Checked, checkBoxAgreementTerminated.Checked);
				if (string.IsNullOrEmpty(currentAgreement)) {
					ProcessStop();
					return;
				}
				// Marks all fields as saved and enables the buttons for an existing agreement, now
				// that currentAgreement holds the new identity.
				AgreementSaved();

				try {
					SqlCommand command = new SqlCommand();
					command.Connection = sqlConnDatabase;
					command.CommandType = CommandType.Text;

					string sqlString = "";
					// Reads back the number CreateAgreement assigned, so the number box and the
					// new list row show it.
					sqlString = "SELECT Number FROM DocumentAgreement WHERE DocumentAgreementID = '" + currentAgreement + "'";
					command.CommandText = String.Format(sqlString, this.Name);

					sqlConnDatabase.Open();
					SqlDataReader dataReader = command.ExecuteReader();
					if (dataReader.HasRows) {
						while (dataReader.Read()) {
							textBoxAgreementNumber.Text = dataReader["Number"].ToString();
						}
					}
				} catch (SqlException e) {
					SqlExceptionError(e);
					return;
				} finally {
					sqlConnDatabase.Close();
				}

				// Appends the new agreement to the visible list rather than reloading it, using
				// the values still in the form fields.
				AgreementAddItem(textBoxAgreementNumber.Text, dateTimePickerAgreement.Value.ToShortDateString(), comboBoxAgreementCustomerNumber.Text, comboBoxAgreementCustomerName.Text, comboBoxAgreementOrganisationNumber.Text, textBoxAgreementTitle.Text);
				ProcessStop();
			}
		}

		/// <summary>
		/// Inserts a DocumentAgreement row and returns its identity as a string, or an empty string
		/// when no row comes back or the insert fails. The document number is the latest stored
		/// Number plus one: a latest value of 41 gives 42, and a lookup that throws leaves 0 and
		/// gives 1. Free-text fields and user names are sent as parameters, with null sent as an
		/// empty string; Comment always starts empty.
		/// </summary>
		private string CreateAgreement(string customerID, string yourReference, DateTime date, string ourReference, string currency, string title, string text, bool finalised, bool terminated)
		{
			string returnString = "";
			long documentAgreementNumber = 0;
			try {
				documentAgreementNumber = Convert.ToInt64(GetLatestValue("DocumentAgreement", "Number", "DocumentAgreementID", false));
			} catch (Exception) {
			}
			documentAgreementNumber = documentAgreementNumber + 1;
			// Keeps numbers from starting below 1: a latest value of -5 gives -4, which is raised
			// to 1.
			if (documentAgreementNumber < 1)
				documentAgreementNumber = 1;

			SqlConnection sqlConnectionLUND = new SqlConnection();
			sqlConnectionLUND = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand command = new SqlCommand();
				command.Connection = sqlConnectionLUND;
				command.CommandType = CommandType.Text;

				DateTime dateCreated = DateTime.Now;
				DateTime dateModified = DateTime.Now;
				string sqlString = "";
				sqlString = "INSERT INTO [DocumentAgreement] (" +
					"[Active]," +
					"[CustomerID]," +
					"[Number]," +
					"[YourReference]," +
					"[Date]," +
					"[OurReference]," +
					"[Currency]," +
					"[Title]," +
					"[Text]," +
					"[Comment]," +
					"[Finalised]," +
					"[Terminated]," +
					"[DateCreated]," +
					"[DateModified]," +
					"[UserCreated]," +
					"[UserModified]) " +
					"VALUES(" +
					"'" + "True" + "', " +
					"'" + customerID + "', " +
					"'" + documentAgreementNumber.ToString() + "', " +
					"@YourReference, " +
					"'" + ConvertToSqlDate(date) + "', " +
					"@OurReference, " +
					"@Currency, " +
					"@Title, " +
					"@Text, " +
					"'" + "" + "', " +
					"'" + finalised + "', " +
					"'" + terminated + "', " +
					"'" + ConvertToSqlDateTime(dateCreated) + "', " +
					"'" + ConvertToSqlDateTime(dateModified) + "', " +
					"@UserCreated, " +
					"@UserModified); select @@identity as IdentityNo";
				// The batch ends with select @@identity, which returns the last identity value
				// generated on this connection and is read back through the IdentityNo column.
				command.CommandText = String.Format(sqlString, this.Name);
				command.Parameters.AddWithValue("@YourReference", yourReference ?? "");
				command.Parameters.AddWithValue("@OurReference", ourReference ?? "");
				command.Parameters.AddWithValue("@Currency", currency ?? "");
				command.Parameters.AddWithValue("@Title", title ?? "");
				command.Parameters.AddWithValue("@Text", text ?? "");
				command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

				sqlConnectionLUND.Open();
				SqlDataReader sqlReader = command.ExecuteReader();
				string dockNumber = "";

				if (sqlReader.HasRows) {
					sqlReader.Read();
					returnString = sqlReader["IdentityNo"].ToString();
				}
				return returnString;
			} catch (SqlException e) {
				SqlExceptionError(e);
				return "";
			} finally {
				sqlConnectionLUND.Close();
			}
		}

		/// <summary>
		/// Adds one row to the agreement list. The number is the item text, and the date, customer
		/// number, customer name, organisation number and title follow as sub-items in that order.
		/// </summary>
		private void AgreementAddItem(string id, string date, string customerNumber, string customerName, string organisationNumber, string title)
		{
			ListViewItem listItem = new ListViewItem();
			listItem.Text = id;
			listItem.SubItems.Add(date);
			listItem.SubItems.Add(customerNumber);
			listItem.SubItems.Add(customerName);
			listItem.SubItems.Add(organisationNumber);
			listItem.SubItems.Add(title);
			listViewAgreementDocument.Items.Add(listItem);
			IDisposable disposableListItem = listItem as IDisposable;
			if (disposableListItem != null)
				disposableListItem.Dispose();
		}

		/// <summary>
		/// Reloads the agreement list from the database. sqlString is appended after the fixed join
		/// conditions, so it must be empty or start with its own AND. A non-empty customerGroup
		/// joins CustomerGroup and CustomerGroupPost and keeps only active members of the group
		/// with that name. strSqlRowMaxDocument is placed straight after SELECT, and
		/// sqlOrderResults, when set, orders the rows by agreement number in that direction.
		/// </summary>
		private void AgreementListUpdate(string sqlString, string customerGroup)
		{
			ProcessStart();
			// The list is cleared first, so a failed query leaves it empty rather than showing
			// stale rows.
			listViewAgreementDocument.Items.Clear();
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand command = new SqlCommand();
				command.Connection = sqlConnection;
				command.CommandType = CommandType.Text;

				string commandText = "";
				string sqlStringCustomerGroup1 = "";
				string sqlStringCustomerGroup2 = "";
				if (customerGroup != "") {
					sqlStringCustomerGroup1 = ",CustomerGroup, CustomerGroupPost";
					sqlStringCustomerGroup2 = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
					command.Parameters.AddWithValue("@CustomerGroup", customerGroup ?? "");
				}

				string strOrder = "";
				if (sqlOrderResults != "") {
					strOrder = " ORDER BY DocumentAgreement.Number " + sqlOrderResults;
				}
				commandText = "SELECT " + strSqlRowMaxDocument + "DocumentAgreement.Number,DocumentAgreement.Date,DocumentAgreement.Title,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM DocumentAgreement, Customer" + sqlStringCustomerGroup1 + " WHERE  DocumentAgreement.Active = 'True' AND DocumentAgreement.CustomerID = Customer.CustomerID" + sqlStringCustomerGroup2 + sqlString + strOrder;
				command.CommandText = String.Format(commandText, this.Name);

				sqlConnection.Open();
				SqlDataReader dataReader = command.ExecuteReader();
				if (dataReader.HasRows) {
					while (dataReader.Read()) {
						// The stored date is reformatted as a short date for display.
						DateTime documentDate = Convert.ToDateTime(dataReader["Date"].ToString());
						AgreementAddItem(dataReader["Number"].ToString(), documentDate.ToShortDateString(), dataReader["CustomerNumber"].ToString(), dataReader["Name"].ToString(), dataReader["OrganisationNumber"].ToString(), dataReader["Title"].ToString());
					}
				}
			} catch (SqlException e) {
				SqlExceptionError(e);
				return;
			} finally {
				sqlConnection.Close();
			}

			// Logs the list load as one multi-row read, passing -1 where a row identity would go.
			InsertLogEntry(SqlTransactionType.MultiSelect, "DocumentAgreement", "-1");

			ProcessStop();
		}

		/// <summary>
		/// Loads the list without a customer group filter.
		/// </summary>
		private void AgreementListUpdate(string sqlString)
		{
			AgreementListUpdate(sqlString, "");
		}

		/// <summary>
		/// Resets the agreement tab to an empty new document: no current agreement, no posts, blank
		/// fields, the date set to now and both flags unchecked. UpdateNoteButton then runs with
		/// the empty identity. AgreementSaved runs last to recolour the fields and disable the
		/// buttons that need a loaded agreement.
		/// </summary>
		private void AgreementClear()
		{
			currentAgreement = "";

			listViewAgreementDocumentPost.Items.Clear();

			buttonAgreementSaveNew.Enabled = false;
			buttonAgreementSaveChanges.Enabled = false;
			buttonAgreementDelete.Enabled = false;
			buttonAgreementComment.Enabled = false;
			buttonAgreement.Enabled = false;

			comboBoxAgreementCustomerNumber.Text = "";
			comboBoxAgreementOrganisationNumber.Text = "";
			comboBoxAgreementCustomerName.Text = "";
			comboBoxAgreementYourReference.Text = "";
			comboBoxAgreementYourReference.Items.Clear();

			textBoxAgreementNumber.Text = "";

			DateTime currentDateTime = DateTime.Now;
			dateTimePickerAgreement.Value = currentDateTime;

			comboBoxAgreementOurReference.Text = "";

			textBoxAgreementTitle.Text = "";
			textBoxAgreementDescription.Text = "";

			checkBoxAgreementFinalised.Checked = false;
			checkBoxAgreementTerminated.Checked = false;

			comboBoxAgreementCurrency.Text = "";

			UpdateNoteButton("DocumentAgreement", currentAgreement, buttonAgreementNote);

			AgreementSaved();
		}

		/// <summary>
		/// Marks every agreement field as saved by resetting its fore colour, which
		/// AgreementSaveChanges compares with colorChangedText to find edits. The delete, comment,
		/// agreement and note buttons are enabled only while currentAgreement is set, and both save
		/// buttons are always disabled here. The currency can be changed only while the agreement
		/// has no posts.
		/// </summary>
		private void AgreementSaved()
		{
			comboBoxAgreementCustomerNumber.ForeColor = colorSavedText;
			comboBoxAgreementOrganisationNumber.ForeColor = colorSavedText;
			comboBoxAgreementCustomerName.ForeColor = colorSavedText;
			comboBoxAgreementYourReference.ForeColor = colorSavedText;
			labelAgreementDate.ForeColor = colorSavedText;
			dateTimePickerAgreement.ForeColor = colorSavedText;
			comboBoxAgreementOurReference.ForeColor = colorSavedText;
			textBoxAgreementDescription.ForeColor = colorSavedText;
			textBoxAgreementTitle.ForeColor = colorSavedText;
			checkBoxAgreementFinalised.ForeColor = colorSavedText;
			checkBoxAgreementTerminated.ForeColor = colorSavedText;
			comboBoxAgreementCurrency.ForeColor = colorSavedText;
			labelAgreementDate.ForeColor = colorSavedText;

			if (!string.IsNullOrEmpty(currentAgreement)) {
				buttonAgreementDelete.Enabled = true;
				buttonAgreementComment.Enabled = true;
				buttonAgreement.Enabled = true;
				buttonAgreementNote.Enabled = true;
			} else {
				buttonAgreementDelete.Enabled = false;
				buttonAgreementComment.Enabled = false;
				buttonAgreement.Enabled = false;
				buttonAgreementNote.Enabled = false;
			}

			buttonAgreementSaveChanges.Enabled = false;
			buttonAgreementSaveNew.Enabled = false;

			if (listViewAgreementDocumentPost.Items.Count > 0) {
				comboBoxAgreementCurrency.Enabled = false;
			} else {
				comboBoxAgreementCurrency.Enabled = true;
			}
		}

		/// <summary>
		/// Writes edits of the loaded agreement and does nothing when none is loaded. It opens one
		/// history record and adds a history value only for each field whose fore colour marks it
		/// as changed. These checks must run before AgreementSaved resets the colours. The row is
		/// then updated in full, the history is flushed with HistoryInsertSqlQuery, the list row is
		/// refreshed and the update is logged.
		/// </summary>
		private void AgreementSaveChanges()
		{
			if (!string.IsNullOrEmpty(currentAgreement)) {
				ProcessStart();

				DateTime dateModified = DateTime.Now;
				// The same dateModified is used for the history entries and for the row's
				// DateModified column.
				string historyID = HistoryAdd(dateModified, "DocumentAgreement", currentAgreement);
				if (comboBoxAgreementYourReference.ForeColor == colorChangedText) {
					HistoryAddNvarchar(historyID, dateModified, "DocumentAgreement", currentAgreement, "YourReference", comboBoxAgreementYourReference.Text);
				}
				if (labelAgreementDate.ForeColor == colorChangedText) {
					DateTime documentDate = dateTimePickerAgreement.Value;
					HistoryAddDate(historyID, dateModified, "DocumentAgreement", currentAgreement, "Date", documentDate);
				}
				if (comboBoxAgreementOurReference.ForeColor == colorChangedText) {
					HistoryAddNvarchar(historyID, dateModified, "DocumentAgreement", currentAgreement, "OurReference", comboBoxAgreementOurReference.Text);
				}
				if (textBoxAgreementTitle.ForeColor == colorChangedText) {
					HistoryAddNvarchar(historyID, dateModified, "DocumentAgreement", currentAgreement, "Title", textBoxAgreementTitle.Text);
				}
				if (textBoxAgreementDescription.ForeColor == colorChangedText) {
					HistoryAddNvarchar(historyID, dateModified, "DocumentAgreement", currentAgreement, "Text", textBoxAgreementDescription.Text);
				}

				SqlConnection sqlConnectionLUND = new SqlConnection();
				sqlConnectionLUND = ConnectToDatabase(databaseConnection2);
				try {
					SqlCommand command = new SqlCommand();
					command.Connection = sqlConnectionLUND;
					command.CommandType = CommandType.Text;

					string sqlString = "";
					sqlString = "UPDATE DocumentAgreement SET YourReference = @YourReference, Date = '" + ConvertToSqlDate(dateTimePickerAgreement.Value) + "', OurReference = @OurReference, Currency = @Currency, Title = @Title, Text = @Text, Finalised = '" + checkBoxAgreementFinalised.Checked.ToString() + "', Terminated = '" + checkBoxAgreementTerminated.Checked.ToString() + "', DateModified = '" + ConvertToSqlDateTime(dateModified) + "', UserModified = @UserModified WHERE DocumentAgreementID = '" + currentAgreement + "'";
					command.CommandText = String.Format(sqlString, this.Name);
					command.Parameters.AddWithValue("@YourReference", comboBoxAgreementYourReference.Text);
					command.Parameters.AddWithValue("@OurReference", comboBoxAgreementOurReference.Text);
					command.Parameters.AddWithValue("@Currency", comboBoxAgreementCurrency.Text);
					command.Parameters.AddWithValue("@Title", textBoxAgreementTitle.Text);
					command.Parameters.AddWithValue("@Text", textBoxAgreementDescription.Text);
					command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					sqlConnectionLUND.Open();
					int rowsAffected = command.ExecuteNonQuery();
					// Runs only after the update succeeds, so a failed update leaves the fields
					// marked as changed.
					AgreementSaved();
				} catch (SqlException e) {
					SqlExceptionError(e);
					return;
				} finally {
					sqlConnectionLUND.Close();
				}

				HistoryInsertSqlQuery();
				AgreementListUpdateCurrentList(textBoxAgreementNumber.Text, listViewAgreementDocument);
				InsertLogEntry(SqlTransactionType.Update, "DocumentAgreement", currentAgreement);
				ProcessStop();
			}
		}

		/// <summary>
		/// Soft-deletes the loaded agreement by setting Active to False on it and on all its posts.
		/// It then removes its row from the visible list, logs the delete and clears the form.
		/// Confirmation is asked only when boolMessageDelete is set, and answering No changes
		/// nothing. Without a loaded agreement nothing is written, even after confirming.
		/// </summary>
		private void AgreementDelete()
		{
			bool delete = true;
			if (boolMessageDelete == true) {
				string message;
				if (selectedLanguage == "en") {
					message = "Do you want to delete this agreement document?";
				} else if (selectedLanguage == "no") {
					message = "Vil du slette dette avtaledokumentet?";
				} else if (selectedLanguage == "de") {
					message = "Vil du slette denne aftaledokument?";
				} else if (selectedLanguage == "fi") {
					message = "Haluatko poistaa tämän sopimusasiakirjan?";
				} else {
					message = "Vill du ta bort detta avtalsdokument?";
				}

				if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					delete = false;
				}
			}

			if (!string.IsNullOrEmpty(currentAgreement) && delete == true) {
				SqlConnection sqlConnectionLUND = new SqlConnection();
				sqlConnectionLUND = ConnectToDatabase(databaseConnection2);
				try {
					SqlCommand command = new SqlCommand();
					command.Connection = sqlConnectionLUND;
					command.CommandType = CommandType.Text;

					string commandText = "";
					DateTime dateModified = DateTime.Now;
					commandText = "UPDATE DocumentAgreement SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(dateModified) + "', UserModified = @UserModified WHERE DocumentAgreementID = '" + currentAgreement + "'";
					command.CommandText = String.Format(commandText, this.Name);
					command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

					sqlConnectionLUND.Open();
					int temp = command.ExecuteNonQuery();
				} catch (SqlException e) {
					SqlExceptionError(e);
					return;
				} finally {
					sqlConnectionLUND.Close();
				}

				// Reopens the connection closed in the previous finally block for the post update.
				// An error in the first update returns before this step runs.
				try {
					SqlCommand command2 = new SqlCommand();
					command2.Connection = sqlConnectionLUND;
					command2.CommandType = CommandType.Text;

					DateTime dateModified = DateTime.Now;
					string commandText = "";
					commandText = "UPDATE DocumentAgreementPost SET Active = 'False' WHERE DocumentAgreementID = '" + currentAgreement + "'";
					command2.CommandText = String.Format(commandText, this.Name);

					sqlConnectionLUND.Open();
					int temp = command2.ExecuteNonQuery();
				} catch (SqlException e) {
					SqlExceptionError(e);
					return;
				} finally {
					sqlConnectionLUND.Close();
				}

				// Removes only the first list row whose text equals the agreement number.
				for (int i = 0; i < listViewAgreementDocument.Items.Count; ++i) {
					if (listViewAgreementDocument.Items[i].Text == textBoxAgreementNumber.Text) {
						listViewAgreementDocument.Items.RemoveAt(i);
						break;
					}
				}

				InsertLogEntry(SqlTransactionType.Delete, "DocumentAgreement", currentAgreement);
				// Clearing empties currentAgreement, so the log entry above must be written first.
				AgreementClear();
			}
		}

		/// <summary>
		/// Loads one agreement and its customer into the form, provided the user has some document
		/// read access. sqlString is appended after AND as a raw condition, and only the first
		/// matching row is used. When no row matches, an error message is shown but the follow-up
		/// steps after the query still run.
		/// </summary>
		private void LoadSelectedAgreement(string sqlString)
		{
			if (loggedInUser.DocumentRead != UserAccess.None) {
				SqlConnection sqlConnection = new SqlConnection();
				sqlConnection = ConnectToDatabase(databaseConnection2);
				try {
					SqlCommand command = new SqlCommand();
					command.Connection = sqlConnection;
					command.CommandType = CommandType.Text;

					string commandText = "";
					commandText = "SELECT DocumentAgreement.DocumentAgreementID,DocumentAgreement.Number,DocumentAgreement.YourReference,DocumentAgreement.Date,DocumentAgreement.OurReference,DocumentAgreement.Currency,DocumentAgreement.Title,DocumentAgreement.Text,DocumentAgreement.Comment,DocumentAgreement.Finalised,DocumentAgreement.Terminated,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name FROM DocumentAgreement, Customer WHERE Customer.CustomerID = DocumentAgreement.CustomerID AND " + sqlString;
					command.CommandText = String.Format(commandText, this.Name);

					sqlConnection.Open();
					SqlDataReader dataReader = command.ExecuteReader();

					if (dataReader.HasRows) {
						dataReader.Read();
						currentAgreement = dataReader["DocumentAgreementID"].ToString();
						try {
							// An unparsable date is ignored and the picker keeps its previous
							// value.
							DateTime registeredDate = Convert.ToDateTime(dataReader["Date"].ToString());
							dateTimePickerAgreement.Value = registeredDate;
						} catch (Exception) {
						}

						comboBoxAgreementCustomerNumber.Text = dataReader["CustomerNumber"].ToString();
						comboBoxAgreementOrganisationNumber.Text = dataReader["OrganisationNumber"].ToString();
						comboBoxAgreementCustomerName.Text = dataReader["Name"].ToString();
						comboBoxAgreementYourReference.Text = dataReader["YourReference"].ToString();
						textBoxAgreementNumber.Text = dataReader["Number"].ToString();
						comboBoxAgreementYourReference.Text = dataReader["YourReference"].ToString();
						comboBoxAgreementOurReference.Text = dataReader["OurReference"].ToString();
						comboBoxAgreementCurrency.Text = dataReader["Currency"].ToString();
						textBoxAgreementTitle.Text = dataReader["Title"].ToString();
						textBoxAgreementDescription.Text = dataReader["Text"].ToString();
						checkBoxAgreementFinalised.Checked = Convert.ToBoolean(dataReader["Finalised"].ToString());
						checkBoxAgreementTerminated.Checked = Convert.ToBoolean(dataReader["Terminated"].ToString());
						// The comment itself is not shown here; the button text only tells whether
						// a comment exists.
						if (string.IsNullOrEmpty(dataReader["Comment"].ToString())) {
							buttonAgreementComment.Text = strCommentTextEmpty;
						} else {
							buttonAgreementComment.Text = strCommentTextText;
						}
					} else {
						MessageBox.Show("Could not find the selected DocumentAgreement", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				} catch (SqlException e) {
					SqlExceptionError(e);
					return;
				} finally {
					sqlConnection.Close();
				}

				// AgreementSaved runs after the fields are filled, so the loaded values count as
				// saved. LoadAgreementPost follows it to set the currency lock from the newly
				// loaded posts.
				AgreementSaved();
				LoadAgreementPost(currentAgreement);
				UpdateOurReferencesIntoComboBox(TabPage.AgreementDocument);
				UpdateNoteButton("DocumentAgreement", currentAgreement, buttonAgreementNote);
				// Reloads the your-reference choices for the loaded customer, with quotes in the
				// customer number doubled.
				UpdateYourReferenceIntoComboBox(" Customer.CustomerNumber = '" + comboBoxAgreementCustomerNumber.Text.Replace("'", "''") + "'", comboBoxAgreementYourReference);
				InsertLogEntry(SqlTransactionType.Select, "DocumentAgreement", currentAgreement);
			}
		}

		/// <summary>
		/// Fills the post list with the active orders linked to the agreement through active
		/// DocumentAgreementPost rows. Each row shows the template number and name, the first start
		/// date and the description. The currency box is then locked when at least one post is
		/// listed.
		/// </summary>
		private void LoadAgreementPost(string AgreementID)
		{
			listViewAgreementDocumentPost.Items.Clear();
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand command = new SqlCommand();
				command.Connection = sqlConnection;
				command.CommandType = CommandType.Text;

				string commandText = "";
				commandText = "SELECT OrderAgreement.OrderNumber,OrderAgreement.Description,OrderAgreement.FirstStartDate,TemplateAgreement.Number,TemplateAgreement.Name FROM OrderAgreement, TemplateAgreement, DocumentAgreementPost  WHERE OrderAgreement.Active = 'True' AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND DocumentAgreementPost.Active = 'True' AND DocumentAgreementPost.DocumentAgreementID = '" + AgreementID + "' AND DocumentAgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID";
				command.CommandText = String.Format(commandText, this.Name);

				sqlConnection.Open();
				SqlDataReader dataReader = command.ExecuteReader();

				if (dataReader.HasRows) {
					while (dataReader.Read()) {
						DateTime nextCreationDate = Convert.ToDateTime(dataReader["FirstStartDate"].ToString());
						AgreementDocumentPostAddItem(listViewAgreementDocumentPost, dataReader["OrderNumber"].ToString(), dataReader["Number"].ToString(), dataReader["Name"].ToString(), nextCreationDate, dataReader["Description"].ToString());
					}
				}
			} catch (SqlException e) {
				SqlExceptionError(e);
				return;
			} finally {
				sqlConnection.Close();
			}

			if (listViewAgreementDocumentPost.Items.Count > 0) {
				comboBoxAgreementCurrency.Enabled = false;
			} else {
				comboBoxAgreementCurrency.Enabled = true;
			}
		}

		/// <summary>
		/// Adds one post row: the order number is the item text, followed by template number,
		/// template name, short date and description as sub-items.
		/// </summary>
		private void AgreementDocumentPostAddItem(ListView listView, string orderNumber, string number, string name, DateTime date, string description)
		{
			ListViewItem listItem = new ListViewItem();
			listItem.Text = orderNumber;
			listItem.SubItems.Add(number);
			listItem.SubItems.Add(name);
			listItem.SubItems.Add(date.ToShortDateString());
			listItem.SubItems.Add(description);
			listView.Items.Add(listItem);
			IDisposable disposableListItem = listItem as IDisposable;
			if (disposableListItem != null)
				disposableListItem.Dispose();
		}

		/// <summary>
		/// Loads the first selected item of the given list as the current agreement, matching its
		/// text as the agreement number with quotes doubled. With no selection nothing happens.
		/// </summary>
		private void SelectAgreement(ListView listView)
		{
			bool selected = true;
			for (int i = 0; i < listView.Items.Count; i++) {
				if (listView.Items[i].Selected == selected) {
					LoadSelectedAgreement("DocumentAgreement.Number = '" + listView.Items[i].Text.Replace("'", "''") + "'");
					break;
				}
			}
		}
	}
}
