/*
 * Turns SQL Server exceptions into a localized message, which is shown in a dialog and written to
 * the error log, and records change history for edited table columns. The history works in three
 * steps that share the form field strHistorySqlQuery. HistoryAdd inserts a History row and returns
 * its new ID. Each HistoryAddFloat/Int/Date/Nvarchar/Boolean call reads the column's current
 * stored value and, if it differs from the value about to be saved, appends an INSERT of that old
 * value to the batch. HistoryInsertSqlQuery then runs the batch and clears it. Every database
 * failure in these methods goes through SqlExceptionError.
 */
using System;

namespace Ekonomi
{
    public partial class DocumentSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Picks a message in the language in selectedLanguage by matching e.Number against a fixed
        /// set of numbers. In every group, any language code other than "en", "no", "de" or "fi"
        /// falls to the last else branch. When showMessage is true the text appears in an SQLError
        /// dialog. The entry is logged whether or not the dialog is shown.
        /// </summary>
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage)
        {
            string strMessage = "";

            // ProcessStop runs first, on every path, before any message is chosen, shown or
            // logged.
            ProcessStop();

            // Each numbered branch below has the same shape. Only the text changes, and strMessage
            // is always left non-empty.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en") { strMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified."; }
                else if (selectedLanguage == "no") { strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt."; }
                else if (selectedLanguage == "de") { strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen."; }
                else if (selectedLanguage == "fi") { strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä."; }
                else { strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts."; }
            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en") { strMessage = "SQL Server did not respond within the specified time."; }
                else if (selectedLanguage == "no") { strMessage = "SQL Server reagerte ikke innen den angitte tiden."; }
                else if (selectedLanguage == "de") { strMessage = "SQL Server reagerede ikke inden for den angivne tid."; }
                else if (selectedLanguage == "fi") { strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa."; }
                else { strMessage = "SQL Server svarade inte inom angiven tid."; }
            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en") { strMessage = "Could not connect to database because login was denied."; }
                else if (selectedLanguage == "no") { strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet."; }
                else if (selectedLanguage == "de") { strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet."; }
                else if (selectedLanguage == "fi") { strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin."; }
                else { strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades."; }
            }
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en") { strMessage = "No permission to the database."; }
                else if (selectedLanguage == "no") { strMessage = "Ingen tillatelse til databasen."; }
                else if (selectedLanguage == "de") { strMessage = "Ingen tilladelse til databasen."; }
                else if (selectedLanguage == "fi") { strMessage = "Tietokannasta ei ole lupaa."; }
                else { strMessage = "Ingen behörighet till databasen."; }
            }
            else if (e.Number == 2)
            {
                if (selectedLanguage == "en") { strMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect."; }
                else if (selectedLanguage == "no") { strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil."; }
                else if (selectedLanguage == "de") { strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte."; }
                else if (selectedLanguage == "fi") { strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen."; }
                else { strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga."; }
            }
            else if (e.Number == 911)
            {
                // Numbers 911 and 1038 produce identical text in every language, so a change to
                // one of these two branches should be copied to the other.
                if (selectedLanguage == "en") { strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (selectedLanguage == "no") { strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "de") { strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "fi") { strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else { strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en") { strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (selectedLanguage == "no") { strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "de") { strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (selectedLanguage == "fi") { strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else { strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
            }
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en") { strMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available."; }
                else if (selectedLanguage == "no") { strMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig."; }
                else if (selectedLanguage == "de") { strMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig."; }
                else if (selectedLanguage == "fi") { strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä."; }
                else { strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig."; }
            }
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en") { strMessage = "The SQL user lacks permission to perform the operation."; }
                else if (selectedLanguage == "no") { strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen."; }
                else if (selectedLanguage == "de") { strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen."; }
                else if (selectedLanguage == "fi") { strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää."; }
                else { strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden."; }
            }
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en") { strMessage = "A text field contains more characters than the allowed number of characters."; }
                else if (selectedLanguage == "no") { strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn."; }
                else if (selectedLanguage == "de") { strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn."; }
                else if (selectedLanguage == "fi") { strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä."; }
                else { strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken."; }
            }
            else
            {
                // These three numbers get a composed message: which table (strObject) and which
                // kind of statement (strAction) the message mentions, each left as "" when nothing
                // is found.
                if (e.Number == 229 || e.Number == 230 || e.Number == 300)
                {
                    string strAction = "";
                    string strObject = "";

                    strObject = "";

                    // Takes the first entry in mainDatabaseTable whose Name occurs anywhere in the
                    // message, using a case-sensitive substring test. Array order therefore
                    // decides the result when one table name is contained in another. Its ShowName
                    // is what the user sees.
                    for (short n = 0; n < mainDatabaseTable.Length; ++n)
                    {
                        if (e.Message.Contains(mainDatabaseTable[n].Name))
                        {
                            strObject = mainDatabaseTable[n].ShowName;
                            break;
                        }
                    }

                    // The message is upper-cased, so keyword case does not matter. The keywords
                    // are tested in the order SELECT, UPDATE, INSERT, DELETE, and the first hit
                    // wins. For example, a message containing both "SELECT" and "DELETE" yields
                    // the select wording.
                    if (e.Message.ToUpper().Contains("SELECT") == true) { if (selectedLanguage == "en") { strAction = "select"; } else if (selectedLanguage == "no") { strAction = "hente"; } else if (selectedLanguage == "de") { strAction = "hente"; } else if (selectedLanguage == "fi") { strAction = "hakea"; } else { strAction = "hämta"; } }
                    else if (e.Message.ToUpper().Contains("UPDATE") == true) { if (selectedLanguage == "en") { strAction = "update"; } else if (selectedLanguage == "no") { strAction = "endre"; } else if (selectedLanguage == "de") { strAction = "ændre"; } else if (selectedLanguage == "fi") { strAction = "muuttaa"; } else { strAction = "ändra"; } }
                    else if (e.Message.ToUpper().Contains("INSERT") == true) { if (selectedLanguage == "en") { strAction = "insert"; } else if (selectedLanguage == "no") { strAction = "sette inn"; } else if (selectedLanguage == "de") { strAction = "indsætte"; } else if (selectedLanguage == "fi") { strAction = "lisätä"; } else { strAction = "sätta in"; } }
                    else if (e.Message.ToUpper().Contains("DELETE") == true) { if (selectedLanguage == "en") { strAction = "delete"; } else if (selectedLanguage == "no") { strAction = "slette"; } else if (selectedLanguage == "de") { strAction = "slette"; } else if (selectedLanguage == "fi") { strAction = "poistaa"; } else { strAction = "ta bort"; } }

                    // Three of the four combinations build a detail sentence. When neither an
                    // action nor an object was found, strMessage stays "" and the else at the
                    // header step below is used.
                    if ((strAction != "") && (strObject != "")) { if (selectedLanguage == "en") { strMessage = "The SQL user has no permission to " + strAction + " " + strObject; } else if (selectedLanguage == "no") { strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strObject; } else if (selectedLanguage == "de") { strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strObject; } else if (selectedLanguage == "fi") { strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strObject; } else { strMessage = "SQL användaren saknar behörighet att " + strAction + " " + strObject; } }
                    else if ((strAction != "") && (strObject == "")) { if (selectedLanguage == "en") { strMessage = "The SQL user has no permission to " + strAction + " okänt object"; } else if (selectedLanguage == "no") { strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " okänt object"; } else if (selectedLanguage == "de") { strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " okänt object"; } else if (selectedLanguage == "fi") { strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " okänt object"; } else { strMessage = "SQL användaren saknar behörighet att " + strAction + " okänt object"; } }
                    else if ((strAction == "") && (strObject != "")) { if (selectedLanguage == "en") { strMessage = "The SQL user lacks permission to perform action for " + strObject; } else if (selectedLanguage == "no") { strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strObject; } else if (selectedLanguage == "de") { strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strObject; } else if (selectedLanguage == "fi") { strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strObject; } else { strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strObject; } }

                    // A non-empty detail gets the general no-permission line and a blank line in
                    // front of it. Example in English: action "select" and ShowName "Invoices"
                    // give "No permission to the database.\r\n\r\nThe SQL user has no permission
                    // to select Invoices".
                    if (strMessage != "") { if (selectedLanguage == "en") { strMessage = "No permission to the database." + "\r\n\r\n" + strMessage; } else if (selectedLanguage == "no") { strMessage = "Ingen tillatelse til databasen." + "\r\n\r\n" + strMessage; } else if (selectedLanguage == "de") { strMessage = "Ingen tilladelse til databasen." + "\r\n\r\n" + strMessage; } else if (selectedLanguage == "fi") { strMessage = "Tietokannasta ei ole lupaa." + "\r\n\r\n" + strMessage; } else { strMessage = "Ingen behörighet till databasen." + "\r\n\r\n" + strMessage; } }
                    else { if (selectedLanguage == "en") { strMessage = "No permission to the database."; } else if (selectedLanguage == "no") { strMessage = "Ingen tillatelse til databasen."; } else if (selectedLanguage == "de") { strMessage = "Ingen tilladelse til databasen."; } else if (selectedLanguage == "fi") { strMessage = "Tietokannasta ei ole lupaa."; } else { strMessage = "Ingen behörighet till databasen."; } }
                }
                else
                {
                    // Every number not handled above gets this generic text. The raw number and
                    // message still reach the dialog and the log.
                    if (selectedLanguage == "en") { strMessage = "An error occurred while connecting to the database. See the error log for more information."; }
                    else if (selectedLanguage == "no") { strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon."; }
                    else if (selectedLanguage == "de") { strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information."; }
                    else if (selectedLanguage == "fi") { strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista."; }
                    else { strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information."; }
                }
            }


            // With showMessage false nothing is displayed, but the entry is still logged below.
            if (showMessage == true)
            {
                SQLError frmSQLError = new SQLError();

                // The dialog receives this form's four scaling values before it is shown,
                // presumably so it can size itself the same way.
                frmSQLError.autoScaleRatioX = autoScaleRatioX;
                frmSQLError.autoScaleRatioY = autoScaleRatioY;
                frmSQLError.autoScaleExtraX = autoScaleExtraX;
                frmSQLError.autoScaleExtraY = autoScaleExtraY;

                frmSQLError.labelMessage1.Text = strMessage;
                // The label holds the friendly text. The text box holds the raw "number: message"
                // form, which is also what goes into the log.
                frmSQLError.textBoxMessage.Text = e.Number + ": " + e.Message;
                // ShowDialog is modal, so the log entry below is written only after the user
                // closes the dialog.
                frmSQLError.ShowDialog();
            }

            // The log entry is stamped with the time it is written, not with the time the
            // exception was raised.
            System.DateTime dateTimeNow = System.DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, strMessage, e.Number + ": " + e.Message);

            // Always returns false, so callers can hand the result straight back as a failure
            // value.
            return false;
        }


        /// <summary>
        /// Shortcut that always shows the dialog. All history methods in this file use this
        /// overload.
        /// </summary>
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e)
        {
            return SqlExceptionError(e, true);
        }


        /// <summary>
        /// Inserts one active row into History for the given table and record ID and returns the
        /// new identity as a string. It returns "" on an SqlException, after the error has been
        /// shown and logged, or when no row comes back. The returned ID is what the HistoryAdd*
        /// methods take as historyID.
        /// </summary>
        private string HistoryAdd(System.DateTime dateTime, string tableName, string tableID)
        {
            string[] strArr = { };
            string strSqlCommand = "";
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
            System.Data.SqlClient.SqlConnection sqlConnectionServer = new System.Data.SqlClient.SqlConnection();
            sqlConnectionServer = ConnectToDatabase(databaseConnection2);
            string strID = "";

            try
            {
                // Create SQL command.
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnectionServer;
                strSqlCommand = "";
                sqlCommand.CommandType = System.Data.CommandType.Text;

                // Table name, record ID and user go in as parameters. The date is embedded as a
                // literal produced by ConvertToSqlDateTime. The trailing "select @@identity"
                // returns the new key in a column named IdentityNo8, which is read below.
                strArr = new string[] { "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('", "True', ", "@TableName", ", ", "@TableID", ", '", ConvertToSqlDateTime(dateTime), "', ", "@UserCreated", "); select @@identity as IdentityNo8" };
                strSqlCommand = string.Concat(strArr);

                sqlCommand.CommandText = string.Format(strSqlCommand, this.Name);
                // Null arguments and a null user name are sent as empty strings rather than as SQL
                // NULL.
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                sqlConnectionServer.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                // If the batch returns no row, strID keeps its initial "" and the method returns
                // that.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strID = sqlReader["IdentityNo8"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // The error has already been reported to the user and logged here, so callers only
                // need to check for "".
                SqlExceptionError(sqlException);

                return "";
            }
            finally
            {
                // Runs on success and on failure, including the early return from the catch block.
                sqlConnectionServer.Close();
            }

            return strID;
        }


        /// <summary>
        /// Reads the column's stored value, then compares it as a number with compareValue. A comma
        /// in either value is first turned into a dot and both go through GetDoubleFromString. For
        /// example, stored "12,5" and new "12.5" both become "12.5", so no history is written. When
        /// the values differ, the old value is queued for HistoryFloat and true is returned. False
        /// means either nothing changed or an SQL error occurred.
        /// </summary>
        private bool HistoryAddFloat(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection sqlConnectionServer = new System.Data.SqlClient.SqlConnection();
            sqlConnectionServer = ConnectToDatabase(databaseConnection2);

            string[] strArr = { };
            String strValue = "";
            string strSqlQuery = "";
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            try
            {
                // Create SQL command.
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnectionServer;
                strValue = "";
                strSqlQuery = "";
                sqlCommand.CommandType = System.Data.CommandType.Text;

                // The key column is taken to be the table name followed by "ID". For example,
                // tableName "Customer" and columnName "Amount" give "SELECT Amount FROM Customer
                // WHERE CustomerID = @TableID".
                strArr = new[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" };
                strSqlQuery = string.Concat(strArr);

                sqlCommand.CommandText = String.Format(strSqlQuery, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnectionServer.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                // If no record matches, strValue stays "" and that empty value is what gets
                // compared.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // A failed read reports the error and queues nothing.
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                sqlConnectionServer.Close();
            }

            // Är aktuellt informationsvärde identisk med det värde användaren önskar sätta nu?
            if (GetDoubleFromString(strValue.Replace(",", "."), true) ==
                GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Ändra inte informationsvärdet
                return false;
            }
            else
            {
                // Reached only when the values differ. A " ; " separator is added only if the
                // batch already has statements, so the batch never starts with a separator.
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }

                // Skapa historik. Historik sparas i HistoryFloat
                strArr = new[] { strHistorySqlQuery , "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID.Replace("'", "''"), "', '", columnName.Replace("'", "''"),"', '", strValue.Replace(",",".").Replace("'", "''"),"')" };
                // Records the value as it was before the change, with commas turned into dots and
                // single quotes doubled so it fits inside the SQL literal.
                strHistorySqlQuery = string.Concat(strArr);

                // True tells the caller that a statement was queued. Nothing is written until
                // HistoryInsertSqlQuery runs.
                return true;
            }
        }


        /// <summary>
        /// Same read-then-queue flow as HistoryAddFloat, but the comparison is an exact string
        /// match: compareValue is trimmed and the stored text is not. Example: stored "42" and new
        /// " 42 " count as equal. Stored "42" and new "042" count as different, so "42" is queued
        /// for HistoryInt.
        /// </summary>
        private bool HistoryAddInt(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) 
        {
            System.Data.SqlClient.SqlConnection sqlConnectionServer = new System.Data.SqlClient.SqlConnection();
            sqlConnectionServer = ConnectToDatabase(databaseConnection2);

            string[] strArr = { };
            String strValue = "";
            string strSqlQuery = "";
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            try
            {
                // Create SQL command.
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnectionServer;
                strValue = "";
                strSqlQuery = "";
                sqlCommand.CommandType = System.Data.CommandType.Text;

                strArr = new[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" };
                strSqlQuery = String.Concat(strArr);

                sqlCommand.CommandText = string.Format(strSqlQuery, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnectionServer.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                // With no matching row strValue stays "", so any non-blank compareValue counts as
                // a change.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                sqlConnectionServer.Close();
            }

            // Är aktuellt informationsvärde identisk med det värde användaren önskar sätta nu?
            if (strValue == compareValue.Trim())
            {
                // Ändra inte informationsvärdet
                return false;
            }
            else
            {
                // Reached only when the strings differ. The separator keeps each queued INSERT a
                // separate statement in the batch.
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }

                // Skapa historik. Historik sparas i HistoryInt
                strArr = new[] { strHistorySqlQuery, "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID.Replace("'", "''"), "', '", columnName.Replace("'", "''"), "', '", strValue.Replace("'", "''"), "')" };
                // The old value is written as quoted text with single quotes doubled. Unlike the
                // float variant, it is not converted in any way.
                strHistorySqlQuery = String.Concat(strArr);

                return true;
            }
        }


        /// <summary>
        /// Same read-then-queue flow for date columns. Equality here compares the full DateTime,
        /// including the time of day. A NULL stored value ends the method with false, and nothing
        /// is queued. When the values differ, the old date is queued for HistoryDate.
        /// </summary>
        private bool HistoryAddDate(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, System.DateTime compareValue)
        {
            System.Data.SqlClient.SqlConnection sqlConnectionServer = new System.Data.SqlClient.SqlConnection();
            sqlConnectionServer = ConnectToDatabase(databaseConnection2);

            string[] strArr = { };
            System.DateTime strValue = System.DateTime.Now;
            string strSqlQuery = "";
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            try
            {
                // Create SQL command.
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnectionServer;
                strSqlQuery = "";
                sqlCommand.CommandType = System.Data.CommandType.Text;

                strArr = new[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" };
                strSqlQuery = String.Concat(strArr);

                sqlCommand.CommandText = string.Format(strSqlQuery, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnectionServer.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // A NULL stored date means no history is recorded, even when compareValue is
                    // set.
                    if (sqlReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value is turned into text and parsed back with Convert.ToDateTime, so
                    // the round trip depends on the current culture's date format.
                    strValue = Convert.ToDateTime(sqlReader[columnName].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                sqlConnectionServer.Close();
            }

            // Är aktuellt informationsvärde identisk med det värde användaren önskar sätta nu?
            if (strValue == compareValue)
            {
                // Ändra inte informationsvärdet
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // Skapa historik. Historik sparas i HistoryDate
                strArr = new[] { strHistorySqlQuery, "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID.Replace("'", "''"), "', '", columnName.Replace("'", "''"), "', '", ConvertToSqlDate(strValue), "')" };
                // The old date is embedded through ConvertToSqlDate. The time part takes part in
                // the comparison above, but this call alone decides how much of it is recorded.
                strHistorySqlQuery = String.Concat(strArr);

                // True means a HistoryDate insert was added to strHistorySqlQuery.
                return true;
            }
        }


        /// <summary>
        /// Same read-then-queue flow for text columns, using an exact, case-sensitive string
        /// comparison with no trimming. The old value goes into one of several HistoryNvarchar
        /// tables, chosen by its length.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) 
        {
            System.Data.SqlClient.SqlConnection sqlConnectionServer = new System.Data.SqlClient.SqlConnection();
            sqlConnectionServer = ConnectToDatabase(databaseConnection2);

            string[] strArr = { };
            String strValue = "";
            String strHistoryTableName = "";
            string strSqlQuery = "";
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            try
            {
                // Create SQL command.
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnectionServer;
                strValue = "";
                strSqlQuery = "";
                sqlCommand.CommandType = System.Data.CommandType.Text;

                strArr = new[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" };
                strSqlQuery = String.Concat(strArr);

                sqlCommand.CommandText = string.Format(strSqlQuery, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnectionServer.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                sqlConnectionServer.Close();
            }

            // Är aktuellt informationsvärde identisk med det värde användaren önskar sätta nu?
            if (strValue == compareValue)
            {
                // Ändra inte informationsvärdet
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }

                // Historik - nvarchar

                if (strValue.Length >= 2000)
                {
                    // The tiers are tested from largest to smallest, so each length lands in
                    // exactly one table. Examples: 150 characters go to HistoryNvarchar300.
                    // Exactly 30 go to HistoryNvarchar100, and 29 go to HistoryNvarchar30.
                    strHistoryTableName = "HistoryNvarchar4000";
                }
                else if (strValue.Length >= 300)
                {
                    strHistoryTableName = "HistoryNvarchar2000";
                }
                else if (strValue.Length >= 100)
                {
                    strHistoryTableName = "HistoryNvarchar300";
                }
                else if (strValue.Length >= 30)
                {
                    strHistoryTableName = "HistoryNvarchar100";
                }
                else if (strValue.Length >= 1)
                {
                    strHistoryTableName = "HistoryNvarchar30";
                }
                else
                {
                    // An empty old value, including a NULL column or a missing row, goes to
                    // HistoryNvarchar0.
                    strHistoryTableName = "HistoryNvarchar0";
                }

                // Skapa historik. Historik sparas i tabellen som valts efter textens längd
                strArr = new[] { strHistorySqlQuery, "INSERT INTO [", strHistoryTableName, "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID.Replace("'", "''"), "', '", columnName.Replace("'", "''"), "', '", strValue.Replace("'", "''"), "')" };
                // The table name is one of the fixed names chosen above. The id, column name and
                // value are quoted with single quotes doubled.
                strHistorySqlQuery = String.Concat(strArr);

                return true;
            }
        }


        /// <summary>
        /// Same read-then-queue flow for bit columns. The stored text is parsed with
        /// Convert.ToBoolean and compared with compareValue. An empty stored value skips history
        /// entirely, and so does an equal value. When they differ, the old "True" or "False" text
        /// is queued for HistoryBoolean.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue) 
        {
            System.Data.SqlClient.SqlConnection sqlConnectionServer = new System.Data.SqlClient.SqlConnection();
            sqlConnectionServer = ConnectToDatabase(databaseConnection2);

            string[] strArr = { };
            String strValue = "";
            string strSqlQuery = "";
            System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();

            try
            {
                // Create SQL command.
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnectionServer;
                strValue = "";
                strSqlQuery = "";
                sqlCommand.CommandType = System.Data.CommandType.Text;

                strArr = new[] { "SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID" };
                strSqlQuery = String.Concat(strArr);

                sqlCommand.CommandText = string.Format(strSqlQuery, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                sqlConnectionServer.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // A NULL column reads back as "" (DBNull converts to an empty string), which
                    // the check below treats as nothing to record.
                    strValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                sqlConnectionServer.Close();
            }

            // Är aktuellt informationsvärde identisk med det värde användaren önskar sätta nu?
            if (strValue == "" || System.Convert.ToBoolean(strValue) == compareValue)
            {
                // Ändra inte informationsvärdet
                return false;
            }
            else
            {
                // Reached only when a stored value exists and differs from compareValue.
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery += " ; ";
                }

                // Skapa historik. Historik sparas i HistoryBoolean
                strArr = new[] { strHistorySqlQuery, "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID.Replace("'", "''"), "', '", columnName.Replace("'", "''"), "', '", strValue.Replace("'", "''"), "')" };
                // The stored text is recorded as it was read, which is the boolean's "True" or
                // "False" form.
                strHistorySqlQuery = String.Concat(strArr);

                return true;
            }
        }


        /// <summary>
        /// Runs every statement queued by the HistoryAdd* methods as one batch on a single
        /// connection. Returns false when nothing is queued or when the batch fails, and true after
        /// it has run.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // A blank batch returns false before any connection is opened.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            System.Data.SqlClient.SqlConnection sqlConnectionServer = new System.Data.SqlClient.SqlConnection();
            sqlConnectionServer = ConnectToDatabase(databaseConnection2);

            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnectionServer;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                // The queued INSERTs, joined by " ; ", are sent together in a single command text.
                sqlCommand.CommandText = strHistorySqlQuery;

                sqlConnectionServer.Open();
                int rowsAffected = sqlCommand.ExecuteNonQuery();

            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // On failure the error is shown and logged, and false is returned.
                SqlExceptionError(sqlException);

                return false;
            }
            finally
            {
                // The batch is cleared on both success and failure, so a failed batch is dropped
                // rather than kept for a retry. The next HistoryAdd* call therefore starts a fresh
                // batch.
                strHistorySqlQuery = "";

                sqlConnectionServer.Close();
            }

            // Reached only after ExecuteNonQuery completed without an SqlException.
            return true;
        }
    }
}
