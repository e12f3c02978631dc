/*
 * Turns SQL Server exceptions into localized messages for the TemplateSearch form, and records
 * field-level change history in the database. SqlExceptionError maps an exception number to a
 * fixed text in the language chosen by selectedLanguage, optionally shows it in an SQLError
 * dialog, writes an error log entry and always returns false. HistoryAdd inserts a History header
 * row and returns its identity as text, which fits the historyID argument the per-column methods
 * write into each queued row. Each HistoryAdd* method reads the column's current stored value and
 * compares it with a given value. Only on a difference does it append a parameterized INSERT to
 * strHistorySqlQuery, with the matching parameters added to historySqlParameters.
 * HistoryInsertSqlQuery then runs the whole queue as one batch and empties both the queue and the
 * parameter list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Ekonomi
{
	public partial class TemplateSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parameters for the INSERT statements queued in strHistorySqlQuery. Entries are added
		/// three per queued row by HistoryValuesSql and consumed by HistoryInsertSqlQuery. The list
		/// must stay in step with the query text, because the parameter names are numbered by this
		/// list's count.
		/// </summary>
		private List<SqlParameter> historySqlParameters = new List<SqlParameter>();

		/// <summary>
		/// Builds the user-facing text from e.Number and selectedLanguage, optionally shows it, and
		/// always logs it. It returns false on every path, so a caller can pass that result
		/// straight on as its own failure value. When showMessage is false, only the log entry is
		/// written.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			// Never reassigned, so every comparison with hidePos below is the same as testing the
			// boolean itself for true.
			bool hidePos = true;

			// Runs before any message is built or shown, on every call.
			ProcessStop();
			string strMsg = "";
			// Each known number gets one fixed text, and any other number reaches the final
			// generic branch. The only exceptions are 229, 230 and 300: their blocks below are
			// empty, so strMsg stays empty for them and the permission text is assembled further
			// down instead.
			if (e.Number == 15350)
			{
				// Language checks are exact string matches on "en", "no", "de" and "fi". Any other
				// value of selectedLanguage, including null, takes the last else branch. The same
				// pattern repeats for every message in this method.
				if (selectedLanguage == "en")
				{
					strMsg = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
					
				else if (selectedLanguage == "no")
				{
					strMsg = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";

				}

				else
				{
					strMsg = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if (e.Number == -2)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "SQL Server did not respond within the specified time.";
                    
				}
					
				else if (selectedLanguage == "no")
				{
					strMsg = "SQL Server reagerte ikke innen den angitte tiden.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "SQL Server reagerede ikke inden for den angivne tid.";
				}


				else if (selectedLanguage == "fi")
				{
					strMsg = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}

				else 
				{
					strMsg = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (e.Number == 229)
			{
			}
			else if (e.Number == 230)
			{
			}
			else if (e.Number == 300)
			{
			}
			else if (e.Number == 4064)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "Could not connect to database because login was denied.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}

				else 
				{
					strMsg = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if (e.Number == 262)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "No permission to the database.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "Ingen tillatelse til databasen.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "Ingen tilladelse til databasen.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Tietokannasta ei ole lupaa.";
				}

				else 
				{
					strMsg = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 2)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";

				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}

				else 
				{
					strMsg = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if (e.Number == 911)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}

				else 
				{
					strMsg = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 1038)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}

				else 
				{
					strMsg = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 3201)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}

				else 
				{
					strMsg = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if (e.Number == 15151)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "The SQL user lacks permission to perform the operation.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}

				else 
				{
					strMsg = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if (e.Number == 8152)
			{
				if (selectedLanguage == "en")
				{
					strMsg = "A text field contains more characters than the allowed number of characters.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}


				else if (selectedLanguage == "de")
				{
					strMsg = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}

				else 
				{
					strMsg = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else
			{
				// Generic text for every number not matched above.
				if (selectedLanguage == "en")
				{
					strMsg = "An error occurred while connecting to the database. See the error log for more information.";
				}

				else if (selectedLanguage == "no")
				{
					strMsg = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}

				else if (selectedLanguage == "de")
				{
					strMsg = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}

				else if (selectedLanguage == "fi")
				{
					strMsg = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}

				else 
				{
					strMsg = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}

			// column holds the localized verb for the denied statement, and tableName holds the
			// display name of the affected table. Both stay empty unless the message text supplies
			// them.
			string column = "";
			string table = "";
			string tableName = "";
            // Only reached for numbers 229, 230 and 300, the three whose blocks above leave strMsg
            // empty.
            if (strMsg == "")
			{
				// The first table whose Name occurs anywhere in the message wins, using a
				// case-sensitive substring test. If one table's Name contains another's, array
				// order decides which one is taken.
				for (int index = 0; index < mainDatabaseTable.Length; index++)
				{
					if (e.Message.Contains(mainDatabaseTable[index].Name))
					{
						tableName = mainDatabaseTable[index].ShowName;
						break;
					}
				}

				// The checks run on the upper-cased message in the order SELECT, UPDATE, INSERT,
				// DELETE, and only the first keyword found is used. For example, a message
				// containing both "INSERT" and "SELECT" yields the select verb.
				if (e.Message.ToUpper().Contains("SELECT") == hidePos)
				{
					if (selectedLanguage == "en")
					{
						column = "select";
					}

					else if (selectedLanguage == "no")
					{
						column = "hente";
					}

					else if (selectedLanguage == "de")
					{
						column = "hente";
					}

					else if (selectedLanguage == "fi")
					{
						column = "hakea";
					}

					else 
					{
						column = "hämta";
					}
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == hidePos)
				{
					if (selectedLanguage == "en")
					{
						column = "update";
					}

					else if (selectedLanguage == "no")
					{
						column = "endre";
					}

					else if (selectedLanguage == "de")
					{
						column = "ændre";
					}

					else if (selectedLanguage == "fi")
					{
						column = "muuttaa";
					}

					else 
					{
						column = "ändra";
					}
				}
				else if (e.Message.ToUpper().Contains("INSERT") == hidePos)
				{
					if (selectedLanguage == "en")
					{
						column = "insert";
					}

					else if (selectedLanguage == "no")
					{
						column = "sette inn";
					}

					else if (selectedLanguage == "de")
					{
						column = "indsætte";
					}

					else if (selectedLanguage == "fi")
					{
						column = "lisätä";
					}

					else 
					{
						column = "sätta in";
					}
				}
				else if (e.Message.ToUpper().Contains("DELETE") == hidePos)
				{
					if (selectedLanguage == "en")
					{
						column = "delete";
					}

					else if (selectedLanguage == "no")
					{
						column = "slette";
					}

					else if (selectedLanguage == "de")
					{
						column = "slette";
					}

					else if (selectedLanguage == "fi")
					{
						column = "poistaa";
					}

					else 
					{
						column = "ta bort";
					}
				}

				// Three combinations produce a detail sentence. If neither a verb nor a table was
				// found, strMsg stays empty and only the header line from the else branch below is
				// used.
				if (column != "" && tableName != "")
				{
					if (selectedLanguage == "en")
					{
						strMsg = "The SQL user has no permission to " + column + " " + tableName;
					}

					else if (selectedLanguage == "no")
					{
						strMsg = "SQL-brukeren har ingen tillatelse til å " + column + " " + tableName;
					}

					else if (selectedLanguage == "de")
					{
						strMsg = "SQL-brugeren har ingen tilladelse til å " + column + " " + tableName;
					}

					else if (selectedLanguage == "fi")
					{
						strMsg = "SQL-käyttäjälle ei ole lupaa " + column + " " + tableName;
					}

					else 
					{
						strMsg = "SQL användaren saknar behörighet att " + column + " " + tableName;
					}
				}
				else if (column != "" && tableName == "")
				{
					if (selectedLanguage == "en")
					{
						strMsg = "The SQL user has no permission to " + column + " okänt object";
					}

					else if (selectedLanguage == "no")
					{
						strMsg = "SQL-brukeren har ingen tillatelse til å " + column + " okänt object";
					}

					else if (selectedLanguage == "de")
					{
						strMsg = "SQL-brugeren har ingen tilladelse til å " + column + " okänt object";
					}

					else if (selectedLanguage == "fi")
					{
						strMsg = "SQL-käyttäjälle ei ole lupaa " + column + " okänt object";
					}

					else 
					{
						strMsg = "SQL användaren saknar behörighet att " + column + " okänt object";
					}
				}
				else if (column == "" && tableName != "")
				{
					if (selectedLanguage == "en")
					{
						strMsg = "The SQL user lacks permission to perform action for " + tableName;
					}

					else if (selectedLanguage == "no")
					{
						strMsg = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableName;
					}

					else if (selectedLanguage == "de")
					{
						strMsg = "SQL-bruger mangler tilladelse til at udføre handling for " + tableName;
					}

					else if (selectedLanguage == "fi")
					{
						strMsg = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableName;
					}

					else 
					{
						strMsg = "SQL användaren saknar behörighet att utföra åtgärd för " + tableName;
					}
				}
				// Prefixes the detail with the "no permission" header and a blank line. For
				// example, with "en", the SELECT keyword and a matched table, the result is "No
				// permission to the database.\r\n\r\nThe SQL user has no permission to select "
				// followed by that table's ShowName.
				if (strMsg != "") 
				{
					if (selectedLanguage == "en")
					{
						strMsg = "No permission to the database.\r\n\r\n" + strMsg;
					}

					else if (selectedLanguage == "no")
					{
						strMsg = "Ingen tillatelse til databasen.\r\n\r\n" + strMsg;
					}

					else if (selectedLanguage == "de")
					{
						strMsg = "Ingen tilladelse til databasen.\r\n\r\n" + strMsg;
					}

					else if (selectedLanguage == "fi")
					{
						strMsg = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMsg;
					}

					else 
					{
						strMsg = "Ingen behörighet till databasen.\r\n\r\n" + strMsg;
					}
				}
				else 
				{
					if (selectedLanguage == "en")
					{
						strMsg = "No permission to the database.";
					}

					else if (selectedLanguage == "no")
					{
						strMsg = "Ingen tillatelse til databasen.";
					}

					else if (selectedLanguage == "de")
					{
						strMsg = "Ingen tilladelse til databasen.";
					}

					else if (selectedLanguage == "fi")
					{
						strMsg = "Tietokannasta ei ole lupaa.";
					}

					else 
					{
						strMsg = "Ingen behörighet till databasen.";
					}
				}
			}

			// The dialog gets the friendly text in its label. Its text box gets the raw "number:
			// message", so both forms stay visible to the user.
			if (showMessage == hidePos)
			{
                SQLError message = new SQLError();
				// Copies this form's scaling factors so the dialog is sized the same way as the
				// form.
				message.autoScaleRatioX = autoScaleRatioX;
				message.autoScaleRatioY = autoScaleRatioY; 
				message.autoScaleExtraX = autoScaleExtraX;
				message.autoScaleExtraY = autoScaleExtraY; 
				message.labelMessage1.Text = strMsg;
				message.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				// Modal, so the log entry below is written only after the user closes the dialog.
				message.ShowDialog();
			}

			DateTime dt = System.DateTime.Now;
			// The log entry is written whether or not the dialog was shown. It stores both the
			// localized text and the raw "number: message".
			SaveErrorLogEntry(dt, strMsg, e.Number + ": " + e.Message);
			return false;
		}

		/// <summary>
		/// Shorthand that always shows the dialog. Every history method in this file calls this
		/// overload on failure.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return SqlExceptionError(e, true);
		}

		private string HistoryValuesSql(string historyID, string columnName, string value)
		{
			int index = historySqlParameters.Count;
			historySqlParameters.Add(new SqlParameter("@HistoryID" + index, (object)historyID ?? ""));
			historySqlParameters.Add(new SqlParameter("@ColumnName" + index, (object)columnName ?? ""));
			historySqlParameters.Add(new SqlParameter("@Value" + index, (object)value ?? ""));
			// Active is written as the literal 'True'. Only the other three columns come from
			// parameters.
			return "VALUES('True', @HistoryID" + index + ", @ColumnName" + index + ", @Value" + index + ")";
		}

		/// <summary>
		/// Inserts one History header row for a table and record ID, stamped with the given time
		/// and the logged-in user's name. It returns the new identity as a string, or "" if an
		/// SqlException occurs. The strSql variable is reused to carry that returned value.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string strSql = "";

			SqlConnection myConnection = new SqlConnection();
			// The empty connection created above is replaced by the one ConnectToDatabase returns
			// for databaseConnection2. That connection is the one closed in finally.
			myConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand myCommand10 = new SqlCommand();
				myCommand10.Connection = myConnection;
				myCommand10.CommandType = CommandType.Text;

				strSql = "";
				// Runs as a two-statement batch: the INSERT, then a SELECT of @@identity aliased
				// as IdentityNo8, which the reader below reads back.
				strSql = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) " + 
					"VALUES('True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				// The SQL text contains no format placeholders, so string.Format leaves it
				// unchanged here.
				myCommand10.CommandText = string.Format(strSql, this.Name);
				myCommand10.Parameters.AddWithValue("@TableName", (object)tableName ?? "");
				myCommand10.Parameters.AddWithValue("@TableID", (object)tableID ?? "");
				// The date is first converted with ConvertToSqlDateTime before being bound.
				myCommand10.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(dateTime) ?? "");
				myCommand10.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? "");

				myConnection.Open();

				// ExecuteReader, används för att utföra ett uttryck som returnerar resultat.
				SqlDataReader myReader9;
				myReader9 = myCommand10.ExecuteReader();
				
				// om kolumnen om resultatet InteNull så läser du resultatet
				if (myReader9.HasRows)
				{
					myReader9.Read();
					// Reads the single value the second statement returned, which is the identity
					// of the History row just inserted.
					strSql = myReader9["IdentityNo8"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				// The finally block still closes the connection before this return takes effect.
				return "";
			}
			finally
			{
				myConnection.Close();
			}

			return strSql;
		}

		/// <summary>
		/// Reads the column's current value for the row whose &lt;tableName&gt;ID equals tableID
		/// and compares it numerically with compareValue. If they differ, it queues a HistoryFloat
		/// row holding the value read from the database, not compareValue. It returns true only
		/// when a row was queued, and false when the values match or an SqlException occurs.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			string strSql2 = "";
			try
			{
				SqlCommand myCommand10 = new SqlCommand();
				myCommand10.Connection = myConnection;
				myCommand10.CommandType = CommandType.Text;

				string strSql = "";
				// Column and table names are spliced into the text, while only the record ID is a
				// parameter. The key column is named by appending "ID" to the table name.
				strSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				myCommand10.CommandText = string.Format(strSql, this.Name);
				myCommand10.Parameters.AddWithValue("@TableID", (object)tableID ?? "");

				myConnection.Open();

				// ExecuteReader, används för att utföra ett uttryck som returnerar resultat.
				SqlDataReader myReader9;
				myReader9 = myCommand10.ExecuteReader();
				
				// om kolumnen om resultatet InteNull så läser du resultatet
				if (myReader9.HasRows)
				{
					myReader9.Read();
					strSql2 = myReader9[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConnection.Close();
			}

			// Both sides have commas turned into dots before GetDoubleFromString, so "12,5" and
			// "12.5" reach it in the same form. If no row was found, or the column is NULL,
			// strSql2 is "" at this point.
			if (GetDoubleFromString(strSql2.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				return false;
			}

			// Separates queued statements so HistoryInsertSqlQuery can send them as one batch.
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}

			// The stored value keeps dots in place of commas.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) " + 
				HistoryValuesSql(historyID, columnName, strSql2.Replace(",", "."));

			return true;
		}

		/// <summary>
		/// Same flow as HistoryAddFloat, but it compares the text exactly and queues into
		/// HistoryInt.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			string strSql2 = "";
			try
			{
				SqlCommand myCommand10 = new SqlCommand();
				myCommand10.Connection = myConnection;
				myCommand10.CommandType = CommandType.Text;

				string strSql = "";
				strSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				myCommand10.CommandText = string.Format(strSql, this.Name);
				myCommand10.Parameters.AddWithValue("@TableID", (object)tableID ?? "");

				myConnection.Open();

				// ExecuteReader, används för att utföra ett uttryck som returnerar resultat.
				SqlDataReader myReader9;
				myReader9 = myCommand10.ExecuteReader();
				
				// om kolumnen om resultatet InteNull så läser du resultatet
				if (myReader9.HasRows)
				{
					myReader9.Read();
					strSql2 = myReader9[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConnection.Close();
			}

			// Only compareValue is trimmed. For example, a stored 5 read as "5" equals a
			// compareValue of " 5 ", so nothing is queued.
			if (strSql2 == compareValue.Trim())
			{
				return false;
			}


			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}

			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) " + 
				HistoryValuesSql(historyID, columnName, strSql2);

			return true;
		}

		/// <summary>
		/// Same flow as the other per-column methods, with a DateTime comparison. It queues into
		/// HistoryDate using ConvertToSqlDate of the value read from the database.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			// This is the fallback value. If no row matches tableID, dt stays at the current time
			// and is compared with compareValue as is.
			DateTime dt = System.DateTime.Now;
			try
			{
				SqlCommand myCommand10 = new SqlCommand();
				myCommand10.Connection = myConnection;
				myCommand10.CommandType = CommandType.Text;

				string strSql = "";
				strSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				myCommand10.CommandText = string.Format(strSql, this.Name);
				myCommand10.Parameters.AddWithValue("@TableID", (object)tableID ?? "");

				myConnection.Open();

				// ExecuteReader, används för att utföra ett uttryck som returnerar resultat.
				SqlDataReader myReader9;
				myReader9 = myCommand10.ExecuteReader();
				
				// om kolumnen om resultatet InteNull så läser du resultatet
				if (myReader9.HasRows)
				{
					myReader9.Read();
					// A NULL stored date returns false immediately, so nothing is queued; the
					// finally block still closes the connection.
					if (myReader9[columnName] == DBNull.Value)
					{
						return false;
					}
					// The value goes through ToString and back through Convert.ToDateTime, so
					// parsing uses the current culture.
					dt = Convert.ToDateTime(myReader9[columnName].ToString());
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
                return false;
			}
			finally
			{
				myConnection.Close();
			}

			// The comparison is exact, including the time part. Two values on the same day but at
			// different times count as a change.
			if (dt == compareValue)
			{
				return false;
			}

			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}

			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) " + 
				HistoryValuesSql(historyID, columnName, ConvertToSqlDate(dt));

			return true;
		}

		/// <summary>
		/// Compares the stored text with compareValue exactly, with no trimming or case folding. On
		/// a difference it queues the stored text into a HistoryNvarchar table chosen by its
		/// length.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			string text = "";
			try
			{
				SqlCommand myCommand10 = new SqlCommand();
				myCommand10.Connection = myConnection;
				myCommand10.CommandType = CommandType.Text;

				string strSql = "";
				strSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				myCommand10.CommandText = string.Format(strSql, this.Name);
				myCommand10.Parameters.AddWithValue("@TableID", (object)tableID ?? "");

				myConnection.Open();

				// ExecuteReader, används för att utföra ett uttryck som returnerar resultat.
				SqlDataReader myReader9;
				myReader9 = myCommand10.ExecuteReader();
				
				// om kolumnen om resultatet InteNull så läser du resultatet
				if (myReader9.HasRows)
				{
					myReader9.Read();
					text = myReader9[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConnection.Close();
			}

			string nvarcharTablename;

			if (text == compareValue)
			{
				return false;
			}

			// Thresholds choose the table by the stored text's length. For example, 2000 or more
			// characters go to HistoryNvarchar4000, 150 go to HistoryNvarchar300, exactly 30 go to
			// HistoryNvarchar100, and an empty string goes to HistoryNvarchar0.
			if (text.Length >= 2000)
			{
				nvarcharTablename = "HistoryNvarchar4000";
			}
			else if (text.Length >= 300)
			{
				nvarcharTablename = "HistoryNvarchar2000";
			}
			else if (text.Length >= 100)
			{
				nvarcharTablename = "HistoryNvarchar300";
			}
			else if (text.Length >= 30)
			{
				nvarcharTablename = "HistoryNvarchar100";
			}
			else if (text.Length >= 1)
			{
				nvarcharTablename = "HistoryNvarchar30";
			}
			else if (text.Length == 0)
			{
				nvarcharTablename = "HistoryNvarchar0";
			}
			else
			{
				return false;
			}
		
			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}

			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + nvarcharTablename + "] ([Active],[HistoryID],[ColumnName],[Value]) " + 
				HistoryValuesSql(historyID, columnName, text);

			return true;
		}

		/// <summary>
		/// Same flow as the other per-column methods: it parses the stored text as a boolean and,
		/// on a difference, queues it into HistoryBoolean.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			string strSql2 = "";
			try
			{
				SqlCommand myCommand10 = new SqlCommand();
				myCommand10.Connection = myConnection;
				myCommand10.CommandType = CommandType.Text;

				string strSql = "";
				strSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				myCommand10.CommandText = string.Format(strSql, this.Name);
				myCommand10.Parameters.AddWithValue("@TableID", (object)tableID ?? "");

				myConnection.Open();

				// ExecuteReader, används för att utföra ett uttryck som returnerar resultat.
				SqlDataReader myReader9;
				myReader9 = myCommand10.ExecuteReader();
				
				// om kolumnen om resultatet InteNull så läser du resultatet
				if (myReader9.HasRows)
				{
					myReader9.Read();
					strSql2 = myReader9[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				myConnection.Close();
			}

			// An empty value, from no matching row or a NULL column, is treated as no change. The
			// stored text is parsed with Convert.ToBoolean, so values such as "True" and "False"
			// compare with compareValue.
			if (strSql2 == "" || Convert.ToBoolean(strSql2) == compareValue)
			{
				return false;
			}

			if (strHistorySqlQuery != "")
			{
				strHistorySqlQuery += " ; ";
			}

			// The row stores the text read from the database, not compareValue.
			strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) " + 
				HistoryValuesSql(historyID, columnName, strSql2);

			return true;
		}

		/// <summary>
		/// Sends every queued history INSERT in a single command, with all parameters from
		/// historySqlParameters. It returns false when nothing is queued or an SqlException occurs,
		/// and true otherwise.
		/// </summary>
		private bool HistoryInsertSqlQuery()
		{
			// A blank queue returns before any connection is made. In that case the parameter list
			// is not cleared.
			if (strHistorySqlQuery.Trim() == "")
			{
				return false;
			}

			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand myCommand10 = new SqlCommand();
				myCommand10.Connection = myConnection;
				myCommand10.CommandType = CommandType.Text;
				myCommand10.CommandText = string.Format(strHistorySqlQuery, this.Name);
				// The parameter names in the batch text were numbered from this same list, so the
				// two must have been built together since the last reset.
				myCommand10.Parameters.AddRange(historySqlParameters.ToArray());

				myConnection.Open();
			
				// ExecuteNonQuery, används för att utföra ett uttryck som inte returnerar något resultat.
				int rowsAffected = myCommand10.ExecuteNonQuery();

            }
            catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				// Runs on both success and failure. A failed batch is therefore discarded rather
				// than kept for the next call, and the next queue starts again at parameter suffix
				// 0.
				strHistorySqlQuery = "";
				historySqlParameters.Clear();
				myConnection.Close();
			}

			return true;
		}

	}
}
