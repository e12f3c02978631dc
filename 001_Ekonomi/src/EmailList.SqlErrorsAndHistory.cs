/*
 * Turns SQL Server exceptions into a message in the user's language and records the history of
 * changed field values in the database. SqlExceptionError picks a text from the error number and
 * selectedLanguage. It can show that text in an SQLError dialog, always writes it to the error log
 * and always returns false. The history methods run in order. HistoryAdd inserts a History row and
 * returns its identity. Each typed HistoryAdd method reads one column's stored value and, when it
 * differs from the value given, queues an INSERT holding the stored value in strHistorySqlQuery.
 * HistoryInsertSqlQuery then runs that batch and empties the buffer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Management;
using System.Threading;
using System.Resources;
using System.Xml.Serialization;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime;
using System.Windows;

namespace Ekonomi
{
    public partial class EmailList : Form
    {
        #region "Variabler, Konstanter och Structer"
        /// <summary>
        /// Language code read by every message branch below. "en", "no", "de" and "fi" have their
        /// own texts, and any other value falls through to the last else of each chain.
        /// </summary>
        public string selectedLanguage = "no";
        /// <summary>
        /// In this file the four scale values are only copied onto the SQLError dialog before it is
        /// shown, so the dialog scales the same way as this form.
        /// </summary>
        public double autoScaleRatioX = 1; //Skaleringsforhold for horisontalt oppløsning liten aksept for feilmargin
        public double autoScaleRatioY = 1; //Skaleringsforhold for vertikal oppløsning liten aksept for feilmargin
        public double autoScaleExtraX = 0; //Skaleringsforhold for kontroll eller fininnstilling ved større feilmargin
        public double autoScaleExtraY = 0; //Skaleringsforhold for kontroll eller fininnstilling ved større feilmargin
        /// <summary>
        /// Batch of INSERT statements built by the typed HistoryAdd methods and joined with " ; ".
        /// HistoryInsertSqlQuery sends it as one command and then resets it to "".
        /// </summary>
        private string strHistorySqlQuery;
        /// <summary>
        /// Tables whose Name is searched for in the text of a permission error. The first match
        /// supplies the ShowName used in the message to the user.
        /// </summary>
        MainDatabaseTables[] mainDatabaseTable = null;
        Users[] user = null;
        /// <summary>
        /// Its UserName is written as UserCreated on each History row, so it must be set before
        /// HistoryAdd runs.
        /// </summary>
        Users2 loggedInUser = null;
        #endregion

        #region "Event-Forms"

        #region "Diverse forms"
        /// <summary>
        /// Always returns false, so a catch block can pass that on as its own failure result.
        /// showMessage only controls the dialog; the log entry is written either way.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            //Håndterer feilmeldinger som kommer fra databasen og viser dette til brukeren med en "Error messaage"
            //Hvis showMessage er false vil ikke meldingen vises. Kan ha verdi true eller false.

            ProcessStop();

            // Every number path below sets a text. The permission branch falls back to a plain
            // line when nothing more specific was found.
            string message = "";

            // Numbers are tested in this order. 229, 230 and 300 skip the middle chain and reach
            // the permission branch at the end, where the error text is searched for a table and
            // an operation.
            if ((e.Number == 15350))
            {
                //The operation failed because the specified database 'Økonomi4' does not exist

                //Ect ikke connect med databasen på grunn av feil databasenavn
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
            else if ((e.Number == -2))
            {
                //Timeout expired.  The timeout period elapsed prior to completion of the operation or the server is not responding.

                /*
                Det betyr at tilkobling til SQL-serveren er opprettet, men at SQL-serveren ikke reagerer innen den angitte 
                Connection timeout-perioden. En årsak til dette kan være i situasjoner der den estimerte responstiden for en bestemt spørring 
                blir høyere enn den forventede responstiden. 
                https://support.microsoft.com/sv-se/kb/2712470

                Kan fastsettes ved at SQL Serveren restartes
                http://serverfault.com/questions/157463/timeout-period-elapsed-prior-to-completion-of-operation-or-server-is-not-respo
                Alternativt  
                http://stackoverflow.com/questions/30882750/sqlexception-details-timeout-expired-the-timeout-period-elapsed-prior-to-compl
                har noen løst dette med å restarte SQL serveren
                */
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
            else if ((e.Number != 229) & (e.Number != 230) & (e.Number != 300))
            {
                // Numbers reaching here are not 15350, -2, 229, 230 or 300. Each listed number
                // gets its own text, and any other number gets the generic connection message that
                // points to the error log.
                if ((e.Number == 4064))
                {
                    //Cannot open user default database. Login failed.

                    //Kan ikke åpne standarddatabase for brukeren. Pålogging mislyktes.
                    //existerer ikke firma vald i detta fall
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
                else if ((e.Number == 262))
                {
                    //ENCRYPTION enabled....
                    //Saknar rättighet till databas!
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
                else if ((e.Number == 2))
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
                else if ((e.Number == 911))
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
                else if ((e.Number == 1038))
                {
                    //Multiple users logged on at the same time to administration console. GUEST is not allowed to logged on at the same time, so it has to terminate the other process...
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
                else if ((e.Number == 15151))  //Cannot find the object 'AdmUserInfo', because it does not exist or you do not have permission.
                {
                    //SQL-brukeren mangler tillatelse til å utføre operasjonen.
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
                else if ((e.Number == 8152))  //String or binary data would be truncated. The statement has been terminated.
                {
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
                else
                {
                    // Catch-all for every number not listed above. The exact number and the server
                    // text are still kept in the dialog box and in the log line.
                    if (selectedLanguage == "en")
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
            }
            else
            {
                // function holds the kind of statement and nameShow the table. Which of the two
                // were found decides the form of the message below.
                string function = "";
                string nameShow = "";
                //Ingen behörighet till databasen 

                for (short i = 0; i < mainDatabaseTable.Length; i++)
                {
                    // Plain substring test in array order. The first Name found anywhere in the
                    // error text wins and the loop stops, so later tables are never checked.
                    if (e.Message.Contains(mainDatabaseTable[i].Name))
                    {
                        nameShow = mainDatabaseTable[i].ShowName;
                        break;
                    }
                }

                //De kan vara nodvändigt att skriva om det här i framtiden om SELECT skall vara kombinerad med någon annan SQL-sats.
                if (e.Message.ToUpper().Contains("SELECT") == true) { 
                    //Ej tillåten att hämta "table" i databasen.
                    if (selectedLanguage == "en")
                        function = "select";
                    else if (selectedLanguage == "no")
                        function = "hente";
                    else if (selectedLanguage == "de")
                        function = "hente";
                    else if (selectedLanguage == "fi")
                        function = "hakea";
                    else
                        function = "hämta";
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    //Ej tillåten att ändra "table" i databasen.
                    if (selectedLanguage == "en")
                        function = "update";
                    else if (selectedLanguage == "no")
                        function = "endre";
                    else if (selectedLanguage == "de")
                        function = "ændre";
                    else if (selectedLanguage == "fi")
                        function = "muuttaa";
                    else
                        function = "ändra";
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    //Ej tillåten att lägga till "table" i databasen.
                    if (selectedLanguage == "en")
                        function = "insert";
                    else if (selectedLanguage == "no")
                        function = "sette inn";
                    else if (selectedLanguage == "de")
                        function = "indsætte";
                    else if (selectedLanguage == "fi")
                        function = "lisätä";
                    else
                        function = "sätta in";
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    //Ej tillåten att lägga ta bort "table" i databasen.
                    if (selectedLanguage == "en")
                        function = "delete";
                    else if (selectedLanguage == "no")
                        function = "slette";
                    else if (selectedLanguage == "de")
                        function = "slette";
                    else if (selectedLanguage == "fi")
                        function = "poistaa";
                    else
                        function = "ta bort";
                }

                // Example: with English selected, an error text containing "UPDATE" and a matched
                // table whose ShowName is "Kunder" gives "The SQL user has no permission to update
                // Kunder". The step below then puts "No permission to the database." and a blank
                // line in front of it.
                if ((function != "") && (nameShow != ""))
                {
                    if (selectedLanguage == "en")
                        message = "The SQL user has no permission to " + function + " " + nameShow;
                    else if (selectedLanguage == "no")
                        message = "SQL-brukeren har ingen tillatelse til å " + function + " " + nameShow;
                    else if (selectedLanguage == "de")
                        message = "SQL-brugeren har ingen tilladelse til å " + function + " " + nameShow;
                    else if (selectedLanguage == "fi")
                        message = "SQL-käyttäjälle ei ole lupaa " + function + " " + nameShow;
                    else
                        message = "SQL användaren saknar behörighet att " + function + " " + nameShow;
                }
                else if ((function != "") && (nameShow == ""))
                {
                    // An operation was found but no table matched, so the same fixed text takes
                    // the place of the table name in every language.
                    if (selectedLanguage == "en")
                        message = "The SQL user has no permission to " + function + " " + "okänt object";
                    else if (selectedLanguage == "no")
                        message = "SQL-brukeren har ingen tillatelse til å " + function + " " + "okänt object";
                    else if (selectedLanguage == "de")
                        message = "SQL-brugeren har ingen tilladelse til å " + function + " " + "okänt object";
                    else if (selectedLanguage == "fi")
                        message = "SQL-käyttäjälle ei ole lupaa " + function + " " + "okänt object";
                    else
                        message = "SQL användaren saknar behörighet att " + function + " " + "okänt object";
                }
                else if ((function == "") && (nameShow != ""))
                {
                    // A table matched but no operation keyword was in the text, so the message
                    // names only the table.
                    if (selectedLanguage == "en")
                        message = "The SQL user lacks permission to perform action for " + nameShow;
                    else if (selectedLanguage == "no")
                        message = "SQL-brukeren mangler tillatelse til å utføre handling for " + nameShow;
                    else if (selectedLanguage == "de")
                        message = "SQL-bruger mangler tilladelse til at udføre handling for " + nameShow;
                    else if (selectedLanguage == "fi")
                        message = "SQL-käyttäjälle ei ole oikeutta toimia: " + nameShow;
                    else
                        message = "SQL användaren saknar behörighet att utföra åtgärd för " + nameShow;
                }



                // message is still "" here only when neither an operation nor a table was found;
                // the plain permission line is then used alone.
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
                else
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
            }

            // The dialog gets the translated text as its main label and the raw "number: server
            // message" in its text box, so the user sees both.
            if (showMessage == true)
            {
                SQLError errorSQL = new SQLError();
                errorSQL.autoScaleRatioX = this.autoScaleRatioX;
                errorSQL.autoScaleRatioY = this.autoScaleRatioY;
                errorSQL.autoScaleExtraX = this.autoScaleExtraX;
                errorSQL.autoScaleExtraY = this.autoScaleExtraY;

                errorSQL.labelMessage1.Text = message;
                int id = e.Number;
                // For example, number 8152 gives "8152: " followed by the server's own message
                // text.
                errorSQL.textBoxMessage.Text = id.ToString() + ": " + e.Message;



                // The dialog is modal, so the call waits here until the user closes it, and the
                // log entry below is written only after that.
                errorSQL.ShowDialog();
            }

            // The log line is saved whether or not the dialog was shown. It holds the translated
            // text and the same "number: message" text the dialog box shows.
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, message, e.Number + ": " + e.Message);

            return false;
        }
        /// <summary>
        /// Shorthand used by the history methods below; it always shows the dialog.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }
        #endregion

        #region "Historik"
        /// <summary>
        /// Returns the new History row's identity as a string, or "" when the insert fails or
        /// yields no row. The typed methods below put that value as historyID on each detail row.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            //Skapar historik i databasen
            //Skriver historik i tabellen History.

            string returnValue = "";

            SqlConnection db = new SqlConnection();
            db = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = db;
                dbCommand.CommandType = CommandType.Text;
                string strCmdText = "";
                // Active is written as the literal 'True'. The trailing select @@identity returns
                // the last identity value made in this session, read back under the alias
                // IdentityNo8.
                strCmdText = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                dbCommand.Parameters.AddWithValue("@TableName", tableName);
                dbCommand.Parameters.AddWithValue("@TableID", tableID);
                dbCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                dbCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);

                // strCmdText has no format placeholders, so Format returns the same text.
                dbCommand.CommandText = string.Format(strCmdText, this.Name);
                // The connection is opened only after the command is built, and finally closes it
                // on every path, including the early return in the catch.
                db.Open();

                SqlDataReader dataReader = dbCommand.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    // Reading the identity as text gives the id in the string form that the typed
                    // history methods take as historyID.
                    returnValue = dataReader["IdentityNo8"].ToString();
                }

            }
            catch (SqlException x)
            {
                // The error is shown and logged. The "" result tells the caller that no History
                // row exists to attach values to.
                SqlExceptionError(x);
                return "";
            }
            finally
            {
                db.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Queues a HistoryFloat row with the column's stored value when it differs as a number
        /// from compareValue. It returns true only when a row was queued. It must run before the
        /// new value is saved, since the value read from the database is what gets recorded.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection db = new SqlConnection();
            db = ConnectToDatabase(databaseConnection2);

            string checkValue = "";
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = db;
                dbCommand.CommandType = CommandType.Text;

                string strCmdText = "";
                // The row is found through a key column named after the table plus "ID", so for a
                // table Customer the WHERE uses CustomerID. Table and column names are written
                // into the text, and only the key value is a parameter.
                strCmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.Parameters.AddWithValue("@TableID", tableID);

                dbCommand.CommandText = string.Format(strCmdText, this.Name);
                db.Open();

                SqlDataReader dataReader = dbCommand.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    // If no row matches, checkValue stays "". A NULL column also reads as "",
                    // because DBNull converts to an empty string.
                    checkValue = dataReader[columnName].ToString();
                }

            }
            catch (SqlException x)
            {
                SqlExceptionError(x);
                return false;
            }
            finally
            {
                db.Close();
            }

            // Both sides have their comma turned into a dot before the same parse, so a
            // comma-written and a dot-written form of one number are compared as numbers rather
            // than as text.
            if (GetDoubleFromString(checkValue.Replace(",", "."), true) != GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // A separator is added only when something is already queued, so the batch reads
                // "INSERT ... ; INSERT ...".
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // The stored value is written with dot decimals, and any single quote is doubled
                // so it stays inside the SQL string literal.
                strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + checkValue.Replace(",", ".").Replace("'", "''") + "')";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same read as the float version, but the stored value is compared as text against
        /// compareValue with its surrounding spaces trimmed.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection db = new SqlConnection();
            db = ConnectToDatabase(databaseConnection2);

            string checkValue = "";
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = db;
                dbCommand.CommandType = CommandType.Text;

                string strCmdText = "";
                strCmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.Parameters.AddWithValue("@TableID", tableID);

                dbCommand.CommandText = string.Format(strCmdText, this.Name);
                db.Open();

                SqlDataReader dataReader = dbCommand.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    checkValue = dataReader[columnName].ToString();
                }

            }
            catch (SqlException x)
            {
                SqlExceptionError(x);
                return false;
            }
            finally
            {
                db.Close();
            }

            // Plain string comparison with no parse, so " 5 " matches a stored 5 while "05" does
            // not. An empty stored value from no row or a NULL differs from any non-empty
            // compareValue, and a row with an empty Value is then queued.
            if (checkValue != compareValue.Trim())
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + checkValue.Replace("'", "''") + "')";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the stored date when it differs from compareValue. A NULL in the column ends the
        /// method with false and nothing queued.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection db = new SqlConnection();
            db = ConnectToDatabase(databaseConnection2);

            DateTime checkValue = DateTime.Now;
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = db;
                dbCommand.CommandType = CommandType.Text;

                string strCmdText = "";
                strCmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.Parameters.AddWithValue("@TableID", tableID);

                dbCommand.CommandText = string.Format(strCmdText, this.Name);
                db.Open();

                SqlDataReader dataReader = dbCommand.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    // Checked before converting, since a NULL has no date to parse. Returning from
                    // inside try still runs finally, so the connection is closed.
                    if (dataReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value goes through its text form and Convert.ToDateTime, which parses
                    // with the current culture.
                    checkValue = Convert.ToDateTime(dataReader[columnName].ToString());
                }

            }
            catch (SqlException x)
            {
                SqlExceptionError(x);
                return false;
            }
            finally
            {
                db.Close();
            }

            // The whole DateTime is compared, time of day included. ConvertToSqlDate then formats
            // the stored value for the literal below.
            if (checkValue != compareValue)
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(checkValue) + "')";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records a text column's stored value when it differs from compareValue. The value goes
        /// into one of several HistoryNvarchar tables chosen by its length, and the tableName
        /// parameter is reused to hold that target table once the read is done.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection db = new SqlConnection();
            db = ConnectToDatabase(databaseConnection2);

            string checkValue = "";
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = db;
                dbCommand.CommandType = CommandType.Text;

                string strCmdText = "";
                strCmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.Parameters.AddWithValue("@TableID", tableID);

                dbCommand.CommandText = string.Format(strCmdText, this.Name);
                db.Open();

                SqlDataReader dataReader = dbCommand.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    checkValue = dataReader[columnName].ToString();
                }

            }
            catch (SqlException x)
            {
                SqlExceptionError(x);
                return false;
            }
            finally
            {
                db.Close();
            }

            // Case-sensitive ordinal comparison, so a change only in letter case or in trailing
            // spaces is still recorded.
            if (checkValue != compareValue)
            {
                // Buckets are tested from longest down. 2000 characters or more go to
                // HistoryNvarchar4000, 300 to 1999 to HistoryNvarchar2000, 100 to 299 to
                // HistoryNvarchar300, 30 to 99 to HistoryNvarchar100, 1 to 29 to
                // HistoryNvarchar30, and an empty value to HistoryNvarchar0. For example, a
                // 150-character value lands in HistoryNvarchar300.
                if (checkValue.Length >= 2000)
                {
                    tableName = "HistoryNvarchar4000";
                }
                else if (checkValue.Length >= 300)
                {
                    tableName = "HistoryNvarchar2000";
                }
                else if (checkValue.Length >= 100)
                {
                    tableName = "HistoryNvarchar300";
                }
                else if (checkValue.Length >= 30)
                {
                    tableName = "HistoryNvarchar100";
                }
                else if (checkValue.Length >= 1)
                {
                    tableName = "HistoryNvarchar30";
                }
                else if (checkValue.Length == 0)
                {
                    tableName = "HistoryNvarchar0";
                }
                else
                {
                    return false;
                }

                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // tableName now holds the chosen history table, not the source table read above.
                strHistorySqlQuery += "INSERT INTO [" + tableName + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + checkValue.Replace("'", "''") + "')";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records a boolean column's stored value when it differs from compareValue, and returns
        /// true only when a row was queued.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection db = new SqlConnection();
            db = ConnectToDatabase(databaseConnection2);

            string checkValue = "";
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = db;
                dbCommand.CommandType = CommandType.Text;

                string strCmdText = "";
                strCmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                dbCommand.Parameters.AddWithValue("@TableID", tableID);

                dbCommand.CommandText = string.Format(strCmdText, this.Name);
                db.Open();

                SqlDataReader dataReader = dbCommand.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    checkValue = dataReader[columnName].ToString();
                }

            }
            catch (SqlException x)
            {
                SqlExceptionError(x);
                return false;
            }
            finally
            {
                db.Close();
            }

            // An empty stored value from no row or a NULL is skipped before Convert.ToBoolean,
            // which would throw on "". Stored text such as "True" or "False" is parsed and then
            // compared.
            if (checkValue != "" && Convert.ToBoolean(checkValue) != compareValue)
            {
                if (strHistorySqlQuery != "")
                    strHistorySqlQuery += " ; ";
                // The value is saved as the text the reader returned, for example "True".
                strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + checkValue.Replace("'", "''") + "')";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends every queued history INSERT in one command. It returns false without touching the
        /// database when nothing is queued, and also returns false when the command fails.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            if (strHistorySqlQuery.Trim() == "")
                return false;

            SqlConnection db = new SqlConnection();
            db = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand dbCommand = new SqlCommand();
                dbCommand.Connection = db;
                dbCommand.CommandType = CommandType.Text;
                // All queued statements go in one command text, separated by " ; ".
                dbCommand.CommandText = strHistorySqlQuery;
                db.Open();
                int dbInsertReturnInt = dbCommand.ExecuteNonQuery();
            }
            catch (SqlException x)
            {
                // The error is shown and logged, and false tells the caller the batch was not
                // stored.
                SqlExceptionError(x);
                return false;
            }
            finally
            {
                // This runs in finally, so the buffer is cleared even after a failed batch, and
                // those queued rows are not sent again on the next call.
                strHistorySqlQuery = "";
                db.Close();
            }
            return true;
        }
        #endregion
        #endregion
    }
}
