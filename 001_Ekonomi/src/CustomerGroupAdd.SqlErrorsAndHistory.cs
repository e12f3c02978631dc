/*
 * Turns a SqlException into a message for the user in the selected language, can show it in an
 * SQLError dialog, and always writes it to the error log. The rest of the file records field-level
 * change history in three steps. HistoryAdd inserts a header row in History and returns its
 * identity. The typed HistoryAdd* methods read the stored value of one column, compare it with a
 * given value and, when they differ, append an INSERT for a type-specific history table to the
 * shared strHistorySqlQuery buffer. HistoryInsertSqlQuery then runs the whole buffer as one batch
 * and empties it. Every method opens its own connection from databaseConnection2. Because the
 * value recorded is the one stored at call time, the HistoryAdd* calls must run before the row
 * itself is changed, or they will find nothing to record.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroupAdd : Form
    {
        #region Connection

        /// <summary>
        /// Chooses one message by e.Number and, inside each case, one language by exact string
        /// comparison of selectedLanguage with "en", "no", "de" or "fi". Any other value, including
        /// an empty or upper-case one, falls through to the Swedish text. The method returns false
        /// on every path, so a catch block can pass the result straight on as its own failure
        /// result. The boolean showMessage decides only whether the dialog appears; the log entry
        /// is written either way.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            bool defaultReturn = true;

            // This runs before any message is built or shown, so it is reached even when
            // showMessage is false.
            ProcessStop();

            // Empty strings act as "not found" markers for the message text and the table name;
            // the permission case below branches on exactly these two emptiness checks.
            string tmpErrorMessage = "";
            string tmpTableName = "";

            short i;

            // Felmeddelande: Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                else
                    tmpErrorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
            }

            // Felmeddelande: SQL Server svarade inte inom angiven tid.
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "SQL Server did not respond within the specified time.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                else
                    tmpErrorMessage = "SQL Server svarade inte inom angiven tid.";
            }

            // Ingen behörighet till databasen.
            else if ((e.Number == 230) || (e.Number == 229) || (e.Number == 300))
            {
                // Builds the permission message in four steps: find the affected table, find the
                // kind of statement, combine the two, then add a heading line. Each step may find
                // nothing and still leave a usable text.
                tmpTableName = "";

                // Takes the first entry in mainDatabaseTable whose Name occurs anywhere in the
                // server message and shows its ShowName instead. Matching is a plain substring
                // test, so order matters. If one Name is contained in a later one, the earlier,
                // shorter entry wins. For example, "Customer" listed before "CustomerGroup" would
                // match a message about CustomerGroup.
                for (i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (e.Message.Contains(mainDatabaseTable[i].Name) == true)
                    {
                        tmpTableName = mainDatabaseTable[i].ShowName; break;
                    }
                }

                // The message is upper-cased so the keyword is found in any casing. The checks run
                // in the order SELECT, UPDATE, INSERT, DELETE, and the first keyword present wins.
                // A message that mentions both SELECT and DELETE is therefore reported as a
                // select.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "select";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "hente";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "hente";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "hakea";
                    else
                        tmpErrorMessage = "hämta";
                }

                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "update";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "endre";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "ændre";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "muuttaa";
                    else
                        tmpErrorMessage = "ändra";
                }

                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "insert";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "sette inn";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "indsætte";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "lisätä";
                    else
                        tmpErrorMessage = "sätta in";
                }

                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "delete";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "slette";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "slette";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "poistaa";
                    else
                        tmpErrorMessage = "ta bort";
                }

                // Three combinations are handled here. With a verb and a table the text is "no
                // permission to <verb> <table>"; with a verb only, the table part is replaced by a
                // fixed text; with a table only, a generic action wording is used. With neither,
                // tmpErrorMessage stays empty and only the heading below is shown.
                if ((tmpErrorMessage != "") && (tmpTableName != ""))
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "The SQL user has no permission to " + tmpErrorMessage + " " + tmpTableName + "";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "SQL-brukeren har ingen tillatelse til å " + tmpErrorMessage + " " + tmpTableName + "";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "SQL-brugeren har ingen tilladelse til å " + tmpErrorMessage + " " + tmpTableName + "";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "SQL-käyttäjälle ei ole lupaa " + tmpErrorMessage + " " + tmpTableName + "";
                    else
                        tmpErrorMessage = "SQL användaren saknar behörighet att " + tmpErrorMessage + " " + tmpTableName + "";
                }
                else if ((tmpErrorMessage != "") && (tmpTableName == ""))
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "The SQL user has no permission to " + tmpErrorMessage + " okänt object";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "SQL-brukeren har ingen tillatelse til å " + tmpErrorMessage + " okänt object";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "SQL-brugeren har ingen tilladelse til å " + tmpErrorMessage + " okänt object";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "SQL-käyttäjälle ei ole lupaa " + tmpErrorMessage + " okänt object";
                    else
                        tmpErrorMessage = "SQL användaren saknar behörighet att " + tmpErrorMessage + " okänt object";
                }
                else if ((tmpErrorMessage == "") && (tmpTableName != ""))
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "The SQL user lacks permission to perform action for " + tmpTableName + "";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + tmpTableName + "";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + tmpTableName + "";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + tmpTableName + "";
                    else
                        tmpErrorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + tmpTableName + "";
                }

                // Puts a heading line and a blank line in front of whatever detail was found. For
                // example, a denied SELECT on a known table gives the heading, an empty line and
                // "The SQL user has no permission to select <ShowName>".
                if (tmpErrorMessage != "")
                {
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "No permission to the database.\r\n\r\n" + tmpErrorMessage + "";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "Ingen tillatelse til databasen.\r\n\r\n" + tmpErrorMessage + "";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "Ingen tilladelse til databasen.\r\n\r\n" + tmpErrorMessage + "";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + tmpErrorMessage + "";
                    else
                        tmpErrorMessage = "Ingen behörighet till databasen.\r\n\r\n" + tmpErrorMessage + "";
                }
                else
                {
                    // No verb and no table name were recognized, so the heading alone is the whole
                    // message.
                    if (selectedLanguage == "en")
                        tmpErrorMessage = "No permission to the database.";
                    else if (selectedLanguage == "no")
                        tmpErrorMessage = "Ingen tillatelse til databasen.";
                    else if (selectedLanguage == "de")
                        tmpErrorMessage = "Ingen tilladelse til databasen.";
                    else if (selectedLanguage == "fi")
                        tmpErrorMessage = "Tietokannasta ei ole lupaa.";
                    else
                        tmpErrorMessage = "Ingen behörighet till databasen.";
                }
            }

            // Felmeddelande: Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig.
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                else
                    tmpErrorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
            }

            // Felmeddelande: Ingen tillatelse til å utføre operasjonen.
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "The SQL user lacks permission to perform the operation.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                else
                    tmpErrorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
            }

            // Felmeddelande: Er text i et tekstfelt inneholder flere tegn enn det tillatte antall tegn.
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "A text field contains more characters than the allowed number of characters.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                else
                    tmpErrorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
            }

            // Felmeddelande: Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.
            else if (e.Number == 911)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else
                    tmpErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }

            // Felmeddelande: Angiven databas existerar inte.
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else
                    tmpErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }

            // Felmeddelande: SQL Server er ikke tilgjengelig.
            else if (e.Number == 2)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                else
                    tmpErrorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
            }

            // Felmeddelande: Kunde inte ansluta till databasen eftersom inloggningen nekades.
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "Could not connect to database because login was denied.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                else
                    tmpErrorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
            }

            // Felmeddelande: Ingen behörighet till databasen.
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "No permission to the database.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Ingen tillatelse til databasen.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Ingen tilladelse til databasen.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Tietokannasta ei ole lupaa.";
                else
                    tmpErrorMessage = "Ingen behörighet till databasen.";
            }

            // Annat felmeddelande
            else
            {
                if (selectedLanguage == "en")
                    tmpErrorMessage = "An error occurred while connecting to the database. See the error log for more information.";
                else if (selectedLanguage == "no")
                    tmpErrorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                else if (selectedLanguage == "de")
                    tmpErrorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                else if (selectedLanguage == "fi")
                    tmpErrorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                else
                    tmpErrorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
            }

            // Visa felmeddelande
            if (showMessage == true)
            {
                // The dialog is created afresh for each error and shown modally, so the log entry
                // below is written only after the user closes it.
                SQLError sqlError = new SQLError();

                // The scaling values of this form are handed on so that the dialog is scaled the
                // same way as the form that raised the error.
                sqlError.autoScaleRatioX = autoScaleRatioX;
                sqlError.autoScaleRatioY = autoScaleRatioY;
                sqlError.autoScaleExtraX = autoScaleExtraX;
                sqlError.autoScaleExtraY = autoScaleExtraY;

                // The label holds the friendly text. The text box holds the raw "number: message"
                // pair, which is the same detail string that goes to the log.
                sqlError.labelMessage1.Text = tmpErrorMessage;
                sqlError.textBoxMessage.Text = e.Number + ": " + e.Message;
                sqlError.ShowDialog();
            }

            //Add log
            DateTime dateTime;
            // Local time is used for the log timestamp.
            dateTime = DateTime.Now;
            // Logging happens for both values of showMessage, so errors that are not shown are
            // still recorded with both the friendly and the raw text.
            SaveErrorLogEntry(dateTime, tmpErrorMessage, e.Number + ": " + e.Message);

            return false;
        }

        /// <summary>
        /// This overload always shows the dialog; every catch block in this file goes through it.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        #endregion

        #region History

        /// <summary>
        /// Inserts one active header row into History for the given table and key, stamped with the
        /// given time and the logged-in user's name, and returns the new identity as a string. That
        /// identity is the historyID the typed HistoryAdd* methods write into their detail rows.
        /// The method returns an empty string when a SqlException occurs, after the error has been
        /// reported, and also when the reader returns no row. Callers must treat an empty result as
        /// failure.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            SqlCommand cmd;
            SqlDataReader myReader;
            SqlConnection myConnection = new SqlConnection();
            string tmpSQLScript;
            string scopeIdentity = "";

            // Only the connection object is created here. Opening it happens inside the try, so a
            // failed open is caught below. The finally block closes it on every path, including
            // the early return in the catch.
            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                tmpSQLScript = "";
                // Active is written as a fixed literal. The other values are sent as parameters,
                // and the trailing select returns the identity that was just generated, under the
                // alias read below.
                tmpSQLScript = "INSERT INTO [History] " +
                    "([Active],[TableName],[TableID],[DateCreated],[UserCreated]) " +
                    "VALUES" +
                    "('" + "True" + "', " +
                    "@TableName, " +
                    "@TableID, " +
                    "@DateCreated, " +
                    "@UserCreated); " +
                    "select @@identity as IdentityNo8";
                cmd.CommandText = string.Format(tmpSQLScript, this.Name);
                // Null arguments are replaced by empty strings so that each parameter always
                // carries a value.
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                myConnection.Open();
                myReader = cmd.ExecuteReader();

                // Only the first row is read; the batch yields a single row holding the new
                // identity.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    scopeIdentity = myReader["IdentityNo8"].ToString();
                }
            }

            catch (SqlException ex)
            {
                // The error is shown to the user, and the empty string tells the caller that no
                // header row exists to attach detail rows to.
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                myConnection.Close();
            }

            return scopeIdentity;
        }

        /// <summary>
        /// Records a numeric column's stored value when it differs from compareValue. The stored
        /// value is read by key, and both texts have commas replaced by dots before
        /// GetDoubleFromString, so "12,5" stored and "12.5" given are passed in as the same text.
        /// When the two numbers are equal, nothing is queued and the method returns false.
        /// Otherwise an INSERT into HistoryFloat holding the stored value is appended to
        /// strHistorySqlQuery and the method returns true. The method also returns false on a
        /// SqlException. The dateTime argument is not read.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection = new SqlConnection();

            string tmpSQLScript;

            SqlCommand cmd;
            SqlDataReader myReader;
            string tmpValue;

            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                tmpValue = "";

                tmpSQLScript = "";
                // The key column is taken to be the table name followed by "ID". For tableName
                // "Customer" the text becomes "WHERE CustomerID = @TableID". Table and column
                // names go into the SQL text as given; only the key value is a parameter.
                tmpSQLScript = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(tmpSQLScript, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                myConnection.Open();
                myReader = cmd.ExecuteReader();

                // When no row matches the key, tmpValue stays empty and is compared as such.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    tmpValue = myReader[columnName].ToString();
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            
            finally
            {
                myConnection.Close();
            }

            // Equal numbers mean the column is unchanged, so nothing is queued.
            if ((GetDoubleFromString(tmpValue.Replace(",","."), true) == GetDoubleFromString(compareValue.Replace(",","."), true)))
                return false;

            // Lägg in i listan
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            // The stored value, not compareValue, is written, so the history row keeps the value
            // that was in place before the change. Commas become dots so the literal has a dot
            // decimal separator.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryFloat] " +
                "([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES " +
                "('" + "True" + "', " +
                "'" + historyID + "', " +
                "'" + columnName + "', " +
                "'" + tmpValue.Replace(",", ".") + "')";

            return true;
        }

        /// <summary>
        /// Works like HistoryAddFloat but compares text instead of numbers. Only compareValue is
        /// trimmed, so a stored "5" equals a given " 5 ", but "05" and "5" count as different and
        /// produce a HistoryInt row. The stored text is written into the row unchanged.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection = new SqlConnection();

            string tmpSQLScript;

            SqlCommand cmd;
            SqlDataReader myReader;
            string tmpValue;

            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                tmpValue = "";

                tmpSQLScript = "";
                // The row is located by the tableName + "ID" key column, in the same way as the
                // other typed methods.
                tmpSQLScript = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(tmpSQLScript, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                myConnection.Open();
                myReader = cmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    tmpValue = myReader[columnName].ToString();
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            
            finally
            {
                myConnection.Close();
            }

            // Exact, case-sensitive text equality decides whether the column has changed.
            if ((tmpValue == compareValue.Trim()))
                return false;

            // Lägg in i listan
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            // The INSERT is only appended to the buffer here; nothing reaches the database until
            // HistoryInsertSqlQuery runs.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryInt] " +
                "([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES " +
                "('" + "True" + "', " +
                "'" + historyID + "', " +
                "'" + columnName + "', " +
                "'" + tmpValue + "')";

            return true;
        }

        /// <summary>
        /// Records a date column's stored value when it differs from compareValue. A NULL in the
        /// database returns false before any comparison, so moving a date from NULL to a value
        /// leaves no history. The stored value is turned into text and parsed back with
        /// Convert.ToDateTime, so both steps use the current culture. The INSERT into HistoryDate
        /// writes ConvertToSqlDate of that value.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection myConnection = new SqlConnection();

            string tmpSQLScript;

            SqlCommand cmd;
            SqlDataReader myReader;
            DateTime tmpValue;

            myConnection = ConnectToDatabase(databaseConnection2);
            // tmpValue needs a value on every path because it is compared after the try block.
            // DateTime.Now is the starting value.
            tmpValue = DateTime.Now;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                tmpSQLScript = "";
                tmpSQLScript = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(tmpSQLScript, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                myConnection.Open();
                myReader = cmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A database NULL is checked before conversion; this return inside the try
                    // still runs the finally and closes the connection.
                    if (myReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    tmpValue = Convert.ToDateTime(myReader[columnName].ToString());
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            
            finally
            {
                myConnection.Close();
            }

            // The DateTime comparison includes the time of day, not only the date.
            if (tmpValue == compareValue)
                return false;

            // Lägg in i listan
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryDate] " +
                "([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES " +
                "('" + "True" + "', " +
                "'" + historyID + "', " +
                "'" + columnName + "', " +
                "'" + ConvertToSqlDate(tmpValue) + "')";

            return true;
        }

        /// <summary>
        /// Records a text column's stored value when it differs from compareValue, using exact,
        /// case-sensitive equality with no trimming. The detail table is chosen by the length of
        /// the stored text. Example: a 150-character value goes to HistoryNvarchar300, and an empty
        /// value goes to HistoryNvarchar0. The method returns false when nothing changed or on a
        /// SqlException, and true once an INSERT has been queued.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection = new SqlConnection();

            string tmpSQLScript;
            string tmpValue;
            string tmpTableName;

            SqlCommand cmd;
            SqlDataReader myReader;

            myConnection = ConnectToDatabase(databaseConnection2);
            tmpValue = "";

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                tmpSQLScript = "";
                tmpSQLScript = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(tmpSQLScript, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                myConnection.Open();
                myReader = cmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A database NULL turns into an empty string here, so NULL and "" count as the
                    // same value.
                    tmpValue = myReader[columnName].ToString();
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            
            finally
            {
                myConnection.Close();
            }


            if ((tmpValue == compareValue))
                return false;

            // Length bands: 2000 or more goes to 4000, 300 to 1999 goes to 2000, 100 to 299 goes
            // to 300, 30 to 99 goes to 100, 1 to 29 goes to 30, and 0 goes to 0. Each table name
            // is the upper limit of its band.
            if (tmpValue.Length >= 2000)
                tmpTableName = "HistoryNvarchar4000";
            else if ((tmpValue.Length >= 300))
                tmpTableName = "HistoryNvarchar2000";
            else if ((tmpValue.Length >= 100))
                tmpTableName = "HistoryNvarchar300";
            else if ((tmpValue.Length >= 30))
                tmpTableName = "HistoryNvarchar100";
            else if ((tmpValue.Length > 0))
                tmpTableName = "HistoryNvarchar30";
            else if ((tmpValue.Length == 0))
                tmpTableName = "HistoryNvarchar0";
            else
                return false;

            // Lägg in i listan
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            // Single quotes in the stored text are doubled so the value stays inside its SQL
            // literal. For example, O'Brien is written as 'O''Brien'.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [" + tmpTableName + "] " +
                "([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES " +
                "('" + "True" + "', " +
                "'" + historyID + "', " +
                "'" + columnName + "', " +
                "'" + tmpValue.Replace("'", "''") + "')";

            return true;
        }

        /// <summary>
        /// Records a bit column's stored value when it differs from compareValue. An empty read,
        /// meaning no row or a database NULL, returns false without recording anything. Otherwise
        /// the text is parsed with Convert.ToBoolean, which accepts "True" and "False" in any
        /// casing. The text as read is then written into HistoryBoolean.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection myConnection = new SqlConnection();

            string tmpSQLScript;

            SqlCommand cmd;
            SqlDataReader myReader;
            string tmpValue;

            myConnection = ConnectToDatabase(databaseConnection2);
            tmpValue = "";

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                tmpSQLScript = "";
                tmpSQLScript = "SELECT " + columnName + " " +
                    "FROM " + tableName + " " +
                    "WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(tmpSQLScript, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                myConnection.Open();
                myReader = cmd.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    tmpValue = myReader[columnName].ToString();
                }
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            
            finally
            {
                myConnection.Close();
            }

            // The empty check comes first so that Convert.ToBoolean is never handed an empty
            // string; the || stops the evaluation before the parse.
            if (tmpValue == "" || Convert.ToBoolean(tmpValue) == compareValue)
                return false;

            // Lägg in i listan
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            // The stored value is the state before the change, in line with the other typed
            // history methods.
            strHistorySqlQuery = strHistorySqlQuery +
                "INSERT INTO [HistoryBoolean] " +
                "([Active],[HistoryID],[ColumnName],[Value]) " +
                "VALUES " +
                "('" + "True" + "', " +
                "'" + historyID + "', " +
                "'" + columnName + "', " +
                "'" + tmpValue + "')";

            return true;
        }

        /// <summary>
        /// Sends every queued history INSERT to the database in one ExecuteNonQuery call. It
        /// returns false without opening a connection when the buffer is blank, false after
        /// reporting a SqlException, and true otherwise.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // The buffer is trimmed for this check, so a buffer holding only whitespace also
            // counts as empty.
            if (strHistorySqlQuery.Trim() == "")
                return false;

            SqlConnection myConnection = new SqlConnection();

            SqlCommand cmd;
            int myInt;

            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = myConnection;
                cmd.CommandType = CommandType.Text;

                // The whole buffer goes into a single command, so all queued statements share one
                // round trip.
                cmd.CommandText = strHistorySqlQuery;

                myConnection.Open();
                myInt = cmd.ExecuteNonQuery();
            }

            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            
            finally
            {
                // The buffer is cleared on success and on failure alike. After a failed batch the
                // queued rows are dropped and must be built again before another attempt.
                strHistorySqlQuery = "";
                myConnection.Close();
            }

            return true;
        }

        #endregion
    }
}
