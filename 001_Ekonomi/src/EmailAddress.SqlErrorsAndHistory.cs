/*
 * Turns SQL Server errors into messages in the selected language and records column-level change
 * history. SqlExceptionError maps a SqlException number to text for en, no, de or fi, with a
 * last-else fallback for any other code. It optionally shows that text in an SQLError dialog and
 * always writes an error log entry. HistoryAdd inserts a History header row and returns its
 * identity as a string. The HistoryAdd* methods each read one column's stored value for a row and,
 * when it differs from the value passed in, append an INSERT for that stored value to the shared
 * strHistorySqlQuery buffer, which HistoryInsertSqlQuery runs as one batch and then empties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class EmailAddress : Form
	{
		/// <summary>
		/// Builds the user message in s from e.Number and selectedLanguage; any language code other
		/// than en, no, de or fi takes the last else branch in every chain. The local result is set
		/// to true and only serves as the constant in == comparisons. The method returns false in
		/// every case, so callers can return its value directly as a failure flag.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			bool result = true;
			ProcessStop();
			string s = "";
			if (e.Number == 15350)
			{
				if (this.selectedLanguage == "en")
				{
					s = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (this.selectedLanguage == "no")
				{
					s = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (this.selectedLanguage == "de")
				{
					s = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					s = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					s = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if (e.Number == -2)
			{
				if (this.selectedLanguage == "en")
				{
					s = "SQL Server did not respond within the specified time.";
				}
				else if (this.selectedLanguage == "no")
				{
					s = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (this.selectedLanguage == "de")
				{
					s = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if (this.selectedLanguage == "fi")
				{
					s = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					s = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (e.Number != 229 && e.Number != 230 && e.Number != 300)
			{
				if (e.Number == 4064)
				{
					if (this.selectedLanguage == "en")
					{
						s = "Could not connect to database because login was denied.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
					}
					else
					{
						s = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
					}
				}
				else if (e.Number == 262)
				{
					if (this.selectedLanguage == "en")
					{
						s = "No permission to the database.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "Ingen tillatelse til databasen.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "Ingen tilladelse til databasen.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "Tietokannasta ei ole lupaa.";
					}
					else
					{
						s = "Ingen behörighet till databasen.";
					}
				}
				else if (e.Number == 2)
				{
					if (this.selectedLanguage == "en")
					{
						s = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
					}
					else
					{
						s = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
					}
				}
				else if (e.Number == 911)
				{
					if (this.selectedLanguage == "en")
					{
						s = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
					}
					else
					{
						s = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
					}
				}
				else if (e.Number == 1038)
				{
					if (this.selectedLanguage == "en")
					{
						s = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
					}
					else
					{
						s = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
					}
				}
				else if (e.Number == 3201)
				{
					if (this.selectedLanguage == "en")
					{
						s = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
					}
					else
					{
						s = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
					}
				}
				else if (e.Number == 15151)
				{
					if (this.selectedLanguage == "en")
					{
						s = "The SQL user lacks permission to perform the operation.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "SQL-brugeren mangler tilladelse til at udføre operationen.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
					}
					else
					{
						s = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
					}
				}
				else if (e.Number == 8152)
				{
					if (this.selectedLanguage == "en")
					{
						s = "A text field contains more characters than the allowed number of characters.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
					}
					else
					{
						s = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
					}
				}
				else if (this.selectedLanguage == "en")
				{
					s = "An error occurred while connecting to the database. See the error log for more information.";
				}
				else if (this.selectedLanguage == "no")
				{
					s = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}
				else if (this.selectedLanguage == "de")
				{
					s = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}
				else if (this.selectedLanguage == "fi")
				{
					s = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}
				else
				{
					s = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}
			else
			{
				// Permission branch for 229, 230 and 300: the message is built from two parts
				// found in e.Message, the display name of a known table (str) and a localized verb
				// (text), each left empty when not found.
				string empty = "";
				string text = empty;
				string str = empty;
				checked
				{
					// Takes the ShowName of the first mainDatabaseTable entry whose Name occurs
					// anywhere in the message, so table order decides the match when one Name is
					// contained in another or in other message text.
					for (short num = 0; (int)num < mainDatabaseTable.Length; num = (short)((int)num + 1))
					{
						if (e.Message.Contains(mainDatabaseTable[(int)num].Name))
						{
							str = mainDatabaseTable[(int)num].ShowName;
							break;
						}
					}
					// The verbs are tested in the order SELECT, UPDATE, INSERT, DELETE against the
					// upper-cased message, so a message containing both UPDATE and SELECT yields
					// the select verb.
					if (e.Message.ToUpper().Contains("SELECT") == result)
					{
						if (this.selectedLanguage == "en")
						{
							text = "select";
						}
						else if (this.selectedLanguage == "no")
						{
							text = "hente";
						}
						else if (this.selectedLanguage == "de")
						{
							text = "hente";
						}
						else if (this.selectedLanguage == "fi")
						{
							text = "hakea";
						}
						else
						{
							text = "hämta";
						}
					}
					else if (e.Message.ToUpper().Contains("UPDATE") == result)
					{
						if (this.selectedLanguage == "en")
						{
							text = "update";
						}
						else if (this.selectedLanguage == "no")
						{
							text = "endre";
						}
						else if (this.selectedLanguage == "de")
						{
							text = "ændre";
						}
						else if (this.selectedLanguage == "fi")
						{
							text = "muuttaa";
						}
						else
						{
							text = "ändra";
						}
					}
					else if (e.Message.ToUpper().Contains("INSERT") == result)
					{
						if (this.selectedLanguage == "en")
						{
							text = "insert";
						}
						else if (this.selectedLanguage == "no")
						{
							text = "sette inn";
						}
						else if (this.selectedLanguage == "de")
						{
							text = "indsætte";
						}
						else if (this.selectedLanguage == "fi")
						{
							text = "lisätä";
						}
						else
						{
							text = "sätta in";
						}
					}
					else if (e.Message.ToUpper().Contains("DELETE") == result)
					{
						if (this.selectedLanguage == "en")
						{
							text = "delete";
						}
						else if (this.selectedLanguage == "no")
						{
							text = "slette";
						}
						else if (this.selectedLanguage == "de")
						{
							text = "slette";
						}
						else if (this.selectedLanguage == "fi")
						{
							text = "poistaa";
						}
						else
						{
							text = "ta bort";
						}
					}
					// Four outcomes: verb and table give a full sentence; a verb alone appends the
					// fixed suffix okänt object, the same in every language; a table alone gives a
					// generic action sentence; neither leaves s empty.
					if (text != "" && str != "")
					{
						if (this.selectedLanguage == "en")
						{
							s = "The SQL user has no permission to " + text + " " + str;
						}
						else if (this.selectedLanguage == "no")
						{
							s = "SQL-brukeren har ingen tillatelse til å " + text + " " + str;
						}
						else if (this.selectedLanguage == "de")
						{
							s = "SQL-brugeren har ingen tilladelse til å " + text + " " + str;
						}
						else if (this.selectedLanguage == "fi")
						{
							s = "SQL-käyttäjälle ei ole lupaa " + text + " " + str;
						}
						else
						{
							s = "SQL användaren saknar behörighet att " + text + " " + str;
						}
					}
					else if (text != "" && str == "")
					{
						if (this.selectedLanguage == "en")
						{
							s = "The SQL user has no permission to " + text + " okänt object";
						}
						else if (this.selectedLanguage == "no")
						{
							s = "SQL-brukeren har ingen tillatelse til å " + text + " okänt object";
						}
						else if (this.selectedLanguage == "de")
						{
							s = "SQL-brugeren har ingen tilladelse til å " + text + " okänt object";
						}
						else if (this.selectedLanguage == "fi")
						{
							s = "SQL-käyttäjälle ei ole lupaa " + text + " okänt object";
						}
						else
						{
							s = "SQL användaren saknar behörighet att " + text + " okänt object";
						}
					}
					else if (text == "" && str != "")
					{
						if (this.selectedLanguage == "en")
						{
							s = "The SQL user lacks permission to perform action for " + str;
						}
						else if (this.selectedLanguage == "no")
						{
							s = "SQL-brukeren mangler tillatelse til å utføre handling for " + str;
						}
						else if (this.selectedLanguage == "de")
						{
							s = "SQL-bruger mangler tilladelse til at udføre handling for " + str;
						}
						else if (this.selectedLanguage == "fi")
						{
							s = "SQL-käyttäjälle ei ole oikeutta toimia: " + str;
						}
						else
						{
							s = "SQL användaren saknar behörighet att utföra åtgärd för " + str;
						}
					}
					// A non-empty s gets the no-permission heading and a blank line put in front
					// of it; when neither part was found, the heading alone becomes the message,
					// so this branch never ends with an empty s.
					if (s != "")
					{
						if (this.selectedLanguage == "en")
						{
							s = "No permission to the database.\r\n\r\n" + s;
						}
						else if (this.selectedLanguage == "no")
						{
							s = "Ingen tillatelse til databasen.\r\n\r\n" + s;
						}
						else if (this.selectedLanguage == "de")
						{
							s = "Ingen tilladelse til databasen.\r\n\r\n" + s;
						}
						else if (this.selectedLanguage == "fi")
						{
							s = "Tietokannasta ei ole lupaa.\r\n\r\n" + s;
						}
						else
						{
							s = "Ingen behörighet till databasen.\r\n\r\n" + s;
						}
					}
					else if (this.selectedLanguage == "en")
					{
						s = "No permission to the database.";
					}
					else if (this.selectedLanguage == "no")
					{
						s = "Ingen tillatelse til databasen.";
					}
					else if (this.selectedLanguage == "de")
					{
						s = "Ingen tilladelse til databasen.";
					}
					else if (this.selectedLanguage == "fi")
					{
						s = "Tietokannasta ei ole lupaa.";
					}
					else
					{
						s = "Ingen behörighet till databasen.";
					}
				}
			}
			// The dialog gets this form's auto-scale ratios and extras before it is shown, then
			// shows the built text in labelMessage1 and the raw number and message in
			// textBoxMessage; ShowDialog blocks until the user closes it.
			if (showMessage == result)
			{
				SQLError sQLError = new SQLError();
				sQLError.autoScaleRatioX = this.autoScaleRatioX;
				sQLError.autoScaleRatioY = this.autoScaleRatioY;
				sQLError.autoScaleExtraX = this.autoScaleExtraX;
				sQLError.autoScaleExtraY = this.autoScaleExtraY;
				sQLError.labelMessage1.Text = s;
				sQLError.textBoxMessage.Text = checked(e.Number.ToString() + ": " + e.Message);
				sQLError.ShowDialog();
			}
			DateTime now = DateTime.Now;
			// The log gets the same built text and raw detail as the dialog, stamped with local
			// time, and is written even when showMessage is false.
			SaveErrorLogEntry(now, s, e.Number + ": " + e.Message);
			return false;
		}
		
		/// <summary>
		/// Shorthand that always shows the dialog; every database method in this file reports a
		/// caught SqlException through it.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return this.SqlExceptionError(e, true);
		}

		/// <summary>
		/// Escapes a value for use inside a single-quoted SQL literal by doubling each quote, so
		/// it's becomes it''s; null becomes an empty string. The HistoryAdd* methods apply it to
		/// the values they splice into strHistorySqlQuery.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Inserts an active History row for the given table and row ID, stamped with the logged-in
		/// user's name and dateTime as converted by ConvertToSqlDateTime, and returns the new row's
		/// identity as a string. Returns an empty string when the insert fails with a SqlException
		/// (after the error dialog) or when no row comes back.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string text = "";
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// The batch ends with select @@identity, so the same ExecuteReader call returns
				// the generated key in column IdentityNo8; the text holds no braces, so
				// string.Format returns it unchanged.
				string text2 = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				sqlCommand.CommandText = string.Format(text2, this.Name);
				// Null arguments are sent as empty strings rather than as DBNull.
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				// HasRows guards Read, so an empty result leaves text as an empty string.
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader["IdentityNo8"].ToString();
				}
				result = text;
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				result = "";
			}
			finally
			{
				// Runs after success and after a caught SqlException; any other exception type
				// still propagates after the close.
				sqlConnection.Close();
			}
			return result;
		}
		
		/// <summary>
		/// Reads the current value of columnName for the row whose ID is tableID and queues a
		/// HistoryFloat row holding that stored value when it differs numerically from
		/// compareValue. Returns true only when an INSERT was queued; an equal value or a
		/// SqlException returns false and leaves strHistorySqlQuery unchanged. Nothing reaches the
		/// database until HistoryInsertSqlQuery runs.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				string[] array = new string[7];
				array[0] = "SELECT ";
				array[1] = columnName;
				array[2] = " FROM ";
				array[3] = tableName;
				array[4] = " WHERE ";
				array[5] = tableName;
				array[6] = "ID = @ID";
				// The key column is the table name plus ID: tableName Invoice and columnName
				// Amount give SELECT Amount FROM Invoice WHERE InvoiceID = @ID. Table and column
				// names are spliced in as they are; only the row ID is a parameter.
				commandText = string.Concat(array);
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@ID", tableID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// A NULL column gives an empty string from ToString, the same as a missing
					// row.
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				connection.Close();
			}
			// Both sides have commas turned into dots before GetDoubleFromString, so 12,5 and 12.5
			// compare equal and nothing is queued. compareValue must be non-null, as Replace is
			// called on it.
			if (this.GetDoubleFromString(text.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				return false;
			}
			// Statements are joined with a semicolon so the whole buffer can run as one command.
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] array2 = new string[9];
			array2[0] = this.strHistorySqlQuery;
			array2[1] = "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			array2[2] = "True', '";
			array2[3] = SqlText(historyID);
			array2[4] = "', '";
			array2[5] = SqlText(columnName);
			array2[6] = "', '";
			// The stored value, with commas replaced by dots, is what gets recorded, not
			// compareValue.
			array2[7] = SqlText(text.Replace(",", "."));
			array2[8] = "')";
			this.strHistorySqlQuery = string.Concat(array2);
			return true;
		}
		
		/// <summary>
		/// Same read, compare and queue flow as HistoryAddFloat, writing to HistoryInt.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				string[] array = new string[7];
				array[0] = "SELECT ";
				array[1] = columnName;
				array[2] = " FROM ";
				array[3] = tableName;
				array[4] = " WHERE ";
				array[5] = tableName;
				array[6] = "ID = @ID";
				commandText = string.Concat(array);
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@ID", tableID ?? "");
				connection.Open();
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
				return false;
			}
			finally
			{
				connection.Close();
			}
			// Plain string comparison of the stored text against the trimmed compareValue, so 05
			// and 5 count as different and queue an entry.
			if (text == compareValue.Trim())
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] array2 = new string[9];
			array2[0] = this.strHistorySqlQuery;
			array2[1] = "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			array2[2] = "True', '";
			array2[3] = SqlText(historyID);
			array2[4] = "', '";
			array2[5] = SqlText(columnName);
			array2[6] = "', '";
			array2[7] = SqlText(text);
			array2[8] = "')";
			this.strHistorySqlQuery = string.Concat(array2);
			return true;
		}
		
		/// <summary>
		/// Same flow for date columns, writing to HistoryDate with the value formatted by
		/// ConvertToSqlDate instead of SqlText.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			// Starts as the current time: if no row is found, this value is what gets compared
			// with compareValue and queued.
			DateTime dateTime2 = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				string[] array = new string[7];
				array[0] = "SELECT ";
				array[1] = columnName;
				array[2] = " FROM ";
				array[3] = tableName;
				array[4] = " WHERE ";
				array[5] = tableName;
				array[6] = "ID = @ID";
				commandText = string.Concat(array);
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@ID", tableID ?? "");
				connection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// A NULL stored date returns false without queuing anything; the finally block
					// still closes the connection.
					if (sqlDataReader[columnName] == DBNull.Value)
					{
						return false;
					}
					// The value goes through ToString and Convert.ToDateTime, which parse with the
					// current culture.
					dateTime2 = Convert.ToDateTime(sqlDataReader[columnName].ToString());
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				connection.Close();
			}
			// DateTime equality compares ticks, so values that differ only in time of day or
			// fractions of a second count as changed.
			if (dateTime2 == compareValue)
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] array2 = new string[9];
			array2[0] = this.strHistorySqlQuery;
			array2[1] = "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			array2[2] = "True', '";
			array2[3] = SqlText(historyID);
			array2[4] = "', '";
			array2[5] = SqlText(columnName);
			array2[6] = "', '";
			array2[7] = this.ConvertToSqlDate(dateTime2);
			array2[8] = "')";
			this.strHistorySqlQuery = string.Concat(array2);
			return true;
		}
		
		/// <summary>
		/// Same flow for text columns; the stored value is queued into one of several
		/// HistoryNvarchar tables chosen by its length.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string historyTable;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				string[] array = new string[7];
				array[0] = "SELECT ";
				array[1] = columnName;
				array[2] = " FROM ";
				array[3] = tableName;
				array[4] = " WHERE ";
				array[5] = tableName;
				array[6] = "ID = @ID";
				text2 = string.Concat(array);
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlCommand.Parameters.AddWithValue("@ID", tableID ?? "");
				sqlConnection2.Open();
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
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// Ordinal, case-sensitive comparison with no trimming, so abc and ABC count as a
			// change.
			if (text == compareValue)
			{
				return false;
			}
			// Length is measured on the stored text before quotes are doubled: 2000 and up go to
			// HistoryNvarchar4000, 300 to 1999 to HistoryNvarchar2000, 100 to 299 to
			// HistoryNvarchar300, 30 to 99 to HistoryNvarchar100, 1 to 29 to HistoryNvarchar30,
			// and empty text to HistoryNvarchar0. A 150-character value lands in
			// HistoryNvarchar300.
			if (text.Length >= 2000)
			{
				historyTable = "HistoryNvarchar4000";
			}
			else if (text.Length >= 300)
			{
				historyTable = "HistoryNvarchar2000";
			}
			else if (text.Length >= 100)
			{
				historyTable = "HistoryNvarchar300";
			}
			else if (text.Length >= 30)
			{
				historyTable = "HistoryNvarchar100";
			}
			else if (text.Length >= 1)
			{
				historyTable = "HistoryNvarchar30";
			}
			else
			{
				historyTable = "HistoryNvarchar0";
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] array2 = new string[11];
			array2[0] = this.strHistorySqlQuery;
			array2[1] = "INSERT INTO [";
			array2[2] = historyTable;
			array2[3] = "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			array2[4] = "True', '";
			array2[5] = SqlText(historyID);
			array2[6] = "', '";
			array2[7] = SqlText(columnName);
			array2[8] = "', '";
			array2[9] = SqlText(text);
			array2[10] = "')";
			this.strHistorySqlQuery = string.Concat(array2);
			return true;
		}
		
		/// <summary>
		/// Same flow for boolean columns, writing the stored text to HistoryBoolean.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "";
				string[] array = new string[7];
				array[0] = "SELECT ";
				array[1] = columnName;
				array[2] = " FROM ";
				array[3] = tableName;
				array[4] = " WHERE ";
				array[5] = tableName;
				array[6] = "ID = @ID";
				commandText = string.Concat(array);
				sqlCommand.CommandText = string.Format(commandText, this.Name);
				sqlCommand.Parameters.AddWithValue("@ID", tableID ?? "");
				connection.Open();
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
				return false;
			}
			finally
			{
				connection.Close();
			}
			// The stored value must convert to a boolean. A missing row or a NULL column leaves
			// text as "", which holds no old value, so nothing is queued.
			if (text == "" || Convert.ToBoolean(text) == compareValue)
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] array2 = new string[9];
			array2[0] = this.strHistorySqlQuery;
			array2[1] = "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			array2[2] = "True', '";
			array2[3] = SqlText(historyID);
			array2[4] = "', '";
			array2[5] = SqlText(columnName);
			array2[6] = "', '";
			array2[7] = SqlText(text);
			array2[8] = "')";
			this.strHistorySqlQuery = string.Concat(array2);
			return true;
		}
		
		/// <summary>
		/// Runs every statement queued in strHistorySqlQuery as one command. Returns false without
		/// connecting when the buffer is empty or whitespace, false after reporting a SqlException,
		/// and true after a successful run.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			if (this.strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = connection;
				sqlCommand.CommandType = CommandType.Text;
				sqlCommand.CommandText = this.strHistorySqlQuery;
				connection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				// The buffer is cleared in finally, so queued statements are dropped after a
				// failed batch as well as after a successful one, and the next HistoryAdd* call
				// starts a new batch.
				this.strHistorySqlQuery = "";
				connection.Close();
			}
			return true;
		}
	}
}
