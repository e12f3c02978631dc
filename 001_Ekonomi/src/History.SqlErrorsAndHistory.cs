/*
 * Reports SQL Server errors to the user and records field-level change history for the History
 * form. SqlExceptionError turns a SqlException into a message in the language held in
 * selectedLanguage, optionally shows it in a SQLError dialog, and always writes it to the error
 * log; every database method here sends its SqlException through it. HistoryAdd inserts one
 * History header row and returns its identity. The HistoryAdd* methods each read a column's
 * current stored value and, when it differs from the value passed in, append an INSERT of that old
 * value to the shared strHistorySqlQuery buffer. HistoryInsertSqlQuery then runs the whole
 * buffered batch as one command and empties the buffer, so it must be called after the HistoryAdd*
 * calls for their rows to be stored.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Schema;
using System.Xml.Xsl;
using Microsoft.Win32;

namespace Ekonomi {
   public partial class History : Form {
      
      /// <summary>
      /// Builds a readable message for e, shows it when showMessage is true and logs it. The result
      /// is false on every path, so a caller can return it directly as a failure value. The message
      /// is picked first by e.Number and then by selectedLanguage: "en", "no", "de" and "fi" have
      /// their own text, and any other value falls to the last else branch of each chain. Error
      /// numbers without a branch get a general connection-error text that points to the error log.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage) {
         // Stays true throughout, so the comparisons against it below are plain tests for true,
         // both on the Contains results and on showMessage.
         bool sqlError = true;
         // ProcessStop is called first on every error, before any message is built, shown or
         // logged.
         ProcessStop();
         string message = "";
         string sqlState = "";
         string tableString = "";
         short i = 0;
         // Each branch only sets message, and nothing is shown or logged until after the whole
         // chain. Supporting a new error number therefore needs one more else-if here, with a text
         // for each language branch.
         if (e.Number == 15350) {
            if (selectedLanguage == "en") {
               try { message = "Could not connect to the database. This may be because an incorrect filename for the database has been specified."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä."; }
               catch { }
            }
            else {
               try { message = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts."; }
               catch { }
            }
         }
         else if (e.Number == -2) {
            if (selectedLanguage == "en") {
               try { message = "SQL Server did not respond within the specified time."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "SQL Server reagerte ikke innen den angitte tiden."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "SQL Server reagerede ikke inden for den angivne tid."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "SQL Server ei vastannut määrätyn ajan kuluessa."; }
               catch { }
            }
            else {
               try { message = "SQL Server svarade inte inom angiven tid."; }
               catch { }
            }
         }
         else if (e.Number == 229 || e.Number == 230 || e.Number == 300) {
            sqlState = "";
            tableString = "";
            i = 0;
            // The first entry in mainDatabaseTable whose Name occurs anywhere in the message wins,
            // and its ShowName is what the user sees. i follows the foreach position so that the
            // same entry can be read back by index. The match is case-sensitive, and if no Name
            // matches, tableString stays empty.
            foreach (MainDatabaseTables tableName in mainDatabaseTable) {
               if (e.Message.Contains(tableName.Name)) { tableString = mainDatabaseTable[i].ShowName; break; }
               i += 1;
            }
            // Statement kinds are tested in the order SELECT, UPDATE, INSERT, DELETE on an
            // uppercased copy of the message, so case does not matter. A message containing more
            // than one of these words gets the first one in that order. sqlState receives the verb
            // in the chosen language.
            if (e.Message.ToUpper().Contains("SELECT") == sqlError) {
               if (selectedLanguage == "en") { try { sqlState = "select"; } catch { } }
               else if (selectedLanguage == "no") { try { sqlState = "hente"; } catch { } }
               else if (selectedLanguage == "de") { try { sqlState = "hente"; } catch { } }
               else if (selectedLanguage == "fi") { try { sqlState = "hakea"; } catch { } }
               else { try { sqlState = "hämta"; } catch { } }
            }
            else if (e.Message.ToUpper().Contains("UPDATE") == sqlError) {
               if (selectedLanguage == "en") { try { sqlState = "update"; } catch { } }
               else if (selectedLanguage == "no") { try { sqlState = "endre"; } catch { } }
               else if (selectedLanguage == "de") { try { sqlState = "ændre"; } catch { } }
               else if (selectedLanguage == "fi") { try { sqlState = "muuttaa"; } catch { } }
               else { try { sqlState = "ändra"; } catch { } }
            }
            else if (e.Message.ToUpper().Contains("INSERT") == sqlError) {
               if (selectedLanguage == "en") { try { sqlState = "insert"; } catch { } }
               else if (selectedLanguage == "no") { try { sqlState = "sette inn"; } catch { } }
               else if (selectedLanguage == "de") { try { sqlState = "indsætte"; } catch { } }
               else if (selectedLanguage == "fi") { try { sqlState = "lisätä"; } catch { } }
               else { try { sqlState = "sätta in"; } catch { } }
            }
            else if (e.Message.ToUpper().Contains("DELETE") == sqlError) {
               if (selectedLanguage == "en") { try { sqlState = "delete"; } catch { } }
               else if (selectedLanguage == "no") { try { sqlState = "slette"; } catch { } }
               else if (selectedLanguage == "de") { try { sqlState = "slette"; } catch { } }
               else if (selectedLanguage == "fi") { try { sqlState = "poistaa"; } catch { } }
               else { try { sqlState = "ta bort"; } catch { } }
            }
            // Three combinations are covered: verb and table, verb only, and table only. With
            // neither found, message stays empty and only the general heading below is used.
            // Example in en: a table match with ShowName Accounts plus the word select gives "The
            // SQL user has no permission to select Accounts".
            if (sqlState != "" && tableString != "") {
               if (selectedLanguage == "en") { try { message = "The SQL user has no permission to " + sqlState + " " + tableString; } catch { } }
               else if (selectedLanguage == "no") { try { message = "SQL-brukeren har ingen tillatelse til å " + sqlState + " " + tableString; } catch { } }
               else if (selectedLanguage == "de") { try { message = "SQL-brugeren har ingen tilladelse til å " + sqlState + " " + tableString; } catch { } }
               else if (selectedLanguage == "fi") { try { message = "SQL-käyttäjälle ei ole lupaa " + sqlState + " " + tableString; } catch { } }
               else { try { message = "SQL användaren saknar behörighet att " + sqlState + " " + tableString; } catch { } }
            }
            else if (sqlState != "" && tableString == "") {
               if (selectedLanguage == "en") { try { message = "The SQL user has no permission to " + sqlState + " okänt object"; } catch { } }
               else if (selectedLanguage == "no") { try { message = "SQL-brukeren har ingen tillatelse til å " + sqlState + " okänt object"; } catch { } }
               else if (selectedLanguage == "de") { try { message = "SQL-brugeren har ingen tilladelse til å " + sqlState + " okänt object"; } catch { } }
               else if (selectedLanguage == "fi") { try { message = "SQL-käyttäjälle ei ole lupaa " + sqlState + " okänt object"; } catch { } }
               else { try { message = "SQL användaren saknar behörighet att " + sqlState + " okänt object"; } catch { } }
            }
            else if (sqlState == "" && tableString != "") {
               if (selectedLanguage == "en") { try { message = "The SQL user lacks permission to perform action for " + tableString; } catch { } }
               else if (selectedLanguage == "no") { try { message = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableString; } catch { } }
               else if (selectedLanguage == "de") { try { message = "SQL-bruger mangler tilladelse til at udføre handling for " + tableString; } catch { } }
               else if (selectedLanguage == "fi") { try { message = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableString; } catch { } }
               else { try { message = "SQL användaren saknar behörighet att utföra åtgärd för " + tableString; } catch { } }
            }
            // A non-empty detail text gets the general no-permission heading and a blank line in
            // front of it. The example above becomes "No permission to the database." followed by
            // two line breaks and then the detail.
            if (message != "") {
               if (selectedLanguage == "en") { try { message = "No permission to the database.\r\n\r\n" + message; } catch { } }
               else if (selectedLanguage == "no") { try { message = "Ingen tillatelse til databasen.\r\n\r\n" + message; } catch { } }
               else if (selectedLanguage == "de") { try { message = "Ingen tilladelse til databasen.\r\n\r\n" + message; } catch { } }
               else if (selectedLanguage == "fi") { try { message = "Tietokannasta ei ole lupaa.\r\n\r\n" + message; } catch { } }
               else { try { message = "Ingen behörighet till databasen.\r\n\r\n" + message; } catch { } }
            }
            else {
               if (selectedLanguage == "en") { try { message = "No permission to the database."; } catch { } }
               else if (selectedLanguage == "no") { try { message = "Ingen tillatelse til databasen."; } catch { } }
               else if (selectedLanguage == "de") { try { message = "Ingen tilladelse til databasen."; } catch { } }
               else if (selectedLanguage == "fi") { try { message = "Tietokannasta ei ole lupaa."; } catch { } }
               else { try { message = "Ingen behörighet till databasen."; } catch { } }
            }
         }
         else if (e.Number == 4064) {
            if (selectedLanguage == "en") {
               try { message = "Could not connect to database because login was denied."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "Kunne ikke koble til databasen fordi pålogging ble nektet."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin."; }
               catch { }
            }
            else {
               try { message = "Kunde inte ansluta till databasen eftersom inloggningen nekades."; }
               catch { }
            }
         }
         else if (e.Number == 262) {
            if (selectedLanguage == "en") {
               try { message = "No permission to the database."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "Ingen tillatelse til databasen."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "Ingen tilladelse til databasen."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "Tietokannasta ei ole lupaa."; }
               catch { }
            }
            else {
               try { message = "Ingen behörighet till databasen."; }
               catch { }
            }
         }
         else if (e.Number == 2) {
            if (selectedLanguage == "en") {
               try { message = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen."; }
               catch { }
            }
            else {
               try { message = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga."; }
               catch { }
            }
         }
         else if (e.Number == 911) {
            if (selectedLanguage == "en") {
               try { message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
               catch { }
            }
            else {
               try { message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
               catch { }
            }
         }
         else if (e.Number == 1038) {
            if (selectedLanguage == "en") {
               try { message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
               catch { }
            }
            else {
               try { message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }
               catch { }
            }
         }
         else if (e.Number == 3201) {
            if (selectedLanguage == "en") {
               try { message = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä."; }
               catch { }
            }
            else {
               try { message = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig."; }
               catch { }
            }
         }
         else if (e.Number == 15151) {
            if (selectedLanguage == "en") {
               try { message = "The SQL user lacks permission to perform the operation."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "SQL-brukeren mangler tillatelse til å utføre operasjonen."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "SQL-brugeren mangler tilladelse til at udføre operationen."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää."; }
               catch { }
            }
            else {
               try { message = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden."; }
               catch { }
            }
         }
         else if (e.Number == 8152) {
            if (selectedLanguage == "en") {
               try { message = "A text field contains more characters than the allowed number of characters."; }
               catch { }
            }
            else if (selectedLanguage == "no") {
               try { message = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn."; }
               catch { }
            }
            else if (selectedLanguage == "de") {
               try { message = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn."; }
               catch { }
            }
            else if (selectedLanguage == "fi") {
               try { message = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä."; }
               catch { }
            }
            else {
               try { message = "Ett textfält innehåller fler tecken än tillåtet antal tecken."; }
               catch { }
            }
         }
         else {
            // This is the fallback for every other error number. The full number and server text
            // still reach the dialog and the log below.
            if (selectedLanguage == "en") { try { message = "An error occurred while connecting to the database. See the error log for more information."; } catch { } }
            else if (selectedLanguage == "no") { try { message = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon."; } catch { } }
            else if (selectedLanguage == "de") { try { message = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information."; } catch { } }
            else if (selectedLanguage == "fi") { try { message = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista."; } catch { } }
            else { try { message = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information."; } catch { } }
         }

         // showMessage is compared with sqlError, which is true, so the dialog appears only when
         // the caller asked for it. The logging below runs either way.
         if (showMessage == sqlError) {
            // visa felet i en messageBox
            SQLError sqlError2 = new SQLError();
            sqlError2.autoScaleRatioX = autoScaleRatioX;
            sqlError2.autoScaleRatioY = autoScaleRatioY;
            sqlError2.autoScaleExtraX = autoScaleExtraX;
            sqlError2.autoScaleExtraY = autoScaleExtraY;
            // The label gets the translated text, while the text box keeps the raw server detail
            // as the number, a colon and e.Message, for example "2: " followed by the server's own
            // text.
            sqlError2.labelMessage1.Text = message;
            int number = e.Number;
            sqlError2.textBoxMessage.Text = number.ToString() + ": " + e.Message;
            // ShowDialog is modal, so logging does not happen until the user closes the dialog.
            sqlError2.ShowDialog();
         }
         // The log entry uses the local time of this call. It pairs the translated message with
         // the same number-and-text detail as the dialog, so the log has the error even when
         // showMessage is false.
         DateTime thisMoment = DateTime.Now;
         SaveErrorLogEntry(thisMoment, message, e.Number + ": " + e.Message);

         return false;
      }

      /// <summary>
      /// Shorthand used by the database methods below: it reports e with the dialog shown and
      /// returns the same constant false.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool SqlExceptionError(SqlException e) {
         bool returnValue = SqlExceptionError(e, true);
         return returnValue;
      }
      
      /// <summary>
      /// Inserts one active History row for a table name and record id, stamped with dateTime and
      /// the logged-in user's UserName, and returns the new row's identity as text. An empty result
      /// means failure: either a SqlException, already reported through SqlExceptionError, or a
      /// batch that returned no row.
      /// </summary>
      string HistoryAdd(DateTime dateTime, string tableName, string tableID) {
         string returnValue = "";
         SqlConnection cnn = new SqlConnection();
         // ConnectToDatabase supplies the connection from databaseConnection2. It is opened only
         // inside the try and closed in finally, so it is closed both on success and on
         // SqlException.
         cnn = ConnectToDatabase(databaseConnection2);
         try {
            SqlCommand sqlCommand2 = new SqlCommand();
            sqlCommand2.Connection = cnn;
            sqlCommand2.CommandType = CommandType.Text;
            string strSQL = "";
            // Table name, record id and user go in as parameters, with null turned into an empty
            // string. Active is the literal True, and the date is inserted as text from
            // ConvertToSqlDateTime. The trailing select @@identity returns the identity from the
            // insert in the same batch under the alias IdentityNo8, which is the column read back
            // below.
            strSQL =
               "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated])" +
               " VALUES('" + "True" + "'" +
               ", @TableName" +
               ", @TableID" +
               ", '" + ConvertToSqlDateTime(dateTime) + "'" +
               ", @UserCreated); select @@identity as IdentityNo8";
            // String.Format with the form's Name would replace {0}-style items. This text has
            // none, so it passes through unchanged, but a literal brace added to it would make
            // Format throw FormatException.
            sqlCommand2.CommandText = String.Format(strSQL, Name);
            sqlCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
            sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
            sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
            cnn.Open();
            // ExecuteReader runs the INSERT and then the select, and the reader's first result is
            // the select's single row.
            SqlDataReader myReader = sqlCommand2.ExecuteReader();
            if (myReader.HasRows) {
               myReader.Read();
               returnValue = myReader["IdentityNo8"].ToString();
            }
         }
         catch (SqlException er) {
            // The error is shown and logged, and the finally block still closes the connection
            // before the empty result is returned.
            SqlExceptionError(er);
            return "";
         }
         finally {
            cnn.Close();
         }
         return returnValue;
      }

      /// <summary>
      /// Records the old value of a numeric column if it differs from compareValue, the new value.
      /// It reads the stored value from the row whose key column, named tableName followed by ID,
      /// equals tableID. On a difference it appends an INSERT into HistoryFloat to
      /// strHistorySqlQuery and returns true; nothing is written until HistoryInsertSqlQuery runs.
      /// It returns false when the values match, or after a SqlException has been reported.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
         SqlConnection cnn = new SqlConnection();
         string valueFromDatabase = "";
         cnn = ConnectToDatabase(databaseConnection2);
         try {
            SqlCommand sqlCommand2 = new SqlCommand();
            sqlCommand2.Connection = cnn;
            sqlCommand2.CommandType = CommandType.Text;
            string strSQL = "";
            // Column and table names are joined into the text exactly as given, and the key column
            // name is built by appending ID to tableName, so tableName Invoice gives InvoiceID.
            // Only the id goes in as a parameter.
            strSQL =
               "SELECT " +
               columnName +
               " FROM " + tableName +
               " WHERE " + tableName + "ID = @TableID";
            sqlCommand2.CommandText = String.Format(strSQL, Name);
            sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
            cnn.Open();
            SqlDataReader myReader = sqlCommand2.ExecuteReader();
            if (myReader.HasRows) {
               myReader.Read();
               // A NULL column reads as an empty string through ToString. A missing row gives the
               // same, since valueFromDatabase keeps its initial empty value.
               valueFromDatabase = myReader[columnName].ToString();
            }
         }
         catch (SqlException er) {
            SqlExceptionError(er);
            return false;
         }
         finally {
            cnn.Close();
         }
         // Kolla om värdena är olika
         if (GetDoubleFromString(valueFromDatabase.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true)) { return false; }
         // Reaching this point means the parsed numbers differed. Both sides had commas replaced
         // by dots before GetDoubleFromString, so a decimal comma against a decimal point alone
         // does not count as a change. Entries in the buffer are separated by " ; " so that they
         // run as one batch.
         if (strHistorySqlQuery != "") { strHistorySqlQuery = strHistorySqlQuery + " ; "; }
         // The old stored value, with commas turned into dots, goes into a quoted literal;
         // historyID and columnName are quoted as they are.
         strHistorySqlQuery =
            strHistorySqlQuery +
            "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value])" +
            " VALUES('" + "True" + "'" +
            ", '" + historyID + "'" +
            ", '" + columnName + "'" +
            ", '" + valueFromDatabase.Replace(",", ".") + "')";
         return true;
      }

      /// <summary>
      /// Same read, compare and buffer steps as HistoryAddFloat, but writing to HistoryInt. The
      /// comparison is on text: the stored value as the reader formats it, against compareValue
      /// with surrounding spaces trimmed. A stored 5 against " 5 " counts as unchanged, while a
      /// stored 5 against 05 counts as a change.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
         SqlConnection cnn = new SqlConnection();
         string valueFromDatabase = "";
         cnn = ConnectToDatabase(databaseConnection2);
         try {
            SqlCommand sqlCommand2 = new SqlCommand();
            sqlCommand2.Connection = cnn;
            sqlCommand2.CommandType = CommandType.Text;
            string strSQL = "";
            strSQL =
               "SELECT " +
               columnName +
               " FROM " + tableName +
               " WHERE " + tableName + "ID = @TableID";
            sqlCommand2.CommandText = String.Format(strSQL, Name);
            sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
            cnn.Open();
            SqlDataReader myReader = sqlCommand2.ExecuteReader();
            if (myReader.HasRows) {
               myReader.Read();
               valueFromDatabase = myReader[columnName].ToString();
            }
         }
         catch (SqlException er) {
            SqlExceptionError(er);
            return false;
         }
         finally {
            cnn.Close();
         }
         // Kolla om värdena är olika
         if (valueFromDatabase == compareValue.Trim()) { return false; }
         // Only reached when the texts differed; the old text is appended unchanged as the Value
         // literal.
         if (strHistorySqlQuery != "") { strHistorySqlQuery = strHistorySqlQuery + " ; "; }
         strHistorySqlQuery =
            strHistorySqlQuery +
            "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value])" +
            " VALUES('" + "True" + "'" +
            ", '" + historyID + "'" +
            ", '" + columnName + "'" +
            ", '" + valueFromDatabase + "')";
         return true;
      }

      /// <summary>
      /// Same steps for a date column, compared as DateTime values and buffered into HistoryDate. A
      /// NULL stored date returns false at once, so filling in a date for the first time never
      /// creates a history entry.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue) {
         SqlConnection cnn = new SqlConnection();
         // If no row matches, this starting value, the current time, is what gets compared and
         // recorded.
         DateTime valueFromDatabase = DateTime.Now;
         cnn = ConnectToDatabase(databaseConnection2);
         try {
            SqlCommand sqlCommand2 = new SqlCommand();
            sqlCommand2.Connection = cnn;
            sqlCommand2.CommandType = CommandType.Text;
            string strSQL = "";
            strSQL =
               "SELECT " +
               columnName +
               " FROM " + tableName +
               " WHERE " + tableName + "ID = @TableID";
            sqlCommand2.CommandText = String.Format(strSQL, Name);
            sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
            cnn.Open();
            SqlDataReader myReader = sqlCommand2.ExecuteReader();
            if (myReader.HasRows) {
               myReader.Read();
               // Returning inside the try still runs finally, so the connection is closed on this
               // path too.
               if (myReader[columnName] == DBNull.Value) {
                  return false;
               }
               // The column is converted through its text form under the current culture, so only
               // what that text shows of the time carries into the comparison below.
               valueFromDatabase = Convert.ToDateTime(myReader[columnName].ToString());
            }
         }
         catch (SqlException er) {
            SqlExceptionError(er);
            return false;
         }
         finally {
            cnn.Close();
         }
         // Kolla om värdena är olika
         if (valueFromDatabase == compareValue) { return false; }
         // Reached only when the two DateTime values differ, including the time part. The old
         // value is formatted by ConvertToSqlDate for the literal.
         if (strHistorySqlQuery != "") { strHistorySqlQuery = strHistorySqlQuery + " ; "; }
         strHistorySqlQuery =
            strHistorySqlQuery +
            "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value])" +
            " VALUES('" + "True" + "'" +
            ", '" + historyID + "'" +
            ", '" + columnName + "'" +
            ", '" + ConvertToSqlDate(valueFromDatabase) + "')";
         return true;
      }

      /// <summary>
      /// Same steps for a text column, but the old value goes into one of several HistoryNvarchar
      /// tables chosen by its length, and it is escaped before being added to the batch.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
         SqlConnection cnn = new SqlConnection();
         string valueFromDatabase = "";
         string nvarcharTable = "";
         cnn = ConnectToDatabase(databaseConnection2);
         try {
            SqlCommand sqlCommand2 = new SqlCommand();
            sqlCommand2.Connection = cnn;
            sqlCommand2.CommandType = CommandType.Text;
            string strSQL = "";
            strSQL =
               "SELECT " +
               columnName +
               " FROM " + tableName +
               " WHERE " + tableName + "ID = @TableID";
            sqlCommand2.CommandText = String.Format(strSQL, Name);
            sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
            cnn.Open();
            SqlDataReader myReader = sqlCommand2.ExecuteReader();
            if (myReader.HasRows) {
               myReader.Read();
               valueFromDatabase = myReader[columnName].ToString();
            }
         }
         catch (SqlException er) {
            SqlExceptionError(er);
            return false;
         }
         finally {
            cnn.Close();
         }
         // Kolla om värdena är olika
         if (valueFromDatabase == compareValue) { return false; }
         // Kolla vilken tabell som ska ha värdet
         if (valueFromDatabase.Length >= 2000) { nvarcharTable = "HistoryNvarchar4000"; }
         else if (valueFromDatabase.Length >= 300) { nvarcharTable = "HistoryNvarchar2000"; }
         else if (valueFromDatabase.Length >= 100) { nvarcharTable = "HistoryNvarchar300"; }
         else if (valueFromDatabase.Length >= 30) { nvarcharTable = "HistoryNvarchar100"; }
         else if (valueFromDatabase.Length >= 1) { nvarcharTable = "HistoryNvarchar30"; }
         else if (valueFromDatabase.Length == 0) { nvarcharTable = "HistoryNvarchar0"; }
         else { return false; }
         // The length chain above picks the table for the old value: 0 characters go to
         // HistoryNvarchar0, 1 to 29 to HistoryNvarchar30, 30 to 99 to HistoryNvarchar100, 100 to
         // 299 to HistoryNvarchar300, 300 to 1999 to HistoryNvarchar2000, and 2000 or more to
         // HistoryNvarchar4000. A 45-character value goes to HistoryNvarchar100. The comparison
         // before it is exact and case-sensitive, with no trimming.
         if (strHistorySqlQuery != "") { strHistorySqlQuery = strHistorySqlQuery + " ; "; }
         // Single quotes are doubled so the value stays inside its SQL literal. Braces are doubled
         // because HistoryInsertSqlQuery passes the whole batch through String.Format, which turns
         // {{ and }} back into single braces. For example, it's {x} is buffered as it''s {{x}} and
         // executed as it''s {x}.
         strHistorySqlQuery =
            strHistorySqlQuery +
            "INSERT INTO [" + nvarcharTable + "] ([Active],[HistoryID],[ColumnName],[Value])" +
            " VALUES('" + "True" + "'" +
            ", '" + historyID + "'" +
            ", '" + columnName + "'" +
            ", '" + valueFromDatabase.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
         return true;
      }

      /// <summary>
      /// Same steps for a bit column, buffered into HistoryBoolean. The stored value is read as
      /// text, so a NULL column or a missing row gives an empty string and returns false without an
      /// entry. Otherwise Convert.ToBoolean parses the True or False text, and the result is
      /// compared with compareValue.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue) {
         SqlConnection cnn = new SqlConnection();
         string valueFromDatabase = "";
         cnn = ConnectToDatabase(databaseConnection2);
         try {
            SqlCommand sqlCommand2 = new SqlCommand();
            sqlCommand2.Connection = cnn;
            sqlCommand2.CommandType = CommandType.Text;
            string strSQL = "";
            strSQL =
               "SELECT " +
               columnName +
               " FROM " + tableName +
               " WHERE " + tableName + "ID = @TableID";
            sqlCommand2.CommandText = String.Format(strSQL, Name);
            sqlCommand2.Parameters.AddWithValue("@TableID", tableID ?? "");
            cnn.Open();
            SqlDataReader myReader = sqlCommand2.ExecuteReader();
            if (myReader.HasRows) {
               myReader.Read();
               valueFromDatabase = myReader[columnName].ToString();
            }
         }
         catch (SqlException er) {
            SqlExceptionError(er);
            return false;
         }
         finally {
            cnn.Close();
         }
         // Kolla om värdena är olika
         if (valueFromDatabase == "" || Convert.ToBoolean(valueFromDatabase) == compareValue) { return false; }
         // Only a change of the flag gets here, and the old True or False text is stored as the
         // literal.
         if (strHistorySqlQuery != "") { strHistorySqlQuery = strHistorySqlQuery + " ; "; }
         strHistorySqlQuery =
            strHistorySqlQuery +
            "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value])" +
            " VALUES('" + "True" + "'" +
            ", '" + historyID + "'" +
            ", '" + columnName + "'" +
            ", '" + valueFromDatabase + "')";
         return true;
      }

      /// <summary>
      /// Runs every INSERT buffered by the HistoryAdd* methods as one command and reports whether
      /// it ran. It returns false without connecting when the buffer is empty or only whitespace,
      /// and false after reporting a SqlException. True means ExecuteNonQuery completed.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      bool HistoryInsertSqlQuery() {
         // Returnerar false om queryn inte är körd
         if (strHistorySqlQuery.Trim() == "") { return false; }
         SqlConnection cnn = new SqlConnection();
         cnn = ConnectToDatabase(databaseConnection2);
         try {
            SqlCommand sqlCommand2 = new SqlCommand();
            sqlCommand2.Connection = cnn;
            sqlCommand2.CommandType = CommandType.Text;
            // Format with the form's Name collapses the braces doubled by HistoryAddNvarchar back
            // to single ones. A lone brace left in the buffer would make it throw FormatException,
            // which is not caught here, though finally still clears the buffer.
            sqlCommand2.CommandText = String.Format(strHistorySqlQuery, Name);
            cnn.Open();
            // All buffered statements go to the server as one batch, separated by the " ; " joins
            // made when they were appended.
            int i = sqlCommand2.ExecuteNonQuery();
         }
         catch (SqlException er) {
            SqlExceptionError(er);
            return false;
         }
         finally {
            // The buffer is emptied on success and on failure alike, so a batch that failed is
            // dropped and the next HistoryAdd* call starts a new one. Only the early empty-buffer
            // return leaves the buffer as it was.
            strHistorySqlQuery = "";
            cnn.Close();
         }
         return true;
      }
   }
}
