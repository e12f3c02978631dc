/*
 * Turns SQL Server exceptions into a localized message for the user and an error-log entry, and
 * records change history in History tables. SqlExceptionError picks a text from the exception
 * Number, and for three numbers from the table name and verb found in the message; it then
 * optionally shows the text in a SQLError dialog and always logs it, and every catch block below
 * routes through it. HistoryAdd inserts one History row and returns its identity as text. The
 * typed HistoryAdd methods each read a column's current value, compare it with a given value and,
 * when they differ, append an INSERT of the old value to the shared strHistorySqlQuery string.
 * HistoryInsertSqlQuery then sends that accumulated batch as one command and empties it, and each
 * database method opens its own connection from ConnectToDatabase(databaseConnection2) and closes
 * it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class OCRSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds a user-facing text from e.Number in three tiers. Numbers 15350 and -2 are tested
        /// first. Any other number except 229, 230 and 300 gets a fixed text for the numbers listed
        /// in the middle block, or a generic one. The numbers 229, 230 and 300 get a text assembled
        /// from e.Message. The text is shown only when showMessage is true, but it is logged in
        /// every case, and the method returns false in every case.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // ProcessStop runs before anything is built or shown, so it also happens when
            // showMessage is false and no dialog appears.
            ProcessStop();
            // Every branch below assigns a text for every language, so by the time the dialog and
            // the log are reached this is never empty.
            string strVisibleErrorMessage = "";
            // These two numbers are checked before the exclusion test below, so they never reach
            // the permission-parsing block.
            if (e.Number == 15350)
            {
                // Language choice used throughout: only the exact, case-sensitive codes "en",
                // "no", "de" and "fi" get their own text, and any other value, including null or
                // an empty string, falls through to the final else branch.
                if (selectedLanguage == "en")
                {
                    strVisibleErrorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    strVisibleErrorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    strVisibleErrorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strVisibleErrorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    strVisibleErrorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                {
                    // Number -2 gets the text about the server not responding within the specified
                    // time.
                    strVisibleErrorMessage = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    strVisibleErrorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    strVisibleErrorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    strVisibleErrorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    strVisibleErrorMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number != 229 && e.Number != 230 && e.Number != 300)
            {
                // Only numbers other than 229, 230 and 300 reach this block; those three go to the
                // final else, which parses e.Message instead of using a fixed text.
                if (e.Number == 4064)
                {
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "Could not connect to database because login was denied.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                    }
                }
                else if (e.Number == 262)
                {
                    // Number 262 gets the same no-permission sentence that the parsing block below
                    // uses as its heading.
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "Ingen behörighet till databasen.";
                    }
                }
                else if (e.Number == 2)
                {
                    if (selectedLanguage == "en")
                    {
                        // Number 2 gets the longest fixed text, which names both a missing
                        // connection and wrong connection settings as possible causes.
                        strVisibleErrorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                    }
                }
                else if (e.Number == 911)
                {
                    // Numbers 911 and 1038 get word-for-word identical texts in every language, so
                    // editing one branch without the other makes them drift apart.
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 1038)
                {
                    // Duplicate of the 911 texts; keep both in step when wording changes.
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 3201)
                {
                    // Number 3201 gets the text about an invalid path or filename.
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                    }
                }
                else if (e.Number == 15151)
                {
                    // Number 15151 gets the text about the SQL user lacking permission for the
                    // operation.
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "The SQL user lacks permission to perform the operation.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                    }
                }
                else if (e.Number == 8152)
                {
                    // Number 8152 gets the text about a text field being longer than allowed.
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "A text field contains more characters than the allowed number of characters.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    }
                    else
                    {
                        strVisibleErrorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                    }
                }
                else if (selectedLanguage == "en")
                {
                    // Fallback for every number not matched above; it points to the error log,
                    // where SaveErrorLogEntry at the end stores the raw number and message.
                    strVisibleErrorMessage = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    strVisibleErrorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    strVisibleErrorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    strVisibleErrorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    strVisibleErrorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }
            else
            {
                // Here strSqlCommand holds a localized verb to show the user, not SQL text; both
                // strings stay empty when nothing is found in the message.
                string strSqlCommand = "";
                string strTableName = "";

                // Scans mainDatabaseTable in array order and keeps the ShowName of the first entry
                // whose Name occurs in the message. When one Name is a substring of another, the
                // entry that comes first in the array decides which display name is used.
                for (short i = 0; i < mainDatabaseTable.Length; i++)
                {
                    // String.Contains here is an ordinal, case-sensitive test, so a table name
                    // that appears in the message in different casing is not found.
                    if (e.Message.Contains(mainDatabaseTable[i].Name))
                    {
                        strTableName = mainDatabaseTable[i].ShowName;
                        break;
                    }
                }

                // The message is upper-cased before each test, so the verb search ignores case.
                // Verbs are tried in the order SELECT, UPDATE, INSERT, DELETE, and the first hit
                // wins; a message that mentions both SELECT and DELETE yields the select verb.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strSqlCommand = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSqlCommand = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSqlCommand = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSqlCommand = "hakea";
                    }
                    else
                    {
                        strSqlCommand = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strSqlCommand = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSqlCommand = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSqlCommand = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSqlCommand = "muuttaa";
                    }
                    else
                    {
                        strSqlCommand = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strSqlCommand = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSqlCommand = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSqlCommand = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSqlCommand = "lisätä";
                    }
                    else
                    {
                        strSqlCommand = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        strSqlCommand = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strSqlCommand = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strSqlCommand = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strSqlCommand = "poistaa";
                    }
                    else
                    {
                        strSqlCommand = "ta bort";
                    }
                }
                // Four combinations follow: verb and table, verb only, table only, or neither. In
                // the last case strVisibleErrorMessage stays empty at this point.
                if (strSqlCommand != "" && strTableName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Example: a message containing "UPDATE" and the Name of an entry whose
                        // ShowName is "Customers" gives, in English, "The SQL user has no
                        // permission to update Customers", before the heading is added below.
                        strVisibleErrorMessage = "The SQL user has no permission to " + strSqlCommand + " " + strTableName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "SQL-brukeren har ingen tillatelse til å " + strSqlCommand + " " + strTableName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "SQL-brugeren har ingen tilladelse til å " + strSqlCommand + " " + strTableName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "SQL-käyttäjälle ei ole lupaa " + strSqlCommand + " " + strTableName;
                    }
                    else
                    {
                        strVisibleErrorMessage = "SQL användaren saknar behörighet att " + strSqlCommand + " " + strTableName;
                    }
                }
                else if (strSqlCommand != "" && strTableName == "")
                {
                    if (selectedLanguage == "en")
                    {
                        // With a verb but no table, the same fixed suffix text follows the verb in
                        // every language instead of a display name.
                        strVisibleErrorMessage = "The SQL user has no permission to " + strSqlCommand + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "SQL-brukeren har ingen tillatelse til å " + strSqlCommand + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "SQL-brugeren har ingen tilladelse til å " + strSqlCommand + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "SQL-käyttäjälle ei ole lupaa " + strSqlCommand + " okänt object";
                    }
                    else
                    {
                        strVisibleErrorMessage = "SQL användaren saknar behörighet att " + strSqlCommand + " okänt object";
                    }
                }
                else if (strSqlCommand == "" && strTableName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // With a table but no verb, a wording that needs no verb is used, naming
                        // only the display name.
                        strVisibleErrorMessage = "The SQL user lacks permission to perform action for " + strTableName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTableName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strTableName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTableName;
                    }
                    else
                    {
                        strVisibleErrorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strTableName;
                    }
                }
                // If any of the three combinations produced a line, a no-permission heading and a
                // blank line (\r\n\r\n) are put in front of it. Otherwise the heading alone
                // becomes the whole message, so this block never leaves the text empty.
                if (strVisibleErrorMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strVisibleErrorMessage = "No permission to the database.\r\n\r\n" + strVisibleErrorMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strVisibleErrorMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strVisibleErrorMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strVisibleErrorMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strVisibleErrorMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strVisibleErrorMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strVisibleErrorMessage;
                    }
                    else
                    {
                        strVisibleErrorMessage = "Ingen behörighet till databasen.\r\n\r\n" + strVisibleErrorMessage;
                    }
                }
                else if (selectedLanguage == "en")
                {
                    // Reached when neither a verb nor a table name was found in the message.
                    strVisibleErrorMessage = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    strVisibleErrorMessage = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    strVisibleErrorMessage = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strVisibleErrorMessage = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    strVisibleErrorMessage = "Ingen behörighet till databasen.";
                }
            }
            // When false, no dialog is shown, but the log entry below is still written and false
            // is still returned.
            if (showMessage == true)
            {
                // A new dialog is created on each call. The four auto-scale values are copied from
                // this form before the dialog is shown so that it is sized the same way.
                SQLError informationForm_ = new SQLError();
                informationForm_.autoScaleRatioX = autoScaleRatioX;
                informationForm_.autoScaleRatioY = autoScaleRatioY;
                informationForm_.autoScaleExtraX = autoScaleExtraX;
                informationForm_.autoScaleExtraY = autoScaleExtraY;

                // The label gets the friendly localized text, while the text box gets the raw
                // "number: message" form, for example "262: " followed by the server's message.
                informationForm_.labelMessage1.Text = strVisibleErrorMessage;
                informationForm_.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog is modal, so the code after it, the log write and the return, runs
                // only after the user closes the dialog.
                informationForm_.ShowDialog();
            }
            // The time is taken after the dialog closes, so when a dialog was shown the logged
            // time is when it was dismissed, not when the error occurred.
            DateTime dateTime = DateTime.Now;

            // The log gets the same friendly text the dialog showed, plus the number and raw
            // message joined by ": ".
            SaveErrorLogEntry(dateTime, strVisibleErrorMessage, e.Number + ": " + e.Message);
            // Returns false in every case, so a caller can return this call's result as its own
            // failure value.
            return false;
        }

        /// <summary>
        /// Shorthand that always shows the dialog; every catch block in this file uses it.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Inserts one History row for the given table name and row id, stamped with dateTime and
        /// the logged-in user's name. It then reads back the new identity in the same batch. It
        /// returns that identity as text, or "" when the insert fails or no row comes back; the
        /// HistoryAdd detail methods take a historyID string of this form.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            // Stays "" if the reader has no rows, so an empty result does not by itself tell a
            // failure apart from a missing identity.
            string strTableId = "";
            new SqlConnection();
            // The connection is only created here; it is opened just before the reader runs, and
            // the finally block closes it on every path.
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string strSqlCommand = "";
            try
            {
                SqlCommand sqlCommand_ = new SqlCommand();
                sqlCommand_.Connection = sqlConnection1;
                sqlCommand_.CommandType = CommandType.Text;

                strSqlCommand = "";
                // Active is written as the literal 'True', and DateCreated as a quoted literal
                // from ConvertToSqlDateTime. TableName, TableID and UserCreated go in as
                // parameters.
                strSqlCommand = strSqlCommand + "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES(";
                strSqlCommand = strSqlCommand + "'" + "True" + "', ";
                strSqlCommand = strSqlCommand + "@TableName, ";
                strSqlCommand = strSqlCommand + "@TableID, ";
                strSqlCommand = strSqlCommand + "'" + ConvertToSqlDateTime(dateTime) + "', ";
                // The INSERT returns no result set, so the reader's first result set is this
                // SELECT. @@identity yields the last identity value generated in the session, read
                // back under the alias IdentityNo8.
                strSqlCommand = strSqlCommand + "@UserCreated); select @@identity as IdentityNo8";
                sqlCommand_.CommandText = string.Format(strSqlCommand, this.Name);
                // Null arguments become "" so that AddWithValue always receives a string value
                // instead of null.
                sqlCommand_.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand_.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The user name comes from loggedInUser; a null UserName is stored as "".
                sqlCommand_.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand_.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // Only the first row is read, and the identity is turned into text, for
                    // example "42", which is what callers receive.
                    strTableId = sqlDataReader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException sqle)
            {
                // The user sees the dialog and the error is logged, then "" is returned; the
                // finally block still closes the connection before the method exits.
                SqlExceptionError(sqle);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }

            return strTableId;
        }

        /// <summary>
        /// Reads the current value of columnName in the row of tableName whose key column is
        /// tableName + "ID", and compares it numerically with compareValue. Only when they differ
        /// does it append an INSERT into HistoryFloat, holding the old value, to
        /// strHistorySqlQuery. It returns true only when a statement was queued; equal values and
        /// SQL errors return false.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string strValueFromDatabase = "";
            string strSqlCommand = "";
            try
            {
                SqlCommand sqlCommand_ = new SqlCommand();
                sqlCommand_.Connection = sqlConnection1;
                sqlCommand_.CommandType = CommandType.Text;
                strSqlCommand = "";
                // The key column name is derived from the table name. For example, tableName
                // "Invoice" and columnName "Amount" give "SELECT Amount FROM Invoice WHERE
                // InvoiceID = @TableID". Both names are placed in the text as given.
                strSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand_.CommandText = string.Format(strSqlCommand, this.Name);
                // Only the row id travels as a parameter, sent as a string; a null id becomes "".
                sqlCommand_.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand_.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // The same columnName string indexes the reader, so it must match the returned
                    // column's name exactly. A NULL column gives "" through DBNull.ToString, and
                    // only the first row is read.
                    strValueFromDatabase = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Commas become dots on both sides before GetDoubleFromString, so a stored "12,5" and
            // a given "12.5" reach it as the same text "12.5".
            if (GetDoubleFromString(strValueFromDatabase.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // No change means nothing is queued; false here does not signal an error.
                return false;
            }
            // Statements are joined with " ; " so the whole queue can run as one batch; the first
            // statement gets no leading separator.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            // The row records the value read from the database before the change, not
            // compareValue.
            strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'" + "True" + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(historyID) + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(columnName) + "', ";
            // The old value is stored in its dot-decimal form, so "12,5" is written as '12.5'.
            strHistorySqlQuery += "'" + QuoteSqlText(strValueFromDatabase.Replace(",", ".")) + "')";
            return true;
        }

        /// <summary>
        /// Same read, compare and queue sequence as HistoryAddFloat, but the comparison is plain
        /// text equality and the row goes to HistoryInt.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string strValueFromDatabase = "";
            string strSqlCommand = "";
            try
            {
                SqlCommand sqlCommand_ = new SqlCommand();
                sqlCommand_.Connection = sqlConnection1;
                sqlCommand_.CommandType = CommandType.Text;
                strSqlCommand = "";
                strSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand_.CommandText = string.Format(strSqlCommand, this.Name);
                sqlCommand_.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand_.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    strValueFromDatabase = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Only compareValue is trimmed, so " 5 " matches a stored "5", while "05" does not
            // match "5" because no number parsing is done.
            if (strValueFromDatabase == compareValue.Trim())
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'" + "True" + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(historyID) + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(columnName) + "', ";
            // The old value is queued exactly as read, with quotes doubled by QuoteSqlText.
            strHistorySqlQuery += "'" + QuoteSqlText(strValueFromDatabase) + "')";
            return true;
        }

        /// <summary>
        /// Same sequence for a date column, but a database NULL ends the method with false before
        /// any comparison, and the old value is queued into HistoryDate.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            DateTime dateTimeValueFromDatabase = DateTime.Now;
            string strSqlCommand = "";
            try
            {
                SqlCommand sqlCommand_ = new SqlCommand();
                sqlCommand_.Connection = sqlConnection1;
                sqlCommand_.CommandType = CommandType.Text;
                strSqlCommand = "";
                strSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand_.CommandText = string.Format(strSqlCommand, this.Name);
                sqlCommand_.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand_.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // This return is inside the try block, so the finally block still closes the
                    // connection.
                    if (sqlDataReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    dateTimeValueFromDatabase = Convert.ToDateTime(sqlDataReader[columnName].ToString());
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // DateTime equality compares the full value, time of day included, so two values on
            // the same date with different times count as a change.
            if (dateTimeValueFromDatabase == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'" + "True" + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(historyID) + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(columnName) + "', ";
            // The old value is written through ConvertToSqlDate rather than as a parameter.
            strHistorySqlQuery += "'" + ConvertToSqlDate(dateTimeValueFromDatabase) + "')";
            return true;
        }

        /// <summary>
        /// Same sequence for text columns; the old value goes to one of several HistoryNvarchar
        /// tables chosen by its length.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string strValueFromDatabase = "";
            string strSqlCommand = "";
            try
            {
                SqlCommand sqlCommand_ = new SqlCommand();
                sqlCommand_.Connection = sqlConnection1;
                sqlCommand_.CommandType = CommandType.Text;
                strSqlCommand = "";
                strSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand_.CommandText = string.Format(strSqlCommand, this.Name);
                sqlCommand_.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand_.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    strValueFromDatabase = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Exact, case-sensitive comparison with no trimming, unlike HistoryAddInt: "Abc" and
            // "abc " both count as changes from "abc".
            if (strValueFromDatabase == compareValue)
            {
                return false;
            }
            string str = "";
            // The tiers are taken from the top down: 2000 or more goes to 4000, 300 to 1999 to
            // 2000, 100 to 299 to 300, 30 to 99 to 100, and 1 to 29 to 30. For example, a
            // 150-character old value goes to HistoryNvarchar300.
            if (strValueFromDatabase.Length >= 2000)
            {
                str = "HistoryNvarchar4000";
            }
            else if (strValueFromDatabase.Length >= 300)
            {
                str = "HistoryNvarchar2000";
            }
            else if (strValueFromDatabase.Length >= 100)
            {
                str = "HistoryNvarchar300";
            }
            else if (strValueFromDatabase.Length >= 30)
            {
                str = "HistoryNvarchar100";
            }
            else if (strValueFromDatabase.Length >= 1)
            {
                str = "HistoryNvarchar30";
            }
            else
            {
                // An empty old value, including a NULL column or a missing row, is queued into
                // HistoryNvarchar0.
                str = "HistoryNvarchar0";
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery += "INSERT INTO [" + str + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'" + "True" + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(historyID) + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(columnName) + "', ";
            // The old value is quoted inline with the same quote doubling that QuoteSqlText
            // applies; strValueFromDatabase is never null here.
            strHistorySqlQuery += "'" + strValueFromDatabase.Replace("'", "''") + "')";
            return true;
        }

        /// <summary>
        /// Same sequence for a bit column; the value read as text is parsed and compared with
        /// compareValue, and a difference is queued into HistoryBoolean.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string strValueFromDatabase = "";
            string strSqlCommand = "";
            try
            {
                SqlCommand sqlCommand_ = new SqlCommand();
                sqlCommand_.Connection = sqlConnection1;
                sqlCommand_.CommandType = CommandType.Text;
                strSqlCommand = "";
                strSqlCommand = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand_.CommandText = string.Format(strSqlCommand, this.Name);
                sqlCommand_.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader = sqlCommand_.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // A bit column's ToString gives "True" or "False", which is the form
                    // Convert.ToBoolean parses below.
                    strValueFromDatabase = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Convert.ToBoolean accepts only "True" or "False", in any case, with surrounding
            // spaces allowed. An empty value, from a missing row or a database NULL, holds no old
            // value, so nothing is queued.
            if (strValueFromDatabase == "" || Convert.ToBoolean(strValueFromDatabase) == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(";
            strHistorySqlQuery += "'" + "True" + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(historyID) + "', ";
            strHistorySqlQuery += "'" + QuoteSqlText(columnName) + "', ";
            // The old value is stored as its text, "True" or "False".
            strHistorySqlQuery += "'" + QuoteSqlText(strValueFromDatabase) + "')";
            return true;
        }

        /// <summary>
        /// Makes text fit inside a single-quoted SQL literal: null becomes "" and each ' is
        /// doubled, so it's becomes it''s.
        /// </summary>
        private static string QuoteSqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Sends every statement queued in strHistorySqlQuery as one command. It returns false when
        /// the queue is empty or the batch fails, and true otherwise.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // An empty or whitespace-only queue returns false without opening a connection, so
            // false here does not mean an error.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            new SqlConnection();
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand_ = new SqlCommand();
                sqlCommand_.Connection = sqlConnection1;
                sqlCommand_.CommandType = CommandType.Text;
                // The batch text holds statements joined by " ; ", all executed in a single round
                // trip.
                sqlCommand_.CommandText = strHistorySqlQuery;
                sqlConnection1.Open();
                // The affected-row count is not used; success is judged only by the absence of a
                // SqlException.
                int i = sqlCommand_.ExecuteNonQuery();
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                // The error is shown and logged before false is returned, and the finally block
                // still runs.
                return false;
            }
            finally
            {
                // The queue is cleared in finally, so it is emptied after a success and after a
                // failure alike; a failed batch is not kept for a later call.
                strHistorySqlQuery = "";
                sqlConnection1.Close();
            }

            // True means the batch ran without a SqlException.
            return true;
        }
    }
}
