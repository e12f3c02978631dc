/*
 * Turns SQL Server exceptions into localized error messages and keeps a change history for
 * database rows. SqlExceptionError maps SqlException.Number to a text in the language chosen by
 * selectedLanguage, can show it in an SQLError dialog, and always writes it to the error log.
 * HistoryAdd inserts a History row and returns its identity value as text. The HistoryAdd* methods
 * each read one column's stored value, compare it with a given value, and on a difference append
 * an INSERT with the stored value to the shared field strHistorySqlQuery. HistoryInsertSqlQuery
 * then runs that whole accumulated batch in one command and clears the field; until then nothing
 * from the HistoryAdd* methods reaches the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Ekonomi;

namespace Ekonomi
{
    public partial class Verification : Form
    {
        /// <summary>
        /// Builds the user-facing text for a SqlException, optionally shows it, logs it and returns
        /// false on every path, so a catch block can hand the result straight back as its own
        /// failure value. Each error number branch repeats the same selection: "en", "no", "de" and
        /// "fi" each pick their own text, and any other value of selectedLanguage, including an
        /// unset one, falls through to the final else. Numbers not listed get the generic
        /// connection-error text.
        /// </summary>
        bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // ProcessStop runs before any message is built or shown, so it has already been called
            // when the modal dialog further down appears.
            this.ProcessStop();

            // strError stays "" only in the permission branch when neither an action nor a table
            // was recognised; that case gets a header-only message below.
            string strError = "";
            string strActionName = "";
            string strTableName = "";

            // e.Number is compared against fixed error numbers in order; the first match decides
            // the text, and the final else covers every other number.
            if (e.Number == 15350) // Error 15350: Specificerad databas hittades inte.
            {
                if (selectedLanguage == "en")
                    strError = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                else if (selectedLanguage == "no")
                    strError = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                else if (selectedLanguage == "de")
                    strError = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                else if (selectedLanguage == "fi")
                    strError = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                else
                    strError = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
            }
            else if (e.Number == -2) // Felkod -2: Tidsgränsen förbrukades.
            {
                if (selectedLanguage == "en")
                    strError = "SQL Server did not respond within the specified time.";
                else if (selectedLanguage == "no")
                    strError = "SQL Server reagerte ikke innen den angitte tiden.";
                else if (selectedLanguage == "de")
                    strError = "SQL Server reagerede ikke inden for den angivne tid.";
                else if (selectedLanguage == "fi")
                    strError = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                else
                    strError = "SQL Server svarade inte inom angiven tid.";
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300) // Ingen behörighet.
            {
                // The permission branch looks for two things in the server's message text: which
                // known table it names, and which SQL verb it mentions. The combination decides
                // which of three detailed texts is used.
                strTableName = "";

                // Each entry of mainDatabaseTable is tried in list order and the loop stops at the
                // first whose Name occurs anywhere in the message. The friendlier ShowName is what
                // appears in the text. If one table's Name is a substring of another, whichever
                // comes first in the list wins.
                foreach (MainDatabaseTables table in mainDatabaseTable)
                {
                    if (e.Message.Contains(table.Name)) // Om .Message innehåller en av tabellnamnen.
                    {
                        strTableName = table.ShowName;
                        break;
                    }
                }

                // The verb test is case-insensitive because the message is upper-cased first. Only
                // the first verb found in the order SELECT, UPDATE, INSERT, DELETE is used. A
                // message with none of them leaves strActionName empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                        strActionName = "select";
                    else if (selectedLanguage == "no")
                        strActionName = "hente";
                    else if (selectedLanguage == "de")
                        strActionName = "hente";
                    else if (selectedLanguage == "fi")
                        strActionName = "hakea";
                    else
                        strActionName = "hämta";
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                        strActionName = "update";
                    else if (selectedLanguage == "no")
                        strActionName = "endre";
                    else if (selectedLanguage == "de")
                        strActionName = "ændre";
                    else if (selectedLanguage == "fi")
                        strActionName = "muuttaa";
                    else
                        strActionName = "ändra";
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                        strActionName = "insert";
                    else if (selectedLanguage == "no")
                        strActionName = "sette inn";
                    else if (selectedLanguage == "de")
                        strActionName = "indsætte";
                    else if (selectedLanguage == "fi")
                        strActionName = "lisätä";
                    else
                        strActionName = "sätta in";
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                        strActionName = "delete";
                    else if (selectedLanguage == "no")
                        strActionName = "slette";
                    else if (selectedLanguage == "de")
                        strActionName = "slette";
                    else if (selectedLanguage == "fi")
                        strActionName = "poistaa";
                    else
                        strActionName = "ta bort";
                }

                // Both parts known: the text names the action and the table. For example, with
                // "en", a message containing SELECT and a table's Name gives "The SQL user has no
                // permission to select " followed by that table's ShowName.
                if (strActionName != "" && strTableName != "")
                {
                    if (selectedLanguage == "en")
                        strError = "The SQL user has no permission to " + strActionName + " " + strTableName;
                    else if (selectedLanguage == "no")
                        strError = "SQL-brukeren har ingen tillatelse til å " + strActionName + " " + strTableName;
                    else if (selectedLanguage == "de")
                        strError = "SQL-brugeren har ingen tilladelse til å " + strActionName + " " + strTableName;
                    else if (selectedLanguage == "fi")
                        strError = "SQL-käyttäjälle ei ole lupaa " + strActionName + " " + strTableName;
                    else
                        strError = "SQL användaren saknar behörighet att " + strActionName + " " + strTableName;
                }
                else if (strActionName != "" && strTableName == "")
                {
                    // Only the verb was recognised, so a fixed object phrase is appended instead
                    // of a table name.
                    if (selectedLanguage == "en")
                        strError = "The SQL user has no permission to " + strActionName + " okänt object";
                    else if (selectedLanguage == "no")
                        strError = "SQL-brukeren har ingen tillatelse til å " + strActionName + " okänt object";
                    else if (selectedLanguage == "de")
                        strError = "SQL-brugeren har ingen tilladelse til å " + strActionName + " okänt object";
                    else if (selectedLanguage == "fi")
                        strError = "SQL-käyttäjälle ei ole lupaa " + strActionName + " okänt object";
                    else
                        strError = "SQL användaren saknar behörighet att " + strActionName + " okänt object";
                }
                else if (strActionName == "" && strTableName != "")
                {
                    // Only the table was recognised, so a general "perform action" wording is used
                    // with the table's ShowName.
                    if (selectedLanguage == "en")
                        strError = "The SQL user lacks permission to perform action for " + strTableName;
                    else if (selectedLanguage == "no")
                        strError = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTableName;
                    else if (selectedLanguage == "de")
                        strError = "SQL-bruger mangler tilladelse til at udføre handling for " + strTableName;
                    else if (selectedLanguage == "fi")
                        strError = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTableName;
                    else
                        strError = "SQL användaren saknar behörighet att utföra åtgärd för " + strTableName;
                }

                // A detailed text exists, so the general "no permission" header is put in front of
                // it, separated by a blank line (two CRLF pairs).
                if (strError != "")
                {
                    if (selectedLanguage == "en")
                        strError = "No permission to the database.\r\n\r\n" + strError;
                    else if (selectedLanguage == "no")
                        strError = "Ingen tillatelse til databasen.\r\n\r\n" + strError;
                    else if (selectedLanguage == "de")
                        strError = "Ingen tilladelse til databasen.\r\n\r\n" + strError;
                    else if (selectedLanguage == "fi")
                        strError = "Tietokannasta ei ole lupaa.\r\n\r\n" + strError;
                    else
                        strError = "Ingen behörighet till databasen.\r\n\r\n" + strError;
                }
                else
                { 
                    // Neither a verb nor a table was found, so the header alone becomes the
                    // message.
                    if (selectedLanguage == "en")
                        strError = "No permission to the database.";
                    else if (selectedLanguage == "no")
                        strError = "Ingen tillatelse til databasen.";
                    else if (selectedLanguage == "de")
                        strError = "Ingen tilladelse til databasen.";
                    else if (selectedLanguage == "fi")
                        strError = "Tietokannasta ei ole lupaa.";
                    else
                        strError = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 4064) // Felmedelande 4064: Inloggningen nekades.
            {
                if (selectedLanguage == "en")
                    strError = "Could not connect to database because login was denied.";
                else if (selectedLanguage == "no")
                    strError = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                else if (selectedLanguage == "de")
                    strError = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                else if (selectedLanguage == "fi")
                    strError = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                else
                    strError = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
            }
            else if (e.Number == 262) // Felmedelande 262: Då du inte längre har rättigheter att utföra angivet kommando.
            {
                // Uses the same localized text as the header-only permission message.
                if (selectedLanguage == "en")
                    strError = "No permission to the database.";
                else if (selectedLanguage == "no")
                    strError = "Ingen tillatelse til databasen.";
                else if (selectedLanguage == "de")
                    strError = "Ingen tilladelse til databasen.";
                else if (selectedLanguage == "fi")
                    strError = "Tietokannasta ei ole lupaa.";
                else
                    strError = "Ingen behörighet till databasen.";
            }
            else if (e.Number == 2) // Felkod 2: SQL Server är inte tillgänglig.
            {
                if (selectedLanguage == "en")
                    strError = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                else if (selectedLanguage == "no")
                    strError = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                else if (selectedLanguage == "de")
                    strError = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                else if (selectedLanguage == "fi")
                    strError = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                else
                    strError = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
            }
            else if (e.Number == 911) // Felmedelande 911: Angiven databas existerar inte.
            {
                if (selectedLanguage == "en")
                    strError = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no")
                    strError = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de")
                    strError = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi")
                    strError = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else
                    strError = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }
            else if (e.Number == 1038) // Felkod 1038: Angiven databas existerar inte.
            {
                // Gives exactly the same text as the 911 branch above.
                if (selectedLanguage == "en")
                    strError = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no")
                    strError = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de")
                    strError = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi")
                    strError = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else
                    strError = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }
            else if (e.Number == 3201) // Felkod 3201: Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.
            {
                if (selectedLanguage == "en")
                    strError = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                else if (selectedLanguage == "no")
                    strError = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                else if (selectedLanguage == "de")
                    strError = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                else if (selectedLanguage == "fi")
                    strError = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                else
                    strError = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";

            }
            else if (e.Number == 15151) // Felkod 15151: SQL-användaren saknar behörighet att utföra åtgärden.
            {
                if (selectedLanguage == "en")
                    strError = "The SQL user lacks permission to perform the operation.";
                else if (selectedLanguage == "no")
                    strError = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                else if (selectedLanguage == "de")
                    strError = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                else if (selectedLanguage == "fi")
                    strError = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                else
                    strError = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";

            }
            else if (e.Number == 8152) // Felkod 8152: Textfältet innehåller fler tecken än tillåtet antal tecken
            {
                if (selectedLanguage == "en")
                    strError = "A text field contains more characters than the allowed number of characters.";
                else if (selectedLanguage == "no")
                    strError = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                else if (selectedLanguage == "de")
                    strError = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                else if (selectedLanguage == "fi")
                    strError = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                else
                    strError = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
            }
            else
            {
                // Fallback for every error number not matched above; the text points the user to
                // the error log, which is written below whatever the number is.
                if (selectedLanguage == "en")
                    strError = "An error occurred while connecting to the database. See the error log for more information.";
                else if (selectedLanguage == "no")
                    strError = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                else if (selectedLanguage == "de")
                    strError = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                else if (selectedLanguage == "fi")
                    strError = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                else
                    strError = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
            }

            // When showMessage is false, the dialog is skipped but the log entry below is still
            // written.
            if (showMessage == true)
            {
                // The dialog receives this form's four auto-scale values so that it is laid out
                // with the same scaling as its owner.
                SQLError f = new SQLError();
                f.autoScaleRatioX = autoScaleRatioX;
                f.autoScaleRatioY = autoScaleRatioY;
                f.autoScaleExtraX = autoScaleExtraX;
                f.autoScaleExtraY = autoScaleExtraY;
                
                // The localized explanation goes to the label; the raw number and server message
                // go to the separate text box.
                f.labelMessage1.Text = strError;
                int j = e.Number;
                // Formatted as "number: message", the same form that is passed to the error log
                // below.
                f.textBoxMessage.Text = j.ToString() + ": " + e.Message;
                // ShowDialog is modal, so logging and the return to the caller only happen after
                // the user closes the dialog.
                f.ShowDialog();
            }

            // The log entry is stamped with the local time at the moment of logging, which comes
            // after the dialog closes when one was shown.
            DateTime tempDateError = DateTime.Now;
            SaveErrorLogEntry(tempDateError, strError, e.Number + ": " + e.Message);

            return false;
        }

        /// <summary>
        /// Shorthand used by every catch block in this file: it always shows the dialog before
        /// logging.
        /// </summary>
        bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted T-SQL literal by doubling each apostrophe, for
        /// example it's becomes it''s. A null value becomes "", so the INSERT text that follows is
        /// still well formed.
        /// </summary>
        private static string EscapeHistoryValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Inserts one active History row for a table and record ID, stamped with the given time
        /// and the logged-in user's name, and returns the new row's identity value as text. Returns
        /// "" if the insert raised a SqlException (after the error dialog), and also "" if no row
        /// came back.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            // Holds "" until the reader returns the identity row, so an empty result is possible
            // even without an exception.
            string strIdentityNo8 = "";
            SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = sqlConnection1;
                cmd.CommandType = CommandType.Text;
                String sqlString = "";
                // The INSERT and the SELECT of @@identity run as one batch on one connection, so
                // the value read back is the identity just produced in that session. The column is
                // aliased IdentityNo8 so the reader can fetch it by that name.
                sqlString = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) " +
                "VALUES(" +
                "'True', " +
                "@TableName, " +
                "@TableID, " +
                "@DateCreated, " +
                "@UserCreated); select @@identity as IdentityNo8";

                cmd.CommandText = String.Format(sqlString, this.Name);
                // Null arguments are sent as "" so that AddWithValue never receives a null value.
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date is passed through ConvertToSqlDateTime first; a null result from it is
                // also replaced by "".
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                // The connection from ConnectToDatabase is opened only here, inside the try, so a
                // failure to open is also caught and reported.
                sqlConnection1.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                // The reader points to the result of the SELECT @@identity statement; Read moves
                // onto its single row before the column is fetched.
                if (reader.HasRows)
                {
                    reader.Read();
                    strIdentityNo8 = reader["IdentityNo8"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exSQL)
            {
                // Shows the error and logs it; the "" returned next tells the caller that no
                // History row was created.
                SqlExceptionError(exSQL);
                return "";
            }
            finally
            {
                // Runs on success, on the early return from the catch block and on any other
                // exception, so the connection is never left open by this method.
                sqlConnection1.Close();
            }
            return strIdentityNo8;
        }

        /// <summary>
        /// Records a float column's previous value if it differs from compareValue. It reads the
        /// stored value of columnName from the row of tableName whose &lt;tableName&gt;ID equals
        /// tableID. Returns true only when an INSERT into HistoryFloat was appended to
        /// strHistorySqlQuery. Unchanged values, SqlExceptions and no history to add all give
        /// false. The dateTime argument is not read here.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            String currentValue = "";

            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = sqlConnection1;
                cmd.CommandType = CommandType.Text;
                String sqlString = "";
                // The key column name is built by appending "ID" to the table name, so table T is
                // filtered on column TID. Table and column names go straight into the text; only
                // the ID value is a parameter.
                sqlString = "SELECT " + columnName + " " +
                "FROM " + tableName + " " +
                "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(sqlString, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    // If no row matches, currentValue stays "". A NULL column also gives "",
                    // because DBNull converts to an empty string.
                    currentValue = reader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Both sides have commas replaced by dots before parsing, so a stored "12,5" and a
            // given "12.5" are compared as the same decimal string. When the parsed values are
            // equal, nothing is recorded.
            if (GetDoubleFromString(currentValue.ToString().Replace(",", "."), true) == GetDoubleFromString(compareValue.ToString().Replace(",", "."), true))
            {
                return false;
            }
            else
            {
                // Statements are joined with " ; " so that the whole accumulated text can run as
                // one batch in HistoryInsertSqlQuery.
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";

                // The stored value, not compareValue, is what gets saved: it is the value that is
                // about to be replaced. It is saved with a dot as decimal separator.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES('" +
                "True', '" +
                EscapeHistoryValue(historyID) + "', '" +
                EscapeHistoryValue(columnName) + "', '" +
                EscapeHistoryValue(currentValue.Replace(",", ".")) + "')";

                return true;
            }
        }

        /// <summary>
        /// Same read-compare-append flow as HistoryAddFloat, for integer columns, writing to
        /// HistoryInt. The values are compared as text rather than as numbers.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            String currentValue = "";

            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = sqlConnection1;
                cmd.CommandType = CommandType.Text;
                String sqlString = "";
                sqlString = "SELECT " + columnName + " " +
                "FROM " + tableName + " " +
                "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(sqlString, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    currentValue = reader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Only compareValue is trimmed, so a stored "5" equals a given " 5 ", but "05" does
            // not equal "5". A missing row gives currentValue "", which equals only an empty or
            // all-blank compareValue.
            if (currentValue == compareValue.Trim())
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";

                // Records the stored value as text, quote-escaped, under the given historyID and
                // column name.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES('" +
                "True', '" +
                EscapeHistoryValue(historyID) + "', '" +
                EscapeHistoryValue(columnName) + "', '" +
                EscapeHistoryValue(currentValue) + "')";

                return true;
            }
        }

        /// <summary>
        /// Same flow for date columns, writing to HistoryDate; the stored value is parsed back from
        /// its string form with Convert.ToDateTime before comparing.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            // This initial value stays in place when no row matches tableID, and the comparison
            // below then runs against the current local time.
            DateTime currentValue = DateTime.Now;

            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = sqlConnection1;
                cmd.CommandType = CommandType.Text;
                String sqlString = "";
                sqlString = "SELECT " + columnName + " " +
                "FROM " + tableName + " " +
                "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(sqlString, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    // A NULL stored date records nothing; the return from inside try still runs
                    // the finally block, so the connection is closed.
                    if (reader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value is converted to text and parsed back with Convert.ToDateTime, so
                    // the parse depends on the current culture's date format.
                    currentValue = Convert.ToDateTime(reader[columnName].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // DateTime equality compares exact ticks, so a stored value that differs only in its
            // time of day still counts as a change.
            if (currentValue == compareValue)
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";

                // The date goes through ConvertToSqlDate rather than EscapeHistoryValue before it
                // is placed between the quotes.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES('" +
                "True', '" +
                EscapeHistoryValue(historyID) + "', '" +
                EscapeHistoryValue(columnName) + "', '" +
                ConvertToSqlDate(currentValue) + "')";

                return true;
            }
        }
        
        /// <summary>
        /// Same flow for text columns. The previous value is filed into one of several history
        /// tables chosen by its length, so each length band gets its own table.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            String currentValue = "";

            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = sqlConnection1;
                cmd.CommandType = CommandType.Text;
                String sqlString = "";
                sqlString = "SELECT " + columnName + " " +
                "FROM " + tableName + " " +
                "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(sqlString, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    currentValue = reader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // This is an exact, case-sensitive comparison with no trimming, so a change in letter
            // case or in trailing spaces is recorded.
            if (currentValue == compareValue)    // Om inte ändrad.
            {
                return false;
            }
            else
            {
                String nvarchartable = "";

                // Thresholds are checked from the largest down; for example, a 150-character value
                // fails the 2000 and 300 tests, passes >= 100 and goes to HistoryNvarchar300. A
                // value of 2000 or more characters goes to HistoryNvarchar4000, and an empty one
                // goes to HistoryNvarchar0.
                if (currentValue.Length >= 2000)
                    nvarchartable = "HistoryNvarchar4000";
                else if (currentValue.Length >= 300)
                    nvarchartable = "HistoryNvarchar2000";
                else if (currentValue.Length >= 100)
                    nvarchartable = "HistoryNvarchar300";
                else if (currentValue.Length >= 30)
                    nvarchartable = "HistoryNvarchar100";
                else if (currentValue.Length >= 1)
                    nvarchartable = "HistoryNvarchar30";
                else if (currentValue.Length == 0)
                    nvarchartable = "HistoryNvarchar0";
                else
                    return false;

                if (strHistorySqlQuery != "")
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";

                // The target table name comes from the chain above, so it is always one of its
                // fixed names; the values inside the quotes are escaped.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + nvarchartable + "] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES('" +
                "True', '" +
                EscapeHistoryValue(historyID) + "', '" +
                EscapeHistoryValue(columnName) + "', '" +
                EscapeHistoryValue(currentValue) + "')";

                return true;
            }
        }

        /// <summary>
        /// Same flow for bit columns, writing to HistoryBoolean; the stored text is parsed with
        /// Convert.ToBoolean before it is compared with the given bool.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            String currentValue = "";

            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = sqlConnection1;
                cmd.CommandType = CommandType.Text;
                String sqlString = "";
                sqlString = "SELECT " + columnName + " " +
                "FROM " + tableName + " " +
                "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(sqlString, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection1.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    // A bit column read through the reader converts to "True" or "False"; a
                    // missing row or a NULL leaves "".
                    currentValue = reader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // The empty check comes first so that Convert.ToBoolean never sees ""; a missing or
            // NULL value records nothing.
            if (currentValue == "" || Convert.ToBoolean(currentValue) == compareValue)
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";

                // Stores the previous value as the text "True" or "False" that was read from the
                // database.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES('" +
                "True', '" +
                EscapeHistoryValue(historyID) + "', '" +
                EscapeHistoryValue(columnName) + "', '" +
                EscapeHistoryValue(currentValue) + "')";

                return true;
            }
        }

        /// <summary>
        /// Sends every INSERT collected by the HistoryAdd* methods to the database in one command.
        /// Returns false when there is nothing to send or when a SqlException occurs, and true when
        /// the batch ran.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // A field that is empty or holds only white space counts as nothing to send, and no
            // connection is opened.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            else
            {
                SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
                sqlConnection1 = ConnectToDatabase(databaseConnection2);

                try
                {
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                    cmd.Connection = sqlConnection1;

                    cmd.CommandType = CommandType.Text;
                    // The batch text is already complete SQL with literal values, so no parameters
                    // are added to this command.
                    cmd.CommandText = strHistorySqlQuery;
                    
                    sqlConnection1.Open();
                    // ExecuteNonQuery runs all the " ; "-separated statements at once.
                    Int32 RecordsAffected = cmd.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException exSQL)
                {
                    // The error is shown and logged for the batch as a whole, so the message gives
                    // no way to tell which statement failed.
                    SqlExceptionError(exSQL);
                    return false;
                }
                finally
                {
                    // The batch is cleared on success and on failure alike, so a failed batch is
                    // not retried by a later call; the HistoryAdd* methods must run again to
                    // rebuild it.
                    strHistorySqlQuery = "";
                    sqlConnection1.Close();
                }
                // Reached only after ExecuteNonQuery completed without an exception.
                return true;
            }
        }
    }
}
