/*
 * Turns SQL Server errors into localized messages for the user and records a history of changed
 * column values. SqlExceptionError picks a message from the SqlException number and
 * selectedLanguage. It can show the message in a SQLError dialog, always writes an error log entry
 * and always returns false. The history methods are meant to be used in order. HistoryAdd inserts
 * a header row into History and returns its identity. Each HistoryAddFloat, HistoryAddInt,
 * HistoryAddDate, HistoryAddNvarchar or HistoryAddBoolean call reads the column's current database
 * value, and only if it differs from the form's value does it append an INSERT keeping that
 * original value to the shared strHistorySqlQuery. HistoryInsertSqlQuery then runs the queued
 * batch and clears it, and the column methods must run before the new values are saved, or the
 * database and form values would already match.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

// This file contains all subroutines used in common at various windows

namespace Ekonomi
{
    public partial class VerificationList : Form
    {
        // Display a message window for SQL errors
        // and saves an error log entry
        bool SqlExceptionError(SqlException e, Boolean showMessage)
        {
            // Stop process
            ProcessStop();

            // Ge the exception-message if it's a known error
            string strExceptionMessage = "";
            // The chain picks a message by e.Number, and each branch then picks its text by
            // selectedLanguage. "en", "no", "de" and "fi" are tested explicitly, and any other
            // value, including an unset one, falls through to the Swedish text in the final else.
            // Number 15350 is reported as a failed connection blamed on a wrong database filename.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en") strExceptionMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                else if (selectedLanguage == "no") strExceptionMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                else if (selectedLanguage == "de") strExceptionMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                else if (selectedLanguage == "fi") strExceptionMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                else strExceptionMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
            }
            else if (e.Number == -2)
            {
                // Number -2 gets a message saying the server did not answer within the allowed
                // time.
                if (selectedLanguage == "en") strExceptionMessage = "SQL Server did not respond within the specified time."; // Nottext: ERROR -2
                else if (selectedLanguage == "no") strExceptionMessage = "SQL Server reagerte ikke innen den angitte tiden."; // Nottext: ERROR -2
                else if (selectedLanguage == "de") strExceptionMessage = "SQL Server reagerede ikke inden for den angivne tid."; // Nottext: ERROR -2
                else if (selectedLanguage == "fi") strExceptionMessage = "SQL Server ei vastannut määrätyn ajan kuluessa."; // Nottext: ERROR -2
                else strExceptionMessage = "SQL Server svarade inte inom angiven tid.";
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // Temp-variables
                string strActionMessage = "";

                // tableClass stays null when no known table name appears in the server's message,
                // and the branches below test this to choose between naming the table and a
                // generic wording.
                MainDatabaseTables tableClass = null;
                // Entries are scanned in array order and the first one whose Name occurs anywhere
                // in e.Message wins. With entries "Account" followed by "AccountType", a message
                // naming AccountType matches Account, because the shorter name is a substring
                // found first.
                for (short i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (e.Message.Contains(mainDatabaseTable[i].Name.ToString()))
                    {
                        tableClass = mainDatabaseTable[i];
                        break;
                    }
                }

                // The message is upper-cased before searching, so the keyword check ignores case.
                // SELECT, UPDATE, INSERT and DELETE are tried in that order and the first found
                // decides, so a message containing both SELECT and DELETE is reported as a select.
                // If none is present, strActionMessage stays empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en") strActionMessage = "select"; // Nottext: SELECT permission
                    else if (selectedLanguage == "no") strActionMessage = "hente"; // Nottext: SELECT permission
                    else if (selectedLanguage == "de") strActionMessage = "hente"; // Nottext: SELECT permission
                    else if (selectedLanguage == "fi") strActionMessage = "hakea"; // Nottext: SELECT permission
                    else strActionMessage = "hämta";
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en") strActionMessage = "update"; // Nottext: UPDATE permission
                    else if (selectedLanguage == "no") strActionMessage = "endre"; // Nottext: UPDATE permission
                    else if (selectedLanguage == "de") strActionMessage = "ændre"; // Nottext: UPDATE permission
                    else if (selectedLanguage == "fi") strActionMessage = "muuttaa"; // Nottext: UPDATE permission
                    else strActionMessage = "ändra";
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en") strActionMessage = "insert"; // Nottext: INSERT permission
                    else if (selectedLanguage == "no") strActionMessage = "sette inn"; // Nottext: INSERT permission
                    else if (selectedLanguage == "de") strActionMessage = "indsætte"; // Nottext: INSERT permission
                    else if (selectedLanguage == "fi") strActionMessage = "lisätä"; // Nottext: INSERT permission
                    else strActionMessage = "sätta in";
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en") strActionMessage = "delete"; // Nottext: DELETE permission
                    else if (selectedLanguage == "no") strActionMessage = "slette"; // Nottext: DELETE permission
                    else if (selectedLanguage == "de") strActionMessage = "slette"; // Nottext: DELETE permission
                    else if (selectedLanguage == "fi") strActionMessage = "poistaa"; // Nottext: DELETE permission
                    else strActionMessage = "ta bort";
                }

                // Whether an action and a table were found gives four message shapes. For an
                // English INSERT denial on a table whose ShowName is "Customers", this branch
                // yields "The SQL user has no permission to insert Customers".
                if (strActionMessage != "" && tableClass != null)
                {
                    if (selectedLanguage == "en") strExceptionMessage = "The SQL user has no permission to " + strActionMessage + " " + tableClass.ShowName;
                    else if (selectedLanguage == "no") strExceptionMessage = "SQL-brukeren har ingen tillatelse til å " + strActionMessage + " " + tableClass.ShowName;
                    else if (selectedLanguage == "de") strExceptionMessage = "SQL-brugeren har ingen tilladelse til å " + strActionMessage + " " + tableClass.ShowName;
                    else if (selectedLanguage == "fi") strExceptionMessage = "SQL-käyttäjälle ei ole lupaa " + strActionMessage + " " + tableClass.ShowName;
                    else strExceptionMessage = "SQL användaren saknar behörighet att " + strActionMessage + " " + tableClass.ShowName;
                }
                else if (strActionMessage != "" && tableClass == null)
                {
                    // The table was not recognised, so the verb is followed by the same fixed
                    // placeholder text in every language.
                    if (selectedLanguage == "en") strExceptionMessage = "The SQL user has no permission to " + strActionMessage + " okänt object";
                    else if (selectedLanguage == "no") strExceptionMessage = "SQL-brukeren har ingen tillatelse til å " + strActionMessage + " okänt object";
                    else if (selectedLanguage == "de") strExceptionMessage = "SQL-brugeren har ingen tilladelse til å " + strActionMessage + " okänt object";
                    else if (selectedLanguage == "fi") strExceptionMessage = "SQL-käyttäjälle ei ole lupaa " + strActionMessage + " okänt object";
                    else strExceptionMessage = "SQL användaren saknar behörighet att " + strActionMessage + " okänt object";
                }
                else if (strActionMessage == "" && tableClass != null)
                {
                    // A table was found but no action keyword, so the text names the table with a
                    // general wording about performing an action.
                    if (selectedLanguage == "en") strExceptionMessage = "The SQL user lacks permission to perform action for " + tableClass.ShowName;
                    else if (selectedLanguage == "no") strExceptionMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableClass.ShowName;
                    else if (selectedLanguage == "de") strExceptionMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + tableClass.ShowName;
                    else if (selectedLanguage == "fi") strExceptionMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableClass.ShowName;
                    else strExceptionMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + tableClass.ShowName;
                }
                else if (strActionMessage == "" && tableClass == null)
                {
                    // Neither part was recognised, so the detail stays empty and only the general
                    // no-permission heading is used below.
                    strExceptionMessage = "";
                }

                // A non-empty detail is placed after a no-permission heading and a blank line
                // (\r\n\r\n). An empty detail gets the heading alone, so numbers 229, 230 and 300
                // always show at least that heading.
                if (strExceptionMessage != "")
                {
                    if (selectedLanguage == "en") strExceptionMessage = "No permission to the database.\r\n\r\n" + strExceptionMessage;
                    else if (selectedLanguage == "no") strExceptionMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strExceptionMessage;
                    else if (selectedLanguage == "de") strExceptionMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strExceptionMessage;
                    else if (selectedLanguage == "fi") strExceptionMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strExceptionMessage;
                    else strExceptionMessage = "Ingen behörighet till databasen.\r\n\r\n" + strExceptionMessage;
                }
                else
                {
                    if (selectedLanguage == "en") strExceptionMessage = "No permission to the database.";
                    else if (selectedLanguage == "no") strExceptionMessage = "Ingen tillatelse til databasen.";
                    else if (selectedLanguage == "de") strExceptionMessage = "Ingen tilladelse til databasen.";
                    else if (selectedLanguage == "fi") strExceptionMessage = "Tietokannasta ei ole lupaa.";
                    else strExceptionMessage = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 4064)
            {
                // Number 4064 is reported as a refused login when connecting.
                if (selectedLanguage == "en") strExceptionMessage = "Could not connect to database because login was denied.";
                else if (selectedLanguage == "no") strExceptionMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                else if (selectedLanguage == "de") strExceptionMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                else if (selectedLanguage == "fi") strExceptionMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                else strExceptionMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
            }
            else if (e.Number == 262)
            {
                // Number 262 gets the same plain no-permission text as the unrecognised case of
                // the permission branch above.
                if (selectedLanguage == "en") strExceptionMessage = "No permission to the database.";
                else if (selectedLanguage == "no") strExceptionMessage = "Ingen tillatelse til databasen.";
                else if (selectedLanguage == "de") strExceptionMessage = "Ingen tilladelse til databasen.";
                else if (selectedLanguage == "fi") strExceptionMessage = "Tietokannasta ei ole lupaa.";
                else strExceptionMessage = "Ingen behörighet till databasen.";
            }
            else if (e.Number == 2)
            {
                // Number 2 is reported as the server being unreachable, pointing at the connection
                // or its settings.
                if (selectedLanguage == "en") strExceptionMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                else if (selectedLanguage == "no") strExceptionMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                else if (selectedLanguage == "de") strExceptionMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                else if (selectedLanguage == "fi") strExceptionMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                else strExceptionMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
            }
            else if (e.Number == 911)
            {
                // Numbers 911 and 1038 share the same text about a database name that does not
                // exist.
                if (selectedLanguage == "en") strExceptionMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no") strExceptionMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de") strExceptionMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi") strExceptionMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else strExceptionMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }
            else if (e.Number == 1038)
            {
                // Same wording as the branch for 911, so both numbers read alike to the user.
                if (selectedLanguage == "en") strExceptionMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                else if (selectedLanguage == "no") strExceptionMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                else if (selectedLanguage == "de") strExceptionMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                else if (selectedLanguage == "fi") strExceptionMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                else strExceptionMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
            }
            else if (e.Number == 3201)
            {
                // Number 3201 is reported as an operation cancelled because of an invalid path or
                // filename.
                if (selectedLanguage == "en") strExceptionMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                else if (selectedLanguage == "no") strExceptionMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                else if (selectedLanguage == "de") strExceptionMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                else if (selectedLanguage == "fi") strExceptionMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                else strExceptionMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
            }
            else if (e.Number == 15151)
            {
                // Number 15151 gets a general message that the SQL user lacks permission for the
                // operation.
                if (selectedLanguage == "en") strExceptionMessage = "The SQL user lacks permission to perform the operation.";
                else if (selectedLanguage == "no") strExceptionMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                else if (selectedLanguage == "de") strExceptionMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                else if (selectedLanguage == "fi") strExceptionMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                else strExceptionMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
            }
            else if (e.Number == 8152)
            {
                // Number 8152 is reported as a text field holding more characters than allowed.
                if (selectedLanguage == "en") strExceptionMessage = "A text field contains more characters than the allowed number of characters.";
                else if (selectedLanguage == "no") strExceptionMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                else if (selectedLanguage == "de") strExceptionMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                else if (selectedLanguage == "fi") strExceptionMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä."; // Nottext: error 8152
                else strExceptionMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
            }
            else
            {
                // Any other number gets a generic text that sends the user to the error log.
                // SaveErrorLogEntry below stores the raw number and server message there.
                if (selectedLanguage == "en") strExceptionMessage = "An error occurred while connecting to the database. See the error log for more information."; // Nottext: SQL ERROR
                else if (selectedLanguage == "no") strExceptionMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon."; // Nottext: SQL ERROR
                else if (selectedLanguage == "de") strExceptionMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information."; // Nottext: SQL ERROR
                else if (selectedLanguage == "fi") strExceptionMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista."; // Nottext: SQL ERROR
                else strExceptionMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information."; // Nottext: SQL ERROR
            }

            // Show a message
            if (showMessage == true)
            {
                // The dialog is only built when showMessage is true. With false, the same message
                // is still logged but nothing interrupts the user.
                SQLError sqlErrorForm = new SQLError();
                // The caller's four scaling values are passed on so the dialog is laid out with
                // the same scale as this form.
                sqlErrorForm.autoScaleRatioX = autoScaleRatioX;
                sqlErrorForm.autoScaleRatioY = autoScaleRatioY;
                sqlErrorForm.autoScaleExtraX = autoScaleExtraX;
                sqlErrorForm.autoScaleExtraY = autoScaleExtraY;
                // The label shows the localized explanation, while the text box below keeps the
                // server's own number and message for support.
                sqlErrorForm.labelMessage1.Text = strExceptionMessage;
                // Example: a timeout shows "-2: " followed by the server message text.
                sqlErrorForm.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog is modal, so the log entry below is written only after the user
                // closes the dialog.
                sqlErrorForm.ShowDialog();
            }

            // Save error log entry
            DateTime dateTime = DateTime.Now;
            // The entry is written whether or not the dialog was shown, using the localized text
            // and the raw "number: message" as separate values. The method then returns false in
            // every case, so a caller can return its result directly as a failure value.
            SaveErrorLogEntry(dateTime, strExceptionMessage, e.Number + ": " + e.Message);

            //	Return
            return false;
        }

        /// <summary>
        /// This overload always shows the dialog, and all history methods below use it, so every
        /// SQL failure in them both shows a dialog and writes a log entry.
        /// </summary>
        bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        // ==========================================================================================
        // History
        // ==========================================================================================
        string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            // Init
            string historyID = "";

            // Save to the database
            SqlConnection sqlConnection1 = new SqlConnection();
            // Each history method opens its own connection from databaseConnection2 and closes it
            // in finally, so no connection is kept between calls. The ID returned here is the key
            // that ties the later column rows to this header.
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            // Only SqlException is caught. Other exceptions propagate, but the finally block still
            // closes the connection.
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sql = "";
                // Active is written as the literal 'True' and the other four values are bound as
                // parameters. The batch ends with a SELECT of @@identity, so the reader's single
                // row holds the identity generated by this INSERT, under the column name
                // IdentityNo8.
                sql = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
                    "True" + "', " +
                    "@TableName, " +
                    "@TableID, " +
                    "@DateCreated, " +
                    "@UserCreated" +
                    "); select @@identity as IdentityNo8";
                // The text has no {0} item, so string.Format leaves this constant text unchanged
                // and this.Name does not appear in it.
                sqlCommand.CommandText = string.Format(sql, this.Name);
                // A null table name, ID or user name is sent as an empty string, so every
                // parameter carries a real value. loggedInUser itself must be non-null, and only
                // its UserName may be null.
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The timestamp is bound after passing through ConvertToSqlDateTime rather than as
                // the raw DateTime value.
                sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                // The connection is opened only after the command is fully built, keeping it open
                // just for the execution.
                sqlConnection.Open();
                // The reader is not closed separately and is released when the connection closes
                // in finally.
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // If no row comes back, historyID stays empty. That is the same value returned on
                // a SQL error, so an empty result means no header ID was obtained, whatever the
                // cause.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // @@identity is numeric, so its text form is a plain integer string, for
                    // example "42", which the column methods later insert as text.
                    historyID = sqlReader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException ex)
            {
                // On a SQL error the dialog is shown and logged, and an empty ID is returned. The
                // finally block still runs before the method returns.
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // This runs on success, on the early return after a SQL error and when any other
                // exception leaves the try block.
                sqlConnection.Close();
            }

            // Return
            return historyID;
        }

        /// <summary>
        /// Reads one column of the row whose key equals tableID and compares it numerically with
        /// the form's value. Only when they differ does it queue an INSERT into HistoryFloat that
        /// keeps the database's original value under historyID. It returns true only when a
        /// statement was queued.
        /// </summary>
        bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName,
            string tableID, string columnName, string compareValue)
        {
            //	Finns det något värde i databasen som inte stämmer med formulärets värde så sparas
            //	orginalet, dvs från databasen

            // Temp-variables
            SqlConnection sqlConnection1 = new SqlConnection();

            // Get the column value
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            // result stays empty when no row matches.
            string result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sql = "";
                // The key column name is the table name with "ID" appended: tableName "Customer"
                // gives WHERE CustomerID = @TableID. Table and column names are placed straight
                // into the text and only the key value is a parameter. The same query shape is
                // repeated in the Int, Date, Nvarchar and Boolean variants.
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                // Since the text is passed as a format string, tableName and columnName must not
                // contain braces, or string.Format would read them as format items.
                sqlCommand.CommandText = string.Format(sql, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // A NULL column is read as an empty string here, because DBNull's text form is
                    // empty.
                    result = sqlReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                // A SQL error returns false, so nothing is queued for this column.
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            //	om värdet i databasen inte stämmer med värdet i försmuläret
            if (GetDoubleFromString(result.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Both sides have commas turned into dots before GetDoubleFromString, so a
                // database "12,5" and a form "12.5" compare equal. Equal values return false and
                // queue nothing.
                return false;
            }

            // Save history 
            if (strHistorySqlQuery != "") strHistorySqlQuery = strHistorySqlQuery + " ; ";
            // Statements pile up in the shared strHistorySqlQuery, separated by " ; ", and are
            // only written when HistoryInsertSqlQuery sends the whole batch. The stored value is
            // the database text with dots for commas and single quotes doubled, so 12,5 is queued
            // as '12.5'. historyID and columnName are inserted as text.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True" + "', '" +
                historyID + "', '" +
                columnName + "', '" +
                result.Replace(",", ".").Replace("'", "''") +
                "')";

            // Return
            return true;
        }

        /// <summary>
        /// Same read as HistoryAddFloat, but it compares as text instead of as numbers, and it
        /// queues into HistoryInt when the values differ.
        /// </summary>
        bool HistoryAddInt(string historyID, DateTime dateTime, string tableName,
            string tableID, string columnName, string compareValue)
        {
            //  Finns det något värde i databasen som inte stämmer med formulärets värde så sparas
            //	orginalet, dvs från databasen

            // Temp-variables
            SqlConnection sqlConnection1 = new SqlConnection();

            // Get the column value
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            // result stays empty when no row matches or the column is NULL. Against a non-empty
            // form value this counts as a change, and an empty Value is queued.
            string result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.CommandText = string.Format(sql, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    result = sqlReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            //	om värdet i databasen inte stämmer med värdet i försmuläret
            if (result == compareValue.Trim())
            {
                // Only compareValue is trimmed: a database "5" matches a form " 5 ", but "05"
                // against "5" counts as a change.
                return false;
            }

            // Save history
            if (strHistorySqlQuery != "") strHistorySqlQuery = strHistorySqlQuery + " ; ";
            // The original database text is queued with single quotes doubled so it fits inside
            // the quoted literal.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True" + "', '" +
                historyID + "', '" +
                columnName + "', '" +
                result.Replace("'", "''") +
                "')";

            // Return
            return true;
        }

        /// <summary>
        /// Same read as the other column methods, but it compares DateTime values and queues into
        /// HistoryDate when they differ.
        /// </summary>
        bool HistoryAddDate(string historyID, DateTime dateTime, string tableName,
            string tableID, string columnName, DateTime compareValue)
        {
            //	Finns det något värde i databasen som inte stämmer med formulärets värde så sparas
            //	orginalet, dvs från databasen

            // Temp-variables
            SqlConnection sqlConnection1 = new SqlConnection();

            // Get the column value
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            // result starts as the current time. If the query returns no row, that time is
            // compared with compareValue and, when it differs, queued as the stored value.
            DateTime result = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.CommandText = string.Format(sql, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    if (sqlReader[columnName] == DBNull.Value)
                    {
                        // A NULL date returns false without queueing, and the finally block below
                        // still closes the connection.
                        return false;
                    }
                    // The value is turned into text and parsed back with Convert.ToDateTime, so
                    // the current culture decides how it is read.
                    result = Convert.ToDateTime(sqlReader[columnName].ToString());
                }
            }
            catch (SqlException ex)
            {
                // On a SQL error, nothing is queued and false is returned after the dialog and log
                // entry.
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            //	om värdet i databasen inte stämmer med värdet i försmuläret
            if (result == compareValue)
            {
                // Whole DateTime values are compared, so two values on the same day that differ in
                // their time part count as a change.
                return false;
            }

            // Save history 
            if (strHistorySqlQuery != "") strHistorySqlQuery = strHistorySqlQuery + " ; ";
            // The original date goes into the statement through ConvertToSqlDate and is not bound
            // as a parameter.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True" + "', '" +
                historyID + "', '" +
                columnName + "', '" +
                ConvertToSqlDate(result) +
                "')";

            // Return
            return true;
        }

        /// <summary>
        /// Same read as the other column methods, but the compare is an exact, case-sensitive text
        /// match: "Abc" against "abc" or "Abc " counts as a change.
        /// </summary>
        bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName,
            string tableID, string columnName, string compareValue)
        {
            //	Finns det något värde i databasen som inte stämmer med formulärets värde så sparas
            //	orginalet, dvs från databasen

            // Temp-variables
            SqlConnection sqlConnection1 = new SqlConnection();

            // Get the column value
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            // A missing row or NULL column gives an empty result, which is queued as a change
            // unless the form value is also empty.
            string result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.CommandText = string.Format(sql, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    result = sqlReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            //	om värdet i databasen inte stämmer med värdet i försmuläret
            if (result == compareValue)
            {
                // Equal text means nothing changed, so nothing is queued.
                return false;
            }

            // Get the correct table
            string tableHistory;
            // The target table depends on the original value's length: 0 goes to HistoryNvarchar0,
            // 1 to 29 to HistoryNvarchar30, 30 to 99 to HistoryNvarchar100, 100 to 299 to
            // HistoryNvarchar300, 300 to 1999 to HistoryNvarchar2000, and 2000 or more to
            // HistoryNvarchar4000. For example, a 150-character value goes to HistoryNvarchar300.
            if(result.Length >= 2000)
            {
                tableHistory = "HistoryNvarchar4000";
            }
            else if (result.Length >= 300)
            {
                tableHistory = "HistoryNvarchar2000";
            }
            else if (result.Length >= 100)
            {
                tableHistory = "HistoryNvarchar300";
            }
            else if (result.Length >= 30)
            {
                tableHistory = "HistoryNvarchar100";
            }
            else if (result.Length >= 1)
            {
                tableHistory = "HistoryNvarchar30";
            }
            else if (result.Length == 0)
            {
                tableHistory = "HistoryNvarchar0";
            }
            else
            {
                // An invalid length
                return false;
            }

            // Save history 
            if (strHistorySqlQuery != "") strHistorySqlQuery = strHistorySqlQuery + " ; ";
            // The N prefix makes the literal Unicode, so non-ASCII text such as å or ä is kept.
            // Single quotes are doubled so the value stays inside its literal.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + tableHistory + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True" + "', '" +
                historyID + "', '" +
                columnName + "', N'" +
                result.Replace("'", "''") +
                "')";

            // true tells the caller a statement was queued and HistoryInsertSqlQuery has work to
            // send.
            return true;
        }

        /// <summary>
        /// Same read as the other column methods, but the text is converted with Convert.ToBoolean
        /// and compared with the form's flag.
        /// </summary>
        bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName,
            string tableID, string columnName, Boolean compareValue)
        {
            //	Finns det något värde i databasen som inte stämmer med formulärets värde så sparas
            //	orginalet, dvs från databasen

            // Temp-variables
            SqlConnection sqlConnection1 = new SqlConnection();

            // Get the column value
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            // result stays empty when no row matches or the column is NULL.
            string result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.CommandText = string.Format(sql, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    result = sqlReader[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            //	om värdet i databasen inte stämmer med värdet i försmuläret
            if (result == "" || Convert.ToBoolean(result) == compareValue)
            {
                // An empty result (no row or NULL) returns false before any conversion, so such
                // columns never queue a statement.
                return false;
            }

            // Save history 
            if (strHistorySqlQuery != "") strHistorySqlQuery = strHistorySqlQuery + " ; ";
            // The original text is queued as read, typically "True" or "False", matching the
            // literal used for Active.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                "True" + "', '" +
                historyID + "', '" +
                columnName + "', '" +
                result +
                "')";

            // Return
            return true;
        }

        /// <summary>
        /// Sends every statement queued by the column methods as one command on a fresh connection.
        /// Returns true on success, and false when nothing was queued or a SQL error occurred.
        /// </summary>
        bool HistoryInsertSqlQuery()
        {
            // A queue holding only whitespace counts as empty, so no connection is opened.
            if (strHistorySqlQuery.Trim() == "") return false;

            //	Sparar i historikdatabasen

            // Insert rec
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // The queued text is already a complete batch of INSERTs separated by semicolons,
                // so the whole batch runs in a single ExecuteNonQuery.
                sqlCommand.CommandText = strHistorySqlQuery;
                sqlConnection.Open();
                int sqlResult = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // On a SQL error the dialog and log entry are produced and false is returned.
                this.SqlExceptionError(ex);
                return false;
            }
            finally
            {
                // The queue is cleared in finally, on success and on failure alike. Statements
                // that failed to insert are therefore not kept for another try, and the next
                // HistoryAdd sequence starts with an empty queue.
                strHistorySqlQuery = "";
                sqlConnection.Close();
            }

            // Return
            return true;
        }
    }
}
