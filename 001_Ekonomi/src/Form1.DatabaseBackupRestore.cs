/*
 * Backs up and restores the SQL Server database behind databaseConnection2 and keeps the BackupLog
 * table in step with the backup file. BackupDatabase first reads or resets the active log rows for
 * the target file to choose a position in that file. It then runs BACKUP DATABASE with FORMAT,
 * DIFFERENTIAL, RETAINDAYS and COPY_ONLY options built from its flags, and logs the new position.
 * RestoreDatabase saves the active log rows, puts the database in single-user mode, restores it,
 * and then replaces the active log rows with the saved ones. GetDefaultDatabase supplies a SQL
 * login's default database when no name is given, and ResetMultiUser leaves single-user mode after
 * a failed restore.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1
    {
		#region BackupDatabase
		/// <summary>
		/// Method to backup database
		/// </summary>
		/// <param name="databaseName"></param>
		/// <param name="name"></param>
		/// <param name="fileName"></param>
		/// <param name="format"></param>
		/// <param name="differential"></param>
		/// <param name="manualFile"></param>
		/// <param name="copyOnly"></param>
		/// <param name="retainDays"></param>
		private void BackupDatabase(string databaseName, string name, string fileName, bool format, bool differential, bool manualFile, bool copyOnly, Int16 retainDays)
		{
			//Some initial values
			SqlConnection connection = new SqlConnection();
			// Each later step opens and closes this one connection in turn, with the close in
			// finally so the next Open does not meet an open connection. Any SQL error goes to
			// SqlExceptionError and ends the method, so the steps after it, including the log
			// insert, do not run.
			connection = ConnectToDatabase(databaseConnection2);

			// With an empty name and a SQL login, the login's default database on the server is
			// backed up. Under Windows authentication the name stays empty.
			if (databaseName == "" && databaseConnection2.Username != "" && databaseConnection2.WindowsAuthentication == false)
			{
				databaseName = GetDefaultDatabase();
			}

            //Creat command to run on connection
            SqlCommand command, command2, command3, command4, command5 = new SqlCommand();
			string sql, sql2, sql3, sql4, sql5;
            SqlDataReader reader;
            string identity;
            DateTime dateCreated;
            //Initial backup filePosition number
            int filePosition = 1;

			//If database is formated the backup list is updated to not active
			if (format == true)
			{
				try
				{
					command = new SqlCommand();
					command.Connection = connection;
					command.CommandType = CommandType.Text;

					sql = "";
					// A format rewrites the backup file, so every log row for that file stops
					// being active. filePosition stays 1, and the new backup is logged at that
					// position.
					sql = "UPDATE BackupLog SET Active = 'False'  WHERE FileName = @FileName";
					command.CommandText = string.Format(sql, Name);
					command.Parameters.AddWithValue("@FileName", fileName ?? "");
					connection.Open();
					int command11 = (Int32)command.ExecuteNonQuery();
				}
				catch (System.Data.SqlClient.SqlException sqlex1)
				{
					SqlExceptionError(sqlex1);
					return;
				}
				finally
				{
					connection.Close();
				}
			}
			else	// If not a format it is first checked to see if any active Full (or Diff) backup exists
			{
				try
				{
					command2 = new SqlCommand();
					command2.Connection = connection;
					command2.CommandType = CommandType.Text;

					sql2 = "";
					// MAX returns one row even when nothing matches, and that row holds NULL. Its
					// empty string makes Convert.ToInt32 throw, the inner catch swallows the
					// error, and filePosition stays 1. If the active rows go up to position 3, the
					// new backup gets position 4.
					sql2 = "SELECT MAX (Position) AS 'MaxValue' FROM BackupLog WHERE Active = 'True' AND FileName = @FileName";
					command2.CommandText = string.Format(sql2, Name);
					command2.Parameters.AddWithValue("@FileName", fileName ?? "");
					connection.Open();
					reader = command2.ExecuteReader();
					if (reader.HasRows)
					{
                        reader.Read();
                        try
                        {
                            filePosition = Convert.ToInt32(reader["MaxValue"].ToString());
                            filePosition = filePosition + 1;
                        }
                        catch (Exception)
                        {
                            
                        }
					}
				}
				catch (System.Data.SqlClient.SqlException sqlex1)
				{
					SqlExceptionError(sqlex1);
					return;
				}
				finally
				{
					connection.Close();
				}
			}

			try
			{
				command3 = new SqlCommand();
				command3.Connection = connection;
				command3.CommandType = CommandType.Text;

                //If format is clicked name is added to new file (xbak)
				sql3 = "";
				// Position 1 means the file holds no active backup, so the file is formatted and
				// the backup is forced to full, because a differential needs a full base backup.
				if (format == true || filePosition == 1) //Format or no previous backup exists
				{
					sql3 = "FORMAT,";
					differential = false;
				}
				else if (differential == true) //True if differential backup is selected
				{
					sql3 = "DIFFERENTIAL,";
				}

				//For a format or a full backup all previous differential backups are deactivated
				if (differential == false)
				{
					try
                    {
                        command4 = new SqlCommand();
                        command4.Connection = connection;
                        command4.CommandType = CommandType.Text;

                        sql4 = "";
                        // A new full backup becomes the base for later differentials, so the
                        // file's active differential rows (Type 1) are marked Deactivated. They
                        // keep Active = 'True'.
                        sql4 = "UPDATE BackupLog SET Deactivated = 'True' WHERE Active = 'True' AND Deactivated = 'False' AND Type = '1' AND FileName = @FileName";
                        command4.CommandText = string.Format(sql4, Name);
                        command4.Parameters.AddWithValue("@FileName", fileName ?? "");
                        connection.Open();
                        int command4Result = (Int32)command4.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException sqlex1)
					{
						SqlExceptionError(sqlex1);
						return;
					}
					finally
					{
						connection.Close();
					}
				}
                
                //If backup retain more than 0 days then add to backup (default = 0)
				if (retainDays > 0)
				{
					// RETAINDAYS stops the backup set from being overwritten for that many days. A
					// value of zero or below adds nothing.
					sql3 = sql3 + "RETAINDAYS = " + retainDays + ",";
				}
				
                //If copy is chosed to new file then add copy option, manualFile is for setting manual choice to automatic
				if (copyOnly == true || manualFile == true)
				{
					// COPY_ONLY keeps the backup out of the normal backup sequence, so a manual
					// copy does not change the base used by later differentials.
					sql3 = sql3 + "COPY_ONLY,";
				}
				
				//Execute backup to file added
				sql = "";
				// Every option above ends with a comma because MEDIANAME and NAME always follow
				// them.
				sql = " BACKUP DATABASE @DatabaseName TO DISK = @FileName"
					+ " WITH " + sql3 + " MEDIANAME = 'EconExact', NAME = @Name;";
				command3.CommandText = string.Format(sql, Name);
				command3.Parameters.AddWithValue("@DatabaseName", databaseName ?? "");
				command3.Parameters.AddWithValue("@FileName", fileName ?? "");
				command3.Parameters.AddWithValue("@Name", name ?? "");
				connection.Open();
				int sqlResult2 = (Int32)command3.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException sqlex1)
			{
				SqlExceptionError(sqlex1);
				return;
			}
			finally
			{
				connection.Close();
			}


            //Set type for backuplog
			Int16 type;
            // differential was already set to false above for formats and first backups, so those
            // are logged as type 0.
            if (differential)
            {
                type = 1;
            }
            else
            {
                type = 0;
            }

            //Do not log backup in backuplog for the manual option
            if (!manualFile)
            {
                // Manual backups write no log row, so they never count toward the next position
                // for the file. Other backups log the chosen position together with the current
                // time and user.
                try
				{
					command5 = new SqlCommand();
					command5.Connection = connection;
					command5.CommandType = CommandType.Text;

					dateCreated = System.DateTime.Now;

					sql5 = "";
					sql5 = "INSERT INTO [BackupLog] ([Active],[FileName],[Position],[Type],[Name],[Deactivated],[DateCreated],[UserCreated]) VALUES('True', @FileName, @Position, @Type, @Name, 'False', @DateCreated, @UserCreated); select @@identity as IdentityNo";
					command5.CommandText = string.Format(sql5, Name);
					command5.Parameters.AddWithValue("@FileName", fileName ?? "");
					command5.Parameters.AddWithValue("@Position", filePosition.ToString());
					command5.Parameters.AddWithValue("@Type", type.ToString());
					command5.Parameters.AddWithValue("@Name", name ?? "");
					command5.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
					command5.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
					connection.Open();
					SqlDataReader reader2 = command5.ExecuteReader();
					identity = "";

					if (reader2.HasRows)
					{
						reader2.Read();
					}
				}
				catch (System.Data.SqlClient.SqlException sqlex2)
				{
					SqlExceptionError(sqlex2);
					return;
				}
				finally
				{
					connection.Close();
				}
            }
		}
		#endregion

        // Returns the current available database programatically
        private string GetDefaultDatabase()
        {
            // Looks up the default database set for the connection's SQL login in
            // sys.server_principals. It returns an empty string when the login has no row, or when
            // the query fails after the error has been reported.
            SqlConnection connection = new SqlConnection();

            SqlCommand command;
            string sql;
            SqlDataReader reader;
            string defaultDatabase = "";

            connection = ConnectToDatabase(databaseConnection2);
            
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                sql = "";
                sql = "SELECT default_database_name FROM sys.server_principals WHERE name = @Username";
                command.CommandText = string.Format(sql, Name);
                command.Parameters.AddWithValue("@Username", databaseConnection2.Username ?? "");
                connection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    defaultDatabase = reader["default_database_name"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlex1)
            {
                SqlExceptionError(sqlex1);
            }
            finally
            {
                connection.Close();
            }

            return defaultDatabase;
        }

		private bool RestoreDatabase(string backupFile, string position)
		{
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);

			// Declining the prompt returns false before anything on the server changes.
			if (MessageBox.Show(this, "Databasen kommer att återställas från vald backup? Alla ändringar som gjorts efter backupen kommer att gå förlorad. Vill du fortsätta?", "Fortsätt återställning från backup?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
			{
				return false;
			}

            ProcessStart();

            //Create arrays for storing backuplog parameters
            var filename = new string[2];
            // The arrays start with two empty slots; only the rows read are written back.
            var pos = new string[2];
            var type = new string[2];
            var name = new string[2];
            var deactivated = new string[2];
            var dateCreated = new System.DateTime[2];
            var userCreated = new string[2];

            for (short i = 0; i < 2; i = (short)(i + 1))
            {
                filename[i] = "";
                pos[i] = "";
                type[i] = "";
                name[i] = "";
                deactivated[i] = "";
                dateCreated[i] = System.DateTime.Now;
                userCreated[i] = "";
            }

            int copyCount = 0;
            SqlCommand command, command2, command3, command4, command5, command6;
			string sql, sql2, sql3, sql4, sql5, sql6;
            SqlDataReader reader;
            
            //Get uncertain backup parameters and store them in array
			try
			{
				command6 = new SqlCommand();
				command6.Connection = connection;
				command6.CommandType = CommandType.Text;

				sql6 = "";
				// Active rows are read before the restore because the steps after it deactivate
				// all active rows and insert these saved copies again.
				sql6 = "SELECT FileName,Position,Type,Name,Deactivated,DateCreated,UserCreated FROM BackupLog  WHERE Active = 'True'";
				command6.CommandText = string.Format(sql6, name);
				connection.Open();
				reader = command6.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						filename[copyCount] = reader["FileName"].ToString();
						pos[copyCount] = reader["Position"].ToString();
						type[copyCount] = reader["Type"].ToString();
						name[copyCount] = reader["Name"].ToString();
						deactivated[copyCount] = reader["Deactivated"].ToString();
						dateCreated[copyCount] = Convert.ToDateTime(reader["DateCreated"].ToString());
						userCreated[copyCount] = reader["UserCreated"].ToString();

                        copyCount = copyCount + 1;
						// The arrays grow whenever copyCount + 2 exceeds their length. After the
						// first row 1 + 2 > 2, so each array goes to IncreaseStringArray or
						// IncreaseDateArray with 1 before the next row is written.
						if ((copyCount + 2) > filename.Length)
						{
                            filename = IncreaseStringArray(filename, 1);
                            pos = IncreaseStringArray(pos, 1);
                            type = IncreaseStringArray(type, 1);
                            name = IncreaseStringArray(name, 1);
                            deactivated = IncreaseStringArray(deactivated, 1);
                            dateCreated = IncreaseDateArray(dateCreated, 1);
                            userCreated = IncreaseStringArray(userCreated, 1);
						}
					}
				}
			}
			catch (System.Data.SqlClient.SqlException sqlex1)
			{
				SqlExceptionError(sqlex1);
				return false;
			}
			finally
			{
				connection.Close();
			}

			//Determine the database to restore
			string defaultDatabase = "";
			// A FileName set on the connection names the database; otherwise a SQL login's default
			// database is used. Under Windows authentication with no FileName, the name stays
			// empty.
			if (databaseConnection2.FileName.Trim() == "" && databaseConnection2.Username != "" && databaseConnection2.WindowsAuthentication == false)
			{
				defaultDatabase = GetDefaultDatabase();
			}
			else if (databaseConnection2.FileName != "")
			{
				defaultDatabase = databaseConnection2.FileName;
			}

			// A position picks one backup set in a file that holds several. An empty position or 0
			// restores with the server's defaults, which means the first set in the file.
			if (position != "0" && position != "")
			{

				try
				{
					command5 = new SqlCommand();
					command5.Connection = connection;
					command5.CommandType = CommandType.Text;

					sql5 = "";
					// The name in ALTER DATABASE is placed as a quoted identifier with any inner
					// quotes doubled. SINGLE_USER WITH ROLLBACK IMMEDIATE ends other sessions, and
					// USE master moves this session off the database so RESTORE can replace it.
					sql5 = "DECLARE @FilePosition int = @Position; " +
						"Alter Database \"" + defaultDatabase.Replace("\"", "\"\"") + "\"" + "SET SINGLE_USER With ROLLBACK IMMEDIATE ; " +
						" USE master RESTORE DATABASE @DatabaseName FROM DISK = @BackupFile WITH FILE = @FilePosition, RECOVERY;";
					command5.CommandText = sql5;
					command5.Parameters.AddWithValue("@Position", position ?? "");
					command5.Parameters.AddWithValue("@DatabaseName", defaultDatabase);
					command5.Parameters.AddWithValue("@BackupFile", backupFile ?? "");
					connection.Open();
					int sqlResult5 = (Int32)command5.ExecuteNonQuery();
				}
				catch (System.Data.SqlClient.SqlException sqlex1)
				{
					// The connection is closed first because ResetMultiUser opens it again to
					// return the database to multi-user mode.
					connection.Close();
					ResetMultiUser(connection, defaultDatabase);
					SqlExceptionError(sqlex1);
					return false;
				}
				finally
				{
					connection.Close();
				}
			}
			else
			{
				try
				{
					command4 = new SqlCommand();
					command4.Connection = connection;
					command4.CommandType = CommandType.Text;

					sql4 = "";
					sql4 = "Alter Database \"" + defaultDatabase.Replace("\"", "\"\"") + "\"" + "SET SINGLE_USER With ROLLBACK IMMEDIATE ; " +
						" USE master RESTORE DATABASE @DatabaseName FROM DISK = @BackupFile";
					command4.CommandText = sql4;
					command4.Parameters.AddWithValue("@DatabaseName", defaultDatabase);
					command4.Parameters.AddWithValue("@BackupFile", backupFile ?? "");
					connection.Open();
					int sqlResult4 = (Int32)command4.ExecuteNonQuery();
				}
				catch (System.Data.SqlClient.SqlException sqlex1)
				{
					connection.Close();
					ResetMultiUser(connection, defaultDatabase);
					SqlExceptionError(sqlex1);
					return false;
				}
				finally
				{
					connection.Close();
				}
			}

			//Backupfile is changed to inactive in backuplog
            DateTime dateDeactivated;
			try
			{
				command = new SqlCommand();
				command.Connection = connection;
				command.CommandType = CommandType.Text;

				dateDeactivated = System.DateTime.Now;

				sql = "";
				// Every active row is deactivated, not only the rows for the restored file, before
				// the saved set is inserted again as active.
				sql = "UPDATE BackupLog SET Active = 'False' WHERE Active = 'True'";
				command.CommandText = string.Format(sql, name);
				connection.Open();
				int sqlResult = (Int32)command.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException sqlex2)
			{
				SqlExceptionError(sqlex2);
				return false;
			}
			finally
			{
				connection.Close();
			}

			//Backuplog is filled
			try
			{
				command2 = new SqlCommand();
				command2.Connection = connection;
				command2.CommandType = CommandType.Text;

				sql2 = "";
				// The rows read before the restore are written back; the log is built from the
				// saved arrays, not from the restored database.
				for (int i = 0; i < copyCount; i++)
				{
					// Each row gets numbered parameter names, for example @FileName0 and
					// @FileName1 for two rows, so all inserts run as one batch without name
					// clashes. Rows go back with their saved Deactivated flag, creation time and
					// user.
					sql2 = sql2 + " INSERT INTO [BackupLog] ([Active],[FileName],[Position],[Type],[Name],[Deactivated],[DateCreated],[UserCreated]) VALUES('True', @FileName"
						+ i + ", @Position" + i + ", @Type" + i + ", @Name" + i + ", @Deactivated" + i + ", @DateCreated" + i + ", @UserCreated" + i + ") ;";
					command2.Parameters.AddWithValue("@FileName" + i, filename[i] ?? "");
					command2.Parameters.AddWithValue("@Position" + i, pos[i] ?? "");
					command2.Parameters.AddWithValue("@Type" + i, type[i] ?? "");
					command2.Parameters.AddWithValue("@Name" + i, name[i] ?? "");
					command2.Parameters.AddWithValue("@Deactivated" + i, deactivated[i] ?? "");
					command2.Parameters.AddWithValue("@DateCreated" + i, ConvertToSqlDateTime(dateCreated[i]));
					command2.Parameters.AddWithValue("@UserCreated" + i, userCreated[i] ?? "");
				}
				command2.CommandText = string.Format(sql2, name);
				// With no saved rows the batch is empty, and it is not executed.
				if (sql2 != "")
				{
					connection.Open();
					int sqlResult2 = (Int32)command2.ExecuteNonQuery();
				}
			}
			catch (System.Data.SqlClient.SqlException sqlex3)
			{
				SqlExceptionError(sqlex3);
				return false;
			}
			finally
			{
				connection.Close();
			}

			//Update logbackup database simple (to see if database has any changes after backup), is not used
			try
			{
				command3 = new SqlCommand();
				command3.Connection = connection;
				command3.CommandType = CommandType.Text;

                var dateDeactivated2 = System.DateTime.Now;

				sql3 = "";
				sql3 = "UPDATE BackupLogSimple SET " +
					" Active = 'False' " +
					" WHERE " +
					" Active = 'True'";
				command3.CommandText = string.Format(sql3, name);
				connection.Open();
				int sqlResult3 = (Int32)command3.ExecuteNonQuery();

			}
			catch (System.Data.SqlClient.SqlException sqlex4)
			{
				SqlExceptionError(sqlex4);
				return false;
			}
			finally
			{
				connection.Close();
			}
            
            // Reached only when every step has succeeded; each earlier false return leaves before
            // this call.
            ProcessStop();

            return true;
		}

		private void ResetMultiUser(SqlConnection connection, string database)
		{
			try
			{
				connection.Open();
				// A SqlException here is swallowed, so the error shown to the user is the one from
				// the restore itself. USE master keeps this session off the target database.
				SqlCommand command = new SqlCommand("USE master ALTER DATABASE \"" + database.Replace("\"", "\"\"") + "\" SET MULTI_USER", connection);
				command.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException)
			{
			}
			finally
			{
				connection.Close();
			}
		}
    }
}
