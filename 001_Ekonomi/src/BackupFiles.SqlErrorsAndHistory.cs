/*
 * Turns SQL Server exceptions into a user-facing message in one of several languages, optionally
 * shows it in a dialog, and always writes it to the error log. It also records change history for
 * a table row. HistoryAdd inserts the head row into History and returns its identity. The
 * HistoryAdd* type methods each read a column's stored value, compare it with a supplied value
 * and, when they differ, append an INSERT for the stored value to the shared strHistorySqlQuery
 * batch. HistoryInsertSqlQuery then runs that batch as one command and empties it. Every database
 * error in these methods is routed through SqlExceptionError.
 */
#pragma warning disable 1591

using System;
using System.Data;

namespace Ekonomi
{
    public partial class BackupFiles
    {



        /// <summary>
        /// Language code that picks each message text. Only "en", "no", "de" and "fi" have their
        /// own branches, so "" or any other value gets the final else text of every chain.
        /// </summary>
        public string selectedLanguage = "";

        /// <summary>
        /// Scaling values that SqlExceptionError copies unchanged onto each SQLError dialog it
        /// creates.
        /// </summary>
        public double autoScaleRatioX = 1;
        public double autoScaleRatioY = 1;
        public double autoScaleExtraX = 0;
        public double autoScaleExtraY = 0;


        /// <summary>
        /// Pending history batch shared by the HistoryAdd* type methods. Each one appends an
        /// INSERT, with " ; " between statements. HistoryInsertSqlQuery runs the batch and resets
        /// it to "" whether the run succeeds or fails.
        /// </summary>
        string strHistorySqlQuery = "";
        /// <summary>
        /// Tables searched by SqlExceptionError for permission errors. Name is matched against the
        /// exception text, and ShowName is the text put into the message.
        /// </summary>
        MainDatabaseTables[] mainDatabaseTable;
        Users[] user;
        /// <summary>
        /// Its UserName is written as UserCreated on each History row that HistoryAdd inserts. A
        /// null UserName is stored as "".
        /// </summary>
        Users2 loggedInUser;
        /// <summary>
        /// Connection settings that every database method here hands to ConnectToDatabase before
        /// opening the connection.
        /// </summary>
        DatabaseConnections databaseConnection2;


