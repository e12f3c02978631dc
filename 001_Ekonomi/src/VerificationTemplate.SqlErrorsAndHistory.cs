/*
 * Turns SQL Server exceptions into localized user messages and builds change-history records for
 * edited table rows. SqlExceptionError picks a message from the error number and the selected
 * language, optionally shows it in an SQLError dialog, always writes it to the error log, and
 * always returns false. HistoryAdd inserts a History header row and returns its identity. The
 * HistoryAdd* methods each read one column's stored value, compare it with a given value, and if
 * it differs append an INSERT of the stored value to the shared strHistorySqlQuery buffer.
 * HistoryInsertSqlQuery then runs that whole buffer as one batch and empties it.
 */
using BarcodeLib;
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Timers;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;
using ZXing.Rendering;

namespace Ekonomi
{
	public partial class VerificationTemplate : Form
	{
		/// <summary>
		/// Doubles single quotes so a value can sit inside a '...' SQL literal, for example O'Neil
		/// becomes O''Neil; null is passed through unchanged.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Also doubles braces, because the history buffer is later run through string.Format;
		/// after that formatting step, {{ and }} come back as single braces, so braces in stored
		/// values survive unchanged.
		/// </summary>
		private static string SqlFormatEscape(string value)
		{
			string escaped = SqlEscape(value);
			return (escaped == null) ? null : escaped.Replace("{", "{{").Replace("}", "}}");
		}

