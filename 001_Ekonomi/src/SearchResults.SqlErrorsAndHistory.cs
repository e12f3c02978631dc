/*
 * Turns a SqlException into a localized, user-facing message and records database changes as
 * history rows. SqlExceptionError maps the error number to text in the language in
 * selectedLanguage, optionally shows it in an SQLError dialog, and always writes an error log
 * entry. The history methods work in a fixed order. HistoryAdd inserts a History header row and
 * returns its identity. The typed HistoryAdd* methods then compare a column's stored value with a
 * given value and, when they differ, append an INSERT for the stored value to the shared
 * strHistorySqlQuery field. HistoryInsertSqlQuery runs that whole batch once and empties the
 * field.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using ZXing;
using ZXing.QrCode;

namespace Ekonomi
{
    public partial class SearchResults : Form
    {
        /// <summary>
        /// Gets its result by mapping e.Number to one message branch, then shows that message if
        /// asked and logs it. Every branch chooses the text for "en", "no", "de" or "fi", and any
        /// other value of selectedLanguage, including null, falls through to the Swedish text. The
        /// return value is always false, so a failing caller can simply return its result.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // bool2 is never reassigned, so each "== bool2" test below is a plain truth test.
            bool bool2 = true;
            // Called before any message is built, so whatever ProcessStop ends is stopped even
            // when no dialog is shown.
            ProcessStop();
            string strErrorMessage = "";
            string strAction = "";
            string strTable = "";

            // Error 15350 gets the text about a possibly wrong database filename; every other
            // error number is tested in the else-if chain below and only the first match applies.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else // svenska
                {
                    strErrorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2 /*Timeout*/)
            {
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else // svenska
                {
                    strErrorMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300 /*select/insert/update/delete no permission*/)
            {
                // The three permission numbers share one branch that builds a detailed text from
                // two parts: a readable table name and a localized action verb. Either part may
                // stay empty.
                strTable = "";
                strAction = "";

                // Scans mainDatabaseTable in array order and takes the ShowName of the first table
                // whose Name occurs anywhere in the server's message. A Name that is contained in
                // a longer name can therefore match first. If no name occurs in the message,
                // strTable stays empty.
                for (short cnt = 0; cnt < mainDatabaseTable.Length; cnt++)
                {
                    if (e.Message.Contains(mainDatabaseTable[cnt].Name))
                    {
                        strTable = mainDatabaseTable[cnt].ShowName;
                        break;
                    }
                }

                // The action is found by searching the upper-cased message for SELECT, UPDATE,
                // INSERT and DELETE in that order, and the first hit wins. A message that contains
                // both SELECT and DELETE yields the select verb.
                if (e.Message.ToUpper().Contains("SELECT") == bool2)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAction = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "hakea";
                    }
                    else // svenska
                    {
                        strAction = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == bool2)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAction = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "muuttaa";
                    }
                    else // svenska
                    {
                        strAction = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == bool2)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAction = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "lisätä";
                    }
                    else // svenska
                    {
                        strAction = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == bool2)
                {
                    if (selectedLanguage == "en")
                    {
                        strAction = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAction = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAction = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAction = "poistaa";
                    }
                    else // svenska
                    {
                        strAction = "ta bort";
                    }
                }

                // Only three of the four empty/non-empty combinations set a message. When both the
                // action and the table are empty, strErrorMessage stays "" and the generic text
                // further down is used.
                if (strAction != "" && strTable != "")
                {
                    if (selectedLanguage == "en")
                    {
                        // Example: an UPDATE denial whose message contains a table Name with
                        // ShowName "Invoices" gives "The SQL user has no permission to update
                        // Invoices".
                        strErrorMessage = "The SQL user has no permission to " + strAction + " " + strTable;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strTable;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strTable;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strTable;
                    }
                    else // svenska
                    {
                        strErrorMessage = "SQL användaren saknar behörighet att " + strAction + " " + strTable;
                    }
                }
                else if (strAction != "" && strTable == "")
                {
                    // Case where an action verb was found but no table name matched the message.
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "The SQL user has no permission to " + strAction + " " + "okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + "okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + "okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + "okänt object";
                    }
                    else // svenska
                    {
                        strErrorMessage = "SQL användaren saknar behörighet att " + strAction + " " + "okänt object";
                    }
                }
                else if (strAction == "" && strTable != "")
                {
                    // Case where the table was recognised but none of the four SQL keywords
                    // appeared in the message.
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "The SQL user lacks permission to perform action for " + strTable;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTable;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strTable;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTable;
                    }
                    else // svenska
                    {
                        strErrorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strTable;
                    }
                }

                // Any detailed text gets a heading line and a blank line put in front of it. The
                // "en" example above therefore becomes "No permission to the database." followed
                // by two line breaks and the detail sentence.
                if (strErrorMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "No permission to the database.\r\n\r\n" + strErrorMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strErrorMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strErrorMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strErrorMessage;
                    }
                    else // svenska
                    {
                        strErrorMessage = "Ingen behörighet till databasen.\r\n\r\n" + strErrorMessage;
                    }
                }
                else
                {
                    // Reached only when neither the action nor the table was found. The user then
                    // sees just the heading sentence.
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else // svenska
                    {
                        strErrorMessage = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064 /*login denied*/)
            {
                // Error 4064 is reported as a denied login.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else // svenska
                {
                    strErrorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262 /*permission*/)
            {
                // Error 262 gets the same short "no permission" text used when the 229/230/300
                // branch finds no detail.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tietokannasta ei ole lupaa.";
                }
                else // svenska
                {
                    strErrorMessage = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2 /*SQL Server does not exists or is not reachable*/)
            {
                // Error 2 tells the user the server is unreachable and points to the connection
                // settings.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else // svenska
                {
                    strErrorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911 /*Database does not exists*/)
            {
                // Error 911 asks the user to check the database name in the connection settings.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else // svenska
                {
                    strErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038 /*Database does not exists*/)
            {
                // This branch uses exactly the same texts as the 911 branch, so both error numbers
                // lead the user to the same check of the configured database name.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else // svenska
                {
                    strErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201 /*file not found*/)
            {
                // Error 3201 is reported as an invalid path or filename.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else // svenska
                {
                    strErrorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151 /*User is not allowed to alter login*/)
            {
                // Error 15151 gets a generic "lacks permission to perform the operation" text. No
                // table or action is extracted here.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else // svenska
                {
                    strErrorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                // Error 8152 is reported as a text field holding more characters than allowed.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else // svenska
                {
                    strErrorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                // Every error number not matched above gets a generic text that points the user to
                // the error log, where the raw number and message are saved below.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else // svenska
                {
                    strErrorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // The dialog is shown only when showMessage is true. The one-argument overload always
            // passes true.
            if (showMessage == bool2)
            {
                SQLError sqle = new SQLError();
                // The four auto-scale values are copied from this form so the dialog can size
                // itself the same way as its owner.
                sqle.autoScaleRatioX = this.autoScaleRatioX;
                sqle.autoScaleRatioY = this.autoScaleRatioY;
                sqle.autoScaleExtraX = this.autoScaleExtraX;
                sqle.autoScaleExtraY = this.autoScaleExtraY;
                // The label shows the friendly, translated text.
                sqle.labelMessage1.Text = strErrorMessage;
                // The text box shows the raw details as "number: message", e.g. "-2: " followed by
                // the server's timeout text.
                sqle.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog blocks until the user closes the dialog, so logging and the return
                // happen only after that.
                sqle.ShowDialog();
            }

            // The log entry is written whether or not the dialog was shown. It stores both the
            // friendly text and the raw "number: message" string, stamped with the local time.
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, strErrorMessage, e.Number + ": " + e.Message);

            return false;
        }
        /// <summary>
        /// Convenience overload that always shows the dialog. All the history methods below use it,
        /// so each of their SQL failures is both shown to the user and logged.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }
        /// <summary>
        /// Inserts one header row into [History] and returns its new identity as a string, which
        /// callers pass as historyID to the typed HistoryAdd* methods. Returns "" when the insert
        /// fails or no identity row comes back.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            SqlConnection cnn = new SqlConnection();
            // The connection comes from ConnectToDatabase for databaseConnection2 and is opened
            // here, then closed in the finally block on every path.
            cnn = ConnectToDatabase(databaseConnection2);
            string strResult = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                string strSQLQuery = "";
                // Active is written as the literal 'True'. The batch ends with "select @@identity"
                // under the alias IdentityNo8 so that a single ExecuteReader call both inserts the
                // row and returns its key.
                strSQLQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) " +
                    "VALUES('" + "True" + "', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                // The query contains no {0} placeholder, so formatting with Name leaves the text
                // as it is.
                cmd.CommandText = string.Format(strSQLQuery, Name);
                // Null arguments become empty strings, because AddWithValue with a null value
                // would not send the parameter to the server.
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The timestamp is sent in the form produced by ConvertToSqlDateTime, not as a raw
                // DateTime.
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                // The creating user is the current loggedInUser's UserName, or "" when that name
                // is null.
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                cnn.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                if (sqldr.HasRows)
                {
                    sqldr.Read();
                    {
                        // Only the first row is read. Its IdentityNo8 value is converted to text,
                        // e.g. 1532 becomes "1532".
                        strResult = sqldr["IdentityNo8"].ToString();
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The error is shown and logged, and "" tells the caller there is no History row
                // to attach detail rows to.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                // Runs on success, on error and on the early return, so the connection opened
                // above is always closed.
                cnn.Close();
            }

            return strResult;
        }
        /// <summary>
        /// Reads the current value of one numeric column and, when it differs from compareValue,
        /// queues an INSERT into [HistoryFloat] holding that stored value. Returns true only when
        /// an entry was queued. It records what is in the database at the moment of the call, so
        /// the prior value is captured only if the caller runs this before writing the new one.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            string strValue = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                string strSQLQuery = "";
                // The key column is the table name followed by "ID". Example: tableName "Invoice"
                // and columnName "Amount" give "SELECT Amount FROM Invoice WHERE InvoiceID =
                // @TableID".
                strSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strSQLQuery, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                cnn.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                if (sqldr.HasRows)
                {
                    sqldr.Read();
                    {
                        // Only the first returned row is read. A NULL column gives "" through
                        // DBNull's ToString. If no row is found, strValue keeps its initial "".
                        strValue = sqldr[columnName].ToString();
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                // On a SQL error nothing is queued and false is returned, the same result as
                // "unchanged", so callers cannot tell the two cases apart.
                return false;
            }
            finally
            {
                cnn.Close();
            }

            // Commas become dots on both sides before each is parsed by GetDoubleFromString, so
            // stored and compare values go through the same parse whichever decimal separator they
            // carry. Equal numbers queue nothing.
            if ((GetDoubleFromString(strValue.Replace(",", "."), true)) == (GetDoubleFromString(compareValue.Replace(",", "."), true)))
            {
                return false;
            }

            // Statements are joined with " ; " so that HistoryInsertSqlQuery can send them all as
            // one batch. The first statement gets no leading separator.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The value is written as a quoted literal with a dot as the decimal separator, e.g. a
            // stored "12,5" is queued as '12.5'.
            strHistorySqlQuery = strHistorySqlQuery +
            "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) " +
            "VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strValue.Replace(",", ".") + "')";

            return true;
        }
        /// <summary>
        /// Same read-compare-queue pattern as HistoryAddFloat, but for [HistoryInt], comparing the
        /// values as text instead of as numbers.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            string strValue = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                string strSQLQuery = "";
                strSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strSQLQuery, Name);
                // The row is found by the "<tableName>ID" key column, as in the other typed
                // methods.
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                cnn.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                if (sqldr.HasRows)
                {
                    sqldr.Read();
                    {
                        strValue = sqldr[columnName].ToString();
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                cnn.Close();
            }

            // Only compareValue is trimmed. Stored "5" against " 5 " counts as unchanged, while
            // "05" against "5" differs and queues an entry.
            if (strValue == compareValue.Trim())
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery +
            "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) " +
            "VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strValue + "')";

            return true;
        }
        /// <summary>
        /// Date variant. Here compareValue is a DateTime, and the entry goes to [HistoryDate]
        /// formatted by ConvertToSqlDate.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            DateTime strValue = DateTime.Now;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                string strSQLQuery = "";
                strSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strSQLQuery, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                cnn.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                if (sqldr.HasRows)
                {
                    sqldr.Read();
                    {
                        // A NULL stored date returns false from inside the try. The finally block
                        // still closes the connection, and nothing is queued.
                        if (sqldr[columnName] == DBNull.Value)
                        {
                            return false;
                        }
                        // The value is read by converting it to text and parsing it back with
                        // Convert.ToDateTime, so the result follows the current culture's date
                        // format.
                        strValue = Convert.ToDateTime(sqldr[columnName].ToString());
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                cnn.Close();
            }

            // DateTime equality compares the full value down to ticks, so the same day with a
            // different time of day counts as a change.
            if (strValue == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery +
            "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) " +
            "VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(strValue) + "')";

            return true;
        }
        /// <summary>
        /// Text variant. It picks one of several [HistoryNvarchar...] tables by the length of the
        /// stored value and escapes that value before queuing it.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            string strValue = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                string strSQLQuery = "";
                strSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strSQLQuery, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                cnn.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                if (sqldr.HasRows)
                {
                    sqldr.Read();
                    {
                        strValue = sqldr[columnName].ToString();
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                cnn.Close();
            }

            // An exact, case-sensitive comparison with no trimming. "Abc" and "abc " both count as
            // changes.
            if (strValue == compareValue)
            {
                return false;
            }

            string strTableName;
            // Buckets by length: 0 goes to HistoryNvarchar0, 1–29 to 30, 30–99 to 100, 100–299 to
            // 300, 300–1999 to 2000, and 2000 or more to 4000. Example: a 150-character value goes
            // to HistoryNvarchar300, and exactly 30 characters goes to HistoryNvarchar100.
            if (strValue.Length >= 2000)
            {
                strTableName = "HistoryNvarchar4000";
            }
            else if (strValue.Length >= 300)
            {
                strTableName = "HistoryNvarchar2000";
            }
            else if (strValue.Length >= 100)
            {
                strTableName = "HistoryNvarchar300";
            }
            else if (strValue.Length >= 30)
            {
                strTableName = "HistoryNvarchar100";
            }
            else if (strValue.Length >= 1)
            {
                strTableName = "HistoryNvarchar30";
            }
            else if (strValue.Length == 0)
            {
                strTableName = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }

            // Single quotes are doubled so the value stays inside its SQL string literal. Braces
            // are doubled because HistoryInsertSqlQuery passes the whole batch through
            // string.Format, which turns "{{" back into "{". A value like "a{b}" therefore reaches
            // the server unchanged instead of making Format fail.
            string strSqlValue = strValue.Replace("'", "''").Replace("{", "{{").Replace("}", "}}");

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The target table name comes from the length bucket chosen above.
            strHistorySqlQuery = strHistorySqlQuery +
            "INSERT INTO [" + strTableName + "] ([Active],[HistoryID],[ColumnName],[Value]) " +
            "VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strSqlValue + "')";

            return true;
        }
        /// <summary>
        /// Boolean variant, queuing into [HistoryBoolean]. compareValue is a bool, and the stored
        /// value is compared after parsing it with Convert.ToBoolean.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            string strValue = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                string strSQLQuery = "";
                strSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(strSQLQuery, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                cnn.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                if (sqldr.HasRows)
                {
                    sqldr.Read();
                    {
                        strValue = sqldr[columnName].ToString();
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                cnn.Close();
            }

            // An empty value from a NULL column or a missing row queues nothing. Thanks to the
            // short-circuit, Convert.ToBoolean runs only on non-empty text such as "True" or
            // "False".
            if (strValue == "" || Convert.ToBoolean(strValue) == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery +
            "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) " +
            "VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strValue + "')";

            return true;
        }
        /// <summary>
        /// Sends everything the typed HistoryAdd* methods queued in strHistorySqlQuery as one
        /// command. Returns true when the batch ran without a SqlException, and false when it was
        /// empty or failed.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // An empty or whitespace-only buffer returns false before any connection is made, e.g.
            // when every compared value was unchanged.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                // Formatting collapses the doubled braces written by HistoryAddNvarchar back to
                // single braces. Name would fill a {0} placeholder if the text had one.
                cmd.CommandText = string.Format(strHistorySqlQuery, Name);

                cnn.Open();
                // All queued INSERTs run in this one call, in the order they were appended.
                int intRows = cmd.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                // The buffer is cleared on success and on failure alike. A batch that failed is
                // therefore dropped, and the next HistoryAdd* calls start a fresh one.
                strHistorySqlQuery = "";
                cnn.Close();
            }

            // Reached only when the batch executed without a SqlException.
            return true;
        }
    }
}
