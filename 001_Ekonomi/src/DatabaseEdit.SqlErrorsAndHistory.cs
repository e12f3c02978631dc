/*
 * Turns a SqlException into one translated message, shows it in a dialog when asked and writes it
 * to the error log. It also records the old values of edited columns as history. HistoryAdd
 * inserts a header row in History and returns its new id as text. Each HistoryAdd* method reads
 * the stored value of one column, compares it in C# with the incoming value, and appends an INSERT
 * of the old value to the shared strHistorySqlQuery text only when they differ.
 * HistoryInsertSqlQuery then sends that text as one batch and clears it. Each SqlException caught
 * here goes through SqlExceptionError, so these methods return false or an empty id instead of
 * throwing.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Management.Instrumentation;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class DatabaseEdit : Form
    {
        // FUNCTIONS:
        // SqlExceptionError
        // HistoryAdd
        // HistoryAddFloat
        // HistoryAddInt
        // HistoryAddDate
        // HistoryAddNvarchar
        // HistoryAddBoolean
        // HistoryInsertSqlQuery

        #region SqlExceptionError
        private Boolean SqlExceptionError(SqlException e, Boolean showMessage)
        {
            // The busy state is ended first, so whether the message is shown or only logged, the
            // caller is left with the screen usable again.
            ProcessStop();

            // Every branch of the chain below assigns errorReport, including all four verb and
            // table cases of the permission branch, so it is never empty when it reaches the
            // dialog and the log.
            String errorReport = "";
            // verb is filled only by the permission branch; for every other error number it stays
            // empty and is not read.
            String verb = "";

            // Only e.Number picks the message, except in the permission branch, which also
            // searches the server text. The tests form one else-if chain, so exactly one branch
            // runs, and any number not listed reaches the final generic message.
            if (e.Number == 15350)
            {
                // A language code that does not match en, no, de or fi falls to the last branch,
                // which holds the Swedish text. The same holds for every message below.
                if (selectedLanguage == "en")
                {
                    errorReport = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    errorReport = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                // Each branch compares selectedLanguage exactly and case-sensitively, so a value
                // such as "EN" gets the final fallback text.
                if (selectedLanguage == "en")
                {
                    errorReport = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    errorReport = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // The empty strings are the not-found markers tested by the three-way check
                // further down, so they must start as "" and not as null.
                verb = "";
                String tableName = "";

                // n is advanced only on a miss, and the loop breaks on a hit, so
                // mainDatabaseTable[n] is always the element the foreach is visiting when it is
                // read.
                short n = 0;

                // The table is matched by searching the error text for each internal Name, and the
                // first hit wins. If one name is contained in another, for example Order and
                // OrderRow, the result depends on the order of the list.
                foreach (MainDatabaseTables t in mainDatabaseTable)
                {
                    // String.Contains compares ordinally and case-sensitively, so the internal
                    // Name must appear in the server text with the same casing; Customer does not
                    // match a message that says customer.
                    if (e.Message.Contains(mainDatabaseTable[n].Name))
                    {
                        // The message shows ShowName, the display name, while the match was made
                        // on Name; if no entry matches, tableName stays empty.
                        tableName = mainDatabaseTable[n].ShowName;
                        break;
                    }

                    n++;
                }

                // The verb is taken from whichever keyword appears first in this order. A message
                // naming both SELECT and UPDATE reports "select".
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    // The message is upper-cased before each keyword test, so select, Select and
                    // SELECT all match.
                    if (selectedLanguage == "en")
                    {
                        verb = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        verb = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        verb = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        verb = "hakea";
                    }
                    else
                    {
                        verb = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    // Each verb is later put between the language's lead-in and the table name, so
                    // a changed verb must still fit that sentence in its own language.
                    if (selectedLanguage == "en")
                    {
                        verb = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        verb = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        verb = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        verb = "muuttaa";
                    }
                    else
                    {
                        verb = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    // INSERT is tested only after SELECT and UPDATE have missed, so a message
                    // naming both INSERT and SELECT gets the select verb.
                    if (selectedLanguage == "en")
                    {
                        verb = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        verb = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        verb = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        verb = "lisätä";
                    }
                    else
                    {
                        verb = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    // If none of the four keywords appears, verb stays empty and the report falls
                    // to the table-only or header-only wording.
                    if (selectedLanguage == "en")
                    {
                        verb = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        verb = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        verb = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        verb = "poistaa";
                    }
                    else
                    {
                        verb = "ta bort";
                    }
                }

                // The three branches together cover every case except no verb and no table; that
                // case falls through to the plain header below.
                if (verb != "" && tableName != "")
                {
                    // For example, with language en, an UPDATE message and a table whose ShowName
                    // is Kunder, the detail is "The SQL user has no permission to update Kunder",
                    // and the header step below makes it "No permission to the database." followed
                    // by a blank line and that detail.
                    if (selectedLanguage == "en")
                    {
                        errorReport = "The SQL user has no permission to " + verb + " " + tableName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorReport = "SQL-brukeren har ingen tillatelse til å " + verb + " " + tableName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorReport = "SQL-brugeren har ingen tilladelse til å " + verb + " " + tableName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorReport = "SQL-käyttäjälle ei ole lupaa " + verb + " " + tableName;
                    }
                    else
                    {
                        errorReport = "SQL användaren saknar behörighet att " + verb + " " + tableName;
                    }
                }
                else if (verb != "" && tableName == "")
                {
                    // This branch covers a verb found with no matching table; the words after the
                    // verb are the same literal in every language branch, and only the lead-in
                    // changes.
                    if (selectedLanguage == "en")
                    {
                        errorReport = "The SQL user has no permission to " + verb + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorReport = "SQL-brukeren har ingen tillatelse til å " + verb + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorReport = "SQL-brugeren har ingen tilladelse til å " + verb + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorReport = "SQL-käyttäjälle ei ole lupaa " + verb + " okänt object";
                    }
                    else
                    {
                        errorReport = "SQL användaren saknar behörighet att " + verb + " okänt object";
                    }
                }
                else if (verb == "" && tableName != "")
                {
                    // Here a table was matched but no keyword was found, so the sentence names the
                    // table without naming an action.
                    if (selectedLanguage == "en")
                    {
                        errorReport = "The SQL user lacks permission to perform action for " + tableName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorReport = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorReport = "SQL-bruger mangler tilladelse til at udføre handling for " + tableName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorReport = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableName;
                    }
                    else
                    {
                        errorReport = "SQL användaren saknar behörighet att utföra åtgärd för " + tableName;
                    }
                }

                // A detail line, when there is one, is put under the generic no-permission header
                // with a blank line between them.
                if (errorReport != "")
                {
                    // errorReport is non-empty here only when a verb, a table or both were found;
                    // the header is put in front of that detail.
                    if (selectedLanguage == "en")
                    {
                        errorReport = "No permission to the database.\r\n\r\n" + errorReport;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorReport = "Ingen tillatelse til databasen.\r\n\r\n" + errorReport;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorReport = "Ingen tilladelse til databasen.\r\n\r\n" + errorReport;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorReport = "Tietokannasta ei ole lupaa.\r\n\r\n" + errorReport;
                    }
                    else
                    {
                        errorReport = "Ingen behörighet till databasen.\r\n\r\n" + errorReport;
                    }
                }
                else
                {
                    // Reached only when neither a verb nor a table was found, so the report is the
                    // header alone.
                    if (selectedLanguage == "en")
                    {
                        errorReport = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorReport = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorReport = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorReport = "Tietokannasta ei ole lupaa.";
                    }
                    else
                    {
                        errorReport = "Ingen behörighet till databasen.";
                    }
                }
            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en")
                {
                    // A refused login gets its own message, separate from the permission wording
                    // used for 262 and for the 229, 230 and 300 group.
                    errorReport = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    errorReport = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)
            {
                // Number 262 gives the same text as the bare header of the permission branch, but
                // the server text is not searched here, so no table or verb detail is added.
                if (selectedLanguage == "en")
                {
                    errorReport = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    errorReport = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2)
            {
                if (selectedLanguage == "en")
                {
                    errorReport = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    errorReport = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                // The texts for 911 and 1038 are identical in every language, so a change to the
                // wording has to be made in both branches to keep them the same.
                if (selectedLanguage == "en")
                {
                    errorReport = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    errorReport = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en")
                {
                    errorReport = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    errorReport = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en")
                {
                    errorReport = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    errorReport = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en")
                {
                    // Number 15151 gives a general permission message without table or action
                    // detail, unlike the 229, 230 and 300 branch.
                    errorReport = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    errorReport = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en")
                {
                    errorReport = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    errorReport = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else
            {
                // Any number not handled above lands here; the message points the user to the log,
                // which gets the raw number and server text from the call at the end of this
                // method.
                if (selectedLanguage == "en")
                {
                    errorReport = "An error occurred while connecting to the database. See the error log for more information.";
                }
                else if (selectedLanguage == "no")
                {
                    errorReport = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    errorReport = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorReport = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else
                {
                    errorReport = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            // The log entry is written whether or not the dialog is shown. Passing false only
            // suppresses the UI.
            if (showMessage == true)
            {
                // A new dialog is built for every error shown, so nothing from an earlier error
                // carries over into its label or text box.
                SQLError sQLError = new SQLError();

                // The four scale values are copied from this form before the dialog is shown, so
                // the dialog gets the same values that this form holds.
                sQLError.autoScaleRatioX = autoScaleRatioX;
                sQLError.autoScaleRatioY = autoScaleRatioY;
                sQLError.autoScaleExtraX = autoScaleExtraX;
                sQLError.autoScaleExtraY = autoScaleExtraY;

                sQLError.labelMessage1.Text = errorReport;
                // The raw number and server text are shown next to the friendly message so the
                // exact error can still be seen.
                sQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog blocks until the user closes the dialog, so the log entry below is
                // written only after that, and the method does not return while the dialog is
                // open.
                sQLError.ShowDialog();
            }

            DateTime currentTime;
            // The time is read after the dialog closes, so with showMessage true the logged time
            // is when the user dismissed the dialog, not when the error was raised.
            currentTime = System.DateTime.Now;
            // The log keeps the number and server text alongside the translated report so the
            // exact cause is not lost.
            SaveErrorLogEntry(currentTime, errorReport, e.Number + ": " + e.Message);

            // This always returns false, so callers can write "return SqlExceptionError(e);" from
            // a method that returns Boolean.
            return false;
        }
        #endregion

        #region SqlExceptionError (used with "System.Data.SqlClient.SqlException e" and sets 'showMessage' to "true")
        /// <summary>
        /// This is the usual entry point. It always shows the dialog.
        /// </summary>
        private Boolean SqlExceptionError(SqlException e)
        {
            // Every call in these history methods uses this overload, so each SqlException they
            // catch both shows the dialog and is logged.
            return SqlExceptionError(e, true);
        }
        #endregion

        // HISTORY

        #region HistoryAdd
        private String HistoryAdd(DateTime dateTime, String tableName, String tableID){
            // returnID stays empty when the reader has no row and is also returned empty after a
            // failure, so callers cannot tell those two cases apart from the return value alone.
            String returnID = "";

            string[] sqlQueryArray;
            SqlDataReader dr12;
            String sqlQuery1 = "";
            SqlConnection connectionHistoryAdd = new SqlConnection(); 
            // All methods in this history section connect through databaseConnection2, and each
            // one opens and closes its own connection instead of sharing one.
            connectionHistoryAdd = ConnectToDatabase(databaseConnection2);
            SqlCommand cmdHistoryAdd = new SqlCommand();
           
            try
            {
               // The command is bound to the connection here, but Open is called only after the
               // text and all parameters are set.
               cmdHistoryAdd.Connection = connectionHistoryAdd;
               cmdHistoryAdd.CommandType = CommandType.Text;
                sqlQuery1 = "";

                // The ten parts join into: INSERT INTO [History] (...) VALUES('True', @TableName,
                // @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8. Active
                // is a literal 'True' split across parts 0 and 1, and every other value is a
                // parameter.
                sqlQueryArray = new string[10];
			    sqlQueryArray[0] = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('";
			    sqlQueryArray[1] = "True', ";
			    sqlQueryArray[2] = "@TableName";
			    sqlQueryArray[3] = ", ";
                sqlQueryArray[4] = "@TableID";
                sqlQueryArray[5] = ", ";
			    sqlQueryArray[6] = "@DateCreated";
			    sqlQueryArray[7] = ", ";
                sqlQueryArray[8] = "@UserCreated";
                // @@identity returns the last identity made in the session, which can include one
                // made by a trigger. The alias must match the column name read below.
                sqlQueryArray[9] = "); select @@identity as IdentityNo8";

			    sqlQuery1 = string.Concat(sqlQueryArray);

                // The joined text holds no braces, so string.Format returns it unchanged and
                // this.Name is not inserted anywhere.
                cmdHistoryAdd.CommandText = string.Format(sqlQuery1, (object)this.Name);
                // Each ?? "" turns a null argument into an empty string, so every parameter named
                // in the text is given a value.
                cmdHistoryAdd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmdHistoryAdd.Parameters.AddWithValue("@TableID", tableID ?? "");
                // @DateCreated is passed as the text that ConvertToSqlDateTime returns, not as a
                // DateTime object.
                cmdHistoryAdd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                // loggedInUser itself must not be null. Only SqlException is caught, so a
                // NullReferenceException here would leave the method after the finally block
                // closes the connection.
                cmdHistoryAdd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                connectionHistoryAdd.Open();
                // ExecuteReader runs the INSERT and the SELECT as one batch; the INSERT returns no
                // rows, so the reader's first result is the identity row.
                dr12 = cmdHistoryAdd.ExecuteReader();

                // The reader is read at most once, because only the first row holds the new
                // identity.
                if (dr12.HasRows)
                {
                    dr12.Read();

                    // The identity comes back as a number, and ToString gives its digits, for
                    // example "57".
                    returnID = dr12["IdentityNo8"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // The empty string is returned after the dialog and the log entry, and the finally
                // block still closes the connection before the method leaves.
                return "";
            }

            finally
            {
                // Closing the connection in finally also ends the open reader, so no separate
                // dispose is made.
                connectionHistoryAdd.Close();
            }

            return returnID;
        }
        #endregion

        #region HistoryAddFloat
        /// <summary>
        /// This reads the stored value of one column and, only when it differs from compareValue,
        /// appends an INSERT of that old value to strHistorySqlQuery. It returns true when a
        /// statement was queued. It returns false when the values are equal or the read failed; in
        /// that case the error has already been shown and logged.
        /// </summary>
        private Boolean HistoryAddFloat(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, String compareValue)
        {
            SqlConnection connectionHistoryAddFloat = new SqlConnection(); 

            String oldValue = "";
            // The five HistoryAdd* methods share this shape: read one column of one row, compare
            // in C#, and queue an INSERT of the old value. They differ in the comparison, the
            // target table and a few early returns.
            connectionHistoryAddFloat = ConnectToDatabase(databaseConnection2);

            string[] sqlQueryArray;

            // The try covers building, opening and reading; the comparison and queuing after
            // finally run only when the read succeeded.
            try
            {
                SqlCommand cmdHistoryAddFloat = new SqlCommand();
                cmdHistoryAddFloat.Connection = connectionHistoryAddFloat;
                cmdHistoryAddFloat.CommandType = CommandType.Text;

                String sqlQuery10 = "";
                // For example, tableName Customer and columnName Price give "SELECT Price FROM
                // Customer WHERE CustomerID = @TableID".
                sqlQueryArray = new string[8];
                sqlQueryArray[0] = "SELECT ";
                // Column and table names cannot be parameters, so they are spliced in directly.
                // Only the row id goes in as @TableID. The key column is expected to be the table
                // name followed by "ID", for example Customer and CustomerID.
                sqlQueryArray[1] = columnName;
                sqlQueryArray[2] = " FROM ";
                sqlQueryArray[3] = tableName;
                sqlQueryArray[4] = " WHERE ";
                sqlQueryArray[5] = tableName;
                sqlQueryArray[6] = "ID = ";
                sqlQueryArray[7] = "@TableID";
                sqlQuery10 = string.Concat(sqlQueryArray);

                // string.Format treats {0} as this.Name and any other brace as a placeholder. A
                // column or table name containing { or } would make this throw a FormatException.
                cmdHistoryAddFloat.CommandText = string.Format(sqlQuery10, (object)this.Name);
                // Only the row id is a parameter; tableID is passed as a string, and a null
                // becomes "", so the parameter is always supplied.
                cmdHistoryAddFloat.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionHistoryAddFloat.Open();
                SqlDataReader drHistoryAddFloat = cmdHistoryAddFloat.ExecuteReader();

                // Only the first row is read; if the key matched more than one row, the later rows
                // are ignored.
                if (drHistoryAddFloat.HasRows)
                {
                    drHistoryAddFloat.Read();

                    // A missing row leaves oldValue empty, and a NULL column reads back as an
                    // empty string, so either case is compared and recorded as an empty value.
                    oldValue = drHistoryAddFloat[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                // A failed read returns false before the comparison, so nothing is appended to
                // strHistorySqlQuery, and the caller gets the same result as for equal values.
                SqlExceptionError(e);
                return false;
            }

            finally
            {
                // The connection is closed in finally, so it is released on the normal path and on
                // the early return from the catch alike.
                connectionHistoryAddFloat.Close();
            }

            // Both sides have commas turned into points before parsing, so a value stored as "1,5"
            // and one typed as "1.5" compare equal and add no history row.
            if (GetDoubleFromString(oldValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                // Equal values leave strHistorySqlQuery untouched, so an unchanged column adds no
                // history row.
                return false;
            }

            // Statements are chained with " ; " so the whole batch goes out as a single command in
            // HistoryInsertSqlQuery. The separator is added only after the first statement.
            if (strHistorySqlQuery != "")
            {
                // For example, a batch that holds one INSERT becomes that INSERT, then " ; ", then
                // the new INSERT built below.
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            // Part 0 carries the batch built so far, so joining all nine parts appends the new
            // statement instead of replacing what earlier calls queued.
            sqlQueryArray = new string[9];
            sqlQueryArray[0] = strHistorySqlQuery;
            sqlQueryArray[1] = "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            sqlQueryArray[2] = "True', '";
            // These values are placed inside quoted literals, so each single quote is doubled to
            // keep the text inside its literal. For example, O'Brien becomes O''Brien.
            sqlQueryArray[3] = SqlStringLiteral(historyID);
            sqlQueryArray[4] = "', '";
            sqlQueryArray[5] = SqlStringLiteral(columnName);
            sqlQueryArray[6] = "', '";
            // The float is stored with a decimal point regardless of the culture that produced it,
            // which matches the normalisation used in the comparison above.
            sqlQueryArray[7] = SqlStringLiteral(oldValue.Replace(",", "."));
            // For example, historyID "57", columnName Price and a stored "1,5" give: INSERT INTO
            // [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('True', '57',
            // 'Price', '1.5').
            sqlQueryArray[8] = "')";

            strHistorySqlQuery = string.Concat(sqlQueryArray);

            // True means a statement is only queued; nothing reaches the database until
            // HistoryInsertSqlQuery runs the batch.
            return true;
        }
        #endregion

        #region HistoryAddInt
        /// <summary>
        /// This is the same pattern as HistoryAddFloat. The values are compared as raw strings, so
        /// "5" and "05" differ.
        /// </summary>
        private Boolean HistoryAddInt(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, String compareValue)
        {
            // oldValue stays empty if the row is missing or the column is NULL, and it is then
            // compared with the trimmed input like any other text.
            String oldValue = "";
            SqlConnection connectionHistoryAddInt = new SqlConnection(); 
            connectionHistoryAddInt = ConnectToDatabase(databaseConnection2);

            string[] sqlQueryArray;

            try
            {
                // Each method builds its own command on its own connection, so the reads for
                // different columns are separate round trips to the server.
                SqlCommand cmdHistoryAddInt = new SqlCommand();
                cmdHistoryAddInt.Connection = connectionHistoryAddInt;
                cmdHistoryAddInt.CommandType = CommandType.Text;


                String sqlQuery10 = "";
                sqlQueryArray = new string[8];
                sqlQueryArray[0] = "SELECT ";
                sqlQueryArray[1] = columnName;
                sqlQueryArray[2] = " FROM ";
                sqlQueryArray[3] = tableName;
                sqlQueryArray[4] = " WHERE ";
                sqlQueryArray[5] = tableName;
                sqlQueryArray[6] = "ID = ";
                sqlQueryArray[7] = "@TableID";
                sqlQuery10 = string.Concat(sqlQueryArray);

                cmdHistoryAddInt.CommandText = string.Format(sqlQuery10, (object)this.Name);
                cmdHistoryAddInt.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionHistoryAddInt.Open();
                SqlDataReader drHistoryAddInt = cmdHistoryAddInt.ExecuteReader();

                if (drHistoryAddInt.HasRows)
                {
                    drHistoryAddInt.Read();

                    // The stored integer is read through ToString, so it is compared as its plain
                    // digits; for example 42 reads as "42".
                    oldValue = drHistoryAddInt[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }

            finally
            {
                connectionHistoryAddInt.Close();
            }

            // Only the incoming value is trimmed; the stored text is compared as read. A stored
            // value with surrounding spaces therefore never equals the typed one and is always
            // recorded.
            if (oldValue == compareValue.Trim())
            {
                return false;
            }

            // The same " ; " rule as in HistoryAddFloat keeps the batch a list of separate
            // statements.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sqlQueryArray = new string[9];
			sqlQueryArray[0] = strHistorySqlQuery;
            sqlQueryArray[1] = "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			sqlQueryArray[2] = "True', '";
			sqlQueryArray[3] = SqlStringLiteral(historyID);
			sqlQueryArray[4] = "', '";
			sqlQueryArray[5] = SqlStringLiteral(columnName);
			sqlQueryArray[6] = "', '";
			// The old value is queued exactly as read, without the trimming applied to the
			// incoming value; an empty old value is stored as an empty string.
			sqlQueryArray[7] = SqlStringLiteral(oldValue);
			sqlQueryArray[8] = "')";

			strHistorySqlQuery = string.Concat(sqlQueryArray);

            return true;
        }
        #endregion

        #region HistoryAddDate
        /// <summary>
        /// The dateTime parameter is not used here. The header row from HistoryAdd carries the
        /// time.
        /// </summary>
        private Boolean HistoryAddDate(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, DateTime compareValue)
        {
            SqlConnection connectionHistoryAddDate = new SqlConnection(); 

            // A DateTime local must be assigned before the comparison below can read it, so it is
            // given the current time here.
            DateTime oldValue;
            oldValue = System.DateTime.Now;
            connectionHistoryAddDate = ConnectToDatabase(databaseConnection2);

            string[] sqlQueryArray;

            try
            {
                SqlCommand cmdHistoryAddDate = new SqlCommand();
                cmdHistoryAddDate.Connection = connectionHistoryAddDate;
                cmdHistoryAddDate.CommandType = CommandType.Text;

                String sqlQuery10 = "";
                sqlQueryArray = new string[8];
                sqlQueryArray[0] = "SELECT ";
                sqlQueryArray[1] = columnName;
                sqlQueryArray[2] = " FROM ";
                sqlQueryArray[3] = tableName;
                sqlQueryArray[4] = " WHERE ";
                sqlQueryArray[5] = tableName;
                sqlQueryArray[6] = "ID = ";
                sqlQueryArray[7] = "@TableID";
                sqlQuery10 = string.Concat(sqlQueryArray);

                cmdHistoryAddDate.CommandText = string.Format(sqlQuery10, (object)this.Name);
                cmdHistoryAddDate.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionHistoryAddDate.Open();
                SqlDataReader drHistoryAddDate = cmdHistoryAddDate.ExecuteReader();

                if (drHistoryAddDate.HasRows)
                {
                    // The column goes through its text form and is parsed back with
                    // Convert.ToDateTime, both in the current culture. Only SqlException is
                    // caught, so a parse failure would leave the method as an exception.
                    drHistoryAddDate.Read();

                    // A NULL stored date returns false at once, so no history is queued for a
                    // column that had no value; the finally block still closes the connection.
                    if (drHistoryAddDate[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // When no row is found, oldValue keeps the current time from above and is
                    // compared with compareValue as if it had been stored.
                    oldValue = System.Convert.ToDateTime(drHistoryAddDate[columnName].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }

            finally
            {
                connectionHistoryAddDate.Close();
            }

            // DateTime equality compares the exact tick count, so a stored value at midnight and
            // an incoming value with any time of day compare unequal. The text round trip above
            // also drops fractions of a second, so a compareValue that carries milliseconds never
            // equals the stored value.
            if (oldValue == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sqlQueryArray = new string[9];
			sqlQueryArray[0] = strHistorySqlQuery;
            // HistoryDate gets the same four columns as the other history tables, with the date
            // placed as text inside the Value literal.
            sqlQueryArray[1] = "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			sqlQueryArray[2] = "True', '";
			sqlQueryArray[3] = SqlStringLiteral(historyID);
			sqlQueryArray[4] = "', '";
			sqlQueryArray[5] = SqlStringLiteral(columnName);
			sqlQueryArray[6] = "', '";
			// The date goes in unescaped because ConvertToSqlDate builds it, not user text.
			sqlQueryArray[7] = ConvertToSqlDate(oldValue);
			sqlQueryArray[8] = "')";

			strHistorySqlQuery = string.Concat(sqlQueryArray);

            return true;
        }
        #endregion

        #region HistoryAddNvarchar
        /// <summary>
        /// The old text is stored in a history table picked by its length band, so that short
        /// values go to narrower tables.
        /// </summary>
        private Boolean HistoryAddNvarchar(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, String compareValue)
        {
            // An empty oldValue, from a missing row or a NULL column, is compared as an empty
            // string and, when it differs from the input, is queued to the HistoryNvarchar0 table.
            String oldValue = "";
            SqlConnection connectionHistoryAddNVarchar = new SqlConnection(); 
            connectionHistoryAddNVarchar = ConnectToDatabase(databaseConnection2);
			// historyTableName is assigned in every branch that reaches the INSERT; the one branch
			// that does not assign it returns first.
			String historyTableName;

            string[] sqlQueryArray;

            try
            {
                SqlCommand cmdHistoryAddNVarchar = new SqlCommand();
                cmdHistoryAddNVarchar.Connection = connectionHistoryAddNVarchar;
                cmdHistoryAddNVarchar.CommandType = CommandType.Text;

                String sqlQuery10 = "";
                sqlQueryArray = new string[8];
                sqlQueryArray[0] = "SELECT ";
                sqlQueryArray[1] = columnName;
                sqlQueryArray[2] = " FROM ";
                sqlQueryArray[3] = tableName;
                sqlQueryArray[4] = " WHERE ";
                sqlQueryArray[5] = tableName;
                sqlQueryArray[6] = "ID = ";
                sqlQueryArray[7] = "@TableID";
                sqlQuery10 = string.Concat(sqlQueryArray);

                cmdHistoryAddNVarchar.CommandText = string.Format(sqlQuery10, (object)this.Name);
                cmdHistoryAddNVarchar.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionHistoryAddNVarchar.Open();
                SqlDataReader drHistoryAddNVarchar = cmdHistoryAddNVarchar.ExecuteReader();

                if (drHistoryAddNVarchar.HasRows)
                {
                    drHistoryAddNVarchar.Read();

                    oldValue = drHistoryAddNVarchar[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }

            finally
            {
                connectionHistoryAddNVarchar.Close();
            }

            // The comparison is exact and case-sensitive, with no trimming on either side, so
            // "abc" against "abc " or "ABC" counts as a change.
            if (oldValue == compareValue)
            {
                return false;
            }

            // The bands are chosen from the length of the old value. For example, a 250-character
            // value goes to HistoryNvarchar300, 2000 characters go to HistoryNvarchar4000, and an
            // empty string goes to HistoryNvarchar0. The final else is unreachable because a
            // length is never negative.
            if (oldValue.Length >= 2000)
            {
                // At the band edges, 2000 characters go to HistoryNvarchar4000 and 1999 go to
                // HistoryNvarchar2000; 300 go to HistoryNvarchar2000 and 299 go to
                // HistoryNvarchar300; 30 go to HistoryNvarchar100 and 29 go to HistoryNvarchar30.
                historyTableName = "HistoryNvarchar4000";
            }
            else if (oldValue.Length >= 300)
            {
                historyTableName = "HistoryNvarchar2000";
            }
            else if (oldValue.Length >= 100)
            {
                historyTableName = "HistoryNvarchar300";
            }
            else if (oldValue.Length >= 30)
            {
                historyTableName = "HistoryNvarchar100";
            }
            else if (oldValue.Length >= 1)
            {
                historyTableName = "HistoryNvarchar30";
            }
            else if (oldValue.Length == 0)
            {
                historyTableName = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sqlQueryArray = new string[11];
            sqlQueryArray[0] = strHistorySqlQuery;
            // The history table name goes in brackets without escaping; it can only be one of the
            // six fixed names chosen above, never caller text.
            sqlQueryArray[1] = "INSERT INTO [";
            sqlQueryArray[2] = historyTableName;
            sqlQueryArray[3] = "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            sqlQueryArray[4] = "True', '";
            sqlQueryArray[5] = SqlStringLiteral(historyID);
            sqlQueryArray[6] = "', '";
            sqlQueryArray[7] = SqlStringLiteral(columnName);
            sqlQueryArray[8] = "', '";
            // The old text is escaped with SqlStringLiteral; for example, it's is queued as
            // 'it''s' inside the VALUES list.
            sqlQueryArray[9] = SqlStringLiteral(oldValue);
            sqlQueryArray[10] = "')";

			strHistorySqlQuery = string.Concat(sqlQueryArray);

            return true;
        }
        #endregion

        #region HistoryAddBoolean
        /// <summary>
        /// Boolean history is recorded only when the parsed stored value differs from compareValue.
        /// </summary>
        private Boolean HistoryAddBoolean(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, Boolean compareValue)
        {
            String oldValue = "";
            SqlConnection connectionHistoryAddBoolean = new SqlConnection(); 
            connectionHistoryAddBoolean = ConnectToDatabase(databaseConnection2);

            string[] sqlQueryArray;

            try
            {
                SqlCommand cmdHistoryAddBoolean = new SqlCommand();
                cmdHistoryAddBoolean.Connection = connectionHistoryAddBoolean;
                cmdHistoryAddBoolean.CommandType = CommandType.Text;

                String sqlQuery10 = "";
                sqlQueryArray = new string[8];
                sqlQueryArray[0] = "SELECT ";
                sqlQueryArray[1] = columnName;
                sqlQueryArray[2] = " FROM ";
                sqlQueryArray[3] = tableName;
                sqlQueryArray[4] = " WHERE ";
                sqlQueryArray[5] = tableName;
                sqlQueryArray[6] = "ID = ";
                sqlQueryArray[7] = "@TableID";
                sqlQuery10 = string.Concat(sqlQueryArray);

                cmdHistoryAddBoolean.CommandText = string.Format(sqlQuery10, (object)this.Name);
                cmdHistoryAddBoolean.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionHistoryAddBoolean.Open();
                SqlDataReader drHistoryAddBoolean = cmdHistoryAddBoolean.ExecuteReader();

                if (drHistoryAddBoolean.HasRows)
                {
                    drHistoryAddBoolean.Read();

                    // A bit column reads back through ToString as "True" or "False", the form that
                    // Convert.ToBoolean parses back below.
                    oldValue = drHistoryAddBoolean[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }

            finally
            {
                connectionHistoryAddBoolean.Close();
            }

            // Convert.ToBoolean throws a FormatException on an empty string, so an empty value, from
            // a row that was not found or a NULL column, holds no old value and nothing is recorded.
            if (oldValue == "" || System.Convert.ToBoolean(oldValue) == compareValue)
            {
                // Nothing is queued when the stored value already equals compareValue, so only a
                // real flip, such as a stored True against a false input, records the old True.
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }

            sqlQueryArray = new string[9];
            sqlQueryArray[0] = strHistorySqlQuery;
            sqlQueryArray[1] = "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
            sqlQueryArray[2] = "True', '";
            sqlQueryArray[3] = SqlStringLiteral(historyID);
            sqlQueryArray[4] = "', '";
            sqlQueryArray[5] = SqlStringLiteral(columnName);
            sqlQueryArray[6] = "', '";
            // The old value is queued as read, so HistoryBoolean receives the text True or False.
            sqlQueryArray[7] = SqlStringLiteral(oldValue);
            sqlQueryArray[8] = "')";

            strHistorySqlQuery = string.Concat(sqlQueryArray);

            return true;
        }
        #endregion

        #region HistoryInsertSqlQuery
        /// <summary>
        /// This sends every INSERT gathered by the HistoryAdd* methods as one command of statements
        /// separated by semicolons. It returns true only when that command ran.
        /// </summary>
        private Boolean HistoryInsertSqlQuery()
        {
            // With nothing collected there is nothing to write. Returning false here means the
            // same as a failure to the caller.
            if (strHistorySqlQuery.Trim() == "")
            {
                // Trim makes a batch of only whitespace count as empty, so no command is sent and
                // no connection is opened.
                return false;
            }

            SqlConnection connectionHistoryInsertSqlQuery = new SqlConnection(); 
            // The batch is sent through databaseConnection2, the same target used for the reads
            // that built it.
            connectionHistoryInsertSqlQuery = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand cmdHistoryInsertSqlQuery = new SqlCommand();
                cmdHistoryInsertSqlQuery.Connection = connectionHistoryInsertSqlQuery;
                cmdHistoryInsertSqlQuery.CommandType = CommandType.Text;

                // With three queued changes, CommandText is INSERT ... ; INSERT ... ; INSERT ...,
                // and all three are run by the one call below.
                cmdHistoryInsertSqlQuery.CommandText = strHistorySqlQuery;

                connectionHistoryInsertSqlQuery.Open();
                // ExecuteNonQuery sends the whole batch in one round trip; an SqlException from
                // any statement in it lands in the catch below.
                int i10 = cmdHistoryInsertSqlQuery.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                // The one-argument overload is used, so a failed batch also shows the dialog
                // before false is returned.
                SqlExceptionError(e);
                return false;
            }

            finally
            {
                // The batch is cleared in finally, so after a failed write the collected history
                // is dropped instead of being sent again with the next batch.
                strHistorySqlQuery = "";
                // The connection is closed after the batch text is cleared; both happen whether
                // the command succeeded or failed.
                connectionHistoryInsertSqlQuery.Close();
            }

            return true;
        }
        #endregion

        #region SqlStringLiteral
        /// <summary>
        /// A null value becomes an empty string, and each ' is doubled for use inside a T-SQL '...'
        /// literal.
        /// </summary>
        private static String SqlStringLiteral(String value)
        {
            // For example, null becomes "", and a'b becomes a''b; text with no quote comes back
            // unchanged.
            return (value ?? "").Replace("'", "''");
        }
        #endregion
    }
}
