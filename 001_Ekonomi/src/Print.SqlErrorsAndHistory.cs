/*
 * Turns SQL Server exceptions into translated user messages and records column-level change
 * history for database rows. SqlExceptionError picks a text from e.Number and the selectedLanguage
 * field, can show it in an SQLError dialog, always logs it, and always returns false, so each
 * catch block here can report and bail out in one step. The history path runs in order: HistoryAdd
 * inserts a parent History row and returns its identity as historyID. The five typed HistoryAdd
 * methods each read one column's current database value and, only when it differs from the given
 * compare value, append an INSERT to the shared strHistorySqlQuery field. HistoryInsertSqlQuery
 * then sends the queued batch as one command and empties the field. Each database call gets its
 * connection from ConnectToDatabase(databaseConnection2), opens it itself and closes it in
 * finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Print : System.Windows.Forms.Form
	{
		#region Databasekopplingar (DatabaseConnection functions)
		/// <summary>
		/// Maps e.Number to one message and calls ProcessStop before any message is built or shown.
		/// Numbers not listed below get the generic "see the error log" text. Because the result is
		/// always false, a caller can write return SqlExceptionError(e) and pass failure straight
		/// on.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			ProcessStop();
			string strMessage = "";
			if(e.Number == 15350)	// Om uppkopplingen görs mot fel databas.
			{
				// Every text choice in this method follows the same pattern: "en", "no", "de" and
				// "fi" each have their own wording, and any other selectedLanguage value, null
				// included, falls through to the final else with the Swedish text.
				if(selectedLanguage == "en"){strMessage = "Could not connect to the database. This may be because " + 
					"an incorrect filename for the database has been specified.";}
				else if(selectedLanguage == "no"){strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at " + 
					"et feil filnavn for databasen er angitt.";}
				else if(selectedLanguage == "de"){strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er " + "angivet et forkert filnavn til databasen.";}
				else if(selectedLanguage == "fi"){strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua " + "tietokannan väärästä tiedostonimityksestä.";}
				else {strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased " + "har angetts.";}
			}
			else if(e.Number == -2)	// SQL Server does not respond within the specified time.
			{
				if(selectedLanguage == "en"){strMessage = "SQL Server did not respond within the specified time.";}
				else if(selectedLanguage == "no"){strMessage = "SQL Server reagerte ikke innen den angitte tiden.";}
				else if(selectedLanguage == "de"){strMessage = "SQL Server reagerede ikke inden for den angivne tid.";}
				else if(selectedLanguage == "fi"){strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";}
				else {strMessage = "SQL Server svarade inte inom angiven tid.";}
			}
			else if(e.Number == 229 || e.Number == 230 || e.Number == 300)
			{
				// Both start empty, and which of them get filled decides which of the three
				// sentence shapes below is used.
				string action = "";
				string subject = "";
				// Takes the first mainDatabaseTable entry whose Name occurs anywhere in the server
				// message and uses its ShowName. This is a substring test, so array order decides
				// which entry wins when one table name contains another.
				for(Int16 a=0; a<mainDatabaseTable.Length; a++)
				{
					if(e.Message.Contains(mainDatabaseTable[a].Name))
					{
						subject = mainDatabaseTable[a].ShowName;
						break;
					}
				}
				// The upper-cased message is tested for SELECT, UPDATE, INSERT and DELETE in that
				// order, and the first keyword found sets the verb. A message that contains both
				// SELECT and DELETE therefore gets the select verb.
				if(e.Message.ToUpper().Contains("SELECT") == true)
				{
					if(selectedLanguage == "en"){action = "select";}
					else if(selectedLanguage == "no"){action = "hente";}
					else if(selectedLanguage == "de"){action = "hente";}
					else if(selectedLanguage == "fi"){action = "hakea";}
					else {action = "hämta";}
				}
				else if(e.Message.ToUpper().Contains("UPDATE") == true)
				{
					if(selectedLanguage == "en"){action = "update";}
					else if(selectedLanguage == "no"){action = "endre";}
					else if(selectedLanguage == "de"){action = "ændre";}
					else if(selectedLanguage == "fi"){action = "muuttaa";}
					else {action = "ändra";}
				}
				else if(e.Message.ToUpper().Contains("INSERT") == true)
				{
					if(selectedLanguage == "en"){action = "insert";}
					else if(selectedLanguage == "no"){action = "sette inn";}
					else if(selectedLanguage == "de"){action = "indsætte";}
					else if(selectedLanguage == "fi"){action = "lisätä";}
					else {action = "sätta in";}
				}
				else if(e.Message.ToUpper().Contains("DELETE") == true)
				{
					if(selectedLanguage == "en"){action = "delete";}
					else if(selectedLanguage == "no"){action = "slette";}
					else if(selectedLanguage == "de"){action = "slette";}
					else if(selectedLanguage == "fi"){action = "poistaa";}
					else {action = "ta bort";}
				}
				// Example in English: action "update" and ShowName "Customers" give "The SQL user
				// has no permission to update Customers". The header block below then puts the
				// general sentence and a blank line in front of it.
				if(action != "" && subject != "")
				{
					if(selectedLanguage == "en"){strMessage = "The SQL user has no permission to " + action + " " + 
						subject;}
					else if(selectedLanguage == "no"){strMessage = "SQL-brukeren har ingen tillatelse til å " + 
						action + " " + subject;}
					else if(selectedLanguage == "de"){strMessage = "SQL-brugeren har ingen tilladelse til å " + 
						action + " " + subject;}
					else if(selectedLanguage == "fi"){strMessage = "SQL-käyttäjälle ei ole lupaa " + 
						action + " " + subject;}
					else {strMessage = "SQL användaren saknar behörighet att " + 
						action + " " + subject;}
				}
				else if(action != "" && subject == "")
				{
					if(selectedLanguage == "en"){strMessage = "The SQL user has no permission to " + action + 
						" okänt object";}
					else if(selectedLanguage == "no"){strMessage = "SQL-brukeren har ingen tillatelse til å " + 
						action + " okänt object";}
					else if(selectedLanguage == "de"){strMessage = "SQL-brugeren har ingen tilladelse til å " + 
						action + " okänt object";}
					else if(selectedLanguage == "fi"){strMessage = "SQL-käyttäjälle ei ole lupaa " + 
						action + " okänt object";}
					else {strMessage = "SQL användaren saknar behörighet att " + action + " okänt object";}
				}
				else if(action == "" && subject != "")
				{
					if(selectedLanguage == "en"){strMessage = "The SQL user lacks permission to perform action for " + 
						subject;}
					else if(selectedLanguage == "no"){strMessage = "SQL-brukeren mangler tillatelse til å utføre " + 
						"handling for " + subject;}
					else if(selectedLanguage == "de"){strMessage = "SQL-bruger mangler tilladelse til at udføre " + 
						"handling for " + subject;}
					else if(selectedLanguage == "fi"){strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + subject;}
					else {strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + subject;}
				}
				// strMessage is still empty here only when neither an action nor a subject was
				// found. In that case the else branch shows the header sentence on its own.
				if(strMessage != "")
				{
					if(selectedLanguage == "en"){strMessage = "No permission to the database." + "\r\n\r\n" + 
						strMessage;}
					else if(selectedLanguage == "no"){strMessage = "Ingen tillatelse til databasen." + "\r\n\r\n" + 
						strMessage;}
					else if(selectedLanguage == "de"){strMessage = "Ingen tilladelse til databasen." + "\r\n\r\n" + 
						strMessage;}
					else if(selectedLanguage == "fi"){strMessage = "Tietokannasta ei ole lupaa." + "\r\n\r\n" + 
						strMessage;}
					else {strMessage = "Ingen behörighet till databasen." + "\r\n\r\n" + 
						strMessage;}
				}
				else
				{
					if(selectedLanguage == "en"){strMessage = "No permission to the database.";}
					else if(selectedLanguage == "no"){strMessage = "Ingen tillatelse til databasen.";}
					else if(selectedLanguage == "de"){strMessage = "Ingen tilladelse til databasen.";}
					else if(selectedLanguage == "fi"){strMessage = "Tietokannasta ei ole lupaa.";}
					else {strMessage = "Ingen behörighet till databasen.";}
				}
			}
			else if(e.Number == 4064)
			{
				if(selectedLanguage == "en"){strMessage = "Could not connect to database because login was denied.";}
				else if(selectedLanguage == "no"){strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";}
				else if(selectedLanguage == "de"){strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";}
				else if(selectedLanguage == "fi"){strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";}
				else {strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";}
			}
			else if(e.Number == 262)
			{
				if(selectedLanguage == "en"){strMessage = "No permission to the database.";}
				else if(selectedLanguage == "no"){strMessage = "Ingen tillatelse til databasen.";}
				else if(selectedLanguage == "de"){strMessage = "Ingen tilladelse til databasen.";}
				else if(selectedLanguage == "fi"){strMessage = "Tietokannasta ei ole lupaa.";}
				else {strMessage = "Ingen behörighet till databasen.";}
			}
			else if(e.Number == 2)
			{
				if(selectedLanguage == "en"){strMessage = "SQL Server is not available. This may be because the " + 
					"connection to SQL Server is missing or the settings for the connection to the database are " + 
					"incorrect.";}
				else if(selectedLanguage == "no"){strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at " + 
					"forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";}
				else if(selectedLanguage == "de"){strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at " + 
					"forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er " + 
					"forkerte.";}
				else if(selectedLanguage == "fi"){strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, " + 
					"että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";}
				else {strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till " + 
					"SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";}
			}
			else if(e.Number == 911)
			{
				if(selectedLanguage == "en"){strMessage = "The specified database does not exist. Make sure the " + 
					"correct name of the database is specified under database connection settings.";}
				else if(selectedLanguage == "no"){strMessage = "Den angitte databasen eksisterer ikke. Kontroller at " + 
					"riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";}
				else if(selectedLanguage == "de"){strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";}
				else if(selectedLanguage == "fi"){strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";}
				else {strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven " + 
					"under inställningar för databasanslutningen.";}
			}
			else if(e.Number == 1038)
			{
				// Number 1038 gets exactly the same text as 911.
				if(selectedLanguage == "en"){strMessage = "The specified database does not exist. Make sure the " + 
					"correct name of the database is specified under database connection settings.";}
				else if(selectedLanguage == "no"){strMessage = "Den angitte databasen eksisterer ikke. Kontroller at " + 
					"riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";}
				else if(selectedLanguage == "de"){strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";}
				else if(selectedLanguage == "fi"){strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";}
				else {strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven " + 
					"under inställningar för databasanslutningen.";}
			}
			else if(e.Number == 3201)
			{
				if(selectedLanguage == "en"){strMessage = "The operation was canceled because one of the paths or " + 
					"filenames is invalid. Verify that the filename is correctly entered and that the path is " + 
					"available.";}
				else if(selectedLanguage == "no"){strMessage = "Operasjonen ble kansellert fordi en av filbanene " + 
					"eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er " + 
					"tilgjengelig.";}
				else if(selectedLanguage == "de"){strMessage = "Operationen blev annulleret, fordi en af filstierne " + 
					"eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er " + 
					"tilgængelig.";}
				else if(selectedLanguage == "fi"){strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista " + 
					"tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että " + 
					"polku on käytettävissä.";}
				else {strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. " + 
					"Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";}
			}
			else if(e.Number == 15151)
			{
				if(selectedLanguage == "en"){strMessage = "The SQL user lacks permission to perform the operation.";}
				else if(selectedLanguage == "no"){strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";}
				else if(selectedLanguage == "de"){strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";}
				else if(selectedLanguage == "fi"){strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";}
				else {strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";}
			}
			else if(e.Number == 8152)
			{
				if(selectedLanguage == "en"){strMessage = "A text field contains more characters than the allowed number of characters.";}
				else if(selectedLanguage == "no"){strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";}
				else if(selectedLanguage == "de"){strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";}
				else if(selectedLanguage == "fi"){strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";}
				else {strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";}
			}
			else
			{
				// Any number not matched above lands here. The raw number and server message still
				// reach the dialog and the log, so nothing is lost.
				if(selectedLanguage == "en"){strMessage = "An error occurred while connecting to the database. See the error log for more information.";}
				else if(selectedLanguage == "no"){strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";}
				else if(selectedLanguage == "de"){strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";}
				else if(selectedLanguage == "fi"){strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";}
				else {strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";}
			}
			if(showMessage == true)
			{
				// Hands this form's four autoScale values to the dialog. It puts the translated
				// text in labelMessage1 and the raw "number: message" text in textBoxMessage, and
				// ShowDialog blocks until the user closes the dialog.
				SQLError SQLErrorform = new SQLError();
				SQLErrorform.autoScaleRatioX = autoScaleRatioX;
				SQLErrorform.autoScaleRatioY = autoScaleRatioY;
				SQLErrorform.autoScaleExtraX = autoScaleExtraX;
				SQLErrorform.autoScaleExtraY = autoScaleExtraY;
				SQLErrorform.labelMessage1.Text = strMessage;
				SQLErrorform.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				SQLErrorform.ShowDialog();
			}
			// Logging runs whether or not the dialog was shown. The translated text and the raw
			// number and message are stored as separate arguments.
			var dateTime = DateTime.Now;
			SaveErrorLogEntry(dateTime,strMessage,e.Number + ": " + e.Message);
			return false;
		}
		/// <summary>
		/// Shorthand that always shows the dialog. Every catch block in this file calls this
		/// overload.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return SqlExceptionError(e, true);
		}

		/// <summary>
		/// Escapes a value for a single-quoted SQL literal in the queued history batch. Quotes are
		/// doubled, and braces are doubled because HistoryInsertSqlQuery passes the whole batch
		/// through string.Format. Null becomes "". Example: it's {a} becomes it''s {{a}}, and after
		/// Format the server receives 'it''s {a}'.
		/// </summary>
		private static string HistorySqlText(string value)
		{
			return (value ?? "").Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
		}

		/// <summary>
		/// Creates the parent History row for one change to row tableID of tableName and returns
		/// its identity as text, which the typed HistoryAdd methods take as historyID. The result
		/// is "" both when the insert fails (after the error is shown) and when no row comes back,
		/// so callers should treat "" as no history ID.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string historyID = "";
			System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				string queryText = "";
				// All values are passed as parameters. The batch ends with a SELECT of @@identity,
				// so the same ExecuteReader call returns the new row's identity under the alias
				// IdentityNo8.
				queryText = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + 
							"True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				// The query text holds no format placeholders, so string.Format with Name returns
				// it unchanged.
				command.CommandText = string.Format(queryText, Name);
				command.Parameters.AddWithValue("@TableName", tableName ?? "");
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
				// loggedInUser must be set here, because only a null UserName is replaced by "".
				command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				connection.Open();
				SqlDataReader myReader = command.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					historyID = myReader["IdentityNo8"].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				// The finally block closes the connection on success, on a caught SqlException and
				// when the early return "" leaves the try.
				connection.Close();
			}
			return historyID;
		}
		/// <summary>
		/// Reads the current value of columnName for the row and queues a HistoryFloat insert
		/// holding that database value when it differs numerically from compareValue. Returns true
		/// only when something was queued; false means there was no change or a SQL error occurred.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			string dbValue = "";
			try
			{
				System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				string queryText = "";
				// Table and column names are spliced into the SQL text, and only the ID is a
				// parameter. The key column is tableName plus "ID": tableName "Invoice" and
				// columnName "Amount" give "SELECT Amount FROM Invoice WHERE InvoiceID =
				// @TableID". Both names must therefore be usable as bare identifiers.
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				command.CommandText = string.Format(queryText, Name);
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				connection.Open();
				SqlDataReader myReader = command.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					// When no row matches, dbValue stays "".
					dbValue = myReader[columnName].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				connection.Close();
			}
			// Commas become dots on both sides before GetDoubleFromString. A database value "12,5"
			// and a compare value "12.5" therefore both turn into "12.5", compare equal, and
			// nothing is queued.
			if(GetDoubleFromString(dbValue.Replace(",", "."),true) == GetDoubleFromString(compareValue.Replace(",", "."),true))
			{
				return false;
			}
			// Queued statements are joined with " ; " so that HistoryInsertSqlQuery can send them
			// all in one batch.
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The value stored is the one read from the database, with commas turned into dots,
			// not compareValue. For example "12,5" is written as '12.5'. historyID and columnName
			// also go through HistorySqlText.
			strHistorySqlQuery = strHistorySqlQuery + 
				"INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + 
				"True', '" + 
				HistorySqlText(historyID) + "', '" + 
				HistorySqlText(columnName) + "', '"+
				HistorySqlText(dbValue.Replace(",", ".")) + "')";
			return true;
		}
		/// <summary>
		/// Same flow as HistoryAddFloat, but the comparison is on text. The database value's
		/// ToString is compared with compareValue with its surrounding spaces trimmed, so " 7 "
		/// matches "7", while "07" against "7" queues a HistoryInt row.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			string dbValue = "";
			try
			{
				System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				string queryText = "";
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				command.CommandText = string.Format(queryText, Name);
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				connection.Open();
				SqlDataReader myReader = command.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					dbValue = myReader[columnName].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				connection.Close();
			}
			if(dbValue == compareValue.Trim())
			{
				return false;
			}
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			strHistorySqlQuery = strHistorySqlQuery + 
				"INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + 
				"True', '" + 
				HistorySqlText(historyID) + "', '" + 
				HistorySqlText(columnName) + "', '"+
				HistorySqlText(dbValue) + "')";
			return true;
		}
		/// <summary>
		/// Same flow for date columns. A NULL column returns false before any comparison, and that
		/// return inside try still closes the connection through finally.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			DateTime dbValue = DateTime.Now;
			try
			{
				System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				string queryText = "";
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				command.CommandText = string.Format(queryText, Name);
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				connection.Open();
				SqlDataReader myReader = command.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					if(myReader[columnName] == DBNull.Value)
					{
						return false;
					}
					// The column value is turned into text and parsed back with
					// Convert.ToDateTime, which uses the current culture. The comparison below is
					// exact, so a difference in the time of day alone counts as a change.
					dbValue = Convert.ToDateTime(myReader[columnName].ToString());
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				connection.Close();
			}
			if(dbValue == compareValue)
			{
				return false;
			}
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			strHistorySqlQuery = strHistorySqlQuery + 
				"INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + 
				"True', '" + 
				HistorySqlText(historyID) + "', '" + 
				HistorySqlText(columnName) + "', '"+
				HistorySqlText(ConvertToSqlDate(dbValue)) + "')";
			return true;
		}
		/// <summary>
		/// Queues the old text in one of several HistoryNvarchar tables, chosen by the text's
		/// length. The comparison with compareValue is an exact, case-sensitive string match, so
		/// "abc" against "ABC" is recorded as a change.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			string dbValue = "";
			try
			{
				System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				string queryText = "";
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				command.CommandText = string.Format(queryText, Name);
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				connection.Open();
				SqlDataReader myReader = command.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					dbValue = myReader[columnName].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				connection.Close();
			}
			if(dbValue == compareValue)
			{
				return false;
			}
			string dbTable ="";
			// Length bands: 0 goes to HistoryNvarchar0, 1 to 29 to HistoryNvarchar30, 30 to 99 to
			// HistoryNvarchar100, 100 to 299 to HistoryNvarchar300, 300 to 1999 to
			// HistoryNvarchar2000, and 2000 or more to HistoryNvarchar4000. Example: a
			// 150-character value goes to HistoryNvarchar300.
			if(dbValue.Length >= 2000)
				{dbTable = "HistoryNvarchar4000";}
			else if(dbValue.Length >= 300)
				{dbTable = "HistoryNvarchar2000";}
			else if(dbValue.Length >= 100)
				{dbTable = "HistoryNvarchar300";}
			else if(dbValue.Length >= 30)
				{dbTable = "HistoryNvarchar100";}
			else if(dbValue.Length >= 1)
				{dbTable = "HistoryNvarchar30";}
			else if(dbValue.Length <= 0)
				{dbTable = "HistoryNvarchar0";}
			else
				{return false;}
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			strHistorySqlQuery = strHistorySqlQuery + 
				"INSERT INTO [" + dbTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + 
				"True', '" + 
				HistorySqlText(historyID) + "', '" +
				HistorySqlText(columnName) + "', '" + HistorySqlText(dbValue) + "')";
			return true;
		}
		/// <summary>
		/// Reads the column as text. It queues a HistoryBoolean row holding that text, for example
		/// 'True' when compareValue is false, only when the parsed value differs from compareValue.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			string dbValue = "";
			try
			{
				System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				string queryText = "";
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				command.CommandText = string.Format(queryText, Name);
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				connection.Open();
				SqlDataReader myReader = command.ExecuteReader();
				if(myReader.HasRows)
				{
					myReader.Read();
					dbValue = myReader[columnName].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				connection.Close();
			}
			// The "" test comes first because a missing row or a NULL column (whose ToString is
			// empty) leaves dbValue empty, and Convert.ToBoolean would throw a FormatException on
			// an empty string.
			if(dbValue == "" || Convert.ToBoolean(dbValue) == compareValue)
			{
				return false;
			}
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			strHistorySqlQuery = strHistorySqlQuery + 
				"INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + 
				"True', '" + 
				HistorySqlText(historyID) + "', '" + 
				HistorySqlText(columnName) + "', '"+
				HistorySqlText(dbValue) + "')";
			return true;
		}
		/// <summary>
		/// Sends every statement queued by the typed HistoryAdd methods as one command. Returns
		/// true on success, and false when nothing was queued or the server rejected the batch.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			if(strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
				command.Connection = connection;
				command.CommandType = System.Data.CommandType.Text;
				// string.Format turns the braces doubled by HistorySqlText back into single ones
				// before the text reaches the server.
				command.CommandText = string.Format(strHistorySqlQuery, Name);
				connection.Open();
				int insertCheck = command.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				// The queue is emptied in finally, so after an error the queued entries are
				// dropped rather than kept for a retry, and the next typed HistoryAdd call starts
				// a new batch.
				strHistorySqlQuery = "";
				connection.Close();
			}
			return true;
		}
		#endregion
	}
}
