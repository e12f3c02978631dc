/*
 * Turns SqlException errors into user-facing messages in the selected language and records
 * column-level change history for database rows. SqlExceptionError picks text from the error
 * number and selectedLanguage, can show it in an SQLError dialog, always writes a log entry, and
 * always returns false; every database method here sends its SqlException through it. History is
 * written in three steps: HistoryAdd inserts a History row and returns its identity, each
 * HistoryAdd<Type> call queues an INSERT of a column's old value into the shared
 * strHistorySqlQuery buffer when that value differs from the new one, and HistoryInsertSqlQuery
 * runs the buffer as one batch and empties it.
 */
namespace Ekonomi {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.SqlClient;
    using System.Resources;
    using System.Runtime.InteropServices;
    
    
    public partial class EmailCompanyAddress : System.Windows.Forms.Form {
        
        /// <summary>
        /// Builds a message for the exception, optionally shows it, logs it and returns false. Each
        /// error number has its own branch, and inside each branch an if/else chain picks the text
        /// for selectedLanguage. Only "en", "no", "de" and "fi" are tested, with exact,
        /// case-sensitive string equality, so any other value (including "EN" or an empty string)
        /// gets the text in the final else. Callers can write "return SqlExceptionError(ex);" in a
        /// method that returns bool, because the result is always false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage) {
            // Starts empty. The error-number branches always assign it. Only the permission branch
            // can still leave it empty after its lookups, and that case is handled below before
            // anything is shown.
            string strErrorMessage;
            // Filled only in the permission branch, from the ShowName of the first table whose
            // Name appears in the exception text.
            string strTableName = "";
            // Set only in the permission branch: the verb found in the exception text, translated
            // into the selected language, or empty when no verb is found.
            string strCommand;
            // Created only when the caller asks for the message to be shown. The log entry at the
            // end does not depend on it.
            SQLError sqlError;
            strErrorMessage = "";
            // ProcessStop is called before any message is built or any dialog is opened, so it
            // runs on every path through this method, whether or not a message is shown.
            ProcessStop();
            // This test comes first in a nested if/else chain on e.Number, so each exception gets
            // exactly one branch. The chain stops at the first number that matches, and the final
            // else inside it serves every number not listed.
            if ((e.Number == 15350)) {
                if ((selectedLanguage == "en")) {
                    strErrorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else {
                    if ((selectedLanguage == "no")) {
                        strErrorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                    }
                    else {
                        if ((selectedLanguage == "de")) {
                            strErrorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                        }
                        else {
                            if ((selectedLanguage == "fi")) {
                                strErrorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                            }
                            else {
                                // This final else of each language chain serves every
                                // selectedLanguage value that is not one of the four tested codes.
                                strErrorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                            }
                        }
                    }
                }
            }
            else {
                // This number is checked before the permission test below, so an exception with
                // this number always gets the timeout text and never the table-specific permission
                // text.
                if ((e.Number == -2)) {
                    // SQL Server did not respond within the timeout period.
                    if ((selectedLanguage == "en")) {
                        strErrorMessage = "SQL Server did not respond within the specified time.";
                    }
                    else {
                        if ((selectedLanguage == "no")) {
                            strErrorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
                        }
                        else {
                            if ((selectedLanguage == "de")) {
                                strErrorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
                            }
                            else {
                                if ((selectedLanguage == "fi")) {
                                    strErrorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                                }
                                else {
                                    strErrorMessage = "SQL Server svarade inte inom angiven tid.";
                                }
                            }
                        }
                    }
                }
                else {
                    // Numbers 229, 230 and 300 skip this whole block and go to the else branch at
                    // the bottom, which reads the exception text to find which table and which
                    // verb were refused. Every other number continues down the chain of
                    // single-number tests inside this block.
                    if ((((e.Number != 229) 
                                && (e.Number != 230)) 
                                && (e.Number != 300))) {
                        // Gets the login-denied text. The wording contains no detail from
                        // e.Message; the raw text is still shown in the dialog's text box and
                        // written to the log.
                        if ((e.Number == 4064)) {
                            if ((selectedLanguage == "en")) {
                                strErrorMessage = "Could not connect to database because login was denied.";
                            }
                            else {
                                if ((selectedLanguage == "no")) {
                                    strErrorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                                }
                                else {
                                    if ((selectedLanguage == "de")) {
                                        strErrorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                                    }
                                    else {
                                        if ((selectedLanguage == "fi")) {
                                            strErrorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                                        }
                                        else {
                                            strErrorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            // Gets the same short "no permission" text that the permission branch
                            // uses as its heading. It is used as it stands, with no table or verb
                            // added, because this number does not go through the exception-text
                            // analysis.
                            if ((e.Number == 262)) {
                                if ((selectedLanguage == "en")) {
                                    strErrorMessage = "No permission to the database.";
                                }
                                else {
                                    if ((selectedLanguage == "no")) {
                                        strErrorMessage = "Ingen tillatelse til databasen.";
                                    }
                                    else {
                                        if ((selectedLanguage == "de")) {
                                            strErrorMessage = "Ingen tilladelse til databasen.";
                                        }
                                        else {
                                            if ((selectedLanguage == "fi")) {
                                                strErrorMessage = "Tietokannasta ei ole lupaa.";
                                            }
                                            else {
                                                strErrorMessage = "Ingen behörighet till databasen.";
                                            }
                                        }
                                    }
                                }
                            }
                            else {
                                // Gets the "server not available" text, which asks the user to
                                // check the connection or the connection settings.
                                if ((e.Number == 2)) {
                                    if ((selectedLanguage == "en")) {
                                        strErrorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                                    }
                                    else {
                                        if ((selectedLanguage == "no")) {
                                            strErrorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                                        }
                                        else {
                                            if ((selectedLanguage == "de")) {
                                                strErrorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                                            }
                                            else {
                                                if ((selectedLanguage == "fi")) {
                                                    strErrorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                                                }
                                                else {
                                                    strErrorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                                                }
                                            }
                                        }
                                    }
                                }
                                else {
                                    // This number and the next one (1038) produce word-for-word
                                    // the same message in every language. If the wording changes,
                                    // both branches must be edited together.
                                    if ((e.Number == 911)) {
                                        if ((selectedLanguage == "en")) {
                                            strErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                                        }
                                        else {
                                            if ((selectedLanguage == "no")) {
                                                strErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                                            }
                                            else {
                                                if ((selectedLanguage == "de")) {
                                                    strErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                                                }
                                                else {
                                                    if ((selectedLanguage == "fi")) {
                                                        strErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                                                    }
                                                    else {
                                                        strErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        // Duplicates the message of the previous branch. Keep the
                                        // two in step when editing translations.
                                        if ((e.Number == 1038)) {
                                            if ((selectedLanguage == "en")) {
                                                strErrorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                                            }
                                            else {
                                                if ((selectedLanguage == "no")) {
                                                    strErrorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                                                }
                                                else {
                                                    if ((selectedLanguage == "de")) {
                                                        strErrorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                                                    }
                                                    else {
                                                        if ((selectedLanguage == "fi")) {
                                                            strErrorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                                                        }
                                                        else {
                                                            strErrorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else {
                                            // Gets the invalid path or filename text. The message
                                            // does not name the path; the raw exception text in
                                            // the dialog and the log carries it.
                                            if ((e.Number == 3201)) {
                                                if ((selectedLanguage == "en")) {
                                                    strErrorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                                                }
                                                else {
                                                    if ((selectedLanguage == "no")) {
                                                        strErrorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                                                    }
                                                    else {
                                                        if ((selectedLanguage == "de")) {
                                                            strErrorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                                                        }
                                                        else {
                                                            if ((selectedLanguage == "fi")) {
                                                                strErrorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                                                            }
                                                            else {
                                                                strErrorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else {
                                                // Gets a general "lacks permission" text with no
                                                // table or verb, unlike the permission branch, which
                                                // builds a sentence from the exception text.
                                                if ((e.Number == 15151)) {
                                                    if ((selectedLanguage == "en")) {
                                                        strErrorMessage = "The SQL user lacks permission to perform the operation.";
                                                    }
                                                    else {
                                                        if ((selectedLanguage == "no")) {
                                                            strErrorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                                                        }
                                                        else {
                                                            if ((selectedLanguage == "de")) {
                                                                strErrorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                                                            }
                                                            else {
                                                                if ((selectedLanguage == "fi")) {
                                                                    strErrorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                                                                }
                                                                else {
                                                                    strErrorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else {
                                                    if ((e.Number == 8152)) {
                                                        // String or binary data would be truncated.
                                                        if ((selectedLanguage == "en")) {
                                                            strErrorMessage = "A text field contains more characters than the allowed number of characters.";
                                                        }
                                                        else {
                                                            if ((selectedLanguage == "no")) {
                                                                strErrorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                                                            }
                                                            else {
                                                                if ((selectedLanguage == "de")) {
                                                                    strErrorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                                                                }
                                                                else {
                                                                    if ((selectedLanguage == "fi")) {
                                                                        strErrorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                                                                    }
                                                                    else {
                                                                        strErrorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else {
                                                        // Fallback for every number not listed above. The
                                                        // text refers the user to the error log, which
                                                        // SaveErrorLogEntry writes at the end of this method
                                                        // with the raw number and message.
                                                        if ((selectedLanguage == "en")) {
                                                            strErrorMessage = "An error occurred while connecting to the database. See the error log for more information.";
                                                        }
                                                        else {
                                                            if ((selectedLanguage == "no")) {
                                                                strErrorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                                                            }
                                                            else {
                                                                if ((selectedLanguage == "de")) {
                                                                    strErrorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                                                                }
                                                                else {
                                                                    if ((selectedLanguage == "fi")) {
                                                                        strErrorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                                                                    }
                                                                    else {
                                                                        strErrorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else {
                        // Permission branch. Both parts are reset to empty because the combination
                        // logic below uses an empty string to mean "not found".
                        strCommand = "";
                        strTableName = "";
                        // Scans mainDatabaseTable in array order with a short index and stops at
                        // the first match. If no table matches, strTableName stays empty.
                        for (short i = 0; (i < mainDatabaseTable.Length); i = ((short)((i + 1)))) {
                            // Plain, case-sensitive substring match on the raw exception text. A
                            // Name that is part of a longer word in the message also matches, and
                            // when several names match, the earliest entry in the array wins.
                            if (e.Message.Contains(mainDatabaseTable[i].Name)) {
                                // The display name (ShowName) is used in the message instead of
                                // the database Name the match was made on.
                                strTableName = mainDatabaseTable[i].ShowName;
                                break;
                            }

                        }

                        // The verbs are tested on the upper-cased text in the order SELECT,
                        // UPDATE, INSERT, DELETE, and only the first one found is used. A message
                        // containing both SELECT and DELETE therefore produces the select verb.
                        if (e.Message.ToUpper().Contains("SELECT")) {
                            if ((selectedLanguage == "en")) {
                                strCommand = "select";
                            }
                            else {
                                if ((selectedLanguage == "no")) {
                                    strCommand = "hente";
                                }
                                else {
                                    if ((selectedLanguage == "de")) {
                                        strCommand = "hente";
                                    }
                                    else {
                                        if ((selectedLanguage == "fi")) {
                                            strCommand = "hakea";
                                        }
                                        else {
                                            strCommand = "hämta";
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            // Reached only when SELECT is absent from the upper-cased exception
                            // text.
                            if (e.Message.ToUpper().Contains("UPDATE")) {
                                if ((selectedLanguage == "en")) {
                                    strCommand = "update";
                                }
                                else {
                                    if ((selectedLanguage == "no")) {
                                        strCommand = "endre";
                                    }
                                    else {
                                        if ((selectedLanguage == "de")) {
                                            strCommand = "ændre";
                                        }
                                        else {
                                            if ((selectedLanguage == "fi")) {
                                                strCommand = "muuttaa";
                                            }
                                            else {
                                                strCommand = "ändra";
                                            }
                                        }
                                    }
                                }
                            }
                            else {
                                // Reached only when neither SELECT nor UPDATE appears in the
                                // exception text.
                                if (e.Message.ToUpper().Contains("INSERT")) {
                                    if ((selectedLanguage == "en")) {
                                        strCommand = "insert";
                                    }
                                    else {
                                        if ((selectedLanguage == "no")) {
                                            strCommand = "sette inn";
                                        }
                                        else {
                                            if ((selectedLanguage == "de")) {
                                                strCommand = "indsætte";
                                            }
                                            else {
                                                if ((selectedLanguage == "fi")) {
                                                    strCommand = "lisätä";
                                                }
                                                else {
                                                    strCommand = "sätta in";
                                                }
                                            }
                                        }
                                    }
                                }
                                else {
                                    // Last verb tested. If DELETE is also absent, strCommand stays
                                    // empty and the message is built from the table name alone, or
                                    // falls back to the plain heading.
                                    if (e.Message.ToUpper().Contains("DELETE")) {
                                        if ((selectedLanguage == "en")) {
                                            strCommand = "delete";
                                        }
                                        else {
                                            if ((selectedLanguage == "no")) {
                                                strCommand = "slette";
                                            }
                                            else {
                                                if ((selectedLanguage == "de")) {
                                                    strCommand = "slette";
                                                }
                                                else {
                                                    if ((selectedLanguage == "fi")) {
                                                        strCommand = "poistaa";
                                                    }
                                                    else {
                                                        strCommand = "ta bort";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }

                        // Combines what was found, four cases in all: verb and table give "no
                        // permission to <verb> <table>"; verb only gives the verb followed by a
                        // fixed suffix in place of the table; table only gives "perform action for
                        // <table>"; neither leaves strErrorMessage empty. For example, with
                        // selectedLanguage "en", an exception text containing "select" and the
                        // Name of a table whose ShowName is Invoices gives "The SQL user has no
                        // permission to select Invoices".
                        if (((strCommand != "") 
                                    && (strTableName != ""))) {
                            if ((selectedLanguage == "en")) {
                                strErrorMessage = (("The SQL user has no permission to " + strCommand) 
                                            + (" " + strTableName));
                            }
                            else {
                                if ((selectedLanguage == "no")) {
                                    strErrorMessage = (("SQL-brukeren har ingen tillatelse til å " + strCommand) 
                                                + (" " + strTableName));
                                }
                                else {
                                    if ((selectedLanguage == "de")) {
                                        strErrorMessage = (("SQL-brugeren har ingen tilladelse til å " + strCommand) 
                                                    + (" " + strTableName));
                                    }
                                    else {
                                        if ((selectedLanguage == "fi")) {
                                            strErrorMessage = (("SQL-käyttäjälle ei ole lupaa " + strCommand) 
                                                        + (" " + strTableName));
                                        }
                                        else {
                                            strErrorMessage = (("SQL användaren saknar behörighet att " + strCommand) 
                                                        + (" " + strTableName));
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            // The verb is known but no table Name was found in the exception text.
                            // The same fixed suffix is appended in every language branch.
                            if (((strCommand != "") 
                                        && (strTableName == ""))) {
                                if ((selectedLanguage == "en")) {
                                    strErrorMessage = (("The SQL user has no permission to " + strCommand) 
                                                + " okänt object");
                                }
                                else {
                                    if ((selectedLanguage == "no")) {
                                        strErrorMessage = (("SQL-brukeren har ingen tillatelse til å " + strCommand) 
                                                    + " okänt object");
                                    }
                                    else {
                                        if ((selectedLanguage == "de")) {
                                            strErrorMessage = (("SQL-brugeren har ingen tilladelse til å " + strCommand) 
                                                        + " okänt object");
                                        }
                                        else {
                                            if ((selectedLanguage == "fi")) {
                                                strErrorMessage = (("SQL-käyttäjälle ei ole lupaa " + strCommand) 
                                                            + " okänt object");
                                            }
                                            else {
                                                strErrorMessage = (("SQL användaren saknar behörighet att " + strCommand) 
                                                            + " okänt object");
                                            }
                                        }
                                    }
                                }
                            }
                            else {
                                // The table is known but none of the four verbs appears, so a
                                // general "perform action" sentence naming the table is used.
                                if (((strCommand == "") 
                                            && (strTableName != ""))) {
                                    if ((selectedLanguage == "en")) {
                                        strErrorMessage = ("The SQL user lacks permission to perform action for " + strTableName);
                                    }
                                    else {
                                        if ((selectedLanguage == "no")) {
                                            strErrorMessage = ("SQL-brukeren mangler tillatelse til å utføre handling for " + strTableName);
                                        }
                                        else {
                                            if ((selectedLanguage == "de")) {
                                                strErrorMessage = ("SQL-bruger mangler tilladelse til at udføre handling for " + strTableName);
                                            }
                                            else {
                                                if ((selectedLanguage == "fi")) {
                                                    strErrorMessage = ("SQL-käyttäjälle ei ole oikeutta toimia: " + strTableName);
                                                }
                                                else {
                                                    strErrorMessage = ("SQL användaren saknar behörighet att utföra åtgärd för " + strTableName);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // When a detail sentence was built, the short "no permission" heading is
                        // put in front of it, followed by a blank line (two CR LF pairs). With
                        // "en" the result reads "No permission to the database.", an empty line,
                        // then the detail sentence.
                        if ((strErrorMessage != "")) {
                            if ((selectedLanguage == "en")) {
                                strErrorMessage = ("No permission to the database.\r\n" 
                                            + ("\r\n" 
                                            + strErrorMessage));
                            }
                            else {
                                if ((selectedLanguage == "no")) {
                                    strErrorMessage = ("Ingen tillatelse til databasen.\r\n" 
                                                + ("\r\n" 
                                                + strErrorMessage));
                                }
                                else {
                                    if ((selectedLanguage == "de")) {
                                        strErrorMessage = ("Ingen tilladelse til databasen.\r\n" 
                                                    + ("\r\n" 
                                                    + strErrorMessage));
                                    }
                                    else {
                                        if ((selectedLanguage == "fi")) {
                                            strErrorMessage = ("Tietokannasta ei ole lupaa.\r\n" 
                                                        + ("\r\n" 
                                                        + strErrorMessage));
                                        }
                                        else {
                                            strErrorMessage = ("Ingen behörighet till databasen.\r\n" 
                                                        + ("\r\n" 
                                                        + strErrorMessage));
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            // Neither a verb nor a table was found, so only the heading is used.
                            // This keeps the message from being empty in the dialog and the log.
                            if ((selectedLanguage == "en")) {
                                strErrorMessage = "No permission to the database.";
                            }
                            else {
                                if ((selectedLanguage == "no")) {
                                    strErrorMessage = "Ingen tillatelse til databasen.";
                                }
                                else {
                                    if ((selectedLanguage == "de")) {
                                        strErrorMessage = "Ingen tilladelse til databasen.";
                                    }
                                    else {
                                        if ((selectedLanguage == "fi")) {
                                            strErrorMessage = "Tietokannasta ei ole lupaa.";
                                        }
                                        else {
                                            strErrorMessage = "Ingen behörighet till databasen.";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // When showMessage is false, nothing is shown, but the log entry below is still
            // written and false is still returned.
            if ((showMessage == true)) {
                sqlError = new SQLError();
                // The four scaling values are copied from this form to the dialog before it is
                // shown, so the dialog is scaled the same way as the form that opened it.
                sqlError.autoScaleRatioX = autoScaleRatioX;
                sqlError.autoScaleRatioY = autoScaleRatioY;
                sqlError.autoScaleExtraX = autoScaleExtraX;
                sqlError.autoScaleExtraY = autoScaleExtraY;
                // The translated text goes to the label. The raw details go to the text box as
                // "<number>: <message>", so the user can still see the original server error.
                sqlError.labelMessage1.Text = strErrorMessage;
                int id = e.Number;
                sqlError.textBoxMessage.Text = (id.ToString() + (": " + e.Message));
                // ShowDialog is modal: this method, and so the caller's catch block, waits here
                // until the user closes the dialog, and only then is the log entry written.
                sqlError.ShowDialog();
            }

            System.DateTime now = System.DateTime.Now;
            // Every handled exception is logged with the current local time, the translated text
            // and the raw "<number>: <message>" string, whatever showMessage was.
            SaveErrorLogEntry(now, strErrorMessage, (e.Number + (": " + e.Message)));
            // Always false, so a caller can return this result directly to report the failure.
            return false;
        }
        
        /// <summary>
        /// Overload that always shows the dialog. All history methods below use it, so a database
        /// error during history writing interrupts the user with a modal message.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e) {
            return SqlExceptionError(e, true);
        }
        
        /// <summary>
        /// Inserts one History row for tableName and tableID, created now by the logged-in user,
        /// and returns its identity as a string. The returned id is meant to be passed as historyID
        /// to the HistoryAdd&lt;Type&gt; methods. It returns an empty string when the insert fails
        /// or no identity row comes back, so callers should check for "" before queuing column
        /// history.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID) {
            string strID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            // The SqlConnection created on the previous line is replaced right away by the one
            // ConnectToDatabase returns for databaseConnection2. All history methods use this same
            // connection setting.
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection1;
            cmd.CommandType = System.Data.CommandType.Text;
            string strSQL = "";
            // Active is written as the literal 'True'; the other four values are parameters. The
            // second statement in the same batch returns the new row's identity under the alias
            // IdentityNo8, which the reader reads below.
            strSQL = ("INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated]" +
                ",[UserCreated]) VALUES(\'" 
                        + "True\', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8");
            // Null arguments become empty strings, because AddWithValue with a null value would
            // not send the parameter. The same rule is applied to the date text and the user name.
            cmd.Parameters.AddWithValue("@TableName", (tableName ?? ""));
            cmd.Parameters.AddWithValue("@TableID", (tableID ?? ""));
            // The DateTime is sent as the text that ConvertToSqlDateTime produces, not as a
            // DateTime parameter, so the server converts that string into the column's type.
            cmd.Parameters.AddWithValue("@DateCreated", (ConvertToSqlDateTime(dateTime) ?? ""));
            cmd.Parameters.AddWithValue("@UserCreated", (loggedInUser.UserName ?? ""));
            // The SQL text holds no {n} placeholders, so string.Format returns it unchanged and
            // this.Name is not used.
            cmd.CommandText = string.Format(strSQL, this.Name);
            
            try {
                sqlConnection1.Open();
                // ExecuteReader runs both statements. The INSERT returns no rows, so the reader
                // lands on the result of the identity SELECT.
                SqlDataReader myReader = cmd.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    strID = myReader["IdentityNo8"].ToString();
                }


                // strID is still empty if the reader had no row. Returning from inside try still
                // runs the finally block that closes the connection.
                return strID;
            }
            catch (SqlException ex) {
                // The error is shown and logged, then an empty id is returned, which callers must
                // treat as "no History row was created".
                SqlExceptionError(ex);
                return "";
            }
            finally {
                // Runs on every exit path, including both returns above, so the connection is
                // never left open by this method.
                sqlConnection1.Close();
            }
        }
        
        /// <summary>
        /// Queues a HistoryFloat row with the column's current stored value when that value differs
        /// numerically from compareValue, and returns true only when a row was queued. It reads the
        /// value already stored in the database, so it must be called before the new value is
        /// saved; otherwise both values are equal and nothing is recorded. Nothing is written here:
        /// the INSERT is only appended to strHistorySqlQuery, and HistoryInsertSqlQuery must run
        /// afterwards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddFloat(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection1;
            cmd.CommandType = System.Data.CommandType.Text;
            string strSQL = "";
            string strOldValue = "";
            // Column and table names are put straight into the text, and the key column is taken
            // to be the table name followed by "ID". For example, tableName "Invoice", columnName
            // "Amount" and tableID "17" give "SELECT Amount FROM Invoice WHERE InvoiceID =
            // @TableID" with @TableID = "17". All HistoryAdd<Type> methods build their query this
            // way.
            strSQL = ((("SELECT " + (columnName + " FROM ")) 
                        + (tableName + " WHERE ")) 
                        + (tableName + "ID = @TableID"));
            cmd.Parameters.AddWithValue("@TableID", (tableID ?? ""));
            // string.Format leaves the text unchanged as long as the names contain no braces; a
            // brace in a name would make string.Format throw a FormatException.
            cmd.CommandText = string.Format(strSQL, this.Name);

            try {
                sqlConnection1.Open();
                SqlDataReader myReader = cmd.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    // A NULL column reads as DBNull, whose ToString is an empty string. If no row
                    // matches tableID, strOldValue also stays empty.
                    strOldValue = myReader[columnName].ToString();
                }


            }
            catch (SqlException ex) {
                // On a database error, nothing is queued and false is returned, the same result as
                // "no change".
                SqlExceptionError(ex);
                return false;
            }
            finally {
                sqlConnection1.Close();
            }

            // Both sides have commas turned into dots before GetDoubleFromString is called, so
            // "12,5" and "12.5" compare as equal. For example, stored "12,5" against new "13" is a
            // change, so the old value is queued as 12.5.
            if ((GetDoubleFromString(strOldValue.Replace(",", "."), true) != GetDoubleFromString(compareValue.Replace(",", "."), true))) {
                // Statements in the buffer are joined with " ; " so the whole buffer can run as
                // one batch. No separator goes before the first statement.
                if ((strHistorySqlQuery != "")) {
                    strHistorySqlQuery = (strHistorySqlQuery + " ; ");
                }
                
                // The old value is written as a quoted literal with its decimal comma replaced by
                // a dot, together with the historyID returned by HistoryAdd and the column name.
                strHistorySqlQuery = ((strHistorySqlQuery 
                            + ("INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(\'" 
                            + ("True\', \'" 
                            + (historyID + ("\', \'" 
                            + (columnName + ("\', \'" 
                            + (strOldValue.Replace(",", ".") + "\')")))))))));
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// Same flow as HistoryAddFloat, but writes to HistoryInt and compares the values as text
        /// instead of as numbers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddInt(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection1;
            cmd.CommandType = System.Data.CommandType.Text;
            string strSQL = "";
            string strOldValue = "";
            strSQL = ((("SELECT " + (columnName + " FROM ")) 
                        + (tableName + " WHERE ")) 
                        + (tableName + "ID = @TableID"));
            cmd.Parameters.AddWithValue("@TableID", (tableID ?? ""));
            cmd.CommandText = string.Format(strSQL, this.Name);

            try {
                sqlConnection1.Open();
                SqlDataReader myReader = cmd.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    strOldValue = myReader[columnName].ToString();
                }


            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            }
            finally {
                sqlConnection1.Close();
            }

            // Only compareValue is trimmed; the stored value is compared exactly as ToString gives
            // it. So stored "5" against " 5 " counts as unchanged, but stored "5" against "05"
            // counts as a change.
            if ((strOldValue != compareValue.Trim())) {
                if ((strHistorySqlQuery != "")) {
                    strHistorySqlQuery = (strHistorySqlQuery + " ; ");
                }
                
                // The old value goes in unchanged as a quoted literal. An empty old value (NULL or
                // no row) is queued as ''.
                strHistorySqlQuery = ((strHistorySqlQuery 
                            + ("INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(\'" 
                            + ("True\', \'" 
                            + (historyID + ("\', \'" 
                            + (columnName + ("\', \'" 
                            + (strOldValue + "\')")))))))));
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// Same flow as the other HistoryAdd&lt;Type&gt; methods for a date column, writing to
        /// HistoryDate. A NULL stored date is never recorded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddDate(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, System.DateTime compareValue) {
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection1;
            cmd.CommandType = System.Data.CommandType.Text;
            string strSQL = "";
            // This starting value is compared below only when the reader returned no row, because
            // any row read either returns early or overwrites it.
            DateTime dtOldValue = DateTime.Now;
            strSQL = ((("SELECT " + (columnName + " FROM ")) 
                        + (tableName + " WHERE ")) 
                        + (tableName + "ID = @TableID"));
            cmd.Parameters.AddWithValue("@TableID", (tableID ?? ""));
            cmd.CommandText = string.Format(strSQL, this.Name);

            try {
                sqlConnection1.Open();
                SqlDataReader myReader = cmd.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    // Returning from inside try still runs the finally block, so the connection is
                    // closed even though no history is queued for a NULL date.
                    if (myReader[columnName] == DBNull.Value) {
                        return false;
                    }
                    // The value goes through its string form and Convert.ToDateTime, so it is
                    // parsed with the current culture's date format.
                    dtOldValue = Convert.ToDateTime(myReader[columnName].ToString());
                }


            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            }
            finally {
                sqlConnection1.Close();
            }

            // DateTime inequality compares the full value, time of day included, so two equal
            // dates with different times count as a change.
            if ((dtOldValue != compareValue)) {
                if ((strHistorySqlQuery != "")) {
                    strHistorySqlQuery = (strHistorySqlQuery + " ; ");
                }
                
                strHistorySqlQuery = ((strHistorySqlQuery 
                            + ("INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(\'" 
                            + ("True\', \'" 
                            + (historyID + ("\', \'" 
                            + (columnName + ("\', \'" 
                            + (ConvertToSqlDate(dtOldValue) + "\')")))))))));
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// Same flow as the other HistoryAdd&lt;Type&gt; methods for text columns. It also chooses
        /// which HistoryNvarchar table gets the row, based on the length of the old value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddNvarchar(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection1;
            cmd.CommandType = System.Data.CommandType.Text;
            string strSQL = "";
            string strOldValue = "";
            strSQL = ((("SELECT " + (columnName + " FROM ")) 
                        + (tableName + " WHERE ")) 
                        + (tableName + "ID = @TableID"));
            cmd.Parameters.AddWithValue("@TableID", (tableID ?? ""));
            cmd.CommandText = string.Format(strSQL, this.Name);

            try {
                sqlConnection1.Open();
                SqlDataReader myReader = cmd.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    strOldValue = myReader[columnName].ToString();
                }


            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            }
            finally {
                sqlConnection1.Close();
            }

            // Plain ordinal comparison: it is case-sensitive and does not trim, so "abc" against
            // "ABC" or "abc " counts as a change.
            if ((strOldValue != compareValue)) {
                string strHistoryTable;
                // The old value's length picks the history table: 2000 or more goes to
                // HistoryNvarchar4000, 300–1999 to HistoryNvarchar2000, 100–299 to
                // HistoryNvarchar300, 30–99 to HistoryNvarchar100, 1–29 to HistoryNvarchar30, and
                // 0 to HistoryNvarchar0. For example, a 150-character old value goes to
                // HistoryNvarchar300, and an empty one goes to HistoryNvarchar0.
                if ((strOldValue.Length >= 2000)) {
                    strHistoryTable = "HistoryNvarchar4000";
                }
                else {
                    if ((strOldValue.Length >= 300)) {
                        strHistoryTable = "HistoryNvarchar2000";
                    }
                    else {
                        if ((strOldValue.Length >= 100)) {
                            strHistoryTable = "HistoryNvarchar300";
                        }
                        else {
                            if ((strOldValue.Length >= 30)) {
                                strHistoryTable = "HistoryNvarchar100";
                            }
                            else {
                                if ((strOldValue.Length >= 1)) {
                                    strHistoryTable = "HistoryNvarchar30";
                                }
                                else {
                                    // An empty old value, from NULL or from no matching row, still
                                    // gets its own table when the new value is not empty.
                                    if ((strOldValue.Length >= 0)) {
                                        strHistoryTable = "HistoryNvarchar0";
                                    }
                                    else {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }

                if ((strHistorySqlQuery != "")) {
                    strHistorySqlQuery = (strHistorySqlQuery + " ; ");
                }
                
                // Single quotes in the old value are doubled so the text stays inside its quoted
                // literal; for example, O'Brien is written as O''Brien.
                strHistorySqlQuery = ((strHistorySqlQuery 
                            + ("INSERT INTO [" 
                            + (strHistoryTable 
                            + ("] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(\'" 
                            + ("True\', \'" 
                            + (historyID + ("\', \'" 
                            + (columnName + ("\', \'" 
                            + (strOldValue.Replace("\'", "\'\'") + "\')")))))))))));
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// Same flow as the other HistoryAdd&lt;Type&gt; methods for a bit column, writing to
        /// HistoryBoolean. A NULL stored value or a missing row is never recorded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddBoolean(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue) {
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection1;
            cmd.CommandType = System.Data.CommandType.Text;
            string strSQL = "";
            string strOldValue = "";
            strSQL = ((("SELECT " + (columnName + " FROM ")) 
                        + (tableName + " WHERE ")) 
                        + (tableName + "ID = @TableID"));
            cmd.Parameters.AddWithValue("@TableID", (tableID ?? ""));
            cmd.CommandText = string.Format(strSQL, this.Name);

            try {
                sqlConnection1.Open();
                SqlDataReader myReader = cmd.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    // A bit column reads back as "True" or "False" through ToString. A NULL column
                    // or a missing row leaves strOldValue empty.
                    strOldValue = myReader[columnName].ToString();
                }


            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            }
            finally {
                sqlConnection1.Close();
            }

            // The empty check is evaluated first, so Convert.ToBoolean never sees an empty string.
            // A non-empty value other than true or false (in any letter case) makes
            // Convert.ToBoolean throw a FormatException, which the SqlException handler above does
            // not catch.
            if ((strOldValue != "" && Convert.ToBoolean(strOldValue) != compareValue)) {
                if ((strHistorySqlQuery != "")) {
                    strHistorySqlQuery = (strHistorySqlQuery + " ; ");
                }
                
                // The old value is stored as its "True" or "False" text in a quoted literal.
                strHistorySqlQuery = ((strHistorySqlQuery 
                            + ("INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(\'" 
                            + ("True\', \'" 
                            + (historyID + ("\', \'" 
                            + (columnName + ("\', \'" 
                            + (strOldValue + "\')")))))))));
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// Runs every statement queued in strHistorySqlQuery as one command and then empties the
        /// buffer. It returns true only when the batch ran. It returns false when there was nothing
        /// to run or the batch failed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryInsertSqlQuery() {
            // Returns without touching the database or the buffer when nothing was queued, for
            // example when every HistoryAdd<Type> call found the values equal.
            if ((strHistorySqlQuery.Trim() == "")) {
                return false;
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection1;
            cmd.CommandType = System.Data.CommandType.Text;
            // The whole " ; "-joined buffer is sent as a single command text, so all queued
            // history rows go in one round trip.
            cmd.CommandText = strHistorySqlQuery;
            
            try {
                sqlConnection1.Open();
                int i = cmd.ExecuteNonQuery();
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return false;
            }
            finally {
                // Clearing the buffer here in finally means it is emptied after a failure too: a
                // failed batch is dropped, not retried, and the next edit starts with an empty
                // buffer.
                strHistorySqlQuery = "";
                sqlConnection1.Close();
            }

            // Reached only when ExecuteNonQuery completed without a SqlException.
            return true;
        }
    }
}
