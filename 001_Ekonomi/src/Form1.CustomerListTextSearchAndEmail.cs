/*
 * Implements the customer list's text search, its menu and button handlers, e-mail and phone
 * clean-up, refreshing customer rows from the database, refreshing other lists after a customer
 * change, and saving the customer grid's column widths. The search and e-mail code talk to helper
 * forms (TextSearchForm, ListViewPickerForm) through their public fields, so a field such as
 * ListViewPickerForm.commandType must be set before OpenEmail runs. OpenEmail gathers addresses
 * from the database and the e-mail text box, runs each one through GetValidEmail, and then opens
 * the mail client or shows a picker. Database reads open and close a connection around each query,
 * and an SqlException goes to SqlExceptionError.
 */
namespace Ekonomi
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Diagnostics;
	using System.IO;
	using System.Management;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Windows.Forms.DataVisualization.Charting;
	using System.IO.Compression;
	using System.Diagnostics.Eventing.Reader;
	using Microsoft.Win32;
	using System.Drawing.Drawing2D;
    using System.Management.Instrumentation;
    using System.Runtime;
    using BarcodeLib;

	public partial class Form1 : Form
	{
		//main search
		private void TextSearchCustomerList()
		{
			// The main, customer and advanced-list tabs are selected first so the grid is on
			// screen when the search moves its current cell.
			tabControlCustomerList.SelectedTab = tabPageCustomerListAdvanced;
			tabControlCustomer.SelectedTab = tabPageCustomerList;
			tabControlMain.SelectedTab = tabPageMainCustomer;
			// The search starts from the grid's current cell and needs one to exist. The row index
			// wraps from the last row back to row 0.
			int startRow = dataGridViewCustomer.CurrentCell.RowIndex;
			int column = dataGridViewCustomer.CurrentCell.ColumnIndex;
			int row = startRow;
			// Matching ignores case and surrounding spaces, because both the search text and each
			// cell value are lowercased before Contains is called.
			string txt = TextSearchForm.comboBoxSearch.Text.ToLower().Trim();
			bool found = false;
			bool first = true;
			// The loop runs once per grid row. With 5 rows and the current cell at row 3, column
			// 2, the rows visited are 3, 4, 0, 1, 2. On row 3 only columns to the right of column
			// 2 are tested.
			for (int i = 0; i < dataGridViewCustomer.Rows.Count; ++i)
			{
				foreach (DataGridViewCell item in dataGridViewCustomer.Rows[row].Cells)
				{
					// A cell counts as a hit only when its column is visible and is not a checkbox
					// column, so hidden columns and true/false values are never matched.
					if ((item.Value.ToString().ToLower().Contains(txt) && dataGridViewCustomer.Columns[item.ColumnIndex].Visible == true) && dataGridViewCustomer.Columns[item.ColumnIndex].CellType.ToString().Contains("CheckBox") == false)
					{
						// On the first pass, the start row, only cells right of the current column
						// qualify. Without this, the cell already selected would match again and
						// the search would never move forward.
						if (first == false || (first == true && item.ColumnIndex > column))
						{
							dataGridViewCustomer.ClearSelection();
							item.Selected = true;
							dataGridViewCustomer.CurrentCell = item;
							found = true;
							break;
						}

					}
				}

                // The search stops at the first hit. The selection and current cell have already
                // been moved to that cell.
                if (found == true || ((row == startRow) && (first == false)))
                {
                    break;
                }

				first = false;
				// Wraps to row 0 after the last row, so a search started near the bottom continues
				// from the top.
				row = ((row + 1) < dataGridViewCustomer.Rows.Count ? row + 1 : 0);

			}

			// The search text goes into the history list whether or not a match was found. Focus
			// then returns to the search box so the user can press search again for the next hit.
			TextSearchForm.InsertStringInList(TextSearchForm.comboBoxSearch.Text);
			TextSearchForm.Focus();
			TextSearchForm.comboBoxSearch.Focus();
		}

		//Main Search
		private void toolStripMenuItemCustomerListSearch_Click(object sender, EventArgs e)
		{
			// The search form gets this form's history list before it is shown, so earlier
			// searches appear in its combo box.
			TextSearchForm.customerSearchHistory = customerSearchHistory;
            currentAction = Action.TextSearch;
            MakeFormVisible(TextSearchForm);
			TextSearchForm.Focus();
			TextSearchForm.comboBoxSearch.Focus();
		}

		private void toolStripMenuItemCustomerListSettings_Click(object sender, EventArgs e)
		{
			// currentAction is set before the settings form is shown. The stored settings are
			// loaded before UpdateCustomerListSettings runs, so the update works on loaded values.
			currentAction = Action.CustomerListSettings;
			MakeFormVisible(CustomerListSettingsForm);
			LoadCustomerListSettings();
			UpdateCustomerListSettings();
		}

		private void toolStripMenuItemColorCodeNone_Click(object sender, EventArgs e)
		{
			// ColorCodeID is set to -1 in the current row before that row is passed to the save
			// and recolor calls. It requires a current row.
			dataGridViewCustomer.CurrentRow.Cells["ColorCodeID"].Value = -1;
			SaveColorCodeToCustomer(dataGridViewCustomer.CurrentRow);
			SetColorOfRow(dataGridViewCustomer.CurrentRow);
		}

		private void toolStripMenuItemCustomerListClear_Click(object sender, EventArgs e)
		{
			// Only the grid's rows are removed. Nothing is written to the database here.
			dataGridViewCustomer.Rows.Clear();
		}

		private void buttonCustomerEmail_Click(object sender, EventArgs e)
		{
			// OpenEmail reads commandType when exactly one address is found. Setting it to
			// DesktopEmail first makes that address open in the local mail client instead of being
			// sent as a mobile command.
			ListViewPickerForm.commandType = ListViewPicker.CommandType.DesktopEmail;
			OpenEmail(currentCustomer);
		}

		// The customer's web address opens in the browser, as the e-mail button opens the mail client.
		private void buttonCustomerWeb_Click(object sender, EventArgs e)
		{
			// Blank or whitespace-only text does nothing. Otherwise the trimmed text is handed to
			// the shell, which opens whatever it is associated with.
			if (textBoxCustomerWeb.Text.Trim() != "")
			{
				System.Diagnostics.Process.Start(textBoxCustomerWeb.Text.Trim());
			}
		}

		/// <summary>
		/// Builds a list of "address|name" strings: first from the active YourReference rows of the
		/// given customer, then from the customer's e-mail text box with "-" as the name. Then it
		/// acts on how many were found: zero shows a message, one opens directly, and more fill the
		/// picker form.
		/// </summary>
		private void OpenEmail(string customerID)
		{
			string txt;

			// Each entry is an address and a name joined by '|'. GetValidEmail rejects any address
			// containing '|', so splitting at '|' later always gives the address at index 0.
			List<string> list = new List<string>();
			ListViewPickerForm.listView.Items.Clear();
			new SqlConnection();
			// The connection is closed in the finally block even when the query throws.
			SqlConnection sqlConn = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConn;
				sqlCommand.CommandType = CommandType.Text;
				// The customer ID is passed as a parameter, and a null ID is sent as an empty
				// string, which gives no rows.
				sqlCommand.CommandText = string.Format("SELECT  Name,  Email  FROM YourReference  WHERE Active = 'True' AND CustomerID = @CustomerID", Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlConn.Open();
				SqlDataReader reader = sqlCommand.ExecuteReader();
				if (reader.HasRows)
				{
                    while (reader.Read())
                    {
						txt = reader["Email"].ToString();
                    
                        //Find seperator
                        char seperator = '_';
                        if (txt.Contains(";"))
                        {
                            seperator = ';';
                        }
                        else if (txt.Contains("/"))
                        {
                            seperator = '/';
                        }
                        else if (txt.Contains(","))
                        {
                            seperator = ',';
                        }
                        else if (txt.Contains(" "))
                        {
                            seperator = ' ';
                        }
                        else if (txt.Contains("|"))
                        {
                            seperator = '|';
                        }

                        // The separator starts as '_' and is only ever changed to one of the five
                        // checked characters, so this test means none of them was found and the
                        // whole field is checked as one address.
                        if (seperator != ';' && seperator != '/' && seperator != ',' && seperator != ' ' && seperator != '|')
                        {
                            //No seperator found
                            txt = GetValidEmail(txt);

                            if (txt != "")
                            {
                                list.Add(txt + "|" + reader["Name"].ToString());
                            }
						}
						else
						{
                            //Found seperator
                            string[] array = txt.Split(new char[1]
                            {
                                    seperator
                            });
                            // Each split part is validated on its own. Empty or invalid parts
                            // become "" and are skipped.
                            for (int i = 0; i < array.Length; i++)
                            {
                                string text3 = array[i];
                                text3 = GetValidEmail(text3);
                                if (text3 != "")
                                {
                                    list.Add(text3 + "|" + reader["Name"].ToString());
                                }
                            }
                        }
					}
				}
			}
			catch (SqlException e)
			{
				// On a database error the method returns after showing the error, so the e-mail
				// text box is not checked and no mail action happens.
				SqlExceptionError(e);
				return;
			}
			finally
			{
				// Runs whether the read succeeded or not, and also before the return in the catch
				// block.
				sqlConn.Close();
			}

            //Check email primary
            txt = textBoxCustomerEmail.Text;
            
            // The customer's own e-mail field goes through the same separator search and
            // validation as the reference addresses. Its entries get "-" as the name.
            char seperatorTxt = '_';
            if (txt.Contains(";"))
            {
                seperatorTxt = ';';
            }
            else if (txt.Contains("/"))
            {
                seperatorTxt = '/';
            }
            else if (txt.Contains(","))
            {
                seperatorTxt = ',';
            }
            else if (txt.Contains(" "))
            {
                seperatorTxt = ' ';
            }
            else if (txt.Contains("|"))
            {
                seperatorTxt = '|';
            }

            // As above, the separator is still '_' only when none of the five separator characters
            // occurs in the text.
            if (seperatorTxt != ';' && seperatorTxt != '/' && seperatorTxt != ',' && seperatorTxt != ' ' && seperatorTxt != '|')
            {
                //No seperator found
                txt = GetValidEmail(txt);

                if (txt != "")
                {
                    list.Add(txt + "|-");
                }
            }
            else
            {

                //Found seperator
                string[] array = txt.Split(new char[1]
                {
                        seperatorTxt
                });
                for (int i = 0; i < array.Length; i++)
                {
                    string text3 = array[i];
                    text3 = GetValidEmail(text3);
                    if (text3 != "")
                    {
                        list.Add(text3 + "|-");
                    }
                }
            }


            // The count of collected entries decides the action. Duplicates are not removed, so
            // the same address found in both sources counts twice and brings up the picker.
            string[] array3 = list.ToArray();
            int num5 = array3.Length;
            // Zero valid addresses: a message is shown in the selected language. Any language code
            // not listed falls through to the last text.
            if (num5 == 0)
            {

                string txt2;
                if (selectedLanguage == "en")
                {
                    txt2 = "No valid e-mail address found.";
                }
                else if (selectedLanguage == "no")
                {
                    txt2 = "Ingen gyldig e-postadresse funnet.";
                }
                else if (selectedLanguage == "de")
                {
                    txt2 = "Der er ikke fundet en gyldig e-mail-adresse.";
                }
                else if (selectedLanguage == "fi")
                {
                    txt2 = "Kelvollista sähköpostiosoitetta ei löytynyt.";
                }
                else
                {
                    txt2 = "Fann ingen giltig e-postadress.";
                }

                System.Windows.Forms.MessageBox.Show(txt2, GetMessageTitle(txt2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (num5 == 1)
            {
                // With a single entry the address is taken before the '|', and "mailto:" is added
                // for the desktop mail client or for the mobile command, depending on the
                // commandType the caller set. Any other commandType does nothing.
                string singleEmail = array3[0].Split(new char[1] { '|' })[0];
                if (ListViewPickerForm.commandType == ListViewPicker.CommandType.DesktopEmail)
                {
                    System.Diagnostics.Process.Start("mailto:" + singleEmail);
                }
                else if (ListViewPickerForm.commandType == ListViewPicker.CommandType.MobileEmail)
                {
                    InsertMobileCommand("mailto:" + singleEmail);
                }
            }
            else
            {
                // With two or more entries each becomes a picker row, with the address in the
                // first column and the name (or "-") as a sub-item.
                for (int j = 0; j < array3.Length; j++)
                {
                    // The entry is split at '|'. Index 0 is the address and index 1 the name.
                    string[] array4 = array3[j].Split(new char[1]
                    {
                '|'
                    });
                    ListViewItem listViewItem = new ListViewItem();
                    listViewItem.Text = array4[0];
                    listViewItem.SubItems.Add(array4[1]);
                    ListViewPickerForm.listView.Items.Add(listViewItem);

                    // The picker's title and first column header follow the selected language.
                    // Unlisted codes use the last branch.
                    if (selectedLanguage == "en")
                    {
                        ListViewPickerForm.Text = "Select e-post";
                        ListViewPickerForm.columnHeader1.Text = "E-mail";
                    }
                    else if (selectedLanguage == "no")
                    {
                        ListViewPickerForm.Text = "Velg e-post";
                        ListViewPickerForm.columnHeader1.Text = "E-post";
                    }
                    else if (selectedLanguage == "de")
                    {
                        ListViewPickerForm.Text = "Vælg e-mail";
                        ListViewPickerForm.columnHeader1.Text = "E-mail";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        ListViewPickerForm.Text = "Valitse sähköposti";
                        ListViewPickerForm.columnHeader1.Text = "Sähköposti";
                    }
                    else
                    {
                        ListViewPickerForm.Text = "Välj e-post";
                        ListViewPickerForm.columnHeader1.Text = "E-post";
                    }
                    currentAction = Action.ListViewPicker;
					MakeFormVisible(ListViewPickerForm);
                }
			}
		}

		/// <summary>
		/// Returns the cleaned address, or "" if the text is not accepted. Spaces and tabs are
		/// removed, only the part before the first , ; or / is kept, and the result must contain a
		/// dot, no character from the rejected set, exactly one '@', and no empty dot-separated
		/// part.
		/// </summary>
		private string GetValidEmail(string email)
		{
			email = email.Replace(" ", "");
			email = email.Replace("\t", "");

			if (string.IsNullOrEmpty(email))
			{
				return "";
			}

			if (email.Length < 6)
			{
				return "";
			}

			if(email.Contains(","))
			{
				email = email.Split(new char[1] { ',' })[0];
			}
            if (email.Contains(";"))
            {
                email = email.Split(new char[1] { ';' })[0];
            }
            if (email.Contains("/"))
            {
                email = email.Split(new char[1] { '/' })[0];
            }
            if (email.Contains(" "))
            {
                email = email.Split(new char[1] { ' ' })[0];
            }

            // Text without any dot is rejected here, before the character checks below.
            if (email.Contains("."))
            {
			}
			else
			{
				return "";
			}

			if (email.Contains("<"))
			{
				return "";
			}

			if (email.Contains(">"))
			{
				return "";
			}

			if (email.Contains("|"))
			{
				return "";
			}


			if (email.Contains("#"))
			{
				return "";
			}

			if (email.Contains("&"))
			{
				return "";
			}

			if (email.Contains("("))
			{
				return "";
			}

			if (email.Contains(")"))
			{
				return "";
			}

			if (email.Contains("{"))
			{
				return "";
			}

			if (email.Contains("}"))
			{
				return "";
			}

			if (email.Contains("["))
			{
				return "";
			}

			if (email.Contains("]"))
			{
				return "";
			}

			if (email.Contains("!"))
			{
				return "";
			}

			if (email.Contains("%"))
			{
				return "";
			}

			if (email.Contains("*"))
			{
				return "";
			}

			if (email.Contains("§"))
			{
				return "";
			}

			if (email.Contains("½"))
			{
				return "";
			}

			if (email.Contains("¤"))
			{
				return "";
			}

			if (email.Contains("+"))
			{
				return "";
			}

			if (email.Contains("?"))
			{
				return "";
			}

			if (email.Contains("^"))
			{
				return "";
			}

			if (email.Contains("'"))
			{
				return "";
			}

			if (email.Contains("\""))
			{
				return "";
			}

			if (email.Split(new char[1] { '@' }).Length == 2)
			{
				string[] array = email.Split(new char[1] { '@' })[0].Split(new char[1] { '.' });
				string[] array2 = email.Split(new char[1] { '@' })[1].Split(new char[1] { '.' });
				// The domain needs at least one dot. "name@host" gives one domain part and returns
				// "".
				if (array2.Length < 2)
				{
					return "";
				}

				for (int j = 0; j < array.Length; j++)
				{
					if (array[j] == "")
					{
						return "";
					}
				}

				for (int j = 0; j < array2.Length; j++)
				{
					if (array2[j] == "")
					{
						return "";
					}
				}

				return email;
			}

			return "";
		}

		/// <summary>
		/// Returns a dialable string. Whitespace is removed, only the text before the first , ; or
		/// / is kept, and every character except digits, '#', '*' and a leading '+' is dropped.
		/// </summary>
		private string GetValidPhone(string phone)
		{
			phone = phone.Replace(" ", "");
			phone = phone.Replace("\t", "");

			// The minimum length is checked before cutting and filtering, so the result can still
			// be shorter than 3. For "a,b" the text is cut to "a", which is then removed, giving
			// "".
			if (phone.Length < 3)
			{
				return "";
			}

			// Only the first number is kept. "123/456" becomes "123".
			if(phone.Contains(","))
			{
				phone = phone.Split(new char[1] { ',' })[0];
			}
            if (phone.Contains(";"))
            {
                phone = phone.Split(new char[1] { ';' })[0];
            }
            if (phone.Contains("/"))
            {
                phone = phone.Split(new char[1] { '/' })[0];
            }


			// i only moves forward when a character is kept. When one is removed, the next
			// character shifts into position i and is checked on the next pass.
			for (int i = 0; i < phone.Length; )
			{
				if (phone.Substring(i, 1).ToString() != "0" && phone.Substring(i, 1).ToString() != "1" && phone.Substring(i, 1).ToString() != "2" && phone.Substring(i, 1).ToString() != "3" && phone.Substring(i, 1).ToString() != "4" && phone.Substring(i, 1).ToString() != "5" && phone.Substring(i, 1).ToString() != "6" && phone.Substring(i, 1).ToString() != "7" && phone.Substring(i, 1).ToString() != "8" && phone.Substring(i, 1).ToString() != "9" && phone.Substring(i, 1).ToString() != "#" && phone.Substring(i, 1).ToString() != "*")
				{
					// A '+' is kept only at position 0. For "+46 (0)8-123", after whitespace
					// removal, the '+' stays, '(' ')' and '-' are removed, and the result is
					// "+4608123".
					if (phone.Substring(i, 1).ToString() == "+" && i == 0)
					{
						i = 1;
					}
					else
					{
						phone = phone.Remove(i, 1);
					}
				}
				else
				{
					i++;
				}
			}

			// Digits, '#', '*' and a leading '+' are the only characters that can remain.
			return phone;
		}

		//Update one row
		private void CustomerAdvancedListUpdateCurrentList(string customerID)
		{
            //Update if a single customer is given, no max is defined or the rows are within the max amount
            if (customerID != "" || intUpdateCurrentListMax <= 0 || intUpdateCurrentListMax >= dataGridViewCustomer.Rows.Count)
            {
                new SqlConnection();
                // The row refresh only runs when a single customer ID is given, when
                // intUpdateCurrentListMax is 0 or less, or when the grid has no more rows than
                // that limit. With a limit of 200, an empty ID and 500 rows, nothing is refreshed.
                SqlConnection connection = ConnectToDatabase(databaseConnection2);
                // An empty customerID refreshes every row. Otherwise only rows whose CustomerID
                // cell equals the ID are refreshed, and that can be more than one row.
                for (int i = 0; i < dataGridViewCustomer.Rows.Count; i++)
                {
                    // Every row must have a CustomerID cell with a value, because it is read
                    // before the comparison.
                    if (customerID == dataGridViewCustomer.Rows[i].Cells["CustomerID"].Value.ToString() || customerID == "")
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = connection;
                            sqlCommand.CommandType = CommandType.Text;
                            string text = "";
                            text = "SELECT  Company.Name AS 'CompanyName',Customer.CustomerID,Customer.ColorCodeID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.DateModified,Customer.Address1,Customer.Address2,Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.Fax,Customer.Web,Customer.Email,Customer.Campaign,Customer.Other,Customer.BillName,Customer.BillAddress1,Customer.BillAddress2,Customer.BillZipCode,Customer.BillCity,Customer.BillCountry,Customer.YourReference,Customer.OurReference,Customer.Inactivated,Customer.ListFinalised,Customer.ListReturn,Customer.ListPriority,Customer.ListIgnore,Customer.ListDateTimeFrom,Customer.ListDateTimeTo,Customer.ListTimeFrom,Customer.ListTimeTo,Customer.ListNote FROM Customer, Company WHERE  CustomerID = @CustomerID";
                            sqlCommand.CommandText = string.Format(text, Name);
                            // Each refreshed row opens and closes the connection for its own
                            // query, using the row's current CustomerID.
                            sqlCommand.Parameters.AddWithValue("@CustomerID", dataGridViewCustomer.Rows[i].Cells["CustomerID"].Value.ToString());
                            connection.Open();
                            SqlDataReader reader = sqlCommand.ExecuteReader();
                            // If the query returns no rows the grid row is left as it was.
                            if (reader.HasRows)
                            {
                                // Only the first result row is read, and its columns are copied
                                // into the grid cells with the same names.
                                reader.Read();
                                dataGridViewCustomer.Rows[i].Cells["CompanyName"].Value = reader["CompanyName"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Name"].Value = reader["Name"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["CustomerID"].Value = reader["CustomerID"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["ColorCodeID"].Value = reader["ColorCodeID"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["CustomerNumber"].Value = reader["CustomerNumber"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["OrganisationNumber"].Value = reader["OrganisationNumber"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Address1"].Value = reader["Address1"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Address2"].Value = reader["Address2"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["ZipCode"].Value = reader["ZipCode"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["City"].Value = reader["City"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Country"].Value = reader["Country"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Phone"].Value = reader["Phone"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Fax"].Value = reader["Fax"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Web"].Value = reader["Web"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Email"].Value = reader["Email"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Campaign"].Value = reader["Campaign"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Other"].Value = reader["Other"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["BillName"].Value = reader["BillName"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["BillAddress1"].Value = reader["BillAddress1"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["BillAddress2"].Value = reader["BillAddress2"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["BillZipCode"].Value = reader["BillZipCode"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["BillCity"].Value = reader["BillCity"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["BillCountry"].Value = reader["BillCountry"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["YourReference"].Value = reader["YourReference"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["OurReference"].Value = reader["OurReference"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["Inactivated"].Value = reader["Inactivated"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["ListFinalised"].Value = reader["ListFinalised"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["ListReturn"].Value = reader["ListReturn"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["ListPriority"].Value = reader["ListPriority"].ToString();
                                dataGridViewCustomer.Rows[i].Cells["ListIgnore"].Value = reader["ListIgnore"].ToString();
                                // The list date and time fields are parsed from their string form,
                                // so each must hold a value Convert.ToDateTime accepts.
                                DateTime d = Convert.ToDateTime(reader["ListDateTimeFrom"].ToString());

                                DateTime d2 = Convert.ToDateTime(reader["ListDateTimeTo"].ToString());
                                // A ListDateTimeFrom of 1900-01-01 00:00 is shown as an empty
                                // cell. Any other value is shown with the full date and time.
                                DateTime d2Empty = new DateTime(1900, 1, 1, 0, 0, 0);
                                if (d == d2Empty)
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListDateTimeFrom"].Value = "";
                                }
                                else
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListDateTimeFrom"].Value = d.ToString();
                                }

                                //ListDateTimeTo
                                DateTime d2Empty2 = new DateTime(2100, 1, 1, 0, 0, 0);
                                // For ListDateTimeTo the value shown as empty is 2100-01-01 00:00,
                                // not the 1900 value used for the start date.
                                if (d2 == d2Empty2)
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListDateTimeTo"].Value = "";
                                }
                                else
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListDateTimeTo"].Value = d2.ToString();
                                }

                                //ListTimeFrom
                                DateTime dListTimeFrom = Convert.ToDateTime(reader["ListTimeFrom"].ToString());
                                DateTime dListTimeTo = Convert.ToDateTime(reader["ListTimeTo"].ToString());
                                // Both list times use 1900-01-01 00:00 as the empty value. Other
                                // values show only the short time, so a stored 1900-01-01 08:30
                                // shows as the time part alone.
                                DateTime dEmpty = new DateTime(1900, 1, 1, 0, 0, 0);
                                if (dListTimeFrom == dEmpty)
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListTimeFrom"].Value = "";
                                }
                                else
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListTimeFrom"].Value = dListTimeFrom.ToShortTimeString();
                                }

                                DateTime d5Empty = new DateTime(1900, 1, 1, 0, 0, 0);
                                if (dListTimeTo == d5Empty)
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListTimeTo"].Value = "";
                                }
                                else
                                {
                                    dataGridViewCustomer.Rows[i].Cells["ListTimeTo"].Value = dListTimeTo.ToShortTimeString();
                                }

                                dataGridViewCustomer.Rows[i].Cells["ListNote"].Value = reader["ListNote"].ToString();
                            }
                        }
                        catch (SqlException e)
                        {
                            SqlExceptionError(e);
                            // A database error is reported once, and the loop stops so the
                            // remaining rows are not refreshed. The finally block still closes the
                            // connection.
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Refreshes every list and open form for one customer number after that customer's data
		/// changes. A wait form shows progress, and its text comes from the selected language.
		/// </summary>
		private void UpdateMainFormAfterCoreDataChange(string customerNumber)
		{
			//Update customer list
			WaitFormShow();

			string txt;
			// Unlisted language codes fall through to the last text, as elsewhere in this file.
			if (selectedLanguage == "en")
			{
				txt = "Updating lists...";
			}
			else if (selectedLanguage == "no")
			{
				txt = "Oppdaterer lister...";
			}
			else if (selectedLanguage == "de")
			{
				txt = "Opdaterer lister...";
			}
			else if (selectedLanguage == "fi")
			{
				txt = "Listojen päivitys...";
			}
			else
			{
				txt = "Uppdaterar listor...";
			}
			// Each WaitFormUpdate call gets the same value, and an empty text between steps keeps
			// the last message shown.
			WaitFormUpdate(50, txt);

			// The lists are refreshed first, each passed the customer number and its own list
			// view, before the single-record forms are refreshed below.
			OrderAgreementListUpdateCurrentList(customerNumber, listViewOrderAgreement);
			WaitFormUpdate(50, "");
			OrderServiceListUpdateCurrentList(customerNumber, listViewOrderService);
			WaitFormUpdate(50, "");
			OrderFeeListUpdateCurrentList(customerNumber, listViewOrderFee);
			WaitFormUpdate(50, "");
			CreditBillListUpdateCurrentList(customerNumber, listViewCreditBill);
			WaitFormUpdate(50, "");
			BillRemindListUpdateCurrentList(customerNumber, listViewBillRemind);
			WaitFormUpdate(50, "");
			BillListUpdateCurrentList(customerNumber, listViewBill);
			WaitFormUpdate(50, "");
			OfferListUpdateCurrentList(customerNumber, listViewOffer);
			WaitFormUpdate(50, "");
			MainTicketListUpdateCurrentList(customerNumber, listViewMainTicket);
			WaitFormUpdate(50, "");
			LoadTicketTitles(customerNumber, comboBoxTicketTitle, true, false);

			if (selectedLanguage == "en")
			{
				txt = "Updating forms...";
			}
			else if (selectedLanguage == "no")
			{
				txt = "Oppdaterer skjemaer...";
			}
			else if (selectedLanguage == "de")
			{
				txt = "Opdaterer formularer...";
			}
			else if (selectedLanguage == "fi")
			{
				txt = "Lomakkeiden päivittäminen...";
			}
			else
			{
				txt = "Uppdaterar formulär...";
			}
			// The second stage refreshes the open forms. The wait form is hidden only after the
			// last of them, so an exception in any step leaves it open.
			WaitFormUpdate(50, txt);

			//Update current Order Service form
			UpdateCurrentOrderService();
			WaitFormUpdate(50, "");
			UpdateCurrentOrderAgreement();
			WaitFormUpdate(50, "");
			UpdateCurrentOrderFee();
			WaitFormUpdate(50, "");
			UpdateCurrentBill();
			WaitFormUpdate(50, "");
			UpdateCurrentBillRemind();
			WaitFormUpdate(50, "");
			UpdateCurrentCreditBill();
			WaitFormUpdate(50, "");
			UpdateCurrentTicket();
			WaitFormUpdate(50, "");
			UpdateCurrentDocument();
			WaitFormUpdate(50, "");
			UpdateCurrentAgreement();
			WaitFormUpdate(50, "");
			UpdateCurrentCancelConfirm();
			WaitFormUpdate(50, "");
			UpdateCurrentTicket();
			WaitFormUpdate(50, "");
			UpdateCurrentOffer();
			WaitFormHide();
		}

		//--------------------------------------------------------
		// Save
		//--------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveCustomerListColumnWidths()
		{
			//Go out if no rows in customer list
			if (dataGridViewCustomer.Columns.Count == 0 || dataGridViewCustomer.Rows.Count == 0)
			{
				// With no columns or rows nothing is written and true is returned, so the widths
				// file from the last save stays as it was.
				return true;

			}

			FileStream fileStream = null;
			byte flag;
			// The save is tried up to maxSaveAttempts times, with a pause of timeBetweenSaveLoad
			// after each failed try. If maxSaveAttempts is 0 or less, nothing is tried and the
			// method returns false.
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Create replaces any existing file, so a failed write can leave a
					// partly written file.
					fileStream = new FileStream(formDirectory + "Main2.frm", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					// BinaryWriter writes each string with a length prefix. The "Main2" tag and
					// the widths, as decimal strings, come in a fixed column order. Whatever reads
					// this file must use the same order, and a missing column name throws, which
					// counts as a failed try.
					binaryWriter.Write("Main2");
					// Write column widht only
					binaryWriter.Write(dataGridViewCustomer.Columns["CompanyName"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Name"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["CustomerNumber"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["OrganisationNumber"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Address1"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Address2"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ZipCode"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["City"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Country"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Phone"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Fax"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Web"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Email"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Campaign"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Other"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["BillName"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["BillAddress1"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["BillAddress2"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["BillZipCode"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["BillCity"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["BillCountry"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["YourReference"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["OurReference"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListFinalised"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListReturn"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListPriority"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListDateTimeFrom"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListDateTimeTo"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListNote"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListIgnore"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListTimeFrom"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["ListTimeTo"].Width.ToString());
					binaryWriter.Write(dataGridViewCustomer.Columns["Inactivated"].Width.ToString());
					// Only the stream is closed. The writer is not flushed separately, and the
					// success result is returned right after the close.
					fileStream.Close();
					flag = 1;
					return flag != 0;
				}
				catch (Exception)
				{
					try
					{
						// The stream is closed in its own try so a failure to close, or a null
						// stream if the constructor threw, cannot escape the retry loop.
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// The thread sleeps between tries, so a file held open by something else has
					// time to be released, and the UI is blocked meanwhile.
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			// After the last failed try the stream is closed once more, and any error from that is
			// ignored.
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			// False tells the caller that no try succeeded.
			return false;
		}
	}
}
