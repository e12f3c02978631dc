/*
 * Turns SQL Server exceptions into a message in the user's language, shows it in an SQLError
 * dialog and writes it to the error log, and records per-column change history. HistoryAdd inserts
 * one History row and returns its identity as text. Each HistoryAdd* method reads the stored value
 * of one column, compares it with the incoming value, and if they differ appends one INSERT to
 * strHistorySqlQuery and three matching parameters to historySqlParameters. HistoryInsertSqlQuery
 * then sends the whole queue as one command and empties it. The order is therefore: get a history
 * ID, run the comparisons before the new values are saved, then flush. Every SqlException is
 * passed to SqlExceptionError, whose result is always false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Drawing.Printing;

//Custom
using BarcodeLib;

namespace Ekonomi
{
    public partial class CustomerSearch : Form
    {
        /// <summary>
        /// Shared with strHistorySqlQuery. Each queued history insert adds three parameters here,
        /// and HistoryInsertSqlQuery clears both together, so they must always be changed as a
        /// pair.
        /// </summary>
        private List<SqlParameter> historySqlParameters = new List<SqlParameter>();


        //DataBase
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // Nothing below ever changes this value, so it stays true. It is used only as the
            // value that the keyword tests and showMessage are compared with.
            bool showError = true;

            // Ends the busy state before the modal dialog opens, so the form is not left looking
            // busy behind the dialog.
            ProcessStop();

            // Holds the text that goes to both the dialog label and the log entry. It starts empty
            // so the permission branch can tell whether it built a detail line before it adds the
            // heading.
            string message = "";
            // Holds the translated verb for the permission message. It stays empty when none of
            // the four keywords appears in the server text.
            string word1 = "";
            // Holds the ShowName of the table found in the server text. It stays empty when no
            // table Name matches.
            string word2 = "";

            // Each recognised error number gets a fixed explanation. Any other number gets the
            // generic text from the final else, which points to the error log.
            if (e.Number == 15350)
            {
                // Every branch picks its text the same way. The four codes en, no, de and fi are
                // tested in turn, and any other selectedLanguage, including null or empty, falls
                // through to the final else.
                if (selectedLanguage == "en")
                {
                    message = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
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
                // Same language selection as the branch above, and only the text differs. The
                // number is matched exactly, so a different timeout-like number gets the generic
                // text at the end.
                if (selectedLanguage == "en")
                {
                    message = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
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
                // Resetting both words to empty means each of the searches below starts from "not
                // found".
                word1 = "";
                word2 = "";
                // The first table whose Name occurs anywhere in the server message wins, so the
                // order of mainDatabaseTable matters. A short name contained in a longer one can
                // match first.
                foreach (MainDatabaseTables i in mainDatabaseTable)
                {
                    // Contains is case sensitive. The table Name must appear in the server text
                    // with the same casing, unlike the keywords below, which are matched on an
                    // upper-cased copy.
                    if (e.Message.Contains(i.Name))
                    {
                        // The message uses the display name ShowName, not the raw Name that was
                        // matched.
                        word2 = i.ShowName;
                        break;
                    }
                }

                // showError is always true at this point, so each test just checks whether the
                // keyword appears. The keywords are checked in the order SELECT, UPDATE, INSERT,
                // DELETE, and the first one found decides the verb.
                if (e.Message.ToUpper().Contains("SELECT") == showError)
                {
                    if (selectedLanguage == "en")
                    {
                        // For example, with language en, a server text containing "select" and a
                        // matched table whose ShowName is Kunder, word1 becomes "select" and the
                        // final message reads "No permission to the database." followed by a blank
                        // line and "The SQL user has no permission to select Kunder".
                        word1 = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        word1 = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        word1 = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        word1 = "hakea";
                    }
                    else
                    {
                        word1 = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == showError)
                {
                    if (selectedLanguage == "en")
                    {
                        // Reached only when SELECT does not occur in the text. A message that
                        // mentions both SELECT and UPDATE therefore gets the select verb.
                        word1 = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        word1 = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        word1 = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        word1 = "muuttaa";
                    }
                    else
                    {
                        word1 = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == showError)
                {
                    if (selectedLanguage == "en")
                    {
                        // Reached only when neither SELECT nor UPDATE occurs in the server text.
                        word1 = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        word1 = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        word1 = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        word1 = "lisätä";
                    }
                    else
                    {
                        word1 = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == showError)
                {
                    if (selectedLanguage == "en")
                    {
                        // DELETE is checked last. If none of the four keywords occurs, word1 stays
                        // empty and only the table name can shape the message.
                        word1 = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        word1 = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        word1 = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        word1 = "poistaa";
                    }
                    else
                    {
                        word1 = "ta bort";
                    }
                }

                // If neither an action nor a table was found, message stays empty and the else
                // branch further down falls back to the bare heading.
                if (word1 != "" && word2 != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Both the verb and the table are known. The sentence is the translated
                        // lead text, the verb and the table display name, joined with single
                        // spaces.
                        message = "The SQL user has no permission to " + word1 + " " + word2;
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "SQL-brukeren har ingen tillatelse til å " + word1 + " " + word2;
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "SQL-brugeren har ingen tilladelse til å " + word1 + " " + word2;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "SQL-käyttäjälle ei ole lupaa " + word1 + " " + word2;
                    }
                    else
                    {
                        message = "SQL användaren saknar behörighet att " + word1 + " " + word2;
                    }
                }
                else if (word1 != "" && word2 == "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Only the verb is known. Every language ends the sentence with the same
                        // fixed placeholder for the object instead of a table name.
                        message = "The SQL user has no permission to " + word1 + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "SQL-brukeren har ingen tillatelse til å " + word1 + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "SQL-brugeren har ingen tilladelse til å " + word1 + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "SQL-käyttäjälle ei ole lupaa " + word1 + " okänt object";
                    }
                    else
                    {
                        message = "SQL användaren saknar behörighet att " + word1 + " okänt object";
                    }
                }
                else if (word1 == "" && word2 != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Only the table is known. The sentence uses a generic "perform action"
                        // wording in place of a verb.
                        message = "The SQL user lacks permission to perform action for " + word2;
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "SQL-brukeren mangler tillatelse til å utføre handling for " + word2;
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "SQL-bruger mangler tilladelse til at udføre handling for " + word2;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "SQL-käyttäjälle ei ole oikeutta toimia: " + word2;
                    }
                    else
                    {
                        message = "SQL användaren saknar behörighet att utföra åtgärd för " + word2;
                    }
                }

                // The heading goes in front only after the detail line is built. The earlier
                // branches test word1 and word2, not message.
                if (message != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // The two CR LF pairs put a blank line between the heading and the detail,
                        // and the dialog label shows them as separate lines.
                        message = "No permission to the database.\r\n\r\n" + message;
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Ingen tillatelse til databasen.\r\n\r\n" + message;
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Ingen tilladelse til databasen.\r\n\r\n" + message;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Tietokannasta ei ole lupaa.\r\n\r\n" + message;
                    }
                    else
                    {
                        message = "Ingen behörighet till databasen.\r\n\r\n" + message;
                    }
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        // Neither the verb nor the table was found, so the message is the bare
                        // heading with no detail line.
                        message = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        message = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en")
                {
                    // Login-denied text. Unlike the permission branch, it never looks at the
                    // server text.
                    message = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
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
                if (selectedLanguage == "en")
                {
                    // Uses the same bare heading as the permission branch when nothing in the
                    // server text could be matched.
                    message = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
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
                if (selectedLanguage == "en")
                {
                    // The text for an unreachable server points the user to the connection
                    // settings as well as the network.
                    message = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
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
                if (selectedLanguage == "en")
                {
                    // The same "database does not exist" text is used for this number and for the
                    // next branch, so the user cannot tell them apart. Only the raw number shown
                    // in the dialog and written to the log distinguishes them.
                    message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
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
                if (selectedLanguage == "en")
                {
                    // Word for word the same as the branch above. Changing one wording without the
                    // other would make the two cases show different text.
                    message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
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
                if (selectedLanguage == "en")
                {
                    // The invalid path or filename text asks the user to check both the filename
                    // and that the path is reachable.
                    message = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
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
                if (selectedLanguage == "en")
                {
                    // A general permission text that, unlike the 229/230/300 branch, never tries
                    // to name the verb or the table.
                    message = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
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
                if (selectedLanguage == "en")
                {
                    // Says only that some text field is too long. The server text shown in the
                    // dialog is the one place that could show more.
                    message = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    message = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    // Any number not listed above lands here. The text sends the user to the error
                    // log, which SaveErrorLogEntry below always writes.
                    message = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    message = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // The dialog is shown only when showMessage is true. The log entry below is written in
            // both cases.
            if (showMessage == showError)
            {
                // A new dialog is built for every error, so no state carries over from an earlier
                // one.
                SQLError dialogForm = new SQLError();
                // Copies this form's four scaling values so the dialog is laid out with the same
                // factors as the form that raised the error.
                dialogForm.autoScaleRatioX = this.autoScaleRatioX;
                dialogForm.autoScaleRatioY = this.autoScaleRatioY;
                dialogForm.autoScaleExtraX = this.autoScaleExtraX;
                dialogForm.autoScaleExtraY = this.autoScaleExtraY;
                // The translated text goes to the label, and the raw details go to the text box
                // below it.
                dialogForm.labelMessage1.Text = message;
                // The raw number and server text appear next to the translated message, so the
                // exact error can still be seen.
                dialogForm.textBoxMessage.Text = e.Number + ": " + e.Message;
                // ShowDialog is modal. This method does not go on to the log entry until the user
                // closes the dialog.
                dialogForm.ShowDialog();
            }

            DateTime now = DateTime.Now;
            // Logging happens after the dialog closes, so the timestamp is taken at that point,
            // not when the error occurred.
            SaveErrorLogEntry(now, message, e.Number + ": " + e.Message);

            // The result is always false, whatever the error number or showMessage.
            return false;
        }

        /// <summary>
        /// Default overload that always shows the dialog.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            // Every SqlException caught in this class goes through this overload, so each one
            // opens a dialog as well as writing a log entry.
            return this.SqlExceptionError(e, true);
        }


        //History
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            // Stays empty if the batch returns no row. Because "" is also returned after a
            // SqlException, callers get empty text for both kinds of failure.
            string historyID = "";

            SqlConnection sqlConnection = new SqlConnection();
            // The connection actually used comes from ConnectToDatabase with databaseConnection2,
            // and every method here uses the same source.
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                SqlDataReader sqlDataReader1;
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery1 = "";
                // The identity is selected in the same batch as the insert and on the same
                // connection, so it is read back through the reader as IdentityNo8.
                sqlQuery1 = "" +
                    "INSERT INTO [History] " +
                    "([Active],[TableName],[TableID],[DateCreated],[UserCreated]) " +
                    "VALUES('" + "True" + "', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";

                // string.Format replaces {0} with the form name. Any literal brace in the query
                // text would be read as a format item.
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                // Null arguments become empty strings, so AddWithValue is never given a null here.
                sqlCommand1.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date travels as the result of ConvertToSqlDateTime. If that result is null,
                // empty text is sent in its place.
                sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                // loggedInUser must already be set. Only SqlException is caught, so any other
                // exception raised here leaves the method after the finally block closes the
                // connection.
                sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                // Open is inside the try, so a failure to connect is also turned into the dialog
                // and log entry, and the method returns "".
                sqlConnection.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                // Only the first row is read, and that row carries IdentityNo8 from the select
                // that follows the insert.
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // The identity comes back as text. For example, identity 42 gives "42", which
                    // is the form the HistoryAdd* methods take as historyID.
                    historyID = sqlDataReader1["IdentityNo8"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                // The error dialog is shown before the empty result is returned. The finally block
                // still closes the connection after this return.
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                // Runs on both the normal and the error path, so no connection opened here is left
                // open.
                sqlConnection.Close();
            }

            return historyID;
        }

        /// <summary>
        /// Reads the stored value of one column and queues a HistoryFloat insert only if it differs
        /// numerically from compareValue. Returns true only when something was queued. It must run
        /// before the new value is saved, or the stored and new values will compare equal.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // Same connection source as HistoryAdd. Each comparison opens and closes its own
            // connection.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // This stays "" if no row has the given ID, and "" is then what gets compared and, if
            // different, queued.
            string value = "";

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                SqlDataReader sqlDataReader1;
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery1 = "";
                // The WHERE clause assumes the key column is the table name followed by "ID", for
                // example Customer -> CustomerID.
                sqlQuery1 = "" +
                    "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID" +
                    "";

                // The query has no {0}, so Format returns it unchanged. A brace in columnName or
                // tableName would make Format throw a FormatException, which is not caught here.
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                // If no row matches, value stays "" and is compared as such.
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // ToString on a database NULL gives "", so a NULL column is treated the same
                    // as a missing row.
                    value = sqlDataReader1[columnName].ToString();
                }

            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Commas become dots before parsing, so "1,5" and "1.5" count as equal and no history
            // row is written for them.
            if (GetDoubleFromString(value.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Equal values queue nothing, and the parameter count stays the same, so the next
                // queued insert reuses the same suffix.
                return false;
            }
            else
            {
                // The first queued statement gets no separator. Every later one is joined to the
                // existing text.
                if (strHistorySqlQuery != "")
                {
                    // Statements are chained with " ; " so HistoryInsertSqlQuery can send every
                    // queued insert in one batch.
                    strHistorySqlQuery += " ; ";
                }
                // The suffix is the current parameter count. Each insert adds three parameters, so
                // the suffixes go 0, 3, 6, and so on, keeping every name in the batch unique. For
                // example, the second queued row uses @HistoryID3, @ColumnName3 and @Value3.
                string parameterIndex = historySqlParameters.Count.ToString();
                strHistorySqlQuery += "" +
                    "INSERT INTO [HistoryFloat] " +
                    "([Active],[HistoryID],[ColumnName],[Value]) " +
                    "VALUES('" + "True" + "', @HistoryID" + parameterIndex + ", @ColumnName" + parameterIndex + ", @Value" + parameterIndex + ")";
                // The three values added here must match the three names just written into the
                // query text. Adding them in any other number would shift every later suffix.
                historySqlParameters.Add(new SqlParameter("@HistoryID" + parameterIndex, historyID ?? ""));
                historySqlParameters.Add(new SqlParameter("@ColumnName" + parameterIndex, columnName ?? ""));
                // The old value is stored with a dot as the decimal separator, whatever separator
                // the database text used.
                historySqlParameters.Add(new SqlParameter("@Value" + parameterIndex, value.Replace(",", ".")));

                // True tells the caller this column really changed and a row is waiting in the
                // queue.
                return true;
            }
        }

        /// <summary>
        /// Same as HistoryAddFloat, but the comparison is a plain string comparison with no number
        /// parsing.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Starts as "" so a missing row compares as empty text.
            string value = "";

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                SqlDataReader sqlDataReader1;
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery1 = "";
                sqlQuery1 = "" +
                    "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID" +
                    "";

                // As in HistoryAddFloat, the query has no format item. A brace in either name
                // would make Format throw.
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // The value is read as text, so any integer is compared in whatever text form
                    // ToString gives it.
                    value = sqlDataReader1[columnName].ToString();
                }

            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Only compareValue is trimmed. The stored text is compared exactly as read, so
            // leading zeros or spacing count as a difference.
            if (value == compareValue.Trim())
            {
                // For example, stored "5" and compareValue " 5 " are equal after the trim, so
                // nothing is queued. Stored "05" and compareValue "5" differ, so a HistoryInt row
                // is queued.
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }
                string parameterIndex = historySqlParameters.Count.ToString();
                strHistorySqlQuery += "" +
                    "INSERT INTO [HistoryInt] " +
                    "([Active],[HistoryID],[ColumnName],[Value]) " +
                    "VALUES('" + "True" + "', @HistoryID" + parameterIndex + ", @ColumnName" + parameterIndex + ", @Value" + parameterIndex + ")";
                historySqlParameters.Add(new SqlParameter("@HistoryID" + parameterIndex, historyID ?? ""));
                historySqlParameters.Add(new SqlParameter("@ColumnName" + parameterIndex, columnName ?? ""));
                // The stored text is queued as read, not the trimmed compareValue.
                historySqlParameters.Add(new SqlParameter("@Value" + parameterIndex, value));

                return true;
            }
        }

        /// <summary>
        /// Same pattern for date columns. The stored date is parsed from its text form and compared
        /// with compareValue as a full DateTime, including the time part.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // Same connection source and open/close pattern as the other comparisons.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // If no row is found, value keeps the current time, so it will almost always differ
            // and a row gets queued with that time.
            DateTime value = DateTime.Now;

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                SqlDataReader sqlDataReader1;
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery1 = "";
                sqlQuery1 = "" +
                    "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID" +
                    "";

                // No format item in the query. Braces in the names would throw as in the other
                // methods.
                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // A NULL date returns false before any parsing, so nothing is queued. The
                    // finally block still closes the connection.
                    if (sqlDataReader1[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The date goes through its text form. Convert.ToDateTime parses with the
                    // current culture, and a FormatException from it is not caught here.
                    value = Convert.ToDateTime(sqlDataReader1[columnName].ToString());
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // The comparison includes the time of day. A stored value at midnight differs from a
            // compareValue with a time on the same day, so a row is queued.
            if (value == compareValue)
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }
                string parameterIndex = historySqlParameters.Count.ToString();
                strHistorySqlQuery += "" +
                    "INSERT INTO [HistoryDate] " +
                    "([Active],[HistoryID],[ColumnName],[Value]) " +
                    "VALUES('" + "True" + "', @HistoryID" + parameterIndex + ", @ColumnName" + parameterIndex + ", @Value" + parameterIndex + ")";
                // The suffix scheme is the same as in the other comparisons, so the inserts from
                // all of them can share one queue.
                historySqlParameters.Add(new SqlParameter("@HistoryID" + parameterIndex, historyID ?? ""));
                historySqlParameters.Add(new SqlParameter("@ColumnName" + parameterIndex, columnName ?? ""));
                // Stored through ConvertToSqlDate, not ConvertToSqlDateTime.
                historySqlParameters.Add(new SqlParameter("@Value" + parameterIndex, ConvertToSqlDate(value) ?? ""));

                return true;
            }
        }

        /// <summary>
        /// Same pattern for text columns. The comparison is exact and case sensitive. The old value
        /// goes into a table chosen by its length.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // Same connection source as the other comparisons.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string value = "";

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                SqlDataReader sqlDataReader1;
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery1 = "";
                sqlQuery1 = "" +
                    "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID" +
                    "";

                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // NULL becomes "" here, so a NULL column is stored under the empty-length
                    // table if compareValue is not empty.
                    value = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // The comparison is exact. For example, "Abc" and "abc" differ, and so do "Abc" and
            // "Abc " with a trailing space.
            if (value == compareValue)
            {
                return false;
            }
            else
            {
                // The table is chosen from the length of the old stored value, not from
                // compareValue.
                string targetTable;
                // The length of the old value picks the table. For example, length 250 goes to
                // HistoryNvarchar300, 2000 or more goes to HistoryNvarchar4000, 1 to 29 goes to
                // HistoryNvarchar30, and an empty string goes to HistoryNvarchar0.
                if (value.Length >= 2000)
                    targetTable = "HistoryNvarchar4000";
                else if (value.Length >= 300)
                    targetTable = "HistoryNvarchar2000";
                else if (value.Length >= 100)
                    targetTable = "HistoryNvarchar300";
                else if (value.Length >= 30)
                    targetTable = "HistoryNvarchar100";
                else if (value.Length >= 1)
                    targetTable = "HistoryNvarchar30";
                else if (value.Length == 0)
                    targetTable = "HistoryNvarchar0";
                else
                    return false;

                // Text columns use the same separator rule as the other types, so rows for
                // different tables share one batch.
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }
                string parameterIndex = historySqlParameters.Count.ToString();
                strHistorySqlQuery += "" +
                    "INSERT INTO [" + targetTable + "] " +
                    "([Active],[HistoryID],[ColumnName],[Value]) " +
                    "VALUES('" + "True" + "', @HistoryID" + parameterIndex + ", @ColumnName" + parameterIndex + ", @Value" + parameterIndex + ")";
                historySqlParameters.Add(new SqlParameter("@HistoryID" + parameterIndex, historyID ?? ""));
                historySqlParameters.Add(new SqlParameter("@ColumnName" + parameterIndex, columnName ?? ""));
                // The full old text is queued without trimming, and its length already decided the
                // table.
                historySqlParameters.Add(new SqlParameter("@Value" + parameterIndex, value));

                return true;
            }
        }

        /// <summary>
        /// Same pattern for bit columns. The stored text is converted with Convert.ToBoolean before
        /// it is compared with compareValue. The raw text is what gets queued.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // Same connection source as the other comparisons.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string value = "";

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                SqlDataReader sqlDataReader1;
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                string sqlQuery1 = "";
                sqlQuery1 = "" +
                    "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID" +
                    "";

                sqlCommand1.CommandText = string.Format(sqlQuery1, this.Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();
                    // A bit column usually reads back as "True" or "False" through ToString, and
                    // NULL or a missing row gives "".
                    value = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Empty text, from a missing row or a NULL, is skipped before conversion.
            // Convert.ToBoolean accepts "True" and "False" in any casing, and any other text
            // throws a FormatException, which is not caught here.
            if (value == "" || Convert.ToBoolean(value) == compareValue)
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }
                string parameterIndex = historySqlParameters.Count.ToString();
                strHistorySqlQuery += "" +
                    "INSERT INTO [HistoryBoolean] " +
                    "([Active],[HistoryID],[ColumnName],[Value]) " +
                    "VALUES('" + "True" + "', @HistoryID" + parameterIndex + ", @ColumnName" + parameterIndex + ", @Value" + parameterIndex + ")";
                historySqlParameters.Add(new SqlParameter("@HistoryID" + parameterIndex, historyID ?? ""));
                historySqlParameters.Add(new SqlParameter("@ColumnName" + parameterIndex, columnName ?? ""));
                // The raw text is queued, for example "False", not the parsed bool.
                historySqlParameters.Add(new SqlParameter("@Value" + parameterIndex, value));

                return true;
            }
        }

        /// <summary>
        /// Sends every queued history insert in one command. Returns false if nothing is queued or
        /// the batch fails, and true only after it runs.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // Whitespace-only text counts as empty. The method returns at once, without opening a
            // connection and without clearing historySqlParameters.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            SqlConnection sqlConnection = new SqlConnection();
            // Same connection source as the comparisons, so the flush goes to the database they
            // read from.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                // The queued text has no {0}. Values travel as parameters, so braces inside them
                // never reach Format.
                sqlCommand.CommandText = string.Format(strHistorySqlQuery, this.Name);
                // Uses the accumulated parameters, whose suffixes match the names written into
                // strHistorySqlQuery.
                sqlCommand.Parameters.AddRange(historySqlParameters.ToArray());

                sqlConnection.Open();
                // Success is judged only by the absence of a SqlException. The row count is not
                // used to decide the result.
                int rows = sqlCommand.ExecuteNonQuery();

            }
            catch (SqlException sqlError)
            {
                // The dialog is shown, and the finally block below still empties the queue before
                // false is returned.
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                // The queue is cleared even when the batch fails. A failed batch is dropped and
                // not retried on the next call.
                strHistorySqlQuery = "";
                // Clearing the list resets the suffix count to 0. The next queued insert starts
                // again at @HistoryID0.
                historySqlParameters.Clear();
                // Closed last, after the queue is emptied, on both the success and the error path.
                sqlConnection.Close();
            }

            // True means the batch ran without a SqlException, and the queue is now empty.
            return true;
        }
    }
}
