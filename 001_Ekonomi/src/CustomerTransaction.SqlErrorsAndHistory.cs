/*
 * Turns SQL Server errors into localized messages for the customer transaction form, and records
 * column-level change history in a second database. SqlExceptionError picks a message by error
 * number and the selectedLanguage code, can show it in an SQLError dialog, always writes it to the
 * error log, and always returns false. The history methods work in order: HistoryAdd inserts a
 * History row and returns its identity, then each typed HistoryAdd method reads the current column
 * value and appends an INSERT to the shared strHistorySqlQuery when that value differs from the
 * one passed in. HistoryInsertSqlQuery then runs everything collected as one batch and empties the
 * buffer.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace Ekonomi
{
    public partial class CustomerTransaction : Form
    {
		/// <summary>
		/// Builds a user-facing message for e in the current language, optionally shows it with the
		/// raw error text, and logs both. The result is always false, so a caller can write "return
		/// SqlExceptionError(e);" from a bool method. Errors it hits are not caught here.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{		
			// ProcessStop runs before anything else, so whatever it stops is stopped on every
			// error path, including when no dialog is shown.
			ProcessStop();
			
			// Error
			string strMessage = "";
			// Each known error number gets its own fixed text, and 911 and 1038 share the same
			// wording. Any number not listed falls through to the generic branch at the end, which
			// points the user to the error log.
			if(e.Number == 15350)
			{
				// Only "en", "no", "de" and "fi" are matched explicitly. Every other value of
				// selectedLanguage, including an empty or unknown code, gets the Swedish text in
				// the final else. The same pattern repeats in every branch below.
				if(selectedLanguage == "en")
				{
					strMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if(e.Number == -2)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "SQL Server did not respond within the specified time.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					strMessage = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if(e.Number == 229 || e.Number == 230 || e.Number == 300)
			{
				// No permission
				string strAction = "";
				// A table name stays empty unless one of the known tables appears in the server's
				// message, and only its display name (ShowName) is shown to the user.
				string strTablename = "";
				// Tables are tried in list order and the first whose Name is a substring of the
				// message wins. A short name contained in a longer one can therefore match first
				// if it comes earlier in mainDatabaseTable.
				foreach(MainDatabaseTables table in mainDatabaseTable)
				{
					if(e.Message.Contains(table.Name))
					{
						strTablename = table.ShowName;
						break;
					}
				}
				
				// The message is upper-cased and checked for SELECT, UPDATE, INSERT and DELETE in
				// that order, so only the first keyword found sets the action. If none is found,
				// strAction stays empty.
				if(e.Message.ToUpper().Contains("SELECT") == true)
				{
					if(selectedLanguage == "en")
					{
						strAction = "select";
					}
					else if(selectedLanguage == "no")
					{
						strAction = "hente";
					}
					else if(selectedLanguage == "de")
					{
						strAction = "hente";
					}
					else if(selectedLanguage == "fi")
					{
						strAction = "hakea";
					}
					else
					{
						strAction = "hämta";
					}
				}
				else if(e.Message.ToUpper().Contains("UPDATE") == true)
				{
					if(selectedLanguage == "en")
					{
						strAction = "update";
					}
					else if(selectedLanguage == "no")
					{
						strAction = "endre";
					}
					else if(selectedLanguage == "de")
					{
						strAction = "ændre";
					}
					else if(selectedLanguage == "fi")
					{
						strAction = "muuttaa";
					}
					else
					{
						strAction = "ändra";
					}
				}
				else if(e.Message.ToUpper().Contains("INSERT") == true)
				{
					if(selectedLanguage == "en")
					{
						strAction = "insert";
					}
					else if(selectedLanguage == "no")
					{
						strAction = "sette inn";
					}
					else if(selectedLanguage == "de")
					{
						strAction = "indsætte";
					}
					else if(selectedLanguage == "fi")
					{
						strAction = "lisätä";
					}
					else
					{
						strAction = "sätta in";
					}
				}
				else if(e.Message.ToUpper().Contains("DELETE") == true)
				{
					if(selectedLanguage == "en")
					{
						strAction = "delete";
					}
					else if(selectedLanguage == "no")
					{
						strAction = "slette";
					}
					else if(selectedLanguage == "de")
					{
						strAction = "slette";
					}
					else if(selectedLanguage == "fi")
					{
						strAction = "poistaa";
					}
					else
					{
						strAction = "ta bort";
					}
				}
				
				// Three combinations produce a detail sentence: action and table, action only, or
				// table only. When neither is found, strMessage stays empty and only the general
				// no-permission line at the else branch below is used.
				if(strAction != "" && strTablename != "")
				{
					if(selectedLanguage == "en")
					{
						strMessage = "The SQL user has no permission to " + strAction + " " + strTablename + "";
					}
					else if(selectedLanguage == "no")
					{
						strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strTablename + "";
					}
					else if(selectedLanguage == "de")
					{
						strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strTablename + "";
					}
					else if(selectedLanguage == "fi")
					{
						strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strTablename + "";
					}
					else
					{
						strMessage = "SQL användaren saknar behörighet att " + strAction + " " + strTablename + "";
					}
				}
				else if(strAction != "" && strTablename == "")
				{
					if(selectedLanguage == "en")
					{
						strMessage = "The SQL user has no permission to " + strAction + " okänt object";
					}
					else if(selectedLanguage == "no")
					{
						strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " okänt object";
					}
					else if(selectedLanguage == "de")
					{
						strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " okänt object";
					}
					else if(selectedLanguage == "fi")
					{
						strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " okänt object";
					}
					else
					{
						strMessage = "SQL användaren saknar behörighet att " + strAction + " okänt object";
					}
				}
				else if(strAction == "" && strTablename != "")
				{
					if(selectedLanguage == "en")
					{
						strMessage = "The SQL user lacks permission to perform action for " + strTablename + "";
					}
					else if(selectedLanguage == "no")
					{
						strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTablename + "";
					}
					else if(selectedLanguage == "de")
					{
						strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strTablename + "";
					}
					else if(selectedLanguage == "fi")
					{
						strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTablename + "";
					}
					else
					{
						strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strTablename + "";
					}
				}
				
				// A non-empty detail sentence is prefixed with the general no-permission line and
				// a blank line. For example, with action "update" and a found table, the English
				// result is the header, two line breaks, then "The SQL user has no permission to
				// update" followed by the table's ShowName.
				if(strMessage != "")
				{
					if(selectedLanguage == "en")
					{
						strMessage = "No permission to the database.\r\n\r\n" + strMessage;
					}
					else if(selectedLanguage == "no")
					{
						strMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strMessage + "";
					}
					else if(selectedLanguage == "de")
					{
						strMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strMessage + "";
					}
					else if(selectedLanguage == "fi")
					{
						strMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMessage;
					}
					else
					{
						strMessage = "Ingen behörighet till databasen.\r\n\r\n" + strMessage + "";
					}
				}
				else
				{
					// Reached when neither an action nor a table could be read from the message.
					if(selectedLanguage == "en")
					{
						strMessage = "No permission to the database.";
					}
					else if(selectedLanguage == "no")
					{
						strMessage = "Ingen tillatelse til databasen.";
					}
					else if(selectedLanguage == "de")
					{
						strMessage = "Ingen tilladelse til databasen.";
					}
					else if(selectedLanguage == "fi")
					{
						strMessage = "Tietokannasta ei ole lupaa.";
					}
					else
					{
						strMessage = "Ingen behörighet till databasen.";
					}
				}
			}
			else if(e.Number == 4064)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "Could not connect to database because login was denied.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else
				{
					strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if(e.Number == 262)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "No permission to the database.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Ingen tillatelse til databasen.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Ingen tilladelse til databasen.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					strMessage = "Ingen behörighet till databasen.";
				}
			}
			else if(e.Number == 2)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else
				{
					strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if(e.Number == 911)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if(e.Number == 1038)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if(e.Number == 3201)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}
				else
				{
					strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if(e.Number == 15151)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "The SQL user lacks permission to perform the operation.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else
				{
					strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if(e.Number == 8152)
			{
				if(selectedLanguage == "en")
				{
					strMessage = "A text field contains more characters than the allowed number of characters.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else
			{
				// Every error number not matched above lands here, so new numbers get this generic
				// text until a branch is added before this else.
				if(selectedLanguage == "en")
				{
					strMessage = "An error occurred while connecting to the database. See the error log for more information.";
				}
				else if(selectedLanguage == "no")
				{
					strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}
				else if(selectedLanguage == "de")
				{
					strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}
				else if(selectedLanguage == "fi")
				{
					strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}
				else
				{
					strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}

			// Show message
			if(showMessage == true)
			{
				// The dialog receives this form's four auto-scale values before its text is set,
				// so it lays out with the same scaling as the calling form.
				SQLError myApp = new SQLError();
				myApp.autoScaleRatioX = autoScaleRatioX;
				myApp.autoScaleRatioY = autoScaleRatioY;
				myApp.autoScaleExtraX = autoScaleExtraX;
				myApp.autoScaleExtraY = autoScaleExtraY;
				myApp.labelMessage1.Text = strMessage;
				// The friendly text goes to the label, while the text box keeps the raw "number:
				// message" form so the original server error can still be read.
				myApp.textBoxMessage.Text = e.Number + ": " + e.Message;
				// ShowDialog is modal, so the log entry below is written only after the user
				// closes the dialog.
				myApp.ShowDialog();
			}
			
			// The log entry is written whether or not a message was shown. It stores the same
			// friendly text and the same "number: message" pair that the dialog displays.
			DateTime dateTime = DateTime.Now;
			SaveErrorLogEntry(dateTime, strMessage, e.Number + ": " + e.Message);
			return false;
		}
		
		/// <summary>
		/// Convenience overload that always shows the dialog before logging.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return SqlExceptionError(e, true);
		}
		
		/// <summary>
		/// Inserts an active History row for the given table and record and returns its identity as
		/// a string. It returns "" when the insert fails or no row comes back, and the typed
		/// HistoryAdd methods use the returned value as historyID in their queued INSERTs. The
		/// dateTime value becomes DateCreated and the logged-in user's name becomes UserCreated.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string historyID = "";
			
			SqlConnection myConn = new SqlConnection();
			// All history reads and writes in this file go through databaseConnection2, not the
			// connection used for the data being tracked.
			myConn = ConnectToDatabase(databaseConnection2);
			
			try
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Connection = myConn;
				myCmd.CommandType = CommandType.Text;
				string strSQL = "";
				// The INSERT and "select @@identity" run as one command on the same connection, so
				// the reader's single row holds the new History key under the alias IdentityNo8.
				strSQL = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES(" +
				"'True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				myCmd.Parameters.AddWithValue("@TableName", tableName ?? "");
				myCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				// Null inputs are replaced with "" so AddWithValue always gets a non-null value.
				myCmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
				myCmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				// strSQL has no format placeholders, so String.Format returns the query text
				// unchanged here and in the methods below.
				myCmd.CommandText = String.Format(strSQL, this.Name);
				myConn.Open();
				SqlDataReader dataReader = myCmd.ExecuteReader();
				// If the batch yields no row, historyID stays "" and that empty string is returned
				// as if no row had been created.
				if(dataReader.HasRows)
				{
					dataReader.Read();
					historyID = dataReader["IdentityNo8"].ToString();
				}
			}
			catch(SqlException e)
			{
				// The error is shown and logged, and "" is returned. The finally block still
				// closes the connection before the return completes.
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				myConn.Close();
			}
			
			return historyID;
		}
		
		/// <summary>
		/// Reads the current value of one numeric column and, only if it differs numerically from
		/// compareValue, appends a HistoryFloat INSERT to strHistorySqlQuery. It returns true when
		/// something was queued and false when the values are equal or the read failed. Nothing is
		/// written to the database here.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection myConn = new SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);

			string strNewValue = "";
			try
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Connection = myConn;
				myCmd.CommandType = CommandType.Text;
				string strSQL = "";
				// The key column is always the table name plus "ID", so tableName "Customer"
				// selects "WHERE CustomerID = @TableID". columnName and tableName are placed into
				// the SQL text as given, and only the key is a parameter.
				strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				myCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				myCmd.CommandText = String.Format(strSQL, this.Name);
				myConn.Open();
				SqlDataReader dataReader = myCmd.ExecuteReader();
				if(dataReader.HasRows)
				{
					dataReader.Read();
					// With no matching row, strNewValue stays "", and it becomes the text form of
					// the stored value otherwise. DB NULL also gives "".
					strNewValue = dataReader[columnName].ToString();
				}
			}
			catch(SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConn.Close();
			}
			
			// Commas become dots before GetDoubleFromString, and the result is parsed with the
			// invariant culture. Because TryParse leaves 0 when parsing fails, an unparsable or
			// empty string compares as 0.
			double doubleNewValueConvert; double.TryParse(GetDoubleFromString(strNewValue.Replace(",", "."), true), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out doubleNewValueConvert);
			double doubleCompareValue; double.TryParse(GetDoubleFromString(compareValue.Replace(",", "."), true), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out doubleCompareValue);
			// Both sides go through the same conversion, so "12,50" and "12.5" both end up as
			// 12.5, count as unchanged, and queue nothing.
			if(doubleNewValueConvert == doubleCompareValue)
			{
				return false;
			}
			
			// INSERT
			if(strHistorySqlQuery != "")
			{
				// Statements in the shared buffer are separated by " ; " so HistoryInsertSqlQuery
				// can send them all in a single command.
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}
			
			// The stored value is written with commas turned into dots. Values are built into the
			// text rather than passed as parameters, which is why the buffer can simply be
			// concatenated.
			strHistorySqlQuery = strHistorySqlQuery +
			"INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
			"True" + "', '" +
			historyID + "', '" +
			columnName.Replace("'", "''") + "', '" +
			strNewValue.Replace(",", ".") + "')";

			return true;
		}
		
		/// <summary>
		/// Works the same way as HistoryAddFloat but compares the values as text and queues a
		/// HistoryInt row.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection myConn = new SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);

			string strNewValue = "";
			try
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Connection = myConn;
				myCmd.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				myCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				myCmd.CommandText = String.Format(strSQL, this.Name);
				myConn.Open();
				SqlDataReader dataReader = myCmd.ExecuteReader();
				if(dataReader.HasRows)
				{
					dataReader.Read();
					strNewValue = dataReader[columnName].ToString();
				}
			}
			catch(SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConn.Close();
			}
			
			// Only compareValue is trimmed, so " 5 " matches a stored "5". The comparison is on
			// exact text, so "05" and "5" count as a change.
			if(strNewValue == compareValue.Trim())
			{
				return false;
			}
			
			// INSERT
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}
			
			strHistorySqlQuery = strHistorySqlQuery +
			"INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
			"True" + "', '" +
			historyID + "', '" +
			columnName.Replace("'", "''") + "', '" +
			strNewValue + "')";

			return true;
		}
		
		/// <summary>
		/// Same flow for a date column, with a DateTime to compare against and a HistoryDate row as
		/// the result.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection myConn = new SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);
			// This starting value is kept when the query returns no row, and the comparison below
			// then runs against the current time.
			DateTime newValue = DateTime.Now;
			try
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Connection = myConn;
				myCmd.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				myCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				myCmd.CommandText = String.Format(strSQL, this.Name);
				myConn.Open();
				SqlDataReader dataReader = myCmd.ExecuteReader();
				if(dataReader.HasRows)
				{
					dataReader.Read();
					// A NULL column queues nothing and returns false at once. The finally block
					// still closes the connection.
					if(dataReader[columnName] == DBNull.Value)
					{
						return false;
					}
					// The value is round-tripped through its string form and Convert.ToDateTime,
					// so the parse follows the current culture.
					newValue = Convert.ToDateTime(dataReader[columnName].ToString());
				}
			}
			catch(SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConn.Close();
			}
			
			// DateTime equality compares ticks exactly, so any difference in the time part counts
			// as a change even when the date is the same.
			if(newValue == compareValue)
			{
				return false;
			}
			
			// INSERT
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}
			
			// ConvertToSqlDate formats the value that is stored in the HistoryDate row.
			strHistorySqlQuery = strHistorySqlQuery +
			"INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
			"True" + "', '" +
			historyID + "', '" +
			columnName.Replace("'", "''") + "', '" +
			ConvertToSqlDate(newValue) + "')";

			return true;
		}

		/// <summary>
		/// Text-column version. It picks one of several HistoryNvarchar tables by the length of the
		/// current value and queues an INSERT into that table.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection myConn = new SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);

			string strNewValue = "";
			try
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Connection = myConn;
				myCmd.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				myCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				myCmd.CommandText = String.Format(strSQL, this.Name);
				myConn.Open();
				SqlDataReader dataReader = myCmd.ExecuteReader();
				if(dataReader.HasRows)
				{
					dataReader.Read();
					strNewValue = dataReader[columnName].ToString();
				}
			}
			catch(SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConn.Close();
			}
			
			// This is an exact, case-sensitive ordinal comparison, so "abc" and "ABC" count as a
			// change, and so do values that differ only by spaces.
			if(strNewValue == compareValue)
			{
				return false;
			}
			
			// Set type
			string strType = "";
			// Lengths map to tables by lower bound. For example, 150 characters gives
			// HistoryNvarchar300, 30 gives HistoryNvarchar100, 2500 gives HistoryNvarchar4000, and
			// an empty value gives HistoryNvarchar0.
			if(strNewValue.Length >= 2000)
			{
				strType = "HistoryNvarchar4000";
			}
			else if(strNewValue.Length >= 300)
			{
				strType = "HistoryNvarchar2000";
			}
			else if(strNewValue.Length >= 100)
			{
				strType = "HistoryNvarchar300";
			}
			else if(strNewValue.Length >= 30)
			{
				strType = "HistoryNvarchar100";
			}
			else if(strNewValue.Length >= 1)
			{
				strType = "HistoryNvarchar30";
			}
			else
			{
				strType = "HistoryNvarchar0";
			}
			
			// INSERT
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}
			
			// Single quotes in both the column name and the value are doubled so they stay inside
			// their string literals in the queued SQL.
			strHistorySqlQuery = strHistorySqlQuery +
			"INSERT INTO [" + strType + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
			"True" + "', '" +
			historyID + "', '" +
			columnName.Replace("'", "''") + "', '" +
			strNewValue.Replace("'", "''") + "')";

			return true;
		}
		
		/// <summary>
		/// Boolean version. It compares the stored value with compareValue and queues a
		/// HistoryBoolean row when they differ.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			SqlConnection myConn = new SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);

			string strNewValue = "";
			try
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Connection = myConn;
				myCmd.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				myCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				myCmd.CommandText = String.Format(strSQL, this.Name);
				myConn.Open();
				SqlDataReader dataReader = myCmd.ExecuteReader();
				if(dataReader.HasRows)
				{
					dataReader.Read();
					strNewValue = dataReader[columnName].ToString();
				}
			}
			catch(SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConn.Close();
			}
			
			// An empty string, from no row or DB NULL, queues nothing. Otherwise the text is
			// converted with Convert.ToBoolean, which accepts "True" and "False" regardless of
			// case.
			if(strNewValue == "" || Convert.ToBoolean(strNewValue) == compareValue)
			{
				return false;
			}
			
			// INSERT
			if(strHistorySqlQuery != "")
			{
				strHistorySqlQuery = strHistorySqlQuery + " ; ";
			}
			
			strHistorySqlQuery = strHistorySqlQuery +
			"INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
			"True" + "', '" +
			historyID + "', '" +
			columnName.Replace("'", "''") + "', '" +
			strNewValue + "')";

			return true;
		}
		
		/// <summary>
		/// Sends everything collected in strHistorySqlQuery to databaseConnection2 as one command.
		/// It returns true only when a non-empty batch ran without a SqlException.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			// If no history then exit
			if(strHistorySqlQuery.Trim() == "")
			{
				// Returning false here does not mean an error, only that no typed HistoryAdd call
				// queued a change since the buffer was last emptied.
				return false;
			}
			
			// Update database table
			SqlConnection myConn = new SqlConnection();
			myConn = ConnectToDatabase(databaseConnection2);
			
			try
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Connection = myConn;
				myCmd.CommandType = CommandType.Text;
				myCmd.CommandText = strHistorySqlQuery;
				myConn.Open();
				// All queued INSERTs run in one round trip, and the affected-row count is not
				// checked.
				int res = myCmd.ExecuteNonQuery();
			}
			catch(SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				// The buffer is cleared in finally, so it is emptied after a failed batch as well,
				// and those queued rows are not retried by a later call.
				strHistorySqlQuery = "";
				myConn.Close();
			}
			
			return true;
		}
    }
}
