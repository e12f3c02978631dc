/*
 * Turns SQL Server exceptions into localized messages for the user and the error log, and records
 * old column values in history tables before a row is changed. SqlExceptionError maps an error
 * number to a text in the language held in selectedLanguage, optionally shows it in an SQLError
 * dialog, logs it and returns false so callers can pass that result on. HistoryAdd inserts a
 * header row and returns its identity. The typed HistoryAdd* methods each read the current value
 * of one column, compare it with the incoming value, and on a difference append an INSERT to the
 * shared strHistorySqlQuery buffer. HistoryInsertSqlQuery then runs the whole buffer as one batch
 * and always empties it.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;

namespace Ekonomi
{
	public partial class Bill : Form
	{
		/// <summary>
		/// Builds one user-facing text in strMessage1 by testing e.Number against a fixed list of
		/// numbers, then shows the text when showMessage is true and always logs it. Every path
		/// ends in the same return, so the result is false whatever the error number.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			int i;

			// Abort process so that it does not loop if there is an error
			ProcessStop();

			// Give the user information about what is wrong
			string strMessage1 = "";
			// Each number gets its own if/else branch. A number that matches none of them falls to
			// the final else, which gives a general connection error that points to the error log.
			if ((e.Number == 15350))
			{
				// Vid tilkobling til databasen
				if (this.selectedLanguage == "en")
				{
					// Every message in this method comes from the same chain: "en", "no", "de" and
					// "fi" each have a branch, and any other value of selectedLanguage, including
					// an empty string, falls to the last else.
					strMessage1 = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					strMessage1 = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if ((e.Number == -2))
			{
				// The texts chosen for -2 say that SQL Server did not respond within the set time.
				if (this.selectedLanguage == "en")
				{
					strMessage1 = "SQL Server did not respond within the specified time.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					strMessage1 = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (((e.Number == 229)) || ((e.Number == 230)) || ((e.Number == 300)))
			{
				// Both strings stay empty until a match is found. The branch below uses that
				// emptiness to decide which of the three sentence forms to build.
				string strCommand = "";
				string strTable = "";
				// The loop stops at the first table whose Name occurs anywhere in the exception
				// text. The user sees that table's ShowName instead of its database name, so table
				// order in mainDatabaseTable decides which table wins when several names occur.
				for (i = 0; i <= this.mainDatabaseTable.Length - 1; i++)
				{
					if (e.Message.Contains(this.mainDatabaseTable[i].Name))
					{
						strTable = this.mainDatabaseTable[i].ShowName;
						break;
					}
				}
				// The verbs are tested in the order SELECT, UPDATE, INSERT, DELETE, on an
				// upper-cased copy of the message, so the match ignores case. If a message holds
				// more than one of these words, the earliest one in this order is used.
				if ((e.Message.ToUpper().Contains("SELECT") == true))
				{
					if (this.selectedLanguage == "en")
					{
						strCommand = "select";
					}
					else if (this.selectedLanguage == "no")
					{
						strCommand = "hente";
					}
					else if (this.selectedLanguage == "de")
					{
						strCommand = "hente";
					}
					else if (this.selectedLanguage == "fi")
					{
						strCommand = "hakea";
					}
					else
					{
						strCommand = "hämta";
					}
				}
				else if ((e.Message.ToUpper().Contains("UPDATE") == true))
				{
					if (this.selectedLanguage == "en")
					{
						strCommand = "update";
					}
					else if (this.selectedLanguage == "no")
					{
						strCommand = "endre";
					}
					else if (this.selectedLanguage == "de")
					{
						strCommand = "ændre";
					}
					else if (this.selectedLanguage == "fi")
					{
						strCommand = "muuttaa";
					}
					else
					{
						strCommand = "ändra";
					}
				}
				else if ((e.Message.ToUpper().Contains("INSERT") == true))
				{
					if (this.selectedLanguage == "en")
					{
						strCommand = "insert";
					}
					else if (this.selectedLanguage == "no")
					{
						strCommand = "sette inn";
					}
					else if (this.selectedLanguage == "de")
					{
						strCommand = "indsætte";
					}
					else if (this.selectedLanguage == "fi")
					{
						strCommand = "lisätä";
					}
					else
					{
						strCommand = "sätta in";
					}
				}
				else if ((e.Message.ToUpper().Contains("DELETE") == true))
				{
					if (this.selectedLanguage == "en")
					{
						strCommand = "delete";
					}
					else if (this.selectedLanguage == "no")
					{
						strCommand = "slette";
					}
					else if (this.selectedLanguage == "de")
					{
						strCommand = "slette";
					}
					else if (this.selectedLanguage == "fi")
					{
						strCommand = "poistaa";
					}
					else
					{
						strCommand = "ta bort";
					}
				}
				// When the verb and the table are both known, the full sentence is built. When
				// only one of them is known, a shorter form is used. When neither is found,
				// strMessage1 stays empty and the generic text below is used.
				if (((strCommand != "")) && ((strTable != "")))
				{
					if (this.selectedLanguage == "en")
					{
						strMessage1 = "The SQL user has no permission to " + strCommand + " " + strTable;
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage1 = "SQL-brukeren har ingen tillatelse til å " + strCommand + " " + strTable;
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage1 = "SQL-brugeren har ingen tilladelse til å " + strCommand + " " + strTable;
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage1 = "SQL-käyttäjälle ei ole lupaa " + strCommand + " " + strTable;
					}
					else
					{
						strMessage1 = "SQL användaren saknar behörighet att " + strCommand + " " + strTable;
					}
				}
				else if (((strCommand != "")) && ((strTable == "")))
				{
					if (this.selectedLanguage == "en")
					{
						strMessage1 = "The SQL user has no permission to " + strCommand + " okänt object";
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage1 = "SQL-brukeren har ingen tillatelse til å " + strCommand + " okänt object";
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage1 = "SQL-brugeren har ingen tilladelse til å " + strCommand + " okänt object";
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage1 = "SQL-käyttäjälle ei ole lupaa " + strCommand + " okänt object";
					}
					else
					{
						strMessage1 = "SQL användaren saknar behörighet att " + strCommand + " okänt object";
					}
				}
				else if (((strCommand == "")) && ((strTable != "")))
				{
					if (this.selectedLanguage == "en")
					{
						strMessage1 = "The SQL user lacks permission to perform action for " + strTable;
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage1 = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTable;
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage1 = "SQL-bruger mangler tilladelse til at udføre handling for " + strTable;
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage1 = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTable;
					}
					else
					{
						strMessage1 = "SQL användaren saknar behörighet att utföra åtgärd för " + strTable;
					}
				}
				// Puts a permission header and a blank line in front of the detail sentence. For
				// example, with "en", a SELECT match and a table whose ShowName is X, the result
				// is "No permission to the database.\r\n\r\nThe SQL user has no permission to
				// select X".
				if (strMessage1 != "")
				{
					if (this.selectedLanguage == "en")
					{
						strMessage1 = "No permission to the database." + "\r\n" + "\r\n" + strMessage1;
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage1 = "Ingen tillatelse til databasen." + "\r\n" + "\r\n" + strMessage1;
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage1 = "Ingen tilladelse til databasen." + "\r\n" + "\r\n" + strMessage1;
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage1 = "Tietokannasta ei ole lupaa." + "\r\n" + "\r\n" + strMessage1;
					}
					else
					{
						strMessage1 = "Ingen behörighet till databasen." + "\r\n" + "\r\n" + strMessage1;
					}
				}
				else
				{
					// Reached only when neither a verb nor a table name was found in the message,
					// so the user gets the header sentence alone.
					if (this.selectedLanguage == "en")
					{
						strMessage1 = "No permission to the database.";
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage1 = "Ingen tillatelse til databasen.";
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage1 = "Ingen tilladelse til databasen.";
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage1 = "Tietokannasta ei ole lupaa.";
					}
					else
					{
						strMessage1 = "Ingen behörighet till databasen.";
					}
				}
			}
			// Login denied
			else if (e.Number == 4064)
			{
				// The texts for 4064 say the connection failed because the login was denied.
				if (this.selectedLanguage == "en")
				{
					strMessage1 = "Could not connect to database because login was denied.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else
				{
					strMessage1 = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			// Permission problems in the database
			else if (e.Number == 262)
			{
				// Number 262 gets the same text as the header used for 229, 230 and 300, without
				// any table or verb detail.
				if (this.selectedLanguage == "en")
				{
					strMessage1 = "No permission to the database.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Ingen tillatelse til databasen.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Ingen tilladelse til databasen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					strMessage1 = "Ingen behörighet till databasen.";
				}
			}
			else if ((e.Number == 2))
			{
				// SQL Server unavailable
				if (this.selectedLanguage == "en")
				{
					// The texts for 2 say the server is not reachable, pointing to a missing
					// connection or wrong connection settings.
					strMessage1 = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else
				{
					strMessage1 = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if ((e.Number == 911))
			{
				// 911: The specified database does not exist.
				if (this.selectedLanguage == "en")
				{
					// Both 911 and the next branch, 1038, ask the user to check the database name
					// in the connection settings.
					strMessage1 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					strMessage1 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if ((e.Number == 1038))
			{
				if (this.selectedLanguage == "en")
				{
					// Same texts as the 911 branch, so both numbers show identical messages.
					strMessage1 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					strMessage1 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if ((e.Number == 3201))
			{
				if (this.selectedLanguage == "en")
				{
					// The texts for 3201 say a path or file name was invalid and ask the user to
					// check the name and that the path can be reached.
					strMessage1 = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}
				else
				{
					strMessage1 = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if ((e.Number == 15151))
			{
				if (this.selectedLanguage == "en")
				{
					// The texts for 15151 say the SQL user lacks permission for the operation,
					// with no table or verb detail.
					strMessage1 = "The SQL user lacks permission to perform the operation.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else
				{
					strMessage1 = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if ((e.Number == 8152))
			{
				if (this.selectedLanguage == "en")
				{
					// The texts for 8152 say a text field holds more characters than allowed.
					strMessage1 = "A text field contains more characters than the allowed number of characters.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					strMessage1 = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else
			{
				if (this.selectedLanguage == "en")
				{
					// Catch-all for any number not listed above. The text refers the user to the
					// error log, which SaveErrorLogEntry below always writes.
					strMessage1 = "An error occurred while connecting to the database. See the error log for more information.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage1 = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage1 = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage1 = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}
				else
				{
					strMessage1 = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}

			// Display error to the user
			if (showMessage == true)
			{
				// The dialog gets this form's four auto-scale values, so it is scaled the same way
				// as the form that raised the error. ShowDialog blocks until the user closes it.
				var frmSqlError = new SQLError();
				frmSqlError.autoScaleRatioX = this.autoScaleRatioX;
				frmSqlError.autoScaleRatioY = this.autoScaleRatioY;
				frmSqlError.autoScaleExtraX = this.autoScaleExtraX;
				frmSqlError.autoScaleExtraY = this.autoScaleExtraY;
				frmSqlError.labelMessage1.Text = strMessage1;
				// The dialog shows the raw error number and the server's own message next to the
				// friendly text, for example "229: " followed by e.Message.
				frmSqlError.textBoxMessage.Text = e.Number + ": " + e.Message;
				frmSqlError.ShowDialog();
			}

			// Logging happens whether or not the dialog was shown, so calls with showMessage false
			// still leave an entry with the friendly text and the raw number and message.
			SaveErrorLogEntry(DateTime.Now, strMessage1
											, e.Number + ": " + e.Message
											);

			// The fixed false lets callers write "return SqlExceptionError(ex);" from methods that
			// report failure as false.
			return false;
		}


		// Easier function call to use, because if showMessage is not specified it is set to true by default
		private bool SqlExceptionError(SqlException e)
		{
			// Shorthand that always shows the dialog. All history methods in this file use this
			// overload.
			return this.SqlExceptionError(e, true);
		}

		// Quote a table or column name for use in an SQL statement
		private static string QuoteSqlIdentifier(string name)
		{
			// Wraps a name in square brackets and doubles any closing bracket inside it, so "a]b"
			// becomes "[a]]b]" and null becomes "[]".
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		// Escape a value for use inside a quoted SQL string literal
		private static string EscapeSqlString(string value)
		{
			// Doubles each single quote, so O'Neil becomes O''Neil. null becomes an empty string.
			// The caller still has to put the surrounding quotes around the result.
			return (value ?? "").Replace("'", "''");
		}

		// Save the data in the History table and return the ID of this data
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			// Stays "" unless a row comes back. Callers get "" both when the insert fails and when
			// no identity is read, and the typed History methods take this value as their
			// historyID.
			string strIdentity = "";

			SqlConnection objSqlConnection;

			// All history reads and writes in this file go through databaseConnection2. The
			// connection is opened inside the try block, so an open failure reaches the
			// SqlException handler.
			objSqlConnection = ConnectToDatabase(this.databaseConnection2);
			try
			{
				var objSqlCommand = new SqlCommand();
				objSqlCommand.Connection = objSqlConnection;
				objSqlCommand.CommandType = CommandType.Text;

				string strSqlCommand = "";
				// The INSERT and a SELECT of @@identity run as one batch. The new History row's
				// identity is returned as a result column named IdentityNo8, which is read below.
				strSqlCommand =
					"INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
					"True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				objSqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				objSqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				// The cast to object lets ?? fall back to an empty string if ConvertToSqlDateTime
				// returns null. Otherwise its result is sent as the parameter value.
				objSqlCommand.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(dateTime) ?? "");
				objSqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");

				// Name here is the form's Name. The command text has no format placeholders, so
				// String.Format passes it on unchanged.
				objSqlCommand.CommandText = String.Format(strSqlCommand, Name);
				objSqlConnection.Open();
				var objSqlDataReader = objSqlCommand.ExecuteReader();

				// Only the first row is read. The batch's SELECT yields a single identity value.
				if (objSqlDataReader.HasRows == true)
				{
					objSqlDataReader.Read();

					strIdentity = objSqlDataReader["IdentityNo8"].ToString();
				}
			}
			catch (SqlException objSqlException)
			{
				this.SqlExceptionError(objSqlException);
				// The error has already been shown and logged by SqlExceptionError, so the caller
				// only sees an empty ID.
				return "";
			}

			finally
			{
				// Runs on success, on the SqlException return, and on any other exception, so the
				// connection is closed in every case.
				objSqlConnection.Close();
			}

			return strIdentity;
		}

		// Save floating point numbers to the HistoryFloat table
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			// Reads the stored value of one column of the row whose key equals tableID. If it
			// differs numerically from compareValue, appends an INSERT of that stored, old value
			// to strHistorySqlQuery. It returns true only when something was appended. Nothing
			// reaches the database until HistoryInsertSqlQuery runs, and dateTime is not used
			// here.
			SqlConnection objSqlConnection;

			objSqlConnection = ConnectToDatabase(this.databaseConnection2);
			string strValue = "";
			try
			{
				var objSqlCommand = new SqlCommand();
				objSqlCommand.Connection = objSqlConnection;
				objSqlCommand.CommandType = CommandType.Text;

				string strSqlCommand = "";
				// The key column is assumed to be the table name followed by "ID". For example,
				// tableName "Customer" and columnName "Amount" give SELECT [Amount] FROM
				// [Customer] WHERE [CustomerID] = @TableID.
				strSqlCommand = "SELECT " + QuoteSqlIdentifier(columnName) + " FROM " + QuoteSqlIdentifier(tableName) + " WHERE " + QuoteSqlIdentifier(tableName + "ID") + " = @TableID";
				objSqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				objSqlCommand.CommandText = String.Format(strSqlCommand, Name);
				objSqlConnection.Open();
				var objSqlDataReader = objSqlCommand.ExecuteReader();

				if (objSqlDataReader.HasRows)
				{
					objSqlDataReader.Read();

					// If no row matches, strValue stays "". A NULL column becomes "" as well,
					// because DBNull.ToString returns an empty string.
					strValue = objSqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException objSqlException)
			{
				this.SqlExceptionError(objSqlException);
				return false;
			}

			finally
			{
				objSqlConnection.Close();
			}

			// Both sides have commas replaced by dots before they go to GetDoubleFromString. A
			// stored "1,5" and an incoming "1.5" are therefore parsed from the same text "1.5". An
			// equal result means no change, and nothing is queued.
			if ((this.GetDoubleFromString(strValue.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true)))
			{
				return false;
			}

			// The first queued statement gets no separator. Every later one is preceded by " ; ",
			// so the buffer stays a valid multi-statement batch.
			if (this.strHistorySqlQuery != "")
			{
				// Separate sql commands with ; so they can be run later
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
			}

			// The value written is the one read from the database, not compareValue. This method
			// must therefore run before the new value is saved, or the history would hold the new
			// value. Quotes in each text part are doubled by EscapeSqlString.
			this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + EscapeSqlString(historyID) + "', '" + EscapeSqlString(columnName) + "', '" + EscapeSqlString(strValue.Replace(",", ".")) + "')";

			return true;
		}

		// Save integers to the HistoryInt table
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			// Same read, compare and queue flow as HistoryAddFloat, but the values are compared as
			// text and written to HistoryInt. dateTime is not used here either.
			SqlConnection objSqlConnection;

			objSqlConnection = ConnectToDatabase(this.databaseConnection2);
			string strValue = "";
			try
			{
				var objSqlCommand = new SqlCommand();
				objSqlCommand.Connection = objSqlConnection;
				objSqlCommand.CommandType = CommandType.Text;

				string strSqlCommand = "";
				strSqlCommand = "SELECT " + QuoteSqlIdentifier(columnName) + " FROM " + QuoteSqlIdentifier(tableName) + " WHERE " + QuoteSqlIdentifier(tableName + "ID") + " = @TableID";
				objSqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				objSqlCommand.CommandText = String.Format(strSqlCommand, Name);
				objSqlConnection.Open();
				var objSqlDataReader = objSqlCommand.ExecuteReader();

				if (objSqlDataReader.HasRows == true)
				{
					objSqlDataReader.Read();

					strValue = objSqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException objSqlException)
			{
				this.SqlExceptionError(objSqlException);
				return false;
			}

			finally
			{
				objSqlConnection.Close();
			}

			// Only compareValue is trimmed. The stored text is compared exactly as read, so a
			// stored "5" equals an incoming " 5 " and the change is skipped.
			if ((strValue == compareValue.Trim()))
			{
				return false;
			}

			if (this.strHistorySqlQuery != "")
			{
				// Separate sql commands with ; so they can be run later
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
			}

			// Appends the old integer text to the buffer, quoted like the other history inserts.
			this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + EscapeSqlString(historyID) + "', '" + EscapeSqlString(columnName) + "', '" + EscapeSqlString(strValue) + "')";

			return true;
		}

		// Save dates to the HistoryDate table
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			// Date variant of the same flow. The stored value is converted to DateTime, and a NULL
			// column queues nothing.
			SqlConnection objSqlConnection;
			// Keeps the current time if no row is returned, because it is only overwritten when
			// the reader has rows.
			var dtmDate = DateTime.Now;

			objSqlConnection = ConnectToDatabase(this.databaseConnection2);
			try
			{
				var objSqlCommand = new SqlCommand();
				objSqlCommand.Connection = objSqlConnection;
				objSqlCommand.CommandType = CommandType.Text;

				string strSqlCommand = "";
				strSqlCommand = "SELECT " + QuoteSqlIdentifier(columnName) + " FROM " + QuoteSqlIdentifier(tableName) + " WHERE " + QuoteSqlIdentifier(tableName + "ID") + " = @TableID";
				objSqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				objSqlCommand.CommandText = String.Format(strSqlCommand, Name);
				objSqlConnection.Open();
				var objSqlDataReader = objSqlCommand.ExecuteReader();

				if (objSqlDataReader.HasRows == true)
				{
					objSqlDataReader.Read();

					// Returns false for a NULL column. The finally block still closes the
					// connection on this early return.
					if (objSqlDataReader[columnName] == DBNull.Value)
					{
						return false;
					}
					// Round-trips through the string form of the value, so the conversion uses the
					// current culture's date format on both sides.
					dtmDate = Convert.ToDateTime(objSqlDataReader[columnName].ToString());
				}
			}
			catch (SqlException objSqlException)
			{
				this.SqlExceptionError(objSqlException);
				return false;
			}

			finally
			{
				objSqlConnection.Close();
			}

			// Compares full DateTime values, including the time part. Two values on the same day
			// but with different times count as a change.
			if ((dtmDate == compareValue))
			{
				return false;
			}

			if (this.strHistorySqlQuery != "")
			{
				// Separate sql commands with ; so they can be run later
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
			}

			// The date is formatted by ConvertToSqlDate and put into the statement without
			// EscapeSqlString, unlike the text parts.
			this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + EscapeSqlString(historyID) + "', '" + EscapeSqlString(columnName) + "', '" + ConvertToSqlDate(dtmDate) + "')";

			return true;
		}

		// Save text strings to the HistoryNvarcharX table
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			// Text variant. It picks one of several HistoryNvarchar tables by the length of the
			// old value, so short strings go to narrower tables.
			SqlConnection objSqlConnection;
			string strValue = "";

			objSqlConnection = ConnectToDatabase(this.databaseConnection2);
			try
			{
				var objSqlCommand = new SqlCommand();
				objSqlCommand.Connection = objSqlConnection;
				objSqlCommand.CommandType = CommandType.Text;

				string strSqlCommand = "";
				strSqlCommand = "SELECT " + QuoteSqlIdentifier(columnName) + " FROM " + QuoteSqlIdentifier(tableName) + " WHERE " + QuoteSqlIdentifier(tableName + "ID") + " = @TableID";
				objSqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				objSqlCommand.CommandText = String.Format(strSqlCommand, Name);
				objSqlConnection.Open();
				var objSqlDataReader = objSqlCommand.ExecuteReader();

				if (objSqlDataReader.HasRows == true)
				{
					objSqlDataReader.Read();

					strValue = objSqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException objSqlException)
			{
				this.SqlExceptionError(objSqlException);
				return false;
			}

			finally
			{
				objSqlConnection.Close();
			}

			string strHistoryTable;
			// An exact, case-sensitive string comparison with no trimming. Any difference, even
			// only in spacing, queues a history entry.
			if ((strValue == compareValue))
			{
				return false;
			}
			// Length thresholds choose the table. For example, 2000 characters or more go to
			// HistoryNvarchar4000, 250 characters go to HistoryNvarchar300, 5 go to
			// HistoryNvarchar30, and an empty old value goes to HistoryNvarchar0.
			if (strValue.Length >= 2000)
			{
				strHistoryTable = "HistoryNvarchar4000";
			}
			else if (strValue.Length >= 300)
			{
				strHistoryTable = "HistoryNvarchar2000";
			}
			else if (strValue.Length >= 100)
			{
				strHistoryTable = "HistoryNvarchar300";
			}
			else if (strValue.Length >= 30)
			{
				strHistoryTable = "HistoryNvarchar100";
			}
			else if (strValue.Length >= 1)
			{
				strHistoryTable = "HistoryNvarchar30";
			}
			else if (strValue.Length == 0)
			{
				strHistoryTable = "HistoryNvarchar0";
			}
			else
			{
				return false;
			}

			if (this.strHistorySqlQuery != "")
			{
				// Separate sql commands with ; so they can be run later
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
			}

			// The chosen table name is inserted into the SQL text in brackets. It always comes
			// from the fixed list above, never from input.
			this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [" + strHistoryTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + EscapeSqlString(historyID) + "', '" + EscapeSqlString(columnName) + "', '" + EscapeSqlString(strValue) + "')";

			return true;
		}

		// Save boolean to the HistoryBoolean table
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			// Boolean variant. An empty stored value, whether from no row or a NULL column, is
			// treated as nothing to record.
			SqlConnection objSqlConnection;

			objSqlConnection = ConnectToDatabase(this.databaseConnection2);
			string strValue = "";
			try
			{
				var objSqlCommand = new SqlCommand();
				objSqlCommand.Connection = objSqlConnection;
				objSqlCommand.CommandType = CommandType.Text;

				string strSqlCommand = "";
				strSqlCommand = "SELECT " + QuoteSqlIdentifier(columnName) + " FROM " + QuoteSqlIdentifier(tableName) + " WHERE " + QuoteSqlIdentifier(tableName + "ID") + " = @TableID";
				objSqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

				objSqlCommand.CommandText = String.Format(strSqlCommand, Name);
				objSqlConnection.Open();
				var objSqlDataReader = objSqlCommand.ExecuteReader();

				if (objSqlDataReader.HasRows == true)
				{
					objSqlDataReader.Read();

					strValue = objSqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException objSqlException)
			{
				this.SqlExceptionError(objSqlException);
				return false;
			}

			finally
			{
				objSqlConnection.Close();
			}

			// We are not saving a change here
			if ((strValue == "") || (Convert.ToBoolean(strValue) == compareValue))
			{
				// Also reached when the stored text converts to the same bool as compareValue.
				// Convert.ToBoolean reads the "True"/"False" text produced by ToString on a bit
				// column.
				return false;
			}


			if (this.strHistorySqlQuery != "")
			{
				// Separate sql commands with ; so they can be run later
				this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
			}

			// Stores the old value as the "True" or "False" text read from the column.
			this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + EscapeSqlString(historyID) + "', '" + EscapeSqlString(columnName) + "', '" + EscapeSqlString(strValue) + "')";

			return true;
		}

		// Insert the data buffer with changes in the history-log to the database
		private bool HistoryInsertSqlQuery()
		{
			// A buffer that is empty or only whitespace returns false without opening a
			// connection, so callers can call this method unconditionally.
			if (this.strHistorySqlQuery.Trim() == "")
			{
				return false;
			}

			SqlConnection objSqlConnection;

			// Uses the same second connection as the reads above, so the history rows go to the
			// same database they were read from.
			objSqlConnection = ConnectToDatabase(this.databaseConnection2);
			try
			{
				var objSqlCommand = new SqlCommand();
				objSqlCommand.Connection = objSqlConnection;
				objSqlCommand.CommandType = CommandType.Text;

				string strSqlCommand = "";
				// The whole buffer, with statements separated by " ; ", is sent as one command
				// text and runs in one round trip.
				strSqlCommand = this.strHistorySqlQuery;

				objSqlCommand.CommandText = strSqlCommand;
				objSqlConnection.Open();
				// If any statement fails, SQL Server raises the SqlException handled below. The
				// returned row count is not used further.
				int lngNoDeleted = objSqlCommand.ExecuteNonQuery();
			}
			catch (SqlException objSqlException)
			{
				// The failure is shown and logged, and false is returned. The finally block still
				// clears the buffer.
				this.SqlExceptionError(objSqlException);
				return false;
			}

			finally
			{
				// Always empty the string to remove the data if the query for some reason is incorrect, such as trying to save duplicate ID to the database
				this.strHistorySqlQuery = "";
				// Closing comes after the buffer is reset. Both run on success and failure, so the
				// next batch always starts from an empty buffer.
				objSqlConnection.Close();
			}

			// True means the batch ran without a SqlException. It does not say how many history
			// rows were written.
			return true;
		}
	}
}
