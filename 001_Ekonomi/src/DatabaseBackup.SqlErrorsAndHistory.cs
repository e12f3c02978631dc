/*
 * Turns SQL Server exceptions into localized messages, shows them in a dialog and writes them to
 * the error log. It also records field-level change history. HistoryAdd inserts a History row and
 * returns its identity. Each typed HistoryAdd* method reads the column's current stored value,
 * compares it with the incoming value and, when they differ, appends an INSERT for its typed
 * history table to the shared strHistorySqlQuery batch. HistoryInsertSqlQuery then runs the whole
 * batch and empties it. Calls must go HistoryAdd, then the typed methods, then
 * HistoryInsertSqlQuery, all before the row itself is saved, because the value recorded is the one
 * still in the database.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO.Compression;
using System.Data.SqlClient;
using System.Data.OleDb;
using BarcodeLib;
using ZXing;
using ZXing.QrCode;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.Common;
using ZXing.Maxicode;
using ZXing.PDF417;
using ZXing.Aztec;
using System.Management;
using System.Net.Mail;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class DatabaseBackup : Form
	{
		/// <summary>
		/// Builds a message from e.Number and selectedLanguage, optionally shows it in an SQLError
		/// dialog, and always logs it. It returns false on every path, so callers can write "return
		/// SqlExceptionError(e)" to fail.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			// Holds true and serves only as the constant that the "== result" tests compare
			// against, so those tests read as "is true".
			bool result = true;
			// ProcessStop runs before any message is built, so it happens even when showMessage is
			// false or the error number is unknown.
			ProcessStop();
			string strMessage2 = "";
			if (e.Number == 15350)
			{
				// Every message below uses the same ladder: "en", "no", "de" and "fi" each get
				// their own text, and any other selectedLanguage value, including an empty one,
				// falls to the last branch.
				if (selectedLanguage == "en")
				{
					strMessage2 = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					strMessage2 = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if (e.Number == -2)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "SQL Server did not respond within the specified time.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					strMessage2 = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
			{
				// This permission branch composes its message from two optional parts, the
				// affected table's display name and the attempted action, and picks one of three
				// wordings depending on which parts were found.
				string emptyText = "";
				string actionText = emptyText;
				string tableShowName = emptyText;
				short tableIndex = 0;
				// tables and mainDatabaseTable refer to the same array, so the index found here
				// can be used on either.
				MainDatabaseTables[] tables = mainDatabaseTable;
				// Linear scan that stops at the first table whose Name occurs anywhere in the
				// server message. It is a substring test, so when one table name contains another,
				// the one earlier in the array wins.
				while ((int)tableIndex < tables.Length)
				{
					if (e.Message.Contains(tables[tableIndex].Name))
					{
						tableShowName = mainDatabaseTable[tableIndex].ShowName;
						break;
					}
					tableIndex = (short)(tableIndex + 1);
				}
				// The verb is taken from the first keyword found in the uppercased message,
				// checked in the order SELECT, UPDATE, INSERT, DELETE. A message mentioning both
				// SELECT and DELETE yields the select wording.
				if (e.Message.ToUpper().Contains("SELECT") == result)
				{
					if (selectedLanguage == "en")
					{
						actionText = "select";
					}
					else if (selectedLanguage == "no")
					{
						actionText = "hente";
					}
					else if (selectedLanguage == "de")
					{
						actionText = "hente";
					}
					else if (selectedLanguage == "fi")
					{
						actionText = "hakea";
					}
					else
					{
						actionText = "hämta";
					}
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == result)
				{
					if (selectedLanguage == "en")
					{
						actionText = "update";
					}
					else if (selectedLanguage == "no")
					{
						actionText = "endre";
					}
					else if (selectedLanguage == "de")
					{
						actionText = "ændre";
					}
					else if (selectedLanguage == "fi")
					{
						actionText = "muuttaa";
					}
					else
					{
						actionText = "ändra";
					}
				}
				else if (e.Message.ToUpper().Contains("INSERT") == result)
				{
					if (selectedLanguage == "en")
					{
						actionText = "insert";
					}
					else if (selectedLanguage == "no")
					{
						actionText = "sette inn";
					}
					else if (selectedLanguage == "de")
					{
						actionText = "indsætte";
					}
					else if (selectedLanguage == "fi")
					{
						actionText = "lisätä";
					}
					else
					{
						actionText = "sätta in";
					}
				}
				else if (e.Message.ToUpper().Contains("DELETE") == result)
				{
					if (selectedLanguage == "en")
					{
						actionText = "delete";
					}
					else if (selectedLanguage == "no")
					{
						actionText = "slette";
					}
					else if (selectedLanguage == "de")
					{
						actionText = "slette";
					}
					else if (selectedLanguage == "fi")
					{
						actionText = "poistaa";
					}
					else
					{
						actionText = "ta bort";
					}
				}
				// Both parts found gives, for example, "The SQL user has no permission to select"
				// followed by the table's ShowName.
				if (actionText != "" && tableShowName != "")
				{
					if (selectedLanguage == "en")
					{
						strMessage2 = "The SQL user has no permission to " + actionText + " " + tableShowName;
					}
					else if (selectedLanguage == "no")
					{
						strMessage2 = "SQL-brukeren har ingen tillatelse til å " + actionText + " " + tableShowName;
					}
					else if (selectedLanguage == "de")
					{
						strMessage2 = "SQL-brugeren har ingen tilladelse til å " + actionText + " " + tableShowName;
					}
					else if (selectedLanguage == "fi")
					{
						strMessage2 = "SQL-käyttäjälle ei ole lupaa " + actionText + " " + tableShowName;
					}
					else
					{
						strMessage2 = "SQL användaren saknar behörighet att " + actionText + " " + tableShowName;
					}
				}
				else if (actionText != "" && tableShowName == "")
				{
					// Action found but no known table: the fixed trailing text is appended
					// whatever the language.
					if (selectedLanguage == "en")
					{
						strMessage2 = "The SQL user has no permission to " + actionText + " okänt object";
					}
					else if (selectedLanguage == "no")
					{
						strMessage2 = "SQL-brukeren har ingen tillatelse til å " + actionText + " okänt object";
					}
					else if (selectedLanguage == "de")
					{
						strMessage2 = "SQL-brugeren har ingen tilladelse til å " + actionText + " okänt object";
					}
					else if (selectedLanguage == "fi")
					{
						strMessage2 = "SQL-käyttäjälle ei ole lupaa " + actionText + " okänt object";
					}
					else
					{
						strMessage2 = "SQL användaren saknar behörighet att " + actionText + " okänt object";
					}
				}
				else if (actionText == "" && tableShowName != "")
				{
					if (selectedLanguage == "en")
					{
						strMessage2 = "The SQL user lacks permission to perform action for " + tableShowName;
					}
					else if (selectedLanguage == "no")
					{
						strMessage2 = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableShowName;
					}
					else if (selectedLanguage == "de")
					{
						strMessage2 = "SQL-bruger mangler tilladelse til at udføre handling for " + tableShowName;
					}
					else if (selectedLanguage == "fi")
					{
						strMessage2 = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableShowName;
					}
					else
					{
						strMessage2 = "SQL användaren saknar behörighet att utföra åtgärd för " + tableShowName;
					}
				}
				// A composed detail gets the general no-permission heading and a blank line in
				// front of it. When neither part was found, the heading alone becomes the message.
				if (strMessage2 != "")
				{
					if (selectedLanguage == "en")
					{
						strMessage2 = "No permission to the database.\r\n\r\n" + strMessage2;
					}
					else if (selectedLanguage == "no")
					{
						strMessage2 = "Ingen tillatelse til databasen.\r\n\r\n" + strMessage2;
					}
					else if (selectedLanguage == "de")
					{
						strMessage2 = "Ingen tilladelse til databasen.\r\n\r\n" + strMessage2;
					}
					else if (selectedLanguage == "fi")
					{
						strMessage2 = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMessage2;
					}
					else
					{
						strMessage2 = "Ingen behörighet till databasen.\r\n\r\n" + strMessage2;
					}
				}
				else if (selectedLanguage == "en")
				{
					strMessage2 = "No permission to the database.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Ingen tillatelse til databasen.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Ingen tilladelse til databasen.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					strMessage2 = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 4064)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "Could not connect to database because login was denied.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else
				{
					strMessage2 = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if (e.Number == 262)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "No permission to the database.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Ingen tillatelse til databasen.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Ingen tilladelse til databasen.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					strMessage2 = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 2)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else
				{
					strMessage2 = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if (e.Number == 911)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					strMessage2 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 1038)
			{
				if (selectedLanguage == "en")
				{
					// Error 1038 shares the wording used for 911, so the user gets the same advice
					// about the database name for either.
					strMessage2 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					strMessage2 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 3201)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}
				else
				{
					strMessage2 = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if (e.Number == 15151)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "The SQL user lacks permission to perform the operation.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else
				{
					strMessage2 = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if (e.Number == 8152)
			{
				if (selectedLanguage == "en")
				{
					strMessage2 = "A text field contains more characters than the allowed number of characters.";
				}
				else if (selectedLanguage == "no")
				{
					strMessage2 = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if (selectedLanguage == "de")
				{
					strMessage2 = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage2 = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					strMessage2 = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else if (selectedLanguage == "en")
			{
				// Any number not matched above gets a generic connection message that points to
				// the error log, where the raw number and text are kept.
				strMessage2 = "An error occurred while connecting to the database. See the error log for more information.";
			}
			else if (selectedLanguage == "no")
			{
				strMessage2 = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
			}
			else if (selectedLanguage == "de")
			{
				strMessage2 = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
			}
			else if (selectedLanguage == "fi")
			{
				strMessage2 = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
			}
			else
			{
				strMessage2 = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
			}
			// Same as testing showMessage for true. When it is false the dialog is skipped but the
			// log entry below is still written.
			if (showMessage == result)
			{
				// The dialog gets the form's scaling factors so it sizes like its owner. It shows
				// the friendly text in labelMessage1 and the raw "number: message" in
				// textBoxMessage.
				SQLError sqlError = new SQLError();
				sqlError.autoScaleRatioX = autoScaleRatioX;
				sqlError.autoScaleRatioY = autoScaleRatioY;
				sqlError.autoScaleExtraX = autoScaleExtraX;
				sqlError.autoScaleExtraY = autoScaleExtraY;
				sqlError.labelMessage1.Text = strMessage2;
				int number = e.Number;
				sqlError.textBoxMessage.Text = number.ToString() + ": " + e.Message;
				sqlError.ShowDialog();
			}
			// The log entry stores the time, the localized text and the raw "number: message"
			// pair, for example "2: " followed by the server text.
			DateTime now = DateTime.Now;
			SaveErrorLogEntry(now, strMessage2, e.Number + ": " + e.Message);
			return false;
		}

		/// <summary>
		/// Convenience overload that always shows the dialog before logging.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return SqlExceptionError(e, showMessage: true);
		}

		/// <summary>
		/// Inserts one active History header row for a change to tableName/tableID by the logged-in
		/// user and returns its identity as a string. That identity is the historyID the typed
		/// HistoryAdd* methods attach their detail rows to. It returns "" when no row comes back or
		/// a SqlException occurs.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string identity = "";
			SqlConnection sqlConnection = new SqlConnection();
			// The empty connection created on the line above is replaced at once by the one
			// ConnectToDatabase builds from databaseConnection2.
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				// The INSERT and the identity select run as one batch on the same connection, so
				// @@identity returns the value generated for this History row. It is read back
				// through the IdentityNo8 alias.
				sqlQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				// Null arguments are sent as empty strings, because AddWithValue cannot infer a
				// type from a null value.
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				// The text has no {0} placeholder, so string.Format returns it unchanged and Name
				// is not used.
				sqlCommand.CommandText = string.Format(sqlQuery, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					identity = sqlDataReader["IdentityNo8"].ToString();
				}
				return identity;
			}
			catch (SqlException e)
			{
				// The exception is shown and logged, and "" tells the caller no header exists, so
				// no detail rows should be queued.
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				// Runs on every path, including the return inside try, so the connection is closed
				// whether or not the insert worked.
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Reads the current value of a numeric column and, if it differs from compareValue, queues
		/// a HistoryFloat row holding that stored value. It returns true only when a row was
		/// queued; nothing is written to the database here.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				// The statement assumes the key column is named after the table plus "ID", for
				// example table Invoice with key InvoiceID. Only the key value is a parameter.
				sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.CommandText = string.Format(sqlQuery, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// Stays "" when no row matches the key.
					value = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Commas are turned into dots on both sides before parsing, so a stored "12,5" and an
			// input "12.5" reach GetDoubleFromString in the same form. Equal numbers mean nothing
			// changed and nothing is queued.
			if (GetDoubleFromString(value.Replace(",", "."), allowNegative: true) == GetDoubleFromString(compareValue.Replace(",", "."), allowNegative: true))
			{
				return false;
			}
			// Statements are joined with " ; " so the batch can run as one command in
			// HistoryInsertSqlQuery.
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The old value is stored with a dot decimal separator, the same normalization used in
			// the comparison.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + value.Replace(",", ".") + "')";
			return true;
		}

		/// <summary>
		/// Same flow as HistoryAddFloat for integer columns, but the comparison is on strings, not
		/// parsed numbers.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.CommandText = string.Format(sqlQuery, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					value = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Only compareValue is trimmed, so a stored "5" equals an input of " 5 ", while "05"
			// and "5" count as different and get queued.
			if (value == compareValue.Trim())
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The queued value is the stored text exactly as ToString produced it.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + value + "')";
			return true;
		}

		/// <summary>
		/// Date variant. The stored value is parsed back to a DateTime and compared with
		/// compareValue exactly, including the time part.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			DateTime value = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.CommandText = string.Format(sqlQuery, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// A NULL stored date never produces history. This return still runs the
					// finally block, so the connection is closed.
					if (sqlDataReader[columnName] == DBNull.Value)
					{
						return false;
					}
					// The column value goes through ToString and Convert.ToDateTime, so the round
					// trip depends on the current culture's date format.
					value = Convert.ToDateTime(sqlDataReader[columnName].ToString());
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// A change in the time of day alone still counts as a difference here.
			if (value == compareValue)
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The queued value passes through ConvertToSqlDate, so what is stored is that method's
			// date-only text.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(value) + "')";
			return true;
		}

		/// <summary>
		/// Text variant. It compares the stored string with compareValue exactly and routes the old
		/// value to a history table sized by its length.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.CommandText = string.Format(sqlQuery, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					value = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			if (value == compareValue)
			{
				return false;
			}
			string historyTable;
			// Length bands: 0 goes to HistoryNvarchar0, 1 to 29 to HistoryNvarchar30, 30 to 99 to
			// HistoryNvarchar100, 100 to 299 to HistoryNvarchar300, 300 to 1999 to
			// HistoryNvarchar2000, and 2000 or more to HistoryNvarchar4000. For example, a
			// 150-character value goes to HistoryNvarchar300. The length is measured before any
			// escaping.
			if (value.Length >= 2000)
			{
				historyTable = "HistoryNvarchar4000";
			}
			else if (value.Length >= 300)
			{
				historyTable = "HistoryNvarchar2000";
			}
			else if (value.Length >= 100)
			{
				historyTable = "HistoryNvarchar300";
			}
			else if (value.Length >= 30)
			{
				historyTable = "HistoryNvarchar100";
			}
			else if (value.Length >= 1)
			{
				historyTable = "HistoryNvarchar30";
			}
			else
			{
				if (value.Length != 0)
				{
					return false;
				}
				historyTable = "HistoryNvarchar0";
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// Single quotes are doubled for the SQL literal, and braces are doubled because the
			// batch later passes through string.Format. For example, a{b}'c is queued as
			// a{{b}}''c, string.Format turns that into a{b}''c, and SQL stores a{b}'c.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + historyTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + value.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
			return true;
		}

		/// <summary>
		/// Boolean variant. The stored text is parsed with Convert.ToBoolean and compared with
		/// compareValue.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.CommandText = string.Format(sqlQuery, Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					value = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// An empty result, meaning no matching row, is treated as no change. Otherwise the
			// text must parse as a boolean such as "True" or "False".
			if (value == "" || Convert.ToBoolean(value) == compareValue)
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The stored text, for example "True", is queued as it was read.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + value + "')";
			return true;
		}

		/// <summary>
		/// Runs the whole batch queued by the HistoryAdd* methods in one command. It returns false
		/// when nothing is queued or the batch fails.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			// A blank batch returns before any connection is made, so calling this when nothing
			// changed costs nothing.
			if (strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// string.Format here is the step that turns the doubled braces from
				// HistoryAddNvarchar back into single ones.
				sqlCommand.CommandText = string.Format(strHistorySqlQuery, Name);
				sqlConnection.Open();
				// All queued INSERTs run as one batch in a single ExecuteNonQuery call.
				sqlCommand.ExecuteNonQuery();
				return true;
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				// The batch is cleared on success and on failure alike, so a failed batch is
				// dropped and the next change history starts empty.
				strHistorySqlQuery = "";
				sqlConnection.Close();
			}
		}
	}
}
