/*
 * Turns a SqlException into a localized message for the user and also records changed column
 * values as history. SqlExceptionError picks a text from the error number and selectedLanguage,
 * can show it in an SQLError dialog, always writes it to the error log and returns false. For
 * history, HistoryAdd inserts a History row and returns its identity. That ID goes to the
 * HistoryAdd* methods, which read a column's current value, compare it with compareValue and, only
 * when they differ, append an INSERT of the read value to the shared strHistorySqlQuery.
 * HistoryInsertSqlQuery then runs the queued batch as one command and clears it.
 */
using System;
using System.IO; //DeleteFile
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;
using System.Data.SqlClient;
using System.Drawing; //Font
using System.Globalization; //För CultureInfo och NumberFormatInfo m.m.
using System.Net; //WebClient mm
using System.Management;

namespace Ekonomi
	{
	public partial class DocumentTemplate : Form
		{
		//---------------------------------------------------------------------------------
		//44444444	DATABASE CONFIGURATION BEGIN	44444444	DATABASE CONFIGURATION BEGIN
		//444
		//
		//213499	BEGIN	//Database connections
		//213502	BEGIN	//DatabaseConnection

		bool SqlExceptionError(SqlException e, bool showMessage)
			{
			// ProcessStop runs before any text is built, so it has already happened when the modal
			// dialog below blocks.
			ProcessStop();

			//An error message is displayed to the user
			string messageLongText = "";

			// The chain on e.Number picks one case, and inside each case selectedLanguage picks
			// the text. Any language code other than "en", "no", "de" or "fi" gets the last,
			// Swedish, branch. Numbers with no case fall to the generic text at the end.
			if(e.Number == 15350) //Could not connect to database. This may be due to an incorrect filename for database has been specified.
				{
				if(selectedLanguage == "en") messageLongText = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				else if(selectedLanguage == "no") messageLongText = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				else if (selectedLanguage == "de") messageLongText = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				else if (selectedLanguage == "fi") messageLongText = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				else messageLongText = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			else if(e.Number == -2)
				{
				// Covers e.Number -2, reported to the user as SQL Server not answering within the
				// set time.
				if(selectedLanguage == "en") messageLongText = "SQL Server did not respond within the specified time.";
				else if(selectedLanguage == "no") messageLongText = "SQL Server reagerte ikke innen den angitte tiden.";
				else if (selectedLanguage == "de") messageLongText = "SQL Server reagerede ikke inden for den angivne tid.";
				else if (selectedLanguage == "fi") messageLongText = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				else messageLongText = "SQL Server svarade inte inom angiven tid.";
				}
			else if(e.Number == 229 || e.Number == 230 || e.Number == 300) //13 = Syntax error || 229 = Permission denied || 230 = permission denied to select/fetch || 300 = Permission denied on update or delete
				{
				// For the permission numbers, the message is built from two parts: the table's
				// display name and a verb. Either part stays "" when it cannot be found in
				// e.Message.
				string userActionTitle = "";
				string databaseTableName = "";
				short i;

				// The first entry in array order whose Name occurs anywhere in e.Message wins. The
				// check is a case-sensitive substring test, so a name contained in a longer table
				// name also matches.
				for(i = 0; i < mainDatabaseTable.Length; ++i)
					{
					if(e.Message.Contains(mainDatabaseTable[i].Name) == true)
						{
						databaseTableName = mainDatabaseTable[i].ShowName;
						break;
						}
					}

				// The keywords are tried in the order SELECT, UPDATE, INSERT, DELETE on an
				// upper-cased copy of the message, and the first hit decides. A message holding
				// both "select" and "DELETE" is therefore reported as a select.
				if(e.Message.ToUpper().Contains("SELECT") == true) //The SQL user has no permission to select/fetch
					{
					if(selectedLanguage == "en") userActionTitle = "select";
					else if(selectedLanguage == "no") userActionTitle = "hente";
					else if (selectedLanguage == "de") userActionTitle = "hente";
					else if (selectedLanguage == "fi") userActionTitle = "hakea";
					else userActionTitle = "hämta";
					}
				else if(e.Message.ToUpper().Contains("UPDATE") == true) //The SQL user has no permission to update
					{
					if(selectedLanguage == "en") userActionTitle = "update";
					else if(selectedLanguage == "no") userActionTitle = "endre";
					else if (selectedLanguage == "de") userActionTitle = "ændre";
					else if (selectedLanguage == "fi") userActionTitle = "muuttaa";
					else userActionTitle = "ändra";
					}
				else if(e.Message.ToUpper().Contains("INSERT") == true) //The SQL user has no permission to insert
					{
					if(selectedLanguage == "en") userActionTitle = "insert";
					else if(selectedLanguage == "no") userActionTitle = "sette inn";
					else if (selectedLanguage == "de") userActionTitle = "indsætte";
					else if (selectedLanguage == "fi") userActionTitle = "lisätä";
					else userActionTitle = "sätta in";
					}
				else if(e.Message.ToUpper().Contains("DELETE") == true) //The SQL user has no permission to delete
					{
					if(selectedLanguage == "en") userActionTitle = "delete";
					else if(selectedLanguage == "no") userActionTitle = "slette";
					else if (selectedLanguage == "de") userActionTitle = "slette";
					else if (selectedLanguage == "fi") userActionTitle = "poistaa";
					else userActionTitle = "ta bort";
					}

				// With both parts found the sentence names the action and the table. With only the
				// action found, a fixed object text replaces the table. With only the table found,
				// a general action sentence is used.
				if(userActionTitle != "" && databaseTableName != "")
					{
					if(selectedLanguage == "en") messageLongText = "The SQL user has no permission to " + userActionTitle + " " + databaseTableName;
					else if(selectedLanguage == "no") messageLongText = "SQL-brukeren har ingen tillatelse til å " + userActionTitle + " " + databaseTableName;
					else if (selectedLanguage == "de") messageLongText = "SQL-brugeren har ingen tilladelse til å " + userActionTitle + " " + databaseTableName;
					else if (selectedLanguage == "fi") messageLongText = "SQL-käyttäjälle ei ole lupaa " + userActionTitle + " " + databaseTableName;
					else messageLongText = "SQL användaren saknar behörighet att " + userActionTitle + " " + databaseTableName;
					}
				else if(userActionTitle != "" && databaseTableName == "")
					{
					if(selectedLanguage == "en") messageLongText = "The SQL user has no permission to " + userActionTitle + " okänt object";
					else if(selectedLanguage == "no") messageLongText = "SQL-brukeren har ingen tillatelse til å " + userActionTitle + " okänt object";
					else if (selectedLanguage == "de") messageLongText = "SQL-brugeren har ingen tilladelse til å " + userActionTitle + " okänt object";
					else if (selectedLanguage == "fi") messageLongText = "SQL-käyttäjälle ei ole lupaa " + userActionTitle + " okänt object";
					else messageLongText = "SQL användaren saknar behörighet att " + userActionTitle + " okänt object";
					}
				else if(userActionTitle == "" && databaseTableName != "")
					{
					if(selectedLanguage == "en") messageLongText = "The SQL user lacks permission to perform action for " + databaseTableName;
					else if(selectedLanguage == "no") messageLongText = "SQL-brukeren mangler tillatelse til å utføre handling for " + databaseTableName;
					else if (selectedLanguage == "de") messageLongText = "SQL-bruger mangler tilladelse til at udføre handling for " + databaseTableName;
					else if (selectedLanguage == "fi") messageLongText = "SQL-käyttäjälle ei ole oikeutta toimia: " + databaseTableName;
					else messageLongText = "SQL användaren saknar behörighet att utföra åtgärd för " + databaseTableName;
					}
				else if(userActionTitle == "" && databaseTableName != "")
					{
					messageLongText = "";
					}

				// A permission header is put in front of a built sentence. When no sentence could
				// be built, the header alone becomes the message.
				if(messageLongText != "")
					{
					if(selectedLanguage == "en") messageLongText = "No permission to the database.\r\n\r\n" + messageLongText;
					else if(selectedLanguage == "no") messageLongText = "Ingen tillatelse til databasen.\r\n\r\n" + messageLongText;
					else if (selectedLanguage == "de") messageLongText = "Ingen tilladelse til databasen.\r\n\r\n" + messageLongText;
					else if (selectedLanguage == "fi") messageLongText = "Tietokannasta ei ole lupaa.\r\n\r\n" + messageLongText;
					else messageLongText = "Ingen behörighet till databasen.\r\n\r\n" + messageLongText;
					}
				else
					{
					if(selectedLanguage == "en") messageLongText = "No permission to the database.";
					else if(selectedLanguage == "no") messageLongText = "Ingen tillatelse til databasen.";
					else if (selectedLanguage == "de") messageLongText = "Ingen tilladelse til databasen.";
					else if (selectedLanguage == "fi") messageLongText = "Tietokannasta ei ole lupaa.";
					else messageLongText = "Ingen behörighet till databasen.";
					}
				}
			else if(e.Number == 2) //SQL Server does not exist or access denied.
				{
				// Number 2 gets a text that names two causes: a missing connection or wrong
				// connection settings.
				if(selectedLanguage == "en") messageLongText = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				else if(selectedLanguage == "no") messageLongText = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				else if (selectedLanguage == "de") messageLongText = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				else if (selectedLanguage == "fi") messageLongText = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				else messageLongText = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			else if(e.Number == 4064) //Cannot open user default database. Login failed.	//The user has no permission to connect to the database
				{
				// Number 4064 is reported as a refused login.
				if(selectedLanguage == "en") messageLongText = "Could not connect to database because login was denied.";
				else if(selectedLanguage == "no") messageLongText = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				else if (selectedLanguage == "de") messageLongText = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				else if (selectedLanguage == "fi") messageLongText = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				else messageLongText = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			else if(e.Number == 262) //Permission to Create/Show Database denied. / Permission denied in database 'CRM'.		//The user has no permission to connect to the database
				{
				// Number 262 gets the same header text as the permission case when no detail was
				// found.
				if(selectedLanguage == "en") messageLongText = "No permission to the database.";
				else if(selectedLanguage == "no") messageLongText = "Ingen tillatelse til databasen.";
				else if (selectedLanguage == "de") messageLongText = "Ingen tilladelse til databasen.";
				else if (selectedLanguage == "fi") messageLongText = "Tietokannasta ei ole lupaa.";
				else messageLongText = "Ingen behörighet till databasen.";
				}
			else if(e.Number == 911) //Database does not exist.
				{
				// Numbers 911 and 1038 show the same text about a database that does not exist.
				if(selectedLanguage == "en") messageLongText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				else if(selectedLanguage == "no") messageLongText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				else if (selectedLanguage == "de") messageLongText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				else if (selectedLanguage == "fi") messageLongText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				else messageLongText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			else if(e.Number == 1038) //Cannot use the special principal 'dbo'.
				{
				if(selectedLanguage == "en") messageLongText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				else if(selectedLanguage == "no") messageLongText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				else if (selectedLanguage == "de") messageLongText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				else if (selectedLanguage == "fi") messageLongText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				else messageLongText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			else if(e.Number == 3201) //Cannot open backup device. Operating system error 3(The system cannot find the path specified.).
				{
				// Number 3201 is reported as a bad path or file name.
				if(selectedLanguage == "en") messageLongText = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				else if(selectedLanguage == "no") messageLongText = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				else if (selectedLanguage == "de") messageLongText = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				else if (selectedLanguage == "fi") messageLongText = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				else messageLongText = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			else if(e.Number == 15151) //Cannot open database requested by the login.
				{
				// Number 15151 is reported as a missing right to perform the operation.
				if(selectedLanguage == "en") messageLongText = "The SQL user lacks permission to perform the operation.";
				else if(selectedLanguage == "no") messageLongText = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				else if (selectedLanguage == "de") messageLongText = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				else if (selectedLanguage == "fi") messageLongText = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				else messageLongText = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			else if(e.Number == 8152) //String or binary data would be truncated. The statement has been terminated.
				{
				// Number 8152 is reported as a text field that is too long.
				if(selectedLanguage == "en") messageLongText = "A text field contains more characters than the allowed number of characters.";
				else if(selectedLanguage == "no") messageLongText = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				else if (selectedLanguage == "de") messageLongText = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				else if (selectedLanguage == "fi") messageLongText = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				else messageLongText = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			else
				{
				// Any other number gets a generic text that points to the error log, where the raw
				// number and message are written below.
				if(selectedLanguage == "en") messageLongText = "An error occurred while connecting to the database. See the error log for more information.";
				else if(selectedLanguage == "no") messageLongText = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				else if (selectedLanguage == "de") messageLongText = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				else if (selectedLanguage == "fi") messageLongText = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				else messageLongText = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}

			// With showMessage false, nothing is shown but the entry is still logged.
			if(showMessage == true)
				{
				// The dialog gets this form's scaling values, so it scales the same way as the
				// form. It shows the friendly text in its label and "number: raw message" in its
				// text box.
				SQLError sQLError = new SQLError();
				sQLError.autoScaleRatioX = autoScaleRatioX;
				sQLError.autoScaleRatioY = autoScaleRatioY;
				sQLError.autoScaleExtraX = autoScaleExtraX;
				sQLError.autoScaleExtraY = autoScaleExtraY;
				sQLError.labelMessage1.Text = messageLongText;
				sQLError.textBoxMessage.Text = e.Number + ": " + e.Message;
				sQLError.ShowDialog();
				}

			// The log entry is written for every call, whether or not the dialog was shown. It
			// stores the friendly text together with the raw number and message.
			DateTime time = DateTime.Now;
			SaveErrorLogEntry(time, messageLongText, e.Number + ": " + e.Message);

			// The result is always false, so a caller can return it directly as its own failure
			// value.
			return false;
			}
		/// <summary>
		/// This overload always shows the dialog.
		/// </summary>
		bool SqlExceptionError(SqlException e)
			{
			return SqlExceptionError(e, true);
			}
		//
		//213502	END	//DatabaseConnection
		//213501	END	//Database connections
		//
		//213500	BEGIN	//History
		string HistoryAdd(DateTime dateTime, string tableName, string tableID)
			{
			//Returns the History ID for the added History (Historik)

			string historyID = "";

			// The connection object that is created is replaced at once by the one
			// ConnectToDatabase returns for databaseConnection2. That connection is opened below
			// and closed in finally.
			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			try
				{
				SqlCommand mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;

				string queryText = "";
				// Active is written as the literal 'True'. All the other values go in as
				// parameters, and the trailing select returns the new row's identity in the same
				// round trip.
				queryText += "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) ";
				queryText += "VALUES('" + "True" + "', ";
				queryText += "@TableName, ";
				queryText += "@TableID, ";
				queryText += "@DateCreated, ";
				queryText += "@UserCreated); ";
				queryText += "select @@identity as IdentityNo8";

				// queryText has no {0} placeholder, so String.Format returns it unchanged.
				mySqlCommand.CommandText = String.Format(queryText, this.Name);
				// A null argument is sent as DBNull.Value, which stores a NULL instead of failing
				// parameter binding.
				mySqlCommand.Parameters.AddWithValue("@TableName", (object)tableName ?? DBNull.Value);
				mySqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
				mySqlCommand.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(dateTime) ?? DBNull.Value);
				mySqlCommand.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? DBNull.Value);

				mySqlConnection.Open();
				SqlDataReader sqlDataReader;
				sqlDataReader = mySqlCommand.ExecuteReader();
				// If the reader returns no row, historyID stays "", the same value returned on an
				// SQL error.
				if(sqlDataReader.HasRows == true)
					{
					sqlDataReader.Read();
					historyID = sqlDataReader["IdentityNo8"].ToString();
					}
				}
			catch(SqlException e)
				{
				//Felmeddelande och felanmälan hanteras i funktionen SqlExceptionError()
				SqlExceptionError(e);
				// The error is already reported by SqlExceptionError. The finally block still
				// closes the connection before "" reaches the caller.
				return "";
				}
			finally
				{
				mySqlConnection.Close();
				}

			return historyID;
			}
		/// <summary>
		/// Must be called before the row is updated. The value kept is the one read from the
		/// database, not compareValue, so a call made after the update would read the new value and
		/// see no change.
		/// </summary>
		bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
			{
			//Returns true if database value and compareValue (att jämföra med) is unequal.

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			string databaseValue = "";
			try
				{
				SqlCommand mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;

				string queryText;
				// The key column is the table name followed by "ID". For example, tableName
				// "Invoice" and columnName "Amount" give "SELECT Amount FROM Invoice WHERE
				// InvoiceID = @TableID".
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";


				mySqlCommand.CommandText = String.Format(queryText, this.Name);
				mySqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);

				mySqlConnection.Open();
				SqlDataReader sqlDataReader;
				sqlDataReader = mySqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows == true)
					{
					sqlDataReader.Read();
					// ToString turns a NULL into "", and a missing row also leaves "", so both
					// compare as an empty old value.
					databaseValue = sqlDataReader[columnName].ToString();
					}
				}
			catch(SqlException e)
				{
				//Felmeddelande och felanmälan hanteras i funktionen SqlExceptionError()
				SqlExceptionError(e);
				return false;
				}
			finally
				{
				mySqlConnection.Close();
				}

			// Commas are replaced by dots in both strings before each is passed to
			// GetDoubleFromString. The two results are then compared as doubles, not as text.
			if(GetDoubleFromString(databaseValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
				return false;
			else
				{
				// Each queued statement is separated from the previous one by " ; ", so the whole
				// queue can run as one batch.
				if(strHistorySqlQuery != "") strHistorySqlQuery += " ; ";
 				strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
				strHistorySqlQuery += "'" + "True" + "', ";
				strHistorySqlQuery += "'" + historyID + "', ";
				strHistorySqlQuery += "'" + columnName + "', ";
				// The stored value is the database text with commas replaced by dots and single
				// quotes doubled to fit inside the SQL string literal.
				strHistorySqlQuery += "'" + databaseValue.Replace(",", ".").Replace("'", "''") + "')";
				return true;
				}
			}
		/// <summary>
		/// Works like HistoryAddFloat but compares text instead of numbers.
		/// </summary>
		bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
			{
			//Returns true if database value and compareValue (att jämföra med) is unequal.

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			string databaseValue = "";
			try
				{
				SqlCommand mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;

				string queryText;
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";


				mySqlCommand.CommandText = String.Format(queryText, this.Name);
				mySqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);

				mySqlConnection.Open();
				SqlDataReader sqlDataReader;
				sqlDataReader = mySqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows == true)
					{
					sqlDataReader.Read();
					databaseValue = sqlDataReader[columnName].ToString();
					}
				}
			catch(SqlException e)
				{
				//Felmeddelande och felanmälan hanteras i funktionen SqlExceptionError()
				SqlExceptionError(e);
				return false;
				}
			finally
				{
				mySqlConnection.Close();
				}

			// Only compareValue is trimmed before an exact text comparison. For example, " 5 "
			// equals a stored "5", but "05" does not.
			if(databaseValue == compareValue.Trim())
				return false;
			else
				{
				if(strHistorySqlQuery != "") strHistorySqlQuery += " ; ";
				strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
				strHistorySqlQuery += "'" + "True" + "', ";
				strHistorySqlQuery += "'" + historyID + "', ";
				strHistorySqlQuery += "'" + columnName + "', ";
				// The old value is stored as the text read, with single quotes doubled.
				strHistorySqlQuery += "'" + databaseValue.Replace("'", "''") + "')";
				return true;
				}
			}
		/// <summary>
		/// Compares DateTime values, so compareValue is taken as a DateTime instead of text.
		/// </summary>
		bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
			{
			//Returns true if database value and compareValue (att jämföra med) is unequal.

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			// If no row is found, databaseValue keeps this DateTime.Now. That value is then
			// compared with compareValue and queued if it differs.
			DateTime databaseValue = System.DateTime.Now;
			try
				{
				SqlCommand mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;

				string queryText = "";
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";


				mySqlCommand.CommandText = String.Format(queryText, this.Name);
				mySqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);

				mySqlConnection.Open();
				SqlDataReader sqlDataReader;
				sqlDataReader = mySqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows == true)
					{
					sqlDataReader.Read();
					// The value makes a round trip through a string parsed with the current
					// culture. A NULL column holds no old value, so nothing is queued.
					if(sqlDataReader[columnName] == DBNull.Value)
					{
						return false;
					}
					// The return false for NULL still passes through finally, so the connection is
					// closed there too.
					databaseValue = Convert.ToDateTime(sqlDataReader[columnName].ToString());
					}
				}
			catch(SqlException e)
				{
				//Felmeddelande och felanmälan hanteras i funktionen SqlExceptionError()
				SqlExceptionError(e);
				return false;
				}
			finally
				{
				mySqlConnection.Close();
				}

			// The comparison is exact, time of day included. A change of only the time is
			// therefore recorded as a change.
			if(databaseValue == compareValue)
				return false;
			else
				{
				if(strHistorySqlQuery != "") strHistorySqlQuery += " ; ";
				strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
				strHistorySqlQuery += "'" + "True" + "', ";
				strHistorySqlQuery += "'" + historyID + "', ";
				strHistorySqlQuery += "'" + columnName + "', ";
				// ConvertToSqlDate formats the old value for the SQL literal.
				strHistorySqlQuery += "'" + ConvertToSqlDate(databaseValue) + "')";
				return true;
				}
			}
		/// <summary>
		/// The old text goes into one of several history tables, chosen by its length.
		/// </summary>
		bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
			{
			//Returns true if database value and compareValue (att jämföra med) is unequal.

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			string databaseValue = "";
			try
				{
				SqlCommand mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;

				string queryText;
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";


				mySqlCommand.CommandText = String.Format(queryText, this.Name);
				mySqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);

				mySqlConnection.Open();
				SqlDataReader sqlDataReader;
				sqlDataReader = mySqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows == true)
					{
					sqlDataReader.Read();
					databaseValue = sqlDataReader[columnName].ToString();
					}
				}
			catch(SqlException e)
				{
				//Felmeddelande och felanmälan hanteras i funktionen SqlExceptionError()
				SqlExceptionError(e);
				return false;
				}
			finally
				{
				mySqlConnection.Close();
				}

			// C# string equality is ordinal, so a change in letter case alone counts as a change.
			if(databaseValue == compareValue)
				return false;
			else
				{
				string queryText = "";

				// The table is picked by the length of the old value. For example, 150 characters
				// go to HistoryNvarchar300, 30 go to HistoryNvarchar100, 2500 go to
				// HistoryNvarchar4000, and an empty value goes to HistoryNvarchar0.
				if(databaseValue.Length >= 2000)
					queryText = "HistoryNvarchar4000";
				else if(databaseValue.Length >= 300)
					queryText = "HistoryNvarchar2000";
				else if(databaseValue.Length >= 100)
					queryText = "HistoryNvarchar300";
				else if(databaseValue.Length >= 30)
					queryText = "HistoryNvarchar100";
				else if(databaseValue.Length >= 1)
					queryText = "HistoryNvarchar30";
				else if(databaseValue.Length == 0)
					queryText = "HistoryNvarchar0";
				else
					return false;

				if(strHistorySqlQuery != "") strHistorySqlQuery += " ; ";
				// The chosen table name is put into the statement in square brackets. Only the
				// value has its quotes doubled.
				strHistorySqlQuery += "INSERT INTO [" + queryText + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
				strHistorySqlQuery += "'" + "True" + "', ";
				strHistorySqlQuery += "'" + historyID + "', ";
				strHistorySqlQuery += "'" + columnName + "', ";
				strHistorySqlQuery += "'" + databaseValue.Replace("'", "''") + "')";
				return true;
				}
			}
		/// <summary>
		/// The stored column text is parsed with Convert.ToBoolean and compared with compareValue.
		/// </summary>
		bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
			{
			//Returns true if database value and compareValue (att jämföra med) is unequal.

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			string databaseValue = "";
			try
				{
				SqlCommand mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;

				string queryText;
				queryText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";


				mySqlCommand.CommandText = String.Format(queryText, this.Name);
				mySqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);

				mySqlConnection.Open();
				SqlDataReader sqlDataReader;
				sqlDataReader = mySqlCommand.ExecuteReader();
				if(sqlDataReader.HasRows == true)
					{
					sqlDataReader.Read();
					databaseValue = sqlDataReader[columnName].ToString();
					}
				}
			catch(SqlException e)
				{
				//Felmeddelande och felanmälan hanteras i funktionen SqlExceptionError()
				SqlExceptionError(e);
				return false;
				}
			finally
				{
				mySqlConnection.Close();
				}

			// Convert.ToBoolean accepts "True" or "False". An empty value, from a missing row or
			// NULL, holds no old value, so nothing is queued.
			if(databaseValue == "" || Convert.ToBoolean(databaseValue) == compareValue)
				return false;
			else
				{
				if(strHistorySqlQuery != "") strHistorySqlQuery += " ; ";
				strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
				strHistorySqlQuery += "'" + "True" + "', ";
				strHistorySqlQuery += "'" + historyID + "', ";
				strHistorySqlQuery += "'" + columnName + "', ";
				// The old value is stored as the text read from the database, such as "True" or
				// "False".
				strHistorySqlQuery += "'" + databaseValue.Replace("'", "''") + "')";
				return true;
				}
			}
		/// <summary>
		/// Runs whatever the HistoryAdd* methods queued since the last run, normally after the row
		/// itself has been saved.
		/// </summary>
		bool HistoryInsertSqlQuery()
			{
			//Returns false if there are no queries to run

			if(strHistorySqlQuery.Trim() == "") return false;

			// The batch runs on its own connection, separate from the ones the read methods used,
			// so it does not depend on their state.
			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			try
				{
				SqlCommand mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;

				// The whole queued batch runs as one command, as it is.
				mySqlCommand.CommandText = strHistorySqlQuery;

				mySqlConnection.Open();
				// ExecuteNonQuery runs every queued INSERT in a single round trip.
				Int32 queryReturnValue = mySqlCommand.ExecuteNonQuery();
				}
			catch(SqlException e)
				{
				//Felmeddelande och felanmälan hanteras i funktionen SqlExceptionError()
				SqlExceptionError(e);
				return false;
				}
			finally
				{
				// The queue is cleared in finally, on success and on SQL error alike. Statements
				// from a failed batch are dropped, and a later call starts with an empty queue.
				strHistorySqlQuery = "";
				mySqlConnection.Close();
				}

			// true means the batch ran. false means there was nothing queued or an SQL error, and
			// the caller cannot tell the two apart.
			return true;
			}
		//
		//213500	END	//History
		//444
		//44444444	DATABASE CONFIGURATION END	//44444444	DATABASE CONFIGURATION END
		//---------------------------------------------------------------------------------
		}
	}
