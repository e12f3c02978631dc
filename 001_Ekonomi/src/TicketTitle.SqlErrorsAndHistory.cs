/*
 * Turns SQL Server exceptions into user messages in the selected language, which are shown in a
 * dialog and written to the error log, and it records column-level change history in a set of
 * History tables. A save first calls HistoryAdd, which inserts a History header row and gets back
 * its identity. It then calls one HistoryAdd* method per column. Each one reads the column's
 * stored value and compares it with the value passed in; when they differ, it appends a
 * parameterized INSERT to the shared strHistorySqlQuery text and adds the values to
 * historySqlParameters. HistoryInsertSqlQuery then sends the whole batch in one command and clears
 * both, so the query text and the parameter list are filled and emptied together. Every database
 * error on the history path goes through SqlExceptionError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketTitle : Form
    {
        private readonly List<SqlParameter> historySqlParameters = new List<SqlParameter>();

        // MESSAGE BOXES - SQL RELATED ERROR MSG BOXES

        #region "MessageBox - SQL"

        // USE VALUE TO TRUE TO ALSO DISPLAY CUSTOMER ERROR MESSAGE

        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // Stops the running process first, for every error number. This happens even when
            // showMessage is false and no dialog appears. The message is then chosen from e.Number
            // and the language code in selectedLanguage.
            ProcessStop();

            // HANDLES CUSTOMER ERROR MESSAGES

            var strMessage = "";
            // Each case picks one text per language. The codes "en", "no", "de" and "fi" have
            // their own branches, and any other value of selectedLanguage, including null or an
            // unknown code, gets the last branch. Numbers that are not listed fall to default,
            // which points the user to the error log.
            switch (e.Number)
            {
                // Connection failure that the message puts down to a wrong database file name.
                case 15350:
                {
                    if (selectedLanguage == "en")
                        strMessage =
                            "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                    else if (selectedLanguage == "no")
                        strMessage =
                            "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                    else if (selectedLanguage == "de")
                        strMessage =
                            "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                    else if (selectedLanguage == "fi")
                        strMessage =
                            "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                    else
                        strMessage =
                            "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
                    break;
                // Case for a server that did not answer within the allowed time, as the message
                // text says.
                case -2:
                {
                    if (selectedLanguage == "en")
                        strMessage = "SQL Server did not respond within the specified time.";
                    else if (selectedLanguage == "no")
                        strMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                    else if (selectedLanguage == "de")
                        strMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                    else if (selectedLanguage == "fi")
                        strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                    else
                        strMessage = "SQL Server svarade inte inom angiven tid.";
                }
                    break;
                // These three numbers share one handler. It tries to say which action was refused
                // on which table, using only the text of the server message.
                case 229:
                case 230:
                case 300:
                {
                    // Permission and I don't know

                    var selectAction = "";
                    var selectObject = "";

                    // Takes the display name of the first table in mainDatabaseTable whose Name
                    // occurs in the message. The search is case-sensitive and stops at the first
                    // hit, so if one listed name is contained in another, list order decides which
                    // ShowName is used.
                    foreach (var dbTable in mainDatabaseTable)
                    {
                        if (e.Message.Contains(dbTable.Name))
                        {
                            selectObject = dbTable.ShowName;
                            break;
                        }
                    }
                    // The message is upper-cased before each test, so the keyword match ignores
                    // case. The tests run SELECT, UPDATE, INSERT, DELETE in that order, and the
                    // first keyword found is the only one used even if several appear.
                    if (e.Message.ToUpper().Contains("SELECT") == true)
                    {
                        if (selectedLanguage == "en")
                            selectAction = "select";
                        else if (selectedLanguage == "no")
                            selectAction = "hente";
                        else if (selectedLanguage == "de")
                            selectAction = "hente";
                        else if (selectedLanguage == "fi")
                            selectAction = "hakea";
                        else
                            selectAction = "hämta";
                    }
                    else if (e.Message.ToUpper().Contains("UPDATE") == true)
                    {
                        if (selectedLanguage == "en")
                            selectAction = "update";
                        else if (selectedLanguage == "no")
                            selectAction = "endre";
                        else if (selectedLanguage == "de")
                            selectAction = "ændre";
                        else if (selectedLanguage == "fi")
                            selectAction = "muuttaa";
                        else
                            selectAction = "ändra";
                    }
                    else if (e.Message.ToUpper().Contains("INSERT") == true)
                    {
                        if (selectedLanguage == "en")
                            selectAction = "insert";
                        else if (selectedLanguage == "no")
                            selectAction = "sette inn";
                        else if (selectedLanguage == "de")
                            selectAction = "indsætte";
                        else if (selectedLanguage == "fi")
                            selectAction = "lisätä";
                        else
                            selectAction = "sätta in";
                    }
                    else if (e.Message.ToUpper().Contains("DELETE") == true)
                    {
                        if (selectedLanguage == "en")
                            selectAction = "delete";
                        else if (selectedLanguage == "no")
                            selectAction = "slette";
                        else if (selectedLanguage == "de")
                            selectAction = "slette";
                        else if (selectedLanguage == "fi")
                            selectAction = "poistaa";
                        else
                            selectAction = "ta bort";
                    }

                    // Three outcomes build the detail line: action and table both known, only the
                    // action known, or only the table known. When neither is found, strMessage
                    // stays empty here, and the check below then falls back to the heading alone.
                    if (selectAction != "" && selectObject != "")
                    {
                        if (selectedLanguage == "en")
                            strMessage = "The SQL user has no permission to " + selectAction + " " + selectObject;
                        else if (selectedLanguage == "no")
                            strMessage = "SQL-brukeren har ingen tillatelse til å " + selectAction + " " +
                                         selectObject;
                        else if (selectedLanguage == "de")
                            strMessage = "SQL-brugeren har ingen tilladelse til å " + selectAction + " " +
                                         selectObject;
                        else if (selectedLanguage == "fi")
                            strMessage = "SQL-käyttäjälle ei ole lupaa " + selectAction + " " + selectObject;
                        else
                            strMessage = "SQL användaren saknar behörighet att " + selectAction + " " +
                                         selectObject;
                    }
                    else if (selectAction != "" && selectObject == "")
                    {
                        // With no table match, one fixed placeholder text stands in for the table
                        // name in every language branch.
                        if (selectedLanguage == "en")
                            strMessage = "The SQL user has no permission to " + selectAction + " okänt object";
                        else if (selectedLanguage == "no")
                            strMessage = "SQL-brukeren har ingen tillatelse til å " + selectAction + " " +
                                         "okänt object";
                        else if (selectedLanguage == "de")
                            strMessage = "SQL-brugeren har ingen tilladelse til å " + selectAction + " " +
                                         "okänt object";
                        else if (selectedLanguage == "fi")
                            strMessage = "SQL-käyttäjälle ei ole lupaa " + selectAction + " " + "okänt object";
                        else
                            strMessage = "SQL användaren saknar behörighet att " + selectAction + " " +
                                         "okänt object";
                    }
                    else if (selectAction == "" && selectObject != "")
                    {
                        if (selectedLanguage == "en")
                            strMessage = "The SQL user lacks permission to perform action for " + selectObject;
                        else if (selectedLanguage == "no")
                            strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " +
                                         selectObject;
                        else if (selectedLanguage == "de")
                            strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + selectObject;
                        else if (selectedLanguage == "fi")
                            strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + selectObject;
                        else
                            strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + selectObject;
                    }

                    // Puts the heading above the detail, with a blank line between them. For
                    // example, with language "en", a message containing SELECT and a matching
                    // table whose ShowName is Customers gives "No permission to the database.", an
                    // empty line, then "The SQL user has no permission to select Customers".
                    if (strMessage != "")
                    {
                        if (selectedLanguage == "en")
                            strMessage = "No permission to the database." + "\r\n\r\n" + strMessage;
                        else if (selectedLanguage == "no")
                            strMessage = "Ingen tillatelse til databasen." + "\r\n\r\n" + strMessage;
                        else if (selectedLanguage == "de")
                            strMessage = "Ingen tilladelse til databasen." + "\r\n\r\n" + strMessage;
                        else if (selectedLanguage == "fi")
                            strMessage = "Tietokannasta ei ole lupaa." + "\r\n\r\n" + strMessage;
                        else
                            strMessage = "Ingen behörighet till databasen." + "\r\n\r\n" + strMessage;
                    }
                    else
                    {
                        // Reached only when neither an action nor a table was found, so the user
                        // sees just the heading.
                        if (selectedLanguage == "en")
                            strMessage = "No permission to the database.";
                        else if (selectedLanguage == "no")
                            strMessage = "Ingen tillatelse til databasen.";
                        else if (selectedLanguage == "de")
                            strMessage = "Ingen tilladelse til databasen.";
                        else if (selectedLanguage == "fi")
                            strMessage = "Tietokannasta ei ole lupaa.";
                        else
                            strMessage = "Ingen behörighet till databasen.";
                    }
                }
                    break;
                // Connection refused because the login was denied.
                case 4064:
                {
                    if (selectedLanguage == "en")
                        strMessage = "Could not connect to database because login was denied.";
                    else if (selectedLanguage == "no")
                        strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    else if (selectedLanguage == "de")
                        strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    else if (selectedLanguage == "fi")
                        strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    else
                        strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
                    break;
                // Gives the same text as the bare heading of the permission case above.
                case 262:
                {
                    if (selectedLanguage == "en")
                        strMessage = "No permission to the database.";
                    else if (selectedLanguage == "no")
                        strMessage = "Ingen tillatelse til databasen.";
                    else if (selectedLanguage == "de")
                        strMessage = "Ingen tilladelse til databasen.";
                    else if (selectedLanguage == "fi")
                        strMessage = "Tietokannasta ei ole lupaa.";
                    else
                        strMessage = "Ingen behörighet till databasen.";
                }
                    break;
                // Server unreachable, as the message says: either no connection to SQL Server or
                // wrong connection settings.
                case 2:
                {
                    if (selectedLanguage == "en")
                        strMessage =
                            "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    else if (selectedLanguage == "no")
                        strMessage =
                            "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    else if (selectedLanguage == "de")
                        strMessage =
                            "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    else if (selectedLanguage == "fi")
                        strMessage =
                            "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    else
                        strMessage =
                            "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
                    break;
                // This case and the next one give the same message: the named database does not
                // exist.
                case 911:
                {
                    if (selectedLanguage == "en")
                        strMessage =
                            "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    else if (selectedLanguage == "no")
                        strMessage =
                            "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "de")
                        strMessage =
                            "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "fi")
                        strMessage =
                            "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    else
                        strMessage =
                            "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
                    break;
                case 1038:
                {
                    if (selectedLanguage == "en")
                        strMessage =
                            "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    else if (selectedLanguage == "no")
                        strMessage =
                            "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "de")
                        strMessage =
                            "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    else if (selectedLanguage == "fi")
                        strMessage =
                            "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    else
                        strMessage =
                            "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
                    break;
                // Operation cancelled because a path or file name is invalid.
                case 3201:
                {
                    if (selectedLanguage == "en")
                        strMessage =
                            "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    else if (selectedLanguage == "no")
                        strMessage =
                            "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    else if (selectedLanguage == "de")
                        strMessage =
                            "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    else if (selectedLanguage == "fi")
                        strMessage =
                            "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    else
                        strMessage =
                            "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
                    break;
                // General lack of permission, with no attempt to name the action or the table.
                case 15151:
                {
                    if (selectedLanguage == "en")
                        strMessage = "The SQL user lacks permission to perform the operation.";
                    else if (selectedLanguage == "no")
                        strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    else if (selectedLanguage == "de")
                        strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    else if (selectedLanguage == "fi")
                        strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    else
                        strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
                    break;
                // A text value is longer than the column allows.
                case 8152:
                {
                    if (selectedLanguage == "en")
                        strMessage = "A text field contains more characters than the allowed number of characters.";
                    else if (selectedLanguage == "no")
                        strMessage =
                            "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    else if (selectedLanguage == "de")
                        strMessage =
                            "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    else if (selectedLanguage == "fi")
                        strMessage =
                            "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    else
                        strMessage =
                            "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
                    break;
                // Any other number gets this generic text. The full server text still reaches the
                // dialog and the log below.
                default:
                {
                    if (selectedLanguage == "en")
                        strMessage =
                            "An error occurred while connecting to the database. See the error log for more information.";
                    else if (selectedLanguage == "no")
                        strMessage =
                            "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                    else if (selectedLanguage == "de")
                        strMessage =
                            "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                    else if (selectedLanguage == "fi")
                        strMessage =
                            "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                    else
                        strMessage =
                            "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
                    break;
            }

            // DISPLAY USER FRIENDLY ERROR TO USER

            if (showMessage == true)
            {
                // The dialog gets this form's auto-scale ratios and extras so it sizes the same
                // way. The friendly text goes in its label, and e.Number followed by a colon and
                // e.Message goes in its text box.
                var s = new SQLError
                {
                    autoScaleRatioX = autoScaleRatioX,
                    autoScaleRatioY = autoScaleRatioY,
                    autoScaleExtraX = autoScaleExtraX,
                    autoScaleExtraY = autoScaleExtraY,
                    labelMessage1 = { Text = strMessage },
                    textBoxMessage = { Text = e.Number + ": " + e.Message }
                };

                // ShowDialog is modal, so the log entry below is written only after the user
                // closes the dialog.
                s.ShowDialog();
            }

            // SAVE USER FRIENDLY ERROR TO ERROR LOG

            var currentDateTime = DateTime.Now;

            // Logged whether or not the dialog was shown, with the same friendly text plus the raw
            // number and message, and stamped with the local time taken just above.
            SaveErrorLogEntry(currentDateTime, strMessage, e.Number + ": " + e.Message);

            // Always returns false, so a bool method can return this call's result directly as its
            // failure value. The callers in this file ignore it and return their own value.
            return false;
        }

        /// <summary>
        /// Every call in this file uses this overload, so each database error in the history
        /// methods shows the dialog to the user.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            // USE VALUE TO  TRUE TO DISPLAY CUSTOMER ERROR MESSAGE

            return SqlExceptionError(e, true);
        }

        #endregion

        #region "Database Insert History"

        // USE THIS IF YOU RUN SEVERAL SQL QUERIES AT ONCE TO SET HISTORY ID FIRST TO "0", THEN ADD SQL QUERIES TO FUNCTION, THEN RUN INSERT STATMENT TO HISTORY TABLES
        // SO THE MAIN SYSTEM RUNS SMOOTHLY WITHOUT DELAYS OR WAITING
        // USE HOW TO
        // 1. (FIRST) HISTORY ID SHOULD BE ONE (MAIN TABLE) 
        // 2. HISTORY SQL ADD COLUMNS

        #endregion
        #region HistorySqlParameter

        private string HistorySqlParameter(object value)
        {
            // The index is the list's current count, so the names run @HistoryValue0,
            // @HistoryValue1 and so on. They stay unique because the list and the query text are
            // cleared together.
            var parameterName = "@HistoryValue" + historySqlParameters.Count;
            // A null value is bound as an empty string. The returned name is put into the SQL text
            // where the value belongs.
            historySqlParameters.Add(new SqlParameter(parameterName, value ?? ""));
            return parameterName;
        }

        #endregion
        #region HistoryAdd

        /// <summary>
        /// Inserts the History header row for one change to one table row and returns its identity
        /// as text; callers pass that text as historyID to the HistoryAdd* methods. It runs at once
        /// on its own connection, not in the batch, and returns an empty string if the insert fails
        /// or yields no row.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            var HistorySqlCommand = new SqlCommand();
            // The command uses this connection, which is opened only right before execution and
            // closed in finally even when the insert throws.
            var HistorySqlcon = ConnectToDatabase(databaseConnection2);

            var sqlValueHistoryID = "";

            // CONNECT TO SQL DATABASE

            SqlDataReader HistorySqlReader;
            try
            {
                HistorySqlCommand = new SqlCommand();
                HistorySqlCommand.Connection = HistorySqlcon;
                HistorySqlCommand.CommandType = CommandType.Text;

                var tempSqlString = "";
                // Active is written as the literal 'True' and the other four columns are
                // parameters. The trailing select returns the new identity under the alias that is
                // read below.
                tempSqlString +=
                    "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('";
                tempSqlString += "True', ";
                tempSqlString += "@TableName, @TableID, @DateCreated, @UserCreated";
                tempSqlString += "); select @@identity as IdentityNo8";

                // The SQL text has no format placeholders, so Format returns it unchanged.
                HistorySqlCommand.CommandText = string.Format(tempSqlString, Name);
                HistorySqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                HistorySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date is converted by ConvertToSqlDateTime before it is bound.
                HistorySqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                // Records the logged-in user's name, or an empty string when it is null.
                HistorySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                // The connection is opened only after the command and all its parameters are set
                // up.
                HistorySqlcon.Open();

                // ExecuteReader runs both statements, and the reader lands on the result of the
                // select.
                HistorySqlReader = HistorySqlCommand.ExecuteReader();

                if (HistorySqlReader.HasRows)
                {
                    HistorySqlReader.Read();
                    // Reads the identity by its alias. When there is no row, the empty default is
                    // kept.
                    sqlValueHistoryID = HistorySqlReader["IdentityNo8"].ToString()
                        ;
                }
            }
            catch (SqlException f)
            {
                // A database error is shown and logged, and the method then returns the empty ID.
                SqlExceptionError(f);
            }
            finally
            {
                HistorySqlcon.Close();
            }

            // Empty when the insert threw or returned no row. Callers get no other failure signal,
            // so they must treat an empty string as failure.
            return sqlValueHistoryID;
        }

        #endregion
        #region HistoryAddFloat

        /// <summary>
        /// Queues a HistoryFloat row holding the column's stored number when it differs from
        /// compareValue, and returns true only when a row was queued. The value recorded is
        /// whatever the database holds when this runs. If it is called after the row has already
        /// been updated to compareValue, the two match and nothing is queued.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID,
            string columnName, string compareValue)
        {
            var HistorySqlcon = new SqlConnection();
            HistorySqlcon = ConnectToDatabase(databaseConnection2);

            var sqlValue = "";

            // CONNECT TO SQL DATABASE

            try
            {
                var HistorySqlCommand = new SqlCommand();
                HistorySqlCommand.Connection = HistorySqlcon;
                HistorySqlCommand.CommandType = CommandType.Text;

                var tempSqlCommand = "";
                // Builds the key column name by appending ID to the table name. With tableName
                // Invoice and columnName Amount, the query is SELECT Amount FROM Invoice WHERE
                // InvoiceID = @TableID, and only tableID is a parameter.
                tempSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName +
                                 "ID = @TableID";

                HistorySqlCommand.CommandText = string.Format(tempSqlCommand, Name);
                // A null tableID is bound as an empty string.
                HistorySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                // Each HistoryAdd* call opens and closes its own connection, so a save that checks
                // ten columns makes ten round trips before the batch is sent.
                HistorySqlcon.Open();

                var HistorySqlReader = HistorySqlCommand.ExecuteReader();

                if (HistorySqlReader.HasRows)
                {
                    HistorySqlReader.Read();
                    // Only the first row is read. If there is none, sqlValue stays empty, and a
                    // NULL column also gives an empty string through ToString.
                    sqlValue = HistorySqlReader[columnName].ToString()
                        ;
                }
            }
            catch (SqlException f)
            {
                // On a database error the dialog is shown and nothing is queued. The finally block
                // still closes the connection.
                SqlExceptionError(f);
                return false;
            }
            finally
            {
                HistorySqlcon.Close();
            }

            // FIX COMPARE VALUE

            if (GetDoubleFromString(sqlValue.Replace(",", "."), true) ==
                GetDoubleFromString(compareValue.Replace(",", "."), true))
                return false;

            // INSERT INTO HISTORY SQL QUERY

            if (strHistorySqlQuery != "")
                strHistorySqlQuery += " ; ";

            // Reached only when the two numbers differ after commas are replaced with dots, so
            // "12,5" and "12.5" count as equal and queue nothing. The separator check above adds "
            // ; " only when the batch already holds a statement.
            strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'True', ";
            strHistorySqlQuery += HistorySqlParameter(historyID);
            strHistorySqlQuery += ", ";
            strHistorySqlQuery += HistorySqlParameter(columnName);
            strHistorySqlQuery += ", ";
            // The stored text is queued with commas turned into dots, not the parsed number.
            strHistorySqlQuery += HistorySqlParameter(sqlValue.Replace(",", "."));
            strHistorySqlQuery += ")";

            return true;
        }

        #endregion
        #region HistoryAddInt

        /// <summary>
        /// Same read as HistoryAddFloat, but the comparison is plain text. The stored value must
        /// equal compareValue with its surrounding spaces removed, so " 5 " equals "5" while "05"
        /// does not, and a differing value is queued for HistoryInt.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID,
            string columnName, string compareValue)
        {
            var HistorySqlcon = new SqlConnection();
            HistorySqlcon = ConnectToDatabase(databaseConnection2);

            var sqlValue = "";

            // CONNECT TO SQL DATABASE

            try
            {
                var HistorySqlCommand = new SqlCommand();
                HistorySqlCommand.Connection = HistorySqlcon;
                HistorySqlCommand.CommandType = CommandType.Text;

                var tempSqlCommand = "";
                tempSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName +
                                 "ID = @TableID";

                HistorySqlCommand.CommandText = string.Format(tempSqlCommand, Name);
                HistorySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                HistorySqlcon.Open();

                var HistorySqlReader = HistorySqlCommand.ExecuteReader();

                if (HistorySqlReader.HasRows)
                {
                    HistorySqlReader.Read();
                    // A missing row or a NULL leaves an empty string. That differs from any
                    // non-empty compareValue, so it is then queued.
                    sqlValue = HistorySqlReader[columnName].ToString()
                        ;
                }
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return false;
            }
            finally
            {
                HistorySqlcon.Close();
            }

            // FIX COMPARE VALUE

            if (sqlValue == compareValue.Trim()) return false;

            // INSERT INTO HISTORY SQL QUERY

            if (strHistorySqlQuery != "")
                strHistorySqlQuery += " ; ";

            // Reached only when the texts differ. The batch gets an INSERT with three bound
            // values, and nothing is sent until HistoryInsertSqlQuery runs.
            strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'True', ";
            strHistorySqlQuery += HistorySqlParameter(historyID);
            strHistorySqlQuery += ", ";
            strHistorySqlQuery += HistorySqlParameter(columnName);
            strHistorySqlQuery += ", ";
            // The untrimmed stored text is recorded, not compareValue.
            strHistorySqlQuery += HistorySqlParameter(sqlValue);
            strHistorySqlQuery += ")";

            return true;
        }

        #endregion
        #region HistoryAddDate

        /// <summary>
        /// Queues a HistoryDate row when the stored date and time differ from compareValue.
        /// Equality is exact, so the same day with a different time of day counts as a change.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID,
            string columnName, DateTime compareValue)
        {
            var HistorySqlcon = new SqlConnection();
            HistorySqlcon = ConnectToDatabase(databaseConnection2);

            // Starts as the current time, and that is the value compared and queued if the query
            // returns no row.
            var sqlValue = new DateTime();
            sqlValue = DateTime.Now;

            // CONNECT TO SQL DATABASE

            try
            {
                var HistorySqlCommand = new SqlCommand();
                HistorySqlCommand.Connection = HistorySqlcon;
                HistorySqlCommand.CommandType = CommandType.Text;

                var tempSqlCommand = "";
                tempSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName +
                                 "ID = @TableID";

                HistorySqlCommand.CommandText = string.Format(tempSqlCommand, Name);
                HistorySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                HistorySqlcon.Open();

                var HistorySqlReader = HistorySqlCommand.ExecuteReader();

                if (HistorySqlReader.HasRows)
                {
                    HistorySqlReader.Read();
                    // A NULL date returns false before any comparison, so nothing is queued. The
                    // finally block still closes the connection.
                    if (HistorySqlReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value goes to its string form and back through Convert.ToDateTime, which
                    // parses with the current culture.
                    sqlValue = Convert.ToDateTime(HistorySqlReader[columnName].ToString());
                }
            }
            catch (SqlException f)
            {
                // Unlike the NULL return above, this path also shows the error dialog.
                SqlExceptionError(f);
                return false;
            }
            finally
            {
                HistorySqlcon.Close();
            }

            // Fix compare value

            if (sqlValue == compareValue) return false;

            // INSERT INTO HISTORY SQL QUERY

            if (strHistorySqlQuery != "")
                strHistorySqlQuery += " ; ";

            // Reached only when the two dates differ.
            strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'True', ";
            strHistorySqlQuery += HistorySqlParameter(historyID);
            strHistorySqlQuery += ", ";
            strHistorySqlQuery += HistorySqlParameter(columnName);
            strHistorySqlQuery += ", ";
            // The stored date is bound in the form that ConvertToSqlDate returns.
            strHistorySqlQuery += HistorySqlParameter(ConvertToSqlDate(sqlValue));
            strHistorySqlQuery += ")";

            return true;
        }

        #endregion
        #region HistoryAddNvarchar

        /// <summary>
        /// Queues the stored text in one of several HistoryNvarchar tables, chosen by its length,
        /// when it differs from compareValue. The comparison is exact and case-sensitive with no
        /// trimming, unlike HistoryAddInt.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID,
            string columnName, string compareValue)
        {
            var HistorySqlcon = new SqlConnection();
            HistorySqlcon = ConnectToDatabase(databaseConnection2);

            var sqlValue = "";

            // CONNECT TO SQL DATABASE

            try
            {
                var HistorySqlCommand = new SqlCommand();
                HistorySqlCommand.Connection = HistorySqlcon;
                HistorySqlCommand.CommandType = CommandType.Text;

                var tempSqlCommand = "";
                tempSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName +
                                 "ID = @TableID";

                HistorySqlCommand.CommandText = string.Format(tempSqlCommand, Name);
                HistorySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                HistorySqlcon.Open();

                var HistorySqlReader = HistorySqlCommand.ExecuteReader();

                if (HistorySqlReader.HasRows)
                {
                    HistorySqlReader.Read();
                    sqlValue = HistorySqlReader[columnName].ToString()
                        ;
                }
            }
            catch (SqlException f)
            {
                // On a database error the dialog is shown, nothing is queued and false is
                // returned.
                SqlExceptionError(f);
                return false;
            }
            finally
            {
                HistorySqlcon.Close();
            }

            // FIX COMPARE VALUE

            if (sqlValue == compareValue)
                return false;

            // INSERT INTO HISTORY SQL QUERY

            var columnNameSql = "";
            // Picks the table from the stored text's length, using the largest bound that length
            // reaches. A length of 2000 or more goes to HistoryNvarchar4000, 300 to 1999 to
            // HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
            // HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and an empty value to
            // HistoryNvarchar0. A 150-character value lands in HistoryNvarchar300.
            if (sqlValue.Length >= 2000)
                columnNameSql = "HistoryNvarchar4000";
            else if (sqlValue.Length >= 300)
                columnNameSql = "HistoryNvarchar2000";
            else if (sqlValue.Length >= 100)
                columnNameSql = "HistoryNvarchar300";
            else if (sqlValue.Length >= 30)
                columnNameSql = "HistoryNvarchar100";
            else if (sqlValue.Length >= 1)
                columnNameSql = "HistoryNvarchar30";
            else if (sqlValue.Length == 0)
                columnNameSql = "HistoryNvarchar0";
            else
                return false;

            // Statements are joined with " ; " so the whole batch runs as one command.
            if (strHistorySqlQuery != "")
                strHistorySqlQuery += " ; ";

            // The table name comes from the fixed set chosen above and is written into the SQL
            // text, while the values remain parameters.
            strHistorySqlQuery += "INSERT INTO [" + columnNameSql +
                                  "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'True', ";
            strHistorySqlQuery += HistorySqlParameter(historyID);
            strHistorySqlQuery += ", ";
            strHistorySqlQuery += HistorySqlParameter(columnName);
            strHistorySqlQuery += ", ";
            // The old text is bound whole; only the choice of table depends on its length.
            strHistorySqlQuery += HistorySqlParameter(sqlValue);
            strHistorySqlQuery += ")";

            return true;
        }

        #endregion
        #region HistoryAddBoolean

        /// <summary>
        /// Convert.ToBoolean needs the stored text to be "True" or "False". The empty string left
        /// when no row is found, or a NULL column, is not converted, and nothing is queued.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID,
            string columnName, bool compareValue)
        {
            // Same read as the other HistoryAdd* methods. After the finally block,
            // Convert.ToBoolean parses the stored text. Non-empty text other than true or false
            // throws a FormatException, which goes to the caller because only SqlException is
            // caught.
            var HistorySqlcon = new SqlConnection();
            HistorySqlcon = ConnectToDatabase(databaseConnection2);

            var sqlValue = "";

            // CONNECT TO SQL DATABASE

            try
            {
                var HistorySqlCommand = new SqlCommand();
                HistorySqlCommand.Connection = HistorySqlcon;
                HistorySqlCommand.CommandType = CommandType.Text;

                var tempSqlCommand = "";
                tempSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName +
                                 "ID = @TableID";

                HistorySqlCommand.CommandText = string.Format(tempSqlCommand, Name);
                HistorySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                HistorySqlcon.Open();

                var HistorySqlReader = HistorySqlCommand.ExecuteReader();

                if (HistorySqlReader.HasRows)
                {
                    HistorySqlReader.Read();
                    sqlValue = HistorySqlReader[columnName].ToString()
                        ;
                }
            }
            catch (SqlException f)
            {
                SqlExceptionError(f);
                return false;
            }
            finally
            {
                HistorySqlcon.Close();
            }

            // FIX COMPARE VALUE

            if (sqlValue == "" || Convert.ToBoolean(sqlValue) == compareValue)
                return false;

            // INSERT INTO HISTORY SQL QUERY

            if (strHistorySqlQuery != "")
                strHistorySqlQuery += " ; ";

            // Reached only when the stored flag differs from compareValue. The stored text is
            // queued as it was read.
            strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'True', ";
            strHistorySqlQuery += HistorySqlParameter(historyID);
            strHistorySqlQuery += ", ";
            strHistorySqlQuery += HistorySqlParameter(columnName);
            strHistorySqlQuery += ", ";
            strHistorySqlQuery += HistorySqlParameter(sqlValue);
            strHistorySqlQuery += ")";

            return true;
        }

        #endregion
        #region HistoryInsertSqlQuery

        /// <summary>
        /// Sends every queued history statement in one command with all the collected parameters,
        /// then clears the queue. Returns false when nothing is queued or the batch fails, and true
        /// when it ran.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // When nothing is queued, no connection is opened and the parameter list is left as it
            // is.
            if (strHistorySqlQuery.Trim() == "")
                return false;

            var HistorySqlcon = new SqlConnection();
            // The batch runs on a connection from databaseConnection2, the same source the
            // HistoryAdd* readers use.
            HistorySqlcon = ConnectToDatabase(databaseConnection2);

            try
            {
                // CONNECT TO SQL DATABASE

                var HistorySqlCommand = new SqlCommand();
                HistorySqlCommand.Connection = HistorySqlcon;
                HistorySqlCommand.CommandType = CommandType.Text;

                // The statements queued in this file hold only fixed SQL and parameter names, so
                // Format leaves them unchanged.
                HistorySqlCommand.CommandText = string.Format(strHistorySqlQuery, Name);
                // Every @HistoryValueN name in the text has a matching entry here, because each
                // one was added in the same HistorySqlParameter call that produced the name.
                HistorySqlCommand.Parameters.AddRange(historySqlParameters.ToArray());
                HistorySqlcon.Open();
                // ExecuteNonQuery runs all the INSERTs in one round trip. The affected-row count
                // is not used.
                var HistorySqlReader = HistorySqlCommand.ExecuteNonQuery();
            }
            catch (SqlException g)
            {
                // A failing batch is shown and logged before the queue is cleared in finally.
                SqlExceptionError(g);
                return false;
            }
            finally
            {
                // CLEAR sqlHistory VALUES SO ANOTHER INSERT ON NEXT SAVE WILL BE PERFORMED

                strHistorySqlQuery = "";
                // Clearing in finally empties the text and the parameters together, whether the
                // batch ran or failed. A failed batch is therefore discarded rather than retried,
                // and the next save starts again at @HistoryValue0.
                historySqlParameters.Clear();

                HistorySqlcon.Close();
            }

            // Reached only when the batch ran without a SqlException.
            return true;
        }

        #endregion
    }
}
