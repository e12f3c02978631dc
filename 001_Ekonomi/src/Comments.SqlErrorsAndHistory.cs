/*
 * Turns SQL Server exceptions into messages in the selected language and records change history
 * for database rows. SqlExceptionError maps the exception number to a message, may show it in an
 * SQLError dialog, logs it and always returns false. The history methods run in order. HistoryAdd
 * inserts a History row and returns its identity. Each typed HistoryAdd* method reads one column's
 * stored value and, if it differs from the compare value, appends an INSERT of that stored value
 * to the shared strHistorySqlQuery buffer. HistoryInsertSqlQuery then runs the whole buffer as one
 * batch and empties it.
 */
#pragma warning disable RECS0026, RECS0031

namespace Ekonomi
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Windows.Forms;

	public partial class Comments : Form
	{
		/// <summary>
		/// Builds the message by testing e.Number against a fixed chain of cases, each with one
		/// text per language. Any number not listed gets the generic connection message in the
		/// final else. The result is always false, so catch blocks can return it directly.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			// ProcessStop runs first, so it happens even when showMessage is false and no dialog
			// appears.
			ProcessStop();
			var error = "";
			var procedureName = "";
			// Despite its name, tableName receives the localized action verb (select, update,
			// ...), while procedureName receives the matched table's ShowName.
			var tableName = "";
			SQLError formSqlError;
			var dateTime = DateTime.Now;
			if (e.Number == 15350)
			{
				// Every language chain compares selectedLanguage with fixed codes. Any other
				// value, including null, falls through to the final else text.
				if (selectedLanguage == "en")
					error = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				else if (selectedLanguage == "no")
					error = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				else if (selectedLanguage == "de")
					error = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				else if (selectedLanguage == "fi")
					error = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				else
					error = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
			}
			else if (e.Number == -2)
			{
				if (selectedLanguage == "en")
					error = "SQL Server did not respond within the specified time.";
				else if (selectedLanguage == "no")
					error = "SQL Server reagerte ikke innen den angitte tiden.";
				else if (selectedLanguage == "de")
					error = "SQL Server reagerede ikke inden for den angivne tid.";
				else if (selectedLanguage == "fi")
					error = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				else
					error = "SQL Server svarade inte inom angiven tid.";
			}
			else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
			{
				// For these numbers the message is assembled from two clues found in e.Message:
				// which known table it mentions and which statement keyword it contains.
				procedureName = "";
				foreach (var tableLocal in this.mainDatabaseTable)
				{
					// This is a plain substring test, and the break keeps the first matching entry
					// in mainDatabaseTable order.
					if (e.Message.Contains(tableLocal.Name))
					{
						procedureName = tableLocal.ShowName;
						break;
					}
				}

				// Upper-casing makes the keyword test case-insensitive. The tests run SELECT,
				// UPDATE, INSERT, DELETE in that order, so a message containing both "select" and
				// "delete" is reported as select.
				if (e.Message.ToUpper().Contains("SELECT") == true)
				{
					if (selectedLanguage == "en")
						tableName = "select";
					else if (selectedLanguage == "no")
						tableName = "hente";
					else if (selectedLanguage == "de")
						tableName = "hente";
					else if (selectedLanguage == "fi")
						tableName = "hakea";
					else
						tableName = "hämta";
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == true)
				{
					if (selectedLanguage == "en")
						tableName = "update";
					else if (selectedLanguage == "no")
						tableName = "endre";
					else if (selectedLanguage == "de")
						tableName = "ændre";
					else if (selectedLanguage == "fi")
						tableName = "muuttaa";
					else
						tableName = "ändra";
				}
				else if (e.Message.ToUpper().Contains("INSERT") == true)
				{
					if (selectedLanguage == "en")
						tableName = "insert";
					else if (selectedLanguage == "no")
						tableName = "sette inn";
					else if (selectedLanguage == "de")
						tableName = "indsætte";
					else if (selectedLanguage == "fi")
						tableName = "lisätä";
					else
						tableName = "sätta in";
				}
				else if (e.Message.ToUpper().Contains("DELETE") == true)
				{
					if (selectedLanguage == "en")
						tableName = "delete";
					else if (selectedLanguage == "no")
						tableName = "slette";
					else if (selectedLanguage == "de")
						tableName = "slette";
					else if (selectedLanguage == "fi")
						tableName = "poistaa";
					else
						tableName = "ta bort";
				}

				// If both clues are found, the message reads "no permission to <verb> <name>". If
				// only the verb is found, no object is named. If only the table is found, a
				// generic "perform action" wording is used. If neither is found, error stays empty
				// here.
				if (tableName != "" && procedureName != "")
				{
					if (selectedLanguage == "en")
						error = "No permission to the database.\r\n\r\nThe SQL user has no permission to " + tableName + " " + procedureName;
					else if (selectedLanguage == "no")
						error = "Ingen tillatelse til databasen.\r\n\r\nSQL-brukeren har ingen tillatelse til å " + tableName + " " + procedureName;
					else if (selectedLanguage == "de")
						error = "Ingen tilladelse til databasen.\r\n\r\nSQL-brugeren har ingen tilladelse til å " + tableName + " " + procedureName;
					else if (selectedLanguage == "fi")
						error = "Tietokannasta ei ole lupaa.\r\n\r\nSQL-käyttäjälle ei ole lupaa " + tableName + " " + procedureName;
					else
						error = "Ingen behörighet till databasen.\r\n\r\nSQL användaren saknar behörighet att " + tableName + " " + procedureName;
				}
				else if (tableName != "" && procedureName == "")
				{
					if (selectedLanguage == "en")
						error = "No permission to the database.\r\n\r\nThe SQL user has no permission to " + tableName + " okänt object";
					else if (selectedLanguage == "no")
						error = "Ingen tillatelse til databasen.\r\n\r\nSQL-brukeren har ingen tillatelse til å " + tableName + " okänt object";
					else if (selectedLanguage == "de")
						error = "Ingen tilladelse til databasen.\r\n\r\nSQL-brugeren har ingen tilladelse til å " +  tableName + " okänt object";
					else if (selectedLanguage == "fi")
						error = "Tietokannasta ei ole lupaa.\r\n\r\nSQL-käyttäjälle ei ole lupaa " + tableName + " okänt object";
					else
						error = "Ingen behörighet till databasen.\r\n\r\nSQL användaren saknar behörighet att " + tableName + " okänt object";
				}
				else if (tableName == "" && procedureName != "")
				{
					if (selectedLanguage == "en")
						error = "No permission to the database.\r\n\r\nThe SQL user lacks permission to perform action for " + procedureName;
					else if (selectedLanguage == "no")
						error = "Ingen tillatelse til databasen.\r\n\r\nSQL-brukeren mangler tillatelse til å utføre handling for " + procedureName;
					else if (selectedLanguage == "de")
						error = "Ingen tilladelse til databasen.\r\n\r\nSQL-bruger mangler tilladelse til at udføre handling for " + procedureName;
					else if (selectedLanguage == "fi")
						error = "Tietokannasta ei ole lupaa.\r\n\r\nSQL-käyttäjälle ei ole oikeutta toimia: " + procedureName;
					else
						error = "Ingen behörighet till databasen.\r\n\r\nSQL användaren saknar behörighet att utföra åtgärd för " + procedureName;
				}
				// This is reached when e.Message contained neither a known table Name nor any of
				// the four keywords, and it supplies the bare no-permission text.
				if (error == "")
				{
					if (selectedLanguage == "en")
						error = "No permission to the database.";
					else if (selectedLanguage == "no")
						error = "Ingen tillatelse til databasen.";
					else if (selectedLanguage == "de")
						error = "Ingen tilladelse til databasen.";
					else if (selectedLanguage == "fi")
						error = "Tietokannasta ei ole lupaa.";
					else
						error = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 4064)
			{
				if (selectedLanguage == "en")
					error = "Could not connect to database because login was denied.";
				else if (selectedLanguage == "no")
					error = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				else if (selectedLanguage == "de")
					error = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				else if (selectedLanguage == "fi")
					error = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				else
					error = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
			}
			else if (e.Number == 262)
			{
				if (selectedLanguage == "en")
					error = "No permission to the database.";
				else if (selectedLanguage == "no")
					error = "Ingen tillatelse til databasen.";
				else if (selectedLanguage == "de")
					error = "Ingen tilladelse til databasen.";
				else if (selectedLanguage == "fi")
					error = "Tietokannasta ei ole lupaa.";
				else
					error = "Ingen behörighet till databasen.";
			}
			else if (e.Number == 2)
			{
				if (selectedLanguage == "en")
					error = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				else if (selectedLanguage == "no")
					error = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				else if (selectedLanguage == "de")
					error = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				else if (selectedLanguage == "fi")
					error = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				else
					error = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
			}
			else if (e.Number == 911)
			{
				if (selectedLanguage == "en")
					error = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				else if (selectedLanguage == "no")
					error = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				else if (selectedLanguage == "de")
					error = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				else if (selectedLanguage == "fi")
					error = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				else
					error = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
			}
			else if (e.Number == 1038)
			{
				// Numbers 911 and 1038 share the same wording about a database that does not
				// exist.
				if (selectedLanguage == "en")
					error = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				else if (selectedLanguage == "no")
					error = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				else if (selectedLanguage == "de")
					error = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				else if (selectedLanguage == "fi")
					error = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				else
					error = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
			}
			else if (e.Number == 3201)
			{
				if (selectedLanguage == "en")
					error = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				else if (selectedLanguage == "no")
					error = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				else if (selectedLanguage == "de")
					error = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				else if (selectedLanguage == "fi")
					error = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				else
					error = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
			}
			else if (e.Number == 15151)
			{
				if (selectedLanguage == "en")
					error = "The SQL user lacks permission to perform the operation.";
				else if (selectedLanguage == "no")
					error = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				else if (selectedLanguage == "de")
					error = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				else if (selectedLanguage == "fi")
					error = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				else
					error = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
			}
			else if (e.Number == 8152)
			{
				if (selectedLanguage == "en")
					error = "A text field contains more characters than the allowed number of characters.";
				else if (selectedLanguage == "no")
					error = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				else if (selectedLanguage == "de")
					error = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				else if (selectedLanguage == "fi")
					error = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				else
					error = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
			}
			else
			{
				// This text sends the user to the error log, which is written at the end of this
				// method whatever showMessage is.
				if (selectedLanguage == "en")
					error = "An error occurred while connecting to the database. See the error log for more information.";
				else if (selectedLanguage == "no")
					error = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				else if (selectedLanguage == "de")
					error = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				else if (selectedLanguage == "fi")
					error = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				else
					error = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
			}
			// When showMessage is false the user sees nothing, but the entry is still logged and
			// false is still returned.
			if (showMessage == true)
			{
				formSqlError = new SQLError();
				// The four scaling values are copied from this form before ShowDialog, so the
				// dialog has them when it opens.
				formSqlError.autoScaleRatioX = this.autoScaleRatioX;
				formSqlError.autoScaleRatioY = this.autoScaleRatioY;
				formSqlError.autoScaleExtraX = this.autoScaleExtraX;
				formSqlError.autoScaleExtraY = this.autoScaleExtraY;
				// labelMessage1 gets the localized text, and textBoxMessage gets the raw number
				// and server text, for example "8152: <server message>".
				formSqlError.labelMessage1.Text = error;
				formSqlError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				// ShowDialog is modal, so the caller and the log write below wait until the user
				// closes the dialog.
				formSqlError.ShowDialog();
			}

			// The timestamp is taken again after the dialog closes, so when a dialog was shown the
			// logged time is when it was dismissed.
			dateTime = DateTime.Now;
			// The log entry stores both the localized text and the raw "number: message" string.
			SaveErrorLogEntry(dateTime, error, e.Number + ": " + e.Message);
			return false;
		}

		/// <summary>
		/// This is the overload every history method below uses, so their SQL failures always show
		/// the dialog.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return this.SqlExceptionError(e, true);
		}

		//Lägg till Historyrad och returnerar historyID
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			// An empty string is the failure result, returned when the insert throws or yields no
			// row.
			string result = "";
			SqlConnection myConnection = new SqlConnection();
			// Every history method connects through databaseConnection2 and opens and closes its
			// own connection.
			myConnection = this.ConnectToDatabase(databaseConnection2);
			try
			{
				
				// Create a command
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlquery = "";
                // Active is written as the literal 'True' and the other values are bound as
                // parameters. The trailing select @@identity returns the new row's identity,
                // aliased IdentityNo8, in the same batch, and the reader below reads that alias.
                sqlquery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
                    "True', " +
                    "@TableName, " +
                    "@TableID, " +
                    "@DateCreated, " +
                    "@UserCreated); select @@identity as IdentityNo8";
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date is converted with ConvertToSqlDateTime before it is bound.
                myCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime));
                myCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                // The query text has no format placeholders, so string.Format returns it
                // unchanged, though it would throw a FormatException if a brace were added to the
                // text.
                myCommand.CommandText = string.Format(sqlquery, this.Name);
				
				// Open Connection
				myConnection.Open();
				
				// Execute query
				SqlDataReader dataReader = myCommand.ExecuteReader();
				
				// Check if data exist or not
				if (dataReader.HasRows)
				{
					dataReader.Read();
					// Only the first row is read. The identity is turned into the string historyID
					// that the HistoryAdd* methods put in each detail row.
					result = dataReader["IdentityNo8"].ToString();
				}
			}
			catch (SqlException sqlExceptionError)
			{
				// The error is shown and logged, and "" tells the caller that no History row
				// exists.
				this.SqlExceptionError(sqlExceptionError);
				return "";
			}
			finally
			{
				// Close Connection
				myConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Reads columnName from the row whose &lt;tableName&gt;ID equals tableID and compares it
		/// numerically with compareValue. It returns true only after queuing an INSERT into
		/// HistoryFloat; nothing is written to the database here.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{

			SqlConnection myConnection = new SqlConnection();
			myConnection = this.ConnectToDatabase(databaseConnection2);
			string value = "";

			try
			{
				
				// Create a command
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				String sqlquery = "";
				// The key column name is derived from the table name, so a table Account must have
				// a key column AccountID. Only tableID is passed as a parameter.
				sqlquery = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.CommandText = string.Format(sqlquery, this.Name);
				
				// Open Connection
				myConnection.Open();
				
				// Execute query
				SqlDataReader dataReader = myCommand.ExecuteReader();
				
				// Check if data exist or not
				if (dataReader.HasRows)
				{
					dataReader.Read();
					// A NULL column becomes "" through ToString, and "" also remains when no row
					// matches tableID.
					value = dataReader[columnName].ToString();
				}
			}
			catch (SqlException sqlExceptionError)
			{
				this.SqlExceptionError(sqlExceptionError);
				// A read failure returns false, the same as the no-change case, so the result
				// alone cannot tell the two apart.
				return false;
			}
			finally
			{
				// Close Connection
				myConnection.Close();
			}

			// Decimal commas on both sides are turned into points before GetDoubleFromString, so a
			// stored "12,5" and a compare value of "12.5" match when both parse to 12.5. A match
			// records nothing.
			if (this.GetDoubleFromString(value.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
				return false;

			// Queued statements are joined with " ; " so they can be sent as one batch, and the
			// separator is only added once something is already queued.
			if (this.strHistorySqlQuery != "")
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            // The stored value, with its decimal comma turned into a point, is what gets recorded,
            // keyed by the historyID from HistoryAdd.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                value.Replace(",", ".") + "')";
            // true means a statement is queued in the buffer, not that it has been written.
            return true;
		}

		/// <summary>
		/// Reads the column the same way as HistoryAddFloat but compares the values as text rather
		/// than as numbers.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{

			SqlConnection myConnection = new SqlConnection();
			myConnection = this.ConnectToDatabase(databaseConnection2);
			string value = "";

			try
			{
				
				// Create a command
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				String sqlquery = "";
				sqlquery = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.CommandText = string.Format(sqlquery, this.Name);
				
				// Open Connection
				myConnection.Open();
				
				// Execute query
				SqlDataReader dataReader = myCommand.ExecuteReader();
				
				// Check if data exist or not
				if (dataReader.HasRows)
				{
					dataReader.Read();
					value = dataReader[columnName].ToString();
				}
			}
			catch (SqlException sqlExceptionError)
			{
				this.SqlExceptionError(sqlExceptionError);
				return false;
			}
			finally
			{
				// Close Connection
				myConnection.Close();
			}
			// Only compareValue is trimmed. A stored "5" and a compare value of " 5 " are equal
			// and record nothing, while "5" and "05" differ and are recorded.
			if (value == compareValue.Trim())
				return false;
			if (this.strHistorySqlQuery != "")
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                value + "')";
            return true;
		}

		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
            
			SqlConnection myConnection = new SqlConnection();
			myConnection = this.ConnectToDatabase(databaseConnection2);
			DateTime value = DateTime.Now;

			try
			{
				
				// Create a command
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				String sqlquery = "";
				sqlquery = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.CommandText = string.Format(sqlquery, this.Name);
				
				// Open Connection
				myConnection.Open();
				
				// Execute query
				SqlDataReader dataReader = myCommand.ExecuteReader();
				
				// Check if data exist or not
				if (dataReader.HasRows)
				{
					dataReader.Read();
					// A NULL date returns false from inside the try, and the finally block still
					// closes the connection.
					if (dataReader[columnName] == DBNull.Value)
						return false;
					// The value is converted through its string form with Convert.ToDateTime,
					// which parses using the current culture.
					value = Convert.ToDateTime(dataReader[columnName].ToString());
				}
			}
			catch (SqlException sqlExceptionError)
			{
				this.SqlExceptionError(sqlExceptionError);
				return false;
			}
			finally
			{
				// Close Connection
				myConnection.Close();
			}
			// This is exact DateTime equality, so a difference only in the time of day still
			// counts as a change.
			if (value == compareValue)
				return false;
			if (this.strHistorySqlQuery != "")
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            // The recorded date is the stored value formatted by ConvertToSqlDate.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                this.ConvertToSqlDate(value) + "')";
			return true;
		}

		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{

			SqlConnection myConnection = new SqlConnection();
			myConnection = this.ConnectToDatabase(databaseConnection2);
			string value = "";
			try
			{
				
				// Create a command
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string sqlquery = "";
				sqlquery = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.CommandText = string.Format(sqlquery, this.Name);
				
				// Open Connection
				myConnection.Open();
				
				// Execute query
				SqlDataReader dataReader = myCommand.ExecuteReader();
				
				// Check if data exist or not
				if (dataReader.HasRows)
				{
					dataReader.Read();
					value = dataReader[columnName].ToString();
				}
			}
			catch (SqlException sqlExceptionError)
			{
				this.SqlExceptionError(sqlExceptionError);
				return false;
			}
			finally
			{
				// Close Connection
				myConnection.Close();
			}
			// This is an exact, case-sensitive comparison, so "abc" and "ABC" count as a change.
			if (value == compareValue) //check string
				return false;
			string historyTableName = "";
			// The detail table is chosen by the length of the stored value. For example, 150
			// characters go to HistoryNvarchar300, exactly 300 go to HistoryNvarchar2000, exactly
			// 30 go to HistoryNvarchar100, and an empty value (from NULL or no matching row) goes
			// to HistoryNvarchar0.
			if (value.Length >= 2000)
				historyTableName = "HistoryNvarchar4000";
			else if (value.Length >= 300)
				historyTableName = "HistoryNvarchar2000";
			else if (value.Length >= 100)
				historyTableName = "HistoryNvarchar300";
			else if (value.Length >= 30)
				historyTableName = "HistoryNvarchar100";
			else if (value.Length >= 1)
				historyTableName = "HistoryNvarchar30";
			else if (value.Length == 0)
				historyTableName = "HistoryNvarchar0";
			else
				return false;
			if (this.strHistorySqlQuery != "")
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            // Single quotes are doubled so the value stays inside its SQL literal. Braces are
            // doubled because HistoryInsertSqlQuery passes the buffer through string.Format, which
            // turns "{{" back into "{".
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [" + historyTableName + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                value.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
            return true;
		}

		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{

			SqlConnection myConnection = new SqlConnection();
			myConnection = this.ConnectToDatabase(databaseConnection2);
			string value = "";
			try
			{
				
				// Create a command
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				String sqlquery = "";
				sqlquery = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.CommandText = string.Format(sqlquery, this.Name);
				
				// Open Connection
				myConnection.Open();
				
				// Execute query
				SqlDataReader dataReader = myCommand.ExecuteReader();
				
				// Check if data exist or not
				if (dataReader.HasRows)
				{
					dataReader.Read();
					value = dataReader[columnName].ToString();
				}
			}
			catch (SqlException sqlExceptionError)
			{
				this.SqlExceptionError(sqlExceptionError);
				return false;
			}
			finally
			{
				// Close Connection
				myConnection.Close();
			}
			// An empty value, from NULL or no matching row, records nothing. Otherwise the stored
			// text is parsed by Convert.ToBoolean and compared with compareValue.
			if (value == "" || Convert.ToBoolean(value) == compareValue)
				return false;
			if (this.strHistorySqlQuery != "")
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            // The recorded value is the column text exactly as read, not compareValue.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                value + "')";
            return true;
		}

		/// <summary>
		/// Sends everything the HistoryAdd* methods queued as a single command. It returns false
		/// when the buffer is empty or the batch fails, and true once ExecuteNonQuery completes.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			// Trim makes a whitespace-only buffer count as empty, so no connection is opened for
			// it.
			if (this.strHistorySqlQuery.Trim() == "" )
				return false;
			SqlConnection myConnection = new SqlConnection();
			myConnection = this.ConnectToDatabase(databaseConnection2);
			
			try
			{
				
				// Create a command
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				// string.Format collapses the braces that HistoryAddNvarchar doubled back to
				// single ones. With no placeholders, this.Name is never inserted.
				myCommand.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
				
				// Open Connection
				myConnection.Open();
				
				// Execute query and get #Affected Rows
				int returnValue = myCommand.ExecuteNonQuery();
			}
			catch (SqlException sqlExceptionError)
			{
				this.SqlExceptionError(sqlExceptionError);
				return false;
			}
			finally
			{
				// Clearing the buffer in finally empties it on success and on failure, so a failed
				// batch is dropped and the next HistoryAdd* call starts a fresh one.
				this.strHistorySqlQuery = "";
				// Close Connection
				myConnection.Close();
			}
			return true;
		}
    }
}
