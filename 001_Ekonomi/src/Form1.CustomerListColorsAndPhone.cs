/*
 * Looks up phone numbers for SMS or calls, edits and persists the customer-list column colours,
 * and picks the next customer for a call list. OpenPhone gathers numbers from active contact rows
 * and from the customer phone text box, then sends one straight to InsertMobileCommand or fills a
 * picker form with several. The colour settings form and the customer list share
 * customerTableColumn: selecting an item loads a column into textBoxHeaderText, and the change and
 * no-colour buttons find that column again by its header text. Closing the form saves to Main3.frm
 * and recolours rows only if anyColorChanged was set. GetRandomCustomerID runs
 * FindCustomerForList's ordered fallback queries and then flags the chosen customer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Data.SqlClient;
using System.Media;
using System.Collections.Generic;
using System.Management.Instrumentation;
using System.Runtime.InteropServices;
using System.Data;
using System.Net.Mail;
using System.Net.NetworkInformation;
using ZXing;
using ZXing.Common;
using ZXing.OneD;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing.Rendering;

namespace Ekonomi
{
    public partial class Form1
    {
		/// <summary>
		/// Builds a list of "number|name" entries. Contact rows use the contact's Name, and text
		/// box numbers use "-". The number of entries decides the outcome: zero shows a localised
		/// message, one calls InsertMobileCommand directly, and more fill ListViewPickerForm.
		/// Duplicates are not removed, so a number stored both on a contact and in the text box
		/// counts twice and forces the picker.
		/// </summary>
		private void OpenPhone(string customerID)
		{
			string allPhones;
			// The separator starts as char 0, which matches none of the five separators, so the
			// first phone string without a separator goes through the single-number branch.
			char phonesChar = Convert.ToChar(0);
			string[] splitPhonesArray;

			string returnText = "";

			List<string> phoneList = new List<string>();
			// The picker is cleared first so entries from an earlier call do not mix with this
			// customer's numbers.
			ListViewPickerForm.listView.Items.Clear();

			SqlConnection dbConnection = new SqlConnection();
			dbConnection = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = dbConnection;
				sqlCommand.CommandType = CommandType.Text;

				string sqlQueryString = "";
				sqlQueryString =
					"SELECT " +
					"Name, " +
					"Phone " +
					"FROM YourReference " +
					"WHERE Active = 'True' AND CustomerID = @CustomerID";

				// The query has no {0} placeholder, so string.Format returns it unchanged; the
				// customer id is passed only through the parameter.
				sqlCommand.CommandText = string.Format(sqlQueryString, Name);
				// A null customer id is sent as an empty string rather than as a null parameter
				// value.
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");

				dbConnection.Open();
				SqlDataReader reader;
				reader = sqlCommand.ExecuteReader();
				if (reader.HasRows == true)
				{
					while (reader.Read() == true)
					{
						allPhones = reader["Phone"].ToString();
						// Separators are tested in a fixed priority: ';', then '/', then ',', then
						// space, then '|'. "123 456;789" splits on ';' into "123 456" and "789",
						// and each piece is checked by GetValidPhone.
						if (allPhones.Contains(";") == true)
						{
							phonesChar = Convert.ToChar(";");
						}
						else if (allPhones.Contains("/") == true)
						{
							phonesChar = Convert.ToChar("/");
						}
						else if (allPhones.Contains(",") == true)
						{
							phonesChar = Convert.ToChar(",");
						}
						else if (allPhones.Contains(" ") == true)
						{
							phonesChar = Convert.ToChar(" ");
						}
						else if (allPhones.Contains("|") == true)
						{
							phonesChar = Convert.ToChar("|");
						}
						else if (phonesChar != ';' && phonesChar != '/' && phonesChar != ',' && phonesChar != ' ' && phonesChar != '|')
						{
							allPhones = GetValidPhone(allPhones);
							if (allPhones != "")
							{
								phoneList.Add(allPhones + "|" + reader["Name"].ToString());
							}
						}

						// Empty pieces, such as those from "123;;456", are dropped because
						// GetValidPhone's result is added only when it is not empty.
						if (phonesChar == ';' || phonesChar == '/' || phonesChar == ',' || phonesChar == ' ' || phonesChar == '|')
						{
							splitPhonesArray = allPhones.Split(phonesChar);

							for (int i = 0; i < splitPhonesArray.Length; i++)
							{
								string phoneNo = splitPhonesArray[i];
								phoneNo = GetValidPhone(phoneNo);

								if (phoneNo != "")
								{
									phoneList.Add(phoneNo + "|" + reader["Name"].ToString());
								}
							}
						}
					}
				}
			}
			catch (SqlException SQLexception)
			{
				// On a database error the method returns before the text box numbers are read, so
				// no picker or command follows.
				SqlExceptionError(SQLexception);
				return;
			}
			finally
			{
				dbConnection.Close();
			}

			// The text box is parsed with the same separator rules as the contact rows. The
			// separator carried over from the rows can apply here too.
			allPhones = textBoxCustomerPhone.Text;
			if (allPhones.Contains(";") == true)
			{
				phonesChar = Convert.ToChar(";");
			}
			else if (allPhones.Contains("/") == true)
			{
				phonesChar = Convert.ToChar("/");
			}
			else if (allPhones.Contains(",") == true)
			{
				phonesChar = Convert.ToChar(",");
			}
			else if (allPhones.Contains(" ") == true)
			{
				phonesChar = Convert.ToChar(" ");
			}
			else if (allPhones.Contains("|") == true)
			{
				phonesChar = Convert.ToChar("|");
			}
			else if (phonesChar != ';' && phonesChar != '/' && phonesChar != ',' && phonesChar != ' ' && phonesChar != '|')
			{
				allPhones = GetValidPhone(allPhones);
				if (allPhones != "")
				{
					phoneList.Add(allPhones + "|-");
				}
			}

			if (phonesChar == ';' || phonesChar == '/' || phonesChar == ',' || phonesChar == ' ' || phonesChar == '|')
			{
				splitPhonesArray = allPhones.Split(phonesChar);

				for (int i = 0; i < splitPhonesArray.Length; i++)
				{
					string phoneNo = splitPhonesArray[i];
					phoneNo = GetValidPhone(phoneNo);

					if (phoneNo != "")
					{
						phoneList.Add(phoneNo + "|-");
					}
				}
			}

			string[] phoneListArray = phoneList.ToArray();
			int phoneUniqueListCount = phoneListArray.Length;
			if (phoneUniqueListCount == 0)
			{
				if		(selectedLanguage == "en")
				{
					returnText = "No valid phone number found.";
				}
				else if (selectedLanguage == "no")
				{
					returnText = "Ingen gyldig telefonnummer funnet.";
				}
				else if (selectedLanguage == "de")
				{
					returnText = "Der findes ikke noget gyldigt telefonnummer.";
				}
				else if (selectedLanguage == "fi")
				{
					returnText = "Mitään voimassa olevaa puhelinnumeroa ei löytynyt.";
				}
				else
				{
					returnText = "Fann inget giltigt telefonnummer.";
				}
				MessageBox.Show(returnText, GetMessageTitle(returnText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (phoneUniqueListCount == 1)
			{
				// The name part after '|' is dropped; only the number is prefixed with sms: or
				// tel:. Any other picker command type does nothing.
				allPhones = phoneListArray[0].Split('|')[0];
				switch (ListViewPickerForm.commandType)
				{
					case ListViewPicker.CommandType.MobileSms:
						InsertMobileCommand("sms:" + allPhones);
						break;
					case ListViewPicker.CommandType.MobilePhone:
						InsertMobileCommand("tel:" + allPhones);
						break;
					default:
						break;
				}
			}
			else
			{
				// Column 0 of each picker row holds the number and column 1 holds the contact
				// name, or "-" for numbers from the text box.
				for (int i = 0; i < phoneListArray.Length; i++)
				{
					string[] arrayDetail = phoneListArray[i].Split('|');
					ListViewItem listViewItem = new ListViewItem();
					listViewItem.Text = arrayDetail[0];
					listViewItem.SubItems.Add(arrayDetail[1]);

					ListViewPickerForm.listView.Items.Add(listViewItem);
					(listViewItem as IDisposable)?.Dispose();

					if (selectedLanguage == "en")
					{
						ListViewPickerForm.Text = "Select phone number";
						ListViewPickerForm.columnHeader1.Text = "Phone number";
					}
					else if (selectedLanguage == "no")
					{
						ListViewPickerForm.Text = "Velg telefonnummer";
						ListViewPickerForm.columnHeader1.Text = "Telefonnummer";
					}
					else if (selectedLanguage == "de")
					{
						ListViewPickerForm.Text = "Vælg telefonnummer";
						ListViewPickerForm.columnHeader1.Text = "Telefonnummer";
					}
					else if (selectedLanguage == "fi")
					{
						ListViewPickerForm.Text = "Valitse puhelinnumero";
						ListViewPickerForm.columnHeader1.Text = "Puhelinnumero";
					}
					else
					{
						ListViewPickerForm.Text = "Välj telefonnummer";
						ListViewPickerForm.columnHeader1.Text = "Telefonnummer";
					}

					// currentAction is set before the form is shown so later handlers know the
					// picker is open for phone selection.
					currentAction = Action.ListViewPicker;
					MakeFormVisible(ListViewPickerForm);
				}
			}
		}

		/// <summary>
		/// Finds the selected item, matches its text to a column header, and copies that column's
		/// header and colour into textBoxHeaderText. The text box then identifies the column for
		/// the change and no-colour buttons. The method stops at the first match.
		/// </summary>
		private void CustomerListColorSettingsForm_listView_ItemActivate(object sender, System.EventArgs e)
		{
			bool yes = true;
			for (int i = 0; i < CustomerListColorSettingsForm.listView.Items.Count; i++)
			{
				if (CustomerListColorSettingsForm.listView.Items[i].Selected == yes)
				{
					for (int column = 0; column < customerTableColumn.Length; column++)
					{
						if (customerTableColumn[column].HeaderText == CustomerListColorSettingsForm.listView.Items[i].Text)
						{
							CustomerListColorSettingsForm.textBoxHeaderText.Text = customerTableColumn[column].HeaderText;
							// The colour group stays disabled until a column is picked, because
							// OpenListColorSettings disables it and clears the header text.
							CustomerListColorSettingsForm.groupBoxColor.Enabled = true;
							CustomerListColorSettingsForm.textBoxHeaderText.BackColor = customerTableColumn[column].BackColor;
							Color color = SetBlackOrWhiteColor(CustomerListColorSettingsForm.textBoxHeaderText.BackColor);
							CustomerListColorSettingsForm.textBoxHeaderText.ForeColor = color;
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Locates the column by the header text in the text box and opens the colour dialog preset
		/// to its current colour. Only OK writes the colour to the column and sets anyColorChanged;
		/// Cancel changes nothing.
		/// </summary>
		private void CustomerListColorSettingsForm_buttonChange_Click(object sender, System.EventArgs e)
		{
			for (int column = 0; column < customerTableColumn.Length; column++)
			{
				if (customerTableColumn[column].HeaderText == CustomerListColorSettingsForm.textBoxHeaderText.Text)
				{
					Color color;

					Color customerColor = CustomerListColorSettingsForm.textBoxHeaderText.BackColor;
					CustomerListColorSettingsForm.colorDialog.Color = customerColor;
					if (CustomerListColorSettingsForm.colorDialog.ShowDialog() == DialogResult.OK)
					{
						Color newColor = CustomerListColorSettingsForm.colorDialog.Color;
						CustomerListColorSettingsForm.textBoxHeaderText.BackColor = newColor;

						Color backColor = CustomerListColorSettingsForm.colorDialog.Color;
						customerTableColumn[column].BackColor = backColor;
						Color backColorSetFore = CustomerListColorSettingsForm.textBoxHeaderText.BackColor;
						color = SetBlackOrWhiteColor(backColorSetFore);
						CustomerListColorSettingsForm.textBoxHeaderText.ForeColor = color;
						CustomerListColorSettingsForm.anyColorChanged = true;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Picks readable text on a background using weights 7, 14 and 6 for R, G and B, a maximum
		/// of 27 × 255 = 6885. White (6885) and yellow (1785 + 3570 = 5355) exceed 3700 and get
		/// black text. Pure green (3570) and pure red (1785) get white text.
		/// </summary>
		Color SetBlackOrWhiteColor(Color backColor)
		{
			int newColor = backColor.R * 7;
			int textColor = backColor.G * 14;
			int backColorBW = backColor.B * 6;

			if (newColor + textColor + backColorBW > 3700)
			{
				return Color.Black;
			}
			else
			{
				return Color.White;
			}
		}

		/// <summary>
		/// Lists only the columns with CustomColor set, then resets the edit box to white with
		/// black text and clears anyColorChanged before showing the form.
		/// </summary>
		private void OpenListColorSettings()
		{
			bool yes = true;

			CustomerListColorSettingsForm.listView.Items.Clear();
			for (int column = 0; column < customerTableColumn.Length; column++)
			{
				if (customerTableColumn[column].CustomColor == yes)
				{
					ListViewItem listViewItem = new ListViewItem();
					listViewItem.Text = customerTableColumn[column].HeaderText;
					CustomerListColorSettingsForm.listView.Items.Add(listViewItem);
					(listViewItem as IDisposable)?.Dispose();
				}
			}

			CustomerListColorSettingsForm.textBoxHeaderText.Text = "";
			CustomerListColorSettingsForm.textBoxHeaderText.ForeColor = Color.Black;
			CustomerListColorSettingsForm.textBoxHeaderText.BackColor = Color.White;
			CustomerListColorSettingsForm.anyColorChanged = false;
			CustomerListColorSettingsForm.groupBoxColor.Enabled = false;
			currentAction = Action.CustomerListColorSettings;
			MakeFormVisible(CustomerListColorSettingsForm);
		}

		/// <summary>
		/// Writes Main3.frm as length-prefixed strings: the header "Main3", the column count, then
		/// A, R, G and B for each column in array order. FileMode.Create replaces any existing
		/// file. Each failed attempt waits timeBetweenSaveLoad, and the method returns false after
		/// maxSaveAttempts failures.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveCustomerListColors()
		{
			int i;
			FileStream streamWriter = null;
			int attempts = 0;

			while (attempts < maxSaveAttempts)
			{
				try
				{
					streamWriter = new FileStream(formDirectory + "Main3.frm", FileMode.Create);
					BinaryWriter writer = new BinaryWriter(streamWriter);

					writer.Write("Main3");

					int numberOfColumns = customerTableColumn.Length;
					writer.Write(numberOfColumns.ToString());

					for (i = 0; i < customerTableColumn.Length; i++)
					{
						byte aRGBValue = customerTableColumn[i].BackColor.A;
						byte rRGBValue = customerTableColumn[i].BackColor.R;
						byte gRGBValue = customerTableColumn[i].BackColor.G;
						byte bRGBValue = customerTableColumn[i].BackColor.B;
						writer.Write(aRGBValue.ToString());
						writer.Write(rRGBValue.ToString());
						writer.Write(gRGBValue.ToString());
						writer.Write(bRGBValue.ToString());
					}

					streamWriter.Close();

					return true;
				}
				catch (Exception ex)
				{
					try
					{
						// streamWriter may still be null if the FileStream constructor threw; that
						// exception is swallowed by the inner catch.
						streamWriter.Close();
					}
					catch (Exception exi)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				attempts = attempts + 1;
			}
			try
			{
				streamWriter.Close();
			}
			catch (Exception exi)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads the layout written by SaveCustomerListColors. A missing file returns false at once
		/// without retrying, and any other error is retried up to maxLoadAttempts times.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadCustomerListColors()
		{
			FileStream streamReader = null;
			int attempts = 0;

			while (attempts < maxLoadAttempts)
			{
				try
				{
					streamReader = new FileStream(formDirectory + "Main3.frm", FileMode.Open, FileAccess.Read);
					BinaryReader reader = new BinaryReader(streamReader);

					reader.ReadString();

					// The stored count drives the loop. A file with more entries than
					// customerTableColumn throws, is caught and retried, and leaves the earlier
					// columns already recoloured.
					int numberOfColumns = Convert.ToInt32(reader.ReadString());
					int fullRed = 0;
					int fullGreen = 0;
					int fullBlue = 0;
					int fullAlpha = 0;
					for (int i = 0; i < numberOfColumns; i++)
					{
						// The variables are named red, green, blue and alpha, but the values
						// arrive in the written order A, R, G, B. Color.FromArgb takes alpha
						// first, so each channel lands correctly.
						fullRed = Convert.ToInt32(reader.ReadString());
						fullGreen = Convert.ToInt32(reader.ReadString());
						fullBlue = Convert.ToInt32(reader.ReadString());
						fullAlpha = Convert.ToInt32(reader.ReadString());
						Color color = Color.FromArgb(fullRed, fullGreen, fullBlue, fullAlpha);
						customerTableColumn[i].BackColor = color;
					}

					streamReader.Close();

					return true;
				}
				catch (Exception ex)
				{
					try
					{
						streamReader.Close();
					}
					catch (Exception exi)
					{
					}
					// A missing file is not treated as transient, so no retries are made.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					else
					{
						Thread.Sleep(timeBetweenSaveLoad);
					}
				}
				attempts = attempts + 1;
			}
			return false;
		}

		/// <summary>
		/// A user close is cancelled, so the form object is kept for reuse and is handed to
		/// CloseForm instead. Colours are saved on every close, but the full row recolour runs only
		/// when a colour was changed or reset.
		/// </summary>
		private void CustomerListColorSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool yes = true;
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			SaveCustomerListColors();
			CustomerListColorSettingsForm.CloseForm();
			TempText("finish");
			if (CustomerListColorSettingsForm.anyColorChanged == yes)
			{
				TempText("true");
				ProcessStart();
				CustomerListRecolorAllRows(3001);
				ProcessStop();
			}
		}

		/// <summary>
		/// Resets the selected column to white, sets the matching text colour, and marks the
		/// settings as changed.
		/// </summary>
		private void CustomerListColorSettingsForm_buttonNoColor_Click(object sender, EventArgs e)
		{
			for (int column = 0; column < customerTableColumn.Length; column++)
			{
				if (customerTableColumn[column].HeaderText == CustomerListColorSettingsForm.textBoxHeaderText.Text)
				{
					CustomerListColorSettingsForm.textBoxHeaderText.BackColor = Color.White;
					Color backColor = Color.White;
					customerTableColumn[column].BackColor = backColor;
					Color backColorSetFore = CustomerListColorSettingsForm.textBoxHeaderText.BackColor;
					Color color = SetBlackOrWhiteColor(backColorSetFore);
					CustomerListColorSettingsForm.textBoxHeaderText.ForeColor = color;
					CustomerListColorSettingsForm.anyColorChanged = true;
					break;
				}
			}
		}
	}
	public partial class Form1
	{
		/// <summary>
		/// Tries up to sixteen filter combinations in a fixed order and returns the first non-empty
		/// customer id, or "" if none match. ListReturn rows are tried before the rest, and within
		/// each group ListPriority rows usually come first. A date or time window that covers now
		/// is preferred over an unset one. A 1900-01-01 00:00 value stands for an unset date or
		/// time.
		/// </summary>
		private string FindCustomerForList(string filterStandard)
		{
			string filterListComplex = " AND ListReturn = 'True'";
			string filterListPrio1 = " AND ListPriority = 'True'";
			// Covers three cases: both bounds set and now between them; only the start set and
			// already passed; only the end set and not yet reached.
			string filterListDateFromTo =
				" AND ( " +
				"( ListDateTimeFrom <= '" + ConvertToSqlDateTime(DateTime.Now) + "' AND ListDateTimeTo >= '" + ConvertToSqlDateTime(DateTime.Now) + "' ) OR " +
				"( ListDateTimeFrom <= '" + ConvertToSqlDateTime(DateTime.Now) + "' AND ListDateTimeTo = '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) +"' AND ListDateTimeFrom != '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "' ) OR " +
				"( ListDateTimeTo >= '" + ConvertToSqlDateTime(DateTime.Now) + "' AND ListDateTimeTo != '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "' AND ListDateTimeFrom = '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "' )" +
				" )";
			string filterListDateReset =
				" AND ListDateTimeFrom = '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "'" +
				" AND ListDateTimeTo = '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "'";
			// The time filter casts to time so only the time of day is compared. The end may be
			// unset, in which case any start at or before now matches.
			string filterListTimeFromTo =
				" AND ( " +
				"( CAST(ListTimeFrom AS time) <= '" + ConvertToSqlTime(DateTime.Now) + "' AND CAST(ListTimeTo AS time) >= '" + ConvertToSqlTime(DateTime.Now) + "' ) OR " +
				"( CAST(ListTimeFrom AS time) <= '" + ConvertToSqlTime(DateTime.Now) + "' AND ListTimeTo = '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "' )" +
				" )";
			string filterListTimeReset =
				" AND ListTimeFrom = '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "'" +
				" AND ListTimeTo = '" + ConvertToSqlDateTime(new DateTime(1900, 1, 1, 0, 0, 0)) + "'";
			// Combinations with a date window are ordered by end date so the soonest-ending come
			// first. Combinations with the date reset are ordered by customer number instead.
			string filterOrderByDate = "ORDER BY ListDateTimeTo ASC";
			string filterOrderByCustomerNumber = "ORDER BY CustomerNumber ASC";
			string findCustomerID;

			findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListPrio1 + filterListDateFromTo + filterListTimeFromTo + filterOrderByDate);
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListPrio1 + filterListDateFromTo + filterListTimeReset + filterOrderByDate);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListPrio1 + filterListDateReset + filterListTimeFromTo + filterOrderByCustomerNumber);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListDateFromTo + filterListTimeFromTo + filterOrderByDate);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListPrio1 + filterListDateReset + filterListTimeReset + filterOrderByCustomerNumber);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListDateFromTo + filterListTimeReset + filterOrderByDate);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListDateReset + filterListTimeFromTo + filterOrderByCustomerNumber);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListComplex + filterListDateReset + filterListTimeReset + filterOrderByCustomerNumber);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListPrio1 + filterListDateFromTo + filterListTimeFromTo + filterOrderByDate);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListPrio1 + filterListDateFromTo + filterListTimeReset + filterOrderByDate);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListPrio1 + filterListDateReset + filterListTimeFromTo + filterOrderByCustomerNumber);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListPrio1 + filterListDateReset + filterListTimeReset + filterOrderByCustomerNumber);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListDateFromTo + filterListTimeFromTo + filterOrderByDate);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListDateFromTo + filterListTimeReset + filterOrderByDate);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListDateReset + filterListTimeFromTo + filterOrderByCustomerNumber);
			}
			if (findCustomerID == "")
			{
				findCustomerID = GetCustomerID(filterStandard + filterListDateReset + filterListTimeReset + filterOrderByCustomerNumber);
			}
			return findCustomerID;
		}

		/// <summary>
		/// Returns "" when the current user's reference id is "-1" or "-2". Otherwise it looks for
		/// a customer already assigned to this reference and marks it RandomlySelected. If none is
		/// found and assignNewIfNoAssignedFound is true, it takes a customer whose
		/// AssignedOurReferenceID is '-1' and assigns it to the current reference with the current
		/// time. A database error returns "" after SqlExceptionError.
		/// </summary>
		private string GetRandomCustomerID([MarshalAs(UnmanagedType.U1)] bool assignNewIfNoAssignedFound)
		{
			bool yes = true;
			string ourReferenceID = GetOurReferenceIDFromCurrentUserName();
			if (ourReferenceID != "-1" && ourReferenceID != "-2")
			{
				SqlConnection dbConnection = new SqlConnection();
				dbConnection = ConnectToDatabase(databaseConnection2);

				// The filter has no leading AND because FindCustomerForList appends its own AND
				// clauses after it.
				string filterNotInactivatedAndAssignedOurReference =
					" Inactivated = 'False'" +
					" AND AssignedOurReferenceID = '" + ourReferenceID + "'" +
					" AND ListIgnore = 'False'" +
					" AND ListFinalised = 'False'";

				string findCustomerID = FindCustomerForList(filterNotInactivatedAndAssignedOurReference);

				if (findCustomerID != "")
				{
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = dbConnection;
						sqlCommand.CommandType = CommandType.Text;

						string sqlQueryString = "";
						sqlQueryString =
							"UPDATE Customer SET " +
							" RandomlySelected = 'True' " +
							"WHERE CustomerID = @CustomerID";

						sqlCommand.CommandText = string.Format(sqlQueryString, Name);
						sqlCommand.Parameters.AddWithValue("@CustomerID", findCustomerID);

						DateTime starttime1 = DateTime.Now;

						dbConnection.Open();

						int result = sqlCommand.ExecuteNonQuery();
					}
					catch (SqlException SQLexception)
					{
						SqlExceptionError(SQLexception);
						return "";
					}
					finally
					{
						dbConnection.Close();
					}
					return findCustomerID;
				}
				else
				{
					// A new customer is claimed only when the caller asks for it and no customer
					// is already assigned.
					if (findCustomerID == "" && assignNewIfNoAssignedFound == yes)
					{
						filterNotInactivatedAndAssignedOurReference =
							" Inactivated = 'False'" +
							" AND AssignedOurReferenceID = '-1'" +
							" AND ListIgnore = 'False'" +
							" AND ListFinalised = 'False'";

						findCustomerID = FindCustomerForList(filterNotInactivatedAndAssignedOurReference);

						TempText("Check2");
						if (findCustomerID != "")
						{
							TempText("Check3");

							try
							{
								SqlCommand sqlCommand = new SqlCommand();
								sqlCommand.Connection = dbConnection;
								sqlCommand.CommandType = CommandType.Text;

								string sqlQueryString = "";
								sqlQueryString =
									"UPDATE Customer SET " +
									" RandomlySelected = 'True'," +
									" AssignedOurReferenceID = @OurReferenceID," +
									" DateTimeOurReferenceID = '" + ConvertToSqlDateTime(DateTime.Now) + "' " +
									"WHERE CustomerID = @CustomerID";

								sqlCommand.CommandText = string.Format(sqlQueryString, Name);
								sqlCommand.Parameters.AddWithValue("@OurReferenceID", ourReferenceID ?? "");
								sqlCommand.Parameters.AddWithValue("@CustomerID", findCustomerID);

								DateTime starttime1 = DateTime.Now;

								dbConnection.Open();

								int result = sqlCommand.ExecuteNonQuery();
							}
							catch (SqlException SQLexception)
							{
								SqlExceptionError(SQLexception);
								return "";
							}
							finally
							{
								dbConnection.Close();
							}
							return findCustomerID;
						}
					}
					TempText("Check4");
					return "";
				}
			}
			return "";
		}

		/// <summary>
		/// Only changes made while the combo box has focus count as edits, so selections set from
		/// code do not trigger CustomerTextBoxChanged.
		/// </summary>
		private void comboBoxCustomerAssignedReference_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool yes = true;

			if (comboBoxCustomerAssignedReference.Focused == yes)
			{
				CustomerTextBoxChanged();
			}
		}
		/// <summary>
		/// Walks the control tree eight levels deep, from the form's direct children downward, and
		/// applies FixControlAfterResize to each control. Controls nested deeper than that are not
		/// visited.
		/// </summary>
		private void FixFormAfterResize(Form form)
        {
            foreach (Control control in form.Controls)
            {
                FixControlAfterResize(control);

                foreach (Control control1 in control.Controls)
                {
                    FixControlAfterResize(control1);

                    foreach (Control control2 in control1.Controls)
                    {
                        FixControlAfterResize(control2);

                        foreach (Control control3 in control2.Controls)
                        {
                            FixControlAfterResize(control3);

                            foreach (Control control4 in control3.Controls)
                            {
                                FixControlAfterResize(control4);

                                foreach (Control control5 in control4.Controls)
                                {
                                    FixControlAfterResize(control5);

                                    foreach (Control control6 in control5.Controls)
                                    {
                                        FixControlAfterResize(control6);

                                        foreach (Control control7 in control6.Controls)
                                        {
                                            FixControlAfterResize(control7);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The check matches on the type name, so any control whose type name contains "ComboBox"
        /// is cast and has its selected text cleared by setting SelectionLength to 0.
        /// </summary>
        private void FixControlAfterResize(Control control)
        {
            if (control.GetType().ToString().Contains("ComboBox") == true)
            {
                ((ComboBox)control).SelectionLength = 0;
            }
        }
    }
}
