/*
 * Turns a SqlException into a short message in the user's language, optionally shows it in a modal
 * SQLError dialog, and always writes it to the error log. Also records column-level change history
 * for database rows. HistoryAdd inserts a History header row and returns its identity. The
 * HistoryAdd* methods each read a column's current stored value, compare it with an incoming
 * value, and when they differ append an INSERT of the old value to the shared strHistorySqlQuery
 * field. HistoryInsertSqlQuery then runs the whole accumulated batch in one command and empties
 * the field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Windows.Forms;
using System.DirectoryServices;
using System.IO.Compression;
using BarcodeLib;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class ChangeBillPost : Form
    {
        #region SqlExceptionError
        /// <summary>
        /// Builds sqlMessageShort by testing e.Number against a fixed chain of cases, then shows a
        /// dialog when showMessage is true, then logs. Every path returns false, and any
        /// SqlException that is not caught by this method's callers reaches here with its number
        /// and text.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            bool result = true;
            // ProcessStop runs first, before any message is built or any modal dialog opens.
            ProcessStop();

            #region if sql error
            // Starts empty. Only the branch for 229/230/300 depends on this, because it tests for
            // an empty message later to decide whether to add detail text.
            string sqlMessageShort = "";
            string strTableName;
            string foundInDatabaseTableName;
            SQLError sqlErrorForm;
            DateTime dateTime;

            // Every case below repeats one pattern. selectedLanguage "en", "no", "de" or "fi" each
            // pick their own text, and any other value, including null, falls through to the final
            // else.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    sqlMessageShort = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    sqlMessageShort = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                strTableName = "";
                //Du har ikke rettighet til å databasen
                foundInDatabaseTableName = "";
                // byt is a hand-kept index that runs alongside the foreach. It addresses
                // mainDatabaseTable by position, so it must be incremented exactly once per item
                // that does not match.
                short byt = 0;
                foreach (MainDatabaseTables s in mainDatabaseTable)
                {
                    // A plain substring test against the raw message, so the first table in list
                    // order whose Name occurs anywhere in the text wins. The table's ShowName, not
                    // its Name, goes into the message.
                    if (e.Message.Contains(mainDatabaseTable[byt].Name))
                    {
                        foundInDatabaseTableName = mainDatabaseTable[byt].ShowName;
                        break;
                    }
                    byt++;
                }

                // The message is upper-cased, so a keyword matches in any letter case. Keywords
                // are tried in the order SELECT, UPDATE, INSERT, DELETE, and the first hit decides
                // the verb, even if a later keyword also appears.
                if (e.Message.ToUpper().Contains("SELECT"))
                {
                    if (selectedLanguage == "en")
                    {
                        strTableName = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strTableName = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strTableName = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strTableName = "hakea";
                    }
                    else
                    {
                        strTableName = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE"))
                {
                    if (selectedLanguage == "en")
                    {
                        strTableName = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strTableName = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strTableName = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strTableName = "muuttaa";
                    }
                    else
                    {
                        strTableName = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT"))
                {
                    if (selectedLanguage == "en")
                    {
                        strTableName = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strTableName = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strTableName = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strTableName = "lisätä";
                    }
                    else
                    {
                        strTableName = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE"))
                {
                    if (selectedLanguage == "en")
                    {
                        strTableName = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strTableName = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strTableName = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strTableName = "poistaa";
                    }
                    else
                    {
                        strTableName = "ta bort";
                    }
                }

                // There are four outcomes: verb and table both found, verb only, table only, or
                // neither. For example, with "en", a message containing "select" and a table whose
                // ShowName is "Posts" gives "The SQL user has no permission to select Posts".
                if (strTableName != "" && foundInDatabaseTableName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        sqlMessageShort = "The SQL user has no permission to " + strTableName + " " + foundInDatabaseTableName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessageShort = "SQL-brukeren har ingen tillatelse til å " + strTableName + " " + foundInDatabaseTableName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessageShort = "SQL-brugeren har ingen tilladelse til å " + strTableName + " " + foundInDatabaseTableName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessageShort = "SQL-käyttäjälle ei ole lupaa " + strTableName + " " + foundInDatabaseTableName;
                    }
                    else
                    {
                        sqlMessageShort = "SQL användaren saknar behörighet att " + strTableName + " " + foundInDatabaseTableName;
                    }
                }
                else if (strTableName != "" && foundInDatabaseTableName == "")
                {
                    if (selectedLanguage == "en")
                    {
                        sqlMessageShort = "The SQL user has no permission to " + strTableName + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessageShort = "SQL-brukeren har ingen tillatelse til å " + strTableName + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessageShort = "SQL-brugeren har ingen tilladelse til å " + strTableName + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessageShort = "SQL-käyttäjälle ei ole lupaa " + strTableName + " " + "okänt object";
                    }
                    else
                    {
                        sqlMessageShort = "SQL användaren saknar behörighet att " + strTableName + " okänt object";
                    }
                }
                else if (strTableName == "" && foundInDatabaseTableName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        sqlMessageShort = "The SQL user lacks permission to perform action for " + foundInDatabaseTableName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessageShort = "SQL-brukeren mangler tillatelse til å utføre handling for " + foundInDatabaseTableName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessageShort = "SQL-bruger mangler tilladelse til at udføre handling for " + foundInDatabaseTableName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessageShort = "SQL-käyttäjälle ei ole oikeutta toimia: " + foundInDatabaseTableName;
                    }
                    else
                    {
                        sqlMessageShort = "SQL användaren saknar behörighet att utföra åtgärd för " + foundInDatabaseTableName;
                    }
                }
                // A non-empty detail means one of the three combinations above matched. The
                // general no-permission header plus a blank line (\r\n\r\n) goes in front of it,
                // so the dialog shows the headline first.
                if (sqlMessageShort != "")
                {
                    if (selectedLanguage == "en")
                    {
                        sqlMessageShort = "No permission to the database.\r\n\r\n" + sqlMessageShort;
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessageShort = "Ingen tillatelse til databasen.\r\n\r\n" + sqlMessageShort;
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessageShort = "Ingen tilladelse til databasen.\r\n\r\n" + sqlMessageShort;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessageShort = "Tietokannasta ei ole lupaa.\r\n\r\n" + sqlMessageShort;
                    }
                    else
                    {
                        sqlMessageShort = "Ingen behörighet till databasen.\r\n\r\n" + sqlMessageShort;
                    }
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        sqlMessageShort = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlMessageShort = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlMessageShort = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlMessageShort = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        sqlMessageShort = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    sqlMessageShort = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    sqlMessageShort = "Ingen behörighet till databasen.";
                }
            }
            //Server reagerer ikke. Router er ikke tilgengelig. Innstillinger på arbeidsstasjonen er mulig.
            else if (e.Number == 2)
            {
                //Databasemaskinen du forsøk å ta deg til er ikke tigjengelig
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    sqlMessageShort = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    sqlMessageShort = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    sqlMessageShort = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            //Operasjonen sies å ha blitt kansellert.
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    sqlMessageShort = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            //brukeren mangler nødvendige tillatelser for å udføre denne PERFORM operasjonen
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    sqlMessageShort = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            //String eller binærdata vil bli trunkert
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    sqlMessageShort = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    sqlMessageShort = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    sqlMessageShort = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    sqlMessageShort = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    sqlMessageShort = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    sqlMessageShort = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }
            #endregion

            #region if showMessage==true
            // Skipped when showMessage is false. The error log entry below is still written in
            // that case.
            if (showMessage == true)
            {
                sqlErrorForm = new SQLError();
                // The scaling values are copied from this form onto the dialog before it is shown.
                sqlErrorForm.autoScaleRatioX = autoScaleRatioX;
                sqlErrorForm.autoScaleRatioY = autoScaleRatioY;
                sqlErrorForm.autoScaleExtraX = autoScaleExtraX;
                sqlErrorForm.autoScaleExtraY = autoScaleExtraY;

                // Every branch of this chain assigns the same text, so the label always receives
                // sqlMessageShort whatever e.Number is.
                if (e.Number == -2)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else if (e.Number == 229)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else if (e.Number == 2)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else if (e.Number == 911)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else if (e.Number == 1038)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else if (e.Number == 3201)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else if (e.Number == 15151)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else if (e.Number == 8152)
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                else
                {
                    sqlErrorForm.labelMessage1.Text = sqlMessageShort;
                }
                // The text box holds the raw server detail as "number: message". Example: "2: "
                // followed by the server's own text.
                sqlErrorForm.textBoxMessage.Text = e.Number + ": " + e.Message;
                // Modal. Execution stops here until the user closes the dialog, so the log entry
                // below is written after that.
                sqlErrorForm.ShowDialog();
            }
            #endregion
            // The timestamp is taken after the dialog closes, not when the error occurred.
            dateTime = DateTime.Now;
            // The localized short text and the raw "number: message" are stored together. This
            // happens on every call, whether or not a dialog was shown.
            SaveErrorLogEntry(dateTime, sqlMessageShort, e.Number + ": " + e.Message);
            return false;
        }
        /// <summary>
        /// Shorthand overload that always shows the dialog. It is the form used by every history
        /// method below.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }
        #endregion

        /// <summary>
        /// Inserts one active History row for tableName/tableID, dated by dateTime and stamped with
        /// the logged-in user's name. It returns the new row's identity as a string, or "" when no
        /// row is returned or a SqlException occurs; in the error case the error dialog is shown
        /// and the error is logged.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            SqlConnection connection = new SqlConnection();
            // The connection object comes from ConnectToDatabase using databaseConnection2. It is
            // only opened later inside the try, and finally closes it on every exit.
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                string strConvertToSqlDateTime = "";
                string strLoggedInUserUserName = "";
                string strCmdCommandText = "";
                strConvertToSqlDateTime = ConvertToSqlDateTime(dateTime);
                strLoggedInUserUserName = loggedInUser.UserName;
                // The INSERT and "select @@identity" run as one batch. The first result set the
                // reader sees is therefore the single-row identity column, aliased IdentityNo8.
                strCmdCommandText = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('True'" +
                             ", @TableName" +
                             ", @TableID" +
                             ", @DateCreated" +
                             ", @UserCreated" +
                             "); " + "select @@identity as IdentityNo8";
                cmd.CommandText = string.Format(strCmdCommandText, this.Name);
                // The values go in as parameters, and a null argument becomes an empty string
                // rather than a null parameter value.
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date is sent as the string that ConvertToSqlDateTime produces, not as a
                // DateTime parameter.
                cmd.Parameters.AddWithValue("@DateCreated", strConvertToSqlDateTime ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", strLoggedInUserUserName ?? "");
                connection.Open();
                string identityNo = "";
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // The identity is read by its alias and converted to text. The detail methods
                    // take a historyID string and write it into their [HistoryID] column.
                    identityNo = reader["IdentityNo8"].ToString();
                }
                return identityNo;
            }
            catch (SqlException e)
            {
                // The error is reported through the dialog and log, then "" tells the caller that
                // no History row id is available.
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Queues the stored value of a numeric column as history when it differs from
        /// compareValue. It reads the current value from the database, so it must run before the
        /// row is updated; otherwise both values match and nothing is queued. It returns true only
        /// when an INSERT was appended to strHistorySqlQuery.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string oldValue;
            oldValue = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                //      HISTORY
                string strCmdCommandText = "";
                //old value
                strCmdCommandText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strCmdCommandText, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // If no row matches, oldValue stays "". A NULL column also converts to ""
                    // through ToString.
                    oldValue = reader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Commas are turned into dots on both sides before GetDoubleFromString, so "12,5" and
            // "12.5" reach it in the same form. Equal results mean nothing changed and nothing is
            // queued.
            if (GetDoubleFromString(oldValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }
            //      HISTORY
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The stored text uses a dot as the decimal separator, and single quotes are doubled
            // so that they survive inside the SQL string literal.
            string strOldValue = oldValue.Replace(",", ".").Replace("'", "''");
            // Only appended to the shared batch here. Nothing is written until
            // HistoryInsertSqlQuery runs.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strOldValue + "')";
            return true;
        }
        /// <summary>
        /// Same read-compare-queue flow as HistoryAddFloat, but for integer columns, and the
        /// comparison is done on text rather than parsed numbers.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string oldValue;
            oldValue = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                //      HISTORY
                string strCmdCommandText = "";
                //old value
                strCmdCommandText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strCmdCommandText, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    oldValue = reader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // A string comparison in which only compareValue is trimmed. " 5 " matches "5", but
            // "05" does not match "5", so that pair counts as a change.
            if (oldValue == compareValue.Trim())
            {
                return false;
            }
            //      HISTORY
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The old value is stored as the text read from the database, with single quotes
            // doubled.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + oldValue.Replace("'", "''") + "')";
            return true;
        }
        /// <summary>
        /// Date variant of the same flow. A NULL stored value is never recorded, and only a
        /// differing non-null date is queued.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            //  old value
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            // This default stays in place when no row matches, so the comparison below is then
            // made against the current time.
            DateTime oldValue = DateTime.Now;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                //      HISTORY
                string strCmdCommandText = "";
                //old value
                strCmdCommandText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strCmdCommandText, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // A NULL column ends the method with false. The finally block still closes the
                    // connection.
                    if (reader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value is turned into text and parsed back with Convert.ToDateTime, so it
                    // passes through the current culture's date format.
                    oldValue = Convert.ToDateTime(reader[columnName].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Full DateTime equality, so a difference in the time part alone also counts as a
            // change.
            if (oldValue == compareValue)
            {
                return false;
            }
            //      HISTORY
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The old date is written through ConvertToSqlDate, not ConvertToSqlDateTime, into
            // HistoryDate.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(oldValue) + "')";
            return true;
        }
        /// <summary>
        /// Text-column variant. After the read and compare, it chooses a destination table by the
        /// length of the old value, so that longer texts go to tables whose names carry larger
        /// sizes.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string oldValue;
            string sqlTable;
            oldValue = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                //      HISTORY
                string strCmdCommandText = "";
                //old value
                strCmdCommandText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strCmdCommandText, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    oldValue = reader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // An exact, case-sensitive comparison. Whitespace or letter-case differences count as
            // changes.
            if (oldValue == compareValue)
            {
                return false;
            }
            //  definer SQL table
            if (oldValue.Length >= 2000)
            {
                sqlTable = "HistoryNvarchar4000";
            }
            else if (oldValue.Length >= 300)
            {
                sqlTable = "HistoryNvarchar2000";
            }
            else if (oldValue.Length >= 100)
            {
                sqlTable = "HistoryNvarchar300";
            }
            else if (oldValue.Length >= 30)
            {
                sqlTable = "HistoryNvarchar100";
            }
            else if (oldValue.Length >= 1)
            {
                sqlTable = "HistoryNvarchar30";
            }
            else if (oldValue.Length == 0)
            {
                sqlTable = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }
            //      HISTORY
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The chosen table name is inserted into the statement, and the old text has its
            // single quotes doubled.
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + sqlTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + oldValue.Replace("'", "''") + "')";
            return true;
        }
        /// <summary>
        /// Boolean variant. It queues the old value only when a non-empty stored value parses to
        /// something different from compareValue.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string oldValue;
            oldValue = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                //      HISTORY
                string strCmdCommandText = "";
                //old value
                strCmdCommandText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strCmdCommandText, this.Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    oldValue = reader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // The empty check comes first, and || short-circuits, so Convert.ToBoolean is never
            // given "". Empty means no row or NULL, and then nothing is recorded.
            if (oldValue == "" || Convert.ToBoolean(oldValue) == compareValue)
            {
                return false;
            }
            //      HISTORY
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The text stored is the reader's ToString form of the bit value, such as "True" or
            // "False".
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + oldValue.Replace("'", "''") + "')";
            return true;
        }
        /// <summary>
        /// Sends every statement queued by the HistoryAdd* methods as a single command. It returns
        /// false when the batch is empty or a SqlException occurs, and true after it runs.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // Trim means a batch holding only whitespace also counts as empty and opens no
            // connection.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            //      HISTORY
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.CommandType = CommandType.Text;
                // The " ; "-joined INSERTs all go in one ExecuteNonQuery call. The returned row
                // count is not used.
                cmd.CommandText = strHistorySqlQuery;
                connection.Open();
                int i = cmd.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                // The batch is cleared in finally, so statements are dropped after a failure as
                // well as after success, and the next change set starts from an empty string.
                strHistorySqlQuery = "";
                connection.Close();
            }
            // Reached only after ExecuteNonQuery finished without a SqlException.
            return true;
        }
    }

}
