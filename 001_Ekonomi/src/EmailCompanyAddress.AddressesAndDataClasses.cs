/*
 * Drives a form for choosing e-mail recipients, and declares small nested data classes with
 * constructor defaults, most of which also have a field-by-field Copy method. Choosing a company
 * reloads the list view from two database queries. Company addresses load first, then matching
 * reference persons, and each stored field is split into separate valid addresses. Selected rows
 * go to the From, To, Cc or Bcc box through AddEmail and AddEmailAddresses, and each box is
 * normalized and validated when focus leaves it. The saved window position, size and column widths
 * are read back from a binary settings file with retries, and the interface texts are switched by
 * a language code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;


namespace Ekonomi
{
    public partial class EmailCompanyAddress : Form
	{
		/// <summary>
		/// Restores the window's saved location, size and two column widths from EmailCompAddr.frm
		/// in formDirectory, and returns true on success. The file holds length-prefixed strings as
		/// read by BinaryReader.ReadString: one leading string, then X, Y, width, height and the
		/// two column widths, each parsed with Convert.ToInt16. A missing file returns false at
		/// once. Any other failure, such as a locked file or a value that does not parse or does
		/// not fit a short, closes the stream, waits timeBetweenSaveLoad and tries again, up to
		/// maxLoadAttempts tries before returning false.
		/// </summary>
		private bool LoadEmailCompanyAddressForm()
		{
			FileStream fileStream = null;
			for (int attempt = 0; attempt < maxLoadAttempts; attempt++)
			{
				try
				{
					fileStream = new FileStream(formDirectory + "EmailCompAddr.frm", FileMode.Open, FileAccess.Read);
					var reader = new BinaryReader(fileStream);
					// The first string is read only to move past it; its value is not used.
					reader.ReadString();
					Location = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					// Width and height pass through a Point because Size has a constructor that
					// takes a Point.
					var sizePoint = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					Size = new Size(sizePoint);
					columnHeader1.Width = Convert.ToInt16(reader.ReadString());
					columnHeader2.Width = Convert.ToInt16(reader.ReadString());
					// The stream is not in a using block, so it is closed here before returning;
					// the catch path closes it separately.
					fileStream.Close();
					return true;
				}
				catch (Exception ex)
				{
					// The nested try lets a failed Close go unreported, for instance when the
					// constructor threw and fileStream holds no open stream, so the retry decision
					// below still runs.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// Waiting cannot make a missing file appear, so this case returns false
					// without sleeping or retrying.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			return false;
		}

		/// <summary>
		/// Clicking the column that is already sorted flips the direction; clicking another column
		/// starts ascending. For example, after sorting by column 0, clicking column 1 twice sorts
		/// it ascending and then descending. currentColumn and currentSortAscending keep this state
		/// between clicks.
		/// </summary>
		private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == currentColumn)
			{
				currentSortAscending = !currentSortAscending;
			}
			else
			{
				currentSortAscending = true;
			}
			currentColumn = (short)e.Column;
			SortListView(listView, (short)e.Column, currentSortAscending);
		}

		private void comboBoxCompany_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadSelectedCompanyEmail();
		}

		/// <summary>
		/// Rebuilds the list view for the company chosen in comboBoxCompany, or for all active
		/// companies when the box shows strStandard_All or is empty. Two queries run on the same
		/// connection, which is closed after each: Company rows first, then OurReference rows, so
		/// company addresses appear above personal ones. On an SqlException the error is passed to
		/// SqlExceptionError and the method returns there, leaving rows already added in place.
		/// </summary>
		private void LoadSelectedCompanyEmail()
		{
			listView.Items.Clear();
			SqlConnection connection = ConnectToDatabase(databaseConnection2);
			// Set from each Company row read, and used by the second query in the single-company
			// case. If several active companies share the chosen name, the last row read wins; if
			// no row matches, it stays empty.
			string companyId = "";
			ProcessStart();
			try
			{
				var command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;
				string query;
				if (comboBoxCompany.Text != strStandard_All && comboBoxCompany.Text != "")
				{
					query = "SELECT CompanyID,Name,Email FROM Company WHERE Active = 'True' AND Name = @Name";
					// The company name goes in as a parameter rather than being pasted into the
					// SQL text.
					command.Parameters.AddWithValue("@Name", comboBoxCompany.Text);
				}
				else
				{
					query = "SELECT CompanyID,Name,Email FROM Company WHERE Active = 'True'";
				}
				// The query text has no format placeholders, so Format returns it unchanged; any
				// brace put into the SQL would need to be doubled.
				command.CommandText = string.Format(query, this.Name);
				connection.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						companyId = reader["CompanyID"].ToString();
						string email = reader["Email"].ToString();
						// Fields of five characters or fewer are skipped without being split.
						if (email.Length > 5)
						{
							email = email.Replace(",", " ");
							email = email.Replace(";", " ");
							email = email.Replace("\t", " ");
							string[] words = GetWords(email, " ");
							foreach (string word in words)
							{
								if (CheckValidEmailAddress(word))
								{
									EmailAddItem(reader["Name"].ToString(), word);
								}
							}
						}
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				// Closing here lets the second query reopen the same connection object.
				connection.Close();
			}

			try
			{
				var command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;
				string query;
				if (comboBoxCompany.Text != strStandard_All && comboBoxCompany.Text != "")
				{
					// For one company, this lists active references tied to that company's id plus
					// every reference flagged Common.
					query = "SELECT Name,Email FROM OurReference WHERE Active = 'True' AND ( CompanyID = @CompanyID OR Common = 'True' )";
					command.Parameters.AddWithValue("@CompanyID", companyId);
				}
				else
				{
					// With no single company chosen, every active reference is listed, whatever
					// its company or Common flag.
					query = "SELECT Name,Email FROM OurReference WHERE Active = 'True'";
				}
				command.CommandText = string.Format(query, this.Name);
				connection.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						// The same splitting and validation as for company addresses, with the
						// reference's own name in the first column.
						string email = reader["Email"].ToString();
						if (email.Length > 5)
						{
							email = email.Replace(",", " ");
							email = email.Replace(";", " ");
							email = email.Replace("\t", " ");
							string[] words = GetWords(email, " ");
							foreach (string word in words)
							{
								if (CheckValidEmailAddress(word))
								{
									EmailAddItem(reader["Name"].ToString(), word);
								}
							}
						}
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				connection.Close();
			}
			ProcessStop();
		}

		/// <summary>
		/// Adds one row with the name in the first column and the address in the second, which
		/// AddEmail later reads back as SubItems[1].
		/// </summary>
		private void EmailAddItem(string name, string email)
		{
			var item = new ListViewItem();
			item.Text = name;
			item.SubItems.Add(email);
			listView.Items.Add(item);
		}

		/// <summary>
		/// Walks the rows from last to first, so when several rows are selected their addresses are
		/// appended bottom-up. With rows 0 and 2 selected, row 2's address is added before row 0's.
		/// The To, Cc and Bcc handlers below follow the same pattern.
		/// </summary>
		private void buttonFrom_Click(object sender, EventArgs e)
		{
			for (int row = listView.Items.Count - 1; row >= 0; row--)
			{
				if (listView.Items[row].Selected)
				{
					AddEmail(row, "From");
				}
			}
		}

		private void buttonEmailTo_Click(object sender, EventArgs e)
		{
			for (int row = listView.Items.Count - 1; row >= 0; row--)
			{
				if (listView.Items[row].Selected)
				{
					AddEmail(row, "To");
				}
			}
		}

		private void buttonEmailCc_Click(object sender, EventArgs e)
		{
			for (int row = listView.Items.Count - 1; row >= 0; row--)
			{
				if (listView.Items[row].Selected)
				{
					AddEmail(row, "Cc");
				}
			}
		}

		private void buttonEmailBcc_Click(object sender, EventArgs e)
		{
			for (int row = listView.Items.Count - 1; row >= 0; row--)
			{
				if (listView.Items[row].Selected)
				{
					AddEmail(row, "Bcc");
				}
			}
		}

		/// <summary>
		/// Maps the recipient label to its text box. Any value other than "To", "Cc" or "Bcc"
		/// selects the From box, which is how the "From" passed by buttonFrom_Click is handled.
		/// </summary>
		private void AddEmail(int row, string recipent)
		{
			TextBox textBox;
			if (recipent == "To")
			{
				textBox = textBoxTo;
			}
			else if (recipent == "Cc")
			{
				textBox = textBoxCc;
			}
			else if (recipent == "Bcc")
			{
				textBox = textBoxBcc;
			}
			else
			{
				textBox = textBoxFrom;
			}
			AddEmailAddresses(listView.Items[row].SubItems[1].Text, textBox);
		}

		/// <summary>
		/// Splits the given address text the same way the loader does and appends each valid word
		/// to the box after a semicolon. The box text is read and written back on each pass, so
		/// each word is appended to the already normalized result of the earlier ones.
		/// GetProperEmailAddressList also runs for a word that fails validation, so the box is
		/// normalized either way.
		/// </summary>
		private void AddEmailAddresses(string emailAddress, TextBox textBox)
		{
			emailAddress = emailAddress.Replace(",", " ");
			emailAddress = emailAddress.Replace(";", " ");
			emailAddress = emailAddress.Replace("\t", " ");
			string[] words = GetWords(emailAddress, " ");
			foreach (string word in words)
			{
				string text = textBox.Text;
				if (CheckValidEmailAddress(word))
				{
					text = text + ";" + word;
				}
				text = GetProperEmailAddressList(text);
				textBox.Text = text;
			}
		}

		private void ToolStripMenuItemClear_Click(object sender, EventArgs e)
		{
			listView.Items.Clear();
		}

		private void ToolStripMenuItemSelectAll_Click(object sender, EventArgs e)
		{
			// BeginUpdate and EndUpdate keep the list from redrawing after each item is selected.
			listView.BeginUpdate();
			foreach (ListViewItem item in listView.Items)
			{
				item.Selected = true;
			}
			listView.EndUpdate();
		}

		private void textBoxFrom_MouseClick(object sender, MouseEventArgs e)
		{
			SelectWordInTextBox(textBoxFrom);
		}

		/// <summary>
		/// Leaving a recipient box normalizes its list first and then validates it; only the From
		/// box passes the extra argument 1 to ValidateEmailInTextBox.
		/// </summary>
		private void textBoxFrom_Leave(object sender, EventArgs e)
		{
			textBoxFrom.Text = GetProperEmailAddressList(textBoxFrom.Text);
			ValidateEmailInTextBox(textBoxFrom, 1);
		}

		private void textBoxTo_MouseClick(object sender, MouseEventArgs e)
		{
			SelectWordInTextBox(textBoxTo);
		}

		private void textBoxTo_Leave(object sender, EventArgs e)
		{
			textBoxTo.Text = GetProperEmailAddressList(textBoxTo.Text);
			ValidateEmailInTextBox(textBoxTo);
		}

		private void textBoxCc_Leave(object sender, EventArgs e)
		{
			textBoxCc.Text = GetProperEmailAddressList(textBoxCc.Text);
			ValidateEmailInTextBox(textBoxCc);
		}

		private void textBoxBcc_Leave(object sender, EventArgs e)
		{
			textBoxBcc.Text = GetProperEmailAddressList(textBoxBcc.Text);
			ValidateEmailInTextBox(textBoxBcc);
		}

		private void textBoxCc_MouseClick(object sender, MouseEventArgs e)
		{
			SelectWordInTextBox(textBoxCc);
		}

		private void textBoxBcc_MouseClick(object sender, MouseEventArgs e)
		{
			SelectWordInTextBox(textBoxBcc);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Shared handler: whichever control raises TextChanged gets its tool tip refreshed through
		/// SetControlToolTip, so one method serves every control wired to it.
		/// </summary>
		private void controlAny_TextChanged(object sender, EventArgs e)
		{
			var control = (Control)sender;
			SetControlToolTip(toolTip, control);
		}

		/// <summary>
		/// Sets every caption on the form for the codes "en", "no" and "de". Any other code,
		/// including null or an empty string, gets the texts of the final branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				labelCompany.Text = "Company";
				groupBoxEmail.Text = "E-mail addresses";
				buttonFrom.Text = "From >>";
				buttonEmailCc.Text = "CC >>";
				buttonEmailTo.Text = "To >>";
				buttonEmailBcc.Text = "BCC >>";
				columnHeader1.Text = "Name";
				columnHeader2.Text = "E-mail";
				groupBoxMain.Text = "E-mail";
				labelFrom.Text = "From";
				labelBcc.Text = "BCC";
				labelCc.Text = "Copy";
				labelTo.Text = "To";
				buttonCancel.Text = "Cancel";
				buttonOK.Text = "OK";
				ToolStripMenuItemClear.Text = "Clear";
				ToolStripMenuItemSelectAll.Text = "Select all";
				Text = "E-mail addresses";
			}
			else if (selectedLanguage == "no")
			{
				labelCompany.Text = "Bedrift";
				groupBoxEmail.Text = "E-postadresser";
				buttonFrom.Text = "Fra >>";
				buttonEmailCc.Text = "Kopi >>";
				buttonEmailTo.Text = "Til >>";
				buttonEmailBcc.Text = "Blindkopi >>";
				columnHeader1.Text = "Navn";
				columnHeader2.Text = "E-post";
				groupBoxMain.Text = "E-post";
				labelFrom.Text = "Fra";
				labelBcc.Text = "Blindkopi";
				labelCc.Text = "Kopi";
				labelTo.Text = "Til";
				buttonCancel.Text = "Avbryt";
				buttonOK.Text = "OK";
				ToolStripMenuItemClear.Text = "Tøm";
				ToolStripMenuItemSelectAll.Text = "Velg alle";
				Text = "E-postadresser";
			}
			else if (selectedLanguage == "de")
			{
				labelCompany.Text = "Selskab";
				groupBoxEmail.Text = "E-mailadresser";
				buttonFrom.Text = "Fra >>";
				buttonEmailCc.Text = "Kopi >>";
				buttonEmailTo.Text = "Til >>";
				buttonEmailBcc.Text = "Blindkopi >>";
				columnHeader1.Text = "Navn";
				columnHeader2.Text = "E-mail";
				groupBoxMain.Text = "E-mail";
				labelFrom.Text = "Fra";
				labelBcc.Text = "Blindkopi";
				labelCc.Text = "Kopi";
				labelTo.Text = "Til";
				buttonCancel.Text = "Afbryd";
				buttonOK.Text = "OK";
				ToolStripMenuItemClear.Text = "Tøm";
				ToolStripMenuItemSelectAll.Text = "Vælg alle";
				Text = "E-mailadresser";
			}
			else
			{
				labelCompany.Text = "Företag";
				groupBoxEmail.Text = "E-postadresser";
				buttonFrom.Text = "Från >>";
				buttonEmailCc.Text = "Kopia >>";
				buttonEmailTo.Text = "Till >>";
				buttonEmailBcc.Text = "Hemlig kopia >>";
				columnHeader1.Text = "Namn";
				columnHeader2.Text = "E-post";
				groupBoxMain.Text = "E-post";
				labelFrom.Text = "Från";
				labelBcc.Text = "Hemlig kopia";
				labelCc.Text = "Kopia";
				labelTo.Text = "Till";
				buttonCancel.Text = "Avbryt";
				buttonOK.Text = "OK";
				ToolStripMenuItemClear.Text = "Rensa";
				ToolStripMenuItemSelectAll.Text = "Välj alla";
				Text = "E-postadresser";
			}
		}

		/// <summary>
		/// Nested finally blocks keep teardown going when a step throws. base.Dispose(true) runs
		/// even if ReleaseResources fails, and timerWait is disposed even if base.Dispose fails.
		/// When disposing is false, as on the finalizer path of the dispose pattern, only the base
		/// class is called and no managed objects are touched here.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseResources();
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

		/// <summary>
		/// Holds a table name and the name to show for it, both empty at first; unlike most classes
		/// here it has no Copy method.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				var strNull = "";
				Name = strNull;
				ShowName = strNull;
			}
		}


		/// <summary>
		/// A named pair of X and Y values that start at zero.
		/// </summary>
		private class DocumentSize
		{
			public double X;
			public double Y;
			public string Name;

			public DocumentSize()
			{
				X = 0.0;
				Y = 0.0;
				Name = "";
			}


			/// <summary>
			/// Overwrites all three fields from the given instance; strings are immutable, so the
			/// two objects share no state that can change.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}


		/// <summary>
		/// Per-user settings: numeric levels for administrator, customer, product, order and bill,
		/// plus three on/off rights. A new instance has empty strings, zeros and false.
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
				var strNull = "";
				Name = strNull;
				Password = strNull;
				Administrator = 0;
				Customer = 0;
				Product = 0;
				Order = 0;
				Bill = 0;
				Print = false;
				Settings = false;
				Backup = false;
			}


			/// <summary>
			/// Assigns every field from the source. The assignment order differs from the
			/// declaration order, which has no effect on the result.
			/// </summary>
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
		/// Extended per-user rights. Each area has a UserAccess level for read, save new, save
		/// changes and delete, and some areas also have a search-result limit; the rest are feature
		/// flags and Log switches. The constructor sets every access to UserAccess.None, every flag
		/// to false and every limit to 1, so a fresh instance grants nothing.
		/// </summary>
		private class Users2
		{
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

			public Users2()
			{
				var strNull = "";
				UserName = strNull;
				FullName = strNull;
				Password = strNull;
				Admin = false;
				PasswordCriteria = 0;

				CustomerRead = UserAccess.None;
				CustomerSaveNew = UserAccess.None;
				CustomerSaveChanges = UserAccess.None;
				CustomerDelete = UserAccess.None;
				CustomerMaxSearchResults = 1;

				TemplateRead = UserAccess.None;
				TemplateSaveNew = UserAccess.None;
				TemplateSaveChanges = UserAccess.None;
				TemplateDelete = UserAccess.None;

				OrderRead = UserAccess.None;
				OrderSaveNew = UserAccess.None;
				OrderSaveChanges = UserAccess.None;
				OrderDelete = UserAccess.None;
				OrderMaxSearchResults = 1;

				BillRead = UserAccess.None;
				BillSaveNew = UserAccess.None;
				BillSaveChanges = UserAccess.None;
				BillDelete = UserAccess.None;
				BillMaxSearchResults = 1;

				PaymentRead = UserAccess.None;
				PaymentSaveNew = UserAccess.None;
				PaymentSaveChanges = UserAccess.None;
				PaymentDelete = UserAccess.None;
				PaymentMaxSearchResults = 1;

				VerificationRead = UserAccess.None;
				VerificationSaveNew = UserAccess.None;
				VerificationSaveChanges = UserAccess.None;
				VerificationDelete = UserAccess.None;

				CompanyRead = UserAccess.None;
				CompanySaveNew = UserAccess.None;
				CompanySaveChanges = UserAccess.None;
				CompanyDelete = UserAccess.None;

				TicketRead = UserAccess.None;
				TicketSaveNew = UserAccess.None;
				TicketSaveChanges = UserAccess.None;
				TicketDelete = UserAccess.None;

				DocumentRead = UserAccess.None;
				DocumentSaveNew = UserAccess.None;
				DocumentSaveChanges = UserAccess.None;
				DocumentDelete = UserAccess.None;
				DocumentMaxSearchResults = 1;

				OfferRead = UserAccess.None;
				OfferSaveNew = UserAccess.None;
				OfferSaveChanges = UserAccess.None;
				OfferDelete = UserAccess.None;
				OfferMaxSearchResults = 1;

				Print = false;
				Settings = false;
				Backup = false;
				BackupRemote = false;
				PrintTemplate = false;
				MassUpdate = false;
				Export = false;
				Email = false;
				ChangePassword = false;

				LogSelect = false;
				LogMultiSelect = false;
				LogUpdate = false;
				LogMultiUpdate = false;
				LogInsert = false;
				LogMultiInsert = false;
				LogDelete = false;
				LogMultiDelete = false;
				LogExport = false;
				LogPrint = false;
				LogEmail = false;
			}


			/// <summary>
			/// Copies each field from the source one at a time. A field added to the class must
			/// also be added here and in the constructor, or copies keep their old value for it.
			/// </summary>
			public void Copy(Users2 copy)
			{
				UserName = copy.UserName;
				FullName = copy.FullName;
				Password = copy.Password;
				Admin = copy.Admin;
				PasswordCriteria = copy.PasswordCriteria;

				CustomerRead = copy.CustomerRead;
				CustomerSaveNew = copy.CustomerSaveNew;
				CustomerSaveChanges = copy.CustomerSaveChanges;
				CustomerDelete = copy.CustomerDelete;
				CustomerMaxSearchResults = copy.CustomerMaxSearchResults;

				TemplateRead = copy.TemplateRead;
				TemplateSaveNew = copy.TemplateSaveNew;
				TemplateSaveChanges = copy.TemplateSaveChanges;
				TemplateDelete = copy.TemplateDelete;

				OrderRead = copy.OrderRead;
				OrderSaveNew = copy.OrderSaveNew;
				OrderSaveChanges = copy.OrderSaveChanges;
				OrderDelete = copy.OrderDelete;
				OrderMaxSearchResults = copy.OrderMaxSearchResults;

				BillRead = copy.BillRead;
				BillSaveNew = copy.BillSaveNew;
				BillSaveChanges = copy.BillSaveChanges;
				BillDelete = copy.BillDelete;
				BillMaxSearchResults = copy.BillMaxSearchResults;

				PaymentRead = copy.PaymentRead;
				PaymentSaveNew = copy.PaymentSaveNew;
				PaymentSaveChanges = copy.PaymentSaveChanges;
				PaymentDelete = copy.PaymentDelete;
				PaymentMaxSearchResults = copy.PaymentMaxSearchResults;

				VerificationRead = copy.VerificationRead;
				VerificationSaveNew = copy.VerificationSaveNew;
				VerificationSaveChanges = copy.VerificationSaveChanges;
				VerificationDelete = copy.VerificationDelete;

				CompanyRead = copy.CompanyRead;
				CompanySaveNew = copy.CompanySaveNew;
				CompanySaveChanges = copy.CompanySaveChanges;
				CompanyDelete = copy.CompanyDelete;

				TicketRead = copy.TicketRead;
				TicketSaveNew = copy.TicketSaveNew;
				TicketSaveChanges = copy.TicketSaveChanges;
				TicketDelete = copy.TicketDelete;

				DocumentRead = copy.DocumentRead;
				DocumentSaveNew = copy.DocumentSaveNew;
				DocumentSaveChanges = copy.DocumentSaveChanges;
				DocumentDelete = copy.DocumentDelete;
				DocumentMaxSearchResults = copy.DocumentMaxSearchResults;

				OfferRead = copy.OfferRead;
				OfferSaveNew = copy.OfferSaveNew;
				OfferSaveChanges = copy.OfferSaveChanges;
				OfferDelete = copy.OfferDelete;
				OfferMaxSearchResults = copy.OfferMaxSearchResults;

				Print = copy.Print;
				Settings = copy.Settings;
				Backup = copy.Backup;
				BackupRemote = copy.BackupRemote;
				PrintTemplate = copy.PrintTemplate;
				MassUpdate = copy.MassUpdate;
				Export = copy.Export;
				Email = copy.Email;
				ChangePassword = copy.ChangePassword;

				LogSelect = copy.LogSelect;
				LogMultiSelect = copy.LogMultiSelect;
				LogUpdate = copy.LogUpdate;
				LogMultiUpdate = copy.LogMultiUpdate;
				LogInsert = copy.LogInsert;
				LogMultiInsert = copy.LogMultiInsert;
				LogDelete = copy.LogDelete;
				LogMultiDelete = copy.LogMultiDelete;
				LogExport = copy.LogExport;
				LogPrint = copy.LogPrint;
				LogEmail = copy.LogEmail;
			}
		}


		/// <summary>
		/// A named term with a count of days, zero by default.
		/// </summary>
		private class Terms
		{
			public short Days;
			public string Name;

			public Terms()
			{
				Days = 0;
				Name = "";
			}


			public void Copy(Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}


		/// <summary>
		/// A unit name with its abbreviation, both empty by default.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				var strNull = "";
				Name = strNull;
				Abbreviation = strNull;
			}


			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}


		/// <summary>
		/// The only public nested class here. A new currency has Suffix true, two decimals, a
		/// rounding step of 1.0, a space as StringDivider, UseAbbreviation true and
		/// UseInternational false. Neither rounding direction is set, and Ignore and Redebit are
		/// zero.
		/// </summary>
		public class Currencies
		{
			public string International;
			public string Name;
			public string Abbreviation;
			public bool Suffix;
			public short Decimals;
			public double Round;
			public bool RoundUp;
			public bool RoundDown;
			public bool Default;
			public bool Divider;
			public string StringDivider;
			public bool UseInternational;
			public bool UseAbbreviation;
			public double Ignore;
			public double Redebit;

			public Currencies()
			{
				var strNull = "";
				International = strNull;
				Name = strNull;
				Abbreviation = strNull;
				Suffix = true;
				Decimals = 2;
				Default = false;
				Round = 1.0;
				RoundUp = false;
				RoundDown = false;
				Divider = false;
				StringDivider = " ";
				UseInternational = false;
				UseAbbreviation = true;
				Ignore = 0.0;
				Redebit = 0.0;
			}


			/// <summary>
			/// A field-by-field copy whose order differs from the declarations but which covers all
			/// fifteen fields.
			/// </summary>
			public void Copy(Currencies copy)
			{
				International = copy.International;
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
				Suffix = copy.Suffix;
				Decimals = copy.Decimals;
				Default = copy.Default;
				Round = copy.Round;
				RoundUp = copy.RoundUp;
				RoundDown = copy.RoundDown;
				Divider = copy.Divider;
				StringDivider = copy.StringDivider;
				UseInternational = copy.UseInternational;
				UseAbbreviation = copy.UseAbbreviation;
				Ignore = copy.Ignore;
				Redebit = copy.Redebit;
			}
		}


		/// <summary>
		/// A named VAT rate held as a float percentage, zero by default.
		/// </summary>
		private class Vats
		{
			public string Name;
			public float Percentage;

			public Vats()
			{
				Name = "";
				Percentage = 0.0f;
			}


			public void Copy(Vats copy)
			{
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}


		/// <summary>
		/// A price group identified only by its name, empty by default; Copy takes over that one
		/// field.
		/// </summary>
		private class PriceGroup
		{
			public string Name;

			public PriceGroup()
			{
				Name = "";
			}


			public void Copy(PriceGroup copy)
			{
				Name = copy.Name;
			}
		}


		private partial class DatabaseConnections
		{
			public string Name;
			public string FileName;
			public string DataSource;
			public bool WindowsAuthentication;
			public string Username;
			public string Password;
			public bool IntegratedSecurity;
			public bool UserInstance;
			public short ConnectTimeOut;
			public bool UseUserForSQLAuth;

			/// <summary>
			/// A new connection starts with Windows authentication, integrated security, user
			/// instance and UseUserForSQLAuth all on, a ConnectTimeOut of 30 and every string
			/// empty.
			/// </summary>
			public DatabaseConnections()
			{
				var strNull = "";
				Name = strNull;
				FileName = strNull;
				DataSource = strNull;
				WindowsAuthentication = true;
				Username = strNull;
				Password = strNull;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}
		}
	}
}
