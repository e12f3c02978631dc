/*
 * Turns SQL Server errors into localized messages and keeps a change history for this form.
 * SqlExceptionError maps a SqlException number to text in the selected language, can show it in
 * the SQLError dialog, always writes an error log entry and always returns false. For history,
 * HistoryAdd first inserts a History row and returns its identity. Each HistoryAdd* method then
 * reads the column's current stored value and, if it differs from the new one, appends an INSERT
 * of that old value to strHistorySqlQuery. HistoryInsertSqlQuery runs that batch in one command
 * and clears it, so the column calls must come before the row itself is updated.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Web.UI.DataVisualization.Charting; // Add reference: System.Web.DataVisualization
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting; // Add reference: System.Windows.Forms.DataVisualization
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace Ekonomi
{
    public partial class CancelConfirmAgreement : Form
    {

        /// <summary>
        /// Batch of history INSERT statements joined by " ; ". The HistoryAdd* methods append to
        /// it, and HistoryInsertSqlQuery executes it and resets it to "". An empty string means no
        /// statement is queued yet, so the separator is only added between statements.
        /// </summary>
        string strHistorySqlQuery;
        /// <summary>
        /// SqlExceptionError searches this table list to turn a table name found in an error
        /// message into the display name shown to the user.
        /// </summary>
        MainDatabaseTables[] mainDatabaseTable;
        Users[] user;
        /// <summary>
        /// Its UserName is written as UserCreated on every History row that HistoryAdd inserts.
        /// </summary>
        Users2 loggedInUser;

        /// <summary>
        /// Builds errorText from e.Number and selectedLanguage, shows it when showMessage is true,
        /// and logs it in every case. It always returns false, so a catch block can report the
        /// error and fail in one statement.
        /// </summary>
        bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // ProcessStop runs first on every path, before any message text is built or any dialog
            // is shown.
            ProcessStop();
            string errorText = "";
            // This number gets the connection failure text that suggests a wrong database
            // filename.
            if (e.Number == 15350)
            {
                // Every language chain in this method has the same shape. Any code other than
                // "en", "no", "de" or "fi", including an empty one, falls through to the Swedish
                // text in the final else.
                if (selectedLanguage == "en")
                { errorText = "Could not connect to the database. This may be because an incorrect filename for the database has been specified."; }
                else if (selectedLanguage == "no")
                { errorText = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt."; }
                else if (selectedLanguage == "de")
                { errorText = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen."; }
                else if (selectedLanguage == "fi")
                { errorText = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä."; }
                else
                { errorText = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts."; }
            }
            else if (e.Number == -2)
            {
                // This number gets the text saying SQL Server did not answer in time.
                if (selectedLanguage == "en")
                { errorText = "SQL Server did not respond within the specified time."; }
                else if (selectedLanguage == "no")
                { errorText = "SQL Server reagerte ikke innen den angitte tiden."; }
                else if (selectedLanguage == "de")
                { errorText = "SQL Server reagerede ikke inden for den angivne tid."; }
                else if (selectedLanguage == "fi")
                { errorText = "SQL Server ei vastannut määrätyn ajan kuluessa."; }
                else
                { errorText = "SQL Server svarade inte inom angiven tid."; }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // The permission branch builds its detail from two parts found in the message
                // text: a table display name and an action verb. Either part can stay empty.
                string action = "";
                string showName = "";
                short a;
                a = 0;
                // The counter a moves in step with the foreach so it can index the same element.
                // The first table whose Name occurs anywhere in the message wins. For example, if
                // "Agreement" comes before "AgreementRow" in the array, a message naming
                // AgreementRow still matches "Agreement", because the test is a substring check.
                foreach (MainDatabaseTables mdt in mainDatabaseTable)
                {
                    if (e.Message.Contains(mainDatabaseTable[a].Name))
                    {
                        showName = mainDatabaseTable[a].ShowName;
                        break;
                    }
                    a++;
                }
                // The keywords are tested in the order SELECT, UPDATE, INSERT, DELETE on the
                // upper-cased message. A message containing both SELECT and DELETE therefore
                // yields the select verb.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    { action = "select"; }
                    else if (selectedLanguage == "no")
                    { action = "hente"; }
                    else if (selectedLanguage == "de")
                    { action = "hente"; }
                    else if (selectedLanguage == "fi")
                    { action = "hakea"; }
                    else
                    { action = "hämta"; }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    // The verb for an update, in the selected language.
                    if (selectedLanguage == "en")
                    { action = "update"; }
                    else if (selectedLanguage == "no")
                    { action = "endre"; }
                    else if (selectedLanguage == "de")
                    { action = "ændre"; }
                    else if (selectedLanguage == "fi")
                    { action = "muuttaa"; }
                    else
                    { action = "ändra"; }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    // The verb for an insert, in the selected language.
                    if (selectedLanguage == "en")
                    { action = "insert"; }
                    else if (selectedLanguage == "no")
                    { action = "sette inn"; }
                    else if (selectedLanguage == "de")
                    { action = "indsætte"; }
                    else if (selectedLanguage == "fi")
                    { action = "lisätä"; }
                    else
                    { action = "sätta in"; }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    // The verb for a delete, in the selected language.
                    if (selectedLanguage == "en")
                    { action = "delete"; }
                    else if (selectedLanguage == "no")
                    { action = "slette"; }
                    else if (selectedLanguage == "de")
                    { action = "slette"; }
                    else if (selectedLanguage == "fi")
                    { action = "poistaa"; }
                    else
                    { action = "ta bort"; }
                }
                // There are three possible detail sentences. When both the verb and the table name
                // are empty, none of them applies and errorText stays "" for the step below.
                if (action != "" && showName != "")
                {
                    if (selectedLanguage == "en")
                    { errorText = "The SQL user has no permission to " + action + " " + showName; }
                    else if (selectedLanguage == "no")
                    { errorText = "SQL-brukeren har ingen tillatelse til å " + action + " " + showName; }
                    else if (selectedLanguage == "de")
                    { errorText = "SQL-brugeren har ingen tilladelse til å " + action + " " + showName; }
                    else if (selectedLanguage == "fi")
                    { errorText = "SQL-käyttäjälle ei ole lupaa " + action + " " + showName; }
                    else
                    { errorText = "SQL användaren saknar behörighet att " + action + " " + showName; }
                }
                else if (action != "" && showName == "")
                {
                    // No table name matched, so the object part of the sentence falls back to a
                    // fixed text after the verb.
                    if (selectedLanguage == "en")
                    { errorText = "The SQL user has no permission to " + action + " okänt object"; }
                    else if (selectedLanguage == "no")
                    { errorText = "SQL-brukeren har ingen tillatelse til å " + action + " okänt object"; }
                    else if (selectedLanguage == "de")
                    { errorText = "SQL-brugeren har ingen tilladelse til å " + action + " okänt object"; }
                    else if (selectedLanguage == "fi")
                    { errorText = "SQL-käyttäjälle ei ole lupaa " + action + " okänt object"; }
                    else
                    { errorText = "SQL användaren saknar behörighet att " + action + " okänt object"; }
                }
                else if (action == "" && showName != "")
                {
                    // A table matched but the message contained none of the four keywords, so the
                    // sentence names the table without a verb.
                    if (selectedLanguage == "en")
                    { errorText = "The SQL user lacks permission to perform action for " + showName; }
                    else if (selectedLanguage == "no")
                    { errorText = "SQL-brukeren mangler tillatelse til å utføre handling for " + showName; }
                    else if (selectedLanguage == "de")
                    { errorText = "SQL-bruger mangler tilladelse til at udføre handling for " + showName; }
                    else if (selectedLanguage == "fi")
                    { errorText = "SQL-käyttäjälle ei ole oikeutta toimia: " + showName; }
                    else
                    { errorText = "SQL användaren saknar behörighet att utföra åtgärd för " + showName; }
                }

                // With a detail present, the header is prepended with a blank line between them.
                // With no detail, the header is used alone. For example, with "en", an UPDATE
                // message and ShowName "Agreements", the result is "No permission to the
                // database.\r\n\r\nThe SQL user has no permission to update Agreements".
                if (errorText != "")
                {
                    if (selectedLanguage == "en")
                    { errorText = "No permission to the database.\r\n\r\n" + errorText; }
                    else if (selectedLanguage == "no")
                    { errorText = "Ingen tillatelse til databasen.\r\n\r\n" + errorText; }
                    else if (selectedLanguage == "de")
                    { errorText = "Ingen tilladelse til databasen.\r\n\r\n" + errorText; }
                    else if (selectedLanguage == "fi")
                    { errorText = "Tietokannasta ei ole lupaa.\r\n\r\n" + errorText; }
                    else
                    { errorText = "Ingen behörighet till databasen.\r\n\r\n" + errorText; }
                }
                else
                {
                    // Neither an action nor a table was found, so only the general no-permission
                    // header is shown.
                    if (selectedLanguage == "en")
                    { errorText = "No permission to the database."; }
                    else if (selectedLanguage == "no")
                    { errorText = "Ingen tillatelse til databasen."; }
                    else if (selectedLanguage == "de")
                    { errorText = "Ingen tilladelse til databasen."; }
                    else if (selectedLanguage == "fi")
                    { errorText = "Tietokannasta ei ole lupaa."; }
                    else
                    { errorText = "Ingen behörighet till databasen."; }
                }
            }
            else if (e.Number == 4064)
            {
                // This number gets the text saying the login was denied.
                if (selectedLanguage == "en")
                { errorText = "Could not connect to database because login was denied."; }
                else if (selectedLanguage == "no")
                { errorText = "Kunne ikke koble til databasen fordi pålogging ble nektet."; }
                else if (selectedLanguage == "de")
                { errorText = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet."; }
                else if (selectedLanguage == "fi")
                { errorText = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin."; }
                else
                { errorText = "Kunde inte ansluta till databasen eftersom inloggningen nekades."; }
            }
            else if (e.Number == 262)
            {
                // This number reuses the general no-permission header, without the table or action
                // detail that the permission branch above builds.
                if (selectedLanguage == "en")
                { errorText = "No permission to the database."; }
                else if (selectedLanguage == "no")
                { errorText = "Ingen tillatelse til databasen."; }
                else if (selectedLanguage == "de")
                { errorText = "Ingen tilladelse til databasen."; }
                else if (selectedLanguage == "fi")
                { errorText = "Tietokannasta ei ole lupaa."; }
                else
                { errorText = "Ingen behörighet till databasen."; }
            }
            else if (e.Number == 2)
            {
                // This number gets the text saying SQL Server is unavailable, for example because
                // the connection is missing or the connection settings are wrong.
                if (selectedLanguage == "en")
                { errorText = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect."; }
                else if (selectedLanguage == "no")
                { errorText = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil."; }
                else if (selectedLanguage == "de")
                { errorText = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte."; }
                else if (selectedLanguage == "fi")
                { errorText = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen."; }
                else
                { errorText = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga."; }
            }
            else if (e.Number == 911)
            {
                // This number and the next one give identical text about a database name that does
                // not exist.
                if (selectedLanguage == "en")
                { errorText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (selectedLanguage == "no")
                { errorText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "de")
                { errorText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "fi")
                { errorText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else
                { errorText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
            }
            else if (e.Number == 1038)
            {
                // Same message as the branch above.
                if (selectedLanguage == "en")
                { errorText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (selectedLanguage == "no")
                { errorText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "de")
                { errorText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "fi")
                { errorText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else
                { errorText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
            }
            else if (e.Number == 3201)
            {
                // This number gets the text about an invalid path or filename.
                if (selectedLanguage == "en")
                { errorText = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available."; }
                else if (selectedLanguage == "no")
                { errorText = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig."; }
                else if (selectedLanguage == "de")
                { errorText = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig."; }
                else if (selectedLanguage == "fi")
                { errorText = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä."; }
                else
                { errorText = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig."; }
            }
            else if (e.Number == 15151)
            {
                // This number gets the general text saying the SQL user lacks permission for the
                // operation.
                if (selectedLanguage == "en")
                { errorText = "The SQL user lacks permission to perform the operation."; }
                else if (selectedLanguage == "no")
                { errorText = "SQL-brukeren mangler tillatelse til å utføre operasjonen."; }
                else if (selectedLanguage == "de")
                { errorText = "SQL-brugeren mangler tilladelse til at udføre operationen."; }
                else if (selectedLanguage == "fi")
                { errorText = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää."; }
                else
                { errorText = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden."; }
            }
            else if (e.Number == 8152)
            {
                // This number gets the text about a text field holding more characters than
                // allowed.
                if (selectedLanguage == "en")
                { errorText = "A text field contains more characters than the allowed number of characters."; }
                else if (selectedLanguage == "no")
                { errorText = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn."; }
                else if (selectedLanguage == "de")
                { errorText = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn."; }
                else if (selectedLanguage == "fi")
                { errorText = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä."; }
                else
                { errorText = "Ett textfält innehåller fler tecken än tillåtet antal tecken."; }
            }
            else
            {
                // Any number not handled above gets a generic connection error. That text refers
                // the user to the error log, which is written at the end of this method.
                if (selectedLanguage == "en")
                { errorText = "An error occurred while connecting to the database. See the error log for more information."; }
                else if (selectedLanguage == "no")
                { errorText = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon."; }
                else if (selectedLanguage == "de")
                { errorText = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information."; }
                else if (selectedLanguage == "fi")
                { errorText = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista."; }
                else
                { errorText = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information."; }
            }

            if (showMessage == true)
            {
                // The dialog takes this form's auto-scale factors so it is scaled the same way.
                SQLError formSQLError = new SQLError();
                formSQLError.autoScaleRatioX = autoScaleRatioX;
                formSQLError.autoScaleRatioY = autoScaleRatioY;
                formSQLError.autoScaleExtraX = autoScaleExtraX;
                formSQLError.autoScaleExtraY = autoScaleExtraY;
                // The label shows the localized text, while the text box shows the raw "number:
                // message" for diagnosis. ShowDialog blocks until the user closes it.
                formSQLError.labelMessage1.Text = errorText;
                formSQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;

                formSQLError.ShowDialog();
            }

            // Logging does not depend on showMessage, so silent calls are still recorded with both
            // the localized text and the raw error.
            DateTime dt = DateTime.Now;
            SaveErrorLogEntry(dt, errorText, e.Number + ": " + e.Message);

            // The result is false on every path, so callers can treat any call to this method as a
            // failure.
            return false;
        }

        /// <summary>
        /// Convenience overload that always shows the dialog. Every history method in this file
        /// reports errors through it.
        /// </summary>
        bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Inserts an active History row for the given table and key and returns its new identity
        /// as a string. It returns "" if a SqlException occurs, after the error has been reported,
        /// or if the batch returns no row. That identity is the historyID the HistoryAdd* methods
        /// expect.
        /// </summary>
        string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string historyID = "";

            SqlConnection databaseConnection = new SqlConnection();
            // The connection comes from ConnectToDatabase(databaseConnection2), which replaces the
            // SqlConnection created just above.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                string dbQuery;
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = databaseConnection;
                dbCommand.CommandType = CommandType.Text;

                dbQuery = "";
                // Active is written as the literal 'True', while the other columns come from
                // parameters. The trailing select returns the identity created by this INSERT, in
                // the same batch, under the alias IdentityNo8 that is read below.
                dbQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) " +
                    "VALUES('"
                    + "True" + "', "
                    + "@TableName, "
                    + "@TableID, "
                    + "@DateCreated, "
                    + "@UserCreated" +
                    "); select @@identity as IdentityNo8";

                dbCommand.CommandText = String.Format(dbQuery, Name);
                // Each null argument is sent as DBNull, which stores a database NULL.
                dbCommand.Parameters.AddWithValue("@TableName", (object)tableName ?? DBNull.Value);
                dbCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
                // The date goes through ConvertToSqlDateTime before being bound.
                dbCommand.Parameters.AddWithValue("@DateCreated", (object)ConvertToSqlDateTime(dateTime) ?? DBNull.Value);
                dbCommand.Parameters.AddWithValue("@UserCreated", (object)loggedInUser.UserName ?? DBNull.Value);
                databaseConnection.Open();
                // The INSERT produces no result set, so the reader starts on the result set of the
                // trailing select.
                SqlDataReader dbReader = dbCommand.ExecuteReader();
                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    historyID = dbReader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // The connection is closed in finally, so it is also closed after the early return
                // in the catch block.
                databaseConnection.Close();
            }
            return historyID;
        }

        /// <summary>
        /// Appends an INSERT of the stored decimal value to the batch when it differs from
        /// compareValue. It returns true only when a statement was appended. It returns false when
        /// the values are equal or a SqlException was reported.
        /// </summary>
        bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            string databaseFieldValue = "";
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = databaseConnection;
                dbCommand.CommandType = CommandType.Text;

                string dbQueryGetValue = "";
                // The key column is assumed to be the table name followed by "ID". For example,
                // tableName "Agreement" gives "WHERE AgreementID = @TableID". If no row matches,
                // databaseFieldValue stays "".
                dbQueryGetValue = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.CommandText = String.Format(dbQueryGetValue, Name);
                dbCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
                databaseConnection.Open();
                SqlDataReader dbReader = dbCommand.ExecuteReader();
                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    databaseFieldValue = dbReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // Commas are replaced by dots on both sides before parsing, so "1,5" and "1.5" reach
            // GetDoubleFromString in the same form. Equal numbers mean no history entry.
            if (GetDoubleFromString(databaseFieldValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }

            // The separator is added only when a statement is already queued, so the batch never
            // starts with " ; ".
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The old stored value is recorded, with a dot as the decimal separator, not the new
            // compareValue. historyID and columnName are inlined into the statement text.
            strHistorySqlQuery = strHistorySqlQuery
                + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES("
                + "'True'" + ", '"
                + historyID + "', '"
                + columnName + "', '"
                + databaseFieldValue.Replace(",", ".") + "'" +
                ")";

            return true;
        }

        /// <summary>
        /// Works like HistoryAddFloat but compares integers as text, with no parsing.
        /// </summary>
        bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            string databaseFieldValue = "";
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = databaseConnection;
                dbCommand.CommandType = CommandType.Text;

                string dbQueryGetValue = "";
                dbQueryGetValue = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.CommandText = String.Format(dbQueryGetValue, Name);
                dbCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
                databaseConnection.Open();
                SqlDataReader dbReader = dbCommand.ExecuteReader();
                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    databaseFieldValue = dbReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // Only compareValue is trimmed. The comparison is plain string equality, so a stored
            // "5" and a new "05" count as a change and produce a history entry.
            if (databaseFieldValue == compareValue.Trim())
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // Queues the old stored value into HistoryInt.
            strHistorySqlQuery = strHistorySqlQuery
                + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES("
                + "'True'" + ", '"
                + historyID + "', '"
                + columnName + "', '"
                + databaseFieldValue + "'" +
                ")";

            return true;
        }

        /// <summary>
        /// Works like the other HistoryAdd* methods for dates. A NULL stored date never produces a
        /// history entry.
        /// </summary>
        bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            // If no row matches, this current-time default is what gets compared and recorded.
            DateTime databaseFieldValue = DateTime.Now;
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = databaseConnection;
                dbCommand.CommandType = CommandType.Text;

                string dbQueryGetValue = "";
                dbQueryGetValue = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.CommandText = String.Format(dbQueryGetValue, Name);
                dbCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
                databaseConnection.Open();
                SqlDataReader dbReader = dbCommand.ExecuteReader();
                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    // A NULL column returns false at once. The finally block below still closes
                    // the connection.
                    if (dbReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value is parsed from its string form by Convert.ToDateTime, which uses
                    // the current culture.
                    databaseFieldValue = Convert.ToDateTime(dbReader[columnName].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // This is full DateTime equality, so a difference in the time of day alone counts as a
            // change.
            if (databaseFieldValue == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The old date is formatted with ConvertToSqlDate before being inlined.
            strHistorySqlQuery = strHistorySqlQuery
                + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES("
                + "'True'" + ", '"
                + historyID + "', '"
                + columnName + "', '"
                + ConvertToSqlDate(databaseFieldValue) + "'" +
                ")";

            return true;
        }

        /// <summary>
        /// Works like the other HistoryAdd* methods for text, choosing the history table by the
        /// length of the old value.
        /// </summary>
        bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            string databaseFieldValue = "";
            string historyTable;
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = databaseConnection;
                dbCommand.CommandType = CommandType.Text;

                string dbQueryGetValue = "";
                dbQueryGetValue = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.CommandText = String.Format(dbQueryGetValue, Name);
                dbCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
                databaseConnection.Open();
                SqlDataReader dbReader = dbCommand.ExecuteReader();
                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    databaseFieldValue = dbReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // This is exact, case-sensitive equality with no trimming on either side.
            if (databaseFieldValue == compareValue)
            {
                return false;
            }


            // Length buckets: 2000 or more goes to HistoryNvarchar4000, 300 to 1999 to
            // HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
            // HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and empty to HistoryNvarchar0. For
            // example, a 150-character value goes to HistoryNvarchar300, and exactly 300
            // characters goes to HistoryNvarchar2000.
            if (databaseFieldValue.Length >= 2000)
            {
                historyTable = "HistoryNvarchar4000";
            }
            else if (databaseFieldValue.Length >= 300)
            {
                historyTable = "HistoryNvarchar2000";
            }
            else if (databaseFieldValue.Length >= 100)
            {
                historyTable = "HistoryNvarchar300";
            }
            else if (databaseFieldValue.Length >= 30)
            {
                historyTable = "HistoryNvarchar100";
            }
            else if (databaseFieldValue.Length >= 1)
            {
                historyTable = "HistoryNvarchar30";
            }
            else
            {
                historyTable = "HistoryNvarchar0";
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // Single quotes in the value are doubled because the value is placed inside a quoted
            // SQL literal.
            strHistorySqlQuery = strHistorySqlQuery
                + "INSERT INTO [" + historyTable + "] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES("
                + "'True'" + ", '"
                + historyID + "', '"
                + columnName + "', '"
                + databaseFieldValue.Replace("'", "''") + "'" +
                ")";

            return true;
        }

        /// <summary>
        /// Works like the other HistoryAdd* methods for booleans, recording the old stored value as
        /// its text form.
        /// </summary>
        bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            string databaseFieldValue = "";
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = databaseConnection;
                dbCommand.CommandType = CommandType.Text;

                string dbQueryGetValue = "";
                dbQueryGetValue = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.CommandText = String.Format(dbQueryGetValue, Name);
                dbCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
                databaseConnection.Open();
                SqlDataReader dbReader = dbCommand.ExecuteReader();
                if (dbReader.HasRows)
                {
                    dbReader.Read();
                    databaseFieldValue = dbReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // An empty string means either no matching row or a NULL column, since DBNull converts
            // to "". Both cases skip history. Otherwise the stored text is parsed with
            // Convert.ToBoolean and compared with compareValue.
            if (databaseFieldValue == "" || Convert.ToBoolean(databaseFieldValue) == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // Queues the old boolean text into HistoryBoolean.
            strHistorySqlQuery = strHistorySqlQuery
                + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES("
                + "'True'" + ", '"
                + historyID + "', '"
                + columnName + "', '"
                + databaseFieldValue + "'" +
                ")";

            return true;
        }

        /// <summary>
        /// Executes every queued history INSERT in one command. It returns false when nothing is
        /// queued or a SqlException was reported, and true after the batch has run.
        /// </summary>
        bool HistoryInsertSqlQuery()
        {
            // An empty batch returns without opening a connection and leaves strHistorySqlQuery as
            // it is.
            if (strHistorySqlQuery.Trim() == "")
            {
                // finns inget att utföra
                return false;
            }
            new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = databaseConnection;
                dbCommand.CommandType = CommandType.Text;

                // The whole " ; "-joined batch is sent as a single command text.
                dbCommand.CommandText = strHistorySqlQuery;
                databaseConnection.Open();
                int noOfRows = dbCommand.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                // The batch is cleared in finally, on success and on failure alike. A failed batch
                // is dropped rather than kept for another attempt.
                strHistorySqlQuery = "";
                databaseConnection.Close();
            }
            return true;
        }
    }
}
