/*
 * Turns SQL Server exceptions into localized error dialogs and error-log entries, and records
 * column-level change history for database rows. SqlExceptionError picks a message from
 * SqlException.Number and selectedLanguage, can show it in an SQLError dialog, and always logs it.
 * Every history method sends its SqlException through SqlExceptionError. HistoryAdd inserts a
 * History row and returns its identity; each typed HistoryAdd* method reads one column's stored
 * value, compares it with a supplied value, and, when they differ, appends an INSERT of the stored
 * value to the shared strHistorySqlQuery buffer. HistoryInsertSqlQuery runs that buffer as one
 * batch and empties it, and every command text goes through string.Format with this.Name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Company : Form
    {
        /// <summary>
        /// Builds a message in the language set by selectedLanguage: "en", "no", "de" or "fi", with
        /// any other value falling to the last else branch of each chain. It calls ProcessStop
        /// first, shows the message modally only when showMessage is true, always writes an
        /// error-log entry, and returns false on every path, so callers can write "return
        /// SqlExceptionError(ex);" from a bool method.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            bool result = true;
            // ProcessStop runs before the modal dialog, so it has already been called while the
            // dialog blocks.
            ProcessStop();
            string strErrMes = "";
            string strContext = "";
            string strTableName = "";
            // Dispatches on SqlException.Number. Numbers with no branch of their own reach the
            // final else and get the generic connection-error text, which points the user to the
            // error log written at the end of this method.
            if (e.Number == 15350)
                if (selectedLanguage == "en")
                    strErrMes = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                else if (selectedLanguage == "no")
                    strErrMes = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                else if (selectedLanguage == "de")
                    strErrMes = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                else
                    strErrMes = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
            else if (e.Number == -2)
                if (selectedLanguage == "en")
                    strErrMes = "SQL Server did not respond within the specified time.";
                else if (selectedLanguage == "no")
                    strErrMes = "SQL Server reagerte ikke innen den angitte tiden.";
                else if (selectedLanguage == "de")
                    strErrMes = "SQL Server reagerede ikke inden for den angivne tid.";
                else if (selectedLanguage == "fi")
                    strErrMes = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                else
                    strErrMes = "SQL Server svarade inte inom angiven tid.";
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // For the permission-error numbers 229, 230 and 300, the message is assembled from
                // two pieces taken from the server's message text: the table involved and the kind
                // of statement.
                strContext = "";
                strTableName = "";
                // The loop takes the first mainDatabaseTable entry whose Name appears anywhere in
                // e.Message and uses its ShowName for display. If one table name contains another,
                // the earlier entry in the array wins. If no entry matches, strTableName stays
                // empty.
                for (short i = 0; i < mainDatabaseTable.Length; i++)
                    if (e.Message.Contains(mainDatabaseTable[i].Name))
                    {
                        strTableName = mainDatabaseTable[i].ShowName;
                        break;
                    }
                // The message is upper-cased so that a lower-case keyword still matches. The
                // keywords are tested in the order SELECT, UPDATE, INSERT, DELETE, and the first
                // one found sets strContext. If the text holds none of them, strContext stays
                // empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                    if (selectedLanguage == "en")
                        strContext = "select";
                    else if (selectedLanguage == "no")
                        strContext = "hente";
                    else if (selectedLanguage == "de")
                        strContext = "hente";
                    else if (selectedLanguage == "fi")
                        strContext = "hakea";
                    else
                        strContext = "hämta";
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                    if (selectedLanguage == "en")
                        strContext = "update";
                    else if (selectedLanguage == "no")
                        strContext = "endre";
                    else if (selectedLanguage == "de")
                        strContext = "ændre";
                    else if (selectedLanguage == "fi")
                        strContext = "muuttaa";
                    else
                        strContext = "ändra";

                else if (e.Message.ToUpper().Contains("INSERT") == true)
                    if (selectedLanguage == "en")
                        strContext = "insert";
                    else if (selectedLanguage == "no")
                        strContext = "sette inn";
                    else if (selectedLanguage == "de")
                        strContext = "indsætte";
                    else if (selectedLanguage == "fi")
                        strContext = "lisätä";
                    else
                        strContext = "sätta in";
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                    if (selectedLanguage == "en")
                        strContext = "delete";
                    else if (selectedLanguage == "no")
                        strContext = "slette";
                    else if (selectedLanguage == "de")
                        strContext = "slette";
                    else if (selectedLanguage == "fi")
                        strContext = "poistaa";
                    else
                        strContext = "ta bort";
                // Three combinations produce a detail sentence: both pieces known, only the verb
                // known, or only the table known. When neither is known, strErrMes stays empty
                // here. For example, a message containing "SELECT" and a matching table gives the
                // English detail "The SQL user has no permission to select " followed by that
                // table's ShowName.
                if ((strContext != "") && (strTableName != ""))
                    if (selectedLanguage == "en")
                        strErrMes = "The SQL user has no permission to " + strContext + " " + strTableName;
                    else if (selectedLanguage == "no")
                        strErrMes = "SQL-brukeren har ingen tillatelse til å " + strContext + " " + strTableName;
                    else if (selectedLanguage == "de")
                        strErrMes = "SQL-brugeren har ingen tilladelse til å " + strContext + " " + strTableName;
                    else if (selectedLanguage == "fi")
                        strErrMes = "SQL-käyttäjälle ei ole lupaa " + strContext + " " + strTableName;
                    else
                        strErrMes = "SQL användaren saknar behörighet att " + strContext + " " + strTableName;
                else if ((strContext != "") && (strTableName == ""))
                    if (selectedLanguage == "en")
                        strErrMes = "The SQL user has no permission to " + strContext + " okänt object";
                    else if (selectedLanguage == "no")
                        strErrMes = "SQL-brukeren har ingen tillatelse til å " + strContext + " okänt object";
                    else if (selectedLanguage == "de")
                        strErrMes = "SQL-brugeren har ingen tilladelse til å " + strContext + " okänt object";
                    else if (selectedLanguage == "fi")
                        strErrMes = "SQL-käyttäjälle ei ole lupaa " + strContext + " okänt object";
                    else
                        strErrMes = "SQL användaren saknar behörighet att " + strContext + " okänt object";
                else if ((strContext == "") && (strTableName != ""))
                    if (selectedLanguage == "en")
                        strErrMes = "The SQL user lacks permission to perform action for " + strTableName;
                    else if (selectedLanguage == "no")
                        strErrMes = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTableName;
                    else if (selectedLanguage == "de")
                        strErrMes = "SQL-bruger mangler tilladelse til at udføre handling for " + strTableName;
                    else if (selectedLanguage == "fi")
                        strErrMes = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTableName;
                    else
                        strErrMes = "SQL användaren saknar behörighet att utföra åtgärd för " + strTableName;
                // A detail sentence gets the "No permission to the database." heading plus a blank
                // line in front of it. Without a detail, the heading alone becomes the message, so
                // every permission error still gets some text.
                if (strErrMes != "")
                    if (selectedLanguage == "en")
                        strErrMes = "No permission to the database.\r\n\r\n" + strErrMes;
                    else if (selectedLanguage == "no")
                        strErrMes = "Ingen tillatelse til databasen.\r\n\r\n" + strErrMes;
                    else if (selectedLanguage == "de")
                        strErrMes = "Ingen tilladelse til databasen.\r\n\r\n" + strErrMes;
                    else if (selectedLanguage == "fi")
                        strErrMes = "Tietokannasta ei ole lupaa.\r\n\r\n" + strErrMes;
                    else
                        strErrMes = "Ingen behörighet till databasen.\r\n\r\n" + strErrMes;
                else
                    if (selectedLanguage == "en")
                        strErrMes = "No permission to the database.";
                    else if (selectedLanguage == "no")
                        strErrMes = "Ingen tillatelse til databasen.";
                    else if (selectedLanguage == "de")
                        strErrMes = "Ingen tilladelse til databasen.";
                    else if (selectedLanguage == "fi")
                        strErrMes = "Tietokannasta ei ole lupaa.";
                    else
                        strErrMes = "Ingen behörighet till databasen.";
            }
            else if (e.Number == 4064)
                if (selectedLanguage == "en")
                    strErrMes = "Could not connect to database because login was denied.";
                else if (selectedLanguage == "no")
                    strErrMes = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                else if (selectedLanguage == "de")
                    strErrMes = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                else
                    strErrMes = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
            else if (e.Number == 262)
                if (selectedLanguage == "en")
                    strErrMes = "No permission to the database.";
                else if (selectedLanguage == "no")
                    strErrMes = "Ingen tillatelse til databasen.";
                else if (selectedLanguage == "de")
                    strErrMes = "Ingen tilladelse til databasen.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Tietokannasta ei ole lupaa.";
                else
                    strErrMes = "Ingen behörighet till databasen.";
            else if (e.Number == 2)
                if (selectedLanguage == "en")
                    strErrMes = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                else if (selectedLanguage == "no")
                    strErrMes = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                else if (selectedLanguage == "de")
                    strErrMes = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                else if (selectedLanguage == "fi")
                    strErrMes = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                else
                    strErrMes = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
            else if (e.Number == 911)
                if (selectedLanguage == "en")
                    strErrMes = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no")
                    strErrMes = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de")
                    strErrMes = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else
                    strErrMes = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            else if (e.Number == 1038)
                if (selectedLanguage == "en")
                    strErrMes = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no")
                    strErrMes = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de")
                    strErrMes = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else
                    strErrMes = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            else if (e.Number == 3201)
                if (selectedLanguage == "en")
                    strErrMes = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                else if (selectedLanguage == "no")
                    strErrMes = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                else if (selectedLanguage == "de")
                    strErrMes = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                else
                    strErrMes = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
            else if (e.Number == 15151)
                if (selectedLanguage == "en")
                    strErrMes = "The SQL user lacks permission to perform the operation.";
                else if (selectedLanguage == "no")
                    strErrMes = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                else if (selectedLanguage == "de")
                    strErrMes = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                else if (selectedLanguage == "fi")
                    strErrMes = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                else
                    strErrMes = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
            else if (e.Number == 8152)
                if (selectedLanguage == "en")
                    strErrMes = "A text field contains more characters than the allowed number of characters.";
                else if (selectedLanguage == "no")
                    strErrMes = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                else if (selectedLanguage == "de")
                    strErrMes = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                else
                    strErrMes = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
            else
                if (selectedLanguage == "en")
                    strErrMes = "An error occurred while connecting to the database. See the error log for more information.";
                else if (selectedLanguage == "no")
                    strErrMes = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                else if (selectedLanguage == "de")
                    strErrMes = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                else if (selectedLanguage == "fi")
                    strErrMes = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                else
                    strErrMes = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
            // When showMessage is false, the dialog is skipped, but the log entry below is still
            // written.
            if (showMessage == true)
            {
                // The SQLError form takes this form's auto-scale ratios and extras, so it scales
                // the same way as the form that raised the error.
                SQLError sqlError = new SQLError();
                sqlError.autoScaleRatioX = this.autoScaleRatioX;
                sqlError.autoScaleRatioY = this.autoScaleRatioY;
                sqlError.autoScaleExtraX = this.autoScaleExtraX;
                sqlError.autoScaleExtraY = this.autoScaleExtraY;
                // The label holds the localized explanation, and the text box holds the raw
                // "number: message" from the server for diagnosis.
                sqlError.labelMessage1.Text = strErrMes;
                sqlError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog is modal, so the method does not go on to logging or return until the
                // user closes the dialog.
                sqlError.ShowDialog();
            }
            // The log entry holds the current local time, the localized text and the raw number
            // and message, whether or not the dialog was shown.
            DateTime dateTimeNow = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, strErrMes, e.Number + ": " + e.Message);
            return false;
        }

        /// <summary>
        /// Convenience overload that always shows the dialog. All history methods below use it.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return this.SqlExceptionError(e, true);
        }

        /// <summary>
        /// Prepares a value to sit between single quotes in SQL text that is later passed through
        /// string.Format. A null value becomes an empty string. Each ' is doubled so it stays
        /// inside the T-SQL literal, and each { or } is doubled so that string.Format turns it back
        /// into a single brace instead of reading it as a format item. For example, a{b'c becomes
        /// a{{b''c before Format and a{b''c after it.
        /// </summary>
        private static string HistorySqlLiteral(string value)
        {
            return (value ?? "").Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
        }

        /// <summary>
        /// Inserts one active History header row for the given table and row ID, with the timestamp
        /// and the logged-in user's name. It returns the new identity as a string. It returns ""
        /// when the insert reports no row or when a SqlException occurs, and in that case the error
        /// dialog has already been shown.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string result = "";
            string strSqlQuery = "";
            using (SqlConnection dbConnection2 = this.ConnectToDatabase(databaseConnection2))
            {
                SqlCommand dbCommand1 = new SqlCommand();
                try
                {
                    dbCommand1.Connection = dbConnection2;
                    dbCommand1.CommandType = CommandType.Text;
                    strSqlQuery = "";
                    // The trailing "select @@identity as IdentityNo8" runs in the same batch on
                    // the same connection, so the reader below receives the identity produced by
                    // this INSERT in this session. The date text from ConvertToSqlDateTime is
                    // joined in without HistorySqlLiteral.
                    strSqlQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
                        "True', '" +
                        HistorySqlLiteral(tableName) + "', '" +
                        HistorySqlLiteral(tableID) + "', '" +
                        ConvertToSqlDateTime(dateTime) + "', '" +
                        HistorySqlLiteral(loggedInUser.UserName) + "'); select @@identity as IdentityNo8";
                    // string.Format collapses the doubled braces from HistorySqlLiteral. The query
                    // has no {0} of its own, so this.Name is not placed into it.
                    dbCommand1.CommandText = string.Format(strSqlQuery, this.Name);
                    dbConnection2.Open();
                    SqlDataReader dbReader1 = dbCommand1.ExecuteReader();
                    // Only the first row is read, which is the single identity value selected by
                    // the batch.
                    if (dbReader1.HasRows)
                    {
                        dbReader1.Read();
                        result = dbReader1["IdentityNo8"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    // The SqlException is reported and logged, and "" tells the caller that no
                    // header row identity is available.
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    // Closing in finally runs on both the normal and the error path. The using
                    // block also disposes the connection afterwards.
                    dbConnection2.Close();
                }
            }
            return result; 
        }

        /// <summary>
        /// Compares a floating-point column's stored value with compareValue. When they differ, it
        /// queues a HistoryFloat insert that holds the stored value, not compareValue. It returns
        /// true only when an insert was queued, and returns false when the values are equal or a
        /// SqlException occurs.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            string currentValue = "";
            using (SqlConnection dbConnection5 = this.ConnectToDatabase(databaseConnection2))
            {
                currentValue = "";
                try
                {
                    SqlCommand dbCommand1 = new SqlCommand();
                    dbCommand1.Connection = dbConnection5;
                    dbCommand1.CommandType = CommandType.Text;
                    string strSqlQuery = "";
                    // The row is found by the column named tableName plus "ID". The column and
                    // table names go into the SQL text as given, and only tableID is
                    // quote-escaped. A missing row leaves currentValue as "".
                    strSqlQuery = "SELECT " + 
                        columnName + 
                        " FROM " + 
                        tableName + 
                        " WHERE " + 
                        tableName + "ID = '" + 
                        (tableID ?? "").Replace("'", "''") + "'";
                    // This query text has no doubled braces, so string.Format applies directly to
                    // the assembled SELECT.
                    dbCommand1.CommandText = string.Format(strSqlQuery, this.Name);
                    dbConnection5.Open();
                    // Only the first returned row is used if several share the same ID.
                    SqlDataReader dbReader1 = dbCommand1.ExecuteReader();
                    if (dbReader1.HasRows)
                    {
                        dbReader1.Read();
                        currentValue = dbReader1[columnName].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    dbConnection5.Close();
                }
            }
            // Both sides have commas replaced by dots, go through GetDoubleFromString, and are
            // parsed with the invariant culture. "12,50" and "12.5" therefore both become 12.5 and
            // count as unchanged. When TryParse fails, its out value is 0, so two unparsable
            // strings compare equal and nothing is queued.
            double testDouble1;
            double testDouble2;
            double.TryParse(this.GetDoubleFromString(currentValue.Replace(",", "."), true), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out testDouble1);
            double.TryParse(this.GetDoubleFromString(compareValue.Replace(",", "."), true), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out testDouble2);
            if (testDouble1 == testDouble2)
                return false;
            // Statements in the buffer are separated by " ; ", so HistoryInsertSqlQuery can run
            // the whole buffer as one batch.
            if (this.strHistorySqlQuery != "")
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            // The value stored is the stored text with its comma replaced by a dot, not the parsed
            // double, so its original digits are kept.
            this.strHistorySqlQuery = this.strHistorySqlQuery + 
            "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                HistorySqlLiteral(historyID) + "', '" +
                HistorySqlLiteral(columnName) + "', '" +
                HistorySqlLiteral(currentValue.Replace(",", ".")) + "')";
            return true;
        }

        /// <summary>
        /// Same read-compare-queue pattern as HistoryAddFloat, but for HistoryInt. The comparison
        /// is on text, not on parsed numbers.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            string currentValue = "";
            using (SqlConnection dbConnection5 = this.ConnectToDatabase(databaseConnection2))
            {
                currentValue = "";
                try
                {
                    SqlCommand dbCommand1 = new SqlCommand();
                    dbCommand1.Connection = dbConnection5;
                    dbCommand1.CommandType = CommandType.Text;
                    string strSqlQuery = "";
                    strSqlQuery = "SELECT " +
                        columnName +
                        " FROM " +
                        tableName +
                        " WHERE " +
                        tableName + "ID = '" +
                        (tableID ?? "").Replace("'", "''") + "'";
                    dbCommand1.CommandText = string.Format(strSqlQuery, this.Name);
                    dbConnection5.Open();
                    SqlDataReader dbReader1 = dbCommand1.ExecuteReader();
                    if (dbReader1.HasRows)
                    {
                        dbReader1.Read();
                        currentValue = dbReader1[columnName].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    dbConnection5.Close();
                }
            }
            // Only compareValue is trimmed. Stored "5" against " 5 " counts as unchanged, but "05"
            // against "5" counts as changed. When the row is missing and compareValue is blank, ""
            // equals "" and nothing is queued.
            if (currentValue == compareValue.Trim())
                return false;
            if (this.strHistorySqlQuery != "")
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            this.strHistorySqlQuery = this.strHistorySqlQuery + 
            "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                HistorySqlLiteral(historyID) + "', '" +
                HistorySqlLiteral(columnName) + "', '" +
                HistorySqlLiteral(currentValue) + "')";
            return true;
        }

        /// <summary>
        /// Date version of the pattern. Unlike the string-based methods, all of the comparison and
        /// queuing happens inside the using block.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            using (SqlConnection dbConnection5 = this.ConnectToDatabase(databaseConnection2))
            {
                // This initial value is what gets compared when the reader returns no rows.
                DateTime currentValue = DateTime.Now;
                try
                {
                    SqlCommand dbCommand1 = new SqlCommand();
                    dbCommand1.Connection = dbConnection5;
                    dbCommand1.CommandType = CommandType.Text;
                    string strSqlQuery1 = "";
                    strSqlQuery1 = "SELECT " +
                        columnName +
                        " FROM " +
                        tableName +
                        " WHERE " +
                        tableName + "ID = '" +
                        (tableID ?? "").Replace("'", "''") + "'";
                    dbCommand1.CommandText = string.Format(strSqlQuery1, this.Name);
                    dbConnection5.Open();
                    SqlDataReader dbReader1 = dbCommand1.ExecuteReader();
                    if (dbReader1.HasRows)
                    {
                        dbReader1.Read();
                        // A NULL in the column ends the method with false and queues nothing. The
                        // finally block still closes the connection.
                        if (dbReader1[columnName] == DBNull.Value)
                            return false;
                        // The reader value goes through ToString and Convert.ToDateTime, so the
                        // parse depends on the current culture's date format.
                        currentValue = Convert.ToDateTime(dbReader1[columnName].ToString());
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    dbConnection5.Close();
                }
                // DateTime equality is exact to the tick, so two values that differ only in their
                // time part count as a change.
                if (currentValue == compareValue)
                    return false;
                if (this.strHistorySqlQuery != "")
                    this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
                // The stored date goes through ConvertToSqlDate, not HistorySqlLiteral.
                this.strHistorySqlQuery = this.strHistorySqlQuery + 
                    "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                    "True', '" +
                    HistorySqlLiteral(historyID) + "', '" +
                    HistorySqlLiteral(columnName) + "', '" +
                    this.ConvertToSqlDate(currentValue) + "')";
            }
            return true;
        }
        /// <summary>
        /// Text version of the pattern. The stored value goes into one of several HistoryNvarchar
        /// tables, chosen by the stored value's length.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            string currentValue = "";
            string strHistorySqlTable = "";
            using (SqlConnection dbConnection5 = this.ConnectToDatabase(databaseConnection2))
            {
                currentValue = "";
                try
                {
                    SqlCommand dbCommand1 = new SqlCommand();
                    dbCommand1.Connection = dbConnection5;
                    dbCommand1.CommandType = CommandType.Text;
                    string strSqlQuery = "";
                    strSqlQuery = "SELECT " +
                        columnName +
                        " FROM " +
                        tableName +
                        " WHERE " +
                        tableName + "ID = '" +
                        (tableID ?? "").Replace("'", "''") + "'";
                    dbCommand1.CommandText = string.Format(strSqlQuery, this.Name);
                    dbConnection5.Open();
                    SqlDataReader dbReader1 = dbCommand1.ExecuteReader();
                    if (dbReader1.HasRows)
                    {
                        dbReader1.Read();
                        currentValue = dbReader1[columnName].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    dbConnection5.Close();
                }
            }
            // The comparison is exact, ordinal and case-sensitive, with no trimming: "Abc" against
            // "abc " counts as a change.
            if (currentValue == compareValue)
                return false;
            // Thresholds are checked from the largest down. For example, a length of 2000 or more
            // goes to HistoryNvarchar4000, 300 to 1999 to HistoryNvarchar2000, 150 to
            // HistoryNvarchar300, 30 to 99 to HistoryNvarchar100, 1 to 29 to HistoryNvarchar30,
            // and an empty stored value to HistoryNvarchar0.
            if (currentValue.Length >= 2000)
                strHistorySqlTable = "HistoryNvarchar4000";
            else if (currentValue.Length >= 300)
                strHistorySqlTable = "HistoryNvarchar2000";
            else if (currentValue.Length >= 100)
                strHistorySqlTable = "HistoryNvarchar300";
            else if (currentValue.Length >= 30)
                strHistorySqlTable = "HistoryNvarchar100";
            else if (currentValue.Length >= 1)
                strHistorySqlTable = "HistoryNvarchar30";
            else if (currentValue.Length == 0)
                strHistorySqlTable = "HistoryNvarchar0";
            else
                return false;
            if (this.strHistorySqlQuery != "")
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            this.strHistorySqlQuery = this.strHistorySqlQuery +
            "INSERT INTO [" + strHistorySqlTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                HistorySqlLiteral(historyID) + "', '" +
                HistorySqlLiteral(columnName) + "', '" +
                HistorySqlLiteral(currentValue) + "')";
            return true;
        }
        /// <summary>
        /// Boolean version of the pattern. The stored bool's text, such as "True", is queued into
        /// HistoryBoolean.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            string currentValue = "";
            using (SqlConnection dbConnection5 = this.ConnectToDatabase(databaseConnection2))
            {
                currentValue = "";
                try
                {
                    SqlCommand dbCommand1 = new SqlCommand();
                    dbCommand1.Connection = dbConnection5;
                    dbCommand1.CommandType = CommandType.Text;
                    string strSqlQuery = "";
                    strSqlQuery = "SELECT " +
                        columnName +
                        " FROM " +
                        tableName +
                        " WHERE " +
                        tableName + "ID = '" +
                        (tableID ?? "").Replace("'", "''") + "'";
                    dbCommand1.CommandText = string.Format(strSqlQuery, this.Name);
                    dbConnection5.Open();
                    SqlDataReader dbReader1 = dbCommand1.ExecuteReader();
                    if (dbReader1.HasRows)
                    {
                        dbReader1.Read();
                        currentValue = dbReader1[columnName].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    dbConnection5.Close();
                }
            }
            // An empty stored value, from a missing row or a NULL column, queues nothing.
            // Otherwise Convert.ToBoolean parses the text. Text other than True or False raises a
            // FormatException, which the SqlException handler above does not catch, so it reaches
            // the caller.
            if (currentValue == "" || Convert.ToBoolean(currentValue) == compareValue)
                return false;
            if (this.strHistorySqlQuery != "")
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            this.strHistorySqlQuery = this.strHistorySqlQuery +
            "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True', '" +
                HistorySqlLiteral(historyID) + "', '" +
                HistorySqlLiteral(columnName) + "', '" +
                HistorySqlLiteral(currentValue) + "')";
            return true;
        }

        /// <summary>
        /// Runs every statement queued by the HistoryAdd* methods in one ExecuteNonQuery call. It
        /// returns false when nothing is queued or the batch raises a SqlException, and true
        /// otherwise.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // A buffer holding only whitespace counts as empty, so no connection is opened.
            if (this.strHistorySqlQuery.Trim() == "")
                return false;
            using (SqlConnection dbConnection4 = this.ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand dbCommand1 = new SqlCommand();
                    dbCommand1.Connection = dbConnection4;
                    dbCommand1.CommandType = CommandType.Text;
                    // The doubled braces from HistorySqlLiteral become single braces here.
                    // HistoryAddDate's date text is not escaped that way.
                    dbCommand1.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
                    dbConnection4.Open();
                    // All queued inserts go to the server in a single batch, so the round trip
                    // happens once per flush, not once per column.
                    int num1 = dbCommand1.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    // The buffer is cleared in finally, so a batch that fails is discarded, not
                    // kept for another attempt, and the next HistoryAdd* call starts a fresh
                    // buffer.
                    this.strHistorySqlQuery = "";
                    dbConnection4.Close();
                }
            }
            return true;
        }
    }
}
