/*
 * Turns SQL Server exceptions into localized messages for the user and the error log, and records
 * column-level change history in a set of History tables. SqlExceptionError maps an error number
 * to a message text, can show it in an SQLError dialog, and always logs it; every database method
 * below sends its SqlException there. History is written in three steps. HistoryAdd inserts the
 * parent History row and returns its identity. Each HistoryAdd* call then reads a column's current
 * value and, if it differs, appends an INSERT to the shared strHistorySqlQuery buffer.
 * HistoryInsertSqlQuery runs the whole buffer as one batch and clears it.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class ListPosts : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the user-facing text for a SqlException from its Number, optionally shows it, and
        /// writes it to the error log. The text depends on selectedLanguage: "en", "no", "de" and
        /// "fi" each have their own wording, and any other value falls through to the final else
        /// branch. An error number not listed here gets a generic connection-failure text that
        /// points to the error log. The shown code reaches only "return false", so callers get
        /// false whatever the error.
        /// </summary>
        bool SqlExceptionError(SqlException e, bool showMessage)
        {
            bool returnValue = true;

            // ProcessStop is called before any message work, so it runs even when showMessage is
            // false and nothing is displayed.
            ProcessStop();

            // errorMessage is filled by exactly one number branch below; actionName is used only
            // by the permission branches (229, 230 and 300).
            string errorMessage = "", actionName = "";
            short mainDatabaseTableCounter;

            if (e.Number == 15350)
            {

                // Every message below repeats the same language test: an exact, case-sensitive
                // match on "en", "no", "de" or "fi", otherwise the default text. A new language
                // needs a branch added to every one of these chains.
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

                // Number -2 is reported by the client library itself when a command or connection
                // waits longer than its timeout. The message therefore tells the user the server
                // did not answer in time.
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
            else if (e.Number == 229)
            {

                // For permission errors the method tries to name both the table and the operation
                // that was refused, using only the server's message text.
                int permission;
                string result = "";
                // Scans mainDatabaseTable in array order and keeps the ShowName of the first entry
                // whose Name occurs anywhere in e.Message. The match is case-sensitive and a plain
                // substring test. If one table name is contained in another, for example "Post"
                // and "PostRow", whichever comes first in the array wins. If nothing matches,
                // result stays empty.
                for (permission = 0; permission <= mainDatabaseTable.Length - 1; permission++)
                {
                    if (e.Message.Contains(mainDatabaseTable[permission].Name))
                    {
                        result = mainDatabaseTable[permission].ShowName;
                        break;
                    }
                }
                // The operation is taken from the first keyword found in the upper-cased message,
                // tested in the order SELECT, UPDATE, INSERT, DELETE. A message that mentions both
                // SELECT and DELETE is reported as a select. If none is found, actionName stays
                // empty.
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        // The verb is stored already translated, so the sentence built later only
                        // joins it with the table's display name.
                        actionName = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "hakea";
                    }
                    else
                    {
                        actionName = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "muuttaa";
                    }
                    else
                    {
                        actionName = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "lisätä";
                    }
                    else
                    {
                        actionName = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "poistaa";
                    }
                    else
                    {
                        actionName = "ta bort";
                    }
                }

                // Four cases follow from whether a verb and a table were found. Both found gives
                // verb plus table name. Only a verb gives the verb plus fixed placeholder words.
                // Only a table gives a generic "perform action for" sentence. Neither leaves
                // errorMessage empty, and the header-only text is chosen below.
                if (actionName != "" && result != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + actionName + " " + result;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + actionName + " " + result;
                    }
                }
                else if (actionName != "" && result == "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + actionName + " okänt object";
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + actionName + " okänt object";
                    }
                }
                else if (actionName == "" && result != "")
                {
                    // Reached when the table name matched but no SQL keyword appeared in the
                    // message.
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user lacks permission to perform action for " + result;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + result;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + result;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + result;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + result;
                    }
                }

                else if (actionName == "" && result != "")
                {
                    errorMessage = "";
                }

                // A non-empty detail sentence gets the "no permission" header in front of it,
                // separated by a blank line ("\r\n\r\n"). For example, with language "en", verb
                // "update" and table "Posts", the result is the header, an empty line, then "The
                // SQL user has no permission to update Posts".
                if (errorMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "No permission to the database."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "Ingen tillatelse til databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Ingen tilladelse til databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Tietokannasta ei ole lupaa."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else
                    {
                        errorMessage = "Ingen behörighet till databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                }
                else
                {
                    // When neither verb nor table could be found, the user sees only the one-line
                    // "no permission" header.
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
            else if (e.Number == 230)
            {

                // Number 230 is handled by the same table lookup, verb selection and header logic
                // as 229. A change to that logic has to be made in all three copies (229, 230 and
                // 300) to keep the texts the same.
                int permission;
                string result = "";
                for (permission = 0; permission <= mainDatabaseTable.Length - 1; permission++)
                {
                    if (e.Message.Contains(mainDatabaseTable[permission].Name))
                    {
                        result = mainDatabaseTable[permission].ShowName;
                        break;
                    }
                }
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "hakea";
                    }
                    else
                    {
                        actionName = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "muuttaa";
                    }
                    else
                    {
                        actionName = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "lisätä";
                    }
                    else
                    {
                        actionName = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "poistaa";
                    }
                    else
                    {
                        actionName = "ta bort";
                    }
                }

                if (actionName != "" && result != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + actionName + " " + result;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + actionName + " " + result;
                    }
                }
                else if (actionName != "" && result == "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + actionName + " okänt object";
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + actionName + " okänt object";
                    }
                }
                else if (actionName == "" && result != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user lacks permission to perform action for " + result;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + result;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + result;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + result;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + result;
                    }
                }

                else if (actionName == "" && result != "")
                {
                    errorMessage = "";
                }

                if (errorMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "No permission to the database."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "Ingen tillatelse til databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Ingen tilladelse til databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Tietokannasta ei ole lupaa."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else
                    {
                        errorMessage = "Ingen behörighet till databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                }
                else
                {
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
            else if (e.Number == 300)
            {

                // Number 300 repeats the 229/230 handling unchanged.
                int permission;
                string result = "";
                for (permission = 0; permission <= mainDatabaseTable.Length - 1; permission++)
                {
                    if (e.Message.Contains(mainDatabaseTable[permission].Name))
                    {
                        result = mainDatabaseTable[permission].ShowName;
                        break;
                    }
                }
                if (e.Message.ToUpper().Contains("SELECT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "hakea";
                    }
                    else
                    {
                        actionName = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "muuttaa";
                    }
                    else
                    {
                        actionName = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "lisätä";
                    }
                    else
                    {
                        actionName = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == true)
                {
                    if (selectedLanguage == "en")
                    {
                        actionName = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        actionName = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        actionName = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        actionName = "poistaa";
                    }
                    else
                    {
                        actionName = "ta bort";
                    }
                }

                if (actionName != "" && result != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + actionName + " " + result;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + actionName + " " + result;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + actionName + " " + result;
                    }
                }
                else if (actionName != "" && result == "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user has no permission to " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren har ingen tillatelse til å " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-brugeren har ingen tilladelse til å " + actionName + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole lupaa " + actionName + " okänt object";
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att " + actionName + " okänt object";
                    }
                }
                else if (actionName == "" && result != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "The SQL user lacks permission to perform action for " + result;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + result;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + result;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + result;
                    }
                    else
                    {
                        errorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + result;
                    }
                }

                else if (actionName == "" && result != "")
                {
                    errorMessage = "";
                }

                if (errorMessage != "")
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "No permission to the database."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "Ingen tillatelse til databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Ingen tilladelse til databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Tietokannasta ei ole lupaa."
                                    + "\r\n\r\n" + errorMessage;
                    }
                    else
                    {
                        errorMessage = "Ingen behörighet till databasen."
                                    + "\r\n\r\n" + errorMessage;
                    }
                }
                else
                {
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

                // Number 4064 gets a message saying the connection failed because the login was
                // refused.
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

                // Number 262 reuses the plain "no permission" header text and does no table or
                // verb lookup.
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

                // Number 2 tells the user the server could not be reached, either because the
                // connection is missing or because the connection settings are wrong.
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

                // Numbers 911 and 1038 produce identical text, telling the user to check the
                // database name in the connection settings.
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

                // Number 3201 is reported as an invalid path or file name, and the user is asked
                // to check both.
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

                // Number 15151 gets a general "lacks permission to perform the operation" text,
                // with no table lookup.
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

                // Number 8152 is reported as a text field holding more characters than allowed,
                // without saying which field.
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

                // Catch-all for every number not tested above. The text points to the error log,
                // which receives the raw number and message further down.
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


            // The dialog is shown only when the caller asks for it; the log entry below is written
            // in both cases.
            if (showMessage == true)
            {
                // The auto-scale ratios and extras are copied onto the dialog before ShowDialog,
                // so it can scale the same way this form does.
                SQLError fSQLError = new SQLError();
                fSQLError.autoScaleRatioX = autoScaleRatioX;
                fSQLError.autoScaleRatioY = autoScaleRatioY;
                fSQLError.autoScaleExtraX = autoScaleExtraX;
                fSQLError.autoScaleExtraY = autoScaleExtraY;

                // The label shows the friendly localized text and the text box shows the raw
                // "number: message" from the server, so both are visible.
                fSQLError.labelMessage1.Text = errorMessage;
                fSQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // ShowDialog is modal, so the method does not go on to log and return until the
                // user closes the dialog.
                fSQLError.ShowDialog();

            }

            // The log entry is stamped with the time of logging and stores the friendly text and
            // the raw "number: message" pair, for example "229: The SELECT permission was denied
            // ...".
            DateTime dateTimeTemp = DateTime.Now;
            SaveErrorLogEntry(dateTimeTemp, errorMessage, e.Number + ": " + e.Message);

            return false;

        }

        /// <summary>
        /// Shorthand for the usual case, which shows the dialog. All catch blocks in this file use
        /// it.
        /// </summary>
        bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        /// <summary>
        /// Inserts one parent row into History for the given table and row ID and returns the new
        /// row's identity as a string. That ID is passed to the HistoryAdd* methods so their detail
        /// rows point to this parent. It returns an empty string when the insert fails with a
        /// SqlException or the batch returns no row.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            SqlConnection databaseConnection = new SqlConnection();
            // Each history method opens its own connection from
            // ConnectToDatabase(databaseConnection2) and closes it in its finally block. No
            // connection is shared between calls.
            SqlConnection connectionDb = ConnectToDatabase(databaseConnection2);
            SqlCommand commandDb;

            SqlDataReader readerReadRecords;
            String sql, sqlExpression, logString;
            string historyID = "";
            try
            {

                commandDb = new SqlCommand();
                commandDb.Connection = connectionDb;
                commandDb.CommandType = CommandType.Text;
                logString = "";
                sql = "";
                // Insert and "select @@identity" go in one batch on one connection, so the
                // identity read back is the one this session just created. Active is written as
                // the literal 'True'. The other four values are parameters.
                sql = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('"
                + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                // The SQL text has no {0} placeholder, so string.Format returns it unchanged, and
                // this.Name is not used here.
                commandDb.CommandText = string.Format(sql, this.Name);
                // Null arguments are replaced by empty strings, so AddWithValue always receives a
                // string rather than null.
                commandDb.Parameters.AddWithValue("@TableName", tableName ?? "");
                commandDb.Parameters.AddWithValue("@TableID", tableID ?? "");
                // DateCreated is the caller's dateTime after ConvertToSqlDateTime; UserCreated is
                // the logged-in user's name, or empty if that is null.
                commandDb.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                commandDb.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                connectionDb.Open();

                readerReadRecords = commandDb.ExecuteReader();


                // The identity column is named IdentityNo8 in the SELECT and is read back by that
                // name. ToString turns the numeric identity into the string ID the caller passes
                // on.
                if (readerReadRecords.HasRows)
                {

                    readerReadRecords.Read();
                    historyID = readerReadRecords["IdentityNo8"].ToString();
                }
            }
            catch (SqlException e)
            {
                // The dialog is shown and the error logged, then an empty ID is returned. A caller
                // that goes on with "" would queue detail rows that have no parent.
                SqlExceptionError(e);
                string dummy = "";
                return dummy;
            }
            finally
            {
                // Close in finally runs after both the normal path and the catch's early return,
                // and also closes the open reader.
                connectionDb.Close();
            }
            return historyID;

        }



        /// <summary>
        /// Queues a history row for a numeric (float) column when its stored value differs from
        /// compareValue. It reads the column's current value for the row, compares numerically, and
        /// on a difference appends an INSERT into HistoryFloat to strHistorySqlQuery. Nothing is
        /// written to the database here. It returns true only when an entry was queued. The saved
        /// value is the one read from the database, so the call has to happen before the row is
        /// updated; otherwise both sides match and nothing is recorded.
        /// </summary>
        bool HistoryAddFloat(string historyID, DateTime dateTime, String tableName, String tableID, String columnName, string compareValue)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connectionDb = ConnectToDatabase(databaseConnection2);
            SqlCommand commandDb;
            String sql, sqlExpression, logString;
            SqlDataReader readerReadRecords;
            string value;

            value = "";
            try
            {

                commandDb = new SqlCommand();
                commandDb.Connection = connectionDb;
                commandDb.CommandType = CommandType.Text;
                logString = "";
                sql = "";
                // Table and column names are put directly into the SQL text; only the ID is a
                // parameter. The key column is always tableName plus "ID". For example, tableName
                // "Posts" and columnName "Amount" give "SELECT Amount FROM Posts WHERE PostsID =
                // @TableID".
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                commandDb.CommandText = string.Format(sql, this.Name);
                commandDb.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionDb.Open();

                readerReadRecords = commandDb.ExecuteReader();


                // With no matching row, value stays empty, and that empty string goes into the
                // comparison below.
                if (readerReadRecords.HasRows)
                {

                    readerReadRecords.Read();
                    value = readerReadRecords[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                // A read failure is reported and the method returns false, so nothing is queued
                // for this column.
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connectionDb.Close();
            }


            // Commas on both sides are turned into dots before GetDoubleFromString, so "12,5" from
            // one source and "12.5" from the other go through the same conversion. Equal values
            // mean there is nothing to record.
            if (GetDoubleFromString(value.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {

                return false;
            }



            // Entries are joined with " ; " so HistoryInsertSqlQuery can send them all as one
            // multi-statement batch. The first entry gets no leading separator.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // historyID and columnName are quoted as string literals. The value is stored with a
            // dot decimal separator no matter what the read text used.
            strHistorySqlQuery = strHistorySqlQuery
                                            + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                                            + "True', '"
                                            + historyID + "', '"
                                            + columnName + "', '"
                                            + value.Replace(",", ".") + "')";
            return true;

        }


        /// <summary>
        /// Same read-compare-queue flow as HistoryAddFloat, for integer columns written to
        /// HistoryInt. It returns true only when an entry was appended to strHistorySqlQuery.
        /// </summary>
        bool HistoryAddInt(string historyID, DateTime dateTime, String tableName, String tableID, String columnName, string compareValue)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connectionDb = ConnectToDatabase(databaseConnection2);
            SqlCommand commandDb;
            String sql;
            SqlDataReader readerReadRecords;
            string value;

            value = "";
            try
            {

                commandDb = new SqlCommand();
                commandDb.Connection = connectionDb;
                commandDb.CommandType = CommandType.Text;
                sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                commandDb.CommandText = string.Format(sql, this.Name);
                commandDb.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionDb.Open();

                readerReadRecords = commandDb.ExecuteReader();


                if (readerReadRecords.HasRows)
                {

                    readerReadRecords.Read();
                    value = readerReadRecords[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connectionDb.Close();
            }

            // The comparison is on text: compareValue is trimmed but the value read is not. A
            // stored 5 and a compareValue of " 5 " count as equal and nothing is queued. With no
            // matching row, value is "", and an empty compareValue also counts as equal.
            if (value == compareValue.Trim())
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The integer is stored as the exact text read from the database.
            strHistorySqlQuery = strHistorySqlQuery
                                            + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                                            + "True', '"
                                            + historyID + "', '"
                                            + columnName + "', '"
                                            + value + "')";
            return true;


        }



        /// <summary>
        /// Same read-compare-queue flow for date columns, written to HistoryDate. Unlike the
        /// others, it returns false without queuing when the stored value is NULL.
        /// </summary>
        bool HistoryAddDate(string historyID, DateTime dateTime, String tableName, String tableID, String columnName, DateTime compareValue)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connectionDb = ConnectToDatabase(databaseConnection2);
            SqlCommand commandDb;
            String sql;
            DateTime dateTime2;
            SqlDataReader readerReadRecords;

            // dateTime2 starts as the current time and keeps that value only if the SELECT returns
            // no row.
            dateTime2 = DateTime.Now;

            try
            {

                commandDb = new SqlCommand();
                commandDb.Connection = connectionDb;
                commandDb.CommandType = CommandType.Text;
                sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                commandDb.CommandText = string.Format(sql, this.Name);
                commandDb.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionDb.Open();

                readerReadRecords = commandDb.ExecuteReader();


                if (readerReadRecords.HasRows)
                {

                    readerReadRecords.Read();
                    // A NULL date returns from inside the try block. The finally block still
                    // closes the connection.
                    if (readerReadRecords[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    // The value is turned into text and parsed back with Convert.ToDateTime, so
                    // both steps use the current culture's date format.
                    dateTime2 = Convert.ToDateTime(readerReadRecords[columnName].ToString());
                }

            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connectionDb.Close();
            }

            // Equality covers the full DateTime including the time of day, so the same date with a
            // different time is queued as a change.
            if (dateTime2 == compareValue)
            {
                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // ConvertToSqlDate produces the text placed between the quotes for the Value column.
            strHistorySqlQuery = strHistorySqlQuery
                                            + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                                            + "True', '"
                                            + historyID + "', '"
                                            + columnName + "', '"
                                            + ConvertToSqlDate(dateTime2) + "')";

            return true;

        }






        /// <summary>
        /// Same read-compare-queue flow for text columns. The value is written to one of several
        /// HistoryNvarchar tables, chosen by the old value's length. It returns true only when an
        /// entry was appended to strHistorySqlQuery.
        /// </summary>
        bool HistoryAddNvarchar(string historyID, DateTime dateTime, String tableName, String tableID, String columnName, string compareValue)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connectionDb = ConnectToDatabase(databaseConnection2);
            SqlCommand commandDb;
            String sql;
            string value, historyNvarchar;
            SqlDataReader readerReadRecords;

            value = "";
            historyNvarchar = "";
            try
            {

                commandDb = new SqlCommand();
                commandDb.Connection = connectionDb;
                commandDb.CommandType = CommandType.Text;
                sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                commandDb.CommandText = string.Format(sql, this.Name);
                commandDb.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionDb.Open();

                readerReadRecords = commandDb.ExecuteReader();


                if (readerReadRecords.HasRows)
                {

                    readerReadRecords.Read();
                    value = readerReadRecords[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connectionDb.Close();
            }


            // The comparison is exact and case-sensitive, so a change that only alters letter case
            // or trailing spaces is still recorded.
            if (value == compareValue)
            {

                return false;
            }

            // The length of the old value picks the target table. 2000 or more goes to
            // HistoryNvarchar4000, 300–1999 to HistoryNvarchar2000, 100–299 to HistoryNvarchar300,
            // 30–99 to HistoryNvarchar100 and 1–29 to HistoryNvarchar30. For example, a
            // 150-character value goes to HistoryNvarchar300.
            if (value.Length >= 2000)
            {
                historyNvarchar = "HistoryNvarchar4000";
            }
            else if (value.Length >= 300)
            {
                historyNvarchar = "HistoryNvarchar2000";
            }
            else if (value.Length >= 100)
            {
                historyNvarchar = "HistoryNvarchar300";
            }
            else if (value.Length >= 30)
            {
                historyNvarchar = "HistoryNvarchar100";
            }
            else if (value.Length >= 1)
            {
                historyNvarchar = "HistoryNvarchar30";
            }
            else
            {
                // An empty old value, such as from an empty column, a NULL or a missing row, goes
                // to HistoryNvarchar0.
                if (value.Length == 0)
                {
                    historyNvarchar = "HistoryNvarchar0";

                }
                else
                {

                    return false;
                }
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The N prefix makes the literal Unicode. Doubling single quotes keeps an apostrophe
            // in the text from ending the SQL literal. Doubling braces is needed because
            // HistoryInsertSqlQuery passes the whole buffer through string.Format, which turns
            // "{{" and "}}" back into single braces. Without it, a value like "a{b}" would break
            // the format call.
            strHistorySqlQuery = strHistorySqlQuery
                                            + "INSERT INTO [" + historyNvarchar + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                                            + "True', '"
                                            + historyID + "', '"
                                            + columnName + "', N'"
                                            + value.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";




            return true;

        }




        /// <summary>
        /// Same read-compare-queue flow for bit columns, written to HistoryBoolean. It returns true
        /// only when an entry was appended to strHistorySqlQuery.
        /// </summary>
        bool HistoryAddBoolean(string historyID, DateTime dateTime, String tableName, String tableID, String columnName, bool compareValue)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connectionDb = ConnectToDatabase(databaseConnection2);
            SqlCommand commandDb;
            String sql;
            SqlDataReader readerReadRecords;
            String value = "";

            try
            {

                commandDb = new SqlCommand();
                commandDb.Connection = connectionDb;
                commandDb.CommandType = CommandType.Text;
                sql = "";
                sql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                commandDb.CommandText = string.Format(sql, this.Name);
                commandDb.Parameters.AddWithValue("@TableID", tableID ?? "");

                connectionDb.Open();

                readerReadRecords = commandDb.ExecuteReader();


                // A NULL column reads back as an empty string through ToString, the same as when
                // no row matches.
                if (readerReadRecords.HasRows)
                {

                    readerReadRecords.Read();
                    value = readerReadRecords[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                connectionDb.Close();
            }

            // An empty value stops the method before Convert.ToBoolean, which could not parse it.
            // Otherwise the stored text, such as "True" or "False", is parsed and compared with
            // compareValue.
            if (value == "" || Convert.ToBoolean(value) == compareValue)
            {

                return false;
            }

            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            // The boolean is stored as the text read from the database, not as a converted 0 or 1.
            strHistorySqlQuery = strHistorySqlQuery
                                            + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('"
                                            + "True', '"
                                            + historyID + "', '"
                                            + columnName + "', '"
                                            + value + "')";


            return true;

        }




        /// <summary>
        /// Runs every entry queued by the HistoryAdd* methods as one batch, then empties the
        /// buffer. It returns false when the buffer holds only whitespace (nothing to write) or
        /// when the batch fails. Call it after all HistoryAdd* calls for one History row, because
        /// those methods only add to the buffer.
        /// </summary>
        bool HistoryInsertSqlQuery()
        {
            // An empty buffer means no column changed, so no connection is opened.
            if (strHistorySqlQuery.Trim() == "")
            {

                return false;
            }

            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connectionDb = ConnectToDatabase(databaseConnection2);
            SqlCommand commandDb;
            try
            {


                commandDb = new SqlCommand();
                commandDb.Connection = connectionDb;
                commandDb.CommandType = CommandType.Text;
                // string.Format runs over the full buffer. Doubled braces in text values collapse
                // back to single braces here. Any single brace left in the buffer would make
                // Format throw a FormatException, which this method does not catch.
                commandDb.CommandText = string.Format(strHistorySqlQuery, this.Name);

                connectionDb.Open();

                // The statements go to the server as one command. The affected-row count is
                // returned but not checked.
                int NrOfRowsAffected = commandDb.ExecuteNonQuery();

            }
            catch (SqlException e)
            {
                // On failure the error is shown and logged and false is returned. The finally
                // block still clears the buffer, so the queued entries are lost, not retried.
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                // Clearing in finally means the next history sequence always starts with an empty
                // buffer, whether this batch succeeded or failed.
                strHistorySqlQuery = "";
                connectionDb.Close();
            }
            return true;

        }



    }
}
