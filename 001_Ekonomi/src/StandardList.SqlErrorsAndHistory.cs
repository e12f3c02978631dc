/*
 * Turns a SqlException into a localized message for the user and the error log, and records old
 * column values as history. HistoryAdd writes a History row at once and returns its identity. Each
 * HistoryAdd* method reads one column's stored value for a row, compares it with a given value
 * and, on a difference, appends an INSERT for that old value to the shared strHistorySqlQuery
 * batch. HistoryInsertSqlQuery later runs the whole batch in one command and empties it. Every
 * database failure here is routed through SqlExceptionError, which makes the calling method return
 * false or "".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Management.Instrumentation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Ekonomi
{
	public partial class StandardList : Form
	{
		/// <summary>
		/// Builds one localized message from the error number and message text, optionally shows it
		/// in an SQLError dialog, and always writes it to the error log. It returns false on every
		/// path, so callers can return its result directly as their own failure value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
		{
			// Stays true throughout and is only used as the comparison value in the "== flag"
			// tests below.
			bool flag = true;
			// Runs before any message is built, so it happens whether or not a dialog is shown.
			ProcessStop();
			string str = "";
			string str1 = "";
			string name = "";
			if (e.Number != 15350)
			{
				// The -2 branch shows the message about SQL Server not answering within the set
				// time.
				if (e.Number == -2)
				{
					if (this.selectedLanguage == "en")
					{
						str = "SQL Server did not respond within the specified time.";
					}
					else if (this.selectedLanguage == "no")
					{
						str = "SQL Server reagerte ikke innen den angitte tiden.";
					}
					else if (this.selectedLanguage == "de")
					{
						str = "SQL Server reagerede ikke inden for den angivne tid.";
					}
					else if (this.selectedLanguage != "fi")
					{
						str = "SQL Server svarade inte inom angiven tid.";
					}
					else
					{
						str = "SQL Server ei vastannut määrätyn ajan kuluessa.";
					}
				}
				else if (e.Number != 229 && e.Number != 230 && e.Number != 300)
				{
					// Numbers 229, 230 and 300 do not reach this chain; they go to the permission
					// branch further down, where the text is built from the error message.
					if (e.Number == 4064)
					{
						if (this.selectedLanguage == "en")
						{
							str = "Could not connect to database because login was denied.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
						}
						else
						{
							str = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
						}
					}
					else if (e.Number == 262)
					{
						if (this.selectedLanguage == "en")
						{
							str = "No permission to the database.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "Ingen tillatelse til databasen.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "Ingen tilladelse til databasen.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "Ingen behörighet till databasen.";
						}
						else
						{
							str = "Tietokannasta ei ole lupaa.";
						}
					}
					else if (e.Number == 2)
					{
						if (this.selectedLanguage == "en")
						{
							str = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
						}
						else
						{
							str = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
						}
					}
					else if (e.Number == 911)
					{
						if (this.selectedLanguage == "en")
						{
							str = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
						}
						else
						{
							str = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
						}
					}
					else if (e.Number == 1038)
					{
						// Gives 1038 the same texts as 911.
						if (this.selectedLanguage == "en")
						{
							str = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
						}
						else
						{
							str = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
						}
					}
					else if (e.Number == 3201)
					{
						if (this.selectedLanguage == "en")
						{
							str = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
						}
						else
						{
							str = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
						}
					}
					else if (e.Number == 15151)
					{
						if (this.selectedLanguage == "en")
						{
							str = "The SQL user lacks permission to perform the operation.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "SQL-brugeren mangler tilladelse til at udføre operationen.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
						}
						else
						{
							str = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
						}
					}
					else if (e.Number == 8152)
					{
						if (this.selectedLanguage == "en")
						{
							str = "A text field contains more characters than the allowed number of characters.";
						}
						else if (this.selectedLanguage == "no")
						{
							str = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
						}
						else if (this.selectedLanguage == "de")
						{
							str = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
						}
						else if (this.selectedLanguage != "fi")
						{
							str = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
						}
						else
						{
							str = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
						}
					}
					else if (this.selectedLanguage == "en")
					{
						// Any number not named above gets this generic text, which refers the user
						// to the error log that SaveErrorLogEntry writes at the end of the method.
						str = "An error occurred while connecting to the database. See the error log for more information.";
					}
					else if (this.selectedLanguage == "no")
					{
						str = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
					}
					else if (this.selectedLanguage == "de")
					{
						str = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
					}
					else if (this.selectedLanguage != "fi")
					{
						str = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
					}
					else
					{
						str = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
					}
				}
				else
				{
					// Clears the verb and object name, then builds a permission message from the
					// table and the SQL keyword found in the error text.
					string str2 = "";
					str1 = str2;
					name = str2;
					short num1 = 0;
					StandardList.MainDatabaseTables[] mainDatabaseTableArray = this.mainDatabaseTable;
					int num2 = 0;
					// num1 grows in step with num2, so mainDatabaseTable[num1] is the same entry
					// being tested. The first table whose Name appears in the message, matched
					// case-sensitively, supplies the ShowName; if none matches, name stays "".
					while (num2 < mainDatabaseTableArray.Length)
					{
						StandardList.MainDatabaseTables mainDatabaseTable2 = mainDatabaseTableArray[num2];
						if (!e.Message.Contains(mainDatabaseTable2.Name))
						{
							num1 = (short)(num1 + 1);
							mainDatabaseTableArray = this.mainDatabaseTable;
							num2++;
						}
						else
						{
							name = this.mainDatabaseTable[num1].ShowName;
							break;
						}
					}
					// The keyword tests use the upper-cased message, so they ignore case. They run
					// in the order SELECT, UPDATE, INSERT, DELETE, so a message containing both
					// "select" and "delete" is reported as select.
					if (e.Message.ToUpper().Contains("SELECT") == flag)
					{
						if (this.selectedLanguage == "en")
						{
							str1 = "select";
						}
						else if (this.selectedLanguage == "no")
						{
							str1 = "hente";
						}
						else if (this.selectedLanguage == "de")
						{
							str1 = "hente";
						}
						else if (this.selectedLanguage != "fi")
						{
							str1 = "hämta";
						}
						else
						{
							str1 = "hakea";
						}
					}
					else if (e.Message.ToUpper().Contains("UPDATE") == flag)
					{
						if (this.selectedLanguage == "en")
						{
							str1 = "update";
						}
						else if (this.selectedLanguage == "no")
						{
							str1 = "endre";
						}
						else if (this.selectedLanguage == "de")
						{
							str1 = "ændre";
						}
						else if (this.selectedLanguage != "fi")
						{
							str1 = "ändra";
						}
						else
						{
							str1 = "muuttaa";
						}
					}
					else if (e.Message.ToUpper().Contains("INSERT") == flag)
					{
						if (this.selectedLanguage == "en")
						{
							str1 = "insert";
						}
						else if (this.selectedLanguage == "no")
						{
							str1 = "sette inn";
						}
						else if (this.selectedLanguage == "de")
						{
							str1 = "indsætte";
						}
						else if (this.selectedLanguage != "fi")
						{
							str1 = "sätta in";
						}
						else
						{
							str1 = "lisätä";
						}
					}
					else if (e.Message.ToUpper().Contains("DELETE") == flag)
					{
						if (this.selectedLanguage == "en")
						{
							str1 = "delete";
						}
						else if (this.selectedLanguage == "no")
						{
							str1 = "slette";
						}
						else if (this.selectedLanguage == "de")
						{
							str1 = "slette";
						}
						else if (this.selectedLanguage != "fi")
						{
							str1 = "ta bort";
						}
						else
						{
							str1 = "poistaa";
						}
					}
					// There are four outcomes. With a verb and a name, the full sentence is built;
					// with only a verb, the object is written as "okänt object"; with only a name,
					// a generic action sentence is used; with neither, str stays "" and only the
					// header below is used. Example, for "en", with the verb "select" and the
					// ShowName "Invoices": "The SQL user has no permission to select Invoices".
					if (str1 != "" & name != "")
					{
						if (this.selectedLanguage == "en")
						{
							str = string.Concat("The SQL user has no permission to ", str1, " ", name);
						}
						else if (this.selectedLanguage == "no")
						{
							str = string.Concat("SQL-brukeren har ingen tillatelse til å ", str1, " ", name);
						}
						else if (this.selectedLanguage == "de")
						{
							str = string.Concat("SQL-brugeren har ingen tilladelse til å ", str1, " ", name);
						}
						else if (this.selectedLanguage != "fi")
						{
							str = string.Concat("SQL användaren saknar behörighet att ", str1, " ", name);
						}
						else
						{
							str = string.Concat("SQL-käyttäjälle ei ole lupaa ", str1, " ", name);
						}
					}
					else if (str1 != "" & name == "")
					{
						if (this.selectedLanguage == "en")
						{
							// The unknown-object text is the same literal " okänt object" in every
							// language branch.
							str = string.Concat("The SQL user has no permission to ", str1, " okänt object");
						}
						else if (this.selectedLanguage == "no")
						{
							str = string.Concat("SQL-brukeren har ingen tillatelse til å ", str1, " okänt object");
						}
						else if (this.selectedLanguage == "de")
						{
							str = string.Concat("SQL-brugeren har ingen tilladelse til å ", str1, " okänt object");
						}
						else if (this.selectedLanguage != "fi")
						{
							str = string.Concat("SQL användaren saknar behörighet att ", str1, " okänt object");
						}
						else
						{
							str = string.Concat("SQL-käyttäjälle ei ole lupaa ", str1, " okänt object");
						}
					}
					else if (str1 == "" & name != "")
					{
						if (this.selectedLanguage == "en")
						{
							str = string.Concat("The SQL user lacks permission to perform action for ", name);
						}
						else if (this.selectedLanguage == "no")
						{
							str = string.Concat("SQL-brukeren mangler tillatelse til å utføre handling for ", name);
						}
						else if (this.selectedLanguage == "de")
						{
							str = string.Concat("SQL-bruger mangler tilladelse til at udføre handling for ", name);
						}
						else if (this.selectedLanguage != "fi")
						{
							str = string.Concat("SQL användaren saknar behörighet att utföra åtgärd för ", name);
						}
						else
						{
							str = string.Concat("SQL-käyttäjälle ei ole oikeutta toimia: ", name);
						}
					}
					// A detail sentence is placed after the "no permission" header and a blank
					// line. Without a detail sentence, the header alone becomes the message.
					if (str != "")
					{
						if (this.selectedLanguage == "en")
						{
							str = string.Concat("No permission to the database.\r\n\r\n", str);
						}
						else if (this.selectedLanguage == "no")
						{
							str = string.Concat("Ingen tillatelse til databasen.\r\n\r\n", str);
						}
						else if (this.selectedLanguage == "de")
						{
							str = string.Concat("Ingen tilladelse til databasen.\r\n\r\n", str);
						}
						else if (this.selectedLanguage != "fi")
						{
							str = string.Concat("Ingen behörighet till databasen.\r\n\r\n", str);
						}
						else
						{
							str = string.Concat("Tietokannasta ei ole lupaa.\r\n\r\n", str);
						}
					}
					else if (this.selectedLanguage == "en")
					{
						str = "No permission to the database.";
					}
					else if (this.selectedLanguage == "no")
					{
						str = "Ingen tillatelse til databasen.";
					}
					else if (this.selectedLanguage == "de")
					{
						str = "Ingen tilladelse til databasen.";
					}
					else if (this.selectedLanguage != "fi")
					{
						str = "Ingen behörighet till databasen.";
					}
					else
					{
						str = "Tietokannasta ei ole lupaa.";
					}
				}
			}
			else if (this.selectedLanguage == "en")
			{
				str = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
			}
			else if (this.selectedLanguage == "no")
			{
				str = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
			}
			else if (this.selectedLanguage == "de")
			{
				str = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
			}
			else if (this.selectedLanguage != "fi")
			{
				str = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
			}
			else
			{
				str = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
			}
			// Only when showMessage is true; the dialog is modal and copies the caller's
			// auto-scale settings so that it scales like this form.
			if (showMessage == flag)
			{
				SQLError sQLError = new SQLError()
				{
					autoScaleRatioX = this.autoScaleRatioX,
					autoScaleRatioY = this.autoScaleRatioY,
					autoScaleExtraX = this.autoScaleExtraX,
					autoScaleExtraY = this.autoScaleExtraY,
					labelMessage1 = { 
						Text = str
					}
				};
				// The dialog shows the localized text in its label and the raw "number: message"
				// in its text box.
				int number = e.Number;
				sQLError.textBoxMessage.Text = string.Concat(number.ToString(), ": ", e.Message);
				sQLError.ShowDialog();
			}
			// Logging runs whether or not the dialog was shown, with the same localized text and
			// the raw "number: message" string.
			this.SaveErrorLogEntry(DateTime.Now, str, string.Concat(e.Number, ": ", e.Message));
			return false;
		}

		/// <summary>
		/// Shorthand used by every history method here, so each SQL failure in them shows the
		/// dialog as well as logging.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SqlExceptionError(SqlException e)
		{
			return this.SqlExceptionError(e, true);
		}

		/// <summary>
		/// Makes a value usable inside a quoted literal of the queued batch. Null becomes "", each
		/// single quote is doubled for SQL, and each brace is doubled because HistoryInsertSqlQuery
		/// passes the batch through string.Format. For example, O'Neil {x} becomes O''Neil {{x}}.
		/// </summary>
		private static string SqlLiteral(string value)
		{
			return (value ?? "").Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
		}

		/// <summary>
		/// Inserts one active History row for the table and row id, stamped with the date and the
		/// logged-in user's name. It returns the new identity as text, or "" when no row is read
		/// back or SQL fails.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string str1 = "";
			SqlConnection sqlConnection = new SqlConnection();
			// The new SqlConnection created above is replaced at once by the one from
			// ConnectToDatabase for databaseConnection2.
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					// Values are sent as parameters, and @@identity in the same batch returns the
					// id of the row just inserted under the alias IdentityNo8.
					string historyQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
					// The query has no placeholders, so formatting leaves the text unchanged.
					sqlCommand.CommandText = string.Format(historyQuery, this.Name);
					sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime));
					sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlConnection.Open();
					// The INSERT returns no result set, so the reader's first result is the
					// identity row from the SELECT.
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						str1 = sqlDataReader["IdentityNo8"].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					// The error is reported first, and "" then tells the caller that no History
					// row id exists.
					this.SqlExceptionError(sqlException);
					return "";
				}
			}
			finally
			{
				// Runs on every exit, including the early return from the catch, so the connection
				// is always closed.
				sqlConnection.Close();
			}
			return str1;
		}

		/// <summary>
		/// Reads the stored bit for a row and, if it differs from compareValue, queues a
		/// HistoryBoolean insert holding the stored value. It returns true only when an entry was
		/// queued.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			string str1 = "";
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					// The key column is the table name plus "ID". For example, "Customer" with the
					// column "Active" gives "SELECT Active FROM Customer WHERE CustomerID =
					// @TableID". Only the id is a parameter; the names go into the text as given.
					sqlCommand.CommandText = string.Format(string.Concat(new string[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" }), this.Name);
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						// A bit column reads back as "True" or "False", which Convert.ToBoolean
						// parses below.
						str1 = sqlDataReader[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			// An empty string, when no row matched or the column is NULL, holds no old value,
			// so nothing is queued; Convert.ToBoolean would throw FormatException on it.
			if (str1 == "" || Convert.ToBoolean(str1) == compareValue)
			{
				return false;
			}
			// A " ; " separator is added only when the batch already holds a statement, so the
			// first statement has no leading separator.
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
			}
			StandardList standardList = this;
			// The value stored is the old value from the database, not compareValue. Each string
			// goes through SqlLiteral.
			string[] strArrays1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlLiteral(historyID), "', '", SqlLiteral(columnName), "', '", SqlLiteral(str1), "')" };
			standardList.strHistorySqlQuery = string.Concat(strArrays1);
			return true;
		}

		/// <summary>
		/// Date version: it returns false without queuing for a NULL column, an unchanged value or
		/// an SQL error.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			DateTime now;
			SqlConnection sqlConnection = new SqlConnection();
			// When no row matches the id, this current time is what gets compared and stored.
			now = DateTime.Now;
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					sqlCommand.CommandText = string.Format(string.Concat(new string[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" }), this.Name);
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						// A NULL old value has no date to record, so nothing is queued.
						if (sqlDataReader[columnName] == DBNull.Value)
						{
							return false;
						}
						// Parses the column's text form back into a DateTime for comparison.
						now = Convert.ToDateTime(sqlDataReader[columnName].ToString());
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			// The comparison is exact, including the time of day, so the same date at a different
			// time counts as changed.
			if (now == compareValue)
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
			}
			StandardList standardList = this;
			// The stored date is formatted by ConvertToSqlDate before being escaped.
			string[] strArrays1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlLiteral(historyID), "', '", SqlLiteral(columnName), "', '", SqlLiteral(this.ConvertToSqlDate(now)), "')" };
			standardList.strHistorySqlQuery = string.Concat(strArrays1);
			return true;
		}

		/// <summary>
		/// Float version: it compares numbers parsed from text, so a change of format alone does
		/// not queue an entry.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			string str;
			SqlConnection sqlConnection = new SqlConnection();
			str = "";
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					sqlCommand.CommandText = string.Format(string.Concat(new string[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" }), this.Name);
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						str = sqlDataReader[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			// Both sides have commas changed to dots before parsing, so "12,5" and "12.5" are
			// compared as the same text "12.5".
			if (this.GetDoubleFromString(str.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
			}
			StandardList standardList = this;
			// The stored old value is kept in its dot form.
			string[] strArrays1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlLiteral(historyID), "', '", SqlLiteral(columnName), "', '", SqlLiteral(str.Replace(",", ".")), "')" };
			standardList.strHistorySqlQuery = string.Concat(strArrays1);
			return true;
		}

		/// <summary>
		/// Int version: it compares the stored value's text with compareValue trimmed of
		/// whitespace.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection = new SqlConnection();
			string str1 = "";
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					sqlCommand.CommandText = string.Format(string.Concat(new string[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" }), this.Name);
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						str1 = sqlDataReader[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			// The comparison is textual, so "42" and " 42 " are equal and nothing is queued; "042"
			// would differ from "42".
			if (str1 == compareValue.Trim())
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
			}
			StandardList standardList = this;
			string[] strArrays1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlLiteral(historyID), "', '", SqlLiteral(columnName), "', '", SqlLiteral(str1), "')" };
			standardList.strHistorySqlQuery = string.Concat(strArrays1);
			return true;
		}

		/// <summary>
		/// Text version: it queues the old value into one of several HistoryNvarchar tables chosen
		/// by its length.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			string str;
			SqlConnection sqlConnection = new SqlConnection();
			string str1 = "";
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					sqlCommand.CommandText = string.Format(string.Concat(new string[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" }), this.Name);
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						str1 = sqlDataReader[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			// Exact, case-sensitive comparison, so a change of case alone is recorded.
			if (str1 == compareValue)
			{
				return false;
			}
			// Lengths 2000 and up go to HistoryNvarchar4000, 300 to 1999 to HistoryNvarchar2000,
			// 100 to 299 to HistoryNvarchar300, 30 to 99 to HistoryNvarchar100, and 1 to 29 to
			// HistoryNvarchar30. A 150-character value goes to HistoryNvarchar300.
			if (str1.Length >= 2000)
			{
				str = "HistoryNvarchar4000";
			}
			else if (str1.Length >= 300)
			{
				str = "HistoryNvarchar2000";
			}
			else if (str1.Length >= 100)
			{
				str = "HistoryNvarchar300";
			}
			else if (str1.Length >= 30)
			{
				str = "HistoryNvarchar100";
			}
			else if (str1.Length >= 1)
			{
				str = "HistoryNvarchar30";
			}
			else
			{
				if (str1.Length != 0)
				{
					return false;
				}
				// An old value of "", which is also the result when no row matched or the column
				// is NULL, goes to HistoryNvarchar0.
				str = "HistoryNvarchar0";
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
			}
			StandardList standardList = this;
			// The table name comes from the fixed set above, so only the values are escaped.
			string[] strArrays1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [", str, "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlLiteral(historyID), "', '", SqlLiteral(columnName), "', '", SqlLiteral(str1), "')" };
			standardList.strHistorySqlQuery = string.Concat(strArrays1);
			return true;
		}

		/// <summary>
		/// Runs every queued history insert as one batch. It returns false when the batch is empty
		/// or blank, or when SQL fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryInsertSqlQuery()
		{
			// With nothing queued, no connection is opened.
			if (this.strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = CommandType.Text
					};
					// Formatting turns each doubled brace that SqlLiteral made back into a single
					// one, so the stored value matches the original text.
					sqlCommand.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
					sqlConnection.Open();
					sqlCommand.ExecuteNonQuery();
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				// The batch is cleared on success and on failure alike, so a failed batch is
				// dropped and not run again by the next call.
				this.strHistorySqlQuery = "";
				sqlConnection.Close();
			}
			return true;
		}
	}
}
