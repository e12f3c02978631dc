/*
 * Handles the customer-file list, a one-file database backup and restore, and the address data
 * behind zip-to-city and city-to-country suggestions on the customer form, all inside the partial
 * Form1. SaveCustomerFiles and CustomerFilesChangeComments act on every selected row of
 * listViewCustomerFiles and choose where to read or write by the type text in column 1. The quick
 * backup keeps one active row in BackupLogSimple, and the restore reads that row back to find the
 * backup file. LoadAddressInformationFromFile fills the shared addressInformation array.
 * AddCitiesToComboBoxes, SetCountryFromAddressInformation and GetCityFromAddressInformation all
 * return early while that array is null, so they can run before it is loaded.
 */
namespace Ekonomi
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;

	public partial class Form1
	{
		/// <summary>
		/// Copies every selected row's file into targetDirectory under the name in column 4,
		/// overwriting any file of that name already there. The source depends on the type in
		/// column 1: a printed file is read from its own directory in column 5, and a
		/// stored-directory file is read from the customer's folder. A database file is handed to
		/// SelectFileFromDatabase together with the target path. Rows of any other type are
		/// skipped.
		/// </summary>
		private void SaveCustomerFiles(string targetDirectory)
		{
			string dataString;

			for (int i = 0; i < this.listViewCustomerFiles.Items.Count; i++)
			{
				if (this.listViewCustomerFiles.Items[i].Selected == true)
				{
					if (this.listViewCustomerFiles.Items[i].SubItems[1].Text == strStandard_PrintedFile)
					{
						dataString = listViewCustomerFiles.Items[i].SubItems[5].Text + @"\" + listViewCustomerFiles.Items[i].SubItems[4].Text;
					}
					else if (this.listViewCustomerFiles.Items[i].SubItems[1].Text == strStandard_StoredFileDirectory)
					{
						// Stored files are kept in a per-customer subfolder named C plus the
						// customer id, so customer 42 reads from customerFileFolder\C42\<name>.
						dataString = this.customerFileFolder + @"\C" + this.currentCustomer + @"\" + this.listViewCustomerFiles.Items[i].SubItems[4].Text;
					}
					else if (this.listViewCustomerFiles.Items[i].SubItems[1].Text == this.strStandard_StoredFileDatabase)
					{ 
						// Database files skip the File.Copy below, since SelectFileFromDatabase is
						// given the target path itself.
						this.SelectFileFromDatabase(this.currentCustomer, "", "", targetDirectory + @"\" + this.listViewCustomerFiles.Items[i].SubItems[4].Text);
						continue;
					}
					else
					{
						continue;
					}

					try
					{
						File.Copy(dataString, targetDirectory + @"\" + this.listViewCustomerFiles.Items[i].SubItems[4].Text, true);
					}
					catch (Exception exc)
					{
						// A failed copy is logged and shown, and the loop goes on with the next
						// selected row, so one bad file does not stop the others.
						DateTime dt = DateTime.Now;
						this.SaveErrorLogEntry(dt, "Error when copying file: " + dataString, exc.Message);
						MessageBox.Show(exc.Message, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}
		
		private void CommentSingleLineForm_buttonOK_Click(System.Object sender, System.EventArgs e)
		{
			this.CustomerFilesChangeComments();
		}
		
		/// <summary>
		/// Writes the comment typed in CommentSingleLineForm to each selected row, with the table
		/// chosen by row type: FileLink for printed files, FileTable for database files and
		/// CustomerFile for directory files. The customer file list is reloaded once all rows are
		/// done.
		/// </summary>
		private void CustomerFilesChangeComments()
		{
			// The text is read before CloseForm so it is captured even if closing clears the form.
			string comment = CommentSingleLineForm.textBoxComment.Text;
			this.CommentSingleLineForm.CloseForm();

			// The permission check comes after the form is closed, so a user without
			// CustomerSaveChanges still sees the dialog close and then gets the access-denied
			// message.
			if ((int)this.loggedInUser.CustomerSaveChanges == 0)
			{
				AccessDeniedMessage();
				return;
			}
			
			SqlConnection sqlConn = new SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);

			// The one connection is opened and closed around each row's command, so it can be
			// reused for the next row.
			for (int i = 0; i < this.listViewCustomerFiles.Items.Count; i++)
			{
				if (this.listViewCustomerFiles.Items[i].Selected == true)
				{
					if (this.listViewCustomerFiles.Items[i].SubItems[1].Text == this.strStandard_PrintedFile)
					{
						try
						{
							SqlCommand sqlCmd = new SqlCommand();

							sqlCmd.Connection = sqlConn;
							sqlCmd.CommandType = CommandType.Text;

							string sqlText = "";
							// The modification time is put into the SQL as text from
							// ConvertToSqlDateTime, while the user values go in as parameters.
							// Only the active row of the current customer is changed.
							sqlText = "UPDATE FileLink SET Comment = @Comment";
							sqlText += ",DateModified = '" + this.ConvertToSqlDateTime(DateTime.Now) + "'";
							sqlText += ",UserModified = @UserModified ";
							sqlText += " WHERE Active = 'True' AND CustomerID = @CustomerID AND Path = @Path";

							sqlCmd.CommandText = String.Format(sqlText, Name);
							sqlCmd.Parameters.AddWithValue("@Comment", comment ?? "");
							sqlCmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
							sqlCmd.Parameters.AddWithValue("@CustomerID", this.currentCustomer ?? "");
							// Printed files are matched by their full path, directory plus file
							// name, rebuilt the same way as in SaveCustomerFiles.
							sqlCmd.Parameters.AddWithValue("@Path", this.listViewCustomerFiles.Items[i].SubItems[5].Text + @"\" + this.listViewCustomerFiles.Items[i].SubItems[4].Text);
							sqlConn.Open();
							int counted = sqlCmd.ExecuteNonQuery();
						}
						catch (SqlException sqlExc)
						{
							// A SqlException is reported and the loop moves on, so the other
							// selected rows are still updated.
							this.SqlExceptionError(sqlExc);
						}
						finally
						{
							sqlConn.Close();
						}
					}
					else if (this.listViewCustomerFiles.Items[i].SubItems[1].Text == this.strStandard_StoredFileDatabase)
					{
						try
						{
							SqlCommand sqlCmd = new SqlCommand();

							sqlCmd.Connection = sqlConn;
							sqlCmd.CommandType = CommandType.Text;

							string sqlText = "";
							// Database-stored files are matched by file name alone within the
							// customer, not by path.
							sqlText = "UPDATE FileTable SET Comment = @Comment";
							sqlText += ",DateModified = '" + this.ConvertToSqlDateTime(DateTime.Now) + "'";
							sqlText += ",UserModified = @UserModified ";
							sqlText += " WHERE Active = 'True' AND CustomerID = @CustomerID AND FileName = @FileName";

							sqlCmd.CommandText = String.Format(sqlText, Name);
							sqlCmd.Parameters.AddWithValue("@Comment", comment ?? "");
							sqlCmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
							sqlCmd.Parameters.AddWithValue("@CustomerID", this.currentCustomer ?? "");
							sqlCmd.Parameters.AddWithValue("@FileName", this.listViewCustomerFiles.Items[i].SubItems[4].Text);
							sqlConn.Open();
							int counted = sqlCmd.ExecuteNonQuery();
						}
						catch (SqlException sqlExc)
						{
							this.SqlExceptionError(sqlExc);
						}
						finally
						{
							sqlConn.Close();
						}
					}
					else if (this.listViewCustomerFiles.Items[i].SubItems[1].Text == this.strStandard_StoredFileDirectory)
					{
						try
						{
							SqlCommand sqlCmd = new SqlCommand();

							sqlCmd.Connection = sqlConn;
							sqlCmd.CommandType = CommandType.Text;

							string sqlText = "";
							// Directory-stored files are also matched by customer and file name,
							// in their own table.
							sqlText = "UPDATE CustomerFile SET Comment = @Comment";
							sqlText += ",DateModified = '" + this.ConvertToSqlDateTime(DateTime.Now) + "'";
							sqlText += ",UserModified = @UserModified ";
							sqlText += " WHERE Active = 'True' AND CustomerID = @CustomerID AND FileName = @FileName";

							sqlCmd.CommandText = String.Format(sqlText, Name);
							sqlCmd.Parameters.AddWithValue("@Comment", comment ?? "");
							sqlCmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
							sqlCmd.Parameters.AddWithValue("@CustomerID", this.currentCustomer ?? "");
							sqlCmd.Parameters.AddWithValue("@FileName", this.listViewCustomerFiles.Items[i].SubItems[4].Text);
							sqlConn.Open();
							int counted = sqlCmd.ExecuteNonQuery();
						}
						catch (SqlException sqlExc)
						{
							this.SqlExceptionError(sqlExc);
						}
						finally
						{
							sqlConn.Close();
						}
					}
				}
			}
			// The list is reloaded so the new comments show in the list view.
			this.UpdateCurrentCustomerFiles();
		}

		private void ToolStripMenuItemCustomerFileOpen_Click(System.Object sender, System.EventArgs e)
		{
			this.OpenCustomerFiles();
		}

		private void ToolStripMenuItemTicketFileOpen_Click(System.Object sender, System.EventArgs e)
		{
			SelectTicketFile(this.listViewTicketFiles);
		}

		// set ticketnumber search as default by selecting item
		private void ToolStripMenuItemCustomerFileReference_Click(System.Object sender, System.EventArgs e)
		{
			// Only the first selected row is used to prefill the reference search: its type from
			// column 2 and its number from column 3.
			this.TicketReferenceForm.customerID = this.currentCustomer;
			this.TicketReferenceForm.ResetValues();

			// set reference-search criteria as in listview
			for (int i = 0; i < listViewCustomerFiles.Items.Count; i++)
			{
				if (this.listViewCustomerFiles.Items[i].Selected == true)
				{
					this.TicketReferenceForm.textBoxType.Text = this.listViewCustomerFiles.Items[i].SubItems[2].Text;
					this.TicketReferenceForm.textBoxNumber.Text = this.listViewCustomerFiles.Items[i].SubItems[3].Text;
					break;
				}
			}

			// present the form
			this.ProcessStop();
			// currentAction is set before the form is shown so the rest of Form1 knows the
			// reference dialog is active.
			this.currentAction = Action.TicketReference;
			this.MakeFormVisible(this.TicketReferenceForm);

			// OK is enabled at once only when a type was prefilled; with no selection the user has
			// to type a type first.
			if (TicketReferenceForm.textBoxType.Text != "") { TicketReferenceForm.buttonOK.Enabled = true; }
		}

		private void CommentSingleLineForm_textBoxComment_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter confirms the comment the same way the OK button does. SuppressKeyPress keeps
			// the key from reaching the text box afterward.
			if (e.KeyCode == Keys.Enter)
			{
				this.CustomerFilesChangeComments();
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Runs only for users with the Backup right. It works out the database name, writes a full
		/// backup to one fixed-name file and then records that file as the only active row in
		/// BackupLogSimple. Any SqlException returns at once, so the later steps do not run.
		/// </summary>
		private void ToolStripMenuItemFastBackupPerform_Click(System.Object sender, System.EventArgs e)
		{
			if (this.loggedInUser.Backup == true) // Backup at leastsimple
			{
				this.ProcessStart();

				SqlConnection sqlConn = new SqlConnection();
				sqlConn = ConnectToDatabase(databaseConnection2);

				// which database to backup
				string dbname = "";

				// The name is chosen in this order: a SQL login without a file name uses
				// GetDefaultDatabase, a set file name is used as given, and otherwise the server
				// is asked for the current database with db_name().
				if (this.databaseConnection2.FileName.Trim() == "" && this.databaseConnection2.Username != "" && !(this.databaseConnection2.WindowsAuthentication))
				{
					dbname = GetDefaultDatabase();
				}
				else if (databaseConnection2.FileName != "")
				{
					dbname = databaseConnection2.FileName;
				}
				else
				{
					try
					{
						SqlCommand sqlCmd = new SqlCommand();

						sqlCmd.Connection = sqlConn;
						sqlCmd.CommandType = CommandType.Text;

						string sqlText = "";
						sqlText = @"SELECT db_name() as 'dbname'";
						sqlCmd.CommandText = String.Format(sqlText, Name);
						sqlConn.Open();

						SqlDataReader dataReader;
						dataReader = sqlCmd.ExecuteReader();

						if (dataReader.HasRows)
						{
							dataReader.Read();
							dbname = dataReader["dbname"].ToString();
						}
					}
					catch (SqlException sqlExc) { SqlExceptionError(sqlExc); return; }
					finally { sqlConn.Close(); }
				}

				// create a filename from database name
				string filename = "TeldeLio_" + Path.GetFileNameWithoutExtension(dbname);

				DateTime timeStamp = DateTime.Now;

				try
				{
					SqlCommand sqlCmd = new SqlCommand();

					sqlCmd.Connection = sqlConn;
					sqlCmd.CommandType = CommandType.Text;

					string sqlText = "";
					// The backup path is a bare relative name, so the server resolves it on its
					// own side, not on the client. WITH FORMAT writes a new media header, so each
					// run replaces the earlier backup in that file.
					sqlText = @" BACKUP DATABASE @DatabaseName TO DISK = @BackupFile WITH FORMAT" + @", MEDIANAME = 'TeldeLio_FastBackup', NAME = @BackupName";

					sqlCmd.CommandText = String.Format(sqlText, Name);
					sqlCmd.Parameters.AddWithValue("@DatabaseName", dbname ?? "");
					sqlCmd.Parameters.AddWithValue("@BackupFile", filename + ".bak");
					sqlCmd.Parameters.AddWithValue("@BackupName", filename);
					sqlConn.Open();

					// timeStamp is taken again after the backup returns, so the logged time is
					// when the backup finished, not when it started.
					int commandResult = sqlCmd.ExecuteNonQuery();

					// registration date after successful backup
					timeStamp = DateTime.Now;
				}
				catch (SqlException sqlExc) { SqlExceptionError(sqlExc); return; }
				finally { sqlConn.Close(); }

				try
				{
					SqlCommand sqlCmd = new SqlCommand();

					sqlCmd.Connection = sqlConn;
					sqlCmd.CommandType = CommandType.Text;

					DateTime dt = DateTime.Now;

					string sqlText = "";
					// Every earlier log row is made inactive before the new one is inserted. This
					// keeps one active row, which is the row the restore reads.
					sqlText = @"UPDATE BackupLogSimple SET  Active = 'False' WHERE  Active = 'True'";

					sqlCmd.CommandText = String.Format(sqlText, Name);
					sqlConn.Open();

					int commandResult = sqlCmd.ExecuteNonQuery();
				}
				catch (SqlException sqlExc) { SqlExceptionError(sqlExc); return; }
				finally { sqlConn.Close(); }

				try
				{
					SqlCommand sqlCmd = new SqlCommand();

					sqlCmd.Connection = sqlConn;
					sqlCmd.CommandType = CommandType.Text;

					DateTime dt = DateTime.Now;

					string sqlText = "";
					// The new row stores the backup file name, the finish time and the user.
					sqlText = @"INSERT INTO [BackupLogSimple] ([Active],[FileName],[DateCreated],[UserCreated]) VALUES('" + "True', @FileName, '" + this.ConvertToSqlDateTime(timeStamp) + "', @UserCreated); select @@identity as IdentityNo";

					sqlCmd.CommandText = String.Format(sqlText, Name);
					sqlCmd.Parameters.AddWithValue("@FileName", filename + ".bak");
					sqlCmd.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlConn.Open();

					SqlDataReader dataReader;
					dataReader = sqlCmd.ExecuteReader();
				}
				catch (SqlException sqlExc) { SqlExceptionError(sqlExc); return; }
				finally { sqlConn.Close(); }
				
				this.ProcessStop();
			}
		}

		/// <summary>
		/// Finds the active BackupLogSimple row and shows its time. If the user does not answer No,
		/// it calls RestoreDatabase with its file name and, on success, returns the form to its
		/// start-up state.
		/// </summary>
		private void ToolStripMenuItemFastBackupRestore_Click(System.Object sender, System.EventArgs e)
		{
			const bool isOK = true;

			// at least simple for this function
			if (this.loggedInUser.Backup == true)
			{
				this.ProcessStart();

				SqlConnection sqlConn = new SqlConnection();
				sqlConn = ConnectToDatabase(databaseConnection2);

				// variable for backupfile
				string sqlText, message, messageText;
				string fileName = "";
				DateTime latestTime = new DateTime();

				try
				{
					SqlCommand sqlCmd = new SqlCommand();

					sqlCmd.Connection = sqlConn;
					sqlCmd.CommandType = CommandType.Text;

					sqlText = "";
					sqlText = @"SELECT FileName,DateCreated FROM BackupLogSimple WHERE Active = 'True'";
					sqlCmd.CommandText = String.Format(sqlText, Name);
					sqlConn.Open();

					SqlDataReader dataReader;
					dataReader = sqlCmd.ExecuteReader();

					// Only the first row returned is read. The backup step keeps just one active
					// row.
					if (dataReader.HasRows)
					{
						dataReader.Read();
						fileName = dataReader["FileName"].ToString();
						latestTime = Convert.ToDateTime(dataReader["DateCreated"].ToString());
					}
					else
					{
						// With no active row, a "no quick backup" message in the selected language
						// is shown and nothing is restored.
						this.ProcessStop();

						if (selectedLanguage == "en") { messageText = "No valid quick-backup found."; }
						else if (selectedLanguage == "no") { messageText = "Ingen gyldig sikkerhetskopiering funnet."; }
						else if (selectedLanguage == "de") { messageText = "Ingen gyldig hurtig-backup fundet."; }
						else if (selectedLanguage == "fi") { messageText = "Mitään voimassa olevaa varmuuskopiota ei löytynyt."; }
						else { messageText = "Fann ingen giltig snabb-backup."; }
						MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information); return;
					}
				}
				catch (SqlException sqlExc) { SqlExceptionError(sqlExc); return; }
				finally { sqlConn.Close(); }

				this.ProcessStop();

				if (selectedLanguage == "en") { message = "The latest quick-backup is from " + latestTime.ToString() + "." + "\r\n\r\nDo you want to restore the database from this?"; }
				else if (selectedLanguage == "no") { message = "Den seneste backupen er fra " + latestTime.ToString() + "." + "\r\n\r\nVil du gendanne databasen herfra?"; }
				else if (selectedLanguage == "de") { message = "Den seneste hurtig-backup er fra " + latestTime.ToString() + "." + "\r\n\r\nVil du gendanne databasen herfra?"; }
				else if (selectedLanguage == "fi") { message = "Uusin varmuuskopio on " + latestTime.ToString() + "." + "\r\n\r\nHaluatko palauttaa tietokannan tästä?"; }
				else { message = "Senaste snabb-backupen är från " + latestTime.ToString() + "." + "\r\n\r\nVill du återställa databasen från denna?"; }
				DialogResult dialogResult = MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				// Only an explicit No cancels; any other result of the Yes/No dialog goes on to
				// the restore.
				if (dialogResult != DialogResult.No)
				{
					this.ProcessStart();
					// RestoreDatabase reports success as true, compared with the constant isOK.
					// Only then is currentAction reset to StartUp and the form re-activated.
					if (this.RestoreDatabase(fileName, "") == isOK)
					{
						this.currentAction = Action.StartUp;
						this.Activateform();
					}
					this.ProcessStop();
				}
			}
		}

		// at startup, load suggestions for country/city from main/customer
		private void LoadAddressInformationFromFile()
		{
			// Builds addressInformation from ADDRESSINFO.txt, with one tab-separated line per
			// entry: zip code, city, country code. ListCountries and DefaultCountry are read from
			// EEsettings.txt.
			string[] tabSplit;
			char[] tabChar = { '\t' };

			string[] settings = GetStringArrayFromFile(this.mainDirectory + @"EEsettings.txt");
			string strCountries = GetValueFromArray(settings, "ListCountries");

			TempText("LAIFF 1");
			// The default country is trimmed and upper-cased so it matches the upper-case codes
			// that GetCityFromAddressInformation compares against.
			this.strDefaultCountry = GetValueFromArray(settings, "DefaultCountry").Trim().ToUpper();
			// The file is decoded with the configured code page, so non-ASCII city names are read
			// the way the file was written.
			System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(this.encodingCodePage);
			string[] fileContents = null;
			TempText("LAIFF 2");
			try
			{
				// If the file cannot be read, the error is logged and addressInformation keeps its
				// previous value, which may be null. AddCitiesToComboBoxes, the zip lookup and
				// SetCountryFromAddressInformation check for null.
				fileContents = System.IO.File.ReadAllLines(this.resourcesDirectory + "ADDRESSINFO.txt", encoding);
			}
			catch (Exception exc)
			{
				DateTime dt = DateTime.Now;
				SaveErrorLogEntry(dt, "Could not read the file with address information", exc.Message);
				return;
			}
			TempText("LAIFF 3");

			// one entry per row of ADDRESSINFO
			this.addressInformation = new AddressInformation[fileContents.Length];
			TempText("LAIFF 4");
			// The array has one slot for every line, including lines that are skipped, so entry i
			// always stands for line i of the file. Skipped slots keep whatever values a new
			// AddressInformation starts with.
			for (int i = 0; i < fileContents.Length; i++)
			{
				this.addressInformation[i] = new AddressInformation();

				tabSplit = fileContents[i].Split(tabChar);
				if (tabSplit.Length >= 3)
				{
					// A row is kept when its country text is found anywhere in ListCountries, or
					// when ListCountries contains ALL in any case. For example, ListCountries
					// "SE,NO" keeps a line "12345\tabc\tSE" and skips one ending in DK.
					if (strCountries.Contains(tabSplit[2]) || (strCountries.ToUpper().Contains("ALL")))
					{
						this.addressInformation[i].ZipCode = tabSplit[0];
						this.addressInformation[i].City = ModifyCityText(tabSplit[1]);
						this.addressInformation[i].Country = tabSplit[2];
					}
				}
			}
		}

		/// <summary>
		/// Tidies a city name for display. When customerAddCitiesCapital is set it returns the
		/// trimmed text in upper case; otherwise each word gets a capital first letter and
		/// lower-case rest.
		/// </summary>
		private string ModifyCityText(string city)
		{
			city = city.Trim();
			
			if (this.customerAddCitiesCapital == true)
			{
				return city.ToUpper();
			}

			// city to be returned
			string returnString = "";

			// separator tabSplitChar
			string[] tabSplit;
			// Only one separator is used: a hyphen if there is one, otherwise a space. So "ab-cd
			// EF" splits on the hyphen into "ab" and "cd EF" and becomes "Ab-Cd ef".
			char tabSplitChar = (city.Contains("-") ? '-' : ' ');
			
			tabSplit = city.Split(tabSplitChar);
			for (int j = 0; j < tabSplit.Length; j++)
			{
				// Parts longer than one letter become capital plus lower case, and one-letter
				// parts become lower case, so "LA PAZ" gives "La Paz" and "X Y" gives "x y".
				if (tabSplit[j].Length > 1) { tabSplit[j] = tabSplit[j].Substring(0, 1).ToUpper() + tabSplit[j].Substring(1, tabSplit[j].Length - 1).ToLower(); }
				else if (tabSplit[j].Length == 1) { tabSplit[j] = tabSplit[j].ToLower(); }
			}
			
			// The parts are joined again with the same separator, so doubled spaces survive as
			// empty parts.
			for (int j = 0; j < tabSplit.Length; j++)
			{
				if (returnString != "") { returnString += tabSplitChar; }
				returnString += tabSplit[j];
			}
			return returnString;
		}

		// creates a citylist for each comboBoxCustomerCity/comboBoxCustomerBillCity
		private void AddCitiesToComboBoxes()
		{
			// Does nothing when the feature is off or the address file was never loaded.
			if (this.customerAddCities == true && this.addressInformation != null)
			{
				// stop sorting in the ComboBoxes
				this.comboBoxCustomerCity.Sorted = false;
				this.comboBoxCustomerBillCity.Sorted = false;

				// first, clear the ComboBoxes
				this.comboBoxCustomerCity.Items.Clear();
				this.comboBoxCustomerBillCity.Items.Clear();

				// start a list for cities
				List<string> citylist = new List<string>();
				
				// loop through the available cities
				for (int i = 0; i < this.addressInformation.Length; i++)
				{
					// add only unique city (no duplicates)
					if (!citylist.Contains(this.addressInformation[i].City))
					{
						citylist.Add(this.addressInformation[i].City);
					}
				}

				// add the List to ComboBox
				this.comboBoxCustomerCity.Items.AddRange(citylist.ToArray());
				// Both combo boxes get the same city list, without duplicates, each from its own
				// copy of the array.
				this.comboBoxCustomerBillCity.Items.AddRange(citylist.ToArray());

				// activate sorting as default
				this.comboBoxCustomerCity.Sorted = true;
				// Sorting is switched back on after filling, which puts the cities in alphabetical
				// order.
				this.comboBoxCustomerBillCity.Sorted = true;
			}
		}

		// when both city changed and focus left, set apropriate country for that city
		private void SetCountryFromAddressInformation(ComboBox comboBoxCountry, string city)
		{
			// Looks up the city with a case-insensitive, trimmed comparison, takes the first
			// matching row's country code and picks a matching entry in comboBoxCountry.
			string country = "";

			if (this.addressInformation == null) { return; }

			// find the country of the selected city
			int i;
			// If no row matches, i ends at Length and country stays empty, so none of the branches
			// below changes the combo box.
			for (i = 0; i < this.addressInformation.Length; i++)
			{
				if (this.addressInformation[i].City.Trim().ToLower() == city.Trim().ToLower())
				{
					// found country based on city
					break;
				}
			}
			if (i < this.addressInformation.Length)
			{
				country = this.addressInformation[i].Country;
			}

			// set a matching country in countries combobox

			if (country == "SE")
			{
				// Each known name of the country is tried in order. If none is in the list, the
				// native name is written into the text as free text. Codes other than SE, NO, FI
				// and DK are ignored.
				if (SetCountryFromItemCollection(comboBoxCountry, "sverige") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "sweden") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "ruotsi") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "suede") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "suède") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "suéde") != true) { comboBoxCountry.Text = "Sverige"; }
			}
			else if (country == "NO")
			{
				if (SetCountryFromItemCollection(comboBoxCountry, "norge") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "noreg") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "norway") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "norja") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "norvege") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "norvége") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "norvège") != true) { comboBoxCountry.Text = "Norge"; }
			}
			else if (country == "FI")
			{
				if (SetCountryFromItemCollection(comboBoxCountry, "finland") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "finlande") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "suomi") != true) { comboBoxCountry.Text = "Finland"; }
			}
			else if (country == "DK")
			{
				if (SetCountryFromItemCollection(comboBoxCountry, "danmark") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "danemark") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "denmark") != true &&
					SetCountryFromItemCollection(comboBoxCountry, "tanska") != true) { comboBoxCountry.Text = "Danmark"; }
			}
		}

		/// <summary>
		/// Splits text on splitChar, gives each part longer than one letter a capital first letter
		/// and lower-case rest, lower-cases one-letter parts and joins them with the same
		/// character. For example, "new york" with ' ' gives "New York".
		/// </summary>
		private string SetFirstLetterInEachWordAsCapital(string text, char splitChar)
		{
			string[] tabSplit;
			char[] tabChar = { splitChar };
			string returnText = "";
			
			tabSplit = text.Split(tabChar);
			for (int j = 0; j < tabSplit.Length; j++)
			{
				if (tabSplit[j].Length > 1) { tabSplit[j] = tabSplit[j].Substring(0, 1).ToUpper() + tabSplit[j].Substring(1, tabSplit[j].Length - 1).ToLower(); }
				else if (tabSplit[j].Length == 1) { tabSplit[j] = tabSplit[j].ToLower(); }
			}
			
			for (int j = 0; j < tabSplit.Length; j++)
			{
				if (returnText != "") { returnText += splitChar; }
				returnText += tabSplit[j];
			}
			return returnText;
		}

		/// <summary>
		/// Items.Contains compares whole strings with their case, so three spellings are tried in
		/// turn: all lower, capitalised and all upper. "sverige" tries "sverige", then "Sverige",
		/// then "SVERIGE". The first one found becomes the Text and true is returned.
		/// </summary>
		private bool SetCountryFromItemCollection(ComboBox comboBoxCountry, string country)
		{
			if (comboBoxCountry.Items.Contains((country.ToLower())))
				{ comboBoxCountry.Text = country.ToLower(); return true; }
			else if (comboBoxCountry.Items.Contains(SetFirstLetterInEachWordAsCapital(country, ' ')))
				{ comboBoxCountry.Text = SetFirstLetterInEachWordAsCapital(country, ' '); return true; }
			else if (comboBoxCountry.Items.Contains(country.ToUpper()))
				{ comboBoxCountry.Text = country.ToUpper(); return true; }
			else { return false; }
		}

		/// <summary>
		/// Turns a zip code and an optional country name into a city name from addressInformation,
		/// or "" if none is found.
		/// </summary>
		private string GetCityFromAddressInformation(string zip, string country)
		{
			// Spaces are removed and the text lower-cased, so "SE 123 45" becomes "se12345" and
			// "Sverige" becomes "sverige".
			country = country.Replace(" ", "").Trim().ToLower();
			zip = zip.Replace(" ", "").Trim().ToLower();

			string city = "";
			int loopFailsafe;

			// ignore no zip at all
			if (zip == "") { return ""; }
			// Without loaded address data there is nothing to search.
			if (this.addressInformation == null) { return ""; }

			// Each pass strips one leading zero, if there is one. The loop ends when zip is empty
			// or after 99 passes, so "0123" becomes "123".
			loopFailsafe = 0;
			while (zip.Length > 0)
			{
				if (zip.Substring(0, 1) == "0") { zip = zip.Substring(1, zip.Length - 1); }
				loopFailsafe++;
				if (loopFailsafe >= 99) { break; }
			}
			
			// A known country name in any of the listed languages is mapped to its two-letter
			// code. An unknown name stays as typed, in lower case, so only rows whose Country
			// equals that text can match.
			if (country != "")
			{
				if (country == "sverige" || country == "sweden" || country == "suede" || country == "suéde" || country == "suède" || country == "ruotsi")
				{
					country = "SE";
				}
				else if (country == "norge" || country == "noreg" || country == "norway" || country == "norja" || country == "norvege" || country == "norvége" || country == "norvège")
				{
					country = "NO";
				}
				else if (country == "finland" || country == "finlande" || country == "suomi")
				{
					country = "FI";
				}
				else if (country == "danmark" || country == "danemark" || country == "denmark" || country == "tanska")
				{
					country = "DK";
				}
			}
			else
			{
				// With no country given, a two-letter prefix on the zip picks the code, so
				// "se12345" gives SE.
				if (zip.Length >= 2)
				{
					if (zip.Substring(0, 2) == "se") { country = "SE"; }
					else if (zip.Substring(0, 2) == "no") { country = "NO"; }
					else if (zip.Substring(0, 2) == "fi") { country = "FI"; }
					else if (zip.Substring(0, 2) == "dk") { country = "DK"; }
				}
			}
			
			// try again to recover blank country
			if (country == "") { country = this.strDefaultCountry; }
			// The fallback order is the caller's country, then DefaultCountry from the settings,
			// then SE.
			if (country == "") { country = "SE"; }
			
			// verify that the letters/wordings are removed from zip, and only number is removed
			zip = GetIntFromString(zip, false, 999999999L).ToString();
			
			// loop the list of cities
			
			// start in the MIDDLE and work our way towards the end
			int countAddr = this.addressInformation.Length;
			// The search starts at the middle with a step of a quarter of the length. For 1000
			// rows it starts at 500 with step 250. Zip codes are compared as text.
			int position = countAddr / 2;
			int step = countAddr / 2 / 2;
			int loopCounter = 0;
			// Each pass moves down when the row's zip is greater and up when it is smaller, and
			// stops on an equal zip. It also stops once position falls below 5, passes the end of
			// the array, or after 14 passes. This narrowing only helps when rows are in zip order.
			while (position >= 5)
			{
				// don't let failsafe go over maxAddr
				if (position >= this.addressInformation.Length) { break; }

				if (string.Compare(this.addressInformation[position].ZipCode, zip) > 0)
				{
					position = position - step;
				}
				else if (string.Compare(this.addressInformation[position].ZipCode, zip) >= 0)
				{
					break;
				}
				else
				{
					position = step + position;
				}

				// The step shrinks to four fifths each pass: 250, 200, 160, 128 and so on.
				step = step * 4 / 5;
				loopCounter++;
				if (loopCounter >= 14) { break; }
			}
			// The start is moved back by two steps to leave room for imprecise narrowing. For
			// example, stopping at 430 with step 128 starts the scan at 174, and a negative result
			// is clamped to 0.
			position = step * (-2) + position;
			if (position < 0) { position = 0; }
			else if (position >= this.addressInformation.Length) { position = this.addressInformation.Length - 50; }

			// try to match all rows starting from this one
			int index;
			// The first row from the start position onward that has both the same country and the
			// same zip wins.
			for (index = position; index < this.addressInformation.Length; index++)
			{
				if (country == this.addressInformation[index].Country && zip == this.addressInformation[index].ZipCode)
				{
					return this.addressInformation[index].City;
				}
			}

			// not found after the position, try to match from the beginning
			index = 0;
			// If nothing matched, the rows up to and including the start position are scanned. The
			// narrowing only decides where scanning begins, not whether a match can be found.
			for (index = 0; index < (position + 1); index++)
			{
				if (country == this.addressInformation[index].Country && zip == this.addressInformation[index].ZipCode)
				{
					return this.addressInformation[index].City;
				}
			}
			
			// failed to match a city from zip
			return "";
		}

		private void comboBoxCustomerCity_TextChanged(object sender, EventArgs e)
		{
			// The checks run only while the box has focus, so text set by code, such as the
			// copying in the Leave handlers, does not count as a user edit.
			if (this.comboBoxCustomerCity.Focused == true) // user changes, updatecontroller runs
			{
				ValidateComboBoxChange(this.comboBoxCustomerCity);
				CustomerTextBoxChanged();
			}
		}
		private void comboBoxCustomerCity_Leave(object sender, EventArgs e)
		{
			// When focus leaves the city box, the text is first run through ProperSqlString, then
			// a country may be suggested, and then the address is mirrored to the bill fields when
			// they are marked the same.
			this.comboBoxCustomerCity.Text = ProperSqlString(this.comboBoxCustomerCity.Text);

			if (this.customerSuggestCountry == true)
			{
				this.SetCountryFromAddressInformation(this.comboBoxCustomerCountry, this.comboBoxCustomerCity.Text);
			}

			// the shipping address is the same, so copy
			if (this.checkBoxCustomerBillSameAddress.Checked == true)
			{
				// With "same address" checked, the bill zip, city and country are overwritten with
				// the main address values.
				this.textBoxCustomerBillZipCode.Text = this.textBoxCustomerZipCode.Text;
				this.comboBoxCustomerBillCity.Text = this.comboBoxCustomerCity.Text;
				this.comboBoxCustomerBillCountry.Text = this.comboBoxCustomerCountry.Text;
			}
		}

		private void comboBoxCustomerBillCity_TextChanged(object sender, EventArgs e)
		{
			if (this.comboBoxCustomerBillCity.Focused == true) // user changes, updatecontroller runs
			{
				ValidateComboBoxChange(this.comboBoxCustomerBillCity);
				CustomerTextBoxChanged();
			}
		}
		private void comboBoxCustomerBillCity_Leave(object sender, EventArgs e)
		{
			this.comboBoxCustomerBillCity.Text = ProperSqlString(this.comboBoxCustomerBillCity.Text);

			if (this.customerSuggestCountry == true)
			{
				this.SetCountryFromAddressInformation(this.comboBoxCustomerBillCountry, this.comboBoxCustomerBillCity.Text);
			}
			
			// the shipping address will be set to the same as/when bill address
			if (this.checkBoxCustomerBillSameAddress.Checked == true)
			{
				// With "same address" checked, the bill city is re-enabled and set back to the
				// main city, so an edit made here does not stay.
				this.comboBoxCustomerBillCity.Enabled = true;
				this.comboBoxCustomerBillCity.Text = this.comboBoxCustomerCity.Text;
			}
		}
	}
}
