/*
 * Turns SqlException into a message in the chosen language, can show it in an SQLError dialog, and
 * always writes it to the error log. The rest records field-level change history through the
 * shared strHistorySqlQuery batch. HistoryAdd inserts a History header row and returns its ID.
 * Each typed HistoryAdd method reads one stored column value, compares it with the caller's value
 * and, when they differ, appends an INSERT of the stored value under that ID.
 * HistoryInsertSqlQuery runs the whole batch as one command and then empties it. Every read opens
 * a connection from databaseConnection2 per call and closes it in finally.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseRowInfo : Form
    {
        /// <summary>
        /// Picks the message from e.Number and selectedLanguage. The codes "en", "no", "de" and
        /// "fi" each have their own text, and any other value gets the text in the final else. It
        /// always returns false, so a catch block can pass that result straight back as a failure.
        /// ProcessStop runs first, before any dialog appears.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool showMessage)
        {
            ProcessStop();
            string strMessage = "";

            // Every error-number branch below repeats the same five-way language choice. Adding a
            // language means adding a branch to each of them, including the action words and
            // headlines in the permission case.
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    strMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                // -2 is mapped to the no-response-in-time text.
                if (selectedLanguage == "en")
                {
                    strMessage = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    strMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                string strAction = "";
                string strTableShowName = "";

                // The first mainDatabaseTable entry whose Name appears anywhere in the message
                // wins. When one table name is contained in another, array order decides which
                // ShowName is used.
                for (int tableIndex = 0; tableIndex < mainDatabaseTable.Length; tableIndex++)
                {
                    if (e.Message.Contains(mainDatabaseTable[tableIndex].Name))
                    {
                        strTableShowName = mainDatabaseTable[tableIndex].ShowName;
                        break;
                    }
                }

                // Keywords are matched without regard to case by upper-casing the message, and are
                // checked in the order SELECT, UPDATE, INSERT, DELETE. A message containing
                // several of them takes the first in that order.
                if (e.Message.ToUpper().Contains("SELECT") == true)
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
                    else
                    {
                        strAction = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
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
                    else
                    {
                        strAction = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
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
                    else
                    {
                        strAction = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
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
                    else
                    {
                        strAction = "ta bort";
                    }
                }

                // Both parts found gives action plus table. Action only uses the fixed
                // unknown-object wording. Table only uses the generic perform-action wording. If
                // neither was found, strMessage stays empty for the step below.
                if (strAction != "" && strTableShowName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "The SQL user has no permission to " + strAction + " " + strTableShowName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strTableShowName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strTableShowName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strTableShowName;
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att " + strAction + " " + strTableShowName;
                    }
                }
                else if (strAction != "" && strTableShowName == "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "The SQL user has no permission to " + strAction + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " okänt object";
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att " + strAction + " okänt object";
                    }
                }
                else if (strAction == "" && strTableShowName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "The SQL user lacks permission to perform action for " + strTableShowName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTableShowName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strTableShowName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTableShowName;
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strTableShowName;
                    }
                }

                // A non-empty detail gets the no-permission headline and a blank line in front of
                // it. An empty detail becomes the headline alone.
                if (strMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "No permission to the database.\r\n\r\n" + strMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Ingen tillatelse til databasen.\r\n\r\n" + strMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Ingen tilladelse til databasen.\r\n\r\n" + strMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + strMessage;
                    }
                    else
                    {
                        strMessage = "Ingen behörighet till databasen.\r\n\r\n" + strMessage;
                    }
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        strMessage = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)
            {
                // 4064 gets the login-denied text.
                if (selectedLanguage == "en")
                {
                    strMessage = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    strMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)
            {
                // 262 uses the same bare no-permission text as the permission case when no detail
                // was found.
                if (selectedLanguage == "en")
                {
                    strMessage = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    strMessage = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2)
            {
                // 2 gets the server-unavailable text, which points at the connection settings.
                if (selectedLanguage == "en")
                {
                    strMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    strMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                // 911 and the next branch, 1038, show identical database-not-found text. A wording
                // change must be made in both.
                if (selectedLanguage == "en")
                {
                    strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    strMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201)
            {
                // 3201 gets the text about invalid paths or file names.
                if (selectedLanguage == "en")
                {
                    strMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    strMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151)
            {
                // 15151 gets the generic lacks-permission text with no table or action.
                if (selectedLanguage == "en")
                {
                    strMessage = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    strMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                // 8152 gets the text-too-long message.
                if (selectedLanguage == "en")
                {
                    strMessage = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    strMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                // Any number not listed above gets the general text, which points to the error log
                // written at the end of this method.
                if (selectedLanguage == "en")
                {
                    strMessage = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    strMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // The dialog receives this form's auto-scale ratios and extras so it scales the same
            // way. The label shows the chosen text and the text box shows "number: server
            // message". ShowDialog blocks until the user closes it.
            if (showMessage == true)
            {
                SQLError sqlError = new SQLError();
                sqlError.autoScaleRatioX = autoScaleRatioX;
                sqlError.autoScaleRatioY = autoScaleRatioY;
                sqlError.autoScaleExtraX = autoScaleExtraX;
                sqlError.autoScaleExtraY = autoScaleExtraY;

                sqlError.labelMessage1.Text = strMessage;
                sqlError.textBoxMessage.Text = (e.Number).ToString() + ": " + e.Message;
                sqlError.ShowDialog();
            }

            // Logging runs whether or not the dialog was shown. The entry gets the local time, the
            // chosen text and the raw number with the server message.
            DateTime errorDateTime = System.DateTime.Now;
            SaveErrorLogEntry(errorDateTime, strMessage, e.Number + ": " + e.Message);

            return false;
        }

        /// <summary>
        /// The one-argument overload always shows the dialog.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Inserts an active History header row for the table name and row ID, stamped with the
        /// given time as text from ConvertToSqlDateTime and the logged-in user. Returns the new
        /// identity as a string, or "" on SqlException or when nothing comes back. Callers pass
        /// this value as historyID to the typed history methods.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string strTemp = "";
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand command;
            System.Data.SqlClient.SqlDataReader sqlReader;
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                connection.Open();
                sqlReader = (System.Data.SqlClient.SqlDataReader)command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    strTemp = sqlReader["IdentityNo8"].ToString();
                }
                // Returning inside try still runs finally, so the connection is closed on both
                // paths.
                return strTemp;
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                connection.Close();
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand command;
            System.Data.SqlClient.SqlDataReader sqlReader;
            connection = ConnectToDatabase(databaseConnection2);
            string strCurrentValue = "";
            try
            {
                command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                // The column and table names become part of the command text, so they must be
                // exact database names. Only the key value is passed as a parameter.
                sqlString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                sqlReader = (System.Data.SqlClient.SqlDataReader)command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    strCurrentValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // Both sides have commas turned into dots before GetDoubleFromString. A stored "12,5"
            // and a compareValue of "12.5" both become "12.5", so nothing is queued. If no row
            // matched, the stored side is "".
            if (GetDoubleFromString(strCurrentValue.Replace(",", "."), true) != GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }
                // Values are embedded as quoted literals with single quotes doubled. The stored
                // number is written with a dot decimal. Statements are joined with " ; " so
                // HistoryInsertSqlQuery can run them as one batch.
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID.Replace("'", "''") + "', '" + columnName.Replace("'", "''") + "', '" + strCurrentValue.Replace(",", ".").Replace("'", "''") + "')";
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same read-and-queue steps as the float method, but the comparison is plain text.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand command;
            System.Data.SqlClient.SqlDataReader sqlReader;
            connection = ConnectToDatabase(databaseConnection2);
            string strCurrentValue = "";
            try
            {
                command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                sqlReader = (System.Data.SqlClient.SqlDataReader)command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    strCurrentValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // Only compareValue is trimmed. A stored "5" equals " 5 ", but "5" and "05" count as
            // different.
            if (strCurrentValue != compareValue.Trim())
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID.Replace("'", "''") + "', '" + columnName.Replace("'", "''") + "', '" + strCurrentValue.Replace("'", "''") + "')";
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A NULL column returns false without queuing. If no row matches, dtCurrentValue keeps the
        /// time of the call, and that value is what gets compared and queued.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand command;
            System.Data.SqlClient.SqlDataReader sqlReader;
            connection = ConnectToDatabase(databaseConnection2);
            DateTime dtCurrentValue = DateTime.Now;
            try
            {
                command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                sqlReader = (System.Data.SqlClient.SqlDataReader)command.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    if (sqlReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value round-trips through its string form and Convert.ToDateTime, which
                    // use the current culture.
                    dtCurrentValue = Convert.ToDateTime(sqlReader[columnName].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // Equality is exact, time of day included. The queued value is formatted by
            // ConvertToSqlDate.
            if (dtCurrentValue != compareValue)
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID.Replace("'", "''") + "', '" + columnName.Replace("'", "''") + "', '" + ConvertToSqlDate(dtCurrentValue) + "')";
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the stored text with compareValue exactly, with case and spaces counted and no
        /// trimming. A difference queues the stored text in a history table chosen by its length.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand command;
            System.Data.SqlClient.SqlDataReader sqlReader;
            connection = ConnectToDatabase(databaseConnection2);
            string strValue = "";
            string strTableName;
            try
            {
                command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                sqlReader = (System.Data.SqlClient.SqlDataReader)command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    strValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            if (strValue != compareValue)
            {
                // Length buckets: 0 goes to HistoryNvarchar0; 1–29 to HistoryNvarchar30; 30–99 to
                // HistoryNvarchar100; 100–299 to HistoryNvarchar300; 300–1999 to
                // HistoryNvarchar2000; 2000 and up to HistoryNvarchar4000. A 150-character value
                // lands in HistoryNvarchar300.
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
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + strTableName + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID.Replace("'", "''") + "', '" + columnName.Replace("'", "''") + "', '" + strValue.Replace("'", "''") + "')";
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same read step as the other typed methods, then a boolean comparison of the stored text.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool compareValue)
        {
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand command;
            System.Data.SqlClient.SqlDataReader sqlReader;
            connection = ConnectToDatabase(databaseConnection2);
            string strCurrentValue = "";
            try
            {
                command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string sqlString = "";
                sqlString = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                sqlReader = (System.Data.SqlClient.SqlDataReader)command.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    strCurrentValue = sqlReader[columnName].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // An empty stored value, from no row or NULL, is never queued. Otherwise the text is
            // converted with Convert.ToBoolean. A stored "True" against compareValue false queues
            // "True".
            if (strCurrentValue != "" && Convert.ToBoolean(strCurrentValue) != compareValue)
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }
                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID.Replace("'", "''") + "', '" + columnName.Replace("'", "''") + "', '" + strCurrentValue.Replace("'", "''") + "')";
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A batch that is empty or only whitespace returns false without touching the database.
        /// Otherwise every queued insert runs as one command, and the method returns true once it
        /// has executed.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool HistoryInsertSqlQuery()
        {
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand command;
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                command.CommandText = strHistorySqlQuery;
                connection.Open();
                int noOfRowsAffected = command.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                // The batch is cleared on success and on SqlException alike. A failed batch is
                // therefore dropped, not carried into the next call.
                strHistorySqlQuery = "";
                connection.Close();
            }

            return true;
        }

    }
}
