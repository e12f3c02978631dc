/*
 * Turns SQL Server exceptions into a localized message for the user, optionally shows it in a
 * dialog, and always writes it to the error log. The same form part also records old column values
 * as change history. HistoryAdd inserts a History row and returns its identity. The typed
 * HistoryAdd methods each read a column's current value, compare it with the incoming one, and,
 * when they differ, append an INSERT carrying the old value and that identity to the shared
 * strHistorySqlQuery field. HistoryInsertSqlQuery then runs the whole queue as one batch and
 * empties it, so the calls must go in that order.
 */
#pragma warning disable 1591

using System;

namespace Ekonomi
{
    /// <summary>
    /// Form to import SIE files
    /// </summary>
    public partial class AccountsImport : System.Windows.Forms.Form
    {
        #pragma warning restore 1591

        /// <summary>
        /// Trap error messages from SQL server
        /// </summary>
        /// <param name="e">SQL exception</param>
        /// <param name="showMessage">If showing exception message pop-up</param>
        /// <returns></returns>
        bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage)
        {
            // Stop progress bar
            ProcessStop();

            // Every branch below assigns strMessage, chosen by e.Number, the error number the
            // server attached to the exception. Within each branch, selectedLanguage picks "en",
            // "no", "de" or "fi" text. Any other value, including null, falls through to the final
            // else of each ladder.
            string strMessage = "";

            // not in db
            if (e.Number == 15350)
            {
                // Language matching is exact and case-sensitive: "EN" or "en-US" does not match
                // "en" and gets the final else text.
                if (selectedLanguage == "en")
                {
                    strMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            // timeout
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    strMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            // permission denied
            else if (e.Number == 229 | e.Number == 230 | e.Number == 300)
            {
                // MainDB
                // General error
                strMessage = "";

                // The permission message is built from two parts found in the server's message
                // text: the statement kind (strAction) and the table's display name
                // (strPermission). Either can stay empty when nothing matches.
                string strAction = "";
                string strPermission = "";

                // The scan stops at the first mainDatabaseTable entry whose Name occurs anywhere
                // in the message. Matching is by substring, so when one table name contains
                // another, array order decides. For example, a message naming "AccountGroup"
                // matches an earlier "Account" entry first.
                for (short i = 0; i < mainDatabaseTable.Length; i++)
                {
                    // if table name exist in error message
                    if (e.Message.Contains(mainDatabaseTable[i].Name))
                    {
                        // ShowName, not Name, is what the user sees in the message built below.
                        strPermission = mainDatabaseTable[i].ShowName;

                        break;
                    }
                }

                // The keywords are tested against an upper-cased copy in the order SELECT, UPDATE,
                // INSERT, DELETE, and the first hit wins. A message containing both "SELECT" and
                // "DELETE" is reported as select. A message with none of them leaves strAction
                // empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        // The "no" and "de" ladders share some verb forms: this one, and the one
                        // in the DELETE branch.
                        strAction = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "hakea";
                    }
                    else
                    {
                        strAction = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAction = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "muuttaa";
                    }
                    else
                    {
                        strAction = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAction = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "lisätä";
                    }
                    else
                    {
                        strAction = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAction = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "poistaa";
                    }
                    else
                    {
                        strAction = "ta bort";
                    }
                }

                // Four combinations are possible. With both parts, the text names the verb and the
                // table. With a verb only, the text ends with a fixed object phrase. With a table
                // only, it uses the generic "perform action for" wording. With neither, strMessage
                // stays empty and only the heading below is shown.
                if (strAction != "" && strPermission != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Worked example, language "en", message containing "SELECT" and a table
                        // whose ShowName is "Accounts": this gives "The SQL user has no permission
                        // to select Accounts".
                        strMessage = "The SQL user has no permission to " + strAction + " " + strPermission;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strPermission;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strPermission;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strPermission;
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att " + strAction + " " + strPermission;
                    }
                }
                else if (strAction != "" && strPermission == "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "The SQL user has no permission to " + strAction + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " okänt object";
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att " + strAction + " okänt object";
                    }
                }
                else if (strAction == "" && strPermission != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "The SQL user lacks permission to perform action for " + strPermission;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strPermission;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strPermission;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strPermission;
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strPermission;
                    }
                }
                else if (strAction == "" && strPermission != "")
                {
                    // unknown error so don't show message
                    strMessage = "";
                }

                // A non-empty detail gets the heading prefixed, with a blank line (\r\n\r\n)
                // between them. That turns the example above into "No permission to the database."
                // followed by an empty line and the detail. An empty detail gets the heading
                // alone, so the user always sees some text in this branch.
                if (strMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "No permission to the database.\r\n\r\n" + strMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMessage;
                    }
                    else
                    {
                        strMessage = "Ingen behörighet till databasen.\r\n\r\n" + strMessage;
                    }
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        strMessage = "Ingen behörighet till databasen.";
                    }
                }
            }
            // login denied
            else if (e.Number == 4064)
            {
                // This branch and the next both mean the user could not get in, but only 4064
                // names a refused login. Error 262 reuses the plain heading text from the
                // permission branch.
                if (selectedLanguage == "en")
                {
                    strMessage = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            // no permission
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    strMessage = "Ingen behörighet till databasen.";
                }
            }
            // server not available
            else if (e.Number == 2)
            {
                // Error 2 is reported as an unreachable server, whatever the underlying network
                // cause. The raw text shown in the dialog's textbox gives the detail.
                if (selectedLanguage == "en")
                {
                    strMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            // database does not exist
            else if (e.Number == 911)
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            // missing database name
            else if (e.Number == 1038)
            {
                // This gives exactly the same text as the 911 branch above, so the user cannot
                // tell from the message alone which of the two numbers occurred. The raw number in
                // the dialog's textbox still tells them apart.
                if (selectedLanguage == "en")
                {
                    strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            // invalid path or filename
            else if (e.Number == 3201)
            {
                // Error 3201 is described as a bad path or filename, pointing the user at the file
                // name and path they entered.
                if (selectedLanguage == "en")
                {
                    strMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            // operation not permitted
            else if (e.Number == 15151)
            {
                // Unlike the 229/230/300 branch, this message never names a table or an action.
                if (selectedLanguage == "en")
                {
                    strMessage = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            // String or binary data would be truncated. The statement has been terminated.
            else if (e.Number == 8152)
            {
                // The user-facing text for 8152 reworded as an overlong text field. The raw server
                // text still reaches the dialog and the log.
                if (selectedLanguage == "en")
                {
                    strMessage = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                // Any number not listed above gets a generic text that points to the error log,
                // which SaveErrorLogEntry below writes for every exception, listed or not.
                if (selectedLanguage == "en")
                {
                    strMessage = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // The dialog is built only when showMessage is true, so the one-argument overload
            // below is the one that interrupts the user. Passing false still logs the entry.
            if (showMessage == true)
            {
                // Show message
                SQLError SQLError = new SQLError();
                // The form's auto-scale ratios and extras are copied onto the dialog so it scales
                // the same way as this form.
                SQLError.autoScaleRatioX = autoScaleRatioX;
                SQLError.autoScaleRatioY = autoScaleRatioY;
                SQLError.autoScaleExtraX = autoScaleExtraX;
                SQLError.autoScaleExtraY = autoScaleExtraY;
                // labelMessage1 shows the localized explanation, and textBoxMessage shows the raw
                // "number: server message" pair for support.
                SQLError.labelMessage1.Text = strMessage;

                SQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog is modal, so execution waits here and the log entry below is written
                // only after the user closes the dialog.
                SQLError.ShowDialog();
            }

            // SQL Exception Log
            DateTime dateTime = DateTime.Now;
            // The log records the localized text and the raw number and message, stamped with the
            // local time taken just before. This happens whether or not the dialog was shown.
            SaveErrorLogEntry(dateTime, strMessage, e.Number + ": " + e.Message);

            // The method's only return value is false, so a caller can write "return
            // SqlExceptionError(ex);" to report failure after handling the error.
            return false;
        }

        /// <summary>
        /// This overload always shows the dialog, and it is the form every history method here uses
        /// in its catch block.
        /// </summary>
        bool SqlExceptionError(System.Data.SqlClient.SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Insert entry into History list
        /// </summary>
        /// <param name="dateTime">Time of entry</param>
        /// <param name="tableName">Database table name</param>
        /// <param name="tableID">Unique ID of database entry</param>
        /// <returns></returns>
        string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {

            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            // Each history method gets its own connection from
            // ConnectToDatabase(databaseConnection2), opens it just before executing and closes it
            // in finally. No connection is shared between calls.
            System.Data.SqlClient.SqlConnection conn = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand cmd1;
            System.Data.SqlClient.SqlDataReader drd1;
            string strSQL1 = "";

            string strReturnValue = "";

            try
            {
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.Connection = conn;
                cmd1.CommandType = System.Data.CommandType.Text;

                strSQL1 = "";
                // The INSERT and the "select @@identity" run in one command on the same
                // connection. The reader therefore returns the identity generated by this
                // session's insert under the alias IdentityNo8. Active is written as the literal
                // 'True'.
                strSQL1 =
                    "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
                    "True', " +
                    "@TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";

                cmd1.CommandText = string.Format(strSQL1, this.Name);
                // A null tableName, tableID or user name is replaced with "" so each parameter
                // always carries a string value.
                cmd1.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd1.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The entry time goes through ConvertToSqlDateTime before it is bound, rather than
                // being passed as a DateTime.
                cmd1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                cmd1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                conn.Open();

                drd1 = cmd1.ExecuteReader();
                // With no row back, strReturnValue stays "". A caller must treat "" as "no history
                // ID", the same result as the error path.
                if (drd1.HasRows)
                {
                    drd1.Read();

                    // Identity
                    strReturnValue = drd1["IdentityNo8"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // On a SQL error the dialog is shown and logged, then "" is returned. Any later
                // HistoryAdd* calls must not use that empty ID.
                SqlExceptionError(sqlException);

                return "";
            }
            finally
            {
                conn.Close();
            }

            // The identity comes back as text because the typed HistoryAdd methods splice it
            // straight into their queued INSERT text.
            return strReturnValue;
        }

        /// <summary>
        /// Add float value to history database
        /// </summary>
        /// <param name="historyID">Current History ID</param>
        /// <param name="dateTime">Entry time</param>
        /// <param name="tableName">Table where the value is chamged</param>
        /// <param name="tableID">Unique table ID</param>
        /// <param name="columnName">Table column name</param>
        /// <param name="compareValue">Value to compare with the database value</param>
        /// <returns></returns>
        bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            System.Data.SqlClient.SqlConnection conn = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand cmd1;
            System.Data.SqlClient.SqlDataReader drd1;

            string strSQL1 = "";
            string strCompareValue = "";

            try
            {
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.Connection = conn;
                cmd1.CommandType = System.Data.CommandType.Text;

                // Get current value
                strSQL1 = "";
                // The key column is assumed to be the table name plus "ID". For example, tableName
                // "Account" and columnName "Amount" give "SELECT Amount FROM Account WHERE
                // AccountID = @TableID". Only tableID is a parameter; the table and column names
                // go into the text as passed.
                strSQL1 =
                    "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                cmd1.CommandText = string.Format(strSQL1, this.Name);
                cmd1.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                drd1 = cmd1.ExecuteReader();
                // If no row matches, strCompareValue stays "". A database NULL also reads as ""
                // through ToString.
                if (drd1.HasRows)
                {
                    drd1.Read();

                    strCompareValue = drd1[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // False is returned both here and when nothing changed, so the return value alone
                // cannot tell a failure from "no change". Only the dialog and log show the
                // failure.
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                conn.Close();
            }

            // Comparison
            if (GetDoubleFromString(strCompareValue.Replace(",", "."), true) ==
                GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Both sides have commas turned into dots before GetDoubleFromString, so a stored
                // "12,5" and an incoming "12.5" compare equal and nothing is queued.
                return false;
            }

            // The " ; " separator is added only when the queue already holds a statement, so the
            // batch never starts with a separator.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The queued value is the old database value, not compareValue, so history keeps what
            // was overwritten. Example: old "12,5", new "13" and history ID "42" queue "...
            // VALUES('True', '42', 'Amount', '12.5')". Single quotes in the value are doubled for
            // the literal.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                strCompareValue.Replace(",", ".").Replace("'", "''") + "')";

            // True means one statement was added to strHistorySqlQuery. Nothing reaches the
            // database until HistoryInsertSqlQuery runs.
            return true;
        }

        /// <summary>
        /// Add interger value to history database
        /// </summary>
        /// <param name="historyID">Current HistoryID</param>
        /// <param name="dateTime">Entry date/time</param>
        /// <param name="tableName">Table name where value is changed</param>
        /// <param name="tableID">Unique table ID</param>
        /// <param name="columnName">Table column name</param>
        /// <param name="compareValue">Value to compare with database value</param>
        /// <returns></returns>
        bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            System.Data.SqlClient.SqlConnection conn = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand cmd1;
            System.Data.SqlClient.SqlDataReader drd1;
            string strSQL1 = "";

            string strCompareValue = "";

            try
            {
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.Connection = conn;
                cmd1.CommandType = System.Data.CommandType.Text;

                // Get current value
                strSQL1 = "";
                strSQL1 =
                    "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                // The lookup is the same as in HistoryAddFloat: the key column is tableName + "ID"
                // and tableID is bound as a parameter.
                cmd1.CommandText = string.Format(strSQL1, this.Name);
                cmd1.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                drd1 = cmd1.ExecuteReader();
                if (drd1.HasRows)
                {
                    drd1.Read();

                    strCompareValue = drd1[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                conn.Close();
            }

            // Comparison
            if (strCompareValue == compareValue.Trim())
            {
                // The comparison is plain text, with only the incoming value trimmed. So "5"
                // against " 5 " counts as unchanged, but "05" against "5" counts as changed and is
                // queued.
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // As with floats, the stored old text goes into the queue, with quotes doubled.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                strCompareValue.Replace("'", "''") + "')";

            return true;
        }

        /// <summary>
        /// Add date value to history database
        /// </summary>
        /// <param name="historyID">Current HistoryID</param>
        /// <param name="dateTime">Entry date/time</param>
        /// <param name="tableName">Table pastName where value is changed</param>
        /// <param name="tableID">Unique table ID</param>
        /// <param name="columnName">Table column name</param>
        /// <param name="compareValue">Value to compare with database value</param>
        /// <returns></returns>
        bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            System.Data.SqlClient.SqlConnection conn = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand cmd1;
            DateTime strCompareValue = DateTime.Now;
            System.Data.SqlClient.SqlDataReader drd1;

            string strSQL1 = "";

            try
            {
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.Connection = conn;
                cmd1.CommandType = System.Data.CommandType.Text;

                // Get current value
                strSQL1 = "";
                strSQL1 =
                    "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                // The same lookup is used here, but the column is read back as a DateTime further
                // down instead of as text.
                cmd1.CommandText = string.Format(strSQL1, this.Name);
                cmd1.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                drd1 = cmd1.ExecuteReader();
                if (drd1.HasRows)
                {
                    drd1.Read();

                    // The column is converted through its string form, so the parse follows the
                    // current culture. A NULL column gives an empty string here: no old value.
                    if (drd1[columnName].ToString() == "")
                    {
                        return false;
                    }
                    // Convert.ToDateTime throws FormatException, not SqlException, if the text
                    // cannot be parsed. The catch below does not handle that.
                    strCompareValue = Convert.ToDateTime(drd1[columnName].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                conn.Close();
            }

            // Comparison
            if (strCompareValue == compareValue)
            {
                // DateTime equality compares the full value down to the tick, so two values on the
                // same date but at different times of day count as a change.
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The old value is written through ConvertToSqlDate, so the history row holds that
            // function's formatting of the date rather than the raw column text.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                ConvertToSqlDate(strCompareValue) + "')";

            return true;
        }

        /// <summary>
        /// Add string value to history database
        /// </summary>
        /// <param name="historyID">Current history ID</param>
        /// <param name="dateTime">Entry date/time</param>
        /// <param name="tableName">Table pastName where value is changed</param>
        /// <param name="tableID">Unique table ID</param>
        /// <param name="columnName">Table column name</param>
        /// <param name="compareValue">Value to compare with the database value</param>
        /// <returns></returns>
        bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            System.Data.SqlClient.SqlConnection conn = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand cmd1;
            string strCompareValue = "";
            System.Data.SqlClient.SqlDataReader drd1;
            // strTable selects one of several HistoryNvarchar tables according to the length of
            // the old value.
            string strTable = "";

            string strSQL1 = "";

            try
            {
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.Connection = conn;
                cmd1.CommandType = System.Data.CommandType.Text;

                // Get current value
                strSQL1 = "";
                strSQL1 =
                    "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                // The same lookup is used: the key column is tableName + "ID", and only tableID is
                // a parameter.
                cmd1.CommandText = string.Format(strSQL1, this.Name);
                cmd1.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                drd1 = cmd1.ExecuteReader();
                if (drd1.HasRows)
                {
                    drd1.Read();

                    strCompareValue = drd1[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                conn.Close();
            }

            // Comparison
            if (strCompareValue == compareValue)
            {
                // This is an exact, case-sensitive comparison with no trimming, so "abc" against
                // "ABC" or "abc " counts as a change.
                return false;
            }

            // The old value's length picks the table: 2000 or more goes to HistoryNvarchar4000,
            // 300–1999 to 2000, 100–299 to 300, 30–99 to 100, 1–29 to 30, and empty to
            // HistoryNvarchar0. Example: a 150-character value goes to HistoryNvarchar300.
            if (strCompareValue.Length >= 2000)
            {
                strTable = "HistoryNvarchar4000";
            }
            else if (strCompareValue.Length >= 300)
            {
                strTable = "HistoryNvarchar2000";
            }
            else if (strCompareValue.Length >= 100)
            {
                strTable = "HistoryNvarchar300";
            }
            else if (strCompareValue.Length >= 30)
            {
                strTable = "HistoryNvarchar100";
            }
            else if (strCompareValue.Length >= 1)
            {
                strTable = "HistoryNvarchar30";
            }
            else if (strCompareValue.Length == 0)
            {
                // An empty old value is still recorded, in its own table, so a change from empty
                // to text keeps a history row.
                strTable = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The table name comes from the fixed set above. The value keeps its text with quotes
            // doubled, so apostrophes survive in the stored history.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [" + strTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                strCompareValue.Replace("'", "''") + "')";

            return true;
        }

        /// <summary>
        /// Add boolean value to history database
        /// </summary>
        /// <param name="historyID">Current HistoryID</param>
        /// <param name="dateTime">Entry date/time</param>
        /// <param name="tableName">Table name where value is changed</param>
        /// <param name="tableID">Unique talbe ID</param>
        /// <param name="columnName">Table column name</param>
        /// <param name="compareValue">Value to compare with database value</param>
        /// <returns></returns>
        bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            System.Data.SqlClient.SqlConnection conn = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand cmd1;
            System.Data.SqlClient.SqlDataReader drd1;
            string strSQL1 = "";

            string strCompareValue = "";

            try
            {
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.Connection = conn;
                cmd1.CommandType = System.Data.CommandType.Text;

                // Get current value
                strSQL1 = "";
                strSQL1 =
                    "SELECT " + columnName + " FROM " + tableName +
                    " WHERE " + tableName + "ID = @TableID";

                cmd1.CommandText = string.Format(strSQL1, this.Name);
                cmd1.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                drd1 = cmd1.ExecuteReader();
                if (drd1.HasRows)
                {
                    drd1.Read();

                    // A bit column read through the reader prints as "True" or "False". Those are
                    // the strings Convert.ToBoolean parses below and that go into the history row.
                    strCompareValue = drd1[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                conn.Close();
            }

            // Comparison
            if (strCompareValue == "" || Convert.ToBoolean(strCompareValue) == compareValue)
            {
                // No old value or no change, so nothing is queued.
                return false;
            }

            // An old "True" against a new false (or the reverse) reaches this point. The stored
            // text is the old "True" or "False".
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                historyID + "', '" +
                columnName + "', '" +
                strCompareValue.Replace("'", "''") + "')";

            return true;
        }

        /// <summary>
        /// Insert all queued SQL entries into database
        /// </summary>
        /// <returns></returns>
        bool HistoryInsertSqlQuery()
        {
            // A queue holding only whitespace counts as empty. False is returned without opening a
            // connection.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            // One connection carries the whole queued batch, so all the INSERTs built by the typed
            // HistoryAdd calls reach the server in a single round trip.
            System.Data.SqlClient.SqlConnection conn = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlCommand cmd1;

            try
            {
                cmd1 = new System.Data.SqlClient.SqlCommand();
                cmd1.Connection = conn;
                cmd1.CommandType = System.Data.CommandType.Text;
                // The queued text is used as it is, so the batch runs as one command and its
                // values are not altered.
                cmd1.CommandText = strHistorySqlQuery;

                conn.Open();

                // The statements run in the server's order within the batch. If one fails partway,
                // the SqlException is caught below.
                int intRowsAffected1 = cmd1.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                // The finally block still runs after this return, so the queue is emptied even on
                // failure. The failed statements are dropped, not kept for a later attempt.
                return false;
            }
            finally
            {
                // Reset history
                strHistorySqlQuery = "";

                conn.Close();
            }

            // True is returned only after the batch executed without a SqlException. The queue is
            // empty by then, ready for the next HistoryAdd ID.
            return true;
        }
    }
}
