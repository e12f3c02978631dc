/*
 * Handles the events of an e-mail list window with outbox, sent, deleted and template tabs. Key,
 * click and activation events on the list views go to helpers that delete, preview or open the
 * selected item, and column clicks toggle a sort direction kept separately for each list. Template
 * rows are soft-deleted, previewed into this window's own fields, or opened into the shared
 * EmailViewForm editor; each database call opens and closes its connection within the method and
 * runs between ProcessStart and ProcessStop. Address dialogs copy address fields to and from the
 * editor and validate each box again. The resend handlers clear error flags on unsent mail, and
 * SetSelectedLanguage relabels the controls, with any unrecognized code falling to the Swedish
 * texts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Security.Cryptography;
using System.Net.Mail;
using Microsoft.Win32;

namespace Ekonomi
{
	partial class EmailList
	{
		/// <summary>
		/// Only the Delete key acts here; every other key is left to the list view's default
		/// handling.
		/// </summary>
		private void listViewSent_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				DeleteSelectedSentEmails();
			}
		}

		private void listViewDeleted_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				DeleteSelectedDeletedEmails();
			}
		}

		/// <summary>
		/// A single click previews the selected message through LoadEmail, while activation
		/// (double-click or Enter) below opens it through OpenEmail with the flag set.
		/// </summary>
		private void listViewSent_Click(object sender, EventArgs e)
		{
			LoadEmail(listViewSent);
		}

		private void listViewSent_ItemActivate(object sender, EventArgs e)
		{
			OpenEmail(listViewSent, true);
		}

		private void listViewDeleted_ItemActivate(object sender, EventArgs e)
		{
			OpenEmail(listViewDeleted, true);
		}

		private void listViewDeleted_Click(object sender, EventArgs e)
		{
			LoadEmail(listViewDeleted);
		}

		/// <summary>
		/// Seeds the company address dialog with all four address fields from the editor before
		/// showing it; From is validated with an extra argument of 1, unlike the other three boxes.
		/// </summary>
		private void EmailViewForm_buttonFrom_Click(object sender, EventArgs e)
		{
			EmailCompanyAddressForm.textBoxFrom.Text = EmailViewForm.textBoxFrom.Text;
			EmailCompanyAddressForm.textBoxTo.Text = EmailViewForm.textBoxTo.Text;
			EmailCompanyAddressForm.textBoxCc.Text = EmailViewForm.textBoxCc.Text;
			EmailCompanyAddressForm.textBoxBcc.Text = EmailViewForm.textBoxBcc.Text;
			ValidateEmailInTextBox(EmailCompanyAddressForm.textBoxFrom, (short) 1);
			ValidateEmailInTextBox(EmailCompanyAddressForm.textBoxTo);
			ValidateEmailInTextBox(EmailCompanyAddressForm.textBoxCc);
			ValidateEmailInTextBox(EmailCompanyAddressForm.textBoxBcc);
			// Setting Visible shows the dialog non-modally, so the results come back only through
			// EmailCompanyAddressForm_buttonOK_Click.
			EmailCompanyAddressForm.Visible = true;
		}

		/// <summary>
		/// Copies only To, Cc and Bcc back into the editor; From is left untouched, unlike the
		/// company dialog's OK handler below.
		/// </summary>
		private void EmailAddressForm_buttonOK_Click(object sender, EventArgs e)
		{
			EmailViewForm.textBoxTo.Text = EmailAddressForm.textBoxTo.Text;
			EmailViewForm.textBoxCc.Text = EmailAddressForm.textBoxCc.Text;
			EmailViewForm.textBoxBcc.Text = EmailAddressForm.textBoxBcc.Text;
			ValidateEmailInTextBox(EmailViewForm.textBoxTo);
			ValidateEmailInTextBox(EmailViewForm.textBoxCc);
			ValidateEmailInTextBox(EmailViewForm.textBoxBcc);
			EmailAddressForm.Close();
		}

		/// <summary>
		/// Writes all four fields back and validates them again, so each box's state matches its
		/// new text before the dialog closes.
		/// </summary>
		private void EmailCompanyAddressForm_buttonOK_Click(object sender, EventArgs e)
		{
			EmailViewForm.textBoxFrom.Text = EmailCompanyAddressForm.textBoxFrom.Text;
			EmailViewForm.textBoxTo.Text = EmailCompanyAddressForm.textBoxTo.Text;
			EmailViewForm.textBoxCc.Text = EmailCompanyAddressForm.textBoxCc.Text;
			EmailViewForm.textBoxBcc.Text = EmailCompanyAddressForm.textBoxBcc.Text;
			ValidateEmailInTextBox(EmailViewForm.textBoxFrom, (short) 1);
			ValidateEmailInTextBox(EmailViewForm.textBoxTo);
			ValidateEmailInTextBox(EmailViewForm.textBoxCc);
			ValidateEmailInTextBox(EmailViewForm.textBoxBcc);
			EmailCompanyAddressForm.Close();
		}

		/// <summary>
		/// Records that the editor holds a new template, as opposed to Action.ChangeTemplate set by
		/// OpenSelectedTemplate; the form is cleared before it is shown and validated, so
		/// validation runs against empty fields.
		/// </summary>
		private void buttonNewTemplate_Click(object sender, EventArgs e)
		{
			currentAction = Action.NewTemplate;
			EmailViewForm.EnableForm(true);
			EmailViewForm.ClearForm();
			EmailViewForm.Visible = true;
			EmailViewForm.ValidateForm();
		}

		private void listViewTemplate_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				DeleteTemplate();
			}
		}

		/// <summary>
		/// Asks for confirmation only when boolMessageDelete is true, and answering No ends the
		/// method with nothing deleted. Otherwise it soft-deletes every selected template by ID,
		/// then removes the selected rows from the list.
		/// </summary>
		private void DeleteTemplate()
		{
			bool mark = true;
			string messageText = "";
			string messageTitle = "";

			if (boolMessageDelete == mark)
			{
				if (selectedLanguage == "en")
				{
					messageText = "Do you want to delete selected templates?";
				}
				else if (selectedLanguage == "no")
				{
					messageText = "Vil du slette valgte maler?";
				}
				else if (selectedLanguage == "de")
				{
					messageText = "Vil du slette udvalgte skabeloner?";
				}
				else if (selectedLanguage == "fi")
				{
					messageText = "Haluatko poistaa valitut mallit?";
				}
				else
				{
					messageText = "Vill du ta bort markerade mallar?";
				}
				messageTitle = GetMessageTitle(messageText);
				if (MessageBox.Show(
					this,
					messageText,
					messageTitle, 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Asterisk) == DialogResult.No)

				{
					return;
				}
			}
			// Walks from the last index down to 0; with three rows where rows 0 and 2 are
			// selected, DeleteSelectedTemplate gets row 2's ID and then row 0's ID.
			int size = listViewTemplate.Items.Count - 1;
			while (size >= 0)
			{
				if (listViewTemplate.Items[size].Selected == mark)
				{
					// The item Text is the first column, which holds the EmailTemplateID.
					DeleteSelectedTemplate(listViewTemplate.Items[size].Text);
				}
				size = size - 1;
			}
			// The rows leave the list only after the database update for every selected row has
			// been issued.
			RemoveSelectedItems(listViewTemplate);
		}

		/// <summary>
		/// Performs a soft delete: the row stays in EmailTemplate with Active set to 'False' and
		/// new DateModified/UserModified stamps, and the Active = 'True' filter in the two template
		/// readers then hides it. A null id is sent as an empty string.
		/// </summary>
		private void DeleteSelectedTemplate(string id)
		{
			String sqlCommand;
			SqlConnection cn = new SqlConnection();
			SqlConnection sc;
			SqlCommand sqc;

			sc = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try
			{
				sqc = new SqlCommand();
				sqc.Connection = sc;
				sqc.CommandType = CommandType.Text;
				sqlCommand = "";
				sqlCommand = "UPDATE EmailTemplate SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified  WHERE EmailTemplateID = @EmailTemplateID";
				// The SQL text has no {0} placeholder, so Format returns it unchanged; any brace
				// added to the command text would have to be doubled or Format throws.
				sqc.CommandText = string.Format(sqlCommand, this.Name);
				sqc.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				sqc.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqc.Parameters.AddWithValue("@EmailTemplateID", id ?? "");
				sc.Open();
				int rows = sqc.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				// The finally block closes the connection before this return takes effect, and the
				// log entry below is written only when the update succeeded.
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				sc.Close();
			}
			InsertLogEntry(SqlTransactionType.Delete, "EmailTemplate", id);
			ProcessStop();
		}

		private void listViewTemplate_Click(object sender, EventArgs e)
		{
			LoadTemplate(listViewTemplate);
		}

		/// <summary>
		/// Finds the first selected item by a linear scan. If nothing is selected, listCount ends
		/// equal to Count and nothing is loaded. For example, with four rows and only row 2
		/// selected, the loop breaks at 2 and row 2's ID is loaded.
		/// </summary>
		private void LoadTemplate(ListView listView)
		{
			bool mark = true;
			int listCount = 0;

			if (listCount < listView.Items.Count)
			{
				do
				{
					if (listView.Items[listCount].Selected == mark)
					{
						break;
					}
					listCount = listCount + 1;
				} while (listCount < listView.Items.Count);
				if (listCount < listView.Items.Count)
				{
					// Single quotes in the ID are doubled inside the quoted literal, so an ID O'B
					// becomes EmailTemplateID = 'O''B'.
					LoadSelectedTemplate("EmailTemplateID = '" + listView.Items[listCount].Text.Replace("'", "''") + "'");
				}
			}
		}

		private void listViewTemplate_ItemActivate(object sender, EventArgs e)
		{
			OpenTemplate(listViewTemplate, false);
		}

		/// <summary>
		/// searchString is appended after "Active = 'True' AND", so it must be a complete SQL
		/// predicate. Only the first returned row is read, and it fills this window's preview
		/// fields and currentTemplate.
		/// </summary>
		private void LoadSelectedTemplate(String searchString)
		{
			String sqlCommand;
			SqlConnection cn = new SqlConnection();
			SqlConnection sc;
			SqlCommand sqc;
			SqlDataReader reader;

			sc = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try
			{
				sqc = new SqlCommand();
				sqc.Connection = sc;
				sqc.CommandType = CommandType.Text;
				sqlCommand = "";
				sqlCommand = "SELECT EmailTemplateID,Name,AddressFrom,AddressTo,AddressCc,AddressBcc,Subject,Text,Attachments FROM EmailTemplate WHERE Active = 'True' AND " + searchString;
				sqc.CommandText = string.Format(sqlCommand, this.Name);
				sc.Open();
				reader = sqc.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					currentTemplate = reader["EmailTemplateID"].ToString();
					labelInfo.Text = reader["Name"].ToString();
					textBoxFrom.Text = reader["AddressFrom"].ToString();
					textBoxTo.Text = reader["AddressTo"].ToString();
					textBoxCc.Text = reader["AddressCc"].ToString();
					textBoxBcc.Text = reader["AddressBcc"].ToString();
					textBoxSubject.Text = reader["Subject"].ToString();
					string email = "";
					// The Text column holds the UTF-8 bytes of a Base64 string whose decoded bytes
					// are UTF-8 RTF, so two decodes are needed; RTF starting {\rtf1 would be
					// stored as the bytes of e1xydGYx.
					byte[] b = ((byte[])reader["Text"]);
					Encoding enc = Encoding.UTF8;
					email = enc.GetString(b);
					// Only SqlException is caught, so a value that is not valid Base64, or a
					// DBNull Text column failing the byte[] cast, propagates out of this method.
					byte[] data = Convert.FromBase64String(email);
					email = enc.GetString(data);
					richTextBox.Rtf = email;
					// The raw Attachments value goes through EmailViewForm.GetFilesFromAttachments
					// before it is shown; unlike OpenSelectedTemplate, the raw string itself is
					// not kept here.
					textBoxAttachments.Text = EmailViewForm.GetFilesFromAttachments(reader["Attachments"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				sc.Close();
			}
			// Runs after the connection is closed, and also when no row matched, in which case it
			// validates whatever the boxes already held.
			ValidateEmailInTextBox(textBoxFrom, (short) 1);
			ValidateEmailInTextBox(textBoxTo);
			ValidateEmailInTextBox(textBoxCc);
			ValidateEmailInTextBox(textBoxBcc);
			ProcessStop();
		}

		/// <summary>
		/// Uses the same first-selected scan as LoadTemplate, but sends the match to the editor
		/// instead of the preview.
		/// </summary>
		private void OpenTemplate(ListView listView, Boolean readOnly)
		{
			bool mark = true;
			int listCount = 0;

			if (listCount < listView.Items.Count)
			{
				do
				{
					if (listView.Items[listCount].Selected == mark)
					{
						break;
					}
					listCount = listCount + 1;
				} while (listCount < listView.Items.Count);
				if (listCount < listView.Items.Count)
				{
					OpenSelectedTemplate("EmailTemplateID = '" + listView.Items[listCount].Text.Replace("'", "''") + "'");
				}
			}
		}

		/// <summary>
		/// Like LoadSelectedTemplate, but it also reads Priority and fills EmailViewForm.
		/// currentAction and the editor's visibility change only when a row is found, while
		/// EnableForm and validation run even when no row matched.
		/// </summary>
		private void OpenSelectedTemplate(String searchString)
		{
			String sqlCommand;
			SqlConnection cn = new SqlConnection();
			SqlConnection sc;
			SqlCommand sqc;
			SqlDataReader reader;

			sc = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try
			{
				sqc = new SqlCommand();
				sqc.Connection = sc;
				sqc.CommandType = CommandType.Text;
				sqlCommand = "";
				sqlCommand = "SELECT EmailTemplateID,Name,AddressFrom,AddressTo,AddressCc,AddressBcc,Subject,Text,Attachments,Priority FROM EmailTemplate WHERE Active = 'True' AND " + searchString;
				sqc.CommandText = string.Format(sqlCommand, this.Name);
				sc.Open();
				reader = sqc.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					EmailViewForm.textBoxName.Text = reader["Name"].ToString();
					EmailViewForm.textBoxFrom.Text = reader["AddressFrom"].ToString();
					EmailViewForm.textBoxTo.Text = reader["AddressTo"].ToString();
					EmailViewForm.textBoxCc.Text = reader["AddressCc"].ToString();
					EmailViewForm.textBoxBcc.Text = reader["AddressBcc"].ToString();
					EmailViewForm.textBoxSubject.Text = reader["Subject"].ToString();
					// Priority goes through its string form, so "True" or "False" converts, while
					// a DBNull gives an empty string and Convert.ToBoolean throws a
					// FormatException.
					EmailViewForm.checkBoxPriority.Checked = Convert.ToBoolean(reader["Priority"].ToString());
					string email = "";
					byte[] b = ((byte[])reader["Text"]);
					Encoding enc = Encoding.UTF8;
					email = enc.GetString(b);
					byte[] data = Convert.FromBase64String(email);
					email = enc.GetString(data);
					EmailViewForm.richTextBox.Rtf = email;
					EmailViewForm.textBoxAttachments.Text = EmailViewForm.GetFilesFromAttachments(reader["Attachments"].ToString());
					// Keeps the raw Attachments string on the editor next to the converted text
					// shown in textBoxAttachments.
					EmailViewForm.attachments = reader["Attachments"].ToString();
					currentAction = Action.ChangeTemplate;
					EmailViewForm.Visible = true;
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				sc.Close();
			}
			EmailViewForm.EnableForm(true);
			ValidateEmailInTextBox(EmailViewForm.textBoxFrom, (short) 1);
			ValidateEmailInTextBox(EmailViewForm.textBoxTo);
			ValidateEmailInTextBox(EmailViewForm.textBoxCc);
			ValidateEmailInTextBox(EmailViewForm.textBoxBcc);
			EmailViewForm.ValidateForm();
			ProcessStop();
		}

		/// <summary>
		/// Refreshes the ID and Name columns of list rows from the database. An empty id refreshes
		/// every row; otherwise only rows whose first column equals id are refreshed, each with its
		/// own query on the same connection object, which is opened and closed per row.
		/// </summary>
		private void UpdateCurrentTemplateList(String id)
		{
			String sqlCommand;
			SqlConnection cn = new SqlConnection();
			int i = 0;
			SqlConnection sc;
			SqlCommand sqc;
			SqlDataReader reader;

			sc = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			while (i < listViewTemplate.Items.Count)
			{
				// With id "7" and rows "3", "7", "7", two queries run; with id "" all three run.
				if (id == listViewTemplate.Items[i].Text || id == "")
				{
					try
					{
						sqc = new SqlCommand();
						sqc.Connection = sc;
						sqc.CommandType = CommandType.Text;
						sqlCommand = "";
						sqlCommand = "SELECT EmailTemplateID,Name FROM EmailTemplate WHERE EmailTemplateID = @EmailTemplateID";
						sqc.CommandText = string.Format(sqlCommand, this.Name);
						sqc.Parameters.AddWithValue("@EmailTemplateID", listViewTemplate.Items[i].Text);
						sc.Open();
						reader = sqc.ExecuteReader();
						if (reader.HasRows)
						{
							reader.Read();
							// SubItems[0] is the item's own Text, so this rewrites the ID column
							// and SubItems[1] the name column.
							listViewTemplate.Items[i].SubItems[0].Text = reader["EmailTemplateID"].ToString();
							listViewTemplate.Items[i].SubItems[1].Text = reader["Name"].ToString();
						}
					}
					catch (SqlException ex)
					{
						SqlExceptionError(ex);
						// An SQL error on one row ends the whole refresh, so later rows keep their
						// old text.
						return;
					}
					finally
					{
						sc.Close();
					}
				}
				i = i + 1;
			}
			ProcessStop();
		}

		/// <summary>
		/// Clicking the current column flips its direction, and clicking a different column starts
		/// ascending. For example, clicking column 2 twice sorts ascending and then descending, and
		/// clicking column 0 next sorts ascending again.
		/// </summary>
		private void listViewOut_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			bool set = true;

			if (e.Column == currentColumnOut)
			{
				bool state = currentSortAscendingOut;
				if (state == set)
				{
					currentSortAscendingOut = false;
				}
				else if (state == false)
				{
					currentSortAscendingOut = true;
				}
			}
			else
			{
				currentSortAscendingOut = true;
			}
			// The clicked column is remembered per list, so each tab keeps its own sort state.
			currentColumnOut = (short) e.Column;
			SortListView(listViewOut, (short) e.Column, currentSortAscendingOut);
		}

		/// <summary>
		/// Same toggle rule as listViewOut_ColumnClick, using the Sent list's own column and
		/// direction fields.
		/// </summary>
		private void listViewSent_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			bool mark = true;

			if (e.Column == currentColumnSent)
			{
				bool state = currentSortAscendingSent;
				if (state == mark)
				{
					currentSortAscendingSent = false;
				}
				else if (state == false)
				{
					currentSortAscendingSent = true;
				}
			}
			else
			{
				currentSortAscendingSent = true;
			}
			currentColumnSent = (short) e.Column;
			SortListView(listViewSent, (short) e.Column, currentSortAscendingSent);
		}

		/// <summary>
		/// Same toggle rule, with the Deleted list's own state.
		/// </summary>
		private void listViewDeleted_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			bool mark = true;
			if (e.Column == currentColumnDeleted)
			{
				bool state = currentSortAscendingDeleted;
				if (state == mark)
				{
					currentSortAscendingDeleted = false;
				}
				else if (state == false)
				{
					currentSortAscendingDeleted = true;
				}
			}
			else
			{
				currentSortAscendingDeleted = true;
			}
			currentColumnDeleted = (short) e.Column;
			SortListView(listViewDeleted, (short) e.Column, currentSortAscendingDeleted);
		}

		/// <summary>
		/// Same toggle rule, with the template list's own state.
		/// </summary>
		private void listViewTemplate_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			bool mark = true;

			if (e.Column == currentColumnTemplate)
			{
				bool state = currentSortAscendingTemplate;
				if (state == mark)
				{
					currentSortAscendingTemplate = false;
				}
				else if (state == false)
				{
					currentSortAscendingTemplate = true;
				}
			}
			else
			{
				currentSortAscendingTemplate = true;
			}
			currentColumnTemplate = (short) e.Column;
			SortListView(listViewTemplate, (short) e.Column, currentSortAscendingTemplate);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			EmailListClose();
		}

		private void splitContainer1_Panel2_Resize(object sender, EventArgs e)
		{
			EmailListResizeForm();
		}

		/// <summary>
		/// Loads a fixed condition, EmailID '1', regardless of what is selected.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			LoadSelectedEmail("EmailID = '1'");
		}

		/// <summary>
		/// Shared TextChanged handler: the control that raised the event has its tooltip refreshed
		/// through SetControlToolTip.
		/// </summary>
		private void controlAny_TextChanged(object sender, System.EventArgs e)
		{
			Control control = (Control)sender;
			SetControlToolTip(toolTip, control);
		}

		/// <summary>
		/// Loads a fixed template condition with the number unquoted, again ignoring the selection.
		/// </summary>
		private void button1_Click_1(object sender, EventArgs e)
		{
			LoadSelectedTemplate("EmailTemplateID = 1");
		}

		/// <summary>
		/// Clears ErrorOnSend and ErrorMessage on the row of currentEmail, so that message counts
		/// as error-free again; a null currentEmail is sent as an empty string.
		/// </summary>
		private void EmailViewForm_buttonResend_Click(object sender, EventArgs e)
		{
			String sqlCommand;
			SqlConnection cn = new SqlConnection();
			SqlConnection sc;
			SqlCommand sqc;
			string status;
			Point point;

			sc = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try
			{
				sqc = new SqlCommand();
				sqc.Connection = sc;
				sqc.CommandType = CommandType.Text;
				sqlCommand = "";
				sqlCommand = "UPDATE Email SET ErrorOnSend = 'False',ErrorMessage = '',DateModified = @DateModified, UserModified = @UserModified  WHERE EmailID = @EmailID";
				sqc.CommandText = string.Format(sqlCommand, this.Name);
				sqc.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
				sqc.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqc.Parameters.AddWithValue("@EmailID", currentEmail ?? "");
				sc.Open();
				int rows = sqc.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				sc.Close();
			}
			InsertLogEntry(SqlTransactionType.Update, "Email", currentEmail);
			ProcessStop();
			// The status text is chosen only after the update succeeded, because an SQL error
			// returns earlier.
			if (selectedLanguage == "en")
			{
				status = "To be sent again";
			}
			else if (selectedLanguage == "no")
			{
				status = "Sendes igjen";
			}
			else if (selectedLanguage == "de")
			{
				status = "Sendes igen";
			}
			else if (selectedLanguage == "fi")
			{
				status = "Lähetetään uudelleen";
			}
			else
			{
				status = "Sänds på nytt";
			}
			// Hides the resend button and shows the status in colorSavedText both in the editor
			// and in this window.
			EmailViewForm.buttonResend.Visible = false;
			EmailViewForm.labelInfo.ForeColor = colorSavedText;
			// Moves the editor's info label to the fixed position (6, 9) within its container.
			point = new Point(6, 9);
			EmailViewForm.labelInfo.Location = point;
			EmailViewForm.labelInfo.Text = status;
			labelInfo.ForeColor = colorSavedText;
			labelInfo.Text = status;
		}

		/// <summary>
		/// Asks for confirmation first, and any answer other than No proceeds. The update clears
		/// the error fields on every row that is active, unsent and not deleted.
		/// </summary>
		private void buttonResendAll_Click(object sender, EventArgs e)
		{
			String sqlCommand;
			SqlConnection cn = new SqlConnection();
			string messageText = "";
			string messageTitle = "";

			if (selectedLanguage == "en")
			{
				messageText = "All e-mails with the error message will be reset and these will be re-sent. Do you want to continue?";
			}
			else if (selectedLanguage == "no")
			{
				messageText = "Alle e-postmeldinger med feilmeldingen vil bli tilbakestilt, og disse vil bli sendt på nytt. Vil du fortsette?";
			}
			else if (selectedLanguage == "de")
			{
				messageText = "Alle e-mails med fejlmeddelelsen vil blive nulstillet, og disse vil blive sendt igen. Vil du fortsætte?";
			}
			else if (selectedLanguage == "fi")
			{
				messageText = "Kaikki sähköpostiviestit, joissa on virheilmoitus, palautetaan ja ne lähetetään uudelleen. Haluatko jatkaa?";
			}
			else
			{
				messageText = "Alla e-poster med felmeddelandet kommer att återställas och e-posterna kommer att sändas på nytt. Vill du fortsätta?";
			}
			messageTitle = GetMessageTitle(messageText);
			if (MessageBox.Show(
				this, 
				messageText, 
				messageTitle, 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question) != DialogResult.No)
			{
				SqlConnection sc;
				SqlCommand sqc;

				sc = ConnectToDatabase(databaseConnection2);
				ProcessStart();
				try
				{
					sqc = new SqlCommand();
					sqc.Connection = sc;
					sqc.CommandType = CommandType.Text;
					sqlCommand = "";
					sqlCommand = "UPDATE Email SET ErrorOnSend = 'False',ErrorMessage = '',DateModified = @DateModified, UserModified = @UserModified  WHERE Active = 'True' AND Sent = 'False' AND Deleted = 'False'";
					sqc.CommandText = string.Format(sqlCommand, this.Name);
					sqc.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
					sqc.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					sc.Open();
					int rows = sqc.ExecuteNonQuery();
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return;
				}
				finally
				{
					sc.Close();
				}
				// The log entry uses the literal "-1" as its record ID, because the update is not
				// tied to one row.
				InsertLogEntry(SqlTransactionType.Update, "Email", "-1");
				// If labelInfo already shows colorSavedText, as after the single resend handler,
				// the current email is not reloaded; otherwise it is reloaded so its cleared state
				// appears.
				if (labelInfo.ForeColor != colorSavedText)
				{
					LoadSelectedEmail(" EmailID = '" + (currentEmail ?? "").Replace("'", "''") + "'");
				}
				ProcessStop();
			}
		}
		// Set the selected language

		public void SetSelectedLanguage(string selectedLanguage)
		{
			// Uses the parameter, which hides the selectedLanguage field, and does not store it,
			// so the message texts in the other handlers keep following the field. Codes other
			// than en, no and de, fi included, fall to the last branch.
			if (selectedLanguage == "en")
			{
				tabPage1.Text = "Outbox";
				columnHeader9.Text = "ID";
				columnHeader15.Text = "Date / Time";
				columnHeader14.Text = "From";
				columnHeader1.Text = "To";
				columnHeader2.Text = "Subject";

				tabPage2.Text = "Sent";
				columnHeader10.Text = "ID";
				columnHeader8.Text = "Date / Time";
				columnHeader16.Text = "From";
				columnHeader3.Text = "To";
				columnHeader4.Text = "Subject";

				tabPage3.Text = "Deleted";
				columnHeader11.Text = "ID";
				columnHeader7.Text = "Date / Time";
				columnHeader17.Text = "From";
				columnHeader5.Text = "To";
				columnHeader6.Text = "Subject";

				tabPage4.Text = "Templates";
				columnHeader12.Text = "ID";
				columnHeader13.Text = "Name";

				// Relabelling also empties the preview's rich text content.
				richTextBox.Text = "";
				labelInfo.Text = "Info";
				labelFrom.Text = "From";
				labelAttachments.Text = "Attachments";
				labelSubject.Text = "Subject";
				labelBcc.Text = "BCC";
				labelCc.Text = "Copy";
				labelTo.Text = "To";

				buttonNew.Text = "New e-mail";
				buttonNewTemplate.Text = "New template";
				buttonClose.Text = "Close";
				buttonResendAll.Text = "Reset All";

				this.Text = "E-mail";
			}
			else if (selectedLanguage == "no")
			{
				tabPage1.Text = "Utboks";
				columnHeader9.Text = "ID";
				columnHeader15.Text = "Dato / Tid";
				columnHeader14.Text = "Fra";
				columnHeader1.Text = "Til";
				columnHeader2.Text = "Emne";

				tabPage2.Text = "Sendte";
				columnHeader10.Text = "ID";
				columnHeader8.Text = "Dato / Tid";
				columnHeader16.Text = "Fra";
				columnHeader3.Text = "Til";
				columnHeader4.Text = "Emne";

				tabPage3.Text = "Slettede";
				columnHeader11.Text = "ID";
				columnHeader7.Text = "Dato / Tid";
				columnHeader17.Text = "Fra";
				columnHeader5.Text = "Til";
				columnHeader6.Text = "Emne";

				tabPage4.Text = "Maler";
				columnHeader12.Text = "ID";
				columnHeader13.Text = "Navn";

				richTextBox.Text = "";
				labelInfo.Text = "Info";
				labelFrom.Text = "Fra";
				labelAttachments.Text = "Vedlegg";
				labelSubject.Text = "Emne";
				labelBcc.Text = "Blindkopi";
				labelCc.Text = "Kopi";
				labelTo.Text = "Til";

				buttonNew.Text = "Ny e-post";
				buttonNewTemplate.Text = "Ny mal";
				buttonClose.Text = "Lukk";
				buttonResendAll.Text = "Tilbakestill Alle";

				this.Text = "E-post";
			}
			else if (selectedLanguage == "de")
			{
				tabPage1.Text = "Udbakke";
				columnHeader9.Text = "ID";
				columnHeader15.Text = "Dato / Tid";
				columnHeader14.Text = "Fra";
				columnHeader1.Text = "Til";
				columnHeader2.Text = "Emne";

				tabPage2.Text = "Sendte";
				columnHeader10.Text = "ID";
				columnHeader8.Text = "Dato / Tid";
				columnHeader16.Text = "Fra";
				columnHeader3.Text = "Til";
				columnHeader4.Text = "Emne";

				tabPage3.Text = "Slettede";
				columnHeader11.Text = "ID";
				columnHeader7.Text = "Dato / Tid";
				columnHeader17.Text = "Fra";
				columnHeader5.Text = "Til";
				columnHeader6.Text = "Emne";

				tabPage4.Text = "Skabeloner";
				columnHeader12.Text = "ID";
				columnHeader13.Text = "Navn";

				richTextBox.Text = "";
				labelInfo.Text = "Info";
				labelFrom.Text = "Fra";
				labelAttachments.Text = "Vedhæftede filer";
				labelSubject.Text = "Emne";
				labelBcc.Text = "Blindkopi";
				labelCc.Text = "Kopi";
				labelTo.Text = "Til";

				buttonNew.Text = "Ny e-mail";
				buttonNewTemplate.Text = "Ny skabelon";
				buttonClose.Text = "Lukk";
				buttonResendAll.Text = "Nulstil alle";

				this.Text = "E-mail";
			}
			else
			{
				tabPage1.Text = "Utkorg";
				columnHeader9.Text = "ID";
				columnHeader15.Text = "Datum / Tid";
				columnHeader14.Text = "Från";
				columnHeader1.Text = "Till";
				columnHeader2.Text = "Ämne";

				tabPage2.Text = "Sänt";
				columnHeader10.Text = "ID";
				columnHeader8.Text = "Datum / Tid";
				columnHeader16.Text = "Från";
				columnHeader3.Text = "Till";
				columnHeader4.Text = "Ämne";

				tabPage3.Text = "Papperskorg";
				columnHeader11.Text = "ID";
				columnHeader7.Text = "Datum / Tid";
				columnHeader17.Text = "Från";
				columnHeader5.Text = "Till";
				columnHeader6.Text = "Ämne";

				tabPage4.Text = "Mallar";
				columnHeader12.Text = "ID";
				columnHeader13.Text = "Namn";

				richTextBox.Text = "";
				labelInfo.Text = "Info";
				labelFrom.Text = "Från";
				labelAttachments.Text = "Bilagor";
				labelSubject.Text = "Ämne";
				labelBcc.Text = "Hemlig kopia";
				labelCc.Text = "Kopia";
				labelTo.Text = "Till";

				buttonNew.Text = "Ny E-post";
				buttonNewTemplate.Text = "Ny Mall";
				buttonClose.Text = "Stäng";
				buttonResendAll.Text = "Återställ Alla";

				this.Text = "E-post";
			}
		}

		/// <summary>
		/// Holds a pair of sizes and a name; Copy assigns all three fields from another instance.
		/// </summary>
		private class DocumentSize
		{
			public Double X;
			public Double Y;
			public string Name;

			public DocumentSize()
			{
				X = 0;
				Y = 0;
				Name = "";
			}

			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// The constructor starts with empty strings, zero levels and false flags, and Copy assigns
		/// all ten fields from another instance.
		/// </summary>
		private class Users
		{
			public string Name;
			public string Password;
			public short Administrator;
			public short Customer;
			public short Product;
			public short Order;
			public short Bill;
			public bool Print;
			public bool Settings;
			public bool Backup;

			public Users()
			{
				string s = "";
				Name = s;
				Password = s;
				Administrator = 0;
				Customer = 0;
				Product = 0;
				Order = 0;
				Bill = 0;
				Print = false;
				Settings = false;
				Backup = false;
			}

			public void Copy(Users copy)
			{
				Name = copy.Name;
				Password = copy.Password;
				Customer = copy.Customer;
				Administrator = copy.Administrator;
				Product = copy.Product;
				Order = copy.Order;
				Bill = copy.Bill;
				Print = copy.Print;
				Settings = copy.Settings;
				Backup = copy.Backup;
			}
		}

		/// <summary>
		/// Pairs a table Name with a ShowName, both empty strings until they are set.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				string s = "";
				Name = s;
				ShowName = s;
			}
		}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Each step is nested in a finally block, so DisposeComponents, base.Dispose and
            // timerWait.Dispose each run even if an earlier step throws. When not disposing, only
            // base.Dispose(false) runs.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(disposing);
                    }
                    finally
                    {
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
