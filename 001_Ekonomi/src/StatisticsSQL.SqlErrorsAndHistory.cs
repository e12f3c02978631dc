/*
 * Turns SQL Server exceptions into localised messages for the user and the error log, and records
 * earlier column values of a changed row in history tables. HistoryAdd inserts the parent History
 * row and returns its identity. Each typed HistoryAdd method reads the column's current database
 * value, compares it with the new value, and, when they differ, appends an INSERT of the database
 * value to the shared strHistorySqlQuery batch. HistoryInsertSqlQuery then runs that batch in one
 * command and clears it. The typed methods must run before the row itself is written, or the
 * database value already equals the new value and nothing is recorded. Every database failure goes
 * through SqlExceptionError, which always returns false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	/// <summary>
	/// Summary description for StatisticsSQL.
	/// </summary>
	public partial class StatisticsSQL : System.Windows.Forms.Form
	{	
		/// <summary>
		/// The function is used to handle errors in the SQL-queries
		/// </summary>
		private bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage)
		{
			// Stop the process if one has gone on
			ProcessStop();
			
			// Convert the SQL error message to an understandable wording, depend on the language 
			string strMessage = "";
			// Each recognised SqlException.Number gets a fixed text chosen by selectedLanguage
			// ("en", "no", "de", "fi"), and any other language value gets the last text of the
			// chain; this branch gives the wording about a wrong database filename.
			if (e.Number == 15350) {
				if (selectedLanguage == "en")		{strMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";}
				else if (selectedLanguage == "no")	{strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";}
				else if (selectedLanguage == "de")	{strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";}
				else if (selectedLanguage == "fi")	{strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";}
				else								{strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";}
			} else if (e.Number == -2) {
				// Number -2 is mapped to the wording that the server did not answer in time.
				if (selectedLanguage == "en")		{strMessage = "SQL Server did not respond within the specified time.";}
				else if (selectedLanguage == "no")	{strMessage = "SQL Server reagerte ikke innen den angitte tiden.";}
				else if (selectedLanguage == "de")	{strMessage = "SQL Server reagerede ikke inden for den angivne tid.";}
				else if (selectedLanguage == "fi")	{strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";}
				else								{strMessage = "SQL Server svarade inte inom angiven tid.";}
			} else if (e.Number == 229 ||
					e.Number == 230 ||
					e.Number == 300) {

				// Both stay empty unless the message matches a table name or an action keyword,
				// and the four combinations below pick the sentence.
				string strAction = "";
				string strName = "";
				// Takes the first mainDatabaseTable entry whose Name occurs in the server message,
				// so a shorter Name listed earlier wins over a longer Name that contains it; the
				// match is case sensitive.
				for (short cnt = 0; cnt < mainDatabaseTable.Length; cnt++) {
					// ShowName replaces the internal Name, so the user sees the table's display
					// name rather than its database name.
					if (e.Message.Contains(mainDatabaseTable[cnt].Name)) {
						strName = mainDatabaseTable[cnt].ShowName;
						break;
					}
				}

				// The message is upper-cased so the keyword match ignores case, and SELECT is
				// tested first, so a message containing both SELECT and UPDATE is reported as a
				// select.
				if (e.Message.ToUpper().Contains("SELECT") == true) {
					if (selectedLanguage == "en")		{strAction = "select";}
					else if (selectedLanguage == "no")	{strAction = "hente";}
					else if (selectedLanguage == "de")	{strAction = "hente";}
					else if (selectedLanguage == "fi")	{strAction = "hakea";}
					else								{strAction = "hämta";}
				} else if (e.Message.ToUpper().Contains("UPDATE") == true)	{
					if (selectedLanguage == "en")		{strAction = "update";}
					else if (selectedLanguage == "no")	{strAction = "endre";}
					else if (selectedLanguage == "de")	{strAction = "ændre";}
					else if (selectedLanguage == "fi")	{strAction = "muuttaa";}
					else								{strAction = "ändra";}
				} else if (e.Message.ToUpper().Contains("INSERT") == true)	{
					if (selectedLanguage == "en")		{strAction = "insert";}
					else if (selectedLanguage == "no")	{strAction = "sette inn";}
					else if (selectedLanguage == "de")	{strAction = "indsætte";}
					else if (selectedLanguage == "fi")	{strAction = "lisätä";}
					else								{strAction = "sätta in";}
				} else if (e.Message.ToUpper().Contains("DELETE") == true)	{
					if (selectedLanguage == "en")		{strAction = "delete";}
					else if (selectedLanguage == "no")	{strAction = "slette";}
					else if (selectedLanguage == "de")	{strAction = "slette";}
					else if (selectedLanguage == "fi")	{strAction = "poistaa";}
					else								{strAction = "ta bort";}
				}

				// For example, a message containing "UPDATE" and a listed table Name, with
				// selectedLanguage "en", gives "The SQL user has no permission to update "
				// followed by that table's ShowName.
				if (strAction != "" && strName != "")	{
					if (selectedLanguage == "en")		{strMessage = "The SQL user has no permission to " + strAction + " " + strName;}
					else if (selectedLanguage == "no")	{strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strName;}
					else if (selectedLanguage == "de")	{strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strName;}
					else if (selectedLanguage == "fi")	{strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strName;}
					else								{strMessage = "SQL användaren saknar behörighet att " + strAction + " " + strName;}
				} else if (strAction != "" && strName == "")	{
					// With an action but no matched table, the action is followed by a fixed text
					// in place of a table name.
					if (selectedLanguage == "en")		{strMessage = "The SQL user has no permission to " + strAction + " okänt object";}
					else if (selectedLanguage == "no")	{strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " okänt object";}
					else if (selectedLanguage == "de")	{strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " okänt object";}
					else if (selectedLanguage == "fi")	{strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " okänt object";}
					else								{strMessage = "SQL användaren saknar behörighet att " + strAction + " okänt object";}
				} else if (strAction == "" && strName != "")	{
					// With a table but no action keyword, a generic action sentence names the
					// table.
					if (selectedLanguage == "en")		{strMessage = "The SQL user lacks permission to perform action for " + strName;}
					else if (selectedLanguage == "no")	{strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strName;}
					else if (selectedLanguage == "de")	{strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strName;}
					else if (selectedLanguage == "fi")	{strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strName;}
					else								{strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strName;}
				} else if (strAction == "" && strName != "")	{
					strMessage = "";
				}

				// Any detail sentence is placed after a general no-permission heading and a blank
				// line; with no detail, only the heading is used.
				if (strMessage != "")	{
					if (selectedLanguage == "en")		{strMessage = "No permission to the database.\r\n\r\n" + strMessage;}
					else if (selectedLanguage == "no")	{strMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strMessage;}
					else if (selectedLanguage == "de")	{strMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strMessage;}
					else if (selectedLanguage == "fi")	{strMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMessage;}
					else								{strMessage = "Ingen behörighet till databasen.\r\n\r\n" + strMessage;}
				} else {
					if (selectedLanguage == "en")		{strMessage = "No permission to the database.";}
					else if (selectedLanguage == "no")	{strMessage = "Ingen tillatelse til databasen.";}
					else if (selectedLanguage == "de")	{strMessage = "Ingen tilladelse til databasen.";}
					else if (selectedLanguage == "fi")	{strMessage = "Tietokannasta ei ole lupaa.";}
					else								{strMessage = "Ingen behörighet till databasen.";}
				}
			} else if (e.Number == 4064) {
				// Number 4064 is mapped to the wording that the login was denied.
				if (selectedLanguage == "en")		{strMessage = "Could not connect to database because login was denied.";}
				else if (selectedLanguage == "no")	{strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";}
				else if (selectedLanguage == "de")	{strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";}
				else if (selectedLanguage == "fi")	{strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";}
				else								{strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";}
			} else if (e.Number == 262) {
				// Number 262 reuses the plain no-permission text that the 229/230/300 branch uses
				// when it has no detail.
				if (selectedLanguage == "en")		{strMessage = "No permission to the database.";}
				else if (selectedLanguage == "no")	{strMessage = "Ingen tillatelse til databasen.";}
				else if (selectedLanguage == "de")	{strMessage = "Ingen tilladelse til databasen.";}
				else if (selectedLanguage == "fi")	{strMessage = "Tietokannasta ei ole lupaa.";}
				else								{strMessage = "Ingen behörighet till databasen.";}
			} else if (e.Number == 2) {
				// Number 2 is mapped to the wording that the server cannot be reached or the
				// connection settings are wrong.
				if (selectedLanguage == "en")		{strMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";}
				else if (selectedLanguage == "no")	{strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";}
				else if (selectedLanguage == "de")	{strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";}
				else if (selectedLanguage == "fi")	{strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";}
				else								{strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";}
			} else if (e.Number == 911) {
				// Numbers 911 and 1038 give the same "database does not exist" text in separate
				// branches.
				if (selectedLanguage == "en")		{strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";}
				else if (selectedLanguage == "no")	{strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";}
				else if (selectedLanguage == "de")	{strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";}
				else if (selectedLanguage == "fi")	{strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";}
				else								{strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";}
			} else if (e.Number == 1038) {
				if (selectedLanguage == "en")		{strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";}
				else if (selectedLanguage == "no")	{strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";}
				else if (selectedLanguage == "de")	{strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";}
				else if (selectedLanguage == "fi")	{strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";}
				else								{strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";}
			} else if (e.Number == 3201) {
				// Number 3201 is mapped to the wording about an invalid path or filename.
				if (selectedLanguage == "en")		{strMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";}
				else if (selectedLanguage == "no")	{strMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";}
				else if (selectedLanguage == "de")	{strMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";}
				else if (selectedLanguage == "fi")	{strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";}
				else								{strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";}
			} else if (e.Number == 15151) {
				// Number 15151 is mapped to a generic lack-of-permission sentence with no table or
				// action.
				if (selectedLanguage == "en")		{strMessage = "The SQL user lacks permission to perform the operation.";}
				else if (selectedLanguage == "no")	{strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";}
				else if (selectedLanguage == "de")	{strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";}
				else if (selectedLanguage == "fi")	{strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";}
				else								{strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";}
			} else if (e.Number == 8152) {
				// Number 8152 is mapped to the wording that a text value is longer than the field
				// allows.
				if (selectedLanguage == "en")		{strMessage = "A text field contains more characters than the allowed number of characters.";}
				else if (selectedLanguage == "no")	{strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";}
				else if (selectedLanguage == "de")	{strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";}
				else if (selectedLanguage == "fi")	{strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";}
				else								{strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";}
			} else {
				// Every other number gets a general connection-error sentence that refers the user
				// to the error log, where the raw server text is stored.
				if (selectedLanguage == "en")		{strMessage = "An error occurred while connecting to the database. See the error log for more information.";}
				else if (selectedLanguage == "no")	{strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";}
				else if (selectedLanguage == "de")	{strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";}
				else if (selectedLanguage == "fi")	{strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";}
				else								{strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";}
			}

			// If an error message is to be displayed
			if (showMessage == true) {
				// The dialog is modal, so the caller does not continue until the user closes it.
				SQLError objSQLError = new SQLError();

				// The form's scaling values are copied so the dialog is sized the same way as this
				// form.
				objSQLError.autoScaleRatioX = autoScaleRatioX;
				objSQLError.autoScaleRatioY = autoScaleRatioY;
				objSQLError.autoScaleExtraX = autoScaleExtraX;
				objSQLError.autoScaleExtraY = autoScaleExtraY;
			
				// The friendly text and the raw "number: message" text are shown separately, so
				// the user sees both.
				objSQLError.labelMessage1.Text = strMessage;
				objSQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				objSQLError.ShowDialog();
			}
					
			// Save the error in the error log
			DateTime messageDateTime = DateTime.Now;
			// The entry is logged whether or not the dialog was shown, with the friendly text and
			// the raw number and message.
			SaveErrorLogEntry(messageDateTime, strMessage, e.Number + ": " + e.Message);

			// Always false, so a caller can write return SqlExceptionError(ex) in a method that
			// reports success as a bool.
			return false;
		}

		/// <summary>
		/// A variant of SqlExceptionError where showMessage is True
		/// </summary>
		private bool SqlExceptionError(System.Data.SqlClient.SqlException e)
		{
			// Used by the history methods, so any SQL error they hit is shown to the user before
			// they return their failure value.
			return SqlExceptionError(e, true);
		}

		/// <summary>
		/// Makes a value safe to place inside a quoted SQL string literal
		/// </summary>
		private string EscapeSqlString(string value)
		{
			// A null input becomes an empty string, so the caller always gets text to place
			// between quotes.
			if (value == null) {
				return "";
			}
			// Doubling each single quote keeps a value inside its quoted literal; for example
			// O'Brien becomes O''Brien.
			return value.Replace("'", "''");
		}


		/// <summary>
		/// Add a new History.
		/// </summary>
		/// /// return historyID (ReturnID)
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			System.Data.SqlClient.SqlCommand sqlCmd;
			System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
			// The connection comes from ConnectToDatabase and is opened only inside the try, so
			// the finally block can always close it.
			sqlConn = ConnectToDatabase(databaseConnection2);

			string sqlQuery;
			string returnHistoryID = "";

			try {
				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = sqlConn;
				sqlCmd.CommandType = CommandType.Text;

				sqlQuery = "";
				// "select @@identity" in the same batch returns the key just created for the
				// History row, read below under the alias IdentityNo8.
				sqlQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) "
						+ "VALUES('" + "True" + "', "
						+ "@TableName, "
						+ "@TableID, "
						+ "@DateCreated, "
						+ "@UserCreated); select @@identity as IdentityNo8";

				// The values go in as parameters, and a null becomes an empty string instead of a
				// missing parameter value.
				sqlCmd.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				// The date goes through ConvertToSqlDateTime before it is bound, and a null result
				// is replaced by an empty string.
				sqlCmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
				sqlCmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

				// The query has no format placeholder, so String.Format leaves the text as it was
				// built.
				sqlCmd.CommandText = String.Format(sqlQuery, this.Name);
				sqlConn.Open();
				// The reader is not closed explicitly; closing the connection in finally ends it.
				System.Data.SqlClient.SqlDataReader objDataReader = sqlCmd.ExecuteReader();
					
				// With no row returned, the method returns an empty string, the same value it
				// returns on an SQL error.
				if (objDataReader.HasRows) {
					objDataReader.Read();
					returnHistoryID = objDataReader["IdentityNo8"].ToString();
				}

				// The finally block still closes the connection after this return value is
				// computed.
				return returnHistoryID;
			} catch (System.Data.SqlClient.SqlException ex) {
				// Callers must treat an empty string as a failure and not pass it on as a
				// HistoryID.
				SqlExceptionError(ex);
				return "";
			} finally {
				sqlConn.Close();
			}
		}


		/// <summary>
		/// Add a new History for a float column (decimal number).
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			// Float, Int, Date, Nvarchar and Boolean each open their own connection to read one
			// column of one row before they compare it.
			System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);
			
			string sqlQuery;
			System.Data.SqlClient.SqlCommand sqlCmd;
			string compareValueDatabase = "";

			try {
				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = sqlConn;
				sqlCmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT "
						+ columnName + " FROM "
						+ tableName
						+ " WHERE "				// Only rows in the table to be saved!!!!!!!!!!!!!!!
						+ tableName + "ID = @TableID";

				sqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

				// The table and column names are joined straight into the text, and only the row
				// key is a parameter; the key column is assumed to be the table name followed by
				// "ID".
				sqlCmd.CommandText = String.Format(sqlQuery, this.Name);
				sqlConn.Open();
				System.Data.SqlClient.SqlDataReader objDataReader = sqlCmd.ExecuteReader();
					
				// When no row matches, compareValueDatabase stays empty and that empty value is
				// compared below.
				if (objDataReader.HasRows) {
					objDataReader.Read();
					compareValueDatabase = objDataReader[columnName].ToString();
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				// A failed read returns false, so a change that could not be checked adds nothing
				// to the batch.
				SqlExceptionError(ex);
				return false;
			} finally {
				sqlConn.Close();
			}

			// OBS! Must convert comma to dot in compareValueDatabase and compareValue, to store them in database!

			// Check if the value has changed in database
			if (GetDoubleFromString(compareValueDatabase.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true)) {
				// Both sides have commas turned into dots before GetDoubleFromString, so "1,5"
				// from the database and "1.5" from the form reach it in the same form; equal
				// numbers add nothing.
				return false;
			}

			// Save the differences in History
			if (strHistorySqlQuery != "") {
				// " ; " separates statements, so all history inserts for one save run as a single
				// batch.
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}

			// The database value is stored, not the new one, so each history row keeps what the
			// column held before the change; it is stored with a dot as the decimal separator.
			strHistorySqlQuery = strHistorySqlQuery
						+ "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) "
						+ "VALUES('" + "True" + "', '"
						+ EscapeSqlString(historyID) + "', '"
						+ EscapeSqlString(columnName) + "', '"
						+ EscapeSqlString(compareValueDatabase.Replace(",", ".")) + "')";

			// True means an insert was added to strHistorySqlQuery, not that anything has been
			// written yet; HistoryInsertSqlQuery does that.
			return true;

		}

		/// <summary>
		/// Add a new History for an integer column.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);
			
			string sqlQuery;
			System.Data.SqlClient.SqlCommand sqlCmd;
			string compareValueDatabase = "";

			try {
				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = sqlConn;
				sqlCmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT "
						+ columnName + " FROM "
						+ tableName
						+ " WHERE "				// Only rows in the table to be saved!!!!!!!!!!!!!!!
						+ tableName + "ID = @TableID";

				sqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlCmd.CommandText = String.Format(sqlQuery, this.Name);
				sqlConn.Open();
				System.Data.SqlClient.SqlDataReader objDataReader = sqlCmd.ExecuteReader();
					
				if (objDataReader.HasRows) {
					objDataReader.Read();
					// The value is kept as the text from ToString, with no parsing.
					compareValueDatabase = objDataReader[columnName].ToString();
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				SqlExceptionError(ex);
				return false;
			} finally {
				sqlConn.Close();
			}

			// Check if the value has changed in database
			if (compareValueDatabase == compareValue.Trim()) {
				// The comparison is between strings, with only compareValue trimmed, so "42"
				// equals " 42 " but not "042".
				return false;
			}

			// Save the differences in History
			if (strHistorySqlQuery != "") {
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}

			strHistorySqlQuery = strHistorySqlQuery
						+ "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) "
						+ "VALUES('" + "True" + "', '"
						+ EscapeSqlString(historyID) + "', '"
						+ EscapeSqlString(columnName) + "', '"
						+ EscapeSqlString(compareValueDatabase) + "')";

			return true;

		}

		/// <summary>
		/// Add a new History for a date column.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);
			
			string sqlQuery;
			System.Data.SqlClient.SqlCommand sqlCmd;
			// When no row matches, compareValueDatabase keeps this starting value, so the current
			// time takes part in the comparison below.
			DateTime compareValueDatabase = DateTime.Now;

			try {
				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = sqlConn;
				sqlCmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT "
						+ columnName + " FROM "
						+ tableName
						+ " WHERE "				// Only rows in the table to be saved!!!!!!!!!!!!!!!
						+ tableName + "ID = @TableID";

				sqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlCmd.CommandText = String.Format(sqlQuery, this.Name);
				sqlConn.Open();
				System.Data.SqlClient.SqlDataReader objDataReader = sqlCmd.ExecuteReader();
					
				if (objDataReader.HasRows) {
					objDataReader.Read();
					// A database NULL returns false before any conversion, so NULL dates never
					// reach the history batch.
					if (objDataReader[columnName] == DBNull.Value) {
						return false;
					}
					// Converts the value through its string form, which uses the current culture.
					compareValueDatabase = Convert.ToDateTime(objDataReader[columnName].ToString());
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				SqlExceptionError(ex);
				return false;
			} finally {
				sqlConn.Close();
			}

			// Check if the value has changed in database
			if (compareValueDatabase == compareValue) {
				// The comparison includes the time of day, so two values on the same day with
				// different times count as a change.
				return false;
			}

			// Save the differences in History
			if (strHistorySqlQuery != "") {
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}

			// ConvertToSqlDate formats the stored value; unlike the other fields, this value is
			// not passed through EscapeSqlString.
			strHistorySqlQuery = strHistorySqlQuery
						+ "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) "
						+ "VALUES('" + "True" + "', '"
						+ EscapeSqlString(historyID) + "', '"
						+ EscapeSqlString(columnName) + "', '"
						+ ConvertToSqlDate(compareValueDatabase) + "')";

			return true;
		}

		/// <summary>
		/// Determines which table the nvarchar(x)-value should be saved in and saves it depends on the length of it
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);
			
			string sqlQuery;
			string historyTableName;
			System.Data.SqlClient.SqlCommand sqlCmd;
			string compareValueDatabase = "";

			try {
				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = sqlConn;
				sqlCmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT "
						+ columnName + " FROM "
						+ tableName
						+ " WHERE "
						+ tableName + "ID = @TableID";

				sqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
					
				sqlCmd.CommandText = String.Format(sqlQuery, this.Name);
				sqlConn.Open();
				System.Data.SqlClient.SqlDataReader objDataReader = sqlCmd.ExecuteReader();
					
				if (objDataReader.HasRows) {
					objDataReader.Read();
					// A database NULL gives an empty string here, which is then sorted into
					// HistoryNvarchar0 below.
					compareValueDatabase = objDataReader[columnName].ToString();
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				SqlExceptionError(ex);
				return false;
			} finally {
				sqlConn.Close();
			}

			// Check if the value has changed in database
			if (compareValueDatabase == compareValue) {
				// The comparison is exact and case sensitive, with no trimming.
				return false;
			}

			// Depending on the length of the nvarchar-value!
			if (compareValueDatabase.Length >= 2000)
			{
				// The history table is chosen by the length of the old value: 2000 or more
				// characters go to HistoryNvarchar4000.
				historyTableName = "HistoryNvarchar4000";
			}
			else if (compareValueDatabase.Length >= 300)
			{
				// 300 to 1999 characters.
				historyTableName = "HistoryNvarchar2000";
			}
			else if (compareValueDatabase.Length >= 100)
			{
				// 100 to 299 characters; for example, a 150-character value is stored in
				// HistoryNvarchar300.
				historyTableName = "HistoryNvarchar300";
			}
			else if (compareValueDatabase.Length >= 30)
			{
				// 30 to 99 characters.
				historyTableName = "HistoryNvarchar100";
			}
			else if (compareValueDatabase.Length >= 1)
			{
				// 1 to 29 characters.
				historyTableName = "HistoryNvarchar30";
			}
			else if (compareValueDatabase.Length == 0)
			{
				// An empty value, including a database NULL or a missing row, gets its own table.
				historyTableName = "HistoryNvarchar0";
			} else {
				return false;
			}


			// Save the differences in History
			if (strHistorySqlQuery != "") {
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}

			// Only the table name changes between size classes; the column list and value format
			// are the same.
			strHistorySqlQuery = strHistorySqlQuery
						+ "INSERT INTO [" + historyTableName + "] ([Active],[HistoryID],[ColumnName],[Value]) "
						+ "VALUES('" + "True" + "', '"
						+ EscapeSqlString(historyID) + "', '"
						+ EscapeSqlString(columnName) + "', '"
						+ EscapeSqlString(compareValueDatabase) + "')";

			return true;
		}

		/// <summary>
		/// Add a new History for a boolean column.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
			sqlConn = ConnectToDatabase(databaseConnection2);
			
			string sqlQuery;
			System.Data.SqlClient.SqlCommand sqlCmd;
			string compareValueDatabase = "";

			try {
				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = sqlConn;
				sqlCmd.CommandType = CommandType.Text;

				sqlQuery = "";
				sqlQuery = "SELECT "
						+ columnName + " FROM "
						+ tableName
						+ " WHERE "				// Only rows in the table to be saved!!!!!!!!!!!!!!!
						+ tableName + "ID = @TableID";

				sqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlCmd.CommandText = String.Format(sqlQuery, this.Name);
				sqlConn.Open();
				System.Data.SqlClient.SqlDataReader objDataReader = sqlCmd.ExecuteReader();
					
				if (objDataReader.HasRows) {
					objDataReader.Read();
					// For a bit column ToString gives "True" or "False", which Convert.ToBoolean
					// reads back below.
					compareValueDatabase = objDataReader[columnName].ToString();
				}
			} catch (System.Data.SqlClient.SqlException ex) {
				SqlExceptionError(ex);
				return false;
			} finally {
				sqlConn.Close();
			}

			// Check if the value has changed in database
			if (compareValueDatabase == "" || Convert.ToBoolean(compareValueDatabase) == compareValue) {
				// An empty value (NULL or no row) is treated as unchanged, and the check stops
				// before Convert.ToBoolean is reached.
				return false;
			}

			// Save the differences in History
			if (strHistorySqlQuery != "") {
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}

			// The stored value is the "True" or "False" text read from the database.
			strHistorySqlQuery = strHistorySqlQuery
						+ "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) "
						+ "VALUES('" + "True" + "', '"
						+ EscapeSqlString(historyID) + "', '"
						+ EscapeSqlString(columnName) + "', '"
						+ EscapeSqlString(compareValueDatabase) + "')";

			return true;

		}

		/// <summary>
		/// Insert the SQL query asked for in the function HistoryAdd***
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			// Check if it exist a SQL query to run
			if (strHistorySqlQuery.Trim() == "") {
				// A batch that is empty or only whitespace is not sent, and false tells the caller
				// nothing was written.
				return false;
			}

			System.Data.SqlClient.SqlCommand sqlCmd;
			System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection();
			// This uses the same databaseConnection2 that the HistoryAdd methods read from.
			sqlConn = ConnectToDatabase(databaseConnection2);
			

			try {
				sqlCmd = new System.Data.SqlClient.SqlCommand();
				sqlCmd.Connection = sqlConn;
				sqlCmd.CommandType = CommandType.Text;

				// The whole batch, several INSERTs joined by " ; ", runs as one command.
				sqlCmd.CommandText = strHistorySqlQuery;
				sqlConn.Open();
				// The number of affected rows is read but not checked; success depends only on no
				// SqlException being thrown.
				int intResult = sqlCmd.ExecuteNonQuery();
			} catch (System.Data.SqlClient.SqlException ex) {
				SqlExceptionError(ex);
				return false;
			} finally {
				// The batch is cleared on success and on failure alike, so a failed batch is
				// dropped and never run again by a later call.
				strHistorySqlQuery = "";
				sqlConn.Close();
			}

			return true;
		}



	}
}
