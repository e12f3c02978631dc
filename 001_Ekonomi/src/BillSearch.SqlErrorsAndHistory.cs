/*
 * Turns SQL Server errors into messages in the selected language and records old column values
 * before rows are changed. SqlExceptionError picks a message from the error number, can show it in
 * an SQLError dialog, and writes it to the error log. HistoryAdd inserts a History row and returns
 * its new identity. Each typed HistoryAdd* method reads a column's current value and, when it
 * differs from the value the caller is about to write, appends an INSERT of that old value to the
 * shared strHistorySqlQuery batch. HistoryInsertSqlQuery then runs the whole batch in one command
 * and empties it. Queued values go through HistoryQueryLiteral because the batch passes through
 * String.Format before SQL Server parses it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillSearch : Form
    {
        #region Functions

        // SQL
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // Every path returns false and writes a log entry, whether or not a dialog is shown.
            // ProcessStop is called before anything else, so it runs even when building the
            // message or showing the dialog fails later.
            ProcessStop();

            // Each branch below fills messageNote. Inside a branch, en, no, de and fi each get
            // their own text, and any other selectedLanguage value falls to the final else.
            string messageNote = "";

            // The SqlException number selects the branch. Any number not listed gets the generic
            // text at the end, which points the user to the error log.
            if (e.Number == 15350)
            {
                // Could not connect to the database because a incorrectly filename for the database is specified
                if (selectedLanguage == "en") { messageNote = "Could not connect to the database. This may be because an incorrect filename for the database has been specified."; }
                else if (selectedLanguage == "no") { messageNote = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt."; }
                else if (selectedLanguage == "de") { messageNote = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen."; }
                else if (selectedLanguage == "fi") { messageNote = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä."; }
                else { messageNote = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts."; }
            }
            else if (e.Number == -2)
            {
                // Did not respond within the set time  
                if (selectedLanguage == "en") { messageNote = "SQL Server did not respond within the specified time."; }
                else if (selectedLanguage == "no") { messageNote = "SQL Server reagerte ikke innen den angitte tiden."; }
                else if (selectedLanguage == "de") { messageNote = "SQL Server reagerede ikke inden for den angivne tid."; }
                else if (selectedLanguage == "fi") { messageNote = "SQL Server ei vastannut määrätyn ajan kuluessa."; }
                else { messageNote = "SQL Server svarade inte inom angiven tid."; }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // Permissions on a table
                string messageErrorNoteAction = "";
                // Built from two parts: the display name of a known table found in the server
                // message, and a verb for the statement kind. Each part stays empty when it is not
                // found.
                string messageErrorNoteTable = "";
                short sqlTableCounter = 0;
                // This local refers to the same array as mainDatabaseTable, so its Length bounds
                // the index used on mainDatabaseTable below.
                MainDatabaseTables[] mainDatabaseTable9 = mainDatabaseTable;
                for (sqlTableCounter = 0; sqlTableCounter < mainDatabaseTable9.Length; sqlTableCounter++)
                {
                    // The first entry whose Name occurs anywhere in the message wins, and the
                    // break stops the scan. If one table name is contained in another, the one
                    // earlier in the array is reported. This match is case-sensitive, unlike the
                    // keyword tests that follow.
                    if (e.Message.Contains(mainDatabaseTable[sqlTableCounter].Name)) { messageErrorNoteTable = mainDatabaseTable[sqlTableCounter].ShowName; break; }
                }

                // The message is upper-cased so the keyword tests ignore case. They run in the
                // order SELECT, UPDATE, INSERT, DELETE, and only the first hit sets the verb, so a
                // message naming both SELECT and DELETE is reported as select. A keyword inside
                // another word of the message also counts.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en") { messageErrorNoteAction = "select"; }
                    else if (selectedLanguage == "no") { messageErrorNoteAction = "hente"; }
                    else if (selectedLanguage == "de") { messageErrorNoteAction = "hente"; }
                    else if (selectedLanguage == "fi") { messageErrorNoteAction = "hakea"; }
                    else { messageErrorNoteAction = "hämta"; }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en") { messageErrorNoteAction = "update"; }
                    else if (selectedLanguage == "no") { messageErrorNoteAction = "endre"; }
                    else if (selectedLanguage == "de") { messageErrorNoteAction = "ændre"; }
                    else if (selectedLanguage == "fi") { messageErrorNoteAction = "muuttaa"; }
                    else { messageErrorNoteAction = "ändra"; }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en") { messageErrorNoteAction = "insert"; }
                    else if (selectedLanguage == "no") { messageErrorNoteAction = "sette inn"; }
                    else if (selectedLanguage == "de") { messageErrorNoteAction = "indsætte"; }
                    else if (selectedLanguage == "fi") { messageErrorNoteAction = "lisätä"; }
                    else { messageErrorNoteAction = "sätta in"; }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en") { messageErrorNoteAction = "delete"; }
                    else if (selectedLanguage == "no") { messageErrorNoteAction = "slette"; }
                    else if (selectedLanguage == "de") { messageErrorNoteAction = "slette"; }
                    else if (selectedLanguage == "fi") { messageErrorNoteAction = "poistaa"; }
                    else { messageErrorNoteAction = "ta bort"; }
                }

                // Three of the four combinations of found verb and found table produce a detail
                // sentence. When neither part was found, messageNote stays empty here and only the
                // short heading below is used.
                if (messageErrorNoteAction != "" && messageErrorNoteTable != "")
                {
                    // In a table with a pre-empted known action
                    if (selectedLanguage == "en") { messageNote = "The SQL user has no permission to " + messageErrorNoteAction + " " + messageErrorNoteTable; }
                    else if (selectedLanguage == "no") { messageNote = "SQL-brukeren har ingen tillatelse til å " + messageErrorNoteAction + " " + messageErrorNoteTable; }
                    else if (selectedLanguage == "de") { messageNote = "SQL-brugeren har ingen tilladelse til å " + messageErrorNoteAction + " " + messageErrorNoteTable; }
                    else if (selectedLanguage == "fi") { messageNote = "SQL-käyttäjälle ei ole lupaa " + messageErrorNoteAction + " " + messageErrorNoteTable; } else { messageNote = "SQL användaren saknar behörighet att " + messageErrorNoteAction + " " + messageErrorNoteTable; }
                }
                else if (messageErrorNoteAction != "" && messageErrorNoteTable == "")
                {
                    // On an unknown table with a pre-empted known action
                    if (selectedLanguage == "en") { messageNote = "The SQL user has no permission to " + messageErrorNoteAction + " okänt object"; }
                    else if (selectedLanguage == "no") { messageNote = "SQL-brukeren har ingen tillatelse til å " + messageErrorNoteAction + " okänt object"; }
                    else if (selectedLanguage == "de") { messageNote = "SQL-brugeren har ingen tilladelse til å " + messageErrorNoteAction + " okänt object"; }
                    else if (selectedLanguage == "fi") { messageNote = "SQL-käyttäjälle ei ole lupaa " + messageErrorNoteAction + " okänt object"; }
                    else { messageNote = "SQL användaren saknar behörighet att " + messageErrorNoteAction + " okänt object"; }
                }
                else if (messageErrorNoteAction == "" && messageErrorNoteTable != "")
                {
                    // In a table with unknown action
                    if (selectedLanguage == "en") { messageNote = "The SQL user lacks permission to perform action for " + messageErrorNoteTable; }
                    else if (selectedLanguage == "no") { messageNote = "SQL-brukeren mangler tillatelse til å utføre handling for " + messageErrorNoteTable; }
                    else if (selectedLanguage == "de") { messageNote = "SQL-bruger mangler tilladelse til at udføre handling for " + messageErrorNoteTable; }
                    else if (selectedLanguage == "fi") { messageNote = "SQL-käyttäjälle ei ole oikeutta toimia: " + messageErrorNoteTable; } else { messageNote = "SQL användaren saknar behörighet att utföra åtgärd för " + messageErrorNoteTable; }
                }

                // A non-empty detail goes under a heading line followed by a blank line (two CRLF
                // pairs). An empty detail leaves the heading as the whole message.
                if (messageNote != "")
                {
                    if (selectedLanguage == "en") { messageNote = "No permission to the database.\r\n\r\n" + messageNote; }
                    else if (selectedLanguage == "no") { messageNote = "Ingen tillatelse til databasen.\r\n\r\n" + messageNote; }
                    else if (selectedLanguage == "de") { messageNote = "Ingen tilladelse til databasen.\r\n\r\n" + messageNote; }
                    else if (selectedLanguage == "fi") { messageNote = "Tietokannasta ei ole lupaa.\r\n\r\n" + messageNote; } else { messageNote = "Ingen behörighet till databasen.\r\n\r\n" + messageNote; }
                }
                else
                {
                    if (selectedLanguage == "en") { messageNote = "No permission to the database."; }
                    else if (selectedLanguage == "no") { messageNote = "Ingen tillatelse til databasen."; }
                    else if (selectedLanguage == "de") { messageNote = "Ingen tilladelse til databasen."; }
                    else if (selectedLanguage == "fi") { messageNote = "Tietokannasta ei ole lupaa."; } else { messageNote = "Ingen behörighet till databasen."; }
                }
            }
            else if (e.Number == 4064)
            {
                // Could not connect to the database because the login is not permitted
                if (selectedLanguage == "en") { messageNote = "Could not connect to database because login was denied."; }
                else if (selectedLanguage == "no") { messageNote = "Kunne ikke koble til databasen fordi pålogging ble nektet."; }
                else if (selectedLanguage == "de") { messageNote = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet."; }
                else if (selectedLanguage == "fi") { messageNote = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin."; }
                else { messageNote = "Kunde inte ansluta till databasen eftersom inloggningen nekades."; }
            }
            else if (e.Number == 262)
            {
                // No permission to the database
                if (selectedLanguage == "en") { messageNote = "No permission to the database."; }
                else if (selectedLanguage == "no") { messageNote = "Ingen tillatelse til databasen."; }
                else if (selectedLanguage == "de") { messageNote = "Ingen tilladelse til databasen."; }
                else if (selectedLanguage == "fi") { messageNote = "Tietokannasta ei ole lupaa."; } else { messageNote = "Ingen behörighet till databasen."; }
            }
            else if (e.Number == 2)
            {
                // SQL Server is not available, possibly because the connection name (LocalHost\SQLEXPRESS) not been changed to the correct name for the SQL Server
                if (selectedLanguage == "en") { messageNote = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect."; }
                else if (selectedLanguage == "no") { messageNote = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil."; }
                else if (selectedLanguage == "de") { messageNote = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte."; }
                else if (selectedLanguage == "fi") { messageNote = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen."; }
                else { messageNote = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga."; }
            }
            else if (e.Number == 911)
            {
                // The specified database does not exist in SQL Server and may be connected to another database than the one in the SQL Server
                if (selectedLanguage == "en") { messageNote = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (selectedLanguage == "no") { messageNote = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "de") { messageNote = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "fi") { messageNote = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else { messageNote = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
            }
            else if (e.Number == 1038)
            {
                // The specified database does not exist in SQL Server and may be connected to another database than the one in the SQL Server
                if (selectedLanguage == "en") { messageNote = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (selectedLanguage == "no") { messageNote = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "de") { messageNote = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "fi") { messageNote = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else { messageNote = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
            }
            else if (e.Number == 3201)
            {
                // A specified path is incorrect or a file does not match the given path
                if (selectedLanguage == "en") { messageNote = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available."; }
                else if (selectedLanguage == "no") { messageNote = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig."; }
                else if (selectedLanguage == "de") { messageNote = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig."; }
                else if (selectedLanguage == "fi") { messageNote = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä."; }
                else { messageNote = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig."; }
            }
            else if (e.Number == 15151)
            {
                // Does not have permission to change information in SQL
                if (selectedLanguage == "en") { messageNote = "The SQL user lacks permission to perform the operation."; }
                else if (selectedLanguage == "no") { messageNote = "SQL-brukeren mangler tillatelse til å utføre operasjonen."; }
                else if (selectedLanguage == "de") { messageNote = "SQL-brugeren mangler tilladelse til at udføre operationen."; }
                else if (selectedLanguage == "fi") { messageNote = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää."; }
                else { messageNote = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden."; }
            }
            else if (e.Number == 8152)
            {
                // A text field has more character than permitted
                if (selectedLanguage == "en") { messageNote = "A text field contains more characters than the allowed number of characters."; }
                else if (selectedLanguage == "no") { messageNote = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn."; }
                else if (selectedLanguage == "de") { messageNote = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn."; }
                else if (selectedLanguage == "fi") { messageNote = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä."; }
                else { messageNote = "Ett textfält innehåller fler tecken än tillåtet antal tecken."; }
            }
            else
            {
                // Any other error number gets this generic text. The server's own number and
                // message then reach the user only through the dialog's text box and the log
                // entry.
                if (selectedLanguage == "en") { messageNote = "An error occurred while connecting to the database. See the error log for more information."; }
                else if (selectedLanguage == "no") { messageNote = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon."; }
                else if (selectedLanguage == "de") { messageNote = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information."; }
                else if (selectedLanguage == "fi") { messageNote = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista."; }
                else { messageNote = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information."; }
            }

            // The dialog is optional, but the log entry after it is written in both cases.
            if (showMessage == true)
            {
                // The new SQLError form receives this form's four autoScale values before it is
                // shown, so both forms carry the same scaling settings.
                SQLError sqlError = new SQLError();
                sqlError.autoScaleRatioX = autoScaleRatioX;
                sqlError.autoScaleRatioY = autoScaleRatioY;
                sqlError.autoScaleExtraX = autoScaleExtraX;
                sqlError.autoScaleExtraY = autoScaleExtraY;
                // The label gets the localized explanation. The text box gets the raw server
                // detail as number, colon, message; for a timeout that text begins with -2:
                // followed by the server's message.
                sqlError.labelMessage1.Text = messageNote;
                sqlError.textBoxMessage.Text = Convert.ToString(e.Number) + ": " + e.Message;
                // ShowDialog is modal, so logging and the return wait until the user closes the
                // dialog.
                sqlError.ShowDialog();
            }

            // The timestamp is taken after a shown dialog has closed. When a message is displayed,
            // the log therefore holds the close time rather than the moment the error was caught.
            DateTime t = DateTime.Now;
            // The log gets both the localized note and the raw number and message, in the same
            // number-colon-message form as the dialog's text box.
            SaveErrorLogEntry(t, messageNote, e.Number + ": " + e.Message);

            // The constant false lets a caller hand the result on as a failed outcome.
            return false;
        }
        /// <summary>
        /// Shorthand that always shows the dialog. The history methods below use it, so their SQL
        /// errors are both shown and logged.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        // History...
        /// <summary>
        /// To add an entry to update to the History table
        /// </summary>
        /// <param name="dateTime" cat="Resumepapper.Parameter">Date and time of the change</param>
        /// <param name="tableName" cat="Resumepapper.Parameter">Name of database table for changes</param>
        /// <param name="tableID" cat="Resumepapper.Parameter">ID of the table entry to be edited</param>
        /// <returns>The entered ID for the new history input (or Blank)</returns>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            // Inserts one History row for a change to row tableID of tableName and returns its
            // identity as text. The typed HistoryAdd* methods take that ID as historyID, so this
            // call comes before them. Active is written as the literal True; the other four values
            // go in as parameters.
            string t = "", historyID = "";

            SqlCommand sqlCommand1 = new SqlCommand();
            SqlDataReader sqlDataReader1;
            // The connection is created before the try so the finally block can close it on every
            // exit, including the return inside the try.
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;

                // Two statements in one command: the INSERT, then SELECT @@IDENTITY. That returns
                // the last identity value created on this connection, and the reader gets it under
                // the alias IdentityNo8.
                t = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('"
                    + "True', "
                    + "@TableName, "
                    + "@TableID, "
                    + "@DateCreated, "
                    + "@UserCreated); select @@identity as IdentityNo8";

                // The text holds no placeholder or brace, so String.Format returns it unchanged
                // and Name does not appear in the command.
                sqlCommand1.CommandText = String.Format(t, Name);
                // A null argument is replaced by empty text, since ADO.NET treats a parameter
                // whose value is null as not supplied.
                sqlCommand1.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                // Reads the single row produced by the SELECT @@IDENTITY part. If there is none,
                // historyID stays empty.
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();

                    // ToString turns the numeric identity into text, so 57 becomes "57". A NULL
                    // identity gives empty text.
                    historyID = sqlDataReader1["IdentityNo8"].ToString();
                }

                // Returning here still runs the finally block, which closes the connection.
                return historyID;
            }
            catch (SqlException eSQL)
            {
                // The error is shown and logged, and control falls through to the empty return. An
                // empty string therefore signals that no History row ID is available.
                SqlExceptionError(eSQL);
            }
            finally
            {
                sqlConnection1.Close();
            }

            return "";
        }
        /// <summary>
        /// To add an entry to update to the HistoryFloat table
        /// </summary>
        /// <param name="historyID" cat="Resumepapper.Parameter">Corresponding ID in History table for this entry</param>
        /// <param name="dateTime" cat="Resumepapper.Parameter">Unused date and time. Use HistoryAdd</param>
        /// <param name="tableName" cat="Resumepapper.Parameter">Name of database table for changes</param>
        /// <param name="tableID" cat="Resumepapper.Parameter">ID of the table entry to be edited</param>
        /// <param name="columnName" cat="Resumepapper.Parameter">Name of column to change</param>
        /// <param name="compareValue" cat="Resumepapper.Parameter">Value to compare with future updated value</param>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            // Reads the current value of columnName in row tableID of tableName. If it differs
            // numerically from compareValue, it queues an INSERT that records this old value in
            // HistoryFloat under historyID. Nothing is written here; the text waits in
            // strHistorySqlQuery until HistoryInsertSqlQuery runs it. Because the old value is
            // read from the table, this must run before the caller writes compareValue, or the two
            // match and nothing is queued.
            SqlCommand sqlCommand1 = new SqlCommand();
            SqlDataReader sqlDataReader1;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            // Stays empty when no row matches.
            string originalValue = "";

            try
            {
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                String sqlQuery = "";
                // The key column is the table name plus ID. With tableName Bill and columnName
                // Amount, the query is SELECT Amount FROM Bill WHERE BillID = @TableID. Both names
                // are placed directly into the text, while the row ID goes in as a parameter.
                sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                // The query has no placeholder, so Format leaves it unchanged. However, a brace in
                // columnName or tableName makes Format throw a FormatException, so these names
                // must not contain braces.
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                // With no matching row the value stays empty, and a NULL in the column also reads
                // as empty text.
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();

                    originalValue = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException eSQL)
            {
                // Any SQL error is shown and logged, and nothing is queued.
                SqlExceptionError(eSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Both sides get the same comma-to-point replacement before GetDoubleFromString. A
            // value of 12,5 in the table and 12.5 from the caller therefore count as equal, and
            // nothing is queued.
            if (GetDoubleFromString(originalValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }

            // strHistorySqlQuery is shared by all HistoryAdd* methods. A separator is added only
            // when something is already queued, so after two calls it reads INSERT ... ; INSERT
            // ....
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }

            // The stored value is the old one with any comma turned into a point. Each text part
            // goes through HistoryQueryLiteral because the batch will be read first by
            // String.Format and then by SQL Server.
            strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                + "True', '"
                + HistoryQueryLiteral(historyID) + "', '"
                + HistoryQueryLiteral(columnName) + "', '"
                + HistoryQueryLiteral(originalValue.Replace(",", "."))
                + "')";

            // true means an entry was queued, not that it has been saved.
            return true;
        }
        /// <summary>
        /// To add an entry to update to the HistoryInt table
        /// </summary>
        /// <param name="historyID" cat="Resumepapper.Parameter">Corresponding ID in History table for this entry</param>
        /// <param name="dateTime" cat="Resumepapper.Parameter">Unused date and time. Use HistoryAdd</param>
        /// <param name="tableName" cat="Resumepapper.Parameter">Name of database table for changes</param>
        /// <param name="tableID" cat="Resumepapper.Parameter">ID of the table entry to be edited</param>
        /// <param name="columnName" cat="Resumepapper.Parameter">Name of column to change</param>
        /// <param name="compareValue" cat="Resumepapper.Parameter">Value to compare with future updated value</param>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            // Same read as HistoryAddFloat, but the change test is a plain string comparison and
            // the entry is queued for HistoryInt.
            SqlCommand sqlCommand1 = new SqlCommand();
            SqlDataReader sqlDataReader1;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            string originalValue = "";

            try
            {
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                String sqlQuery = "";
                sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();

                    originalValue = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException eSQL)
            {
                SqlExceptionError(eSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // compareValue is trimmed but the text read from the table is not, and no number
            // parsing takes place. So 5 against 05 counts as a change, while 5 against " 5 " does
            // not. A missing row or a NULL gives empty text, so an empty old value is queued
            // whenever compareValue is not blank.
            if (originalValue == compareValue.Trim())
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }

            // The old value is stored exactly as read, with no separator change.
            strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                + "True', '"
                + HistoryQueryLiteral(historyID) + "', '"
                + HistoryQueryLiteral(columnName) + "', '"
                + HistoryQueryLiteral(originalValue)
                + "')";

            return true;
        }
        /// <summary>
        /// To add an entry to update to the HistoryDate table
        /// </summary>
        /// <param name="historyID" cat="Resumepapper.Parameter">Corresponding ID in History table for this entry</param>
        /// <param name="dateTime" cat="Resumepapper.Parameter">Unused date and time. Use HistoryAdd</param>
        /// <param name="tableName" cat="Resumepapper.Parameter">Name of database table for changes</param>
        /// <param name="tableID" cat="Resumepapper.Parameter">ID of the table entry to be edited</param>
        /// <param name="columnName" cat="Resumepapper.Parameter">Name of column to change</param>
        /// <param name="compareValue" cat="Resumepapper.Parameter">Value to compare with future updated value</param>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            // Queues the column's old date for HistoryDate when it differs from compareValue.
            // Unlike the text-based methods, a NULL in the column returns false before any
            // comparison.
            SqlCommand sqlCommand1 = new SqlCommand();
            SqlDataReader sqlDataReader1;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            // If no row matches, this default stays. The current time is then compared with
            // compareValue and, when it differs, recorded as the old value.
            DateTime originalValue = DateTime.Now;
            try
            {
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                String sqlQuery = "";
                sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();

                    // A NULL holds no old value to record.
                    if (sqlDataReader1[columnName] == DBNull.Value) { return false; }
                    // The value goes through text and back using the current culture. When the
                    // reader returns a DateTime, its default text has no fractional seconds, so
                    // only this side of the comparison below is cut to whole seconds.
                    originalValue = Convert.ToDateTime(sqlDataReader1[columnName].ToString());
                }
            }
            catch (SqlException eSQL)
            {
                SqlExceptionError(eSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // An exact DateTime comparison that includes the time of day, so a compareValue
            // differing only in milliseconds counts as a change.
            if (originalValue == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }

            // The date is formatted by ConvertToSqlDate rather than passed through
            // HistoryQueryLiteral.
            strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                + "True', '"
                + HistoryQueryLiteral(historyID) + "', '"
                + HistoryQueryLiteral(columnName) + "', '"
                + ConvertToSqlDate(originalValue) + "'"
                + ")";

            return true;
        }        
        /// <summary>
        /// To add an entry to update to the HistoryNvarchar table
        /// </summary>
        /// <param name="historyID" cat="Resumepapper.Parameter">Corresponding ID in History table for this entry</param>
        /// <param name="dateTime" cat="Resumepapper.Parameter">Unused date and time. Use HistoryAdd</param>
        /// <param name="tableName" cat="Resumepapper.Parameter">Name of database table for changes</param>
        /// <param name="tableID" cat="Resumepapper.Parameter">ID of the table entry to be edited</param>
        /// <param name="columnName" cat="Resumepapper.Parameter">Name of column to change</param>
        /// <param name="compareValue" cat="Resumepapper.Parameter">Value to compare with future updated value</param>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            // Queues the old text of a column in one of six HistoryNvarchar tables, chosen by the
            // text's length, when it differs from compareValue.
            SqlCommand sqlCommand1 = new SqlCommand();
            SqlDataReader sqlDataReader1;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            string originalValue = "";
            try
            {
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                String sqlQuery = "";
                sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();

                    originalValue = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException eSQL)
            {
                SqlExceptionError(eSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // An ordinal, case-sensitive comparison with no trimming, so a change only in letter
            // case or spacing is recorded. A missing row or a NULL reads as empty text, which
            // equals an empty compareValue.
            if (originalValue == compareValue)
            {
                return false;
            }

            // The target table depends on the old value's character count. 0 goes to
            // HistoryNvarchar0, 1–29 to HistoryNvarchar30, 30–99 to HistoryNvarchar100, 100–299 to
            // HistoryNvarchar300, 300–1999 to HistoryNvarchar2000, and 2000 or more to
            // HistoryNvarchar4000. A 150-character value, for example, lands in
            // HistoryNvarchar300.
            string historyNvarchar;
            if (originalValue.Length >= 2000)
            {
                historyNvarchar = "HistoryNvarchar4000";
            }
            else if (originalValue.Length >= 300)
            {
                historyNvarchar = "HistoryNvarchar2000";
            }
            else if (originalValue.Length >= 100)
            {
                historyNvarchar = "HistoryNvarchar300";
            }
            else if (originalValue.Length >= 30)
            {
                historyNvarchar = "HistoryNvarchar100";
            }
            else if (originalValue.Length >= 1)
            {
                historyNvarchar = "HistoryNvarchar30";
            }
            else
            {
                historyNvarchar = "HistoryNvarchar0";
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }

            // The table name comes only from the fixed set above, so only the values need
            // HistoryQueryLiteral. The length used for the choice is measured before quotes and
            // braces are doubled, and String.Format and SQL Server undo that doubling again.
            strHistorySqlQuery += "INSERT INTO [" + historyNvarchar + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                + "True', '"
                + HistoryQueryLiteral(historyID) + "', '"
                + HistoryQueryLiteral(columnName) + "', '"
                + HistoryQueryLiteral(originalValue)
                + "')";

            return true;
        }        
        /// <summary>
        /// To add an entry to update to the HistoryBoolean table
        /// </summary>
        /// <param name="historyID" cat="Resumepapper.Parameter">Corresponding ID in History table for this entry</param>
        /// <param name="dateTime" cat="Resumepapper.Parameter">Unused date and time. Use HistoryAdd</param>
        /// <param name="tableName" cat="Resumepapper.Parameter">Name of database table for changes</param>
        /// <param name="tableID" cat="Resumepapper.Parameter">ID of the table entry to be edited</param>
        /// <param name="columnName" cat="Resumepapper.Parameter">Name of column to change</param>
        /// <param name="compareValue" cat="Resumepapper.Parameter">Value to compare with future updated value</param>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            // Queues the old value of a bit column for HistoryBoolean when it differs from
            // compareValue.
            SqlCommand sqlCommand1 = new SqlCommand();
            SqlDataReader sqlDataReader1;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            string originalValueString = "";
            try
            {
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                String sqlQuery = "";
                sqlQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand1.CommandText = String.Format(sqlQuery, Name);
                sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();

                    // For a bit column the reader returns a bool, so the text is True or False. A
                    // NULL or a missing row gives empty text.
                    originalValueString = sqlDataReader1[columnName].ToString();
                }
            }
            catch (SqlException eSQL)
            {
                SqlExceptionError(eSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Convert.ToBoolean accepts only true or false text, so an empty string, from a
            // missing row or a NULL, is not converted: there is no old value to record.
            if (originalValueString == "" || Convert.ToBoolean(originalValueString) == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }

            // The old value is stored as the text read, True or False, without conversion.
            strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                + "True', '"
                + HistoryQueryLiteral(historyID) + "', '"
                + HistoryQueryLiteral(columnName) + "', '"
                + HistoryQueryLiteral(originalValueString)
                + "')";

            return true;
        }        
        /// <summary>
        /// To update the history by using the variable history query string
        /// </summary>
        /// <returns>If true fill then it worked when performing SQL query</returns>
        private bool HistoryInsertSqlQuery()
        {
            // Runs every INSERT queued by the HistoryAdd* methods as one batch. An empty or blank
            // queue returns false without opening a connection.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            SqlCommand sqlCommand1 = new SqlCommand();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                // Format turns the doubled braces written by HistoryQueryLiteral back into single
                // ones before SQL Server sees the text.
                sqlCommand1.CommandText = String.Format(strHistorySqlQuery, Name);

                sqlConnection1.Open();
                // All queued statements go to the server in this one command.
                int rowsAffected = sqlCommand1.ExecuteNonQuery();
            }
            catch (SqlException eSQL)
            {
                // The error is shown and logged, and false tells the caller the batch did not run
                // cleanly.
                SqlExceptionError(eSQL);
                return false;
            }
            finally
            {
                // The queue is cleared in finally, after success or an SQL error alike. The next
                // HistoryAdd* call therefore starts a new batch, and entries from a failed batch
                // are not kept.
                strHistorySqlQuery = "";
                sqlConnection1.Close();
            }

            // true means the batch ran without an SqlException.
            return true;
        }
        /// <summary>
        /// Prepares a value for a quoted literal in the history query string, which is later passed through String.Format
        /// </summary>
        private static string HistoryQueryLiteral(string value)
        {
            // null becomes empty text, so the quoted literal is written as ''.
            if (value == null)
            {
                return "";
            }

            // Single quotes are doubled for an SQL string literal, and braces are doubled for
            // String.Format. For example, it's {a} becomes it''s {{a}}; Format turns that into
            // it''s {a}, and SQL Server stores it's {a}.
            return value.Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
        }

        #endregion
    }
}
