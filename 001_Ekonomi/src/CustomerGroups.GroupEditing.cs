/*
 * Edits customer groups for the CustomerGroups form: it loads, updates and soft-deletes
 * CustomerGroup rows, lists active group names in listViewCustomerGroup and company names in
 * comboBoxCompany, and lays out the controls when the window is resized. Each database method
 * builds its own connection from ConnectToDatabase(databaseConnection2) and closes it in a finally
 * block. The selected group's ID is kept as a string in currentCustomerGroup, and an empty string
 * means no group is selected. Selecting a list item calls LoadSelectedCustomerGroup, which fills
 * the fields and then calls CustomerGroupSaved; saving and deleting rebuild the list and write a
 * log entry. Window position, size and column width are kept in CustomerGroup.frm, and both saving
 * and loading that file retry on failure.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerGroups : Form
	{
		/// <summary>
		/// Writes the edited fields back to the current group. Checks run in this order: a
		/// duplicate name among other active groups, then a blank name. When the company combo text
		/// matches no company, GetCompanyID returns "-1", which is stored as the group's company.
		/// If an SqlException occurs, the method returns after SqlExceptionError, so
		/// CustomerGroupSaved, the list refresh, the log entry and ProcessStop do not run.
		/// </summary>
		private void CustomerGroupSaveChanges()
		{
			// The filter excludes currentCustomerGroup, so keeping the group's own name passes the
			// check. The check compares the trimmed name, but @Name stores textBoxName.Text
			// untrimmed: typing " Sales " is checked as 'Sales' and saved as " Sales ".
			if (CheckIfExistCustomerGroup("Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "' AND CustomerGroupID != '" + currentCustomerGroup + "'") == true)
			{
				string messageBoxText;
				// Any language code not listed falls through to the final else branch.
				if (selectedLanguage == "en")
					messageBoxText = "A customer group with the same name already exists.";
				else if (selectedLanguage == "no")
					messageBoxText = "En kundegruppe med samme navn eksisterer allerede.";
				else if (selectedLanguage == "de")
					messageBoxText = "En kundegruppe med samme navn eksisterer allerede.";
				else if (selectedLanguage == "fi")
					messageBoxText = "Saman nimen omaava asiakasryhmä on jo olemassa.";
				else
					messageBoxText = "En kundgrupp med samma namn existerar redan.";

				MessageBox.Show(messageBoxText, GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// GetCompanyID returns "-1" when no company matches and "" after an SqlException;
				// either value is written into the UPDATE as the CompanyID.
				string companyID = GetCompanyID(comboBoxCompany.Text);

				if (!string.IsNullOrEmpty(textBoxName.Text.Trim()))
				{
					ProcessStart();

					SqlConnection databaseConnection = new SqlConnection();
					databaseConnection = ConnectToDatabase(databaseConnection2);

					try
					{
						SqlCommand databaseCommand = new SqlCommand();
						databaseCommand.Connection = databaseConnection;
						databaseCommand.CommandType = CommandType.Text;

						DateTime modifySqlDateTime = DateTime.Now;

						string changeTextString = "";
						// Each checkbox from CustomerGroupAdvancedForm is written as "True" or
						// "False", the text that bool.ToString() produces. The free-text fields go
						// in as parameters, and the row is selected by the ID held in
						// currentCustomerGroup.
						changeTextString = "UPDATE CustomerGroup SET Name = @Name, CompanyID = '" + companyID + "', Other = @Other, NextBill = '" + CustomerGroupAdvancedForm.checkBoxNextBill.Checked.ToString() + "', NextBillRemind = '" + CustomerGroupAdvancedForm.checkBoxNextBillRemind.Checked.ToString() + "', NextCreditBill = '" + CustomerGroupAdvancedForm.checkBoxNextCreditBill.Checked.ToString() + "', NextDocumentCustomer = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentCustomer.Checked.ToString() + "', NextDocumentAgreement = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentAgreement.Checked.ToString() + "', NextDocumentCancel = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentCancel.Checked.ToString() + "', NextBillPrint = '" + CustomerGroupAdvancedForm.checkBoxNextBillPrint.Checked.ToString() + "', NextBillRemindPrint = '" + CustomerGroupAdvancedForm.checkBoxNextBillRemindPrint.Checked.ToString() + "', NextCreditBillPrint = '" + CustomerGroupAdvancedForm.checkBoxNextCreditBillPrint.Checked.ToString() + "', NextDocumentCustomerPrint = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentCustomerPrint.Checked.ToString() + "', NextDocumentAgreementPrint = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentAgreementPrint.Checked.ToString() +	"', NextDocumentCancelPrint = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentCancelPrint.Checked.ToString() + "', NextBillPrintFile = '" + CustomerGroupAdvancedForm.checkBoxNextBillPrintFile.Checked.ToString() + "', NextBillRemindPrintFile = '" + CustomerGroupAdvancedForm.checkBoxNextBillRemindPrintFile.Checked.ToString() + "', NextCreditBillPrintFile = '" + CustomerGroupAdvancedForm.checkBoxNextCreditBillPrintFile.Checked.ToString() + "', NextDocumentCustomerPrintFile = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentCustomerPrintFile.Checked.ToString() + "', NextDocumentAgreementPrintFile = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentAgreementPrintFile.Checked.ToString() +	"', NextDocumentCancelPrintFile = '" + CustomerGroupAdvancedForm.checkBoxNextDocumentCancelPrintFile.Checked.ToString() + "', PrintText = @PrintText, DateModified = '" + ConvertToSqlDateTime(modifySqlDateTime) + "', UserModified = @UserModified WHERE CustomerGroupID = " + currentCustomerGroup;
						// The command text contains no format placeholders, so String.Format
						// returns it unchanged; Name here is the form's own Name property.
						databaseCommand.CommandText = String.Format(changeTextString, Name);
						databaseCommand.Parameters.AddWithValue("@Name", textBoxName.Text);
						databaseCommand.Parameters.AddWithValue("@Other", textBoxOther.Text);
						databaseCommand.Parameters.AddWithValue("@PrintText", CustomerGroupAdvancedForm.textBoxPrintText.Text);
						// A null user name is stored as an empty string instead of NULL.
						databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						databaseConnection.Open();
						int result = databaseCommand.ExecuteNonQuery();
					}
					catch (SqlException databaseConnectionException)
					{
						SqlExceptionError(databaseConnectionException);
						return;
					}
					finally
					{
						databaseConnection.Close();
					}

					// CustomerGroupSaved resets the text colors and disables the save buttons. The
					// list is then rebuilt from the database, so a renamed group shows up at its
					// sorted position.
					CustomerGroupSaved();
					UpdateCustomerGroupList();
					InsertLogEntry(SqlTransactionType.Update, "CustomerGroup", currentCustomerGroup);

					ProcessStop();
				}
				else
				{
					string messageBoxText;
					if (selectedLanguage == "en")
						messageBoxText = "The 'Name' field must have a value.";
					else if (selectedLanguage == "no")
						messageBoxText = "Feltet 'Navn' må ha en verdi.";
					else if (selectedLanguage == "de")
						messageBoxText = "Feltet 'Navn' skal have en værdi.";
					else if (selectedLanguage == "fi")
						messageBoxText = "Kenttään 'Nimi' on oltava arvo.";
					else
						messageBoxText = "Fältet 'Namn' måste ha ett värde.";

					MessageBox.Show(messageBoxText, GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// Adds one list row that holds only the group name. SelectCustomerGroup later finds the
		/// database row by this text, so the text must match the stored Name exactly.
		/// </summary>
		private void CustomerGroupAddItem(string name)
		{
			ListViewItem item = new ListViewItem();

			item.Text = name;
			listViewCustomerGroup.Items.Add(item);

			IDisposable disposableItem = item as IDisposable;
			if (disposableItem != null)
				disposableItem.Dispose();
		}

		/// <summary>
		/// Soft delete: it sets Active to 'False' and leaves the row in place. Every query in this
		/// form filters on Active = 'True', so the group drops out of the list, the duplicate check
		/// and loading. The method does nothing when no group is selected, and it asks for
		/// confirmation only when boolMessageDelete is true.
		/// </summary>
		private void CustomerGroupDelete()
		{
			if (!string.IsNullOrEmpty(currentCustomerGroup))
			{
				SqlConnection databaseConnection = new SqlConnection();
				databaseConnection = ConnectToDatabase(databaseConnection2);

				if (boolMessageDelete == true)
				{
					String messageBoxVB;
					if (selectedLanguage == "en")
						messageBoxVB = "Do you want to delete this customer group?";
					else if (selectedLanguage == "no")
						messageBoxVB = "Vil du slette denne kundegruppen?";
					else if (selectedLanguage == "de")
						messageBoxVB = "Vil du slette denne kundegruppe?";
					else if (selectedLanguage == "fi")
						messageBoxVB = "Haluatko poistaa tämän asiakasryhmän?";
					else
						messageBoxVB = "Vill du ta bort denna kundgrupp?";
					
					// If the answer is No, the method returns before ProcessStart, and the
					// connection is never opened.
					if (MessageBox.Show(this, messageBoxVB, GetMessageTitle(messageBoxVB), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
						return;
				}

				ProcessStart();

				try
				{
					SqlCommand databaseCommand = new SqlCommand();
					databaseCommand.Connection = databaseConnection;
					databaseCommand.CommandType = CommandType.Text;

					string changeTextString = "";
					changeTextString = "UPDATE CustomerGroup SET Active = 'False', UserModified = @UserModified  WHERE CustomerGroupID = " + currentCustomerGroup;
					databaseCommand.CommandText = String.Format(changeTextString, Name);
					databaseCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					databaseConnection.Open();
					int result = databaseCommand.ExecuteNonQuery();
				}
				catch (SqlException databaseConnectionException)
				{
					SqlExceptionError(databaseConnectionException);
					return;
				}
				finally
				{
					databaseConnection.Close();
				}

				// InsertLogEntry must run before CustomerGroupClear, because the clear empties
				// currentCustomerGroup; in the other order the log entry would get an empty ID.
				UpdateCustomerGroupList();
				InsertLogEntry(SqlTransactionType.Delete, "CustomerGroup", currentCustomerGroup);
				CustomerGroupClear();

				ProcessStop();
			}
		}

		/// <summary>
		/// Clears the inputs, disables all four action buttons and sets currentCustomerGroup to
		/// empty, which CustomerGroupSaved and CustomerGroupDelete read as "nothing selected". The
		/// company combo and the advanced form are not reset.
		/// </summary>
		private void CustomerGroupClear()
		{
			textBoxName.Text = "";
			textBoxOther.Text = "";

			buttonSaveNew.Enabled = false;
			buttonSaveChanges.Enabled = false;
			buttonDelete.Enabled = false;
			buttonAdvanced.Enabled = false;

			currentCustomerGroup = "";
		}

		/// <summary>
		/// Loads the first selected item, looked up by name. The duplicate check in
		/// CustomerGroupSaveChanges keeps active names unique, which keeps this lookup to one row.
		/// If nothing is selected, the method does nothing.
		/// </summary>
		private void SelectCustomerGroup()
		{
			for (int intIndex = 0;(intIndex <= (listViewCustomerGroup.Items.Count - 1));intIndex++)
			{
				if (listViewCustomerGroup.Items[intIndex].Selected == true)
				{
					LoadSelectedCustomerGroup("CustomerGroup.Name = '" + listViewCustomerGroup.Items[intIndex].Text.Replace("'", "''") + "'");
					return;
				}
			}
		}

		/// <summary>
		/// sqlString is a WHERE fragment appended after Active = 'True'. The method reads in two
		/// steps: the group row, then its company's name for the combo. boolChangeText is false
		/// while the fields are filled, so ValidateTextBoxChange keeps the saved color. It is set
		/// back to true only after the company lookup.
		/// </summary>
		private void LoadSelectedCustomerGroup(string sqlString)
		{
			// These buttons are enabled before the read. CustomerGroupSaved later sets them again
			// from currentCustomerGroup.
			buttonDelete.Enabled = true;
			buttonAdvanced.Enabled = true;

			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			boolChangeText = false;
			string companyID = "";

			ProcessStart();

			try
			{
//Read data from Customer Group
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = CommandType.Text;

				string sqlStringString = "";
				sqlStringString = "SELECT CustomerGroup.CustomerGroupID,CustomerGroup.Name,CustomerGroup.Other,CustomerGroup.CompanyID FROM CustomerGroup WHERE  Active = 'True' AND " + sqlString;
				databaseCommand.CommandText = sqlStringString;
				databaseConnection.Open();
				SqlDataReader databaseReader = databaseCommand.ExecuteReader();

				if (databaseReader.HasRows)
				{
					// Only the first matching row is used.
					databaseReader.Read();

					currentCustomerGroup = databaseReader["CustomerGroupID"].ToString();
					textBoxName.Text = databaseReader["Name"].ToString();
					textBoxOther.Text = databaseReader["Other"].ToString();

					companyID = databaseReader["CompanyID"].ToString();
				}
				else
					MessageBox.Show("Could not find the selected CustomerGroup", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (SqlException databaseConnectionException)
			{
				SqlExceptionError(databaseConnectionException);
				databaseConnection.Close();
				return;
			}
			finally
			{
				databaseConnection.Close();
			}

			// "-1" is the value GetCompanyID stores when the combo text matched no company, for
			// example the strAll entry, so it is shown as strAll.
			if (companyID == "-1")
				comboBoxCompany.Text = strAll;
			else{
				try
				{
// Read data from Company
					SqlCommand databaseCommand = new SqlCommand();
					// The same connection object, closed in the finally block above, is opened
					// again for the second query.
					databaseCommand.Connection = databaseConnection;
					databaseCommand.CommandType = CommandType.Text;

					string sqlStringString = "";
					sqlStringString = "SELECT Name FROM Company WHERE CompanyID = '" + companyID + "'";
					databaseCommand.CommandText = string.Format(sqlStringString, Name);
					databaseConnection.Open();
					SqlDataReader databaseReader = databaseCommand.ExecuteReader();

					if (databaseReader.HasRows)
					{
						databaseReader.Read();

						comboBoxCompany.Text = databaseReader["Name"].ToString();
					}
					else
						comboBoxCompany.Text = strAll;
				}
				catch (SqlException databaseConnectionException)
				{
					SqlExceptionError(databaseConnectionException);
					databaseConnection.Close();
					return;
				}
				finally
				{
					databaseConnection.Close();
				}
			}

			// Because currentCustomerGroup is set now, CustomerGroupSaved leaves Delete and
			// Advanced enabled and disables both save buttons.
			CustomerGroupSaved();
			boolChangeText = true;

			InsertLogEntry(SqlTransactionType.Select, "CustomerGroup", currentCustomerGroup);

			ProcessStop();
		}

		/// <summary>
		/// Marks the form as matching the database: saved text color, both save buttons off, and
		/// Delete and Advanced on only when a group is selected.
		/// </summary>
		private void CustomerGroupSaved()
		{
			textBoxName.ForeColor = colorSavedText;
			textBoxOther.ForeColor = colorSavedText;
			buttonSaveNew.Enabled = false;
			buttonSaveChanges.Enabled = false;

			if (currentCustomerGroup == "")
			{
				buttonDelete.Enabled = false;
				buttonAdvanced.Enabled = false;
			}
			else
			{
				buttonDelete.Enabled = true;
				buttonAdvanced.Enabled = true;
			}
		}

		/// <summary>
		/// Returns the ID of the first company whose Name exactly equals the given text. It returns
		/// "-1" when none matches and "" after reporting an SqlException. The returns inside try
		/// still pass through finally, so the connection is closed.
		/// </summary>
		private string GetCompanyID(string name)
		{
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			try
			{
// Check in Company
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = CommandType.Text;

				string sqlStringString = "";
				sqlStringString = "SELECT CompanyID FROM Company WHERE Name = @Name";
				databaseCommand.CommandText = string.Format(sqlStringString, Name);
				// A null name is sent as an empty string.
				databaseCommand.Parameters.AddWithValue("@Name", name ?? "");
				databaseConnection.Open();
				SqlDataReader databaseReader = databaseCommand.ExecuteReader();

				if (databaseReader.HasRows)
				{
					databaseReader.Read();
					
					return databaseReader["CompanyID"].ToString();
				}
				else
					return "-1";
			}
			catch (SqlException databaseConnectionException)
			{
				SqlExceptionError(databaseConnectionException);
				return "";
			}
			finally
			{
				databaseConnection.Close();
			}
		}

		/// <summary>
		/// Rebuilds the combo with strAll as the first entry, followed by active company names in
		/// ascending order.
		/// </summary>
		private void UpdateCompanyList()
		{
			comboBoxCompany.Items.Clear();
			comboBoxCompany.Items.Add(strAll);

			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			ProcessStart();

			try
			{
// Get Company
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = CommandType.Text;

				string sqlStringString = "";
				sqlStringString = "SELECT Name FROM Company WHERE Active = 'True' ORDER BY Name ASC";
				databaseCommand.CommandText = string.Format(sqlStringString, Name);
				databaseConnection.Open();
				SqlDataReader databaseReader = databaseCommand.ExecuteReader();

				if (databaseReader.HasRows)
				{
					while (databaseReader.Read())
					{
						comboBoxCompany.Items.Add(databaseReader["Name"].ToString());
					}
				}
			}
			catch (SqlException databaseConnectionException)
			{
				SqlExceptionError(databaseConnectionException);
				// After an SQL error the combo holds only strAll, and ProcessStop is not called.
				return;
			}
			finally
			{
				databaseConnection.Close();
			}

			ProcessStop();
		}

		/// <summary>
		/// Rebuilds the list from the active groups, sorted by name. Clearing the list first drops
		/// any selection, so no item is selected afterwards.
		/// </summary>
		private void UpdateCustomerGroupList()
		{
			listViewCustomerGroup.Items.Clear();

			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			ProcessStart();

			try
			{
// Get Customer Groups
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = CommandType.Text;

				string sqlStringString = "";
				sqlStringString = "SELECT Name FROM CustomerGroup WHERE Active = 'True' ORDER BY Name ASC";
				databaseCommand.CommandText = string.Format(sqlStringString, Name);
				databaseConnection.Open();
				SqlDataReader databaseReader = databaseCommand.ExecuteReader();

				if (databaseReader.HasRows)
				{
					while (databaseReader.Read())
					{
						CustomerGroupAddItem(databaseReader["Name"].ToString());
					}
				}
			}
			catch (SqlException databaseConnectionException)
			{
				SqlExceptionError(databaseConnectionException);
				return;
			}
			finally
			{
				databaseConnection.Close();
			}

			ProcessStop();
		}

		/// <summary>
		/// Returns true if any active group matches the WHERE fragment. It returns false both when
		/// nothing matches and after an SqlException, so a failed check lets the save go on to the
		/// UPDATE.
		/// </summary>
		private bool CheckIfExistCustomerGroup(string sqlString)
		{
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			try
			{
// Read data from Customer Group
				SqlCommand databaseCommand = new SqlCommand();
				databaseCommand.Connection = databaseConnection;
				databaseCommand.CommandType = CommandType.Text;

				string sqlStringString = "";
				sqlStringString = "SELECT Name FROM CustomerGroup WHERE Active = 'True' AND " + sqlString;
				databaseCommand.CommandText = sqlStringString;
				databaseConnection.Open();
				SqlDataReader databaseReader = databaseCommand.ExecuteReader();

				if (databaseReader.HasRows)
				{
					databaseReader.Read();

					databaseReader["Name"].ToString();

					// The connection is closed here and again in finally; calling Close on a
					// closed SqlConnection does nothing.
					databaseConnection.Close();
					return true;
				}
				else
				{
					databaseConnection.Close();
					return false;
				}
			}
			catch (SqlException databaseConnectionException)
			{
				SqlExceptionError(databaseConnectionException);
				return false;
			}
			finally
			{
				databaseConnection.Close();
			}
		}

		/// <summary>
		/// Writes six length-prefixed strings: a tag, X, Y, width, height and the Name column
		/// width, with the numbers stored as text. FileMode.Create replaces any earlier content. It
		/// retries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between tries, and
		/// returns false if every try fails.
		/// </summary>
		private bool SaveCustomerGroupForm()
		{
			BinaryWriter oBinaryWriter;
			FileStream oFileStream = null;

			int saveAttempts = 0;
			while (saveAttempts < maxSaveAttempts)
			{
				try
				{
					oFileStream = new FileStream(formDirectory + "CustomerGroup.frm", FileMode.Create);
					oBinaryWriter = new BinaryWriter(oFileStream);
				
					oBinaryWriter.Write("CustomerGroup");
					oBinaryWriter.Write(Location.X.ToString());
					oBinaryWriter.Write(Location.Y.ToString());
					oBinaryWriter.Write(Size.Width.ToString());
					oBinaryWriter.Write(Size.Height.ToString());
					oBinaryWriter.Write(columnHeaderName.Width.ToString());

					oFileStream.Close();
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						// oFileStream is still null if the FileStream constructor threw; the empty
						// inner catch absorbs that failed Close.
						oFileStream.Close();
					}
					catch (Exception closeException)
					{
					}

					Thread.Sleep(timeBetweenSaveLoad);
				}
				saveAttempts ++;
			}
			// This is reached only after every attempt has failed, so oFileStream is either null
			// or already closed.
			try
			{
				oFileStream.Close();
			}
			catch (Exception exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Reads the values back in the order SaveCustomerGroupForm wrote them and skips the tag. A
		/// missing file returns false at once. Other failures, such as bad text or values outside
		/// the Int16 range of -32768 to 32767, are retried up to maxLoadAttempts times. Location
		/// can already be applied when a later read fails.
		/// </summary>
		private bool LoadCustomerGroupForm()
		{
			BinaryReader oBinaryReader;
			FileStream oFileStream = null;

			int loadAttempts = 0;
			while (loadAttempts < maxLoadAttempts)
			{
				try
				{
					oFileStream = new FileStream(formDirectory + "CustomerGroup.frm", FileMode.Open, FileAccess.Read);
					oBinaryReader = new BinaryReader(oFileStream);
				
					oBinaryReader.ReadString();
					Location = new Point(Convert.ToInt16(oBinaryReader.ReadString()), Convert.ToInt16(oBinaryReader.ReadString()));
					// The Size is built from a Point whose X is the width and whose Y is the
					// height.
					Size = new Size(new Point(Convert.ToInt16(oBinaryReader.ReadString()), Convert.ToInt16(oBinaryReader.ReadString())));
					columnHeaderName.Width = Convert.ToInt16(oBinaryReader.ReadString());

					oFileStream.Close();
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						oFileStream.Close();
					}
					catch (Exception closeException)
					{
					}
					
					if (exception is FileNotFoundException)
						return false;

					Thread.Sleep(timeBetweenSaveLoad);
				}
				loadAttempts ++;
			}
			return false;
		}

		/// <summary>
		/// var_width and var_height are how far the window exceeds a base layout of 447 by 308
		/// units, scaled by autoScaleRatio, minus half of autoScaleExtra. The right-hand buttons
		/// move by the full var_width. The middle column moves by half of it, and the name box and
		/// company combo grow by that half, capped at 180 scaled units.
		/// </summary>
		private void CustomerGroupResizeForm()
		{
			Int32 var_width;
			Int32 var_width2;
			Int32 var_height;
			Int16 var_width_div_2;
			// Example with ratio 1 and no extra: a width of 647 gives var_width 200, var_width2
			// 100 and var_width_div_2 100. A width of 847 gives 400 and 200, and the cap then
			// limits var_width_div_2 to 180.
			var_width = Size.Width - Convert.ToInt32(autoScaleRatioX * 447) - Convert.ToInt32(autoScaleExtraX * 0.5);
			var_height = Size.Height - Convert.ToInt32(autoScaleRatioY * 308) - Convert.ToInt32(autoScaleExtraY * 0.5);
			
			var_width2 = var_width/2;
			var_width_div_2 = (Int16) var_width2;
			// The cap limits growth only; a window smaller than the base makes these values
			// negative, and the controls shrink.
			if (var_width_div_2 > Convert.ToInt32(autoScaleRatioX * 180))
				var_width_div_2 = (Int16) Convert.ToInt32(autoScaleRatioX * 180);

//Buttons, on the right side
			buttonSaveNew.Location = new Point(Convert.ToInt32(autoScaleRatioX * 333) + var_width, Convert.ToInt32(autoScaleRatioY * 12));
			buttonSaveChanges.Location = new Point(Convert.ToInt32(autoScaleRatioX * 333) + var_width, Convert.ToInt32(autoScaleRatioY * 41));
			buttonDelete.Location = new Point(Convert.ToInt32(autoScaleRatioX * 333) + var_width, Convert.ToInt32(autoScaleRatioY * 70));
			buttonClear.Location = new Point(Convert.ToInt32(autoScaleRatioX * 333) + var_width, Convert.ToInt32(autoScaleRatioY * 99));
			buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 333) + var_width, Convert.ToInt32(autoScaleRatioY * 235) + var_height);

// Button(s) on left side
			buttonAdvanced.Location = new Point(Convert.ToInt32(autoScaleRatioX * 233) + var_width2, Convert.ToInt32(autoScaleRatioY * 99));
// List box
			listViewCustomerGroup.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 150) + var_width2, Convert.ToInt32(autoScaleRatioY * 239) + var_height));
// Text/List boxes under 'SelectCustomerGroup'
			
			labelName.Location = new Point(Convert.ToInt32(autoScaleRatioX * 168) + var_width2, Convert.ToInt32(autoScaleRatioY * 137));
			textBoxName.Location = new Point(Convert.ToInt32(autoScaleRatioX * 250) + var_width2, Convert.ToInt32(autoScaleRatioY * 134));
			textBoxName.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 169) + var_width_div_2, Convert.ToInt32(autoScaleRatioY * 20)));
			
			
			labelOther.Location = new Point(Convert.ToInt32(autoScaleRatioX * 168) + var_width2, Convert.ToInt32(autoScaleRatioY * 190));
			textBoxOther.Location = new Point(Convert.ToInt32(autoScaleRatioX * 250) + var_width2, Convert.ToInt32(autoScaleRatioY * 187));
			// The Other box grows by the uncapped half width and by the full extra height, so it
			// takes up the spare space.
			textBoxOther.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 169) + var_width2, Convert.ToInt32(autoScaleRatioY * 35) + var_height));

			labelCompany.Location = new Point(Convert.ToInt32(autoScaleRatioX * 168) + var_width2, Convert.ToInt32(autoScaleRatioY * 164));
			comboBoxCompany.Location = new Point(Convert.ToInt32(autoScaleRatioX * 250) + var_width2, Convert.ToInt32(autoScaleRatioY * 160));
			comboBoxCompany.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 169) + var_width_div_2, Convert.ToInt32(autoScaleRatioY * 21) + var_height));
		}

		/// <summary>
		/// Colors a text box after an edit. While boolChangeText is false, as during
		/// LoadSelectedCustomerGroup, the box keeps the saved color. Otherwise it gets the changed
		/// color and a tooltip from SetControlToolTip.
		/// </summary>
		private void ValidateTextBoxChange(TextBox textBox)
		{
			if (boolChangeText == false)
				textBox.ForeColor = colorSavedText;
			else{
				textBox.ForeColor = colorChangedText;
				SetControlToolTip(toolTip, textBox);
			}
		}

		/// <summary>
		/// Runs on every size change, including when LoadCustomerGroupForm sets Size, so the layout
		/// follows the restored window size.
		/// </summary>
		private void CustomerGroup_SizeChanged(object sender, EventArgs e)
		{
			CustomerGroupResizeForm();
		}
	}
}
