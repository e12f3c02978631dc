/*
 * Converts SQL Server exceptions into a message in the selected language, optionally shows it in a
 * dialog, and always writes an error-log entry. It also records field-level change history.
 * HistoryAdd inserts a header row and returns its identity. The typed HistoryAdd* methods each
 * read the stored value of one column of one row and compare it with the incoming value. When the
 * two differ, they append an INSERT for a type-specific history table to the shared
 * strHistorySqlQuery buffer, which HistoryInsertSqlQuery then runs as one batch and clears. Every
 * SQL failure along the way goes through SqlExceptionError.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Windows.Forms.DataVisualization.Charting;
using System.Management;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using Microsoft.Win32;
using System.Linq;
using System.Security;

namespace Ekonomi
{
    public partial class PrintBill : Form
    {
        #region SqlExceptionError

        /// <summary>
        /// Gets its result in two steps: first e.Number picks a branch, then selectedLanguage picks
        /// the wording inside that branch. The finished text is shown only when showMessage is
        /// true, but it is always logged. The method always returns false, so a catch block can
        /// report the error and signal failure in one statement.
        /// </summary>
        private Boolean SqlExceptionError(SqlException e, Boolean showMessage)
        {
            // Runs before any message is built or the modal dialog is opened, so whatever
            // ProcessStop ends is already ended while the dialog blocks.
            ProcessStop();
            // Every branch below assigns this except the permission branch, which can leave it
            // empty until its own fallback fills it.
            string errorMessage = "";
            if (e.Number == 15350)
            {
                // Every language chain in this method tests "en", "no", "de" and "fi" explicitly.
                // Any other value, including null or an unlisted code, falls into the final else,
                // so that wording is the default language.
                if (selectedLanguage == "en")
                {
                    errorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    errorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                // Number -2 gets the "did not respond within the specified time" message, in the
                // same language chain as above.
                if (selectedLanguage == "en")
                {
                    errorMessage = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    errorMessage = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // The permission message is assembled from two clues scraped from the server's
                // message text: a display name for the table and a verb for the attempted command.
                // Either clue may stay empty.
                string command = "";
                string table = "";

                // Linear scan in which the first entry whose Name occurs anywhere in the message
                // wins. If one table name contains another, for example "Item" inside "ItemRow",
                // the order of mainDatabaseTable decides which ShowName is used.
                for (short i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (e.Message.Contains(mainDatabaseTable[i].Name))
                    {
                        table = mainDatabaseTable[i].ShowName;
                        break;
                    }
                }

                // The keywords are tested in the order SELECT, UPDATE, INSERT, DELETE,
                // case-insensitively through ToUpper. A message containing both SELECT and DELETE
                // therefore gets the select verb.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        command = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        command = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        command = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        command = "hakea";
                    }
                    else
                    {
                        command = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        command = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        command = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        command = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        command = "muuttaa";
                    }
                    else
                    {
                        command = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        command = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        command = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        command = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        command = "lisätä";
                    }
                    else
                    {
                        command = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        command = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        command = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        command = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        command = "poistaa";
                    }
                    else
                    {
                        command = "ta bort";
                    }
                }

                // Three of the four combinations produce a detail sentence: both clues found, only
                // the verb found, or only the table found. When neither is found, errorMessage
                // stays empty and only the bare header is used below.
                if (command != "" && table != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + command + " " + table;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + command + " " + table;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + command + " " + table;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + command + " " + table;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + command + " " + table;
                    }
                }
                else if (command != "" && table == "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + command + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + command + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + command + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + command + " okänt object";
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + command + " okänt object";
                    }
                }
                else if (command == "" && table != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user lacks permission to perform action for " + table;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + table;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + table;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + table;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + table;
                    }
                }

                // The header is prefixed with a blank line between it and the detail. Example: in
                // "en", a message containing "UPDATE" and a table whose ShowName is "Customers"
                // gives "No permission to the database.", a blank line, then "The SQL user has no
                // permission to update Customers".
                if (errorMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "No permission to the database.\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "Ingen tillatelse til databasen.\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Ingen tilladelse til databasen.\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + errorMessage;
                    }
                    else
                    {
                        errorMessage = "Ingen behörighet till databasen.\r\n\r\n" + errorMessage;
                    }
                }
                else
                {
                    // Reached when neither a verb nor a table could be recognised, so the header
                    // alone is the whole message.
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        errorMessage = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)
            {
                // Number 4064 gets the login-denied message.
                if (selectedLanguage == "en")
                {
                    errorMessage = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    errorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)
            {
                // Number 262 reuses the same bare no-permission text as the permission branch's
                // fallback.
                if (selectedLanguage == "en")
                {
                    errorMessage = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    errorMessage = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2)
            {
                // Number 2 gets the server-not-available message, which points the user at the
                // connection settings.
                if (selectedLanguage == "en")
                {
                    errorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    errorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                // Numbers 911 and 1038 get identical texts, so a wording change must be made in
                // both branches.
                if (selectedLanguage == "en")
                {
                    errorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    errorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en")
                {
                    errorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    errorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201)
            {
                // Number 3201 gets the invalid path or filename message.
                if (selectedLanguage == "en")
                {
                    errorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    errorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151)
            {
                // Number 15151 gets a general no-permission text, without any table or verb
                // detail.
                if (selectedLanguage == "en")
                {
                    errorMessage = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    errorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                // Number 8152 gets the text-too-long message.
                if (selectedLanguage == "en")
                {
                    errorMessage = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    errorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                // Any number not matched above ends here. The details then appear only in the
                // dialog's text box and in the error log.
                if (selectedLanguage == "en")
                {
                    errorMessage = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    errorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    errorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    errorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // showMessage false suppresses only the dialog; the log entry below is still written.
            if (showMessage == true)
            {
                // ShowDialog is modal, so the caller is paused until the user closes it. The
                // localized text goes to labelMessage1, and the raw "number: message" text goes to
                // textBoxMessage.
                SQLError SQLError = new SQLError();
                SQLError.autoScaleRatioX = autoScaleRatioX;
                SQLError.autoScaleRatioY = autoScaleRatioY;
                SQLError.autoScaleExtraX = autoScaleExtraX;
                SQLError.autoScaleExtraY = autoScaleExtraY;
                SQLError.labelMessage1.Text = errorMessage;
                SQLError.textBoxMessage.Text = e.Number + ": " + e.Message;
                SQLError.ShowDialog();
            }
            // The log entry pairs the localized text with the same "number: server message" string
            // shown in the dialog, stamped with the local time.
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, errorMessage, e.Number + ": " + e.Message);
            return false;
        }

        /// <summary>
        /// Shorthand that always shows the dialog. Every history method below reports its SQL
        /// failures through this overload.
        /// </summary>
        private Boolean SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        #endregion

        #region History

        /// <summary>
        /// Inserts one History header row for a change to row tableID of tableName and returns its
        /// identity as a string. The returned id is the historyID that the typed HistoryAdd*
        /// methods put in each detail row. An empty string means either that the insert failed or
        /// that no identity came back.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string history_id = "";
            new SqlConnection();
            // Each history method gets its own connection from ConnectToDatabase and opens it
            // inside try. The finally block closes it on success, on a caught SqlException and on
            // an early return alike.
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                // Active is written as the literal 'True', and the other four values are
                // parameters. The trailing select in the same batch returns the new identity under
                // the alias IdentityNo8, which ExecuteReader then reads, so no second round trip
                // is needed.
                query = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" +
                        "True" + "', " +
                        "@TableName, " +
                        "@TableID, " +
                        "@DateCreated, " +
                        "@UserCreated); select @@identity as IdentityNo8";
                cmd.CommandText = string.Format(query, Name);
                // Null arguments are replaced by empty strings because AddWithValue cannot infer a
                // type from null. The creation time is passed as the text ConvertToSqlDateTime
                // produces.
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                // If the batch returns no row, history_id keeps its empty start value and the
                // caller gets "".
                if (rdr.HasRows == true)
                {
                    rdr.Read();
                    history_id = rdr["IdentityNo8"].ToString();
                }
                return history_id;
            }
            catch (SqlException ex)
            {
                // The error is shown and logged. The empty return is the only failure signal the
                // caller receives.
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }

        private Boolean HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            string value = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                // Only the key value is a parameter. The column and table names are spliced into
                // the text, so they must be real identifiers of this database.
                query = "SELECT " + columnName +
                        " FROM " + tableName +
                        " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(query, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();
                // When no row matches, value stays "" and that empty text takes part in the
                // comparison below.
                if (rdr.HasRows == true)
                {
                    rdr.Read();
                    value = rdr[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            // Commas become dots on both sides first. A stored "12,5" and an input "12.5"
            // therefore reach GetDoubleFromString as the same text and count as unchanged.
            if (GetDoubleFromString(value.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }

            // " ; " is added only between statements, so the batch never begins with a separator,
            // however many typed methods add to it.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }

            // The value queued is the one read from the database, with commas turned into dots.
            // historyID links the row to the header created by HistoryAdd. Nothing is written
            // until HistoryInsertSqlQuery runs.
            strHistorySqlQuery = strHistorySqlQuery +
                                 "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                                 "True" + "', '" +
                                 historyID + "', '" +
                                 columnName + "', '" +
                                 value.Replace(",", ".") + "')";

            return true;
        }

        /// <summary>
        /// Same read, compare and queue pattern as HistoryAddFloat, but the comparison is plain
        /// text and the result goes to HistoryInt.
        /// </summary>
        private Boolean HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            string value = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT " + columnName +
                        " FROM " + tableName +
                        " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(query, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows == true)
                {
                    rdr.Read();
                    value = rdr[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            // Only compareValue is trimmed. " 7 " equals a stored "7", but "07" against "7" counts
            // as a change and is recorded.
            if (value == compareValue.Trim())
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }

            strHistorySqlQuery = strHistorySqlQuery +
                                 "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                                 "True" + "', '" +
                                 historyID + "', '" +
                                 columnName + "', '" +
                                 value + "')";
            return true;
        }

        /// <summary>
        /// Same pattern for date columns. The comparison is against a DateTime, and the value is
        /// written to HistoryDate through ConvertToSqlDate.
        /// </summary>
        private Boolean HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            // Default used when no row matches. The current moment then takes part in the
            // comparison and, if it differs, is what gets queued.
            DateTime value = DateTime.Now;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT " + columnName +
                        " FROM " + tableName +
                        " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(query, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows == true)
                {
                    rdr.Read();
                    // A NULL stored date records nothing and returns false. The finally block
                    // still closes the connection on this early return.
                    if (rdr[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The date goes through its string form and Convert.ToDateTime, so parsing
                    // follows the current culture.
                    value = Convert.ToDateTime(rdr[columnName].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            // Equality covers the full DateTime, time of day included. Two values on the same day
            // but at different times count as a change.
            if (value == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery +
                                 "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                                 "True" + "', '" +
                                 historyID + "', '" +
                                 columnName + "', '" +
                                 ConvertToSqlDate(value) + "')";
            return true;
        }

        /// <summary>
        /// Same pattern for text columns, compared exactly and case-sensitively. The history table
        /// is chosen by the length of the stored value.
        /// </summary>
        private Boolean HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            string value = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT " + columnName +
                        " FROM " + tableName +
                        " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(query, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows == true)
                {
                    rdr.Read();
                    value = rdr[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            if (value == compareValue)
            {
                return false;
            }

            string historyDatabaseTable;
            // Length thresholds pick the smallest bucket table that fits. For example, 0
            // characters goes to HistoryNvarchar0, 29 goes to HistoryNvarchar30, 30 goes to
            // HistoryNvarchar100, 150 goes to HistoryNvarchar300, and 2000 goes to
            // HistoryNvarchar4000.
            if (value.Length >= 2000)
            {
                historyDatabaseTable = "HistoryNvarchar4000";
            }
            else if (value.Length >= 300)
            {
                historyDatabaseTable = "HistoryNvarchar2000";
            }
            else if (value.Length >= 100)
            {
                historyDatabaseTable = "HistoryNvarchar300";
            }
            else if (value.Length >= 30)
            {
                historyDatabaseTable = "HistoryNvarchar100";
            }
            else if (value.Length >= 1)
            {
                historyDatabaseTable = "HistoryNvarchar30";
            }
            else if (value.Length == 0)
            {
                historyDatabaseTable = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            // Single quotes are doubled because the value is embedded in a quoted literal; "it's"
            // is stored as "it''s". Without this, the quote would end the literal and break the
            // whole batch.
            strHistorySqlQuery = strHistorySqlQuery +
                                 "INSERT INTO [" + historyDatabaseTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                                 "True" + "', '" +
                                 historyID + "', '" +
                                 columnName + "', '" +
                                 value.Replace("'", "''") + "')";
            return true;
        }

        /// <summary>
        /// Same pattern for bit columns. The stored value's text form, "True" or "False", is parsed
        /// with Convert.ToBoolean and queued unchanged into HistoryBoolean.
        /// </summary>
        private Boolean HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, Boolean compareValue)
        {
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            string value = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT " + columnName +
                        " FROM " + tableName +
                        " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = string.Format(query, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows == true)
                {
                    rdr.Read();
                    value = rdr[columnName].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }

            // An empty value comes from a missing row or a NULL and records nothing. The empty
            // check runs first because Convert.ToBoolean would throw on an empty string.
            if (value == "" || Convert.ToBoolean(value) == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery +
                                 "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
                                 "True" + "', '" +
                                 historyID + "', '" +
                                 columnName + "', '" +
                                 value + "')";
            return true;
        }

        /// <summary>
        /// Sends every statement queued by the typed HistoryAdd* methods as one batch. An empty or
        /// whitespace-only buffer returns false without opening a connection.
        /// </summary>
        private Boolean HistoryInsertSqlQuery()
        {
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = strHistorySqlQuery;
                conn.Open();
                int result = cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                // The buffer is cleared whether the batch succeeded or failed, so a failed batch
                // is discarded rather than carried into the next change.
                strHistorySqlQuery = "";
                conn.Close();
            }
        }

        #endregion
    }
}
