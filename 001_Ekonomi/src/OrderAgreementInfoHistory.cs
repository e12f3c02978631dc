/*
 * Turns SQL Server failures into user-facing messages and records field-level change history for
 * database rows. SqlExceptionError maps an exception's error number to a message in the selected
 * language, can show it in a dialog, and always writes an error log entry. HistoryAdd creates one
 * History row and returns its identity. Each HistoryAdd* value method then reads one column of a
 * row, compares it with a supplied value, and on a difference appends an INSERT for the matching
 * history table to the shared strHistorySqlQuery buffer. HistoryInsertSqlQuery runs the whole
 * buffered batch in one command and then empties the buffer.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class OrderAgreementInfo : Form
    {
        /// <summary>
        /// Builds a localized explanation for a SqlException and always returns false. The message
        /// depends on e.Number and selectedLanguage. For the three numbers handled in the final
        /// branch, the text is built from the exception message instead. Any selectedLanguage other
        /// than "en", "no", "de" or "fi", including an unset one, gets the text in each chain's
        /// final else. The result goes to an optional SQLError dialog and always to the error log.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
        {
            bool flag = true;
            // Stops any running process indicator before the dialog can appear, so it is not left
            // running behind a modal window.
            this.ProcessStop();
            // str2 holds the friendly text that is shown and logged; it starts empty so the final
            // branch can tell whether a specific permission message was built.
            string str2 = "";
            string str3 = "";
            // Each branch sets str2 only, and its text states the kind of failure that error
            // number is treated as.
            if (e.Number == 0x3bf6)
            {
                if (this.selectedLanguage == "en")
                {
                    str2 = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str2 = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str2 = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str2 = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    str2 = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                // This is reached when e.Number is -2, which this code reports as the server not
                // answering in time.
                if (this.selectedLanguage == "en")
                {
                    str2 = "SQL Server did not respond within the specified time.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str2 = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str2 = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str2 = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    str2 = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if ((e.Number != 0xe5) && (e.Number != 230) && (e.Number != 300))
            {
                // Every number except the three sent to the final branch lands here and is matched
                // against a fixed list, with a generic fallback at the end.
                if (e.Number == 0xfe4)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "Could not connect to database because login was denied.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    }
                    else
                    {
                        str2 = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                    }
                }
                else if (e.Number == 0x106)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "No permission to the database.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "Ingen tillatelse til databasen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "Ingen tilladelse til databasen.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        str2 = "Ingen behörighet till databasen.";
                    }
                }
                else if (e.Number == 2)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    }
                    else
                    {
                        str2 = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                    }
                }
                else if (e.Number == 0x38f)
                {
                    // Two different error numbers, this one and the next, share the same "database
                    // does not exist" text.
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        str2 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 0x40a)
                {
                    // Same text as the previous branch; both numbers are reported to the user as a
                    // wrong database name.
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        str2 = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 0xc81)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    }
                    else
                    {
                        str2 = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                    }
                }
                else if (e.Number == 0x3b2f)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "The SQL user lacks permission to perform the operation.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    }
                    else
                    {
                        str2 = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                    }
                }
                else if (e.Number == 0x1fd8)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "A text field contains more characters than the allowed number of characters.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    }
                    else
                    {
                        str2 = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                    }
                }
                else if (this.selectedLanguage == "en")
                {
                    str2 = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str2 = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str2 = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str2 = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    str2 = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }
            else
            {
                // Permission branch for numbers 0xe5, 230 and 300: it tries to find both the
                // affected table and the denied verb in the exception text. strColumn holds the
                // verb and strTable the table's display name, and both start empty.
                str3 = "";
                string strColumn = str3;
                string strTable = str3;
                // Takes the first table in mainDatabaseTable whose Name occurs anywhere in the
                // message, as a plain substring. A short name that is part of a longer one can
                // therefore match first, depending on list order.
                foreach (MainDatabaseTables tables in this.mainDatabaseTable)
                {
                    if (e.Message.Contains(tables.Name))
                    {
                        strTable = tables.ShowName;
                        break;
                    }
                }
                // Looks for verbs in this order, SELECT, UPDATE, INSERT, DELETE, on the
                // upper-cased message, and only the first match counts. "== flag" means "== true",
                // since flag is never changed.
                if (e.Message.ToUpper().Contains("SELECT") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        strColumn = "select";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strColumn = "hente";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strColumn = "hente";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strColumn = "hakea";
                    }
                    else
                    {
                        strColumn = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        strColumn = "update";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strColumn = "endre";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strColumn = "ændre";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strColumn = "muuttaa";
                    }
                    else
                    {
                        strColumn = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        strColumn = "insert";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strColumn = "sette inn";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strColumn = "indsætte";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strColumn = "lisätä";
                    }
                    else
                    {
                        strColumn = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        strColumn = "delete";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strColumn = "slette";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strColumn = "slette";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strColumn = "poistaa";
                    }
                    else
                    {
                        strColumn = "ta bort";
                    }
                }
                // Four outcomes: verb and table, verb only, table only, or neither. If neither is
                // found, str2 stays empty and only the generic permission line is used below.
                if ((strColumn != "") && (strTable != ""))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "The SQL user has no permission to " + strColumn + " " + strTable;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "SQL-brukeren har ingen tillatelse til å " + strColumn + " " + strTable;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "SQL-brugeren har ingen tilladelse til å " + strColumn + " " + strTable;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "SQL-käyttäjälle ei ole lupaa " + strColumn + " " + strTable;
                    }
                    else
                    {
                        str2 = "SQL användaren saknar behörighet att " + strColumn + " " + strTable;
                    }
                }
                else if ((strColumn != "") && (strTable == ""))
                {
                    // A verb was found but no known table. The same fixed object phrase is
                    // appended after the verb in every language branch.
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "The SQL user has no permission to " + strColumn + " okänt object";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "SQL-brukeren har ingen tillatelse til å " + strColumn + " okänt object";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "SQL-brugeren har ingen tilladelse til å " + strColumn + " okänt object";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "SQL-käyttäjälle ei ole lupaa " + strColumn + " okänt object";
                    }
                    else
                    {
                        str2 = "SQL användaren saknar behörighet att " + strColumn + " okänt object";
                    }
                }
                else if ((strColumn == "") && (strTable != ""))
                {
                    // A table was found but no verb, so the text names the table without saying
                    // which action was denied.
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "The SQL user lacks permission to perform action for " + strTable;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTable;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "SQL-bruger mangler tilladelse til at udføre handling for " + strTable;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTable;
                    }
                    else
                    {
                        str2 = "SQL användaren saknar behörighet att utföra åtgärd för " + strTable;
                    }
                }
                // Puts the generic "no permission" line and a blank line in front of any specific
                // text. For example, an exception message containing "UPDATE" and a table Name
                // whose ShowName is "Orders" gives, in English, "No permission to the
                // database.\r\n\r\nThe SQL user has no permission to update Orders".
                if (str2 != "")
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "No permission to the database.\r\n\r\n" + str2;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "Ingen tillatelse til databasen.\r\n\r\n" + str2;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "Ingen tilladelse til databasen.\r\n\r\n" + str2;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "Tietokannasta ei ole lupaa.\r\n\r\n" + str2;
                    }
                    else
                    {
                        str2 = "Ingen behörighet till databasen.\r\n\r\n" + str2;
                    }
                }
                else if (this.selectedLanguage == "en")
                {
                    str2 = "No permission to the database.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str2 = "Ingen tillatelse til databasen.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str2 = "Ingen tilladelse til databasen.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str2 = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    str2 = "Ingen behörighet till databasen.";
                }
            }
            // The dialog copies this form's auto-scale factors so it lays out at the same scale.
            // It shows the friendly text in the label and "number: raw message" in the text box.
            if (showMessage == flag)
            {
                SQLError f = new SQLError
                {
                    autoScaleRatioX = this.autoScaleRatioX,
                    autoScaleRatioY = this.autoScaleRatioY,
                    autoScaleExtraX = this.autoScaleExtraX,
                    autoScaleExtraY = this.autoScaleExtraY,
                    labelMessage1 = { Text = str2 },
                    textBoxMessage = { Text = e.Number.ToString() + ": " + e.Message }
                };
                f.ShowDialog();
            }
            // Logging happens even when showMessage is false, so silent callers still leave a
            // record with the friendly text and the raw number and message.
            this.SaveErrorLogEntry(DateTime.Now, str2, e.Number.ToString() + ": " + e.Message);
            // The result is always false, so a caller can write "return SqlExceptionError(e);" to
            // report the exception and fail in one step.
            return false;
        }

        /// <summary>
        /// Shorthand that always shows the dialog. All history methods below use this overload.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e)
        {
            return this.SqlExceptionError(e, true);
        }

        /// <summary>
        /// Creates one History row for the given table name and row ID. It returns the new identity
        /// as a string, or "" on a SQL error or when no row comes back. That returned ID is the
        /// historyID the HistoryAdd* value methods write into their detail rows.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string str2;
            string result = "";
            SqlConnection connection2 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                str2 = "";
                // The INSERT and "select @@identity" run as one batch, so the reader's single
                // result row carries the identity of the row just inserted under the column alias
                // IdentityNo8.
                str2 = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                // DateCreated is sent as whatever ConvertToSqlDateTime returns, or "" if that is
                // null. UserCreated comes from the logged-in user's UserName.
                command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
                command.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                // The text has no braces, so string.Format returns it unchanged.
                command.CommandText = string.Format(str2, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // Reads only the first row, the identity; if there is none, result stays "".
                    result = reader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException exception)
            {
                // Reports the error through the dialog and log, then returns "" so a caller can
                // tell that no History row ID is available.
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                // Runs on success and on a caught error, so the connection is closed either way.
                connection.Close();
            }
            return result;
        }

        /// <summary>
        /// Reads one numeric column from the row whose ID column is named tableName + "ID". It
        /// compares the stored value with compareValue as numbers. If they differ, it queues a
        /// HistoryFloat insert holding the stored value and returns true. It returns false when
        /// they are equal or on a SQL error.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            string str2;
            bool flag;
            SqlConnection connection2 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string result = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                str2 = "";
                // For example, tableName "OrderAgreement" and columnName "Price" give "SELECT
                // Price FROM OrderAgreement WHERE OrderAgreementID = @TableID". Only the row ID is
                // passed as a parameter; both names go into the text as given.
                str2 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(str2, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // If no row matches, result stays "" and takes part in the comparison below in
                    // that form.
                    result = reader[columnName].ToString();
                }
            }
            catch (SqlException exception)
            {
                // A read error queues nothing and reports false, the same as "no change".
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Commas become dots on both sides before parsing, so "12,50" and "12.50" reach
            // GetDoubleFromString in the same form.
            if (this.GetDoubleFromString(result.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                flag = false;
            }
            else
            {
                // Statements in the shared buffer are separated by " ; ", so the batch can run as
                // one command in HistoryInsertSqlQuery.
                if (this.strHistorySqlQuery != "")
                {
                    this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
                }
                // The stored value is the column's current text with commas replaced by dots, not
                // compareValue. Every literal goes through SqlEscapeText because the whole buffer
                // is later passed to string.Format.
                string[] textArray1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlEscapeText(historyID), "', '", SqlEscapeText(columnName), "', '", SqlEscapeText(result.Replace(",", ".")), "')" };
                this.strHistorySqlQuery = string.Concat(textArray1);
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Same flow as HistoryAddFloat, but it compares text instead of parsed numbers and queues
        /// into HistoryInt.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            string str;
            bool flag;
            SqlConnection connection2 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string result = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                str = "";
                str = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    result = reader[columnName].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Exact string equality, with only compareValue trimmed. Stored "5" matches "5 ", but
            // stored "5" does not match "05", so that case is queued as a change.
            if (result == compareValue.Trim())
            {
                flag = false;
            }
            else
            {
                if (this.strHistorySqlQuery != "")
                {
                    this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
                }
                // Queues the stored text unchanged as the history value.
                string[] textArray1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlEscapeText(historyID), "', '", SqlEscapeText(columnName), "', '", SqlEscapeText(result), "')" };
                this.strHistorySqlQuery = string.Concat(textArray1);
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Compares a date column with compareValue and queues a HistoryDate insert when they
        /// differ. It returns false without queuing when the column is NULL or a read fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            string str2;
            SqlDataReader reader;
            bool flag;
            SqlConnection connection2 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // dt keeps this value when no row matches. In that case the current time is what gets
            // compared and, if it differs, recorded.
            DateTime dt = DateTime.Now;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                str2 = "";
                str2 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(str2, this.Name);
                connection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // A NULL column ends the method right away; the finally block still closes the
                    // connection.
                    if (reader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value is converted to text and back with Convert.ToDateTime, so parsing
                    // follows the current culture's date format.
                    dt = Convert.ToDateTime(reader[columnName].ToString());
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Full DateTime equality, so a difference only in time of day still counts as a
            // change.
            if (dt == compareValue)
            {
                flag = false;
            }
            else
            {
                if (this.strHistorySqlQuery != "")
                {
                    this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
                }
                // The queued value is dt formatted by ConvertToSqlDate, escaped like the other
                // literals.
                string[] textArray1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlEscapeText(historyID), "', '", SqlEscapeText(columnName), "', '", SqlEscapeText(this.ConvertToSqlDate(dt)), "')" };
                this.strHistorySqlQuery = string.Concat(textArray1);
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Compares a text column exactly, with case and whitespace counting. When the stored text
        /// differs, it picks a history table sized for the stored text's length and queues the
        /// stored text there.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            string str;
            string str2;
            SqlConnection connection2 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str4 = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                str = "";
                str = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str4 = reader[columnName].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Returns before choosing a table, so nothing is queued when the texts are identical.
            if (str4 == compareValue)
            {
                return false;
            }
            // Length buckets: 0x7d0 (2000) or more goes to HistoryNvarchar4000, 300–1999 to
            // HistoryNvarchar2000, 100–299 to HistoryNvarchar300, 30–99 to HistoryNvarchar100, and
            // 1–29 to HistoryNvarchar30. For example, a 150-character value goes to
            // HistoryNvarchar300.
            if (str4.Length >= 0x7d0)
            {
                str2 = "HistoryNvarchar4000";
            }
            else if (str4.Length >= 300)
            {
                str2 = "HistoryNvarchar2000";
            }
            else if (str4.Length >= 100)
            {
                str2 = "HistoryNvarchar300";
            }
            else if (str4.Length >= 30)
            {
                str2 = "HistoryNvarchar100";
            }
            else if (str4.Length >= 1)
            {
                str2 = "HistoryNvarchar30";
            }
            else
            {
                // An empty stored value, from no row or a NULL column, still produces an entry, in
                // HistoryNvarchar0.
                str2 = "HistoryNvarchar0";
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The table name is placed into the text directly. It is always one of the fixed names
            // chosen above.
            string[] textArray1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [", str2, "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlEscapeText(historyID), "', '", SqlEscapeText(columnName), "', '", SqlEscapeText(str4), "')" };
            this.strHistorySqlQuery = string.Concat(textArray1);
            return true;
        }

        /// <summary>
        /// Compares a bit column with compareValue and queues a HistoryBoolean insert holding the
        /// stored text when they differ.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
        {
            string str;
            bool flag;
            SqlConnection connection2 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string result = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                str = "";
                str = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    result = reader[columnName].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // An empty result means no row or a NULL column. It counts as "no change" and also
            // keeps Convert.ToBoolean from being given "". Otherwise the text, such as "True" or
            // "False", is parsed and compared.
            if (result == "" || Convert.ToBoolean(result) == compareValue)
            {
                flag = false;
            }
            else
            {
                if (this.strHistorySqlQuery != "")
                {
                    this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
                }
                // Records the stored text as read, not compareValue.
                string[] textArray1 = new string[] { this.strHistorySqlQuery, "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", SqlEscapeText(historyID), "', '", SqlEscapeText(columnName), "', '", SqlEscapeText(result), "')" };
                this.strHistorySqlQuery = string.Concat(textArray1);
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Runs every statement queued by the HistoryAdd* value methods as one batch. It returns
        /// false when nothing is queued or the batch fails, and true when it ran.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryInsertSqlQuery()
        {
            // An empty or whitespace-only buffer means there is nothing to write, so no connection
            // is opened.
            if (this.strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            SqlConnection connection2 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                // string.Format turns the "{{" and "}}" that SqlEscapeText produced back into
                // single braces before the SQL is sent. For example, a queued literal 'a{{b}}'
                // reaches the server as 'a{b}'.
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text,
                    CommandText = string.Format(this.strHistorySqlQuery, this.Name)
                };
                connection.Open();
                // The affected row count is not checked; only an exception counts as failure.
                int num = command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                // The buffer is cleared in finally, so a failed batch is dropped along with a
                // successful one.
                this.strHistorySqlQuery = "";
                connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal that will also pass through string.Format.
        /// Null becomes "".
        /// </summary>
        private static string SqlEscapeText(string value)
        {
            if (value == null)
            {
                return "";
            }
            // Quotes are doubled for SQL, and braces are doubled so string.Format leaves them as
            // literal braces. For example, "O'Brien {x}" becomes "O''Brien {{x}}", which after
            // formatting reaches the server as 'O''Brien {x}' and is stored as O'Brien {x}.
            return value.Replace("'", "''").Replace("{", "{{").Replace("}", "}}");
        }
    }
}
