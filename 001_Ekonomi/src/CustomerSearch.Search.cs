/*
 * Searches active customers by the words typed into a combo box and lets the user pick one, whose
 * database ID is then stored in Module1.g_int. Search splits the text into words, builds a
 * parameterised WHERE clause over customer columns (optionally address and other fields, a
 * customer group, and related order, bill and note tables), and hands each query to SearchSql,
 * which fills the result list through SearchResultAddItem. SelectCustomer turns the selected row
 * back into a CustomerID through ReturnCustomer, which then closes the form. The search history is
 * kept most-recent-first in searchHistory and is written with the window geometry, check box
 * states and column widths by SaveCustomerSearchForm; LoadCustomerSearchForm reads them back in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerSearch : Form
	{

		/// <summary>
		/// Holds a pair of names; the constructor sets both to empty strings so neither field
		/// starts out null.
		/// </summary>
		private class MainDatabaseTables
		{

			public string Name;

			public string ShowName;
			public MainDatabaseTables()
			{
				string emptyString = "";
				this.Name = emptyString;
				this.ShowName = emptyString;
			}
		}

		/// <summary>
		/// Holds two coordinates and a name; fields start at zero and empty, and Copy overwrites
		/// all three from another instance, which must not be null.
		/// </summary>
		private class DocumentSize
		{

			public double X;

			public double Y;

			public string Name;
			public DocumentSize()
			{
				this.X = 0;
				this.Y = 0;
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
		/// Nothing happens when the box is empty. Otherwise the list is cleared once, and then one
		/// query runs for customers plus, with checkBoxAll on, one query for each of seven related
		/// tables, all adding to the same list, before the "no customer" message is considered.
		/// </summary>
		private void Search()
		{
			if (!string.IsNullOrEmpty(this.comboBoxSearch.Text))
			{
				this.listViewSearchResult.Items.Clear();
				// The cleaned text is written back into the box, so both the history and the words
				// below use it.
				this.comboBoxSearch.Text = this.ProperSqlString(this.comboBoxSearch.Text);
				this.Cursor = Cursors.WaitCursor;
				// UpdateComboBoxHistory resets the box text to the trimmed history entry, so the
				// text read on the next line is trimmed.
				this.UpdateComboBoxHistory();
				string text = this.comboBoxSearch.Text;
				// With "other fields" on and a dot in the text, the text is passed through
				// GetStringFromInternetAddress before it is split; the box itself keeps the typed
				// text.
				if (this.checkBoxOther.Checked & this.comboBoxSearch.Text.Contains("."))
				{
					text = this.GetStringFromInternetAddress(text);
				}
				string[] words = this.GetWords(text, " ");
				// Every query below starts from this filter, so customers whose Active column is
				// not 'True' never appear.
				string customerWhere = "Customer.Active = 'True' ";
				string customerTables = "Customer";
				string customerGroupName = null;
				// A blank group means no group filter. A chosen group adds a comma join on the
				// group tables, and its name goes in as @customerGroupName, which SearchSql adds
				// only when the name is non-empty.
				if (this.comboBoxCustomerGroup.Text != "")
				{
					customerGroupName = this.comboBoxCustomerGroup.Text;
					customerTables = string.Concat(customerTables, ", CustomerGroup, CustomerGroupPost");
					customerWhere = string.Concat(customerWhere, " AND CustomerGroupPost.CustomerID = Customer.CustomerID", " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID", " AND CustomerGroup.Name = @customerGroupName");
				}
				string conditions = "";
				// wordCount bounds every loop over words below, and empty entries in words are
				// skipped. Parameter names keep the word's index, so words {"acme", "", "oslo"}
				// give @word0, @wordLike0, @word2 and @wordLike2, with no parameters for index 1.
				int wordCount = this.CountWords(this.comboBoxSearch.Text);
				for (int index = 0; index < wordCount; index++)
				{
					if (!string.IsNullOrEmpty(words[index]))
					{
						// The first word gets no leading OR; each later word's block is joined to
						// the previous one with OR, so a customer matching any word is returned.
						if (string.IsNullOrEmpty(conditions))
						{
							conditions = "";
						}
						else
						{
							conditions = string.Concat(conditions, " OR");
						}
						string wordParameter = string.Concat("@word", index.ToString());
						string likeParameter = string.Concat("@wordLike", index.ToString());
						// For "acme oslo" with no check boxes this yields eight LIKE tests, four
						// against @wordLike0 and four against @wordLike1, joined by OR.
						string[] customerConditions = new string[] { conditions, " Customer.CustomerNumber LIKE ", likeParameter, " OR Customer.OrganisationNumber LIKE ", likeParameter, " OR Customer.Name LIKE ", likeParameter, " OR Customer.BillName LIKE ", likeParameter };
						conditions = string.Concat(customerConditions);
						if (this.checkBoxAddress.Checked)
						{
							// Zip code and country are compared for equality against the bare word
							// (@word), whereas the other columns use LIKE against the word wrapped
							// in % (@wordLike).
							string[] addressConditions = new string[] { conditions, " OR Customer.Address1 LIKE ", likeParameter, " OR Customer.Address2 LIKE ", likeParameter, " OR Customer.BillAddress1 LIKE ", likeParameter, " OR Customer.BillAddress2 LIKE ", likeParameter, " OR Customer.ZipCode = ", wordParameter, " OR Customer.BillZipCode = ", wordParameter, " OR Customer.City LIKE ", likeParameter, " OR Customer.BillCity LIKE ", likeParameter, " OR Customer.Country = ", wordParameter, " OR Customer.BillCountry = ", wordParameter };
							conditions = string.Concat(addressConditions);
						}
						if (this.checkBoxOther.Checked)
						{
							string[] otherConditions = new string[] { conditions, " OR Customer.YourReference LIKE ", likeParameter, " OR Customer.Other LIKE ", likeParameter, " OR Customer.Email LIKE ", likeParameter, " OR Customer.Web LIKE ", likeParameter, " OR Customer.Phone LIKE ", likeParameter };
							conditions = string.Concat(otherConditions);
						}
					}
				}
				// Example for one word with no group: " FROM Customer WHERE Customer.Active =
				// 'True'  AND (  Customer.CustomerNumber LIKE @wordLike0 OR ... )". The ANDed
				// brackets keep the OR chain from escaping the Active filter.
				string customerSql = string.Concat(customerWhere, " AND ( ", conditions, " )");
				customerSql = string.Concat(" FROM ", customerTables, " WHERE ", customerSql);
				// Every call gets a fresh array from GetWordParameters, because ADO.NET does not
				// let one SqlParameter belong to two command parameter collections at the same
				// time.
				this.SearchSql(customerSql, customerGroupName, this.GetWordParameters(words, wordCount));
				// Each related table is searched with its own query that joins it to Customer on
				// CustomerID and keeps the same Active and group filter. The same customer can
				// come back from several of these queries, and SearchResultAddItem drops repeats
				// while this box is checked.
				if (this.checkBoxAll.Checked)
				{
					string agreementTables = string.Concat(customerTables, ", OrderAgreement");
					string agreementWhere = string.Concat(customerWhere, " AND OrderAgreement.CustomerID = Customer.CustomerID");
					string agreementConditions = "";
					for (int index = 0; index < wordCount; index++)
					{
						if (!string.IsNullOrEmpty(words[index]))
						{
							if (!string.IsNullOrEmpty(agreementConditions))
							{
								agreementConditions = string.Concat(agreementConditions, " OR");
							}
							agreementConditions = string.Concat(agreementConditions, " OrderAgreement.Description LIKE @wordLike", index.ToString(), " OR OrderAgreement.Other LIKE @wordLike", index.ToString(), " OR OrderAgreement.Campaign LIKE @wordLike", index.ToString(), " OR OrderAgreement.Supplier LIKE @wordLike", index.ToString());
						}
					}
					string agreementSql = string.Concat(agreementWhere, " AND ( ", agreementConditions, " )");
					agreementSql = string.Concat(" FROM ", agreementTables, " WHERE ", agreementSql);
					this.SearchSql(agreementSql, customerGroupName, this.GetWordParameters(words, wordCount));
					string serviceTables = string.Concat(customerTables, ", OrderService");
					string serviceWhere = string.Concat(customerWhere, " AND OrderService.CustomerID = Customer.CustomerID");
					string serviceConditions = "";
					for (int index = 0; index < wordCount; index++)
					{
						if (!string.IsNullOrEmpty(words[index]))
						{
							if (!string.IsNullOrEmpty(serviceConditions))
							{
								serviceConditions = string.Concat(serviceConditions, " OR");
							}
							serviceConditions = string.Concat(serviceConditions, " OrderService.Description LIKE @wordLike", index.ToString(), " OR OrderService.Other LIKE @wordLike", index.ToString(), " OR OrderService.Campaign LIKE @wordLike", index.ToString(), " OR OrderService.Supplier LIKE @wordLike", index.ToString());
						}
					}
					string serviceSql = string.Concat(serviceWhere, " AND ( ", serviceConditions, " )");
					serviceSql = string.Concat(" FROM ", serviceTables, " WHERE ", serviceSql);
					this.SearchSql(serviceSql, customerGroupName, this.GetWordParameters(words, wordCount));
					string feeTables = string.Concat(customerTables, ", OrderFee");
					string feeWhere = string.Concat(customerWhere, " AND OrderFee.CustomerID = Customer.CustomerID");
					string feeConditions = "";
					for (int index = 0; index < wordCount; index++)
					{
						if (!string.IsNullOrEmpty(words[index]))
						{
							if (!string.IsNullOrEmpty(feeConditions))
							{
								feeConditions = string.Concat(feeConditions, " OR");
							}
							feeConditions = string.Concat(feeConditions, " OrderFee.Description LIKE @wordLike", index.ToString(), " OR OrderFee.Other LIKE @wordLike", index.ToString());
						}
					}
					string feeSql = string.Concat(feeWhere, " AND ( ", feeConditions, " )");
					feeSql = string.Concat(" FROM ", feeTables, " WHERE ", feeSql);
					this.SearchSql(feeSql, customerGroupName, this.GetWordParameters(words, wordCount));
					string billTables = string.Concat(customerTables, ", Bill");
					string billWhere = string.Concat(customerWhere, " AND Bill.CustomerID = Customer.CustomerID");
					string billConditions = "";
					for (int index = 0; index < wordCount; index++)
					{
						if (!string.IsNullOrEmpty(words[index]))
						{
							if (!string.IsNullOrEmpty(billConditions))
							{
								billConditions = string.Concat(billConditions, " OR");
							}
							billConditions = string.Concat(billConditions, " Bill.Comment LIKE @wordLike", index.ToString());
						}
					}
					string billSql = string.Concat(billWhere, " AND ( ", billConditions, " )");
					billSql = string.Concat(" FROM ", billTables, " WHERE ", billSql);
					this.SearchSql(billSql, customerGroupName, this.GetWordParameters(words, wordCount));
					// Reminders have no customer column of their own, so they are reached through
					// their Bill.
					string remindTables = string.Concat(customerTables, ", Bill, BillRemind");
					string remindWhere = string.Concat(customerWhere, " AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID");
					string remindConditions = "";
					for (int index = 0; index < wordCount; index++)
					{
						if (!string.IsNullOrEmpty(words[index]))
						{
							if (!string.IsNullOrEmpty(remindConditions))
							{
								remindConditions = string.Concat(remindConditions, " OR");
							}
							remindConditions = string.Concat(remindConditions, " BillRemind.Comment LIKE @wordLike", index.ToString());
						}
					}
					string remindSql = string.Concat(remindWhere, " AND ( ", remindConditions, " )");
					remindSql = string.Concat(" FROM ", remindTables, " WHERE ", remindSql);
					this.SearchSql(remindSql, customerGroupName, this.GetWordParameters(words, wordCount));
					string creditTables = string.Concat(customerTables, ", CreditBill");
					string creditWhere = string.Concat(customerWhere, " AND CreditBill.CustomerID = Customer.CustomerID");
					string creditConditions = "";
					for (int index = 0; index < wordCount; index++)
					{
						if (!string.IsNullOrEmpty(words[index]))
						{
							if (!string.IsNullOrEmpty(creditConditions))
							{
								creditConditions = string.Concat(creditConditions, " OR");
							}
							creditConditions = string.Concat(creditConditions, " CreditBill.Comment LIKE @wordLike", index.ToString());
						}
					}
					string creditSql = string.Concat(creditWhere, " AND ( ", creditConditions, " )");
					creditSql = string.Concat(" FROM ", creditTables, " WHERE ", creditSql);
					this.SearchSql(creditSql, customerGroupName, this.GetWordParameters(words, wordCount));
					// Notes are matched only where TableNote.TableName is 'Customer' and TableID
					// equals the customer's ID. This block reuses the conditions variable, after
					// resetting it, for its own SQL.
					string noteTables = string.Concat(customerTables, ", TableNote");
					string noteWhere = string.Concat(customerWhere, " AND TableNote.TableName = 'Customer' AND TableNote.TableID = Customer.CustomerID");
					conditions = "";
					for (int index = 0; index < wordCount; index++)
					{
						if (!string.IsNullOrEmpty(words[index]))
						{
							if (!string.IsNullOrEmpty(conditions))
							{
								conditions = string.Concat(conditions, " OR");
							}
							conditions = string.Concat(conditions, " TableNote.Comment LIKE @wordLike", index.ToString());
						}
					}
					conditions = string.Concat(noteWhere, " AND ( ", conditions, " )");
					conditions = string.Concat(" FROM ", noteTables, " WHERE ", conditions);
					this.SearchSql(conditions, customerGroupName, this.GetWordParameters(words, wordCount));
				}
				this.Cursor = Cursors.Default;
				this.comboBoxSearch.Focus();
				// The message appears only after all queries have run and added nothing, and only
				// when boolMessageHelp is set. Any language code other than the four listed gets
				// the last text.
				if (this.boolMessageHelp && this.listViewSearchResult.Items.Count == 0)
				{
					string message = (this.selectedLanguage == "en" ? "No customer found." : (this.selectedLanguage == "no" ? "Ingen kunde funnet." : (this.selectedLanguage == "de" ? "Ingen kunde fundet." : (this.selectedLanguage == "fi" ? "Asiakkaita ei löytynyt." : "Ingen kund hittades."))));
					MessageBox.Show(message, this.GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// Runs a query that needs no word parameters by passing an empty parameter array to the
		/// main overload.
		/// </summary>
		private void SearchSql(string sqlString, string customerGroupName = null)
		{
			this.SearchSql(sqlString, customerGroupName, new SqlParameter[0]);
		}

		private SqlParameter[] GetWordParameters(string[] words, int wordCount)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			for (int index = 0; index < wordCount; index++)
			{
				if (!string.IsNullOrEmpty(words[index]))
				{
					parameters.Add(new SqlParameter(string.Concat("@word", index.ToString()), words[index]));
					parameters.Add(new SqlParameter(string.Concat("@wordLike", index.ToString()), string.Concat("%", words[index], "%")));
				}
			}
			return parameters.ToArray();
		}

		/// <summary>
		/// sqlString must begin with " FROM"; it is appended after the fixed column list of
		/// customer number, organisation number, name and Inactivated.
		/// </summary>
		private void SearchSql(string sqlString, string customerGroupName, params SqlParameter[] parameters)
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			this.ProcessStart();
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					// strSqlRowMax is placed directly between "SELECT DISTINCT" and the column
					// list with no added spaces, so it must carry its own surrounding spaces.
					// DISTINCT removes duplicate rows within this one query only.
					string commandText = string.Concat("SELECT DISTINCT", this.strSqlRowMax, "Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.Inactivated", sqlString);
					// Search words and the group name enter only as parameters, never in this
					// text. string.Format replaces any {0} in the text with the form's Name.
					sqlCommand.CommandText = string.Format(commandText, this.Name);
					if (!string.IsNullOrEmpty(customerGroupName))
					{
						sqlCommand.Parameters.AddWithValue("@customerGroupName", customerGroupName);
					}
					if (parameters != null)
					{
						sqlCommand.Parameters.AddRange(parameters);
					}
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					// Each row is added as it is read. Inactivated is read as text and converted
					// with Convert.ToBoolean, so the column is expected to give "True" or "False".
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							this.SearchResultAddItem(sqlDataReader["CustomerNumber"].ToString(), sqlDataReader["Name"].ToString(), sqlDataReader["OrganisationNumber"].ToString(), Convert.ToBoolean(sqlDataReader["Inactivated"].ToString()));
						}
					}
				}
				catch (SqlException sqlException)
				{
					// On an SQL error the handler is called and the method returns early; the
					// finally block still closes the connection before the return completes.
					this.SqlExceptionError(sqlException);
					return;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			this.ProcessStop();
		}

		/// <summary>
		/// Duplicate customer numbers are filtered by a linear scan of the list, and only while
		/// checkBoxAll is on, because that is when several queries add to the list. The fourth
		/// column shows the "No" text when the customer is inactivated and the "Yes" text
		/// otherwise.
		/// </summary>
		private void SearchResultAddItem(string number, string name, string organisationNumber, bool inactive)
		{
			if (this.checkBoxAll.Checked)
			{
				for (int index = 0; index < this.listViewSearchResult.Items.Count; index++)
				{
					if (this.listViewSearchResult.Items[index].Text == number)
					{
						return;
					}
				}
			}
			string active = (inactive ? this.strStandard_No : this.strStandard_Yes);
			ListViewItem listViewItem = new ListViewItem()
			{
				Text = number
			};
			listViewItem.SubItems.Add(name);
			listViewItem.SubItems.Add(organisationNumber);
			listViewItem.SubItems.Add(active);
			this.listViewSearchResult.Items.Add(listViewItem);
		}

		private void SelectCustomer()
		{
			for (int index = 0; index < this.listViewSearchResult.Items.Count; index++)
			{
				if (this.listViewSearchResult.Items[index].Selected)
				{
					ListViewItem selectedItem = this.listViewSearchResult.Items[index];
					// The row is looked up again among the active customers by number, name and organisation number exactly
					// as they appear in the list columns. Only the first selected row is used.
					this.ReturnCustomer("Customer.CustomerNumber = @customerNumber AND Customer.Name = @customerName AND Customer.OrganisationNumber = @organisationNumber AND Customer.Active = 'True'",
						new SqlParameter("@customerNumber", selectedItem.Text),
						new SqlParameter("@customerName", selectedItem.SubItems[1].Text),
						new SqlParameter("@organisationNumber", selectedItem.SubItems[2].Text));
					return;
				}
			}
		}

		/// <summary>
		/// Stores the CustomerID of the first matching row in Module1.g_int. When no row matches,
		/// an error box is shown and g_int is left unchanged. Unless an SqlException occurs, the
		/// form is closed afterwards whether or not a customer was found.
		/// </summary>
		private void ReturnCustomer(string sqlSearchString, params SqlParameter[] parameters)
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			this.ProcessStart();
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text,
						CommandText = string.Concat("SELECT Customer.CustomerID FROM Customer WHERE ", sqlSearchString)
					};
					sqlCommand.CommandText = string.Format(sqlCommand.CommandText, this.Name);
					if (parameters != null)
					{
						sqlCommand.Parameters.AddRange(parameters);
					}
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (!sqlDataReader.HasRows)
					{
						MessageBox.Show(string.Concat("Could not find the CustomerID."), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						sqlDataReader.Read();
						Module1.g_int = Convert.ToInt64(sqlDataReader["CustomerID"].ToString());
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			this.ProcessStop();
			this.CloseForm();
		}

		private void ResizeForm()
		{
			// The form was laid out for 787 by 316 units, and extraWidth and extraHeight are how
			// far the current size exceeds that scaled base. Example: with ratios of 1, zero
			// extras and a width of 887, extraWidth is 100.
			int extraWidth = this.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 787) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
			int extraHeight = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 316) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
			// The buttons stay anchored to the right edge: in the example the x position is 684 +
			// 100 = 784. The cancel button also follows the bottom edge.
			this.buttonSearch.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 684) + extraWidth, Convert.ToInt32(this.autoScaleRatioY * 10));
			this.buttonCancel.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 684) + extraWidth, Convert.ToInt32(this.autoScaleRatioY * 243) + extraHeight);
			this.comboBoxSearch.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 580) + extraWidth, Convert.ToInt32(this.autoScaleRatioY * 21));
			int groupExtraWidth = extraWidth;
			// The group box grows only up to 70 scaled units: in the example it gets 186 + 70 =
			// 256, while the search box gets 580 + 100 = 680.
			if (extraWidth > Convert.ToInt32(this.autoScaleRatioX * 70))
			{
				groupExtraWidth = Convert.ToInt32(this.autoScaleRatioX * 70);
			}
			this.comboBoxCustomerGroup.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 186) + groupExtraWidth, Convert.ToInt32(this.autoScaleRatioY * 21));
			this.listViewSearchResult.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 747) + extraWidth, Convert.ToInt32(this.autoScaleRatioY * 170) + extraHeight);
		}

		private void comboBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Enter starts a search. Setting SuppressKeyPress keeps the key from being passed on to
		/// the combo box as a key press.
		/// </summary>
		private void comboBoxSearch_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.Search();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Moves the trimmed search text to the front of searchHistory without changing the array
		/// length. Example: {"a","b","c",""} searched with "c" finds index 2, shifts slots 2 and 1
		/// down and gives {"c","a","b",""}. A text not found shifts every slot, so
		/// {"a","b","c","d"} searched with "e" becomes {"e","a","b","c"} and the oldest entry is
		/// dropped.
		/// </summary>
		private void UpdateComboBoxHistory()
		{
			if (!(this.comboBoxSearch.Text.Trim() == ""))
			{
				int shiftCount = this.searchHistory.Length;
				for (int index = 0; index < this.searchHistory.Length; index++)
				{
					if (this.searchHistory[index] == this.comboBoxSearch.Text.Trim())
					{
						shiftCount = index + 1;
						break;
					}
				}
				// Only slots before the old position of the text are shifted, so the old copy is
				// overwritten and the text never appears twice.
				for (int index = shiftCount - 1; index > 0; index--)
				{
					this.searchHistory[index] = this.searchHistory[index - 1];
				}
				this.searchHistory[0] = this.comboBoxSearch.Text.Trim();
				this.RepopulateComboBox();
				this.comboBoxSearch.Text = this.searchHistory[0];
			}
		}

		/// <summary>
		/// Rebuilds the drop-down from the history, stopping at the first null or empty slot;
		/// entries after a gap are not shown.
		/// </summary>
		private void RepopulateComboBox()
		{
			this.comboBoxSearch.Items.Clear();
			for (int index = 0; index < this.searchHistory.Length && !string.IsNullOrEmpty(this.searchHistory[index]); index++)
			{
				this.comboBoxSearch.Items.Add(this.searchHistory[index]);
			}
		}

		/// <summary>
		/// Resizes searchHistory to customerSearchHistory while keeping as many leading entries as
		/// fit. New slots past the old length are filled with empty strings. The temporary buffer
		/// has 100 slots, so customerSearchHistory must not exceed 100.
		/// </summary>
		private void CheckSearchHistoryArray()
		{
			if (this.customerSearchHistory != this.searchHistory.Length)
			{
				string[] temporaryHistory = new string[100];
				for (int index = 0; index < temporaryHistory.Length; index++)
				{
					temporaryHistory[index] = "";
				}
				int length = this.searchHistory.Length > this.customerSearchHistory ? this.customerSearchHistory : this.searchHistory.Length;
				for (int index = 0; index < length; index++)
				{
					temporaryHistory[index] = this.searchHistory[index];
				}
				this.searchHistory = new string[this.customerSearchHistory];
				for (int index = 0; index < this.searchHistory.Length; index++)
				{
					this.searchHistory[index] = temporaryHistory[index];
				}
			}
		}

		/// <summary>
		/// Writes each value as a length-prefixed string, in an order that LoadCustomerSearchForm
		/// reads back one for one, so both methods must change together. FileMode.Create replaces
		/// any existing file. A failed attempt is retried once after 500 ms, and false is returned
		/// if both attempts fail.
		/// </summary>
		private bool SaveCustomerSearchForm()
		{
			FileStream fileStream = null;
			for (int attempt = 0; attempt < 2; attempt++)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "CustomerSearch.frm"), FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("CustomerSearch");
					binaryWriter.Write(this.Location.X.ToString());
					binaryWriter.Write(this.Location.Y.ToString());
					binaryWriter.Write(this.Size.Width.ToString());
					binaryWriter.Write(this.Size.Height.ToString());
					// The history count is written before the entries, so the reader knows how
					// many strings to read.
					binaryWriter.Write(this.searchHistory.Length.ToString());
					for (int index = 0; index < this.searchHistory.Length; index++)
					{
						binaryWriter.Write(this.searchHistory[index]);
					}
					binaryWriter.Write(this.checkBoxAddress.Checked.ToString());
					binaryWriter.Write(this.checkBoxOther.Checked.ToString());
					binaryWriter.Write(this.checkBoxAll.Checked.ToString());
					binaryWriter.Write(this.columnHeader1.Width.ToString());
					binaryWriter.Write(this.columnHeader2.Width.ToString());
					binaryWriter.Write(this.columnHeader3.Width.ToString());
					binaryWriter.Write(this.columnHeader4.Width.ToString());
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// fileStream is still null when the constructor itself threw, so the Close
					// call is wrapped to swallow that error too.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(500);
				}
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads the fields in the exact order SaveCustomerSearchForm writes them, skipping the
		/// leading form name. A missing file returns false at once, while other errors are retried
		/// once after 500 ms. Values set before a failing read stay applied.
		/// </summary>
		private bool LoadCustomerSearchForm()
		{
			FileStream fileStream = null;
			for (int attempt = 0; attempt < 2; attempt++)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "CustomerSearch.frm"), FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					binaryReader.ReadString();
					// Numbers go through Convert.ToInt16, so position, size and column widths
					// outside -32768 to 32767 make the read fail.
					this.Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					this.Size = new Size(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					// The history array takes the length stored in the file, which can differ from
					// customerSearchHistory until CheckSearchHistoryArray is run.
					short historyLength = Convert.ToInt16(binaryReader.ReadString());
					this.searchHistory = new string[historyLength];
					for (int index = 0; index < this.searchHistory.Length; index++)
					{
						this.searchHistory[index] = binaryReader.ReadString();
					}
					this.checkBoxAddress.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxOther.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.checkBoxAll.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.columnHeader1.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader2.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader3.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader4.Width = Convert.ToInt16(binaryReader.ReadString());
					fileStream.Close();
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					if (exception is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep(500);
				}
			}
			return false;
		}

		/// <summary>
		/// The blank first entry is the "no group" choice, which Search treats as no filter. It is
		/// added before the query, so the list still has it if the query fails. Only groups whose
		/// Active column is 'True' are listed.
		/// </summary>
		private void LoadCustomerGroups()
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			this.comboBoxCustomerGroup.Items.Clear();
			this.comboBoxCustomerGroup.Items.Add("");
			this.ProcessStart();
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text,
						CommandText = "SELECT CustomerGroup.Name FROM CustomerGroup WHERE CustomerGroup.Active = 'True'"
					};
					sqlCommand.CommandText = string.Format(sqlCommand.CommandText, this.Name);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							this.comboBoxCustomerGroup.Items.Add(sqlDataReader["Name"].ToString());
						}
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			this.ProcessStop();
		}

		/// <summary>
		/// Each label is chosen by comparing the code with "en", "no" and "de"; any other code gets
		/// the last text of each chain. The first column header distinguishes only English from all
		/// other codes.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			this.labelSearch.Text = (selectedLanguage == "en" ? "Search text" : (selectedLanguage == "no" ? "Søktekst" : (selectedLanguage == "de" ? "Søgtekst" : "Söktext")));
			this.columnHeader1.Text = (selectedLanguage == "en" ? "Number" : "Nummer");
			this.columnHeader2.Text = (selectedLanguage == "en" ? "Name" : (selectedLanguage == "no" ? "Navn" : (selectedLanguage == "de" ? "Navn" : "Namn")));
			this.columnHeader3.Text = (selectedLanguage == "en" ? "Organisation number" : (selectedLanguage == "no" ? "Organisasjonsnummer" : (selectedLanguage == "de" ? "Organisationsnummer" : "Organisationsnummer")));
			this.columnHeader4.Text = (selectedLanguage == "en" ? "Active" : (selectedLanguage == "no" ? "Aktiv" : (selectedLanguage == "de" ? "Aktiv" : "Aktiv")));
			this.buttonSearch.Text = (selectedLanguage == "en" ? "Search" : (selectedLanguage == "no" ? "Søk" : (selectedLanguage == "de" ? "Søg" : "Sök")));
			this.buttonCancel.Text = (selectedLanguage == "en" ? "Cancel" : (selectedLanguage == "no" ? "Avbryt" : (selectedLanguage == "de" ? "Afbryd" : "Avbryt")));
			this.checkBoxAddress.Text = (selectedLanguage == "en" ? "Include address" : (selectedLanguage == "no" ? "Inkludere adresse" : (selectedLanguage == "de" ? "Inkludere adresse" : "Inkludera adress")));
			this.checkBoxOther.Text = (selectedLanguage == "en" ? "Include other fields" : (selectedLanguage == "no" ? "Inkludere andre felt" : (selectedLanguage == "de" ? "Inkludere andre felter" : "Inkludera andra fält")));
			this.labelCustomerGroup.Text = (selectedLanguage == "en" ? "Customer group" : (selectedLanguage == "no" ? "Kundegruppe" : (selectedLanguage == "de" ? "Kundegruppe" : "Kundgrupp")));
			this.checkBoxAll.Text = (selectedLanguage == "en" ? "Include related objects" : (selectedLanguage == "no" ? "Inkludere relaterte elementer" : (selectedLanguage == "de" ? "Inkludere relaterede elementer" : "Inkludera tillhörande objekt")));
			this.Text = (selectedLanguage == "en" ? "Search customer" : (selectedLanguage == "no" ? "Søk kunde" : (selectedLanguage == "de" ? "Søg kunde" : "Sök kund")));
		}

		/// <summary>
		/// When disposing, the nested finally blocks make the component cleanup, the base Dispose
		/// and the disposal of timerWait each run even if an earlier step throws. The finalizer
		/// path only calls the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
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
				base.Dispose(false);
			}
		}
	}
}
