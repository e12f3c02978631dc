/*
 * Turns SQL Server exceptions into localized user messages, and records field-level change history
 * for database rows. SqlExceptionError picks a message from the exception number and the selected
 * language, can show it in an SQLError dialog, and always writes it to the error log. History
 * recording runs in steps. HistoryAdd inserts a History header row and returns its identity. The
 * HistoryAdd* methods then compare each column's stored value with a given value and append one
 * INSERT per difference to the shared strHistorySqlQuery. HistoryInsertSqlQuery runs that batch in
 * one command and empties the buffer.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class LogTransaction : Form
    {
        /// <summary>
        /// Builds a user-facing message for a SqlException, optionally shows it in a modal SQLError
        /// dialog, and logs it. It always returns false, so a caller can write "return
        /// SqlExceptionError(e);" inside a method that returns bool. Each text is chosen by
        /// selectedLanguage: "en", "no", "de" and "fi" each have their own string, and any other
        /// value, including an unset one, gets the Swedish text.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // ProcessStop runs before any message is built or shown, so it has already happened
            // when the modal dialog appears.
            ProcessStop();

            // message stays empty only when the permission branch finds neither an action nor a
            // table. That branch then falls back to the bare "no permission" text, so every path
            // leaves message non-empty.
            string message = "", actionString = "", tableString ="";

            // 15350: Could not connect to the database. This may be because an incorrect filename for the database has been specified.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                    message = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                else if (selectedLanguage == "no")
                    message = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                else if (selectedLanguage == "de")
                    message = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                else if (selectedLanguage == "fi")
                    message = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                else
                    message = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
            }
            // -2: SQL Server did not respond within the specified time
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                    message = "SQL Server did not respond within the specified time.";
                else if (selectedLanguage == "no")
                    message = "SQL Server reagerte ikke innen den angitte tiden.";
                else if (selectedLanguage == "de")
                    message = "SQL Server reagerede ikke inden for den angivne tid.";
                else if (selectedLanguage == "fi")
                    message = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                else
                    message = "SQL Server svarade inte inom angiven tid.";
            }
            else if (e.Number != 229 && e.Number != 230 && e.Number != 300)
            {
                // Error numbers 229, 230 and 300 skip this block and go to the final else, which
                // builds a permission message from the exception text. Every number not matched
                // below gets the generic "see the error log" message.
                if (e.Number == 4064)
                {
                    if (selectedLanguage == "en")
                        message = "Could not connect to database because login was denied.";
                    else if (selectedLanguage == "no")
                        message = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    else if (selectedLanguage == "de")
                        message = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    else if (selectedLanguage == "fi")
                        message = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    else
                        message = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
                // 262: No permission to the database.
                else if (e.Number == 262)
                {
                    if (selectedLanguage == "en")
                        message = "No permission to the database.";
                    else if (selectedLanguage == "no")
                        message = "Ingen tillatelse til databasen.";
                    else if (selectedLanguage == "de")
                        message = "Ingen tilladelse til databasen.";
                    else if (selectedLanguage == "fi")
                        message = "Tietokannasta ei ole lupaa.";
                    else
                        message = "Ingen behörighet till databasen.";
                }
                // 2: SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.
                else if (e.Number == 2)
                {
                    if (selectedLanguage == "en")
                        message = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    else if (selectedLanguage == "no")
                        message = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    else if (selectedLanguage == "de")
                        message = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    else if (selectedLanguage == "fi")
                        message = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    else
                        message = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
                // 911: The specified database does not exist. Make sure the correct name of the database is specified under database connection settings
                else if (e.Number == 911)
                {
                    if (selectedLanguage == "en")
                        message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    else if (selectedLanguage == "no")
                        message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "de")
                        message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "fi")
                        message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    else
                        message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
                // 1038: The specified database does not exist. Make sure the correct name of the database is specified under database connection settings
                else if (e.Number == 1038)
                {
                    // Number 1038 deliberately reuses the same texts as 911, so both show the
                    // "database does not exist" wording.
                    if (selectedLanguage == "en")
                        message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    else if (selectedLanguage == "no")
                        message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "de")
                        message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "fi")
                        message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    else
                        message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
                // 3201: The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.
                else if (e.Number == 3201)
                {
                    if (selectedLanguage == "en")
                        message = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    else if (selectedLanguage == "no")
                        message = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    else if (selectedLanguage == "de")
                        message = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    else if (selectedLanguage == "fi")
                        message = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    else
                        message = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
                // 15151: The SQL user lacks permission to perform the operation
                else if (e.Number == 15151)
                {
                    if (selectedLanguage == "en")
                        message = "The SQL user lacks permission to perform the operation.";
                    else if (selectedLanguage == "no")
                        message = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    else if (selectedLanguage == "de")
                        message = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    else if (selectedLanguage == "fi")
                        message = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    else
                        message = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
                // 8152: String or binary data would be truncated.
                else if (e.Number == 8152)
                {
                    // The text is reworded for users as "a text field contains too many
                    // characters" rather than repeating the server's truncation wording.
                    if (selectedLanguage == "en")
                        message = "A text field contains more characters than the allowed number of characters.";
                    else if (selectedLanguage == "no")
                        message = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    else if (selectedLanguage == "de")
                        message = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    else if (selectedLanguage == "fi")
                        message = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    else
                        message = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
                // Okänd SQL Exception Error
                else if (selectedLanguage == "en")
                    message = "An error occurred while connecting to the database. See the error log for more information.";
                else if (selectedLanguage == "no")
                    message = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                else if (selectedLanguage == "de")
                    message = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                else if (selectedLanguage == "fi")
                    message = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                else
                    message = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
            }
            else
            {
                // Permission branch: it scans e.Message for a known table name and a SQL verb, and
                // combines whatever it finds into a more specific message.
                actionString = "";
                tableString = "";
                // i counts positions alongside the foreach so the matched table's ShowName can be
                // read by index. It ends up pointing at the same element as t.
                short i = 0;
                foreach (MainDatabaseTables t in mainDatabaseTable)
                {
                    // This is a plain substring test against the raw message, and the first table
                    // in mainDatabaseTable whose Name appears wins. Because of the break, list
                    // order decides the result when several names occur in the text.
                    if (e.Message.Contains(t.Name))
                    {
                        tableString = mainDatabaseTable[i].ShowName;
                        break;
                    }
                    i += 1;
                }
                // The message is upper-cased so the verb test ignores case. Verbs are tried in the
                // order SELECT, UPDATE, INSERT, DELETE, and only the first match is used. For
                // example, a message containing both "select" and "delete" yields the select
                // wording.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                        actionString = "select";
                    else if (selectedLanguage == "no")
                        actionString = "hente";
                    else if (selectedLanguage == "de")
                        actionString = "hente";
                    else if (selectedLanguage == "fi")
                        actionString = "hakea";
                    else
                        actionString = "hämta";
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                        actionString = "update";
                    else if (selectedLanguage == "no")
                        actionString = "endre";
                    else if (selectedLanguage == "de")
                        actionString = "ændre";
                    else if (selectedLanguage == "fi")
                        actionString = "muuttaa";
                    else
                        actionString = "ändra";
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                        actionString = "insert";
                    else if (selectedLanguage == "no")
                        actionString = "sette inn";
                    else if (selectedLanguage == "de")
                        actionString = "indsætte";
                    else if (selectedLanguage == "fi")
                        actionString = "lisätä";
                    else
                        actionString = "sätta in";
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                        actionString = "delete";
                    else if (selectedLanguage == "no")
                        actionString = "slette";
                    else if (selectedLanguage == "de")
                        actionString = "slette";
                    else if (selectedLanguage == "fi")
                        actionString = "poistaa";
                    else
                        actionString = "ta bort";
                }

                // 1. The SQL user has no permission to perform the action on a known table
                if (actionString != "" && tableString != "")
                {
                    // Case with both parts found, e.g. English action "update" and table ShowName
                    // "Customers" give "The SQL user has no permission to update Customers".
                    if (selectedLanguage == "en")
                        message = "The SQL user has no permission to " + actionString + " " + tableString;
                    else if (selectedLanguage == "no")
                        message = "SQL-brukeren har ingen tillatelse til å " + actionString + " " + tableString;
                    else if (selectedLanguage == "de")
                        message = "SQL-brugeren har ingen tilladelse til å " + actionString + " " + tableString;
                    else if (selectedLanguage == "fi")
                        message = "SQL-käyttäjälle ei ole lupaa " + actionString + " " + tableString;
                    else
                        message = "SQL användaren saknar behörighet att " + actionString + " " + tableString;
                }
                // 2. The SQL user has no permission to select unknown object
                else if (actionString != "" && tableString == "")
                {
                    // Case with a verb found but no table name: the verb is followed by a fixed
                    // object text instead of a table name.
                    if (selectedLanguage == "en")
                        message = "The SQL user has no permission to " + actionString + " okänt object";
                    else if (selectedLanguage == "no")
                        message = "SQL-brukeren har ingen tillatelse til å " + actionString + " okänt object";
                    else if (selectedLanguage == "de")
                        message = "SQL-brugeren har ingen tilladelse til å " + actionString + " okänt object";
                    else if (selectedLanguage == "fi")
                        message = "SQL-käyttäjälle ei ole lupaa " + actionString + " okänt object";
                    else
                        message = "SQL användaren saknar behörighet att " + actionString + " okänt object";
                }
                // 3. The SQL user lacks permission to perform action for a known table
                else if (actionString == "" && tableString != "")
                {
                    // Case with a table found but no verb: a generic "perform action" wording is
                    // used with the table's display name.
                    if (selectedLanguage == "en")
                        message = "The SQL user lacks permission to perform action for " + tableString;
                    else if (selectedLanguage == "no")
                        message = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableString; 
                    else if (selectedLanguage == "de")
                        message = "SQL-bruger mangler tilladelse til at udføre handling for " + tableString; 
                    else if (selectedLanguage == "fi")
                        message = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableString; 
                    else
                        message = "SQL användaren saknar behörighet att utföra åtgärd för " + tableString;
                }

                // A detail message from one of the three cases above gets the "No permission to
                // the database." headline and a blank line put in front of it. When neither verb
                // nor table was found, message is still empty and the headline alone is used.
                if (message != "")
                {
                    if (selectedLanguage == "en")
                        message = "No permission to the database.\r\n\r\n" + message;
                    else if (selectedLanguage == "no")
                        message = "Ingen tillatelse til databasen.\r\n\r\n" + message;
                    else if (selectedLanguage == "de")
                        message = "Ingen tilladelse til databasen.\r\n\r\n" + message;
                    else if (selectedLanguage == "fi")
                        message = "Tietokannasta ei ole lupaa.\r\n\r\n" + message;
                    else
                        message = "Ingen behörighet till databasen.\r\n\r\n" + message;
                }
                else if (selectedLanguage == "en")
                    message = "No permission to the database.";
                else if (selectedLanguage == "no")
                    message = "Ingen tillatelse til databasen.";
                else if (selectedLanguage == "de")
                    message = "Ingen tilladelse til databasen.";
                else if (selectedLanguage == "fi")
                    message = "Tietokannasta ei ole lupaa.";
                else
                    message = "Ingen behörighet till databasen.";
            }
            // The dialog is shown only on request. Logging below happens in both cases, so
            // showMessage=false gives a silent, logged error.
            if (showMessage == true)
            {
                // Show form for error message.
                SQLError sQLError = new SQLError();
                // The form's scaling ratios and extras are copied to the dialog before it is
                // shown, so it can size itself to match this form.
                sQLError.autoScaleRatioX = autoScaleRatioX;
                sQLError.autoScaleRatioY = autoScaleRatioY;
                sQLError.autoScaleExtraX = autoScaleExtraX;
                sQLError.autoScaleExtraY = autoScaleExtraY;
                // The translated text goes in the label, and the raw "number: server message" goes
                // in the text box for technical detail.
                sQLError.labelMessage1.Text = message;
                sQLError.textBoxMessage.Text = e.Number + ": " + e.Message;
                // ShowDialog is modal: execution waits here until the user closes the dialog, and
                // only then is the entry logged.
                sQLError.ShowDialog();
            }

            DateTime currentDateTime = DateTime.Now;

            // The log entry stores the same translated message and raw "number: message" string
            // that the dialog shows, stamped with local time.
            SaveErrorLogEntry(currentDateTime, message, e.Number + ": " + e.Message);

            return false;
        }

        /// <summary>
        /// Shortcut used by all the data-access methods in this file: it always shows the dialog
        /// before logging.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Inserts one History header row (active, table name, row id, creation time, logged-in
        /// user) and returns its new identity as a string. On a SqlException the error is reported
        /// and "" is returned. "" also results if the reader returns no rows, so callers can check
        /// for an empty id before adding detail rows.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string historyID = "";

            // Insert history row into data table
            SqlConnection sqlConnection = new SqlConnection();
            // The connection comes unopened from ConnectToDatabase and is opened only inside the
            // try, so open failures are caught as SqlException too.
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                // INSERT
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection;
                sqlCommand3.CommandType = CommandType.Text;
                string sqlInsert = "";
                // The INSERT and the identity SELECT run in the same batch on one connection. That
                // lets @@identity return the id generated by this insert, aliased IdentityNo8 for
                // reading below.
                sqlInsert = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True" + "', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                // The command text has no format placeholders, so string.Format with Name leaves
                // it unchanged.
                sqlCommand3.CommandText = string.Format(sqlInsert, Name);
                // Null arguments are sent as empty strings, because AddWithValue with a null value
                // would not send the parameter.
                sqlCommand3.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand3.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand3.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                sqlCommand3.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                // The batch's first result set is the row count of the INSERT, which produces no
                // rows, so the reader starts on the identity SELECT's single row.
                SqlDataReader dataReader3 = sqlCommand3.ExecuteReader();
                if (dataReader3.HasRows == true)
                {
                    dataReader3.Read();
                    // The identity is converted to text, e.g. 1234 becomes "1234". The detail
                    // methods later embed that text in their INSERT statements.
                    historyID = dataReader3["IdentityNo8"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                // The connection is closed on every path, including the early return from the
                // catch.
                sqlConnection.Close();
            }

            return historyID;
        }

        /// <summary>
        /// Reads the column's stored value for the row and compares it numerically with
        /// compareValue. It appends a HistoryFloat INSERT holding the stored value only when they
        /// differ, and returns true when a row was queued. Nothing is executed here;
        /// HistoryInsertSqlQuery runs the batch later. dateTime is not used.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            // Load data from data table
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            string currentValue = "";

            try
            {
                // SELECT
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection;
                sqlCommand3.CommandType = CommandType.Text;
                string sqlSelect = "";
                // The row is found by a key column named after the table plus "ID", so table
                // "Invoice" is looked up by InvoiceID. Table and column names are put directly
                // into the SQL text, and only the id is a parameter.
                sqlSelect = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand3.CommandText = string.Format(sqlSelect, Name);
                sqlCommand3.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                SqlDataReader dataReader3 = sqlCommand3.ExecuteReader();
                if (dataReader3.HasRows == true)
                {
                    dataReader3.Read();
                    // If no row matches, currentValue stays "" and is compared as such below.
                    currentValue = dataReader3[columnName].ToString();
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

            // Commas become dots on both sides before parsing, so "12,5" and "12.5" both compare
            // as 12.5 and queue nothing. Only a real numeric difference, e.g. 12.5 against 13,
            // queues a row.
            if (GetDoubleFromString(currentValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
                return false;
            else
            {
                // The " ; " separator goes only between statements, so the buffer never starts
                // with a semicolon.
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // The value stored is what the table held when this ran, with commas turned into
                // dots, e.g. "12,5" is stored as '12.5'. To capture the old value, this must
                // therefore run before the row itself is updated.
                strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + currentValue.Replace(",", ".") + "')";
                return true;
            }
        }

        /// <summary>
        /// Same read-compare-queue pattern as HistoryAddFloat, but the comparison is on text and
        /// the result goes to HistoryInt. dateTime is not used.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            // Load data from data table
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            string currentValue = "";

            try
            {
                // SELECT
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection;
                sqlCommand3.CommandType = CommandType.Text;
                string sqlSelect = "";
                sqlSelect = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand3.CommandText = string.Format(sqlSelect, Name);
                sqlCommand3.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                SqlDataReader dataReader3 = sqlCommand3.ExecuteReader();
                if (dataReader3.HasRows == true)
                {
                    dataReader3.Read();
                    currentValue = dataReader3[columnName].ToString();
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

            // Only compareValue is trimmed, so a stored "5" matches a passed "5 ". An empty stored
            // value from a missing row differs from any non-empty compareValue.
            if (currentValue == compareValue.Trim())
                return false;
            else
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // The stored value is inserted as returned by ToString, with no number conversion.
                strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + currentValue + "')";
                return true;
            }
        }

        /// <summary>
        /// Date variant of the same pattern. It queues a HistoryDate row when the stored date
        /// differs from compareValue. dateTime is not used.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            // Load data from data table
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            DateTime currentValue = DateTime.Now;

            try
            {
                // SELECT
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection;
                sqlCommand3.CommandType = CommandType.Text;
                string sqlSelect = "";
                sqlSelect = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand3.CommandText = string.Format(sqlSelect, Name);
                sqlCommand3.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                SqlDataReader dataReader3 = sqlCommand3.ExecuteReader();
                if (dataReader3.HasRows == true)
                {
                    dataReader3.Read();
                    // A NULL in the column returns false before any comparison, so no history row
                    // is queued for a date that was never set.
                    if (dataReader3[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value goes through its string form and is parsed back with the current
                    // culture's settings.
                    currentValue = Convert.ToDateTime(dataReader3[columnName].ToString());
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

            // This is an exact DateTime comparison, so a change in the time of day also counts as
            // a difference.
            if (currentValue == compareValue)
                return false;
            else
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // ConvertToSqlDate formats the stored date for the SQL literal.
                strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(currentValue) + "')";
                return true;
            }
        }

        /// <summary>
        /// Text variant. It compares the stored and given strings exactly, with no trimming, and on
        /// a difference it queues the stored text into a table chosen by the text's length.
        /// dateTime is not used.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            // Load data from data table
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            string currentValue = "";
            string insertTable = "";

            try
            {
                // SELECT
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection;
                sqlCommand3.CommandType = CommandType.Text;
                string sqlSelect = "";
                sqlSelect = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand3.CommandText = string.Format(sqlSelect, Name);
                sqlCommand3.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                SqlDataReader dataReader3 = sqlCommand3.ExecuteReader();
                if (dataReader3.HasRows == true)
                {
                    dataReader3.Read();
                    currentValue = dataReader3[columnName].ToString();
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

            if (currentValue == compareValue)
                return false;
            else
            {
                // Length bands, with the lower bound included: 0 goes to HistoryNvarchar0, 1–29 to
                // 30, 30–99 to 100, 100–299 to 300, 300–1999 to 2000, and 2000 and up to 4000. For
                // example, a 250-character value goes to HistoryNvarchar300, and exactly 2000
                // characters goes to HistoryNvarchar4000.
                if (currentValue.Length >= 2000)
                    insertTable = "HistoryNvarchar4000";
                else if (currentValue.Length >= 300)
                    insertTable = "HistoryNvarchar2000";
                else if (currentValue.Length >= 100)
                    insertTable = "HistoryNvarchar300";
                else if (currentValue.Length >= 30)
                    insertTable = "HistoryNvarchar100";
                else if (currentValue.Length >= 1)
                    insertTable = "HistoryNvarchar30";
                else if (currentValue.Length == 0)
                    insertTable = "HistoryNvarchar0";
                else
                    return false;

                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // Single quotes are doubled so text such as O'Brien is stored as 'O''Brien' inside
                // the literal. This is the only history method that escapes its value.
                strHistorySqlQuery += "INSERT INTO [" + insertTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + currentValue.Replace("'", "''") + "')";
                return true;
            }
        }

        /// <summary>
        /// Boolean variant of the same pattern. It queues a HistoryBoolean row when the stored flag
        /// differs from compareValue. dateTime is not used.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            // Load data from data table
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            string currentValue = "";

            try
            {
                // SELECT
                SqlCommand sqlCommand3 = new SqlCommand();
                sqlCommand3.Connection = sqlConnection;
                sqlCommand3.CommandType = CommandType.Text;
                string sqlSelect = "";
                sqlSelect = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand3.CommandText = string.Format(sqlSelect, Name);
                sqlCommand3.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnection.Open();
                SqlDataReader dataReader3 = sqlCommand3.ExecuteReader();
                if (dataReader3.HasRows == true)
                {
                    dataReader3.Read();
                    // A bit column reads back as "True" or "False", and NULL or a missing row
                    // leaves "".
                    currentValue = dataReader3[columnName].ToString();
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

            // An empty stored value returns false before Convert.ToBoolean, so NULL or a missing
            // row never queues anything. For example, stored "True" with compareValue false queues
            // a row holding 'True'.
            if (currentValue == "" || Convert.ToBoolean(currentValue) == compareValue)
                return false;
            else
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // The stored value is inserted as its text, "True" or "False".
                strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + currentValue + "')";
                return true;
            }
        }

        /// <summary>
        /// Runs every statement queued in strHistorySqlQuery as one command, and empties the
        /// buffer. It returns false when there is nothing to run or the batch fails, and true
        /// otherwise. It is the last step after HistoryAdd and the HistoryAdd* calls for one
        /// change.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // A blank or whitespace-only buffer returns before any connection is made.
            if (strHistorySqlQuery.Trim() == "")
                return false;

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // All queued INSERTs separated by " ; " go to the server as one batch.
                sqlCommand.CommandText = strHistorySqlQuery;

                sqlConnection.Open();
                int sqlInsertHistory = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return false;
            }
            finally
            {
                // The buffer is cleared in finally, so it is emptied after a failure as well. A
                // failed batch is therefore not retried by a later call, and the next change
                // starts from an empty buffer.
                strHistorySqlQuery = "";
                sqlConnection.Close();
            }

            // True means the batch ran without a SqlException. The affected row count is not
            // checked.
            return true;
        }
    }
}
