/*
 * Restores a SQL Server database from a backup file and also runs the backup form's layout, list,
 * editor and progress-window helpers. RestoreDatabase reads the active BackupLog rows into
 * parallel arrays, puts the database in single-user mode and restores it from master, then marks
 * all log rows inactive and inserts the saved rows again as active. Each database step opens the
 * connection from ConnectToDatabase, runs one command and closes it in a finally block. The event
 * handlers share form state held in fields (formOpen, boolLoadFinished, currentColumn,
 * currentSortAscending, currentBackup), and the wait-form helpers share WaitForm and the form
 * cursor.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class DatabaseBackup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns false if the user declines or any SQL step fails, and true only after every step
		/// succeeds. A position of "0" or "" restores without a FILE clause; any other value
		/// selects a backup set inside the file.
		/// </summary>
		private bool RestoreDatabase(string backupFile, string position)
		{
			//
			//  This procedure restores a new database on the server.
			//
			SqlConnection databaseConnection = new SqlConnection();
			int i;
			int i1;
			int i2;
			int i3;
			int i4;
			SqlCommand databaseCommand1;
			SqlCommand databaseCommand2;
			SqlCommand databaseCommand3;
			SqlCommand databaseCommand4;
			SqlCommand databaseCommand5;
			SqlCommand databaseCommand6;
			SqlDataReader databaseReader1;
			string sqlFileName;
			string sqlFolder;
			// Seven parallel arrays, one slot per BackupLog row, all indexed by i3. They start
			// with two slots and grow together while rows are read.
			string[] array1 = new string[2];
			string[] array2 = new string[2];
			string[] array3 = new string[2];
			string[] array4 = new string[2];
			string[] array5 = new string[2];
			DateTime[] array6 = new DateTime[2];
			string[] array7 = new string[2];
			string sqlStatement0;
			string sqlStatement00;
			string sqlStatement6;
			string sqlStatement7;
			string sqlStatement8;
			string sqlStatement9;
			// The connection is only built from the settings in databaseConnection2 here; each
			// later step opens and closes it.
			databaseConnection = ConnectToDatabase(databaseConnection2);
			// Declining returns before ProcessStart and before any database work.
			if(MessageBox.Show(this, "Databasen kommer att återställas från vald backup? Alla ändringar som gjorts efter backupen kommer att gå förlorad. Vill du fortsätta?", "Fortsätt återställning från backup?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				return false;
			}
			ProcessStart();
			var _with1 = databaseConnection;
			//
			//  Get database backups from server
			//
			for(i3 = 0; i3 <= 1; i3++)
			{
				array1[i3] = "";
				array2[i3] = "";
				array3[i3] = "";
				array4[i3] = "";
				array5[i3] = "";
				array6[i3] = DateTime.Now;
				array7[i3] = "";
			}
			i3 = 0;
			databaseCommand1 = new SqlCommand();
			var _with2 = databaseCommand1;
			_with2.Connection = databaseConnection;
			_with2.CommandType = CommandType.Text;
			sqlStatement6 = "";
			sqlStatement6 = "SELECT FileName,Position,Type,Name,Deactivated,DateCreated,UserCreated FROM BackupLog " + " WHERE Active = 'True'";
			// The text has no {n} placeholders, so string.Format returns it as it stands.
			_with2.CommandText = string.Format(sqlStatement6, array4);
			try
			{
				_with1.Open();
				databaseReader1 = _with2.ExecuteReader();
				if(databaseReader1.HasRows)
				{
					while(databaseReader1.Read())
					{
						array1[i3] = databaseReader1["FileName"].ToString();

						array2[i3] = databaseReader1["Position"].ToString();

						array3[i3] = databaseReader1["Type"].ToString();

						array4[i3] = databaseReader1["Name"].ToString();

						array5[i3] = databaseReader1["Deactivated"].ToString();

						array6[i3] = Convert.ToDateTime(databaseReader1["DateCreated"].ToString());

						array7[i3] = databaseReader1["UserCreated"].ToString();

						i3++;
						// i3 is the next index to write. The arrays grow as soon as that index
						// reaches the last slot. With the starting length of 2, this happens after
						// the first row, because 1 + 2 > 2.
						if(i3 + 2 > array1.Length)
						{
							array1 = IncreaseStringArray(array1, 1);
							array2 = IncreaseStringArray(array2, 1);
							array3 = IncreaseStringArray(array3, 1);
							array4 = IncreaseStringArray(array4, 1);
							array5 = IncreaseStringArray(array5, 1);
							array6 = IncreaseDateArray(array6, 1);
							array7 = IncreaseStringArray(array7, 1);
						}
					}
				}
			}
			catch(SqlException er)
			{
				// A failure here happens before the restore, so the database has not been touched
				// yet.
				SqlExceptionError(er);
				return false; ;
			}
			finally
			{
				//  Close the connection
				_with1.Close();
			}
			//
			//  Get the database to restore
			//
			sqlFolder = "";
			sqlFileName = sqlFolder;
			if(databaseConnection2.FileName.Trim() == sqlFolder && databaseConnection2.Username != "" && !databaseConnection2.WindowsAuthentication)
			{
				//  Get default database
				sqlFileName = GetDefaultDatabase();
			}
			else if(databaseConnection2.FileName != "")
			{
				sqlFileName = databaseConnection2.FileName;
			}
			// The database name goes inside a double-quoted identifier, so its double quotes are
			// doubled. The backup path goes inside a single-quoted literal, so its single quotes
			// are doubled; for example, O'Hara.bak becomes O''Hara.bak.
			string quotedDatabase = (sqlFileName ?? "").Replace("\"", "\"\"");
			string quotedBackupFile = (backupFile ?? "").Replace("'", "''");
			// A null position also passes this test, because null differs from both "0" and "".
			// TryParse then leaves filePosition at 0.
			if(position != "0" & position != "")
			{
				// File to restore from has a positiion in the file
				try
				{
					int filePosition;
					// The result of TryParse is not checked, so a non-numeric position such as "x"
					// produces WITH FILE = 0. The value "3" produces WITH FILE = 3.
					int.TryParse(position, out filePosition);
					databaseCommand6 = new SqlCommand();
					var _with3 = databaseCommand6;
					_with3.Connection = databaseConnection;
					_with3.CommandType = CommandType.Text;
					sqlStatement0 = "";
					// SINGLE_USER WITH ROLLBACK IMMEDIATE disconnects other sessions and rolls
					// back their open transactions. The batch then switches to master before
					// RESTORE, because a restore needs exclusive access to the database. RECOVERY
					// leaves the restored database online.
					sqlStatement0 = "Alter Database \"" + quotedDatabase + "\"SET SINGLE_USER With ROLLBACK IMMEDIATE ; " + " USE master RESTORE DATABASE \"" + quotedDatabase + "\"" + " FROM DISK = '" + quotedBackupFile + "' WITH FILE = " + filePosition + ", RECOVERY;";
					_with3.CommandText = sqlStatement0;
					_with1.Open();
					i1 = _with3.ExecuteNonQuery();
				}
				catch(SqlException er)
				{
					_with1.Close();
					ResetMultiUser(databaseConnection, quotedDatabase);
					SqlExceptionError(er);
					return false; ;
				}
				finally
				{
					//  Close the connection
					_with1.Close();
				} 
			}
			else
			{
				// No Position given
				try
				{
					databaseCommand5 = new SqlCommand();
					var _with4 = databaseCommand5;
					_with4.Connection = databaseConnection;
					_with4.CommandType = CommandType.Text;
					sqlStatement00 = "";
					// Without WITH FILE, SQL Server restores the first backup set in the file.
					sqlStatement00 = "Alter Database \"" + quotedDatabase + "\"SET SINGLE_USER With ROLLBACK IMMEDIATE ; " + " USE master RESTORE DATABASE \"" + quotedDatabase + "\"" + " FROM DISK = '" + quotedBackupFile + "'";
					_with4.CommandText = sqlStatement00;
					_with1.Open();
					i = _with4.ExecuteNonQuery();
				}
				catch(SqlException er)
				{
					_with1.Close();
					ResetMultiUser(databaseConnection, quotedDatabase);
					SqlExceptionError(er);
					return false; ;
				}
				finally
				{
					//  Close the connection
					_with1.Close();
				} 
			}
			//
			//  Update the backup log table.
			//
			try
			{
				databaseCommand4 = new SqlCommand();
				var _with5 = databaseCommand4;
				_with5.Connection = databaseConnection;
				_with5.CommandType = CommandType.Text;
				DateTime tempDate = DateTime.Now;
				sqlStatement9 = "";
				sqlStatement9 = "UPDATE BackupLog SET " + " Active = 'False'" + " WHERE Active = 'True'";
				_with5.CommandText = string.Format(sqlStatement9, array4);
				_with1.Open();
				i4 = _with5.ExecuteNonQuery();
			}
			catch(SqlException er)
			{
				SqlExceptionError(er);
				return false; ;
			}
			finally
			{
				//  Close the connection
				_with1.Close();
			} 
			try
			{
				databaseCommand3 = new SqlCommand();
				var _with6 = databaseCommand3;
				_with6.Connection = databaseConnection;
				_with6.CommandType = CommandType.Text;
				sqlStatement8 = "";
				// One batch holds one INSERT per row read, and each text value has its quotes
				// doubled.
				for(i2 = 0; i2 < i3; i2++)
				{
					// Every inserted row is given Active = 'True'. The date goes through
					// ConvertToSqlDateTime and is not quote-doubled like the text columns.
					sqlStatement8 = sqlStatement8 + " INSERT INTO [BackupLog] " + " ([Active],[FileName],[Position],[Type],[Name],[Deactivated]," + " [DateCreated],[UserCreated])" + " VALUES(" + "'True', " + "'" + array1[i2].Replace("'", "''") + "', " + "'" + array2[i2].Replace("'", "''") + "', " + "'" + array3[i2].Replace("'", "''") + "', " + "'" + array4[i2].Replace("'", "''") + "', " + "'" + array5[i2].Replace("'", "''") + "', " + "'" + ConvertToSqlDateTime(array6[i2]) + "', " + "'" + array7[i2].Replace("'", "''") + "') ;";
				}
				_with6.CommandText = sqlStatement8;
				if(sqlStatement8 != "")
				{
					_with1.Open();
					// i3 is no longer needed as a row count here, so it is reused for the
					// affected-row count.
					i3 = _with6.ExecuteNonQuery();
				}
			}
			catch(SqlException er)
			{
				SqlExceptionError(er);
				return false; ;
			}
			finally
			{
				//  Close the connection
				_with1.Close();
			} 
			//
			//  Update the backup log simple table.
			//
			try
			{
				databaseCommand2 = new SqlCommand();
				var _with7 = databaseCommand2;
				_with7.Connection = databaseConnection;
				_with7.CommandType = CommandType.Text;
				DateTime tempDate2 = DateTime.Now;
				sqlStatement7 = "";
				// BackupLogSimple rows are only deactivated; no rows are inserted back into this
				// table.
				sqlStatement7 = "UPDATE BackupLogSimple SET " + " Active = 'False'" + " WHERE Active = 'True'";
				_with7.CommandText = string.Format(sqlStatement7, array4);
				_with1.Open();
				i2 = _with7.ExecuteNonQuery();
			}
			catch(SqlException er)
			{
				SqlExceptionError(er);
				return false; ;
			}
			finally
			{
				//  Close the connection
				_with1.Close();
			} 
			// ProcessStop is reached only on the path where every step succeeded.
			ProcessStop();
			return true;
		}

		/// <summary>
		/// Switches to master and sets the database back to MULTI_USER on a best-effort basis. A
		/// SqlException here is swallowed so that the caller still reports the restore error.
		/// </summary>
		private void ResetMultiUser(SqlConnection connection, string quotedDatabase)
		{
			try
			{
				connection.Open();
				SqlCommand command = new SqlCommand("USE master ALTER DATABASE \"" + quotedDatabase + "\" SET MULTI_USER", connection);
				command.ExecuteNonQuery();
			}
			catch(SqlException)
			{
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// The sleep time in milliseconds is clamped to between 1 and 50, and the form sleeps
		/// twice. Without millionBar, increment is used as milliseconds and the bar advances by
		/// increment × 1000. With millionBar, increment / 1000 (integer division) is used and the
		/// bar advances by increment. For example, increment 5 without millionBar gives 5 ms twice
		/// and +5000; increment 500 with millionBar gives 0, clamped to 1 ms.
		/// </summary>
		private void WaitFormUpdate(int increment, string text, bool millionBar)
		{
			var _with8 = WaitForm;
			Cursor = Cursors.WaitCursor;
			short step;
			if(millionBar == false)
			{
				step = (short) increment;
			}
			else
			{
				step = (short) (increment / 1000);
			}
			if(step < 1)
			{
				step = 1;
			}
			else
			{
				step = (short) (step > 50 ? 50 : step);
			}
			// The sleeps block the UI thread, so the Refresh calls below force the form and bar to
			// repaint immediately.
			Thread.Sleep(step);
			if(millionBar == false)
			{
				WaitForm.IncrementProgressBar(increment * 1000);
			}
			else
			{
				WaitForm.IncrementProgressBar(increment);
			}
			Thread.Sleep(step);
			// Null or empty text keeps the current caption. This sets the window's Text;
			// WaitFormUpdateText changes the label instead.
			if(!string.IsNullOrEmpty(text))
			{
				_with8.Text = text;
			}
			_with8.Focus();
			_with8.Refresh();
			_with8.progressBar.Refresh();
		}


		private void WaitFormUpdate(int increment, string text)
		{
			WaitFormUpdate(increment, text, false);
		}


		/// <summary>
		/// The cancel button is shown only when cancelOption is true. The wait cursor is set on
		/// this form, not on the wait form.
		/// </summary>
		private void WaitFormShow(bool cancelOption)
		{
			var _with9 = WaitForm;
			if(cancelOption == true)
			{
				_with9.buttonCancel.Visible = true;
			}
			else
			{
				_with9.buttonCancel.Visible = false;
			}
			_with9.Show();
			Cursor = Cursors.WaitCursor;
		}

		private void WaitFormShow()
		{
			WaitFormShow(false);
		}

		/// <summary>
		/// A hidden wait form is hidden again and the method returns. A visible one gets about 600
		/// ms of sleeps, a final 1500 step on the bar, then is hidden and its bar reset. Any
		/// exception hides it, and a last check hides it after 500 ms if it is still visible.
		/// </summary>
		private void WaitFormHide()
		{
			//'
			//' This procedure close the WaitFormObject and wait until Thread is done.
			//'
			var _with10 = WaitForm;
			try
			{
				Cursor = Cursors.Default;
				if(_with10.Visible == false)
				{
					_with10.Hide();
					_with10.Visible = false;
					return;
				}
				else
				{
					Thread.Sleep(200);
					_with10.Focus();
					_with10.Refresh();
					_with10.progressBar.Refresh();
					Thread.Sleep(100);
					WaitForm.IncrementProgressBar(1500);
					Thread.Sleep(100);
					_with10.Focus();
					_with10.Refresh();
					_with10.progressBar.Refresh();
					Thread.Sleep(200);
					_with10.Hide();
					_with10.Visible = false;
					Cursor = Cursors.Default;
					_with10.ResetProgressBar();
				}
			}
			catch(Exception)
			{
				_with10.Hide();
				_with10.Visible = false;
			}
			if(_with10.Visible == true)
			{
				Thread.Sleep(500);
				_with10.Hide();
				_with10.Visible = false;
			}
		}

		//
		//  Display an SQL exception error
		//
		private void SqlConnectionError(SqlException e, short attempt, bool critical)
		{
			string sqlError = null;
			string sqlMessage;

			if(attempt == 0)
			{
				WaitFormPause(500, attempt + ": Provar att ansluta till databasen...");
			}
			else if(attempt == 1 || attempt == 2)
			{
				WaitFormPause(2000, attempt + ": Provar att ansluta till databasen...");
			}
			else if(attempt == 3 || attempt == 4)
			{
				WaitFormPause(4000, attempt + ": Provar att ansluta till databasen...");
			}
			else
			{
				sqlError = "";
				if(attempt > 4)
				{
					WaitFormPause(5000, attempt + ": Provar att ansluta till databasen...");
					//
					//  Create the error message pop-up.
					//
					sqlMessage = e.Message;
					sqlError = (e.Number == 4064 ? "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + e.Number : "Kunde inte ansluta till databasen." + e.Number) + "\n\r\n\rSQL felmeddelande:\n\r\"" + sqlMessage + "\"";
				}
				System.Windows.Forms.MessageBox.Show(sqlError, attempt.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		private void SqlExceptionMessage(SqlException e)
		{
		}


		/// <summary>
		/// The form runs milliseconds / 10 iterations; integer division happens before the cast, so
		/// Math.Round has nothing to round. Each iteration sleeps 5 ms twice inside WaitFormUpdate
		/// plus 10 ms here. For example, 2000 gives 200 iterations × 20 ms, about 4000 ms, before
		/// WaitFormHide adds roughly 600 ms more.
		/// </summary>
		private void WaitFormPause(int milliseconds, string text)
		{
			//
			//  This procedure updates the wait form for a period of milliseconds before and after the waiting section.
			//
			int i;
			int i1 = (int) Math.Round((decimal) (milliseconds / 10));
			WaitFormShow();
			WaitFormUpdate(1, text);
			if(i1 > 0)
			{
				for(i = i1; i >= 1; i--)
				{
					WaitFormUpdate(5, "");
					Thread.Sleep(10);
				}
			}
			WaitFormHide();
		}


		/// <summary>
		/// connectionAttempt is a field, so it carries over between calls. A successful open resets
		/// it to 0. Each failure increments it, closes the connection and pauses through
		/// SqlConnectionError. Once the counter reaches maxConnectionAttempt the method returns
		/// false, and later calls return false at once until the counter is reset.
		/// </summary>
		private bool TryToConnect(SqlConnection connection, bool critical)
		{
			while(connectionAttempt < maxConnectionAttempt)
			{
				try
				{
					connection.Open();
					// Reset attempts
					connectionAttempt = 0;
					return true;
				}
				catch(SqlException er)
				{
					connectionAttempt++;
					try
					{
						connection.Close();
					}
					catch(SqlException)
					{
					}
					//And do nothing
					SqlConnectionError(er, connectionAttempt, critical);
				}
			}
			return false;
		}


		private void WaitFormTopMost(bool topMost)
		{
		}

		private void WaitFormUpdateText(string text)
		{
			//
			//  This procedure updates the wait form text.
			//
			var _with11 = WaitForm;
			_with11.label.Text = text;
			_with11.label.Refresh();
		}


		/// <summary>
		/// WaitForm is passed as the owner, so the message box is parented to the wait window
		/// instead of this form.
		/// </summary>
		private DialogResult WaitFormMessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
		{
			return MessageBox.Show(WaitForm, message, title, button, icon);
		}

		//
		//  Form methods.
		//
		private void DatabaseBackup_Load(object sender, System.EventArgs e)
		{
			//
			//  This procedure loads information from a file.
			//
			if(!boolLoadFinished)
			{
				// boolLoadFinished makes the first-run setup happen only once per form instance.
				LoadAtFirstRun();
			}
		}


		/// <summary>
		/// The flag is set first so that a repeated Load event skips this method. The index of each
		/// entry in backupType is the numeric Type stored in the database (0 = "Full", 1 =
		/// "Differential"). UpdateBackupList and LoadSelectedBackup look up names by that index.
		/// The saved layout is loaded before the controls are resized.
		/// </summary>
		private void LoadAtFirstRun()
		{
			boolLoadFinished = true;
			DeclareCommonParameters();
			formOpen = false;
			currentColumn = 0;
			currentSortAscending = true;
			currentBackup = "";
			short i;
			string[] tempArray = {
				"Full",
				"Differential"
			};
			backupType = tempArray;
			i = 0;
			// The length check before the do-while keeps it from running on an empty array.
			if(0 < backupType.Length)
			{
				do
				{
					comboBoxType.Items.Add(backupType[i]);
					i++;
				} while(!(i >= backupType.Length));
			}
			comboBoxType.Text = backupType[0];
			LoadBackupForm();
			CheckFormValues(this);
			BackupResizeForm();
		}

		private void DatabaseBackup_Activated(object sender, System.EventArgs e)
		{
			//
			//  This procedure is run when the form is activeated. The results are reloaded from server
			//  to reflect any changes made.
			//
			//  Check if form first time opened, if so run LoadSettings, making formOpen true.
			//  Run LoadCurrentServer(), after the current server is loaded for the current user.
			//
			if(formOpen != true)
			{
				formOpen = true;
				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();
				//
				//    Check if Database Server chosen by user is running...
				//
				if(!GetDatabaseFromServer(currentConnectionName))
				{
					NoConnectionToServerMessage();
				}
				else if(!LoadUserSettings(currentUserName, currentUserPassword))
				{
					//
					// Load user access.
					//
					NoConnectionToServerMessage();
				}
				else if(!loggedInUser.Backup)
				{
					NoUserAccessMessage();
					CloseForm();
				}
				else
				{
					UpdateBackupList();
				}
			}
		}


		private void DatabaseBackup_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			//
			//  Save all settings before closing.
			//
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			CloseForm();
		}

		private void CloseForm()
		{
			SaveBackupForm();
			formOpen = false;
			Visible = false;
		}

		private void DatabaseBackup_SizeChanged(object sender, System.EventArgs e)
		{
			//
			//  This procedure changes sizeing and location of some controls on the form.
			//
			BackupResizeForm();
		}

		private void controlBox_Leave(object sender, System.EventArgs e)
		{
			Control controlBox = (Control) sender;
			// Runs when a text control loses focus, and replaces its text with ProperSqlString's
			// version.
			controlBox.Text = ProperSqlString(controlBox.Text);
		}

		private void listView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			//
			//  This procedure sorts the listview after which column header has been clicked.
			//
			if(e.Column == currentColumn)
			{
				bool currentAscending = currentSortAscending;
				if(currentAscending == true)
				{
					currentSortAscending = false;
				}
				else if(currentAscending == false)
				{
					currentSortAscending = true;
				}
			}
			else
			{
				currentSortAscending = true;
			}
			currentColumn = (short) e.Column;
			SortListView(listView, (short) e.Column, currentSortAscending);
		}


		/// <summary>
		/// Writes a "Backup" header and then seven values as strings. LoadBackupForm reads them
		/// back in the same order, so the two methods must change together. On failure it sleeps
		/// timeBetweenSaveLoad and retries up to maxSaveAttempts times; a null stream's Close
		/// throws and is caught.
		/// </summary>
		private bool SaveBackupForm()
		{
			//
			//  This procedure saves information in a file.
			//
			System.IO.FileStream fileStream = null;
			BinaryWriter fileReader;

			int i;

			for(i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Create truncates any existing file.
					fileStream = new System.IO.FileStream(formDirectory + "Backup.frm", FileMode.Create);
					fileReader = new BinaryWriter(fileStream);
					fileReader.Write("Backup");
					fileReader.Write(Location.X.ToString());
					fileReader.Write(Location.Y.ToString());
					fileReader.Write(Size.Width.ToString());
					fileReader.Write(Size.Height.ToString());
					fileReader.Write(columnHeader1.Width.ToString());
					fileReader.Write(columnHeader2.Width.ToString());
					fileReader.Write(columnHeader3.Width.ToString());
					fileStream.Close();
					return true;
				}
				catch(Exception er)
				{
					try
					{
						fileStream.Close();
					}
					catch(Exception e)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			try
			{
				fileStream.Close();
			}
			catch(Exception e)
			{
			}
			return false;
		}


		/// <summary>
		/// The header is read and discarded. Each value is parsed with Convert.ToInt16, so a value
		/// above 32767 or a malformed value throws and triggers a retry. A missing file returns
		/// false at once, with no retry, which leaves the designer layout in place.
		/// </summary>
		private bool LoadBackupForm()
		{
			//
			//  This procedure loads information from a file.
			//
			System.IO.FileStream fileStream = null;
			BinaryReader fileReader;

			int i;

			for(i = 0; i < maxLoadAttempts; i++)
			{
				try
				{
					fileStream = new System.IO.FileStream(formDirectory + "Backup.frm", FileMode.Open, FileAccess.Read);
					fileReader = new BinaryReader(fileStream);
					fileReader.ReadString();
					Location = new Point(Convert.ToInt16(fileReader.ReadString()), Convert.ToInt16(fileReader.ReadString()));
					// The Size is built from a Point whose X is the width and Y is the height.
					Size = new Size(new Point(Convert.ToInt16(fileReader.ReadString()), Convert.ToInt16(fileReader.ReadString())));
					columnHeader1.Width = Convert.ToInt16(fileReader.ReadString());
					columnHeader2.Width = Convert.ToInt16(fileReader.ReadString());
					columnHeader3.Width = Convert.ToInt16(fileReader.ReadString());
					fileStream.Close();
					return true;
				}
				catch(Exception er)
				{
					try
					{
						fileStream.Close();
					}
					catch(Exception e)
					{
					}
					if(er is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			return false;
		}

		private void BackupResizeForm()
		{
			//
			//  This procedure changes the sizing and placing of controls on the form.
			//
			int i;
			int i1;
			int i2;
			int i3;
			// i and i1 are the extra width and height beyond the 426 × 323 design size, less half
			// of the autoScaleExtra values. i2 is capped at 200 and i3 at 350 (both scaled). With
			// ratio 1, extra 0 and a width of 826, i is 400, i2 is 200 and i3 is 350. A negative i
			// passes through uncapped.
			i = Size.Width - Convert.ToInt32(autoScaleRatioX * 426) - Convert.ToInt32(autoScaleExtraX * 0.5);
			i1 = Size.Height - Convert.ToInt32(autoScaleRatioY * 323) - Convert.ToInt32(autoScaleExtraY * 0.5);
			i2 = i;
			if(i > Convert.ToInt32(autoScaleRatioX * 200))
			{
				i2 = Convert.ToInt32(autoScaleRatioX * 200);
			}
			i3 = i;
			if(i > Convert.ToInt32(autoScaleRatioX * 350))
			{
				i3 = Convert.ToInt32(autoScaleRatioX * 350);
			}
			var _with14 = buttonSaveNew;
			_with14.Location = new Point(Convert.ToInt32(autoScaleRatioX * 293) + i, Convert.ToInt32(autoScaleRatioY * 19));
			var _with15 = buttonSaveChanges;
			_with15.Location = new Point(Convert.ToInt32(autoScaleRatioX * 293) + i, Convert.ToInt32(autoScaleRatioY * 48));
			var _with16 = buttonDelete;
			_with16.Location = new Point(Convert.ToInt32(autoScaleRatioX * 293) + i, Convert.ToInt32(autoScaleRatioY * 77));
			var _with17 = buttonClear;
			_with17.Location = new Point(Convert.ToInt32(autoScaleRatioX * 293) + i, Convert.ToInt32(autoScaleRatioY * 106));
			var _with18 = buttonBrowse;
			_with18.Location = new Point(Convert.ToInt32(autoScaleRatioX * 196) + i3, Convert.ToInt32(autoScaleRatioY * 79));
			var _with19 = buttonClose;
			_with19.Location = new Point(Convert.ToInt32(autoScaleRatioX * 323) + i, Convert.ToInt32(autoScaleRatioY * 250) + i1);
			var _with20 = buttonBackup;
			_with20.Location = new Point(Convert.ToInt32(autoScaleRatioX * 12), Convert.ToInt32(autoScaleRatioY * 250) + i1);
			var _with21 = listView;
			_with21.Size = new Size(Convert.ToInt32(autoScaleRatioX * 385) + i, Convert.ToInt32(autoScaleRatioY * 61) + i1);
			var _with22 = groupBox;
			_with22.Size = new Size(Convert.ToInt32(autoScaleRatioX * 385) + i, Convert.ToInt32(autoScaleRatioY * 163));
			var _with23 = textBoxFile;
			_with23.Size = new Size(Convert.ToInt32(autoScaleRatioX * 144) + i3, Convert.ToInt32(autoScaleRatioY * 20));
			var _with24 = textBoxName;
			_with24.Size = new Size(Convert.ToInt32(autoScaleRatioX * 170) + i2, Convert.ToInt32(autoScaleRatioY * 20));
		}

		/// <summary>
		/// The list is cleared before the query, so a SQL failure leaves it empty and unsorted. The
		/// stored Type must be a valid index into backupType (0 or 1).
		/// </summary>
		private void UpdateBackupList()
		{
			//
			//  This procedure loads the active backup profiles into the list.
			//
			listView.Items.Clear();
			SqlConnection databaseConnection = new SqlConnection();
			SqlCommand databaseCommand1;
			SqlDataReader databaseReader1;
			databaseConnection = ConnectToDatabase(databaseConnection2);
			var _with25 = databaseConnection;
			try
			{
				databaseCommand1 = new SqlCommand();
				var _with26 = databaseCommand1;
				_with26.Connection = databaseConnection;
				_with26.CommandType = System.Data.CommandType.Text;
				string sqlStatement = "";
				sqlStatement = "SELECT BackupProfileID,Type,FileName FROM BackupProfile " + "WHERE Active = 'True'";
				_with26.CommandText = string.Format(sqlStatement, this.Name);
				_with25.Open();
				databaseReader1 = _with26.ExecuteReader();
				if(databaseReader1.HasRows)
				{
					while(databaseReader1.Read())
					{
						int i = Convert.ToInt16(databaseReader1["Type"].ToString());
						AddItem(databaseReader1["BackupProfileID"].ToString(), backupType[i], databaseReader1["FileName"].ToString());
					}
				}
			}
			catch(SqlException er)
			{
				SqlExceptionError(er);
				return; ;
			}
			finally
			{
				//  Close the connection
				_with25.Close();
			} 
			SortListView(listView, 0, true);
		}

		private void AddItem(string id, string type, string file)
		{
			//
			//  This procedure adds an item to the listView control.
			//
			ListViewItem addItem = new ListViewItem();
			addItem.Text = id;
			addItem.SubItems.Add(type);
			addItem.SubItems.Add(file);
			listView.Items.Add(addItem);
			var _with27 = addItem as IDisposable;
			if(_with27 != null)
			{
				_with27.Dispose();
			}

		}


		/// <summary>
		/// Only the first selected item is loaded; the loop stops there.
		/// </summary>
		private void SelectBackup()
		{
			//
			//  This procedure looks for any selected Backup.
			int i;
			for(i = 0; i < listView.Items.Count; i++)
			{
				if(listView.Items[i].Selected == true)
				{
					//Backup, now LoadSelectedBackup.
					LoadSelectedBackup(listView.Items[i].Text);
					break;
				}
			}
		}

		/// <summary>
		/// Delete is enabled before the query runs. The id is sent as a parameter. ExpireDays goes
		/// through Int16 before it reaches the numeric control. A SQL failure returns before
		/// BackupSaved, so the editor keeps its previous saved or unsaved colouring.
		/// </summary>
		private void LoadSelectedBackup(string id)
		{
			//
			//  This procedure loads a Backup from the database.
			//
			buttonDelete.Enabled = true;
			SqlConnection databaseConnection = new SqlConnection();
			SqlCommand databaseCommand1;
			SqlDataReader databaseReader1;
			decimal de;
			databaseConnection = ConnectToDatabase(databaseConnection2);
			var _with28 = databaseConnection;
			try
			{
				databaseCommand1 = new SqlCommand();
				var _with29 = databaseCommand1;
				_with29.Connection = databaseConnection;
				_with29.CommandType = CommandType.Text;
				string sqlStatement = "";
				sqlStatement = "SELECT BackupProfileID,Name,Type,FileName,Format,CopyOnly,ExpireDays " + " FROM BackupProfile " + " WHERE BackupProfileID = @id";
				_with29.CommandText = string.Format(sqlStatement, this.Name);
				_with29.Parameters.AddWithValue("@id", (object) id ?? DBNull.Value);
				_with28.Open();
				databaseReader1 = _with29.ExecuteReader();
				if(databaseReader1.HasRows)
				{
					databaseReader1.Read();
					currentBackup = databaseReader1["BackupProfileID"].ToString();

					textBoxName.Text = databaseReader1["Name"].ToString();

					short i = Convert.ToInt16(databaseReader1["Type"].ToString());
					comboBoxType.Text = backupType[i];

					textBoxFile.Text = databaseReader1["FileName"].ToString();

					checkBoxFormat.Checked = Convert.ToBoolean(databaseReader1["Format"].ToString());

					checkBoxCopyOnly.Checked = Convert.ToBoolean(databaseReader1["CopyOnly"].ToString());

					de = Convert.ToInt16(databaseReader1["ExpireDays"].ToString());
					numericUpDownExpire.Value = (decimal) de;
				}
				else
				{
					MessageBox.Show("Could not find the selected Backup", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(SqlException er)
			{
				SqlExceptionError(er);
				return; ;
			}
			finally
			{
				//  Close the connection
				_with28.Close();
			} 
			//
			//  Disable save button.
			//
			BackupSaved();
		}

		/// <summary>
		/// Shows the editor fields in the saved colour and disables both save buttons. Delete stays
		/// enabled only while a backup is loaded, that is, while currentBackup is not "".
		/// </summary>
		private void BackupSaved()
		{
			var _with30 = textBoxFile;
			_with30.ForeColor = colorSavedText;
			var _with31 = textBoxName;
			_with31.ForeColor = colorSavedText;
			var _with32 = checkBoxFormat;
			_with32.ForeColor = colorSavedText;
			var _with33 = checkBoxCopyOnly;
			_with33.ForeColor = colorSavedText;
			var _with34 = numericUpDownExpire;
			_with34.ForeColor = colorSavedText;
			var _with35 = buttonSaveNew;
			_with35.Enabled = false;
			var _with36 = buttonSaveChanges;
			_with36.Enabled = false;
			if(currentBackup == "")
			{
				buttonDelete.Enabled = false;
			}
			else
			{
				buttonDelete.Enabled = true;
			}
		}
	}
}
