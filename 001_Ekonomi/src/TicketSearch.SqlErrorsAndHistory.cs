/*
 * Turns SQL Server exceptions into a user-facing message, which is shown in a dialog when asked
 * for and always written to the error log. The rest of the code records the old values of changed
 * columns as history rows. A change is recorded by first creating a History row with HistoryAdd to
 * get its ID. Then one typed HistoryAdd method runs per column: each reads the column's stored
 * value and, only when it differs from the new value, appends an INSERT of the old value to the
 * shared strHistorySqlQuery batch. HistoryInsertSqlQuery then runs the whole batch as one command
 * and empties it; the typed methods must run before the row itself is updated, or they read the
 * new value and record nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
namespace Ekonomi
{
    public partial class TicketSearch
    {
        /// <summary>
        /// Picks the text from e.Number, with one wording per selectedLanguage value, shows it only
        /// when showMessage is true, and logs it in every case. Every path ends in the single
        /// return false, so the result is always false whatever the error.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
        {
            // ProcessStop runs before any text is chosen, so it also happens when showMessage is
            // false and no dialog appears.
            ProcessStop();
            string text = "";
            // Each error-number branch compares selectedLanguage with "en", "no", "de" and "fi";
            // any other value, null included, falls through to the final else, so that wording is
            // the default for every unrecognised setting.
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
                string text2 = "";
                string text3 = "";
                int i = 0;
                // Linear scan of mainDatabaseTable: the first entry, in array order, whose Name
                // occurs anywhere in the message supplies its ShowName, and the break stops the
                // search there. No match leaves text3 empty.
                while (i < this.mainDatabaseTable.Length)
                {
                    // Contains is an ordinal, case-sensitive test, so the Name must appear in the
                    // message with the same casing.
                    if (e.Message.Contains(this.mainDatabaseTable[i].Name))
                    {
                        text3 = this.mainDatabaseTable[i].ShowName;
                        break;
                    }
                    i++;
                }
                // The message is upper-cased so the keyword test ignores case. Keywords are tried
                // in the order SELECT, UPDATE, INSERT, DELETE, so a message holding both "UPDATE"
                // and "SELECT" is reported as a select. With none of them present, text2 stays
                // empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (this.selectedLanguage == "en")
                    {
                        text2 = "select";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text2 = "hente";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text2 = "hente";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text2 = "hakea";
                    }
                    else
                    {
                        text2 = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (this.selectedLanguage == "en")
                    {
                        text2 = "update";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text2 = "endre";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text2 = "ændre";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text2 = "muuttaa";
                    }
                    else
                    {
                        text2 = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (this.selectedLanguage == "en")
                    {
                        text2 = "insert";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text2 = "sette inn";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text2 = "indsætte";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text2 = "lisätä";
                    }
                    else
                    {
                        text2 = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (this.selectedLanguage == "en")
                    {
                        text2 = "delete";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text2 = "slette";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text2 = "slette";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text2 = "poistaa";
                    }
                    else
                    {
                        text2 = "ta bort";
                    }
                }
                // With both pieces known, the sentence names the action and the table. For
                // example, selectedLanguage "en", text2 "update" and ShowName "Tickets" give "The
                // SQL user has no permission to update Tickets".
                if (text2 != "" && text3 != "")
                {
                    if (this.selectedLanguage == "en")
                    {
                        text = string.Concat(new string[]
						{
							"The SQL user has no permission to ",
							text2,
							" ",
							text3
						});
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text = string.Concat(new string[]
						{
							"SQL-brukeren har ingen tillatelse til å ",
							text2,
							" ",
							text3
						});
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text = string.Concat(new string[]
						{
							"SQL-brugeren har ingen tilladelse til å ",
							text2,
							" ",
							text3
						});
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text = string.Concat(new string[]
						{
							"SQL-käyttäjälle ei ole lupaa ",
							text2,
							" ",
							text3
						});
                    }
                    else
                    {
                        text = string.Concat(new string[]
						{
							"SQL användaren saknar behörighet att ",
							text2,
							" ",
							text3
						});
                    }
                }
                else if (text2 != "" && text3 == "")
                {
                    if (this.selectedLanguage == "en")
                    {
                        text = string.Concat(new string[]
						{
							"The SQL user has no permission to ",
							text2,
							" ",
							"okänt object"
						});
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text = string.Concat(new string[]
						{
							"SQL-brukeren har ingen tillatelse til å ",
							text2,
							" ",
							"okänt object"
						});
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text = string.Concat(new string[]
						{
							"SQL-brugeren har ingen tilladelse til å ",
							text2,
							" ",
							"okänt object"
						});
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text = string.Concat(new string[]
						{
							"SQL-käyttäjälle ei ole lupaa ",
							text2,
							" ",
							"okänt object"
						});
                    }
                    else
                    {
                        text = string.Concat(new string[]
						{
							"SQL användaren saknar behörighet att ",
							text2,
							" ",
							"okänt object"
						});
                    }
                }
                else if (text2 == "" && text3 != "")
                {
                    if (this.selectedLanguage == "en")
                    {
                        text = "The SQL user lacks permission to perform action for " + text3;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text = "SQL-brukeren mangler tillatelse til å utføre handling for " + text3;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text = "SQL-bruger mangler tilladelse til at udføre handling for " + text3;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text = "SQL-käyttäjälle ei ole oikeutta toimia: " + text3;
                    }
                    else
                    {
                        text = "SQL användaren saknar behörighet att utföra åtgärd för " + text3;
                    }
                }
                // Any detail sentence is placed under the general no-permission heading with a
                // blank line between. The example above ends as "No permission to the
                // database.\r\n\r\nThe SQL user has no permission to update Tickets". When neither
                // piece was found, text is still empty and only the heading is used.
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
            if (showMessage == true)
            {
                // A new SQLError dialog is built per call and gets this form's four auto-scale
                // values before its texts are set.
                SQLError messageForm = new SQLError();
                messageForm.autoScaleRatioX = this.autoScaleRatioX;
                messageForm.autoScaleRatioY = this.autoScaleRatioY;
                messageForm.autoScaleExtraX = this.autoScaleExtraX;
                messageForm.autoScaleExtraY = this.autoScaleExtraY;
                // labelMessage1 carries the chosen wording, and textBoxMessage carries the raw
                // "number: message" string, so the user sees both.
                messageForm.labelMessage1.Text = text;
                messageForm.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog is modal, so execution waits here until the user closes the dialog.
                messageForm.ShowDialog();
            }
            // The timestamp is taken after the modal dialog closes, so a shown message is logged
            // with the time it was dismissed rather than the time of the error.
            DateTime now = System.DateTime.Now;
            // The log detail is the same "number: message" string as the dialog's text box, for
            // example "-2: " followed by the exception message.
            SaveErrorLogEntry(now, text, e.Number.ToString() + ": " + e.Message);
            return false;
        }
        /// <summary>
        /// Overload that always shows the dialog before logging; every catch block in this file
        /// uses it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e)
        {
            return this.SqlExceptionError(e, true);
        }

        /// <summary>
        /// Inserts one active History row for tableName and tableID, stamped with dateTime and the
        /// logged-in user's name. It returns the new row's identity as a string, which serves as
        /// historyID for the typed HistoryAdd methods. It returns "" when the insert yields no row
        /// or throws a SqlException, which is then shown and logged.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // All history reads and writes here go through ConnectToDatabase with
            // databaseConnection2; each method opens and closes its own connection.
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // The batch inserts the row and then selects @@identity under the alias
                // IdentityNo8, which is read back by that name below, so renaming the alias means
                // changing both places.
                text = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('True', @tableName, @tableID, @dateCreated, @userCreated); select @@identity as IdentityNo8";
                // Values go in as parameters; a null tableName, tableID or user name is replaced
                // by an empty string.
                sqlCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                // The date is passed in the form ConvertToSqlDateTime produces for it, or as ""
                // when that is null.
                sqlCommand.Parameters.AddWithValue("@dateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
                sqlCommand.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");

                sqlCommand.CommandText = string.Format(text, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // Only the first row of the result is read, and its IdentityNo8 value becomes the
                // return value.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    result = sqlDataReader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                result = "";
            }
            finally
            {
                // The finally block closes the connection on success, after a handled
                // SqlException, and on any other exception, which still propagates to the caller.
                sqlConnection.Close();
            }
            return result;
        }


        /// <summary>
        /// Queues a HistoryFloat entry when the stored numeric value of one column differs from
        /// compareValue. It returns true only when an entry was appended to strHistorySqlQuery.
        /// False means either no change, or a SqlException that has already been shown and logged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                // The key column is the table name plus "ID", so tableName "Ticket" with
                // columnName "Price" gives "SELECT Price FROM Ticket WHERE TicketID = @tableID".
                // The same query shape is used by every typed HistoryAdd method.
                cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
                sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(cmdText, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // When no row has that ID, text stays "" and is compared as the stored value.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // A NULL column converts to "" through ToString, the same as a missing row.
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                // The error is shown and logged, and nothing is queued for this column.
                this.SqlExceptionError(e);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Commas are turned into dots on both sides before parsing, so a stored "12,5" and a
            // new "12.5" count as equal and nothing is queued.
            if (this.GetDoubleFromString(text.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }
            // " ; " goes in only when the batch already holds a statement, so the batch never
            // starts with a separator: after two calls it reads "INSERT ... ; INSERT ...".
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The recorded value is the old one read from the database, not compareValue. Its
            // commas become dots and its single quotes are doubled so it fits inside the quoted
            // SQL literal.
            this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
				"True", "', '", historyID, "', '",
				columnName, "', '", text.Replace(",", ".").Replace("'", "''"), "')"
			});
            return true;
        }
        /// <summary>
        /// Same read, compare and queue sequence as HistoryAddFloat, but for HistoryInt and with a
        /// text comparison instead of a numeric one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
                sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(cmdText, this.Name);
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
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Only compareValue is trimmed and the comparison is exact text, so "5" equals " 5 "
            // but "05" does not equal "5" and would be queued.
            if (text == compareValue.Trim())
            {
                return false;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The old value goes in as read, with single quotes doubled for the literal.
            this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
				"True", "', '", historyID, "', '",
				columnName, "', '", text.Replace("'", "''"), "')"
			});
            return true;
        }
        /// <summary>
        /// Same sequence for a date column written to HistoryDate; the stored value and
        /// compareValue are compared as DateTime values.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            DateTime dateTime2 = System.DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
                sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(cmdText, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // A NULL stored date returns false, so no history entry is queued. The return
                    // inside try still passes through finally and closes the connection.
                    if (sqlDataReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The column value is turned into text and parsed back with
                    // Convert.ToDateTime, which reads the text in the current culture's format.
                    dateTime2 = System.Convert.ToDateTime(sqlDataReader[columnName].ToString());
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
            // DateTime equality includes the time of day, so the same date at two different times
            // counts as a change.
            if (dateTime2 == compareValue)
            {
                return false;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The old date is written as the text ConvertToSqlDate returns for it.
            this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
				"True", "', '", historyID, "', '",
				columnName, "', '", this.ConvertToSqlDate(dateTime2), "')"
			});
            return true;
        }
        /// <summary>
        /// Same sequence for text columns; the target history table is picked by the length of the
        /// old value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
                sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(cmdText, this.Name);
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
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // String == is an exact, case-sensitive comparison, so "abc" against "ABC" counts as a
            // change; equal text returns false before any table is chosen.
            if (text == compareValue)
            {
                return false;
            }
            string text2;
            // Length ranges: 2000 and up go to HistoryNvarchar4000, 300–1999 to
            // HistoryNvarchar2000, 100–299 to HistoryNvarchar300, 30–99 to HistoryNvarchar100, and
            // 1–29 to HistoryNvarchar30. The tests run from largest down, so a 150-character value
            // stops at the third test and goes to HistoryNvarchar300.
            if (text.Length >= 2000)
            {
                text2 = "HistoryNvarchar4000";
            }
            else if (text.Length >= 300)
            {
                text2 = "HistoryNvarchar2000";
            }
            else if (text.Length >= 100)
            {
                text2 = "HistoryNvarchar300";
            }
            else if (text.Length >= 30)
            {
                text2 = "HistoryNvarchar100";
            }
            else if (text.Length >= 1)
            {
                text2 = "HistoryNvarchar30";
            }
            else
            {
                // An empty old value, from a missing row, NULL or an empty string, goes to
                // HistoryNvarchar0 whenever the new value is not empty.
                text2 = "HistoryNvarchar0";
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // Only the table name varies; otherwise the statement is built like the other typed
            // inserts, with single quotes doubled in the old value.
            this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [",
				text2,
				"] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
				"True", "', '", historyID, "', '",
				columnName, "', '", text.Replace("'", "''"), "')"
			});
            return true;
        }
        /// <summary>
        /// Same sequence for a bit column written to HistoryBoolean; compareValue is a bool, and
        /// the stored text is parsed before the two are compared.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @tableID"
				});
                sqlCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(cmdText, this.Name);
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
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Convert.ToBoolean accepts only "True" or "False" (ignoring case and surrounding
            // spaces). An empty value, from a missing row or a NULL column, holds no old value.
            if (text == "" || System.Convert.ToBoolean(text) == compareValue)
            {
                return false;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The old value is stored as the text read from the column, not re-formatted from a
            // parsed bool.
            this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
				"True", "', '", historyID, "', '",
				columnName, "', '", text.Replace("'", "''"), "')"
			});
            return true;
        }
        /// <summary>
        /// Runs every queued history insert as one command on databaseConnection2. It returns false
        /// without connecting when nothing is queued, false after reporting a SqlException, and
        /// true when the batch ran.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryInsertSqlQuery()
        {
            // Trim makes a whitespace-only batch count as empty, so no connection is opened for
            // it.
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
                // The entire accumulated batch, " ; " separators included, is sent as a single
                // command text, so every entry queued since the last run is written by this one
                // call.
                sqlCommand.CommandText = this.strHistorySqlQuery;
                sqlConnection.Open();
                int num = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                return false;
            }
            finally
            {
                // Clearing in finally empties the batch whether it ran or failed, so a failed
                // batch is dropped rather than kept for a later call, and the next change starts a
                // fresh batch.
                this.strHistorySqlQuery = "";
                sqlConnection.Close();
            }
            return true;
        }
    }
}
