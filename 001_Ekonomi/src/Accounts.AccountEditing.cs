using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

namespace Ekonomi
{
	public partial class Accounts : Form
	{
		// Details of main database tables
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;
			public MainDatabaseTables()
			{
				string emptyString = "";
				Name = emptyString;
				ShowName = emptyString;
			}
		}
		// Page size and name
		private class DocumentSize
		{
			// X is the total horizontal page size
			public double X;
			// Y is the total vertical page size
			public double Y;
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
		// Users security clearance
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
				string emptyString = "";
				Name = emptyString;
				Password = emptyString;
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

		// Insert item in list view
		private void AccountsAddItem(
		string number,
		string name)
		{
			var listViewItem1 = new ListViewItem();
			{
				listViewItem1.Text = number;
				listViewItem1.SubItems.Add(name);
				listViewAccount.Items.Add(listViewItem1);
			}
			// The item is disposed after it has been added to the list view. It stays in
			// listViewAccount.Items.
			if (listViewItem1 is IDisposable disposable) disposable.Dispose();
		}
		// Sort account list view
		private void listViewAccounts_ColumnClick(
		object sender,
		ColumnClickEventArgs e)
		{
			// Figure out the new sorting order.
			if (e.Column == currentColumnAccounts)
			{
				switch (currentSortAscendingAccounts)
				{
					// If last sort same as new sort type = true, its a repeated same sort, so reverse the sort direction.
					case true:
						currentSortAscendingAccounts = false;
						break;
					// If last sort same as new sort type = false, its a repeated same sort, so reverse the sort direction.
					case false:
						currentSortAscendingAccounts = true;
						break;
				}
			}
			// If this is a new column, sort ascending.
			else
				currentSortAscendingAccounts = true;
			// Save the new sort column.
			currentColumnAccounts = (short)e.Column;
			// Sort the list view
			SortListView(listViewAccount, (short)e.Column, currentSortAscendingAccounts);
		}
		// Create a new account
		private void AccountSaveNew()
		{
			// Check if the account already exist
			if (CheckIfExistAccount("VerificationAccount.Number = '" + textBoxNumber.Text.Trim().Replace("'", "''") + "'") == true)
			{
				string text = "";
				switch (selectedLanguage)
				{
					case "en":
						text = "An account with the same number already exists.";
						break;
					case "no":
						text = "En konto med samme nummer eksisterer allerede.";
						break;
					case "de":
						text = "Der findes allerede en konto med samme nummer.";
						break;
					case "fi":
						text = "Samalla numerolla on jo tili.";
						break;
					default:
						text = "Ett konto med samma nummer finns redan.";
						break;
				}

				MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;

			}
			// Define variable for the database connection
			SqlConnection customerConnection = new SqlConnection();
			// Connect to database
			SqlConnection cnMain = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			string commandText;
			// Get select box data
			short array1 = 0;
			short index = 0;
			// The type stored is the position of the chosen text in strAccountType. If
			// comboBoxType.Text is not in the list, type 0 is saved.
			if (index < strAccountType.Length)
			{
				do
				{
					// continue in a do-while jumps to the condition, so the index advances until a
					// match is found; break stops at the first match, and if nothing matches
					// array1 stays 0.
					if (strAccountType[index] != comboBoxType.Text) continue;
					{
						array1 = index;
					}
					break;
				} while (++index < strAccountType.Length);
			}

			try
			{
				// Define the command
				SqlCommand cmdMain = new SqlCommand();
				cmdMain.Connection = cnMain;
				cmdMain.CommandType = CommandType.Text;
				DateTime dateCreated = DateTime.Now;
				DateTime dateModified = DateTime.Now;
				commandText = "";
				// Active is written as the literal 'True'. The trailing select @@identity returns
				// the new VerificationAccountID in the same batch so it can be read back below.
				commandText = "INSERT INTO [VerificationAccount] ([Active],[Number],[Name],[Type],[DateCreated],"
							  + "[DateModified],[UserCreated],[UserModified])"
							  + " VALUES('" + "True" + "', "
							  + "@Number, "
							  + "@Name, "
							  + "@Type, "
							  + "@DateCreated, "
							  + "@DateModified, "
							  + "@UserCreated, "
							  + "@UserModified); select @@identity as IdentityNo";
				// commandText has no {0} placeholder, so string.Format leaves it unchanged. It
				// would still throw on a literal brace added to the SQL.
				cmdMain.CommandText = string.Format(commandText, Name);
				cmdMain.Parameters.AddWithValue("@Number", textBoxNumber.Text.Trim());
				cmdMain.Parameters.AddWithValue("@Name", textBoxName.Text);
				cmdMain.Parameters.AddWithValue("@Type", array1.ToString());
				cmdMain.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated) ?? "");
				cmdMain.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified) ?? "");
				cmdMain.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmdMain.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cnMain.Open();
				// Run the query
				SqlDataReader drMain = cmdMain.ExecuteReader();
				string valueString = "";
				if (drMain.HasRows)
				{
					{
						drMain.Read();

						// currentAccount now holds the new ID, so later saves on this form go
						// through AccountSaveChanges instead of inserting a duplicate.
						currentAccount = drMain["IdentityNo"].ToString();

					}
				}
				// AccountSaved disables both save buttons. A later edit sets them again through
				// AccountTextBoxChanged.
				AccountSaved();
			}
			// If not connected, show message and exit
			catch (SqlException sqlEx)
			{
				// On a database error the method returns before ProcessStop, the list update and
				// the log entry, so none of these run for a failed insert.
				SqlExceptionError(sqlEx);
				return;
			}
			finally
			{
				cnMain.Close();
			}

			// Update account list
			AccountsAddItem(
			textBoxNumber.Text,
			textBoxName.Text);
			// Save transaction to log
			InsertLogEntry(SqlTransactionType.Insert, "VerificationAccount", currentAccount);
			ProcessStop();
		}
		// Changes decoration of textboxes after saved
		private void AccountSaved()
		{
			// Set textboxes to view saved color
			textBoxNumber.ForeColor = colorSavedText;
			textBoxName.ForeColor = colorSavedText;
			// Disable the AccountSaveNew and AccountSaveChanges buttons
			buttonSaveNew.Enabled = false;
			buttonSaveChanges.Enabled = false;
		}
		// Clear user inputs
		private void AccountClear()
		{
			textBoxNumber.Text = "";
			textBoxName.Text = "";
			// Disable the AccountSaveNew and AccountSaveChanges buttons
			buttonSaveNew.Enabled = false;
			buttonSaveChanges.Enabled = false;
			// Disable the AccountDelete buttons
			buttonDelete.Enabled = false;
			// Reset reference to current account
			currentAccount = "";
		}
		// Checks if textboxes have been edited
		private void AccountTextBoxChanged()
		{
			// Check if current account reference and textboxes have been changed
			if (
			!string.IsNullOrEmpty(currentAccount) &
			boolChangeText == true &
			!string.IsNullOrEmpty(textBoxNumber.Text) &
			!string.IsNullOrEmpty(textBoxName.Text))
			{
				// Enable AccountSaveChanges button
				buttonSaveChanges.Enabled = true;
			}
			else
			{
				// Disable AccountSaveChanges button
				buttonSaveChanges.Enabled = false;
			}
			// Save New is offered only when no account is selected, so saving a loaded account
			// goes through Save Changes.
			if (
			// Check if current account reference exist
			string.IsNullOrEmpty(currentAccount) &
			// And the textboxes have been inserted
			!string.IsNullOrEmpty(textBoxNumber.Text) &
			!string.IsNullOrEmpty(textBoxName.Text))
			{
				// Enable AccountSaveNew button
				buttonSaveNew.Enabled = true;
			}
			else
			{
				// Disable AccountSaveNew button
				buttonSaveNew.Enabled = false;
			}
		}
		// Changes decoration of textbox
		private void ValidateTextBoxChange(TextBox textBoxName)
		{
			// Check if the textbox text is the same as in the database
			if (boolChangeText == false)
			{
				// Set textbox text to view saved color
				textBoxName.ForeColor = colorSavedText;
			}
			else
			{
				// Set textbox text to view unsaved color
				textBoxName.ForeColor = colorChangedText;
			}
		}
		// Save changes in saved account
		private void AccountSaveChanges()
		{
			// Check if the account already exist
			if (CheckIfExistAccount("VerificationAccount.Number = '" + textBoxNumber.Text.Trim().Replace("'", "''") + "' AND VerificationAccount.VerificationAccountID != " +
				currentAccount) == true)
			{
				string text = "";
				switch (selectedLanguage)
				{
					case "en":
						text = "An account with the same number already exists.";
						break;
					case "no":
						text = "En konto med samme nummer eksisterer allerede.";
					    break;
					case "de":
						text = "Der findes allerede en konto med samme nummer.";
					    break;
					case "fi":
						text = "Samalla numerolla on jo tili.";
						break;
					default:
						text = "Ett konto med samma nummer finns redan.";
						break;
				}

				MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (!string.IsNullOrEmpty(textBoxNumber.Text.Trim()) & !string.IsNullOrEmpty(textBoxName.Text.Trim()))
			{
				// Define variable for the database connection
				SqlConnection customerConnection = new SqlConnection();
				// Connect to database
				SqlConnection cnMain = ConnectToDatabase(databaseConnection2);
				ProcessStart();
				string commandText;
				// Get select box data
				short array1 = 0;
				short index = 0;
				if (index < strAccountType.Length)
				{
					do
					{
						// Same lookup as in AccountSaveNew: the first match wins and an unmatched
						// text falls back to index 0.
						if (strAccountType[index] != comboBoxType.Text) continue;
						{
							array1 = index;
						}
						break;
					} while (++index < strAccountType.Length);
				}

				try
				{
					// Define the command
					SqlCommand cmdMain = new SqlCommand();
					cmdMain.Connection = cnMain;
					cmdMain.CommandType = CommandType.Text;
					DateTime dateModified = DateTime.Now;
					commandText = "";
					commandText = "UPDATE VerificationAccount SET " + "Number = @Number, "
								+ "Name = @Name, " + "Type = @Type, " + "DateModified = @DateModified, "
								+ "UserModified = @UserModified"
								+ " WHERE VerificationAccountID = @VerificationAccountID";
					cmdMain.CommandText = string.Format(commandText, Name);
					cmdMain.Parameters.AddWithValue("@Number", textBoxNumber.Text);
					cmdMain.Parameters.AddWithValue("@Name", textBoxName.Text);
					cmdMain.Parameters.AddWithValue("@Type", array1.ToString());
					cmdMain.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified) ?? "");
					cmdMain.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					// An empty currentAccount passes an empty string as the ID, so the WHERE
					// clause cannot match a row.
					cmdMain.Parameters.AddWithValue("@VerificationAccountID", currentAccount ?? "");
					// Open
					cnMain.Open();
					// Run the query
					int nRowAffected = cmdMain.ExecuteNonQuery();
					// Set textboxes to view saved color
					AccountSaved();
					// Update account list
					AccountListUpdate();
				}
				// If not connected, show message and exit
				catch (SqlException sqlEx)
				{
					SqlExceptionError(sqlEx);
					return;
				}
				finally
				{
					cnMain.Close();
				}
				// Save transaction to log
				InsertLogEntry(SqlTransactionType.Update, "VerificationAccount", currentAccount);
				ProcessStop();
			}
			else
			{
				string text = "";
				switch (selectedLanguage)
				{
					case "en":
						text = "Both number and name must have a value.";
						break;
					case "no":
						text = "Både nummer og navn må ha en verdi.";
						break;
					case "de":
						text = "Både nummer og navn skal have en værdi.";
						break;
					case "fi":
						text = "Numeroilla ja nimillä on oltava arvo.";
						break;
					default:
						text = "Både nummer och namn måste ha ett värde.";
						break;
				}

				MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		// Delete selected account
		private void AccountDelete()
		{
			// Object saved?
			if (!string.IsNullOrEmpty(currentAccount))
			{
				// Define variable for the database connection
				SqlConnection customerConnection = new SqlConnection();
				// Connect to database
				SqlConnection cnMain = ConnectToDatabase(databaseConnection2);
				ProcessStart();
				SqlCommand cmdMain;
				SqlDataReader drMain;
				string commandText, valueString;
				// Check if any reference exist
				// VerificationPost
				// ---------------------
				try
				{
					// Define the command
					cmdMain = new SqlCommand();
					cmdMain.Connection = cnMain;
					cmdMain.CommandType = CommandType.Text;
					commandText = "";
					// Only active vouchers block removal; rows with Active = 'False' do not count
					// as use.
					commandText = "SELECT VerificationPostID FROM VerificationPost WHERE Active = 'True' AND AccountID = @AccountID";
					cmdMain.CommandText = string.Format(commandText, Name);
					cmdMain.Parameters.AddWithValue("@AccountID", currentAccount);
					cnMain.Open();
					// Run the query
					drMain = cmdMain.ExecuteReader();
					// One row is enough to refuse deletion. ProcessStop is called before the
					// message because the return skips the one further down.
					if (drMain.HasRows)
					{
						{
							drMain.Read();
							// Save row number
							drMain["VerificationPostID"].ToString();
						}
						// Stop process start
						ProcessStop();
						valueString = "";
						switch (selectedLanguage)
						{
							case "en":
								valueString = "This account is used by one or more verifications and can not be deleted.";
								break;
							case "no":
								valueString = "Denne kontoen brukes av en eller flere verifikasjoner og kan ikke slettes.";
								break;
							case "de":
								valueString = "Denne konto bruges af en eller flere verifikationer og kan ikke slettes.";
							    break;
							case "fi":
								valueString = "Tätä tiliä käytetään yksi tai useampi tarkistus, eikä sitä voi poistaa.";
								break;
							default:
								valueString = "Detta konto används av en eller flera verifikationer och kan inte tas bort.";
								break;
						}

						MessageBox.Show(valueString, GetMessageTitle(valueString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				// If no connection, show message and exit sub
				catch (SqlException sqlEx)
				{
					SqlExceptionError(sqlEx);
					return;
				}
				finally
				{
					cnMain.Close();
				}
				// VerificationTemplate
				// --------------------
				try
				{
					// Define the command
					cmdMain = new SqlCommand();
					cmdMain.Connection = cnMain;
					cmdMain.CommandType = CommandType.Text;
					commandText = "";
					// AND binds tighter than OR, so each branch tests Active together with one of
					// the three account columns, and a template that names the account in any of
					// them blocks removal.
					commandText = "SELECT VerificationTemplateID FROM VerificationTemplate" + " WHERE Active = 'True' AND AccountIDExcl = @AccountID" +
									" OR Active = 'True' AND AccountIDIncl = @AccountID" +
									" OR Active = 'True' AND AccountIDVAT = @AccountID";
					cmdMain.CommandText = string.Format(commandText, Name);
					cmdMain.Parameters.AddWithValue("@AccountID", currentAccount);
					// Open
					cnMain.Open();
					// Run the query
					drMain = cmdMain.ExecuteReader();
					if (drMain.HasRows)
					{
						{
							drMain.Read();
							// Save row number
							drMain["VerificationTemplateID"].ToString();
						}
						// Stop process start
						ProcessStop();
						commandText = "";
						switch (selectedLanguage)
						{
							case "en":
								commandText = "This account is used by one or more templates and can not be deleted.";
								break;
							case "no":
								commandText = "Denne kontoen brukes av en eller flere maler og kan ikke slettes.";
								break;
							case "de":
								commandText = "Denne konto bruges af en eller flere skabeloner og kan ikke slettes.";
							    break;
							case "fi":
								commandText = "Tätä tiliä käytetään yksi tai useampia malleja eikä niitä voi poistaa.";
								break;
							default:
								commandText = "Detta konto används av en eller flera mallar och kan inte tas bort.";
								break;
						}

						MessageBox.Show(commandText, GetMessageTitle(commandText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				// If no connection, show message and exit sub
				catch (SqlException sqlEx)
				{
					SqlExceptionError(sqlEx);
					return;
				}
				finally
				{
					cnMain.Close();
				}
				// Stop process start
				ProcessStop();
				// If message should be shown
				if (boolMessageDelete == true)
				{
					// Ask if the user want to delete the account
					string text = "";
					switch (selectedLanguage)
					{
						case "en":
							text = "Do you want to delete this account?";
							break;
						case "no":
							text = "Vil du slette denne kontoen?";
							break;
						case "de":
							text = "Vil du slette denne konto?";
							break;
						case "fi":
							text = "Haluatko poistaa tämän tilin?";
							break;
						default:
							text = "Vill du ta bort detta konto?";
							break;
					}

					if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo,
										MessageBoxIcon.Question) == DialogResult.No)
					{
						// ProcessStop already ran above, so answering No leaves no process state
						// open.
						return;
					}
				}
				ProcessStart();
				// Set as deleted
				try
				{
					// Define the command
					cmdMain = new SqlCommand();
					cmdMain.Connection = cnMain;
					cmdMain.CommandType = CommandType.Text;
					commandText = "";
					// Setup the command to update the row for the current row
					commandText = "UPDATE VerificationAccount SET Active = 'False', UserModified = @UserModified" +
									"  WHERE VerificationAccountID = @VerificationAccountID";
					cmdMain.CommandText = string.Format(commandText, Name);
					cmdMain.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					cmdMain.Parameters.AddWithValue("@VerificationAccountID", currentAccount);
					cnMain.Open();
					// Run the query
					var intRows = cmdMain.ExecuteNonQuery();
				}
				// If no connection, show message and exit sub
				catch (SqlException sqlEx)
				{
					SqlExceptionError(sqlEx);
					return;
				}
				finally
				{
					cnMain.Close();
				}
				// Refresh the list of accounts
				AccountListUpdate();
				// Save transaction to log
				InsertLogEntry(SqlTransactionType.Delete, "VerificationAccount", currentAccount);
				// Clear user inputs
				AccountClear();
				ProcessStop();
			}
		}
		// Check if anything has been changed in the fields
		private void textBoxNumber_TextChanged(
		object sender,
		EventArgs e)
		{
			// Changes decoration of textbox
			ValidateTextBoxChange(textBoxNumber);
			// Checks if textboxes have been edited
			AccountTextBoxChanged();
		}
		// Check if anything has been changed in the fields
		private void textBoxName_TextChanged(
		object sender,
		EventArgs e)
		{
			// Changes decoration of textbox
			ValidateTextBoxChange(textBoxName);
			// Checks if textboxes have been edited
			AccountTextBoxChanged();
		}
		private void buttonSaveNew_Click(
		object sender,
		EventArgs e)
		{
			AccountSaveNew();
		}
		private void buttonSaveChanges_Click(
		object sender,
		EventArgs e)
		{
			AccountSaveChanges();
		}
		private void buttonDelete_Click(
		object sender,
		EventArgs e)
		{
			AccountDelete();
		}
		private void buttonClear_Click(
		object sender,
		EventArgs e)
		{
			AccountClear();
		}
		// Select account from list
		private void listViewAccount_ItemActivate(
		object sender,
		EventArgs e)
		{
			SelectAccount();
		}
		private void buttonClose_Click(
		object sender,
		EventArgs e)
		{
			CloseForm();
		}
		private void textBoxNumber_Leave(
		object sender,
		EventArgs e)
		{
			// Parentheses are removed from the number after ProperSqlString runs on the trimmed
			// text.
			textBoxNumber.Text = ProperSqlString(textBoxNumber.Text.Trim());
			textBoxNumber.Text = textBoxNumber.Text.Replace("(", "");
			textBoxNumber.Text = textBoxNumber.Text.Replace(")", "");
		}
		private void Accounts_SizeChanged(
		object sender,
		EventArgs e)
		{
			AccountsResizeForm();
		}
		// Adjust the form if it is resized
		private void AccountsResizeForm()
		{
			// Get form size and adjust minus the hard coded difference
			int formSizeWidth = Size.Width - Convert.ToInt32(this.autoScaleRatioX * 579.0D);
			int formSizeHeight = Size.Height - Convert.ToInt32(this.autoScaleRatioY * 272.0D);
			// Calculate the X and Y placement adjustments
			short moveWidth = (short)(formSizeWidth / 2);
			short moveHeight = (short)(formSizeHeight / 2);
			// Move position for ImportAccounts
			this.buttonImport.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 373.0D) + formSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 12.0D));
			// Move position for SaveAccountNew
			this.buttonSaveNew.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 465.0D) + formSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 12.0D));
			// Move position for SaveAccountChanges
			this.buttonSaveChanges.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 465.0D) + formSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 41.0D));
			// Move position for DeleteAccount
			this.buttonDelete.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 465.0D) + formSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 70.0D));
			// Move position for ClearAccount
			this.buttonClear.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 465.0D) + formSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 98.0D));
			// Move position for Close
			this.buttonClose.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 465.0D) + formSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 199.0D) + formSizeHeight);
			// Size of ViewAccounts
			this.listViewAccount.Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 251.0D) + moveWidth, Convert.ToInt32(this.autoScaleRatioY * 210.0D) + formSizeHeight));
			// Move position for LabelNumber
			this.labelNumber.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 269.0D) + moveWidth, Convert.ToInt32(this.autoScaleRatioY * 115.0D) + moveHeight);
			// Move position for TextBoxNumber
			this.textBoxNumber.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 321.0D) + moveWidth,
				Convert.ToInt32(this.autoScaleRatioY * 112.0D) + moveHeight);
			// Move position for LabelName
			this.labelName.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 269.0D) + moveWidth, Convert.ToInt32(this.autoScaleRatioY * 141.0D) + moveHeight);
			// Move position for TextBoxName
			this.textBoxName.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 321.0D) + moveWidth, Convert.ToInt32(this.autoScaleRatioY * 138.0D) + moveHeight);
			// Move position for LabelType
			this.labelType.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 269.0D) + moveWidth, Convert.ToInt32(this.autoScaleRatioY * 167.0D) + moveHeight);
			// Move position for ComboBoxType
			this.comboBoxType.Location = new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 321.0D) + moveWidth, Convert.ToInt32(this.autoScaleRatioY * 164.0D) + moveHeight);
			// Size of TextBoxNumber
			this.textBoxNumber.Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 83.0D) + moveWidth,
				Convert.ToInt32(this.autoScaleRatioY * 20.0D)));
			// Size of TextBoxName
			this.textBoxName.Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt32(this.autoScaleRatioX * 230.0D) + moveWidth,
				Convert.ToInt32(this.autoScaleRatioY * 20.0D)));
			return;
		}
		#region FORM
		// Save form size and location
		private bool SaveAccountForm()
		{
			BinaryWriter binWriter;
			FileStream fsFormSettings = null;
			// Loop that tries to save the file until success
			for (short i = 0; i < maxSaveAttempts; ++i)
			{
				try
				{
					// Create the file or overwrite it if it exists
					fsFormSettings = new FileStream(formDirectory + "Accounts.frm", FileMode.Create);
					// Write the file as binary
					binWriter = new BinaryWriter(fsFormSettings);
					// Form name
					binWriter.Write("Accounts");
					// X position
					binWriter.Write(Location.X.ToString());
					// Y position
					binWriter.Write(Location.Y.ToString());
					// Width
					binWriter.Write(Size.Width.ToString());
					// Height
					binWriter.Write(Size.Height.ToString());
					// Width column 1
					binWriter.Write(columnHeaderNumber.Width.ToString());
					// Width column 2
					binWriter.Write(columnHeaderName.Width.ToString());
					// Close file
					fsFormSettings.Close();
					// Return true on success
					return true;
				}
				catch (Exception)
				{
					// If the FileStream constructor threw, fsFormSettings is null or the earlier
					// stream. Close throws in that case, and the empty catch swallows it.
					try
					{
						fsFormSettings.Close();
					}
					catch (Exception)
					{
					}
					// Wait for timeBetweenSaveLoad milliseconds before trying again
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			try
			{
				fsFormSettings.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}
		// Get form size and location from last session
		private bool LoadAccountForm()
		{
			BinaryReader binReader;
			FileStream fsFormSettings = null;
			// Loop that tries to read the file until success
			for (short i = 0; i < maxLoadAttempts; i++)
			{
				try
				{
					// Open file and read it as binary
					fsFormSettings = new FileStream(formDirectory + "Accounts.frm", FileMode.Open, FileAccess.Read);
					binReader = new BinaryReader(fsFormSettings);
					// Read the form name
					binReader.ReadString();
					// Set the forms values
					Location = new System.Drawing.Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
					Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString())));
					columnHeaderNumber.Width = Convert.ToInt16(binReader.ReadString());
					columnHeaderName.Width = Convert.ToInt16(binReader.ReadString());
					// Close file
					fsFormSettings.Close();
					// Return true on success
					return true;
				}
				catch (Exception e)
				{
					try
					{
						fsFormSettings.Close();
					}
					catch (Exception)
					{
					}
					// If the error is because the file doesn't exist. Then break
					if (e is FileNotFoundException)
					{
						break;
					}
					// Wait for timeBetweenSaveLoad milliseconds before trying again
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			return false;
		}
		#endregion
		// Shows form for ImportAccounts
		private void buttonImport_Click(
		object sender,
		EventArgs e)
		{
			// Set current action
			currentAction = Action.Import;
			// Show ImportAccounts
			MakeDialogFormVisible(AccountsImportForm);
		}
		// Checks if transaction combobox have been edited
		private void comboBoxType_SelectionChangeCommitted(
		object sender,
		EventArgs e)
		{
			// Checks if textboxes have been edited
			AccountTextBoxChanged();
		}
		// Disable form elements if user dont have access
		private void ValidateFormForAccounts()
		{
			// Check if the user have the right to read this table
			if (loggedInUser.VerificationRead == 0)
				Close();
			// Check if the user have the right to edit existing elements in this table
			switch (loggedInUser.VerificationSaveChanges)
			{
				case UserAccess.None:
					// Set reference toComboBoxs
					comboBoxType.Enabled = false;
					break;
				case UserAccess.Limited:
					// Set reference toComboBoxs
					comboBoxType.Enabled = true;
					break;
				default:
					// Set reference toComboBoxs
					comboBoxType.Enabled = true;
					break;
			}

			switch (loggedInUser.VerificationSaveChanges)
			{
				case UserAccess.None:
					// Set reference to TextBoxs
					textBoxNumber.ReadOnly = true;
					textBoxName.ReadOnly = true;
					break;
				case UserAccess.Limited:
					// Set reference to TextBoxs
					textBoxNumber.ReadOnly = true;
					textBoxName.ReadOnly = false;
					break;
				default:
					// Set reference to TextBoxs
					textBoxNumber.ReadOnly = false;
					textBoxName.ReadOnly = false;
					break;
			}
		}
		// Check if the the user have the right to save a new posts to the table
		private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
		{
			// This runs on every change of Enabled, including the true set by
			// AccountTextBoxChanged, so a user without Full access never keeps the button enabled.
			// Setting it to false fires the event again, which only sets false again.
			if (loggedInUser.VerificationSaveNew != UserAccess.Full)
			{
				buttonSaveNew.Enabled = false;
			}
		}
		// Check if the the user have the right to save post changes to the table
		private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
		{
			if (loggedInUser.VerificationSaveChanges != UserAccess.Full)
			{
				buttonSaveChanges.Enabled = false;
			}
		}
		// Check if the the user have the right to import from the table
		private void buttonImport_EnabledChanged(object sender, EventArgs e)
		{
			// Import uses the save-new right rather than a right of its own.
			if (loggedInUser.VerificationSaveNew != UserAccess.Full)
			{
				buttonImport.Enabled = false;
			}
		}
		// Check if the the user have the right to delete posts from the table
		private void buttonDelete_EnabledChanged(object sender, EventArgs e)
		{
			if (loggedInUser.VerificationDelete != UserAccess.Full)
			{
				buttonDelete.Enabled = false;
			}
		}
		// Sets the selected language
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// Only "en", "no" and "de" have their own texts here. "fi" falls through to default,
			// unlike the messages elsewhere in this form.
			switch (selectedLanguage)
			{
				case "en":
					this.columnHeaderNumber.Text = "Number";
					this.columnHeaderName.Text = "Name";
					this.buttonSaveNew.Text = "Save New";
					this.buttonSaveChanges.Text = "Save Changes";
					this.buttonDelete.Text = "Delete";
					this.buttonClear.Text = "Clear";
					this.labelNumber.Text = "Number";
					this.labelName.Text = "Name";
					this.buttonClose.Text = "Close";
					this.buttonImport.Text = "Import";
					this.labelType.Text = "Type";
					this.Text = "Accounts";
					break;
				case "no":
					this.columnHeaderNumber.Text = "Nummer";
					this.columnHeaderName.Text = "Navn";
					this.buttonSaveNew.Text = "Lagre Ny";
					this.buttonSaveChanges.Text = "Lagre Endring";
					this.buttonDelete.Text = "Slette";
					this.buttonClear.Text = "Tøm";
					this.labelNumber.Text = "Nummer";
					this.labelName.Text = "Navn";
					this.buttonClose.Text = "Lukk";
					this.buttonImport.Text = "Importere";
					this.labelType.Text = "Type";
					this.Text = "Kontoer";
					break;
				case "de":
					this.columnHeaderNumber.Text = "Nummer";
					this.columnHeaderName.Text = "Navn";
					this.buttonSaveNew.Text = "Gem Ny";
					this.buttonSaveChanges.Text = "Gem Ændring";
					this.buttonDelete.Text = "Slet";
					this.buttonClear.Text = "Tøm";
					this.labelNumber.Text = "Nummer";
					this.labelName.Text = "Navn";
					this.buttonClose.Text = "Lukk";
					this.buttonImport.Text = "Importere";
					this.labelType.Text = "Type";
					this.Text = "Konti";
				    break;
				default:
					this.columnHeaderNumber.Text = "Nummer";
					this.columnHeaderName.Text = "Namn";
					this.buttonSaveNew.Text = "Spara Ny";
					this.buttonSaveChanges.Text = "Spara Ändring";
					this.buttonDelete.Text = "Ta Bort";
					this.buttonClear.Text = "Rensa";
					this.labelNumber.Text = "Nummer";
					this.labelName.Text = "Namn";
					this.buttonClose.Text = "Stäng";
					this.buttonImport.Text = "Importera";
					this.labelType.Text = "Typ";
					this.Text = "Konton";
					break;
			}
		}
		/// <summary>
		/// With this attribute, corrupted-state exceptions reach the finally blocks below on .NET
		/// Framework 4.x instead of skipping them.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
				    // DisposeComponents runs first; base.Dispose and timerWait.Dispose run in
				    // nested finally blocks so each still runs if the call before it throws.
				    this.DisposeComponents();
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
				base.Dispose(disposing);
		}
	}
}
