/*
 * Turns SQL Server exceptions into localized messages for the user and the error log, and records
 * field-level change history for database rows. SqlExceptionError picks a text by e.Number and
 * selectedLanguage, can show it in a modal SQLError dialog, always logs it, and returns false so
 * callers can return its result directly. Change tracking runs in three steps. HistoryAdd inserts
 * a History row and returns its identity; each typed HistoryAdd method compares one column's
 * stored value with the value about to be saved and, on a difference, appends an INSERT of the old
 * value to the shared strHistorySqlQuery field; HistoryInsertSqlQuery runs that batch once and
 * clears it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Management;
using BarcodeLib;
using System.Runtime.Serialization.Formatters.Binary;

namespace Ekonomi
{
    public partial class CustomerGroups : System.Windows.Forms.Form
    {
        // FUNCTIONS ==============================================================================
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // ProcessStop runs before any message is built or shown, so it happens even when
            // showMessage is false. Each branch below sets one text for "en", "no", "de" and "fi",
            // plus a fallback text for any other value of selectedLanguage, including null or
            // empty.
            ProcessStop();
            // Every branch below assigns a non-empty text, so the dialog label and the log entry
            // always receive one.
            string messageBoxText = "";
            // Only the permission branch fills this; an empty value there means no statement
            // keyword was found in the server message.
            string sqlQueryCommand = "";

            #region Check messageBox for SQL error ===============================================================================================
            // Error numbers are matched exactly, and only the first matching branch runs. A number
            // not listed falls through to the final else, which shows a generic connection text
            // that points to the error log.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    messageBoxText = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)  // Den tidsgräns som har angetts slut innan uppgiften har slutförts. Ange en längre tidsgräns och försök sedan att utföra uppgiften igen.  The timeout period was exceeded before the operation was completed. Increase the timeout and then try to perform the task again.
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    messageBoxText = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                #region Loop for table name =========================================================================================
                // For 229, 230 and 300 the text is built from two pieces found in e.Message: a
                // display name for the table and a localized verb for the kind of statement.
                string tableShowName = "";
                short k;
                // Scans mainDatabaseTable in order and takes the ShowName of the first entry whose
                // Name occurs anywhere in the message. The test is a case-sensitive substring
                // match, so when one table name is contained in another, whichever comes first in
                // the array wins. With no match tableShowName stays empty.
                for (k = 0; k < mainDatabaseTable.Length; k++)
                {
                    if (e.Message.Contains(mainDatabaseTable[k].Name) == true)
                    {
                        tableShowName = mainDatabaseTable[k].ShowName;
                        break;
                    }
                }
                #endregion

                #region Separate words according to whether it's a select, update, insert or delete message.
                // The keywords are checked on the upper-cased message in the order SELECT, UPDATE,
                // INSERT, DELETE, and the first one found decides the verb. A message that
                // contains both UPDATE and SELECT therefore yields the select verb. If none
                // occurs, sqlQueryCommand stays empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        sqlQueryCommand = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlQueryCommand = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlQueryCommand = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlQueryCommand = "hakea";
                    }
                    else
                    {
                        sqlQueryCommand = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        sqlQueryCommand = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlQueryCommand = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlQueryCommand = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlQueryCommand = "muuttaa";
                    }
                    else
                    {
                        sqlQueryCommand = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        sqlQueryCommand = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlQueryCommand = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlQueryCommand = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlQueryCommand = "lisätä";
                    }
                    else
                    {
                        sqlQueryCommand = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        sqlQueryCommand = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlQueryCommand = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlQueryCommand = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlQueryCommand = "poistaa";
                    }
                    else
                    {
                        sqlQueryCommand = "ta bort";
                    }
                }
                #endregion

                // The found and not-found combinations pick the detail sentence. Example with
                // selectedLanguage "en", a message containing "SELECT" and a matched table whose
                // ShowName is Customers: the detail becomes "The SQL user has no permission to
                // select Customers", and the header step below puts the general permission line in
                // front of it.
                if (sqlQueryCommand != "" && tableShowName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        messageBoxText = "The SQL user has no permission to " + sqlQueryCommand + " " + tableShowName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageBoxText = "SQL-brukeren har ingen tillatelse til å " + sqlQueryCommand + " " + tableShowName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageBoxText = "SQL-brugeren har ingen tilladelse til å " + sqlQueryCommand + " " + tableShowName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageBoxText = "SQL-käyttäjälle ei ole lupaa " + sqlQueryCommand + " " + tableShowName;
                    }
                    else
                    {
                        messageBoxText = "SQL användaren saknar behörighet att " + sqlQueryCommand + " " + tableShowName;
                    }
                }
                else if (sqlQueryCommand != "" && tableShowName == "")
                {
                    if (selectedLanguage == "en")
                    {
                        messageBoxText = "The SQL user has no permission to " + sqlQueryCommand + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageBoxText = "SQL-brukeren har ingen tillatelse til å " + sqlQueryCommand + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageBoxText = "SQL-brugeren har ingen tilladelse til å " + sqlQueryCommand + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageBoxText = "SQL-käyttäjälle ei ole lupaa " + sqlQueryCommand + " okänt object";
                    }
                    else
                    {
                        messageBoxText = "SQL användaren saknar behörighet att " + sqlQueryCommand + " okänt object";
                    }
                }
                else if (sqlQueryCommand == "" && tableShowName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        messageBoxText = "The SQL user lacks permission to perform action for " + tableShowName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageBoxText = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableShowName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageBoxText = "SQL-bruger mangler tilladelse til at udføre handling for " + tableShowName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageBoxText = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableShowName;
                    }
                    else
                    {
                        messageBoxText = "SQL användaren saknar behörighet att utföra åtgärd för " + tableShowName;
                    }
                }
                else if (sqlQueryCommand == "" && tableShowName != "")
                {
                    messageBoxText = "";
                }

                // Puts the header line and a blank line in front of the detail. When the detail is
                // empty, only the header is used, so this branch never ends with an empty text.
                if (messageBoxText != "")
                {
                    if (selectedLanguage == "en")
                    {
                        messageBoxText = "No permission to the database." + Environment.NewLine
                            + Environment.NewLine + messageBoxText;
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageBoxText = "Ingen tillatelse til databasen." + Environment.NewLine
                            + Environment.NewLine + messageBoxText;
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageBoxText = "Ingen tilladelse til databasen." + Environment.NewLine
                            + Environment.NewLine + messageBoxText;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageBoxText = "Tietokannasta ei ole lupaa." + Environment.NewLine
                            + Environment.NewLine + messageBoxText;
                    }
                    else
                    {
                        messageBoxText = "Ingen behörighet till databasen." + Environment.NewLine
                            + Environment.NewLine + messageBoxText;
                    }
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        messageBoxText = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageBoxText = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageBoxText = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageBoxText = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        messageBoxText = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)  // Det gick inte att se aktuell databas eller så nekades innloggningen. Logga in sedan igen.  Cannot open the database requested by the login. The login failed. Login then again.
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    messageBoxText = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)      // The CREATE DATABASE permission is denied in database 'master'.  Rättighet saknas.
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    messageBoxText = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2)
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    messageBoxText = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                // Error numbers 911 and 1038 show the same missing-database text.
                if (selectedLanguage == "en")
                {
                    messageBoxText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    messageBoxText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                // These texts are copies of the 911 branch, so a change to one message has to be
                // made in both branches.
                if (selectedLanguage == "en")
                {
                    messageBoxText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    messageBoxText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    messageBoxText = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    messageBoxText = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en")
                {
                    messageBoxText = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    messageBoxText = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                // Any unlisted number ends here. The raw number and server text still reach the
                // dialog and the log, so nothing is lost for diagnosis.
                if (selectedLanguage == "en")
                {
                    messageBoxText = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    messageBoxText = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    messageBoxText = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageBoxText = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    messageBoxText = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }
            #endregion
            #region Error message ============================================================================================
            // The dialog gets the same auto-scale ratios and extra offsets as this form. It shows
            // the friendly text in labelMessage1 and the raw "number: message" in textBoxMessage.
            // ShowDialog is modal, so the log entry below is written only after the user closes
            // the dialog.
            if (showMessage == true)
            {
                SQLError f8 = new SQLError();

                f8.autoScaleRatioX = autoScaleRatioX;
                f8.autoScaleRatioY = autoScaleRatioY;
                f8.autoScaleExtraX = autoScaleExtraX;
                f8.autoScaleExtraY = autoScaleExtraY;

                f8.labelMessage1.Text = messageBoxText;
                f8.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                f8.ShowDialog();
            }
            #endregion

            #region Save errors to the error log file ========================================================================
            // Logging runs whether or not the dialog was shown. The entry pairs the friendly text
            // with the raw detail; for example, error number 8152 gives a detail that begins with
            // "8152: " followed by the server message.
            DateTime dateTimeNow = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, messageBoxText, e.Number + ": " + e.Message);
            #endregion

            // Always false, so a catch block can end with "return SqlExceptionError(e);" and
            // report failure to its own caller.
            return false;
        }

        /// <summary>
        /// Shorthand that always shows the dialog. All history methods below use it, so a database
        /// failure while recording history stops the user with a modal message before the method
        /// returns.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);  // If showMessage is not set, it will default to true.
        }

        /// <summary>
        /// Inserts one row into [History] for the given table name and row id, stamped with the
        /// converted dateTime and the logged-in user's name, and returns the new row's identity as
        /// text. Callers pass that id as historyID to the typed methods. It returns an empty string
        /// when the insert raises a SqlException (after the dialog and log) or when the reader
        /// yields no row.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string[] ss = new string[10];
            SqlCommand sqlCommand1 = new SqlCommand();

            SqlDataReader searchDataReader1;

            // The connection used is the one ConnectToDatabase returns for databaseConnection2. It
            // is opened only inside the try and closed in finally on every path, including the
            // early returns.
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);


            string select;
            string historyID = "";

            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                select = "";

                // Active is written as the literal 'True'; the other four values go in as
                // parameters. The trailing select returns @@identity as column IdentityNo8 in the
                // same batch, and the reader below reads that column.
                ss[0] = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES(";           // Ska vara kvar (active)
                ss[1] = "'True', ";
                ss[2] = "@tableName";
                ss[3] = ", ";
                ss[4] = "@tableID";
                ss[5] = ", ";
                ss[6] = "@dateCreated";
                ss[7] = ", ";
                ss[8] = "@userCreated";
                ss[9] = "); select @@identity as IdentityNo8";
                select = ss[0] + ss[1] + ss[2] + ss[3] + ss[4] + ss[5] + ss[6] + ss[7] + ss[8] + ss[9];

                // The text has no {0} placeholder, so string.Format returns it as built.
                sqlCommand1.CommandText = string.Format(select, this.Name);
                // Null arguments are sent as empty strings, and so is a null result from
                // ConvertToSqlDateTime or a null user name.
                sqlCommand1.Parameters.AddWithValue("@tableName", tableName ?? "");
                sqlCommand1.Parameters.AddWithValue("@tableID", tableID ?? "");
                sqlCommand1.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                sqlCommand1.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                connection.Open();
                // The INSERT produces no result set, so the reader's first result set is the one
                // from the select, and HasRows and Read see the identity value.
                searchDataReader1 = sqlCommand1.ExecuteReader();

                if (searchDataReader1.HasRows == true)
                {
                    searchDataReader1.Read();
                    historyID = searchDataReader1["IdentityNo8"].ToString();
                }
                // Returning inside try still runs finally, so the connection is closed before the
                // caller receives the id.
                return historyID;
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {                
                connection.Close();
            }
        }

        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue/*float*/)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string[] ss = new string[9];
            string[] sss = new string[9];

            string s;

            SqlCommand sqlCommand1 = new SqlCommand();

            SqlDataReader searchDataReader1;

            string value1 = "";

            try
            {

                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                s = "";

                // Column and table names are joined into the text as given, and only the row id is
                // passed as a parameter. The same SELECT shape is repeated in each typed method
                // below.
                ss[0] = "SELECT ";
                ss[1] = columnName;
                ss[2] = " FROM ";
                ss[3] = tableName;
                ss[4] = " WHERE ";
                ss[5] = tableName;
                ss[6] = "ID = ";
                ss[7] = "@tableID";
                ss[8] = "";

                s = ss[0] + ss[1] + ss[2] + ss[3] + ss[4] + ss[5] + ss[6] + ss[7] + ss[8];


                sqlCommand1.CommandText = string.Format(s, this.Name);
                sqlCommand1.Parameters.AddWithValue("@tableID", tableID ?? "");

                connection.Open();
                searchDataReader1 = sqlCommand1.ExecuteReader();

                // With no matching row, value1 stays empty and the comparison below runs with an
                // empty string.
                if (searchDataReader1.HasRows == true)
                {
                    searchDataReader1.Read();
                    // ToString of a numeric column follows the current culture, which may use a
                    // comma as the decimal separator; that is why commas are replaced below.
                    value1 = searchDataReader1[columnName].ToString();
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

            // Commas are replaced by periods on both sides before GetDoubleFromString parses them.
            // A stored value read back as "12,5" and an argument "12.5" therefore become identical
            // text and compare equal. Equal values mean nothing changed, so nothing is queued.
            if (GetDoubleFromString(value1.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }

            // strHistorySqlQuery is shared by all the typed methods. The " ; " separator is added
            // only when something is already queued, so the batch never starts with a separator.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sss[0] = strHistorySqlQuery;
            // The old stored value is recorded, not compareValue, with a period as decimal
            // separator. Values are written as quoted literals inside the statement text because
            // HistoryInsertSqlQuery later runs the batch with no parameters.
            sss[1] = "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";   // Ska vara kvar
            sss[2] = "True', '";
            sss[3] = historyID;
            sss[4] = "', '";
            sss[5] = columnName;
            sss[6] = "', '";
            sss[7] = value1.Replace(",", ".");
            sss[8] = "')";

            strHistorySqlQuery = sss[0] + sss[1] + sss[2] + sss[3] + sss[4] + sss[5] + sss[6] + sss[7] + sss[8];

            return true;
        }

        /// <summary>
        /// Uses the same read-and-queue steps as HistoryAddFloat, but compares as text: the
        /// column's ToString against the trimmed compareValue. Example: a stored 42 against
        /// compareValue " 42 " counts as unchanged, while "042" counts as changed and queues an
        /// INSERT of 42 into [HistoryInt].
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue/*long*/)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string[] ss = new string[9];
            string[] sss = new string[9];

            string s;

            SqlCommand sqlCommand1 = new SqlCommand();

            SqlDataReader searchDataReader1;

            string value1 = "";

            try
            {

                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                s = "";

                ss[0] = "SELECT ";
                ss[1] = columnName;
                ss[2] = " FROM ";
                ss[3] = tableName;
                ss[4] = " WHERE ";
                ss[5] = tableName;
                ss[6] = "ID = ";
                ss[7] = "@tableID";
                ss[8] = "";

                s = ss[0] + ss[1] + ss[2] + ss[3] + ss[4] + ss[5] + ss[6] + ss[7] + ss[8];


                sqlCommand1.CommandText = string.Format(s, this.Name);
                sqlCommand1.Parameters.AddWithValue("@tableID", tableID ?? "");

                connection.Open();
                searchDataReader1 = sqlCommand1.ExecuteReader();

                if (searchDataReader1.HasRows == true)
                {
                    searchDataReader1.Read();
                    value1 = searchDataReader1[columnName].ToString();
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

            // If no row matched, value1 is empty and differs from any non-blank compareValue, so
            // an empty value is queued.
            if (value1 == compareValue.Trim())
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sss[0] = strHistorySqlQuery;
            sss[1] = "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";   // Ska vara kvar
            sss[2] = "True', '";
            sss[3] = historyID;
            sss[4] = "', '";
            sss[5] = columnName;
            sss[6] = "', '";
            sss[7] = value1;
            sss[8] = "')";

            strHistorySqlQuery = sss[0] + sss[1] + sss[2] + sss[3] + sss[4] + sss[5] + sss[6] + sss[7] + sss[8];

            return true;
        }

        /// <summary>
        /// Reads the stored date of columnName and returns false without queuing when that column
        /// is NULL. Otherwise it compares the stored value with compareValue as full DateTime
        /// values, so a difference in the time part alone counts as a change. The old value,
        /// formatted by ConvertToSqlDate, is queued into [HistoryDate].
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string[] ss = new string[9];
            string[] sss = new string[9];

            string s;

            SqlCommand sqlCommand1 = new SqlCommand();

            SqlDataReader searchDataReader1;

            DateTime value1 = DateTime.Now;

            try
            {

                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                s = "";

                ss[0] = "SELECT ";
                ss[1] = columnName;
                ss[2] = " FROM ";
                ss[3] = tableName;
                ss[4] = " WHERE ";
                ss[5] = tableName;
                ss[6] = "ID = ";
                ss[7] = "@tableID";
                ss[8] = "";

                s = ss[0] + ss[1] + ss[2] + ss[3] + ss[4] + ss[5] + ss[6] + ss[7] + ss[8];


                sqlCommand1.CommandText = string.Format(s, this.Name);
                sqlCommand1.Parameters.AddWithValue("@tableID", tableID ?? "");

                connection.Open();
                searchDataReader1 = sqlCommand1.ExecuteReader();

                if (searchDataReader1.HasRows == true)
                {
                    searchDataReader1.Read();
                    // A NULL column returns false inside the try, and finally still closes the
                    // connection. This check must come before the conversion, because DBNull gives
                    // an empty string and Convert.ToDateTime throws a FormatException on an empty
                    // string, which the SqlException catch would not handle.
                    if (searchDataReader1[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value travels through ToString and back through Convert.ToDateTime, and
                    // both steps use the current culture's formats.
                    value1 = Convert.ToDateTime(searchDataReader1[columnName].ToString());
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

            if (value1 == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sss[0] = strHistorySqlQuery;
            sss[1] = "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";   // Ska vara kvar
            sss[2] = "True', '";
            sss[3] = historyID;
            sss[4] = "', '";
            sss[5] = columnName;
            sss[6] = "', '";
            sss[7] = ConvertToSqlDate(value1);
            sss[8] = "')";

            strHistorySqlQuery = sss[0] + sss[1] + sss[2] + sss[3] + sss[4] + sss[5] + sss[6] + sss[7] + sss[8];

            return true;
        }

        /// <summary>
        /// Reads the stored text and returns false when it equals compareValue exactly, with case
        /// and whitespace counted. Otherwise it queues an INSERT of the old text into one of
        /// several tables, chosen by the text's length.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string[] ss = new string[9];
            string[] sss = new string[11];

            string s, s1;

            SqlCommand sqlCommand1 = new SqlCommand();

            SqlDataReader searchDataReader1;

            string value1 = "";

            try
            {

                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                s = "";

                ss[0] = "SELECT ";
                ss[1] = columnName;
                ss[2] = " FROM ";
                ss[3] = tableName;
                ss[4] = " WHERE ";
                ss[5] = tableName;
                ss[6] = "ID = ";
                ss[7] = "@tableID";
                ss[8] = "";

                s = ss[0] + ss[1] + ss[2] + ss[3] + ss[4] + ss[5] + ss[6] + ss[7] + ss[8];


                sqlCommand1.CommandText = string.Format(s, this.Name);
                sqlCommand1.Parameters.AddWithValue("@tableID", tableID ?? "");

                connection.Open();
                searchDataReader1 = sqlCommand1.ExecuteReader();

                if (searchDataReader1.HasRows == true)
                {
                    searchDataReader1.Read();
                    value1 = searchDataReader1[columnName].ToString();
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

            if (value1 == compareValue)
            {
                return false;
            }

            // Buckets by the old value's length: 2000 or more goes to HistoryNvarchar4000, 300 to
            // 1999 to HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
            // HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and an empty value to
            // HistoryNvarchar0. Example: a 150-character value lands in HistoryNvarchar300.
            if (value1.Length >= 2000)
            {
                s1 = "HistoryNvarchar4000";
            }
            else if (value1.Length >= 300)
            {
                s1 = "HistoryNvarchar2000";
            }
            else if (value1.Length >= 100)
            {
                s1 = "HistoryNvarchar300";
            }
            else if (value1.Length >= 30)
            {
                s1 = "HistoryNvarchar100";
            }
            else if (value1.Length >= 1)
            {
                s1 = "HistoryNvarchar30";
            }
            else if (value1.Length == 0)
            {
                s1 = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sss[0] = strHistorySqlQuery;
            sss[1] = "INSERT INTO [";
            sss[2] = s1;
            sss[3] = "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";   // Ska vara kvar
            sss[4] = "True', '";
            sss[5] = historyID;
            sss[6] = "', '";
            sss[7] = columnName;
            sss[8] = "', '";
            // Single quotes are doubled because the text sits inside a quoted literal in the
            // batch; for example, it's becomes it''s. Only the value is treated this way;
            // historyID and columnName are inserted as given.
            sss[9] = value1.Replace("'", "''");
            sss[10] = "')";

            strHistorySqlQuery = sss[0] + sss[1] + sss[2] + sss[3] + sss[4] + sss[5] + sss[6] + sss[7] + sss[8] + sss[9] + sss[10];

            return true;
        }

        /// <summary>
        /// Reads the stored bit value and queues an INSERT into [HistoryBoolean] only when a value
        /// is present and differs from compareValue.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string[] ss = new string[9];
            string[] sss = new string[9];

            string s;

            SqlCommand sqlCommand1 = new SqlCommand();

            SqlDataReader searchDataReader1;

            string value1 = "";

            try
            {

                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                s = "";

                ss[0] = "SELECT ";
                ss[1] = columnName;
                ss[2] = " FROM ";
                ss[3] = tableName;
                ss[4] = " WHERE ";
                ss[5] = tableName;
                ss[6] = "ID = ";
                ss[7] = "@tableID";
                ss[8] = "";

                s = ss[0] + ss[1] + ss[2] + ss[3] + ss[4] + ss[5] + ss[6] + ss[7] + ss[8];


                sqlCommand1.CommandText = string.Format(s, this.Name);
                sqlCommand1.Parameters.AddWithValue("@tableID", tableID ?? "");

                connection.Open();
                searchDataReader1 = sqlCommand1.ExecuteReader();

                if (searchDataReader1.HasRows == true)
                {
                    searchDataReader1.Read();
                    value1 = searchDataReader1[columnName].ToString();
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

            // An empty value1 covers both a missing row and a NULL column, since DBNull gives an
            // empty string. The || short-circuits, so Convert.ToBoolean never receives the empty
            // string. Example: a stored value read as "True" against compareValue false is a
            // change, and "True" is queued.
            if (value1 == "" || Convert.ToBoolean(value1) == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sss[0] = strHistorySqlQuery;
            sss[1] = "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";   // Ska vara kvar
            sss[2] = "True', '";
            sss[3] = historyID;
            sss[4] = "', '";
            sss[5] = columnName;
            sss[6] = "', '";
            sss[7] = value1;
            sss[8] = "')";

            strHistorySqlQuery = sss[0] + sss[1] + sss[2] + sss[3] + sss[4] + sss[5] + sss[6] + sss[7] + sss[8];
            return true;
        }

        /// <summary>
        /// Runs every INSERT queued by the typed methods as one command on a new connection.
        /// Returns true when the batch ran, and false when nothing was queued or the batch raised a
        /// SqlException. Callers get the right historyID only if HistoryAdd ran first, and the
        /// typed methods must run while the table still holds the old values.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // An empty or blank queue returns here, before any connection is made.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            SqlCommand sqlCommand1 = new SqlCommand();

            try
            {
                sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = connection;
                sqlCommand1.CommandType = CommandType.Text;
                sqlCommand1.CommandText = strHistorySqlQuery;
                connection.Open();
                // Success here means only that the batch ran without a SqlException.
                int records = sqlCommand1.ExecuteNonQuery();
                return true;
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                // The queue is emptied on success and on failure alike, so a failed batch is
                // dropped rather than kept for a retry, and the next save starts from an empty
                // queue.
                strHistorySqlQuery = "";               
                connection.Close();
            }
        }

    }
}
