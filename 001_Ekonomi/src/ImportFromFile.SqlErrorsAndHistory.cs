/*
 * Turns SQL Server exceptions into localized messages and records field history for the import
 * form. SqlExceptionError stops the running process, picks a message by error number and
 * selectedLanguage, can show it in a SQLError dialog, and always writes it to the error log. The
 * history methods read a column's stored value and compare it with the incoming one. When the two
 * differ, they append an INSERT of the stored value to the shared strHistorySqlQuery text.
 * HistoryInsertSqlQuery then runs that whole batch at once and clears it, and HistoryAdd inserts
 * the header History row and returns its identity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ImportFromFile : Form
	{
		/// <summary>
		/// Always returns false, so callers can pass its result on as a failure flag. Every branch
		/// tests selectedLanguage for four codes and uses its final else text for any other code,
		/// including an unset one.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			bool isTrue = true;
			// ProcessStop runs before the message is chosen or shown, so the process is stopped
			// even when showMessage is false.
			this.ProcessStop();
			string message = "";
			string action = "";
			string showName = "";
			// Each listed error number gets a fixed message; 911 and 1038 share the same text, and
			// a number not listed falls through to the generic message at the end.
			if (e.Number == 15350)
			{
				if (this.selectedLanguage == "en")
				{
					message = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					message = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if (e.Number == -2)
			{
				if (this.selectedLanguage == "en")
				{
					message = "SQL Server did not respond within the specified time.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					message = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
			{
				// Permission errors build their text from two pieces found in the server message.
				// The table is the ShowName of the first entry, in mainDatabaseTable order, whose
				// Name occurs anywhere in the message. The action is taken from the first of
				// SELECT, UPDATE, INSERT and DELETE found in the upper-cased message. Because
				// matching is by substring, a table name contained in a longer name can match
				// first.
				message = "";
				action = "";
				showName = "";
				ImportFromFile.MainDatabaseTables[] tables = this.mainDatabaseTable;
				for (short index = 0; index < tables.Length; index += 1)
				{
					if (e.Message.Contains(tables[(int)index].Name))
					{
						showName = this.mainDatabaseTable[(int)index].ShowName;
						break;
					}
				}
				// The order of these tests decides the action when the message holds more than one
				// keyword, so SELECT wins over the others.
				if (e.Message.ToUpper().Contains("SELECT") == isTrue)
				{
					if (this.selectedLanguage == "en")
					{
						action = "select";
					}
					else if (this.selectedLanguage == "no")
					{
						action = "hente";
					}
					else if (this.selectedLanguage == "de")
					{
						action = "hente";
					}
					else if (this.selectedLanguage == "fi")
					{
						action = "hakea";
					}
					else
					{
						action = "hämta";
					}
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == isTrue)
				{
					if (this.selectedLanguage == "en")
					{
						action = "update";
					}
					else if (this.selectedLanguage == "no")
					{
						action = "endre";
					}
					else if (this.selectedLanguage == "de")
					{
						action = "ændre";
					}
					else if (this.selectedLanguage == "fi")
					{
						action = "muuttaa";
					}
					else
					{
						action = "ändra";
					}
				}
				else if (e.Message.ToUpper().Contains("INSERT") == isTrue)
				{
					if (this.selectedLanguage == "en")
					{
						action = "insert";
					}
					else if (this.selectedLanguage == "no")
					{
						action = "sette inn";
					}
					else if (this.selectedLanguage == "de")
					{
						action = "indsætte";
					}
					else if (this.selectedLanguage == "fi")
					{
						action = "lisätä";
					}
					else
					{
						action = "sätta in";
					}
				}
				else if (e.Message.ToUpper().Contains("DELETE") == isTrue)
				{
					if (this.selectedLanguage == "en")
					{
						action = "delete";
					}
					else if (this.selectedLanguage == "no")
					{
						action = "slette";
					}
					else if (this.selectedLanguage == "de")
					{
						action = "slette";
					}
					else if (this.selectedLanguage == "fi")
					{
						action = "poistaa";
					}
					else
					{
						action = "ta bort";
					}
				}
				// Action and table together give the specific sentence; an action alone uses a
				// fixed trailing literal in place of a table name; a table alone gets the general
				// sentence. Example with "en": a SELECT denial naming a table whose ShowName is
				// Customers gives "No permission to the database.", a blank line, then "The SQL
				// user has no permission to select Customers".
				if (action != "" && showName != "")
				{
					if (this.selectedLanguage == "en")
					{
						message = string.Concat(new string[]
						{
							"The SQL user has no permission to ",
							action,
							" ",
							showName
						});
					}
					else if (this.selectedLanguage == "no")
					{
						message = string.Concat(new string[]
						{
							"SQL-brukeren har ingen tillatelse til å ",
							action,
							" ",
							showName
						});
					}
					else if (this.selectedLanguage == "de")
					{
						message = string.Concat(new string[]
						{
							"SQL-brugeren har ingen tilladelse til å ",
							action,
							" ",
							showName
						});
					}
					else if (this.selectedLanguage == "fi")
					{
						message = string.Concat(new string[]
						{
							"SQL-käyttäjälle ei ole lupaa ",
							action,
							" ",
							showName
						});
					}
					else
					{
						message = string.Concat(new string[]
						{
							"SQL användaren saknar behörighet att ",
							action,
							" ",
							showName
						});
					}
				}
				else if (action != "" && showName == "")
				{
					if (this.selectedLanguage == "en")
					{
						message = string.Concat(new string[]
						{
							"The SQL user has no permission to ",
							action,
							" okänt object"
						});
					}
					else if (this.selectedLanguage == "no")
					{
						message = string.Concat(new string[]
						{
							"SQL-brukeren har ingen tillatelse til å ",
							action,
							" okänt object"
						});
					}
					else if (this.selectedLanguage == "de")
					{
						message = string.Concat(new string[]
						{
							"SQL-brugeren har ingen tilladelse til å ",
							action,
							" okänt object"
						});
					}
					else if (this.selectedLanguage == "fi")
					{
						message = string.Concat(new string[]
						{
							"SQL-käyttäjälle ei ole lupaa ",
							action,
							" okänt object"
						});
					}
					else
					{
						message = string.Concat(new string[]
						{
							"SQL användaren saknar behörighet att ",
							action,
							" okänt object"
						});
					}
				}
				else if (action == "" && showName != "")
				{
					if (this.selectedLanguage == "en")
					{
						message = "The SQL user lacks permission to perform action for " + showName;
					}
					else if (this.selectedLanguage == "no")
					{
						message = "SQL-brukeren mangler tillatelse til å utføre handling for " + showName;
					}
					else if (this.selectedLanguage == "de")
					{
						message = "SQL-bruger mangler tilladelse til at udføre handling for " + showName;
					}
					else if (this.selectedLanguage == "fi")
					{
						message = "SQL-käyttäjälle ei ole oikeutta toimia: " + showName;
					}
					else
					{
						message = "SQL användaren saknar behörighet att utföra åtgärd för " + showName;
					}
				}
				// A built sentence goes under the header line with a blank line between them; when
				// neither piece was found, only the header is shown.
				if (message != "")
				{
					if (this.selectedLanguage == "en")
					{
						message = "No permission to the database.\r\n\r\n" + message;
					}
					else if (this.selectedLanguage == "no")
					{
						message = "Ingen tillatelse til databasen.\r\n\r\n" + message;
					}
					else if (this.selectedLanguage == "de")
					{
						message = "Ingen tilladelse til databasen.\r\n\r\n" + message;
					}
					else if (this.selectedLanguage == "fi")
					{
						message = "Tietokannasta ei ole lupaa.\r\n\r\n" + message;
					}
					else
					{
						message = "Ingen behörighet till databasen.\r\n\r\n" + message;
					}
				}
				else if (this.selectedLanguage == "en")
				{
					message = "No permission to the database.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Ingen tillatelse til databasen.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Ingen tilladelse til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					message = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 4064)
			{
				if (this.selectedLanguage == "en")
				{
					message = "Could not connect to database because login was denied.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else
				{
					message = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if (e.Number == 262)
			{
				if (this.selectedLanguage == "en")
				{
					message = "No permission to the database.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Ingen tillatelse til databasen.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Ingen tilladelse til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					message = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 2)
			{
				if (this.selectedLanguage == "en")
				{
					message = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else
				{
					message = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if (e.Number == 911)
			{
				if (this.selectedLanguage == "en")
				{
					message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 1038)
			{
				if (this.selectedLanguage == "en")
				{
					message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 3201)
			{
				if (this.selectedLanguage == "en")
				{
					message = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}
				else
				{
					message = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if (e.Number == 15151)
			{
				if (this.selectedLanguage == "en")
				{
					message = "The SQL user lacks permission to perform the operation.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else
				{
					message = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if (e.Number == 8152)
			{
				if (this.selectedLanguage == "en")
				{
					message = "A text field contains more characters than the allowed number of characters.";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					message = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else if (this.selectedLanguage == "en")
			{
				message = "An error occurred while connecting to the database. See the error log for more information.";
			}
			else if (this.selectedLanguage == "no")
			{
				message = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
			}
			else if (this.selectedLanguage == "de")
			{
				message = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
			}
			else if (this.selectedLanguage == "fi")
			{
				message = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
			}
			else
			{
				message = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
			}
			// The dialog shows the localized text and, in a separate box, the raw number and
			// server message, and it takes this form's autoscale values.
			if (showMessage == isTrue)
			{
				SQLError sqlErrorForm = new SQLError();
				sqlErrorForm.autoScaleRatioX = this.autoScaleRatioX;
				sqlErrorForm.autoScaleRatioY = this.autoScaleRatioY;
				sqlErrorForm.autoScaleExtraX = this.autoScaleExtraX;
				sqlErrorForm.autoScaleExtraY = this.autoScaleExtraY;
				sqlErrorForm.labelMessage1.Text = message;
				// The detail text puts the number first, as "229: " followed by the server text,
				// and the same string goes to the error log.
				sqlErrorForm.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				sqlErrorForm.ShowDialog();
			}
			// The error is logged whether or not the dialog was shown, so the quiet path still
			// leaves a record.
			DateTime now = DateTime.Now;
			this.SaveErrorLogEntry(now, message, e.Number.ToString() + ": " + e.Message);
			return false;
		}

		/// <summary>
		/// Shorthand that always shows the dialog; every caller shown here uses it.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return this.SqlExceptionError(e, true);
		}

		/// <summary>
		/// Prepares text for a quoted literal inside strHistorySqlQuery. Single quotes are doubled
		/// for SQL. Braces are doubled because HistoryInsertSqlQuery passes the batch through
		/// string.Format, which turns "{{" back into "{" and fails on a lone brace. null becomes
		/// "". Example: "O'Brien {x}" becomes "O''Brien {{x}}".
		/// </summary>
		private static string HistoryLiteral(string text)
		{
			return (text ?? "").Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
		}

		/// <summary>
		/// Inserts one active History row for the given table name and row id, dated from dateTime
		/// and credited to the logged-in user. Returns the new identity as text, or "" on
		/// SqlException.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string result = "";
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = string.Concat(new string[]
				{
					"INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('",
					"True', ",
					"@tableName, @tableID, @dateCreated, @userCreated",
					"); select @@identity as IdentityNo8"
				});
				// The statement has no format items, so string.Format leaves it unchanged; the
				// date is sent as the text ConvertToSqlDateTime returns.
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@dateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
				sqlCommand.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["IdentityNo8"].ToString();
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// value stays "" when no row has this id.
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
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
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Both sides have commas turned into dots before GetDoubleFromString, so "12,50" and
			// "12.5" are compared as numbers rather than as text.
			if (this.GetDoubleFromString(value.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				return false;
			}
			// Entries are joined with " ; " so the batch runs as several statements in one
			// command; the separator goes only between entries.
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] parts = new string[9];
			parts[0] = this.strHistorySqlQuery;
			parts[1] = "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			parts[2] = "True', '";
			parts[3] = ImportFromFile.HistoryLiteral(historyID);
			parts[4] = "', '";
			parts[5] = ImportFromFile.HistoryLiteral(columnName);
			parts[6] = "', '";
			parts[7] = ImportFromFile.HistoryLiteral(value.Replace(",", "."));
			parts[8] = "')";
			this.strHistorySqlQuery = string.Concat(parts);
			return true;
		}

		/// <summary>
		/// Same read and queue steps as HistoryAddFloat, but the comparison is textual and the
		/// stored text is recorded unchanged.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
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
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Only compareValue is trimmed, so " 5 " matches a stored "5" but "05" does not. A
			// missing row gives "", which differs from any non-empty input.
			if (value == compareValue.Trim())
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] parts = new string[9];
			parts[0] = this.strHistorySqlQuery;
			parts[1] = "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			parts[2] = "True', '";
			parts[3] = ImportFromFile.HistoryLiteral(historyID);
			parts[4] = "', '";
			parts[5] = ImportFromFile.HistoryLiteral(columnName);
			parts[6] = "', '";
			parts[7] = ImportFromFile.HistoryLiteral(value);
			parts[8] = "')";
			this.strHistorySqlQuery = string.Concat(parts);
			return true;
		}

		/// <summary>
		/// Queues nothing when the stored column is NULL or equal to compareValue, time of day
		/// included. Otherwise the stored date is recorded through ConvertToSqlDate.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			DateTime storedValue = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// A NULL stored date ends the method here; returning from inside try still
					// runs the finally that closes the connection.
					if (sqlDataReader[columnName] == DBNull.Value)
					{
						return false;
					}
					storedValue = Convert.ToDateTime(sqlDataReader[columnName].ToString());
				}
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			if (storedValue == compareValue)
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] parts = new string[9];
			parts[0] = this.strHistorySqlQuery;
			parts[1] = "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			parts[2] = "True', '";
			parts[3] = ImportFromFile.HistoryLiteral(historyID);
			parts[4] = "', '";
			parts[5] = ImportFromFile.HistoryLiteral(columnName);
			parts[6] = "', '";
			parts[7] = ImportFromFile.HistoryLiteral(this.ConvertToSqlDate(storedValue));
			parts[8] = "')";
			this.strHistorySqlQuery = string.Concat(parts);
			return true;
		}

		/// <summary>
		/// Records the old text when a text column changes, in a history table chosen by the stored
		/// value's length.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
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
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// String == is ordinal, so "abc" and "ABC" count as a change.
			if (value == compareValue)
			{
				return false;
			}
			string historyTable;
			// Length bands: 0 characters go to HistoryNvarchar0, 1–29 to HistoryNvarchar30, 30–99
			// to HistoryNvarchar100, 100–299 to HistoryNvarchar300, 300–1999 to
			// HistoryNvarchar2000, and 2000 or more to HistoryNvarchar4000. A 45-character stored
			// name therefore goes to HistoryNvarchar100.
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
				historyTable = "HistoryNvarchar0";
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] parts = new string[11];
			parts[0] = this.strHistorySqlQuery;
			parts[1] = "INSERT INTO [";
			parts[2] = historyTable;
			parts[3] = "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			parts[4] = "True', '";
			parts[5] = ImportFromFile.HistoryLiteral(historyID);
			parts[6] = "', '";
			parts[7] = ImportFromFile.HistoryLiteral(columnName);
			parts[8] = "', '";
			parts[9] = ImportFromFile.HistoryLiteral(value);
			parts[10] = "')";
			this.strHistorySqlQuery = string.Concat(parts);
			return true;
		}

		/// <summary>
		/// Records the old bit value when it differs from compareValue. The stored text, such as
		/// "True", is recorded as read.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string value = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "";
				query = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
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
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The empty test comes first, so a NULL column or a missing row records nothing and
			// Convert.ToBoolean never sees "".
			if (value == "" || Convert.ToBoolean(value) == compareValue)
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			string[] parts = new string[9];
			parts[0] = this.strHistorySqlQuery;
			parts[1] = "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			parts[2] = "True', '";
			parts[3] = ImportFromFile.HistoryLiteral(historyID);
			parts[4] = "', '";
			parts[5] = ImportFromFile.HistoryLiteral(columnName);
			parts[6] = "', '";
			parts[7] = ImportFromFile.HistoryLiteral(value);
			parts[8] = "')";
			this.strHistorySqlQuery = string.Concat(parts);
			return true;
		}

		/// <summary>
		/// Runs every queued history INSERT as one command and returns true on success. A blank
		/// queue returns false without touching the database. It has to follow the HistoryAdd*
		/// calls for a change, because those only queue.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			// Trim means a queue holding only spaces counts as empty.
			if (this.strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// No format items remain, so string.Format only turns the doubled braces from
				// HistoryLiteral back into single ones.
				sqlCommand.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				this.SqlExceptionError(e);
				return false;
			}
			finally
			{
				// The queue is cleared in finally, so after a failure the queued entries are
				// dropped and never carried into the next batch.
				this.strHistorySqlQuery = "";
				sqlConnection.Close();
			}
			return true;
		}
	}
}