        /// <summary>
        /// Builds the message by testing e.Number against a fixed set of numbers in order, then
        /// picks the text for selectedLanguage within the matching branch. Any other number falls
        /// to a generic connection-error text. When showMessage is true, it shows a modal SQLError
        /// dialog. In every case it logs the result through SaveErrorLogEntry.
        /// </summary>
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage)
        {
            // Nothing in the method assigns this again, so every caller receives false. The
            // method's effect lies in the dialog and the log entry.
            bool functionReturnValue = false;

            // ProcessStop runs before any message is built, so it happens even when showMessage is
            // false.
            ProcessStop();

            string localMessage = "";

            // Each number branch has the same five-way language chain. Only the text differs, so a
            // new language needs a branch in every chain, including the generic fallback at the
            // end.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    localMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }

            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    localMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // Starts all three strings as "". The checks below treat "" as "not found".
                string localObject = "";
                string localAction = localObject;
                string localTableShowName = localObject;

                // Takes the first table, in array order, whose Name occurs anywhere in the
                // exception text. The test is a plain substring match, so a table whose Name is
                // contained in a longer object name also matches. For example, Name "Order"
                // matches text that mentions "OrderRow". If nothing matches, localTableShowName
                // stays "".
                for (short i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (e.Message.Contains(mainDatabaseTable[i].Name))
                    {
                        localTableShowName = mainDatabaseTable[i].ShowName;
                        break;
                    }
                }

                // The verb is taken from the first keyword found in the upper-cased text, checked
                // in the order SELECT, UPDATE, INSERT, DELETE. If a text contains both SELECT and
                // DELETE, it yields the select wording. If no keyword is found, localAction stays
                // "".
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        localAction = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        localAction = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        localAction = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localAction = "hakea";
                    }
                    else
                    {
                        localAction = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        localAction = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        localAction = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        localAction = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localAction = "muuttaa";
                    }
                    else
                    {
                        localAction = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        localAction = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        localAction = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        localAction = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localAction = "lisätä";
                    }
                    else
                    {
                        localAction = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        localAction = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        localAction = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        localAction = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localAction = "poistaa";
                    }
                    else
                    {
                        localAction = "ta bort";
                    }
                }
                // Four outcomes. Both action and table found gives a "no permission to <action>
                // <table>" sentence. Action only puts a fixed text in place of the table name.
                // Table only uses a "perform action for <table>" sentence. Neither found leaves
                // localMessage empty for the header step below.
                if (localAction != "" & localTableShowName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        localMessage = "The SQL user has no permission to " + localAction + " " + localTableShowName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        localMessage = "SQL-brukeren har ingen tillatelse til å " + localAction + " " + localTableShowName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        localMessage = "SQL-brugeren har ingen tilladelse til å " + localAction + " " + localTableShowName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localMessage = "SQL-käyttäjälle ei ole lupaa " + localAction + " " + localTableShowName;
                    }
                    else
                    {
                        localMessage = "SQL användaren saknar behörighet att " + localAction + " " + localTableShowName;
                    }
                }
                else if (localAction != "" & localTableShowName == "")
                {
                    // Table lookup failed but a verb was found, so the fixed wording after
                    // localAction stands in for the table's display name.
                    if (selectedLanguage == "en")
                    {
                        localMessage = "The SQL user has no permission to " + localAction + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        localMessage = "SQL-brukeren har ingen tillatelse til å " + localAction + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        localMessage = "SQL-brugeren har ingen tilladelse til å " + localAction + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localMessage = "SQL-käyttäjälle ei ole lupaa " + localAction + " okänt object";
                    }
                    else
                    {
                        localMessage = "SQL användaren saknar behörighet att " + localAction + " okänt object";
                    }
                }
                else if (localAction == "" & localTableShowName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        localMessage = "The SQL user lacks permission to perform action for " + localTableShowName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        localMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + localTableShowName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        localMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + localTableShowName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + localTableShowName;
                    }
                    else
                    {
                        localMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + localTableShowName;
                    }
                }
                // A non-empty detail sentence gets the "no permission" header and a blank line in
                // front of it. For example, with "en", action "select" and ShowName "Invoices",
                // the result is "No permission to the database.\r\n\r\nThe SQL user has no
                // permission to select Invoices".
                if (localMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        localMessage = "No permission to the database.\r\n\r\n" + localMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        localMessage = "Ingen tillatelse til databasen.\r\n\r\n" + localMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        localMessage = "Ingen tilladelse til databasen.\r\n\r\n" + localMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + localMessage;
                    }
                    else
                    {
                        localMessage = "Ingen behörighet till databasen.\r\n\r\n" + localMessage;
                    }
                }
                else
                {
                    // Neither a verb nor a table was recognised, so only the header sentence is
                    // shown.
                    if (selectedLanguage == "en")
                    {
                        localMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        localMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        localMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        localMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        localMessage = "Ingen behörighet till databasen.";
                    }
                }

            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    localMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }

            }
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    localMessage = "Ingen behörighet till databasen.";
                }

            }
            else if (e.Number == 2)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    localMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }

            }
            else if (e.Number == 911)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    localMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }

            }
            else if (e.Number == 1038)
            {
                // Number 1038 gives exactly the same texts as number 911 above. Changing one of
                // them does not change the other.
                if (selectedLanguage == "en")
                {
                    localMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    localMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }

            }
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    localMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }

            }
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    localMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }

            }
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en")
                {
                    localMessage = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    localMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    localMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    localMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    localMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }

            }
            else if (selectedLanguage == "en")
            {
                // Reached for any e.Number not listed above, so every exception still gets a
                // non-empty message that points to the error log.
                localMessage = "An error occurred while connecting to the database. See the error log for more information.";
            }
            else if (selectedLanguage == "no")
            {
                localMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
            }
            else if (selectedLanguage == "de")
            {
                localMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
            }
            else if (selectedLanguage == "fi")
            {
                localMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
            }
            else
            {
                localMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
            }

            // The dialog shows the translated text in labelMessage1. The raw server number and
            // message go in textBoxMessage, so the original error stays visible alongside the
            // friendlier text.
            if (showMessage == true)
            {
                SQLError newMessage = new SQLError();

                newMessage.autoScaleRatioX = autoScaleRatioX;
                newMessage.autoScaleRatioY = autoScaleRatioY;
                newMessage.autoScaleExtraX = autoScaleExtraX;
                newMessage.autoScaleExtraY = autoScaleExtraY;

                newMessage.labelMessage1.Text = localMessage;
                newMessage.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog is modal. The log entry below is written only after the user closes
                // the dialog.
                newMessage.ShowDialog();

            }

            // Logging happens whether or not the dialog was shown. It stores the local time, the
            // translated text and the "number: message" raw text.
            DateTime localDateTime = DateTime.Now;
            SaveErrorLogEntry(localDateTime, localMessage, e.Number + ": " + e.Message);

            return functionReturnValue;
        }
        /// <summary>
        /// Convenience overload that always shows the dialog. All the history methods in this class
        /// use this form.
        /// </summary>
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e)
        {
            return SqlExceptionError(e, true);
        }
        /// <summary>
        /// Inserts one active History row for tableName and tableID, with the given time and the
        /// logged-in user. It returns the new row's identity as a string. The return value is "" if
        /// the batch returns no rows or if a SqlException occurs, which is shown and logged
        /// instead.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string localReturnValue = "";

            string localSQLQuery = "";

            System.Data.SqlClient.SqlCommand localCommand = default(System.Data.SqlClient.SqlCommand);
            System.Data.SqlClient.SqlDataReader localDataReader = default(System.Data.SqlClient.SqlDataReader);
            // The new SqlConnection is replaced right away by the one ConnectToDatabase returns.
            // Only the returned connection is opened and closed.
            System.Data.SqlClient.SqlConnection localSQLConnection = new System.Data.SqlClient.SqlConnection();

            localSQLConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                localCommand = new System.Data.SqlClient.SqlCommand();
                localCommand.Connection = localSQLConnection;
                localCommand.CommandType = CommandType.Text;

                localSQLQuery = "";

                // One batch does the insert and then selects @@identity under the alias
                // IdentityNo8. This is why the command runs through ExecuteReader and not
                // ExecuteNonQuery. Active is written as the literal 'True'. The other four values
                // go in as parameters.
                localSQLQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) " + 
                    //Values
                "VALUES(" + "'" + "True" + "', " + "@TableName, " + "@TableID, " + "@DateCreated, " + "@UserCreated" + ")" + 
                //Retrieve the ID
                 "; " + "select @@identity as IdentityNo8";

                // A null argument becomes "" so that AddWithValue never receives null.
                localCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                localCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The DateTime is passed through ConvertToSqlDateTime before binding. A null
                // result is replaced by "".
                localCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                localCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                localCommand.CommandText = string.Format(localSQLQuery, this.Name);
                localSQLConnection.Open();
                localDataReader = localCommand.ExecuteReader();

                // The reader's first row holds the selected identity. If there is no row, the
                // method returns "".
                if (localDataReader.HasRows == true)
                {
                    localDataReader.Read();
                    localReturnValue = localDataReader["IdentityNo8"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
            }
            finally
            {
                // The connection is closed on success, on a caught SqlException, and on any other
                // exception leaving the try.
                localSQLConnection.Close();
            }

            return localReturnValue;
        }
        /// <summary>
        /// Reads the current stored value of one column for one row and compares it numerically
        /// with compareValue. It returns false when they are equal or the read fails. When they
        /// differ, it appends a HistoryFloat INSERT holding the stored value, not compareValue, and
        /// returns true. Nothing is written to the database here. The batch waits for
        /// HistoryInsertSqlQuery.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlCommand localCommand = default(System.Data.SqlClient.SqlCommand);
            System.Data.SqlClient.SqlDataReader localDataReader = default(System.Data.SqlClient.SqlDataReader);
            System.Data.SqlClient.SqlConnection localSQLConnection = new System.Data.SqlClient.SqlConnection();

            localSQLConnection = ConnectToDatabase(databaseConnection2);

            string columnValue = "";

            try
            {
                localCommand = new System.Data.SqlClient.SqlCommand();
                localCommand.Connection = localSQLConnection;
                localCommand.CommandType = CommandType.Text;

                string localSQLQuery = "";

                // The key column name is tableName followed by "ID". For example, tableName
                // "Invoice" gives "SELECT Amount FROM Invoice WHERE InvoiceID = @TableID". Only
                // the row key is a parameter. The column and table names are placed into the text
                // as given.
                localSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                localCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                localCommand.CommandText = string.Format(localSQLQuery, this.Name);
                localSQLConnection.Open();
                localDataReader = localCommand.ExecuteReader();

                // If no row has that key, columnValue stays "". That empty text then goes into the
                // comparison below.
                if (localDataReader.HasRows == true)
                {
                    localDataReader.Read();
                    columnValue = localDataReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // A failed read shows and logs the error and returns false, so nothing is queued
                // for this column.
                SqlExceptionError(sqlEx);
                return false;
            }
            finally
            {
                localSQLConnection.Close();
            }


            // Both sides have "," changed to "." before GetDoubleFromString. As a result, "12,5"
            // and "12.5" reach it as the same text. The comparison is between the two double
            // results.
            if (GetDoubleFromString(columnValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }
            else
            {
                // Adds the statement separator only when something is already queued, so the batch
                // never starts with " ; ".
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // Each text value is wrapped in single quotes, with any quote inside it doubled.
                // For example, a column name of O'Neil becomes 'O''Neil'. The stored value is
                // written with "," replaced by "." as in the comparison.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) " + 
                //Values
                "VALUES(" + "'" + "True" + "', " + "'" + (historyID ?? "").Replace("'", "''") + "', " + "'" + (columnName ?? "").Replace("'", "''") + "', " + "'" + columnValue.Replace(",", ".").Replace("'", "''") + "'" + ")";

            }

            return true;
        }
        /// <summary>
        /// Same read, compare and queue flow as HistoryAddFloat, writing to HistoryInt. The
        /// comparison here is an exact string match.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlCommand localCommand = default(System.Data.SqlClient.SqlCommand);
            System.Data.SqlClient.SqlDataReader localDataReader = default(System.Data.SqlClient.SqlDataReader);
            System.Data.SqlClient.SqlConnection localSQLConnection = new System.Data.SqlClient.SqlConnection();

            localSQLConnection = ConnectToDatabase(databaseConnection2);

            string columnValue = "";

            try
            {
                localCommand = new System.Data.SqlClient.SqlCommand();
                localCommand.Connection = localSQLConnection;
                localCommand.CommandType = CommandType.Text;

                string localSQLQuery = "";

                localSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                localCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                localCommand.CommandText = string.Format(localSQLQuery, this.Name);
                localSQLConnection.Open();
                localDataReader = localCommand.ExecuteReader();

                if (localDataReader.HasRows == true)
                {
                    localDataReader.Read();
                    columnValue = localDataReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return false;
            }
            finally
            {
                localSQLConnection.Close();
            }


            // Only compareValue is trimmed, and the values are compared as text. For example,
            // stored "7" and compareValue " 7 " are equal, but stored "7" and "07" differ and are
            // queued.
            if (columnValue == compareValue.Trim())
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) " + 
                //Values
                "VALUES(" + "'" + "True" + "', " + "'" + (historyID ?? "").Replace("'", "''") + "', " + "'" + (columnName ?? "").Replace("'", "''") + "', " + "'" + columnValue.Replace("'", "''") + "'" + ")";

            }

            return true;
        }
        /// <summary>
        /// Same flow for a date column, writing to HistoryDate. A NULL stored value returns false
        /// and queues nothing.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            System.Data.SqlClient.SqlCommand localCommand = default(System.Data.SqlClient.SqlCommand);
            System.Data.SqlClient.SqlDataReader localDataReader = default(System.Data.SqlClient.SqlDataReader);
            System.Data.SqlClient.SqlConnection localSQLConnection = new System.Data.SqlClient.SqlConnection();

            localSQLConnection = ConnectToDatabase(databaseConnection2);

            DateTime columnValue = DateTime.Now;

            try
            {
                localCommand = new System.Data.SqlClient.SqlCommand();
                localCommand.Connection = localSQLConnection;
                localCommand.CommandType = CommandType.Text;

                string localSQLQuery = "";

                localSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                localCommand.Parameters.AddWithValue("@TableID", tableID ?? "");


                localCommand.CommandText = string.Format(localSQLQuery, this.Name);
                localSQLConnection.Open();
                localDataReader = localCommand.ExecuteReader();

                if (localDataReader.HasRows == true)
                {
                    localDataReader.Read();
                    // Returning from inside try still runs the finally block, so the connection is
                    // closed on this path too.
                    if (localDataReader[columnName] is DBNull)
                    {
                        return false;
                    }
                    // The stored value goes through ToString and back through Convert.ToDateTime,
                    // so the same culture formatting applies both ways. The resulting DateTime is
                    // compared with compareValue using ==.
                    columnValue = Convert.ToDateTime(localDataReader[columnName].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return false;
            }
            finally
            {
                localSQLConnection.Close();
            }


            if (columnValue == compareValue)
            {
                return false;
            }
            else
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // The stored date is written through ConvertToSqlDate. The historyID and
                // columnName are quoted and escaped as in the other methods.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) " + 
                //Values
                "VALUES(" + "'" + "True" + "', " + "'" + (historyID ?? "").Replace("'", "''") + "', " + "'" + (columnName ?? "").Replace("'", "''") + "', " + "'" + ConvertToSqlDate(columnValue) + "'" + ")";

            }

            return true;
        }
        /// <summary>
        /// Same flow for a text column. It chooses the target history table by the length of the
        /// stored value.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlCommand localCommand = default(System.Data.SqlClient.SqlCommand);
            System.Data.SqlClient.SqlDataReader localDataReader = default(System.Data.SqlClient.SqlDataReader);
            System.Data.SqlClient.SqlConnection localSQLConnection = new System.Data.SqlClient.SqlConnection();

            localSQLConnection = ConnectToDatabase(databaseConnection2);

            string columnValue = "";

            try
            {
                localCommand = new System.Data.SqlClient.SqlCommand();
                localCommand.Connection = localSQLConnection;
                localCommand.CommandType = CommandType.Text;

                string localSQLQuery = "";

                localSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                localCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                localCommand.CommandText = string.Format(localSQLQuery, this.Name);
                localSQLConnection.Open();
                localDataReader = localCommand.ExecuteReader();

                if (localDataReader.HasRows == true)
                {
                    localDataReader.Read();
                    columnValue = localDataReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return false;
            }
            finally
            {
                localSQLConnection.Close();
            }


            // The comparison is case-sensitive and exact, with no trimming, so "abc" and "ABC "
            // both count as changes.
            if (columnValue == compareValue)
            {
                return false;
            }
            else
            {
                string localHistoryTable = "";

                // The tables are chosen by length band: 0 goes to HistoryNvarchar0, 1–29 to
                // HistoryNvarchar30, 30–99 to HistoryNvarchar100, 100–299 to HistoryNvarchar300,
                // 300–1999 to HistoryNvarchar2000, and 2000 or more to HistoryNvarchar4000. For
                // example, a 45-character value goes to HistoryNvarchar100.
                if (columnValue.Length >= 2000)
                {
                    localHistoryTable = "HistoryNvarchar4000";
                }
                else if (columnValue.Length >= 300 & columnValue.Length < 2000)
                {
                    localHistoryTable = "HistoryNvarchar2000";
                }
                else if (columnValue.Length >= 100 & columnValue.Length < 300)
                {
                    localHistoryTable = "HistoryNvarchar300";
                }
                else if (columnValue.Length >= 30 & columnValue.Length < 100)
                {
                    localHistoryTable = "HistoryNvarchar100";
                }
                else if (columnValue.Length >= 1 & columnValue.Length < 30)
                {
                    localHistoryTable = "HistoryNvarchar30";
                }
                else
                {
                    localHistoryTable = "HistoryNvarchar0";
                }

                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + localHistoryTable + "] ([Active],[HistoryID],[ColumnName],[Value]) " + 
                //Value List
                "VALUES(" + "'" + "True" + "', " + "'" + (historyID ?? "").Replace("'", "''") + "', " + "'" + (columnName ?? "").Replace("'", "''") + "', " + "'" + columnValue.Replace("'", "''") + "'" + ")";

            }

            return true;
        }
        /// <summary>
        /// Same flow for a bit column, writing to HistoryBoolean. The stored value is parsed with
        /// Convert.ToBoolean before it is compared with compareValue.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            System.Data.SqlClient.SqlCommand localCommand = default(System.Data.SqlClient.SqlCommand);
            System.Data.SqlClient.SqlDataReader localDataReader = default(System.Data.SqlClient.SqlDataReader);
            System.Data.SqlClient.SqlConnection localSQLConnection = new System.Data.SqlClient.SqlConnection();

            localSQLConnection = ConnectToDatabase(databaseConnection2);

            string columnValue = "";

            try
            {
                localCommand = new System.Data.SqlClient.SqlCommand();
                localCommand.Connection = localSQLConnection;
                localCommand.CommandType = CommandType.Text;

                string localSQLQuery = "";

                localSQLQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                localCommand.Parameters.AddWithValue("@TableID", tableID ?? "");

                localCommand.CommandText = string.Format(localSQLQuery, this.Name);
                localSQLConnection.Open();
                localDataReader = localCommand.ExecuteReader();

                if (localDataReader.HasRows == true)
                {
                    localDataReader.Read();
                    columnValue = localDataReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return false;
            }
            finally
            {
                localSQLConnection.Close();
            }

            // An empty stored value queues nothing. That is the case when there is no row, or when
            // a NULL reads back as "". Because || short-circuits, Convert.ToBoolean never sees "".
            // Convert.ToBoolean accepts only "True" or "False" text, and it is called outside the
            // try, so any other text would throw out of this method.
            if (columnValue == "" || Convert.ToBoolean(columnValue) == compareValue)
            {
                return false;
            }
            else
            {

                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                // The stored text, for example "True", is written as the history value.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) " + 
                //Values
                "VALUES(" + "'" + "True" + "', " + "'" + (historyID ?? "").Replace("'", "''") + "', " + "'" + (columnName ?? "").Replace("'", "''") + "', " + "'" + columnValue.Replace("'", "''") + "'" + ")";

            }

            return true;
        }
        /// <summary>
        /// Runs every queued history INSERT as one text command. It returns false when nothing is
        /// queued or a SqlException occurs, and true once the batch has executed.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // A batch of only whitespace also counts as empty. It returns before any connection is
            // requested.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            System.Data.SqlClient.SqlCommand localCommand = default(System.Data.SqlClient.SqlCommand);
            System.Data.SqlClient.SqlConnection localSQLConnection = new System.Data.SqlClient.SqlConnection();

            localSQLConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                localCommand = new System.Data.SqlClient.SqlCommand();
                localCommand.Connection = localSQLConnection;
                localCommand.CommandType = CommandType.Text;

                // The whole accumulated string goes in as a single command, so all queued
                // statements run in one round trip. Their values were already quoted and escaped
                // when they were appended.
                localCommand.CommandText = strHistorySqlQuery;
                localSQLConnection.Open();
                int number = localCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return false;
            }
            finally
            {
                // The batch is cleared in finally, so after a failure the queued statements are
                // discarded and not retried by the next call.
                strHistorySqlQuery = "";
                localSQLConnection.Close();
            }

            return true;
        }




    }
}

#pragma warning restore 1591
