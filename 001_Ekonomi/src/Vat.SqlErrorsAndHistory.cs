/*
 * Turns SQL Server exceptions into localized messages, optionally shows them in a dialog, always
 * writes them to the error log, and records column-level change history for database rows.
 * HistoryAdd inserts a History row and returns its identity. The typed HistoryAdd* methods each
 * read one column's stored value for a row and compare it with a given value. When the two differ,
 * they append an INSERT of the stored value into a type-specific history table to the shared
 * strHistorySqlQuery buffer. HistoryInsertSqlQuery sends that buffer as one batch and empties it,
 * and every method here reports a caught SqlException through SqlExceptionError.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Net.NetworkInformation;
using System.Media;

namespace Ekonomi
{
    public partial class Vat : Form
    {
        /// <summary>
        /// Picks a message by e.Number and by the selectedLanguage code. "en", "no", "de" and "fi"
        /// each have their own text, and any other value, including an empty one, falls through to
        /// the Swedish text. The result is always false, and the entry is logged whatever
        /// showMessage is; showMessage only decides whether a dialog appears first.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // ProcessStop is called first on every path, before any text is built or any dialog
            // opens.
            ProcessStop();
            string strErrorText = "";
            // Numbers matched by none of the branches below reach the final else and get the
            // generic connection-error text that points to the error log.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en") strErrorText = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                else if (selectedLanguage == "no") strErrorText = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                else if (selectedLanguage == "de") strErrorText = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                else if (selectedLanguage == "fi") strErrorText = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                else strErrorText = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en") strErrorText = "SQL Server did not respond within the specified time.";
                else if (selectedLanguage == "no") strErrorText = "SQL Server reagerte ikke innen den angitte tiden.";
                else if (selectedLanguage == "de") strErrorText = "SQL Server reagerede ikke inden for den angivne tid.";
                else if (selectedLanguage == "fi") strErrorText = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                else strErrorText = "SQL Server svarade inte inom angiven tid.";
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                string strErrorObject = "";
                string action = "";
                // The first entry in mainDatabaseTable whose Name occurs anywhere in the message
                // wins, and its ShowName is reported. When one table name contains another, list
                // order decides which is shown. If nothing matches, strErrorObject stays empty.
                foreach (MainDatabaseTables item in mainDatabaseTable)
                {
                    if (e.Message.Contains(item.Name))
                    {
                        strErrorObject = item.ShowName;
                        break;
                    }
                }
                // Keywords are tested on an upper-cased copy in the fixed order SELECT, UPDATE,
                // INSERT, DELETE, so a message mentioning both SELECT and DELETE is reported as a
                // select. The verbs are localized so they fit into the sentence built below.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en") action = "select";
                    else if (selectedLanguage == "no") action = "hente";
                    else if (selectedLanguage == "de") action = "hente";
                    else if (selectedLanguage == "fi") action = "hakea";
                    else action = "hämta";
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en") action = "update";
                    else if (selectedLanguage == "no") action = "endre";
                    else if (selectedLanguage == "de") action = "ændre";
                    else if (selectedLanguage == "fi") action = "muuttaa";
                    else action = "ändra";
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en") action = "insert";
                    else if (selectedLanguage == "no") action = "sette inn";
                    else if (selectedLanguage == "de") action = "indsætte";
                    else if (selectedLanguage == "fi") action = "lisätä";
                    else action = "sätta in";
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en") action = "delete";
                    else if (selectedLanguage == "no") action = "slette";
                    else if (selectedLanguage == "de") action = "slette";
                    else if (selectedLanguage == "fi") action = "poistaa";
                    else action = "ta bort";
                }
                // Three combinations give a detail sentence: both parts found, only the verb found
                // (the object is then a fixed placeholder text), or only the object found.
                // Example: action "update" and a ShowName of "X" in English give "The SQL user has
                // no permission to update X".
                if (action != "" && strErrorObject != "")
                {
                    if (selectedLanguage == "en") strErrorText = "The SQL user has no permission to " + action + " " + strErrorObject;
                    else if (selectedLanguage == "no") strErrorText = "SQL-brukeren har ingen tillatelse til å " + action + " " + strErrorObject;
                    else if (selectedLanguage == "de") strErrorText = "SQL-brugeren har ingen tilladelse til å " + action + " " + strErrorObject;
                    else if (selectedLanguage == "fi") strErrorText = "SQL-käyttäjälle ei ole lupaa " + action + " " + strErrorObject;
                    else strErrorText = "SQL användaren saknar behörighet att " + action + " " + strErrorObject;
                }
                else if (action != "" && strErrorObject == "")
                {
                    if (selectedLanguage == "en") strErrorText = "The SQL user has no permission to " + action + " okänt object";
                    else if (selectedLanguage == "no") strErrorText = "SQL-brukeren har ingen tillatelse til å " + action + " okänt object";
                    else if (selectedLanguage == "de") strErrorText = "SQL-brugeren har ingen tilladelse til å " + action + " okänt object";
                    else if (selectedLanguage == "fi") strErrorText = "SQL-käyttäjälle ei ole lupaa " + action + " okänt object";
                    else strErrorText = "SQL användaren saknar behörighet att " + action + " okänt object";
                }
                else if (action == "" && strErrorObject != "")
                {
                    if (selectedLanguage == "en") strErrorText = "The SQL user lacks permission to perform action for " + strErrorObject;
                    else if (selectedLanguage == "no") strErrorText = "SQL-brukeren mangler tillatelse til å utføre handling for " + strErrorObject;
                    else if (selectedLanguage == "de") strErrorText = "SQL-bruger mangler tilladelse til at udføre handling for " + strErrorObject;
                    else if (selectedLanguage == "fi") strErrorText = "SQL-käyttäjälle ei ole oikeutta toimia: " + strErrorObject;
                    else strErrorText = "SQL användaren saknar behörighet att utföra åtgärd för " + strErrorObject;
                }
                else if (action == "" && strErrorObject != "") strErrorText = "";
                // A detail sentence is placed under a heading line and a blank line; when neither
                // part was found, the heading alone is the message. Continuing the example, the
                // English text is "No permission to the database." followed by two line breaks and
                // "The SQL user has no permission to update X".
                if (strErrorText != "")
                {
                    if (selectedLanguage == "en") strErrorText = "No permission to the database.\r\n\r\n" + strErrorText;
                    else if (selectedLanguage == "no") strErrorText = "Ingen tillatelse til databasen.\r\n\r\n" + strErrorText;
                    else if (selectedLanguage == "de") strErrorText = "Ingen tilladelse til databasen.\r\n\r\n" + strErrorText;
                    else if (selectedLanguage == "fi") strErrorText = "Tietokannasta ei ole lupaa.\r\n\r\n" + strErrorText;
                    else strErrorText = "Ingen behörighet till databasen.\r\n\r\n" + strErrorText;
                }
                else
                {
                    if (selectedLanguage == "en") strErrorText = "No permission to the database.";
                    else if (selectedLanguage == "no") strErrorText = "Ingen tillatelse til databasen.";
                    else if (selectedLanguage == "de") strErrorText = "Ingen tilladelse til databasen.";
                    else if (selectedLanguage == "fi") strErrorText = "Tietokannasta ei ole lupaa.";
                    else strErrorText = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en") strErrorText = "Could not connect to database because login was denied.";
                else if (selectedLanguage == "no") strErrorText = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                else if (selectedLanguage == "de") strErrorText = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                else if (selectedLanguage == "fi") strErrorText = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                else strErrorText = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
            }
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en") strErrorText = "No permission to the database.";
                else if (selectedLanguage == "no") strErrorText = "Ingen tillatelse til databasen.";
                else if (selectedLanguage == "de") strErrorText = "Ingen tilladelse til databasen.";
                else if (selectedLanguage == "fi") strErrorText = "Tietokannasta ei ole lupaa.";
                else strErrorText = "Ingen behörighet till databasen.";
            }
            else if (e.Number == 2) // kastes hvis databasen er frakoblet i SQL Server, eller feil informasjon om database er registrert i programmet
            {
                if (selectedLanguage == "en") strErrorText = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                else if (selectedLanguage == "no") strErrorText = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                else if (selectedLanguage == "de") strErrorText = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                else if (selectedLanguage == "fi") strErrorText = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                else strErrorText = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
            }
            else if (e.Number == 911)
            {
                if (selectedLanguage == "en") strErrorText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no") strErrorText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de") strErrorText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi") strErrorText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else strErrorText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en") strErrorText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no") strErrorText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de") strErrorText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi") strErrorText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else strErrorText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en") strErrorText = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                else if (selectedLanguage == "no") strErrorText = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                else if (selectedLanguage == "de") strErrorText = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                else if (selectedLanguage == "fi") strErrorText = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                else strErrorText = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
            }
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en") strErrorText = "The SQL user lacks permission to perform the operation.";
                else if (selectedLanguage == "no") strErrorText = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                else if (selectedLanguage == "de") strErrorText = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                else if (selectedLanguage == "fi") strErrorText = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                else strErrorText = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
            }
            else if (e.Number == 8152)  // kastes hvis tekst er lengre enn spesifisert lengde for feltet i databasen
            {
                if (selectedLanguage == "en") strErrorText = "A text field contains more characters than the allowed number of characters.";
                else if (selectedLanguage == "no") strErrorText = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                else if (selectedLanguage == "de") strErrorText = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                else if (selectedLanguage == "fi") strErrorText = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                else strErrorText = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
            }
            else
            {
                if (selectedLanguage == "en") strErrorText = "An error occurred while connecting to the database. See the error log for more information.";
                else if (selectedLanguage == "no") strErrorText = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                else if (selectedLanguage == "de") strErrorText = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                else if (selectedLanguage == "fi") strErrorText = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                else strErrorText = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
            }
            // The dialog takes this form's four scaling values before it is shown. It displays the
            // localized text above the raw "number: message" detail. ShowDialog blocks until the
            // user closes it, so the log entry below is written only after that.
            if (showMessage == true)
            {
                SQLError formSQLError = new SQLError();
                formSQLError.autoScaleRatioX = autoScaleRatioX;
                formSQLError.autoScaleRatioY = autoScaleRatioY;
                formSQLError.autoScaleExtraX = autoScaleExtraX;
                formSQLError.autoScaleExtraY = autoScaleExtraY;
                formSQLError.labelMessage1.Text = strErrorText;
                formSQLError.textBoxMessage.Text = Convert.ToString(e.Number) + ": " + e.Message;
                formSQLError.ShowDialog();
            }
            // The log entry is written whether or not the dialog was shown. It pairs the localized
            // text with the same "number: message" string, for example "-2: " followed by the
            // server's own message text.
            DateTime dateTimeNow = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, strErrorText, Convert.ToString(e.Number) + ": " + e.Message);
            return false;
        }
        /// <summary>
        /// Overload that always shows the dialog; every history method in this file reports its
        /// SqlException through this one.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }
        /// <summary>
        /// Inserts one active History row for the given table name and row ID, stamped with
        /// dateTime and the logged-in user's UserName, and returns the new row's identity as text.
        /// The typed HistoryAdd* methods take this value as historyID, so it has to be obtained
        /// first. The result is an empty string when the insert throws a SqlException (after the
        /// dialog) or when no row comes back.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string historyID = "";
            // The SqlConnection created here is replaced at once by the one ConnectToDatabase
            // returns. The finally block closes that connection on every path, including the early
            // return in catch.
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                string strSelectSql = "";
                // The INSERT and the identity query run as one batch on the same connection, so
                // the new identity comes back in the same round trip under the alias IdentityNo8
                // that is read below. Null arguments are bound as empty strings.
                strSelectSql = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                myCommand2.CommandText = String.Format(strSelectSql,this.Name);
                myCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                myCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myConnection2.Open();
                SqlDataReader readerSql2 = myCommand2.ExecuteReader();
                // Only the first row is read; if there is none, historyID stays empty and that
                // empty string is returned.
                if (readerSql2.HasRows)
                {
                    {
                        readerSql2.Read();
                        historyID = readerSql2["IdentityNo8"].ToString();
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                myConnection2.Close();
            }
            return historyID;
        }
        /// <summary>
        /// Reads columnName from the row whose key equals tableID. If that stored value differs
        /// numerically from compareValue, it queues an insert of the stored value into
        /// HistoryFloat. Returns true when something was queued, and false when the values match or
        /// the read failed. Because it records what is stored now, it has to run before the row is
        /// overwritten if the old value is to be kept.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            string strFromTable = "";
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                string strSelectSql = "";
                // Table and column names are concatenated into the statement, and the key column
                // is the table name followed by "ID". For example, tableName "Account" gives WHERE
                // AccountID = @TableID; only the row ID is a parameter.
                strSelectSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                myCommand2.CommandText = String.Format(strSelectSql, this.Name);
                myCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection2.Open();
                SqlDataReader readerSql2 = myCommand2.ExecuteReader();
                // If no row matches, strFromTable stays empty, and the comparison below runs
                // against that empty text.
                if (readerSql2.HasRows)
                {
                    {
                        readerSql2.Read();
                        strFromTable = readerSql2[columnName].ToString();
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return false;
            }
            finally
            {
                // The connection is closed before comparing and queuing, so the work below does
                // not touch the database.
                myConnection2.Close();
            }
            // Commas become dots on both sides before GetDoubleFromString, so a stored "12,5" and
            // an entered "12.5" go through the same conversion and count as equal.
            if (GetDoubleFromString(strFromTable.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }
            // Queued statements are separated by " ; " so that HistoryInsertSqlQuery can send them
            // as one batch.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The stored value is written with dots as decimal marks and with single quotes
            // doubled for the SQL literal. Braces are doubled because the whole buffer is later
            // passed through String.Format, which turns {{ and }} back into single braces.
            // historyID and columnName are inserted as text as they are.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + strFromTable.Replace(",", ".").Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
            return true;
        }
        /// <summary>
        /// Same read, compare and queue pattern as HistoryAddFloat, but it writes to HistoryInt and
        /// compares text instead of numbers.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            string strFromTable = "";
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                string strSelectSql = "";
                strSelectSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                myCommand2.CommandText = String.Format(strSelectSql, this.Name);
                myCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection2.Open();
                SqlDataReader readerSql2 = myCommand2.ExecuteReader();
                if (readerSql2.HasRows)
                {
                    {
                        readerSql2.Read();
                        strFromTable = readerSql2[columnName].ToString();
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return false;
            }
            finally
            {
                myConnection2.Close();
            }
            // Only compareValue is trimmed: a stored "5" matches " 5 " but not "05", because no
            // number parsing happens. An empty stored value (no row, or a NULL column) matches
            // only an empty or blank compareValue.
            if (strFromTable == compareValue.Trim())
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // Quotes and braces are escaped as in HistoryAddFloat; no comma conversion is applied
            // here.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + strFromTable.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
            return true;
        }
        /// <summary>
        /// Date variant of the pattern, queuing into HistoryDate. A NULL stored value returns false
        /// at once, so nothing is recorded for a column that was empty.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            // DateTime.Now is only the starting value; it is kept only when the query returns no
            // row.
            DateTime dateTimeFromTable = DateTime.Now;
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                string strSelectSql = "";
                strSelectSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                myCommand2.CommandText = String.Format(strSelectSql, this.Name);
                myCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection2.Open();
                SqlDataReader readerSql2 = myCommand2.ExecuteReader();
                if (readerSql2.HasRows)
                {
                    {
                        readerSql2.Read();
                        // The NULL check comes before the conversion below, because
                        // Convert.ToDateTime rejects the empty text a NULL would give. The return
                        // inside try still passes through finally, so the connection is closed.
                        if (readerSql2[columnName] == DBNull.Value)
                        {
                                return false;
                        }
                        dateTimeFromTable = Convert.ToDateTime(readerSql2[columnName].ToString());
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return false;
            }
            finally
            {
                myConnection2.Close();
            }
            // Equality is on the full DateTime value, so two values on the same day with different
            // times count as different and are recorded.
            if (dateTimeFromTable == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // Unlike the text variants, the date goes through ConvertToSqlDate instead of quote
            // and brace escaping.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(dateTimeFromTable) + "')";
            return true;
        }
        /// <summary>
        /// Text variant: it picks one of several HistoryNvarchar tables by the length of the stored
        /// value and then queues the insert. The comparison is exact and case-sensitive, with no
        /// trimming on either side.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            string strFromTable = "";
            string strHistoryTable = "";
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                string strSelectSql = "";
                strSelectSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                myCommand2.CommandText = String.Format(strSelectSql, this.Name);
                myCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection2.Open();
                SqlDataReader readerSql2 = myCommand2.ExecuteReader();
                if (readerSql2.HasRows)
                {
                    {
                        readerSql2.Read();
                        strFromTable = readerSql2[columnName].ToString();
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return false;
            }
            finally
            {
                myConnection2.Close();
            }
            if (strFromTable == compareValue)
            {
                return false;
            }
            // Thresholds are checked from the longest down. Values of 2000 or more characters go
            // to HistoryNvarchar4000, 300 to 1999 to HistoryNvarchar2000, 100 to 299 to
            // HistoryNvarchar300, 30 to 99 to HistoryNvarchar100, 1 to 29 to HistoryNvarchar30,
            // and an empty value to HistoryNvarchar0. Example: a 150-character value fails the
            // first two tests and lands in HistoryNvarchar300.
            if (strFromTable.Length >= 2000)
            {
                strHistoryTable = "HistoryNvarchar4000";
            }
            else if (strFromTable.Length >= 300)
            {
                strHistoryTable = "HistoryNvarchar2000";
            }
            else if (strFromTable.Length >= 100)
            {
                strHistoryTable = "HistoryNvarchar300";
            }
            else if (strFromTable.Length >= 30)
            {
                strHistoryTable = "HistoryNvarchar100";
            }
            else if (strFromTable.Length >= 1)
            {
                strHistoryTable = "HistoryNvarchar30";
            }
            else if (strFromTable.Length == 0)
            {
                strHistoryTable = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The chosen table name is bracketed into the statement. The value is escaped as in
            // the other text variants, with quotes doubled for SQL and braces doubled for the
            // later String.Format.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + strHistoryTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + strFromTable.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
            return true;
        }
        /// <summary>
        /// Boolean variant queuing into HistoryBoolean. The stored text is parsed with
        /// Convert.ToBoolean before it is compared with compareValue.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            string strFromTable = "";
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                string strSelectSql = "";
                strSelectSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                myCommand2.CommandText = String.Format(strSelectSql, this.Name);
                myCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection2.Open();
                SqlDataReader readerSql2 = myCommand2.ExecuteReader();
                if (readerSql2.HasRows)
                {
                    {
                        readerSql2.Read();
                        strFromTable = readerSql2[columnName].ToString();
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return false;
            }
            finally
            {
                myConnection2.Close();
            }
            // The empty check comes first, and || short-circuits, so a missing row or a NULL
            // column returns false before Convert.ToBoolean sees the empty string, which it would
            // reject. Example: a stored "True" and a compareValue of false differ, so "True" is
            // queued.
            if (strFromTable == "" || Convert.ToBoolean(strFromTable) == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + strFromTable.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
            return true;
        }
        /// <summary>
        /// Sends everything queued in strHistorySqlQuery as a single command and reports whether it
        /// ran. A buffer that is empty or only whitespace returns false without opening a
        /// connection.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            if (strHistorySqlQuery.Trim() == "") return false;
            SqlConnection myConnection2 = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection2;
                myCommand2.CommandType = CommandType.Text;
                // String.Format with this.Name reverses the brace doubling done when values were
                // queued, so a stored "{a}" reaches the database as "{a}".
                myCommand2.CommandText = String.Format(strHistorySqlQuery, this.Name);
                myConnection2.Open();
                int i = myCommand2.ExecuteNonQuery();
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return false;
            }
            finally
            {
                // The buffer is cleared in finally, so after a failed batch the queued inserts are
                // dropped rather than kept for another attempt. The next queuing method then
                // starts a fresh batch with no leading separator.
                strHistorySqlQuery = "";
                myConnection2.Close();
            }
            return true;
        }
    }
}
