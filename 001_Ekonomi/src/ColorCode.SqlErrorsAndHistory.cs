/*
 * Turns SQL Server errors into a message in the selected language, an optional dialog and an
 * error-log entry, and records data changes in a set of history tables. SqlExceptionError picks
 * its text from the exception number and selectedLanguage, shows the SQLError dialog when asked,
 * logs the raw error, and always returns false, which the other methods pass on as their own
 * failure result. Change tracking is a sequence of calls. HistoryAdd inserts a History row and
 * returns its identity. Each typed HistoryAdd method reads the current stored value of one column
 * and, when it differs from the given value, appends an INSERT holding that stored value to the
 * shared strHistorySqlQuery. HistoryInsertSqlQuery then sends the whole queue as one batch and
 * empties it, and since the typed methods read what is stored now, they must run before the new
 * values are saved.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ColorCode : Form
    {
        /// <summary>
        /// Shows an error message for SQL Server errors
        /// </summary>
        /// <param name="e">The SqlException object</param>
        /// <returns>False</returns>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            bool addDatabaseConnectedInformation = true;
            // ProcessStop runs for every error, before any text is built and even when no dialog
            // will be shown.
            this.ProcessStop();
            // strMessage becomes both the text on the dialog label and the readable part of the
            // log entry, so whatever the number chain below assigns is what the user and the log
            // both see.
            string strMessage = "";

            // The chain tests e.Number, which SqlClient takes from the first error in the
            // exception's Errors collection, so any later errors carried by the same exception
            // never choose the text. Each branch then picks one fixed sentence per language, with
            // no formatting beyond the permission branch.
            if (e.Number == 15350)
            {
                // Any language code other than en, no, de or fi falls through to the final branch
                // of each chain, including null or an unknown code.
                if (this.selectedLanguage == "en")
                {
                    strMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else //sv
                {
                    strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                // The language tests are exact, case-sensitive string comparisons, so a code
                // written as "EN" or "en-US" does not match "en" and gets the final branch's text
                // instead.
                if (this.selectedLanguage == "en")
                {
                    strMessage = "SQL Server did not respond within the specified time.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else //sv
                {
                    strMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // Both start empty and are filled only on a match, because the four-way choice
                // further down tells a found table or action from a missing one purely by
                // comparing against the empty string.
                string strAction = "";
                string strTable = "";

                // The first table whose Name occurs anywhere in the server message wins. This is a
                // plain substring test, so a short name that is part of a longer one can match
                // first, and the order of mainDatabaseTable decides the result.
                foreach (MainDatabaseTables mainDatabaseTable2 in this.mainDatabaseTable)
                {
                    // Contains is a case-sensitive ordinal search, so the table's Name must appear
                    // in the server message with the same casing. For example, Name "Customer"
                    // matches a message mentioning 'Customer' but not one mentioning 'CUSTOMER'.
                    if (e.Message.Contains(mainDatabaseTable2.Name))
                    {
                        // ShowName, not Name, goes into the text, so the user sees the display
                        // form of the matched table while the match itself is made on the database
                        // name.
                        strTable = mainDatabaseTable2.ShowName;
                        // Leaving the loop here keeps the first match; without the break a later
                        // table that also matched would overwrite strTable.
                        break;
                    }
                }
                // Only one action is picked, checked in the order SELECT, UPDATE, INSERT, DELETE.
                // A message that contains several of these words gets the first one in that order.
                // The upper-casing makes the test independent of case.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    // For example, a message containing the word select in any case, with
                    // selectedLanguage "fi", ends this chain with strAction "hakea" and skips the
                    // UPDATE, INSERT and DELETE tests entirely.
                    if (this.selectedLanguage == "en")
                    {
                        strAction = "select";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strAction = "hente";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        // The "de" branches use the same word as "no" for select and delete, but
                        // their own word for update and insert.
                        strAction = "hente";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strAction = "hakea";
                    }
                    else //sv
                    {
                        strAction = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    // Reached only when SELECT was not found anywhere in the message. Because the
                    // test is a substring search, the word can come from any part of the server
                    // text, such as an object name that contains it.
                    if (this.selectedLanguage == "en")
                    {
                        strAction = "update";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strAction = "endre";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strAction = "ændre";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strAction = "muuttaa";
                    }
                    else //sv
                    {
                        strAction = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    // Reached only when neither SELECT nor UPDATE appears in the upper-cased
                    // message.
                    if (this.selectedLanguage == "en")
                    {
                        strAction = "insert";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strAction = "sette inn";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strAction = "indsætte";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strAction = "lisätä";
                    }
                    else //sv
                    {
                        strAction = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    // If none of the four words appears, strAction stays empty and one of the two
                    // later message shapes without an action is used.
                    if (this.selectedLanguage == "en")
                    {
                        strAction = "delete";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strAction = "slette";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strAction = "slette";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strAction = "poistaa";
                    }
                    else //sv
                    {
                        strAction = "ta bort";
                    }
                }

                // There are four outcomes: action and table, action only, table only, or neither.
                // With neither, strMessage stays empty and only the generic permission heading is
                // used below.
                if (strAction != "" && strTable != "")
                {
                    // Example: strAction "update" and a ShowName of Customers in English build
                    // "The SQL user has no permission to update Customers", which the heading step
                    // below then prefixes.
                    if (this.selectedLanguage == "en")
                    {
                        strMessage = "The SQL user has no permission to " + strAction + " " + strTable;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strTable;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strTable;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strTable;
                    }
                    else //sv
                    {
                        strMessage = "SQL användaren saknar behörighet att " + strAction + " " + strTable;
                    }
                }
                else if (strAction != "" && strTable == "")
                {
                    // Reached when an action word was found but no table name matched, so a fixed
                    // object text takes the place of the table in the sentence.
                    if (this.selectedLanguage == "en")
                    {
                        // The fallback object text is the same literal in every language branch.
                        strMessage = "The SQL user has no permission to " + strAction + " " + "okänt object";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + "okänt object";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + "okänt object";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + "okänt object";
                    }
                    else //sv
                    {
                        strMessage = "SQL användaren saknar behörighet att " + strAction + " " + "okänt object";
                    }
                }
                else if (strAction == "" && strTable != "")
                {
                    // Reached when a table matched but no action word was found, so the sentence
                    // names the table and describes the action only in general terms.
                    if (this.selectedLanguage == "en")
                    {
                        strMessage = "The SQL user lacks permission to perform action for " + strTable;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTable;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strTable;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTable;
                    }
                    else //sv
                    {
                        strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strTable;
                    }
                }

                // A non-empty strMessage here means a detail line was built, so the heading goes
                // in front of it, separated by a blank line.
                if (strMessage != "")
                {
                    // Example in English: a detail line "The SQL user has no permission to delete
                    // Orders" becomes "No permission to the database." followed by two line breaks
                    // and then that detail line.
                    if (this.selectedLanguage == "en")
                    {
                        strMessage = "No permission to the database.\r\n\r\n" + strMessage;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strMessage;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strMessage;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMessage;
                    }
                    else //sv
                    {
                        strMessage = "Ingen behörighet till databasen.\r\n\r\n" + strMessage;
                    }
                }
                else
                {
                    // Only the heading is left when neither a table nor an action was recognised,
                    // which gives exactly the same text as the branch for number 262 further down.
                    if (this.selectedLanguage == "en")
                    {
                        strMessage = "No permission to the database.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else //sv
                    {
                        strMessage = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)
            {
                if (this.selectedLanguage == "en")
                {
                    strMessage = "Could not connect to database because login was denied.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else //sv
                {
                    strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)
            {
                // Gives the same text as the heading-only permission case above, with no attempt
                // to find a table or action in the message.
                if (this.selectedLanguage == "en")
                {
                    strMessage = "No permission to the database.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Ingen tillatelse til databasen.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Ingen tilladelse til databasen.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Tietokannasta ei ole lupaa.";
                }
                else //sv
                {
                    strMessage = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2)
            {
                if (this.selectedLanguage == "en")
                {
                    strMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else //sv
                {
                    strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                if (this.selectedLanguage == "en")
                {
                    strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else //sv
                {
                    strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                // This branch gives the same texts as the branch above.
                if (this.selectedLanguage == "en")
                {
                    strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else //sv
                {
                    strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201)
            {
                if (this.selectedLanguage == "en")
                {
                    strMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else //sv
                {
                    strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151)
            {
                if (this.selectedLanguage == "en")
                {
                    strMessage = "The SQL user lacks permission to perform the operation.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else //sv
                {
                    strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                if (this.selectedLanguage == "en")
                {
                    strMessage = "A text field contains more characters than the allowed number of characters.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else //sv
                {
                    strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                // Every number not listed above ends here, including errors raised while running a
                // query on an open connection, and gets the connection text that points to the
                // error log, where the raw number and server message are written further down.
                if (this.selectedLanguage == "en")
                {
                    strMessage = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (this.selectedLanguage == "no")
                {
                    strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (this.selectedLanguage == "de")
                {
                    strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else //sv
                {
                    strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // showMessage only decides whether the dialog appears; the text chosen above and the
            // log entry written below are the same either way.
            if (showMessage == true)
            {
                // The friendly text goes on the label. The raw number and server message go in the
                // text box, in the same "number: message" form that is written to the log.
                SQLError SQLError = new SQLError();
                // The scale values are copied so the dialog is sized the same way as this form.
                SQLError.autoScaleRatioX = this.autoScaleRatioX;
                SQLError.autoScaleRatioY = this.autoScaleRatioY;
                SQLError.autoScaleExtraX = this.autoScaleExtraX;
                SQLError.autoScaleExtraY = this.autoScaleExtraY;
                SQLError.labelMessage1.Text = strMessage;
                // The number is kept as an int and turned into text only to build the "number:
                // message" line shown in the text box.
                int id = e.Number;
                SQLError.textBoxMessage.Text = id.ToString() + ": " + e.Message;
                // ShowDialog blocks until the user closes the dialog, so the log entry below is
                // written only after that happens.
                SQLError.ShowDialog();
            }

            // DateTime.Now is local time taken after the dialog closes when one was shown, so the
            // logged time can be later than the error by as long as the dialog stayed open.
            DateTime errorDateTime = DateTime.Now;
            // The log entry is written whether or not the dialog was shown, so callers passing
            // showMessage = false still leave a record. strMessage is never empty here, because
            // every branch of the chain above assigns a text.
            this.SaveErrorLogEntry(errorDateTime, strMessage, e.Number.ToString() + ": " + e.Message);

            // Return false
            return false;
        }

        /// <summary>
        /// Shows an error message for SQL Server errors
        /// </summary>
        /// <param name="e">The SqlException object</param>
        /// <returns>False</returns>
        private bool SqlExceptionError(SqlException e)
        {
            // This overload always shows the dialog.
            return SqlExceptionError(e, true);
        }

        // Funktion som lägger till ändringen i History
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            // Returreturvariabel
            string tableUserAction_historyID = "";

            SqlConnection sqlConnection2 = new SqlConnection();
            // databaseConnection2 chooses the connection that every history method in this part of
            // the class uses. The connection is opened later, inside the try, so a SqlException
            // raised by Open reaches the catch below.
            sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand cmdSQL;
                SqlDataReader drSQL;

                // A Text command sends the batch below to the server as written, not as the name
                // of a stored procedure.
                cmdSQL = new SqlCommand
                {
                    Connection = sqlConnection2,
                    CommandType = CommandType.Text
                };

                string strSQL1 = "";

                #region SQL

                // Active is written as the literal 'True', while the other four columns come from
                // parameters bound further down, so their values never appear in the command text.
                strSQL1 += "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated])";
                strSQL1 += " VALUES(";
                strSQL1 += "'";
                strSQL1 += "True', ";
                strSQL1 += "@TableName";
                strSQL1 += ", ";
                strSQL1 += "@TableID";
                strSQL1 += ", ";
                strSQL1 += "@DateCreated";
                strSQL1 += ", ";
                strSQL1 += "@UserCreated";
                strSQL1 += ");";
                // The identity is selected in the same batch as the insert, under the column alias
                // IdentityNo8 that is read below.
                strSQL1 += " select @@identity as IdentityNo8";
                #endregion
                // A null tableName or tableID is sent as an empty string. AddWithValue infers the
                // SQL type from the .NET value, so both go as nvarchar text.
                cmdSQL.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmdSQL.Parameters.AddWithValue("@TableID", tableID ?? "");
                // A null result from the conversion or a null user name is stored as an empty
                // string rather than DBNull.
                cmdSQL.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
                // loggedInUser must be set before this runs; only a null UserName is replaced by
                // an empty string.
                cmdSQL.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                // The text has no format placeholders, so string.Format returns it unchanged.
                // Braces in the text would instead make it throw FormatException.
                cmdSQL.CommandText = string.Format(strSQL1, this.Name);
                // Open is the first step that contacts the server, so connection errors surface
                // here and go to the catch.
                sqlConnection2.Open();

                // The reader runs the insert and then the select. The INSERT produces no result
                // set, so the first result set the reader sees is the one-row identity result.
                drSQL = cmdSQL.ExecuteReader();
                // HasRows is false only if the select returned no row. The method then returns an
                // empty string, the same as after a handled error.
                if (drSQL.HasRows == true)
                {
                    drSQL.Read();
                    // @@identity is the last identity value created in this session and comes back
                    // as a decimal, which ToString turns into text such as "42".
                    tableUserAction_historyID = drSQL["IdentityNo8"].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                // The handler shows the dialog and logs the error, and the method still returns
                // normally with an empty ID. Callers therefore need to check for an empty result
                // before queuing typed history rows under it.
                this.SqlExceptionError(exSQL);
            }
            finally
            {
                // Close runs even when Open or the query failed. The connection is only closed
                // here, not disposed.
                sqlConnection2.Close();
            }

            // Returns the new History row's identity as text, or an empty string on any handled
            // failure. This is the value the typed methods take as historyID.
            return tableUserAction_historyID;
        }

        // Float
        // Funktionen lägger till ändringen i HistoryFloat
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection2 = new SqlConnection();

            SqlCommand cmdSQL;
            SqlDataReader drSQL;
            string strTemp = "";

            // Each typed method opens its own connection for a single read, so tracking several
            // columns costs one connection and one query per column.
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdSQL = new SqlCommand
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };

                string strSQL = "";
                // The key column is always the table name followed by "ID", for example table
                // Customer gives CustomerID. tableID is bound as a parameter, but the column and
                // table names are placed straight into the text.
                strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                // tableID is sent as text, and the server compares it with the row's key column.
                cmdSQL.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmdSQL.CommandText = string.Format(strSQL, this.Name);
                sqlConnection.Open();

                // Only the first row is read; if several rows share the key value, the rest are
                // ignored.
                drSQL = cmdSQL.ExecuteReader();
                if (drSQL.HasRows == true)
                {
                    drSQL.Read();
                    // With no matching row, or a NULL column value, strTemp stays or becomes an
                    // empty string.
                    strTemp = drSQL[columnName].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                // The error is shown and logged, and the false returned next tells the caller that
                // nothing was queued.
                this.SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                // Close runs on every path, including the early return from the catch.
                sqlConnection.Close();
            }

            // Kolla om värdet är samma
            if (this.GetDoubleFromString(strTemp.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // False here means "unchanged". It is the same result as a handled SqlException,
                // so callers cannot tell the two apart.
                return false;
            }

            // The separator is added only between entries, so the batch never starts with " ; ".
            if (this.strHistorySqlQuery != "")
            {
                // Statements are joined with " ; ", so the finished text reads INSERT ... ; INSERT
                // ... and runs as one command in HistoryInsertSqlQuery.
                this.strHistorySqlQuery += " ; ";
            }

            // All three values go in as quoted text literals. For example, historyID 42 and
            // columnName Price produce VALUES('True', '42', 'Price', ...).
            this.strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value])";
            this.strHistorySqlQuery += " VALUES(";
            this.strHistorySqlQuery += "'";
            this.strHistorySqlQuery += "True', '";
            // Quotes are doubled before being placed in the literal: O'Neil becomes O''Neil.
            this.strHistorySqlQuery += (historyID ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            this.strHistorySqlQuery += (columnName ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            // The value logged is the one read from the database, not compareValue. For example, a
            // stored 12,5 changed to 13 queues '12.5'.
            this.strHistorySqlQuery += strTemp.Replace(",", ".").Replace("'", "''");
            this.strHistorySqlQuery += "')";

            // True means one INSERT was appended to strHistorySqlQuery. Nothing reaches the
            // database until HistoryInsertSqlQuery runs.
            return true;
        }

        // Int
        // Funktionen lägger till ändringen i HistoryInt
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection2 = new SqlConnection();

            SqlCommand cmdSQL;
            SqlDataReader drSQL;
            string strTemp = "";

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdSQL = new SqlCommand
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };

                string strSQL = "";
                // Example: tableName Invoice and columnName Amount give SELECT Amount FROM Invoice
                // WHERE InvoiceID = @TableID, so the key column must follow the table-name-plus-ID
                // pattern.
                strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmdSQL.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmdSQL.CommandText = string.Format(strSQL, this.Name);
                sqlConnection.Open();

                drSQL = cmdSQL.ExecuteReader();
                if (drSQL.HasRows == true)
                {
                    drSQL.Read();
                    // A NULL column gives an empty string here. It then differs from any non-empty
                    // compareValue such as "5", so an empty value is queued.
                    strTemp = drSQL[columnName].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                this.SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Kolla om värdet är samma
            if (strTemp == compareValue.Trim())
            {
                // The test compares text, not numbers. A stored 7 matches compareValue " 7 " after
                // Trim, but compareValue "07" does not match and the stored 7 is queued.
                return false;
            }

            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            // Unlike HistoryAddFloat, the stored value is queued exactly as read, with no
            // comma-to-dot change.
            this.strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value])";
            this.strHistorySqlQuery += " VALUES(";
            this.strHistorySqlQuery += "'";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += (historyID ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            this.strHistorySqlQuery += (columnName ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            this.strHistorySqlQuery += strTemp.Replace("'", "''");
            this.strHistorySqlQuery += "')";

            return true;
        }

        // Datetime
        // Funktionen lägger till ändringen i HistoryDate
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection sqlConnection2 = new SqlConnection();

            SqlCommand cmdSQL;
            SqlDataReader drSQL;
            // If no row is found, the comparison uses the current time, which will almost surely
            // differ from compareValue, so that time gets queued.
            DateTime tmpDateTime = DateTime.Now;

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdSQL = new SqlCommand
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };

                string strSQL = "";
                strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmdSQL.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmdSQL.CommandText = string.Format(strSQL, this.Name);
                sqlConnection.Open();

                drSQL = cmdSQL.ExecuteReader();
                if (drSQL.HasRows == true)
                {
                    drSQL.Read();
                    // A NULL stored value holds no old value to queue.
                    if (drSQL[columnName] == DBNull.Value)
                    {
                        // This return leaves from inside the try, so finally still closes the
                        // connection, and nothing is queued.
                        return false;
                    }
                    // The value makes a round trip through text in the current culture. The
                    // default ToString prints whole seconds, so a stored 10:15:30.500 becomes
                    // 10:15:30 before the compare below.
                    tmpDateTime = Convert.ToDateTime(drSQL[columnName].ToString());
                }
            }
            catch (SqlException exSQL)
            {
                this.SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Kolla om värdet är samma
            if (tmpDateTime == compareValue)
            {
                // DateTime equality compares ticks only and ignores Kind, so a Local and a Utc
                // value with the same ticks count as equal.
                return false;
            }

            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            // The statement has the same layout as the other typed history tables, with
            // HistoryDate as the target.
            this.strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value])";
            this.strHistorySqlQuery += " VALUES(";
            this.strHistorySqlQuery += "'";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += (historyID ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            this.strHistorySqlQuery += (columnName ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            // The value goes through ConvertToSqlDate, so its text form is decided by that method.
            this.strHistorySqlQuery += this.ConvertToSqlDate(tmpDateTime);
            this.strHistorySqlQuery += "')";

            return true;
        }

        // Nvarchar
        // Funktionen lägger till ändringen i HistoryNvarchar
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection2 = new SqlConnection();

            SqlCommand cmdSQL;
            SqlDataReader drSQL;
            string strTemp = "";

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdSQL = new SqlCommand
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };

                string strSQL = "";
                strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmdSQL.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmdSQL.CommandText = string.Format(strSQL, this.Name);
                sqlConnection.Open();

                drSQL = cmdSQL.ExecuteReader();
                if (drSQL.HasRows == true)
                {
                    drSQL.Read();
                    // A NULL column becomes an empty string, so it counts as equal to an empty
                    // compareValue and nothing is queued.
                    strTemp = drSQL[columnName].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                this.SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Kolla om värdet är samma
            if (strTemp == compareValue)
            {
                // The comparison is exact and case-sensitive: stored "abc" against "ABC" counts as
                // a change, and a difference in trailing spaces does too.
                return false;
            }

            // The target table is chosen by the length of the old value. Length 0 goes to
            // HistoryNvarchar0, 1 to 29 to HistoryNvarchar30, 30 to 99 to HistoryNvarchar100, 100
            // to 299 to HistoryNvarchar300, 300 to 1999 to HistoryNvarchar2000, and 2000 or more
            // to HistoryNvarchar4000. For example, a 45-character value goes to
            // HistoryNvarchar100.
            string strTableName = "";
            // Length is never negative, so this first test amounts to Length == 0, which covers
            // both an empty stored text and a NULL or missing row.
            if (strTemp.Length >= 0 && strTemp.Length < 1)
            {
                strTableName = "HistoryNvarchar0";
            }
            else if (strTemp.Length >= 1 && strTemp.Length < 30)
            {
                strTableName = "HistoryNvarchar30";
            }
            else if (strTemp.Length >= 30 && strTemp.Length < 100)
            {
                strTableName = "HistoryNvarchar100";
            }
            else if (strTemp.Length >= 100 && strTemp.Length < 300)
            {
                strTableName = "HistoryNvarchar300";
            }
            else if (strTemp.Length >= 300 && strTemp.Length < 2000)
            {
                strTableName = "HistoryNvarchar2000";
            }
            else if (strTemp.Length >= 2000)
            {
                strTableName = "HistoryNvarchar4000";
            }
            else
            {
                // Längden stöds inte
                return false;
            }

            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            // Whenever this point is reached, strTableName holds one of the six fixed names chosen
            // above.
            this.strHistorySqlQuery += "INSERT INTO [";
            this.strHistorySqlQuery += strTableName;
            this.strHistorySqlQuery += "]";
            this.strHistorySqlQuery += " ([Active],[HistoryID],[ColumnName],[Value])";
            this.strHistorySqlQuery += " VALUES(";
            this.strHistorySqlQuery += "'";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += (historyID ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            this.strHistorySqlQuery += (columnName ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            // The length test above is done before quotes are doubled, so the bucket reflects the
            // stored text, not the escaped one.
            this.strHistorySqlQuery += strTemp.Replace("'", "''");
            this.strHistorySqlQuery += "')";

            return true;
        }

        // BIT
        // Funktionen lägger till ändringen i HistoryBoolean
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection sqlConnection2 = new SqlConnection();

            SqlCommand cmdSQL;
            SqlDataReader drSQL;
            string strTemp = "";

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                cmdSQL = new SqlCommand
                {
                    Connection = sqlConnection,
                    CommandType = CommandType.Text
                };

                string strSQL = "";
                strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmdSQL.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmdSQL.CommandText = string.Format(strSQL, this.Name);
                sqlConnection.Open();

                drSQL = cmdSQL.ExecuteReader();
                if (drSQL.HasRows == true)
                {
                    drSQL.Read();
                    // If the row is missing or the column is NULL, strTemp keeps its empty string.
                    strTemp = drSQL[columnName].ToString();
                }
            }
            catch (SqlException exSQL)
            {
                this.SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Kolla om värdet är samma
            if (strTemp == "" || Convert.ToBoolean(strTemp) == compareValue)
            {
                // The empty test comes first, so Convert.ToBoolean never receives an empty string.
                // For example, stored True with compareValue false is queued as 'True', while a
                // stored NULL is never queued.
                return false;
            }

            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            this.strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value])";
            this.strHistorySqlQuery += " VALUES(";
            this.strHistorySqlQuery += "'";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += (historyID ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            this.strHistorySqlQuery += (columnName ?? "").Replace("'", "''");
            this.strHistorySqlQuery += "', '";
            // The old value is logged in the reader's text form, "True" or "False".
            this.strHistorySqlQuery += strTemp.Replace("'", "''");
            this.strHistorySqlQuery += "')";

            return true;
        }

        // Funktionen uppdaterar History med innehållet i variabeln strHistorySqlQuery
        private bool HistoryInsertSqlQuery()
        {
            // An empty queue returns before any connection is made, so calling this when nothing
            // changed costs nothing.
            if (this.strHistorySqlQuery.Trim() == "")
            {
                // False here means that nothing was queued, which is the same result a failed
                // batch gives.
                return false;
            }

            SqlConnection sqlConnection2 = new SqlConnection();
            sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand cmdSQL;

                cmdSQL = new SqlCommand
                {
                    Connection = sqlConnection2,
                    CommandType = CommandType.Text
                };

                // The queued text contains the logged values and is used as it is.
                cmdSQL.CommandText = this.strHistorySqlQuery;
                sqlConnection2.Open();

                // The row count is not checked. Success means only that no SqlException was
                // raised.
                int intNoOfRowsUpdated = cmdSQL.ExecuteNonQuery();
            }
            catch (SqlException exSQL)
            {
                // The batch runs without an explicit transaction around it, so statements the
                // server completed before the failing one stay written. The error is then shown
                // and logged.
                this.SqlExceptionError(exSQL);

                return false;
            }
            finally
            {
                // The queue is cleared in finally, so a failed batch is dropped rather than kept
                // for the next call. Entries queued before the failure are lost as well.
                this.strHistorySqlQuery = "";
                // Closing comes after the queue is reset, and both steps happen whether the batch
                // succeeded or failed.
                sqlConnection2.Close();
            }

            return true;
        }
    }
}
