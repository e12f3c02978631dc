/*
 * Turns a SqlException into a message in the user's chosen language, optionally shows it in an
 * SQLError dialog, and always writes it to the error log. It also records change history for table
 * rows. HistoryAdd inserts a History header row and returns its new identity. Each HistoryAdd*
 * method then reads the value still stored in the row and compares it with the incoming value; on
 * a difference it appends an INSERT of the old stored value, keyed by that identity, to the shared
 * strHistorySqlQuery buffer. HistoryInsertSqlQuery runs the whole buffer as one batch and then
 * empties it. Every method opens and closes its own connection from databaseConnection2 and sends
 * SqlExceptions to SqlExceptionError.
 */
namespace Ekonomi
{
    using BarcodeLib;
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Web.UI.DataVisualization.Charting;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using ZXing;
    using ZXing.Common;

    public partial class PrintCustomerLabels : Form
    {
        /// <summary>
        /// Builds the user-facing text by testing e.Number against a fixed chain of cases, each
        /// with one text per language. Numbers the chain does not recognise get a generic
        /// connection-error text that points to the error log. Every path assigns a non-empty text
        /// and ends by returning false, so the result carries no information beyond that. Logging
        /// happens whether or not showMessage is set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
        {
            // ProcessStop runs before any message is built, so it is called even when showMessage
            // is false and nothing is shown.
            this.ProcessStop();
            string str = "";
            // Every language chain in this method tests selectedLanguage against "en", "no", "de"
            // and "fi" in that order. Any other value, including null, falls through to the last
            // branch's text.
            if (e.Number == 0x3bf6)
            {
                // This number gets the text about being unable to connect, possibly because of a
                // wrong database filename.
                if (this.selectedLanguage == "en")
                {
                    str = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    str = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                // This number gets the text saying the server did not respond within the set time.
                if (this.selectedLanguage == "en")
                {
                    str = "SQL Server did not respond within the specified time.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    str = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if ((e.Number != 0xe5) && ((e.Number != 230) && (e.Number != 300)))
            {
                // Reached for every number except 0xe5, 230 and 300. Those three go to the
                // permission branch further down, which builds a more detailed message. The chain
                // below matches single numbers and otherwise uses the generic fallback.
                if (e.Number == 0xfe0)
                {
                    // This number gets the text saying the login was denied.
                    if (this.selectedLanguage == "en")
                    {
                        str = "Could not connect to database because login was denied.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    }
                    else
                    {
                        str = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                    }
                }
                else if (e.Number == 0x106)
                {
                    // This text is also the heading the permission branch below puts in front of
                    // its detail sentence.
                    if (this.selectedLanguage == "en")
                    {
                        str = "No permission to the database.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "Ingen tillatelse til databasen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "Ingen tilladelse til databasen.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        str = "Ingen behörighet till databasen.";
                    }
                }
                else if (e.Number == 2)
                {
                    // This number gets the text saying SQL Server is unavailable, because the
                    // connection is missing or the connection settings are wrong.
                    if (this.selectedLanguage == "en")
                    {
                        str = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    }
                    else
                    {
                        str = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                    }
                }
                else if (e.Number == 0x38f)
                {
                    // Both this number and the next one give the same "database does not exist"
                    // text in every language.
                    if (this.selectedLanguage == "en")
                    {
                        str = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        str = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 0x40e)
                {
                    // These texts are word-for-word copies of the previous case, so any edit to
                    // one case must be repeated in the other.
                    if (this.selectedLanguage == "en")
                    {
                        str = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else
                    {
                        str = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }
                else if (e.Number == 0xc81)
                {
                    // This number gets the text about an invalid path or filename.
                    if (this.selectedLanguage == "en")
                    {
                        str = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    }
                    else
                    {
                        str = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                    }
                }
                else if (e.Number == 0x3b2f)
                {
                    // This number gets a short permission text, with none of the table or action
                    // detail that the 0xe5/230/300 branch adds.
                    if (this.selectedLanguage == "en")
                    {
                        str = "The SQL user lacks permission to perform the operation.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    }
                    else
                    {
                        str = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                    }
                }
                else if (e.Number == 0x1fd8)
                {
                    // This number gets the text saying a text field is longer than allowed.
                    if (this.selectedLanguage == "en")
                    {
                        str = "A text field contains more characters than the allowed number of characters.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    }
                    else
                    {
                        str = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                    }
                }
                else if (this.selectedLanguage == "en")
                {
                    // Fallback for any number not matched above. The raw number and message still
                    // reach the dialog and the log.
                    str = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    str = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }
            else
            {
                // Permission branch for 0xe5, 230 and 300. It builds a detail sentence from two
                // parts found in e.Message. str2 is a localized verb chosen by an SQL keyword, and
                // str4 is the ShowName of a known table whose Name appears in the message.
                string str2 = "";
                string str4 = "";
                short num = 0;
                // The array is re-read from the field on every pass, so the loop bound always
                // follows the current mainDatabaseTable.
                MainDatabaseTables[] tables = this.mainDatabaseTable;
                while (num < tables.Length)
                {
                    // This is a plain substring test, and the first match in array order wins. For
                    // example, if an entry named "Customer" comes before one named
                    // "CustomerLabel", a message about CustomerLabel matches the Customer entry.
                    if (e.Message.Contains(tables[(int) num].Name))
                    {
                        // The ShowName comes from the same array entry that matched, so the
                        // message uses the display name and not the SQL name.
                        str4 = this.mainDatabaseTable[(int) num].ShowName;
                        break;
                    }
                    num = (short) (num + 1);
                    tables = this.mainDatabaseTable;
                }
                // The keyword test ignores case because of ToUpper and runs in the order SELECT,
                // UPDATE, INSERT, DELETE. A message containing both "select" and "delete"
                // therefore gets the select verb.
                if (e.Message.ToUpper().Contains("SELECT"))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "select";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "hente";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "hente";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "hakea";
                    }
                    else
                    {
                        str2 = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE"))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "update";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "endre";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "ændre";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "muuttaa";
                    }
                    else
                    {
                        str2 = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT"))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "insert";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "sette inn";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "indsætte";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "lisätä";
                    }
                    else
                    {
                        str2 = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE"))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str2 = "delete";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str2 = "slette";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str2 = "slette";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str2 = "poistaa";
                    }
                    else
                    {
                        str2 = "ta bort";
                    }
                }
                // There are three combinations. Verb and table give "no permission to <verb>
                // <table>". A verb alone appends the fixed words " okänt object" in every
                // language. A table alone gives "perform action for <table>". With neither found,
                // str stays empty here.
                if ((str2 != "") && (str4 != ""))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str = "The SQL user has no permission to " + str2 + " " + str4;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "SQL-brukeren har ingen tillatelse til å " + str2 + " " + str4;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "SQL-brugeren har ingen tilladelse til å " + str2 + " " + str4;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "SQL-käyttäjälle ei ole lupaa " + str2 + " " + str4;
                    }
                    else
                    {
                        str = "SQL användaren saknar behörighet att " + str2 + " " + str4;
                    }
                }
                else if ((str2 != "") && (str4 == ""))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str = "The SQL user has no permission to " + str2 + " okänt object";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "SQL-brukeren har ingen tillatelse til å " + str2 + " okänt object";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "SQL-brugeren har ingen tilladelse til å " + str2 + " okänt object";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "SQL-käyttäjälle ei ole lupaa " + str2 + " okänt object";
                    }
                    else
                    {
                        str = "SQL användaren saknar behörighet att " + str2 + " okänt object";
                    }
                }
                else if ((str2 == "") && (str4 != ""))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str = "The SQL user lacks permission to perform action for " + str4;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "SQL-brukeren mangler tillatelse til å utføre handling for " + str4;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "SQL-bruger mangler tilladelse til at udføre handling for " + str4;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "SQL-käyttäjälle ei ole oikeutta toimia: " + str4;
                    }
                    else
                    {
                        str = "SQL användaren saknar behörighet att utföra åtgärd för " + str4;
                    }
                }
                // If a detail sentence was built, the general no-permission heading and a blank
                // line go in front of it; otherwise the heading is used alone. Example: language
                // "en", a message containing "update" and a table whose ShowName is "Customers"
                // gives "No permission to the database.", a blank line, then "The SQL user has no
                // permission to update Customers".
                if (str != "")
                {
                    if (this.selectedLanguage == "en")
                    {
                        str = "No permission to the database.\r\n\r\n" + str;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = "Ingen tillatelse til databasen.\r\n\r\n" + str;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = "Ingen tilladelse til databasen.\r\n\r\n" + str;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = "Tietokannasta ei ole lupaa.\r\n\r\n" + str;
                    }
                    else
                    {
                        str = "Ingen behörighet till databasen.\r\n\r\n" + str;
                    }
                }
                else if (this.selectedLanguage == "en")
                {
                    str = "No permission to the database.";
                }
                else if (this.selectedLanguage == "no")
                {
                    str = "Ingen tillatelse til databasen.";
                }
                else if (this.selectedLanguage == "de")
                {
                    str = "Ingen tilladelse til databasen.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    str = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    str = "Ingen behörighet till databasen.";
                }
            }
            // The dialog gets this form's auto-scale ratios and extras, so it is sized the same
            // way as the calling form. Its label shows the friendly text and its text box shows
            // the raw error.
            if (showMessage == true)
            {
                SQLError error = new SQLError {
                    autoScaleRatioX = this.autoScaleRatioX,
                    autoScaleRatioY = this.autoScaleRatioY,
                    autoScaleExtraX = this.autoScaleExtraX,
                    autoScaleExtraY = this.autoScaleExtraY,
                    labelMessage1 = { Text = str }
                };
                int number = e.Number;
                // The raw detail is written as "<number>: <server message>". The same format goes
                // to the log below.
                error.textBoxMessage.Text = number.ToString() + ": " + e.Message;
                // ShowDialog blocks, so the log entry is only written after the user closes the
                // dialog.
                error.ShowDialog();
            }
            // The log entry is written on every call, with a fresh timestamp, the friendly text
            // and the raw number and message.
            SaveErrorLogEntry(DateTime.Now, str, e.Number.ToString() + ": " + e.Message);
            return false;
        }

        /// <summary>
        /// Overload that always shows the dialog. The other methods in this class use it from their
        /// catch blocks.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e) => 
            this.SqlExceptionError(e, true);

        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string str = "";
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string str3 = "";
                // The values go in as parameters, and only Active is written as a literal 'True'.
                // The trailing select runs on the same connection and in the same batch, so
                // @@identity refers to this insert's session.
                str3 = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                command.CommandText = string.Format(str3, base.Name);
                // Null arguments are replaced with "", because AddWithValue cannot infer a type
                // from null.
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
                command.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                // The connection is opened only here, and the finally block closes it on every
                // path, including the early return from the catch.
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                // Only the first row is read, and it should hold the identity from the trailing
                // select.
                if (reader.HasRows)
                {
                    reader.Read();
                    str = reader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                // Callers must treat "" as failure. The error has already been shown and logged by
                // this point.
                return "";
            }
            finally
            {
                connection.Close();
            }
            return str;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str2 = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string str3 = "";
                // Only the row id is a parameter. The column and table names become part of the
                // SQL text, so they must be real identifiers.
                str3 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(str3, base.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // A NULL column gives "" through DBNull.ToString, and so does a missing row,
                    // because str2 keeps its initial value.
                    str2 = reader[columnName].ToString();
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
            if (this.GetDoubleFromString(str2.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }
            // Queued statements are joined with " ; ", so HistoryInsertSqlQuery can send them all
            // as one batch.
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The value is stored with a dot as the decimal separator, for example a stored "12,5"
            // becomes '12.5'.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + str2.Replace(",", ".") + "')";
            return true;
        }

        /// <summary>
        /// The same read-compare-queue pattern as HistoryAddFloat, but the comparison is on text.
        /// compareValue is trimmed and the stored text is not. For example, a stored "5" equals " 5
        /// ", while a stored "5" and "05" count as different. A NULL or missing value reads as "".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string str2 = "";
                str2 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(str2, base.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str = reader[columnName].ToString();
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
            // Matching text means nothing is queued and the caller gets false.
            if (str == compareValue.Trim())
            {
                return false;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The stored text goes into HistoryInt exactly as it was read.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + str + "')";
            return true;
        }

        /// <summary>
        /// The same pattern for date columns. A NULL stored value returns false at once, and the
        /// finally block still closes the connection. The stored value is turned into a DateTime
        /// through its string form. It counts as unchanged only when both the date and the time of
        /// day match compareValue.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            DateTime time2 = DateTime.Now;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string str = "";
                str = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(str, base.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // This check must come before Convert.ToDateTime, because a NULL column
                    // converts to an empty string, which cannot be parsed as a date.
                    if (reader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    time2 = Convert.ToDateTime(reader[columnName].ToString());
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
            DateTime time3 = time2;
            DateTime time4 = compareValue;
            if ((time3.CompareTo(time4) == 0) && (time3.TimeOfDay == time4.TimeOfDay))
            {
                return false;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The old value is written through ConvertToSqlDate, not ConvertToSqlDateTime as in
            // HistoryAdd.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + this.ConvertToSqlDate(time2) + "')";
            return true;
        }

        /// <summary>
        /// The same pattern for text columns, using an ordinal, case-sensitive comparison, so "abc"
        /// and "ABC" count as a change. The old value goes into one of several HistoryNvarchar*
        /// tables chosen by its length, and its single quotes are escaped.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string oldValue = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string str2 = "";
                str2 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(str2, base.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    oldValue = reader[columnName].ToString();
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
            if (oldValue == compareValue)
            {
                return false;
            }
            string str = "";
            // The length buckets are: 2000 (0x7d0) or more goes to HistoryNvarchar4000, 300 to
            // 1999 to HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
            // HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and 0 to HistoryNvarchar0. For
            // example, a 150-character old value goes to HistoryNvarchar300.
            if (oldValue.Length >= 0x7d0)
            {
                str = "HistoryNvarchar4000";
            }
            else if (oldValue.Length >= 300)
            {
                str = "HistoryNvarchar2000";
            }
            else if (oldValue.Length >= 100)
            {
                str = "HistoryNvarchar300";
            }
            else if (oldValue.Length >= 30)
            {
                str = "HistoryNvarchar100";
            }
            else if (oldValue.Length >= 1)
            {
                str = "HistoryNvarchar30";
            }
            else
            {
                if (oldValue.Length != 0)
                {
                    return false;
                }
                // A NULL or missing old value reads as "", so it is recorded in HistoryNvarchar0
                // when the new value is non-empty.
                str = "HistoryNvarchar0";
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // Single quotes are doubled so the value stays inside its quoted literal. For example,
            // it's becomes 'it''s'. The other inputs are concatenated as they are.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [" + str + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + oldValue.Replace("'", "''") + "')";
            return true;
        }

        /// <summary>
        /// The same pattern for bit columns. An empty stored value (NULL or no row) never records
        /// history. Otherwise the text is parsed with Convert.ToBoolean, which accepts
        /// "True"/"False" in any case, and compared with compareValue.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string str2 = "";
                str2 = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                command.CommandText = string.Format(str2, base.Name);
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str = reader[columnName].ToString();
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
            // The empty check comes first, so Convert.ToBoolean is never given "".
            if (str == "" || Convert.ToBoolean(str) == compareValue)
            {
                return false;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery = this.strHistorySqlQuery + " ; ";
            }
            // The old value is stored as the text that was read, for example 'True'.
            this.strHistorySqlQuery = this.strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + str + "')";
            return true;
        }

        /// <summary>
        /// Runs all queued history INSERTs in one command. A blank buffer returns false without
        /// touching the database.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryInsertSqlQuery()
        {
            if (this.strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                // Every statement queued by the HistoryAdd* calls since the last run goes in this
                // single batch.
                command.CommandText = this.strHistorySqlQuery;
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                // The buffer is cleared whether the batch succeeds or fails. A failed batch is
                // dropped and not retried, and the next HistoryAdd* call starts a new buffer.
                this.strHistorySqlQuery = "";
                connection.Close();
            }
            // True only when the batch ran without a SqlException.
            return true;
        }
    }
}