		/// <summary>
		/// Wraps a name in square brackets and doubles any closing bracket, for example a]b becomes
		/// [a]]b]; a null name gives [].
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Chooses a message from e.Number and selectedLanguage: "en", "no", "de" and "fi" each get
		/// their own text, and any other code falls back to the last, Swedish text. Numbers 229,
		/// 230 and 300 take the permission branch, which tries to name the table and the action;
		/// other unlisted numbers get the generic connection-error text. It always returns false so
		/// callers can pass that result straight on as a failure.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
		{
			ProcessStop();
			string message = "";
			// Numbers 911 and 1038 below produce the same database-does-not-exist text.
			if (e.Number == 15350)
			{
				message = ((selectedLanguage == "en") ? "Could not connect to the database. This may be because an incorrect filename for the database has been specified." : ((selectedLanguage == "no") ? "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt." : ((selectedLanguage == "de") ? "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen." : ((selectedLanguage == "fi") ? "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä." : "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts."))));
			}
			else if (e.Number == -2)
			{
				message = ((selectedLanguage == "en") ? "SQL Server did not respond within the specified time." : ((selectedLanguage == "no") ? "SQL Server reagerte ikke innen den angitte tiden." : ((selectedLanguage == "de") ? "SQL Server reagerede ikke inden for den angivne tid." : ((selectedLanguage == "fi") ? "SQL Server ei vastannut määrätyn ajan kuluessa." : "SQL Server svarade inte inom angiven tid."))));
			}
			else if (e.Number != 229 && e.Number != 230 && e.Number != 300)
			{
				if (e.Number == 4064)
				{
					message = ((selectedLanguage == "en") ? "Could not connect to database because login was denied." : ((selectedLanguage == "no") ? "Kunne ikke koble til databasen fordi pålogging ble nektet." : ((selectedLanguage == "de") ? "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet." : ((selectedLanguage == "fi") ? "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin." : "Kunde inte ansluta till databasen eftersom inloggningen nekades."))));
				}
				else if (e.Number == 262)
				{
					message = ((selectedLanguage == "en") ? "No permission to the database." : ((selectedLanguage == "no") ? "Ingen tillatelse til databasen." : ((selectedLanguage == "de") ? "Ingen tilladelse til databasen." : ((selectedLanguage == "fi") ? "Tietokannasta ei ole lupaa." : "Ingen behörighet till databasen."))));
				}
				else if (e.Number == 2)
				{
					message = ((selectedLanguage == "en") ? "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect." : ((selectedLanguage == "no") ? "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil." : ((selectedLanguage == "de") ? "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte." : ((selectedLanguage == "fi") ? "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen." : "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga."))));
				}
				else if (e.Number == 911)
				{
					message = ((selectedLanguage == "en") ? "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings." : ((selectedLanguage == "no") ? "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse." : ((selectedLanguage == "de") ? "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse." : ((selectedLanguage == "fi") ? "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa." : "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."))));
				}
				else if (e.Number == 1038)
				{
					message = ((selectedLanguage == "en") ? "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings." : ((selectedLanguage == "no") ? "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse." : ((selectedLanguage == "de") ? "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse." : ((selectedLanguage == "fi") ? "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa." : "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."))));
				}
				else if (e.Number == 3201)
				{
					message = ((selectedLanguage == "en") ? "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available." : ((selectedLanguage == "no") ? "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig." : ((selectedLanguage == "de") ? "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig." : ((selectedLanguage == "fi") ? "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä." : "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig."))));
				}
				else if (e.Number == 15151)
				{
					message = ((selectedLanguage == "en") ? "The SQL user lacks permission to perform the operation." : ((selectedLanguage == "no") ? "SQL-brukeren mangler tillatelse til å utføre operasjonen." : ((selectedLanguage == "de") ? "SQL-brugeren mangler tilladelse til at udføre operationen." : ((selectedLanguage == "fi") ? "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää." : "SQL-användaren  saknar behörighet för att kunna utföra åtgärden."))));
				}
				else if (e.Number == 8152)
				{
					message = ((selectedLanguage == "en") ? "A text field contains more characters than the allowed number of characters." : ((selectedLanguage == "no") ? "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn." : ((selectedLanguage == "de") ? "Et tekstfelt indeholder flere tegn end det tilladte antal tegn." : ((selectedLanguage == "fi") ? "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä." : "Ett textfält innehåller fler tecken än tillåtet antal tecken."))));
				}
				else
				{
					message = ((selectedLanguage == "en") ? "An error occurred while connecting to the database. See the error log for more information." : ((selectedLanguage == "no") ? "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon." : ((selectedLanguage == "de") ? "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information." : ((selectedLanguage == "fi") ? "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista." : "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information."))));
				}
			}
			else
			{
				// Permission branch: the table and the action are inferred only by searching the
				// server's message text.
				string action = "";
				string tableShowName = "";
				short index = 0;
				MainDatabaseTables[] tables = mainDatabaseTable;
				// Takes the first table whose Name occurs anywhere in the message, so a short name
				// that is a substring of another table's name can match first.
				while (index < tables.Length)
				{
					if (e.Message.Contains(tables[index].Name))
					{
						tableShowName = mainDatabaseTable[index].ShowName;
						break;
					}
					index += 1;
					tables = mainDatabaseTable;
				}
				// Keywords are tested in the order SELECT, UPDATE, INSERT, DELETE, so a message
				// containing both SELECT and DELETE is reported as select.
				if (e.Message.ToUpper().Contains("SELECT"))
				{
					action = ((selectedLanguage == "en") ? "select" : ((selectedLanguage == "no") ? "hente" : ((selectedLanguage == "de") ? "hente" : ((selectedLanguage == "fi") ? "hakea" : "hämta"))));
				}
				else if (e.Message.ToUpper().Contains("UPDATE"))
				{
					action = ((selectedLanguage == "en") ? "update" : ((selectedLanguage == "no") ? "endre" : ((selectedLanguage == "de") ? "ændre" : ((selectedLanguage == "fi") ? "muuttaa" : "ändra"))));
				}
				else if (e.Message.ToUpper().Contains("INSERT"))
				{
					action = ((selectedLanguage == "en") ? "insert" : ((selectedLanguage == "no") ? "sette inn" : ((selectedLanguage == "de") ? "indsætte" : ((selectedLanguage == "fi") ? "lisätä" : "sätta in"))));
				}
				else if (e.Message.ToUpper().Contains("DELETE"))
				{
					action = ((selectedLanguage == "en") ? "delete" : ((selectedLanguage == "no") ? "slette" : ((selectedLanguage == "de") ? "slette" : ((selectedLanguage == "fi") ? "poistaa" : "ta bort"))));
				}
				// If both a table and an action were found, both are named; if only the action was
				// found, a fixed "okänt object" text stands in for the table; if only the table
				// was found, a general action wording is used; if neither was found, message stays
				// empty.
				if (action != "" && tableShowName != "")
				{
					message = ((selectedLanguage == "en") ? ("The SQL user has no permission to " + action + " " + tableShowName) : ((selectedLanguage == "no") ? ("SQL-brukeren har ingen tillatelse til å " + action + " " + tableShowName) : ((selectedLanguage == "de") ? ("SQL-brugeren har ingen tilladelse til å " + action + " " + tableShowName) : ((selectedLanguage == "fi") ? ("SQL-käyttäjälle ei ole lupaa " + action + " " + tableShowName) : ("SQL användaren saknar behörighet att " + action + " " + tableShowName)))));
				}
				else if (action != "" && tableShowName == "")
				{
					message = ((selectedLanguage == "en") ? ("The SQL user has no permission to " + action + " okänt object") : ((selectedLanguage == "no") ? ("SQL-brukeren har ingen tillatelse til å " + action + " okänt object") : ((selectedLanguage == "de") ? ("SQL-brugeren har ingen tilladelse til å " + action + " okänt object") : ((selectedLanguage == "fi") ? ("SQL-käyttäjälle ei ole lupaa " + action + " okänt object") : ("SQL användaren saknar behörighet att " + action + " okänt object")))));
				}
				else if (action == "" && tableShowName != "")
				{
					message = ((selectedLanguage == "en") ? ("The SQL user lacks permission to perform action for " + tableShowName) : ((selectedLanguage == "no") ? ("SQL-brukeren mangler tillatelse til å utføre handling for " + tableShowName) : ((selectedLanguage == "de") ? ("SQL-bruger mangler tilladelse til at udføre handling for " + tableShowName) : ((selectedLanguage == "fi") ? ("SQL-käyttäjälle ei ole oikeutta toimia: " + tableShowName) : ("SQL användaren saknar behörighet att utföra åtgärd för " + tableShowName)))));
				}
				// A non-empty detail is placed under a "no permission" heading with a blank line
				// in between; otherwise the heading alone is used.
				if (message != "")
				{
					message = ((selectedLanguage == "en") ? ("No permission to the database.\r\n\r\n" + message) : ((selectedLanguage == "no") ? ("Ingen tillatelse til databasen.\r\n\r\n" + message) : ((selectedLanguage == "de") ? ("Ingen tilladelse til databasen.\r\n\r\n" + message) : ((selectedLanguage == "fi") ? ("Tietokannasta ei ole lupaa.\r\n\r\n" + message) : ("Ingen behörighet till databasen.\r\n\r\n" + message)))));
				}
				else
				{
					message = ((selectedLanguage == "en") ? "No permission to the database." : ((selectedLanguage == "no") ? "Ingen tillatelse til databasen." : ((selectedLanguage == "de") ? "Ingen tilladelse til databasen." : ((selectedLanguage == "fi") ? "Tietokannasta ei ole lupaa." : "Ingen behörighet till databasen."))));
				}
			}
			// The dialog copies this form's scaling values so it is laid out to match, and it is
			// modal, so the log entry below is written only after the user closes it.
			if (showMessage)
			{
				SQLError sqlErrorForm = new SQLError();
				sqlErrorForm.autoScaleRatioX = autoScaleRatioX;
				sqlErrorForm.autoScaleRatioY = autoScaleRatioY;
				sqlErrorForm.autoScaleExtraX = autoScaleExtraX;
				sqlErrorForm.autoScaleExtraY = autoScaleExtraY;
				sqlErrorForm.labelMessage1.Text = message;
				// The raw number and server text go into the dialog's text box, separate from the
				// localized summary.
				sqlErrorForm.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				sqlErrorForm.ShowDialog();
			}
			DateTime dateTime = DateTime.Now;
			// Logging happens whether or not the dialog was shown, with the localized text and the
			// raw "number: message" pair.
			SaveErrorLogEntry(dateTime, message, e.Number.ToString() + ": " + e.Message);
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SqlExceptionError(SqlException e)
		{
			return SqlExceptionError(e, true);
		}

		/// <summary>
		/// Creates the History header row for one change and returns its new identity as a string.
		/// That value is the historyID the HistoryAdd* methods expect. It returns "" when no row
		/// comes back or when a SqlException occurs.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string identityNo = "";
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				// The timestamp is written as a literal from ConvertToSqlDateTime while the other
				// values are parameters; the trailing select of @@identity returns the new key in
				// the same round trip.
				sqlQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, '" + ConvertToSqlDateTime(dateTime) + "', @UserCreated); select @@identity as IdentityNo8";
				sqlCommand.CommandText = sqlQuery;
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				// A null UserName on loggedInUser is stored as an empty string, as are null table
				// names and IDs.
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader reader = sqlCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					identityNo = reader["IdentityNo8"].ToString();
				}
				return identityNo;
			}
			catch (SqlException e)
			{
				// On failure the user sees the error dialog and gets an empty ID; the finally
				// block still closes the connection.
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Records the stored value of a numeric column when it differs from compareValue. Nothing
		/// is written to the database here; the INSERT is only appended to strHistorySqlQuery.
		/// Returns true only when an entry was queued; unchanged values and SQL errors both return
		/// false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string currentValue = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				// The key column name is built as tableName + "ID", for example table Invoice is
				// looked up by [InvoiceID] = @TableID.
				sqlQuery = "SELECT " + QuoteIdentifier(columnName) + " FROM " + QuoteIdentifier(tableName) + " WHERE " + QuoteIdentifier(tableName + "ID") + " = @TableID";
				sqlCommand.CommandText = sqlQuery;
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection2.Open();
				SqlDataReader reader = sqlCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					// With no matching row, or with a NULL (DBNull prints as ""), currentValue
					// stays "".
					currentValue = reader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// Commas are turned into dots on both sides before GetDoubleFromString, so values
			// written with either decimal separator are compared on the same footing.
			if (GetDoubleFromString(currentValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				return false;
			}
			// Entries in the buffer are separated by " ; " so the buffer can run as one batch; the
			// first entry gets no separator.
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The stored value is written with dot decimals, and all values are escaped for both
			// SQL quoting and the later string.Format step.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + SqlFormatEscape(historyID) + "', '" + SqlFormatEscape(columnName) + "', '" + SqlFormatEscape(currentValue.Replace(",", ".")) + "')";
			return true;
		}

		/// <summary>
		/// Same read, compare and queue steps as HistoryAddFloat, but the comparison is textual,
		/// not numeric.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string currentValue = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + QuoteIdentifier(columnName) + " FROM " + QuoteIdentifier(tableName) + " WHERE " + QuoteIdentifier(tableName + "ID") + " = @TableID";
				sqlCommand.CommandText = sqlQuery;
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection2.Open();
				SqlDataReader reader = sqlCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					currentValue = reader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// Only compareValue is trimmed, and the match is exact string equality, so 007 and 7
			// count as different and would be queued.
			if (currentValue == compareValue.Trim())
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The stored value goes into HistoryInt exactly as it was read from the database.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + SqlFormatEscape(historyID) + "', '" + SqlFormatEscape(columnName) + "', '" + SqlFormatEscape(currentValue) + "')";
			return true;
		}

		/// <summary>
		/// Same read, compare and queue steps, for a date column; a NULL stored date is never
		/// recorded.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
			// If no row matches the key, currentValue keeps this DateTime.Now value, which is then
			// compared and queued as if it had been read.
			DateTime currentValue = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + QuoteIdentifier(columnName) + " FROM " + QuoteIdentifier(tableName) + " WHERE " + QuoteIdentifier(tableName + "ID") + " = @TableID";
				sqlCommand.CommandText = sqlQuery;
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection2.Open();
				SqlDataReader reader = sqlCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					// A NULL column returns false straight away; the finally block still closes
					// the connection.
					if (reader[columnName] == DBNull.Value)
					{
						return false;
					}
					currentValue = Convert.ToDateTime(reader[columnName].ToString());
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// Equality is exact to the tick, so any difference in time of day also counts as a
			// change.
			if (currentValue == compareValue)
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The date is formatted by ConvertToSqlDate, not by SqlFormatEscape.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + SqlFormatEscape(historyID) + "', '" + SqlFormatEscape(columnName) + "', '" + ConvertToSqlDate(currentValue) + "')";
			return true;
		}

		/// <summary>
		/// Same read, compare and queue steps, for text columns. The entry goes to one of several
		/// tables chosen by the length of the stored value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string currentValue = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + QuoteIdentifier(columnName) + " FROM " + QuoteIdentifier(tableName) + " WHERE " + QuoteIdentifier(tableName + "ID") + " = @TableID";
				sqlCommand.CommandText = sqlQuery;
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection2.Open();
				SqlDataReader reader = sqlCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					currentValue = reader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// Exact, case-sensitive comparison with no trimming, so added trailing spaces count as
			// a change.
			if (currentValue == compareValue)
			{
				return false;
			}
			string historyTable;
			// Buckets are chosen by lower bound: length 0 gives HistoryNvarchar0, 1 to 29 gives
			// HistoryNvarchar30, 30 to 99 gives HistoryNvarchar100, 100 to 299 gives
			// HistoryNvarchar300, 300 to 1999 gives HistoryNvarchar2000, and 2000 or more gives
			// HistoryNvarchar4000. For example, a 150-character value goes to HistoryNvarchar300.
			if (currentValue.Length >= 2000)
			{
				historyTable = "HistoryNvarchar4000";
			}
			else if (currentValue.Length >= 300)
			{
				historyTable = "HistoryNvarchar2000";
			}
			else if (currentValue.Length >= 100)
			{
				historyTable = "HistoryNvarchar300";
			}
			else if (currentValue.Length >= 30)
			{
				historyTable = "HistoryNvarchar100";
			}
			else if (currentValue.Length >= 1)
			{
				historyTable = "HistoryNvarchar30";
			}
			else
			{
				historyTable = "HistoryNvarchar0";
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The target table name comes only from the fixed list above, so it is put inside
			// brackets directly.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + historyTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + SqlFormatEscape(historyID) + "', '" + SqlFormatEscape(columnName) + "', '" + SqlFormatEscape(currentValue) + "')";
			return true;
		}

		/// <summary>
		/// Same read, compare and queue steps, for a bit column.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string currentValue = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string sqlQuery = "";
				sqlQuery = "SELECT " + QuoteIdentifier(columnName) + " FROM " + QuoteIdentifier(tableName) + " WHERE " + QuoteIdentifier(tableName + "ID") + " = @TableID";
				sqlCommand.CommandText = sqlQuery;
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection2.Open();
				SqlDataReader reader = sqlCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					currentValue = reader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// An empty read (no row or NULL) is skipped before Convert.ToBoolean runs. Otherwise
			// the "True" or "False" text read from the column is compared with compareValue.
			if (currentValue == "" || Convert.ToBoolean(currentValue) == compareValue)
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The stored value is queued as the text "True" or "False".
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + SqlFormatEscape(historyID) + "', '" + SqlFormatEscape(columnName) + "', '" + SqlFormatEscape(currentValue) + "')";
			return true;
		}

		/// <summary>
		/// Runs everything queued by the HistoryAdd* methods as one command. It returns false
		/// without opening a connection when the buffer is empty or only whitespace.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryInsertSqlQuery()
		{
			if (strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				// The buffer is passed through string.Format with the form's Name, which turns the
				// doubled braces from SqlFormatEscape back into single ones.
				sqlCommand.CommandText = string.Format(strHistorySqlQuery, Name);
				sqlConnection2.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				// The buffer is cleared in finally, so after a failed batch the queued entries are
				// discarded and a new set of changes starts empty.
				strHistorySqlQuery = "";
				sqlConnection2.Close();
			}
			return true;
		}
	}
}
