/*
 * Turns SqlExceptions into a localized message that is shown in a dialog and saved to the error
 * log, and records old column values before a row changes. A change is recorded in three steps.
 * HistoryAdd inserts a History row and returns its ID. Each HistoryAdd* method compares a column's
 * stored value with the new one and, if they differ, appends an INSERT of the stored value to the
 * shared strHistorySqlQuery buffer. HistoryInsertSqlQuery then runs the whole buffer as one batch
 * and empties it. Because the buffer is form state, the steps for one change must not interleave
 * with those of another.
 */
namespace Ekonomi {
    using System;
    using System.Data.SqlClient;
    using System.Data;
    using Microsoft.Win32;
    using System.Management;
    using System.Windows.Forms;
    
    public partial class DatabaseSettings : Form {
        /// <summary>
        /// Builds a message for the error number in the form's selectedLanguage, shows it in an
        /// SQLError dialog when showMessage is true, and always writes it to the error log. It
        /// always returns false, so callers can return its result as a failure. ProcessStop runs
        /// first, before any message is built.
        /// </summary>
        bool SqlExceptionError(SqlException e, bool showMessage) {
            // sqlError is only a constant true, so the "== sqlError" tests below are plain truth
            // tests.
            bool sqlError = true;
            this.ProcessStop();
            string strException = "";
            // Each recognised error number has a fixed text per language. "en", "no", "de" and
            // "fi" are matched exactly; any other value, including an empty language, falls
            // through to the last, Swedish, text.
            if (e.Number == 15350) {
                // The language check is repeated inside every message block, so supporting another
                // language means adding a branch to each block, including the operation words and
                // headings of the permission case.
                if (this.selectedLanguage == "en") {
                    strException = "Could not connect to the database. This may be because an incorrect filename for the database has been specified."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä."; }
                else {
                    strException = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts."; }}
            else if (e.Number == -2) {
                if (this.selectedLanguage == "en") {
                    strException = "SQL Server did not respond within the specified time."; }
                else if (this.selectedLanguage == "no") {
                    strException = "SQL Server reagerte ikke innen den angitte tiden."; }
                else if (this.selectedLanguage == "de") {
                    strException = "SQL Server reagerede ikke inden for den angivne tid."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "SQL Server ei vastannut määrätyn ajan kuluessa."; }
                else {
                    strException = "SQL Server svarade inte inom angiven tid."; }}
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300) {
                // operation and column start empty. An empty value means that part was not found,
                // and this decides which sentence is built below.
                string operation = "", column = "";
                short j = 0;
                // Tables are checked in mainDatabaseTable order, with j kept in step with the
                // loop. The first table whose Name appears anywhere in the server message supplies
                // its ShowName as the column text.
                foreach (DatabaseSettings.MainDatabaseTables x in this.mainDatabaseTable) {
                    if (e.Message.Contains(this.mainDatabaseTable[j].Name)) {
                        column = this.mainDatabaseTable[j].ShowName; break; }
                    j++; }
                // The statement kind is taken from the first of SELECT, UPDATE, INSERT and DELETE
                // found in the upper-cased message, in that order, so a message containing both
                // SELECT and DELETE is reported as a select.
                if (e.Message.ToUpper().Contains("SELECT") == sqlError) {
                    if (this.selectedLanguage == "en") {
                        operation = "select"; }
                    else if (this.selectedLanguage == "no") {
                        operation = "hente"; }
                    else if (this.selectedLanguage == "de") {
                        operation = "hente"; }
                    else if (this.selectedLanguage == "fi") {
                        operation = "hakea"; }
                    else {
                        operation = "hämta"; }}
                else if (e.Message.ToUpper().Contains("UPDATE") == sqlError) {
                    if (this.selectedLanguage == "en") {
                        operation = "update"; }
                    else if (this.selectedLanguage == "no") {
                        operation = "endre"; }
                    else if (this.selectedLanguage == "de") {
                        operation = "ændre"; }
                    else if (this.selectedLanguage == "fi") {
                        operation = "muuttaa"; }
                    else {
                        operation = "ändra"; }}
                else if (e.Message.ToUpper().Contains("INSERT") == sqlError) {
                    if (this.selectedLanguage == "en") {
                        operation = "insert"; }
                    else if (this.selectedLanguage == "no") {
                        operation = "sette inn"; }
                    else if (this.selectedLanguage == "de") {
                        operation = "indsætte"; }
                    else if (this.selectedLanguage == "fi") {
                        operation = "lisätä"; }
                    else {
                        operation = "sätta in"; }}
                else if (e.Message.ToUpper().Contains("DELETE") == sqlError) {
                    if (this.selectedLanguage == "en") {
                        operation = "delete"; }
                    else if (this.selectedLanguage == "no") {
                        operation = "slette"; }
                    else if (this.selectedLanguage == "de") {
                        operation = "slette"; }
                    else if (this.selectedLanguage == "fi") {
                        operation = "poistaa"; }
                    else {
                        operation = "ta bort"; }}
                // Three combinations build a detail line: both parts found, only the operation
                // found, or only the table found. When neither is found, strException stays empty.
                if (operation != "" && column != "") {
                    if (this.selectedLanguage == "en") {
                        strException = "The SQL user has no permission to "+operation+" "+column; }
                    else if (this.selectedLanguage == "no") {
                        strException = "SQL-brukeren har ingen tillatelse til å "+operation+" "+column; }
                    else if (this.selectedLanguage == "de") {
                        strException = "SQL-brugeren har ingen tilladelse til å "+operation+" "+column; }
                    else if (this.selectedLanguage == "fi") {
                        strException = "SQL-käyttäjälle ei ole lupaa "+operation+" "+column; }
                    else {
                        strException = "SQL användaren saknar behörighet att "+operation+" "+column; }}
                else if (operation != "" && column == "") {
                    if (this.selectedLanguage == "en") {
                        strException = "The SQL user has no permission to "+operation+" okänt object"; }
                    else if (this.selectedLanguage == "no") {
                        strException = "SQL-brukeren har ingen tillatelse til å "+operation+" okänt object"; }
                    else if (this.selectedLanguage == "de") {
                        strException = "SQL-brugeren har ingen tilladelse til å "+operation+" okänt object"; }
                    else if (this.selectedLanguage == "fi") {
                        strException = "SQL-käyttäjälle ei ole lupaa "+operation+" okänt object"; }
                    else {
                        strException = "SQL användaren saknar behörighet att "+operation+" okänt object"; }}
                else if (operation == "" && column != "") {
                    if (this.selectedLanguage == "en") {
                        strException = "The SQL user lacks permission to perform action for "+column; }
                    else if (this.selectedLanguage == "no") {
                        strException = "SQL-brukeren mangler tillatelse til å utføre handling for "+column; }
                    else if (this.selectedLanguage == "de") {
                        strException = "SQL-bruger mangler tilladelse til at udføre handling for "+column; }
                    else if (this.selectedLanguage == "fi") {
                        strException = "SQL-käyttäjälle ei ole oikeutta toimia: "+column; }
                    else {
                        strException = "SQL användaren saknar behörighet att utföra åtgärd för "+column; }}
                // A detail line is placed below a general no-permission heading with a blank line
                // between them; without a detail line, only the heading is shown.
                if (strException!="") {
                    if (this.selectedLanguage == "en") {
                        strException = "No permission to the database.\r\n\r\n"+strException; }
                    else if (this.selectedLanguage == "no") {
                        strException = "Ingen tillatelse til databasen.\r\n\r\n"+strException; }
                    else if (this.selectedLanguage == "de") {
                        strException = "Ingen tilladelse til databasen.\r\n\r\n"+strException; }
                    else if (this.selectedLanguage == "fi") {
                        strException = "Tietokannasta ei ole lupaa.\r\n\r\n"+strException; }
                    else {
                        strException = "Ingen behörighet till databasen.\r\n\r\n"+strException; }}
                else {
                    if (this.selectedLanguage == "en") {
                        strException = "No permission to the database."; }
                    else if (this.selectedLanguage == "no") {
                        strException = "Ingen tillatelse til databasen."; }
                    else if (this.selectedLanguage == "de") {
                        strException = "Ingen tilladelse til databasen."; }
                    else if (this.selectedLanguage == "fi") {
                        strException = "Tietokannasta ei ole lupaa."; }
                    else {
                        strException = "Ingen behörighet till databasen."; }}}
            else if (e.Number == 4064) {
                if (this.selectedLanguage == "en") {
                    strException = "Could not connect to database because login was denied."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Kunne ikke koble til databasen fordi pålogging ble nektet."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin."; }
                else {
                    strException = "Kunde inte ansluta till databasen eftersom inloggningen nekades."; }}
            else if (e.Number == 262) {
                if (this.selectedLanguage == "en") {
                    strException = "No permission to the database."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Ingen tillatelse til databasen."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Ingen tilladelse til databasen."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Tietokannasta ei ole lupaa."; }
                else {
                    strException = "Ingen behörighet till databasen."; }}
            else if (e.Number == 2) {
                if (this.selectedLanguage == "en") {
                    strException = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect."; }
                else if (this.selectedLanguage == "no") {
                    strException = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil."; }
                else if (this.selectedLanguage == "de") {
                    strException = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen."; }
                else {
                    strException = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga."; }}
            else if (e.Number == 911) {
                if (this.selectedLanguage == "en") {
                    strException = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else {
                    strException = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }}
            else if (e.Number == 1038) {
                if (this.selectedLanguage == "en") {
                    strException = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa."; }
                else {
                    strException = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen."; }}
            else if (e.Number == 3201) {
                if (this.selectedLanguage == "en") {
                    strException = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä."; }
                else {
                    strException = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig."; }}
            else if (e.Number == 15151) {
                if (this.selectedLanguage == "en") {
                    strException = "The SQL user lacks permission to perform the operation."; }
                else if (this.selectedLanguage == "no") {
                    strException = "SQL-brukeren mangler tillatelse til å utføre operasjonen."; }
                else if (this.selectedLanguage == "de") {
                    strException = "SQL-brugeren mangler tilladelse til at udføre operationen."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää."; }
                else {
                    strException = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden."; }}
            else if (e.Number == 8152) {
                if (this.selectedLanguage == "en") {
                    strException = "A text field contains more characters than the allowed number of characters."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä."; }
                else {
                    strException = "Ett textfält innehåller fler tecken än tillåtet antal tecken."; }}
            else {
                if (this.selectedLanguage == "en") {
                    strException = "An error occurred while connecting to the database. See the error log for more information."; }
                else if (this.selectedLanguage == "no") {
                    strException = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon."; }
                else if (this.selectedLanguage == "de") {
                    strException = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information."; }
                else if (this.selectedLanguage == "fi") {
                    strException = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista."; }
                else {
                    strException = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information."; }}
            // The dialog takes the form's auto-scale values so it is sized like the form. It shows
            // the localized text in labelMessage1 and the raw number and server message in
            // textBoxMessage, and blocks until closed.
            if (showMessage == sqlError) {
                SQLError error = new SQLError();
                error.autoScaleRatioX = this.autoScaleRatioX;
                error.autoScaleRatioY = this.autoScaleRatioY;
                error.autoScaleExtraX = this.autoScaleExtraX;
                error.autoScaleExtraY = this.autoScaleExtraY;
                error.labelMessage1.Text = strException;
                int number = e.Number;
                error.textBoxMessage.Text = number.ToString()+": "+e.Message;
                error.ShowDialog(); }
            // The log entry always gets the localized text plus "number: message", whether or not
            // the dialog was shown.
            DateTime datetime = DateTime.Now;
            this.SaveErrorLogEntry(datetime, strException, e.Number+": "+e.Message);
            return false; }
        
        /// <summary>
        /// This overload always shows the dialog; the other database methods call it.
        /// </summary>
        bool SqlExceptionError(SqlException e) {
            return this.SqlExceptionError(e, true); }
        
        /// <summary>
        /// Inserts an active History row for the table and row ID, stamped with dateTime and the
        /// logged-in user, and returns its identity as text. That value is the historyID that the
        /// HistoryAdd* methods attach their detail rows to. Returns an empty string on a SQL error
        /// or when no identity row comes back.
        /// </summary>
        string HistoryAdd(DateTime dateTime, string tableName, string tableID) {
            SqlConnection conn = new SqlConnection();
            string queryString = "", oldRecordNo = "";
            conn = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                queryString = "";
                queryString = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('";
                queryString += "True', @tableName, @tableID, @dateCreated, @userCreated); select @@identity as IdentityNo8";
                myCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                // The date is turned into text by ConvertToSqlDateTime and then bound as a string
                // parameter, leaving the server to convert it to the column's type.
                myCommand.Parameters.AddWithValue("@dateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
                myCommand.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
                myCommand.CommandText = string.Format(queryString, this.Name);
                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    oldRecordNo = myReader["IdentityNo8"].ToString(); }}
            catch(SqlException e) {
                this.SqlExceptionError(e);
                return ""; }
            finally {
                conn.Close(); }
            return oldRecordNo; }
        /// <summary>
        /// Reads the column's current value for the row whose key equals tableID and, if it differs
        /// from compareValue as a number, queues an INSERT of that current (old) value into
        /// HistoryFloat. Returns true only when something was queued.
        /// </summary>
        bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection conn = new SqlConnection();
            string currentValue = "";
            conn = this.ConnectToDatabase(this.databaseConnection2);
            string queryString = "";
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                queryString = "";
                // The key column is always tableName followed by "ID", so this works only for
                // tables whose key is named that way, such as table Customer with key CustomerID.
                queryString = "SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @tableID";
                myCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                myCommand.CommandText = string.Format(queryString, this.Name);
                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                // When no row matches, currentValue stays empty and is compared as such.
                if (myReader.HasRows) {
                    myReader.Read();
                    currentValue = myReader[columnName].ToString(); }}
            catch(SqlException e) {
                this.SqlExceptionError(e);
                return false; }
            finally {
                conn.Close(); }
            // The comparison uses GetDoubleFromString's results after commas become dots, so a
            // decimal comma and a decimal point in the same value are treated alike; the stored
            // value also uses a dot.
            if (this.GetDoubleFromString(currentValue.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true)) {
                return false; }
            // Statements in the shared buffer are separated by " ; " so that HistoryInsertSqlQuery
            // can run them as one batch.
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery += " ; "; }
            // The value written is the one read before the change, so history keeps the old value
            // while the table holds the new one.
            this.strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '"+historyID+"', '"+columnName+"', '"+currentValue.Replace(",", ".")+"')";
            return true; }
        /// <summary>
        /// Works like HistoryAddFloat, but compares the stored text with the trimmed compareValue
        /// as strings, so "5" and "05" count as a change.
        /// </summary>
        bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection conn = new SqlConnection();
            string currentValue = "";
            conn = this.ConnectToDatabase(this.databaseConnection2);
            string queryString = "";
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                queryString = "";
                queryString = "SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @tableID";
                myCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                myCommand.CommandText = string.Format(queryString, this.Name);
                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    currentValue = myReader[columnName].ToString(); }}
            catch(SqlException e) {
                this.SqlExceptionError(e);
                return false; }
            finally {
                conn.Close(); }
            // The stored value is compared untrimmed, while compareValue is trimmed.
            if (currentValue == compareValue.Trim()) {
                return false; }
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery += " ; "; }
            this.strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '"+historyID+"', '"+columnName+"', '"+currentValue+"')";
            return true; }
        /// <summary>
        /// The date version: a NULL stored value queues nothing and returns false. Otherwise the
        /// stored date is compared exactly with compareValue and written out with ConvertToSqlDate.
        /// </summary>
        bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue) {
            SqlConnection conn = new SqlConnection();
            string queryString = "";
            DateTime currentValue = DateTime.Now;
            conn = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                queryString = "";
                queryString = "SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @tableID";
                myCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                myCommand.CommandText = string.Format(queryString, this.Name);
                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    if (myReader[columnName] == DBNull.Value) {
                        // Returning here still runs the finally block, so the connection is
                        // closed.
                        return false; }
                    // The value goes through its string form and Convert.ToDateTime, which parses
                    // using the current culture.
                    currentValue = Convert.ToDateTime(myReader[columnName].ToString()); }}
            catch(SqlException e) {
                this.SqlExceptionError(e);
                return false; }
            finally {
                conn.Close(); }
            // DateTime equality compares ticks, so a difference in time of day, even of a
            // millisecond, queues an entry.
            if (currentValue == compareValue) {
                return false; }
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery += " ; "; }
            this.strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '"+historyID+"', '"+columnName+"', '"+this.ConvertToSqlDate(currentValue)+"')";
            return true; }
        /// <summary>
        /// The text version: it compares exactly, with case and spaces counted, and picks the
        /// history table by the length of the stored value.
        /// </summary>
        bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection conn = new SqlConnection();
            string queryString = "", currentValue = "", tableNameHistory = "";
            conn = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                queryString = "";
                queryString = "SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @tableID";
                myCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                myCommand.CommandText = string.Format(queryString, this.Name);
                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    currentValue = myReader[columnName].ToString(); }}
            catch(SqlException e) {
                this.SqlExceptionError(e);
                return false; }
            finally {
                conn.Close(); }
            // An unchanged value queues nothing and returns false.
            if (currentValue == compareValue) {
                return false; }
            // Values are bucketed by length: 2000 and up go to HistoryNvarchar4000, 300 to 1999 to
            // HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
            // HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and empty to HistoryNvarchar0. For
            // example, a 150-character value lands in HistoryNvarchar300.
            if (currentValue.Length >= 2000) { tableNameHistory = "HistoryNvarchar4000"; }
            else if (currentValue.Length >= 300) { tableNameHistory = "HistoryNvarchar2000"; }
            else if (currentValue.Length >= 100) { tableNameHistory = "HistoryNvarchar300"; }
            else if (currentValue.Length >= 30) { tableNameHistory = "HistoryNvarchar100"; }
            else if (currentValue.Length >= 1) { tableNameHistory = "HistoryNvarchar30"; }
            else if (currentValue.Length == 0) { tableNameHistory = "HistoryNvarchar0"; }
            else { return false; }
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery += " ; "; }
            this.strHistorySqlQuery += "INSERT INTO ["+tableNameHistory+"] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            // Single quotes in the value are doubled because the value is written into the batch
            // as a quoted literal.
            this.strHistorySqlQuery += "True', '"+historyID+"', '"+columnName+"', '"+currentValue.Replace("'", "''")+"')";
            return true; }
        /// <summary>
        /// The boolean version: an empty stored value, as from a NULL or no matching row, queues
        /// nothing. Otherwise the text is parsed with Convert.ToBoolean and compared with
        /// compareValue.
        /// </summary>
        bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue) {
            SqlConnection conn = new SqlConnection();
            string currentValue = "";
            conn = this.ConnectToDatabase(this.databaseConnection2);
            string queryString = "";
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                queryString = "";
                queryString = "SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @tableID";
                myCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                myCommand.CommandText = string.Format(queryString, this.Name);
                conn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    currentValue = myReader[columnName].ToString(); }}
            catch(SqlException e) {
                this.SqlExceptionError(e);
                return false; }
            finally {
                conn.Close(); }
            // Convert.ToBoolean accepts "True" or "False" in any case; other text raises a
            // FormatException, which is not caught here.
            if (currentValue == "" || Convert.ToBoolean(currentValue) == compareValue) {
                return false; }
            if (this.strHistorySqlQuery!="") {
                this.strHistorySqlQuery += " ; "; }
            this.strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            this.strHistorySqlQuery += "True', '"+historyID+"', '"+columnName+"', '"+currentValue+"')";
            return true; }
        /// <summary>
        /// Runs every queued history INSERT in one ExecuteNonQuery call. Returns true on success,
        /// and false when the buffer is blank or the batch fails.
        /// </summary>
        bool HistoryInsertSqlQuery() {
            if (this.strHistorySqlQuery.Trim() == "") {
                return false; }
            SqlConnection conn = new SqlConnection();
            conn = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = conn;
                myCommand.CommandType = CommandType.Text;
                // The batch text is exactly the buffer built by the HistoryAdd* methods, with all
                // values already written into it.
                myCommand.CommandText = this.strHistorySqlQuery;
                conn.Open();
                int count = myCommand.ExecuteNonQuery(); }
            catch(SqlException e) {
                this.SqlExceptionError(e);
                return false; }
            finally {
                // The buffer is cleared in finally, so a failed batch is dropped rather than
                // carried into the next change, and the next HistoryAdd* call starts a fresh
                // batch.
                this.strHistorySqlQuery = "";
                conn.Close(); }
            return true; }}}
