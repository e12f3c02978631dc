/*
 * Turns SQL Server exceptions into localized messages and records which old column values change
 * before a row is updated. SqlExceptionError maps the exception's Number to a message in the
 * language chosen by selectedLanguage, can show it in a SQLError dialog, and always writes it to
 * the error log. The history methods use one shared field, strHistorySqlQuery, and are called in
 * order. HistoryAdd first inserts the History header row and returns its identity. Each typed
 * HistoryAdd* method then reads the stored value and, if it differs from the new one, appends an
 * INSERT for the old value to that field. HistoryInsertSqlQuery finally runs the whole batch in
 * one command and empties the field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Management;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class AddOrder : Form
	{

		/// <summary>
		/// Always returns false, so a caller's catch block can return its result as a failure
		/// value. Every branch below chooses text by the selectedLanguage code, and any code other
		/// than en, no, de or fi falls through to the last else.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage) {
			
			// ProcessStop runs before any message is built, so it still runs when showMessage is
			// false.
			ProcessStop();
			
			string strMessage = "";

			// Each Number branch fixes the user-facing text, and the exception's own Message is
			// kept separately for the details box and the log.
			if(e.Number == 15350){
				if(selectedLanguage == "en"){
					strMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}else if(selectedLanguage == "no"){
					strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}else if(selectedLanguage == "de"){
					strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}else{
					strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}else if(e.Number == -2){
				if(selectedLanguage == "en"){
					strMessage = "SQL Server did not respond within the specified time.";
				}else if(selectedLanguage == "no"){
					strMessage = "SQL Server reagerte ikke innen den angitte tiden.";
				}else if(selectedLanguage == "de"){
					strMessage = "SQL Server reagerede ikke inden for den angivne tid.";
				}else if(selectedLanguage == "fi"){
					strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}else{
					strMessage = "SQL Server svarade inte inom angiven tid.";
				}
			}else if(e.Number == 229 || e.Number == 230 || e.Number == 300){
				string strSQLkommando = "";
				string tableShowName = "";
				
				// Finds the first mainDatabaseTable entry whose Name appears anywhere in the
				// server message and uses its ShowName. When one table name is contained in
				// another, the order of the array decides which one is reported. If nothing
				// matches, tableShowName stays empty.
				for(short i = 0; i < mainDatabaseTable.Length; i++){
					if(e.Message.Contains(mainDatabaseTable[i].Name)){
						tableShowName = mainDatabaseTable[i].ShowName;
						break;
					}
				}
				
				// ToUpper makes the keyword search case-insensitive, and the checks run in the
				// order SELECT, UPDATE, INSERT, DELETE, so the first keyword found sets the verb.
				// If none is found, strSQLkommando stays empty.
				if(e.Message.ToUpper().Contains("SELECT") == true){
					if(selectedLanguage == "en"){
						strSQLkommando = "select";
					}else if(selectedLanguage == "no"){
						strSQLkommando = "hente";
					}else if(selectedLanguage == "de"){
						strSQLkommando = "hente";
					}else if(selectedLanguage == "fi"){
						strSQLkommando = "hakea";
					}else{
						strSQLkommando = "hämta";
					}
				}else if(e.Message.ToUpper().Contains("UPDATE") == true){
					if(selectedLanguage == "en"){
						strSQLkommando = "update";
					}else if(selectedLanguage == "no"){
						strSQLkommando = "endre";
					}else if(selectedLanguage == "de"){
						strSQLkommando = "ændre";
					}else if(selectedLanguage == "fi"){
						strSQLkommando = "muuttaa";
					}else{
						strSQLkommando = "ändra";
					}
				}else if(e.Message.ToUpper().Contains("INSERT") == true){
					if(selectedLanguage == "en"){
						strSQLkommando = "insert";
					}else if(selectedLanguage == "no"){
						strSQLkommando = "sette inn";
					}else if(selectedLanguage == "de"){
						strSQLkommando = "indsætte";
					}else if(selectedLanguage == "fi"){
						strSQLkommando = "lisätä";
					}else{
						strSQLkommando = "sätta in";
					}
				}else if(e.Message.ToUpper().Contains("DELETE") == true){
					if(selectedLanguage == "en"){
						strSQLkommando = "delete";
					}else if(selectedLanguage == "no"){
						strSQLkommando = "slette";
					}else if(selectedLanguage == "de"){
						strSQLkommando = "slette";
					}else if(selectedLanguage == "fi"){
						strSQLkommando = "poistaa";
					}else{
						strSQLkommando = "ta bort";
					}
					
				}
				
				// Three combinations give a detail line: verb and table, verb only, or table only.
				// When neither is known, strMessage stays empty and only the short header below is
				// used.
				if(strSQLkommando != "" && tableShowName != ""){
					if(selectedLanguage == "en"){
						strMessage = "The SQL user has no permission to " + strSQLkommando + " " + tableShowName;
					}else if(selectedLanguage == "no"){
						strMessage = "SQL-brukeren har ingen tillatelse til å " + strSQLkommando + " " + tableShowName;
					}else if(selectedLanguage == "de"){
						strMessage = "SQL-brugeren har ingen tilladelse til å " + strSQLkommando + " " + tableShowName;
					}else if(selectedLanguage == "fi"){
						strMessage = "SQL-käyttäjälle ei ole lupaa " + strSQLkommando + " " + tableShowName;
					}else{
						strMessage = "SQL användaren saknar behörighet att " + strSQLkommando + " " + tableShowName;
					}
				}else if(strSQLkommando != "" && tableShowName == ""){
					if(selectedLanguage == "en"){
						strMessage = "The SQL user has no permission to " + strSQLkommando + " okänt object";
					}else if(selectedLanguage == "no"){
						strMessage = "SQL-brukeren har ingen tillatelse til å " + strSQLkommando + " okänt object";
					}else if(selectedLanguage == "de"){
						strMessage = "SQL-brugeren har ingen tilladelse til å " + strSQLkommando + " okänt object";
					}else if(selectedLanguage == "fi"){
						strMessage = "SQL-käyttäjälle ei ole lupaa " + strSQLkommando + " okänt object";
					}else{
						strMessage = "SQL användaren saknar behörighet att " + strSQLkommando + " okänt object";
					}
				}else if(strSQLkommando == "" && tableShowName != ""){
					if(selectedLanguage == "en"){
						strMessage = "The SQL user lacks permission to perform action for " + tableShowName;
					}else if(selectedLanguage == "no"){
						strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableShowName;
					}else if(selectedLanguage == "de"){
						strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + tableShowName;
					}else if(selectedLanguage == "fi"){
						strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableShowName;
					}else{
						strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + tableShowName;
					}
				}
						
				// A detail line gets the header placed in front of it with a blank line between.
				// For example, SELECT on a matched table gives "No permission to the database."
				// then an empty line, then "The SQL user has no permission to select " and the
				// ShowName.
				if(strMessage != ""){
					if(selectedLanguage == "en"){
						strMessage = "No permission to the database.\r\n\r\n" + strMessage;
					}else if(selectedLanguage == "no"){
						strMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strMessage;
					}else if(selectedLanguage == "de"){
						strMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strMessage;
					}else if(selectedLanguage == "fi"){
						strMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMessage;
					}else{
						strMessage = "Ingen behörighet till databasen.\r\n\r\n" + strMessage;
					}
				}else{
					if(selectedLanguage == "en"){
						strMessage = "No permission to the database.";
					}else if(selectedLanguage == "no"){
						strMessage = "Ingen tillatelse til databasen.";
					}else if(selectedLanguage == "de"){
						strMessage = "Ingen tilladelse til databasen.";
					}else if(selectedLanguage == "fi"){
						strMessage = "Tietokannasta ei ole lupaa.";
					}else{
						strMessage = "Ingen behörighet till databasen.";
					}
				}
						
			}else if(e.Number == 4064){
				if(selectedLanguage == "en"){
					strMessage = "Could not connect to database because login was denied.";
				}else if(selectedLanguage == "no"){
					strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}else if(selectedLanguage == "de"){
					strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}else{
					strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}else if(e.Number == 262){
				if(selectedLanguage == "en"){
					strMessage = "No permission to the database.";
				}else if(selectedLanguage == "no"){
					strMessage = "Ingen tillatelse til databasen.";
				}else if(selectedLanguage == "de"){
					strMessage = "Ingen tilladelse til databasen.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Tietokannasta ei ole lupaa.";
				}else{
					strMessage = "Ingen behörighet till databasen.";
				}
			
			}else if(e.Number == 2){
				if(selectedLanguage == "en"){
					strMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}else if(selectedLanguage == "no"){
					strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}else if(selectedLanguage == "de"){
					strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}else if(selectedLanguage == "fi"){
					strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}else{
					strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}else if(e.Number == 911){
				if(selectedLanguage == "en"){
					strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}else if(selectedLanguage == "no"){
					strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}else if(selectedLanguage == "de"){
					strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}else{
					strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}else if(e.Number == 1038){
				if(selectedLanguage == "en"){
					strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}else if(selectedLanguage == "no"){
					strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}else if(selectedLanguage == "de"){
					strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}else{
					strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}else if(e.Number == 3201){
				if(selectedLanguage == "en"){
					strMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}else if(selectedLanguage == "no"){
					strMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}else if(selectedLanguage == "de"){
					strMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}else{
					strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}else if(e.Number == 15151){
				if(selectedLanguage == "en"){
					strMessage = "The SQL user lacks permission to perform the operation.";
				}else if(selectedLanguage == "no"){
					strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}else if(selectedLanguage == "de"){
					strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}else if(selectedLanguage == "fi"){
					strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}else{
					strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}else if(e.Number == 8152){
				if(selectedLanguage == "en"){
					strMessage = "A text field contains more characters than the allowed number of characters.";
				}else if(selectedLanguage == "no"){
					strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}else if(selectedLanguage == "de"){
					strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}else{
					strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}else{
				if(selectedLanguage == "en"){
					strMessage = "An error occurred while connecting to the database. See the error log for more information.";
				}else if(selectedLanguage == "no"){
					strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}else if(selectedLanguage == "de"){
					strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}else if(selectedLanguage == "fi"){
					strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}else{
					strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}

			// The dialog is scaled with the form's own auto-scale ratios and extras so it matches
			// this window. It shows the localized text next to the raw "Number: Message".
			if(showMessage == true){
				SQLError errorForm = new SQLError();
				errorForm.autoScaleRatioX = autoScaleRatioX;
				errorForm.autoScaleRatioY = autoScaleRatioY;
				errorForm.autoScaleExtraX = autoScaleExtraX;
				errorForm.autoScaleExtraY = autoScaleExtraY;

				errorForm.labelMessage1.Text = strMessage;
				
				int no = e.Number;
				errorForm.textBoxMessage.Text = no.ToString() + ": " + e.Message;

				errorForm.ShowDialog();
			}
			
			
			// The entry is written to the log whether or not the dialog was shown, with the
			// localized text and the raw number and message as separate fields.
			SaveErrorLogEntry(DateTime.Now, strMessage, e.Number + ": " + e.Message);

			return false;
		}
		
		/// <summary>
		/// Shortcut that always shows the dialog. The history methods below use this overload.
		/// </summary>
		private bool SqlExceptionError(SqlException e) {
			
			return SqlExceptionError(e, true);
		}

		
		/// <summary>
		/// Inserts one History header row for a change to the row given by tableName and tableID.
		/// It returns the new identity as a string, for use as historyID by the HistoryAdd*
		/// methods. It returns "" if the insert fails or no row is read back.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID) {
			
			string strHistoryID = "";
			
			SqlConnection connection = new SqlConnection();
			// The SqlConnection created on the line above is replaced at once by the one
			// ConnectToDatabase returns for databaseConnection2. The finally block closes it on
			// every path.
			connection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand command = new SqlCommand();
				command.Connection  = connection;
				command.CommandType = CommandType.Text;
				string SQLQuery  = "";
				
				// Active is written as the literal 'True'. The trailing select @@identity in the
				// same batch returns the new History key as column IdentityNo8, which the reader
				// below picks up.
				SQLQuery  = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('";
				SQLQuery += "True', ";
				SQLQuery += "@TableName, ";
				SQLQuery += "@TableID, ";
				SQLQuery += "@DateCreated, ";
				SQLQuery += "@UserCreated";
				SQLQuery += "); select @@identity as IdentityNo8";
				
				command.Parameters.AddWithValue("@TableName", tableName ?? "");
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				// The timestamp goes through ConvertToSqlDateTime, and any null argument is sent
				// as an empty string rather than left unset. UserCreated comes from loggedInUser.
				command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
				command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				
				command.CommandText = string.Format(SQLQuery, Name);
				connection.Open();
				
				SqlDataReader executeReader = command.ExecuteReader();
				if(executeReader.HasRows){
					executeReader.Read();
					strHistoryID = executeReader["IdentityNo8"].ToString();
				}
			}
			catch (SqlException e) {
				// The error is shown and logged, then "" is returned, so callers must treat an
				// empty ID as failure before queuing detail rows.
				SqlExceptionError(e);
				
				return "";
			}
			finally {
				connection.Close();
			}
			
			return strHistoryID;
		}
		
		/// <summary>
		/// Reads the current value of columnName for this row and compares it numerically with
		/// compareValue. If they differ, it appends an INSERT of the old value into HistoryFloat to
		/// strHistorySqlQuery. It returns true only when something was queued. Nothing is executed
		/// here.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			
			string oldValue = "";
			try {
				SqlCommand command = new SqlCommand();
				command.Connection  = connection;
				command.CommandType = CommandType.Text;
				string SQLQuery  = "";
				
				// Column and table names are joined into the text directly, and only the key is a
				// parameter. The key column is taken to be tableName plus "ID", so the table must
				// follow that naming.
				SQLQuery  = "SELECT " + columnName;
				SQLQuery += " FROM " + tableName;
				SQLQuery += " WHERE " + tableName + "ID = @TableID";
				
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				
				command.CommandText = string.Format(SQLQuery, Name);
				connection.Open();
				
				SqlDataReader executeReader = command.ExecuteReader();
				if(executeReader.HasRows){
					executeReader.Read();
					oldValue = executeReader[columnName].ToString();
				}
			}
			catch (SqlException e) {
				SqlExceptionError(e);
				
				return false;
			}
			finally {
				connection.Close();
			}
			
			// Commas become dots on both sides before parsing, so "12,50" stored and "12.5"
			// entered both read as 12.5 and count as unchanged. When no row is found, oldValue
			// stays "" and goes through the same parse.
			if(GetDoubleFromString(oldValue.Replace(",","."), true) == GetDoubleFromString(compareValue.Replace(",","."), true)){
				return false;
			}
			
			// Entries are separated with " ; " so that HistoryInsertSqlQuery can send the whole
			// list as a single batch.
			if(strHistorySqlQuery != ""){
				strHistorySqlQuery += " ; ";
			}

			// The value is written with a dot as decimal separator, in the same form used for the
			// comparison above.
			strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery +=     "True', '";
			strHistorySqlQuery +=     historyID + "', '";
			strHistorySqlQuery +=     columnName + "', '";
			strHistorySqlQuery +=     oldValue.Replace(",",".") + "')";
			
			return true;
		}
		
		/// <summary>
		/// Same flow as HistoryAddFloat, but the comparison is plain string equality and the old
		/// value goes into HistoryInt.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			
			string oldValue = "";
			try {
				SqlCommand command = new SqlCommand();
				command.Connection  = connection;
				command.CommandType = CommandType.Text;
				string SQLQuery  = "";
				
				SQLQuery  = "SELECT " + columnName;
				SQLQuery += " FROM " + tableName;
				SQLQuery += " WHERE " + tableName + "ID = @TableID";
				
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				
				command.CommandText = string.Format(SQLQuery, Name);
				connection.Open();
				
				SqlDataReader executeReader = command.ExecuteReader();
				if(executeReader.HasRows){
					executeReader.Read();
					oldValue = executeReader[columnName].ToString();
				}
			}
			catch (SqlException e) {
				SqlExceptionError(e);
				
				return false;
			}
			finally {
				connection.Close();
			}
						
			// Only compareValue is trimmed, so a stored "5" equals an entered " 5 ". Any other
			// difference in formatting, such as a leading zero, counts as a change.
			if(oldValue == compareValue.Trim()){
				return false;
			}

			if(strHistorySqlQuery != ""){
				strHistorySqlQuery += " ; ";
			}

			strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery +=     "True', '";
			strHistorySqlQuery +=     historyID + "', '";
			strHistorySqlQuery +=     columnName + "', '";
			strHistorySqlQuery +=     oldValue + "')";
			
			return true;
		}
		
		/// <summary>
		/// Same flow for dates, with the old value written into HistoryDate through
		/// ConvertToSqlDate.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue) {
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			
			// If no row comes back, oldValue keeps the current time, and that is what gets
			// compared and recorded.
			DateTime oldValue = DateTime.Now;
			try {
				SqlCommand command = new SqlCommand();
				command.Connection  = connection;
				command.CommandType = CommandType.Text;
				string SQLQuery  = "";
				
				SQLQuery  = "SELECT " + columnName;
				SQLQuery += " FROM " + tableName;
				SQLQuery += " WHERE " + tableName + "ID = @TableID";
				
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				
				command.CommandText = string.Format(SQLQuery, Name);
				connection.Open();
				
				SqlDataReader executeReader = command.ExecuteReader();
				if(executeReader.HasRows){
					executeReader.Read();
					// A NULL stored date gives no history entry. The return happens inside try, so
					// the finally block still closes the connection.
					if(executeReader[columnName] == DBNull.Value){
						return false;
					}
					oldValue = Convert.ToDateTime(executeReader[columnName].ToString());
				}
			}
			catch (SqlException e) {
				SqlExceptionError(e);
				
				return false;
			}
			finally {
				connection.Close();
			}
						
			// The whole DateTime is compared, so a difference in time of day alone also counts as
			// a change.
			if(oldValue == compareValue){
				return false;
			}

			if(strHistorySqlQuery != ""){
				strHistorySqlQuery += " ; ";
			}

			strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery +=     "True', '";
			strHistorySqlQuery +=     historyID + "', '";
			strHistorySqlQuery +=     columnName + "', '";
			strHistorySqlQuery +=     ConvertToSqlDate(oldValue) + "')";

			return true;
		}
		
		/// <summary>
		/// Same flow for text. It picks one of several HistoryNvarchar tables by the length of the
		/// old value and quotes that value for the SQL text.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			
			string oldValue = "";
			try {
				SqlCommand command = new SqlCommand();
				command.Connection  = connection;
				command.CommandType = CommandType.Text;
				string SQLQuery  = "";
				
				SQLQuery  = "SELECT " + columnName;
				SQLQuery += " FROM " + tableName;
				SQLQuery += " WHERE " + tableName + "ID = @TableID";
				
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				
				command.CommandText = string.Format(SQLQuery, Name);
				connection.Open();
				
				SqlDataReader executeReader = command.ExecuteReader();
				if(executeReader.HasRows){
					executeReader.Read();
					oldValue = executeReader[columnName].ToString();
				}
			}
			catch (SqlException e) {
				SqlExceptionError(e);
				
				return false;
			}
			finally {
				connection.Close();
			}
						
			// Comparison is exact and case-sensitive, with no trimming.
			if(oldValue == compareValue){
				return false;
			}
			
			string tableNameHistory = "";
			// Lengths are checked from the largest threshold down. For example, 150 characters
			// goes to HistoryNvarchar300, exactly 2000 goes to HistoryNvarchar4000, 1 to 29 goes
			// to HistoryNvarchar30, and an empty old value goes to HistoryNvarchar0.
			if(oldValue.Length >= 2000){
				tableNameHistory = "HistoryNvarchar4000";
			}else if(oldValue.Length >= 300){
				tableNameHistory = "HistoryNvarchar2000";
			}else if(oldValue.Length >= 100){
				tableNameHistory = "HistoryNvarchar300";
			}else if(oldValue.Length >= 30){
				tableNameHistory = "HistoryNvarchar100";
			}else if(oldValue.Length >= 1){
				tableNameHistory = "HistoryNvarchar30";
			}else if(oldValue.Length == 0){
				tableNameHistory = "HistoryNvarchar0";
			}else{
				return false;
			}
			
			if(strHistorySqlQuery != ""){
				strHistorySqlQuery += " ; ";
			}

			strHistorySqlQuery += "INSERT INTO [" + tableNameHistory + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery +=     "True', '";
			strHistorySqlQuery +=     historyID + "', '";
			strHistorySqlQuery +=     columnName + "', '";
			// Each single quote is doubled so that the value stays inside its string literal in
			// the batch. For example, O'Hara is written as O''Hara.
			strHistorySqlQuery +=     oldValue.Replace("'", "''") + "')";

			return true;
		}
		
		/// <summary>
		/// Same flow for bit columns, with the old value written into HistoryBoolean as the text
		/// the reader returned.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue) {
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			
			string oldValue = "";
			try {
				SqlCommand command = new SqlCommand();
				command.Connection  = connection;
				command.CommandType = CommandType.Text;
				string SQLQuery  = "";
				
				SQLQuery  = "SELECT " + columnName;
				SQLQuery += " FROM " + tableName;
				SQLQuery += " WHERE " + tableName + "ID = @TableID";
				
				command.Parameters.AddWithValue("@TableID", tableID ?? "");
				
				command.CommandText = string.Format(SQLQuery, Name);
				connection.Open();
				
				SqlDataReader executeReader = command.ExecuteReader();
				if(executeReader.HasRows){
					executeReader.Read();
					oldValue = executeReader[columnName].ToString();
				}
			}
			catch (SqlException e) {
				SqlExceptionError(e);
				
				return false;
			}
			finally {
				connection.Close();
			}
						
			// The empty check comes first, so Convert.ToBoolean never sees "". That happens when
			// no row is found, and also for a NULL value, because DBNull.ToString returns an empty
			// string. Either case records nothing.
			if(oldValue == "" || Convert.ToBoolean(oldValue) == compareValue){
				return false;
			}

			if(strHistorySqlQuery != ""){
				strHistorySqlQuery += " ; ";
			}

			strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery +=     "True', '";
			strHistorySqlQuery +=     historyID + "', '";
			strHistorySqlQuery +=     columnName + "', '";
			strHistorySqlQuery +=     oldValue + "')";

			return true;
		}
		

		
		/// <summary>
		/// Runs every INSERT queued by the HistoryAdd* methods in one command. It returns false
		/// when nothing is queued or the batch fails, and true otherwise.
		/// </summary>
		private bool HistoryInsertSqlQuery() {
			
			// Trim lets a queue that holds only whitespace count as empty, so no round trip is
			// made for it.
			if(strHistorySqlQuery.Trim() == ""){
				return false;
			}
			
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			try {
				SqlCommand command = new SqlCommand();
				command.Connection  = connection;
				command.CommandType = CommandType.Text;
				command.CommandText = strHistorySqlQuery;
				
				connection.Open();
				int iRes = command.ExecuteNonQuery();
			}
			catch (SqlException e) {
				SqlExceptionError(e);
				
				return false;
			}
			finally {
				// The queue is cleared in finally, so it is emptied after a failed batch as well
				// as a successful one, and the next edit starts from an empty list.
				strHistorySqlQuery = "";
				connection.Close();
			}

			return true;
		}



		
	}//class
}//namespace
