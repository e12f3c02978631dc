/*
 * Supplier rows in a SQL database are listed, loaded, renamed and soft-deleted by this part of the
 * Supplier form, which also lays out its controls, saves and restores its geometry, and sets its
 * language. The field currentSupplier links the steps: LoadSelectedSupplier sets it from the row
 * it reads, SupplierSaveChanges and SupplierDelete act on it, and an empty value means no supplier
 * is loaded. Every query gets its own connection from ConnectToDatabase(databaseConnection2) and
 * closes it in a finally block. A SqlException goes to SqlExceptionError and ends the method
 * early, so later refresh and log steps are skipped. Only rows with Active = 'True' are ever read,
 * so a soft-deleted supplier drops out of every list and lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Ekonomi
{
	public partial class Supplier : System.Windows.Forms.Form
	{
		/// <summary>
		/// Data holder for a table's name and its display name; both start as empty strings, never
		/// null.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;
			
			public MainDatabaseTables()
			{
				string strText = "";
				Name = strText;
				ShowName = strText;
			}
		}

		/// <summary>
		/// Plain data holder for a name and two double dimensions, all zeroed on construction.
		/// </summary>
		private class DocumentSize
		{
			public double X;
			public double Y;
			public string Name;
		
			public DocumentSize()
			{
				X = 0;
				Y = 0;
				Name = "";
			}
		
			/// <summary>
			/// Field-by-field copy into this instance, so the caller keeps a separate object whose
			/// fields can be changed without touching the source.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}
		
		/// <summary>
		/// Data holder for a user with numeric rights per area and three flag rights; a new
		/// instance has every right at zero or false.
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
				string strText = "";
				this.Name = strText;
				this.Password = strText;
				this.Administrator = 0;
				this.Customer = 0;
				this.Product = 0;
				this.Order = 0;
				this.Bill = 0;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
			}
		
			/// <summary>
			/// Copies every field of copy, the order being irrelevant because each is a plain
			/// assignment.
			/// </summary>
			public void Copy(Users copy)
			{
				this.Name = copy.Name;
				this.Password = copy.Password;
				this.Customer = copy.Customer;
				this.Administrator = copy.Administrator;
				this.Product = copy.Product;
				this.Order = copy.Order;
				this.Bill = copy.Bill;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
			}
		}

		private partial class Users2
		{
			/// <summary>
			/// Only the four Customer rights below are read in this form: the EnabledChanged
			/// handlers switch a button back off when the matching right is UserAccess.None.
			/// </summary>
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
			public short PasswordCriteria;
			public UserAccess CustomerRead;
			public UserAccess CustomerSaveNew;
			public UserAccess CustomerSaveChanges;
			public UserAccess CustomerDelete;
			public int CustomerMaxSearchResults;
			public UserAccess TemplateRead;
			public UserAccess TemplateSaveNew;
			public UserAccess TemplateSaveChanges;
			public UserAccess TemplateDelete;
			public UserAccess OrderRead;
			public UserAccess OrderSaveNew;
			public UserAccess OrderSaveChanges;
			public UserAccess OrderDelete;
			public int OrderMaxSearchResults;
			public UserAccess BillRead;
			public UserAccess BillSaveNew;
			public UserAccess BillSaveChanges;
			public UserAccess BillDelete;
			public int BillMaxSearchResults;
			public UserAccess PaymentRead;
			public UserAccess PaymentSaveNew;
			public UserAccess PaymentSaveChanges;
			public UserAccess PaymentDelete;
			public int PaymentMaxSearchResults;
			public UserAccess VerificationRead;
			public UserAccess VerificationSaveNew;
			public UserAccess VerificationSaveChanges;
			public UserAccess VerificationDelete;
			public UserAccess CompanyRead;
			public UserAccess CompanySaveNew;
			public UserAccess CompanySaveChanges;
			public UserAccess CompanyDelete;
			public UserAccess TicketRead;
			public UserAccess TicketSaveNew;
			public UserAccess TicketSaveChanges;
			public UserAccess TicketDelete;
			public UserAccess DocumentRead;
			public UserAccess DocumentSaveNew;
			public UserAccess DocumentSaveChanges;
			public UserAccess DocumentDelete;
			public int DocumentMaxSearchResults;
			public UserAccess OfferRead;
			public UserAccess OfferSaveNew;
			public UserAccess OfferSaveChanges;
			public UserAccess OfferDelete;
			public int OfferMaxSearchResults;
			public bool Print;
			public bool Settings;
			public bool Backup;
			public bool BackupRemote;
			public bool PrintTemplate;
			public bool MassUpdate;
			public bool Export;
			public bool Email;
			public bool ChangePassword;
			public bool LogSelect;
			public bool LogMultiSelect;
			public bool LogUpdate;
			public bool LogMultiUpdate;
			public bool LogInsert;
			public bool LogMultiInsert;
			public bool LogDelete;
			public bool LogMultiDelete;
			public bool LogExport;
			public bool LogPrint;
			public bool LogEmail;
		}
		
		/// <summary>
		/// Writes the edited name, company and text back to the row of currentSupplier, but only
		/// after confirming that no other active supplier already uses the same trimmed name.
		/// </summary>
		private void SupplierSaveChanges()
		{
			// The SupplierID != @SupplierID term excludes the row being edited, so saving without
			// renaming does not count as a duplicate.
			if (this.CheckIfExistSupplier("Name = @Name AND SupplierID != @SupplierID",
				new System.Data.SqlClient.SqlParameter("@Name", this.textBoxName.Text.Trim()),
				new System.Data.SqlClient.SqlParameter("@SupplierID", this.currentSupplier)))
			{
				string strError;
				if (this.selectedLanguage == "en")
				{
					strError = "A supplier with the same name already exists.";
				}
				else if (this.selectedLanguage == "no")
				{
					strError = "En leverandør med samme navn eksisterer allerede.";
				}
				else if (this.selectedLanguage == "de")
				{
					strError = "En leverandør med samme navn eksisterer allerede.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strError = "Saman nimittäjän toimittaja on jo olemassa.";
				}
				else
				{
					strError = "En leverantör med samma namn existerar redan.";
				}
				 System.Windows.Forms.MessageBox.Show(strError, this.GetMessageTitle(strError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
				// The company is looked up by its combo box text; "-1" comes back when no company
				// has that name (for example the strAll entry), and an empty string on a SQL
				// error.
				string strAdminCompanyID = this.GetCompanyID(this.comboBoxCompany.Text);
				// The emptiness check uses the trimmed name, while the UPDATE below stores the
				// untrimmed text, so leading or trailing spaces are kept in the database.
				if (!string.IsNullOrEmpty(this.textBoxName.Text.Trim()))
				{
					System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
					sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
					try
					{
						System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
						sqlCommand.Connection = sqlConnection;
						sqlCommand.CommandType = System.Data.CommandType.Text;
						// DateModified is converted by ConvertToSqlDateTime before it becomes a
						// parameter.
						System.DateTime dateTimeNow = System.DateTime.Now;
						int num = 0;
						string commandText = "UPDATE Supplier SET Name = @Name, CompanyID = @CompanyID, Other = @Other, DateModified = @DateModified, UserModified = @UserModified WHERE SupplierID = @SupplierID";
						sqlCommand.CommandText = string.Format(commandText, this.Name);
						sqlCommand.Parameters.AddWithValue("@Name", this.textBoxName.Text);
						sqlCommand.Parameters.AddWithValue("@CompanyID", strAdminCompanyID);
						sqlCommand.Parameters.AddWithValue("@Other", this.textBoxOther.Text);
						sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(dateTimeNow));
						sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
						sqlCommand.Parameters.AddWithValue("@SupplierID", this.currentSupplier);
						sqlConnection.Open();
						num = sqlCommand.ExecuteNonQuery();
					}
					catch (System.Data.SqlClient.SqlException e)
					{
						// Returning here skips the refresh and the Update log entry, so a failed
						// UPDATE is never logged.
						this.SqlExceptionError(e);
						return;
					}
					finally
					{
						sqlConnection.Close();
					}
				}
				else
				{
					string strError;
					if (this.selectedLanguage == "en")
					{
						strError = "The 'Name' field must have a value.";
					}
					else if (this.selectedLanguage == "no")
					{
						strError = "Feltet 'Navn' må ha en verdi.";
					}
					else if (this.selectedLanguage == "de")
					{
						strError = "Feltet 'Navn' skal have en værdi.";
					}
					else if (this.selectedLanguage == "fi")
					{
						strError = "Kenttään 'Nimi' on oltava arvo.";
					}
					else
					{
						strError = "Fältet 'Namn' måste ha ett värde.";
					}
					 System.Windows.Forms.MessageBox.Show(strError, this.GetMessageTitle(strError), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				// Both branches reach these three steps, the empty-name branch included: the boxes
				// are marked saved, the list is rebuilt from the database and an Update entry is
				// logged for currentSupplier.
				this.SupplierSaved();
				this.UpdateSupplierList();
				this.InsertLogEntry(SqlTransactionType.Update, "Supplier", this.currentSupplier);
			}
		}

		/// <summary>
		/// Adds one list row whose only text is the supplier name; selection later finds the record
		/// by this text alone.
		/// </summary>
		private void SupplierAddItem(string name)
		{
			System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem();
			listViewItem.Text = name;
			this.listViewSupplier.Items.Add(listViewItem);
			System.IDisposable disposable = listViewItem as System.IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		/// <summary>
		/// Soft delete: the row keeps its data but gets Active = 'False', which every SELECT in
		/// this form filters out. Nothing happens when no supplier is loaded.
		/// </summary>
		private void SupplierDelete()
		{
			if (!string.IsNullOrEmpty(this.currentSupplier))
			{
				System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
				sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
				// The confirmation prompt appears only when boolMessageDelete is set; otherwise
				// the delete runs at once.
				if (this.boolMessageDelete)
				{
					string strMessage;
					if (this.selectedLanguage == "en")
					{
						strMessage = "Do you want to delete this supplier?";
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage = "Vil du slette denne leverandøren?";
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage = "Vil du slette denne leverandør?";
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage = "Haluatko poistaa tämän toimittajan?";
					}
					else
					{
						strMessage = "Vill du ta bort denna leverantör?";
					}
					// Answering No leaves the row and the form as they were.
					if ( System.Windows.Forms.MessageBox.Show(this, strMessage, this.GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No)
					{
						return;
					}
				}
				try
				{
					System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = System.Data.CommandType.Text;
					string commandText = "";
					commandText = "UPDATE Supplier SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified  WHERE SupplierID = @SupplierID";
					sqlCommand.CommandText = string.Format(commandText, this.Name);
					sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
					sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(System.DateTime.Now));
					sqlCommand.Parameters.AddWithValue("@SupplierID", this.currentSupplier);
					sqlConnection.Open();
					int num = sqlCommand.ExecuteNonQuery();
				}
				catch (System.Data.SqlClient.SqlException e)
				{
					this.SqlExceptionError(e);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
				// Runs only after a successful UPDATE: the list is reloaded without the row, the
				// Delete is logged with the ID, and only then is currentSupplier cleared by
				// SupplierClear, because the log call still needs it.
				this.UpdateSupplierList();
				this.InsertLogEntry(SqlTransactionType.Delete, "Supplier", this.currentSupplier);
				this.SupplierClear();
			}
		}
		
		/// <summary>
		/// Resets the form to the "nothing loaded" state; the empty currentSupplier is what
		/// SupplierSaved and SupplierDelete test for.
		/// </summary>
		private void SupplierClear()
		{
			this.textBoxName.Text = "";
			this.textBoxOther.Text = "";
			this.buttonSaveNew.Enabled = false;
			this.buttonSaveChanges.Enabled = false;
			this.buttonDelete.Enabled = false;
			this.currentSupplier = "";
		}
		
		/// <summary>
		/// Finds the index of the first selected list row by linear scan. If none is selected, num
		/// ends equal to Count and nothing is loaded; e.g. with 3 rows and none selected, num goes
		/// 0, 1, 2, 3 and the load is skipped.
		/// </summary>
		private void SelectSupplier()
		{
			int num = 0;
			if (0 < this.listViewSupplier.Items.Count)
			{
				do
				{
					if (this.listViewSupplier.Items[num].Selected)
					{
						break;
					}
					num++;
				}
				while (num < this.listViewSupplier.Items.Count);
				if (num < this.listViewSupplier.Items.Count)
				{
					// The record is looked up by name, so when two active suppliers share a name
					// the first row the reader returns is loaded.
					this.LoadSelectedSupplier("Supplier.Name = @Name", new System.Data.SqlClient.SqlParameter("@Name", this.listViewSupplier.Items[num].Text));
				}
			}
		}
		
		/// <summary>
		/// Loads one active supplier matching the caller's WHERE fragment into the form, then
		/// resolves its company ID to a name for the combo box. The fragment is appended after
		/// "AND", so it must be a complete boolean condition using only the parameters passed.
		/// </summary>
		private void LoadSelectedSupplier(string sqlString, params System.Data.SqlClient.SqlParameter[] parameters)
		{
			this.buttonDelete.Enabled = true;
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// While boolChangeText is false, ValidateTextBoxChange paints boxes in the saved
			// colour, so filling the boxes from the database does not mark them as edited.
			this.boolChangeText = false;
			string strCompanyID = "";
			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string commandText = "";
				// The format text has no placeholders, so string.Format returns it unchanged and
				// this.Name has no effect on the query.
				commandText = "SELECT Supplier.SupplierID,Supplier.Name,Supplier.Other,Supplier.CompanyID FROM Supplier WHERE  Active = 'True' AND " + sqlString;
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddRange(parameters);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// Only the first matching row is read; with no row a message is shown,
				// currentSupplier keeps its previous value and strCompanyID stays empty.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					this.currentSupplier = sqlDataReader["SupplierID"].ToString();
					this.textBoxName.Text = sqlDataReader["Name"].ToString();
					this.textBoxOther.Text = sqlDataReader["Other"].ToString();
					strCompanyID = sqlDataReader["CompanyID"].ToString();
				}
				else
				{
					 System.Windows.Forms.MessageBox.Show("Could not find the selected Supplier", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				this.SqlExceptionError(e);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// "-1" is what GetCompanyID stores when no company matched on save, so it maps back to
			// the strAll entry. E.g. saving with strAll selected stores "-1", and loading that row
			// shows strAll again.
			if (strCompanyID == "-1")
			{
				this.comboBoxCompany.Text = this.strAll;
			}
			else
			{
				// The same SqlConnection object is opened again here; it was closed in the finally
				// above, which also ended the first reader.
				try
				{
					System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
					// An empty strCompanyID (no supplier row found) also reaches this query, finds
					// no company and sets strAll.
					sqlCommand2.Connection = sqlConnection;
					sqlCommand2.CommandType = System.Data.CommandType.Text;
					string commandText2 = "";
					commandText2 = "SELECT Name FROM Company WHERE CompanyID = @CompanyID";
					sqlCommand2.CommandText = string.Format(commandText2, this.Name);
					sqlCommand2.Parameters.AddWithValue("@CompanyID", strCompanyID);
					sqlConnection.Open();
					System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						sqlDataReader2.Read();
						this.comboBoxCompany.Text = sqlDataReader2["Name"].ToString();
					}
					else
					{
						this.comboBoxCompany.Text = this.strAll;
					}
				}
				catch (System.Data.SqlClient.SqlException e2)
				{
					this.SqlExceptionError(e2);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			// On either SQL error the method has already returned, leaving boolChangeText false
			// and writing no Select log entry.
			this.SupplierSaved();
			this.boolChangeText = true;
			// A Select entry is written even when no row was found, using whatever currentSupplier
			// held.
			this.InsertLogEntry(SqlTransactionType.Select, "Supplier", this.currentSupplier);
		}
		
		/// <summary>
		/// Marks the edit boxes as matching the database: saved colour, both save buttons disabled,
		/// and Delete enabled only when a supplier is loaded.
		/// </summary>
		private void SupplierSaved()
		{
			this.textBoxName.ForeColor = this.colorSavedText;
			this.textBoxOther.ForeColor = this.colorSavedText;
			this.buttonSaveNew.Enabled = false;
			this.buttonSaveChanges.Enabled = false;
			// Setting Delete to enabled can still be reversed by buttonDelete_EnabledChanged when
			// the user lacks the right.
			if (this.currentSupplier == "")
			{
				this.buttonDelete.Enabled = false;
				return;
			}
			this.buttonDelete.Enabled = true;
		}
		
		/// <summary>
		/// Maps a company name to its ID as a string. The first matching row wins; no match gives
		/// "-1" and a SQL error gives "".
		/// </summary>
		private string GetCompanyID(string name)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string strCompanyID = "";
			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string commandText = "";
				commandText = "SELECT CompanyID FROM Company WHERE Name = @Name";
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@Name", name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					strCompanyID = sqlDataReader["CompanyID"].ToString();
				}
				else
				{
					strCompanyID = "-1";
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				this.SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return strCompanyID;
		}
		
		/// <summary>
		/// Rebuilds the company combo box: strAll always comes first, followed by every active
		/// company name in the order the reader returns them.
		/// </summary>
		private void UpdateCompanyList()
		{
			this.comboBoxCompany.Items.Clear();
			this.comboBoxCompany.Items.Add(this.strAll);
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string commandText = "";
				commandText = "SELECT Name FROM Company WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						this.comboBoxCompany.Items.Add(sqlDataReader["Name"].ToString());
					}
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				this.SqlExceptionError(e);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		
		/// <summary>
		/// Clears and refills the supplier list with every active supplier name, then sorts it. The
		/// list stays empty if the query fails, because the return skips the sort.
		/// </summary>
		private void UpdateSupplierList()
		{
			this.listViewSupplier.Items.Clear();
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string commandText = "";
				commandText = "SELECT Name FROM Supplier WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						this.SupplierAddItem(sqlDataReader["Name"].ToString());
					}
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				this.SqlExceptionError(e);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Sorts on column 0; the argument true is passed as SortListView's third parameter.
			this.SortListView(this.listViewSupplier, 0, true);
		}
		
		/// <summary>
		/// Returns true when at least one active supplier matches the caller's condition. A SQL
		/// error is reported and counted as false, so a failed check lets the save go ahead.
		/// </summary>
		private bool CheckIfExistSupplier(string sqlString, params System.Data.SqlClient.SqlParameter[] parameters)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			bool result;
			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string commandText = "";
				// The fragment follows "AND", so the caller's condition can only narrow the active
				// rows.
				commandText = "SELECT Name FROM Supplier WHERE Active = 'True' AND " + sqlString;
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddRange(parameters);
				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					string strName = sqlDataReader["Name"].ToString();
					sqlConnection.Close();
					result = true;
				}
				else
				{
					sqlConnection.Close();
					result = false;
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}
		
		/// <summary>
		/// Saves window position, size and the name column width to Supplier.frm, retrying up to
		/// maxSaveAttempts times with a pause of timeBetweenSaveLoad between attempts. Returns true
		/// on the first attempt that writes everything.
		/// </summary>
		private bool SaveSupplierForm()
		{
			System.IO.BinaryWriter binaryWriter;
			System.IO.FileStream fileStream = null;
			for (int num = 0; num < this.maxSaveAttempts; num++)
			{
				try
				{
					// FileMode.Create truncates an existing file, so each attempt writes the whole
					// record again.
					fileStream = new System.IO.FileStream(this.formDirectory + "Supplier.frm", System.IO.FileMode.Create);
					binaryWriter = new System.IO.BinaryWriter(fileStream);
					// Six length-prefixed strings in a fixed order: the tag "Supplier", X, Y,
					// width, height and column width. LoadSupplierForm reads them back in the same
					// order.
					binaryWriter.Write("Supplier");
					binaryWriter.Write(Location.X.ToString());
					binaryWriter.Write(Location.Y.ToString());
					binaryWriter.Write(Size.Width.ToString());
					binaryWriter.Write(Size.Height.ToString());
					int num2 = this.columnHeaderName.Width;
					binaryWriter.Write(num2.ToString());
					fileStream.Close();
					return true;
				}
				catch ( System.Exception)
				{
					// If the FileStream constructor threw, fileStream is null or still holds an
					// earlier closed stream; the empty catch absorbs the failure of this Close
					// either way.
					try
					{
						fileStream.Close();
					}
					catch ( System.Exception)
					{
					}
					System.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
			}
			// Reached only when every attempt failed, or when maxSaveAttempts is zero and
			// fileStream is still null.
			try
			{
				fileStream.Close();
			}
			catch ( System.Exception)
			{
			}
			return false;
		}
		
		/// <summary>
		/// Restores the geometry written by SaveSupplierForm. A missing file stops at once with
		/// false; any other failure is retried up to maxLoadAttempts times.
		/// </summary>
		private bool LoadSupplierForm()
		{
			System.IO.BinaryReader binaryReader;
			System.IO.FileStream fileStream = null;
			for (int attempt = 0; attempt < this.maxLoadAttempts; attempt++)
			{
				try
				{
					fileStream = new System.IO.FileStream(this.formDirectory + "Supplier.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
					binaryReader = new System.IO.BinaryReader(fileStream);
					// The tag string is read and discarded without checking its value.
					binaryReader.ReadString();
					// Each number goes through Convert.ToInt16, so a stored value outside
					// -32768..32767 or one that is not a number throws, and the attempt is retried
					// rather than applied.
					System.Drawing.Point point = new System.Drawing.Point((int)System.Convert.ToInt16(binaryReader.ReadString()), (int)System.Convert.ToInt16(binaryReader.ReadString()));
					Location = point;
					System.Drawing.Point size = new System.Drawing.Point((int)System.Convert.ToInt16(binaryReader.ReadString()), (int)System.Convert.ToInt16(binaryReader.ReadString()));
					System.Drawing.Size size2 = new System.Drawing.Size(size);
					Size = size2;
					this.columnHeaderName.Width = (int)System.Convert.ToInt16(binaryReader.ReadString());
					fileStream.Close();
					return true;
				}
				catch ( System.Exception ex)
				{
					try
					{
						fileStream.Close();
					}
					catch ( System.Exception)
					{
					}
					// A missing file will not appear by retrying, so the loop ends without
					// sleeping.
					if (ex is System.IO.FileNotFoundException)
					{
						break;
					}
					System.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
			}
			return false;
		}

		/// <summary>
		/// Lays the controls out for the current form size. Each base coordinate is scaled by
		/// autoScaleRatioX or autoScaleRatioY, and the extra space is added to the controls that
		/// move or grow.
		/// </summary>
		private void SupplierResizeForm()
		{
			// num and num2 are the width and height beyond the base 447 by 308 layout, less half
			// the auto-scale extra. They go negative when the form is smaller, and the controls
			// then shrink and move back.
			int num = Size.Width - System.Convert.ToInt32(autoScaleRatioX * 447) - System.Convert.ToInt32(autoScaleExtraX * 0.5);
			int num2 = Size.Height - System.Convert.ToInt32(autoScaleRatioY * 308) - System.Convert.ToInt32(autoScaleExtraY * 0.5);
			// num3 is half the extra width, truncated toward zero (101 gives 50). num4 is the same
			// value capped at 90 scaled units. With ratio 1 and no extra, a width of 547 gives num
			// 100, num3 50, num4 50; a width of 747 gives num 300, num3 150, num4 90.
			int num3 = (short)(num / 2);
			int num4 = num3;
			if (num3 > System.Convert.ToInt32(autoScaleRatioX * 90))
			{
				num4 = System.Convert.ToInt32(autoScaleRatioX * 90);
			}
			// The button column moves by the full extra width, and Close also moves down by the
			// extra height so it stays at the bottom.
			this.buttonSaveNew.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 333) + num, System.Convert.ToInt32(autoScaleRatioY * 12));
			this.buttonSaveChanges.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 333) + num, System.Convert.ToInt32(autoScaleRatioY * 41));
			this.buttonDelete.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 333) + num, System.Convert.ToInt32(autoScaleRatioY * 70));
			this.buttonClear.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 333) + num, System.Convert.ToInt32(autoScaleRatioY * 99));
			this.buttonClose.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 333) + num, System.Convert.ToInt32(autoScaleRatioY * 235) + num2);
			// The list takes half the extra width and all of the extra height; the label and field
			// column shifts right by that same half.
			this.listViewSupplier.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 150) + num3, System.Convert.ToInt32(autoScaleRatioY * 239) + num2);
			this.labelName.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 168) + num3, System.Convert.ToInt32(autoScaleRatioY * 137));
			this.textBoxName.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 233) + num3, System.Convert.ToInt32(autoScaleRatioY * 134));
			// The name box grows by the capped amount num4, so it stops widening after 90 scaled
			// units, while the Other box below grows by the uncapped num3 and in height by num2.
			this.textBoxName.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 171) + num4, System.Convert.ToInt32(autoScaleRatioY * 20));
			this.labelOther.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 168) + num3, System.Convert.ToInt32(autoScaleRatioY * 190));
			this.textBoxOther.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 233) + num3, System.Convert.ToInt32(autoScaleRatioY * 187));
			this.textBoxOther.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 171) + num3, System.Convert.ToInt32(autoScaleRatioY * 35) + num2);
			this.labelCompany.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 168) + num3, System.Convert.ToInt32(autoScaleRatioY * 164));
			this.comboBoxCompany.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 233) + num3, System.Convert.ToInt32(autoScaleRatioY * 160));
			this.comboBoxCompany.Size = new System.Drawing.Size(System.Convert.ToInt32(autoScaleRatioX * 171) + num4, System.Convert.ToInt32(autoScaleRatioY * 21) + num2);
		}
		
		/// <summary>
		/// Colours a text box as edited, with a tooltip, only while boolChangeText is true; during
		/// a load it is set back to the saved colour instead.
		/// </summary>
		private void ValidateTextBoxChange(System.Windows.Forms.TextBox textBox)
		{
			if (!this.boolChangeText)
			{
				textBox.ForeColor = this.colorSavedText;
				return;
			}
			textBox.ForeColor = this.colorChangedText;
			this.SetControlToolTip(this.toolTip, textBox);
		}
		
		private void Supplier_SizeChanged(object sender, System.EventArgs e)
		{
			this.SupplierResizeForm();
		}
		
		/// <summary>
		/// Whenever the button becomes enabled, it is switched straight back off if the user's
		/// right is UserAccess.None. Code elsewhere can therefore enable it freely. Setting it to
		/// false when it is already false raises no further event.
		/// </summary>
		private void buttonSaveNew_EnabledChanged(object sender, System.EventArgs e)
		{
			if (this.loggedInUser.CustomerSaveNew == UserAccess.None)
			{
				this.buttonSaveNew.Enabled = false;
			}
		}
		
		/// <summary>
		/// The same guard as the Save New handler, using the CustomerSaveChanges right.
		/// </summary>
		private void buttonSaveChanges_EnabledChanged(object sender, System.EventArgs e)
		{
			if (this.loggedInUser.CustomerSaveChanges == UserAccess.None)
			{
				this.buttonSaveChanges.Enabled = false;
			}
		}
		
		/// <summary>
		/// The same guard again, using the CustomerDelete right; it overrides the enable in
		/// SupplierSaved.
		/// </summary>
		private void buttonDelete_EnabledChanged(object sender, System.EventArgs e)
		{
			if (this.loggedInUser.CustomerDelete == UserAccess.None)
			{
				this.buttonDelete.Enabled = false;
			}
		}
		
		/// <summary>
		/// Sets every label, button, column header and window title. Only "en", "no" and "de" have
		/// their own branches, and every other code gets the last set of texts.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				this.labelOther.Text = "Information";
				this.labelCompany.Text = "Company";
				this.buttonClose.Text = "Close";
				this.labelName.Text = "Name";
				this.buttonClear.Text = "Clear";
				this.buttonDelete.Text = "Delete";
				this.buttonSaveChanges.Text = "Save Changes";
				this.buttonSaveNew.Text = "Save New";
				this.columnHeaderName.Text = "Name";
				this.Text = "Suppliers";
			}
			else if (selectedLanguage == "no")
			{
				this.labelOther.Text = "Informasjon";
				this.labelCompany.Text = "Bedrift";
				this.buttonClose.Text = "Lukk";
				this.labelName.Text = "Navn";
				this.buttonClear.Text = "Tøm";
				this.buttonDelete.Text = "Slette";
				this.buttonSaveChanges.Text = "Lagre Endring";
				this.buttonSaveNew.Text = "Lagre Ny";
				this.columnHeaderName.Text = "Navn";
				this.Text = "Leverandører";
			}
			else if (selectedLanguage == "de")
			{
				this.labelOther.Text = "Information";
				this.labelCompany.Text = "Selskab";
				this.buttonClose.Text = "Lukk";
				this.labelName.Text = "Navn";
				this.buttonClear.Text = "Tøm";
				this.buttonDelete.Text = "Slet";
				this.buttonSaveChanges.Text = "Gem Ændring";
				this.buttonSaveNew.Text = "Gem Ny";
				this.columnHeaderName.Text = "Navn";
				this.Text = "Leverandører";
			}
			else
			{
				this.labelOther.Text = "Information";
				this.labelCompany.Text = "Företag";
				this.buttonClose.Text = "Stäng";
				this.labelName.Text = "Namn";
				this.buttonClear.Text = "Rensa";
				this.buttonDelete.Text = "Ta Bort";
				this.buttonSaveChanges.Text = "Spara Ändring";
				this.buttonSaveNew.Text = "Spara Ny";
				this.columnHeaderName.Text = "Namn";
				this.Text = "Leverantörer";
			}
		}

        /// <summary>
        /// With disposing true, DisposeComponents runs first and base.Dispose runs even if DisposeComponents throws. The nested
        /// finally makes sure timerWait is disposed whatever happens before it.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						this.timerWait.Dispose();
					}
				}
			}
			else
			{
				// On this path neither DisposeComponents nor timerWait is called; only the base
				// class cleanup runs.
				base.Dispose(false);
			}
		}
	}
}
