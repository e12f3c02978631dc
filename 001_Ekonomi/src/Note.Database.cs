/*
 * Turns SQL Server errors into messages for the user in the selected language, and records a
 * change history for database rows. SqlExceptionError maps the exception number to a text, can
 * show it in an SQLError dialog, writes it to the error log and always returns false. HistoryAdd
 * inserts a History header row and returns its identity. The typed HistoryAdd methods each read a
 * column's stored value for one row, compare it with a new value and, when they differ, append an
 * INSERT of the old value to the shared strHistorySqlQuery. HistoryInsertSqlQuery then runs that
 * whole batch in one command and empties it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Schema;

namespace Ekonomi
{
    public partial class Note : Form
    {
        #region Methods

        /// <summary>
        /// Chooses a text by e.Number and then by selectedLanguage. Each language chain tests "en",
        /// "no", "de" and "fi" in turn, and any other value, including an empty or unknown code,
        /// falls into the final branch. The return value is always false, so a caller can return
        /// this call's result straight from its own catch block.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // DEBUGGING: GET ERROR MESSAGES FROM MICROSOFT SQL:
            /*
                List errors like this:
                    https://docs.microsoft.com/en-us/sql/relational-databases/erros-events/database-engine-events-and-errors-1200-to-1299
                Error codes:
                    https://docs.microsoft.com/en-us/sql/relational-databases/erros-events/error-severities
            */

            ProcessStop();

            // Every case, including default, assigns this before the break, so the dialog and the
            // log never receive it empty.
            string sqlMessage = "";

            switch (e.Number)
            {
                // Code 15350 maps to the text about a wrong database filename.
                case 15350:
                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                    }

                    break;
                // The three permission codes below share one path: they try to recover the table
                // and the operation from the server's message text before they build the sentence.
                case -2:
                    // Timeout.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "SQL Server did not respond within the specified time.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "SQL Server svarade inte inom angiven tid.";
                    }

                    break;
                case 229:
                case 230:
                case 300:
                    /*
                        229 - EXECUTE = Missing permissions.
                        230 - Permission DENIED for the object.
                        300 - Permission denied.
                    */

                    string actionWord = "";
                    // Stays empty when no known table name appears in the message. The composition
                    // further down uses that as its "unknown table" signal.
                    string tableName = "";

                    // Set which name the table has:
                    for (short i = 0; i < mainDatabaseTable.Length; i++)
                    {
                        // This is a plain substring test, so the first array entry whose Name
                        // occurs anywhere in the message wins. A short Name that is also part of a
                        // longer table name can match ahead of it, so array order matters. The
                        // loop stops at the first hit.
                        if (e.Message.Contains(mainDatabaseTable[i].Name))
                        {
                            // ShowName is the display name of the table, so the user sees it in
                            // place of the raw SQL name.
                            tableName = mainDatabaseTable[i].ShowName;

                            break;
                        }
                    }

                    // Set what the SQL user tried to do:
                    if (e.Message.ToUpper().Contains("SELECT") == true)
                    {
                        // The operation is detected on the upper-cased message, and the tests run
                        // in the order SELECT, UPDATE, INSERT, DELETE, so the first keyword found
                        // wins. For example, a message naming the SELECT permission on some object
                        // gives "select" in English, even if another keyword appears later in the
                        // text. When none of the four keywords occurs, actionWord stays empty.
                        if (selectedLanguage == "en")
                        {
                            actionWord = "select";
                        }
                        else if (selectedLanguage == "no")
                        {
                            actionWord = "hente";
                        }
                        else if (selectedLanguage == "de")
                        {
                            actionWord = "hente";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            actionWord = "hakea";
                        }
                        else /* sv */
                        {
                            actionWord = "hämta";
                        }
                    }
                    else if (e.Message.ToUpper().Contains("UPDATE") == true)
                    {
                        if (selectedLanguage == "en")
                        {
                            actionWord = "update";
                        }
                        else if (selectedLanguage == "no")
                        {
                            actionWord = "endre";
                        }
                        else if (selectedLanguage == "de")
                        {
                            actionWord = "ændre";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            actionWord = "muuttaa";
                        }
                        else /* sv */
                        {
                            actionWord = "ändra";
                        }
                    }
                    else if (e.Message.ToUpper().Contains("INSERT") == true)
                    {
                        if (selectedLanguage == "en")
                        {
                            actionWord = "insert";
                        }
                        else if (selectedLanguage == "no")
                        {
                            actionWord = "sette inn";
                        }
                        else if (selectedLanguage == "de")
                        {
                            actionWord = "indsætte";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            actionWord = "lisätä";
                        }
                        else /* sv */
                        {
                            actionWord = "sätta in";
                        }
                    }
                    else if (e.Message.ToUpper().Contains("DELETE") == true)
                    {
                        if (selectedLanguage == "en")
                        {
                            actionWord = "delete";
                        }
                        else if (selectedLanguage == "no")
                        {
                            actionWord = "slette";
                        }
                        else if (selectedLanguage == "de")
                        {
                            actionWord = "slette";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            actionWord = "poistaa";
                        }
                        else /* sv */
                        {
                            actionWord = "ta bort";
                        }
                    }

                    // Set the output of the SQL user to a sensible message:
                    if (actionWord != "" && tableName != "")
                    {
                        // Four outcomes follow. With both parts found, the text names the action
                        // and the table. With only the action found, a fixed word stands for the
                        // object. With only the table found, a generic "perform action" sentence
                        // is used. With neither found, sqlMessage stays empty here.
                        if (selectedLanguage == "en")
                        {
                            sqlMessage = "The SQL user has no permission to " + actionWord + " " + tableName;
                        }
                        else if (selectedLanguage == "no")
                        {
                            sqlMessage = "SQL-brukeren har ingen tillatelse til å " + actionWord + " " + tableName;
                        }
                        else if (selectedLanguage == "de")
                        {
                            sqlMessage = "SQL-brugeren har ingen tilladelse til å " + actionWord + " " + tableName;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            sqlMessage = "SQL-käyttäjälle ei ole lupaa " + actionWord + " " + tableName;
                        }
                        else /* sv */
                        {
                            sqlMessage = "SQL användaren saknar behörighet att " + actionWord + " " + tableName;
                        }
                    }
                    else if (actionWord != "" && tableName == "")
                    {
                        if (selectedLanguage == "en")
                        {
                            // The object name here is a fixed literal, the same in every language
                            // branch, because no table was matched.
                            sqlMessage = "The SQL user has no permission to " + actionWord + " okänt object";
                        }
                        else if (selectedLanguage == "no")
                        {
                            sqlMessage = "SQL-brukeren har ingen tillatelse til å " + actionWord + " okänt object";
                        }
                        else if (selectedLanguage == "de")
                        {
                            sqlMessage = "SQL-brugeren har ingen tilladelse til å " + actionWord + " okänt object";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            sqlMessage = "SQL-käyttäjälle ei ole lupaa " + actionWord + " okänt object";
                        }
                        else /* sv */
                        {
                            sqlMessage = "SQL användaren saknar behörighet att " + actionWord + " okänt object";
                        }
                    }
                    else if (actionWord == "" && tableName != "")
                    {
                        if (selectedLanguage == "en")
                        {
                            sqlMessage = "The SQL user lacks permission to perform action for " + tableName;
                        }
                        else if (selectedLanguage == "no")
                        {
                            sqlMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableName;
                        }
                        else if (selectedLanguage == "de")
                        {
                            sqlMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + tableName;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            sqlMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableName;
                        }
                        else /* sv */
                        {
                            sqlMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + tableName;
                        }
                    }
                    // A non-empty detail gets a "no permission" heading and a blank line
                    // ("\r\n\r\n") in front of it. When neither the action nor the table was
                    // found, the else branch below leaves only the heading.
                    if (sqlMessage != "")
                    {
                        if (selectedLanguage == "en")
                        {
                            sqlMessage = "No permission to the database.\r\n\r\n" + sqlMessage;
                        }
                        else if (selectedLanguage == "no")
                        {
                            sqlMessage = "Ingen tillatelse til databasen.\r\n\r\n" + sqlMessage;
                        }
                        else if (selectedLanguage == "de")
                        {
                            sqlMessage = "Ingen tilladelse til databasen.\r\n\r\n" + sqlMessage;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            sqlMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + sqlMessage;
                        }
                        else /* sv */
                        {
                            sqlMessage = "Ingen behörighet till databasen.\r\n\r\n" + sqlMessage;
                        }
                    }
                    else
                    {
                        if (selectedLanguage == "en")
                        {
                            sqlMessage = "No permission to the database.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            sqlMessage = "Ingen tillatelse til databasen.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            sqlMessage = "Ingen tilladelse til databasen.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            sqlMessage = "Tietokannasta ei ole lupaa.";
                        }
                        else /* sv */
                        {
                            sqlMessage = "Ingen behörighet till databasen.";
                        }
                    }
                    break;
                // A denied login gets its own text, separate from the missing-permission texts
                // above.
                case 4064:
                    // Login was denied.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "Could not connect to database because login was denied.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                    }

                    break;
                // Code 262 reuses the same short "no permission" text as the fallback of the
                // 229/230/300 branch.
                case 262:
                    // Permission denied in the database.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Ingen behörighet till databasen.";
                    }

                    break;
                // Code 2 covers both an unreachable server and wrong connection settings, and the
                // text names both causes.
                case 2:
                    // SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                    }

                    break;
                // Codes 911 and 1038 produce identical texts in every language, so a change to one
                // should be copied to the other.
                case 911:
                    // The specified database does not exist.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                    break;
                case 1038:
                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                    break;
                // Code 3201 concerns file paths and names, and its text asks the user to check
                // both.
                case 3201:
                    // The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                    }
                    break;
                // Per the comment below, this text covers both causes: a missing user and missing
                // rights. The user sees only the permission wording.
                case 15151:
                    // Cannot drop the user, because it does not exist or you do not have permission.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "The SQL user lacks permission to perform the operation.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                    }
                    break;
                // The user sees a text about a field being too long instead of the server's
                // wording on truncation.
                case 8152:
                    // String or binary data would be truncated.

                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "A text field contains more characters than the allowed number of characters.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                    }
                    break;
                // Any number not listed above ends here. The text points the user to the error
                // log, and SaveErrorLogEntry below writes that log entry for every case.
                default:
                    if (selectedLanguage == "en")
                    {
                        sqlMessage = "An error occurred while connecting to the database. See the error log for more information.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                    }
                    else /* sv */
                    {
                        sqlMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                    }
                    break;
            }

            // When showMessage is false, nothing is shown to the user, but the log entry below is
            // still written.
            if (showMessage == true)
            {
                // The dialog gets this form's four scaling values before it is shown, so it can be
                // laid out at the same scale as the calling form.
                SQLError f3 = new SQLError();

                f3.autoScaleRatioX = this.autoScaleRatioX;
                f3.autoScaleRatioY = this.autoScaleRatioY;
                f3.autoScaleExtraX = this.autoScaleExtraX;
                f3.autoScaleExtraY = this.autoScaleExtraY;

                // The dialog shows two layers of detail: the translated text in the label, and the
                // raw server number and message in the text box, in the form "number: message".
                f3.labelMessage1.Text = sqlMessage;
                f3.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;

                // ShowDialog is modal, so the log entry below is written only after the user
                // closes the dialog.
                f3.ShowDialog();
            }

            // The timestamp is taken at logging time, after any dialog has closed, and not when
            // the exception occurred.
            DateTime dateTime = DateTime.Now;
            // The log receives the friendly text and also the raw "number: message" pair that the
            // dialog showed.
            this.SaveErrorLogEntry(dateTime, sqlMessage, (e.Number + ": " + e.Message));

            return false;
        }

        /// <summary>
        /// Shorthand for the common case: it always shows the dialog and passes on the same false
        /// result.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            bool rtnBool = SqlExceptionError(e, true);

            return rtnBool;
        }

        /// <summary>
        /// Inserts one active History row for the given table name and row id, stamped with the
        /// passed time and the logged-in user name. It returns the new identity as a string, or ""
        /// when the insert fails or returns no row. Null arguments are stored as "".
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string strReturn = "";

            SqlConnection mysqlConn = new SqlConnection();
            // The empty connection built on the line above is replaced at once by the one
            // ConnectToDatabase returns for databaseConnection2. Every history method in this file
            // uses that same connection setting.
            mysqlConn = this.ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand mysqlCmd = new SqlCommand();
                mysqlCmd.Connection = mysqlConn;
                mysqlCmd.CommandType = CommandType.Text;
                string queryString = "";

                // Active is written as the literal 'True'. The other columns go through
                // parameters, so quotes in the table name or user name need no escaping here.
                queryString = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES(";

                queryString += "'True', ";
                queryString += "@TableName, ";
                queryString += "@TableID, ";
                queryString += "@DateCreated, ";
                // The INSERT and the identity select run as one batch in one command, so the
                // reader returns the identity of the row just inserted in the column alias
                // IdentityNo8.
                queryString += "@UserCreated); select @@identity as IdentityNo8";
                // The query text has no {0} placeholder, so String.Format leaves it unchanged
                // here. The same holds in the SELECT methods below.
                mysqlCmd.CommandText = String.Format(queryString, this.Name);
                mysqlCmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                mysqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date goes in as the text ConvertToSqlDateTime produces, not as a DateTime
                // parameter.
                mysqlCmd.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
                mysqlCmd.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");

                mysqlConn.Open();

                SqlDataReader myReader = mysqlCmd.ExecuteReader();

                // If the batch returns no row, strReturn keeps its "" and the method reports the
                // same result as on failure.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // @@identity comes back as a numeric value, and ToString turns it into the id
                    // text that the typed history methods later write into their batch.
                    strReturn = myReader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException e)
            {
                // The error dialog is shown and logged, and the caller only sees "" as the result.
                SqlExceptionError(e);

                return "";
            }
            finally
            {
                // The connection is closed in finally, so it is released on success, on the early
                // return in the catch block, and on any other exception.
                mysqlConn.Close();
            }

            return strReturn;
        }

        /// <summary>
        /// Reads the current stored value of columnName for the row whose id column is named
        /// tableName + "ID". It queues an insert of that old value into HistoryFloat only when it
        /// differs numerically from compareValue. It returns true when a row was queued, and false
        /// when nothing changed or the read failed.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection mysqlConn = new SqlConnection();
            mysqlConn = this.ConnectToDatabase(databaseConnection2);
            string fromDatabase = "";

            try
            {
                SqlCommand mysqlCmd = new SqlCommand();
                mysqlCmd.Connection = mysqlConn;
                mysqlCmd.CommandType = CommandType.Text;
                string queryString = "";

                // The column and table names are joined straight into the SQL text, and the id
                // column name is built from the table name. For example, tableName "Note" gives
                // "WHERE NoteID = @TableID". Only the id value is a parameter.
                queryString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                mysqlCmd.CommandText = String.Format(queryString, this.Name);
                mysqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                mysqlConn.Open();

                SqlDataReader myReader = mysqlCmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A NULL column gives "" through DBNull's ToString, and no matching row also
                    // leaves "". Both then go into the numeric comparison below.
                    fromDatabase = myReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);

                return false;
            }
            finally
            {
                mysqlConn.Close();
            }

            // Check for 0 and null for Decimal(x, 2) Float:
            if (this.GetDoubleFromString(fromDatabase.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Commas become dots on both sides before parsing, so a stored "12,50" and an
                // entered "12.50" reach GetDoubleFromString as the same text and no history row is
                // queued.
                return false;
            }

            // Entries are separated by " ; " so that all queued inserts run as one batch in
            // HistoryInsertSqlQuery. The separator is added only when something is already queued.
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            // Active and the old value are written as quoted literals into the batch text. The row
            // keeps the value as it was before the change.
            this.strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += historyID + "', '";
            // HistoryLiteral doubles quotes for the SQL literal and doubles braces, because the
            // whole batch later passes through String.Format.
            this.strHistorySqlQuery += HistoryLiteral(columnName) + "', '";
            // The stored value is kept with dots in place of commas, which matches the form the
            // comparison above used.
            this.strHistorySqlQuery += HistoryLiteral(fromDatabase.Replace(",", ".")) + "')";

            return true;
        }

        /// <summary>
        /// Works like HistoryAddFloat, but compares as text and not as numbers, and queues into
        /// HistoryInt.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection mysqlConn = new SqlConnection();
            mysqlConn = this.ConnectToDatabase(databaseConnection2);
            string fromDatabase = "";

            try
            {
                SqlCommand mysqlCmd = new SqlCommand();
                mysqlCmd.Connection = mysqlConn;
                mysqlCmd.CommandType = CommandType.Text;
                string queryString = "";

                queryString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                mysqlCmd.CommandText = String.Format(queryString, this.Name);
                mysqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                mysqlConn.Open();

                SqlDataReader myReader = mysqlCmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A NULL column or a missing row leaves "", which equals an empty or all-blank
                    // compareValue after the Trim below.
                    fromDatabase = myReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);

                return false;
            }
            finally
            {
                mysqlConn.Close();
            }

            // Only compareValue is trimmed. A stored "5" and an entered " 5 " count as equal, but
            // a difference such as "05" against "5" still queues a row.
            if (fromDatabase == compareValue.Trim())
            {
                return false;
            }

            // Shares the same queue and the same " ; " rule as the other typed methods.
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            this.strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += historyID + "', '";
            this.strHistorySqlQuery += HistoryLiteral(columnName) + "', '";
            this.strHistorySqlQuery += HistoryLiteral(fromDatabase) + "')";

            return true;
        }

        /// <summary>
        /// Queues the old date into HistoryDate when it differs from compareValue. A NULL stored
        /// date queues nothing and returns false.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {

            SqlConnection mysqlConn = new SqlConnection();
            mysqlConn = this.ConnectToDatabase(databaseConnection2);
            DateTime dateTimeFromDatabase = DateTime.Now;

            try
            {
                SqlCommand mysqlCmd = new SqlCommand();
                mysqlCmd.Connection = mysqlConn;
                mysqlCmd.CommandType = CommandType.Text;
                string queryString = "";

                queryString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                mysqlCmd.CommandText = String.Format(queryString, this.Name);
                mysqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                mysqlConn.Open();

                SqlDataReader myReader = mysqlCmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A NULL date ends the method with false before any conversion. The finally
                    // block below still closes the connection on this return.
                    if (myReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value is converted to a string and parsed back with Convert.ToDateTime,
                    // so the comparison below uses whatever the round trip yields.
                    dateTimeFromDatabase = Convert.ToDateTime(myReader[columnName].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);

                return false;
            }
            finally
            {
                mysqlConn.Close();
            }

            // DateTime equality is exact to the tick, so two values that differ only in their time
            // part count as different.
            if (dateTimeFromDatabase == compareValue)
            {
                return false;
            }

            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            this.strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += historyID + "', '";
            this.strHistorySqlQuery += HistoryLiteral(columnName) + "', '";
            // The old date is written as the text ConvertToSqlDate gives, not through
            // HistoryLiteral.
            this.strHistorySqlQuery += this.ConvertToSqlDate(dateTimeFromDatabase) + "')";

            return true;
        }

        /// <summary>
        /// Queues the old text value when it differs from compareValue, into one of six tables
        /// chosen by the length of that old value.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection mysqlConn = new SqlConnection();
            mysqlConn = this.ConnectToDatabase(databaseConnection2);
            string fromDatabase = "";
            string tableString = "";

            try
            {
                SqlCommand mysqlCmd = new SqlCommand();
                mysqlCmd.Connection = mysqlConn;
                mysqlCmd.CommandType = CommandType.Text;
                string queryString = "";

                queryString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                mysqlCmd.CommandText = String.Format(queryString, this.Name);
                mysqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                mysqlConn.Open();

                SqlDataReader myReader = mysqlCmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    fromDatabase = myReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);

                return false;
            }
            finally
            {
                mysqlConn.Close();
            }

            // This is an exact, case-sensitive string comparison. "abc" against "ABC" queues a
            // row, while NULL against "" does not, because both read as "".
            if (fromDatabase == compareValue)
            {
                return false;
            }

            // The length thresholds pick the table. For example, 150 characters gives
            // HistoryNvarchar300, 30 characters gives HistoryNvarchar100, 29 gives
            // HistoryNvarchar30, and 2000 or more gives HistoryNvarchar4000.
            if (fromDatabase.Length >= 2000)
            {
                tableString = "HistoryNvarchar4000";
            }
            else if (fromDatabase.Length >= 300)
            {
                tableString = "HistoryNvarchar2000";
            }
            else if (fromDatabase.Length >= 100)
            {
                tableString = "HistoryNvarchar300";
            }
            else if (fromDatabase.Length >= 30)
            {
                tableString = "HistoryNvarchar100";
            }
            else if (fromDatabase.Length >= 1)
            {
                tableString = "HistoryNvarchar30";
            }
            else
            {
                // An empty old value reaches this branch only when compareValue is not empty, such
                // as text added to a field that was blank.
                tableString = "HistoryNvarchar0";
            }

            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            // tableString can only be one of the six names set above, so the bracketed table name
            // is always one of those.
            this.strHistorySqlQuery += "INSERT INTO [" + tableString + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += historyID + "', '";
            this.strHistorySqlQuery += HistoryLiteral(columnName) + "', '";
            this.strHistorySqlQuery += HistoryLiteral(fromDatabase) + "')";

            return true;
        }

        /// <summary>
        /// Queues the old boolean into HistoryBoolean when it differs from compareValue.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection mysqlConn = new SqlConnection();
            mysqlConn = this.ConnectToDatabase(databaseConnection2);
            string fromDatabase = "";

            try
            {
                SqlCommand mysqlCmd = new SqlCommand();
                mysqlCmd.Connection = mysqlConn;
                mysqlCmd.CommandType = CommandType.Text;
                string queryString = "";

                queryString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                mysqlCmd.CommandText = String.Format(queryString, this.Name);
                mysqlCmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                mysqlConn.Open();

                SqlDataReader myReader = mysqlCmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A bit column reads back as "True" or "False". NULL or a missing row gives
                    // "".
                    fromDatabase = myReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);

                return false;
            }
            finally
            {
                mysqlConn.Close();
            }

            // An empty stored value is checked first and queues nothing, which also keeps
            // Convert.ToBoolean from ever seeing "". Otherwise the parsed old value is compared
            // with compareValue.
            if (fromDatabase == "" || Convert.ToBoolean(fromDatabase) == compareValue)
            {
                return false;
            }

            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }

            this.strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '";
            this.strHistorySqlQuery += historyID + "', '";
            this.strHistorySqlQuery += HistoryLiteral(columnName) + "', '";
            // The value written is the text "True" or "False" as read.
            this.strHistorySqlQuery += HistoryLiteral(fromDatabase) + "')";

            return true;
        }

        /// <summary>
        /// Makes text fit for the batch. Null becomes "". Single quotes are doubled for SQL, so
        /// O'Brien becomes O''Brien. Braces are doubled so that the later String.Format turns "{x}"
        /// back into "{x}" and does not throw on it.
        /// </summary>
        private static string HistoryLiteral(string value)
        {
            return (value ?? "").Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
        }

        /// <summary>
        /// Sends every insert queued by the typed history methods as one command. It returns false
        /// when nothing is queued or the batch fails, and true after a successful run.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // An empty or blank queue returns false without opening a connection.
            if (this.strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            SqlConnection mysqlConn = new SqlConnection();
            mysqlConn = this.ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand mysqlCmd = new SqlCommand();
                mysqlCmd.Connection = mysqlConn;
                mysqlCmd.CommandType = CommandType.Text;

                // String.Format replaces any {0} with this form's Name and turns the doubled
                // braces from HistoryLiteral back into single ones before the text is sent.
                mysqlCmd.CommandText = String.Format(this.strHistorySqlQuery, this.Name);

                mysqlConn.Open();

                // All queued statements run in one ExecuteNonQuery call. The count it returns is
                // not checked.
                int rowsAffected = mysqlCmd.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);

                return false;
            }
            finally
            {
                // The queue is cleared in finally, so it is emptied after success and also after a
                // failed batch. A later call starts with an empty queue either way.
                this.strHistorySqlQuery = "";

                mysqlConn.Close();
            }

            // True means the batch ran without a SqlException, whatever number of rows it
            // affected.
            return true;
        }

        #endregion
    }
}
