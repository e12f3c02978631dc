/*
 * Turns SQL Server errors into a translated message for the user and keeps a change history for
 * records that are being saved. SqlExceptionError picks a message from the exception's error
 * number, shows it in the SQLError dialog if asked, and always writes it to the error log. Each
 * database method here passes its SqlException to it and then returns a plain failure value. For
 * history, HistoryAdd first inserts a parent row and returns its id. The typed HistoryAdd* methods
 * then compare each column's stored value with the new one and append an INSERT of the old value
 * to the shared strHistorySqlQuery, with the value itself held in historySqlParameters.
 * HistoryInsertSqlQuery sends that batch as one command and empties both, whether it succeeds or
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Linq;
using System.Drawing.Printing;
using System.Web;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Management;
using System.IO.Compression;
using Ekonomi;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class PrintBillAdd : Form
    {
        /// <summary>
        /// Parameters collected for the batched history inserts in strHistorySqlQuery. They are
        /// filled by AddHistorySqlParameter and emptied only in HistoryInsertSqlQuery, together
        /// with the query string.
        /// </summary>
        private List<SqlParameter> historySqlParameters = new List<SqlParameter>();

        /// <summary>
        /// Turns a SqlException into a message in the selected language ("en", "no", "de", "fi",
        /// and otherwise Swedish), optionally shows it in the SQLError dialog, and always writes it
        /// to the error log. It always returns false, so callers can pass the result straight on as
        /// a failure.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            bool returnValue = true;

            // The running process indicator is stopped first, so the dialog below is not shown
            // while it is still active.
            ProcessStop();

            // Every branch below assigns a message, so it is never empty by the time the dialog
            // and the log are reached. Even the permission branch falls back to its general
            // heading.
            string strErrorMessage = "";

            // The error number is tested in order and the first match decides the text. Any number
            // not listed falls to the final else, whose generic connection text points the user to
            // the error log, where the raw number and message are saved.
            if (e.Number == 15350)
            {
                // The language test is an exact, case-sensitive string comparison, so a value such
                // as "EN" or "en-US" gets the Swedish text of the else branch.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    strErrorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    strErrorMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                string nameOfDatabaseItem = "";
                string actionInModifyingDatabase = "";
                string showDatabaseName = "";

                // All three parts start empty. An empty string is how the checks further down tell
                // that a part was not found in the server message.
                actionInModifyingDatabase = "";
                nameOfDatabaseItem = actionInModifyingDatabase;
                showDatabaseName = actionInModifyingDatabase;

                // i counts the items already passed, so mainDatabaseTable[i] is the same element
                // the foreach is looking at when a match is found.
                short i = 0;
                // The first table whose Name appears in the server message supplies the display
                // name. The order of mainDatabaseTable decides which table wins when one name is
                // contained in another.
                foreach (MainDatabaseTables mainDatabaseTables in mainDatabaseTable)
                {
                    // Contains is case-sensitive, so the table name has to appear in the server
                    // message with the same casing as Name to be found.
                    if (e.Message.Contains(mainDatabaseTables.Name))
                    {
                        // The user is shown ShowName, not the raw table name that matched in the
                        // message.
                        showDatabaseName = mainDatabaseTable[i].ShowName;
                        break;
                    }
                    i += 1;
                }

                // The action is guessed from the first keyword found in the upper-cased message,
                // checked in this order: SELECT, UPDATE, INSERT, DELETE. A message with no keyword
                // leaves the action empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    // Each branch sets a verb in the chosen language. It is later placed after the
                    // "no permission to" wording, so it must read as an infinitive.
                    if (selectedLanguage == "en")
                    {
                        actionInModifyingDatabase = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionInModifyingDatabase = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionInModifyingDatabase = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionInModifyingDatabase = "hakea";
                    }
                    else
                    {
                        actionInModifyingDatabase = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionInModifyingDatabase = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionInModifyingDatabase = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionInModifyingDatabase = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionInModifyingDatabase = "muuttaa";
                    }
                    else
                    {
                        actionInModifyingDatabase = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionInModifyingDatabase = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionInModifyingDatabase = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionInModifyingDatabase = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionInModifyingDatabase = "lisätä";
                    }
                    else
                    {
                        actionInModifyingDatabase = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionInModifyingDatabase = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionInModifyingDatabase = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionInModifyingDatabase = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionInModifyingDatabase = "poistaa";
                    }
                    else
                    {
                        actionInModifyingDatabase = "ta bort";
                    }
                }

                // The detail line depends on which parts were found. When neither the action nor
                // the table was found, strErrorMessage is still empty, so only the general heading
                // below is used.
                if (actionInModifyingDatabase != "" && showDatabaseName != "")
                {
                    // For example, with "en", the action "update" and ShowName "Customers", this
                    // gives "The SQL user has no permission to update Customers".
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "The SQL user has no permission to " + actionInModifyingDatabase + " " + showDatabaseName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "SQL-brukeren har ingen tillatelse til å " + actionInModifyingDatabase + " " + showDatabaseName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "SQL-brugeren har ingen tilladelse til å " + actionInModifyingDatabase + " " + showDatabaseName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "SQL-käyttäjälle ei ole lupaa " + actionInModifyingDatabase + " " + showDatabaseName;
                    }
                    else
                    {
                        strErrorMessage = "SQL användaren saknar behörighet att " + actionInModifyingDatabase + " " + showDatabaseName;
                    }
                }
                else if (actionInModifyingDatabase != "" && showDatabaseName == "")
                {
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "The SQL user has no permission to " + actionInModifyingDatabase + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "SQL-brukeren har ingen tillatelse til å " + actionInModifyingDatabase + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "SQL-brugeren har ingen tilladelse til å " + actionInModifyingDatabase + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "SQL-käyttäjälle ei ole lupaa " + actionInModifyingDatabase + " okänt object";
                    }
                    else
                    {
                        strErrorMessage = "SQL användaren saknar behörighet att " + actionInModifyingDatabase + " okänt object";
                    }
                }
                else if (actionInModifyingDatabase == "" && showDatabaseName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "The SQL user lacks permission to perform action for " + showDatabaseName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + showDatabaseName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + showDatabaseName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + showDatabaseName;
                    }
                    else
                    {
                        strErrorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + showDatabaseName;
                    }
                }

                // A non-empty detail is placed under the general "no permission" heading,
                // separated by a blank line.
                if (strErrorMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // For example, the English result starts with "No permission to the
                        // database.", then a blank line, then the detail built above, so the
                        // dialog shows the heading on its own line.
                        strErrorMessage = "No permission to the database.\r\n\r\n" + strErrorMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strErrorMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strErrorMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strErrorMessage;
                    }
                    else
                    {
                        strErrorMessage = "Ingen behörighet till databasen.\r\n\r\n" + strErrorMessage;
                    }
                }
                else
                {
                    // With no detail, the heading alone becomes the whole message. It is the same
                    // text that number 262 gets further down.
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        strErrorMessage = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    strErrorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    strErrorMessage = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    strErrorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    strErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    strErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    strErrorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    strErrorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    strErrorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    strErrorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // This form's four scaling fields are copied onto the dialog before it is shown.
            if (showMessage == true)
            {
                SQLError frmSQLError = new SQLError();
                frmSQLError.autoScaleRatioX = autoScaleRatioX;
                frmSQLError.autoScaleRatioY = autoScaleRatioY;
                frmSQLError.autoScaleExtraX = autoScaleExtraX;
                frmSQLError.autoScaleExtraY = autoScaleExtraY;
                frmSQLError.labelMessage1.Text = strErrorMessage;
                // Alongside the translated text, the raw server number and message are shown so
                // the exact error can be looked up.
                frmSQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog blocks until the user closes the dialog, so the log entry below is
                // written only after that.
                frmSQLError.ShowDialog();
            }

            // The log time is taken after the dialog closes, so it can be later than the error by
            // however long the dialog stayed open.
            DateTime dateTime = DateTime.Now;
            // The log entry is written whether or not the dialog was shown, so a caller that
            // passes showMessage false still leaves a record.
            SaveErrorLogEntry(dateTime, strErrorMessage, e.Number + ": " + e.Message);

            return false;
        }

        /// <summary>
        /// Shorthand for the common case, where the message is always shown.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Registers a history value as a SQL parameter and returns its placeholder name, to be
        /// spliced into strHistorySqlQuery. The placeholders in that string and the entries in
        /// historySqlParameters must stay in step, because HistoryInsertSqlQuery sends both
        /// together.
        /// </summary>
        private string AddHistorySqlParameter(string value)
        {
            // Parameter names come from the current list size, so each name stays unique until the
            // list is cleared: an empty list gives "@HistoryValue0", then "@HistoryValue1", and so
            // on. A null value is stored as an empty string.
            string parameterName = "@HistoryValue" + historySqlParameters.Count;
            historySqlParameters.Add(new SqlParameter(parameterName, value ?? ""));
            // The caller splices this name into the INSERT text it appends to strHistorySqlQuery.
            // The list then holds the matching value under the same name.
            return parameterName;
        }

        /// <summary>
        /// Creates the parent History row for one changed record and returns its new identity as a
        /// string. Returns an empty string on a SQL error, or when no row comes back. That identity
        /// is the historyID that the HistoryAdd* methods write into each child row.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            // sqlQuery is used to hold the returned identity, not a query. It stays empty when the
            // reader returns no row.
            string sqlQuery = "";

            string sqlQuery1 = "";
            SqlConnection dbConnection = new SqlConnection();
            // Each method here opens its own connection from databaseConnection2 and closes it in
            // finally, so no connection is shared between the history calls.
            dbConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

            try
            {
                var dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;

                sqlQuery1 = "";
                // The trailing "select @@identity" returns the key of the row just inserted in the
                // same batch, which the reader below picks up under the column name IdentityNo8.
                sqlQuery1 = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
                    "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";

                // sqlQuery1 has no format placeholders, so String.Format returns it unchanged.
                // Adding a literal brace to it would make Format throw.
                dbCommand.CommandText = String.Format(sqlQuery1, this.Name);
                // A null table name or id is bound as an empty string rather than as a database
                // NULL.
                dbCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                dbCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The timestamp is bound as the value returned by ConvertToSqlDateTime, not as the
                // DateTime itself.
                dbCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                // The ?? guard covers only UserName, so loggedInUser itself must already be set
                // before any history is written.
                dbCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                dbConnection.Open();
                var dbDataReader = dbCommand.ExecuteReader();

                // With no row, sqlQuery stays empty, and the caller gets the same empty string
                // that a SQL error returns.
                if (dbDataReader.HasRows)
                {
                    dbDataReader.Read();
                    // The identity comes back as text, for example "42". The HistoryAdd* methods
                    // place it between quotes in their INSERT text.
                    sqlQuery = dbDataReader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException e)
            {
                // The error has already been shown and logged by SqlExceptionError, so callers
                // only see the empty string.
                bool returnValue = SqlExceptionError(e);
                return "";
            }
            finally
            {
                // Close in finally runs on the normal path, on the early return in catch, and when
                // any other exception leaves the method.
                dbConnection.Close();
            }

            return sqlQuery;
        }

        /// <summary>
        /// Each HistoryAdd* method reads the current stored value of one column and, if it differs
        /// from the value about to be saved, queues an insert of the old value into the matching
        /// history table. It returns true only when an insert was queued. The insert is not run
        /// here; it waits for HistoryInsertSqlQuery.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

            // Starts empty, so a missing row and a NULL column both read as an empty stored value.
            string originalDatabaseValue = "";
            try
            {
                var dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                // The column and table names are placed into the SQL text directly, and the key
                // column is assumed to be the table name followed by "ID". For example, tableName
                // "Bill" gives the key column "BillID".
                sqlQuery = "SELECT " + columnName +
                    " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                // The SELECT text contains no format placeholders, so Format returns it as built
                // unless a table or column name holds a brace.
                dbCommand.CommandText = String.Format(sqlQuery, this.Name);
                // Only the key value is sent as a parameter. A null tableID is bound as an empty
                // string.
                dbCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                dbConnection.Open();
                var dbDataReader = dbCommand.ExecuteReader();

                // When no row matches, the stored value stays as an empty string, so any non-empty
                // compareValue is treated as a change.
                if (dbDataReader.HasRows)
                {
                    dbDataReader.Read();
                    // The column is read back by the same name used in the SELECT. ToString turns
                    // a database NULL into an empty string.
                    originalDatabaseValue = dbDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                bool returnValue = SqlExceptionError(e);
                // A failed lookup counts as "no change": it queues nothing and returns false after
                // the error has been shown and logged.
                return false;
            }
            finally
            {
                dbConnection.Close();
            }

            // Commas are turned into dots on both sides before parsing, so "12,50" and "12.5"
            // compare as the same number and no history row is written. The old value is stored in
            // the dot form too.
            if (GetDoubleFromString(originalDatabaseValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Equal numbers mean unchanged, so the batch string and the parameter list are
                // both left as they are.
                return false;
            }
            else
            {
                // Statements are joined with " ; " so the batch runs as several INSERTs in one
                // command. The separator is added only when something is already queued.
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // historyID and columnName go into the text between quotes, while the old value
                // goes in only as a parameter name, for example @HistoryValue0 for the first
                // queued value.
                strHistorySqlQuery = strHistorySqlQuery +
                    "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                    "True', '" +
                    historyID + "', '" +
                    columnName + "', " +
                    AddHistorySqlParameter(originalDatabaseValue.Replace(",", ".")) + ")";
            }

            // True means exactly one INSERT statement and one parameter were appended.
            return true;
        }

        /// <summary>
        /// Follows the same lookup and queueing steps as HistoryAddFloat, but compares the values
        /// as text instead of as numbers.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

            string originalDatabaseValue = "";
            try
            {
                var dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                sqlQuery = "SELECT " + columnName +
                    " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                dbCommand.CommandText = String.Format(sqlQuery, this.Name);
                dbCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                dbConnection.Open();
                var dbDataReader = dbCommand.ExecuteReader();

                if (dbDataReader.HasRows)
                {
                    dbDataReader.Read();
                    // An integer column reads back through ToString, so a stored 5 becomes "5". A
                    // NULL becomes an empty string.
                    originalDatabaseValue = dbDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                bool returnValue = SqlExceptionError(e);
                // A failed lookup queues nothing, the same as in the other HistoryAdd* methods.
                return false;
            }
            finally
            {
                dbConnection.Close();
            }

            // This is a plain string comparison, trimmed only on the new value. A stored "5" and a
            // new " 5 " count as unchanged, but "05" and "5" count as a change.
            if (originalDatabaseValue == compareValue.Trim())
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // The old value is queued exactly as read, without trimming, and goes into
                // HistoryInt.
                strHistorySqlQuery = strHistorySqlQuery +
                    "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                    "True', '" +
                    historyID + "', '" +
                    columnName + "', " +
                    AddHistorySqlParameter(originalDatabaseValue) + ")";
            }

            return true;
        }

        /// <summary>
        /// Handles date columns. The new value arrives as a DateTime, not as text, so the two
        /// values are compared as DateTime values.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

            // If no row is found, the old value defaults to the current time, which almost never
            // equals compareValue, so an insert is queued.
            DateTime originalDatabaseValue = DateTime.Now;
            try
            {
                var dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                sqlQuery = "SELECT " + columnName +
                    " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                dbCommand.CommandText = String.Format(sqlQuery, this.Name);
                // The id is the only parameter. The table and column names are part of the SELECT
                // text itself.
                dbCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                dbConnection.Open();
                var dbDataReader = dbCommand.ExecuteReader();

                if (dbDataReader.HasRows)
                {
                    dbDataReader.Read();
                    // The value goes through ToString and back to DateTime, so the result depends
                    // on the current culture's date format. A database NULL holds no old value, so
                    // nothing is queued.
                    if (dbDataReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    originalDatabaseValue = Convert.ToDateTime(dbDataReader[columnName].ToString());
                }
            }
            catch (SqlException e)
            {
                bool returnValue = SqlExceptionError(e);
                // A lookup error queues nothing and returns false, just as a NULL column does.
                return false;
            }
            finally
            {
                dbConnection.Close();
            }

            // The comparison includes the time part, while the stored history value goes through
            // ConvertToSqlDate.
            if (originalDatabaseValue == compareValue)
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    // The separator keeps this INSERT apart from any statement already queued by
                    // another HistoryAdd* call.
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery +
                    "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                    "True', '" +
                    historyID + "', '" +
                    columnName + "', " +
                    AddHistorySqlParameter(ConvertToSqlDate(originalDatabaseValue)) + ")";
            }

            return true;
        }

        /// <summary>
        /// Handles text columns. The length of the old value also decides which of several history
        /// tables receives it.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

            string originalDatabaseValue = "";
            try
            {
                var dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                sqlQuery = "SELECT " + columnName +
                    " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                dbCommand.CommandText = String.Format(sqlQuery, this.Name);
                dbCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                dbConnection.Open();
                var dbDataReader = dbCommand.ExecuteReader();

                if (dbDataReader.HasRows)
                {
                    dbDataReader.Read();
                    // A NULL column and a missing row both read as an empty string here.
                    originalDatabaseValue = dbDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                bool returnValue = SqlExceptionError(e);
                return false;
            }
            finally
            {
                dbConnection.Close();
            }

            // The comparison is exact: case counts and neither side is trimmed, so "Abc" and "abc"
            // count as a change.
            if (originalDatabaseValue == compareValue)
            {
                return false;
            }
            else
            {
                string tableNameNvarchar = "";

                // The history table is chosen by the length of the old value. For example, 0
                // characters goes to HistoryNvarchar0, 1–29 to HistoryNvarchar30, 30–99 to
                // HistoryNvarchar100, 100–299 to HistoryNvarchar300, 300–1999 to
                // HistoryNvarchar2000, and 2000 or more to HistoryNvarchar4000.
                if (originalDatabaseValue.Length >= 2000)
                {
                    tableNameNvarchar = "HistoryNvarchar4000";
                }
                else if (originalDatabaseValue.Length >= 300)
                {
                    tableNameNvarchar = "HistoryNvarchar2000";
                }
                else if (originalDatabaseValue.Length >= 100)
                {
                    tableNameNvarchar = "HistoryNvarchar300";
                }
                else if (originalDatabaseValue.Length >= 30)
                {
                    tableNameNvarchar = "HistoryNvarchar100";
                }
                else if (originalDatabaseValue.Length >= 1)
                {
                    tableNameNvarchar = "HistoryNvarchar30";
                }
                else if (originalDatabaseValue.Length == 0)
                {
                    // A missing row or a NULL reads as empty, so changing such a value records an
                    // empty old value in HistoryNvarchar0.
                    tableNameNvarchar = "HistoryNvarchar0";
                }
                else
                {
                    return false;
                }

                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // The chosen table name goes into the text between brackets, and the old value
                // goes in as a numbered parameter.
                strHistorySqlQuery = strHistorySqlQuery +
                    "INSERT INTO [" + tableNameNvarchar + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                    "True', '" +
                    historyID + "', '" +
                    columnName + "', " +
                    AddHistorySqlParameter(originalDatabaseValue) + ")";
            }

            return true;
        }

        /// <summary>
        /// Handles bit columns. The new value arrives as a bool, while the old one is read back as
        /// text.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

            string originalDatabaseValue = "";
            try
            {
                var dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;

                string sqlQuery = "";
                sqlQuery = "";
                sqlQuery = "SELECT " + columnName +
                    " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                dbCommand.CommandText = String.Format(sqlQuery, this.Name);
                dbCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                dbConnection.Open();
                var dbDataReader = dbCommand.ExecuteReader();

                if (dbDataReader.HasRows)
                {
                    dbDataReader.Read();
                    // A bit column reads back through ToString as "True" or "False", which
                    // Convert.ToBoolean below can parse.
                    originalDatabaseValue = dbDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                bool returnValue = SqlExceptionError(e);
                return false;
            }
            finally
            {
                dbConnection.Close();
            }

            // Convert.ToBoolean accepts only "True" or "False" (case-insensitive) here. An empty
            // string, such as from a missing row or a NULL, holds no old value, so nothing is queued.
            if (originalDatabaseValue == "" || Convert.ToBoolean(originalDatabaseValue) == compareValue)
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // The old value is stored as the text that was read. For example, "False" is
                // stored when the column is being changed to true.
                strHistorySqlQuery = strHistorySqlQuery +
                    "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                    "True', '" +
                    historyID + "', '" +
                    columnName + "', " +
                    AddHistorySqlParameter(originalDatabaseValue) + ")";
            }

            return true;
        }

        /// <summary>
        /// Sends every queued history insert as one command. Returns false when nothing is queued
        /// or when the database reports an error, and true otherwise.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // When nothing is queued the method returns before opening a connection, and
            // historySqlParameters is left as it is.
            if (strHistorySqlQuery.Trim() == "")
            {
                // Here false only means nothing was sent, so a caller cannot tell this case apart
                // from a failed insert by the result alone.
                return false;
            }

            SqlConnection dbConnection = new SqlConnection();
            dbConnection = (SqlConnection)ConnectToDatabase(databaseConnection2);

            try
            {
                var dbCommand = new SqlCommand();
                dbCommand.Connection = dbConnection;
                dbCommand.CommandType = CommandType.Text;

                // Format changes the text only where braces appear; the fixed parts that the
                // HistoryAdd* methods append contain none.
                dbCommand.CommandText = String.Format(strHistorySqlQuery, this.Name);
                // The placeholders in the batch were numbered from this same list, so the whole
                // list is attached in one step.
                dbCommand.Parameters.AddRange(historySqlParameters.ToArray());

                dbConnection.Open();
                // Every queued INSERT runs in this one call. For example, three changed columns
                // give three statements joined by " ; ", bound to @HistoryValue0 through
                // @HistoryValue2.
                int insertResult = dbCommand.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                bool returnValue = SqlExceptionError(e);
                // Returns false after the error has been shown and logged. The finally block below
                // still clears the queue.
                return false;
            }
            finally
            {
                // Runs whether the insert succeeded or failed, so a failed batch is dropped
                // instead of being resent with the next save. Clearing the string and the
                // parameter list together keeps the placeholder numbering and the parameter list
                // in step.
                strHistorySqlQuery = "";
                historySqlParameters.Clear();
                dbConnection.Close();
            }

            // Reached only after ExecuteNonQuery returned without an exception.
            return true;
        }
    }
}
