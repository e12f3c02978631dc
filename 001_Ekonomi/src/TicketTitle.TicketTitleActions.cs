/*
 * Backs a Windows Forms editor for ticket titles stored in a SQL Server table. It lists active
 * titles by name, loads the selected row into the fields, and saves changes or soft-deletes the
 * row through parameterized commands. After each write it refreshes the list and writes a log
 * entry. Text colour marks each field as saved or edited, and the boolChangeText flag keeps
 * loading from counting as editing. The form's position, size and column width are saved to and
 * restored from a small binary file, with retries. The control layout is recomputed from scaled
 * design coordinates whenever the form is resized.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace Ekonomi
{
	
	public partial class TicketTitle : Form
	{
		
		/// <summary>
		/// Holds a user name, a password, short-valued levels for five areas and three on/off
		/// flags.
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
			
			/// <summary>
			/// A new instance starts with empty strings, all levels at 0 and all flags false.
			/// </summary>
			public Users()
			{
				string @string = "";
				this.Name = @string;
				this.Password = @string;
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
			/// Copies every field from the given instance onto this one. Strings are shared
			/// references, which is harmless because strings are immutable.
			/// </summary>
			public void Copy(TicketTitle.Users copy)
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
		
		/// <summary>
		/// Pairs two double measures with a name. The constructor zeroes both and empties the name.
		/// </summary>
		private class DocumentSize
		{
			
			public double X;
			
			public double Y;
			
			public string Name;
			
			public DocumentSize()
			{
				this.X = 0.0;
				this.Y = 0.0;
				this.Name = "";
			}
			
			/// <summary>
			/// Overwrites all three fields with those of the given instance.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}
		
		/// <summary>
		/// Pairs a table name with a display name, both empty on construction.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;
			public MainDatabaseTables()
			{
				string @string = "";
				this.Name = @string;
				this.ShowName = @string;
			}
		}

		/// <summary>
		/// Writes the edited fields over the row named by currentTicketTitle. It refuses a name
		/// that another active row already uses, and it refuses an empty name. On success it marks
		/// the fields saved, reloads the list and logs an Update for the same ID.
		/// </summary>
		private void TicketTitleSaveChanges()
		{
			// Single quotes are doubled before the name and ID go into the SQL text. The row being
			// edited is excluded from the search, so saving an unchanged name does not count as a
			// duplicate.
			if (this.CheckIfExistTicketTitle("Name = '" + this.textBoxName.Text.Trim().Replace("'", "''") + "' AND TicketTitleID != '" + this.currentTicketTitle.Replace("'", "''") + "'"))
			{
				string text;
				// The language codes en, no, de and fi pick a message. Any other code gets the
				// last branch.
				if (this.selectedLanguage == "en")
				{
					text = "A title with the same name already exists.";
				}
				else
				{
					if (this.selectedLanguage == "no")
					{
						text = "En tittel med samme navn eksisterer allerede.";
					}
					else
					{
						if (this.selectedLanguage == "de")
						{
							text = "Der findes allerede en titel med samme navn.";
						}
						else
						{
							if (this.selectedLanguage == "fi")
							{
								text = "Saman nimikkeen nimi on jo olemassa.";
							}
							else
							{
								text = "En titel med samma namn existerar redan.";
							}
						}
					}
				}
				MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// If the combo text matches no company, such as the all-companies entry, the ID is
				// "-1", which LoadSelectedTicketTitle reads back as all. On a SQL error it is "".
				string companyID = this.GetCompanyID(this.comboBoxCompany.Text);
				this.ProcessStart();
				// Trim is applied only to this test and to the duplicate check. The untrimmed text
				// is what gets stored.
				if (!string.IsNullOrEmpty(this.textBoxName.Text.Trim()))
				{
					SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
					try
					{
						SqlCommand sqlCommand = new SqlCommand();
						sqlCommand.Connection = sqlConnection;
						sqlCommand.CommandType = CommandType.Text;
						DateTime now = DateTime.Now;
						string commandText = "";
						commandText = "UPDATE TicketTitle SET Name = @Name, CompanyID = @CompanyID, Other = @Other, TicketTitle = @TicketTitle, NoteTitle = @NoteTitle, DateModified = @DateModified, UserModified = @UserModified WHERE TicketTitleID = @TicketTitleID";
						bool value = this.checkBoxTicket.Checked;
						bool value2 = this.checkBoxNote.Checked;
						sqlCommand.Parameters.AddWithValue("@Name", this.textBoxName.Text);
						sqlCommand.Parameters.AddWithValue("@CompanyID", companyID);
						sqlCommand.Parameters.AddWithValue("@Other", this.textBoxOther.Text);
						// The check boxes are stored as the text "True" or "False". This matches
						// the 'True' filters used elsewhere and the Convert.ToBoolean used when
						// loading.
						sqlCommand.Parameters.AddWithValue("@TicketTitle", value.ToString());
						sqlCommand.Parameters.AddWithValue("@NoteTitle", value2.ToString());
						sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
						sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
						sqlCommand.Parameters.AddWithValue("@TicketTitleID", this.currentTicketTitle);
						sqlCommand.CommandText = string.Format(commandText, this.Name);
						sqlConnection.Open();
						sqlCommand.ExecuteNonQuery();
					}
					catch (SqlException ex)
					{
						// On a SQL error the method returns here, before the refresh and the log
						// entry run.
						SqlExceptionError(ex);
						return;
					}
					finally
					{
						sqlConnection.Close();
					}
					// The order matters: TicketTitleSaved resets the colours and buttons first,
					// then the list is rebuilt, then the log entry records currentTicketTitle,
					// which is still the saved row's ID.
					this.TicketTitleSaved();
					this.UpdateTicketTitleList();
					this.InsertLogEntry(TicketTitle.SqlTransactionType.Update, "TicketTitle", this.currentTicketTitle);
					this.ProcessStop();
					return;
				}
				string text2;
				if (this.selectedLanguage == "en")
				{
					text2 = "The 'Name' field must have a value.";
				}
				else
				{
					if (this.selectedLanguage == "no")
					{
						text2 = "Feltet 'Navn' må ha en verdi.";
					}
					else
					{
						if (this.selectedLanguage == "de")
						{
							text2 = "Feltet 'Navn' skal have en værdi.";
						}
						else
						{
							if (this.selectedLanguage == "fi")
							{
								text2 = "Kenttään 'Nimi' on oltava arvo.";
							}
							else
							{
								text2 = "Fältet 'Namn' måste ha ett värde.";
							}
						}
					}
				}
				MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		/// <summary>
		/// Adds one list row showing the given name. Dispose is called only if the item turns out
		/// to implement IDisposable.
		/// </summary>
		private void TicketTitleAddItem(string name)
		{
			ListViewItem listViewItem = new ListViewItem();
			listViewItem.Text = name;
			this.listViewTicketTitle.Items.Add(listViewItem);
			IDisposable disposable = listViewItem as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		/// <summary>
		/// Soft-deletes the loaded title by setting Active to 'False' and stamping the user and
		/// time. Every list and lookup query in this file filters on Active = 'True', so the row
		/// disappears from them. Nothing happens when no title is loaded.
		/// </summary>
		private void TicketTitleDelete()
		{
			bool flag = true;
			if (!string.IsNullOrEmpty(this.currentTicketTitle))
			{
				SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
				// The Yes/No confirmation appears only when boolMessageDelete is set. Otherwise
				// the delete runs at once.
				if (this.boolMessageDelete == flag)
				{
					string text;
					if (this.selectedLanguage == "en")
					{
						text = "Do you want to delete this title?";
					}
					else
					{
						if (this.selectedLanguage == "no")
						{
							text = "Vil du slette denne tittelen?";
						}
						else
						{
							if (this.selectedLanguage == "de")
							{
								text = "Vil du slette denne titel?";
							}
							else
							{
								if (this.selectedLanguage == "fi")
								{
									text = "Haluatko poistaa tämän nimen?";
								}
								else
								{
									text = "Vill du ta bort denna titel?";
								}
							}
						}
					}
					if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
					{
						return;
					}
				}
				this.ProcessStart();
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string commandText = "";
					DateTime now = DateTime.Now;
					commandText = "UPDATE TicketTitle SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified  WHERE TicketTitleID = @TicketTitleID";
					sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
					sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
					sqlCommand.Parameters.AddWithValue("@TicketTitleID", this.currentTicketTitle);
					sqlCommand.CommandText = string.Format(commandText, this.Name);
					sqlConnection.Open();
					sqlCommand.ExecuteNonQuery();
				}
				catch (SqlException ex)
				{
					SqlExceptionError(ex);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
				// The log entry is written before TicketTitleClear because clearing empties
				// currentTicketTitle, and the log needs that ID.
				this.UpdateTicketTitleList();
				this.InsertLogEntry(TicketTitle.SqlTransactionType.Delete, "TicketTitle", this.currentTicketTitle);
				this.TicketTitleClear();
				this.ProcessStop();
			}
		}
		/// <summary>
		/// Resets the editor to a blank, unsaved state.
		/// </summary>
		private void TicketTitleClear()
		{
			this.textBoxName.Text = "";
			this.textBoxOther.Text = "";
			this.checkBoxTicket.Checked = false;
			this.checkBoxNote.Checked = false;
			this.buttonSaveNew.Enabled = false;
			this.buttonSaveChanges.Enabled = false;
			this.buttonDelete.Enabled = false;
			// An empty ID means no row is loaded. TicketTitleSaved then disables Delete, and
			// Delete does nothing.
			this.currentTicketTitle = "";
			this.TicketTitleSaved();
		}
		private void SelectTicketTitle()
		{
			bool flag = true;
			int num = 0;
			while (num < this.listViewTicketTitle.Items.Count)
			{
				if (this.listViewTicketTitle.Items[num].Selected == flag)
				{
					// The title is looked up by its shown name among the active rows, and only
					// the first selected item is used.
					this.LoadSelectedTicketTitle("TicketTitle.Active = 'True' AND TicketTitle.Name = '" + this.listViewTicketTitle.Items[num].Text.Replace("'", "''") + "'");
					break;
				}
				num++;
			}
		}
		/// <summary>
		/// Loads the first row matching the given WHERE fragment into the fields, then resolves the
		/// row's CompanyID to a company name for the combo box.
		/// </summary>
		private void LoadSelectedTicketTitle(string sqlString)
		{
			this.buttonDelete.Enabled = true;
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// While boolChangeText is false, the change handlers paint fields in the saved colour.
			// Filling the controls therefore does not look like an edit. The flag is set back to
			// true only after a full load.
			this.boolChangeText = false;
			string text = "";
			this.ProcessStart();
			SqlCommand sqlCommand;
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT TicketTitle.TicketTitleID,TicketTitle.Name,TicketTitle.Other,TicketTitle.CompanyID,TicketTitle.TicketTitle,TicketTitle.NoteTitle FROM TicketTitle WHERE " + sqlString;
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					this.currentTicketTitle = sqlDataReader["TicketTitleID"].ToString();
					this.textBoxName.Text = sqlDataReader["Name"].ToString();
					this.textBoxOther.Text = sqlDataReader["Other"].ToString();
					// Convert.ToBoolean accepts only the text true or false, in any letter case.
					// Saves write it in that form.
					this.checkBoxTicket.Checked = Convert.ToBoolean(sqlDataReader["TicketTitle"].ToString());
					this.checkBoxNote.Checked = Convert.ToBoolean(sqlDataReader["NoteTitle"].ToString());
					// If no row is found, text stays "". The company lookup below then runs with
					// an empty ID.
					text = sqlDataReader["CompanyID"].ToString();
				}
				else
				{
					MessageBox.Show("Could not find the selected TicketTitle", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// A CompanyID of "-1" means the title applies to all companies, so the combo shows
			// strAll without a lookup.
			if (text == "-1")
			{
				this.comboBoxCompany.Text = this.strAll;
			}
			else
			{
				try
				{
					// The same connection object is reopened here. It was closed in the finally
					// block above.
					sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string commandText2 = "";
					commandText2 = "SELECT Name FROM Company WHERE CompanyID = @CompanyID";
					sqlCommand.Parameters.AddWithValue("@CompanyID", text);
					sqlCommand.CommandText = string.Format(commandText2, this.Name);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						this.comboBoxCompany.Text = sqlDataReader["Name"].ToString();
					}
					else
					{
						// A CompanyID with no matching Company row also falls back to the
						// all-companies entry.
						this.comboBoxCompany.Text = this.strAll;
					}
				}
				catch (SqlException ex2)
				{
					SqlExceptionError(ex2);
					return;
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			this.TicketTitleSaved();
			this.boolChangeText = true;
			this.ProcessStop();
		}
		/// <summary>
		/// Marks every field as saved and disables both save buttons. Delete stays available only
		/// while a row is loaded, so a title loaded with ID "12" keeps it enabled, while ""
		/// disables it.
		/// </summary>
		private void TicketTitleSaved()
		{
			this.textBoxName.ForeColor = this.colorSavedText;
			this.textBoxOther.ForeColor = this.colorSavedText;
			this.checkBoxTicket.ForeColor = this.colorSavedText;
			this.checkBoxNote.ForeColor = this.colorSavedText;
			this.buttonSaveNew.Enabled = false;
			this.buttonSaveChanges.Enabled = false;
			if (this.currentTicketTitle == "")
			{
				this.buttonDelete.Enabled = false;
			}
			else
			{
				this.buttonDelete.Enabled = true;
			}
		}
		/// <summary>
		/// Returns the CompanyID of the first company with exactly this name. It returns "-1" when
		/// there is no such company and "" after a SQL error. Inactive companies also match,
		/// because the query does not filter on Active.
		/// </summary>
		private string GetCompanyID(string name)
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string result2 = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT CompanyID FROM Company WHERE Name = @Name";
				sqlCommand.Parameters.AddWithValue("@Name", name);
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result2 = sqlDataReader["CompanyID"].ToString();
				}
				else
				{
					result2 = "-1";
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return result2;
		}
		/// <summary>
		/// Rebuilds the company combo with strAll first, followed by the names of active companies.
		/// Their order is whatever the query returns, because it has no ORDER BY.
		/// </summary>
		private void UpdateCompanyList()
		{
			this.comboBoxCompany.Items.Clear();
			this.comboBoxCompany.Items.Add(this.strAll);
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			this.ProcessStart();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT Name FROM Company WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						this.comboBoxCompany.Items.Add(sqlDataReader["Name"].ToString());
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
				sqlConnection.Close();
			}
			this.ProcessStop();
		}
		/// <summary>
		/// Rebuilds the title list from the active rows, sorted by name. SelectTicketTitle later
		/// finds a row by the name shown here, so it depends on active names being distinct, which
		/// the duplicate check in TicketTitleSaveChanges enforces.
		/// </summary>
		private void UpdateTicketTitleList()
		{
			this.listViewTicketTitle.Items.Clear();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			this.ProcessStart();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT Name FROM TicketTitle WHERE Active = 'True' ORDER BY Name ASC";
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						this.TicketTitleAddItem(sqlDataReader["Name"].ToString());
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
				sqlConnection.Close();
			}
			this.ProcessStop();
		}
		/// <summary>
		/// Returns true when at least one active row matches the given WHERE fragment. The caller
		/// must escape the fragment itself. A SQL error returns false, which the save path treats
		/// as no duplicate.
		/// </summary>
		private bool CheckIfExistTicketTitle(string sqlString)
		{
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			bool result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				commandText = "SELECT Name FROM TicketTitle WHERE Active = 'True' AND " + sqlString;
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					sqlDataReader["Name"].ToString();
					// The connection can be closed here and again in finally, because closing an
					// already closed SqlConnection has no effect.
					sqlConnection.Close();
					result = true;
				}
				else
				{
					sqlConnection.Close();
					result = false;
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				result = false;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}
		/// <summary>
		/// Writes the layout file in this order: a "TicketTitle" tag, then Left, Top, Width, Height
		/// and the name column width, each as a length-prefixed string. It makes up to
		/// maxSaveAttempts tries, pausing timeBetweenSaveLoad milliseconds between them, and
		/// returns false if all fail. With zero attempts it returns false immediately.
		/// </summary>
		private bool SaveTicketTitleForm()
		{
			int i = 0;
			FileStream fs = null;
			while (i < (int)this.maxSaveAttempts)
			{
				try
				{
					// The folder path and the file name are joined with no separator, so
					// formDirectory must already end with one. FileMode.Create replaces any
					// earlier file.
					fs = new FileStream(this.formDirectory + "TicketTitle.frm", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fs);
					binaryWriter.Write("TicketTitle");
					int num = base.Left;
					binaryWriter.Write(num.ToString());
					int num2 = base.Top;
					binaryWriter.Write(num2.ToString());
					int num3 = base.Width;
					binaryWriter.Write(num3.ToString());
					int num4 = base.Height;
					binaryWriter.Write(num4.ToString());
					int num5 = this.columnHeaderName.Width;
					binaryWriter.Write(num5.ToString());
					fs.Close();
					return true;
				}
				catch (Exception)
				{
					// Closing is wrapped because the stream may never have opened, leaving fs
					// null. Any failure here is ignored so the retry can go ahead.
					try
					{
						fs.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				i++;
			}
			try
			{
				fs.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}
		/// <summary>
		/// Reads the layout file in the order SaveTicketTitleForm writes it and applies location,
		/// size and column width. It returns false at once if the file does not exist. Other
		/// failures are retried up to maxLoadAttempts times.
		/// </summary>
		private bool LoadTicketTitleForm()
		{
			int i = 0;
			FileStream fs = null;
			while (i < (int)this.maxLoadAttempts)
			{
				try
				{
					fs = new FileStream(this.formDirectory + "TicketTitle.frm", FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fs);
					// The leading tag is read only to move past it. Its value is not checked.
					binaryReader.ReadString();
					// Convert.ToInt16 restricts each value to -32768..32767. A larger number
					// throws, and that attempt is retried.
					Point location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
					base.Location = location;
					Size size = new Size((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
					base.Size = size;
					this.columnHeaderName.Width = (int)Convert.ToInt16(binaryReader.ReadString());
					fs.Close();
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						fs.Close();
					}
					catch (Exception)
					{
					}
					// A missing file means no layout has been saved yet, so retrying would not
					// help.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				i++;
			}
			return false;
		}
		/// <summary>
		/// Lays out the controls from a design size of 447 by 335, scaled by autoScaleRatioX and
		/// autoScaleRatioY. The buttons move right by the full extra width. The list, labels and
		/// fields share half of it, and the bottom controls move down or grow by the extra height.
		/// </summary>
		private void TicketTitleResizeForm()
		{
			Size size = base.Size;
			// num3 and num4 are the width and height beyond the scaled design size, less half of
			// autoScaleExtra. For example, with ratio 1, extra 0 and a width of 547, num3 is 547 -
			// 447 = 100.
			int num3 = size.Width - (int)Math.Round(this.autoScaleRatioX * (double)447) - (int)Math.Round(this.autoScaleExtraX * 0.5);
			Size size1 = base.Size;
			int num4 = size1.Height - (int)Math.Round(this.autoScaleRatioY * (double)335) - (int)Math.Round(this.autoScaleExtraY * 0.5);
			// num5 is half the extra width. num6 is that same amount capped at 90 scaled units, so
			// the company combo stops widening. With num3 = 100, num5 and num6 are both 50. With
			// num3 = 300, num5 is 150 and num6 is 90.
			int num5 = num3 / 2;
			int num6 = num5;
			if (num5 > (int)Math.Round(this.autoScaleRatioX * (double)90))
			{
				num6 = (int)Math.Round(this.autoScaleRatioX * (double)90);
			}
			// The right-hand buttons keep their design x of 333 plus the whole extra width, which
			// keeps them against the right edge.
			Point location = new Point((int)Math.Round(this.autoScaleRatioX * (double)333) + num3, (int)Math.Round(this.autoScaleRatioY * (double)12));
			this.buttonSaveNew.Location = location;
			Point location2 = new Point((int)Math.Round(this.autoScaleRatioX * (double)333) + num3, (int)Math.Round(this.autoScaleRatioY * (double)41));
			this.buttonSaveChanges.Location = location2;
			Point location3 = new Point((int)Math.Round(this.autoScaleRatioX * (double)333) + num3, (int)Math.Round(this.autoScaleRatioY * (double)70));
			this.buttonDelete.Location = location3;
			Point location4 = new Point((int)Math.Round(this.autoScaleRatioX * (double)333) + num3, (int)Math.Round(this.autoScaleRatioY * (double)99));
			this.buttonClear.Location = location4;
			Point location5 = new Point((int)Math.Round(this.autoScaleRatioX * (double)333) + num3, (int)Math.Round(this.autoScaleRatioY * (double)262) + num4);
			this.buttonClose.Location = location5;
			// new Size(Point) takes X as the width and Y as the height. With num5 = 50 and num4 =
			// 0, the list becomes 200 by 273 at ratio 1.
			Point location6 = new Point((int)Math.Round(this.autoScaleRatioX * (double)150) + num5, (int)Math.Round(this.autoScaleRatioY * (double)273) + num4);
			Size size2 = new Size(location6);
			this.listViewTicketTitle.Size = size2;
			Point location7 = new Point((int)Math.Round(this.autoScaleRatioX * (double)168) + num5, (int)Math.Round(this.autoScaleRatioY * (double)137));
			this.labelName.Location = location7;
			Point location8 = new Point((int)Math.Round(this.autoScaleRatioX * (double)233) + num5, (int)Math.Round(this.autoScaleRatioY * (double)134));
			this.textBoxName.Location = location8;
			Point location9 = new Point((int)Math.Round(this.autoScaleRatioX * (double)171) + num5, (int)Math.Round(this.autoScaleRatioY * (double)20));
			Size size3 = new Size(location9);
			this.textBoxName.Size = size3;
			Point location10 = new Point((int)Math.Round(this.autoScaleRatioX * (double)168) + num5, (int)Math.Round(this.autoScaleRatioY * (double)215));
			this.labelOther.Location = location10;
			Point location11 = new Point((int)Math.Round(this.autoScaleRatioX * (double)233) + num5, (int)Math.Round(this.autoScaleRatioY * (double)212));
			this.textBoxOther.Location = location11;
			// The comment box grows in height by num4, so it takes up extra vertical space along
			// with the list.
			Point location12 = new Point((int)Math.Round(this.autoScaleRatioX * (double)171) + num5, (int)Math.Round(this.autoScaleRatioY * (double)37) + num4);
			Size size4 = new Size(location12);
			this.textBoxOther.Size = size4;
			Point location13 = new Point((int)Math.Round(this.autoScaleRatioX * (double)248) + num5, (int)Math.Round(this.autoScaleRatioY * (double)189));
			this.checkBoxTicket.Location = location13;
			Point location14 = new Point((int)Math.Round(this.autoScaleRatioX * (double)339) + num5, (int)Math.Round(this.autoScaleRatioY * (double)189));
			this.checkBoxNote.Location = location14;
			Point location15 = new Point((int)Math.Round(this.autoScaleRatioX * (double)168) + num5, (int)Math.Round(this.autoScaleRatioY * (double)164));
			this.labelCompany.Location = location15;
			Point location16 = new Point((int)Math.Round(this.autoScaleRatioX * (double)233) + num5, (int)Math.Round(this.autoScaleRatioY * (double)160));
			this.comboBoxCompany.Location = location16;
			// The combo uses the capped num6, while every other field grows by num5.
			Point location17 = new Point((int)Math.Round(this.autoScaleRatioX * (double)171) + num6, (int)Math.Round(this.autoScaleRatioY * (double)21) + num4);
			Size size5 = new Size(location17);
			this.comboBoxCompany.Size = size5;
		}
		/// <summary>
		/// Colours a text box as saved or edited according to boolChangeText. The tooltip is
		/// refreshed only for an edit.
		/// </summary>
		private void ValidateTextBoxChange(TextBox textBox)
		{
			if (!this.boolChangeText)
			{
				textBox.ForeColor = this.colorSavedText;
			}
			else
			{
				textBox.ForeColor = this.colorChangedText;
				SetControlToolTip(this.toolTip, textBox);
			}
		}
		private void TicketTitle_SizeChanged(object sender, EventArgs e)
		{
			this.TicketTitleResizeForm();
		}
		/// <summary>
		/// Whenever this button's Enabled changes, the button is forced off again if the logged-in
		/// user's CustomerSaveNew is 0. Setting false when it is already false raises no further
		/// event.
		/// </summary>
		private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
		{
			if (this.loggedInUser.CustomerSaveNew == 0)
			{
				this.buttonSaveNew.Enabled = false;
			}
		}
		private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
		{
			if (this.loggedInUser.CustomerSaveChanges == 0)
			{
				this.buttonSaveChanges.Enabled = false;
			}
		}
		private void buttonDelete_EnabledChanged(object sender, EventArgs e)
		{
			if (this.loggedInUser.CustomerDelete == 0)
			{
				this.buttonDelete.Enabled = false;
			}
		}
		/// <summary>
		/// Focused is true only when the user changes the box. Changes made by code during a load
		/// or a clear skip the edit handling.
		/// </summary>
		private void checkBoxTicket_CheckedChanged(object sender, EventArgs e)
		{
			bool flag = true;
			if (this.checkBoxTicket.Focused == flag)
			{
				this.ValidateCheckBoxChange(this.checkBoxTicket);
				this.TicketTitleTextBoxChanged();
			}
		}
		private void checkBoxNote_CheckedChanged(object sender, EventArgs e)
		{
			bool flag = true;
			if (this.checkBoxNote.Focused == flag)
			{
				this.ValidateCheckBoxChange(this.checkBoxNote);
				this.TicketTitleTextBoxChanged();
			}
		}
		/// <summary>
		/// Works like ValidateTextBoxChange but sets no tooltip.
		/// </summary>
		private void ValidateCheckBoxChange(CheckBox checkBoxName)
		{
			if (!this.boolChangeText)
			{
				checkBoxName.ForeColor = this.colorSavedText;
			}
			else
			{
				checkBoxName.ForeColor = this.colorChangedText;
			}
		}
		/// <summary>
		/// Sets every caption for en, no or de. Any other code, including fi, gets the final set of
		/// captions.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				this.labelOther.Text = "Comment";
				this.labelCompany.Text = "Company";
				this.buttonClose.Text = "Close";
				this.labelName.Text = "Title";
				this.buttonClear.Text = "Clear";
				this.buttonDelete.Text = "Delete";
				this.buttonSaveChanges.Text = "Save Changes";
				this.buttonSaveNew.Text = "Save New";
				this.columnHeaderName.Text = "Name";
				this.checkBoxTicket.Text = "Case";
				this.checkBoxNote.Text = "Note";
				this.Text = "Titles";
				return;
			}
			if (selectedLanguage == "no")
			{
				this.labelOther.Text = "Kommentar";
				this.labelCompany.Text = "Bedrift";
				this.buttonClose.Text = "Lukk";
				this.labelName.Text = "Titel";
				this.buttonClear.Text = "Tøm";
				this.buttonDelete.Text = "Slett";
				this.buttonSaveChanges.Text = "Lagre Endring";
				this.buttonSaveNew.Text = "Lagre Ny";
				this.columnHeaderName.Text = "Navn";
				this.checkBoxTicket.Text = "Sak";
				this.checkBoxNote.Text = "Notat";
				this.Text = "Titler";
				return;
			}
			if (selectedLanguage == "de")
			{
				this.labelOther.Text = "Kommentar";
				this.labelCompany.Text = "Selskab";
				this.buttonClose.Text = "Lukk";
				this.labelName.Text = "Titel";
				this.buttonClear.Text = "Tøm";
				this.buttonDelete.Text = "Slet";
				this.buttonSaveChanges.Text = "Gem Ændring";
				this.buttonSaveNew.Text = "Gem Ny";
				this.columnHeaderName.Text = "Navn";
				this.checkBoxTicket.Text = "Sag";
				this.checkBoxNote.Text = "Note";
				this.Text = "Titler";
				return;
			}
			this.labelOther.Text = "Kommentar";
			this.labelCompany.Text = "Företag";
			this.buttonClose.Text = "Stäng";
			this.labelName.Text = "Titel";
			this.buttonClear.Text = "Rensa";
			this.buttonDelete.Text = "Ta Bort";
			this.buttonSaveChanges.Text = "Spara Ändring";
			this.buttonSaveNew.Text = "Spara Ny";
			this.columnHeaderName.Text = "Namn";
			this.checkBoxTicket.Text = "Ärende";
			this.checkBoxNote.Text = "Notering";
			this.Text = "Titlar";
		}
		/// <summary>
		/// On explicit disposal, DisposeResources runs first. The nested finally blocks ensure that
		/// base.Dispose and then the timerWait disposal still run if an earlier step throws.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeResources();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						((System.IDisposable)this.timerWait).Dispose();
					}
				}
			}
			else
			{
				// During finalization only the base class cleanup runs, and timerWait is left
				// alone.
				base.Dispose(false);
			}
		}
	}
}
