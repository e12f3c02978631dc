/*
 * Translates SQL Server exceptions into a localized message, optionally shows it in a dialog,
 * always writes it to the error log, and records change history for rows in the main database.
 * History is written in two stages. HistoryAdd inserts a header row and returns its identity. Each
 * typed HistoryAdd* method then reads a column's stored value, compares it with the value passed
 * in, and on a difference appends an INSERT of the stored value to the shared strHistorySqlQuery
 * batch. HistoryInsertSqlQuery runs the whole batch as one command and empties it. Every database
 * call here uses databaseConnection2 and routes SQL errors through SqlExceptionError, returning a
 * failure value instead of letting the exception escape.
 */
#pragma warning disable 1591

using System;

namespace Ekonomi
{
	public partial class FileLink
	{
		/// <summary>
		/// Builds a message from e.Number and selectedLanguage, optionally shows it, logs it, and
		/// always returns false, so a caller can write "return SqlExceptionError(e, ...)" from a
		/// method that reports success as a bool.
		/// </summary>
		bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage)
		{
			// ProcessStop runs before any message is built, so it also runs when showMessage is
			// false.
			ProcessStop();

			// operation and tableName2 are only filled in the permission branch; errorMessage is
			// set by every branch of the chain below.
			string errorMessage = "";
			string operation = "";
			string tableName2 = "";
			// Each branch tests selectedLanguage against "en", "no", "de" and "fi", and any other
			// value, including null, falls through to the final else text.
			if (e.Number == 15350)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					errorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if (e.Number == -2)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "SQL Server did not respond within the specified time.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					errorMessage = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
			{
				// Finds the first entry in mainDatabaseTable whose Name occurs anywhere in the
				// server's message and uses its ShowName. The match is a plain substring test in
				// array order, so an earlier entry whose Name is contained in a later one's wins.
				operation = "";
				tableName2 = "";

				for (short i = 0; i < mainDatabaseTable.Length; i++)
				{
					if (e.Message.Contains(mainDatabaseTable[i].Name))
					{
						tableName2 = mainDatabaseTable[i].ShowName;
						break;
					}
				}

				// Keywords are tested on the upper-cased message in the order SELECT, UPDATE,
				// INSERT, DELETE, and only the first found sets operation.
				if (e.Message.ToUpper().Contains("SELECT") == true)
				{
					if (selectedLanguage == "en")
					{
						operation = "select";
					}
					else if (selectedLanguage == "no")
					{
						operation = "hente";
					}
					else if (selectedLanguage == "de")
					{
						operation = "hente";
					}
					else if (selectedLanguage == "fi")
					{
						operation = "hakea";
					}
					else
					{
						operation = "hämta";
					}
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == true)
				{
					if (selectedLanguage == "en")
					{
						operation = "update";
					}
					else if (selectedLanguage == "no")
					{
						operation = "endre";
					}
					else if (selectedLanguage == "de")
					{
						operation = "ændre";
					}
					else if (selectedLanguage == "fi")
					{
						operation = "muuttaa";
					}
					else
					{
						operation = "ändra";
					}
				}
				else if (e.Message.ToUpper().Contains("INSERT") == true)
				{
					if (selectedLanguage == "en")
					{
						operation = "insert";
					}
					else if (selectedLanguage == "no")
					{
						operation = "sette inn";
					}
					else if (selectedLanguage == "de")
					{
						operation = "indsætte";
					}
					else if (selectedLanguage == "fi")
					{
						operation = "lisätä";
					}
					else
					{
						operation = "sätta in";
					}
				}
				else if (e.Message.ToUpper().Contains("DELETE") == true)
				{
					if (selectedLanguage == "en")
					{
						operation = "delete";
					}
					else if (selectedLanguage == "no")
					{
						operation = "slette";
					}
					else if (selectedLanguage == "de")
					{
						operation = "slette";
					}
					else if (selectedLanguage == "fi")
					{
						operation = "poistaa";
					}
					else
					{
						operation = "ta bort";
					}
				}

				// The three combinations below cover a found verb, a found table, or both. If
				// neither was found, errorMessage stays empty and the else at the end gives only
				// the bare heading. Example: a message containing "SELECT" and a table Name whose
				// ShowName is "Customers" gives "The SQL user has no permission to select
				// Customers" in English.
				if (operation != "" && tableName2 != "")
				{
					if (selectedLanguage == "en")
					{
						errorMessage = "The SQL user has no permission to " + operation + " " + tableName2;
					}
					else if (selectedLanguage == "no")
					{
						errorMessage = "SQL-brukeren har ingen tillatelse til å " + operation + " " + tableName2;
					}
					else if (selectedLanguage == "de")
					{
						errorMessage = "SQL-brugeren har ingen tilladelse til å " + operation + " " + tableName2;
					}
					else if (selectedLanguage == "fi")
					{
						errorMessage = "SQL-käyttäjälle ei ole lupaa " + operation + " " + tableName2;
					}
					else
					{
						errorMessage = "SQL användaren saknar behörighet att " + operation + " " + tableName2;
					}
				}
				else if (operation != "" && tableName2 == "")
				{
					if (selectedLanguage == "en")
					{
						errorMessage = "The SQL user has no permission to " + operation + " okänt object";
					}
					else if (selectedLanguage == "no")
					{
						errorMessage = "SQL-brukeren har ingen tillatelse til å " + operation + " okänt object";
					}
					else if (selectedLanguage == "de")
					{
						errorMessage = "SQL-brugeren har ingen tilladelse til å " + operation + " okänt object";
					}
					else if (selectedLanguage == "fi")
					{
						errorMessage = "SQL-käyttäjälle ei ole lupaa " + operation + " okänt object";
					}
					else
					{
						errorMessage = "SQL användaren saknar behörighet att " + operation + " okänt object";
					}
				}
				else if (operation == "" && tableName2 != "")
				{
					if (selectedLanguage == "en")
					{
						errorMessage = "The SQL user lacks permission to perform action for " + tableName2;
					}
					else if (selectedLanguage == "no")
					{
						errorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableName2;
					}
					else if (selectedLanguage == "de")
					{
						errorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + tableName2;
					}
					else if (selectedLanguage == "fi")
					{
						errorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableName2;
					}
					else
					{
						errorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + tableName2;
					}
				}
				// A detail line is placed under the heading, separated by a blank line (two
				// CRLFs).
				if (errorMessage != "")
				{
					if (selectedLanguage == "en")
					{
						errorMessage = "No permission to the database." + "\r\n" + "\r\n" + errorMessage;
					}
					else if (selectedLanguage == "no")
					{
						errorMessage = "Ingen tillatelse til databasen." + "\r\n" + "\r\n" + errorMessage;
					}
					else if (selectedLanguage == "de")
					{
						errorMessage = "Ingen tilladelse til databasen." + "\r\n" + "\r\n" + errorMessage;
					}
					else if (selectedLanguage == "fi")
					{
						errorMessage = "Tietokannasta ei ole lupaa." + "\r\n" + "\r\n" + errorMessage;
					}
					else
					{
						errorMessage = "Ingen behörighet till databasen." + "\r\n" + "\r\n" + errorMessage;
					}
				}
				else
				{
					// Neither a verb nor a table was recognized, so only the heading is used.
					if (selectedLanguage == "en")
					{
						errorMessage = "No permission to the database.";
					}
					else if (selectedLanguage == "no")
					{
						errorMessage = "Ingen tillatelse til databasen.";
					}
					else if (selectedLanguage == "de")
					{
						errorMessage = "Ingen tilladelse til databasen.";
					}
					else if (selectedLanguage == "fi")
					{
						errorMessage = "Tietokannasta ei ole lupaa.";
					}
					else
					{
						errorMessage = "Ingen behörighet till databasen.";
					}
				}
			}
			else if (e.Number == 4064)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "Could not connect to database because login was denied.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else
				{
					errorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if (e.Number == 262)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "No permission to the database.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Ingen tillatelse til databasen.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Ingen tilladelse til databasen.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					errorMessage = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 2)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else
				{
					errorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if (e.Number == 911)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					errorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 1038)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					errorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 3201)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}
				else
				{
					errorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if (e.Number == 15151)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "The SQL user lacks permission to perform the operation.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else
				{
					errorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if (e.Number == 8152)
			{
				if (selectedLanguage == "en")
				{
					errorMessage = "A text field contains more characters than the allowed number of characters.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					errorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else
			{
				// Any number not matched above gets a generic text that points to the error log;
				// the raw number and message are still logged below.
				if (selectedLanguage == "en")
				{
					errorMessage = "An error occurred while connecting to the database. See the error log for more information.";
				}
				else if (selectedLanguage == "no")
				{
					errorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}
				else if (selectedLanguage == "de")
				{
					errorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}
				else if (selectedLanguage == "fi")
				{
					errorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}
				else
				{
					errorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}

			// The dialog takes the window scaling values of this form before it is shown, so it is
			// sized to match.
			if (showMessage == true)
			{
				SQLError sqlError = new SQLError();
				sqlError.autoScaleRatioX = autoScaleRatioX;
				sqlError.autoScaleRatioY = autoScaleRatioY;
				sqlError.autoScaleExtraX = autoScaleExtraX;
				sqlError.autoScaleExtraY = autoScaleExtraY;
				sqlError.labelMessage1.Text = errorMessage;
				// The text box shows the raw server number and message, while the label shows the
				// translated text.
				sqlError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				sqlError.ShowDialog();
			}
			// Logging happens whether or not the dialog was shown, with the time taken here rather
			// than the time of the failure.
			DateTime dateTime = DateTime.Now;
			SaveErrorLogEntry(dateTime, errorMessage, e.Number + ": " + e.Message);
			return false;
		}

		/// <summary>
		/// Shorthand that always shows the dialog.
		/// </summary>
		bool SqlExceptionError(System.Data.SqlClient.SqlException e)
		{
			return SqlExceptionError(e, true);
		}

		/// <summary>
		/// Inserts one History header row for a change to tableName/tableID and returns its new
		/// identity as text. Returns "" if the insert raises a SQL error or yields no row. The
		/// typed HistoryAdd* methods link their detail rows to this value.
		/// </summary>
		string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string pLastIdentity = "";
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			// The connection created on the line above is replaced by the one ConnectToDatabase
			// returns.
			sqlConnection = ConnectToDatabase(databaseConnection2);

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string sqlExecute = "";

				// The trailing SELECT @@identity returns the key generated by the INSERT in the
				// same batch, and the reader reads it as the IdentityNo8 column.
				sqlExecute = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";

				// The text is passed through string.Format with Name; it has no placeholders, so
				// it reaches the command unchanged.
				sqlCommand.CommandText = string.Format(sqlExecute, Name);
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				// The creation time goes in as the text from ConvertToSqlDateTime; the user comes
				// from loggedInUser, and "" stands in for a null value.
				sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

				// Only one row is expected, so a single Read is enough. With no row, pLastIdentity
				// stays "".
				if (sqlDataReader.HasRows == true)
				{
					sqlDataReader.Read();
					pLastIdentity = sqlDataReader["IdentityNo8"].ToString();
				}
				else
				{
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				// The finally block still closes the connection after this return.
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return pLastIdentity;
		}

		/// <summary>
		/// Queues a HistoryFloat row holding the column's stored value when it differs numerically
		/// from compareValue. Returns true only if a row was queued, and false on a SQL error or an
		/// equal value.
		/// </summary>
		bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string valueCurrent = "";

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string sqlExecute = "";

				// The key column name is the table name followed by "ID"; for example, tableName
				// "Invoice" gives "WHERE InvoiceID = @TableID". Only the key value is a parameter.
				sqlExecute = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.CommandText = string.Format(sqlExecute, Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

				if (sqlDataReader.HasRows == true)
				{
					sqlDataReader.Read();
					// The value is read as text, so NULL becomes "". With no matching row it also
					// stays "".
					valueCurrent = sqlDataReader[columnName].ToString();
				}
				else
				{
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Commas become dots on both sides before parsing, so stored "12,50" and new "12.5"
			// reach GetDoubleFromString in the same form. Values it parses as equal queue nothing.
			if (GetDoubleFromString(valueCurrent.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				return false;
			}
			// Statements in the batch are joined with " ; " so HistoryInsertSqlQuery can send them
			// as one command.
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The values are written as quoted literals, not parameters, so each passes through
			// HistorySqlText first. The stored value is kept with a dot as the decimal separator.
			strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + HistorySqlText(historyID) + "', '" + HistorySqlText(columnName) + "', '" + HistorySqlText(valueCurrent.Replace(",", ".")) + "')";
			
			return true;
		}

		/// <summary>
		/// Same flow as HistoryAddFloat, but it compares the stored text exactly against
		/// compareValue with surrounding spaces trimmed, without parsing a number.
		/// </summary>
		bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string valueCurrent = "";

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string sqlExecute = "";

				sqlExecute = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.CommandText = string.Format(sqlExecute, Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

				if (sqlDataReader.HasRows == true)
				{
					sqlDataReader.Read();
					valueCurrent = sqlDataReader[columnName].ToString();
				}
				else
				{
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Only compareValue is trimmed. For example, stored "5" and new " 5 " are equal, while
			// stored "5" and new "05" queue a row.
			if (valueCurrent == compareValue.Trim())
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + HistorySqlText(historyID) + "', '" + HistorySqlText(columnName) + "', '" + HistorySqlText(valueCurrent) + "')";

			return true;
		}

		/// <summary>
		/// Same flow for a date column. It queues the stored DateTime when it differs from
		/// compareValue, and a NULL stored value queues nothing.
		/// </summary>
		bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			// This value is only replaced when a row is found, so with no row the comparison below
			// uses the current time.
			DateTime valueCurrent = DateTime.Now;

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string sqlExecute = "";

				sqlExecute = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.CommandText = string.Format(sqlExecute, Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

				if (sqlDataReader.HasRows == true)
				{
					sqlDataReader.Read();
					// A NULL column returns false straight away; the finally block still closes
					// the connection.
					if (sqlDataReader[columnName] == DBNull.Value)
					{
						return false;
					}
					// The value goes through its string form and back, so Convert.ToDateTime
					// parses it with the current culture.
					valueCurrent = Convert.ToDateTime(sqlDataReader[columnName].ToString());
				}
				else
				{
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// DateTime equality compares the exact time, so a difference of any size down to the
			// tick queues a row.
			if (valueCurrent == compareValue)
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The date is formatted by ConvertToSqlDate rather than HistorySqlText, so no quote or
			// brace escaping is applied to it.
			strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + HistorySqlText(historyID) + "', '" + HistorySqlText(columnName) + "', '" + ConvertToSqlDate(valueCurrent) + "')";
			
			return true;
		}

		/// <summary>
		/// Prepares text to sit inside a single-quoted SQL literal in the history batch. Null
		/// becomes "".
		/// </summary>
		string HistorySqlText(string value)
		{
			if (value == null)
			{
				return "";
			}
			// Doubling ' keeps the value inside its literal. Doubling { and } is needed because
			// HistoryInsertSqlQuery passes the whole batch through string.Format, which turns "{{"
			// back into "{". For example, "O'Brien {x}" becomes "O''Brien {{x}}".
			return value.Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
		}

		/// <summary>
		/// Queues the stored text of a string column when it differs from compareValue. The target
		/// history table is chosen by the stored value's length.
		/// </summary>
		bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string valueCurrent = "";

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string sqlExecute = "";

				sqlExecute = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.CommandText = string.Format(sqlExecute, Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

				if (sqlDataReader.HasRows == true)
				{
					sqlDataReader.Read();
					valueCurrent = sqlDataReader[columnName].ToString();
				}
				else
				{
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The comparison is ordinal and case-sensitive, and no trimming is applied to either
			// side.
			if (valueCurrent == compareValue)
			{
				return false;
			}
			string sqlTableName = "";
			// Length buckets: 0 goes to HistoryNvarchar0, 1–29 to HistoryNvarchar30, 30–99 to
			// HistoryNvarchar100, 100–299 to HistoryNvarchar300, 300–1999 to HistoryNvarchar2000,
			// and 2000 or more to HistoryNvarchar4000. For example, a 150-character value goes to
			// HistoryNvarchar300.
			if (valueCurrent.Length >= 2000)
			{
				sqlTableName = "HistoryNvarchar4000";
			}
			else if (valueCurrent.Length >= 300)
			{
				sqlTableName = "HistoryNvarchar2000";
			}
			else if (valueCurrent.Length >= 100)
			{
				sqlTableName = "HistoryNvarchar300";
			}
			else if (valueCurrent.Length >= 30)
			{
				sqlTableName = "HistoryNvarchar100";
			}
			else if (valueCurrent.Length >= 1)
			{
				sqlTableName = "HistoryNvarchar30";
			}
			else if (valueCurrent.Length == 0)
			{
				sqlTableName = "HistoryNvarchar0";
			}
			else
			{
				return false;
			}

			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The table name comes from the fixed set above, so it is placed in brackets without
			// escaping; the other values pass through HistorySqlText.
			strHistorySqlQuery += "INSERT INTO [" + sqlTableName + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + HistorySqlText(historyID) + "', '" + HistorySqlText(columnName) + "', '" + HistorySqlText(valueCurrent) + "')";

			return true;
		}

		/// <summary>
		/// Queues a HistoryBoolean row with the stored value when it differs from compareValue.
		/// </summary>
		bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);
			string valueCurrent = "";

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				string sqlExecute = "";

				sqlExecute = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand.CommandText = string.Format(sqlExecute, Name);
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				sqlConnection.Open();
				System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

				if (sqlDataReader.HasRows == true)
				{
					sqlDataReader.Read();
					// The bit column's text form is what gets stored and passed to
					// Convert.ToBoolean below.
					valueCurrent = sqlDataReader[columnName].ToString();
				}
				else
				{
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Convert.ToBoolean accepts "True" and "False" in any case. An empty value (no row or
			// NULL) holds no old value, so nothing is queued.
			if (valueCurrent == "" || Convert.ToBoolean(valueCurrent) == compareValue)
			{
				return false;
			}
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}
			// The value stored is the text read from the database, not compareValue.
			strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + HistorySqlText(historyID) + "', '" + HistorySqlText(columnName) + "', '" + HistorySqlText(valueCurrent) + "')";
			
			return true;
		}

		/// <summary>
		/// Sends every queued history INSERT as one command. Returns false if nothing is queued or
		/// a SQL error occurs.
		/// </summary>
		bool HistoryInsertSqlQuery()
		{
			// A blank batch returns before any connection is opened, and the batch is left as it
			// is.
			if (strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
			sqlConnection = ConnectToDatabase(databaseConnection2);

			try
			{
				System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;
				// This is the string.Format pass that the brace doubling in HistorySqlText
				// prepares for.
				sqlCommand.CommandText = string.Format(strHistorySqlQuery, Name);
				sqlConnection.Open();
				int rows = sqlCommand.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				// Clearing in finally empties the batch on success and on failure, so a failed
				// batch is not sent again by the next call.
				strHistorySqlQuery = "";
				sqlConnection.Close();
			}
			return true;
		}
	}
}

#pragma warning restore 1591
