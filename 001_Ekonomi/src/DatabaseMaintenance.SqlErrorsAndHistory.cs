/*
 * Turns a SqlException into a message in the language chosen by selectedLanguage, optionally shows
 * it in an SQLError dialog, and always writes it to the error log. The same class also records
 * change history in a fixed order of calls. HistoryAdd inserts a History header row and returns
 * its identity. Each typed HistoryAdd method then reads a column's stored value, compares it with
 * the incoming value and, when they differ, appends an INSERT of the stored value to the shared
 * strHistorySqlQuery. HistoryInsertSqlQuery then runs that queue as one batch and empties it, and
 * every database failure along the way is routed to SqlExceptionError.
 */
namespace Ekonomi {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class DatabaseMaintenance : Form {
        /// <summary>
        /// Picks one message from e.Number through an if/else chain, so each number gets exactly
        /// one text, then shows and logs it. Every language test compares selectedLanguage with
        /// "en", "no", "de" or "fi" exactly, so any other value, including null or "EN", falls
        /// through to the final Swedish text. The method returns false on every path, so a caller
        /// can write "return SqlExceptionError(e);" from a bool method. Nothing here rethrows, so
        /// the exception ends at this call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage) {
            // Despite its name, this holds a localized verb such as "update", taken from the
            // keyword in the error text, not a table name. Only the permission branch assigns it.
            string tableName;
            // flag never changes from true, so each "== flag" below is just a truth test of the
            // left side.
            bool flag = true;
            // Runs before any message is chosen or shown, and for every error number alike, so it
            // happens even when showMessage is false.
            this.ProcessStop();
            string message = "";
            if (e.Number == 15350) {
                if (this.selectedLanguage == "en") {
                    message = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                } else if (this.selectedLanguage == "no") {
                    message = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                } else if (this.selectedLanguage == "de") {
                    message = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                } else if (this.selectedLanguage == "fi") {
                    message = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                } else {
                    message = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            } else if (e.Number == -2) {
                if (this.selectedLanguage == "en") {
                    message = "SQL Server did not respond within the specified time.";
                } else if (this.selectedLanguage == "no") {
                    message = "SQL Server reagerte ikke innen den angitte tiden.";
                } else if (this.selectedLanguage == "de") {
                    message = "SQL Server reagerede ikke inden for den angivne tid.";
                } else if (this.selectedLanguage == "fi") {
                    message = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                } else {
                    message = "SQL Server svarade inte inom angiven tid.";
                }
            } else if (((e.Number != 0xe5) && (e.Number != 230)) && (e.Number != 300)) {
                if (e.Number == 0xfe0) {
                    if (this.selectedLanguage == "en") {
                        message = "Could not connect to database because login was denied.";
                    } else if (this.selectedLanguage == "no") {
                        message = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    } else if (this.selectedLanguage == "de") {
                        message = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    } else {
                        message = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                    }
                } else if (e.Number == 0x106) {
                    if (this.selectedLanguage == "en") {
                        message = "No permission to the database.";
                    } else if (this.selectedLanguage == "no") {
                        message = "Ingen tillatelse til databasen.";
                    } else if (this.selectedLanguage == "de") {
                        message = "Ingen tilladelse til databasen.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "Tietokannasta ei ole lupaa.";
                    } else {
                        message = "Ingen behörighet till databasen.";
                    }
                } else if (e.Number == 2) {
                    if (this.selectedLanguage == "en") {
                        message = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    } else if (this.selectedLanguage == "no") {
                        message = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    } else if (this.selectedLanguage == "de") {
                        message = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    } else {
                        message = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                    }
                } else if (e.Number == 0x38f) {
                    if (this.selectedLanguage == "en") {
                        message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    } else if (this.selectedLanguage == "no") {
                        message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    } else if (this.selectedLanguage == "de") {
                        message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    } else {
                        message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                } else if (e.Number == 0x40a) {
                    if (this.selectedLanguage == "en") {
                        message = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    } else if (this.selectedLanguage == "no") {
                        message = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    } else if (this.selectedLanguage == "de") {
                        message = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    } else {
                        message = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                } else if (e.Number == 0xc81) {
                    if (this.selectedLanguage == "en") {
                        message = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    } else if (this.selectedLanguage == "no") {
                        message = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    } else if (this.selectedLanguage == "de") {
                        message = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    } else {
                        message = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                    }
                } else if (e.Number == 0x3b17) {
                    if (this.selectedLanguage == "en") {
                        message = "The SQL user lacks permission to perform the operation.";
                    } else if (this.selectedLanguage == "no") {
                        message = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    } else if (this.selectedLanguage == "de") {
                        message = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    } else {
                        message = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                    }
                } else if (e.Number == 0x1fd8) {
                    if (this.selectedLanguage == "en") {
                        message = "A text field contains more characters than the allowed number of characters.";
                    } else if (this.selectedLanguage == "no") {
                        message = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    } else if (this.selectedLanguage == "de") {
                        message = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    } else if (this.selectedLanguage == "fi") {
                        message = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    } else {
                        message = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                    }
                } else if (this.selectedLanguage == "en") {
                    message = "An error occurred while connecting to the database. See the error log for more information.";
                } else if (this.selectedLanguage == "no") {
                    message = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                } else if (this.selectedLanguage == "de") {
                    message = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                } else if (this.selectedLanguage == "fi") {
                    message = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                } else {
                    message = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            } else {
                string emptyText = "";
                tableName = emptyText;
                string showName = emptyText;
                // Takes the ShowName of the first entry in mainDatabaseTable order whose Name
                // occurs anywhere in the message, using a case-sensitive substring test. For
                // example, if a table named Order is listed before one named OrderRow, a message
                // about OrderRow still matches Order. If nothing matches, showName stays empty.
                foreach (MainDatabaseTables tables in this.mainDatabaseTable) {
                    if (!e.Message.Contains(tables.Name)) {
                        continue;
                    }
                    showName = tables.ShowName;
                    break;
                }
                // The upper-cased text is tested for SELECT, UPDATE, INSERT and DELETE in that
                // order, and the first hit wins. A message containing both "select" and "update"
                // therefore gets the select verb. These are substring tests, so "INSERTED" also
                // counts as INSERT.
                if (e.Message.ToUpper().Contains("SELECT") == flag) {
                    if (this.selectedLanguage == "en") {
                        tableName = "select";
                    } else if (this.selectedLanguage == "no") {
                        tableName = "hente";
                    } else if (this.selectedLanguage == "de") {
                        tableName = "hente";
                    } else if (this.selectedLanguage == "fi") {
                        tableName = "hakea";
                    } else {
                        tableName = "hämta";
                    }
                } else if (e.Message.ToUpper().Contains("UPDATE") == flag) {
                    if (this.selectedLanguage == "en") {
                        tableName = "update";
                    } else if (this.selectedLanguage == "no") {
                        tableName = "endre";
                    } else if (this.selectedLanguage == "de") {
                        tableName = "ændre";
                    } else if (this.selectedLanguage == "fi") {
                        tableName = "muuttaa";
                    } else {
                        tableName = "ändra";
                    }
                } else if (e.Message.ToUpper().Contains("INSERT") == flag) {
                    if (this.selectedLanguage == "en") {
                        tableName = "insert";
                    } else if (this.selectedLanguage == "no") {
                        tableName = "sette inn";
                    } else if (this.selectedLanguage == "de") {
                        tableName = "indsætte";
                    } else if (this.selectedLanguage == "fi") {
                        tableName = "lisätä";
                    } else {
                        tableName = "sätta in";
                    }
                } else if (e.Message.ToUpper().Contains("DELETE") == flag) {
                    if (this.selectedLanguage == "en") {
                        tableName = "delete";
                    } else if (this.selectedLanguage == "no") {
                        tableName = "slette";
                    } else if (this.selectedLanguage == "de") {
                        tableName = "slette";
                    } else if (this.selectedLanguage == "fi") {
                        tableName = "poistaa";
                    } else {
                        tableName = "ta bort";
                    }
                }
                // There are four combinations of verb and object. Both found gives the full
                // sentence, verb only uses a fixed placeholder object, object only uses a generic
                // action text. With neither found, message stays empty.
                if ((tableName != "") && (showName != "")) {
                    if (this.selectedLanguage == "en") {
                        message = "The SQL user has no permission to " + tableName + " " + showName;
                    } else if (this.selectedLanguage == "no") {
                        message = "SQL-brukeren har ingen tillatelse til å " + tableName + " " + showName;
                    } else if (this.selectedLanguage == "de") {
                        message = "SQL-brugeren har ingen tilladelse til å " + tableName + " " + showName;
                    } else if (this.selectedLanguage == "fi") {
                        message = "SQL-käyttäjälle ei ole lupaa " + tableName + " " + showName;
                    } else {
                        message = "SQL användaren saknar behörighet att " + tableName + " " + showName;
                    }
                } else if ((tableName != "") && (showName == "")) {
                    if (this.selectedLanguage == "en") {
                        message = "The SQL user has no permission to " + tableName + " okänt object";
                    } else if (this.selectedLanguage == "no") {
                        message = "SQL-brukeren har ingen tillatelse til å " + tableName + " okänt object";
                    } else if (this.selectedLanguage == "de") {
                        message = "SQL-brugeren har ingen tilladelse til å " + tableName + " okänt object";
                    } else if (this.selectedLanguage == "fi") {
                        message = "SQL-käyttäjälle ei ole lupaa " + tableName + " okänt object";
                    } else {
                        message = "SQL användaren saknar behörighet att " + tableName + " okänt object";
                    }
                } else if ((tableName == "") && (showName != "")) {
                    if (this.selectedLanguage == "en") {
                        message = "The SQL user lacks permission to perform action for " + showName;
                    } else if (this.selectedLanguage == "no") {
                        message = "SQL-brukeren mangler tillatelse til å utføre handling for " + showName;
                    } else if (this.selectedLanguage == "de") {
                        message = "SQL-bruger mangler tilladelse til at udføre handling for " + showName;
                    } else if (this.selectedLanguage == "fi") {
                        message = "SQL-käyttäjälle ei ole oikeutta toimia: " + showName;
                    } else {
                        message = "SQL användaren saknar behörighet att utföra åtgärd för " + showName;
                    }
                }
                // A non-empty detail is put under a general "no permission" heading with a blank
                // line between them. When neither lookup found anything, the heading alone becomes
                // the message, so this branch never returns an empty text.
                if (message != "") {
                    if (this.selectedLanguage == "en") {
                        message = "No permission to the database.\r\n\r\n" + message;
                    } else if (this.selectedLanguage == "no") {
                        message = "Ingen tillatelse til databasen.\r\n\r\n" + message;
                    } else if (this.selectedLanguage == "de") {
                        message = "Ingen tilladelse til databasen.\r\n\r\n" + message;
                    } else if (this.selectedLanguage == "fi") {
                        message = "Tietokannasta ei ole lupaa.\r\n\r\n" + message;
                    } else {
                        message = "Ingen behörighet till databasen.\r\n\r\n" + message;
                    }
                } else if (this.selectedLanguage == "en") {
                    message = "No permission to the database.";
                } else if (this.selectedLanguage == "no") {
                    message = "Ingen tillatelse til databasen.";
                } else if (this.selectedLanguage == "de") {
                    message = "Ingen tilladelse til databasen.";
                } else if (this.selectedLanguage == "fi") {
                    message = "Tietokannasta ei ole lupaa.";
                } else {
                    message = "Ingen behörighet till databasen.";
                }
            }
            // The dialog inherits this form's four scaling values, so it is sized like its owner.
            // It shows the friendly text in one control and the raw number and server message in
            // another.
            if (showMessage == flag) {
                SQLError error = new SQLError {
                    autoScaleRatioX = this.autoScaleRatioX,
                    autoScaleRatioY = this.autoScaleRatioY,
                    autoScaleExtraX = this.autoScaleExtraX,
                    autoScaleExtraY = this.autoScaleExtraY,
                    labelMessage1 = { Text = message }
                };
                int number = e.Number;
                error.textBoxMessage.Text = number.ToString() + ": " + e.Message;
                // ShowDialog is modal, so the log entry below is written only after the user
                // closes the dialog.
                error.ShowDialog();
            }
            // Logging happens whether or not the dialog was shown. Each entry pairs the localized
            // text with "number: server message", for example "-2: <server text>", so the raw
            // cause is kept next to what the user saw.
            this.SaveErrorLogEntry(DateTime.Now, message, e.Number + ": " + e.Message);
            return false;
        }

        /// <summary>
        /// Shorthand used by every catch block in this class, so SQL errors raised here always open
        /// the dialog as well as being logged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e) {
            return this.SqlExceptionError(e, true);
        }

        /// <summary>
        /// Inserts one active History row for the given table and record id, stamped with the time
        /// and the logged-in user's name. Returns the new row's identity as text for the typed
        /// HistoryAdd methods to use as historyID. The result is "" when the batch returns no row,
        /// and also after an SQL error, which has already been shown and logged. Null table name,
        /// id or user name are stored as empty strings.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID) {
            string id = "";
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string str3 = "";
                // The header values travel as parameters, and the second statement of the batch
                // returns the identity value just created under the column alias IdentityNo8,
                // which is read back below.
                str3 = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime));
                command.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                // The text has no {0} placeholder and no braces, so string.Format returns it
                // unchanged and this.Name is not used.
                command.CommandText = string.Format(str3, this.Name);
                connection.Open();
                // The INSERT produces no result set, so the reader starts on the SELECT's single
                // row. HasRows guards the case where that row is missing.
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    id = reader["IdentityNo8"].ToString();
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return "";
            } finally {
                // Runs on success, on the early return from the catch block, and on any other
                // exception, so the connection is never left open by this method.
                connection.Close();
            }
            return id;
        }

        /// <summary>
        /// Records the stored value of one float column when it differs numerically from
        /// compareValue, the incoming value. It must run before the row is updated, because
        /// afterwards the stored value already equals compareValue and nothing would be queued. The
        /// statement is only appended to strHistorySqlQuery, and HistoryInsertSqlQuery writes it
        /// later. Returns true only when something was queued, and a null compareValue throws on
        /// the Replace call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            string str3 = "";
            try {
                string cmdText;
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                cmdText = "";
                // The key column is the table name plus "ID". For tableName "Invoice" and
                // columnName "Amount" this reads "SELECT Amount FROM Invoice WHERE InvoiceID =
                // @TableID", with only the id passed as a parameter.
                cmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + (tableName + "ID = @TableID");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                // There is no {0} in the text, so Format only matters if the table or column name
                // holds braces, and then it can throw a FormatException, which the SqlException
                // handler does not catch.
                command.CommandText = string.Format(cmdText, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    str3 = reader[columnName].ToString();
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                connection.Close();
            }
            // Both sides get a dot as decimal separator before GetDoubleFromString compares them.
            // So a stored "12,5" and an incoming "12.5" reach it as the same text "12.5" and count
            // as unchanged. If no row was found, str3 is "" and is compared like any other value.
            if (this.GetDoubleFromString(str3.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true)) {
                return false;
            }
            // Statements are joined with " ; " so that the whole queue can run later as one batch.
            // The first statement gets no leading separator.
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The value written is the old, stored one, with a dot decimal separator. Every text
            // piece goes through HistoryLiteral, because this string is later passed through
            // string.Format and embedded in quotes.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + this.HistoryLiteral(historyID) + "', '" + this.HistoryLiteral(columnName) + "', '" + this.HistoryLiteral(str3.Replace(",", ".")) + "')";
            return true;
        }

        /// <summary>
        /// Works like the float version but compares text, not numbers. The stored value is checked
        /// against the trimmed incoming value, so " 5 " equals a stored "5", while "05" does not. A
        /// null compareValue throws on Trim.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            string str3 = "";
            try {
                string cmdText;
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                cmdText = "";
                cmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + (tableName + "ID = @TableID");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(cmdText, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    str3 = reader[columnName].ToString();
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                connection.Close();
            }
            // Only the incoming side is trimmed. A stored value with surrounding spaces never
            // equals a trimmed input, so it is always queued as changed.
            if (str3 == compareValue.Trim()) {
                return false;
            }
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + this.HistoryLiteral(historyID) + "', '" + this.HistoryLiteral(columnName) + "', '" + this.HistoryLiteral(str3) + "')";
            return true;
        }

        /// <summary>
        /// Works like the other typed methods for a datetime column, with a DateTime as the
        /// incoming value. A NULL stored value returns false from inside the try block, and the
        /// finally block below still closes the connection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue) {
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            DateTime time = DateTime.Now;
            try {
                string cmdText;
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                cmdText = "";
                cmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + (tableName + "ID = @TableID");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(cmdText, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    // Goes through ToString and Convert.ToDateTime. A NULL column holds no old value,
                    // so nothing is queued.
                    if (reader[columnName] == DBNull.Value) {
                        return false;
                    }
                    time = Convert.ToDateTime(reader[columnName].ToString());
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                connection.Close();
            }
            // DateTime equality is exact to the tick. A stored value that differs from
            // compareValue only in its time part still counts as a change.
            if (time == compareValue) {
                return false;
            }
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The date goes through ConvertToSqlDate instead of HistoryLiteral, so this one value
            // gets no quote or brace doubling here.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + this.HistoryLiteral(historyID) + "', '" + this.HistoryLiteral(columnName) + "', '" + this.ConvertToSqlDate(time) + "')";
            return true;
        }

        /// <summary>
        /// Records the stored text of a string column when it differs from compareValue and files
        /// it under a history table sized to the text's length. Unlike the int version, nothing is
        /// trimmed before comparing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            string str3 = "";
            try {
                string cmdText;
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                cmdText = "";
                cmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + (tableName + "ID = @TableID");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(cmdText, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    str3 = reader[columnName].ToString();
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                connection.Close();
            }
            // Plain string equality is ordinal and case-sensitive, so "abc" and "ABC" count as a
            // change.
            if (str3 == compareValue) {
                return false;
            }
            // The table is chosen by the length of the old value: 2000 or more goes to
            // HistoryNvarchar4000, 300 to 1999 to HistoryNvarchar2000, 100 to 299 to
            // HistoryNvarchar300, 30 to 99 to HistoryNvarchar100, 1 to 29 to HistoryNvarchar30,
            // and an empty string to HistoryNvarchar0. For example, a 45-character value lands in
            // HistoryNvarchar100.
            string str4 = "";
            if (str3.Length >= 2000) {
                str4 = "HistoryNvarchar4000";
            } else if (str3.Length >= 0x12c) {
                str4 = "HistoryNvarchar2000";
            } else if (str3.Length >= 100) {
                str4 = "HistoryNvarchar300";
            } else if (str3.Length >= 30) {
                str4 = "HistoryNvarchar100";
            } else if (str3.Length >= 1) {
                str4 = "HistoryNvarchar30";
            } else {
                if (str3.Length != 0) {
                    return false;
                }
                str4 = "HistoryNvarchar0";
            }
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The N prefix makes the value a Unicode literal, so non-ASCII characters in the old
            // text survive the insert.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [" + str4 + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + this.HistoryLiteral(historyID) + "', '" + this.HistoryLiteral(columnName) + "', N'" + this.HistoryLiteral(str3) + "')";
            return true;
        }

        /// <summary>
        /// Records the stored value of a bit column when it differs from the incoming bool. The
        /// reader's text for a bit is "True" or "False", and that same text is what gets queued.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue) {
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            string str3 = "";
            try {
                string cmdText;
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                cmdText = "";
                cmdText = "SELECT " + columnName + " FROM " + tableName + " WHERE " + (tableName + "ID = @TableID");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(cmdText, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    str3 = reader[columnName].ToString();
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                connection.Close();
            }
            // Convert.ToBoolean accepts only "True" or "False" here. An empty str3, from no row or
            // a NULL column, holds no old value, so nothing is queued.
            if (str3 == "" || Convert.ToBoolean(str3) == compareValue) {
                return false;
            }
            if (this.strHistorySqlQuery != "") {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + this.HistoryLiteral(historyID) + "', '" + this.HistoryLiteral(columnName) + "', '" + this.HistoryLiteral(str3) + "')";
            return true;
        }

        /// <summary>
        /// Prepares text for the queued batch, which goes through both a SQL literal and
        /// string.Format. A null value becomes "", quotes are doubled for SQL, and braces are
        /// doubled so Format turns them back into single ones. For example, "O'Hara {A}" becomes
        /// "O''Hara {{A}}", leaves Format as "O''Hara {A}", and is stored as O'Hara {A}.
        /// </summary>
        private string HistoryLiteral(string value) {
            return (value ?? "").Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
        }

        /// <summary>
        /// Runs every statement queued by the typed HistoryAdd methods in one command and returns
        /// true if the batch ran. An empty or all-whitespace queue returns false without opening a
        /// connection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryInsertSqlQuery() {
            if (this.strHistorySqlQuery.Trim() == "") {
                return false;
            }
            SqlConnection connection = new SqlConnection();
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format(this.strHistorySqlQuery, this.Name)
                };
                connection.Open();
                // All queued INSERTs go to the server in a single round trip, and the returned row
                // count is not checked.
                int num = command.ExecuteNonQuery();
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return false;
            } finally {
                // The queue is cleared on success and on failure alike. A batch that fails is
                // reported once through SqlExceptionError and then dropped, and the next history
                // entries start from an empty queue.
                this.strHistorySqlQuery = "";
                connection.Close();
            }
            return true;
        }
    }
}
