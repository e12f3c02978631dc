/*
 * Turns SQL Server exceptions into localized user messages and error-log entries, and records
 * column-level change history for database rows. SqlExceptionError picks a message from the
 * exception number and selectedLanguage, may show it in an SQLError dialog, logs it and returns
 * false; every history method here sends its SqlException through it. HistoryAdd inserts a History
 * row and returns its identity as text. The typed HistoryAdd methods each read one column of one
 * row, compare it with a supplied value and, when they differ, append an INSERT carrying the value
 * read to the shared strHistorySqlQuery string. HistoryInsertSqlQuery then runs that batch as one
 * command and clears it, so the queuing calls must come before it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class EmailAdd : Form
	{
		/// <summary>
		/// Builds the message in the branch chain below: one branch per recognised exception
		/// number, each with one text per language. Any language code other than the four tested,
		/// including null, gets the final else text. The method calls ProcessStop first, writes a
		/// log entry whether or not the dialog is shown, and always returns false, so a caller can
		/// return its result directly as a failure value.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			// flag is never changed, so every comparison with it is the same as testing for true.
			bool flag = true;
			// Stopped before the message is built and any dialog opens, so it runs even when
			// showMessage is false.
			this.ProcessStop();
			string text = "";
			// Numbers not matched by any branch fall through to the generic text that points to
			// the error log.
			if (e.Number == 15350)
			{
				if (this.selectedLanguage == "en")
				{
					text = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					text = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if (e.Number == -2)
			{
				if (this.selectedLanguage == "en")
				{
					text = "SQL Server did not respond within the specified time.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					text = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
			{
				// text4 collects the table's display name and text3 the verb; both start empty,
				// and the checks after the verb search use that to tell which parts were found.
				string text2 = "";
				string text3 = text2;
				string text4 = text3;
				short num = 0;
				// Takes the first table in array order whose Name occurs anywhere in the message,
				// using a case-sensitive match. When one table name contains another, order
				// matters: a message about "CustomerAddress" would match an entry named "Customer"
				// placed earlier. num advances in step with i and indexes the same entry.
				MainDatabaseTables[] array = this.mainDatabaseTable;
				for (int i = 0; i < array.Length; i++)
				{
					if (e.Message.Contains(array[num].Name))
					{
						text4 = this.mainDatabaseTable[(int)num].ShowName;
						break;
					}
					num += 1;
				}
				// The message is upper-cased so the SQL keyword is found in any case. Keywords are
				// tried in the order SELECT, UPDATE, INSERT, DELETE, and the first found wins, so
				// a message containing both SELECT and DELETE yields the select verb.
				if (e.Message.ToUpper().Contains("SELECT") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "select";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "hente";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "hente";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "hakea";
					}
					else
					{
						text3 = "hämta";
					}
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "update";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "endre";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "ændre";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "muuttaa";
					}
					else
					{
						text3 = "ändra";
					}
				}
				else if (e.Message.ToUpper().Contains("INSERT") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "insert";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "sette inn";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "indsætte";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "lisätä";
					}
					else
					{
						text3 = "sätta in";
					}
				}
				else if (e.Message.ToUpper().Contains("DELETE") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "delete";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "slette";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "slette";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "poistaa";
					}
					else
					{
						text3 = "ta bort";
					}
				}
				// Combines the parts found. Both parts give "no permission to <verb> <table>". A
				// verb alone gets a fixed unknown-object suffix. A table alone gets "perform
				// action for <table>". With neither, text stays empty and only the heading below
				// is used.
				if (text3 != "" && text4 != "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "The SQL user has no permission to " + text3 + " " + text4;
					}
					else if (this.selectedLanguage == "no")
					{
						text = "SQL-brukeren har ingen tillatelse til å " + text3 + " " + text4;
					}
					else if (this.selectedLanguage == "de")
					{
						text = "SQL-brugeren har ingen tilladelse til å " + text3 + " " + text4;
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "SQL-käyttäjälle ei ole lupaa " + text3 + " " + text4;
					}
					else
					{
						text = "SQL användaren saknar behörighet att " + text3 + " " + text4;
					}
				}
				else if (text3 != "" && text4 == "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "The SQL user has no permission to " + text3 + " okänt object";
					}
					else if (this.selectedLanguage == "no")
					{
						text = "SQL-brukeren har ingen tillatelse til å " + text3 + " okänt object";
					}
					else if (this.selectedLanguage == "de")
					{
						text = "SQL-brugeren har ingen tilladelse til å " + text3 + " okänt object";
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "SQL-käyttäjälle ei ole lupaa " + text3 + " okänt object";
					}
					else
					{
						text = "SQL användaren saknar behörighet att " + text3 + " okänt object";
					}
				}
				else if (text3 == "" && text4 != "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "The SQL user lacks permission to perform action for " + text4;
					}
					else if (this.selectedLanguage == "no")
					{
						text = "SQL-brukeren mangler tillatelse til å utføre handling for " + text4;
					}
					else if (this.selectedLanguage == "de")
					{
						text = "SQL-bruger mangler tilladelse til at udføre handling for " + text4;
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "SQL-käyttäjälle ei ole oikeutta toimia: " + text4;
					}
					else
					{
						text = "SQL användaren saknar behörighet att utföra åtgärd för " + text4;
					}
				}
				// Puts the heading and a blank line in front of the detail. Example in English: a
				// message that names a table whose ShowName is "Invoices" and contains "SELECT"
				// becomes "No permission to the database.\r\n\r\nThe SQL user has no permission to
				// select Invoices".
				if (text != "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "No permission to the database.\r\n\r\n" + text;
					}
					else if (this.selectedLanguage == "no")
					{
						text = "Ingen tillatelse til databasen.\r\n\r\n" + text;
					}
					else if (this.selectedLanguage == "de")
					{
						text = "Ingen tilladelse til databasen.\r\n\r\n" + text;
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "Tietokannasta ei ole lupaa.\r\n\r\n" + text;
					}
					else
					{
						text = "Ingen behörighet till databasen.\r\n\r\n" + text;
					}
				}
				else if (this.selectedLanguage == "en")
				{
					text = "No permission to the database.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Ingen tillatelse til databasen.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Ingen tilladelse til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					text = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 4064)
			{
				if (this.selectedLanguage == "en")
				{
					text = "Could not connect to database because login was denied.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else
				{
					text = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if (e.Number == 262)
			{
				// Gives only the bare permission heading, with no table or verb detail.
				if (this.selectedLanguage == "en")
				{
					text = "No permission to the database.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Ingen tillatelse til databasen.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Ingen tilladelse til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					text = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 2)
			{
				if (this.selectedLanguage == "en")
				{
					text = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else
				{
					text = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if (e.Number == 911)
			{
				if (this.selectedLanguage == "en")
				{
					text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					text = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 1038)
			{
				if (this.selectedLanguage == "en")
				{
					// Same texts as the branch for 911, so both numbers show the same message.
					text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					text = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 3201)
			{
				if (this.selectedLanguage == "en")
				{
					text = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}
				else
				{
					text = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if (e.Number == 15151)
			{
				if (this.selectedLanguage == "en")
				{
					text = "The SQL user lacks permission to perform the operation.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else
				{
					text = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if (e.Number == 8152)
			{
				if (this.selectedLanguage == "en")
				{
					text = "A text field contains more characters than the allowed number of characters.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					text = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else if (this.selectedLanguage == "en")
			{
				// Fallback for every exception number not handled above.
				text = "An error occurred while connecting to the database. See the error log for more information.";
			}
			else if (this.selectedLanguage == "no")
			{
				text = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
			}
			else if (this.selectedLanguage == "de")
			{
				text = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
			}
			else if (this.selectedLanguage == "fi")
			{
				text = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
			}
			else
			{
				text = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
			}

			// With showMessage true the modal dialog blocks here until the user closes it.
			if (showMessage == flag)
			{
				SQLError sQLError = new SQLError();
				// The scaling values are copied from this form so the dialog scales the same way.
				sQLError.autoScaleRatioX = this.autoScaleRatioX;
				sQLError.autoScaleRatioY = this.autoScaleRatioY;
				sQLError.autoScaleExtraX = this.autoScaleExtraX;
				sQLError.autoScaleExtraY = this.autoScaleExtraY;
				sQLError.labelMessage1.Text = text;
				// The friendly text goes in the label, and the raw number and server message go in
				// the text box.
				sQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				sQLError.ShowDialog();
			}
			// When the dialog was shown, the logged time is taken after it closes, not when the
			// exception was raised.
			DateTime errorTime = DateTime.Now;
			this.SaveErrorLogEntry(errorTime, text, (e.Number + ": " + e.Message));
			return false;
		}

		/// <summary>
		/// Convenience overload that always shows the dialog; every history method in this file
		/// uses it.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return this.SqlExceptionError(e, true);
		}

		/// <summary>
		/// Inserts an active History row for the given table and row id, stamped with the supplied
		/// time and the logged-in user's name, and returns the new identity as a string. It returns
		/// an empty string if the server sends no row back or a SqlException occurs; the exception
		/// is first reported through SqlExceptionError.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			SqlConnection sqlConnection = new SqlConnection();
			// Each history method opens its own connection from databaseConnection2, and the
			// finally block closes it on success and on error.
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				// The INSERT and the identity SELECT go in one batch, so the reader's single row
				// holds the id of the row just inserted. The values are passed as parameters, and
				// null arguments become empty strings.
				text = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				// The template has no braces, so the Format call returns it unchanged.
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime));
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				string result2 = "";
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// Only the first row is read; with no row, result2 stays empty.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result2 = sqlDataReader["IdentityNo8"].ToString();
				}
				result = result2;
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				string result3 = "";
				return result3;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Reads columnName from the row of tableName whose &lt;tableName&gt;ID equals tableID, and
		/// compares it with compareValue as numbers. If they differ, it queues a HistoryFloat row
		/// holding the value read from the database, not compareValue, and returns true. It returns
		/// false when they match or on a SqlException. The dateTime argument is not used in the
		/// body.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			bool result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				// Table and column names are joined into the SQL text as given; only the row id is
				// a parameter. The key column is the table name followed by "ID".
				text2 = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// With no matching row, or a NULL value whose ToString gives an empty string, text
				// stays empty and that empty string is what gets compared.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Commas become dots on both sides before the strings go to GetDoubleFromString, so
			// both are normalised the same way before the numeric comparison.
			if (this.GetDoubleFromString(text.Replace(",", "."), true) != this.GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				// Statements in the batch are separated by " ; ", so no separator goes in front of
				// the first one.
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery += " ; ";
				}
				// Values are written into the SQL as quoted literals passed through
				// EscapeHistoryValue. The stored number uses a dot as decimal separator.
				this.strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('True', " +
					"'" + this.EscapeHistoryValue(historyID) + "', '" + this.EscapeHistoryValue(columnName) + "', '" + this.EscapeHistoryValue(text.Replace(",", ".")) + "')";
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same read-compare-queue pattern as HistoryAddFloat, but compares as text and queues into
		/// HistoryInt. Returns true only when a row was queued.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			bool result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				text2 = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Only compareValue is trimmed. The database text is compared as read, so "5" against
			// " 5 " counts as equal, but a stored value with surrounding spaces would differ.
			if (text != compareValue.Trim())
			{
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery += " ; ";
				}
				this.strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('True', " +
					"'" + this.EscapeHistoryValue(historyID) + "', '" + this.EscapeHistoryValue(columnName) + "', '" + this.EscapeHistoryValue(text) + "')";
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same pattern for date columns, queuing into HistoryDate the date read from the database,
		/// formatted by ConvertToSqlDate. A NULL in the column returns false at once and queues
		/// nothing.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// Starts as the current time and keeps it when the query returns no row, so the
			// comparison below then uses the current time.
			DateTime dateTime2 = DateTime.Now;
			bool result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// The check runs inside try, so the finally block still closes the connection
					// on this early return.
					if (sqlDataReader[columnName] == DBNull.Value)
					{
						result = false;
						return result;
					}
					dateTime2 = Convert.ToDateTime(sqlDataReader[columnName].ToString());
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The comparison covers the full DateTime value, including the time part.
			if (dateTime2 != compareValue)
			{
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery += " ; ";
				}
				this.strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('True', " +
					"'" + this.EscapeHistoryValue(historyID) + "', '" + this.EscapeHistoryValue(columnName) + "', '" + this.ConvertToSqlDate(dateTime2) + "')";
				return true;
			}
			return false;
		}
		/// <summary>
		/// Same pattern for text columns. The history table is chosen by the length of the value
		/// read, and an empty value is recorded too.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			bool result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				text2 = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Exact, case-sensitive comparison with no trimming on either side.
			if (text != compareValue)
			{
				string str;
				// Length tiers: 2000 or more goes to HistoryNvarchar4000, 300 to 1999 to
				// HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
				// HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and 0 to HistoryNvarchar0. For
				// example, a 150-character value goes to HistoryNvarchar300.
				if (text.Length >= 2000)
				{
					str = "HistoryNvarchar4000";
				}
				else if (text.Length >= 300)
				{
					str = "HistoryNvarchar2000";
				}
				else if (text.Length >= 100)
				{
					str = "HistoryNvarchar300";
				}
				else if (text.Length >= 30)
				{
					str = "HistoryNvarchar100";
				}
				else if (text.Length >= 1)
				{
					str = "HistoryNvarchar30";
				}
				else
				{
					if (text.Length != 0)
					{
						return false;
					}
					str = "HistoryNvarchar0";
				}
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery += " ; ";
				}
				this.strHistorySqlQuery += "INSERT INTO [" + str + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('True', " +
					"'" + this.EscapeHistoryValue(historyID) + "', '" + this.EscapeHistoryValue(columnName) + "', '" + this.EscapeHistoryValue(text) + "')";
				return true;
			}
			return false;
		}
		/// <summary>
		/// Same pattern for bit columns, queuing into HistoryBoolean the text read from the
		/// database.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			bool result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				text2 = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
				return result;
			}
			finally
			{
				sqlConnection.Close();
			}
			// An empty read (no row or NULL) queues nothing. Otherwise the reader's text, such as
			// "True", is parsed and compared with compareValue.
			if (text != "" && Convert.ToBoolean(text) != compareValue)
			{
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery += " ; ";
				}
				this.strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('True', " +
					"'" + this.EscapeHistoryValue(historyID) + "', '" + this.EscapeHistoryValue(columnName) + "', '" + this.EscapeHistoryValue(text) + "')";
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sends every statement queued by the typed HistoryAdd methods as one command. It returns
		/// false when nothing is queued or on a SqlException, and true otherwise.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			if (this.strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			bool result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// Format with this.Name turns each doubled brace left by EscapeHistoryValue back
				// into a single one, so the stored values keep their original braces.
				sqlCommand.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
				sqlConnection.Open();
				int num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = false;
				return result;
			}
			finally
			{
				// The queue is cleared in finally, so statements are dropped after a failed run as
				// well as after a successful one.
				this.strHistorySqlQuery = "";
				sqlConnection.Close();
			}
			return true;
		}

		/// <summary>
		/// Prepares a value for a quoted literal in the history batch. Null becomes empty and
		/// single quotes are doubled for SQL. Braces are doubled so the later string.Format call
		/// reads them as literal braces; for example "a'{b}" becomes "a''{{b}}".
		/// </summary>
		private string EscapeHistoryValue(string value)
		{
			return (value ?? "").Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
		}
	}
}
