/*
 * Maintains VAT rates in the Vat table. It lists active rates by name, loads one into the edit
 * fields, updates it with a parameterized UPDATE, and soft-deletes it by setting Active to
 * 'False'. The field currentVat holds the VatID of the loaded row and is the target of every save
 * and delete. The field boolChangeText is false while code fills the fields, so change handlers
 * colour them as saved rather than edited. The file also saves and restores window geometry in a
 * Vat.frm file, lays out controls on resize, and sets captions for the chosen language.
 */
namespace Ekonomi
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.IO;
	using System.Threading;
	using System.Windows.Forms;

	public partial class Vat : Form
	{
		/// <summary>
		/// Updates the loaded row from the form fields. It first rejects a name that another active
		/// row already uses. The duplicate check excludes the row itself by VatID, so saving
		/// without renaming passes. An empty designation shows a message and no update is made.
		/// </summary>
		private void VatSaveChanges()
		{
			bool flag = true;
			string text2;
			// Builds the WHERE fragment that CheckIfExistVat appends to its query. Single quotes
			// are doubled so that a name such as O'Neil becomes O''Neil inside the SQL literal.
			string text = "Text = '" + textBoxText.Text.Trim().Replace("'", "''") + "' AND VatID != '" + currentVat + "'";
			if (CheckIfExistVat(text) == flag)
			{
				// Any language code other than en, no, de or fi falls through to the last text in
				// the chain.
				text2 = selectedLanguage == "en" ? "A VAT rate with the same name already exists." : (selectedLanguage == "no" ? "En momssats med samme navn eksisterer allerede." : (selectedLanguage == "de" ? "En momssats med samme navn eksisterer allerede." : (selectedLanguage == "fi" ? "Yhtä samaa arvonlisäverokantaa on jo olemassa." : "En momssats med samma benämning existerar redan.")));
				MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				ProcessStart();
				if (!string.IsNullOrEmpty(textBoxText.Text.Trim()))
				{
					SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
					try
					{
						string str3 = "UPDATE Vat SET Text = @Text, Vat = @Vat, AccountID_Sale = @AccountID_Sale, AccountID_SaleVatFree = @AccountID_SaleVatFree, AccountID_Vat = @AccountID_Vat, AccountID_SaleVatFreeEU = @AccountID_SaleVatFreeEU, AccountID_SaleVatFreeNotEU = @AccountID_SaleVatFreeNotEU, ROT = @ROT, RUT = @RUT, DateModified = @DateModified, UserModified = @UserModified WHERE VatID = @VatID";
						SqlCommand command = new SqlCommand
						{
							Connection = connection2,
							CommandType = CommandType.Text,
							CommandText = string.Format(str3, this.Name)
						};
						command.Parameters.AddWithValue("@Text", textBoxText.Text);
						// A comma decimal separator is turned into a period, so "25,5" is sent as
						// "25.5".
						command.Parameters.AddWithValue("@Vat", textBoxVat.Text.Replace(",", "."));
						// The combo boxes show account numbers, which are mapped back to
						// VerificationAccountID values before storing. A null lookup result is
						// stored as an empty string.
						command.Parameters.AddWithValue("@AccountID_Sale", GetVerificationAccountIDFromNumber(comboBoxAccountSale.Text) ?? "");
						command.Parameters.AddWithValue("@AccountID_SaleVatFree", GetVerificationAccountIDFromNumber(comboBoxAccountSaleVatFree.Text) ?? "");
						command.Parameters.AddWithValue("@AccountID_Vat", GetVerificationAccountIDFromNumber(comboBoxAccountVat.Text) ?? "");
						command.Parameters.AddWithValue("@AccountID_SaleVatFreeEU", GetVerificationAccountIDFromNumber(comboBoxAccountSaleVatFreeEU.Text) ?? "");
						command.Parameters.AddWithValue("@AccountID_SaleVatFreeNotEU", GetVerificationAccountIDFromNumber(comboBoxAccountSaleVatFreeNotEU.Text) ?? "");
						// The check states are stored as the text "True" or "False", which
						// LoadSelectedVat reads back with Convert.ToBoolean.
						command.Parameters.AddWithValue("@ROT", checkBoxRot.Checked.ToString());
						command.Parameters.AddWithValue("@RUT", checkBoxRut.Checked.ToString());
						DateTime now = DateTime.Now;
						command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
						command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						command.Parameters.AddWithValue("@VatID", currentVat ?? "");
						connection2.Open();
						int num2 = command.ExecuteNonQuery();
					}
					catch (SqlException exception2)
					{
						// On a SQL error the method returns before VatSaved, the list refresh and
						// the log entry, so the fields keep their changed colouring.
						SqlExceptionError(exception2);
						return;
					}
					finally
					{
						connection2.Close();
					}
					// Once the update succeeds, the method resets colours and buttons, rebuilds
					// the list, then logs the update against the VatID that was saved.
					VatSaved();
					UpdateVatList();
					InsertLogEntry(SqlTransactionType.Update, "Vat", currentVat);
					ProcessStop();
				}
				else
				{
					text2 = selectedLanguage == "en" ? "The 'Designation' field must have a value." : (selectedLanguage == "no" ? "Feltet 'Betegnelse' må ha en verdi." : (selectedLanguage == "de" ? "Feltet 'Betegnelse' skal have en værdi." : (selectedLanguage == "fi" ? "Kenttään 'Nimitys' on oltava arvo." : "Fältet 'Benämning' måste ha ett värde.")));
					ProcessStop();
					MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// Appends one list row showing the given text. SelectVat later finds the chosen rate by
		/// matching this text.
		/// </summary>
		private void VatAddItem(string text)
		{
			ListViewItem item = new ListViewItem
			{
				Text = text
			};
			listViewVat.Items.Add(item);
			if (item is IDisposable)
			{
				((IDisposable)item).Dispose();
			}
		}

		/// <summary>
		/// Soft-deletes the loaded rate by setting Active to 'False' rather than removing the row.
		/// Every query in this file filters on Active = 'True', so the rate drops out of the list
		/// and out of lookups. When no rate is loaded (currentVat empty), nothing happens.
		/// </summary>
		private void VatDelete()
		{
			bool flag = true;
			if (!string.IsNullOrEmpty(currentVat))
			{
				string text;
				SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
				// The confirmation is asked only when boolMessageDelete is true. Answering No
				// returns before any database change.
				if (boolMessageDelete == flag)
				{
					text = selectedLanguage == "en" ? "Do you want to delete this VAT rate?" : (selectedLanguage == "no" ? "Vil du slette denne momssats?" : (selectedLanguage == "de" ? "Vil du slette denne momssats?" : (selectedLanguage == "fi" ? "Haluatko poistaa tämän arvonlisäverokannan?" : "Vill du ta bort denna momssats?")));
					if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
					{
						return;
					}
				}
				ProcessStart();
				try
				{
					string str2 = "UPDATE Vat SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified  WHERE VatID = @VatID";
					SqlCommand command = new SqlCommand
					{
						Connection = connection2,
						CommandType = CommandType.Text,
						CommandText = string.Format(str2, this.Name)
					};
					command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
					DateTime now = DateTime.Now;
					command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
					command.Parameters.AddWithValue("@VatID", currentVat);
					connection2.Open();
					int num2 = command.ExecuteNonQuery();
				}
				catch (SqlException exception2)
				{
					SqlExceptionError(exception2);
					return;
				}
				finally
				{
					connection2.Close();
				}
				// The log entry must be written before VatClear, because VatClear resets
				// currentVat to "" and the entry needs the deleted VatID.
				UpdateVatList();
				InsertLogEntry(SqlTransactionType.Delete, "Vat", currentVat);
				VatClear();
				ProcessStop();
			}
		}

		/// <summary>
		/// Empties the edit fields, disables the save and delete buttons, and clears currentVat so
		/// a later save or delete has no target row.
		/// </summary>
		private void VatClear()
		{
			textBoxText.Text = "";
			textBoxVat.Text = "";
			comboBoxAccountSale.Text = "";
			comboBoxAccountSaleVatFree.Text = "";
			comboBoxAccountVat.Text = "";
			checkBoxRot.Checked = false;
			checkBoxRut.Checked = false;
			buttonSaveNew.Enabled = false;
			buttonSaveChanges.Enabled = false;
			buttonDelete.Enabled = false;
			currentVat = "";
		}

		/// <summary>
		/// Scans the list for the first selected item and loads the active row whose Text equals
		/// that item's text. If nothing is selected, the index ends equal to the count and nothing
		/// is loaded. The match relies on names being unique among active rows, which
		/// VatSaveChanges checks against other rows.
		/// </summary>
		private void SelectVat()
		{
			bool flag = true;
			int index = 0;
			if (0 < listViewVat.Items.Count)
			{
				while (index < listViewVat.Items.Count && listViewVat.Items[index].Selected != flag)
				{
					index++;
				}
				if (index < listViewVat.Items.Count)
				{
					LoadSelectedVat("Vat.Text = '" + listViewVat.Items[index].Text.Replace("'", "''") + "'");
				}
			}
		}

		/// <summary>
		/// Fills the form from the first active row that matches the caller's WHERE fragment.
		/// boolChangeText is false while the fields are set, so their change handlers mark them as
		/// saved, and it is set back to true at the end. Account IDs are turned into account
		/// numbers for display. A null ROT or RUT value leaves the check box unchecked.
		/// </summary>
		private void LoadSelectedVat(string sqlString)
		{
			SqlDataReader reader;
			SqlCommand command;
			SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
			boolChangeText = false;
			ProcessStart();
			try
			{
				command = new SqlCommand
				{
					Connection = connection2,
					CommandType = CommandType.Text,
					CommandText = "SELECT Vat.VatID,Vat.Text,Vat.Vat,Vat.AccountID_Sale,Vat.AccountID_SaleVatFree,Vat.AccountID_Vat,Vat.AccountID_SaleVatFreeEU,Vat.AccountID_SaleVatFreeNotEU,Vat.ROT,Vat.RUT FROM Vat WHERE  Active = 'True' AND " + sqlString
				};
				connection2.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					// Only the first matching row is read; any further matches are ignored.
					reader.Read();
					currentVat = reader["VatID"].ToString();
					textBoxText.Text = reader["Text"].ToString();
					textBoxVat.Text = reader["Vat"].ToString();
					comboBoxAccountSale.Text = GetNumberFromVerificationAccountID(reader["AccountID_Sale"].ToString());
					comboBoxAccountSaleVatFree.Text = GetNumberFromVerificationAccountID(reader["AccountID_SaleVatFree"].ToString());
					comboBoxAccountVat.Text = GetNumberFromVerificationAccountID(reader["AccountID_Vat"].ToString());
					comboBoxAccountSaleVatFreeEU.Text = GetNumberFromVerificationAccountID(reader["AccountID_SaleVatFreeEU"].ToString());
					comboBoxAccountSaleVatFreeNotEU.Text = GetNumberFromVerificationAccountID(reader["AccountID_SaleVatFreeNotEU"].ToString());
					checkBoxRot.Checked = !(reader["ROT"] is DBNull) && Convert.ToBoolean(reader["ROT"]);
					checkBoxRut.Checked = !(reader["RUT"] is DBNull) && Convert.ToBoolean(reader["RUT"]);
				}
				else
				{
					// When no row matches, this English-only message is shown. The method then
					// still enables Delete and calls VatSaved with the previous currentVat.
					MessageBox.Show("Could not find the selected Vat", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (SqlException exception2)
			{
				SqlExceptionError(exception2);
				return;
			}
			finally
			{
				connection2.Close();
			}
			// VatSaved sets Delete again from currentVat, so its final state depends on whether a
			// row is loaded.
			buttonDelete.Enabled = true;
			VatSaved();
			boolChangeText = true;
			ProcessStop();
		}

		/// <summary>
		/// Maps a VerificationAccountID to the Number of the active account with that ID. It
		/// returns "" for an empty id, when no row matches, or after a SQL error has been reported.
		/// For example, an id of "" returns "" without running any query.
		/// </summary>
		private string GetNumberFromVerificationAccountID(string id)
		{
			SqlDataReader reader;
			if (id != "")
			{
				SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
				try
				{
					SqlCommand command = new SqlCommand
					{
						Connection = connection2,
						CommandType = CommandType.Text,
						CommandText = string.Format("SELECT Number FROM VerificationAccount WHERE Active = 'True' AND VerificationAccountID = @VerificationAccountID", this.Name)
					};
					command.Parameters.AddWithValue("@VerificationAccountID", (object)id ?? DBNull.Value);
					connection2.Open();
					reader = command.ExecuteReader();
					if (reader.HasRows)
					{
						reader.Read();
						// Returning from inside the try block still runs the finally block, so the
						// connection is closed.
						return reader["Number"].ToString();
					}
				}
				catch (SqlException exception3)
				{
					SqlExceptionError(exception3);
				}
				finally
				{
					connection2.Close();
				}
			}
			return "";
		}

		/// <summary>
		/// Marks every field with the saved colour and disables both save buttons until the next
		/// edit. Delete is enabled only when a rate is loaded. ValidateForm then reapplies the rule
		/// that enables or disables accounts by VAT percentage. The EnabledChanged handlers can
		/// force these buttons back off, depending on the user's rights.
		/// </summary>
		private void VatSaved()
		{
			textBoxText.ForeColor = colorSavedText;
			textBoxVat.ForeColor = colorSavedText;
			comboBoxAccountSale.ForeColor = colorSavedText;
			comboBoxAccountSaleVatFree.ForeColor = colorSavedText;
			comboBoxAccountVat.ForeColor = colorSavedText;
			checkBoxRot.ForeColor = colorSavedText;
			checkBoxRut.ForeColor = colorSavedText;
			buttonSaveNew.Enabled = false;
			buttonSaveChanges.Enabled = false;
			if (currentVat == "")
			{
				buttonDelete.Enabled = false;
			}
			else
			{
				buttonDelete.Enabled = true;
			}
			ValidateForm();
		}

		/// <summary>
		/// Clears the list and refills it with the names of all active rates, sorted ascending.
		/// </summary>
		private void UpdateVatList()
		{
			listViewVat.Items.Clear();
			SqlDataReader reader;
			SqlCommand command;
			SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
			ProcessStart();
			try
			{
				// string.Format with no placeholders returns the text unchanged, so this.Name does
				// not appear in the query.
				string text = "SELECT Text FROM Vat WHERE Active = 'True' ORDER BY Text ASC";
				command = new SqlCommand
				{
					Connection = connection2,
					CommandType = CommandType.Text,
					CommandText = string.Format(text, this.Name)
				};
				connection2.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						VatAddItem(reader["Text"].ToString());
					}
				}
			}
			catch (SqlException exception2)
			{
				SqlExceptionError(exception2);
				return;
			}
			finally
			{
				connection2.Close();
			}
			ProcessStop();
		}

		/// <summary>
		/// Returns true when any active row matches the fragment. It returns false when none
		/// matches, or after reporting a SQL error. The early Close calls are followed by the one
		/// in finally; closing an already closed SqlConnection has no effect.
		/// </summary>
		private bool CheckIfExistVat(string sqlString)
		{
			bool flag;
			SqlDataReader reader;
			SqlCommand command;
			SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
			try
			{
				command = new SqlCommand
				{
					Connection = connection2,
					CommandType = CommandType.Text,
					CommandText = "SELECT Text FROM Vat WHERE Active = 'True' AND " + sqlString
				};
				connection2.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					reader["Text"].ToString();
					connection2.Close();
					return true;
				}
				connection2.Close();
				return false;
			}
			catch (SqlException exception2)
			{
				SqlExceptionError(exception2);
				flag = false;
			}
			finally
			{
				connection2.Close();
			}
			return flag;
		}

		/// <summary>
		/// Writes the window geometry to Vat.frm in formDirectory as length-prefixed strings: a
		/// "Vat" tag, then X, Y, width, height and column width. LoadVatForm reads them in this
		/// same order. FileMode.Create overwrites any existing file. Each failed attempt sleeps
		/// timeBetweenSaveLoad before retrying, up to maxSaveAttempts times, and false is returned
		/// if every attempt fails.
		/// </summary>
		private bool SaveVatForm()
		{
			BinaryWriter writer;
			FileStream output = null;
			int num2 = 0;
			while (num2 < maxSaveAttempts)
			{
				try
				{
					output = new FileStream(formDirectory + @"Vat.frm", FileMode.Create);
					writer = new BinaryWriter(output);
					writer.Write("Vat");
					writer.Write(Location.X.ToString());
					writer.Write(Location.Y.ToString());
					writer.Write(Size.Width.ToString());
					writer.Write(Size.Height.ToString());
					writer.Write(columnHeaderText.Width.ToString());
					output.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// If the FileStream constructor threw on the first attempt, output is
						// still null and the resulting exception is swallowed by the inner catch.
						output.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				num2++;
			}
			try
			{
				output.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads back the values written by SaveVatForm, skipping the tag. A missing file returns
		/// false at once, without retrying. Other failures, such as a locked file or a malformed
		/// number, are retried up to maxLoadAttempts times.
		/// </summary>
		private bool LoadVatForm()
		{
			BinaryReader reader;
			FileStream input = null;
			int num2 = 0;
			while (num2 < maxLoadAttempts)
			{
				try
				{
					input = new FileStream(formDirectory + @"Vat.frm", FileMode.Open, FileAccess.Read);
					reader = new BinaryReader(input);
					reader.ReadString();
					// Convert.ToInt16 limits each value to -32768..32767. A value outside that
					// range throws OverflowException and is retried like any other failure.
					Location = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					Size = new Size(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					columnHeaderText.Width = Convert.ToInt16(reader.ReadString());
					input.Close();
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						input.Close();
					}
					catch (Exception)
					{
					}
					if (exception is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				num2++;
			}
			return false;
		}

		/// <summary>
		/// Spreads the space beyond the base layout among the controls. num is the extra width and
		/// num2 the extra height. Two thirds of num (num3), capped at 300 scaled, widens the group
		/// box and the text box; the rest (num4) widens the list and shifts the group box right.
		/// The buttons move right by the whole of num. Example with both ratios 1 and both extras
		/// 0, at width 1096: num = 600 and num3 = 400, capped to 300, so num4 = 300. The group box
		/// is then 619 wide at x 449, the list 431 wide, and the buttons at x 982.
		/// </summary>
		private void VatResizeForm()
		{
			int num = (Size.Width - Convert.ToInt32((double)(autoScaleRatioX * 496.0))) - Convert.ToInt32((double)(autoScaleExtraX * 0.5));
			int num2 = (Size.Height - Convert.ToInt32((double)(autoScaleRatioY * 470.0))) - Convert.ToInt32((double)(autoScaleExtraY * 0.5));
			int num3 = (num * 2) / 3;
			if (num3 > Convert.ToInt32((double)(autoScaleRatioX * 300.0)))
			{
				num3 = Convert.ToInt32((double)(autoScaleRatioX * 300.0));
			}
			int num4 = num - num3;
			Size size = new Size(Convert.ToInt32((double)(autoScaleRatioX * 319.0)) + num3, Convert.ToInt32((double)(autoScaleRatioY * 263.0)) + num2);
			groupBox.Size = size;
			Point point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 149.0)) + num4, Convert.ToInt32((double)(autoScaleRatioY * 128.0)));
			groupBox.Location = point;
			point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 382.0)) + num, Convert.ToInt32((double)(autoScaleRatioY * 12.0)));
			buttonSaveNew.Location = point;
			point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 382.0)) + num, Convert.ToInt32((double)(autoScaleRatioY * 41.0)));
			buttonSaveChanges.Location = point;
			point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 382.0)) + num, Convert.ToInt32((double)(autoScaleRatioY * 70.0)));
			buttonDelete.Location = point;
			point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 382.0)) + num, Convert.ToInt32((double)(autoScaleRatioY * 99.0)));
			buttonClear.Location = point;
			point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 382.0)) + num, Convert.ToInt32((double)(autoScaleRatioY * 397.0)) + num2);
			buttonClose.Location = point;
			point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 131.0)) + num4, Convert.ToInt32((double)(autoScaleRatioY * 379.0)) + num2);
			// A Size built from a Point takes X as its width and Y as its height.
			size = new Size(point);
			listViewVat.Size = size;
			point = new Point(Convert.ToInt32((double)(autoScaleRatioX * 154.0)) + num3, Convert.ToInt32((double)(autoScaleRatioY * 20.0)));
			size = new Size(point);
			textBoxText.Size = size;
		}

		/// <summary>
		/// Applies the changed colour and the tooltip only when boolChangeText is true, that is,
		/// for user edits rather than loading.
		/// </summary>
		private void ValidateTextBoxChange(TextBox textBox)
		{
			if (!boolChangeText)
			{
				textBox.ForeColor = colorSavedText;
			}
			else
			{
				textBox.ForeColor = colorChangedText;
				SetControlToolTip(toolTip, textBox);
			}
		}

		private void Vat_SizeChanged(object sender, EventArgs e)
		{
			VatResizeForm();
		}

		/// <summary>
		/// Whenever Enabled changes, the button is turned back off if the logged-in user's right is
		/// 0, overruling any code that enabled it. Setting false while already false raises no
		/// further event.
		/// </summary>
		private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
		{
			if (loggedInUser.CustomerSaveNew == 0)
			{
				buttonSaveNew.Enabled = false;
			}
		}

		private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
		{
			if (loggedInUser.CustomerSaveChanges == 0)
			{
				buttonSaveChanges.Enabled = false;
			}
		}

		private void buttonDelete_EnabledChanged(object sender, EventArgs e)
		{
			if (loggedInUser.CustomerDelete == 0)
			{
				buttonDelete.Enabled = false;
			}
		}

		/// <summary>
		/// Both check boxes mark themselves as changed, then call the shared VatTextBoxChanged
		/// handler.
		/// </summary>
		private void checkBoxRut_CheckedChanged(object sender, EventArgs e)
		{
			ValidateCheckBoxChange(checkBoxRut);
			VatTextBoxChanged();
		}

		private void checkBoxRot_CheckedChanged(object sender, EventArgs e)
		{
			ValidateCheckBoxChange(checkBoxRot);
			VatTextBoxChanged();
		}

		/// <summary>
		/// On leaving the VAT field, its text is normalized through GetDoubleFromString, and the
		/// account combos are then re-evaluated.
		/// </summary>
		private void textBoxVat_Leave(object sender, EventArgs e)
		{
			textBoxVat.Text = GetDoubleFromString(textBoxVat.Text, false, 9999.0);
			ValidateForm();
		}

		private void ValidateCheckBoxChange(CheckBox checkBoxName)
		{
			if (!boolChangeText)
			{
				checkBoxName.ForeColor = colorSavedText;
			}
			else
			{
				checkBoxName.ForeColor = colorChangedText;
			}
		}

		/// <summary>
		/// Removes commas and periods and parses what remains as an integer. A nonzero result
		/// enables the four VAT-related account combos; zero, empty or unparsable text clears and
		/// disables them. For example, "25,5" becomes "255" and enables them, "0.00" becomes "000",
		/// which is 0, and "abc" throws and counts as 0. The sales account combo is never affected.
		/// </summary>
		private void ValidateForm()
		{
			int num;
			string str2 = "";
			string text3 = textBoxVat.Text.Trim().Replace(",", str2).Replace(".", str2);
			if (text3 != "")
			{
				try
				{
					num = Convert.ToInt32(text3);
				}
				catch (Exception)
				{
					num = 0;
				}
			}
			else
			{
				num = 0;
			}
			if (num != 0)
			{
				comboBoxAccountVat.Enabled = true;
				comboBoxAccountSaleVatFree.Enabled = true;
				comboBoxAccountSaleVatFreeEU.Enabled = true;
				comboBoxAccountSaleVatFreeNotEU.Enabled = true;
			}
			else
			{
				comboBoxAccountVat.Text = "";
				comboBoxAccountVat.Enabled = false;
				comboBoxAccountSaleVatFree.Text = "";
				comboBoxAccountSaleVatFree.Enabled = false;
				comboBoxAccountSaleVatFreeEU.Text = "";
				comboBoxAccountSaleVatFreeEU.Enabled = false;
				comboBoxAccountSaleVatFreeNotEU.Text = "";
				comboBoxAccountSaleVatFreeNotEU.Enabled = false;
			}
		}

		/// <summary>
		/// Sets every caption for en, no, de or fi, and any other code gets the last branch. The
		/// parameter shadows the field of the same name, so this method does not change the stored
		/// language.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				buttonClose.Text = "Close";
				labelText.Text = "Designation";
				buttonClear.Text = "Clear";
				buttonDelete.Text = "Delete";
				buttonSaveChanges.Text = "Save Changes";
				buttonSaveNew.Text = "Save New";
				columnHeaderText.Text = "Designation";
				labelVat.Text = "VAT (%)";
				labelAccountSale.Text = "Account sale";
				labelAccountVat.Text = "Account VAT";
				labelAccountsaleVatFree.Text = "Account sale, VAT-free, country of residence";
				checkBoxRut.Text = "RUT";
				checkBoxRot.Text = "ROT";
				groupBox.Text = "VAT-rate";
				labelAccountsaleVatFreeNotEU.Text = "Account sale, VAT-free, non-EU";
				labelAccountsaleVatFreeEU.Text = "Account sale, VAT-free, EU";
				this.Text = "VAT-rate";
			}
			else if (selectedLanguage == "no")
			{
				buttonClose.Text = "Lukk";
				labelText.Text = "Betegnelse";
				buttonClear.Text = "Tøm";
				buttonDelete.Text = "Slett";
				buttonSaveChanges.Text = "Lagre Endring";
				buttonSaveNew.Text = "Lagre Ny";
				columnHeaderText.Text = "Betegnelse";
				labelVat.Text = "Moms (%)";
				labelAccountSale.Text = "Konto salg";
				labelAccountVat.Text = "Konto MVA";
				labelAccountsaleVatFree.Text = "Konto salg, momsfri, bostedsland";
				checkBoxRut.Text = "RUT";
				checkBoxRot.Text = "ROT";
				groupBox.Text = "Momssats";
				labelAccountsaleVatFreeNotEU.Text = "Konto salg, momsfri, utenfor EU";
				labelAccountsaleVatFreeEU.Text = "Konto salg, momsfri, EU";
				this.Text = "Momssats";
			}
			else if (selectedLanguage == "de")
			{
				buttonClose.Text = "Lukk";
				labelText.Text = "Betegnelse";
				buttonClear.Text = "Tøm";
				buttonDelete.Text = "Slet";
				buttonSaveChanges.Text = "Gem Ændring";
				buttonSaveNew.Text = "Gem Ny";
				columnHeaderText.Text = "Betegnelse";
				labelVat.Text = "Moms (%)";
				labelAccountSale.Text = "Konto salg";
				labelAccountVat.Text = "Konto moms";
				labelAccountsaleVatFree.Text = "Konto salg, momsfri, bopælsland";
				checkBoxRut.Text = "RUT";
				checkBoxRot.Text = "ROT";
				groupBox.Text = "Momssats";
				labelAccountsaleVatFreeNotEU.Text = "Konto salg, momsfri, udenfor EU";
				labelAccountsaleVatFreeEU.Text = "Konto salg, momsfri, EU";
				this.Text = "Momssats";
			}
			else if (selectedLanguage == "fi")
			{
				buttonClose.Text = "Kiinni";
				labelText.Text = "Benämning";
				buttonClear.Text = "Tyhjentää";
				buttonDelete.Text = "Poistaa";
				buttonSaveChanges.Text = "Säästä Muutos";
				buttonSaveNew.Text = "Säästä Uusi";
				columnHeaderText.Text = "Benämning";
				labelVat.Text = "Moms (%)";
				labelAccountSale.Text = "Konto försäljning";
				labelAccountVat.Text = "Konto moms";
				labelAccountsaleVatFree.Text = "Konto försäljn. momsfritt, hemvistland";
				checkBoxRut.Text = "RUT";
				checkBoxRot.Text = "ROT";
				groupBox.Text = "Momssats";
				labelAccountsaleVatFreeNotEU.Text = "Konto försäljn. momsfritt, utanför EU";
				labelAccountsaleVatFreeEU.Text = "Konto försäljn. momsfritt, EU";
				this.Text = "Momssats";
			}
			else
			{
				buttonClose.Text = "Stäng";
				labelText.Text = "Benämning";
				buttonClear.Text = "Rensa";
				buttonDelete.Text = "Ta Bort";
				buttonSaveChanges.Text = "Spara Ändring";
				buttonSaveNew.Text = "Spara Ny";
				columnHeaderText.Text = "Benämning";
				labelVat.Text = "Moms (%)";
				labelAccountSale.Text = "Konto försäljning";
				labelAccountVat.Text = "Konto moms";
				labelAccountsaleVatFree.Text = "Konto försäljn. momsfritt, hemvistland";
				checkBoxRut.Text = "RUT";
				checkBoxRot.Text = "ROT";
				groupBox.Text = "Momssats";
				labelAccountsaleVatFreeNotEU.Text = "Konto försäljn. momsfritt, utanför EU";
				labelAccountsaleVatFreeEU.Text = "Konto försäljn. momsfritt, EU";
				this.Text = "Momssats";
			}
		}

		/// <summary>
		/// Holds two coordinates and a name. Copy overwrites all three fields with those of the
		/// given instance, which must not be null.
		/// </summary>
		private class DocumentSize
		{
			public double X = 0.0;
			public double Y = 0.0;
			public string Name;

			public DocumentSize()
			{
				this.Name = "";
			}

			public void Copy(DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Holds a pair of names that start as empty strings rather than null.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				string empty = "";
				this.Name = empty;
				this.ShowName = empty;
			}
		}

		private partial class Users
		{
			/// <summary>
			/// None of these fields is initialized in this part of Users, so each starts at false,
			/// 0 or null.
			/// </summary>
			public bool Backup;
			public short Bill;
			public bool Print;
			public short Product;
			public bool Settings;
			public string Name;
			public string Password;
			public short Administrator;
			public short Customer;
			public short Order;
		}
	}
}
